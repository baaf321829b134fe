/*
 * Defines the binary shapes exchanged with the device. CONFIGPARAM is a fixed-size parameter
 * block, Command_Type holds the one-byte command codes, and ShangPin_Name_Struct is a fixed-width
 * item name. The structs use C#'s default sequential layout together with the MarshalAs sizes, so
 * marshalling writes fields in declaration order at fixed offsets. Inserting, removing or
 * reordering a field shifts every later offset.
 */
using System.Runtime.InteropServices;

namespace IF8OnlineConfigTool
{
    /// <summary>
    /// Device parameter structure
    /// </summary>
    public struct CONFIGPARAM
    {
        /// <summary>
        /// Every field is a byte or a byte array, so no padding is inserted and the marshalled size
        /// is the sum of the widths: 4+4+4+4+4+5+10+10+1+7+4+7 = 64 bytes, which is what
        /// Marshal.SizeOf reports for this struct; EquID sits at offset 0.
        /// </summary>
        public byte EquID;                     /**< The number of the device (ie room number) */
        /// <summary>
        /// Array fields are null in a default-constructed struct, so each must be allocated with
        /// its SizeConst length (3 here) before marshalling; an array shorter than SizeConst makes
        /// the marshaller throw ArgumentException.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Rev;                    /**< Reserved for 3 bytes */

        /// <summary>
        /// Rev fills offsets 1–3, which puts RoomNumber at offsets 4–7 and AreaNumber at offsets
        /// 8–11; both are raw bytes whose encoding this struct does not define.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] RoomNumber;                    /**服务房号（房号模式下）*/
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AreaNumber;                    /**服务区域号（区域模式下）*/
        /// <summary>
        /// WorkMode is at offset 12, followed by KeRenCard, Menu1 and Menu2 at offsets 13–15.
        /// </summary>
        public byte WorkMode;                    /**<工作时的工作模式 */
        public byte KeRenCard;                   /**<客人卡的模式 */
        public byte Menu1;                   /**<主菜单功能1（上下钟拨动开启和关闭） */
        public byte Menu2;                   /**<主菜单功能2 */

        /// <summary>
        /// The four NeedKeRenInfo bytes are separate fields at offsets 16–19 rather than an array,
        /// so each one is set individually and needs no allocation.
        /// </summary>
        public byte NeedKeRenInfo1;                          /**<点客人帐单第一个字节 */
        public byte NeedKeRenInfo2;                          /**<点客人帐单第二个字节 */
        public byte NeedKeRenInfo3;                          /**<点客人帐单第三个字节 */
        public byte NeedKeRenInfo4;                          /**<点客人帐单第四个字节 */

        /// <summary>
        /// This byte and the four after it occupy offsets 20–24.
        /// </summary>
        public byte NeedJiShiType;        /**<当设置为需要技师钟种时，1为必选，2为非必选 */
        public byte ServiceMainCount;     /**<服务项目主菜单个数 */
        public byte ShangPinMainCount;    /**<上钟项目的主菜单个数 */
        /// <summary>
        /// Only 1 and 0 are meaningful for the two expansion flags; even with expansion on, the
        /// sub-count arrays below hold 10 entries, so at most 10 main menus can carry a count.
        /// </summary>
        public byte ServiceSuportExpand;  /**<当服务项目主菜单个数需要大于8时， 1为需要，0为不需要。其他无效 */
        public byte ShangPinSuportExpand; /**<当上钟项目主菜单个数需要大于8时， 1为需要，0为不需要。其他无效 */
        /// <summary>
        /// ServiceSubCount spans offsets 25–34 and ShangPinSubCount spans 35–44; entry i holds the
        /// item count for main menu i.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] ServiceSubCount;    /**<服务项目主菜单下分别对应的项目个数 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] ShangPinSubCount;   /**<上钟项目下分别对应的项目个数 */
        /// <summary>
        /// FreeShangPinCount is at offset 45, and the seven flag bytes that follow fill offsets
        /// 46–52.
        /// </summary>
        public byte FreeShangPinCount;    /**<默认上钟项目个数 */

        public byte JiShiTypeCount;       /**<技师钟种类个数 */
        public byte Mute;                 /**<是否静音，1为静音，0为不静音 */
        public byte VipCheckNeedPassword; /**<会员消费是否需要密码 1为需要，0为不需要 */
        public byte VipBillNeedPassword;  /**<查会员消费记录是否需要密码 1为需要，0为不需要 */
        public byte CancelWorkNeedBuZhang;/**<技师下班是否需要部长确认， 1为需要，0为不需要 */
        public byte UIType;               /**<外观模式 0为DG版本，1为IF6/8模式*/
        public byte ShowFloor;            /**<是否显示楼层，0为不显示，1为显示 */

