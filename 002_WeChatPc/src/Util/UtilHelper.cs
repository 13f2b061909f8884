/*
 * Holds process-wide static state shared across the app: the start and login windows, the
 * signed-in user, config-backed URLs and the per-instance price. GetCurrentMaxWeChat compares the
 * running WeChat processes against a limit fetched through NetService. It caches that limit in
 * RemoteMaxWeChat so later calls with needRemote false reuse it. UserId should be set before a
 * remote query.
 */
using System.Configuration;
using System.Diagnostics;

namespace WeChatPc.Util
{
    public partial class UtilHelper
    {
        //记录当前启动窗口对象
        public static StartWindows MainForm;
        //记录当前登录窗口对象
        public static LoginWindow LoginWindows;
        //记录当前登录用户
        private static string _userName;
        //记录登录用户Id
        private static int _userId;
        //远程服务地址，修改于app.config
        public static string RemoteServer
        {
            get
            {
                return ConfigurationManager.AppSettings["RemoteHost"].ToString();
            }
           
        }
        //微信支付预下单地址，修改于app.config：{0}订单号，{1}金额（分），{2}用户Id，{3}机器码，{4}个数
        public static string WechatPayUrl
        {
            get
            {
                return ConfigurationManager.AppSettings["WechatPayUrl"].ToString();
            }
        }

        public static string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
            }
        }
        public static int UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }
        //每台微信价格
        public static decimal PricePerWeChat = 8.8M;

        public static int GetCurrentMaxWeChat(bool needRemote)
        {
            Process[] processes = Process.GetProcessesByName("WeChat");
            //默认最大2台微信，从远端获取
            int currentMaxWeChat = 2;
            if (needRemote)
            {
                var requestResult = NetService.QueryMultCount(UtilHelper.UserId);
                // On success the message text is parsed as the limit, and int.Parse throws if it
                // is not a number; otherwise both the returned limit and the cache fall back to 2.
                if (requestResult.Status > 0)
                {
                    currentMaxWeChat = int.Parse(requestResult.Message);
                    RemoteMaxWeChat = currentMaxWeChat;
                }
                else
                {
                    RemoteMaxWeChat = 2;
                }

            }
            else
            {

                // Reuses the last remote limit, which stays 2 until a remote query succeeds.
                currentMaxWeChat = RemoteMaxWeChat;
            }
            // Clamps at zero: with a limit of 5 and 3 WeChat processes it returns 2, and with 6
            // processes it returns 0.
            if (currentMaxWeChat - processes.Length >= 0)
            {
                return currentMaxWeChat - processes.Length;
            }
            return 0;
        }
        public static int RemoteMaxWeChat = 2;

        //随机字符串，用于二维码图片文件名
        public static string GetRandomString()
        {
            // Format N yields 32 hex digits without hyphens, and only the first 8 are kept.
            return System.Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        //记录注册表项的根位置
        public static string RegKeyRoot = @"SOFTWARE\WeChatPc\Params\SerialPort";
    }
}
