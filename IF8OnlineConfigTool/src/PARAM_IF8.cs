/*
 * Grid editor for a fixed list of keys in [配置参数] of the current config file. Each time the form
 * becomes visible it clears the grid, reloads every key and keeps the loaded text in m_Values by
 * row. Save compares each trimmed cell with that snapshot, writes only the keys that differ, then
 * closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IF8OnlineConfigTool
{
    /// <summary>
    /// 修改当前配置文件的 [配置参数], 保存后下一次下载配置参数时使用
    /// </summary>
    public class PARAM_IF8 : Form
    {
        // CEqus.ToIF8DLParam 和 CEqus.TaskWorkProc 读取的键
        private static readonly string[] m_Keys =
        {
            "设备号", "是否自动使用设备名称做房间号", "工作模式", "客人手牌", "服务项目主类数量", "商品主类数量",
            "服务项目主类是否支持扩展项", "商品主类是否支持扩展项", "免费商品项目数量", "技师类型数量", "静音",
            "会员查询需要密码", "会员买单需要密码", "取消派工是否需要刷部长卡", "默认界面类型", "显示房态楼层",
            "会员卡查询是否支持手机号及卡号输入", "会员卡买单是否支持手机号及卡号输入", "显示房号还是当前时间",
            "上钟是否显示上钟方式", "下载房间名称是否先清空房间",
        };
        private DataGridView m_gridParams = new DataGridView();
        private Button m_btnSave = new Button();
        private string[] m_Values = new string[m_Keys.Length];

        public PARAM_IF8()
        {
            m_gridParams.Location = new Point(12, 12);
            m_gridParams.Size = new Size(460, 400);
            // Blocking added and deleted rows, together with the read-only key column, keeps row i
            // tied to m_Keys[i], which Save relies on.
            m_gridParams.AllowUserToAddRows = false;
            m_gridParams.AllowUserToDeleteRows = false;
            m_gridParams.RowHeadersVisible = false;
            m_gridParams.Columns.Add("key", "参数");
            m_gridParams.Columns.Add("value", "值");
            m_gridParams.Columns[0].ReadOnly = true;
            m_gridParams.Columns[0].Width = 280;
            m_gridParams.Columns[1].Width = 160;
            m_btnSave.Text = "保存";
            m_btnSave.Location = new Point(372, 420);
            m_btnSave.Size = new Size(100, 30);
            m_btnSave.Click += new EventHandler(this.m_btnSave_Click);
            this.Controls.Add(m_gridParams);
            this.Controls.Add(m_btnSave);
            this.ClientSize = new Size(484, 462);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "配置参数";
            this.VisibleChanged += new EventHandler(this.PARAM_IF8_VisibleChanged);
        }

        // 打开时读取当前配置文件中的值
        private void PARAM_IF8_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Without clearing, each reopen would append another full set of rows.
                m_gridParams.Rows.Clear();
                for (int i = 0; i < m_Keys.Length; i++)
                {
                    m_Values[i] = ReadIni.Read("配置参数", m_Keys[i]);
                    m_gridParams.Rows.Add(m_Keys[i], m_Values[i]);
                }
            }
        }

        // 只写回修改过的值, 没有的键不会被写成空值
        private void m_btnSave_Click(object sender, EventArgs e)
        {
            // Commits a cell still in edit mode so its latest text is in Cells[1].Value.
            m_gridParams.EndEdit();
            for (int i = 0; i < m_Keys.Length; i++)
            {
                // Convert.ToString turns a null cell into "". Clearing a loaded value therefore
                // writes an empty string, while a key that read as "" and is left empty is not
                // written.
                string value = Convert.ToString(m_gridParams.Rows[i].Cells[1].Value).Trim();
                if (value != m_Values[i])
                {
                    Get.WritePrivateProfileString("配置参数", m_Keys[i], value, CEqus.m_strEquConfigFileName);
                }
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