        /// <summary>
        /// These four bytes occupy offsets 53–56.
        /// </summary>
        public byte VipCheckSuportPhoneAndCardNum;          /**<客人会员消费是否支持电话和会员卡*/
        public byte VipBillSuportPhoneAndCardNum;           /**<客人会员消费记录查询是否支持电话和会员卡*/
        public byte ShowRoomNumberOrTime;                   /**<时间/房号显示切换 0=时间 1=房号显示*/
        public byte ShangZhongShowShangZhongType;           /**<上钟是否显示种类，0=不显示1=显示*/
        /// <summary>
        /// Revlast fills offsets 57–63 so the block ends at 64 bytes; like Rev, it must be
        /// allocated with its SizeConst length (7) before marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] Revlast;


    }

    /// <summary>
    /// Command type
    /// </summary>
    public enum Command_Type
    {
        /// <summary>
        /// Every code is assigned explicitly, so declaration order does not matter; the IF8
        /// variants (0x41, 0x42) are listed beside their older counterparts but use distinct codes.
        /// Every value is at most 0x99, so each one fits in a single byte when cast for sending.
        /// </summary>
        COMMAND_QI_ZHONG = 0x01,                    /**<起钟     */
        COMMAND_JIA_ZHONG = 0x02,                   /**<加钟     */
        COMMAND_CHU_ZHONG_NEW_IF8 = 0x41,                  /**<出钟*/
        COMMAND_CHU_ZHONG = 0x03,                   /**<出钟*/
        COMMAND_CHANGE_JI_SHI = 0x04,               /**<换技师*/
        COMMAND_SERVICE = 0x05,                     /**<售上钟*/
        COMMAND_TIS = 0x06,                         /**<提成上钟*/
        COMMAND_SALE = 0x07,                        /**<售商品*/
        COMMAND_CLEAN = 0x08,                       /**<做保洁*/
        COMMAND_OPEN_ROOM = 0x09,                   /**<售空房*/
        COMMAND_CHECK_ROOM_STATUS = 0x0A,           /**<查询房态*/
        COMMAND_CHECK_PAI_GONG_JI_SHI = 0x0B,       /**<查排钟技师*/
        COMMAND_CHECK_PAI_GONG_JI_SHI_NEW_IF8 = 0x42,/**<查排钟技师**/
        COMMAND_CHECK_BOOK_JI_SHI = 0x0C,           /**<查预约的技师*/
        COMMAND_CHECK_JI_SHI_ZHONG_COUNT = 0x0D,    /**<查技师钟的种数*/
        COMMAND_XUAN_MEI = 0x0E,                    /**<换技师*/
        COMMAND_JI_SHI_FAN_TAN = 0x0F,              /**<技师反弹球*/
        COMMAND_CHECK_XIA_ZHONG = 0x10,             /**<查下钟客人*/
        COMMAND_BUZHANG_SET_LUN_ZHONG = 0x11,       /**<发排轮钟*/
        COMMAND_BUZHANG_SET_DIAN_ZHONG = 0x12,      /**<发排点钟*/
        COMMAND_BUZHANG_SET_XUAN_ZHONG = 0x13,      /**<发排选钟*/
        COMMAND_BUZHANG_SET_CALL_ZHONG = 0x14,      /**<发排CALL钟*/
        COMMAND_BUZHANG_SET_CHE_ZHONG = 0x15,       /**<发排撤钟*/
        COMMAND_BUZHANG_TUI_JI_SHI = 0x17,          /**<退技师*/
        COMMAND_BUZHANG_TUI_SHANG_PIN = 0x18,       /**<退商品*/
        COMMAND_BUZHANG_SALE = 0x19,                /**<售商品*/
        COMMAND_BUZHANG_GIFT = 0x1A,                /**<赠送*/
        COMMAND_BUZHANG_CHECK_JI_SHI = 0x1B,        /**<查技师*/
        COMMAND_BUZHANG_CHECK_PAI_ZHONG = 0x1C,     /**<查排钟*/
        COMMAND_BUZHANG_CHECK_BILL = 0x1D,          /**<查帐单*/
        COMMAND_BUZHANG_CHECK_VIP_CARD = 0x1E,      /**<查会员卡*/
        COMMAND_CANCEL_BOOK_JI_SHI = 0x1F,          /**<解除技师预约*/
        COMMAND_CHECKOUT_ROOM = 0x20,               /**<设置房态为退钟状态*/
        COMMAND_CHECK_ORDER_SHANG_PIN = 0x21,       /**<查已点商品*/
        COMMAND_JI_SHI_SCORE = 0x22,                /**<技师打分*/
        COMMAND_BUZHANG_CHANGE_ROOM = 0x23,         /**<转房*/
        COMMAND_BUZHANG_CHECKOUT = 0x24,            /**<退钟*/
        COMMAND_BUZHANG_CHANGE_MODE = 0x25,         /**<切换工作模式*/
        COMMAND_BUZHANG_CHANGE_JI_SHI = 0x26,       /**<换技师*/
        COMMAND_KAO_QIN = 0X27,                     /**<考勤*/
        COMMAND_NOTIFY_CHECKOUT = 0x28,             /**<通知客户退钟*/
        COMMAND_NOTIFY_VIP_CHECKOUT = 0x29,         /**<通知客户消费*/
        COMMAND_JI_SHI_REFUSE_BOOK = 0x2F,          /**<技师拒绝预约*/
        COMMAND_CHECK_ROOM_IP = 0x30,               /**<查IP址址*/
        COMMAND_CHECK_CARD_TYPE = 0x31,             /**< 查询内外双椒*/
        COMMAND_CHECK_CLIENT_GROUP = 0x32,          /**<查询客人所属客史组*/
        COMMAND_BUZHANG_CHU_ZHONG = 0x3A,           /**<发排出钟*/
        COMMAND_CANCEL_PAI_GONG = 0x3B,             /**<外接触摸屏发的解除技师排钟*/
        COMMAND_JI_SHI_CHANGE_ROOM = 0x3C,          /**<技师呼叫换房(由管理软件中转)*/

