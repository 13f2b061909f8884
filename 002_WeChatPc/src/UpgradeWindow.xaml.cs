/*
 * Dialog that shows upgrade text and, when its OK image is clicked, opens the download address
 * from upgradeInfoModel before closing. Callers set the public upgradeInfoModel field before the
 * click; without it the OK image just closes the window. Centring on load and the image swaps work
 * as in MessageWindow, but SetMessageContent here also left-aligns the text.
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
    /// UpgradeWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UpgradeWindow : Controls.DazzleWindow
    {
        /// <summary>
        /// May stay null; imgLogin_MouseDown checks it before reading Url.
        /// </summary>
        public UpgradeInfoModel upgradeInfoModel;
        public UpgradeWindow()
        {
            InitializeComponent();
        }

        public UpgradeWindow(string message)
        {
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
            // Left alignment applies only to text set through this method, not through the string
            // constructor.
            labMessage.TextAlignment = TextAlignment.Left;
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

        private void imgLogin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Uri upgradeUri;
            if (upgradeInfoModel!=null && !string.IsNullOrWhiteSpace(upgradeInfoModel.Url)
                && Uri.TryCreate(upgradeInfoModel.Url.Trim(), UriKind.Absolute, out upgradeUri)
                && (upgradeUri.Scheme == Uri.UriSchemeHttp || upgradeUri.Scheme == Uri.UriSchemeHttps))
            {
                // The normalized AbsoluteUri, not the raw Url string, is passed to explorer.exe.
                System.Diagnostics.Process.Start("explorer.exe", upgradeUri.AbsoluteUri);
            }
            // The window closes whether or not an address was opened.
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
