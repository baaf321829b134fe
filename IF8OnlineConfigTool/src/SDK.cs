/*
 * Declares the managed bindings to one native library that drives call devices over two
 * transports: serial ports, where a device is picked by port number and ID, and IP, where it is
 * picked by address, ports and ID. Messages from devices reach managed code through a registered
 * delegate. Replies and outgoing messages go back through the send and reply functions, whose
 * address, listen port, send port and device ID parameters line up with the values the IF8
 * callback supplies. Payloads cross the boundary as an IntPtr plus a length, so the caller puts
 * text or JSON into unmanaged memory, passes it in, and frees it afterwards. The integer constants
 * give names to codes that travel in those calls.
 */
using System;
using System.Runtime.InteropServices;

namespace IF8OnlineConfigTool
{
    /// <summary>
    /// Holds only constants, delegate types and static extern methods, so it is never instantiated;
    /// with no access modifier it is internal to the assembly. Functions fall into two groups that
    /// share one native library: the COM group takes an int port, and the IF8 group takes a UTF-16
    /// address string and unsigned ports. Several reply functions are declared twice under the same
    /// entry point name, once with trailing pText and nTextLen arguments and once without, and C#
    /// overload resolution picks the form from the arguments given. Parameters declared with ref
    /// pass native code a pointer to the caller's struct rather than a copy of its value.
    /// </summary>
    class SDK
    {
        // 消息回调函数原型  返回1成功 否则失败
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate bool MESSAGE_CALLBACK(int nComPort, int nEquID, int nCommand, IntPtr pParam, int nLen, IntPtr pContext);

        /// <summary>
        /// IP-side callback shape. Because the delegate uses CharSet.Unicode, the native UTF-16
        /// address pointer arrives here already converted to a managed string, while pParam stays a
        /// raw pointer whose byte count is nLen and must be read with Marshal methods. The bool
        /// return uses the default four-byte Win32 BOOL marshalling, so true reaches native code as
        /// 1. An instance handed to IF_SetMessageCallback_IF8 has to be kept in a field or other
        /// live reference for as long as native code may call it. A delegate that is only a local
        /// can be garbage-collected, and a later callback would then jump into freed memory.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public delegate bool MESSAGE_CALLBACK_IF8(string lpszEquAddress, uint nEquPort, uint nRevPort, Int32 nEquID, int nCommand, IntPtr pParam, int nLen, IntPtr pContext);

        /// <summary>
        /// Sex codes are plain ints, not an enum, so an out-of-range value such as 7 compiles and
        /// is never rejected here; code that switches on them needs a default branch for that case.
        /// </summary>
        public const int SEX_FEMALE = 1;         //女
        public const int SEX_MALE = 2;         //男
        /// <summary>
        /// Unknown is 0, so an int field that was never assigned already reads as SEX_UNKNOW
        /// without any explicit initialisation.
        /// </summary>
        public const int SEX_UNKNOW = 0;         //未知

        /// <summary>
        /// Status codes run contiguously from 0 to 3, with 0 as unknown, so a zero-initialised
        /// status matches ISMART_JI_SHI_STATUS_UNKNOW. A bounds check of 0 &lt;= s &lt;= 3 accepts
        /// exactly the four named values.
        /// </summary>
        public const int ISMART_JI_SHI_STATUS_UNKNOW = 0;// "未知";
        public const int ISMART_JI_SHI_STATUS_IDLE = 1;// "未上钟";
        public const int ISMART_JI_SHI_STATUS_SHANG_ZHONG = 2;// "上钟";
        /// <summary>
        /// Highest status value. A range test against this constant becomes stale if a new status
        /// is added after 3.
        /// </summary>
        public const int ISMART_JI_SHI_STATUS_ABSENT = 3;// "请假";

