/*
 * Static bool flags that ReadIni.CONFIG_IF6 and PARAM_IF6 enumerate by reflection, so each public
 * static field declared here becomes one checkbox and one INI key. Checkbox order follows the
 * order GetFields returns, and every field must stay bool because PARAM_IF6 unboxes each value as
 * bool.
 */
namespace IF8OnlineConfigTool
{
    /// <summary>
    /// IF6设备的流程参数, 由 ReadIni.CONFIG_IF6 从配置文件的 [流程参数] 读取,
    /// 每个参数一个键, 键名为字段名去掉 m_b, 值为1或0
    /// </summary>
    public static class IF6Param
    {
        public static bool m_bKRYSP;
        public static bool m_bKRSPKYSK;
        public static bool m_bQZXLRSZFS;
        public static bool m_bQZXLRMS;
        public static bool m_bQZXSKRK;
        public static bool m_bJZXLRMS;
        public static bool m_bAPJSXLRSZFS;
        public static bool m_bAPJSXLRMS;
        public static bool m_bJZXLRZS;
        public static bool m_bFWXLRNR;
        public static bool m_bFWXSJSK;
        public static bool m_bSFWXBZQ;
        public static bool m_bHYKSIDK;
        public static bool m_bFWXLRSL;
        public static bool m_bSJCSFCT;
        public static bool m_bQFJSDJ;
        public static bool m_bTJSWZ;
    }
}
