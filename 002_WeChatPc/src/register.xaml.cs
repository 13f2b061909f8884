/*
 * Registration dialog that checks the user name, password and confirmation as the user types, and
 * on submit builds an Account and sends it through NetService.Register. Results are shown by
 * rewriting three labels, in grey for a hint and red for an error. The submit handler repeats the
 * per-field checks so it can also collect a single success flag. The window centres itself on
 * UtilHelper.MainForm when loaded and calls back into that form when closed. It shares the
 * registered user name and id, and the login window, through UtilHelper static members.
 */
using Aop.Api.Util;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WeChatPc.Util;

namespace WeChatPc
{
    /// <summary>
    /// RegisterWindow.xaml 的交互逻辑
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

        private void BtnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hover-out shows the idle picture; the Enter and Down handlers show the hover and
            // pressed pictures.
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
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Submit handler, also reached from Enter in the confirmation box with a null event
        /// argument, which it never reads. isSuccess starts true and any failing check clears it.
        /// Every check runs before the early return, so all labels reflect the current input at
        /// once.
        /// </summary>
        private void imgLogin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            bool isSuccess = true;
            // Every length is either at most 12 or at least 6, so this branch runs each time and
            // resets the label to the grey hint. The two checks below then overwrite it in red.
            // Example: "abc" (3 characters) first gets the grey hint, then the red "too short"
            // text.
            if (TxbUserName.Text.Trim().Length == 0 || TxbUserName.Text.Trim().Length <= 12 || TxbUserName.Text.Trim().Length >= 6)
            {
                this.labUserValidate.Content = "长度需要6-12位！";
                this.labUserValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));
            }
            if (TxbUserName.Text.Trim().Length < 6)
            {
                this.labUserValidate.Content = "长度不足6位！";
                this.labUserValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                isSuccess = false;
            }
            if (TxbUserName.Text.Trim().Length > 12)
            {
                this.labUserValidate.Content = "长度超过12位！";
                this.labUserValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                isSuccess = false;
            }

            // Same hint-then-override sequence as for the user name, applied to the trimmed
            // password.
            if (TxbPassword.Password.Trim().Length == 0 || TxbPassword.Password.Trim().Length <= 12 || TxbPassword.Password.Trim().Length >= 6)
            {

                this.labPasswordValidate.Content = "长度需要6-12位！";
                this.labPasswordValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));

            }
            if (TxbPassword.Password.Trim().Length < 6)
            {
                this.labPasswordValidate.Content = "长度不足6位！";
                this.labPasswordValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                isSuccess = false;
            }
            if (TxbPassword.Password.Trim().Length > 12)
            {

                this.labPasswordValidate.Content = "长度超过12位！";
                this.labPasswordValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                isSuccess = false;
            }

            // The confirmation is only checked for minimum length. The match test below runs
            // regardless, so a short, mismatched entry ends with the mismatch message, which
            // overwrites the short one.
            if (TxbConPassword.Password.Trim().Length < 6)
            {
                this.labConPasswordValidation.Content = "长度不足6位！";
                this.labConPasswordValidation.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                isSuccess = false;
            }
            // The values are compared after trimming, so "secret1 " and "secret1" count as equal.
            // A match turns the label grey but keeps the same text.
            if (TxbConPassword.Password.Trim() != TxbPassword.Password.Trim())
            {

                this.labConPasswordValidation.Content = "需要和密码一致！";
                this.labConPasswordValidation.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                isSuccess = false;
            }
            else
            {
                this.labConPasswordValidation.Content = "需要和密码一致！";
                this.labConPasswordValidation.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));
            }
            if (!isSuccess)
            {
                return;
            }
            // The account is filled from the trimmed inputs. IsEnable, ProductId and the empty
            // Phone and PlatformToken are fixed values, and CreateTime and LastLogin both take the
            // local time of submission.
            Account account = new Account();
            account.UserName = TxbUserName.Text.Trim();
            account.Password = TxbPassword.Password.Trim();
            account.CreateTime = DateTime.Now;
            account.IsEnable = 0;
            account.LastLogin = DateTime.Now;
            account.Phone = "";
            account.PlatformToken = "";
            account.ProductId = 11;
            // The server reply is shown in a modal MessageWindow before it is acted on, so nothing
            // below runs until that message is dismissed.
            var status = NetService.Register(account);

            MessageWindow form = new MessageWindow(status.Message);
            form.ShowDialog();

            // Status doubles as a result code. A value of 0 sets UserId to 0 and leaves the form
            // open for another try. Any other value is taken as the new user's id, stored with the
            // name in UtilHelper, and the dialog closes.
            if (status.Status == 0)
            {
                UtilHelper.UserId = 0;
            }
            else
            {
                UtilHelper.UserName = this.TxbUserName.Text.Trim();
                UtilHelper.UserId = status.Status;
                this.Close();
            }
        }

        private void imgLogin_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover image for the submit picture, loaded as a component resource of the WeChatPc
            // assembly.
            imgLogin.Source = new BitmapImage(new Uri(@"/WeChatPc;component/CoommFile/Register/ImgReg_1.png", UriKind.Relative));
        }

        private void imgLogin_MouseLeave(object sender, MouseEventArgs e)
        {
            imgLogin.Source = new BitmapImage(new Uri(@"/WeChatPc;component/CoommFile/Register/ImgReg.png", UriKind.Relative));
        }

        private void TxbLogin_MouseLeave(object sender, MouseEventArgs e)
        {
            // Removes each decoration of the standard underline from the link text, undoing what
            // the enter handler adds.
            foreach (TextDecoration item in TextDecorations.Underline)
            {
                TxbLogin.TextDecorations.Remove(item);
            }
        }

        private void TxbLogin_MouseEnter(object sender, MouseEventArgs e)
        {
            foreach (TextDecoration item in TextDecorations.Underline)
            {
                TxbLogin.TextDecorations.Remove(item);
            }
            // Removing first keeps repeated mouse entries from stacking several underlines on the
            // link.
            TxbLogin.TextDecorations.Add(TextDecorations.Underline);
        }

        private void TxbLogin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only one login window is kept in UtilHelper.LoginWindows. An existing one is
            // restored to the normal state instead of being created again, and this dialog closes
            // in either case.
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


            this.Close();
        }

        private void TxbConPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the confirmation box submits the form, the same as clicking the submit
            // picture.
            if (e.Key == Key.Enter)
            {
                imgLogin_MouseDown(sender, null);
            }
        }

        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Centres this window over the main form. Example: a main form with Left 100 and Width
            // 800, and this window at Width 400, gives Left = 100 + 400 - 200 = 300. Top is
            // computed the same way from the heights. UtilHelper.MainForm must already be set when
            // this window loads.
            this.Left = UtilHelper.MainForm.Left + UtilHelper.MainForm.Width / 2 - this.Width / 2;
            this.Top = UtilHelper.MainForm.Top + UtilHelper.MainForm.Height / 2 - this.Height / 2;
        }

        private void DazzleWindow_Closed(object sender, EventArgs e)
        {
            // Runs on every close, whether the user registered, cancelled or switched to the login
            // window.
            UtilHelper.MainForm.SetTxbTipDetail(true);

        }

        /// <summary>
        /// Live feedback for the user name. It runs the same checks as submit but keeps no success
        /// flag, so it only updates the label.
        /// </summary>
        private void TxbUserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (TxbUserName.Text.Trim().Length == 0 || TxbUserName.Text.Trim().Length <= 12 || TxbUserName.Text.Trim().Length >= 6)
            {
                this.labUserValidate.Content = "长度需要6-12位！";
                this.labUserValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));
            }
            if (TxbUserName.Text.Trim().Length < 6)
            {
                this.labUserValidate.Content = "长度不足6位！";
                this.labUserValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
            }
            if (TxbUserName.Text.Trim().Length > 12)
            {
                this.labUserValidate.Content = "长度超过12位！";
                this.labUserValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
            }
        }

        /// <summary>
        /// Live feedback for the password, mirroring the user name handler.
        /// </summary>
        private void TxbPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (TxbPassword.Password.Trim().Length == 0 || TxbPassword.Password.Trim().Length <= 12 || TxbPassword.Password.Trim().Length >= 6)
            {
                this.labPasswordValidate.Content = "长度需要6-12位！";
                this.labPasswordValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));
            }
            if (TxbPassword.Password.Trim().Length < 6)
            {
                this.labPasswordValidate.Content = "长度不足6位！";
                this.labPasswordValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
            }
            if (TxbPassword.Password.Trim().Length > 12)
            {
                this.labPasswordValidate.Content = "长度超过12位！";
                this.labPasswordValidate.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
            }
        }

        private void TxbConPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
           
            // An empty confirmation shows the grey hint and skips the match test, so clearing the
            // box removes the red state.
            if (TxbConPassword.Password.Trim().Length == 0)
            {
                this.labConPasswordValidation.Content = "需要和密码一致！";
                this.labConPasswordValidation.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));
                return;
            }
            
           
            // A mismatch only turns the label red and keeps whatever text it already holds. The
            // mismatch message itself is written by the submit handler.
            if (TxbConPassword.Password.Trim() != TxbPassword.Password.Trim())
            {

                this.labConPasswordValidation.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                return;
            }

            // Reached only for a non-empty confirmation that matches the trimmed password.
            this.labConPasswordValidation.Foreground = new SolidColorBrush(Color.FromArgb(255, 76, 76, 76));
        }
    }
}