        /// <summary>
        /// Card types start at 1 and no constant is 0, so a zero-initialised card type matches none
        /// of them and is not the same as CARD_TYPE_UNKNOW.
        /// </summary>
        public const int CARD_TYPE_BU_ZHANG = 1;      //部长
        public const int CARD_TYPE_JI_SHI = 2;      //技师
        public const int CARD_TYPE_KE_REN = 3;      //客人
        public const int CARD_TYPE_FU_WU_YUAN = 4;      //服务员
        /// <summary>
        /// Unknown sits at 5 in the middle of the range, not at the end. A test like type &lt;
        /// CARD_TYPE_UNKNOW keeps types 1 to 4 but would also drop VIP.
        /// </summary>
        public const int CARD_TYPE_UNKNOW = 5;      //未知
        /// <summary>
        /// VIP is 6, after unknown. For example, the check type &lt;= CARD_TYPE_UNKNOW gives 6
        /// &lt;= 5, which is false, so VIP cards fall outside any range that stops at 5.
        /// </summary>
        public const int CARD_TYPE_VIP = 6;      //VIP


        /// <summary>
        /// Result codes are ints of the kind taken by the int nResultCode parameter of
        /// IF_ReplyCheckCardTypeMessage and IF_ReplyTextMessage. Only 0 means success, and the two
        /// failure codes are non-contiguous. Success is therefore tested with ==
        /// RESULT_CODE_SUCCESS rather than by range: 224 and 238 are both non-success, and no
        /// ordering between them is implied here.
        /// </summary>
        public const int RESULT_CODE_SUCCESS = 0; //查询可下单反馈成功
        public const int RESULT_CODE_FAIL = 238; //失败
        /// <summary>
        /// Numerically smaller than RESULT_CODE_FAIL even though it is a more specific failure.
        /// Code that compares codes with &lt; or &gt; instead of == would treat the two failures
        /// inconsistently.
        /// </summary>
        public const int RESULT_CODE_NO_MOSHI = 224; //查询可下单反馈中无模式

        /// <summary>
        /// Has to be a const because DllImport attribute arguments must be compile-time constants.
        /// Every import in the class names this value, so all of them bind to one loaded module.
        /// The bare file name carries no directory, so the Windows loader's search order finds the
        /// DLL, normally starting with the application directory. The search happens lazily on the
        /// first call to any of these functions, not at startup. If the file is missing, or its
        /// bitness does not match the process, that first call throws DllNotFoundException or
        /// BadImageFormatException. A function not exported by the module throws
        /// EntryPointNotFoundException when it is first called.
        /// </summary>
        public const string DllPath = @"iSmartBellSDK.dll";

        //1.1    初始化SDK
        [DllImport(DllPath)]
        public static extern bool IF_Init();

        //1.2    反初始化SDK
        [DllImport(DllPath)]
        public static extern bool IF_UnInit();

        //1.3  打开文件日志
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern bool IF_OpenLog(bool bOpen);

        //========COM口的SDK头文件
        //1.4  设置消息回调函数
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern bool IF_SetMessageCallback(MESSAGE_CALLBACK callback, IntPtr pContext);

        //1.5  添加一个工作的设备  指定端口号(16)或者设备类型(有线:1  2400    无线:6  19200)
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern bool IF_AddCOMPortEqu(int nPort, int nEquType = 1, int nButerate = 2400);

        //1.6    发送一个文本消息
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern bool IF_SendTextMessage(int nComPort, int nEquID, IntPtr pParam, int nLen);

        //1.6.1    发送一个文本消息（Unicode格式）
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern bool IF_SendTextMessageUnicode(int nComPort, int nEquID, IntPtr pParam, int nLen);

        //1.7    发送一个顺序音乐列表
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern bool IF_SendSoundMessage(int nComPort, int nEquID, IntPtr pParam, int nLen);

        //1.7.1   发送一个顺序音乐列表(Unicode格式）
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern bool IF_SendSoundMessageUnicode(int nComPort, int nEquID, IntPtr pParam, int nLen);

        //1.8  发送配置文件消息 IF6
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern bool IF_SendConfigMessage_IF6(int nComPort, int nCommand, int nEquID, int nSubCommand, int nCount, IntPtr pParam, int nLen);

        //1.9    发送在线监测消息IF6
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern bool IF_SendOnlineCheckMessage_IF6(int nComPort, int nEquID);

        //1.10  修改IF6发送配置文件消息的最小延时
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern bool IF_SetIF6MinMsgTimeSpan(
            int EquSmallTime,//单台设备的发送消息的最小延时，单位毫秒
            int ComSmallTime,//每个串口发送消息的最小延时，单位毫秒
            int NewSmalltime//线总共下达的最小延时，单位毫秒
            );

