/*
 * Dialog with one text box per LogoKeys row for the IF6 device number and screen lines. Opening it
 * shows the IF6LOGO values. 下载 copies each box into IF6LOGO and into [设备号和LOGO] of the current
 * config file, then resets the CEqus task list, flags the logo download and starts the config
 * thread. The result comes back through the CEqus.SetIF6 event and is passed to the UI thread with
 * BeginInvoke before a message box is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IF8OnlineConfigTool
{
    /// <summary>
    /// 设置IF6设备的设备号和LOGO, 保存到配置文件后下载到勾选的IF6设备
    /// </summary>
    public class SetIF6Logo : Form
    {
        private TextBox[] m_edtLines = new TextBox[ReadIni.LogoKeys.GetLength(0)];
        private Button m_btnDown = new Button();

        public SetIF6Logo()
        {
            for (int i = 0; i < m_edtLines.Length; i++)
            {
                Label label = new Label();
                label.Text = ReadIni.LogoKeys[i, 1];
                label.Location = new Point(12, 15 + 30 * i);
                label.Size = new Size(70, 20);
                m_edtLines[i] = new TextBox();
                m_edtLines[i].Location = new Point(88, 12 + 30 * i);
                m_edtLines[i].Size = new Size(200, 21);
                this.Controls.Add(label);
                this.Controls.Add(m_edtLines[i]);
            }
            m_btnDown.Text = "下载";
            // The layout follows the row count: 8 rows put the button at y = 15 + 240 = 255 and
            // make the client area 57 + 240 = 297 high.
            m_btnDown.Location = new Point(188, 15 + 30 * m_edtLines.Length);
            m_btnDown.Size = new Size(100, 30);
            m_btnDown.Click += new EventHandler(this.m_btnDown_Click);
            this.Controls.Add(m_btnDown);
            this.ClientSize = new Size(300, 57 + 30 * m_edtLines.Length);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "设置设备号";
            this.VisibleChanged += new EventHandler(this.SetIF6Logo_VisibleChanged);
            CEqus.SetIF6 += new CEqus.Set(this.OnSetIF6);
        }

        // 打开时显示 IF6LOGO 的内容
        private void SetIF6Logo_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                for (int i = 0; i < m_edtLines.Length; i++)
                {
                    m_edtLines[i].Text = (string)ReadIni.LogoField(i).GetValue(null);
                }
            }
        }

        private void m_btnDown_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < m_edtLines.Length; i++)
            {
                ReadIni.LogoField(i).SetValue(null, m_edtLines[i].Text);
                Get.WritePrivateProfileString("设备号和LOGO", ReadIni.LogoKeys[i, 1], m_edtLines[i].Text, CEqus.m_strEquConfigFileName);
            }
            CEqus.m_TaskList.clear();
            CEqus.m_TaskList.bIF6DLLogo = true;
            CEqus.StartConfigThread();
        }

        // 下载线程报告的结果
        private void OnSetIF6(bool status)
        {
            // BeginInvoke needs a window handle, so a result that arrives before the form has a
            // handle, or after the handle is gone, is dropped.
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(new Action(() => MessageBox.Show(this, status ? "设备号和LOGO下载成功" : "设备号和LOGO下载失败", "设置设备号")));
            }
        }
    }
}
