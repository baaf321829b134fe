/*
 * Byte-level helpers for device text in code page 936, sharing one encoding instance, plus a check
 * for short digit codes.
 */
using System;
using System.Text;

namespace IF8OnlineConfigTool
{
    /// <summary>
    /// 文本转换: 设备使用GBK(代码页936)编码的多字节文本
    /// </summary>
    public static class IF8
    {
        private static readonly Encoding m_Encoding = Encoding.GetEncoding(936);

        // 文本在设备编码下的字节数
        public static int Text_Length(string s)
        {
            return m_Encoding.GetByteCount(s);
        }

        // 把文本按设备编码写入dst的index处, 最多写maxBytes个字节
        public static void UnicodeToMultiByte(byte[] dst, int index, string s, int maxBytes)
        {
            byte[] bytes = m_Encoding.GetBytes(s);
            // Copies min(byte count, maxBytes) bytes with no padding or terminator; e.g. "ab中"
            // encodes to 4 bytes, so maxBytes 3 writes 3 bytes and leaves the rest of dst as it
            // was.
            Array.Copy(bytes, 0, dst, index, Math.Min(bytes.Length, maxBytes));
        }

        // 是否为1到4位数字的编号
        public static bool ChangeNumber4(string s)
        {
            if (s.Length < 1 || s.Length > 4)
            {
                return false;
            }
            foreach (char c in s)
            {
                // Only ASCII '0' to '9' pass; e.g. "0012" is accepted and "12a" is not.
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
