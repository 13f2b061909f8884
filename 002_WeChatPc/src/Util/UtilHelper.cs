using System;
using System.Diagnostics;
using System.Windows;

namespace WeChatPc.Util
{
    public class UtilHelper
    {
        public static string HelpPath;
        public static StartWindows MainForm = null;

        public static int GetCurrentMaxWeChat(bool needRemoteData = true)
        {
            return 1;
        }

        public static void ShowUrl(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        public static string LoginPassword { get; set; }

        public static LoginWindow LoginWindows { get; set; }

        public static int RemoteMaxWeChat { get; set; }
        public static string SL_EndDate { get; set; }
        public static string SL_TryDate { get; set; }
        public static string SL_UserName { get; set; }
        public static int UserId { get; set; }

        public static string UserName { get; set; }

        public class Model
        {
            public int id;
            public int isauth;
            public int maxwechat;
        }
    }
}
