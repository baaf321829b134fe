using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IF8OnlineConfigTool;
using Xunit;

namespace Tests
{
    public class DownloadTests : ConfigToolTestsBase
    {
        public DownloadTests(ConfigTool tool) : base(tool)
        {
        }

        /// <summary>
        /// Fields have a fixed width and are padded, so trailing zeros and spaces are dropped; a
        /// 4-byte field holding 8001 reads back as 8001.
        /// </summary>
        static string Text(byte[] data, int index, int count) => Gbk.GetString(data, index, count).TrimEnd('\0', ' ');

        [Fact]
        public void DownloadConfigParam_SendsTheParametersToEachTickedDeviceWithItsNameAsRoom()
        {
            Tick("8001", "8002");
            string[] lines = Run("m_btnDownConfig");
            Sent[] sent = Sent();
            // One 0x82 message goes to each ticked device in tree order, each to that device's own
            // address.
            Assert.Equal(new[] { "127.0.0.11", "127.0.0.12" }, sent.Select(s => s.Device));
            Assert.All(sent, s => Assert.Equal(0x82, s.Command));
            // In automatic mode the device's name fills both 4-byte fields, at offsets 4 and 8.
            Assert.Equal(new[] { "8001", "8002" }, sent.Select(s => Text(s.Data, 4, 4)));
            Assert.Equal(new[] { "8001", "8002" }, sent.Select(s => Text(s.Data, 8, 4)));
            // 设备号 1, 包间, 有手牌, then 菜单选项: 结账 免费酒水 派工 技师评价 服务快捷键 on, 考勤 on
            Assert.Equal(new byte[] { 1, 0, 1, 0xec, 0x01 }, new[] { 0, 12, 13, 14, 15 }.Select(i => sent[0].Data[i]));
            Assert.Contains(lines, l => l.EndsWith("设备 2 配置设备参数完成"));
            // The last non-empty line is the summary of failed devices, and it reads 无 when none
            // failed.
            Assert.EndsWith("配置失败设备; 无", lines.Last(l => l.Length > 0));
        }

        [Fact]
        public void DownloadConfigParam_InManualModeAsksTheRoomForASingleDevice()
        {
            // Setting 是否自动使用设备名称做房间号 to 否 makes the tool ask for the room number. It refuses to do
            // that for two ticked devices at once.
            Choose(OwnFile("IFConfig_IF8.ini", "是否自动使用设备名称做房间号=是", "是否自动使用设备名称做房间号=否"));
            Tick("8001", "8003");
            Press("m_btnDownConfig");
            Assert.Equal("下载设备参数一次只能选择一台设备", Ui.Answer());

            Tick("8003");
            Press("m_btnDownConfig");
            Form cancelled = Ui.WaitFor(() => Ui.Find(f => f.Text == "房间号" && f.Visible));
            // The cancelled prompt must send nothing. The Single below proves this, since only the
            // second attempt's message is logged.
            Ui.On(cancelled, () => cancelled.CancelButton.PerformClick());
            Press("m_btnDownConfig");
            // The condition f != cancelled keeps the cancelled prompt from being taken for the new
            // one.
            Form input = Ui.WaitFor(() => Ui.Find(f => f.Text == "房间号" && f.Visible && f != cancelled));
            Ui.On(input, () =>
            {
                input.Controls.OfType<TextBox>().Single().Text = "0123";
                input.AcceptButton.PerformClick();
            });
            Ui.Until(() => Lines().Any(l => l.Contains("配置失败设备")), 30);
            Sent sent = Sent().Single();
            Assert.Equal("127.0.0.13", sent.Device);
            // The typed room 0123 takes the place of the device name in the room field.
            Assert.Equal("0123", Text(sent.Data, 4, 4));
        }

