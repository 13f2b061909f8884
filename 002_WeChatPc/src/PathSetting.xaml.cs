/*
 * A WPF dialog that lets the user view, pick and store a file path held in the application
 * settings. On load it centers itself over UtilHelper.MainForm and fills TextBlockOne from
 * Settings.Default.WeChat_Path. The change button opens a file picker that only replaces the
 * displayed text. Nothing is written until the save button copies that text back into the settings
 * and saves them. The other handlers swap button images for the hover, leave and pressed states,
 * and close or minimize the window.
 */
namespace WeChatPc
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using WeChatPc.Controls;
    using WeChatPc.Properties;
    using WeChatPc.Util;

    public partial class PathSetting : DazzleWindow
    {
        public PathSetting()
        {
            this.InitializeComponent();
        }

        private void BtnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the button restores its normal image, while entering and pressing swap in
            // the hover and pressed variants, each loaded by relative path.
            BtnClose.Source = new BitmapImage(new Uri("CoommFile\\关闭.png", UriKind.Relative));
        }

        private void BtnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            BtnClose.Source = new BitmapImage(new Uri("CoommFile\\关闭-1.png", UriKind.Relative));
        }

        private void BtnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            BtnClose.Source = new BitmapImage(new Uri("CoommFile\\关闭-2.png", UriKind.Relative));
            // Closing here discards any path that was picked but not saved.
            this.Close();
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

        private void imgSave_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The text is stored as is, so an empty box stores an empty path. Save() keeps the
            // value after the application exits.
            Settings.Default.WeChat_Path = this.TextBlockOne.Text;
            Settings.Default.Save();
            this.Close();

        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // The box is refilled from the stored setting each time the grid loads, so an earlier
            // pick that was never saved is not shown.
            this.TextBlockOne.Text = Settings.Default.WeChat_Path;
        }

        private void imgSave_MouseEnter(object sender, MouseEventArgs e)
        {
            imgSave.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/PathSetting/Save_1.png", UriKind.Relative));
        }

        private void imgSave_MouseLeave(object sender, MouseEventArgs e)
        {
            Image image = sender as Image;
            if (image != null)
            {
                imgSave.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/PathSetting/Save.png", UriKind.Relative));
            }
        }

        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Centers this window on the main window. For example, with a main Left of 100 and
            // Width of 800 and an own Width of 400, Left = 100 + 400 - 200 = 300. MainForm must be
            // set before this window loads.
            Left = UtilHelper.MainForm.Left + UtilHelper.MainForm.Width / 2 - Width / 2;
            Top = UtilHelper.MainForm.Top + UtilHelper.MainForm.Height / 2 - Height / 2;
        }

        private void imgChange_MouseEnter(object sender, MouseEventArgs e)
        {
            imgChange.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/PathSetting/Change_1.png", UriKind.Relative));
        }

        private void imgChange_MouseLeave(object sender, MouseEventArgs e)
        {
            Image image = sender as Image;
            if (image != null)
            {
                imgChange.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/PathSetting/Change.png", UriKind.Relative));
            }
        }

        private void imgChange_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            var result=dialog.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true updates the text, so
            // cancelling keeps the current path.
            if (result != null && result.Value)
            {
                this.TextBlockOne.Text = dialog.FileName;
            }
        }
    }
}
