/*
 * Loads this machine's name and microphone number from [本机] in room.ini into two text boxes, and
 * on save writes them back and closes the dialog with OK.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Win = IF8OnlineConfigTool.Get;

namespace EvreRex
{
    /// <summary>
    /// 设置本机名称和话筒, 保存在 room.ini 的 [本机] 中
    /// </summary>
    public partial class Form_Set : Form
    {
        const string IniFile = ".//room.ini";

        public Form_Set()
        {
            InitializeComponent();
            StringBuilder value = new StringBuilder(255);
            Win.GetPrivateProfileString("本机", "名称", "", value, 255, IniFile);
            txt_Name.Text = value.ToString();
            // A missing key reads as the default 0, so the box then shows "0".
            txt_Mic.Text = Win.GetPrivateProfileInt("本机", "话筒", 0, IniFile).ToString();
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            Win.WritePrivateProfileString("本机", "名称", txt_Name.Text.Trim(), IniFile);
            Win.WritePrivateProfileString("本机", "话筒", txt_Mic.Text.Trim(), IniFile);
            this.DialogResult = DialogResult.OK;
        }
    }
}
