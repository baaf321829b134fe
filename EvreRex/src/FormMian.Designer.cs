namespace EvreRex
{
    partial class FormMian
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMian));
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.textBoxIPAddress = new System.Windows.Forms.TextBox();
            this.btn_End = new System.Windows.Forms.Button();
            this.btn_Start = new System.Windows.Forms.Button();
            this.lbe_State = new System.Windows.Forms.Label();
            this.label_Talk_Time = new System.Windows.Forms.Label();
            this.lbl_Room = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btn_Menu = new System.Windows.Forms.Button();
            this.btn_Mini = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.timer_Call = new System.Windows.Forms.Timer(this.components);
            this.timer_HangUp = new System.Windows.Forms.Timer(this.components);
            this.menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Menu_Set = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuI_Close = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.pict_State = new System.Windows.Forms.PictureBox();
            this.menu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pict_State)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxPort
            // 
            this.textBoxPort.Location = new System.Drawing.Point(-100, -100);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(157, 21);
            this.textBoxPort.TabIndex = 10;
            this.textBoxPort.Text = "7080";
            this.textBoxPort.Visible = false;
            // 
            // textBoxIPAddress
            // 
            this.textBoxIPAddress.Location = new System.Drawing.Point(-100, -100);
            this.textBoxIPAddress.Name = "textBoxIPAddress";
            this.textBoxIPAddress.Size = new System.Drawing.Size(157, 21);
            this.textBoxIPAddress.TabIndex = 9;
            this.textBoxIPAddress.Text = "127.0.0.1";
            this.textBoxIPAddress.Visible = false;
            // 
            // btn_End
            // 
            this.btn_End.BackColor = System.Drawing.Color.Red;
            this.btn_End.Location = new System.Drawing.Point(40, 307);
            this.btn_End.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btn_End.Name = "btn_End";
            this.btn_End.Size = new System.Drawing.Size(153, 40);
            this.btn_End.TabIndex = 18;
            this.btn_End.Text = "挂 断(&C)";
            this.toolTip.SetToolTip(this.btn_End, "快捷键:Alt+C");
            this.btn_End.UseVisualStyleBackColor = false;
            this.btn_End.Click += new System.EventHandler(this.btn_End_Click);
            this.btn_End.MouseEnter += new System.EventHandler(this.btn_End_MouseEnter);
            // 
            // btn_Start
            // 
            this.btn_Start.BackColor = System.Drawing.Color.LimeGreen;
            this.btn_Start.Location = new System.Drawing.Point(40, 267);
            this.btn_Start.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(153, 40);
            this.btn_Start.TabIndex = 18;
            this.btn_Start.Text = "呼 叫(&Z)";
            this.toolTip.SetToolTip(this.btn_Start, "快捷键:Alt+C");
            this.btn_Start.UseVisualStyleBackColor = false;
            this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
            this.btn_Start.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_Start_MouseDown);
            this.btn_Start.MouseEnter += new System.EventHandler(this.btn_Start_MouseEnter);
            this.btn_Start.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_Start_MouseUp);
            // 
            // lbe_State
            // 
            this.lbe_State.AutoSize = true;
            this.lbe_State.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbe_State.Location = new System.Drawing.Point(112, 189);
            this.lbe_State.Name = "lbe_State";
            this.lbe_State.Size = new System.Drawing.Size(0, 20);
            this.lbe_State.TabIndex = 21;
            this.toolTip.SetToolTip(this.lbe_State, "通话状态");
            this.lbe_State.Resize += new System.EventHandler(this.lbe_State_Resize);
            // 
            // label_Talk_Time
            // 
            this.label_Talk_Time.AutoSize = true;
            this.label_Talk_Time.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Talk_Time.Location = new System.Drawing.Point(112, 212);
            this.label_Talk_Time.Name = "label_Talk_Time";
            this.label_Talk_Time.Size = new System.Drawing.Size(0, 20);
            this.label_Talk_Time.TabIndex = 21;
            this.toolTip.SetToolTip(this.label_Talk_Time, "通话时长");
            this.label_Talk_Time.Resize += new System.EventHandler(this.label_Talk_Time_Resize);
            // 
            // lbl_Room
            // 
            this.lbl_Room.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Room.AutoSize = true;
            this.lbl_Room.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_Room.Location = new System.Drawing.Point(112, 150);
            this.lbl_Room.Name = "lbl_Room";
            this.lbl_Room.Size = new System.Drawing.Size(0, 20);
            this.lbl_Room.TabIndex = 21;
            this.toolTip.SetToolTip(this.lbl_Room, "房间");
            this.lbl_Room.Resize += new System.EventHandler(this.lbl_Room_Resize);
            // 
            // btn_Menu
            // 
            this.btn_Menu.FlatAppearance.BorderSize = 0;
            this.btn_Menu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Menu.Image = global::EvreRex.Properties.Resources.设置菜单1;
            this.btn_Menu.Location = new System.Drawing.Point(164, 1);
            this.btn_Menu.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Menu.Name = "btn_Menu";
            this.btn_Menu.Size = new System.Drawing.Size(24, 23);
            this.btn_Menu.TabIndex = 19;
            this.toolTip.SetToolTip(this.btn_Menu, "菜单");
            this.btn_Menu.UseVisualStyleBackColor = true;
            this.btn_Menu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_Menu_MouseDown);
            // 
            // btn_Mini
            // 
            this.btn_Mini.FlatAppearance.BorderSize = 0;
            this.btn_Mini.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Mini.Image = global::EvreRex.Properties.Resources.最小化1;
            this.btn_Mini.Location = new System.Drawing.Point(188, 0);
            this.btn_Mini.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Mini.Name = "btn_Mini";
            this.btn_Mini.Size = new System.Drawing.Size(24, 23);
            this.btn_Mini.TabIndex = 19;
            this.toolTip.SetToolTip(this.btn_Mini, "最小化");
            this.btn_Mini.UseVisualStyleBackColor = true;
            this.btn_Mini.Click += new System.EventHandler(this.btn_Mini_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.FlatAppearance.BorderSize = 0;
            this.btn_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Close.Image = global::EvreRex.Properties.Resources.关闭1;
            this.btn_Close.Location = new System.Drawing.Point(212, 0);
            this.btn_Close.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(24, 23);
            this.btn_Close.TabIndex = 19;
            this.toolTip.SetToolTip(this.btn_Close, "关闭");
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // timer_Call
            // 
            this.timer_Call.Tick += new System.EventHandler(this.timer_Call_Tick);
            // 
            // timer_HangUp
            // 
            this.timer_HangUp.Interval = 1000;
            this.timer_HangUp.Tick += new System.EventHandler(this.timer_HangUp_Tick);
            // 
            // menu
            // 
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_Set,
            this.MenuI_Close});
            this.menu.Name = "menu";
            this.menu.Size = new System.Drawing.Size(101, 48);
            // 
            // Menu_Set
            // 
            this.Menu_Set.Name = "Menu_Set";
            this.Menu_Set.Size = new System.Drawing.Size(100, 22);
            this.Menu_Set.Text = "设置";
            this.Menu_Set.Click += new System.EventHandler(this.Menu_Set_Click);
            // 
            // MenuI_Close
            // 
            this.MenuI_Close.Name = "MenuI_Close";
            this.MenuI_Close.Size = new System.Drawing.Size(100, 22);
            this.MenuI_Close.Text = "退出";
            this.MenuI_Close.Click += new System.EventHandler(this.MenuI_Close_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.menu;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "语音对讲";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.Click += new System.EventHandler(this.notifyIcon1_Click);
            // 
            // pict_State
            // 
            this.pict_State.BackColor = System.Drawing.Color.Transparent;
            this.pict_State.Image = global::EvreRex.Properties.Resources.dian_hua;
            this.pict_State.Location = new System.Drawing.Point(54, 48);
            this.pict_State.Name = "pict_State";
            this.pict_State.Size = new System.Drawing.Size(134, 99);
            this.pict_State.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pict_State.TabIndex = 20;
            this.pict_State.TabStop = false;
            // 
            // FormMian
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(236, 362);
            this.Controls.Add(this.label_Talk_Time);
            this.Controls.Add(this.lbl_Room);
            this.Controls.Add(this.lbe_State);
            this.Controls.Add(this.pict_State);
            this.Controls.Add(this.btn_Menu);
            this.Controls.Add(this.btn_Mini);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_End);
            this.Controls.Add(this.btn_Start);
            this.Controls.Add(this.textBoxPort);
            this.Controls.Add(this.textBoxIPAddress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMian";
            this.Opacity = 0.95;
            this.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
            this.Tag = "";
            this.Text = "语音对讲";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMian_FormClosing);
            this.Load += new System.EventHandler(this.FormMian_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMian_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormMian_MouseMove);
            this.menu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pict_State)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.TextBox textBoxIPAddress;
        private System.Windows.Forms.Button btn_Start;
        private System.Windows.Forms.Button btn_End;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Button btn_Mini;
        private System.Windows.Forms.PictureBox pict_State;
        private System.Windows.Forms.Label lbe_State;
        private System.Windows.Forms.Label label_Talk_Time;
        private System.Windows.Forms.Label lbl_Room;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btn_Menu;
        private System.Windows.Forms.Timer timer_Call;
        private System.Windows.Forms.Timer timer_HangUp;
        private System.Windows.Forms.ContextMenuStrip menu;
        private System.Windows.Forms.ToolStripMenuItem Menu_Set;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ToolStripMenuItem MenuI_Close;
    }
}
