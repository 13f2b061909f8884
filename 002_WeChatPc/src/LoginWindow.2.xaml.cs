/*
 * Login window that takes the result of the embedded login control and copies the user's id, name,
 * password, licence dates and instance limit into UtilHelper's static state. It then refreshes the
 * main window's tip text and closes. It clears UtilHelper.LoginWindows on close, so
 * StartWindows.CheckIsLogin creates a new window next time. It also opens the registration page on
 * a register request and swaps the background image on hover.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WeChatPc.Controls;
using WeChatPc.Util;

namespace WeChatPc
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : DazzleWindow
    {
        public LoginWindow()
        {
            InitializeComponent();
        }

        private void DazzleWindow_Closed(object sender, EventArgs e)
        {
            UtilHelper.LoginWindows = null;
        }

        private void CtlLoginM_ClickButton(object obj)
        {
            // The direct cast throws if obj is not a CtlLoginOperate, so the null check only
            // covers a null argument.
            CtlLoginOperate operate = (CtlLoginOperate) obj;
            if (operate != null)
            {
                // The name is lowercased and trimmed, so "LOGIN " still logs in; any other name
                // does nothing.
                switch (operate.Operate.ToLower().Trim())
                {
                    case "login":
                    {
                        UtilHelper.UserId = operate.UserId;
                        UtilHelper.UserName = operate.UserName;
                        UtilHelper.LoginPassword = operate.UserPassword;
                        UtilHelper.SL_UserName = operate.SL_UserName;
                        UtilHelper.SL_EndDate = operate.SL_EndDate;
                        UtilHelper.SL_TryDate = operate.SL_TryDate;
                        UtilHelper.RemoteMaxWeChat = operate.MaxWechat;
                        if (UtilHelper.MainForm != null)
                        {
                            // SetTxbTipDetail(true) queries the limit again and overwrites the
                            // RemoteMaxWeChat value just stored.
                            UtilHelper.MainForm.SetTxbTipDetail(true);
                        }
                        // Cleared here and again in DazzleWindow_Closed; either way
                        // StartWindows.CheckIsLogin opens a fresh window next time.
                        UtilHelper.LoginWindows = null;
                        base.Close();
                        break;
                    }
                    case "register":
                        UtilHelper.ShowUrl("http://www.multiopen.example/Register.aspx");
                        break;
                }
            }
        }

        private void DazzleWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Example: with a 400-pixel image, a click at Y 375 leaves 25, less than 30, so only
            // clicks near the bottom edge open the site.
            if (BackgroudImg.ActualHeight - e.GetPosition(this).Y < 30.0)
            {
                UtilHelper.ShowUrl("http://www.multiopen.example/index.aspx");
            }
        }

        private void DazzleWindow_MouseEnter(object sender, MouseEventArgs e)
        {
            BackgroudImg.Source = new BitmapImage(new Uri(@"CoommFile\多开助手-登录bg4网站.png", UriKind.Relative));
        }

        private void DazzleWindow_MouseLeave(object sender, MouseEventArgs e)
        {
            BackgroudImg.Source = new BitmapImage(new Uri(@"CoommFile\多开助手-登录bg4.png", UriKind.Relative));
        }
    }
}
