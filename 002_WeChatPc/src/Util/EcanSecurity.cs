/*
 * Round-trips a string through Base64, which anyone can reverse without a key.
 */
using System;
using System.Text;

namespace WeChatPc.Util
{
    /// <summary>
    /// user.txt 中账号的简单可逆编码（UTF-8 字节的 Base64）
    /// </summary>
    public class EcanSecurity
    {
        public static string simple_Encode(string str)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
        }

        public static string simple_Decode(string str)
        {
            // Throws FormatException on text that is not valid Base64, and ArgumentNullException
            // on null.
            return Encoding.UTF8.GetString(Convert.FromBase64String(str));
        }
    }
}
