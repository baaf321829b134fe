/*
 * Static text holders for the IF6 screen lines and device number. ReadIni.LogoKeys names each
 * field as a string and reaches it by reflection, so a renamed field must also be renamed there.
 */
namespace IF8OnlineConfigTool
{
    /// <summary>
    /// IF6设备的设备号和LOGO, 由 ReadIni.OnBnClicked 从配置文件的 [设备号和LOGO] 读取
    /// </summary>
    public static class IF6LOGO
    {
        // 待机界面1到4行
        public static string m_strIdel1Line = "";
        public static string m_strIdel2Line = "";
        public static string m_strIdel3Line = "";
        public static string m_strIdel4Line = "";
        // 开机界面1到3行
        public static string m_strTrunOn1Line = "";
        public static string m_strTrunOn2Line = "";
        public static string m_strTrunOn3Line = "";
        // 设备号
        public static string m_strID = "";
    }
}
