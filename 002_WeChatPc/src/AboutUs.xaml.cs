/*
 * Shows an about window with the running assembly's version and centres it over the main window
 * once it has loaded. The close and minimize image buttons swap their picture on hover, leave and
 * press, and the press handler then closes or minimizes the window.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WeChatPc.Controls;
using WeChatPc.Util;

namespace WeChatPc
{
    /// <summary>
    /// AboutUs.xaml 的交互逻辑
    /// </summary>
    public partial class AboutUs : DazzleWindow
    {
        public AboutUs()
        {
            InitializeComponent();
            // The version comes from the executing assembly's metadata and is shown as
            // dot-separated numbers, e.g. 1.2.0.0.
            txbVerson.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        #region 关闭按钮三态变化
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
        #endregion
        #region 最小化按钮三态变化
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
        #endregion
        /// <summary>
        /// 页面加载完成后设置位置，使其显示在父窗口的正中间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Centres over the main form. With main Left 100, main Width 800 and this Width 400,
            // Left becomes 100 + 400 - 200 = 300. Top is worked out the same way from the heights.
            Left = UtilHelper.MainForm.Left + UtilHelper.MainForm.Width / 2 - this.Width / 2 ;
            Top = UtilHelper.MainForm.Top + UtilHelper.MainForm.Height / 2 - this.Height / 2 ;
        }
    }
}
