/*
 * Tests that starting the tool shows the devices as a tree grouped by type and area, fills CEqus
 * with each device's settings, and brings every device online through the logged calls.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IF8OnlineConfigTool;
using Xunit;

namespace Tests
{
    public class StartTests : ConfigToolTestsBase
    {
        public StartTests(ConfigTool tool) : base(tool)
        {
        }

        [Fact]
        public void Start_ShowsTheDevicesOfEqusIniByAreaAndTheIF8File()
        {
            // The tree is read through Ui.On because its controls belong to the dialog's UI
            // thread.
            TreeNode[] roots = Ui.On(dialog, () => Ui.Field<TreeView>(dialog, "treeView1").Nodes.Cast<TreeNode>().ToArray());
            // Tree renders a node's text followed by its children in parentheses, recursively, so
            // an area with two devices gives "一楼(8001,8002)".
            string Tree(TreeNode node) => node.Text + (node.Nodes.Count == 0 ? "" : "(" + string.Join(",", node.Nodes.Cast<TreeNode>().Select(Tree)) + ")");
            Assert.Equal(new[] { "全部IF8(一楼(8001,8002),二楼(8003))", "全部IF6(三楼(6001,6002))" }, Ui.On(dialog, () => roots.Select(Tree).ToArray()));
            Assert.Equal(tool.Dir + "\\IFConfig_IF8.ini", FilePath);

            CEqu if6 = CEqus.m_EqusList.Single(e => e.m_strEquName == "6002");
            Assert.Equal(new object[] { CEqu.EQU_TYPE_IF6, 2, 3, "三楼", 3, 4 }, new object[] { if6.m_nEquType, if6.m_nEquNo, if6.m_nEquCOM, if6.m_strAreaName, if6.m_nAreaIndex, if6.m_nEquIndex });
            Assert.Equal("127.0.0.13", CEqus.m_EqusList.Single(e => e.m_strEquName == "8003").m_strEquIP);
        }

        [Fact]
        public void Start_JoinsTheDevicesSoThatTheirAnswersReachCEqus()
        {
            // The log is read only after every device reports both states, or later calls could be
            // missing.
            Ui.Until(() => CEqus.m_EqusList.All(e => e.m_bOnlineState && e.m_bIPState), 15);
            string[] log = File.ReadAllLines(tool.Log);
            Assert.Contains("IF_AddEquIPPort port=8900 type=2 equ=0 cmd=0x00 len=0 data=", log);
            Assert.Single(log, l => l.StartsWith("IF_AddCOMPortEqu COM3 type=1 baud=2400"));
            foreach (string address in new[] { "127.0.0.11", "127.0.0.12", "127.0.0.13" })
                Assert.Contains("IF_SendUpdateTimeMessage " + address + " equ=" + address.Last() + " cmd=0x84 len=0 data=", log);
            Assert.Contains("IF_SendOnlineCheckMessage_IF6 COM3 equ=2 cmd=0x40 len=0 data=", log);
            Assert.Null(Ui.Find(f => f.GetType().Name == "MessageBoxForm"));
        }
    }
}
