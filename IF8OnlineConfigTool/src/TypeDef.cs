/*
 * Declares fixed-layout parameter records that are copied to and from native memory by the interop
 * marshaler. One is a large flat record of scalars, fixed-length strings and 30-entry arrays.
 * Another holds three 20-entry arrays of one-string structs. There is no logic here: the MarshalAs
 * attributes decide the byte image, so field order, SizeConst values and element types must match
 * the native definition exactly. Each ByValArray field must be given a managed array of exactly
 * its SizeConst length before marshaling, or the marshaler throws.
 */
using System;
using System.Runtime.InteropServices;

namespace IF8OnlineConfigTool
{
    //配置结构
    public struct T_COMMAND_PARAM
    {
        public uint ShangZhong_Type;
        public uint MoShi_ID;
        public uint Service_Type;
        public uint JiShi_Type;
        public uint JiShi_Card_ID;
        public uint KeRen_Card_ID;
        public uint BuZhang_Card_ID;
        public uint FuWuYuan_Card_ID;
        public uint VIP_Card_ID;
        /// <summary>
        /// The nine 4-byte fields above end at byte 36, so natural alignment puts this first 8-byte
        /// field at offset 40, after 4 bytes of padding.
        /// </summary>
        public long JsJiShi_Card_ID_L;
        public long KeRen_Card_ID_L;
        public long BuZhang_Card_ID_L;
        public long FuWuYuan_Card_ID_L;
        public long VIP_Card_ID_L;
        public long Card_ID_1_L;
        public long Card_ID_2_L;
        public uint New_JiShi_Number;
        public uint JiShi_Number;
        public uint VIP_Number;
        public uint YuanGong_Number;
        /// <summary>
        /// A 4-byte IEEE single. Fractional values survive here, unlike in the unsigned fields
        /// around it.
        /// </summary>
        public float JiaZhong_Count;
        public uint XiaoFei_Count;
        public uint ShangPin_ID;
        public uint ShangPin_Count;
        public uint FeMale_JiShi_Count;
        public uint Male_JiShi_Count;
        public uint Any_JiShi_Count;
        public uint Options;
        public uint JiShiScore;
        public uint ResultCode;
        public uint ParamRoomStatus;
        public uint ParamJiShiStatus;
        public uint ParamShouPaiStatus;
        public uint Year1;
        public uint Month1;
        public uint Day1;
        public uint Hour1;
        public uint Minute1;
        public uint Year2;
        public uint Month2;
        public uint Day2;
        public uint Hour2;
        public uint Minute2;
        /// <summary>
        /// ByValTStr reserves an inline buffer of SizeConst characters that includes the
        /// terminator. A 32-slot field therefore carries at most 31 characters, and longer strings
        /// are truncated when marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string BedNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string PhoneNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string RoomNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Password;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string KenRenShouPai;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string YuanGongPassword;
        /// <summary>
        /// A raw 150-byte buffer with no string conversion or terminator handling, so callers fill
        /// and decode the bytes themselves.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 150)]
        public Byte[] RoomNumbers;
        /// <summary>
        /// Each of these U4 arrays occupies 30 × 4 = 120 bytes inline, one slot per index.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.U4)]
        public UInt32[] ShangPin_IDs;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.U4)]
        public UInt32[] ShangPin_Counts;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.U4)]
        public UInt32[] JiShi_Numbers;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.U4)]
        public UInt32[] JiShi_Sex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.U4)]
        public UInt32[] Sevice_Types1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.U4)]
        public UInt32[] Sevice_Types2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.U4)]
        public UInt32[] FeMale_JiShi_Counts;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.U4)]
        public UInt32[] Male_JiShi_Counts;
        /// <summary>
        /// R4 marshals each element as a 4-byte single, matching the Single element type.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.R4)]
        public Single[] JiaZhong_Counts;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.U4)]
        public UInt32[] JiShi_Types;
        /// <summary>
        /// I8 elements take 8 bytes each, so this array adds 30 × 8 = 240 bytes inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.I8)]
        public Int64[] Card_IDs;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.U4)]
        public UInt32[] MoShi_IDs;
    };

    /// <summary>
    /// Three inline arrays of 20 nested structs each. With single-byte characters this is 20 × 8 +
    /// 20 × 4 + 20 × 4 = 320 bytes.
    /// </summary>
    public struct T_COMMAND_PARAM_KE_REN
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20, ArraySubType = UnmanagedType.Struct)]
        public T_COMMAND_PARAM_KE_REN_ShouPai_Number_Struct[] ShouPai_Number_Array;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20, ArraySubType = UnmanagedType.Struct)]
        public T_COMMAND_PARAM_KE_REN_Room_Number_Struct[] Room_Number_Array;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20, ArraySubType = UnmanagedType.Struct)]
        public T_COMMAND_PARAM_KE_REN_Bed_Number_Struct[] Bed_Number_Array;

    };


    /// <summary>
    /// Wraps one fixed string so it can be placed as an element of a by-value struct array.
    /// </summary>
    public struct T_COMMAND_PARAM_KE_REN_Bed_Number_Struct
    {
        /// <summary>
        /// Four slots including the terminator allow at most three characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string Bed_Number;
    }

    public struct T_COMMAND_PARAM_KE_REN_Room_Number_Struct
    {
        /// <summary>
        /// Same 4-slot limit as the bed string: at most three characters survive marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string Room_Number;
    }

    // 应答技师的请求参数
    public struct T_COMMAND_PARAM_JI_SHI
    {
    }

    // 应答商品的请求参数
    public struct T_COMMAND_PARAM_SHANG_PIN
    {
    }

    /// <summary>
    /// The 8-slot buffer holds up to seven characters plus the terminator.
    /// </summary>
    public struct T_COMMAND_PARAM_KE_REN_ShouPai_Number_Struct
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string ShouPai_Number;
    }
}
