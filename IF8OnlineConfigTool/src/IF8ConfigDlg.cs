/*
 * Lets the user tick IF8 and IF6 devices in a checkbox tree, pick a configuration .ini file and
 * choose the items to download. The work is then handed to CEqus as shared static state: the
 * selected device lists, the config file path and the flags in m_TaskList, followed by a call to
 * CEqus.StartConfigThread. Each download handler first rebuilds the selection with GetNodeValues,
 * then checks that a device is selected, that the file exists and that ReadIni accepts it. It
 * clears m_TaskList before setting its own flags, so flags from an earlier run are not carried
 * over. Progress, log lines and button enabling come back through CEqus's static events, whose
 * handlers switch to the UI thread when needed. Closing is refused while CEqus.m_pTaskThread is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Microsoft.VisualBasic;
using IF8OnlineConfigTool.Properties;
namespace IF8OnlineConfigTool
{
    public partial class IF8ConfigDlg : Form
    {
        /// <summary>
        /// One ReadIni instance does the file-match checks for every download button.
        /// </summary>
        ReadIni readIni = new ReadIni();
        public IF8ConfigDlg()
        {
            InitializeComponent();
            // All three handlers test InvokeRequired, so CEqus may raise these events from its
            // task thread and the UI is still updated on the UI thread.
            CEqus.InfoMsgEvent += new CEqus.InfoEventHandler(this.OnNotifyInfoMsg);
            CEqus.PGMsgEvent += new CEqus.PGEventHandler(this.OnNotifyPGMsg);
            CEqus.ButtonEnableMsgEvent += new CEqus.ButtonEventHandler(this.OnNotifyButtonEnableMsg);
        }
        #region 成员变量
        /// <summary>
        /// Receives the Name, which is the device number, of each checked device node while the
        /// selection is rebuilt; it is cleared at the start of GetNodeValues.
        /// </summary>
        List<string> result = new List<string>();
        /// <summary>
        /// Static scratch list shared by GetSelectEqus and GetNodeText. It is cleared, filled with
        /// the Tag of each checked device node under one root, then copied into the CEqus
        /// selection, so its contents only hold during one GetSelectEqus call.
        /// </summary>
        private static List<CEqu> List = new List<CEqu>();
        /// <summary>
        /// The dialogs are created once with the form and shown modally again on each click.
        /// </summary>
        private SetIF6Logo if6logo = new SetIF6Logo();
        private PARAM_IF6 paramif6 = new PARAM_IF6();
        private PARAM_IF8 paramif8 = new PARAM_IF8();
        #endregion
        private void IF8ConfigDlg_Load(object sender, EventArgs e)
        {
            m_InfoList.DrawMode = DrawMode.OwnerDrawVariable; //设置为OwnerDrawFixed表示可以自定义 指定项的显示样式
            // With owner drawing, m_InfoList paints nothing itself, so this handler does all item
            // painting.
            m_InfoList.DrawItem += new DrawItemEventHandler(this.m_InfoList_DrawItem);
            // The tree is built from CEqus.m_EqusList as it stands when the form loads.
            GettreeView1();

            // Defaults to IFConfig_IF8.ini in the current directory. The path is stored both in
            // the text box and in CEqus.m_strEquConfigFileName, which every later file check
            // reads.
            CEqus.m_strEquConfigFileName = m_edtConfigFilePath.Text = Environment.CurrentDirectory + "\\IFConfig_IF8.ini";
            // Same spot that button4_Click uses when it swaps the IF8 and IF6 panels.
            groupBox1.Location = new Point(206, 57);
        }
        private void m_InfoList_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The whole item rectangle is filled first, so old text is cleared and the selection
            // colour from e.BackColor shows behind the new text.
            using (SolidBrush back = new SolidBrush(e.BackColor))
                e.Graphics.FillRectangle(back, e.Bounds);
            // Index is -1 when the list has no items; then only the background and the focus frame
            // are painted.
            if (e.Index >= 0)
            {
                using (StringFormat sf = new StringFormat())
                using (SolidBrush fore = new SolidBrush(e.ForeColor))
                {
                    // Centres the text vertically within the item bounds, while it stays at the
                    // left edge horizontally.
                    sf.LineAlignment = StringAlignment.Center;
                    e.Graphics.DrawString(((ListBox)sender).Items[e.Index].ToString(), e.Font,
                                fore,
                                e.Bounds, sf);
                }
            }
            e.DrawFocusRectangle();//焦点框
        }
        private void m_InfoList_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            e.ItemHeight = e.ItemHeight + 12; //设置自定义的列表项的行高
        }
        //树结点显示
        private bool FindNode(TreeNode node, string name)
        {
            // Returns false as soon as a direct child has the given text and true when none does,
            // so true means the area node still has to be created. Only one level of children is
            // searched.
            foreach (TreeNode node1 in node.Nodes)
            {
                if (node1.Text == name) return false;
            }
            return true;
        }
        public void Bind_TreeView(TreeView treeview, String text)
        {
            int indexno = 0;
            treeview.Nodes.Clear();
            
            foreach (CEqu sinfo in CEqus.m_EqusList)
            {
                if (CEqu.EQU_TYPE_IF8 == sinfo.m_nEquType)
                {
                    if (sinfo.m_nAreaIndex != indexno)
                    {
                        TreeNode treenode = new TreeNode();
                        treenode.Text = text;                    
                        treeview.Nodes.Add(treenode);                    
                        indexno = sinfo.m_nAreaIndex;
                        CreateChildNodes(treenode, text, sinfo.m_strAreaName, treenode.Text);
                    }
                }
            }

        }

        public void CreateChildNodes(TreeNode treenode, String parentName, String text, String index)
        {
            
            foreach (CEqu info in CEqus.m_EqusList)
            {       
                TreeNode node = new TreeNode();
                node.Text = text;
                treenode.Nodes.Add(node);
                CreateGrandsonNodes(node, text, info.m_strEquName, node.Text);
            }
        }
        public void CreateGrandsonNodes(TreeNode treenode, String parentName, String text, String index)
        {

            foreach (CEqu info in CEqus.m_EqusList)
            {
                TreeNode node = new TreeNode();
                node.Text = text;
                treenode.Nodes.Add(node);
            }
        }

        private void OnBnClickedButtonSelectFile_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog keeps the path chosen before.
            string path = CEqus.m_strEquConfigFileName;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = Environment.CurrentDirectory;
            // The current directory stays the folder the tool started in, which the default
            // configuration files and the help are read from.
            dlg.RestoreDirectory = true;
            dlg.Filter = "文本文件(*.ini)|*.ini|所有文件(*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                path = dlg.FileName;
            }
            // Writes the path back to both places, so the text box and CEqus always name the same
            // file.
            CEqus.m_strEquConfigFileName = m_edtConfigFilePath.Text = path;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Closing is allowed only when no task thread object is set; otherwise the click does
            // nothing. The pause flag is reset before closing, as FormClosing also does.
            if (CEqus.m_pTaskThread == null)
            {
                CEqus.m_bThreadControlPauseIF6 = false;
                this.Close();
            }
          
        }
        //设置节点
        private void GettreeView1()
        {
            // Two fixed roots. GetSelectEqus later finds them by these exact texts, so the texts
            // here and there must match.
            TreeNode node_1 = new TreeNode();
            node_1.Text = "全部IF8";
            treeView1.Nodes.Add(node_1);
            TreeNode node_2 = new TreeNode();
            node_2.Text = "全部IF6";
            treeView1.Nodes.Add(node_2);
           

            // trenode1 and trenode2 hold the area node created last under each root, and each
            // device is added under that node.
            TreeNode trenode1 = new TreeNode();
            TreeNode trenode2 = new TreeNode();
            int[] areaid= new int[30];
            foreach (CEqu sinfo in CEqus.m_EqusList)
            {
                if (CEqu.EQU_TYPE_IF8 == sinfo.m_nEquType)
                {
                    // A new area node is made only when no child of the root has that area name
                    // yet.
                    if (FindNode(node_1, sinfo.m_strAreaName))
                    {
                        TreeNode treenode1 = new TreeNode(sinfo.m_strAreaName);

                        node_1.Nodes.Add(treenode1);
                        trenode1 = treenode1;

                    }
                    TreeNode node1 = new TreeNode(sinfo.m_strEquName);
                   // The device number goes into Name and the CEqu into Tag. A non-empty Name is
                   // what later marks a node as a device, since roots and area nodes are left
                   // without one.
                   node1.Name = sinfo.m_nEquNo.ToString();
                   node1.Tag = sinfo;
                    trenode1.Nodes.Add(node1);                   
                }
                else if (CEqu.EQU_TYPE_IF6 == sinfo.m_nEquType)
                {
                    if (FindNode(node_2, sinfo.m_strAreaName))
                    {
                        TreeNode treenode2 = new TreeNode(sinfo.m_strAreaName);
                        node_2.Nodes.Add(treenode2);
                        trenode2 = treenode2;
                    }
                    TreeNode node2 = new TreeNode(sinfo.m_strEquName);
                    node2.Name = sinfo.m_nEquNo.ToString();
                    node2.Tag = sinfo;
                    trenode2.Nodes.Add(node2);           
                }
            }
            treeView1.ExpandAll();

        }



        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {

                try
                {
                    if (e.Node.Nodes.Count > 0)
                    {
                        bool IsCheckAll = true;
                        foreach (TreeNode node in e.Node.Nodes)
                        {
                            if (node.Checked == false)
                            {
                                IsCheckAll = false;
                            }
                        }
                        // Children take the parent's state when the parent is checked, or when it
                        // is unchecked while every child is still checked, as when a user unchecks
                        // a full group. An uncheck caused by one child being cleared leaves that
                        // child unchecked, so the siblings keep their ticks.
                        if (e.Node.Checked || IsCheckAll)
                        {                           
                            foreach (TreeNode node in e.Node.Nodes)
                            {
                                if (node.Checked != e.Node.Checked)
                                {
                                    // Setting Checked raises AfterCheck again for that child, so
                                    // the change cascades down the whole subtree. The inequality
                                    // test keeps nodes that already match from firing again.
                                    node.Checked = e.Node.Checked;
                                }
                            }
                        }
                    }
                    // Upward pass: the parent becomes checked once all its children are checked,
                    // and unchecked as soon as one is not.
                    if (e.Node.Parent != null)
                    {                      
                        bool IsCheckAll = true;
                        foreach (TreeNode node in e.Node.Parent.Nodes)
                        {
                            if (node.Checked == false)
                            {
                                IsCheckAll = false;
                            }
                        }
                        if (e.Node.Parent.Checked != IsCheckAll)//勾选父节点
                        {
                          
                            // While a checked parent cascades to its children, the first child's
                            // handler still sees unchecked siblings, and this test keeps it from
                            // unchecking the parent mid-cascade. Example: a parent with children A
                            // and B is ticked. A is ticked, IsCheckAll is false, but A and the
                            // parent are both checked, so the parent stays checked and B is ticked
                            // next.
                            if (!e.Node.Checked || (e.Node.Checked && (!e.Node.Parent.Checked)))
                            {
                                e.Node.Parent.Checked = IsCheckAll;
                            }

                        }
                    }                    
                }
                catch { }         


        }
      //节点
        private void GetNodeValues()
        {           
            result.Clear();
            try
            {
                // Clears the old selection lists when they exist; GetSelectEqus then replaces each
                // one with a fresh copy.
                if (CEqus.m_SelectedIF8EqusList != null)
                {
                    CEqus.m_SelectedIF8EqusList.Clear();
                }
                  
                // Exceptions in either pass are swallowed here, so a failure leaves whatever
                // selection lists were built up to that point.
                GetSelectEqus("全部IF8");

                if (CEqus.m_SelectedIF6EqusList != null)
                     CEqus.m_SelectedIF6EqusList.Clear();
                GetSelectEqus("全部IF6");
            }
            catch
            {

            }
        }
        private void getallTreeNode(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Name != "" && (node.Checked == true))
                {
                    result.Add(node.Name);
                }
                if(node.Nodes.Count > 0)  getallTreeNode(node.Nodes);
            }
        }
        private void GetSelectEqus(string type)
        {
            try
            {
                if (List != null)
                    List.Clear();
                // Only the root whose text equals type is walked, so a device under the IF6 root
                // never lands in the IF8 list.
                for (int i = 0; i < treeView1.Nodes.Count; ++i)
                {
                    if (treeView1.Nodes[i].Text == type)
                    {
                        GetNodeText(treeView1.Nodes[i]);
                    }
                }
                if (type == "全部IF8")
                {
                    // A copy is stored because List is cleared and refilled on the next call.
                    CEqus.m_SelectedIF8EqusList = new List<CEqu>(List);
                }
                if (type == "全部IF6")
                {
                    CEqus.m_SelectedIF6EqusList = new List<CEqu>(List);
                }
            }
            catch
            { 


            }
        }
        private void GetNodeText(TreeNode node)
        {
            // Only device nodes have a Name, so checked roots and area nodes are not added. Their
            // checked state matters only through the tree cascade.
            if (node.Name != "" && node.Checked == true)
            {
                result.Add(node.Name);
                List.Add((CEqu)node.Tag);
            }
            if (node.Nodes.Count != 0)
            {
                for (int i = 0; i < node.Nodes.Count; ++i)
                {
                    GetNodeText(node.Nodes[i]);
                }
            }
        }
        public void OnNotifyInfoMsg()
        {
            if (m_InfoList.InvokeRequired)
            {
                // When called from another thread, the handler re-enters itself through Invoke,
                // which blocks the caller until the UI thread has run it.
                CEqus.InfoEventHandler updateData = new CEqus.InfoEventHandler(this.OnNotifyInfoMsg);
                m_InfoList.Invoke(updateData);
            }
            else
            {
                // The line comes from the shared CEqus.m_strTaskInfo as it reads when the UI
                // thread runs, not from an argument.
                m_InfoList.Items.Add(CEqus.m_strTaskInfo);
                // Scrolls so the newest line stays in view.
                m_InfoList.TopIndex = m_InfoList.Items.Count - 1;
            }
        }
        public void OnNotifyPGMsg(int status, int nPos)
        {
            if (m_pgctrl.InvokeRequired)
            {
                CEqus.PGEventHandler updateData = new CEqus.PGEventHandler(this.OnNotifyPGMsg);
                // Invoke failures are swallowed, so a progress notice that cannot be delivered is
                // dropped.
                try
                {
                    m_pgctrl.Invoke(updateData, new object[] { status, nPos });
                }
                catch
                {           
                    
                }
               
            }
            else
            {
                // Status 1 resets the bar with nPos as the new maximum, 2 advances it by one, and 3
                // fills it.
                if (status == 1)
                {              
                    // Value is reset before the range changes, so the bar starts empty. Example:
                    // status 1 with nPos 5, then five status 2 calls, fills the bar.
                    m_pgctrl.Value = 0;
                    m_pgctrl.Minimum = 0;
                    m_pgctrl.Maximum = nPos;
                }
                else if (status == 2)
                {
                    try
                    {
                        // A step past Maximum throws, and the catch ignores it, so extra steps
                        // leave the bar full.
                        this.m_pgctrl.Value++;
                    }
                    catch
                    { 
                    
                    }    
                   
                }
                else if (status == 3)
                {                  
                    m_pgctrl.Value = m_pgctrl.Maximum;
                }
            }
        }
        public void OnNotifyButtonEnableMsg(bool status)
        {
            // All five buttons live on the UI thread, so testing one of them for InvokeRequired
            // covers them all.
            if (m_btnDownConfig.InvokeRequired)
            {
                CEqus.ButtonEventHandler updateData = new CEqus.ButtonEventHandler(this.OnNotifyButtonEnableMsg);
                m_btnDownConfig.Invoke(updateData, new object[] { status });
            }
            else
            {
                // The same five download buttons on both the IF8 and IF6 panels are enabled or
                // disabled together.
                if (status)
                {
                    m_btnDownConfig.Enabled = true;
                    m_btnDownWelcom.Enabled = true;
                    m_btnDownTuiJian.Enabled = true;
                    m_btnStartDown.Enabled = true;
                    m_btnIF6StartDL.Enabled = true;
                }
                else
                {
                    m_btnDownConfig.Enabled = false;
                    m_btnDownWelcom.Enabled = false;
                    m_btnDownTuiJian.Enabled = false;
                    m_btnStartDown.Enabled = false;
                    m_btnIF6StartDL.Enabled = false;   
                }
            }

        }
        #region 线程处理
        private void m_btnDownConfig_Click(object sender, EventArgs e)
        {
            // Rebuilds the selection from the tree first, because the checks below read the lists
            // it sets.
            GetNodeValues();
            if (CEqus.m_SelectedIF8EqusList.Count < 1)
            {
                MessageBox.Show("请先选择需要设置的设备", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (!File.Exists(CEqus.m_strEquConfigFileName))
            {
                MessageBox.Show("配置文件未发现，请先选择配置文件路径", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            // A true result from ClickeConfig means the file does not match IF8, as the message
            // says.
            if (readIni.ClickeConfig())
            {
                MessageBox.Show("配置文件不匹配，请选择匹配IF8的配置文件", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            CEqus.m_TaskList.clear();
            StringBuilder value = new StringBuilder(255);
            // If the key is missing, the default "是" comes back, so automatic mode applies unless
            // the file says otherwise.
            Get.GetPrivateProfileString("配置参数", "是否自动使用设备名称做房间号", "是", value, 255, CEqus.m_strEquConfigFileName);
            if ("是" == value.ToString())
            {
                // Automatic mode downloads parameters to every selected IF8 device in one run.
                CEqus.m_TaskList.autobIF8DLParam = true;
                CEqus.StartConfigThread();
            }
            else
            {              
                // Manual mode takes a single room number, so only one device may be selected.
                if (CEqus.m_SelectedIF8EqusList.Count > 1)
                {
                     MessageBox.Show("下载设备参数一次只能选择一台设备", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                     return;
                }
                // Cancel returns an empty string, as an empty input does, and starts no download.
                string roomNumber = Interaction.InputBox("请输入房间号", "房间号", "", -1, -1);
                if (roomNumber == "")
                    return;
                // The room number and the m_bBaoFang flag are left in CEqus for the task thread to
                // use.
                CEqus.m_strRoomNumber = roomNumber;
                CEqus.m_TaskList.bIF8DLParam = true;
                CEqus.m_bBaoFang = true;
                CEqus.StartConfigThread();       
            }                 
        }

        private void m_btnDownWelcom_Click(object sender, EventArgs e)
        {
            GetNodeValues();
            if (CEqus.m_SelectedIF8EqusList.Count < 1)
            {
                MessageBox.Show("请先选择需要设置的设备", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (!File.Exists(CEqus.m_strEquConfigFileName))
            {
                MessageBox.Show("配置文件未发现，请先选择配置文件路径", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (readIni.ClickeConfig())
            {
                MessageBox.Show("配置文件不匹配，请选择匹配IF8的配置文件", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            CEqus.m_TaskList.clear();
            CEqus.m_TaskList.bIF8DLWelcom = true;
            CEqus.StartConfigThread();
        }

        private void m_btnDownTuiJian_Click(object sender, EventArgs e)
        {
            GetNodeValues();
            if (CEqus.m_SelectedIF8EqusList.Count < 1)
            {
                MessageBox.Show("请先选择需要设置的设备", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (!File.Exists(CEqus.m_strEquConfigFileName))
            {
                MessageBox.Show("配置文件未发现，请先选择配置文件路径", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (readIni.ClickeConfig())
            {
                MessageBox.Show("配置文件不匹配，请选择匹配IF8的配置文件", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            CEqus.m_TaskList.clear();
            CEqus.m_TaskList.bIF8DLPoPosal = true;
            CEqus.StartConfigThread();
        }
        private void m_btnStartDown_Click(object sender, EventArgs e)
        {

            GetNodeValues();
            if (CEqus.m_SelectedIF8EqusList.Count < 1)
            {
                MessageBox.Show("请先选择需要设置的设备", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (!File.Exists(CEqus.m_strEquConfigFileName))
            {
                MessageBox.Show("配置文件未发现，请先选择配置文件路径", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (readIni.ClickeConfig())
            {
                MessageBox.Show("配置文件不匹配，请选择匹配IF8的配置文件", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            CEqus.m_TaskList.clear();

            // checkflag records whether any item box is ticked; each ticked box sets its own flag
            // in m_TaskList.
            bool checkflag = false;
            if(m_chkMainItem.CheckState == CheckState.Checked)
            {
                CEqus.m_TaskList.bIF8DLMoShiMain = true;
                checkflag = true;
            }            
            if (m_chkSubItem.CheckState == CheckState.Checked)
            {
                CEqus.m_TaskList.bIF8DLMoShiSub = true;
                checkflag = true;
            }
            if (m_chkMainShangPin.CheckState == CheckState.Checked)
            {
                CEqus.m_TaskList.bIF8DLShangPinMain = true;
                checkflag = true;
            }
            if (m_chkSubShangPin.CheckState == CheckState.Checked)
            {
                CEqus.m_TaskList.bIF8DLShangPinSub = true;
                checkflag = true;
            }
            if (m_chkJiShiType.CheckState == CheckState.Checked)
            {
                CEqus.m_TaskList.bIF8DLJiShiType = true;
                checkflag = true;
            }
            if (m_chkJiShiPingJia.CheckState == CheckState.Checked)
            {
                CEqus.m_TaskList.bIF8DLJiShiLevel = true;
                checkflag = true;
            }
            if (m_chkKuaiJie.CheckState == CheckState.Checked)
            {
                CEqus.m_TaskList.bIF8DLService = true;
                checkflag = true;
            }
            if (m_chkFree.CheckState == CheckState.Checked)
            {
                CEqus.m_TaskList.bIF8DLFreeShangPin = true;
                checkflag = true;
            }
            if (m_chkRoomName.CheckState == CheckState.Checked)
            {
                CEqus.m_TaskList.bIF8DLRoomName = true;
                checkflag = true;
            }
            // With no box ticked the run is refused; m_TaskList has already been cleared by then.
            if (checkflag == false)
            {
                MessageBox.Show("请先选择需要下载的配置项", "",
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Warning);
                return;
            }
            CEqus.StartConfigThread();
         }

        private void button2_Click(object sender, EventArgs e)
        {
            // Stopping only clears the shared control flag while the thread is alive. The thread
            // is not ended here, and a finished thread is left alone.
            if (CEqus.m_pTaskThread != null)
            {
                if (CEqus.m_pTaskThread.IsAlive)
                {
                    CEqus.m_bTaskThreadControl = false;
                }
            }
        }


        private void m_btnIF6StartDL_Click(object sender, EventArgs e)
        {
            GetNodeValues();
            // The IF6 handlers read m_SelectedIF6EqusList and check the file with ClickeIF6Config
            // instead of the IF8 versions.
            if (CEqus.m_SelectedIF6EqusList.Count < 1)
            {
                MessageBox.Show("请先选择需要设置的设备", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (!File.Exists(CEqus.m_strEquConfigFileName))
            {
                MessageBox.Show("配置文件未发现，请先选择IF6配置文件路径", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (readIni.ClickeIF6Config())
            {
                MessageBox.Show("配置文件不匹配，请选择匹配IF6的配置文件", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            CEqus.m_TaskList.clear();
            bool checkflag = false;
            if (m_chkIF6DownMoshi.CheckState == CheckState.Checked)
            {
                CEqus.m_TaskList.bIF6DLMoShi = true;
                checkflag = true;
            }

            if (m_chkIF6DownKuaiJie.CheckState == CheckState.Checked)
            {
                CEqus.m_TaskList.bIF6DLService = true;
                checkflag = true;
            }
            
            if (m_chkIF6DownJiShiType.CheckState == CheckState.Checked)
            {
                CEqus.m_TaskList.bIF6DLJiShiType = true;
                checkflag = true;
            }
            if (m_chkIF6DownShangPin.CheckState == CheckState.Checked)
            {
                CEqus.m_TaskList.bIF6DLShangPin = true;
                checkflag = true;
            }
            if (checkflag == false)
            {
                MessageBox.Show("请先选择需要下载的配置项", "",
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Warning);
                return;
            }
            CEqus.StartConfigThread();                 
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // groupBox1's visibility decides which panel is showing. The click swaps the panels,
            // the button caption, the pause flag and the default config file.
            if (groupBox1.Visible == true)
            {
                CEqus.m_bThreadControlPauseIF6 = true;
                // The panel is moved from its designer position outside the client area into the
                // place the IF8 panel uses.
                groupBox4.Location = new Point(206, 57);
                groupBox4.Visible = true;
                groupBox1.Visible = false;         
                button4.Text = "配置iF8";
                // Swapping panels replaces any file chosen earlier with the default file for the
                // panel now shown.
                CEqus.m_strEquConfigFileName = m_edtConfigFilePath.Text = Environment.CurrentDirectory + "\\IFConfig_IF6.ini";
            }
            else
            {
                CEqus.m_bThreadControlPauseIF6 = false;
                groupBox1.Location = new Point(206, 57);
                groupBox1.Visible = true;
                groupBox4.Visible = false;
                button4.Text = "配置iF6";
                CEqus.m_strEquConfigFileName = m_edtConfigFilePath.Text = Environment.CurrentDirectory + "\\IFConfig_IF8.ini";
            }
        }
        #endregion
        private void IF8ConfigDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Covers every way of closing the form, including button3: while a task thread object
            // is set, closing is cancelled.
            if (CEqus.m_pTaskThread == null)
            {
                CEqus.m_bThreadControlPauseIF6 = false;
            }
            else
            {                     
                     e.Cancel = true;
            }    
        }

        private void BTN_DOWN__LOGO_IF6_Click(object sender, EventArgs e)
        {
            GetNodeValues();
            // ReadIni.OnBnClicked runs before any check, so it runs even when the click is then
            // refused.
            ReadIni.OnBnClicked();
            // At least one IF6 device must be ticked; the message asks for a single device on the
            // port.
            if (CEqus.m_SelectedIF6EqusList.Count <1)
            {
                MessageBox.Show("请先随意勾选一台IF6/IF7设备，配置设备号同端口下只能接入单台设备", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (!File.Exists(CEqus.m_strEquConfigFileName))
            {
                MessageBox.Show("配置文件未发现，请先选择配置文件路径", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            if (readIni.ClickeIF6Config())
            {
                MessageBox.Show("配置文件不匹配，请选择匹配IF6的配置文件", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            // Opens the device number dialog modally, with this form as owner.
            if6logo.ShowDialog(this);
        }

        private void MODIFY_CONFIG_IF6_Click(object sender, EventArgs e)
        {
            // Unlike the other IF6 buttons, this one needs no device selection, only a matching
            // file.
            if (!File.Exists(CEqus.m_strEquConfigFileName))
            {
                MessageBox.Show("配置文件未发现，请先选择配置文件路径", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (readIni.ClickeIF6Config())
            {
                MessageBox.Show("配置文件不匹配，请选择匹配IF6的配置文件", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            // ReadIni.CONFIG_IF6 runs before the parameter dialog opens.
            ReadIni.CONFIG_IF6();
            paramif6.ShowDialog(this);
        }

        private void btn_IF6DownParm_Click(object sender, EventArgs e)
        {
            GetNodeValues();
            if (CEqus.m_SelectedIF6EqusList.Count < 1)
            {
                MessageBox.Show("请先选择需要设置的设备", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (!File.Exists(CEqus.m_strEquConfigFileName))
            {
                MessageBox.Show("配置文件未发现，请先选择配置文件路径", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (readIni.ClickeIF6Config())
            {
                MessageBox.Show("配置文件不匹配，请选择匹配IF6的配置文件", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            // CONFIG_IF6 runs before the task list is cleared and the parameter flag is set.
            ReadIni.CONFIG_IF6();
            CEqus.m_TaskList.clear();
            
            CEqus.m_TaskList.bIF6DLParam = true;
            CEqus.StartConfigThread();
        }

        private void m_edtConfigFilePath_TextChanged(object sender, EventArgs e)
        {
             // Moves the caret to the end and scrolls, so the file name at the end of a long path
             // stays visible.
             m_edtConfigFilePath.SelectionStart = m_edtConfigFilePath.Text.Length;
             m_edtConfigFilePath.ScrollToCaret();
        }

        private void button5_Click(object sender, EventArgs e)
        {
            try
            { 
                paramif8.ShowDialog(this);
            }
            catch(Exception exp)
            {

                // The exception is logged, then rethrown wrapped with an empty message, so it
                // still reaches the caller.
                TraceLog.WriteLog(exp);
                throw new Exception(string.Empty, exp);
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The help file is found relative to the current directory, which the file dialog
            // leaves unchanged because of RestoreDirectory.
            if (!File.Exists(@".\\下载说明.ini"))
            {
                MessageBox.Show("下载说明文件未发现", "下载说明");
                return;
            }
            // Read with the system default encoding and shown as plain text in a message box.
            string txt = File.ReadAllText(@".\\下载说明.ini", Encoding.Default);
            MessageBox.Show(txt, "下载说明");
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Ticks all nine IF8 item boxes; nothing here clears them again.
            m_chkMainItem.CheckState =  CheckState.Checked;
            m_chkSubItem.CheckState = CheckState.Checked;
            m_chkMainShangPin.CheckState = CheckState.Checked;
            m_chkSubShangPin.CheckState = CheckState.Checked;
            m_chkJiShiType.CheckState = CheckState.Checked;
            m_chkJiShiPingJia.CheckState = CheckState.Checked;
            m_chkKuaiJie.CheckState = CheckState.Checked;
            m_chkRoomName.CheckState = CheckState.Checked;
            m_chkFree.CheckState = CheckState.Checked;
        }
    }
}
