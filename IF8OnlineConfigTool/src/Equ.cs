/*
 * CEqu holds the state of one IF6 or IF8 device: its identity, area, icon rectangle and online/IP
 * status with timestamps. It also holds the cursors, end flags and buffer used while configuration
 * data is downloaded piece by piece. One static AutoResetEvent exists per download kind and is
 * shared by every device. CTASKLIST is a value-type set of flags naming the download kinds that
 * are pending. The instance constructor starts a device offline, with MinValue timestamps and both
 * ports at 8900.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace IF8OnlineConfigTool
{
    // 描述设备的类
    public class CEqu
    {
        /// <summary>
        /// These are distinct type codes, but m_nEquType is a plain int, so nothing in this class
        /// limits it to these two values.
        /// </summary>
        public const int EQU_TYPE_IF6 = 1;
        public const int EQU_TYPE_IF8 = 2;

        // 设备名
        public string m_strEquName{get;set;}
        // 设备IP
        public string m_strEquIP { get; set; }
        // 设备类型
        public int m_nEquType { get; set; }
        // 在该区域中的设备序号
        public int m_nEquNo { get; set; }
        public int m_nEquCOM { get; set; }
        // 区域名
        public string m_strAreaName { get; set; }
        // 区域号
        public int m_nAreaIndex { get; set; }
        // 在按设备序号排序后总的设备序号
        public int m_nEquIndex { get; set; }
        // 设备的图标的矩形区域
        public Rectangle m_Rect{get;set;}
        // 该设备是否在线，true为在线，false为离线
        public bool m_bOnlineState { get; set; }
        /// <summary>
        /// This is kept apart from m_bOnlineState. The constructor sets only m_bOnlineState, so
        /// this one starts at the default false.
        /// </summary>
        public bool m_bIPState { get; set; }
        /// <summary>
        /// The constructor never sets this nullable value, so it stays null until a caller assigns
        /// it. Readers must handle null.
        /// </summary>
        public long? m_PingTime { get; set; }
        // 上一次收到该设备数据包的时间
        public DateTime m_LastRevMsgTime { get; set; }
        public DateTime m_LastIPMsgTime { get; set; }
        // 上一次检查该设备是否在线的时间
        public DateTime m_LastCheckTime { get; set; }
        public DateTime m_LastIPCheckTime { get; set; }
        /// <summary>
        /// The constructor does not set this one, but a default DateTime equals DateTime.MinValue,
        /// so it starts at the same value as the other timestamps.
        /// </summary>
        public DateTime m_LastCheckIPTime { get; set; }
        // 需要发送给IF6设备的文件路径名
        public string m_strConfigFileName { get; set; }
        // 上次配置的IF6设备的命令
        /// <summary>
        /// Static, so this value is shared by all devices: configuring one IF6 device overwrites
        /// the last command seen by every other.
        /// </summary>
        public static int m_nLastIF6ConfigCommand { get; set; }
        // 上次IF6设备的配置索引
        public int m_nLastIF6ConfigIndex { get; set; }
        // 表明配置工具是否已经读取到了文件的末尾的标记
        public bool m_bConfigEnd{get;set;}
        // 指向提取数据库中的数据的当前位置
        public int m_nCurrentPos { get; set; }
        // 数据库中数据的长度，单位字节
        public int m_nLength { get; set; }
        // 从数据库中读数据然后合成的数据缓存
        public byte[] m_buf { get; set; }
        // 上次配置的IF8设备的命令
        public int m_nLastIF8ConfigCommand { get; set; }
        // 上次IF8设备的配置索引
        public int m_nLastIF8ConfigIndex { get; set; }
        // 是否读取文件末尾的标记
        public bool m_bConfigEndIF8 { get; set; }
        // 服务器端口
        public uint m_nServerPort { get; set; }
        // 设备端口
        public int m_nEquPort { get; set; }
        // IF8相关数据
        public bool m_bConfigEndIF8ShangPinMain { get; set; }
        public int m_nLastIF8ConfigShangPinMainIndex { get; set; }
        /// <summary>
        /// This is a plain field, unlike the properties around it, so it can be passed by ref. Code
        /// that walks only properties will not see it.
        /// </summary>
        public bool m_bConfigEndIF8ShangPinSub;
        public int m_nLastIF8ConfigShangPinSubMainIndex { get; set; }
        public int m_nLastIF8ConfigShangPinSubIndex { get; set; }
        /// <summary>
        /// Each Sub section keeps a Last pair (main index, sub index) and a Cur pair. Nothing in
        /// this class copies one pair into the other.
        /// </summary>
        public int m_nCurIF8ConfigShangPinSubMainIndex { get; set; }
        public int m_nCurIF8ConfigShangPinSubIndex { get; set; }
        public bool m_bConfigEndIF8MoShiMain { get; set; }
        public int m_nLastIF8ConfigMoShiMainIndex { get; set; }
        public bool m_bConfigEndIF8MoShiSub { get; set; }
        public int m_nLastIF8ConfigMoShiSubMainIndex { get; set; }
        public int m_nLastIF8ConfigMoShiSubIndex { get; set; }
        public int m_nCurIF8ConfigMoShiSubMainIndex { get; set; }
        public int m_nCurIF8ConfigMoShiSubIndex { get; set; }
        public bool m_bConfigEndIF8FreeShangPin { get; set; }
        public int m_nLastIF8ConfigFreeShangPinIndex { get; set; }

        /// <summary>
        /// AutoResetEvent wakes one waiting thread for each Set. Because these are static, two
        /// devices waiting on the same kind at once compete for a single signal.
        /// </summary>
        public static AutoResetEvent m_hIF6DLParamEvent;
        public static AutoResetEvent m_hIF6DLLogoEvent;
        public static AutoResetEvent m_hIF6DLMoShiEvent;
        public static AutoResetEvent m_hIF6DLServiceEvent;
        public static AutoResetEvent m_hIF6DLJiShiTypeEvent;
        public static AutoResetEvent m_hIF6DLShangPinEvent;

        /// <summary>
        /// There is one event for each IF8 flag in CTASKLIST except autobIF8DLParam, which has no
        /// event of its own.
        /// </summary>
        public static AutoResetEvent m_hIF8DLParamEvent;
        public static AutoResetEvent m_hIF8DLWelcomEvent;
        public static AutoResetEvent m_hIF8DLPoPosalEvent;
        public static AutoResetEvent m_hIF8DLMoShiMainEvent;
        public static AutoResetEvent m_hIF8DLMoShiSubEvent;
        public static AutoResetEvent m_hIF8DLShangPinMainEvent;
        public static AutoResetEvent m_hIF8DLShangPinSubEvent;
        public static AutoResetEvent m_hIF8DLJiShiTypeEvent;
        public static AutoResetEvent m_hIF8DLJiShiLevelEvent;
        public static AutoResetEvent m_hIF8DLServiceEvent;
        public static AutoResetEvent m_hIF8DLFreeShangPinEvent;
        public static AutoResetEvent m_hIF8DLRoomNameEvent;

        /// <summary>
        /// Fields not set here keep their defaults: strings and m_buf are null, and the indices,
        /// m_nCurrentPos and m_nLength are 0.
        /// </summary>
        public CEqu()
        {
            m_bOnlineState = false;
            m_LastRevMsgTime = DateTime.MinValue;
            m_LastCheckTime = DateTime.MinValue;
            m_LastIPMsgTime = DateTime.MinValue;
            m_LastIPCheckTime = DateTime.MinValue;
            // Both ports start at 8900. The server port is a uint and the device port an int, so
            // copying one into the other needs a cast.
            m_nServerPort = 8900;
            m_nEquPort = 8900;
        }

        // The shared events are made once, so a device made later cannot replace one that a
        // download is waiting on.
        static CEqu()
        {
            //IF6部分相关
            m_hIF6DLParamEvent = new AutoResetEvent(false);
            // Each event starts unsignaled, so a WaitOne blocks until some thread calls Set. After
            // releasing one waiter the event resets itself.
            m_hIF6DLLogoEvent = new AutoResetEvent(false);
            m_hIF6DLMoShiEvent = new AutoResetEvent(false);
            m_hIF6DLServiceEvent = new AutoResetEvent(false);
            m_hIF6DLJiShiTypeEvent = new AutoResetEvent(false);
            m_hIF6DLShangPinEvent = new AutoResetEvent(false);

            //IF8部分相关
            m_hIF8DLParamEvent = new AutoResetEvent(false);
            m_hIF8DLWelcomEvent = new AutoResetEvent(false);
            m_hIF8DLPoPosalEvent = new AutoResetEvent(false);
            m_hIF8DLMoShiMainEvent = new AutoResetEvent(false);
            m_hIF8DLMoShiSubEvent = new AutoResetEvent(false);
            m_hIF8DLShangPinMainEvent = new AutoResetEvent(false);
            m_hIF8DLShangPinSubEvent = new AutoResetEvent(false);
            m_hIF8DLJiShiTypeEvent = new AutoResetEvent(false);
            m_hIF8DLJiShiLevelEvent = new AutoResetEvent(false);
            m_hIF8DLServiceEvent = new AutoResetEvent(false);
            m_hIF8DLFreeShangPinEvent = new AutoResetEvent(false);
            m_hIF8DLRoomNameEvent = new AutoResetEvent(false);
        }
    }

    /// <summary>
    /// As a struct this is copied on assignment and when passed by value. Calling clear() on a copy
    /// leaves the original's flags as they were. A default(CTASKLIST) already has every flag false.
    /// </summary>
    public struct CTASKLIST
    {
        // IF6部分相关
        public bool bIF6DLParam;
        public bool bIF6DLLogo;
        public bool bIF6DLMoShi;
        public bool bIF6DLService;
        public bool bIF6DLJiShiType;
        public bool bIF6DLShangPin;

        // IF8部分相关
        public bool bIF8DLParam;
        /// <summary>
        /// This is the only flag with no matching static event in CEqu.
        /// </summary>
        public bool autobIF8DLParam;
        public bool bIF8DLWelcom;
        public bool bIF8DLPoPosal;
        public bool bIF8DLMoShiMain;
        public bool bIF8DLMoShiSub;
        public bool bIF8DLShangPinMain;
        public bool bIF8DLShangPinSub;
        public bool bIF8DLJiShiType;
        public bool bIF8DLJiShiLevel;
        public bool bIF8DLService;
        public bool bIF8DLFreeShangPin;
        public bool bIF8DLRoomName;

        /// <summary>
        /// 将结构体初始化为空
        /// </summary>
        public void clear()
        {
            // IF6部分相关
            bIF6DLParam = false;
            bIF6DLLogo = false;
            bIF6DLMoShi = false;
            bIF6DLService = false;
            bIF6DLJiShiType = false;
            bIF6DLShangPin = false;

            // IF8部分相关
            bIF8DLParam = false;
            // clear() must list every flag in the struct, this one included. A flag added to the
            // struct but not here would keep its old value across a clear().
            autobIF8DLParam = false;
            bIF8DLWelcom = false;
            bIF8DLPoPosal = false;
            bIF8DLMoShiMain = false;
            bIF8DLMoShiSub = false;
            bIF8DLShangPinMain = false;
            bIF8DLShangPinSub = false;
            bIF8DLJiShiType = false;
            bIF8DLJiShiLevel = false;
            bIF8DLService = false;
            bIF8DLFreeShangPin = false;
            bIF8DLRoomName = false;

        }
    }
}
