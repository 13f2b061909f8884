/*
 * Edits one file path kept in application settings. When the grid loads, the saved value fills
 * TextBlockOne. imgChange replaces that text with a file chosen in a dialog, and imgSave writes
 * the text back to the settings and persists it. Nothing is stored until imgSave is pressed. The
 * close, minimize, save and change images swap bitmaps on hover and press, and the window centers
 * itself over Util.UtilHelper.MainForm when it loads.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace WeChatPc
{
    /// <summary>
    /// PathSetting.xaml 的交互逻辑
    /// </summary>
    public partial class PathSetting : Controls.DazzleWindow
    {
        public PathSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The close icon has three bitmaps: idle here, hover on MouseEnter, pressed on MouseDown.
        /// All are loaded from relative URIs.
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

        /// <summary>
        /// The pressed icon is set first, then the window is minimized rather than closed.
        /// </summary>
        private void BtnMin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            BtnMin.Source = new BitmapImage(new Uri(@"CoommFile\缩小-2.png", UriKind.Relative));
            WindowState = WindowState.Minimized;
        }

        private void imgSave_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Save() persists the assignment. Without it the new path would last only for this run
            // of the program.
            Properties.Settings.Default.WeChat_Path = TextBlockOne.Text;
            Properties.Settings.Default.Save();          
            this.Close();
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts the box at the stored path, so pressing save without choosing a file writes
            // back the same value.
            TextBlockOne.Text = Properties.Settings.Default.WeChat_Path;
        }

        private void imgSave_MouseEnter(object sender, MouseEventArgs e)
        {
            imgSave.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/PathSetting/Save_1.png", UriKind.Relative));
        }

        private void imgSave_MouseLeave(object sender, MouseEventArgs e)
        {
            // The image updated is imgSave whatever the sender is. The cast only makes the swap
            // skip when the sender is not an Image.
            Image img = sender as Image;
            if(img!=null)
            {
                imgSave.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/PathSetting/Save.png", UriKind.Relative));
            }
        }

        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Centers this window over MainForm by subtracting half its own size from the owner's
            // midpoint. For example, MainForm Left 100 and Width 800 with this Width 400 gives 100
            // + 400 - 200 = 300. MainForm must already be set when this window loads.
            Left = Util.UtilHelper.MainForm.Left + Util.UtilHelper.MainForm.Width / 2 - this.Width / 2;
            Top = Util.UtilHelper.MainForm.Top + Util.UtilHelper.MainForm.Height / 2 - this.Height / 2;
        }

        private void imgChange_MouseEnter(object sender, MouseEventArgs e)
        {
            imgChange.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/PathSetting/Change_1.png", UriKind.Relative));
        }

        private void imgChange_MouseLeave(object sender, MouseEventArgs e)
        {
            Image img = sender as Image;
            if (img != null)
            {
                imgChange.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/PathSetting/Change.png", UriKind.Relative));
            }
        }

        private void imgChange_MouseDown(object sender, MouseButtonEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // ShowDialog returns a nullable bool, so a cancel (false) or null leaves the text
            // unchanged. A chosen file only updates the box and is not saved here.
            if (openFileDialog.ShowDialog() == true)
            {
                TextBlockOne.Text = openFileDialog.FileName;
            }
        }
    }
}
