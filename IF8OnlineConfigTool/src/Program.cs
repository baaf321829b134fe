/*
 * Starts the config tool. It loads the device list from Equs.ini beside the executable, sets the
 * CEqus reply and check intervals, and initialises the SDK with both message callbacks. It then
 * adds the IF8 port and one serial port per distinct IF6 COM number, starts online checking, runs
 * IF8ConfigDlg and uninitialises the SDK once that form closes. Each incoming message, serial or
 * network, goes to both CEqus.OnRevEquMsg and CEqus.OnRevEquConfigMsg.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace IF8OnlineConfigTool
{
    static class Program
    {
        // SDK 保存的回调委托必须一直被引用, 否则会被垃圾回收 (见 SDK.cs)
        private static SDK.MESSAGE_CALLBACK m_MessageCallback = new SDK.MESSAGE_CALLBACK(OnMessage);
        private static SDK.MESSAGE_CALLBACK_IF8 m_MessageCallbackIF8 = new SDK.MESSAGE_CALLBACK_IF8(OnMessageIF8);

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            LoadEqus(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Equs.ini"));
            // 应答的最长等待和在线检测的周期, 单位秒
            CEqus.m_nMaxReplyTimeSpn = 5;
            CEqus.m_nMinCheckTimeSpn = 10;

            SDK.IF_Init();
            SDK.IF_SetMessageCallback(m_MessageCallback, IntPtr.Zero);
            SDK.IF_SetMessageCallback_IF8(m_MessageCallbackIF8, IntPtr.Zero);
            SDK.IF_AddEquIPPort(8900, CEqu.EQU_TYPE_IF8);
            // Several IF6 devices may share a COM number, and ports keeps each one opened only
            // once; e.g. three devices on COM 2 add port 2 a single time.
            List<int> ports = new List<int>();
            foreach (CEqu equ in CEqus.m_EqusList)
            {
                if (CEqu.EQU_TYPE_IF6 == equ.m_nEquType && !ports.Contains(equ.m_nEquCOM))
                {
                    ports.Add(equ.m_nEquCOM);
                    SDK.IF_AddCOMPortEqu(equ.m_nEquCOM);
                }
            }
            CEqus.StartOnlineCheck();

            Application.Run(new IF8ConfigDlg());
            // Reached only after the main form's message loop ends.
            SDK.IF_UnInit();
        }

        // 读取设备列表: [设备1], [设备2], ... 直到缺少的那一节
        private static void LoadEqus(string strFileName)
        {
            CEqus.m_EqusList = new List<CEqu>();
            StringBuilder value = new StringBuilder(0x100);
            // Sections are numbered from 1, and the first whose 设备名 reads back empty (return 0)
            // ends the list, so [设备3] is never read if [设备2] is absent.
            for (int i = 1; ; i++)
            {
                string section = "设备" + i;
                if (0 == Get.GetPrivateProfileString(section, "设备名", "", value, 0xff, strFileName))
                {
                    break;
                }
                CEqu equ = new CEqu();
                equ.m_strEquName = value.ToString();
                Get.GetPrivateProfileString(section, "设备IP", "", value, 0xff, strFileName);
                equ.m_strEquIP = value.ToString();
                // The type defaults to CEqu.EQU_TYPE_IF8 when the key is missing, and Main opens
                // serial ports only for EQU_TYPE_IF6 devices.
                equ.m_nEquType = Get.GetPrivateProfileInt(section, "设备类型", CEqu.EQU_TYPE_IF8, strFileName);
                equ.m_nEquNo = Get.GetPrivateProfileInt(section, "设备号", 0, strFileName);
                equ.m_nEquCOM = Get.GetPrivateProfileInt(section, "串口", 0, strFileName);
                Get.GetPrivateProfileString(section, "区域名", "", value, 0xff, strFileName);
                equ.m_strAreaName = value.ToString();
                equ.m_nAreaIndex = Get.GetPrivateProfileInt(section, "区域号", 0, strFileName);
                // Equals the device's position in m_EqusList: 0 for [设备1], 1 for [设备2].
                equ.m_nEquIndex = CEqus.m_EqusList.Count;
                CEqus.m_EqusList.Add(equ);
            }
        }

        // IF6设备(串口)的消息
        private static bool OnMessage(int nComPort, int nEquID, int nCommand, IntPtr pParam, int nLen, IntPtr pContext)
        {
            // Serial devices have no address, so "" is passed together with the COM port.
            CEqus.OnRevEquMsg(nEquID, CEqu.EQU_TYPE_IF6, "", nComPort);
            CEqus.OnRevEquConfigMsg(nEquID, CEqu.EQU_TYPE_IF6, nCommand, "", nComPort);
            return true;
        }

        // IF8设备(网络)的消息
        private static bool OnMessageIF8(string lpszEquAddress, uint nEquPort, uint nRevPort, Int32 nEquID, int nCommand, IntPtr pParam, int nLen, IntPtr pContext)
        {
            // Network devices are identified by address, so the COM argument is 0.
            CEqus.OnRevEquMsg(nEquID, CEqu.EQU_TYPE_IF8, lpszEquAddress, 0);
            CEqus.OnRevEquConfigMsg(nEquID, CEqu.EQU_TYPE_IF8, nCommand, lpszEquAddress, 0);
            return true;
        }
    }
}