        //系统命令
        COMMAND_PING = 0x40,                        /**<Ping*/
        /// <summary>
        /// Codes 0x81 to 0x90 form a contiguous run of system commands that the comments describe
        /// as initialising the device, updating its time, and downloading or reading its
        /// parameters, menus and texts.
        /// </summary>
        COMMAND_INIT_EQU = 0x81,                    /**<服务器初始化设备*/
        COMMAND_DOWNLOAD_EQU_PARAM = 0x82,          /**<下载设备参数*/
        COMMAND_READ_EQU_PARAM = 0x83,              /**<读取设备参数*/
        COMMAND_UPDATE_TIME = 0x84,                 /**<更新时间*/
        COMMAND_DOWNLOAD_FREE_SHANG_PIN = 0x85,     /**<下载默认商品选项*/
        COMMAND_DOWNLOAD_JISHI_TYPE = 0x86,         /**<设置可选钟钟种*/
        COMMAND_DOWNLOAD_MOSHI_MAIN = 0x87,         /**<下载模式菜单主菜单*/
        COMMAND_DOWNLOAD_MOSHI_SUB = 0x88,          /**<下载模式菜单二级菜单*/
        COMMAND_DOWNLOAD_SHANG_PIN_MAIN = 0x89,     /**<下载上钟项目主菜单*/
        COMMAND_DOWNLOAD_SHANG_PIN_SUB = 0x8A,      /**<下载上钟项目二级菜单*/
        COMMAND_DOWNLOAD_EQU_WELCOME = 0x8B,        /**<下载设备欢迎界面*/
        COMMAND_DOWNLOAD_EQU_PROPOSAL = 0x8C,       /**<下载设备的服务宣言 */
        COMMAND_DOWNLOAD_BOOK_ATTENTION = 0x8D,     /**<下载预约的注意事项*/
        COMMAND_DOWNLOAD_ROOM_NAME = 0x8E,          /**<下载房名称*/
        COMMAND_DOWNLOAD_SHORTCUR = 0x8F,           /**<下载服务项目的快捷方式*/
        COMMAND_DOWNLOAD_JISHI_LEVEL = 0x90,        /**<下载技师级*/

        //触摸屏命令
        COMMAND_SEND_TEXT = 0x98,         /**<发送提示消息*/
        /// <summary>
        /// The touch-screen codes 0x98 and 0x99 sit apart from the system run that ends at 0x90.
        /// </summary>
        COMMAND_SEND_SOUND = 0x99,         /**<发送声音文件名*/

    }

    /// <summary>
    /// 商品的名称
    /// </summary>
    public struct ShangPin_Name_Struct
    {
        /// <summary>
        /// ByValTStr under the struct's default Ansi charset reserves 20 bytes including a
        /// terminating null, so at most 19 single-byte characters survive marshalling and longer
        /// names are truncated; characters that take two bytes in the system code page reduce that
        /// capacity.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string ShangPin_name;
    }
}//end of namespace IF8OnlineConfigTool