        [Fact]
        public void DownloadWelcome_SendsTheWelcomeText()
        {
            Tick("8002");
            string[] lines = Run("m_btnDownWelcom");
            Sent sent = Sent().Single();
            Assert.Equal(0x8b, sent.Command);
            Assert.Equal(Gbk.GetBytes("欢迎光临"), sent.Data);
            Assert.Contains(lines, l => l.EndsWith("设备 2 配置欢迎词完成"));
        }

        [Fact]
        public void DownloadRecommended_SendsTheRecommendedItems()
        {
            Tick("8001");
            string[] lines = Run("m_btnDownTuiJian");
            Sent sent = Sent().Single();
            Assert.Equal(0x8c, sent.Command);
            Assert.Equal(Gbk.GetBytes("足疗套餐"), sent.Data);
            Assert.Contains(lines, l => l.EndsWith("设备 1 配置推荐项目完成"));
        }

        [Fact]
        public void DownloadBusinessData_SendsEachTickedListPageByPage()
        {
            Tick("8001");
            LinkLabel all = Ui.Field<LinkLabel>(dialog, "linkLabel2");
            Ui.Raise(all, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(all.Links[0]));
            string[] lines = Run("m_btnStartDown");
            Sent[] sent = Sent();
            // Distinct keeps the order of first appearance, so this also fixes the order in which
            // the nine kinds of page are sent.
            Assert.Equal(new[] { 0x87, 0x88, 0x89, 0x8a, 0x8f, 0x85, 0x86, 0x90, 0x8e }, sent.Select(s => s.Command).Distinct());

            // 服务主项目: a clearing page, then one page with both items
            Sent[] main = sent.Where(s => s.Command == 0x87).ToArray();
            Assert.Equal(2, main.Length);
            // The 241 bytes are a count byte and ten entries of 24 bytes each: a 4-byte code and a
            // 20-byte name.
            Assert.All(main, s => Assert.Equal(241, s.Data.Length));
            Assert.Equal(new byte[241], main[0].Data);
            Assert.Equal(new byte[] { 2 }.Concat(Field("0101", 4)).Concat(Field("足疗", 20)).Concat(Field("0102", 4)).Concat(Field("按摩", 20)), main[1].Data.Take(49));
            // 服务子项目: one page for each main item, with its code first
            Sent[] sub = sent.Where(s => s.Command == 0x88).Skip(1).ToArray();
            // Skip(1) passes over the clearing page. Each later page holds a count, its main code,
            // then entries of a 4-byte code and a 20-byte name, so 中药足疗 is the first of 2 entries
            // under 0101.
            Assert.Equal(new[] { "2 0101 1011 中药足疗", "1 0102 1021 全身按摩" }, sub.Select(s => s.Data[0] + " " + Text(s.Data, 1, 4) + " " + Text(s.Data, 5, 4) + " " + Text(s.Data, 9, 20)));
            Assert.Equal(3, sent.Single(s => s.Command == 0x86).Data[0]);
            // Rating entries are 11 bytes: an ASCII digit (0x31 for 1) and a 10-byte name. The
            // next entry then starts with 0x32.
            Assert.Equal(new byte[] { 0x31 }.Concat(Field("一星", 10)).Concat(new byte[] { 0x32 }), sent.Single(s => s.Command == 0x90).Data.Take(12));
            // 房间名称: count, then per room 0, number, name, floor, 0
            byte[] rooms = sent.Single(s => s.Command == 0x8e).Data;
            // The room page is one count byte plus 8 bytes per room: 1 + 3 × 8 = 25.
            Assert.Equal(1 + 3 * 8, rooms.Length);
            // Room 1 reads 0, 1, A101, floor 1, 0, and the next room begins 0, 2.
            Assert.Equal(new byte[] { 3, 0, 1 }.Concat(Field("A101", 4)).Concat(new byte[] { 1, 0, 0, 2 }), rooms.Take(11));
            foreach (string done in new[] { "配置模式主项完成", "配置模式子项完成", "配置商品主项完成", "配置商品子项完成", "配置快捷服务完成", "配置免费商品完成", "配置技师类型完成", "配置技师评价完成", "配置房间名称全部完成" })
                Assert.Contains(lines, l => l.EndsWith("设备 1 " + done));
            Assert.EndsWith("配置失败设备; 无", lines.Last(l => l.Length > 0));
        }