        //=============以下是IF8的SDK头文件
        //1.1    设置消息回调函数
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern bool IF_SetMessageCallback_IF8(MESSAGE_CALLBACK_IF8 callback, IntPtr pContext);

        //1.6    添加一个工作的设备  指定端口号
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern bool IF_AddEquIPPort(uint nPort, int nEquType);

        //1.7    发送一个文本消息
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_SendTextMessage_IF8(string lpszEquAddress, uint nSendPort, Int32 nEquID, IntPtr pParam, int nLen);

        //1.8    发送一个音乐列表
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_SendSoundMessage_IF8(string lpszEquAddress, uint nSendPort, Int32 nEquID, IntPtr pParam, int nLen);





        //2.2    应答文本消息
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyTextMessage(
                                                   string lpszEquAddress,  // ＩＰ地址
                                                   uint nEuqPort,          //　监听端口
                                                   uint nSendPort,         //　发送端口
                                                   Int32 nEquID,           //设备ID
                                                   int nCommand,           //下达时的命令
                                                   int nResultCode,        //应答结果
                                                   IntPtr pText,       //ＪＳＯＮ指针
                                                   int nTextLen);          //ＪＳＯＮ长度
        //2.3    应答下单(查询可下单)
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyCheckCardTypeMessage(
                                                   string lpszEquAddress,  // ＩＰ地址
                                                   uint nEquPort,          //　监听端口
                                                   uint nSendPort,         //　发送端口
                                                   Int32 nEquID,           //设备ID
                                                   int nResultCode);       //应答结果
        //2.4    应答查询房间IP
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyCheckRoomIPMessage(
                                                   string lpszEquAddress,  // ＩＰ地址
                                                   uint nEquPort,          //　监听端口
                                                   uint nSendPort,         //　发送端口
                                                   Int32 nEquID,           //设备ID
                                                   bool bSuccess,      //成功失败
                                                   IntPtr pText,       //ＪＳＯＮ指针
                                                   int nTextLen = 0);      //ＪＳＯＮ长度

        //2.10    发送预约通知
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_SendBookAttentionMessage(string lpszEquAddress, int nSendport, int nEquId, IntPtr pText, int nTextLen);

        //应答查询技师信息
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyCheckJiShiMessage(
                                                   string lpszEquAddress,  // ＩＰ地址
                                                   uint nEquPort,          //　监听端口
                                                   uint nSendPort,         //　发送端口
                                                   Int32 nEquID,           //设备ID
                                                   bool bSuccess,          //成功失败
                                                   Int32 nJiShiNumber,     //技师总人数
                                                   int nJiShiStatus,       //老编号                                                               
                                                   IntPtr pText,           //ＪＳＯＮ指针
                                                   int nTextLen = 0);      //ＪＳＯＮ长度

        //应答预约单(单个技师)
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyCheckBookJiShiMessage(
                                                   string lpszEquAddress,  // ＩＰ地址
                                                   uint nEquPort,          //　监听端口
                                                   uint nSendPort,         //　发送端口
                                                   Int32 nEquID,           //设备ID
                                                   bool bSuccess,           //查询成功失败
                                                    ref  T_COMMAND_PARAM_JI_SHI JiShiParam,//请求参数
                                                   IntPtr pText,//ＪＳＯＮ指针
                                                   int nTextLen = 0);      //ＪＳＯＮ长度

        //应答预约单(单个技师)
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyCheckBookJiShiMessage(
                                                   string lpszEquAddress,  // ＩＰ地址
                                                   uint nEquPort,          //　监听端口
                                                   uint nSendPort,         //　发送端口
                                                   Int32 nEquID,           //设备ID
                                                   bool bSuccess,          //查询成功失败
                                                    ref T_COMMAND_PARAM_JI_SHI JiShiParam//请求参数
                                                   );
        //应答派单(单个技师)
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyCheckPaiGongJiShiMessage(
                                                   string lpszEquAddress,  // ＩＰ地址
                                                   uint nEquPort,          //　监听端口
                                                   uint nSendPort,         //　发送端口
                                                   Int32 nEquID,           //设备ID
                                                   bool bSuccess,          //查询成功失败
                                                   ref  T_COMMAND_PARAM_JI_SHI JiShiParam,//请求参数
                                                    IntPtr pText,//ＪＳＯＮ指针
                                                   int nTextLen = 0);      //ＪＳＯＮ长度
        //应答派单(单个技师)
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyCheckPaiGongJiShiMessage(
                                                    string lpszEquAddress,  // ＩＰ地址
                                                    uint nEquPort,          //　监听端口
                                                    uint nSendPort,         //　发送端口
                                                    Int32 nEquID,           //设备ID
                                                    bool bSuccess,          //查询成功失败
                                                    ref T_COMMAND_PARAM_JI_SHI JiShiParam//请求参数                                                   
                                                   );

