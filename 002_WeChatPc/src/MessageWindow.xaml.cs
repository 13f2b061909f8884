/*
 * Modal message dialog whose text comes from the string constructor or later from
 * SetMessageContent, and which closes from either the close image or the OK image. When it loads
 * it centres itself over UtilHelper.MainForm, so that form must already exist. The close and OK
 * images swap between normal, hover and pressed files on mouse events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WeChatPc.Util;

namespace WeChatPc
{
    /// <summary>
    /// MessageWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MessageWindow : Controls.DazzleWindow
    {
        /// <summary>
        /// Leaves labMessage with its text from the XAML until SetMessageContent is called.
        /// </summary>
        public MessageWindow()
        {
            InitializeComponent();
        }
        public MessageWindow(string message)
        {
            // InitializeComponent must run first, because it creates labMessage.
            InitializeComponent();
            labMessage.Text = message;
        }
        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.Left = UtilHelper.MainForm.Left + UtilHelper.MainForm.Width / 2 - this.Width / 2;
            this.Top = UtilHelper.MainForm.Top + UtilHelper.MainForm.Height / 2 - this.Height / 2;
        }

        public void SetMessageContent(string message)
        {
            labMessage.Text = message;
        }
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

        /// <summary>
        /// The OK image only closes the window; no dialog result is set.
        /// </summary>
        private void imgLogin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void imgLogin_MouseEnter(object sender, MouseEventArgs e)
        {
            imgLogin.Source = new BitmapImage(new Uri(@"/WeChatPc;component/CoommFile/Message/btnOk_1.png", UriKind.Relative));
        }

        private void imgLogin_MouseLeave(object sender, MouseEventArgs e)
        {
            imgLogin.Source = new BitmapImage(new Uri(@"/WeChatPc;component/CoommFile/Message/btnOk.png", UriKind.Relative));
        }
    }
}