        [Fact]
        public void DownloadBusinessData_SendsANameOfTwentyCharactersWhole()
        {
            Choose(OwnFile("IFConfig_IF8.ini", "免费酒水1名称=茶水", "免费酒水1名称=ABCDEFGHIJKLMNOPQRST"));
            Tick("8001");
            Check("m_chkFree");
            Run("m_btnStartDown");
            // The name field starts at offset 5 of this page. Twenty ASCII letters fill it
            // exactly, leaving no byte for a terminating zero.
            Assert.Equal(Field("ABCDEFGHIJKLMNOPQRST", 20), Sent().Last(s => s.Command == 0x85).Data.Skip(5).Take(20));
        }

        [Fact]
        public void DownloadRoomNames_EndsWithNoRoomsAndWhenTheDeviceFallsSilent()
        {
            // With the line 房间1楼层=1 removed, no room message reaches the device, yet the step
            // still reports done and no device failed.
            Choose(OwnFile("IFConfig_IF8.ini", "房间1楼层=1", ""));
            Tick("8001");
            Check("m_chkRoomName");
            string[] lines = Run("m_btnStartDown", 30);
            Assert.Empty(Sent());
            Assert.Contains(lines, l => l.EndsWith("设备 1 配置房间名称全部完成"));
            Assert.EndsWith("配置失败设备; 无", lines.Last(l => l.Length > 0));

            // silent from a page of the clearing on, each paged step gives the device up once
            OwnFile("IFConfig_IF8.ini", "下载房间名称是否先清空房间=否", "下载房间名称是否先清空房间=是");
            Press("m_btnStartDown");
            Ui.Until(() => Sent().Any(s => s.Command == 0x8e));
            // The device is silenced only after its first room page arrives, so the timeout falls
            // inside the paged step.
            Environment.SetEnvironmentVariable("ISMARTBELL_SILENT", "127.0.0.11");
            // There are two summary lines, the first run's and this one's, because Lines counts
            // from the start of the test.
            Ui.Until(() => Lines().Count(l => l.Contains("配置失败设备")) == 2 && CEqus.m_pTaskThread == null, 30);
            Assert.Contains(Lines(), l => l.EndsWith("设备 1 配置房间名称超时无回应"));
            Assert.Contains("配置失败设备; 8001", Lines().Last(l => l.Length > 0));
        }

        [Fact]
        public void DownloadBusinessData_WithNothingTicked_AsksForAnItem()
        {
            Tick("8001");
            Press("m_btnStartDown");
            Assert.Equal("请先选择需要下载的配置项", Ui.Answer());
        }

        [Fact]
        public void ADeviceThatNeverAnswers_IsReportedAndTheNextDeviceIsStillConfigured()
        {
            Environment.SetEnvironmentVariable("ISMARTBELL_SILENT", "127.0.0.11");
            Tick("8001", "8002");
            string[] lines = Run("m_btnDownWelcom");
            Assert.Contains(lines, l => l.EndsWith("设备 1 配置欢迎词超时无回应"));
            Assert.Contains(lines, l => l.EndsWith("设备 2 配置欢迎词完成"));
            Assert.EndsWith("配置失败设备; 8001", lines.Last(l => l.Length > 0));
        }

        [Fact]
        public void Stop_EndsTheTaskAfterItsStepAndClosingWaitsForIt()
        {
            // Both devices are silent, so the task stays on its first step long enough for stop
            // and close to be pressed during it.
            Environment.SetEnvironmentVariable("ISMARTBELL_SILENT", "127.0.0.11,127.0.0.12");
            Tick("8001", "8002");
            Press("m_btnDownWelcom");
            Ui.Until(() => Sent().Length == 1);
            Press("button3");
            Ui.Post(dialog, () => dialog.Close());
            Press("button2");
            Ui.Until(() => Lines().Any(l => l.Contains("配置失败设备")), 30);
            Assert.True(Ui.On(dialog, () => dialog.Visible));
            Assert.Equal("127.0.0.11", Sent().Single().Device);
        }