        //应答商品
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyCheckOrderShangPinMessage(
                                                   string lpszEquAddress,  // ＩＰ地址
                                                   uint nEquPort,          //　监听端口
                                                   uint nSendPort,         //　发送端口
                                                   Int32 nEquID,           //设备ID
                                                   bool bSuccess,          //查询成功失败
                                                    ref T_COMMAND_PARAM_SHANG_PIN ShangPinParam,//请求参数
                                                   IntPtr pText,//ＪＳＯＮ指针
                                                   int nTextLen = 0);      //ＪＳＯＮ长度
        //应答商品
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyCheckOrderShangPinMessage(
                                                    string lpszEquAddress,  // ＩＰ地址
                                                    uint nEquPort,          //　监听端口
                                                    uint nSendPort,         //　发送端口
                                                    Int32 nEquID,           //设备ID
                                                    bool bSuccess,          //查询成功失败
                                                    ref T_COMMAND_PARAM_SHANG_PIN ShangPinParam //请求参数                                             
                                                   );

        //应答客人单（同房号）
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyCheckKeRenGroupMessage(
                                                   string lpszEquAddress,  // ＩＰ地址
                                                   uint nEquPort,          //　监听端口
                                                   uint nSendPort,         //　发送端口
                                                   Int32 nEquID,           //设备ID
                                                   bool bSuccess,          //查询成功失败
                                                    ref T_COMMAND_PARAM_KE_REN KeRenParam,//请求参数
                                                   IntPtr pText,//ＪＳＯＮ指针
                                                   int nTextLen = 0);      //ＪＳＯＮ长度
        //应答客人单（同房号）
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyCheckKeRenGroupMessage(
                                                   string lpszEquAddress,  // ＩＰ地址
                                                   uint nEquPort,          //　监听端口
                                                   uint nSendPort,         //　发送端口
                                                   Int32 nEquID,           //设备ID
                                                   bool bSuccess,          //查询成功失败
                                                    ref T_COMMAND_PARAM_KE_REN KeRenParam//请求参数                                             
                                                   );

        //应答请求技师房状态
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyRoomStateMessage(
                                                   string lpszEquAddress,  // ＩＰ地址
                                                   uint nEquPort,          //　监听端口
                                                   uint nSendPort,         //　发送端口
                                                   Int32 nEquID,           //设备ID
                                                   bool bSuccess,          //查询成功失败
                                                    IntPtr pText,
                                                   int nTextLen = 0);      //ＪＳＯＮ长度
        //应答请求技师房状态
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_ReplyRoomStateMessage(
                                                   string lpszEquAddress,  // ＩＰ地址
                                                   uint nEquPort,          //　监听端口
                                                   uint nSendPort,         //　发送端口
                                                   Int32 nEquID,           //设备ID
                                                   bool bSuccess,          //查询成功失败
                                                    byte[] a,
                                                   int nTextLen = 0);      //ＪＳＯＮ长度

        //2.6    发送数据库文件消息
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_SendConfigMessage(string lpszEquAddress,uint nEquPort,uint nSendPort, Int32 nEquID, int nCommand,ref CONFIGPARAM aConfigParam,int nLen);

        //2.6    发送数据库文件消息
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_SendConfigMessage(string lpszEquAddress, uint nEquPort, uint nSendPort, Int32 nEquID, int nCommand, IntPtr pTex, int nLen);

        //2.7    发送更改时间消息
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_SendUpdateTimeMessage(string lpszEquAddress,uint nSendPort, Int32 nEquID);

        //2.10    发送预约通知
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_SendBookAttentionMessage(string lpszEquAddress, uint nSendPort, int nEquID, IntPtr pParam, int nLen);

        //3.1    修改IF8收发消息的最小延时
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool IF_SetIF8MinMsgTimeSpan(int nTimeLong);

    }
}
