/*
 * Serves as the application's main window. It keeps CurrentMaxWeChat from
 * UtilHelper.GetCurrentMaxWeChat and lets the user choose a count in TxbMakeSum through the
 * up/down buttons or digit keys. Clicking 分身 checks that count against the remaining allowance,
 * writes multopen.ini next to the executable and starts MulAppExe.exe to act on it. The
 * constructor registers the window as UtilHelper.MainForm, which lets LoginWindow refresh the
 * login label and tip through SetTxbTipDetail after login or logout. On load it asks the server
 * for an upgrade, and closing it shuts the whole application down.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WeChatPc.Controls;
using WeChatPc.Util;

namespace WeChatPc
{
    /// <summary>
    /// StartWindows.xaml 的交互逻辑
    /// </summary> 
    public partial class StartWindows : DazzleWindow
    {
        /// <summary>
        /// Counter for the settings menu. Opening the menu sets it to 2, and each Grid MouseDown
        /// decrements it. The first following click leaves it at 1, and the second reaches 0 and
        /// hides the menu.
        /// </summary>
        int showMenu = 0;
        /// <summary>
        /// Remaining number of instances that may still be opened. It is recomputed by
        /// SetTxbTipDetail and before each 分身 click.
        /// </summary>
        public int CurrentMaxWeChat = 0;
        /// <summary>
        /// Guards 分身_MouseDown against running again while its dialogs are open. Every path after
        /// it is cleared sets it back to true.
        /// </summary>
        bool CanClick = true;

        public StartWindows()
        {
            InitializeComponent();
            CurrentMaxWeChat = UtilHelper.GetCurrentMaxWeChat(true);
            // LoginWindow calls back into this instance through MainForm, so this must be set
            // before any login window can open.
            UtilHelper.MainForm = this;
            SetTxbTipDetail(false);
        }

        private void 分身_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The click is reported on a background thread so the UI does not wait on the network,
            // and IsBackground keeps it from holding the process open.
            System.Threading.Thread thrClient = new System.Threading.Thread(UpdateClickNum);
            thrClient.IsBackground = true;
            thrClient.Start();

            CurrentMaxWeChat = UtilHelper.GetCurrentMaxWeChat(false);
            txbTipDetail.Text = string.Format("授权可打开微信{0}个,已打开微信{1}个,还可以打开微信{2}个。", UtilHelper.RemoteMaxWeChat, UtilHelper.RemoteMaxWeChat - CurrentMaxWeChat, CurrentMaxWeChat);
            if (!CanClick)
            {
                return;
            }
            CanClick = false;
            int makeNumTemp = 0;
            try
            {
                // Empty or non-numeric text throws and lands in the catch, which restores CanClick
                // before returning.
                makeNumTemp = int.Parse(TxbMakeSum.Text);
            }
            catch (Exception)
            {
                MessageWindow msgWindow = new MessageWindow("制作数量只能是数字。");
                msgWindow.ShowDialog();
                CanClick = true;
                return;
            }

            // Example: with 3 remaining, a request for 5 reports that at most 3 more can be
            // opened. With 0 remaining the tip is refreshed and the user is told the allowance is
            // used up.
            if (makeNumTemp > CurrentMaxWeChat)
            {
                MessageWindow msgWindow = new MessageWindow();
                if (CurrentMaxWeChat == 0)
                {
                    SetTxbTipDetail(false);
                    msgWindow.SetMessageContent("可打开" + UtilHelper.RemoteMaxWeChat + "个微信已使用完毕，您可以购买授权增加打开个数。");
                }
                else
                {
                    msgWindow.SetMessageContent(string.Format("拟打开的个数大于许可的多开数，你最多还可以多开{0}个。", CurrentMaxWeChat));
                }
                msgWindow.ShowDialog();
                CanClick = true;
                return;
            }


            分身.Source = new BitmapImage(new Uri("微信多开助手PC_切图_1_Images\\分身.png", UriKind.Relative));
            if (string.IsNullOrWhiteSpace(WeChatPc.Properties.Settings.Default.WeChat_Path))
            {
                MessageWindow msgWindow = new MessageWindow("请先选择微信路径。");
                msgWindow.ShowDialog();
                CanClick = true;
            }
            else
            {
                // A count of 0 only shows a prompt, and no process is started.
                if (int.Parse(TxbMakeSum.Text) == 0)
                {
                    MessageWindow msgWindow = new MessageWindow("请选择要启动的数量。");
                    msgWindow.ShowDialog();
                }
                else
                {
                    CallProcess(WeChatPc.Properties.Settings.Default.WeChat_Path, int.Parse(TxbMakeSum.Text));
                }

                // SetTxbTipDetail then overwrites this "0" with CurrentMaxWeChat, so the box ends
                // up showing the remaining count.
                TxbMakeSum.Text = "0";
                TxbMakeSum.SelectionStart = TxbMakeSum.Text.Length;
                SetTxbTipDetail(false);
                CanClick = true;
            }
        }
        /// <summary>
        /// 更新小助手使用次数
        /// </summary>
        public void UpdateClickNum()
        {
            NetService.UserClickUpdate(12, 1);
            Thread.CurrentThread.Abort();
        }
        /// <summary>
        /// 唤起内置程序
        /// </summary>
        /// <param name="ExeFile"></param>
        /// <param name="RunCount"></param>
        void CallProcess(String ExeFile, int RunCount)//调用内置程序执行打开多个微信
        {
            try
            {
                // Both the ini file and MulAppExe.exe are resolved against the application's base
                // directory, not the working directory.
                String IniFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "multopen.ini");
                String RunFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MulAppExe.exe");
                // The file is created or emptied first so that the appends below always start from
                // a blank file.
                if (!File.Exists(IniFile))
                {
                    File.Create(IniFile).Close();
                }
                else
                {
                    File.WriteAllText(IniFile, "");
                }
                // Writes a [main] section in UTF-16 (Encoding.Unicode) with path, num and three
                // flags fixed at 1. For example, path=the chosen WeChat path and num=3.
                File.AppendAllText(IniFile, "[main]" + Environment.NewLine, Encoding.Unicode);
                File.AppendAllText(IniFile, "path=" + ExeFile + Environment.NewLine, Encoding.Unicode);
                File.AppendAllText(IniFile, "num=" + RunCount + Environment.NewLine, Encoding.Unicode);
                File.AppendAllText(IniFile, "isrun=" + 1 + Environment.NewLine, Encoding.Unicode);
                File.AppendAllText(IniFile, "isfinish=" + 1 + Environment.NewLine, Encoding.Unicode);
                File.AppendAllText(IniFile, "ishide=" + 1 + Environment.NewLine, Encoding.Unicode);

                ProcessStartInfo OpenInfo = new ProcessStartInfo
                {
                    FileName = RunFile
                };

                // Process.Start does not wait for the helper to finish. A missing executable or an
                // IO failure is caught below and shown as a message.
                Process.Start(OpenInfo);
            }
            catch (Exception ex)
            {
                MessageWindow msgWindow = new MessageWindow(ex.Message);
                msgWindow.ShowDialog();
            }
        }

        private void 分身_MouseEnter(object sender, MouseEventArgs e)
        {
            分身.Source = new BitmapImage(new Uri("微信多开助手PC版_2_Images\\微信多开助手PC版_2_03.png", UriKind.Relative));
        }

        private void 分身_MouseLeave(object sender, MouseEventArgs e)
        {
            分身.Source = new BitmapImage(new Uri("微信多开助手PC_切图_1_Images\\分身.png", UriKind.Relative));
        }

        private void 分身_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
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

        private void BtnSetting_MouseEnter(object sender, MouseEventArgs e)
        {
            BtnSetting.Source = new BitmapImage(new Uri("CoommFile\\设置-1.png", UriKind.Relative));
        }

        private void BtnSetting_MouseLeave(object sender, MouseEventArgs e)
        {
            BtnSetting.Source = new BitmapImage(new Uri("CoommFile\\设置.png", UriKind.Relative));
        }
        private void BtnSetting_MouseDown(object sender, MouseButtonEventArgs e)
        {
             BtnSetting.Source = new BitmapImage(new Uri("CoommFile\\设置-2.png", UriKind.Relative));

            // Ignores a second press while the menu counter is still positive.
            if (showMenu >= 1) return;
            //设置
            showMenu = 2;
            MySettingMenu.Visibility = Visibility.Visible;
        }
        void CloseSettingMenu()
        {
            if (MySettingMenu.Visibility == Visibility.Visible)
            {
                MySettingMenu.Visibility = Visibility.Hidden;
            }
        }
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks after the menu closes push the counter below zero. That still lets BtnSetting
            // reopen it, because its guard only blocks values of 1 or more.
            showMenu--;
            if (showMenu == 0)
            {
                CloseSettingMenu();
            }
        }

        private void up_MouseDown(object sender, MouseButtonEventArgs e)
        {
            int makeNumTemp = 0;
            try
            {
                makeNumTemp = int.Parse(TxbMakeSum.Text.Trim());
            }
            catch (Exception)
            {
                MessageWindow msgWindow = new MessageWindow("制作数量只能是数字。");
                msgWindow.ShowDialog();
                // Only a blank box is reset to "0". Other invalid text is left in place after the
                // message.
                if (string.IsNullOrWhiteSpace(TxbMakeSum.Text.Trim()))
                {
                    TxbMakeSum.Text = "0";
                    TxbMakeSum.SelectionStart = TxbMakeSum.Text.Length;
                }           
                return;
            }
            SetTxbTipDetail(false);
            // At or above the limit the count is not raised. Example: with 2 remaining and "2" in
            // the box, a logged-out user gets the login window, and a logged-in user gets a
            // message and the payment window.
            if (makeNumTemp >= CurrentMaxWeChat)
            {
                bool isLogin = CheckIsLogin();
                if (!isLogin)
                {
                    return;
                }
                MessageWindow msgWindow = new MessageWindow("当前最多能开" + CurrentMaxWeChat + "个，您可以购买授权增加打开个数。");
                msgWindow.ShowDialog();
                AliPayWindows windows = new AliPayWindows();
                windows.Show();
            }
            else
            {
                // Below the limit the value goes up by one, e.g. 1 becomes 2, and the caret moves
                // to the end.
                TxbMakeSum.Text = (makeNumTemp + 1).ToString();
                TxbMakeSum.SelectionStart = TxbMakeSum.Text.Length;
            }
        }

        private void down_MouseDown(object sender, MouseButtonEventArgs e)
        {
            int makeNumTemp = 0;
            try
            {
                makeNumTemp = int.Parse(TxbMakeSum.Text.Trim());
                // Zero or negative values are left unchanged, so the count can go down to 0 but
                // never below it.
                if (makeNumTemp <= 0)
                {
                    MessageWindow msgWindow = new MessageWindow("最少需要开1个。");
                    msgWindow.ShowDialog();
                    return;
                }
                TxbMakeSum.Text = (makeNumTemp - 1).ToString();
                TxbMakeSum.SelectionStart = TxbMakeSum.Text.Length;
            }
            catch (Exception)
            {
                MessageWindow msgWindow = new MessageWindow("制作数量只能是数字。");
                msgWindow.ShowDialog();
                if (string.IsNullOrWhiteSpace(TxbMakeSum.Text.Trim()))
                {
                    TxbMakeSum.Text = "0";
                    TxbMakeSum.SelectionStart = TxbMakeSum.Text.Length;
                }
            }
        }
        /// <summary>
        /// Syncs the login label with UtilHelper.UserId and recomputes the remaining count. It
        /// writes the tip and resets TxbMakeSum to the full remaining count. The opened count is
        /// RemoteMaxWeChat minus remaining, e.g. 5 - 2 = 3.
        /// </summary>
        public void SetTxbTipDetail(bool needRemoteData)
        {
            if (UtilHelper.UserId > 0)
            {
                TxbUserName.Text = UtilHelper.UserName;
                LabLogin.Text = "退出";
            }
            else
            {
                TxbUserName.Text = "";
                LabLogin.Text = "登陆";
            }
            CurrentMaxWeChat = UtilHelper.GetCurrentMaxWeChat(needRemoteData);
            if (CurrentMaxWeChat == 0)
            {
                txbTipDetail.Text = string.Format("可打开微信{0}个,已打开微信{1}个,您可以购买授权增加打开数。", UtilHelper.RemoteMaxWeChat, UtilHelper.RemoteMaxWeChat - CurrentMaxWeChat);
            }
            else
            {
                txbTipDetail.Text = string.Format("可打开微信{0}个,已打开微信{1}个,还可以打开微信{2}个。", UtilHelper.RemoteMaxWeChat, UtilHelper.RemoteMaxWeChat - CurrentMaxWeChat, CurrentMaxWeChat);
            }
            TxbMakeSum.Text = CurrentMaxWeChat.ToString();
            TxbMakeSum.SelectionStart = TxbMakeSum.Text.Length;
        }
        /// <summary>
        /// Login is judged by UserName, not UserId. An existing login window is only restored to
        /// Normal instead of being duplicated. A false return tells the caller to stop, because the
        /// user must log in first.
        /// </summary>
        private bool CheckIsLogin()
        {
            if (string.IsNullOrWhiteSpace(UtilHelper.UserName))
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
                return false;
            }
            return true;
        }

        private void LabLogin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The label text set by SetTxbTipDetail decides the branch: "登陆" opens login, anything
            // else logs out.
            if (LabLogin.Text.Equals("登陆"))
            {
                CheckIsLogin();
            }
            else
            {
                // Logging out clears both statics and then refreshes the label and tip, passing
                // true for needRemoteData.
                UtilHelper.UserName = "";
                UtilHelper.UserId = 0;
                SetTxbTipDetail(true);
            }
        }

        private void LabLogin_MouseEnter(object sender, MouseEventArgs e)
        {
            foreach (var item in System.Windows.TextDecorations.Underline)
            {
                LabLogin.TextDecorations.Remove(item);
            }
            LabLogin.TextDecorations.Add(System.Windows.TextDecorations.Underline);
        }

        private void LabLogin_MouseLeave(object sender, MouseEventArgs e)
        {
            foreach (var item in System.Windows.TextDecorations.Underline)
            {
                LabLogin.TextDecorations.Remove(item);
            }
        }

        private void DazzleWindow_Closed(object sender, EventArgs e)
        {
            // Shutdown ends the application, so any login or other window still open goes with it.
            Application.Current.Shutdown();
        }

        private void StartWindows_OnLoaded(object sender, RoutedEventArgs e)
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            int releaseVersion = version.Major * 1000000 + version.Minor * 10000 + version.Build * 100 + version.Revision;
            //向远程服务器获取来判断是否需要升级
            MessageModel msgModel = NetService.UpgradeCheck(12, releaseVersion);

            // A positive Status means an upgrade exists and Message holds its JSON. If parsing or
            // showing it fails, the error is swallowed and startup continues.
            if (msgModel.Status > 0)
            {
                try
                {
                    UpgradeInfoModel upgradeInfoModel = Newtonsoft.Json.JsonConvert.DeserializeObject<UpgradeInfoModel>(msgModel.Message);
                    UpgradeWindow upgradeWindow = new UpgradeWindow();
                    upgradeWindow.SetMessageContent(upgradeInfoModel.UpdateContent);
                    upgradeWindow.upgradeInfoModel = upgradeInfoModel;
                    upgradeWindow.ShowDialog();
                }
                catch (Exception)
                {

                }
            }
        }

        private void TxbMakeSum_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Lets through only the top-row and numpad digits, Backspace and the left/right
            // arrows, and only with no modifier held. Every other key, including Shift+digit and
            // Delete, is marked handled and never reaches the box.
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Back || e.Key == Key.Left || e.Key == Key.Right)
            {
                if (e.KeyboardDevice.Modifiers != ModifierKeys.None)
                {
                    e.Handled = true;
                }
            }
            else
            {
                e.Handled = true;
            }
        }
    }
}
