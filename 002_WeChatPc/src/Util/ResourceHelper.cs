/*
 * Program name and server base URL used by every NetService request.
 */
namespace WeChatPc.Util
{
    public class ResourceHelper
    {
        public static readonly string ProgramId = "wechat";
        public static string RequestHost = "http://upgrade.multiopen.example/";
    }
}
