namespace IF8OnlineConfigTool
{
    partial class IF8ConfigDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IF8ConfigDlg));
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.m_edtConfigFilePath = new System.Windows.Forms.TextBox();
            this.OnBnClickedButtonSelectFile = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.m_chkRoomName = new System.Windows.Forms.CheckBox();
            this.m_btnDownTuiJian = new System.Windows.Forms.Button();
            this.m_chkJiShiPingJia = new System.Windows.Forms.CheckBox();
            this.m_btnDownWelcom = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.m_btnDownConfig = new System.Windows.Forms.Button();
            this.m_chkJiShiType = new System.Windows.Forms.CheckBox();
            this.m_btnStartDown = new System.Windows.Forms.Button();
            this.m_chkMainItem = new System.Windows.Forms.CheckBox();
            this.m_chkFree = new System.Windows.Forms.CheckBox();
            this.m_chkMainShangPin = new System.Windows.Forms.CheckBox();
            this.m_chkSubItem = new System.Windows.Forms.CheckBox();
            this.m_chkKuaiJie = new System.Windows.Forms.CheckBox();
            this.m_chkSubShangPin = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.m_pgctrl = new System.Windows.Forms.ProgressBar();
            this.m_InfoList = new System.Windows.Forms.ListBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.BTN_DOWN__LOGO_IF6 = new System.Windows.Forms.Button();
            this.MODIFY_CONFIG_IF6 = new System.Windows.Forms.Button();
            this.btn_IF6DownParm = new System.Windows.Forms.Button();
            this.m_btnIF6StartDL = new System.Windows.Forms.Button();
            this.m_chkIF6DownKuaiJie = new System.Windows.Forms.CheckBox();
            this.m_chkIF6DownJiShiType = new System.Windows.Forms.CheckBox();
            this.m_chkIF6DownShangPin = new System.Windows.Forms.CheckBox();
            this.m_chkIF6DownMoshi = new System.Windows.Forms.CheckBox();
            this.m_chkIF6DownParm = new System.Windows.Forms.Button();
            this.OnBnClickedBtnDownStartIf6 = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.FromArgb(200, 255, 255);
            this.treeView1.CheckBoxes = true;
            this.treeView1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.treeView1.LineColor = System.Drawing.Color.Gray;
            this.treeView1.Location = new System.Drawing.Point(7, 15);
            this.treeView1.Name = "treeView1";
            this.treeView1.ShowNodeToolTips = true;
            this.treeView1.Size = new System.Drawing.Size(193, 571);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            // 
            // m_edtConfigFilePath
            // 
            this.m_edtConfigFilePath.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_edtConfigFilePath.Location = new System.Drawing.Point(206, 15);
            this.m_edtConfigFilePath.Name = "m_edtConfigFilePath";
            this.m_edtConfigFilePath.Size = new System.Drawing.Size(383, 23);
            this.m_edtConfigFilePath.TabIndex = 1;
            this.m_edtConfigFilePath.TextChanged += new System.EventHandler(this.m_edtConfigFilePath_TextChanged);
            // 
            // OnBnClickedButtonSelectFile
            // 
            this.OnBnClickedButtonSelectFile.BackColor = System.Drawing.Color.FromArgb(200, 255, 255);
            this.OnBnClickedButtonSelectFile.FlatAppearance.BorderSize = 0;
            this.OnBnClickedButtonSelectFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OnBnClickedButtonSelectFile.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.OnBnClickedButtonSelectFile.Location = new System.Drawing.Point(595, 8);
            this.OnBnClickedButtonSelectFile.Name = "OnBnClickedButtonSelectFile";
            this.OnBnClickedButtonSelectFile.Size = new System.Drawing.Size(124, 40);
            this.OnBnClickedButtonSelectFile.TabIndex = 2;
            this.OnBnClickedButtonSelectFile.Text = "选择配置文件";
            this.OnBnClickedButtonSelectFile.UseVisualStyleBackColor = false;
            this.OnBnClickedButtonSelectFile.Click += new System.EventHandler(this.OnBnClickedButtonSelectFile_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.FromArgb(200, 255, 255);
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button2.Location = new System.Drawing.Point(725, 8);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(52, 40);
            this.button2.TabIndex = 3;
            this.button2.Text = "停止";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.FromArgb(200, 255, 255);
            this.button3.FlatAppearance.BorderSize = 0;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button3.Location = new System.Drawing.Point(861, 8);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(72, 40);
            this.button3.TabIndex = 4;
            this.button3.Text = "关闭";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.linkLabel2);
            this.groupBox1.Controls.Add(this.linkLabel1);
            this.groupBox1.Controls.Add(this.m_chkRoomName);
            this.groupBox1.Controls.Add(this.m_btnDownTuiJian);
            this.groupBox1.Controls.Add(this.m_chkJiShiPingJia);
            this.groupBox1.Controls.Add(this.m_btnDownWelcom);
            this.groupBox1.Controls.Add(this.button5);
            this.groupBox1.Controls.Add(this.m_btnDownConfig);
            this.groupBox1.Controls.Add(this.m_chkJiShiType);
            this.groupBox1.Controls.Add(this.m_btnStartDown);
            this.groupBox1.Controls.Add(this.m_chkMainItem);
            this.groupBox1.Controls.Add(this.m_chkFree);
            this.groupBox1.Controls.Add(this.m_chkMainShangPin);
            this.groupBox1.Controls.Add(this.m_chkSubItem);
            this.groupBox1.Controls.Add(this.m_chkKuaiJie);
            this.groupBox1.Controls.Add(this.m_chkSubShangPin);
            this.groupBox1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox1.Location = new System.Drawing.Point(212, 54);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(717, 227);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "IF8业务数据下载";
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.ForeColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.linkLabel2.LinkColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.linkLabel2.Location = new System.Drawing.Point(657, 98);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(48, 16);
            this.linkLabel2.TabIndex = 14;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "全 选";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.ForeColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.linkLabel1.LinkColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.linkLabel1.Location = new System.Drawing.Point(657, 129);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(48, 16);
            this.linkLabel1.TabIndex = 14;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "说 明";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // m_chkRoomName
            // 
            this.m_chkRoomName.AutoSize = true;
            this.m_chkRoomName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_chkRoomName.Location = new System.Drawing.Point(416, 111);
            this.m_chkRoomName.Name = "m_chkRoomName";
            this.m_chkRoomName.Size = new System.Drawing.Size(91, 20);
            this.m_chkRoomName.TabIndex = 8;
            this.m_chkRoomName.Text = "房态名称";
            this.m_chkRoomName.UseVisualStyleBackColor = true;
            // 
            // m_btnDownTuiJian
            // 
            this.m_btnDownTuiJian.BackColor = System.Drawing.Color.FromArgb(200, 255, 255);
            this.m_btnDownTuiJian.FlatAppearance.BorderSize = 0;
            this.m_btnDownTuiJian.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnDownTuiJian.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.m_btnDownTuiJian.Location = new System.Drawing.Point(574, 164);
            this.m_btnDownTuiJian.Name = "m_btnDownTuiJian";
            this.m_btnDownTuiJian.Size = new System.Drawing.Size(137, 40);
            this.m_btnDownTuiJian.TabIndex = 13;
            this.m_btnDownTuiJian.Text = "下载推荐项目";
            this.m_btnDownTuiJian.UseVisualStyleBackColor = false;
            this.m_btnDownTuiJian.Click += new System.EventHandler(this.m_btnDownTuiJian_Click);
            // 
            // m_chkJiShiPingJia
            // 
            this.m_chkJiShiPingJia.AutoSize = true;
            this.m_chkJiShiPingJia.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_chkJiShiPingJia.Location = new System.Drawing.Point(228, 111);
            this.m_chkJiShiPingJia.Name = "m_chkJiShiPingJia";
            this.m_chkJiShiPingJia.Size = new System.Drawing.Size(91, 20);
            this.m_chkJiShiPingJia.TabIndex = 7;
            this.m_chkJiShiPingJia.Text = "技师评价";
            this.m_chkJiShiPingJia.UseVisualStyleBackColor = true;
            // 
            // m_btnDownWelcom
            // 
            this.m_btnDownWelcom.BackColor = System.Drawing.Color.FromArgb(200, 255, 255);
            this.m_btnDownWelcom.FlatAppearance.BorderSize = 0;
            this.m_btnDownWelcom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnDownWelcom.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.m_btnDownWelcom.Location = new System.Drawing.Point(431, 164);
            this.m_btnDownWelcom.Name = "m_btnDownWelcom";
            this.m_btnDownWelcom.Size = new System.Drawing.Size(137, 40);
            this.m_btnDownWelcom.TabIndex = 12;
            this.m_btnDownWelcom.Text = "下载欢迎词";
            this.m_btnDownWelcom.UseVisualStyleBackColor = false;
            this.m_btnDownWelcom.Click += new System.EventHandler(this.m_btnDownWelcom_Click);
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.Transparent;
            this.button5.FlatAppearance.BorderSize = 0;
            this.button5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button5.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.button5.ForeColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.button5.Location = new System.Drawing.Point(600, 16);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(111, 31);
            this.button5.TabIndex = 11;
            this.button5.Text = "配置参数";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // m_btnDownConfig
            // 
            this.m_btnDownConfig.BackColor = System.Drawing.Color.FromArgb(200, 255, 255);
            this.m_btnDownConfig.FlatAppearance.BorderSize = 0;
            this.m_btnDownConfig.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnDownConfig.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.m_btnDownConfig.Location = new System.Drawing.Point(288, 164);
            this.m_btnDownConfig.Name = "m_btnDownConfig";
            this.m_btnDownConfig.Size = new System.Drawing.Size(137, 40);
            this.m_btnDownConfig.TabIndex = 11;
            this.m_btnDownConfig.Text = "下载配置参数";
            this.m_btnDownConfig.UseVisualStyleBackColor = false;
            this.m_btnDownConfig.Click += new System.EventHandler(this.m_btnDownConfig_Click);
            // 
            // m_chkJiShiType
            // 
            this.m_chkJiShiType.AutoSize = true;
            this.m_chkJiShiType.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_chkJiShiType.Location = new System.Drawing.Point(32, 111);
            this.m_chkJiShiType.Name = "m_chkJiShiType";
            this.m_chkJiShiType.Size = new System.Drawing.Size(91, 20);
            this.m_chkJiShiType.TabIndex = 6;
            this.m_chkJiShiType.Text = "技师类型";
            this.m_chkJiShiType.UseVisualStyleBackColor = true;
            // 
            // m_btnStartDown
            // 
            this.m_btnStartDown.BackColor = System.Drawing.Color.FromArgb(200, 255, 255);
            this.m_btnStartDown.FlatAppearance.BorderSize = 0;
            this.m_btnStartDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnStartDown.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.m_btnStartDown.Location = new System.Drawing.Point(32, 164);
            this.m_btnStartDown.Name = "m_btnStartDown";
            this.m_btnStartDown.Size = new System.Drawing.Size(137, 40);
            this.m_btnStartDown.TabIndex = 10;
            this.m_btnStartDown.Text = "下载业务数据";
            this.m_btnStartDown.UseVisualStyleBackColor = false;
            this.m_btnStartDown.Click += new System.EventHandler(this.m_btnStartDown_Click);
            // 
            // m_chkMainItem
            // 
            this.m_chkMainItem.AutoSize = true;
            this.m_chkMainItem.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_chkMainItem.Location = new System.Drawing.Point(32, 37);
            this.m_chkMainItem.Name = "m_chkMainItem";
            this.m_chkMainItem.Size = new System.Drawing.Size(107, 20);
            this.m_chkMainItem.TabIndex = 0;
            this.m_chkMainItem.Text = "主服务项目";
            this.m_chkMainItem.UseVisualStyleBackColor = true;
            // 
            // m_chkFree
            // 
            this.m_chkFree.AutoSize = true;
            this.m_chkFree.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_chkFree.Location = new System.Drawing.Point(416, 73);
            this.m_chkFree.Name = "m_chkFree";
            this.m_chkFree.Size = new System.Drawing.Size(91, 20);
            this.m_chkFree.TabIndex = 5;
            this.m_chkFree.Text = "免费酒水";
            this.m_chkFree.UseVisualStyleBackColor = true;
            // 
            // m_chkMainShangPin
            // 
            this.m_chkMainShangPin.AutoSize = true;
            this.m_chkMainShangPin.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_chkMainShangPin.Location = new System.Drawing.Point(32, 73);
            this.m_chkMainShangPin.Name = "m_chkMainShangPin";
            this.m_chkMainShangPin.Size = new System.Drawing.Size(75, 20);
            this.m_chkMainShangPin.TabIndex = 3;
            this.m_chkMainShangPin.Text = "主商品";
            this.m_chkMainShangPin.UseVisualStyleBackColor = true;
            // 
            // m_chkSubItem
            // 
            this.m_chkSubItem.AutoSize = true;
            this.m_chkSubItem.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_chkSubItem.Location = new System.Drawing.Point(228, 37);
            this.m_chkSubItem.Name = "m_chkSubItem";
            this.m_chkSubItem.Size = new System.Drawing.Size(107, 20);
            this.m_chkSubItem.TabIndex = 1;
            this.m_chkSubItem.Text = "子服务项目";
            this.m_chkSubItem.UseVisualStyleBackColor = true;
            // 
            // m_chkKuaiJie
            // 
            this.m_chkKuaiJie.AutoSize = true;
            this.m_chkKuaiJie.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_chkKuaiJie.Location = new System.Drawing.Point(416, 37);
            this.m_chkKuaiJie.Name = "m_chkKuaiJie";
            this.m_chkKuaiJie.Size = new System.Drawing.Size(91, 20);
            this.m_chkKuaiJie.TabIndex = 2;
            this.m_chkKuaiJie.Text = "快捷项目";
            this.m_chkKuaiJie.UseVisualStyleBackColor = true;
            // 
            // m_chkSubShangPin
            // 
            this.m_chkSubShangPin.AutoSize = true;
            this.m_chkSubShangPin.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_chkSubShangPin.Location = new System.Drawing.Point(228, 73);
            this.m_chkSubShangPin.Name = "m_chkSubShangPin";
            this.m_chkSubShangPin.Size = new System.Drawing.Size(75, 20);
            this.m_chkSubShangPin.TabIndex = 4;
            this.m_chkSubShangPin.Text = "子商品";
            this.m_chkSubShangPin.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.m_pgctrl);
            this.groupBox3.Controls.Add(this.m_InfoList);
            this.groupBox3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox3.Location = new System.Drawing.Point(206, 290);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(717, 296);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "下载状态";
            // 
            // m_pgctrl
            // 
            this.m_pgctrl.Location = new System.Drawing.Point(6, 25);
            this.m_pgctrl.Name = "m_pgctrl";
            this.m_pgctrl.Size = new System.Drawing.Size(705, 28);
            this.m_pgctrl.TabIndex = 0;
            // 
            // m_InfoList
            // 
            this.m_InfoList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_InfoList.Font = new System.Drawing.Font("宋体", 10F);
            this.m_InfoList.FormattingEnabled = true;
            this.m_InfoList.HorizontalExtent = 850;
            this.m_InfoList.ItemHeight = 18;
            this.m_InfoList.Location = new System.Drawing.Point(6, 61);
            this.m_InfoList.Name = "m_InfoList";
            this.m_InfoList.Size = new System.Drawing.Size(705, 229);
            this.m_InfoList.TabIndex = 1;
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.BTN_DOWN__LOGO_IF6);
            this.groupBox4.Controls.Add(this.MODIFY_CONFIG_IF6);
            this.groupBox4.Controls.Add(this.btn_IF6DownParm);
            this.groupBox4.Controls.Add(this.m_btnIF6StartDL);
            this.groupBox4.Controls.Add(this.m_chkIF6DownKuaiJie);
            this.groupBox4.Controls.Add(this.m_chkIF6DownJiShiType);
            this.groupBox4.Controls.Add(this.m_chkIF6DownShangPin);
            this.groupBox4.Controls.Add(this.m_chkIF6DownMoshi);
            this.groupBox4.Font = new System.Drawing.Font("宋体", 12F);
            this.groupBox4.Location = new System.Drawing.Point(929, 359);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(717, 227);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "IF6业务数据下载";
            this.groupBox4.Visible = false;
            // 
            // BTN_DOWN__LOGO_IF6
            // 
            this.BTN_DOWN__LOGO_IF6.BackColor = System.Drawing.Color.FromArgb(200, 255, 255);
            this.BTN_DOWN__LOGO_IF6.FlatAppearance.BorderSize = 0;
            this.BTN_DOWN__LOGO_IF6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_DOWN__LOGO_IF6.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.BTN_DOWN__LOGO_IF6.Location = new System.Drawing.Point(562, 25);
            this.BTN_DOWN__LOGO_IF6.Name = "BTN_DOWN__LOGO_IF6";
            this.BTN_DOWN__LOGO_IF6.Size = new System.Drawing.Size(137, 40);
            this.BTN_DOWN__LOGO_IF6.TabIndex = 6;
            this.BTN_DOWN__LOGO_IF6.Text = "设置设备号";
            this.BTN_DOWN__LOGO_IF6.UseVisualStyleBackColor = false;
            this.BTN_DOWN__LOGO_IF6.Click += new System.EventHandler(this.BTN_DOWN__LOGO_IF6_Click);
            // 
            // MODIFY_CONFIG_IF6
            // 
            this.MODIFY_CONFIG_IF6.BackColor = System.Drawing.Color.FromArgb(200, 255, 255);
            this.MODIFY_CONFIG_IF6.FlatAppearance.BorderSize = 0;
            this.MODIFY_CONFIG_IF6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MODIFY_CONFIG_IF6.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.MODIFY_CONFIG_IF6.Location = new System.Drawing.Point(562, 92);
            this.MODIFY_CONFIG_IF6.Name = "MODIFY_CONFIG_IF6";
            this.MODIFY_CONFIG_IF6.Size = new System.Drawing.Size(137, 40);
            this.MODIFY_CONFIG_IF6.TabIndex = 6;
            this.MODIFY_CONFIG_IF6.Text = "修改流程参数";
            this.MODIFY_CONFIG_IF6.UseVisualStyleBackColor = false;
            this.MODIFY_CONFIG_IF6.Click += new System.EventHandler(this.MODIFY_CONFIG_IF6_Click);
            // 
            // btn_IF6DownParm
            // 
            this.btn_IF6DownParm.BackColor = System.Drawing.Color.FromArgb(200, 255, 255);
            this.btn_IF6DownParm.FlatAppearance.BorderSize = 0;
            this.btn_IF6DownParm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_IF6DownParm.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btn_IF6DownParm.Location = new System.Drawing.Point(562, 158);
            this.btn_IF6DownParm.Name = "btn_IF6DownParm";
            this.btn_IF6DownParm.Size = new System.Drawing.Size(137, 40);
            this.btn_IF6DownParm.TabIndex = 6;
            this.btn_IF6DownParm.Text = "下载流程参数";
            this.btn_IF6DownParm.UseVisualStyleBackColor = false;
            this.btn_IF6DownParm.Click += new System.EventHandler(this.btn_IF6DownParm_Click);
            // 
            // m_btnIF6StartDL
            // 
            this.m_btnIF6StartDL.BackColor = System.Drawing.Color.FromArgb(200, 255, 255);
            this.m_btnIF6StartDL.FlatAppearance.BorderSize = 0;
            this.m_btnIF6StartDL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnIF6StartDL.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.m_btnIF6StartDL.Location = new System.Drawing.Point(84, 158);
            this.m_btnIF6StartDL.Name = "m_btnIF6StartDL";
            this.m_btnIF6StartDL.Size = new System.Drawing.Size(137, 40);
            this.m_btnIF6StartDL.TabIndex = 6;
            this.m_btnIF6StartDL.Text = "开始下载数据";
            this.m_btnIF6StartDL.UseVisualStyleBackColor = false;
            this.m_btnIF6StartDL.Click += new System.EventHandler(this.m_btnIF6StartDL_Click);
            // 
            // m_chkIF6DownKuaiJie
            // 
            this.m_chkIF6DownKuaiJie.AutoSize = true;
            this.m_chkIF6DownKuaiJie.Font = new System.Drawing.Font("宋体", 12F);
            this.m_chkIF6DownKuaiJie.Location = new System.Drawing.Point(176, 104);
            this.m_chkIF6DownKuaiJie.Name = "m_chkIF6DownKuaiJie";
            this.m_chkIF6DownKuaiJie.Size = new System.Drawing.Size(123, 20);
            this.m_chkIF6DownKuaiJie.TabIndex = 4;
            this.m_chkIF6DownKuaiJie.Text = "下载快捷服务";
            this.m_chkIF6DownKuaiJie.UseVisualStyleBackColor = true;
            // 
            // m_chkIF6DownJiShiType
            // 
            this.m_chkIF6DownJiShiType.AutoSize = true;
            this.m_chkIF6DownJiShiType.Font = new System.Drawing.Font("宋体", 12F);
            this.m_chkIF6DownJiShiType.Location = new System.Drawing.Point(176, 49);
            this.m_chkIF6DownJiShiType.Name = "m_chkIF6DownJiShiType";
            this.m_chkIF6DownJiShiType.Size = new System.Drawing.Size(123, 20);
            this.m_chkIF6DownJiShiType.TabIndex = 3;
            this.m_chkIF6DownJiShiType.Text = "下载技师类型";
            this.m_chkIF6DownJiShiType.UseVisualStyleBackColor = true;
            // 
            // m_chkIF6DownShangPin
            // 
            this.m_chkIF6DownShangPin.AutoSize = true;
            this.m_chkIF6DownShangPin.Font = new System.Drawing.Font("宋体", 12F);
            this.m_chkIF6DownShangPin.Location = new System.Drawing.Point(42, 104);
            this.m_chkIF6DownShangPin.Name = "m_chkIF6DownShangPin";
            this.m_chkIF6DownShangPin.Size = new System.Drawing.Size(91, 20);
            this.m_chkIF6DownShangPin.TabIndex = 1;
            this.m_chkIF6DownShangPin.Text = "下载商品";
            this.m_chkIF6DownShangPin.UseVisualStyleBackColor = true;
            // 
            // m_chkIF6DownMoshi
            // 
            this.m_chkIF6DownMoshi.AutoSize = true;
            this.m_chkIF6DownMoshi.Font = new System.Drawing.Font("宋体", 12F);
            this.m_chkIF6DownMoshi.Location = new System.Drawing.Point(42, 49);
            this.m_chkIF6DownMoshi.Name = "m_chkIF6DownMoshi";
            this.m_chkIF6DownMoshi.Size = new System.Drawing.Size(91, 20);
            this.m_chkIF6DownMoshi.TabIndex = 0;
            this.m_chkIF6DownMoshi.Text = "下载项目";
            this.m_chkIF6DownMoshi.UseVisualStyleBackColor = true;
            // 
            // m_chkIF6DownParm
            // 
            this.m_chkIF6DownParm.Location = new System.Drawing.Point(33, 80);
            this.m_chkIF6DownParm.Name = "m_chkIF6DownParm";
            this.m_chkIF6DownParm.Size = new System.Drawing.Size(85, 25);
            this.m_chkIF6DownParm.TabIndex = 7;
            this.m_chkIF6DownParm.Text = "下载流程参数";
            this.m_chkIF6DownParm.UseVisualStyleBackColor = true;
            // 
            // OnBnClickedBtnDownStartIf6
            // 
            this.OnBnClickedBtnDownStartIf6.Location = new System.Drawing.Point(33, 26);
            this.OnBnClickedBtnDownStartIf6.Name = "OnBnClickedBtnDownStartIf6";
            this.OnBnClickedBtnDownStartIf6.Size = new System.Drawing.Size(85, 25);
            this.OnBnClickedBtnDownStartIf6.TabIndex = 8;
            this.OnBnClickedBtnDownStartIf6.Text = "修改流程参数";
            this.OnBnClickedBtnDownStartIf6.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.button1);
            this.groupBox5.Controls.Add(this.m_chkIF6DownParm);
            this.groupBox5.Controls.Add(this.OnBnClickedBtnDownStartIf6);
            this.groupBox5.Location = new System.Drawing.Point(1101, 273);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(332, 121);
            this.groupBox5.TabIndex = 8;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "IF6配置参数";
            this.groupBox5.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(156, 80);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(113, 25);
            this.button1.TabIndex = 9;
            this.button1.Text = "配置设备号和LOGO";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.FromArgb(200, 255, 255);
            this.button4.FlatAppearance.BorderSize = 0;
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button4.Location = new System.Drawing.Point(783, 8);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(72, 40);
            this.button4.TabIndex = 4;
            this.button4.Text = "配置iF6";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // IF8ConfigDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::IF8OnlineConfigTool.Properties.Resources.场景背景;
            this.ClientSize = new System.Drawing.Size(935, 598);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.OnBnClickedButtonSelectFile);
            this.Controls.Add(this.m_edtConfigFilePath);
            this.Controls.Add(this.treeView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "IF8ConfigDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IF8ConfigDlg";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IF8ConfigDlg_FormClosing);
            this.Load += new System.EventHandler(this.IF8ConfigDlg_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.TextBox m_edtConfigFilePath;
        private System.Windows.Forms.Button OnBnClickedButtonSelectFile;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button m_btnDownTuiJian;
        private System.Windows.Forms.Button m_btnDownWelcom;
        private System.Windows.Forms.Button m_btnDownConfig;
        private System.Windows.Forms.Button m_btnStartDown;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ProgressBar m_pgctrl;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ListBox m_InfoList;
        private System.Windows.Forms.Button m_btnIF6StartDL;
        private System.Windows.Forms.CheckBox m_chkIF6DownKuaiJie;
        private System.Windows.Forms.CheckBox m_chkIF6DownJiShiType;
        private System.Windows.Forms.CheckBox m_chkIF6DownShangPin;
        private System.Windows.Forms.CheckBox m_chkIF6DownMoshi;
        private System.Windows.Forms.Button m_chkIF6DownParm;
        private System.Windows.Forms.Button OnBnClickedBtnDownStartIf6;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox m_chkSubShangPin;
        private System.Windows.Forms.CheckBox m_chkKuaiJie;
        private System.Windows.Forms.CheckBox m_chkSubItem;
        private System.Windows.Forms.CheckBox m_chkMainShangPin;
        private System.Windows.Forms.CheckBox m_chkFree;
        private System.Windows.Forms.CheckBox m_chkMainItem;
        private System.Windows.Forms.CheckBox m_chkJiShiType;
        private System.Windows.Forms.CheckBox m_chkJiShiPingJia;
        private System.Windows.Forms.CheckBox m_chkRoomName;
        private System.Windows.Forms.Button BTN_DOWN__LOGO_IF6;
        private System.Windows.Forms.Button MODIFY_CONFIG_IF6;
        private System.Windows.Forms.Button btn_IF6DownParm;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.LinkLabel linkLabel2;
    }
}