        [Fact]
        public void ChoosingAFile_DownloadsFromIt()
        {
            // Only the welcome line differs from the shipped file, so a sent 您好 can only come from
            // the chosen file.
            string own = OwnFile("IFConfig_IF8.ini", "待机界面欢迎词=欢迎光临", "待机界面欢迎词=您好");
            Choose(own);
            Tick("8001");
            Run("m_btnDownWelcom");
            Assert.Equal(Gbk.GetBytes("您好"), Sent().Single().Data);
        }

        [Fact]
        public void Help_ShowsTheDownloadNotes()
        {
            LinkLabel help = Ui.Field<LinkLabel>(dialog, "linkLabel1");
            Ui.Raise(help, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(help.Links[0]));
            // The whole text of 下载说明.ini is shown. Once the file is deleted, a fixed message
            // appears instead.
            Assert.Equal(File.ReadAllText(Path.Combine(tool.Dir, "下载说明.ini")), Ui.Answer());
            File.Delete(Path.Combine(tool.Dir, "下载说明.ini"));
            Ui.Raise(help, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(help.Links[0]));
            Assert.Equal("下载说明文件未发现", Ui.Answer());
        }

        [Fact]
        public void ConfigParameters_AreSavedForTheNextDownload()
        {
            // Open waits for VisibleChanged, so the grid below has already been filled from the
            // file.
            Form param = Open<PARAM_IF8>("button5", "paramif8");
            Ui.On(param, () =>
            {
                DataGridView grid = param.Controls.OfType<DataGridView>().Single();
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "设备号");
                Assert.Equal("1", row.Cells[1].Value);
                row.Cells[1].Value = "7";
                param.Controls.OfType<Button>().Single(b => b.Text == "保存").PerformClick();
            });
            Ui.Until(() => Ui.Find(f => f is PARAM_IF8 && f.Visible) == null);
            Tick("8001");
            Run("m_btnDownConfig");
            // Byte 0 of the 0x82 data is 设备号. The saved 7 is also written into the working
            // IFConfig_IF8.ini itself.
            Assert.Equal(7, Sent().Single().Data[0]);
            Assert.Contains("设备号=7\n", File.ReadAllText(Path.Combine(tool.Dir, "IFConfig_IF8.ini")));
        }

        [Fact]
        public void SetIF6Logo_DownloadsTheLogoInPiecesAndTellsTheResult()
        {
            SwitchToIF6();
            Assert.True(CEqus.m_bThreadControlPauseIF6);
            Tick("6001");
            Form logo = Open<SetIF6Logo>("BTN_DOWN__LOGO_IF6", "if6logo");
            TextBox[] lines = Ui.On(logo, () => logo.Controls.OfType<TextBox>().ToArray());
            // There are eight text boxes, one per logo line, filled from IFConfig_IF6.ini.
            Assert.Equal(new[] { "欢迎光临", "足疗会所", "", "", "IF6", "", "", "0001" }, lines.Select(Ui.Text));
            Ui.On(logo, () =>
            {
                lines[2].Text = "贵宾";
                logo.Controls.OfType<Button>().Single().PerformClick();
            });
            Assert.Equal("设备号和LOGO下载成功", Ui.Answer(DialogResult.OK, 15));
            Ui.On(logo, () => logo.Close());

            Sent[] sent = Sent();
            // Every piece goes to COM3 as command 0xca with exactly 16 bytes of data.
            Assert.All(sent, s => Assert.Equal(new object[] { "IF_SendConfigMessage_IF6", "COM3", 0xca, 16 }, new object[] { s.Call, s.Device, s.Command, s.Data.Length }));
            // Count numbers the pieces 0, 1, 2 and so on, in sending order.
            Assert.Equal(Enumerable.Range(0, sent.Length), sent.Select(s => s.Count));
            byte[] expected = Gbk.GetBytes("欢迎光临%足疗会所%贵宾%%IF6%%%0001%");
            // The lines, each followed by %, come to 35 bytes in GBK, at 2 bytes per Chinese
            // character. That gives (35 + 15) / 16 = 3 pieces, and the padding of the last piece
            // is left out by Take(expected.Length).
            Assert.Equal((expected.Length + 15) / 16, sent.Length);
            Assert.Equal(expected, sent.SelectMany(s => s.Data).Take(expected.Length));
            // The edited third line is also saved to the IF6 file.
            Assert.Contains("待机3行=贵宾\n", File.ReadAllText(Path.Combine(tool.Dir, "IFConfig_IF6.ini")));
        }

