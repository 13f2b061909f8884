/*
 * Defines the about window, which shows the running assembly's version and centres itself on the
 * main form when it loads. Its close and minimise images swap pictures on hover, leave and press.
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
    /// AboutUs.xaml 的交互逻辑
    /// </summary>
    public partial class AboutUs : WeChatPc.Controls.DazzleWindow
    {
     
        public AboutUs()
        {
            InitializeComponent();
            // The version is read from the executing assembly's metadata, so it changes whenever
            // the assembly version is bumped.
            this.txbVerson.Text =  System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Each button has three images: the leave handler restores the normal picture, enter shows
        /// the hover picture and mouse-down shows the pressed picture.
        /// </summary>
        private void BtnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            this.BtnClose.Source = new BitmapImage(new Uri(@"CoommFile\关闭.png", UriKind.Relative));
        }

        private void BtnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            this.BtnClose.Source = new BitmapImage(new Uri(@"CoommFile\关闭-1.png", UriKind.Relative));
        }

        /// <summary>
        /// The pressed image is set just before Close, so it is shown only briefly.
        /// </summary>
        private void BtnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.BtnClose.Source = new BitmapImage(new Uri(@"CoommFile\关闭-2.png", UriKind.Relative));
            this.Close();
        }

        private void BtnMin_MouseEnter(object sender, MouseEventArgs e)
        {
            this.BtnMin.Source = new BitmapImage(new Uri(@"CoommFile\缩小-1.png", UriKind.Relative));
        }

        private void BtnMin_MouseLeave(object sender, MouseEventArgs e)
        {
            this.BtnMin.Source = new BitmapImage(new Uri(@"CoommFile\缩小.png", UriKind.Relative));
        }

        private void BtnMin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.BtnMin.Source = new BitmapImage(new Uri(@"CoommFile\缩小-2.png", UriKind.Relative));
            this.WindowState = WindowState.Minimized;
        }

        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Centres this window over the main form. For example, with a main Left of 100, a main
            // Width of 800 and this Width of 400, Left = 100 + 400 - 200 = 300. Top is worked out
            // the same way from the heights.
            this.Left = UtilHelper.MainForm.Left + UtilHelper.MainForm.Width / 2 - this.Width / 2;
            this.Top = UtilHelper.MainForm.Top + UtilHelper.MainForm.Height / 2 - this.Height / 2;
        }

     
    }
}
