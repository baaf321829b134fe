using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IF8OnlineConfigTool;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The configuration tool as Program starts it: the devices of the shipped Equs.ini, the
    /// shipped INI files in a working folder of its own, and the iSmartBellSDK stand-in logging
    /// what reaches the devices to a file.
    /// </summary>
    public class ConfigTool
    {
        public static readonly string Shipped = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string[] Files = { "IFConfig_IF8.ini", "IFConfig_IF6.ini", "下载说明.ini" };
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "IF8OnlineConfigTool.Tests." + Guid.NewGuid().ToString("N"));
        public readonly string Log;
        public readonly IF8ConfigDlg Dialog;

        public ConfigTool()
        {
            Directory.CreateDirectory(Dir);
            Environment.CurrentDirectory = Dir;
            Restore();
            Log = Path.Combine(Dir, "devices.log");
            Environment.SetEnvironmentVariable("ISMARTBELL_LOG", Log);
            Dialog = Ui.Start<IF8ConfigDlg>(typeof(IF8ConfigDlg).Assembly);
        }

        public void Restore()
        {
            foreach (string file in Files)
                File.Copy(Path.Combine(Shipped, file), Path.Combine(Dir, file), true);
        }
    }

    /// <summary>One message that reached a device, as the stand-in logged it.</summary>
    public class Sent
    {
        public string Call, Device;
        public int Command, Count;
        public byte[] Data;

        public Sent(string line)
        {
            string[] words = line.Split(' ');
            Call = words[0];
            Device = words[1];
            Count = int.Parse(words.FirstOrDefault(w => w.StartsWith("nCount="))?.Substring(7) ?? "0");
            Command = Convert.ToInt32(words.First(w => w.StartsWith("cmd=")).Substring(6), 16);
            string hex = words.First(w => w.StartsWith("data=")).Substring(5);
            Data = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }
    }

    /// <summary>All tests share the one program that Program starts.</summary>
    [CollectionDefinition("ConfigTool")]
    public class ConfigToolCollection : ICollectionFixture<ConfigTool>
    {
    }

    [Collection("ConfigTool")]
    public abstract class ConfigToolTestsBase
    {
        protected static readonly Encoding Gbk = Encoding.GetEncoding(936);
        protected readonly ConfigTool tool;
        protected readonly IF8ConfigDlg dialog;
        long logStart;
        int linesStart;

        protected ConfigToolTestsBase(ConfigTool tool)
        {
            this.tool = tool;
            dialog = tool.Dialog;
            Ui.Until(() => CEqus.m_pTaskThread == null, 60);
            Environment.SetEnvironmentVariable("ISMARTBELL_SILENT", null);
            tool.Restore();
            Ui.On(dialog, () =>
            {
                // back to the IF8 panel and its shipped file
                if (!Ui.Field<GroupBox>(dialog, "groupBox4").Visible)
                    Ui.Field<Button>(dialog, "button4").PerformClick();
                Ui.Field<Button>(dialog, "button4").PerformClick();
                foreach (CheckBox box in Ui.Field<GroupBox>(dialog, "groupBox1").Controls.OfType<CheckBox>().Concat(Ui.Field<GroupBox>(dialog, "groupBox4").Controls.OfType<CheckBox>()))
                    box.Checked = false;
            });
            Tick();
            logStart = File.Exists(tool.Log) ? new FileInfo(tool.Log).Length : 0;
            linesStart = Ui.On(dialog, () => Ui.Field<ListBox>(dialog, "m_InfoList").Items.Count);
        }

        protected string FilePath => Ui.Text(Ui.Field<TextBox>(dialog, "m_edtConfigFilePath"));

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));

        protected TreeNode[] TreeNodes() => Ui.On(dialog, () => Nodes(Ui.Field<TreeView>(dialog, "treeView1").Nodes).ToArray());

        /// <summary>Ticks these devices in the tree, and only these.</summary>
        protected void Tick(params string[] devices)
        {
            TreeNode[] leaves = TreeNodes().Where(n => n.Tag != null).ToArray();
            Ui.On(dialog, () =>
            {
                foreach (TreeNode node in leaves)
                    node.Checked = false;
                foreach (TreeNode node in leaves.Where(n => devices.Contains(n.Text)))
                    node.Checked = true;
            });
        }

        protected void Check(params string[] boxes)
        {
            Ui.On(dialog, () =>
            {
                foreach (string box in boxes)
                    Ui.Field<CheckBox>(dialog, box).Checked = true;
            });
        }

        protected void Press(string button)
        {
            Button b = Ui.Field<Button>(dialog, button);
            Ui.Post(dialog, () => b.PerformClick());
        }

        protected void SwitchToIF6()
        {
            Press("button4");
            Ui.Until(() => FilePath.EndsWith("IFConfig_IF6.ini"));
        }

        /// <summary>
        /// Presses a button that opens one of the dialog's forms and waits until the form has read its file:
        /// Mono shows a form as Visible before its own VisibleChanged handler has filled it.
        /// </summary>
        protected T Open<T>(string button, string field) where T : Form
        {
            T form = Ui.Field<T>(dialog, field);
            System.Threading.ManualResetEventSlim read = new System.Threading.ManualResetEventSlim();
            EventHandler filled = (s, e) => { if (form.Visible) read.Set(); };
            Ui.On(dialog, () => form.VisibleChanged += filled);
            Press(button);
            Assert.True(read.Wait(10000), field + " was not shown");
            Ui.On(dialog, () => form.VisibleChanged -= filled);
            return form;
        }

        /// <summary>The list box's lines since the test began.</summary>
        protected string[] Lines() => Ui.On(dialog, () => Ui.Field<ListBox>(dialog, "m_InfoList").Items.Cast<object>().Skip(linesStart).Select(o => o.ToString()).ToArray());

        /// <summary>Presses a download button and waits for the task to end; returns the list box's lines.</summary>
        protected string[] Run(string button, int seconds = 60)
        {
            int ended = Lines().Count(l => l.Contains("配置失败设备"));
            Press(button);
            Ui.Until(() => Lines().Count(l => l.Contains("配置失败设备")) > ended && CEqus.m_pTaskThread == null, seconds);
            return Lines();
        }

        /// <summary>The configuration messages that reached the devices since the test began.</summary>
        protected Sent[] Sent()
        {
            using (FileStream stream = new FileStream(tool.Log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Position = logStart;
                return new StreamReader(stream).ReadToEnd().Split('\n').Where(l => l.StartsWith("IF_SendConfigMessage")).Select(l => new Sent(l)).ToArray();
            }
        }

        /// <summary>Picks a file with 选择配置文件, in the file dialog as a user does.</summary>
        protected void Choose(string path)
        {
            Press("OnBnClickedButtonSelectFile");
            Form picker = Ui.WaitFor(() => Ui.Find(f => f.GetType().Name == "DialogForm" && f.Visible));
            Ui.On(picker, () =>
            {
                picker.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("*")).Text = path;
                picker.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
            Ui.Until(() => FilePath == path);
        }

        /// <summary>A copy of a shipped file, with some lines replaced, as a second file of the user's own.</summary>
        protected string OwnFile(string shipped, params string[] replace)
        {
            string text = File.ReadAllText(Path.Combine(tool.Dir, shipped));
            for (int i = 0; i < replace.Length; i += 2)
                text = text.Replace(replace[i], replace[i + 1]);
            string path = Path.Combine(tool.Dir, "own_" + shipped);
            File.WriteAllText(path, text);
            return path;
        }

        protected static byte[] Field(string text, int size)
        {
            byte[] field = new byte[size];
            Gbk.GetBytes(text).CopyTo(field, 0);
            return field;
        }
    }
}