        [Fact]
        public void FlowParameters_AreDownloadedFromTheChosenFileBeforeAndAfterEditing()
        {
            SwitchToIF6();
            Tick("6002");
            // The flag message is 17 ASCII digits, one per check box, followed by a 0x04 byte.
            string Flags() => Encoding.ASCII.GetString(Sent().Last().Data);
            Run("btn_IF6DownParm");
            Assert.Equal("11011111110010100\u0004", Flags());

            Form param = Open<PARAM_IF6>("MODIFY_CONFIG_IF6", "paramif6");
            Ui.On(param, () =>
            {
                CheckBox[] flags = param.Controls.OfType<CheckBox>().ToArray();
                Assert.Equal(17, flags.Length);
                Assert.True(flags.Single(c => c.Text == "KRYSP").Checked);
                Assert.False(flags.Single(c => c.Text == "QZXLRSZFS").Checked);
                // QZXLRSZFS is the third digit, which turns from 0 to 1 in the next download;
                // KRYSP is the first digit.
                flags.Single(c => c.Text == "QZXLRSZFS").Checked = true;
                param.Controls.OfType<Button>().Single().PerformClick();
            });
            Ui.Until(() => Ui.Find(f => f is PARAM_IF6 && f.Visible) == null);
            Assert.Contains("QZXLRSZFS=1\n", File.ReadAllText(Path.Combine(tool.Dir, "IFConfig_IF6.ini")));

            string[] lines = Run("btn_IF6DownParm");
            Sent sent = Sent().Last();
            Assert.Equal(new object[] { "COM3", 0xc9 }, new object[] { sent.Device, sent.Command });
            Assert.Equal("11111111110010100\u0004", Flags());
            Assert.Contains(lines, l => l.EndsWith("设备 2 配置流程参数完成,请重启设备"));

            // OwnFile copies the working IF6 file, which already holds QZXLRSZFS=1, so turning
            // KRYSP off changes only the first digit.
            Choose(OwnFile("IFConfig_IF6.ini", "KRYSP=1", "KRYSP=0"));
            Run("btn_IF6DownParm");
            Assert.Equal("01111111110010100\u0004", Flags());
        }

        [Fact]
        public void DownloadIF6Data_SendsOneEntryPerMessageUntilTheEnd()
        {
            SwitchToIF6();
            Tick("6001");
            Check("m_chkIF6DownMoshi", "m_chkIF6DownKuaiJie", "m_chkIF6DownJiShiType", "m_chkIF6DownShangPin");
            string[] lines = Run("m_btnIF6StartDL");
            // Count is the entry's index within its list, and the data is trimmed of trailing
            // spaces.
            string Entry(Sent s) => s.Command.ToString("x") + " " + s.Count + " " + Gbk.GetString(s.Data).TrimEnd(' ');
            // Each list ends with one more message whose entry is %%%, sent after its real
            // entries.
            Assert.Equal(new[]
            {
                "cb 0 足疗%", "cb 1 按摩%", "cb 2 %%%",
                "cc 0 加水%", "cc 1 加毛巾%", "cc 2 %%%",
                "cd 0 足疗技师%", "cd 1 按摩技师%", "cd 2 %%%",
                "ce 0 可乐%", "ce 1 瓜子%", "ce 2 %%%",
            }, Sent().Select(Entry));
            foreach (string done in new[] { "配置模式完成,请重启设备", "配置快捷服务完成,请重启设备", "配置技师类型完成,请重启设备", "配置商品完成,请重启设备" })
                Assert.Contains(lines, l => l.EndsWith("设备 1 " + done));
        }

