/*
 * Click and hover handlers for a settings menu built from TextBlocks. Actions that need an account
 * check UtilHelper.UserId. Without a login they route to one shared login window stored in
 * UtilHelper.LoginWindows, which is restored instead of recreated. Other entries open a window,
 * launch a configured setting through explorer, or ask NetService about upgrades and show the
 * result in UpgradeWindow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Diagnostics;
using WeChatPc.Util;
using Newtonsoft.Json;
using System.Reflection;

namespace WeChatPc
{
    public partial class SettingMenu : UserControl
    {
        public SettingMenu()
        {
            InitializeComponent();
        }

        private void TxbFCode_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A UserId of 0 means no login; any other value, including a negative one, opens the
            // F-code window.
            if(UtilHelper.UserId == 0)
            {
                // Reusing the stored window prevents a second login window; setting WindowState
                // only restores it and does not activate it.
                if (UtilHelper.LoginWindows != null)
                {
                    UtilHelper.LoginWindows.WindowState = WindowState.Normal;

                }
                else
                {

                    LoginWindow loginWindow = new LoginWindow();
                    // Registered before Show, so a later click finds and restores this instance.
                    UtilHelper.LoginWindows = loginWindow;
                    loginWindow.Show();
                }

            }
            else
            {
                FCodeWindow fCodeWindow = new FCodeWindow();
                fCodeWindow.Show();
            }
        }

        private void TxbSetting_MouseDown(object sender, MouseButtonEventArgs e)
        {
            PathSetting pathSetting = new PathSetting();
            pathSetting.Show();
        }

        private void TxbMobile_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Hands the configured value to explorer.exe, which opens it with the shell's default
            // handler.
            Process.Start("explorer.exe", WeChatPc.Properties.Settings.Default.WeChat_SysarexPhone);
        }

        private void TxbWebSite_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("explorer.exe", WeChatPc.Properties.Settings.Default.WeChat_SysarexHomePage);
        }

        private void TxbPay_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Requires a positive UserId; zero or a negative id goes to the same shared login
            // window as the F-code handler.
            if(UtilHelper.UserId > 0)
            {
                AliPayWindows window = new AliPayWindows();
                window.Show();
            }
            else
            {
                if (UtilHelper.LoginWindows != null)
                {
                    UtilHelper.LoginWindows.WindowState = WindowState.Normal;

                }
                else
                {

                    LoginWindow loginWindow = new LoginWindow();
                    UtilHelper.LoginWindows = loginWindow;
                    loginWindow.Show();
                }
            }
        }

        private void TxbAboutUs_MouseDown(object sender, MouseButtonEventArgs e)
        {
            AboutUs window = new AboutUs();
            window.Show();
        }

        private void TxbUpgrade_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            int ver = version.Major * 1000000 + version.Minor * 10000 + version.Build * 100 + version.Revision;

            MessageModel message = NetService.UpgradeCheck(12, ver);

            // A positive Status means Message holds the upgrade details as JSON; for any other
            // status the window opens without details.
            if (message.Status > 0)
            {
                try
                {
                    // Json.NET matches property names case-insensitively by default, so a key like
                    // "updatecontent" fills UpdateContent.
                    UpgradeInfoModel upgradeInfoModel = JsonConvert.DeserializeObject<UpgradeInfoModel>(message.Message);
                    UpgradeWindow upgradeWindow = new UpgradeWindow();

                    upgradeWindow.SetMessageContent(upgradeInfoModel.UpdateContent);
                    upgradeWindow.upgradeInfoModel = upgradeInfoModel;

                    upgradeWindow.ShowDialog();
                }
                catch(Exception ex)
                {
                    // If deserialization or setup fails, the window still shows, but without
                    // content or a model.
                    UpgradeWindow upgradeWindow = new UpgradeWindow();

                    upgradeWindow.ShowDialog();
                }
            }
            else
            {
                UpgradeWindow upgradeWindow = new UpgradeWindow();

                upgradeWindow.ShowDialog();
            }
        }

        private void TxbFCode_MouseEnter(object sender, MouseEventArgs e)
        {
            TextBlock textBlock = sender as TextBlock;

            if(textBlock != null)
            {
                ImageBrush image = new ImageBrush();
                image.ImageSource = new BitmapImage(new Uri(@"CoommFile\Setting\backgroud_1.png", UriKind.Relative));
                image.Stretch = Stretch.Fill;

                textBlock.Background = image;
            }
        }

        private void TxbFCode_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock textBlock = sender as TextBlock;

            if (textBlock != null)
            {
                // Setting null removes any background, including one set in XAML.
                textBlock.Background = null;
            }
        }
    }
}
