/*
 * Runs a login dialog that is centred over the main window when it loads. The user name and
 * password must be non-blank before NetService.Login is called. On success the user name and id go
 * into the UtilHelper statics that StartWindows reads. However the window closes, its Closed
 * handler refreshes the main window's tip and clears UtilHelper.LoginWindows, so the next login
 * request creates a new window instead of restoring this one. The remaining handlers swap button
 * images on hover and press, and underline the register link.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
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

        /// <summary>
        /// The close and minimise buttons each use three images: a normal one on leave, a "-1" one
        /// on hover and a "-2" one on press.
        /// </summary>
        private void BtnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            BtnClose.Source = new BitmapImage(new Uri("CoommFile\\关闭.png", UriKind.Relative));
        }

        private void BtnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            BtnClose.Source = new BitmapImage(new Uri("CoommFile\\关闭-1.png", UriKind.Relative));
        }

        private void BtnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            BtnClose.Source = new BitmapImage(new Uri("CoommFile\\关闭-2.png", UriKind.Relative));
            Close();
        }

        private void BtnMin_MouseEnter(object sender, MouseEventArgs e)
        {
            BtnMin.Source = new BitmapImage(new Uri("CoommFile\\缩小-1.png", UriKind.Relative));
        }

        private void BtnMin_MouseLeave(object sender, MouseEventArgs e)
        {
            BtnMin.Source = new BitmapImage(new Uri("CoommFile\\缩小.png", UriKind.Relative));
        }

        private void BtnMin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            BtnMin.Source = new BitmapImage(new Uri("CoommFile\\缩小-2.png", UriKind.Relative));
            WindowState = WindowState.Minimized;
        }

        private void imgLogin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Trimming first means a value made only of spaces is rejected like an empty one, and
            // the dialog stays open.
            if (string.IsNullOrWhiteSpace(TxbUserName.Text.Trim()))
            {
                MessageWindow msgWindow = new MessageWindow("用户名不能为空！");
                msgWindow.ShowDialog();
                return;
            }
            if (string.IsNullOrWhiteSpace(TxbPassword.Password.Trim()))
            {
                MessageWindow msgWindow = new MessageWindow("密码不能为空！");
                msgWindow.ShowDialog();
                return;
            }

            // Login runs synchronously on the UI thread, and the window waits for it. A positive
            // Status is both the success flag and the user id stored below.
            MessageModel msgModel = NetService.Login(TxbUserName.Text.Trim(), TxbPassword.Password.Trim());
            if (msgModel.Status > 0)
            {
                // StartWindows.SetTxbTipDetail reads these two statics, and it runs from the
                // Closed handler triggered by the Close call that follows.
                UtilHelper.UserName = TxbUserName.Text.Trim();
                UtilHelper.UserId = msgModel.Status;
                Close();
            }
            else
            {
                // On failure the server's message is shown and this window stays open so the user
                // can retry.
                MessageWindow msgWindow = new MessageWindow(msgModel.Message);
                msgWindow.ShowDialog();
            }
        }

        private void imgLogin_MouseEnter(object sender, MouseEventArgs e)
        {
            imgLogin.Source = new BitmapImage(new Uri(@"/WeChatPc;component/CoommFile/Login/Login.png", UriKind.Relative));
        }

        private void imgLogin_MouseLeave(object sender, MouseEventArgs e)
        {
            imgLogin.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/Login/Login_1.png", UriKind.Relative));
        }

        /// <summary>
        /// Closing this window after opening registration also runs DazzleWindow_Closed, so
        /// UtilHelper.LoginWindows is cleared here too.
        /// </summary>
        private void TxbRegister_MouseDown(object sender, MouseButtonEventArgs e)
        {
            RegisterWindow registerWindow = new RegisterWindow();
            registerWindow.Show();
            Close();
        }

        private void TxbRegister_MouseEnter(object sender, MouseEventArgs e)
        {
            // Each existing underline entry is removed before one is added, so repeated hovers
            // never stack duplicate underlines.
            foreach (var item in System.Windows.TextDecorations.Underline)
            {
                TxbRegister.TextDecorations.Remove(item);
            }
            TxbRegister.TextDecorations.Add(System.Windows.TextDecorations.Underline);
        }

        private void TxbRegister_MouseLeave(object sender, MouseEventArgs e)
        {
            foreach (var item in System.Windows.TextDecorations.Underline)
            {
                TxbRegister.TextDecorations.Remove(item);
            }
        }

        private void DazzleWindow_Closed(object sender, EventArgs e)
        {
            // UtilHelper.MainForm must already be set, which the StartWindows constructor does.
            // Passing true asks SetTxbTipDetail to recompute the count with needRemoteData set.
            UtilHelper.MainForm.SetTxbTipDetail(true);
            UtilHelper.LoginWindows = null;
        }

        private void TxbPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Null event args are passed, which is fine because imgLogin_MouseDown never reads
                // its arguments.
                imgLogin_MouseDown(sender, null);
            }
        }

        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Centring example: with MainForm Left=100, Width=800 and this Width=400, Left = 100 +
            // 400 - 200 = 300. Top is computed the same way from the heights.
            this.Left = (UtilHelper.MainForm.Left + UtilHelper.MainForm.Width / 2) - this.Width / 2;
            this.Top = (UtilHelper.MainForm.Top + UtilHelper.MainForm.Height / 2) - this.Height / 2;
        }
    }
}