        /// <summary>Presses each button and answers the warning it shows.</summary>
        string[] Warnings(params string[] buttons)
        {
            // Each warning is answered before the next button is pressed, so the answers come back
            // in the order of the buttons.
            return buttons.Select(b =>
            {
                Press(b);
                return Ui.Answer();
            }).ToArray();
        }

        [Fact]
        public void Downloads_AreRefusedWhenNoDeviceIsTicked()
        {
            Assert.All(Warnings("m_btnDownConfig", "m_btnDownWelcom", "m_btnDownTuiJian", "m_btnStartDown"), w => Assert.Equal("请先选择需要设置的设备", w));
            SwitchToIF6();
            Assert.All(Warnings("m_btnIF6StartDL", "btn_IF6DownParm"), w => Assert.Equal("请先选择需要设置的设备", w));
            // The logo button has its own warning when no device is ticked.
            Assert.Equal("请先随意勾选一台IF6/IF7设备，配置设备号同端口下只能接入单台设备", Warnings("BTN_DOWN__LOGO_IF6").Single());
            Assert.Empty(Sent());
        }

        [Fact]
        public void Downloads_AreRefusedWhenTheFileIsMissing()
        {
            // Both working files are deleted here, and the base constructor copies them back
            // before the next test.
            File.Delete(Path.Combine(tool.Dir, "IFConfig_IF8.ini"));
            File.Delete(Path.Combine(tool.Dir, "IFConfig_IF6.ini"));
            Tick("8001", "6001");
            Assert.All(Warnings("m_btnDownConfig", "m_btnDownWelcom", "m_btnDownTuiJian", "m_btnStartDown"), w => Assert.Equal("配置文件未发现，请先选择配置文件路径", w));
            SwitchToIF6();
            // Only m_btnIF6StartDL names IF6 in its message; the other IF6 buttons give the same
            // text as the IF8 ones.
            Assert.Equal("配置文件未发现，请先选择IF6配置文件路径", Warnings("m_btnIF6StartDL").Single());
            Assert.All(Warnings("btn_IF6DownParm", "BTN_DOWN__LOGO_IF6", "MODIFY_CONFIG_IF6"), w => Assert.Equal("配置文件未发现，请先选择配置文件路径", w));
            Assert.Empty(Sent());
        }

        [Fact]
        public void Downloads_AreRefusedWhenTheFileIsOfTheOtherType()
        {
            Tick("8001", "6001");
            // Each panel refuses a chosen file of the other kind, and the message names the kind
            // it expects.
            Choose(Path.Combine(tool.Dir, "IFConfig_IF6.ini"));
            Assert.All(Warnings("m_btnDownConfig", "m_btnDownWelcom", "m_btnDownTuiJian", "m_btnStartDown"), w => Assert.Equal("配置文件不匹配，请选择匹配IF8的配置文件", w));
            SwitchToIF6();
            Choose(Path.Combine(tool.Dir, "IFConfig_IF8.ini"));
            Assert.All(Warnings("m_btnIF6StartDL", "btn_IF6DownParm", "BTN_DOWN__LOGO_IF6", "MODIFY_CONFIG_IF6"), w => Assert.Equal("配置文件不匹配，请选择匹配IF6的配置文件", w));
            Assert.Empty(Sent());
        }
    }
}
