/*
 * A WPF login dialog. It swaps button images on hover and press, checks that the user name and
 * password are not empty, and calls NetService.Login. On success it records the user in
 * UtilHelper, saves a LocalAccount as JSON to user.txt in the application base directory, and
 * closes. On Loaded it centres itself over UtilHelper.MainForm and fills the fields back in from
 * user.txt. On Closed it tells the main form through SetTxbTipDetail and clears
 * UtilHelper.LoginWindows.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WeChatPc.Controls;
using WeChatPc.Util;
using System.IO;
using Newtonsoft.Json;

namespace WeChatPc
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : DazzleWindow
    {
        public LoginWindow()
        {
            InitializeComponent();
        }
        private void BtnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            // Each button cycles three images: the plain file on leave, the "-1" file on hover,
            // and the "-2" file on press.
            BtnClose.Source = new BitmapImage(new Uri(@"CoommFile\关闭.png", UriKind.Relative));
        }

        private void BtnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            BtnClose.Source = new BitmapImage(new Uri(@"CoommFile\关闭-1.png", UriKind.Relative));
        }

        private void BtnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            BtnClose.Source = new BitmapImage(new Uri(@"CoommFile\关闭-2.png", UriKind.Relative));
            // Closing raises Closed, so DazzleWindow_Closed runs here as on every other close
            // path.
            this.Close();
        }
        private void BtnMin_MouseEnter(object sender, MouseEventArgs e)
        {
            BtnMin.Source = new BitmapImage(new Uri(@"CoommFile\缩小-1.png", UriKind.Relative));
        }

        private void BtnMin_MouseLeave(object sender, MouseEventArgs e)
        {
            BtnMin.Source = new BitmapImage(new Uri(@"CoommFile\缩小.png", UriKind.Relative));
        }

        private void BtnMin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            BtnMin.Source = new BitmapImage(new Uri(@"CoommFile\缩小-2.png", UriKind.Relative));
            this.WindowState = System.Windows.WindowState.Minimized;
        }
        private void imgLogin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Input is trimmed before the check, so a value of only spaces counts as empty and
            // login stops with a dialog.
            if (string.IsNullOrWhiteSpace(TxbUserName.Text.Trim()))
            {
                MessageWindow messageWindow = new MessageWindow("用户名不能为空！");
                messageWindow.ShowDialog();
                return;
            }
            if (string.IsNullOrWhiteSpace(TxbPassword.Password.Trim()))
            {
                MessageWindow messageWindow = new MessageWindow("密码不能为空！");
                messageWindow.ShowDialog();
                return;
            }
            // The trimmed name and password are sent. A positive Status counts as success and
            // doubles as the user id; zero or negative falls to the error branch.
            var model=WeChatPc.Util.NetService.Login(TxbUserName.Text.Trim(), TxbPassword.Password.Trim());
            if (model.Status>0)
            {
                UtilHelper.UserName = TxbUserName.Text.Trim();
                UtilHelper.UserId = model.Status;

                LocalAccount acc = new LocalAccount();
                acc.UserName = EcanSecurity.simple_Encode(TxbUserName.Text.Trim());
                // IsChecked is a nullable bool, so both unchecked and null save the encoded empty
                // string instead of the password. The user name is saved either way.
                if (chkRemberUser.IsChecked==true)
                {
                    acc.Password = EcanSecurity.simple_Encode(TxbPassword.Password.Trim());
                }
                else
                {
                     acc.Password = EcanSecurity.simple_Encode("");
                }
                var jsonStr = JsonConvert.SerializeObject(acc);
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "user.txt");
                // A failed write is swallowed, so login still completes without saving the
                // account.
                try
                {
                    File.WriteAllText(path, jsonStr);
                }
                catch (Exception)
                {

                }

                this.Close();
            }
            else
            {
                // On failure the window stays open and shows the server's Message.
                MessageWindow messageWindow = new MessageWindow(model.Message);
                messageWindow.ShowDialog();
            }
        }

        private void imgLogin_MouseEnter(object sender, MouseEventArgs e)
        {
            imgLogin.Source = new BitmapImage(new Uri(@"/WeChatPc;component/CoommFile/Login/Login.png", UriKind.Relative));
        }

        private void imgLogin_MouseLeave(object sender, MouseEventArgs e)
        {
            imgLogin.Source = new BitmapImage(new Uri(@"/WeChatPc;component/CoommFile/Login/Login_1.png", UriKind.Relative));
        }

        private void TxbRegister_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The register window is shown before this one closes, and closing still runs
            // DazzleWindow_Closed.
            RegisterWindow registerWindow = new RegisterWindow();
            registerWindow.Show();
            this.Close();
        }

        private void TxbRegister_MouseEnter(object sender, MouseEventArgs e)
        {
            // Any existing underline entries are removed before adding, so repeated hovers don't
            // stack underlines. MouseLeave reuses the same loop on its own to clear them.
            foreach (var item in TextDecorations.Underline)
            {
                TxbRegister.TextDecorations.Remove(item);
            }
            TxbRegister.TextDecorations.Add(TextDecorations.Underline);
        }

        private void TxbRegister_MouseLeave(object sender, MouseEventArgs e)
        {
            foreach (var item in TextDecorations.Underline)
            {
                TxbRegister.TextDecorations.Remove(item);
            }
        }

        private void DazzleWindow_Closed(object sender, EventArgs e)
        {
            // This runs however the window closes, whether by login, the close button, or the
            // switch to register.
            UtilHelper.MainForm.SetTxbTipDetail(true);
            UtilHelper.LoginWindows = null;
        }

        private void TxbPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Null is passed as the event args; the login handler never reads them.
                imgLogin_MouseDown(sender, null);
            }

        }

        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The window is centred on the main form. For example, with the main Left at 100, main
            // Width 800 and this Width 400, Left = 100 + 400 - 200 = 300.
            this.Left = UtilHelper.MainForm.Left + UtilHelper.MainForm.Width / 2 - this.Width / 2;
            this.Top = UtilHelper.MainForm.Top + UtilHelper.MainForm.Height / 2 - this.Height / 2;
            try
            {
                // A missing file, bad JSON or a null result throws, is caught, and leaves the
                // fields as they are.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "user.txt");
                string jsonStr = File.ReadAllText(path);
                var acc = JsonConvert.DeserializeObject<LocalAccount>(jsonStr);
                TxbUserName.Text = EcanSecurity.simple_Decode(acc.UserName);
                // If "remember" was off at the last login, this decodes the saved empty string, so
                // the password box stays blank.
                TxbPassword.Password = EcanSecurity.simple_Decode(acc.Password);
            }
            catch (Exception)
            {

            }
        }

    }
}
