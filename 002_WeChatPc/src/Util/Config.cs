/*
 * Holds the Alipay gateway address and request settings (version 1.0, RSA2 signing, UTF-8) as
 * public static fields, so any code can read or overwrite them at run time.
 */
namespace WeChatPc.Util
{
    /// <summary>
    /// 支付宝当面付参数；商户自己的应用Id、密钥和PID发布前填写
    /// </summary>
    public class Config
    {
        public static string serverUrl = "https://openapi.alipay.com/gateway.do";
        public static string appId = "";
        public static string merchant_private_key = "";
        public static string alipay_public_key = "";
        public static string version = "1.0";
        public static string sign_type = "RSA2";
        public static string charset = "utf-8";
        public static string pid = "";
    }
}
