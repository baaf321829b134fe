using System.Runtime.InteropServices;
using System.Text;

namespace IF8OnlineConfigTool
{
    /// <summary>
    /// 本类是引用的WindowsAPI
    /// </summary>
    public static class Get
    {
        /// <summary>
        /// 读取指定Ini文件中节点的值
        /// </summary>
        /// <param name="lpAppName"></param>Ini文件中的节点
        /// <param name="lpKeyName"></param>Appname下对应的Key名称
        /// <param name="lpDefault"></param>Key名称对应的value 的默认值
        /// <param name="lpReturnedString"></param>Key名称对应的value 
        /// <param name="nSize"></param>
        /// <param name="lpFilename"></param>Ini文件的完整路径
        /// <returns></returns>
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        public extern static int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFilename);

        /// <summary>
        /// 读取指定Ini文件中节点的值
        /// </summary>
        /// <param name="lpAppName"></param>Ini文件中的节点
        /// <param name="lpKeyName"></param>Appname下对应的Key名称
        /// <param name="nDefault"></param>Key名称对应的value 的默认值
        /// <param name="lpFileName"></param>Ini文件的完整路径
        /// <returns></returns>
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        public extern static int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);

        /// <summary>
        /// 向指定Ini文件写入内容
        /// </summary>
        /// <param name="lpAppName"></param>Ini文件中的节点
        /// <param name="lpKeyName"></param>Appname下对应的Key名称
        /// <param name="lpString"></param>Key名称对应的value
        /// <param name="lpFileName"></param>Ini文件的完整路径
        /// <returns></returns>
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        public extern static bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
    }
}//end of namespace IF8OnlineConfigTool
