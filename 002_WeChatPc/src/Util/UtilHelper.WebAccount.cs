/*
 * One part of UtilHelper opens a URL through Process.Start and reports any failure in a message
 * box. It also keeps session values for the signed-in user in static properties, and holds a small
 * record of id, isauth and maxwechat.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace WeChatPc.Util
{
    public partial class UtilHelper
    {
        public static string HelpPath;

        public static void ShowUrl(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception exception)
            {
                // The error is shown rather than rethrown, so callers never see a failure.
                MessageBox.Show(exception.Message);
            }
        }

        public static string LoginPassword { get; set; }

        public static string SL_EndDate { get; set; }
        public static string SL_TryDate { get; set; }
        public static string SL_UserName { get; set; }

        public class Model
        {
            public int id;
            public int isauth;
            public int maxwechat;
        }
    }
}
