/*
 * Main window for starting extra WeChat instances. It keeps CurrentMaxWeChat, the number still
 * allowed, in step with UtilHelper through SetTxbTipDetail, which also fills the count box and the
 * login label. The up and down buttons change the count within that limit; when the limit is
 * reached they open login or the purchase window. The 分身 button checks the count and the saved
 * WeChat path, then writes multopen.ini and starts MulAppExe.exe. On load it compares the assembly
 * version with the server's and may show an upgrade window, and closing it shuts the application
 * down.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Newtonsoft.Json;
using WeChatPc.Controls;
using WeChatPc.Properties;
using WeChatPc.Util;

namespace WeChatPc
{
    /// <summary>
    /// StartWindows.xaml 的交互逻辑
    /// </summary>
    public partial class StartWindows : DazzleWindow
    {
        /// <summary>
        /// Settings menu counter: a settings click sets it to 2, each Grid press lowers it, and the
        /// menu closes when it reaches 0.
        /// </summary>
        private int showMenu;
        /// <summary>
        /// Number of instances still allowed, as returned by UtilHelper.GetCurrentMaxWeChat;
        /// refreshed by SetTxbTipDetail and the 分身 handler.
        /// </summary>
        public int CurrentMaxWeChat;
        /// <summary>
        /// Set to false while the 分身 handler runs, so a repeated press returns early; each return
        /// path after the check sets it back to true.
        /// </summary>
        bool CanClick = true;
        public StartWindows()
        {
            InitializeComponent();
            CurrentMaxWeChat = UtilHelper.GetCurrentMaxWeChat();
            // Registering this window lets LoginWindow refresh its tip text after a login.
            UtilHelper.MainForm = this;
            // false reuses the cached RemoteMaxWeChat instead of querying the server.
            SetTxbTipDetail(false);
        }

        private void 分身_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The click count is reported on a background thread, so the request does not run on
            // the UI thread.
            System.Threading.Thread thread = new System.Threading.Thread(UpdateClickNum);
            thread.IsBackground = true;
            thread.Start();
            // The figures refresh before the CanClick check, so even an ignored press updates
            // them. Example: limit 5 with 3 WeChat processes gives 2 left and shows 3 opened.
            CurrentMaxWeChat = UtilHelper.GetCurrentMaxWeChat(false);
            txbTipDetail.Text = string.Format("授权可打开微信{0}个,已打开微信{1}个,还可以打开微信{2}个。", UtilHelper.RemoteMaxWeChat, UtilHelper.RemoteMaxWeChat - CurrentMaxWeChat, CurrentMaxWeChat);
            if (!CanClick)
            {
                return;
            }
            CanClick = false;
            int multNum = 0;
            try
            {
                // Non-numeric text, or a number too large for int, lands in the catch and unlocks
                // the button again.
                multNum = int.Parse(TxbMakeSum.Text);
            }
            catch (Exception)
            {
                MessageWindow window = new MessageWindow("制作数量只能是数字。");
                window.ShowDialog();
                CanClick = true;
                return;
            }
            // Example: with 2 left and 3 requested, the "at most 2 more" message is shown; with 0
            // left, the tip is refreshed first and the used-up message is shown.
            if (multNum > CurrentMaxWeChat)
            {
                MessageWindow mw = new MessageWindow();
                if (CurrentMaxWeChat == 0)
                {
                    SetTxbTipDetail(false);
                    mw.SetMessageContent("可打开" + UtilHelper.RemoteMaxWeChat + "个微信已使用完毕，您可以购买授权增加打开个数。");
                }
                else
                {
                    mw.SetMessageContent("拟打开的个数大于许可的多开数，你最多还可以多开" + CurrentMaxWeChat + "个。");
                }
                mw.ShowDialog();
                CanClick = true;
                return;
            }
            分身.Source = new BitmapImage(new Uri("微信多开助手PC_切图_1_Images\\分身.png", UriKind.Relative));
            if (string.IsNullOrWhiteSpace(Settings.Default.WeChat_Path))
            {
                MessageWindow window = new MessageWindow("请先选择微信路径。");
                window.ShowDialog();
                CanClick = true;
            }
            else
            {
                // This is the same text that already parsed above, so this parse succeeds.
                int count = int.Parse(TxbMakeSum.Text);
                if (count == 0)
                {
                    MessageWindow tip = new MessageWindow("请选择要启动的数量。");
                    tip.ShowDialog();
                }
                else
                {
                    CallProcess(Settings.Default.WeChat_Path, count);
                }
                // The box is cleared to 0, then SetTxbTipDetail overwrites it with the remaining
                // count.
                TxbMakeSum.Text = "0";
                TxbMakeSum.SelectionStart = TxbMakeSum.Text.Length;
                SetTxbTipDetail(false);
                CanClick = true;
            }
        }

        public void UpdateClickNum()
        {
            // Reports click type 1 for program id 12; the reply is not used.
            NetService.UserClickUpdate(12, 1);
            System.Threading.Thread.CurrentThread.Abort();
        }

        private void CallProcess(string ExeFile, int RunCount)
        {
            try
            {
                // The ini file sits in the application folder and is emptied or created on every
                // launch, so only this request's settings are in it.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "multopen.ini");
                string exePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MulAppExe.exe");
                if (!File.Exists(path))
                {
                    // The stream from File.Create is closed at once, so the appends below can open
                    // the file.
                    File.Create(path).Close();
                }
                else
                {
                    File.WriteAllText(path, "");
                }
                // Writes a [main] section, one UTF-16 line per key, with the exe path and count
                // taken from the arguments.
                File.AppendAllText(path, "[main]" + Environment.NewLine, System.Text.Encoding.Unicode);
                File.AppendAllText(path, "path=" + ExeFile + Environment.NewLine, System.Text.Encoding.Unicode);
                File.AppendAllText(path, "num=" + RunCount + Environment.NewLine, System.Text.Encoding.Unicode);
                File.AppendAllText(path, "isrun=1" + Environment.NewLine, System.Text.Encoding.Unicode);
                File.AppendAllText(path, "isfinish=1" + Environment.NewLine, System.Text.Encoding.Unicode);
                File.AppendAllText(path, "ishide=1" + Environment.NewLine, System.Text.Encoding.Unicode);
                ProcessStartInfo info = new ProcessStartInfo
                {
                    FileName = exePath
                };
                // MulAppExe.exe is started without arguments; multopen.ini is the only data this
                // code gives it.
                Process.Start(info);
            }
            catch (Exception exception)
            {
                // File and start errors are shown in a message window rather than thrown, so the
                // 分身 handler still resets the count and unlocks.
                MessageWindow window = new MessageWindow(exception.Message);
                window.ShowDialog();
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
            base.WindowState = WindowState.Minimized;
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
            // While the counter is still positive, another settings click does nothing.
            if (showMenu >= 1)
            {
                return;
            }
            showMenu = 2;
            MySettingMenu.Visibility = Visibility.Visible;
        }

        private void CloseSettingMenu()
        {
            if (MySettingMenu.Visibility == Visibility.Visible)
            {
                MySettingMenu.Visibility = Visibility.Collapsed;
            }
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Example: after a settings click sets 2, the first Grid press leaves 1 and the second
            // reaches 0 and closes the menu; later presses go below zero until the next settings
            // click sets 2.
            showMenu--;
            if (showMenu == 0)
            {
                CloseSettingMenu();
            }
        }

        private void up_MouseDown(object sender, MouseButtonEventArgs e)
        {
            int txbSum = 0;
            try
            {
                txbSum = int.Parse(TxbMakeSum.Text.Trim());
            }
            catch (Exception)
            {
                // As in the 分身 handler, a parse failure shows a message; a blank box is also reset
                // to 0.
                MessageWindow window = new MessageWindow("制作数量只能是数字。");
                window.ShowDialog();
                if (string.IsNullOrWhiteSpace(TxbMakeSum.Text.Trim()))
                {
                    TxbMakeSum.Text = "0";
                    TxbMakeSum.SelectionStart = TxbMakeSum.Text.Length;
                }
                return;
            }
            SetTxbTipDetail(false);
            // At the limit the count does not grow: a logged-in user is told the limit and gets
            // the purchase window, otherwise login opens. Example: with 2 left, a 2 in the box
            // stops here, while a 1 becomes 2.
            if (txbSum >= CurrentMaxWeChat)
            {
                if (CheckIsLogin())
                {
                    MessageWindow window = new MessageWindow("当前最多能开" + CurrentMaxWeChat + "个，您可以购买授权增加打开个数。");
                    window.ShowDialog();
                    AliPayWindows wechatPayWindow = new AliPayWindows();
                    wechatPayWindow.Show();
                }
            }
            else
            {
                TxbMakeSum.Text = (txbSum + 1).ToString();
                TxbMakeSum.SelectionStart = TxbMakeSum.Text.Length;
            }
        }

        private void down_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int num = int.Parse(TxbMakeSum.Text.Trim());
                // Counts of 0 or less are not lowered further.
                if (num <= 0)
                {
                    MessageWindow window = new MessageWindow("最少需要开1个。");
                    window.ShowDialog();
                }
                else
                {
                    TxbMakeSum.Text = (num - 1).ToString();
                    TxbMakeSum.SelectionStart = TxbMakeSum.Text.Length;
                }
            }
            catch (Exception)
            {
                MessageWindow window = new MessageWindow("制作数量只能是数字。");
                window.ShowDialog();
                if (string.IsNullOrWhiteSpace(TxbMakeSum.Text.Trim()))
                {
                    TxbMakeSum.Text = "0";
                    TxbMakeSum.SelectionStart = TxbMakeSum.Text.Length;
                }
            }
        }

        /// <summary>
        /// needRemoteData true queries the server for the limit, and false reuses
        /// UtilHelper.RemoteMaxWeChat. The second figure is the limit minus what is left, e.g.
        /// limit 5 with 2 left shows 3 opened. The count box is then set to the full remaining
        /// number.
        /// </summary>
        public void SetTxbTipDetail(bool needRemoteData)
        {
            // A positive UserId counts as logged in and switches the label to the logout text.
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
            // With nothing left, the message points to buying more instead of showing a zero.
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

        private bool CheckIsLogin()
        {
            // A blank UserName means not logged in. In that case the existing login window is
            // restored from minimised, or a new one is created and recorded in
            // UtilHelper.LoginWindows, and false is returned.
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
            // The label text doubles as the login state: the login wording opens login, and
            // anything else logs out.
            if (LabLogin.Text.Equals("登陆"))
            {
                CheckIsLogin();
            }
            else
            {
                // Logging out clears the name and id, then refreshes the limit from the server.
                UtilHelper.UserName = string.Empty;
                UtilHelper.UserId = 0;
                SetTxbTipDetail(true);
            }
        }

        private void LabLogin_MouseEnter(object sender, MouseEventArgs e)
        {
            foreach (TextDecoration TD in TextDecorations.Underline)
            {
                LabLogin.TextDecorations.Remove(TD);
            }
            LabLogin.TextDecorations.Add(TextDecorations.Underline);
        }

        private void LabLogin_MouseLeave(object sender, MouseEventArgs e)
        {
            foreach (TextDecoration TD in TextDecorations.Underline)
            {
                LabLogin.TextDecorations.Remove(TD);
            }
        }

        private void DazzleWindow_Closed(object sender, EventArgs e)
        {
            // Closing the main window ends the whole application, including any open login or
            // purchase windows.
            Application.Current.Shutdown();
        }

        private void StartWindows_OnLoaded(object sender, RoutedEventArgs e)
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            int versionCode = version.Major * 1000000 + version.Minor * 10000 + version.Build * 100 + version.Revision;
            // 12 is passed as the program id here, not UpgradeCheck's default of 13.
            MessageModel model = NetService.UpgradeCheck(12, versionCode);
            if (model.Status > 0)
            {
                // Message must hold UpgradeInfoModel JSON; a parse or window error is swallowed
                // and the main window carries on.
                try
                {
                    UpgradeInfoModel info = JsonConvert.DeserializeObject<UpgradeInfoModel>(model.Message);
                    UpgradeWindow upgradeWindow = new UpgradeWindow();
                    upgradeWindow.SetMessageContent(info.UpdateContent);
                    upgradeWindow.upgradeInfoModel = info;
                    upgradeWindow.ShowDialog();
                }
                catch (Exception)
                {
                }
            }
        }

        private void TxbMakeSum_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only digit keys (top row or keypad), Backspace and the left and right arrows pass.
            // With any modifier held, e.g. Shift+2, even those are blocked.
            if (((e.Key < Key.D0) || (e.Key > Key.D9)) && !((e.Key >= Key.NumPad0) && (e.Key <= Key.NumPad9)) && (((e.Key != Key.Back) && (e.Key != Key.Left)) && (e.Key != Key.Right)))
            {
                e.Handled = true;
            }
            else if (e.KeyboardDevice.Modifiers != ModifierKeys.None)
            {
                e.Handled = true;
            }
        }
    }
}
