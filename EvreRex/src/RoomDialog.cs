/*
 * Loads the callable rooms from [房间] in room.ini into both a list and the list box, in the same
 * order, so a selected index picks the matching Room. Confirming with a selection sets the public
 * room field and fills its LocalName from [本机]; otherwise room stays null.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Win = IF8OnlineConfigTool.Get;

namespace EvreRex
{
    /// <summary>
    /// 选择要呼叫的房间, 房间列在 room.ini 的 [房间] 中
    /// </summary>
    public partial class RoomDialog : Form
    {
        const string IniFile = ".//room.ini";
        public Room room = null;
        List<Room> rooms = new List<Room>();

        public RoomDialog()
        {
            InitializeComponent();
            StringBuilder value = new StringBuilder(255);
            // Numbering starts at 1 and has no upper bound; the first index with an empty name
            // ends the list, so 房间3 is skipped when 房间2 is missing.
            for (int i = 1; ; i++)
            {
                Win.GetPrivateProfileString("房间", string.Format("房间{0}名称", i), "", value, 255, IniFile);
                if (value.Length == 0)
                    break;
                Room r = new Room();
                r.Name = value.ToString();
                Win.GetPrivateProfileString("房间", string.Format("房间{0}地址", i), "", value, 255, IniFile);
                // The port defaults to 2000 when its key is missing.
                r.IPendPoint = new IPEndPoint(IPAddress.Parse(value.ToString()), Win.GetPrivateProfileInt("房间", string.Format("房间{0}端口", i), 2000, IniFile));
                rooms.Add(r);
                list_Room.Items.Add(r.Name);
            }
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            if (list_Room.SelectedIndex < 0)
            {
                MessageBox.Show("请选择要呼叫的房间", "提示");
                return;
            }
            StringBuilder value = new StringBuilder(255);
            Win.GetPrivateProfileString("本机", "名称", "", value, 255, IniFile);
            room = rooms[list_Room.SelectedIndex];
            room.LocalName = value.ToString();
            this.DialogResult = DialogResult.OK;
        }
    }
}
