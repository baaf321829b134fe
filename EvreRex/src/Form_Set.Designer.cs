namespace EvreRex
{
    partial class Form_Set
    {
        private void InitializeComponent()
        {
            this.lbl_Name = new System.Windows.Forms.Label();
            this.txt_Name = new System.Windows.Forms.TextBox();
            this.lbl_Mic = new System.Windows.Forms.Label();
            this.txt_Mic = new System.Windows.Forms.TextBox();
            this.btn_Save = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_Name
            // 
            this.lbl_Name.Location = new System.Drawing.Point(12, 15);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Size = new System.Drawing.Size(70, 20);
            this.lbl_Name.Text = "本机名称";
            // 
            // txt_Name
            // 
            this.txt_Name.Location = new System.Drawing.Point(88, 12);
            this.txt_Name.MaxLength = 4;
            this.txt_Name.Name = "txt_Name";
            this.txt_Name.Size = new System.Drawing.Size(136, 21);
            this.txt_Name.TabIndex = 0;
            // 
            // lbl_Mic
            // 
            this.lbl_Mic.Location = new System.Drawing.Point(12, 45);
            this.lbl_Mic.Name = "lbl_Mic";
            this.lbl_Mic.Size = new System.Drawing.Size(70, 20);
            this.lbl_Mic.Text = "话筒";
            // 
            // txt_Mic
            // 
            this.txt_Mic.Location = new System.Drawing.Point(88, 42);
            this.txt_Mic.Name = "txt_Mic";
            this.txt_Mic.Size = new System.Drawing.Size(136, 21);
            this.txt_Mic.TabIndex = 1;
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(124, 76);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(100, 30);
            this.btn_Save.TabIndex = 2;
            this.btn_Save.Text = "保 存";
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // Form_Set
            // 
            this.AcceptButton = this.btn_Save;
            this.ClientSize = new System.Drawing.Size(236, 118);
            this.Controls.Add(this.lbl_Name);
            this.Controls.Add(this.txt_Name);
            this.Controls.Add(this.lbl_Mic);
            this.Controls.Add(this.txt_Mic);
            this.Controls.Add(this.btn_Save);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Set";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_Name;
        private System.Windows.Forms.TextBox txt_Name;
        private System.Windows.Forms.Label lbl_Mic;
        private System.Windows.Forms.TextBox txt_Mic;
        private System.Windows.Forms.Button btn_Save;
    }
}
