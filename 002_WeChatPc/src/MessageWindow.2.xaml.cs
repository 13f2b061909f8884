/*
 * Modal notice window whose text is set either by the constructor or later through
 * SetMessageContent. Callers such as the F code window show it with ShowDialog. On load it centres
 * on Util.UtilHelper.MainForm. Both the close image and the OK image dismiss it, and their
 * pictures swap on hover and press.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace WeChatPc
{
    /// <summary>
    /// MessageWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MessageWindow
    {
        public MessageWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets labMessage after InitializeComponent, because the named control exists only once
        /// that call has run.
        /// </summary>
        public MessageWindow(string message)
        {
            InitializeComponent();
            this.labMessage.Text = message;
        }

        /// <summary>
        /// Reads the main form's position and size at load time, so Util.UtilHelper.MainForm must
        /// be set before this window opens.
        /// </summary>
        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //设置74位置与启动窗口的中心一样
            this.Left = WeChatPc.Util.UtilHelper.MainForm.Left + (WeChatPc.Util.UtilHelper.MainForm.Width / 2.0) - (this.Width / 2.0);
            this.Top = WeChatPc.Util.UtilHelper.MainForm.Top + (WeChatPc.Util.UtilHelper.MainForm.Height / 2.0) - (this.Height / 2.0);

        }

        public void SetMessageContent(string message)
        {
            this.labMessage.Text = message;
        }

        private void BtnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            this.BtnClose.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("CoommFile\\关闭.png", UriKind.Relative));
        }

        private void BtnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            this.BtnClose.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("CoommFile\\关闭-1.png", UriKind.Relative));
        }

        private void BtnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.BtnClose.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("CoommFile\\关闭-2.png", UriKind.Relative));
            this.Close();
        }

        /// <summary>
        /// The OK image only closes the window and passes no result back to the caller.
        /// </summary>
        private void imgLogin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void imgLogin_MouseEnter(object sender, MouseEventArgs e)
        {
            this.imgLogin.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/WeChatPc;component/CoommFile/Message/btnOk_1.png", UriKind.Relative));
        }

        private void imgLogin_MouseLeave(object sender, MouseEventArgs e)
        {
            this.imgLogin.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/WeChatPc;component/CoommFile/Message/btnOk.png", UriKind.Relative));
        }
    }
}
