namespace EvreRex
{
    partial class RoomDialog
    {
        private void InitializeComponent()
        {
            this.list_Room = new System.Windows.Forms.ListBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // list_Room
            // 
            this.list_Room.Location = new System.Drawing.Point(12, 12);
            this.list_Room.Name = "list_Room";
            this.list_Room.Size = new System.Drawing.Size(212, 220);
            this.list_Room.TabIndex = 0;
            this.list_Room.DoubleClick += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(12, 244);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(100, 30);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "呼 叫";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(124, 244);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(100, 30);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "取 消";
            // 
            // RoomDialog
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(236, 286);
            this.Controls.Add(this.list_Room);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RoomDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "选择房间";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox list_Room;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
