/*
 * Dialog for entering an F code: the trimmed text of TxbFCode is sent as an order through
 * Util.NetService.AddOrderWithFCode, and the server's message is shown in a modal MessageWindow.
 * The text box shows a gray placeholder string that the focus handlers swap in and out, and the
 * submit check rejects that same literal, so all three places must stay in step. The close,
 * minimize and save images change picture on hover and press. When loaded, the window centres
 * itself on Util.UtilHelper.MainForm.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace WeChatPc
{
    /// <summary>
    /// FCodeWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FCodeWindow
    {
        public FCodeWindow()
        {
            InitializeComponent();
        }

       
        /// <summary>
        /// The close button cycles through three images: the normal one on leave, the hover one on
        /// enter and the pressed one on mouse down.
        /// </summary>
        private void BtnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            this.BtnClose.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("CoommFile\\关闭.png", UriKind.Relative));
        }

        private void BtnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            this.BtnClose.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("CoommFile\\关闭-1.png", UriKind.Relative));
        }

        private void BtnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.BtnClose.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("CoommFile\\关闭-2.png", UriKind.Relative));
            this.Close();
        }

        private void BtnMin_MouseEnter(object sender, MouseEventArgs e)
        {
            this.BtnMin.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("CoommFile\\缩小-1.png", UriKind.Relative));
        }

        private void BtnMin_MouseLeave(object sender, MouseEventArgs e)
        {
            this.BtnMin.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("CoommFile\\缩小.png", UriKind.Relative));
        }

        private void BtnMin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.BtnMin.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("CoommFile\\缩小-2.png", UriKind.Relative));
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        private void FSaveImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //验证是否验证为空
            if (!(!string.IsNullOrWhiteSpace(TxbFCode.Text.Trim()) && TxbFCode.Text != "请输入F码"))
            {
                // Reached when the trimmed text is blank or still equals the placeholder, for
                // example when save is clicked without typing anything.
                MessageWindow messWindow = new MessageWindow("F码不能为空！");
                messWindow.ShowDialog();
            }
            else
            {
                // The same trimmed code fills both FCode and OrderNum. The order is fixed at count
                // 1 and price 0 with an empty inner order number, and Imei carries the processor
                // ID from MachineCode.GetCpuInfo.
                Util.FCodeRequestModel fcodeRequest = new Util.FCodeRequestModel();
                fcodeRequest.UserId = Util.UtilHelper.UserId;
                fcodeRequest.FCode = this.TxbFCode.Text.Trim();
                fcodeRequest.Imei = Util.MachineCode.GetCpuInfo();
                fcodeRequest.InnerOrderNum = "";
                fcodeRequest.OrderCount = 1;
                fcodeRequest.OrderNum = this.TxbFCode.Text.Trim();
                fcodeRequest.OrderPrice = 0;




                var fResult = Util.NetService.AddOrderWithFCode(fcodeRequest);
                // Any nonzero Status counts as activation and makes the main window update its tip
                // detail. A zero Status leaves the main window unchanged.
                if (fResult.Status != 0)
                {
                    //激活成功，则更新测试代码标识
                    Util.UtilHelper.MainForm.SetTxbTipDetail(true);
                }

                // The server's message is shown for both outcomes.
                MessageWindow messWindow = new MessageWindow(fResult.Message);
                messWindow.ShowDialog();
            }


        }

        private void FSaveImage_MouseEnter(object sender, MouseEventArgs e)
        {
            this.FSaveImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/WeChatPc;component/CoommFile/FCode/Save.png", UriKind.Relative));
        }

        private void FSaveImage_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the normal save image only when the sender's current Source is set.
            Image tmpImg = sender as Image;
            if (tmpImg.Source != null)
            {
                this.FSaveImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/WeChatPc;component/CoommFile/FCode/Save_1.png", UriKind.Relative));
            }
        }

        /// <summary>
        /// Centres this window on the main form. For a main form at Left 100 that is 800 wide, and
        /// this window 400 wide, Left becomes 100 + 400 - 200 = 300. Top is worked out the same way
        /// from the heights.
        /// </summary>
        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //设置74位置与启动窗口的中心一样
            this.Left = WeChatPc.Util.UtilHelper.MainForm.Left + (WeChatPc.Util.UtilHelper.MainForm.Width / 2.0) - (this.Width / 2.0);
            this.Top = WeChatPc.Util.UtilHelper.MainForm.Top + (WeChatPc.Util.UtilHelper.MainForm.Height / 2.0) - (this.Height / 2.0);
        }

        private void TxbFCode_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clears the box only while the placeholder is showing, so real input is kept when
            // focus returns.
            if (this.TxbFCode.Text == "请输入F码")
            {
                this.TxbFCode.Text = "";
                this.TxbFCode.Foreground = System.Windows.Media.Brushes.Black;
            }
        }

        private void TxbFCode_LostFocus(object sender, RoutedEventArgs e)
        {
            // Puts the gray placeholder back when the box is left empty or holds only whitespace.
            // This is the text the submit check treats as no input.
            if (string.IsNullOrWhiteSpace(this.TxbFCode.Text))
            {
                this.TxbFCode.Text = "请输入F码";
                this.TxbFCode.Foreground = System.Windows.Media.Brushes.DarkGray;
            }
        }

    }
}
