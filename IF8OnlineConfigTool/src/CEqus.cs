namespace IF8OnlineConfigTool
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Every member is static, so the program has one task thread, one online-check thread and one
    /// set of CEqu wait handles. A second batch task is refused while m_pTaskThread is non-null, so
    /// only one download can drive those handles at a time.
    /// </summary>
    internal class CEqus
    {
        /// <summary>
        /// All known devices. WorkProc probes every entry each round, and the reply handlers search
        /// this list by number, type and COM port or by IP. A device missing from here is never
        /// marked online, and its config replies are dropped by OnRevEquConfigMsg.
        /// </summary>
        public static List<CEqu> m_EqusList;
        /// <summary>
        /// IF8 targets of the batch task. TaskWorkProc reads Count to size the progress bar and
        /// then configures the entries in list order.
        /// </summary>
        public static List<CEqu> m_SelectedIF8EqusList;
        /// <summary>
        /// IF6 targets of the batch task. TaskWorkProc configures them only after it has finished
        /// every IF8 device.
        /// </summary>
        public static List<CEqu> m_SelectedIF6EqusList;
        /// <summary>
        /// Every packet builder copies m_strEquConfigFileName into this field before reading any
        /// key, and the builders read their keys through it.
        /// </summary>
        public static string m_strConfigFileName;
        /// <summary>
        /// Path of the INI file that all download steps read. TaskWorkProc also reads the
        /// room-clear switch from it directly, without going through m_strConfigFileName.
        /// </summary>
        public static string m_strEquConfigFileName;
        /// <summary>
        /// Minimum length of one online-check round, in seconds. WorkProc waits out the rest of the
        /// round after probing, so with 5 a round whose probes took 1 s sleeps about 4 s more.
        /// </summary>
        public static int m_nMinCheckTimeSpn;
        /// <summary>
        /// Reply allowance in seconds. TaskWorkProc multiplies it by 1000 for each IF8 step
        /// timeout, and CheckOverTimeEqu uses it as the grace period before marking a device
        /// offline.
        /// </summary>
        public static int m_nMaxReplyTimeSpn;
        /// <summary>
        /// Whole seconds the last online-check round lasted, written by WorkProc while it waits.
        /// CheckOverTimeEqu adds it to m_nMaxReplyTimeSpn for IF8 devices. It starts at 0, so until
        /// the first wait ends, IF8 devices get only m_nMaxReplyTimeSpn.
        /// </summary>
        public static int ReplyTimeSpn = 0;
        /// <summary>
        /// Online-check thread created by StartOnlineCheck. WorkProc sets it back to null after its
        /// loop ends.
        /// </summary>
        public static Thread m_pThread;
        /// <summary>
        /// Keeps WorkProc looping. Clearing it ends the loop within about 100 ms or after the probe
        /// being sent, and it also stops ToCheckOnline from starting new IF8 pings.
        /// </summary>
        public static bool m_bThreadControl = false;
        /// <summary>
        /// When true, ToCheckOnline still pings IF8 devices but sends them no time-update message.
        /// </summary>
        public static bool m_bThreadControlPause = false;
        /// <summary>
        /// When true, ToCheckOnline skips IF6 devices entirely, so they get no probe and no
        /// refreshed IP timestamp.
        /// </summary>
        public static bool m_bThreadControlPauseIF6 = false;
        /// <summary>
        /// Non-null while a batch task runs. StartConfigThread refuses to start another while it is
        /// set, and TaskWorkProc clears it as its very last step.
        /// </summary>
        public static Thread m_pTaskThread = null;
        /// <summary>
        /// Set true when a task starts and polled before each step and during each pause. Clearing
        /// it makes the remaining steps and pauses end early, but a WaitOne already in progress
        /// still runs to its reply or timeout.
        /// </summary>
        public static bool m_bTaskThreadControl = false;
        /// <summary>
        /// Step switches for the batch task. Each enabled flag adds one step per selected device of
        /// its kind, both to the work done and to the progress total.
        /// </summary>
        public static CTASKLIST m_TaskList;
        /// <summary>
        /// Holds only the most recent log line, stamped by AddTaskInfo. The next call replaces it,
        /// so an InfoMsgEvent handler sees just the line written right before it was raised.
        /// </summary>
        public static string m_strTaskInfo;
        /// <summary>
        /// Passed unchanged to ToIF8DLParam on every IF8 parameter step.
        /// </summary>
        public static bool m_bBaoFang;
        /// <summary>
        /// Room number written into the IF8 parameter packet whenever the INI switch for using the
        /// device name is anything other than 是.
        /// </summary>
        public static string m_strRoomNumber;

        /// <summary>
        /// Raised when at least one device changes online or IP state. It runs on the thread that
        /// noticed the change: the checker thread, a ping callback, or the caller of OnRevEquMsg.
        /// </summary>
        public static event CheckTime CheckTimeEvent;
        /// <summary>
        /// Raised by AddTaskInfo right after it stores a line in m_strTaskInfo.
        /// </summary>
        public static event InfoEventHandler InfoMsgEvent;
        /// <summary>
        /// Receives the SetPGPos calls: type 1 with the total, type 2 once per finished step, and
        /// type 3 at the end of a task.
        /// </summary>
        public static event PGEventHandler PGMsgEvent;
        /// <summary>
        /// Raised with false when a task starts and with true when it ends, both from the task
        /// thread.
        /// </summary>
        public static event ButtonEventHandler ButtonEnableMsgEvent;
        /// <summary>
        /// Raised only by the IF6 LOGO step, with true when the whole buffer was acknowledged and
        /// false on a timeout.
        /// </summary>
        public static event Set SetIF6;

        /// <summary>
        /// Starts TaskWorkProc on a background thread, so closing the program does not wait for a
        /// download to finish. Only one task can run at a time: a second start is refused until
        /// TaskWorkProc clears m_pTaskThread at its end.
        /// </summary>
        public static void StartConfigThread()
        {
            if (m_pTaskThread != null)
            {
                // Refusing shows a modal box on the caller's thread and leaves the running task
                // untouched.
                MessageBox.Show("批量配置任务正在进行,任务完成后才能开始新任务");
                return;
            }
            m_pTaskThread = new Thread(new ThreadStart(TaskWorkProc));
            m_pTaskThread.Name = "下载线程";
            m_pTaskThread.IsBackground = true;
            if (m_pTaskThread != null)
            {
                // The flag is set before Start so that the first checks inside TaskWorkProc
                // already see it true.
                m_bTaskThreadControl = true;
                m_pTaskThread.Start();
            }
        }

        /// <summary>
        /// Runs the whole batch. It sizes the progress bar, then runs the enabled steps for each
        /// selected IF8 device in a fixed order, then does the same for each IF6 device, then logs
        /// a summary. Each step sends one packet or a series of pages and waits for the reply. A
        /// timeout is logged, the device name is added to str3, and the progress bar still moves
        /// one unit for that step.
        /// </summary>
        private static void TaskWorkProc()
        {
            // Buttons are disabled before anything else and re-enabled only at the very end, so
            // they stay off for the whole run, including after a cancel.
            EnableButtons(false);
            DateTime now;
            TimeSpan span;
            int nCurEqu = 0;
            int nTaskKinds = 0;
            string strInfo = "";
            // Indent placed in front of every per-device log line.
            string str2 = "   ";
            // Failure summary. Each failing device name is appended with a space, and the final
            // log line checks its length to tell whether anything was added.
            string str3 = "配置失败设备;";
            // nTaskTotal is the progress bar maximum: one unit per step per device. For example, 3
            // IF8 devices with welcome text and room names add 2 × 3 = 6. nTaskKinds counts the
            // enabled step kinds and is only reported in the log.
            int nTaskTotal = 0;
            // IF8 steps count only when at least one IF8 device is selected, so an empty selection
            // adds nothing to either total even with flags on.
            int nIF8Count = m_SelectedIF8EqusList.Count;
            if (nIF8Count > 0)
            {
                if (m_TaskList.bIF8DLWelcom)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF8Count;
                }
                if (m_TaskList.bIF8DLPoPosal)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF8Count;
                }
                if (m_TaskList.bIF8DLFreeShangPin)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF8Count;
                }
                if (m_TaskList.bIF8DLJiShiType)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF8Count;
                }
                if (m_TaskList.bIF8DLJiShiLevel)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF8Count;
                }
                if (m_TaskList.bIF8DLService)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF8Count;
                }
                if (m_TaskList.bIF8DLMoShiMain)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF8Count;
                }
                if (m_TaskList.bIF8DLShangPinMain)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF8Count;
                }
                if (m_TaskList.bIF8DLRoomName)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF8Count;
                }
                if (m_TaskList.bIF8DLMoShiSub)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF8Count;
                }
                if (m_TaskList.bIF8DLShangPinSub)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF8Count;
                }
                // Both parameter flags count as separate steps. When both are set, each IF8 device
                // receives the parameter packet twice, once per flag.
                if (m_TaskList.autobIF8DLParam)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF8Count;
                }
                if (m_TaskList.bIF8DLParam)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF8Count;
                }
            }
            // IF6 steps are counted separately with the IF6 device count. For example, 2 IF6
            // devices with LOGO and ShangPin enabled add 4 to the total.
            int nIF6Count = m_SelectedIF6EqusList.Count;
            if (nIF6Count > 0)
            {
                if (m_TaskList.bIF6DLParam)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF6Count;
                }
                if (m_TaskList.bIF6DLLogo)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF6Count;
                }
                if (m_TaskList.bIF6DLMoShi)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF6Count;
                }
                if (m_TaskList.bIF6DLService)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF6Count;
                }
                if (m_TaskList.bIF6DLJiShiType)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF6Count;
                }
                if (m_TaskList.bIF6DLShangPin)
                {
                    nTaskKinds++;
                    nTaskTotal += nIF6Count;
                }
            }
            // Type 1 sets the progress range to nTaskTotal. Type 2 advances it by one, and type 3
            // marks the end. The handler behind PGMsgEvent decides how these are drawn.
            SetPGPos(1, nTaskTotal);
            // The device total in the header is the IF8 count plus the IF6 count, taken before
            // either loop runs.
            strInfo = $"============ 开始任务 ============   下载设备总数 {nIF8Count + nIF6Count} 任务总量 {nTaskTotal}";
            AddTaskInfo(strInfo);
            // IF8 devices come first. The steps below run in a fixed order that differs from the
            // counting order above: both parameter flags, welcome, proposal, MoShi main, MoShi
            // sub, ShangPin main, ShangPin sub, service, free ShangPin, JiShi type, JiShi level,
            // then room names.
            foreach (CEqu tempPoEqu in m_SelectedIF8EqusList)
            {
                // Each device starts after a pause of about one second, polled every 50 ms so that
                // a cancel cuts it short.
                now = DateTime.Now;
                do
                {
                    if (!m_bTaskThreadControl)
                    {
                        break;
                    }
                    Thread.Sleep(50);
                    span = DateTime.Now - now;
                }
                while (span.TotalSeconds < 1.0);
                // nCurEqu is shared by the IF8 and IF6 loops, so the IF6 "current device" count keeps
                // going from where the IF8 count stopped.
                strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 开始配置 -------      当前设备 {++nCurEqu}/{m_SelectedIF8EqusList.Count} 任务数量 {nTaskKinds}";
                AddTaskInfo(strInfo);
                // A single-packet step that times out uses continue, which drops the rest of this
                // device's steps and moves to the next device. A cancel uses break, which leaves
                // the IF8 loop altogether and goes on to the IF6 loop.
                if (m_TaskList.autobIF8DLParam)
                {
                    if (!m_bTaskThreadControl)
                    {
                        break;
                    }
                    // ToIF8DLParam resets m_hIF8DLParamEvent before it sends, so a reply left over
                    // from an earlier step cannot end this wait.
                    ToIF8DLParam(m_bBaoFang, m_strRoomNumber, tempPoEqu);
                    // The timeout is m_nMaxReplyTimeSpn seconds converted to milliseconds. With 5
                    // it waits 5000 ms.
                    if (CEqu.m_hIF8DLParamEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置设备参数完成";
                        AddTaskInfo(strInfo);
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 设备正在重启 请等待10秒···";
                        AddTaskInfo(strInfo);
                        // Success and failure both advance the bar by one, so a single-packet step
                        // moves it exactly once per device.
                        SetPGPos(2, 0);
                    }
                    else
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置设备参数超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        // Each failure appends one name, so a device that times out in two paged
                        // steps appears twice in the summary.
                        str3 = str3 + " " + tempPoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        continue;
                    }
                }
                // Same send and wait as the step above. The packet content is rebuilt from the INI
                // file, so both sends carry the same settings unless the file changed in between.
                if (m_TaskList.bIF8DLParam)
                {
                    if (!m_bTaskThreadControl)
                    {
                        break;
                    }
                    ToIF8DLParam(m_bBaoFang, m_strRoomNumber, tempPoEqu);
                    if (CEqu.m_hIF8DLParamEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置设备参数完成";
                        AddTaskInfo(strInfo);
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 设备正在重启 请等待10秒···";
                        AddTaskInfo(strInfo);
                        SetPGPos(2, 0);
                    }
                    else
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置设备参数超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempPoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        continue;
                    }
                }
                // Welcome text: one packet, and the same text goes to every selected IF8 device.
                if (m_TaskList.bIF8DLWelcom)
                {
                    if (!m_bTaskThreadControl)
                    {
                        break;
                    }
                    ToIF8DlWelcom(tempPoEqu);
                    // The timeout is again m_nMaxReplyTimeSpn seconds. No ten-second delay follows
                    // the restart message in the code; the next enabled step starts straight away.
                    if (CEqu.m_hIF8DLWelcomEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置欢迎词完成";
                        AddTaskInfo(strInfo);
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 设备正在重启 请等待10秒···";
                        AddTaskInfo(strInfo);
                        SetPGPos(2, 0);
                    }
                    else
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置欢迎词超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempPoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        continue;
                    }
                }
                // Proposal text: one packet, sent and timed exactly like the welcome text.
                if (m_TaskList.bIF8DLPoPosal)
                {
                    if (!m_bTaskThreadControl)
                    {
                        break;
                    }
                    ToIF8DlPoposal(tempPoEqu);
                    // m_hIF8DLPoPosalEvent is Reset inside ToIF8DlPoposal before the send, as the
                    // welcome step does.
                    if (CEqu.m_hIF8DLPoPosalEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置推荐项目完成";
                        AddTaskInfo(strInfo);
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 设备正在重启 请等待10秒···";
                        AddTaskInfo(strInfo);
                        SetPGPos(2, 0);
                    }
                    else
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置推荐项目超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempPoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        continue;
                    }
                }
                // Paged steps have two phases. First a clean packet resets the device's paging
                // fields; then a loop sends one page per reply until the end flag is set. A
                // timeout in the clean phase skips to the next device, while a timeout in the page
                // loop leaves only this step, and the later steps still run for the same device.
                if (m_TaskList.bIF8DLMoShiMain)
                {
                    // On a cancel the clean phase is skipped instead of breaking, and the page
                    // loop below does not run either. Control then falls through to the later
                    // steps, and the first single-packet step reached leaves the IF8 loop.
                    if (m_bTaskThreadControl)
                    {
                        ToNewIF8DlCleanMoshiMain(tempPoEqu);
                        if (CEqu.m_hIF8DLMoShiMainEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                        {
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 清空模式主项完成";
                            AddTaskInfo(strInfo);
                            // Runs once: a 50 ms pause that is skipped when the task has been
                            // cancelled.
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(50);
                            }
                        }
                        else
                        {
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 清空模式主项超时无回应";
                            AddTaskInfo(strInfo);
                            Thread.Sleep(50);
                            strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                            AddTaskInfo(strInfo);
                            str3 = str3 + " " + tempPoEqu.m_strEquName;
                            SetPGPos(2, 0);
                            continue;
                        }
                    }
                    // This loop ends on the end flag, on a cancel, or on a timeout, which logs a
                    // failure and leaves the step.
                    while (m_bTaskThreadControl)
                    {
                        ToNewIF8DlOnePageMoshiMain(tempPoEqu);
                        if (CEqu.m_hIF8DLMoShiMainEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                        {
                            // The end flag is read only after a reply or a direct Set. A last
                            // partial page is therefore acknowledged by the device before the loop
                            // stops.
                            if (tempPoEqu.m_bConfigEndIF8MoShiMain)
                            {
                                strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置模式主项完成";
                                AddTaskInfo(strInfo);
                                SetPGPos(2, 0);
                                break;
                            }
                            // The main index has already moved past the last item sent, so minus
                            // one is the number sent so far. After two full pages of 10 it is 21,
                            // and the log shows 20.
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置模式主项完成共 {tempPoEqu.m_nLastIF8ConfigMoShiMainIndex - 1} 项";
                            AddTaskInfo(strInfo);
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(100);
                            }
                            continue;
                        }
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置模式主项超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(500);
                        strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempPoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        break;
                    }
                }
                // MoShi sub items are paged per main item, so one pass of this loop can cover part
                // of one main item or a main item with no subs.
                if (m_TaskList.bIF8DLMoShiSub)
                {
                    // Cleared before the clean phase so a flag left set by an earlier run cannot
                    // end the page loop before its first page. ToNewIF8DlCleanMoshiSub clears it
                    // again.
                    tempPoEqu.m_bConfigEndIF8MoShiSub = false;
                    if (m_bTaskThreadControl)
                    {
                        ToNewIF8DlCleanMoshiSub(tempPoEqu);
                        if (CEqu.m_hIF8DLMoShiSubEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                        {
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 清空模式子项完成";
                            AddTaskInfo(strInfo);
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(50);
                            }
                        }
                        else
                        {
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 清空模式子项超时无回应";
                            AddTaskInfo(strInfo);
                            Thread.Sleep(50);
                            strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                            AddTaskInfo(strInfo);
                            str3 = str3 + " " + tempPoEqu.m_strEquName;
                            SetPGPos(2, 0);
                            continue;
                        }
                    }
                    while (m_bTaskThreadControl)
                    {
                        ToNewIF8DlOnePageMoshiSub(tempPoEqu);
                        if (CEqu.m_hIF8DLMoShiSubEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                        {
                            if (tempPoEqu.m_bConfigEndIF8MoShiSub)
                            {
                                strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置模式子项完成";
                                AddTaskInfo(strInfo);
                                SetPGPos(2, 0);
                                break;
                            }
                            // The log uses the Cur fields, which the page builder sets to the main
                            // item and the last sub item placed in the page just acknowledged. The
                            // sub count shows 0 when the page held nothing and the builder moved
                            // on to the next main item.
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置模式子项完成主项 {tempPoEqu.m_nCurIF8ConfigMoShiSubMainIndex} 共 {tempPoEqu.m_nCurIF8ConfigMoShiSubIndex} 项";
                            AddTaskInfo(strInfo);
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(100);
                            }
                            continue;
                        }
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置模式子项超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(500);
                        strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempPoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        break;
                    }
                }
                // ShangPin main items use the same two phases as MoShi main, with command 0x89 and
                // their own wait handle.
                if (m_TaskList.bIF8DLShangPinMain)
                {
                    if (m_bTaskThreadControl)
                    {
                        ToNewIF8DlCleanShangpinMain(tempPoEqu);
                        if (CEqu.m_hIF8DLShangPinMainEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                        {
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 清空商品主项完成";
                            AddTaskInfo(strInfo);
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(50);
                            }
                        }
                        else
                        {
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 清空商品主项超时无回应";
                            AddTaskInfo(strInfo);
                            Thread.Sleep(50);
                            strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                            AddTaskInfo(strInfo);
                            str3 = str3 + " " + tempPoEqu.m_strEquName;
                            SetPGPos(2, 0);
                            continue;
                        }
                    }
                    while (m_bTaskThreadControl)
                    {
                        ToNewIF8DlOnePageShangpinMain(tempPoEqu);
                        if (CEqu.m_hIF8DLShangPinMainEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                        {
                            if (tempPoEqu.m_bConfigEndIF8ShangPinMain)
                            {
                                strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置商品主项完成";
                                AddTaskInfo(strInfo);
                                SetPGPos(2, 0);
                                break;
                            }
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置商品主项完成共 {tempPoEqu.m_nLastIF8ConfigShangPinMainIndex - 1} 项";
                            AddTaskInfo(strInfo);
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(100);
                            }
                            continue;
                        }
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置商品主项超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(500);
                        strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempPoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        break;
                    }
                }
                // ShangPin sub items are paged per main item exactly like the MoShi sub step.
                if (m_TaskList.bIF8DLShangPinSub)
                {
                    // These are the same two fields the room-name step uses.
                    // ToNewIF8DlOnePageShangPinSub increments m_nLastIF8ConfigIndex on each call,
                    // and the room-name step resets both before using them.
                    tempPoEqu.m_nLastIF8ConfigIndex = 1;
                    tempPoEqu.m_bConfigEndIF8 = false;
                    if (m_bTaskThreadControl)
                    {
                        ToNewIF8DlCleanShangPinSub(tempPoEqu);
                        if (CEqu.m_hIF8DLShangPinSubEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                        {
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 清空商品子项完成";
                            AddTaskInfo(strInfo);
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(50);
                            }
                        }
                        else
                        {
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 清空商品子项超时无回应";
                            AddTaskInfo(strInfo);
                            Thread.Sleep(50);
                            strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                            AddTaskInfo(strInfo);
                            str3 = str3 + " " + tempPoEqu.m_strEquName;
                            SetPGPos(2, 0);
                            continue;
                        }
                    }
                    while (m_bTaskThreadControl)
                    {
                        ToNewIF8DlOnePageShangPinSub(tempPoEqu);
                        if (CEqu.m_hIF8DLShangPinSubEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                        {
                            if (tempPoEqu.m_bConfigEndIF8ShangPinSub)
                            {
                                strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置商品子项完成";
                                AddTaskInfo(strInfo);
                                SetPGPos(2, 0);
                                break;
                            }
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置商品子项完成主项 {tempPoEqu.m_nCurIF8ConfigShangPinSubMainIndex} 共 {tempPoEqu.m_nCurIF8ConfigShangPinSubIndex} 项";
                            AddTaskInfo(strInfo);
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(100);
                            }
                            continue;
                        }
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置商品子项超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(500);
                        strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempPoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        break;
                    }
                }
                // Service is a single packet holding up to ten configured entries. Unlike the
                // other single steps, its success path also pauses 50 ms.
                if (m_TaskList.bIF8DLService)
                {
                    if (!m_bTaskThreadControl)
                    {
                        break;
                    }
                    ToIF8DlService(tempPoEqu);
                    if (CEqu.m_hIF8DLServiceEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置快捷服务完成";
                        AddTaskInfo(strInfo);
                        SetPGPos(2, 0);
                        Thread.Sleep(50);
                    }
                    else
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置快捷服务超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempPoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        continue;
                    }
                }
                // Free ShangPin uses the two-phase pattern with 15 items per page. Its clean
                // builder pauses 5 ms before sending where the others pause 50 ms.
                if (m_TaskList.bIF8DLFreeShangPin)
                {
                    if (m_bTaskThreadControl)
                    {
                        ToNewIF8DlClearFreeShangPin(tempPoEqu);
                        if (CEqu.m_hIF8DLFreeShangPinEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                        {
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 清空免费商品完成";
                            AddTaskInfo(strInfo);
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(50);
                            }
                        }
                        else
                        {
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 清空免费商品超时无回应";
                            AddTaskInfo(strInfo);
                            Thread.Sleep(50);
                            strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                            AddTaskInfo(strInfo);
                            str3 = str3 + " " + tempPoEqu.m_strEquName;
                            SetPGPos(2, 0);
                            continue;
                        }
                    }
                    while (m_bTaskThreadControl)
                    {
                        ToNewIF8DlOnePageFreeShangPin(tempPoEqu);
                        if (CEqu.m_hIF8DLFreeShangPinEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                        {
                            if (tempPoEqu.m_bConfigEndIF8FreeShangPin)
                            {
                                strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置免费商品完成";
                                AddTaskInfo(strInfo);
                                SetPGPos(2, 0);
                                break;
                            }
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置免费商品完成共 {tempPoEqu.m_nLastIF8ConfigFreeShangPinIndex - 1} 项";
                            AddTaskInfo(strInfo);
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(50);
                            }
                            continue;
                        }
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置免费商品超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempPoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        break;
                    }
                }
                // A single packet of up to ten JiShi types. When none are configured, the builder
                // sets the event itself, so the wait returns at once and the step is logged as
                // done.
                if (m_TaskList.bIF8DLJiShiType)
                {
                    if (!m_bTaskThreadControl)
                    {
                        break;
                    }
                    ToIF8DlJishiType(tempPoEqu);
                    if (CEqu.m_hIF8DLJiShiTypeEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置技师类型完成";
                        AddTaskInfo(strInfo);
                        SetPGPos(2, 0);
                    }
                    else
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置技师类型超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempPoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        continue;
                    }
                }
                // A single packet that always carries five level names, empty ones included.
                if (m_TaskList.bIF8DLJiShiLevel)
                {
                    if (!m_bTaskThreadControl)
                    {
                        break;
                    }
                    ToIF8DlJishiLevel(tempPoEqu);
                    if (CEqu.m_hIF8DLJiShiLevelEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置技师评价完成";
                        AddTaskInfo(strInfo);
                        SetPGPos(2, 0);
                    }
                    else
                    {
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置技师评价超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempPoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        continue;
                    }
                }
                // Room names run up to two passes: an optional clear of rooms 1 to 255, then a
                // fill from the INI section. Only the fill pass advances the progress bar.
                if (m_TaskList.bIF8DLRoomName)
                {
                    // The clear switch is read per device from the INI file. Any value other than
                    // 是, including a missing key, skips the clear pass.
                    StringBuilder returnedString = new StringBuilder(0xff);
                    Get.GetPrivateProfileString("配置参数", "下载房间名称是否先清空房间", "否", returnedString, 0xff, m_strEquConfigFileName);
                    if ("是" == returnedString.ToString())
                    {
                        // ToDlCleanConfigRoomName sends blank entries from the index upward, so
                        // starting at 1 clears rooms 1 through 255 in pages of 32.
                        tempPoEqu.m_nLastIF8ConfigIndex = 1;
                        tempPoEqu.m_bConfigEndIF8 = false;
                        while (m_bTaskThreadControl)
                        {
                            ToDlCleanConfigRoomName(tempPoEqu);
                            if (CEqu.m_hIF8DLRoomNameEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                            {
                                // The clear pass stops once ToDlCleanConfigRoomName has sent its
                                // final partial page and that page has been acknowledged. A
                                // timeout here logs a failure but still goes on to the fill pass.
                                if (tempPoEqu.m_bConfigEndIF8)
                                {
                                    strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 清空房间完成";
                                    AddTaskInfo(strInfo);
                                    break;
                                }
                                strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 清空房间名称完成 {tempPoEqu.m_nLastIF8ConfigIndex - 1} 项";
                                AddTaskInfo(strInfo);
                                for (int i = 0; i < 1; i++)
                                {
                                    if (!m_bTaskThreadControl)
                                    {
                                        break;
                                    }
                                    Thread.Sleep(50);
                                }
                                continue;
                            }
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 清空房间超时无回应";
                            AddTaskInfo(strInfo);
                            Thread.Sleep(50);
                            strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                            AddTaskInfo(strInfo);
                            str3 = str3 + " " + tempPoEqu.m_strEquName;
                            SetPGPos(2, 0);
                            break;
                        }
                    }
                    // The fill pass restarts at room 1 whether or not the clear pass ran or
                    // finished.
                    tempPoEqu.m_nLastIF8ConfigIndex = 1;
                    tempPoEqu.m_bConfigEndIF8 = false;
                    while (m_bTaskThreadControl)
                    {
                        ToConfigRoomName(tempPoEqu);
                        if (CEqu.m_hIF8DLRoomNameEvent.WaitOne(m_nMaxReplyTimeSpn * 1000, false))
                        {
                            if (tempPoEqu.m_bConfigEndIF8)
                            {
                                strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置房间名称全部完成";
                                AddTaskInfo(strInfo);
                                SetPGPos(2, 0);
                                break;
                            }
                            // m_nLastIF8ConfigIndex points one past the room that ended the last
                            // full page of 32.
                            strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置房间名称完成 {tempPoEqu.m_nLastIF8ConfigIndex - 1} 项";
                            AddTaskInfo(strInfo);
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(50);
                            }
                            continue;
                        }
                        strInfo = $"{str2}设备 {tempPoEqu.m_nEquNo} 配置房间名称超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempPoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        break;
                    }
                }
                // Every IF8 device reaches this completion line, including one that timed out
                // inside a paged step. Only a timeout in a single packet or a clean phase skips it
                // via continue.
                Thread.Sleep(50);
                strInfo = $"{str2}------- {tempPoEqu.m_strEquName} 配置完成 -------";
                AddTaskInfo(strInfo);
            }
            // IF6 devices follow, over their COM ports, in this order: LOGO, parameters, MoShi,
            // service, JiShi type, ShangPin.
            foreach (CEqu tempIF6PoEqu in m_SelectedIF6EqusList)
            {
                now = DateTime.Now;
                do
                {
                    if (!m_bTaskThreadControl)
                    {
                        break;
                    }
                    Thread.Sleep(50);
                    span = DateTime.Now - now;
                }
                while (span.TotalSeconds < 1.0);
                // With 2 IF8 and 3 IF6 devices, the IF6 lines read 3/3, 4/3 and 5/3, because the
                // numerator carries on from the IF8 loop while the denominator is nIF6Count.
                strInfo = $"{str2}------- {tempIF6PoEqu.m_strEquName} 开始配置 -------      当前设备 {++nCurEqu}/{nIF6Count} 任务数量 {nTaskKinds}";
                AddTaskInfo(strInfo);
                if (m_TaskList.bIF6DLLogo)
                {
                    // These two resets also happen before each of the other IF6 steps, so every
                    // step starts from its first item.
                    tempIF6PoEqu.m_nLastIF6ConfigIndex = 1;
                    tempIF6PoEqu.m_bConfigEnd = false;
                    // ReadInfoLogoIf6 rebuilds the LOGO buffer from IF6LOGO and sets
                    // m_nLastIF6ConfigIndex back to 0, overriding the 1 set just above, so the
                    // first piece goes out as index 0.
                    ReadInfoLogoIf6(tempIF6PoEqu);
                    while (m_bTaskThreadControl)
                    {
                        ToConfigLogoIf6(tempIF6PoEqu);
                        // IF6 steps use a fixed 20-second timeout instead of m_nMaxReplyTimeSpn.
                        if (CEqu.m_hIF6DLLogoEvent.WaitOne(20000, false))
                        {
                            // m_bConfigEnd becomes true only on the call after the last piece, and
                            // that call sets the event itself. Every piece is therefore sent, and
                            // its 0xf3 reply waited for, before this branch runs.
                            if (tempIF6PoEqu.m_bConfigEnd)
                            {
                                strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置设备号完成,请重启设备";
                                AddTaskInfo(strInfo);
                                SetPGPos(2, 0);
                                if (SetIF6 != null) SetIF6.Invoke(true);
                                break;
                            }
                            strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置设备LOGO中";
                            AddTaskInfo(strInfo);
                            Thread.Sleep(50);
                            continue;
                        }
                        strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置设备号超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempIF6PoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempIF6PoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        if (SetIF6 != null) SetIF6.Invoke(false);
                        break;
                    }
                }
                // IF6 parameters are one packet. A timeout uses continue and skips this device's
                // remaining IF6 steps.
                if (m_TaskList.bIF6DLParam)
                {
                    tempIF6PoEqu.m_nLastIF6ConfigIndex = 1;
                    tempIF6PoEqu.m_bConfigEnd = false;
                    // This cancel check uses break, which leaves the IF6 device loop, and it comes
                    // after the index reset above.
                    if (!m_bTaskThreadControl)
                    {
                        break;
                    }
                    // ToIF6DlParam writes 0xc9 into CEqu.m_nLastIF6ConfigCommand, which is what
                    // routes the 0xf3 reply to m_hIF6DLParamEvent.
                    ToIF6DlParam(tempIF6PoEqu);
                    if (CEqu.m_hIF6DLParamEvent.WaitOne(20000, false))
                    {
                        strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置流程参数完成,请重启设备";
                        AddTaskInfo(strInfo);
                        SetPGPos(2, 0);
                    }
                    else
                    {
                        strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置流程参数超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempIF6PoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempIF6PoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        continue;
                    }
                }
                // Item steps send one item per call plus a closing packet. A list of 12 items
                // therefore takes 13 round trips: twelve item packets, then the packet sent when
                // key 13 is missing.
                if (m_TaskList.bIF6DLMoShi)
                {
                    tempIF6PoEqu.m_nLastIF6ConfigIndex = 1;
                    tempIF6PoEqu.m_bConfigEnd = false;
                    while (m_bTaskThreadControl)
                    {
                        ToConfigMoshiIf6(tempIF6PoEqu);
                        if (CEqu.m_hIF6DLMoShiEvent.WaitOne(20000, false))
                        {
                            if (tempIF6PoEqu.m_bConfigEnd)
                            {
                                strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置模式完成,请重启设备";
                                AddTaskInfo(strInfo);
                                SetPGPos(2, 0);
                                break;
                            }
                            // m_nLastIF6ConfigIndex is one past the item just acknowledged, so
                            // minus one is that item's 1-based number.
                            strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置模式完成第 {tempIF6PoEqu.m_nLastIF6ConfigIndex - 1} 项";
                            AddTaskInfo(strInfo);
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(50);
                            }
                            continue;
                        }
                        strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置模式超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempIF6PoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempIF6PoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        break;
                    }
                }
                // Service items use the same item loop, routed by command 0xcc.
                if (m_TaskList.bIF6DLService)
                {
                    tempIF6PoEqu.m_nLastIF6ConfigIndex = 1;
                    tempIF6PoEqu.m_bConfigEnd = false;
                    while (m_bTaskThreadControl)
                    {
                        ToConfigServiceIf6(tempIF6PoEqu);
                        if (CEqu.m_hIF6DLServiceEvent.WaitOne(20000, false))
                        {
                            if (tempIF6PoEqu.m_bConfigEnd)
                            {
                                strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置快捷服务完成,请重启设备";
                                AddTaskInfo(strInfo);
                                SetPGPos(2, 0);
                                break;
                            }
                            strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置快捷服务完成第 {tempIF6PoEqu.m_nLastIF6ConfigIndex - 1} 项";
                            AddTaskInfo(strInfo);
                            // Unlike the other item loops, this one pauses 50 ms with no cancel
                            // check; the while condition catches a cancel on the next pass.
                            Thread.Sleep(50);
                            continue;
                        }
                        strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置快捷服务超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempIF6PoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempIF6PoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        // As in the other item loops, a timeout ends this step instead of
                        // retrying.
                        break;
                    }
                }
                // JiShi type items use the same item loop, routed by command 0xcd.
                if (m_TaskList.bIF6DLJiShiType)
                {
                    tempIF6PoEqu.m_nLastIF6ConfigIndex = 1;
                    tempIF6PoEqu.m_bConfigEnd = false;
                    while (m_bTaskThreadControl)
                    {
                        ToConfigJiShiTypeIf6(tempIF6PoEqu);
                        if (CEqu.m_hIF6DLJiShiTypeEvent.WaitOne(20000, false))
                        {
                            if (tempIF6PoEqu.m_bConfigEnd)
                            {
                                strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置技师类型完成,请重启设备";
                                AddTaskInfo(strInfo);
                                SetPGPos(2, 0);
                                break;
                            }
                            strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置技师类型完成第 {tempIF6PoEqu.m_nLastIF6ConfigIndex - 1} 项";
                            AddTaskInfo(strInfo);
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(50);
                            }
                            continue;
                        }
                        strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置技师类型超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempIF6PoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempIF6PoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        break;
                    }
                }
                // ShangPin items use the same item loop, routed by command 0xce.
                if (m_TaskList.bIF6DLShangPin)
                {
                    tempIF6PoEqu.m_nLastIF6ConfigIndex = 1;
                    tempIF6PoEqu.m_bConfigEnd = false;
                    while (m_bTaskThreadControl)
                    {
                        ToConfigShangPinIf6(tempIF6PoEqu);
                        if (CEqu.m_hIF6DLShangPinEvent.WaitOne(20000, false))
                        {
                            if (tempIF6PoEqu.m_bConfigEnd)
                            {
                                strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置商品完成,请重启设备";
                                AddTaskInfo(strInfo);
                                SetPGPos(2, 0);
                                break;
                            }
                            strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置商品完成第 {tempIF6PoEqu.m_nLastIF6ConfigIndex - 1} 项";
                            AddTaskInfo(strInfo);
                            for (int i = 0; i < 1; i++)
                            {
                                if (!m_bTaskThreadControl)
                                {
                                    break;
                                }
                                Thread.Sleep(50);
                            }
                            continue;
                        }
                        strInfo = $"{str2}设备 {tempIF6PoEqu.m_nEquNo} 配置商品超时无回应";
                        AddTaskInfo(strInfo);
                        Thread.Sleep(50);
                        strInfo = $"{str2}------- {tempIF6PoEqu.m_strEquName} 配置失败 -------";
                        AddTaskInfo(strInfo);
                        str3 = str3 + " " + tempIF6PoEqu.m_strEquName;
                        SetPGPos(2, 0);
                        break;
                    }
                }
            }
            // A final pause of about one second, cut short by a cancel, comes before the closing
            // lines.
            now = DateTime.Now;
            do
            {
                if (!m_bTaskThreadControl)
                {
                    break;
                }
                Thread.Sleep(50);
                span = DateTime.Now - now;
            }
            while (span.TotalSeconds < 1.0);
            AddTaskInfo("============ 任务结束 ============   ");
            // str3 starts as a 7-character prefix, so any longer value means at least one device
            // name was appended. Otherwise the fixed no-failure line is logged instead.
            AddTaskInfo((str3.Length > 7) ? str3 : "配置失败设备; 无");
            // AddTaskInfo stores an empty line without a timestamp, which leaves a blank line
            // after each run's summary.
            AddTaskInfo("");
            SetPGPos(3, 0);
            EnableButtons(true);
            // Cleared last, so StartConfigThread accepts a new task only after the summary and the
            // button re-enable have been sent.
            m_pTaskThread = null;
        }

        /// <summary>
        /// Starts the background online checker. m_bThreadControl keeps it running, and
        /// m_bThreadControlPause stops only the network time messages.
        /// </summary>
        public static bool StartOnlineCheck()
        {
            // The checker is a background thread, so it never keeps the process alive on exit.
            m_pThread = new Thread(new ThreadStart(CEqus.WorkProc));
            m_pThread.Name = "在线检测线程";
            m_pThread.IsBackground = true;
            if (m_pThread == null)
            {
                return false;
            }
            // Both flags are set before Start, so the first round probes with time updates
            // switched on.
            m_bThreadControl = true;
            m_bThreadControlPause = false;
            m_pThread.Start();
            return true;
        }

        /// <summary>
        /// Each round probes every device in m_EqusList in order, then checks for timeouts, then
        /// sleeps until the round has lasted m_nMinCheckTimeSpn seconds. Pings complete
        /// asynchronously, so their replies may land during the wait or in a later round.
        /// </summary>
        private static void WorkProc()
        {
            DateTime now = DateTime.Now;
            DateTime startTime = DateTime.Now;
            while (m_bThreadControl)
            {
                startTime = DateTime.Now;
                TimeSpan span;
                foreach (CEqu equ in m_EqusList)
                {
                    if (!m_bThreadControl)
                    {
                        break;
                    }
                    ToCheckOnline(equ);
                }
                // Timeouts are checked right after probing. A device is overdue only when its
                // first unanswered probe, as kept by ToCheckOnline, is older than the allowance.
                CheckOverTimeEqu();
                do
                {
                    if (!m_bThreadControl)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                    now = DateTime.Now;
                    span = now - startTime;
                    // Written on every 100 ms poll, so when the wait ends it holds the round
                    // length in whole seconds, for example 5 for a 5-second minimum. If probing
                    // alone took longer, the loop still sleeps once and records the longer time.
                    ReplyTimeSpn = (int)span.TotalSeconds;
                }
                while (span.TotalSeconds < m_nMinCheckTimeSpn);
            }
            // Cleared only after the loop sees m_bThreadControl go false.
            m_pThread = null;
        }

        /// <summary>
        /// Sends one probe to a device: an online-check message over the COM port for IF6, or an
        /// asynchronous ping plus an optional time update for IF8. It then updates the
        /// pending-probe timestamps that CheckOverTimeEqu measures from.
        /// </summary>
        private static void ToCheckOnline(CEqu pEqu)
        {
            if (CEqu.EQU_TYPE_IF6 == pEqu.m_nEquType)
            {
                if (!m_bThreadControlPauseIF6)
                {
                    // Setting the shared last-command field to 200 means an IF6 reply that follows
                    // this probe matches none of the config events in OnRevEquConfigMsg. Setting
                    // m_bThreadControlPauseIF6 stops these probes so they do not overwrite the
                    // field during an IF6 download.
                    CEqu.m_nLastIF6ConfigCommand = 200;
                    SDK.IF_SendOnlineCheckMessage_IF6(pEqu.m_nEquCOM, pEqu.m_nEquNo);
                    // For IF6 the IP timestamp is refreshed by every probe that is not paused, so
                    // the IP side of an IF6 device never looks overdue; CheckOverTimeEqu only
                    // times out IP state for IF8 anyway.
                    pEqu.m_LastIPMsgTime = DateTime.Now;
                }
            }
            else if (CEqu.EQU_TYPE_IF8 == pEqu.m_nEquType)
            {
                if (CEqus.m_bThreadControl)
                {
                    try
                    {
                        // Each probe gets its own Ping with a 500 ms timeout, and
                        // ping_PingCompleted disposes it. The completion runs later, outside this
                        // call, so this loop does not wait for the answer.
                        Ping ping = new Ping();
                        ping.PingCompleted += new PingCompletedEventHandler(CEqus.ping_PingCompleted);
                        ping.SendAsync(pEqu.m_strEquIP, 500, null);
                    }
                    catch (Exception exception)
                    {
                        // A failure to start the ping shows a modal message box on the checker
                        // thread, which holds up the rest of the round until it is closed.
                        MessageBox.Show(exception.Message, "出现错误");
                    }
                }
                Thread.Sleep(10);
                // The time update goes to the device's IP on port 8900 and is skipped while
                // m_bThreadControlPause is set; the ping above is sent either way.
                if (!m_bThreadControlPause)
                    SDK.IF_SendUpdateTimeMessage(pEqu.m_strEquIP, 8900u, pEqu.m_nEquNo);
            }
            // m_LastCheckTime keeps the time of the first unanswered probe. It is left alone while
            // the device is online and has not replied since, and is set to now in every other
            // case. Probes at 0 s, 5 s and 10 s with no reply leave it at 0 s, so CheckOverTimeEqu
            // measures from 0 s.
            if (pEqu.m_bOnlineState && (pEqu.m_LastCheckTime > pEqu.m_LastRevMsgTime))
            {
            }
            else
            {
                pEqu.m_LastCheckTime = DateTime.Now;
            }
            // Same rule for the IP side, using m_LastIPCheckTime and m_LastIPMsgTime.
            if (pEqu.m_bIPState && (pEqu.m_LastIPCheckTime > pEqu.m_LastIPMsgTime))
            {
            }
            else
            {
                pEqu.m_LastIPCheckTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Callback for the pings started in ToCheckOnline. The Ping is disposed first. A
        /// successful reply marks the device by the address that answered; other statuses change
        /// nothing, so IP state drops only through CheckOverTimeEqu.
        /// </summary>
        private static void ping_PingCompleted(object sender, PingCompletedEventArgs e)
        {
            ((Ping)sender).Dispose();
            try
            {
                PingReply reply = e.Reply;
                if (reply.Status == IPStatus.Success)
                    OnIPEquMsg(reply.Address, reply.RoundtripTime);
            }
            catch (Exception exception)
            {
                // Any exception in this callback is shown in a message box on the callback's
                // thread, including one raised when e.Reply is read after a ping that ended in
                // error.
                MessageBox.Show(exception.Message, "PingIP回应出错");
            }
        }

        /// <summary>
        /// Called with the sender of an online-check reply. Every matching entry gets its reply
        /// time refreshed, which clears the pending probe seen by CheckOverTimeEqu. The first match
        /// found offline is switched online, the scan stops there, and CheckTimeEvent fires once.
        /// </summary>
        public static void OnRevEquMsg(int nEquID, int nEquType, string strIP, int nComPort)
        {
            bool bOnline = false;
            foreach (CEqu equ in m_EqusList)
            {
                // A device matches only when number, type and COM port all agree, so an IF8 entry
                // whose m_nEquCOM differs from the reported port is never refreshed here.
                if (((equ.m_nEquNo == nEquID) && (nEquType == equ.m_nEquType)) && (nComPort == equ.m_nEquCOM))
                {
                    equ.m_LastRevMsgTime = DateTime.Now;
                    if (!equ.m_bOnlineState)
                    {
                        bOnline = true;
                        equ.m_bOnlineState = true;
                        // An IF6 device has no ping, so a reply also turns its IP state on.
                        if (equ.m_nEquType == CEqu.EQU_TYPE_IF6) equ.m_bIPState = true;
                        break;
                    }
                }
            }
            if (bOnline)
            {
                if (CheckTimeEvent != null) CheckTimeEvent();
            }
        }

        /// <summary>
        /// Matches on IP text alone, for any device type. Only a device that was IP-offline is
        /// flagged, and the first such match ends the scan.
        /// </summary>
        private static void OnIPEquMsg(IPAddress Address, long Time)
        {
            bool bOnline = false;
            foreach (CEqu equ in m_EqusList)
            {
                if (equ.m_strEquIP == Address.ToString())
                {
                    equ.m_LastIPMsgTime = DateTime.Now;
                    if (!equ.m_bIPState)
                    {
                        bOnline = true;
                        equ.m_bIPState = true;
                        // m_PingTime changes only on the offline-to-online switch, so it holds the
                        // round-trip time of the ping that brought the device back, not the latest
                        // one.
                        equ.m_PingTime = Time;
                        break;
                    }
                }
            }
            if (bOnline)
            {
                if (CheckTimeEvent != null) CheckTimeEvent();
            }
        }

        /// <summary>
        /// Same as the ping version but limited to IF8 devices and without a round-trip time. Being
        /// public, it lets other code report an IP as alive without a ping.
        /// </summary>
        public static void OnIPEquMsg(string strIP)
        {
            bool bOnline = false;
            foreach (CEqu equ in m_EqusList)
            {
                if ((equ.m_strEquIP == strIP) && (CEqu.EQU_TYPE_IF8 == equ.m_nEquType))
                {
                    equ.m_LastIPMsgTime = DateTime.Now;
                    if (!equ.m_bIPState)
                    {
                        bOnline = true;
                        equ.m_bIPState = true;
                        break;
                    }
                }
            }
            if (bOnline)
            {
                if (CheckTimeEvent != null) CheckTimeEvent();
            }
        }

        /// <summary>
        /// Marks devices offline when their first unanswered probe is older than the allowance:
        /// m_nMaxReplyTimeSpn for IF6, and ReplyTimeSpn plus m_nMaxReplyTimeSpn for IF8. With
        /// 5-second rounds and 3 seconds allowed, an IF8 probe at 0 s is 5 s old at the next check
        /// and 10 s old at the one after, which exceeds 8 and marks it offline. CheckTimeEvent
        /// fires at most once per call.
        /// </summary>
        private static void CheckOverTimeEqu()
        {
            DateTime now = DateTime.Now;
            TimeSpan span;
            TimeSpan span2;
            bool bOffline = false;
            foreach (CEqu equ in m_EqusList)
            {
                if (equ.m_bOnlineState)
                {
                    // The check applies only while a probe is pending, meaning the last probe was
                    // sent after the last reply.
                    if (equ.m_LastCheckTime > equ.m_LastRevMsgTime)
                    {
                        span = now - equ.m_LastCheckTime;
                        if (CEqu.EQU_TYPE_IF6 == equ.m_nEquType)
                        {
                            if (span.TotalSeconds > m_nMaxReplyTimeSpn)
                            {
                                equ.m_bOnlineState = false;
                                bOffline = true;
                            }
                        }
                        else if ((CEqu.EQU_TYPE_IF8 == equ.m_nEquType) && ((span.TotalSeconds > (ReplyTimeSpn + m_nMaxReplyTimeSpn))))
                        {
                            equ.m_bOnlineState = false;
                            bOffline = true;
                        }
                    }
                }
                // The IP side is checked regardless of m_bOnlineState, but only IF8 devices can
                // lose IP state here.
                if (equ.m_bIPState && (equ.m_LastIPCheckTime > equ.m_LastIPMsgTime))
                {
                    span2 = now - equ.m_LastIPCheckTime;
                    if ((CEqu.EQU_TYPE_IF8 == equ.m_nEquType) && ((span2.TotalSeconds > (ReplyTimeSpn + m_nMaxReplyTimeSpn))))
                    {
                        equ.m_bIPState = false;
                        bOffline = true;
                    }
                }
            }
            if (bOffline)
            {
                if (CheckTimeEvent != null) CheckTimeEvent();
            }
        }

        /// <summary>
        /// Builds the CONFIGPARAM struct for command 0x82 from the INI file and sends it. Each
        /// yes/no key maps to 1 or 0, and unknown text falls back to the same value as the key's
        /// default. Integer keys are cast to byte, so values above 255 wrap around, for example 300
        /// becomes 44.
        /// </summary>
        private static void ToIF8DLParam(bool bBaoFang, string strRoomNumber, CEqu pEqu)
        {
            // default() zeroes every scalar field, so every bit that is not set below stays 0.
            // That includes bits the code never touches, such as 0x02, 0x10 and 0x80 of
            // NeedKeRenInfo2.
            CONFIGPARAM configparam = default(CONFIGPARAM);
            StringBuilder returnedString = new StringBuilder(0xff);
            // Every array is allocated before filling. The room and area arrays receive text with
            // a length of 4, and the two count arrays get ten entries each in the loops below.
            configparam.Rev = new byte[3];
            configparam.RoomNumber = new byte[4];
            configparam.AreaNumber = new byte[4];
            configparam.ServiceSubCount = new byte[10];
            configparam.ShangPinSubCount = new byte[10];
            configparam.Revlast = new byte[7];
            m_strConfigFileName = m_strEquConfigFileName;
            // A missing device-number key gives 0xff, so EquID becomes 255. Larger stored values
            // wrap when cast to byte.
            int nValue = Get.GetPrivateProfileInt("配置参数", "设备号", 0xff, m_strConfigFileName);
            configparam.EquID = (byte)nValue;
            Get.GetPrivateProfileString("配置参数", "是否自动使用设备名称做房间号", "是", returnedString, 0xff, m_strConfigFileName);
            string str2 = returnedString.ToString();
            // With the switch at its default 是, the device's own name is written as both room and
            // area number; otherwise the strRoomNumber argument is used for both.
            if ("是" == str2)
            {
                str2 = pEqu.m_strEquName;
            }
            else
            {
                str2 = strRoomNumber;
            }
            IF8.UnicodeToMultiByte(configparam.RoomNumber, 0, str2, 4);
            IF8.UnicodeToMultiByte(configparam.AreaNumber, 0, str2, 4);
            Get.GetPrivateProfileString("配置参数", "工作模式", "包间", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            // Any value other than 包间, including a typo, selects WorkMode 1.
            if (str2 == "包间")
            {
                configparam.WorkMode = 0;
            }
            else
            {
                configparam.WorkMode = 1;
            }
            Get.GetPrivateProfileString("配置参数", "客人手牌", "有", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("有" == str2)
            {
                configparam.KeRenCard = 1;
            }
            else if ("无" == str2)
            {
                configparam.KeRenCard = 0;
            }
            else
            {
                configparam.KeRenCard = 1;
            }
            nValue = Get.GetPrivateProfileInt("配置参数", "服务项目主类数量", 10, m_strConfigFileName);
            configparam.ServiceMainCount = (byte)nValue;
            nValue = Get.GetPrivateProfileInt("配置参数", "商品主类数量", 10, m_strConfigFileName);
            configparam.ShangPinMainCount = (byte)nValue;
            Get.GetPrivateProfileString("配置参数", "服务项目主类是否支持扩展项", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.ServiceSuportExpand = 1;
            }
            else if ("否" == str2)
            {
                configparam.ServiceSuportExpand = 0;
            }
            else
            {
                configparam.ServiceSuportExpand = 1;
            }
            Get.GetPrivateProfileString("配置参数", "商品主类是否支持扩展项", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.ShangPinSuportExpand = 1;
            }
            else if ("否" == str2)
            {
                configparam.ShangPinSuportExpand = 0;
            }
            else
            {
                configparam.ShangPinSuportExpand = 1;
            }
            nValue = Get.GetPrivateProfileInt("配置参数", "免费商品项目数量", 15, m_strConfigFileName);
            configparam.FreeShangPinCount = (byte)nValue;
            nValue = Get.GetPrivateProfileInt("配置参数", "技师类型数量", 15, m_strConfigFileName);
            configparam.JiShiTypeCount = (byte)nValue;
            Get.GetPrivateProfileString("配置参数", "静音", "否", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.Mute = 1;
            }
            else if ("否" == str2)
            {
                configparam.Mute = 0;
            }
            else
            {
                configparam.Mute = 0;
            }
            Get.GetPrivateProfileString("配置参数", "会员查询需要密码", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.VipCheckNeedPassword = 1;
            }
            else if ("否" == str2)
            {
                configparam.VipCheckNeedPassword = 0;
            }
            else
            {
                configparam.VipCheckNeedPassword = 1;
            }
            Get.GetPrivateProfileString("配置参数", "会员买单需要密码", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.VipBillNeedPassword = 1;
            }
            else if ("否" == str2)
            {
                configparam.VipBillNeedPassword = 0;
            }
            else
            {
                configparam.VipBillNeedPassword = 1;
            }
            Get.GetPrivateProfileString("配置参数", "取消派工是否需要刷部长卡", "否", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.CancelWorkNeedBuZhang = 1;
            }
            else if ("否" == str2)
            {
                configparam.CancelWorkNeedBuZhang = 0;
            }
            else
            {
                configparam.CancelWorkNeedBuZhang = 0;
            }
            Get.GetPrivateProfileString("配置参数", "默认界面类型", "待机", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("待机" == str2)
            {
                configparam.UIType = 0;
            }
            else if ("房态" == str2)
            {
                configparam.UIType = 1;
            }
            else
            {
                configparam.UIType = 0;
            }
            nValue = Get.GetPrivateProfileInt("配置参数", "显示房态楼层", 10, m_strConfigFileName);
            configparam.ShowFloor = (byte)nValue;
            Get.GetPrivateProfileString("配置参数", "会员卡查询是否支持手机号及卡号输入", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            // For this key and the next one, text that is neither 是 nor 否 gives 0, while a missing
            // key takes the default 是 and gives 1.
            if ("否" == str2)
            {
                configparam.VipCheckSuportPhoneAndCardNum = 0;
            }
            else if ("是" == str2)
            {
                configparam.VipCheckSuportPhoneAndCardNum = 1;
            }
            else
            {
                configparam.VipCheckSuportPhoneAndCardNum = 0;
            }
            Get.GetPrivateProfileString("配置参数", "会员卡买单是否支持手机号及卡号输入", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("否" == str2)
            {
                configparam.VipBillSuportPhoneAndCardNum = 0;
            }
            else if ("是" == str2)
            {
                configparam.VipBillSuportPhoneAndCardNum = 1;
            }
            else
            {
                configparam.VipBillSuportPhoneAndCardNum = 0;
            }
            Get.GetPrivateProfileString("配置参数", "显示房号还是当前时间", "房号", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("房号" == str2)
            {
                configparam.ShowRoomNumberOrTime = 0;
            }
            else if ("时间" == str2)
            {
                configparam.ShowRoomNumberOrTime = 1;
            }
            else
            {
                configparam.ShowRoomNumberOrTime = 0;
            }
            Get.GetPrivateProfileString("配置参数", "上钟是否显示上钟方式", "否", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.ShangZhongShowShangZhongType = 1;
            }
            else if ("否" == str2)
            {
                configparam.ShangZhongShowShangZhongType = 0;
            }
            else
            {
                configparam.ShangZhongShowShangZhongType = 0;
            }
            // Ten sub-item counts, read from keys numbered 1 to 10 in their own section. A missing
            // key gives 0 for that slot, and values above 255 wrap.
            for (int i = 0; i < 10; i++)
            {
                string str3 = string.Format("服务项目主项{0}", i + 1);
                nValue = Get.GetPrivateProfileInt("服务项目主项的子项个数", str3, 0, m_strConfigFileName);
                configparam.ServiceSubCount[i] = (byte)nValue;
            }
            for (int j = 0; j < 10; j++)
            {
                string str4 = string.Format("商品主类{0}", j + 1);
                nValue = Get.GetPrivateProfileInt("商品主类的子类个数", str4, 0, m_strConfigFileName);
                configparam.ShangPinSubCount[j] = (byte)nValue;
            }
            // Menu1 is built one bit per key, from 0x80 for this first key down to 0x01 for the
            // eighth. 开 sets the bit and anything else clears it, so all eight keys at 开 give 0xFF
            // and a missing key gives 0.
            Get.GetPrivateProfileString("菜单选项", "结账", "关", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("开" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 | 0x80);
            }
            else if ("关" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0x7f);
            }
            else
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0x7f);
            }
            Get.GetPrivateProfileString("菜单选项", "免费酒水", "关", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("开" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 | 0x40);
            }
            else if ("关" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xbf);
            }
            else
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xbf);
            }
            Get.GetPrivateProfileString("菜单选项", "派工", "关", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("开" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 | 0x20);
            }
            else if ("关" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xdf);
            }
            else
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xdf);
            }
            Get.GetPrivateProfileString("菜单选项", "技师反弹", "关", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("开" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 | 0x10);
            }
            else if ("关" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xef);
            }
            else
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xef);
            }
            Get.GetPrivateProfileString("菜单选项", "技师评价", "关", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("开" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 | 8);
            }
            else if ("关" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xf7);
            }
            else
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xf7);
            }
            Get.GetPrivateProfileString("菜单选项", "服务快捷键", "关", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("开" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 | 4);
            }
            else if ("关" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xfb);
            }
            else
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xfb);
            }
            Get.GetPrivateProfileString("菜单选项", "小费", "关", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("开" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 | 2);
            }
            else if ("关" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xfd);
            }
            else
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xfd);
            }
            Get.GetPrivateProfileString("菜单选项", "选美传呼", "关", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("开" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 | 1);
            }
            else if ("关" == str2)
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xfe);
            }
            else
            {
                configparam.Menu1 = (byte)(configparam.Menu1 & 0xfe);
            }
            // Menu2 uses only bits 0x02 and 0x01, filled by the same 开 rule. Its other bits stay 0
            // from the zeroed struct.
            Get.GetPrivateProfileString("菜单选项", "取消派工", "关", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("开" == str2)
            {
                configparam.Menu2 = (byte)(configparam.Menu2 | 2);
            }
            else if ("关" == str2)
            {
                configparam.Menu2 = (byte)(configparam.Menu2 & 0xfd);
            }
            else
            {
                configparam.Menu2 = (byte)(configparam.Menu2 & 0xfd);
            }
            Get.GetPrivateProfileString("菜单选项", "考勤", "关", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("开" == str2)
            {
                configparam.Menu2 = (byte)(configparam.Menu2 | 1);
            }
            else if ("关" == str2)
            {
                configparam.Menu2 = (byte)(configparam.Menu2 & 0xfe);
            }
            else
            {
                configparam.Menu2 = (byte)(configparam.Menu2 & 0xfe);
            }
            // NeedKeRenInfo1 takes all eight bits from these eight keys in order, 0x01 first.
            // These keys default to 是, so a missing key sets its bit, while text other than 是
            // clears it.
            Get.GetPrivateProfileString("指定客人信息", "开房", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 | 1);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xfe);
            }
            else
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xfe);
            }
            Get.GetPrivateProfileString("指定客人信息", "免费酒水", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 | 2);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xfd);
            }
            else
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xfd);
            }
            Get.GetPrivateProfileString("指定客人信息", "查询已派技师", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 | 4);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xfb);
            }
            else
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xfb);
            }
            Get.GetPrivateProfileString("指定客人信息", "查询已预约技师", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 | 8);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xf7);
            }
            else
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xf7);
            }
            Get.GetPrivateProfileString("指定客人信息", "点钟派工", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 | 0x10);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xef);
            }
            else
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xef);
            }
            Get.GetPrivateProfileString("指定客人信息", "选钟派工", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 | 0x20);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xdf);
            }
            else
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xdf);
            }
            Get.GetPrivateProfileString("指定客人信息", "排工派工", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 | 0x40);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xbf);
            }
            else
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0xbf);
            }
            Get.GetPrivateProfileString("指定客人信息", "CALL钟", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 | 0x80);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0x7f);
            }
            else
            {
                configparam.NeedKeRenInfo1 = (byte)(configparam.NeedKeRenInfo1 & 0x7f);
            }
            // NeedKeRenInfo2 uses bits 0x01, 0x04, 0x08, 0x20 and 0x40 from the next five keys.
            // All keys default to 是, so an empty section gives 0x6D.
            Get.GetPrivateProfileString("指定客人信息", "上钟", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 | 1);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 & 0xfe);
            }
            else
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 & 0xfe);
            }
            Get.GetPrivateProfileString("指定客人信息", "更换项目", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 | 4);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 & 0xfb);
            }
            else
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 & 0xfb);
            }
            Get.GetPrivateProfileString("指定客人信息", "更换房间", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 | 8);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 & 0xf7);
            }
            else
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 & 0xf7);
            }
            Get.GetPrivateProfileString("指定客人信息", "取消预约技师", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 | 0x20);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 & 0xdf);
            }
            else
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 & 0xdf);
            }
            Get.GetPrivateProfileString("指定客人信息", "退商品", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 | 0x40);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 & 0xbf);
            }
            else
            {
                configparam.NeedKeRenInfo2 = (byte)(configparam.NeedKeRenInfo2 & 0xbf);
            }
            // NeedKeRenInfo3 uses every bit except 0x10, so an empty section with all defaults at
            // 是 gives 0xEF.
            Get.GetPrivateProfileString("指定客人信息", "查询已定商品", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 | 1);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0xfe);
            }
            else
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0xfe);
            }
            Get.GetPrivateProfileString("指定客人信息", "商品点单", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 | 2);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0xfd);
            }
            else
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0xfd);
            }
            Get.GetPrivateProfileString("指定客人信息", "小费", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 | 4);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0xfb);
            }
            else
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0xfb);
            }
            Get.GetPrivateProfileString("指定客人信息", "加钟", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 | 8);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0xf7);
            }
            else
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0xf7);
            }
            Get.GetPrivateProfileString("指定客人信息", "结账通知", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 | 0x20);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0xdf);
            }
            else
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0xdf);
            }
            Get.GetPrivateProfileString("指定客人信息", "客人消费信息", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 | 0x40);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0xbf);
            }
            else
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0xbf);
            }
            Get.GetPrivateProfileString("指定客人信息", "会员卡买单通知", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 | 0x80);
            }
            else if ("否" == str2)
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0x7f);
            }
            else
            {
                configparam.NeedKeRenInfo3 = (byte)(configparam.NeedKeRenInfo3 & 0x7f);
            }
            // NeedJiShiType uses the low three bits, so all three keys at 是 give 0x07.
            Get.GetPrivateProfileString("指定技师类型", "查询头排技师", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedJiShiType = (byte)(configparam.NeedJiShiType | 1);
            }
            else if ("否" == str2)
            {
                configparam.NeedJiShiType = (byte)(configparam.NeedJiShiType & 0xfe);
            }
            else
            {
                configparam.NeedJiShiType = (byte)(configparam.NeedJiShiType & 0xfe);
            }
            Get.GetPrivateProfileString("指定技师类型", "查询即将下钟技师", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedJiShiType = (byte)(configparam.NeedJiShiType | 2);
            }
            else if ("否" == str2)
            {
                configparam.NeedJiShiType = (byte)(configparam.NeedJiShiType & 0xfd);
            }
            else
            {
                configparam.NeedJiShiType = (byte)(configparam.NeedJiShiType & 0xfd);
            }
            Get.GetPrivateProfileString("指定技师类型", "选人传呼", "是", returnedString, 0xff, m_strConfigFileName);
            str2 = returnedString.ToString();
            if ("是" == str2)
            {
                configparam.NeedJiShiType = (byte)(configparam.NeedJiShiType | 4);
            }
            else if ("否" == str2)
            {
                configparam.NeedJiShiType = (byte)(configparam.NeedJiShiType & 0xfb);
            }
            else
            {
                configparam.NeedJiShiType = (byte)(configparam.NeedJiShiType & 0xfb);
            }
            // The wait handle is reset before the send, so only a reply that arrives after this
            // point can end TaskWorkProc's wait.
            CEqu.m_hIF8DLParamEvent.Reset();
            Thread.Sleep(50);
            // The send length is the marshalled size of CONFIGPARAM, so a change to that struct's
            // layout changes the packet length with it.
            int nSendLen = Marshal.SizeOf(configparam);
            SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x82, ref configparam, nSendLen);
        }

        /// <summary>
        /// Sends the idle-screen welcome text (command 0x8b) in the device's code page. The length
        /// comes from IF8.Text_Length on the string, not from the buffer size. An empty INI value
        /// sends an empty text.
        /// </summary>
        private static void ToIF8DlWelcom(CEqu pEqu)
        {
            StringBuilder returnedString = new StringBuilder(0x400);
            m_strConfigFileName = m_strEquConfigFileName;
            // The buffer can hold 0x400 characters, but 0xff is passed as the size, so the read is
            // limited by that smaller value.
            Get.GetPrivateProfileString("待机界面欢迎词", "待机界面欢迎词", "", returnedString, 0xff, m_strConfigFileName);
            string s = returnedString.ToString();
            // The text is converted with IF8 rather than Marshal.StringToCoTaskMemAnsi, whose ANSI
            // is UTF-8 under Mono, so the bytes are the device's and Text_Length counts them.
            byte[] array = new byte[IF8.Text_Length(s) + 1];
            IF8.UnicodeToMultiByte(array, 0, s, array.Length);
            CEqu.m_hIF8DLWelcomEvent.Reset();
            Thread.Sleep(50);
            // The array is pinned so its address stays fixed while SDK reads it, and it is
            // unpinned as soon as the call returns.
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            // The extra zero byte at the end of the array is not counted in the send length.
            SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x8b, ptr, IF8.Text_Length(s));
            handle.Free();
        }

        /// <summary>
        /// Sends the recommended-items text with command 0x8c, the same way as the welcome text.
        /// </summary>
        private static void ToIF8DlPoposal(CEqu pEqu)
        {
            StringBuilder returnedString = new StringBuilder(0x400);
            m_strConfigFileName = m_strEquConfigFileName;
            // The same 0xff read limit as the welcome text applies to the proposal text.
            Get.GetPrivateProfileString("推荐项目", "推荐项目名称", "", returnedString, 0xff, m_strConfigFileName);
            string s = returnedString.ToString();
            byte[] array = new byte[IF8.Text_Length(s) + 1];
            IF8.UnicodeToMultiByte(array, 0, s, array.Length);
            CEqu.m_hIF8DLPoPosalEvent.Reset();
            Thread.Sleep(50);
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x8c, ptr, IF8.Text_Length(s));
            handle.Free();
        }

        /// <summary>
        /// Sends a zero-filled page for command 0x85, so its count byte is 0. It also resets the
        /// device's free-ShangPin paging so the next page call starts at item 1 with the end flag
        /// clear.
        /// </summary>
        private static void ToNewIF8DlClearFreeShangPin(CEqu pEqu)
        {
            m_strConfigFileName = m_strEquConfigFileName;
            byte[] array = new byte[0x400];
            // 0x169 is 361 bytes: one count byte plus 15 items of 24 bytes, the same size as a
            // full page from ToNewIF8DlOnePageFreeShangPin.
            int nSendLen = 0x169;
            pEqu.m_bConfigEndIF8FreeShangPin = false;
            pEqu.m_nLastIF8ConfigFreeShangPinIndex = 1;
            CEqu.m_hIF8DLFreeShangPinEvent.Reset();
            // This builder pauses 5 ms between reset and send where the others pause 50 ms.
            Thread.Sleep(5);
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x85, ptr, nSendLen);
            handle.Free();
        }

        /// <summary>
        /// Builds the next page of up to 15 items starting at m_nLastIF8ConfigFreeShangPinIndex.
        /// Byte 0 holds the count, then each item is a 4-character code and a 20-byte name. An
        /// empty code or name ends the list. If that happens on the first slot, nothing is sent and
        /// the event is set here, so the caller's wait returns at once and sees the end flag.
        /// </summary>
        private static void ToNewIF8DlOnePageFreeShangPin(CEqu pEqu)
        {
            string str;
            StringBuilder returnedString;
            // Once the end flag is set, a further call does nothing at all: it neither sends nor
            // sets the event.
            if (pEqu.m_bConfigEndIF8FreeShangPin)
            {
            }
            else if (pEqu.m_nLastIF8ConfigFreeShangPinIndex > 100)
            {
                // The limit is checked only at the start of a call, so a page that starts at item
                // 91 can still read up to item 105. The next call then starts at 106 and ends the
                // step here.
                pEqu.m_bConfigEndIF8FreeShangPin = true;
                CEqu.m_hIF8DLFreeShangPinEvent.Set();
            }
            else
            {
                m_strConfigFileName = m_strEquConfigFileName;
                byte[] array = new byte[0x400];
                int nSendLen = 0x169;
                int startIndex = 1;
                int nIndex = 1;
                returnedString = new StringBuilder(0xff);
                // nIndex numbers the slots of this page from 1 to 15 and becomes the count byte.
                // The paging index advances in step with it, so after a full page it points at the
                // first item of the next page.
                while (nIndex < 0x10)
                {
                    string codeKey = $"免费酒水{pEqu.m_nLastIF8ConfigFreeShangPinIndex}编号";
                    string nameKey = $"免费酒水{pEqu.m_nLastIF8ConfigFreeShangPinIndex}名称";
                    Get.GetPrivateProfileString("免费酒水", codeKey, "", returnedString, 0xff, m_strConfigFileName);
                    str = returnedString.ToString();
                    if (str != "")
                    {
                        if (!IF8.ChangeNumber4(str))
                        {
                            // A rejected code returns at once, sending nothing and leaving the
                            // paging index on that item.
                            return;
                        }
                        // Codes shorter than four characters get leading zeros, so 12 is sent as
                        // 0012.
                        str = str.PadLeft(4, '0');
                        IF8.UnicodeToMultiByte(array, startIndex, str, 4);
                        startIndex += 4;
                        Get.GetPrivateProfileString("免费酒水", nameKey, "", returnedString, 0xff, m_strConfigFileName);
                        str = returnedString.ToString();
                        IF8.UnicodeToMultiByte(array, startIndex, str, 20);
                        startIndex += 20;
                        str.Trim();
                    }
                    // At this point str is the name when a code was found, or the empty code when
                    // none was. An item with a code but an empty name has its 24 bytes written,
                    // but it is not counted in byte 0 and it ends the list.
                    if (str.Length > 0)
                    {
                        array[0] = (byte)nIndex;
                    }
                    else
                    {
                        pEqu.m_bConfigEndIF8FreeShangPin = true;
                        break;
                    }
                    pEqu.m_nLastIF8ConfigFreeShangPinIndex++;
                    nIndex++;
                }
                // The reset comes after reading and before the send, so only this page's reply can
                // set the event.
                CEqu.m_hIF8DLFreeShangPinEvent.Reset();
                Thread.Sleep(50);
                if (array[0] > 0)
                {
                    GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
                    IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
                    SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x85, ptr, nSendLen);
                    handle.Free();
                }
                else
                {
                    pEqu.m_bConfigEndIF8FreeShangPin = true;
                    CEqu.m_hIF8DLFreeShangPinEvent.Set();
                }
            }
        }

        /// <summary>
        /// Builds one packet of up to ten JiShi types for command 0x86, using the same 24-byte item
        /// layout after a count byte, so 0xf1 = 241 = 1 + 10 × 24 bytes. Reading stops at the first
        /// type with an empty code or name. With no types configured it sends nothing and sets the
        /// event itself.
        /// </summary>
        private static void ToIF8DlJishiType(CEqu pEqu)
        {
            byte[] array = new byte[0x400];
            int nSendLen = 0xf1;
            int startIndex = 1;
            int nIndex = 1;
            string str;
            StringBuilder returnedString = new StringBuilder(0xff);
            m_strConfigFileName = m_strEquConfigFileName;
            // nCount and nIndex always hold the same value; nCount becomes the count byte.
            int nCount = 1;
            while (nCount < 11)
            {
                string codeKey = $"技师类型{nIndex}编号";
                string nameKey = $"技师类型{nIndex}名称";
                Get.GetPrivateProfileString("技师类型", codeKey, "", returnedString, 0xff, m_strConfigFileName);
                str = returnedString.ToString();
                if (str != "")
                {
                    // A rejected code returns before the reset and the send, so no packet goes out
                    // for this step.
                    if (!IF8.ChangeNumber4(str))
                    {
                        return;
                    }
                    str = str.PadLeft(4, '0');
                    IF8.UnicodeToMultiByte(array, startIndex, str, 4);
                    startIndex += 4;
                    Get.GetPrivateProfileString("技师类型", nameKey, "", returnedString, 0xff, m_strConfigFileName);
                    str = returnedString.ToString();
                    IF8.UnicodeToMultiByte(array, startIndex, str, 20);
                    startIndex += 20;
                    str.Trim();
                }
                if (str.Length > 0)
                {
                    array[0] = (byte)nCount;
                }
                else
                {
                    break;
                }
                nIndex++;
                nCount++;
            }
            CEqu.m_hIF8DLJiShiTypeEvent.Reset();
            Thread.Sleep(50);
            if (array[0] > 0)
            {
                GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
                IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
                SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x86, ptr, nSendLen);
                handle.Free();
            }
            else
            {
                CEqu.m_hIF8DLJiShiTypeEvent.Set();
            }
        }

        /// <summary>
        /// Sends five fixed records for command 0x90. Each is a digit byte followed by a 10-byte
        /// name, 5 × 11 = 55 = 0x37 bytes in all, with no count byte. Missing names go out as empty
        /// fields.
        /// </summary>
        private static void ToIF8DlJishiLevel(CEqu pEqu)
        {
            byte[] array = new byte[0x400];
            int nSendLen = 0x37;
            int startIndex = 0;
            int nLevel = 1;
            string str;
            StringBuilder returnedString = new StringBuilder(0xff);
            m_strConfigFileName = m_strEquConfigFileName;
            for (int i = 1; i < 6; i++)
            {
                // 0x30 + i is the ASCII digit for i, so the records begin with '1' through '5'.
                array[startIndex++] = (byte)(0x30 + i);
                string keyName = $"{nLevel}级名称";
                Get.GetPrivateProfileString("技师评级", keyName, "", returnedString, 0xff, m_strConfigFileName);
                str = returnedString.ToString();
                IF8.UnicodeToMultiByte(array, startIndex, str, 10);
                startIndex += 10;
                str.Trim();
                nLevel++;
            }
            CEqu.m_hIF8DLJiShiLevelEvent.Reset();
            Thread.Sleep(50);
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x90, ptr, nSendLen);
            handle.Free();
        }

        /// <summary>
        /// Sends ten code/name slots for command 0x8f in 240 bytes, 10 × 24, with no count byte. A
        /// slot with an empty code writes nothing and does not move the position, so configured
        /// slots are packed to the front and the unused tail stays zero. For example, codes set
        /// only for slots 2 and 5 land at offsets 0 and 24.
        /// </summary>
        private static void ToIF8DlService(CEqu pEqu)
        {
            byte[] array = new byte[0x400];
            int nSendLen = 240;
            int startIndex = 0;
            string str;
            StringBuilder returnedString = new StringBuilder(0xff);
            m_strConfigFileName = m_strEquConfigFileName;
            for (int i = 1; i < 11; i++)
            {
                string codeKey = $"服务快捷项目{i}编号";
                string nameKey = $"服务快捷项目{i}名称";
                Get.GetPrivateProfileString("服务快捷项目", codeKey, "", returnedString, 0xff, m_strConfigFileName);
                str = returnedString.ToString();
                // Unlike the paged builders, an empty slot does not stop the loop; all ten keys
                // are always read.
                if (str != "")
                {
                    if (!IF8.ChangeNumber4(str))
                    {
                        return;
                    }
                    str = str.PadLeft(4, '0');
                    IF8.UnicodeToMultiByte(array, startIndex, str, 4);
                    startIndex += 4;
                    Get.GetPrivateProfileString("服务快捷项目", nameKey, "", returnedString, 0xff, m_strConfigFileName);
                    str = returnedString.ToString();
                    IF8.UnicodeToMultiByte(array, startIndex, str, 20);
                    startIndex += 20;
                    str.Trim();
                }
            }
            CEqu.m_hIF8DLServiceEvent.Reset();
            Thread.Sleep(50);
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x8f, ptr, nSendLen);
            handle.Free();
        }

        /// <summary>
        /// Sends a zero-filled 241-byte page for command 0x87 and resets the MoShi main paging
        /// fields, so the page calls that follow start at item 1.
        /// </summary>
        private static void ToNewIF8DlCleanMoshiMain(CEqu pEqu)
        {
            m_strConfigFileName = m_strEquConfigFileName;
            byte[] array = new byte[0x400];
            int nSendLen = 0xf1;
            pEqu.m_bConfigEndIF8MoShiMain = false;
            pEqu.m_nLastIF8ConfigMoShiMainIndex = 1;
            CEqu.m_hIF8DLMoShiMainEvent.Reset();
            Thread.Sleep(50);
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x87, ptr, nSendLen);
            handle.Free();
        }

        /// <summary>
        /// Same paging as the free-ShangPin pages, but with 10 items per page and keys from the
        /// 服务主项目 section under command 0x87. Starting at 1, ten full pages end at item 100, the
        /// index becomes 101, and the next call ends the step.
        /// </summary>
        private static void ToNewIF8DlOnePageMoshiMain(CEqu pEqu)
        {
            string str;
            StringBuilder returnedString;
            if (pEqu.m_bConfigEndIF8MoShiMain)
            {
            }
            else if (100 < pEqu.m_nLastIF8ConfigMoShiMainIndex)
            {
                pEqu.m_bConfigEndIF8MoShiMain = true;
                CEqu.m_hIF8DLMoShiMainEvent.Set();
            }
            else
            {
                // Each page call reads from the INI file afresh, so the page content reflects the
                // file at the moment of the call.
                m_strConfigFileName = m_strEquConfigFileName;
                byte[] array = new byte[0x400];
                int nSendLen = 0xf1;
                int startIndex = 1;
                int nIndex = 1;
                returnedString = new StringBuilder(0xff);
                while (nIndex < 11)
                {
                    string codeKey = $"服务主项目{pEqu.m_nLastIF8ConfigMoShiMainIndex}编号";
                    string nameKey = $"服务主项目{pEqu.m_nLastIF8ConfigMoShiMainIndex}名称";
                    Get.GetPrivateProfileString("服务主项目", codeKey, "", returnedString, 0xff, m_strConfigFileName);
                    str = returnedString.ToString();
                    if (str != "")
                    {
                        if (!IF8.ChangeNumber4(str))
                        {
                            return;
                        }
                        str = str.PadLeft(4, '0');
                        IF8.UnicodeToMultiByte(array, startIndex, str, 4);
                        startIndex += 4;
                        Get.GetPrivateProfileString("服务主项目", nameKey, "", returnedString, 0xff, m_strConfigFileName);
                        str = returnedString.ToString();
                        IF8.UnicodeToMultiByte(array, startIndex, str, 20);
                        startIndex += 20;
                        str.Trim();
                    }
                    if (str.Length > 0)
                    {
                        array[0] = (byte)nIndex;
                    }
                    else
                    {
                        pEqu.m_bConfigEndIF8MoShiMain = true;
                        break;
                    }
                    pEqu.m_nLastIF8ConfigMoShiMainIndex++;
                    nIndex++;
                }
                CEqu.m_hIF8DLMoShiMainEvent.Reset();
                Thread.Sleep(50);
                // An empty page occurs when the first slot is empty, or when the first code is
                // rejected (which returns earlier). In the empty-slot case the loop has already
                // set the end flag, so the Set below lets the caller see it at once.
                if (array[0] > 0)
                {
                    GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
                    IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
                    SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x87, ptr, nSendLen);
                    handle.Free();
                }
                else
                {
                    pEqu.m_bConfigEndIF8FreeShangPin = true;
                    CEqu.m_hIF8DLMoShiMainEvent.Set();
                }
            }
        }

        /// <summary>
        /// Sends a zero-filled 241-byte page for command 0x89 and resets the ShangPin main paging
        /// fields to item 1 with the end flag clear.
        /// </summary>
        private static void ToNewIF8DlCleanShangpinMain(CEqu pEqu)
        {
            m_strConfigFileName = m_strEquConfigFileName;
            byte[] array = new byte[0x400];
            int nSendLen = 0xf1;
            pEqu.m_bConfigEndIF8ShangPinMain = false;
            pEqu.m_nLastIF8ConfigShangPinMainIndex = 1;
            CEqu.m_hIF8DLShangPinMainEvent.Reset();
            Thread.Sleep(50);
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x89, ptr, nSendLen);
            handle.Free();
        }

        /// <summary>
        /// Same paging as the MoShi main pages, with 10 items per page read from the 商品主类 section
        /// and sent as command 0x89, and the same limit at item 100.
        /// </summary>
        private static void ToNewIF8DlOnePageShangpinMain(CEqu pEqu)
        {
            string str;
            StringBuilder returnedString;
            if (pEqu.m_bConfigEndIF8ShangPinMain)
            {
            }
            else if (100 < pEqu.m_nLastIF8ConfigShangPinMainIndex)
            {
                pEqu.m_bConfigEndIF8ShangPinMain = true;
                CEqu.m_hIF8DLShangPinMainEvent.Set();
            }
            else
            {
                m_strConfigFileName = m_strEquConfigFileName;
                byte[] array = new byte[0x400];
                int nSendLen = 0xf1;
                int startIndex = 1;
                int nIndex = 1;
                returnedString = new StringBuilder(0xff);
                while (nIndex < 11)
                {
                    string codeKey = $"商品主类{pEqu.m_nLastIF8ConfigShangPinMainIndex}编号";
                    string nameKey = $"商品主类{pEqu.m_nLastIF8ConfigShangPinMainIndex}名称";
                    Get.GetPrivateProfileString("商品主类", codeKey, "", returnedString, 0xff, m_strConfigFileName);
                    str = returnedString.ToString();
                    if (str != "")
                    {
                        if (!IF8.ChangeNumber4(str))
                        {
                            return;
                        }
                        str = str.PadLeft(4, '0');
                        IF8.UnicodeToMultiByte(array, startIndex, str, 4);
                        startIndex += 4;
                        Get.GetPrivateProfileString("商品主类", nameKey, "", returnedString, 0xff, m_strConfigFileName);
                        str = returnedString.ToString();
                        IF8.UnicodeToMultiByte(array, startIndex, str, 20);
                        startIndex += 20;
                        str.Trim();
                    }
                    if (str.Length > 0)
                    {
                        array[0] = (byte)nIndex;
                    }
                    else
                    {
                        pEqu.m_bConfigEndIF8ShangPinMain = true;
                        break;
                    }
                    pEqu.m_nLastIF8ConfigShangPinMainIndex++;
                    nIndex++;
                }
                CEqu.m_hIF8DLShangPinMainEvent.Reset();
                Thread.Sleep(50);
                if (array[0] > 0)
                {
                    GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
                    IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
                    SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x89, ptr, nSendLen);
                    handle.Free();
                }
                else
                {
                    pEqu.m_bConfigEndIF8FreeShangPin = true;
                    CEqu.m_hIF8DLShangPinMainEvent.Set();
                }
            }
        }

        /// <summary>
        /// Sends blank room records for command 0x8e, 32 per call, from m_nLastIF8ConfigIndex up to
        /// room 255. Each 8-byte record is a zero byte, the room number and six zero bytes, and the
        /// packet is 257 = 1 + 32 × 8 bytes even when fewer records are filled. From 1 this gives
        /// seven full pages up to room 224, then a final page of 31 rooms, 225 to 255, which sets
        /// the end flag.
        /// </summary>
        private static void ToDlCleanConfigRoomName(CEqu pEqu)
        {
            m_strConfigFileName = m_strEquConfigFileName;
            byte[] array = new byte[0x400];
            int nSendLen = 0x101;
            // nPos starts at 1 because byte 0 is reserved for the record count.
            int nCount = 0;
            int nPos = 1;
            int nRoom = pEqu.m_nLastIF8ConfigIndex;
            while (nRoom < 0x100)
            {
                // Numbering starts at the saved index. From index 1 the first page covers rooms 1
                // to 32 and saves 33 as the next start.
                array[nPos++] = 0;
                array[nPos++] = (byte)nRoom;
                nRoom++;
                nPos += 6;
                nCount++;
                // 0x20 is 32, the record count of a full page.
                if (0x20 == nCount)
                {
                    CEqu.m_hIF8DLRoomNameEvent.Reset();
                    Thread.Sleep(50);
                    array[0] = 0x20;
                    GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
                    IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
                    SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x8e, ptr, nSendLen);
                    handle.Free();
                    // The next call resumes at the room after the last one in this page.
                    pEqu.m_nLastIF8ConfigIndex = nRoom;
                    return;
                }
            }
            // If the start index is already 256 or more, nCount is 0 and the call sends nothing
            // and sets nothing.
            if (nCount > 0)
            {
                CEqu.m_hIF8DLRoomNameEvent.Reset();
                Thread.Sleep(50);
                array[0] = (byte)nCount;
                GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
                IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
                SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x8e, ptr, nSendLen);
                handle.Free();
                // 0x100 is one past the last room, matching the loop bound.
                pEqu.m_nLastIF8ConfigIndex = 0x100;
                pEqu.m_bConfigEndIF8 = true;
            }
        }

        /// <summary>
        /// Sends the next page of up to 32 room records for command 0x8e, starting at
        /// m_nLastIF8ConfigIndex. Each record is a zero byte, the room number, a 4-byte name, the
        /// floor byte and a zero byte, and the send length grows by 8 per room from 1. The list
        /// ends at the first room with no floor key. With floors for rooms 1 to 40, the first call
        /// sends 32 rooms in 257 bytes, and the second sends 8 rooms in 65 bytes and sets the end
        /// flag.
        /// </summary>
        private static void ToConfigRoomName(CEqu pEqu)
        {
            string str;
            StringBuilder returnedString;
            if (pEqu.m_bConfigEndIF8)
            {
            }
            else if (pEqu.m_nLastIF8ConfigIndex > 0x100)
            {
                pEqu.m_bConfigEndIF8 = true;
                CEqu.m_hIF8DLMoShiSubEvent.Set();
            }
            else
            {
                m_strConfigFileName = m_strEquConfigFileName;
                byte[] array = new byte[0x400];
                int nSendLen = 1;
                int nCount = 0;
                int nPos = 1;
                returnedString = new StringBuilder(0xff);
                int nRoom = pEqu.m_nLastIF8ConfigIndex;
                while (nRoom < 0x100)
                {
                    // The zero and room-number bytes are written before the floor is known. When
                    // the floor key turns out to be missing, they stay in the buffer past the send
                    // length and are not sent.
                    array[nPos++] = 0;
                    array[nPos++] = (byte)nRoom;
                    string nameKey = $"房间{nRoom}名称";
                    Get.GetPrivateProfileString("房间名称", nameKey, "", returnedString, 0xff, m_strConfigFileName);
                    str = returnedString.ToString();
                    IF8.UnicodeToMultiByte(array, nPos, str, 4);
                    nPos += 4;
                    string floorKey = $"房间{nRoom}楼层";
                    // The default of -1 tells a missing key apart from floor 0.
                    int nFloor = Get.GetPrivateProfileInt("房间名称", floorKey, -1, m_strConfigFileName);
                    if (-1 == nFloor)
                    {
                        nPos -= 4;
                        break;
                    }
                    // Floors above 255 wrap when cast to byte.
                    array[nPos++] = (byte)nFloor;
                    array[nPos++] = 0;
                    nCount++;
                    nSendLen += 8;
                    if (0x20 == nCount)
                    {
                        CEqu.m_hIF8DLRoomNameEvent.Reset();
                        Thread.Sleep(50);
                        array[0] = 0x20;
                        GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
                        IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
                        SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x8e, ptr, nSendLen);
                        handle.Free();
                        // The next call starts at the room after the one that ended this page.
                        pEqu.m_nLastIF8ConfigIndex = nRoom + 1;
                        return;
                    }
                    nRoom++;
                }
                // When a call reads no rooms at all, nothing is sent. Setting the event directly
                // lets the waiting loop see the end flag at once.
                if (nCount > 0)
                {
                    CEqu.m_hIF8DLRoomNameEvent.Reset();
                    Thread.Sleep(50);
                    array[0] = (byte)nCount;
                    GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
                    IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
                    SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x8e, ptr, nSendLen);
                    handle.Free();
                    // 0xff moves the index to the top of the room range; the end flag set next is
                    // what the caller checks.
                    pEqu.m_nLastIF8ConfigIndex = 0xff;
                    pEqu.m_bConfigEndIF8 = true;
                }
                else
                {
                    // No room read at all: nothing is sent, and the event is set directly so the
                    // caller's wait returns and sees the end flag.
                    pEqu.m_bConfigEndIF8 = true;
                    CEqu.m_hIF8DLRoomNameEvent.Set();
                }
            }
        }

        /// <summary>
        /// Sends a zero-filled 245-byte page for command 0x88 and resets all four MoShi sub paging
        /// fields to 1, so page calls restart at main item 1, sub item 1.
        /// </summary>
        private static void ToNewIF8DlCleanMoshiSub(CEqu pEqu)
        {
            m_strConfigFileName = m_strEquConfigFileName;
            byte[] array = new byte[0x400];
            int nSendLen = 0xf5;
            pEqu.m_bConfigEndIF8MoShiSub = false;
            pEqu.m_nLastIF8ConfigMoShiSubMainIndex = 1;
            pEqu.m_nLastIF8ConfigMoShiSubIndex = 1;
            pEqu.m_nCurIF8ConfigMoShiSubMainIndex = 1;
            pEqu.m_nCurIF8ConfigMoShiSubIndex = 1;
            CEqu.m_hIF8DLMoShiSubEvent.Reset();
            Thread.Sleep(50);
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x88, ptr, nSendLen);
            handle.Free();
        }

        /// <summary>
        /// Builds one page of sub items for a single main item. Byte 0 is the count, bytes 1 to 4
        /// are the main item's code from 服务主项目, then up to 10 sub items of 24 bytes from section
        /// 服务子项目N, 245 = 1 + 4 + 10 × 24 bytes. More than 10 subs continue on the next call, and
        /// the first empty sub moves on to the next main item. The step ends when a main item's
        /// code is missing, or after 100 main items or 1000 sub items within one main item.
        /// </summary>
        private static void ToNewIF8DlOnePageMoshiSub(CEqu pEqu)
        {
            if (pEqu.m_bConfigEndIF8MoShiSub)
            {
            }
            else if (pEqu.m_nLastIF8ConfigMoShiSubMainIndex > 100)
            {
                pEqu.m_bConfigEndIF8MoShiSub = true;
                CEqu.m_hIF8DLMoShiSubEvent.Set();
            }
            else if (pEqu.m_nLastIF8ConfigMoShiSubIndex > 1000)
            {
                pEqu.m_bConfigEndIF8MoShiSub = true;
                CEqu.m_hIF8DLMoShiSubEvent.Set();
            }
            else
            {
                m_strConfigFileName = m_strEquConfigFileName;
                string str;
                StringBuilder returnedString = new StringBuilder(0xff);
                string mainCode = $"服务主项目{pEqu.m_nLastIF8ConfigMoShiSubMainIndex}编号";
                string subSection = $"服务子项目{pEqu.m_nLastIF8ConfigMoShiSubMainIndex}";
                Get.GetPrivateProfileString("服务主项目", mainCode, "", returnedString, 0xff, m_strConfigFileName);
                str = returnedString.ToString();
                if (str.Length > 0)
                {
                    // The mainCode variable is reused for the main item's code read from the INI
                    // file. A missing main item ends the whole sub-item step.
                    mainCode = str;
                }
                else
                {
                    pEqu.m_bConfigEndIF8MoShiSub = true;
                    CEqu.m_hIF8DLMoShiSubEvent.Set();
                    return;
                }
                byte[] array = new byte[0x400];
                int nSendLen = 0xf5;
                int startIndex = 1;
                // A rejected main code returns without sending, without setting the event, and
                // without moving to another main item.
                if (!IF8.ChangeNumber4(mainCode))
                {
                    return;
                }
                mainCode = mainCode.PadLeft(4, '0');
                IF8.UnicodeToMultiByte(array, startIndex, mainCode, 4);
                startIndex += 4;
                // The Cur fields record what this page holds, for TaskWorkProc's progress line.
                pEqu.m_nCurIF8ConfigMoShiSubMainIndex = pEqu.m_nLastIF8ConfigMoShiSubMainIndex;
                int nIndex = 1;
                while (nIndex < 11)
                {
                    string codeKey = $"服务子项目{pEqu.m_nLastIF8ConfigMoShiSubIndex}编号";
                    string nameKey = $"服务子项目{pEqu.m_nLastIF8ConfigMoShiSubIndex}名称";
                    Get.GetPrivateProfileString(subSection, codeKey, "", returnedString, 0xff, m_strConfigFileName);
                    str = returnedString.ToString();
                    if (str != "")
                    {
                        if (!IF8.ChangeNumber4(str))
                        {
                            return;
                        }
                        str = str.PadLeft(4, '0');
                        IF8.UnicodeToMultiByte(array, startIndex, str, 4);
                        startIndex += 4;
                        Get.GetPrivateProfileString(subSection, nameKey, "", returnedString, 0xff, m_strConfigFileName);
                        str = returnedString.ToString();
                        IF8.UnicodeToMultiByte(array, startIndex, str, 20);
                        startIndex += 20;
                        str.Trim();
                    }
                    if (str.Length > 0)
                    {
                        array[0] = (byte)nIndex;
                        pEqu.m_nCurIF8ConfigMoShiSubIndex = pEqu.m_nLastIF8ConfigMoShiSubIndex;
                    }
                    else
                    {
                        // Moving on here means this page is the last one for this main item. A
                        // main item with 12 subs goes out as 10, then 2, and the third call starts
                        // main item 2.
                        pEqu.m_nLastIF8ConfigMoShiSubMainIndex++;
                        pEqu.m_nLastIF8ConfigMoShiSubIndex = 1;
                        break;
                    }
                    pEqu.m_nLastIF8ConfigMoShiSubIndex++;
                    nIndex++;
                }
                // The reset happens only when a page is actually sent; the empty-page path below
                // sets the event instead.
                if (array[0] > 0)
                {
                    CEqu.m_hIF8DLMoShiSubEvent.Reset();
                    Thread.Sleep(50);
                    GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
                    IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
                    SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x88, ptr, nSendLen);
                    handle.Free();
                }
                else
                {
                    // A main item with no subs yields an empty page. Nothing is sent, the Cur sub
                    // index is 0, and the event is set, so the caller logs the main item and calls
                    // again, this time for the next main item.
                    pEqu.m_nCurIF8ConfigMoShiSubIndex = 0;
                    CEqu.m_hIF8DLMoShiSubEvent.Set();
                }
            }
        }

        /// <summary>
        /// Sends a zero-filled 245-byte page for command 0x8a and resets the ShangPin sub main and
        /// sub indexes to 1 with the end flag clear.
        /// </summary>
        private static void ToNewIF8DlCleanShangPinSub(CEqu pEqu)
        {
            m_strConfigFileName = m_strEquConfigFileName;
            byte[] array = new byte[0x400];
            int nSendLen = 0xf5;
            pEqu.m_bConfigEndIF8ShangPinSub = false;
            pEqu.m_nLastIF8ConfigShangPinSubMainIndex = 1;
            pEqu.m_nLastIF8ConfigShangPinSubIndex = 1;
            CEqu.m_hIF8DLShangPinSubEvent.Reset();
            Thread.Sleep(50);
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x8a, ptr, nSendLen);
            handle.Free();
        }

        /// <summary>
        /// Same layout and paging as ToNewIF8DlOnePageMoshiSub, reading codes from 商品主类 and sub
        /// items from sections 商品子类N, and sending command 0x8a.
        /// </summary>
        private static void ToNewIF8DlOnePageShangPinSub(CEqu pEqu)
        {
            if (pEqu.m_bConfigEndIF8ShangPinSub)
            {
            }
            else if (pEqu.m_nLastIF8ConfigShangPinSubMainIndex > 100)
            {
                pEqu.m_bConfigEndIF8ShangPinSub = true;
                CEqu.m_hIF8DLShangPinSubEvent.Set();
            }
            else if (pEqu.m_nLastIF8ConfigShangPinSubIndex > 1000)
            {
                pEqu.m_bConfigEndIF8ShangPinSub = true;
                CEqu.m_hIF8DLShangPinSubEvent.Set();
            }
            else
            {
                m_strConfigFileName = m_strEquConfigFileName;
                string str;
                StringBuilder returnedString = new StringBuilder(0xff);
                string mainCode = $"商品主类{pEqu.m_nLastIF8ConfigShangPinSubMainIndex}编号";
                string subSection = $"商品子类{pEqu.m_nLastIF8ConfigShangPinSubMainIndex}";
                // Increments the shared m_nLastIF8ConfigIndex once per call; this method never
                // reads it back.
                pEqu.m_nLastIF8ConfigIndex++;
                Get.GetPrivateProfileString("商品主类", mainCode, "", returnedString, 0xff, m_strConfigFileName);
                str = returnedString.ToString();
                if (str.Length > 0)
                {
                    mainCode = str;
                }
                else
                {
                    pEqu.m_bConfigEndIF8ShangPinSub = true;
                    CEqu.m_hIF8DLShangPinSubEvent.Set();
                    return;
                }
                byte[] array = new byte[0x400];
                int nSendLen = 0xf5;
                int startIndex = 1;
                if (!IF8.ChangeNumber4(mainCode))
                {
                    return;
                }
                mainCode = mainCode.PadLeft(4, '0');
                IF8.UnicodeToMultiByte(array, startIndex, mainCode, 4);
                startIndex += 4;
                pEqu.m_nCurIF8ConfigShangPinSubMainIndex = pEqu.m_nLastIF8ConfigShangPinSubMainIndex;
                int nIndex = 1;
                while (nIndex < 11)
                {
                    string codeKey = $"商品子类{pEqu.m_nLastIF8ConfigShangPinSubIndex}编号";
                    string nameKey = $"商品子类{pEqu.m_nLastIF8ConfigShangPinSubIndex}名称";
                    Get.GetPrivateProfileString(subSection, codeKey, "", returnedString, 0xff, m_strConfigFileName);
                    str = returnedString.ToString();
                    if (str != "")
                    {
                        if (!IF8.ChangeNumber4(str))
                        {
                            return;
                        }
                        str = str.PadLeft(4, '0');
                        IF8.UnicodeToMultiByte(array, startIndex, str, 4);
                        startIndex += 4;
                        Get.GetPrivateProfileString(subSection, nameKey, "", returnedString, 0xff, m_strConfigFileName);
                        str = returnedString.ToString();
                        IF8.UnicodeToMultiByte(array, startIndex, str, 20);
                        startIndex += 20;
                        str.Trim();
                    }
                    if (str.Length > 0)
                    {
                        array[0] = (byte)nIndex;
                        pEqu.m_nCurIF8ConfigShangPinSubIndex = pEqu.m_nLastIF8ConfigShangPinSubIndex;
                    }
                    else
                    {
                        pEqu.m_nLastIF8ConfigShangPinSubMainIndex++;
                        pEqu.m_nLastIF8ConfigShangPinSubIndex = 1;
                        break;
                    }
                    pEqu.m_nLastIF8ConfigShangPinSubIndex++;
                    nIndex++;
                }
                if (array[0] > 0)
                {
                    CEqu.m_hIF8DLShangPinSubEvent.Reset();
                    Thread.Sleep(50);
                    GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
                    IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
                    SDK.IF_SendConfigMessage(pEqu.m_strEquIP, (uint)pEqu.m_nEquPort, pEqu.m_nServerPort, pEqu.m_nEquNo, 0x8a, ptr, nSendLen);
                    handle.Free();
                }
                else
                {
                    pEqu.m_nCurIF8ConfigShangPinSubIndex = 0;
                    CEqu.m_hIF8DLShangPinSubEvent.Set();
                }
            }
        }

        /// <summary>
        /// Packs the eight IF6LOGO strings into one buffer: four idle lines, three TrunOn lines,
        /// then the ID, each followed by a 0x25 byte. The buffer is stored on the device for
        /// ToConfigLogoIf6 to send in 16-byte pieces. An empty string contributes only its 0x25
        /// byte, so a 2-byte first line with the rest empty gives 3 + 7 = 10 bytes.
        /// </summary>
        private static void ReadInfoLogoIf6(CEqu pEqu)
        {
            int startIndex = 0;
            int nLen = 0;
            byte[] destinationBytes = new byte[0x400];
            m_strConfigFileName = m_strEquConfigFileName;
            string s = IF6LOGO.m_strIdel1Line;
            if (s.Length > 0)
            {
                nLen = IF8.Text_Length(s);
                // Text_Length gives the device byte count of the string, and that count is used
                // both as the write length and as the step to the separator.
                IF8.UnicodeToMultiByte(destinationBytes, startIndex, s, nLen);
                // This first write uses nLen as the index. That is correct only because startIndex
                // is still 0 here.
                destinationBytes[nLen] = 0x25;
                startIndex += ++nLen;
            }
            else
            {
                destinationBytes[startIndex++] = 0x25;
            }
            s = IF6LOGO.m_strIdel2Line;
            if (s.Length > 0)
            {
                nLen = IF8.Text_Length(s);
                IF8.UnicodeToMultiByte(destinationBytes, startIndex, s, nLen);
                destinationBytes[startIndex + nLen] = 0x25;
                startIndex += ++nLen;
            }
            else
            {
                destinationBytes[startIndex++] = 0x25;
            }
            s = IF6LOGO.m_strIdel3Line;
            if (s.Length > 0)
            {
                nLen = IF8.Text_Length(s);
                IF8.UnicodeToMultiByte(destinationBytes, startIndex, s, nLen);
                destinationBytes[startIndex + nLen] = 0x25;
                startIndex += ++nLen;
            }
            else
            {
                destinationBytes[startIndex++] = 0x25;
            }
            s = IF6LOGO.m_strIdel4Line;
            if (s.Length > 0)
            {
                nLen = IF8.Text_Length(s);
                IF8.UnicodeToMultiByte(destinationBytes, startIndex, s, nLen);
                destinationBytes[startIndex + nLen] = 0x25;
                startIndex += ++nLen;
            }
            else
            {
                destinationBytes[startIndex++] = 0x25;
            }
            s = IF6LOGO.m_strTrunOn1Line;
            if (s.Length > 0)
            {
                nLen = IF8.Text_Length(s);
                IF8.UnicodeToMultiByte(destinationBytes, startIndex, s, nLen);
                destinationBytes[startIndex + nLen] = 0x25;
                startIndex += ++nLen;
            }
            else
            {
                destinationBytes[startIndex++] = 0x25;
            }
            s = IF6LOGO.m_strTrunOn2Line;
            if (s.Length > 0)
            {
                nLen = IF8.Text_Length(s);
                IF8.UnicodeToMultiByte(destinationBytes, startIndex, s, nLen);
                destinationBytes[startIndex + nLen] = 0x25;
                startIndex += ++nLen;
            }
            else
            {
                destinationBytes[startIndex++] = 0x25;
            }
            s = IF6LOGO.m_strTrunOn3Line;
            if (s.Length > 0)
            {
                nLen = IF8.Text_Length(s);
                IF8.UnicodeToMultiByte(destinationBytes, startIndex, s, nLen);
                destinationBytes[startIndex + nLen] = 0x25;
                startIndex += ++nLen;
            }
            else
            {
                destinationBytes[startIndex++] = 0x25;
            }
            s = IF6LOGO.m_strID;
            if (s.Length > 0)
            {
                nLen = IF8.Text_Length(s);
                IF8.UnicodeToMultiByte(destinationBytes, startIndex, s, nLen);
                destinationBytes[startIndex + nLen] = 0x25;
                startIndex += ++nLen;
            }
            else
            {
                destinationBytes[startIndex++] = 0x25;
            }
            // The paging state starts at offset 0 with piece index 0, and the end flag is cleared.
            pEqu.m_nLastIF6ConfigIndex = 0;
            pEqu.m_bConfigEnd = false;
            pEqu.m_nCurrentPos = 0;
            pEqu.m_nLength = startIndex;
            pEqu.m_buf = destinationBytes;
        }

        /// <summary>
        /// Sends the next 16-byte piece of the stored LOGO buffer (command 0xca) and advances the
        /// offset. Once the remaining length reaches 0 or less, the next call sends nothing, sets
        /// m_bConfigEnd and signals the LOGO event itself, so the caller's wait returns at once.
        /// For example, 40 bytes are sent as pieces 0, 1 and 2, with the last piece reading past
        /// the text into the zero-filled buffer.
        /// </summary>
        private static bool ToConfigLogoIf6(CEqu pEqu)
        {
            if (pEqu.m_bConfigEnd)
            {
                return false;
            }
            // Written before any send so that the 0xf3 reply is routed to m_hIF6DLLogoEvent.
            CEqu.m_nLastIF6ConfigCommand = 0xca;
            if (pEqu.m_nLength > 0)
            {
                GCHandle handle = GCHandle.Alloc(pEqu.m_buf, GCHandleType.Pinned);
                IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(pEqu.m_buf, pEqu.m_nCurrentPos);
                SDK.IF_SendConfigMessage_IF6(pEqu.m_nEquCOM, 0, pEqu.m_nEquNo, 0xca, pEqu.m_nLastIF6ConfigIndex++, ptr, 0x10);
                handle.Free();
                pEqu.m_nCurrentPos += 0x10;
                pEqu.m_nLength -= 0x10;
            }
            else
            {
                pEqu.m_bConfigEnd = true;
                CEqu.m_hIF6DLLogoEvent.Set();
            }
            return true;
        }

        /// <summary>
        /// Sends the IF6 flow parameters (command 0xc9) as 17 ASCII '1'/'0' flags in bytes 0 to 16,
        /// followed by the value 4 in byte 17, 18 bytes in total.
        /// </summary>
        private static bool ToIF6DlParam(CEqu pEqu)
        {
            byte[] array = new byte[0x400];
            // Set before the send so the 0xf3 reply sets m_hIF6DLParamEvent instead of the LOGO
            // handle.
            CEqu.m_nLastIF6ConfigCommand = 0xc9;
            if (IF6Param.m_bKRYSP)
            {
                array[0] = 0x31;
            }
            else
            {
                array[0] = 0x30;
            }
            if (IF6Param.m_bKRSPKYSK)
            {
                array[1] = 0x31;
            }
            else
            {
                array[1] = 0x30;
            }
            if (IF6Param.m_bQZXLRSZFS)
            {
                array[2] = 0x31;
            }
            else
            {
                array[2] = 0x30;
            }
            if (IF6Param.m_bQZXLRMS)
            {
                array[3] = 0x31;
            }
            else
            {
                array[3] = 0x30;
            }
            if (IF6Param.m_bQZXSKRK)
            {
                array[4] = 0x31;
            }
            else
            {
                array[4] = 0x30;
            }
            if (IF6Param.m_bJZXLRMS)
            {
                array[5] = 0x31;
            }
            else
            {
                array[5] = 0x30;
            }
            if (IF6Param.m_bAPJSXLRSZFS)
            {
                array[6] = 0x31;
            }
            else
            {
                array[6] = 0x30;
            }
            if (IF6Param.m_bAPJSXLRMS)
            {
                array[7] = 0x31;
            }
            else
            {
                array[7] = 0x30;
            }
            if (IF6Param.m_bJZXLRZS)
            {
                array[8] = 0x31;
            }
            else
            {
                array[8] = 0x30;
            }
            if (IF6Param.m_bFWXLRNR)
            {
                array[9] = 0x31;
            }
            else
            {
                array[9] = 0x30;
            }
            if (IF6Param.m_bFWXSJSK)
            {
                array[10] = 0x31;
            }
            else
            {
                array[10] = 0x30;
            }
            if (IF6Param.m_bSFWXBZQ)
            {
                array[11] = 0x31;
            }
            else
            {
                array[11] = 0x30;
            }
            if (IF6Param.m_bHYKSIDK)
            {
                array[12] = 0x31;
            }
            else
            {
                array[12] = 0x30;
            }
            if (IF6Param.m_bFWXLRSL)
            {
                array[13] = 0x31;
            }
            else
            {
                array[13] = 0x30;
            }
            if (IF6Param.m_bSJCSFCT)
            {
                array[14] = 0x31;
            }
            else
            {
                array[14] = 0x30;
            }
            if (IF6Param.m_bQFJSDJ)
            {
                array[15] = 0x31;
            }
            else
            {
                array[15] = 0x30;
            }
            if (IF6Param.m_bTJSWZ)
            {
                array[0x10] = 0x31;
            }
            else
            {
                array[0x10] = 0x30;
            }
            array[0x11] = 4;
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            SDK.IF_SendConfigMessage_IF6(pEqu.m_nEquCOM, 0, pEqu.m_nEquNo, 0xc9, 0, ptr, 0x12);
            handle.Free();
            return true;
        }

        /// <summary>
        /// Sends one MoShi item per call for command 0xcb: the text from key 第N项 of section 模式,
        /// followed by a 0x25 byte, with spaces after it. Only the first 16 bytes go out, so ABC is
        /// sent as A, B, C, 0x25 and twelve spaces, and text of 16 bytes or more fills the packet
        /// with no 0x25. The first missing key sends three 0x25 bytes and spaces, sets
        /// m_bConfigEnd, and is the last packet of the step.
        /// </summary>
        private static bool ToConfigMoshiIf6(CEqu pEqu)
        {
            string str;
            StringBuilder returnedString;
            int nPos;
            IntPtr ptr;
            if (pEqu.m_bConfigEnd)
            {
                return false;
            }
            m_strConfigFileName = m_strEquConfigFileName;
            // Routes the 0 reply to m_hIF6DLMoShiEvent.
            CEqu.m_nLastIF6ConfigCommand = 0xcb;
            int nItem = 0;
            byte[] array = new byte[0x400];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = 0x20;
            }
            nPos = 0;
            returnedString = new StringBuilder(0x100);
            string keyName = $"第{pEqu.m_nLastIF6ConfigIndex}项";
            // This read passes 0x100 as the size, where the other IF6 item readers pass 0xff.
            Get.GetPrivateProfileString("模式", keyName, "", returnedString, 0x100, m_strConfigFileName);
            str = returnedString.ToString();
            // nItem is the zero-based number sent with the packet, so key 第1项 goes out as item 0.
            // The closing packet carries the number after the last item.
            nItem = pEqu.m_nLastIF6ConfigIndex++ - 1;
            if (str.Length == 0)
            {
                pEqu.m_bConfigEnd = true;
                array[nPos++] = 0x25;
                array[nPos++] = 0x25;
                array[nPos++] = 0x25;
            }
            else
            {
                IF8.UnicodeToMultiByte(array, nPos, str, 0x12);
                int nTextLen = IF8.Text_Length(str);
                // The separator position is capped at 18, matching the 18-byte length given to
                // UnicodeToMultiByte.
                if (nTextLen > 0x12)
                {
                    nTextLen = 0x12;
                }
                array[nTextLen] = 0x25;
            }
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            SDK.IF_SendConfigMessage_IF6(pEqu.m_nEquCOM, 1, pEqu.m_nEquNo, 0xcb, nItem, ptr, 0x10);
            handle.Free();
            return true;
        }

        /// <summary>
        /// Same as ToConfigMoshiIf6, but for command 0xcc and section 快捷服务.
        /// </summary>
        private static bool ToConfigServiceIf6(CEqu pEqu)
        {
            string str;
            StringBuilder returnedString;
            int nPos;
            IntPtr ptr;
            if (pEqu.m_bConfigEnd)
            {
                return false;
            }
            m_strConfigFileName = m_strEquConfigFileName;
            CEqu.m_nLastIF6ConfigCommand = 0xcc;
            int nItem = 0;
            byte[] array = new byte[0x400];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = 0x20;
            }
            nPos = 0;
            returnedString = new StringBuilder(0xff);
            string keyName = $"第{pEqu.m_nLastIF6ConfigIndex}项";
            Get.GetPrivateProfileString("快捷服务", keyName, "", returnedString, 0xff, m_strConfigFileName);
            str = returnedString.ToString();
            nItem = pEqu.m_nLastIF6ConfigIndex++ - 1;
            if (str.Length == 0)
            {
                pEqu.m_bConfigEnd = true;
                array[nPos++] = 0x25;
                array[nPos++] = 0x25;
                array[nPos++] = 0x25;
            }
            else
            {
                IF8.UnicodeToMultiByte(array, nPos, str, 0x12);
                int nTextLen = IF8.Text_Length(str);
                if (nTextLen > 0x12)
                {
                    nTextLen = 0x12;
                }
                array[nTextLen] = 0x25;
            }
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            SDK.IF_SendConfigMessage_IF6(pEqu.m_nEquCOM, 1, pEqu.m_nEquNo, 0xcc, nItem, ptr, 0x10);
            handle.Free();
            return true;
        }

        /// <summary>
        /// Same as ToConfigMoshiIf6, but for command 0xcd and section 技师类型.
        /// </summary>
        private static bool ToConfigJiShiTypeIf6(CEqu pEqu)
        {
            string str;
            StringBuilder returnedString;
            int nPos;
            IntPtr ptr;
            if (pEqu.m_bConfigEnd)
            {
                return false;
            }
            m_strConfigFileName = m_strEquConfigFileName;
            CEqu.m_nLastIF6ConfigCommand = 0xcd;
            int nItem = 0;
            byte[] array = new byte[0x400];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = 0x20;
            }
            nPos = 0;
            returnedString = new StringBuilder(0xff);
            string keyName = $"第{pEqu.m_nLastIF6ConfigIndex}项";
            Get.GetPrivateProfileString("技师类型", keyName, "", returnedString, 0xff, m_strConfigFileName);
            str = returnedString.ToString();
            nItem = pEqu.m_nLastIF6ConfigIndex++ - 1;
            if (str.Length == 0)
            {
                pEqu.m_bConfigEnd = true;
                array[nPos++] = 0x25;
                array[nPos++] = 0x25;
                array[nPos++] = 0x25;
            }
            else
            {
                IF8.UnicodeToMultiByte(array, nPos, str, 0x12);
                int nTextLen = IF8.Text_Length(str);
                if (nTextLen > 0x12)
                {
                    nTextLen = 0x12;
                }
                array[nTextLen] = 0x25;
            }
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            SDK.IF_SendConfigMessage_IF6(pEqu.m_nEquCOM, 1, pEqu.m_nEquNo, 0xcd, nItem, ptr, 0x10);
            handle.Free();
            return true;
        }

        /// <summary>
        /// Same as ToConfigMoshiIf6, but for command 0xce and section 商品.
        /// </summary>
        private static bool ToConfigShangPinIf6(CEqu pEqu)
        {
            string str;
            StringBuilder returnedString;
            int nPos;
            IntPtr ptr;
            if (pEqu.m_bConfigEnd)
            {
                return false;
            }
            m_strConfigFileName = m_strEquConfigFileName;
            CEqu.m_nLastIF6ConfigCommand = 0xce;
            int nItem = 0;
            byte[] array = new byte[0x400];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = 0x20;
            }
            nPos = 0;
            returnedString = new StringBuilder(0xff);
            string keyName = $"第{pEqu.m_nLastIF6ConfigIndex}项";
            Get.GetPrivateProfileString("商品", keyName, "", returnedString, 0xff, m_strConfigFileName);
            str = returnedString.ToString();
            nItem = pEqu.m_nLastIF6ConfigIndex++ - 1;
            if (str.Length == 0)
            {
                pEqu.m_bConfigEnd = true;
                array[nPos++] = 0x25;
                array[nPos++] = 0x25;
                array[nPos++] = 0x25;
            }
            else
            {
                IF8.UnicodeToMultiByte(array, nPos, str, 0x12);
                int nTextLen = IF8.Text_Length(str);
                if (nTextLen > 0x12)
                {
                    nTextLen = 0x12;
                }
                array[nTextLen] = 0x25;
            }
            GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            ptr = Marshal.UnsafeAddrOfPinnedArrayElement(array, 0);
            SDK.IF_SendConfigMessage_IF6(pEqu.m_nEquCOM, 1, pEqu.m_nEquNo, 0xce, nItem, ptr, 0x10);
            handle.Free();
            return true;
        }

        /// <summary>
        /// Entry point for config replies. An IF6 0xf3 reply is dispatched once for each IF6 device
        /// on that COM port, without checking the device number; with several such devices the same
        /// handle is just set again. Any other reply is dispatched once, and only if a device with
        /// that number, type and COM port is in m_EqusList.
        /// </summary>
        public static void OnRevEquConfigMsg(int nEquID, int nEquType, int nCommandMsg, string strIP, int nComPort)
        {
            bool bFound = false;
            if (CEqu.EQU_TYPE_IF6 == nEquType && 0xf3 == nCommandMsg)
            {
                foreach (CEqu equ in m_EqusList)
                {
                    if (((CEqu.EQU_TYPE_IF6 == equ.m_nEquType) && (equ.m_nEquCOM == nComPort)))
                    {
                        OnRevEquConfigMsg(nCommandMsg);
                    }
                }
            }
            else
            {
                foreach (CEqu equ in m_EqusList)
                {
                    if (((equ.m_nEquNo == nEquID) && (nEquType == equ.m_nEquType)) && (equ.m_nEquCOM == nComPort))
                    {
                        bFound = true;
                        break;
                    }
                }
                if (bFound)
                {
                    OnRevEquConfigMsg(nCommandMsg);
                }
            }
        }

        /// <summary>
        /// Maps a reply code to the wait handle TaskWorkProc is blocked on. IF8 replies echo the
        /// sent command, 0x82 to 0x90. IF6 replies are 0xf3 for LOGO and parameters, or 0 for item
        /// commands, and the handle is chosen by CEqu.m_nLastIF6ConfigCommand. A code or last
        /// command that matches none of these sets nothing. Each handle is null-checked, so a reply
        /// that arrives before the handles exist is dropped.
        /// </summary>
        public static void OnRevEquConfigMsg(int nCommandMsg)
        {
            if (0x90 == nCommandMsg)
            {
                if (CEqu.m_hIF8DLJiShiLevelEvent != null) CEqu.m_hIF8DLJiShiLevelEvent.Set();
            }
            else if (0x8f == nCommandMsg)
            {
                if (CEqu.m_hIF8DLServiceEvent != null) CEqu.m_hIF8DLServiceEvent.Set();
            }
            else if (0x8e == nCommandMsg)
            {
                if (CEqu.m_hIF8DLRoomNameEvent != null) CEqu.m_hIF8DLRoomNameEvent.Set();
            }
            else if (0x8c == nCommandMsg)
            {
                if (CEqu.m_hIF8DLPoPosalEvent != null) CEqu.m_hIF8DLPoPosalEvent.Set();
            }
            else if (0x8b == nCommandMsg)
            {
                if (CEqu.m_hIF8DLWelcomEvent != null) CEqu.m_hIF8DLWelcomEvent.Set();
            }
            else if (0x8a == nCommandMsg)
            {
                if (CEqu.m_hIF8DLShangPinSubEvent != null) CEqu.m_hIF8DLShangPinSubEvent.Set();
            }
            else if (0x89 == nCommandMsg)
            {
                if (CEqu.m_hIF8DLShangPinMainEvent != null) CEqu.m_hIF8DLShangPinMainEvent.Set();
            }
            else if (0x88 == nCommandMsg)
            {
                if (CEqu.m_hIF8DLMoShiSubEvent != null) CEqu.m_hIF8DLMoShiSubEvent.Set();
            }
            else if (0x87 == nCommandMsg)
            {
                if (CEqu.m_hIF8DLMoShiMainEvent != null) CEqu.m_hIF8DLMoShiMainEvent.Set();
            }
            else if (0x86 == nCommandMsg)
            {
                if (CEqu.m_hIF8DLJiShiTypeEvent != null) CEqu.m_hIF8DLJiShiTypeEvent.Set();
            }
            else if (0x85 == nCommandMsg)
            {
                if (CEqu.m_hIF8DLFreeShangPinEvent != null) CEqu.m_hIF8DLFreeShangPinEvent.Set();
            }
            else if (0x82 == nCommandMsg)
            {
                if (CEqu.m_hIF8DLParamEvent != null) CEqu.m_hIF8DLParamEvent.Set();
            }
            else if (0xf3 == nCommandMsg)
            {
                // 0xf3 can mean LOGO or parameters, and only the last IF6 command sent tells them
                // apart.
                if (0xca == CEqu.m_nLastIF6ConfigCommand)
                {
                    if (CEqu.m_hIF6DLLogoEvent != null) CEqu.m_hIF6DLLogoEvent.Set();
                }
                else if (0xc9 == CEqu.m_nLastIF6ConfigCommand && CEqu.m_hIF6DLParamEvent != null)
                {
                    CEqu.m_hIF6DLParamEvent.Set();
                }
            }
            else if (0 == nCommandMsg)
            {
                // A 0 reply is routed the same way among the four item commands, 0xcb to 0xce.
                if (0xcb == CEqu.m_nLastIF6ConfigCommand)
                {
                    if (CEqu.m_hIF6DLMoShiEvent != null) CEqu.m_hIF6DLMoShiEvent.Set();
                }
                else if (0xcc == CEqu.m_nLastIF6ConfigCommand)
                {
                    if (CEqu.m_hIF6DLServiceEvent != null) CEqu.m_hIF6DLServiceEvent.Set();
                }
                else if (0xcd == CEqu.m_nLastIF6ConfigCommand)
                {
                    if (CEqu.m_hIF6DLJiShiTypeEvent != null) CEqu.m_hIF6DLJiShiTypeEvent.Set();
                }
                else if (0xce == CEqu.m_nLastIF6ConfigCommand && CEqu.m_hIF6DLShangPinEvent != null)
                {
                    CEqu.m_hIF6DLShangPinEvent.Set();
                }
            }
        }

        /// <summary>
        /// Stamps the line with local time as HH:mm:ss and two spaces, stores it in m_strTaskInfo,
        /// and raises InfoMsgEvent on the calling thread, which during a task is the task thread.
        /// An empty line is stored unstamped.
        /// </summary>
        private static void AddTaskInfo(string strInfo)
        {
            if (strInfo.Length > 0)
            {
                m_strTaskInfo = DateTime.Now.ToString("HH:mm:ss") + "  " + strInfo;
            }
            else
            {
                m_strTaskInfo = strInfo;
            }
            if (InfoMsgEvent != null) InfoMsgEvent();
        }

        /// <summary>
        /// Forwards to PGMsgEvent. With no handler attached, progress calls are dropped.
        /// </summary>
        private static void SetPGPos(int nType, int nPos)
        {
            if (PGMsgEvent != null) PGMsgEvent(nType, nPos);
        }

        /// <summary>
        /// Forwards the flag to ButtonEnableMsgEvent. With no handler attached, nothing happens.
        /// </summary>
        private static void EnableButtons(bool bEnable)
        {
            if (bEnable)
            {
                if (ButtonEnableMsgEvent != null) ButtonEnableMsgEvent(true);
            }
            else
            {
                if (ButtonEnableMsgEvent != null) ButtonEnableMsgEvent(false);
            }
        }

        /// <summary>
        /// Handler type for ButtonEnableMsgEvent; status is false at task start and true at task
        /// end.
        /// </summary>
        public delegate void ButtonEventHandler(bool status);

        public delegate void CheckTime();

        /// <summary>
        /// Handler type for InfoMsgEvent; it carries no text, so handlers read m_strTaskInfo.
        /// </summary>
        public delegate void InfoEventHandler();

        /// <summary>
        /// Handler type for PGMsgEvent: status is the SetPGPos type, 1 to set the range, 2 for one
        /// step, 3 for the end, and nPos is used with type 1.
        /// </summary>
        public delegate void PGEventHandler(int status, int nPos);

        /// <summary>
        /// Handler type for SetIF6; status is true after a completed IF6 LOGO download and false
        /// after a LOGO timeout.
        /// </summary>
        public delegate void Set(bool status);
    }
}
