/*
 * A settings menu control that turns clicks on its text blocks into actions: opening feature
 * windows, launching explorer with configured values, and checking for upgrades. Login state comes
 * from the shared static UtilHelper.UserId. When no user is logged in, the handlers reuse the
 * LoginWindow stored in UtilHelper.LoginWindows, or create one and store it. The hover handlers
 * put a textured background on whichever TextBlock raised the event and remove it when the mouse
 * leaves.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WeChatPc.Util;
using System.Diagnostics;
using Newtonsoft.Json;


namespace WeChatPc
{
    /// <summary>
    /// SettingMenu.xaml 的交互逻辑
    /// </summary>
    public partial class SettingMenu : UserControl
    {
        public SettingMenu()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 防伪专区
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxbFCode_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A UserId of zero counts as not logged in, so the anti-counterfeit window opens only
            // for a logged-in user.
            if (UtilHelper.UserId == 0)
            {
                // Reusing the stored window keeps a single login window; this branch only restores
                // its WindowState and does not show or activate it.
                if (UtilHelper.LoginWindows != null)
                {
                    UtilHelper.LoginWindows.WindowState = WindowState.Normal;
                }
                else
                {
                    LoginWindow loginWin = new LoginWindow();
                    UtilHelper.LoginWindows = loginWin;
                    loginWin.Show();
                }

            }
            else
            {
                FCodeWindow fw = new FCodeWindow();
                fw.Show();
            }
        }
        /// <summary>
        /// 系统设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxbSetting_MouseDown(object sender, MouseButtonEventArgs e)
        {

            PathSetting ps = new PathSetting();
            ps.Show();


        }
        /// <summary>
        /// 联系电话
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxbMobile_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The configured phone setting string is passed to explorer.exe as its argument, and
            // explorer decides how to open it.
            Process.Start("explorer.exe", Properties.Settings.Default.WeChat_SysarexPhone);

        }
        /// <summary>
        /// 公司官网
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxbWebSite_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("explorer.exe", Properties.Settings.Default.WeChat_SysarexHomePage);

        }
        /// <summary>
        /// 支付
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxbPay_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The payment window needs a positive UserId; otherwise the same login-window reuse as
            // in the anti-counterfeit handler applies.
            if (UtilHelper.UserId > 0)
            {
                AliPayWindows windows = new AliPayWindows();
                windows.Show();
            }
            else
            {
                if (UtilHelper.LoginWindows != null)
                {
                    UtilHelper.LoginWindows.WindowState = WindowState.Normal;
                }
                else
                {
                    LoginWindow loginWin = new LoginWindow();
                    UtilHelper.LoginWindows = loginWin;
                    loginWin.Show();
                }
            } 
        }
        /// <summary>
        /// 关于我们
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxbAboutUs_MouseDown(object sender, MouseButtonEventArgs e)
        {
            AboutUs au = new AboutUs();
            au.Show();
        }
        private void TxbUpgrade_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            int iver = ver.Major * 1000000 + ver.Minor * 10000 + ver.Build * 100 + ver.Revision;
            var msg = NetService.UpgradeCheck(12, iver);
            // A positive Status is treated as an available upgrade, and Message is parsed as JSON
            // into UpgradeInfoModel.
            if (msg.Status>0)
            {
                try
                {
                    UpgradeInfoModel model=JsonConvert.DeserializeObject<UpgradeInfoModel>(msg.Message);
                    UpgradeWindow up = new UpgradeWindow();
                    up.SetMessageContent(model.UpdateContent);
                    up.upgradeInfoModel = model;
                    // ShowDialog blocks this handler until the upgrade window closes.
                    up.ShowDialog();
                }
                catch (Exception)
                {
                    // Any exception from parsing or filling the window falls back to an
                    // UpgradeWindow with no content or model, the same window shown when Status is
                    // not positive.
                    UpgradeWindow up = new UpgradeWindow();
                    up.ShowDialog(); 
                }
            }
            else
            {
                UpgradeWindow up = new UpgradeWindow();
                up.ShowDialog();
            } 
        }

        private void TxbFCode_MouseEnter(object sender, MouseEventArgs e)
        {
            TextBlock txb = sender as TextBlock;
            if (txb != null)
            {
                ImageBrush ib = new ImageBrush();
                // The relative URI is resolved against the application's base, and a new brush and
                // bitmap are created on every hover.
                ib.ImageSource = new BitmapImage(new Uri("CoommFile\\Setting\\backgroud_1.png", UriKind.Relative));
                ib.Stretch = Stretch.Fill;
                txb.Background = ib;
            }
        }

        private void TxbFCode_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock txb = sender as TextBlock;
            if (txb != null)
            {
                // Setting the background to null removes the hover image that the enter handler
                // set.
                txb.Background = null;
            }
        }
    }
}
