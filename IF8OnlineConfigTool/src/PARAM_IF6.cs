/*
 * Edits every IF6Param flag through one checkbox each, finding the fields by reflection so the
 * form follows whatever fields that class declares. Each time the form becomes visible it copies
 * the static flags into the boxes. Save writes each box back to its static field and to [流程参数] in
 * the current config file as "1" or "0", then closes with OK.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace IF8OnlineConfigTool
{
    /// <summary>
    /// 修改IF6的流程参数, 每个参数一个勾选框, 保存到 IF6Param 和配置文件的 [流程参数]
    /// </summary>
    public class PARAM_IF6 : Form
    {
        /// <summary>
        /// Index i of m_Fields and index i of m_chkParams always refer to the same flag, and every
        /// loop below relies on that pairing.
        /// </summary>
        private FieldInfo[] m_Fields = typeof(IF6Param).GetFields();
        private CheckBox[] m_chkParams;
        private Button m_btnSave = new Button();

        public PARAM_IF6()
        {
            m_chkParams = new CheckBox[m_Fields.Length];
            for (int i = 0; i < m_Fields.Length; i++)
            {
                m_chkParams[i] = new CheckBox();
                m_chkParams[i].Text = m_Fields[i].Name.Substring(3);
                // Three columns 130 px apart and rows 28 px apart; e.g. of 17 fields, index 16
                // lands in column 1, row 5, at (142, 152).
                m_chkParams[i].Location = new Point(12 + 130 * (i % 3), 12 + 28 * (i / 3));
                m_chkParams[i].Size = new Size(125, 24);
                this.Controls.Add(m_chkParams[i]);
            }
            // Rounds the row count up: (17 + 2) / 3 = 6 rows, so bottom = 12 + 168 = 180 and the
            // button sits at y 188.
            int bottom = 12 + 28 * ((m_Fields.Length + 2) / 3);
            m_btnSave.Text = "保存";
            m_btnSave.Location = new Point(292, bottom + 8);
            m_btnSave.Size = new Size(100, 30);
            m_btnSave.Click += new EventHandler(this.m_btnSave_Click);
            this.Controls.Add(m_btnSave);
            this.ClientSize = new Size(404, bottom + 50);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "修改流程参数";
            this.VisibleChanged += new EventHandler(this.PARAM_IF6_VisibleChanged);
        }

        // 打开时显示 ReadIni.CONFIG_IF6 读取的参数
        private void PARAM_IF6_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                for (int i = 0; i < m_Fields.Length; i++)
                {
                    m_chkParams[i].Checked = (bool)m_Fields[i].GetValue(null);
                }
            }
        }

        private void m_btnSave_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < m_Fields.Length; i++)
            {
                m_Fields[i].SetValue(null, m_chkParams[i].Checked);
                Get.WritePrivateProfileString("流程参数", m_Fields[i].Name.Substring(3), m_chkParams[i].Checked ? "1" : "0", CEqus.m_strEquConfigFileName);
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
