/*
 * Registers a new account. The user name, password and confirmation boxes get live length and
 * match hints as they change. A click on imgLogin, or Enter in the confirmation box, reruns every
 * check, builds a Util.Account from the trimmed values and sends it through
 * Util.NetService.Register. The reply's Message is shown in a modal MessageWindow, and a nonzero
 * Status is stored as Util.UtilHelper.UserId with the user name before the window closes. The
 * TxbLogin link hands over to a login window tracked in Util.UtilHelper.LoginWindows, and closing
 * by any route calls back into Util.UtilHelper.MainForm.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WeChatPc
{
    /// <summary>
    /// Interaction logic for registerwindow.xaml
    /// </summary>
    public partial class RegisterWindow : Controls.DazzleWindow
    {
        public RegisterWindow()
        {
            InitializeComponent();
        }

        private void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
        }

        private void BtnRegister_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The close and minimize icons swap between idle, hover and pressed bitmaps, as in the
        /// other Dazzle windows.
        /// </summary>
        private void BtnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            BtnClose.Source = new BitmapImage(new Uri(@"CoommFile\关闭.png", UriKind.Relative));
        }

        private void BtnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            BtnClose.Source = new BitmapImage(new Uri(@"CoommFile\关闭-1.png", UriKind.Relative));
        }

        private void BtnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            BtnClose.Source = new BitmapImage(new Uri(@"CoommFile\关闭-2.png", UriKind.Relative));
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
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// isnext starts true and each failed check clears it. All checks run before the early
        /// return, so every label shows its result, not just the first failure.
        /// </summary>
        private void imgLogin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            bool isnext = true;
            // Every length satisfies this test, so the grey 6-12 hint is written each time. The
            // red checks below overwrite it when the length is out of range. For example, a
            // 4-character name gets the grey hint, then the too-short message in red, and isnext
            // becomes false.
            if (TxbUserName.Text.Trim().Length == 0
                || TxbUserName.Text.Trim().Length <= 12
                || TxbUserName.Text.Trim().Length >= 6)
            {
                labUserValidate.Content = "长度需要6-12位！";
                labUserValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));
            }            
            if (TxbUserName.Text.Trim().Length < 6)
            {
                labUserValidate.Content = "长度不足6位！";
                labUserValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                isnext = false;
            }            
            if (TxbUserName.Text.Trim().Length > 12)
            {
                labUserValidate.Content = "长度超过12位！";
                labUserValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                isnext = false;
            }
            // The password follows the same pattern as the user name: grey hint first, then a red
            // override with isnext cleared for fewer than 6 or more than 12 trimmed characters.
            if (TxbPassword.Password.Trim().Length == 0
                || TxbPassword.Password.Trim().Length <= 12
                || TxbPassword.Password.Trim().Length >= 6)
            {
                labPasswordValidate.Content = "长度需要6-12位！";
                labPasswordValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));
            }            
            if (TxbPassword.Password.Trim().Length < 6)
            {
                labPasswordValidate.Content = "长度不足6位！";
                labPasswordValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                isnext = false;
            }            
            if (TxbPassword.Password.Trim().Length > 12)
            {
                labPasswordValidate.Content = "长度超过12位！";
                labPasswordValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                isnext = false;
            }            
            // The confirmation box has only a lower bound. The match check below runs last, so its
            // text replaces any too-short message in both branches. Only the color differs: red
            // for a mismatch, grey for a match.
            if (TxbConPassword.Password.Trim().Length < 6)
            {
                labConPasswordValidation.Content = "长度不足6位！";
                labConPasswordValidation.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                isnext = false;
            }
            if (TxbConPassword.Password.Trim() != TxbPassword.Password.Trim())
            {
                labConPasswordValidation.Content = "需要和密码一致！";
                labConPasswordValidation.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                isnext = false;
            }
            else
            {
                labConPasswordValidation.Content = "需要和密码一致！";
                labConPasswordValidation.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));
            }
            // Any failed check stops here, before anything is sent, and leaves the labels as set
            // above.
            if (!isnext) { return; }
            Util.Account account = new Util.Account();
            // The fields are sent trimmed, as their lengths and the match were checked.
            account.UserName = TxbUserName.Text.Trim();
            account.Password = TxbPassword.Password.Trim();
            // CreateTime and LastLogin both take the local time of submission. IsEnable, Phone,
            // PlatformToken and ProductId are sent as these fixed values.
            account.CreateTime = DateTime.Now;
            account.IsEnable = 0;
            account.LastLogin = DateTime.Now;
            account.Phone = "";
            account.PlatformToken = "";
            account.ProductId = 11;
            // The call runs on the UI thread, and its Message is shown modally whatever the
            // outcome. ShowDialog blocks until the message window is closed, so the checks below
            // wait for it.
            Util.MessageModel messageModel = Util.NetService.Register(account);
            MessageWindow win = new MessageWindow(messageModel.Message);
            win.ShowDialog();
            // Status 0 means failure: UserId is reset to 0 and this window stays open for another
            // try. Any other Status is taken as the new user's id, the name is stored, and Close
            // then triggers DazzleWindow_Closed.
            if (messageModel.Status == 0)
            {
                Util.UtilHelper.UserId = 0;
                return;
            }
            else
            {
                Util.UtilHelper.UserName = TxbUserName.Text.Trim();
                Util.UtilHelper.UserId = messageModel.Status;
            }
            Close();
        }

        private void imgLogin_MouseEnter(object sender, MouseEventArgs e)
        {
            imgLogin.Source = new BitmapImage(new Uri(@"/WeChatPc;component/CoommFile/Register/ImgReg_1.png", UriKind.Relative));
        }

        private void imgLogin_MouseLeave(object sender, MouseEventArgs e)
        {
            imgLogin.Source = new BitmapImage(new Uri(@"/WeChatPc;component/CoommFile/Register/ImgReg.png", UriKind.Relative));
        }
        private void TxbLogin_MouseLeave(object sender, MouseEventArgs e)
        {
            // Removes each entry of the shared underline collection from the link's decorations,
            // undoing what MouseEnter adds.
            foreach (System.Windows.TextDecoration textDecoration in System.Windows.TextDecorations.Underline)
            {
                TxbLogin.TextDecorations.Remove(textDecoration);
            }
        }

        private void TxbLogin_MouseEnter(object sender, MouseEventArgs e)
        {
            // Clears the underline entries before adding them again, so the link shows one
            // underline only while the pointer is over it.
            foreach (System.Windows.TextDecoration textDecoration in System.Windows.TextDecorations.Underline)
            {
                TxbLogin.TextDecorations.Remove(textDecoration);
            }
            TxbLogin.TextDecorations.Add(System.Windows.TextDecorations.Underline);
        }


        private void TxbLogin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // An existing login window in LoginWindows is only set back to Normal state rather
            // than created again. Otherwise a new one is created and recorded there. This window
            // closes in both cases.
            if (WeChatPc.Util.UtilHelper.LoginWindows != null)
            {
                WeChatPc.Util.UtilHelper.LoginWindows.WindowState = WindowState.Normal;
            }
            else
            {
                LoginWindow win = new LoginWindow();
                Util.UtilHelper.LoginWindows = win;
                win.Show();
            }
            Close();
        }

        private void TxbConPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter in the confirmation box runs the full submit. The null event argument is
                // never read by imgLogin_MouseDown.
                this.imgLogin_MouseDown(sender, null);
            }
        }

        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Same centering over MainForm as the path setting window.
            Left = Util.UtilHelper.MainForm.Left + Util.UtilHelper.MainForm.Width / 2 - this.Width / 2;
            Top = Util.UtilHelper.MainForm.Top + Util.UtilHelper.MainForm.Height / 2 - this.Height / 2;
        }

        private void DazzleWindow_Closed(object sender, EventArgs e)
        {
            // Runs on every close: after a successful registration, the close icon, or the switch
            // to login.
            Util.UtilHelper.MainForm.SetTxbTipDetail(true);
        }

        /// <summary>
        /// Live hint for the user name. It repeats the submit checks on the trimmed text but never
        /// blocks submission, because imgLogin_MouseDown checks again itself.
        /// </summary>
        private void TxbUserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (TxbUserName.Text.Trim().Length == 0
                || TxbUserName.Text.Trim().Length <= 12
                || TxbUserName.Text.Trim().Length >= 6)
            {
                labUserValidate.Content = "长度需要6-12位！";
                labUserValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));
            }
            if (TxbUserName.Text.Trim().Length < 6)
                {
                    labUserValidate.Content = "长度不足6位！";
                    labUserValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                }            
            if (TxbUserName.Text.Trim().Length > 12)
            {
                labUserValidate.Content = "长度超过12位！";
                labUserValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
            }
        }

        /// <summary>
        /// Live hint for the password, following the same rules as the user name hint.
        /// </summary>
        private void TxbPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (TxbPassword.Password.Trim().Length == 0
                || TxbPassword.Password.Trim().Length <= 12
                || TxbPassword.Password.Trim().Length >= 6)
            {
                labPasswordValidate.Content = "长度需要6-12位！";
                labPasswordValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));
            }
            if (TxbPassword.Password.Trim().Length < 6)
            {
                labPasswordValidate.Content = "长度不足6位！";
                labPasswordValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
            }            
            if (TxbPassword.Password.Trim().Length > 12)
            {
                labPasswordValidate.Content = "长度超过12位！";
                labPasswordValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
            }
        }

        /// <summary>
        /// An empty box resets the grey match hint. Otherwise only the color changes and the text
        /// stays as last set, which may be the too-short message left by a submit. This runs only
        /// when the confirmation box changes, so editing the password afterwards does not recolor
        /// it.
        /// </summary>
        private void TxbConPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (TxbConPassword.Password.Trim().Length == 0)
            {
                labConPasswordValidation.Content = "需要和密码一致！";
                labConPasswordValidation.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));
            }
            else
            {
                if (TxbConPassword.Password.Trim() != TxbPassword.Password.Trim())
                {
                    labConPasswordValidation.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                }
                else
                {
                    labConPasswordValidation.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));
                }
            }
        }
    }
}
