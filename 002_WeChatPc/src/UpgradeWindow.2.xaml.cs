/*
 * Upgrade prompt that shows a message and, when confirmed, opens the download address from the
 * public upgradeInfoModel field through explorer.exe. The caller must assign upgradeInfoModel
 * before the OK image is clicked, otherwise the window just closes. Positioning and the close
 * image behave as in the other dialogs.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace WeChatPc
{
    /// <summary>
    /// UpgradeWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UpgradeWindow
    {
        /// <summary>
        /// May stay null; the OK handler checks for that before it reads Url.
        /// </summary>
        public Util.UpgradeInfoModel upgradeInfoModel;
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
            //设置74位置与启动窗口的中心一样
            this.Left = Util.UtilHelper.MainForm.Left + (Util.UtilHelper.MainForm.Width / 2.0) - (this.Width / 2.0);
            this.Top = Util.UtilHelper.MainForm.Top + (Util.UtilHelper.MainForm.Height / 2.0) - (this.Height / 2.0);

        }

        /// <summary>
        /// Also left-aligns the text, whereas the constructor leaves the alignment set by the
        /// markup.
        /// </summary>
        public void SetMessageContent(string message)
        {
            this.labMessage.Text = message;
            this.labMessage.TextAlignment = TextAlignment.Left;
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
        /// Opens the address only when Url parses as an absolute http or https URI, so a relative
        /// path or a file: address, for example, is ignored. The window closes whether or not
        /// anything was opened.
        /// </summary>
        private void imgLogin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Uri upgradeUri;
            if(this.upgradeInfoModel!=null&&!string.IsNullOrWhiteSpace(this.upgradeInfoModel.Url)
                && Uri.TryCreate(this.upgradeInfoModel.Url, UriKind.Absolute, out upgradeUri)
                && (upgradeUri.Scheme == Uri.UriSchemeHttp || upgradeUri.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start("explorer.exe", upgradeUri.AbsoluteUri);
            }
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
