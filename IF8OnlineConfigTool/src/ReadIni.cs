/*
 * Reads from whichever file CEqus.m_strEquConfigFileName names at the moment of each call. Read
 * looks up one key with an empty default and up to 255 characters. The two loaders fill the static
 * IF6LOGO and IF6Param fields through reflection, matched to their keys by name.
 */
using System.Reflection;
using System.Text;

namespace IF8OnlineConfigTool
{
    /// <summary>
    /// 读取当前的配置文件 CEqus.m_strEquConfigFileName
    /// </summary>
    public class ReadIni
    {
        // IF6LOGO 的字段和它在 [设备号和LOGO] 中的键
        public static readonly string[,] LogoKeys =
        {
            { "m_strIdel1Line", "待机1行" },
            { "m_strIdel2Line", "待机2行" },
            { "m_strIdel3Line", "待机3行" },
            { "m_strIdel4Line", "待机4行" },
            { "m_strTrunOn1Line", "开机1行" },
            { "m_strTrunOn2Line", "开机2行" },
            { "m_strTrunOn3Line", "开机3行" },
            { "m_strID", "设备号" },
        };

        // 配置文件不是IF8的配置文件时返回true
        public bool ClickeConfig()
        {
            // A missing 类型 reads as "", so an unset file type also returns true, and the same
            // holds for ClickeIF6Config.
            return Read("配置文件", "类型") != "IF8";
        }

        // 配置文件不是IF6的配置文件时返回true
        public bool ClickeIF6Config()
        {
            return Read("配置文件", "类型") != "IF6";
        }

        // 从 [设备号和LOGO] 读取 IF6LOGO
        public static void OnBnClicked()
        {
            // LogoKeys has 8 rows; column 0 names the IF6LOGO field and column 1 names its key.
            for (int i = 0; i < LogoKeys.GetLength(0); i++)
            {
                LogoField(i).SetValue(null, Read("设备号和LOGO", LogoKeys[i, 1]));
            }
        }

        // 从 [流程参数] 读取 IF6Param, 每个参数的键名为字段名去掉 m_b
        public static void CONFIG_IF6()
        {
            foreach (FieldInfo field in typeof(IF6Param).GetFields())
            {
                // Only the value 1 sets a flag; 0, a missing key and any other number give false.
                field.SetValue(null, 1 == Get.GetPrivateProfileInt("流程参数", field.Name.Substring(3), 0, CEqus.m_strEquConfigFileName));
            }
        }

        public static FieldInfo LogoField(int index)
        {
            return typeof(IF6LOGO).GetField(LogoKeys[index, 0]);
        }

        public static string Read(string section, string key)
        {
            StringBuilder value = new StringBuilder(0x100);
            Get.GetPrivateProfileString(section, key, "", value, 0xff, CEqus.m_strEquConfigFileName);
            return value.ToString();
        }
    }
}
