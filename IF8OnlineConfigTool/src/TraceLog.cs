/*
 * Writes exception details to a per-day text log. WriteLog builds a path under the process's
 * current working directory, creates the error folder and the file if they are missing, then
 * appends one UTF-8 entry describing the exception.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace IF8OnlineConfigTool
{
    public class TraceLog
    {
        /// <summary>
        /// Passes an empty message, so the optional message line is left out of the entry.
        /// </summary>
        public static void WriteLog(Exception ex)
        {
            WriteLog("", ex);
        }

        public static void WriteLog(string msg, Exception ex)
        {
            string strText = string.Empty;
            string path = Environment.CurrentDirectory;
            FileStream fs = null;
            // Uses the working directory rather than the executable's folder, so the log location
            // follows the working directory; a new file starts each day, named err plus the
            // eight-digit date.
            path = path + @"\error\err" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
            FileInfo fileInfo = new FileInfo(path);
            if (!fileInfo.Directory.Exists)
            {//If the directory doesn't exist, it is created first
                fileInfo.Directory.Create();
            }
            if (!File.Exists(path))
            {
                //create text file
                fs = File.Create(path);
                if (fs != null) fs.Close();
            }
            // If the file is read-only, the entry is dropped without any error; exceptions from
            // creating or opening the file reach the caller.
            if (File.Exists(path) && !fileInfo.IsReadOnly)
            {
                //add error log message
                fs = fileInfo.Open(FileMode.Append, System.IO.FileAccess.Write);
                strText = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "----------------------------------------------------------";
                // ex must not be null, because its Message is read unconditionally.
                strText = strText + "\r\n" + "错误信息" + ex.Message + "\r\n";
                if (!string.IsNullOrEmpty(msg))
                {
                    strText = strText + msg + "\r\n";
                }
                strText = strText + "导致错误的应用程序或对像名称" + ex.Source + "\r\n";
                strText = strText + "堆栈内容：" + ex.StackTrace + "\r\n";
                strText = strText + "引发异常的方法：" + ex.TargetSite + "\r\n";
                strText = strText + "====================================================================================" + "\r\n";
                // GetBytes emits no byte-order mark, so appended entries are plain UTF-8 with no
                // marker between them.
                Byte[] lines = Encoding.GetEncoding("UTF-8").GetBytes(strText);
                fs.Write(lines, 0, lines.Length);
                if (fs!= null) fs.Close();
            }
        }
    }
}//end of namespace IF8OnlineConfigTool
