/*
 * Lets the user submit a code typed into TxbFCode as an order through
 * NetService.AddOrderWithFCode, then shows the returned message in a modal MessageWindow. The text
 * box shows placeholder text: the focus handlers swap it out and back in, and the submit handler
 * treats that exact text as empty. On load the window centres itself over UtilHelper.MainForm, so
 * that form must be set by then.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WeChatPc.Util;


namespace WeChatPc
{
    /// <summary>
    /// FCodeWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FCodeWindow : Controls.DazzleWindow
    {
        public FCodeWindow()
        {
            InitializeComponent();
        }
        //关闭
        private void BtnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            // Each image control has three states: leaving restores the normal file, entering
            // shows the "-1" file, and pressing shows the "-2" file.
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
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        private void FSaveImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Trimming rejects whitespace-only input, and the placeholder comparison rejects the
            // text restored by TxbFCode_LostFocus or never cleared by focus, so the placeholder is
            // never sent as a code.
            if (string.IsNullOrWhiteSpace(TxbFCode.Text.Trim())|| TxbFCode.Text =="请输入F码")
            {
                MessageWindow messageWindowF = new MessageWindow("F码不能为空！");
                messageWindowF.ShowDialog();
                return;
            }

            // The trimmed code is sent as both FCode and OrderNum, the order is fixed at one unit
            // with price 0 and an empty InnerOrderNum, and Imei is filled from this machine's CPU
            // information.
            FCodeRequestModel requestModel = new FCodeRequestModel();
            requestModel.UserId = UtilHelper.UserId;
            requestModel.FCode = TxbFCode.Text.Trim();
            requestModel.Imei = MachineCode.GetCpuInfo();
            requestModel.InnerOrderNum = "";
            requestModel.OrderCount = 1;
            requestModel.OrderNum = TxbFCode.Text.Trim();
            requestModel.OrderPrice = 0;
            MessageModel messageModel = NetService.AddOrderWithFCode(requestModel);
            // Any non-zero Status makes the main window call SetTxbTipDetail(true); the returned
            // message is shown in both cases.
            if (messageModel.Status != 0)
            {
                UtilHelper.MainForm.SetTxbTipDetail(true);
            }
            MessageWindow messageWindow = new MessageWindow(messageModel.Message);
            messageWindow.ShowDialog();
        }

        private void FSaveImage_MouseEnter(object sender, MouseEventArgs e)
        {
            FSaveImage.Source = new BitmapImage(new Uri(@"/WeChatPc;component/CoommFile/FCode/Save.png", UriKind.Relative));
        }

        private void FSaveImage_MouseLeave(object sender, MouseEventArgs e)
        {
            // The new source is always applied to FSaveImage, whatever control sent the event.
            Image image = sender as Image; //触发改变的Image控件 
            if (image.Source != null)
            {
                FSaveImage.Source = new BitmapImage(new Uri(@"/WeChatPc;component/CoommFile/FCode/Save_1.png", UriKind.Relative));
            }
        }

        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Centres over the main window, e.g. MainForm Left 100 and Width 800 with this Width
            // 400 gives Left = 100 + 400 - 200 = 300; Top is worked out the same way from the
            // heights.
            this.Left = UtilHelper.MainForm.Left + UtilHelper.MainForm.Width / 2 - this.Width / 2;
            this.Top = UtilHelper.MainForm.Top + UtilHelper.MainForm.Height / 2 - this.Height / 2;
        }

        private void TxbFCode_GotFocus(object sender, RoutedEventArgs e)
        {
            // Only the exact placeholder is cleared, so text the user typed stays when the box
            // gets focus again; the brush changes to black for real input.
            if (TxbFCode.Text == "请输入F码")
            {
                TxbFCode.Text = "";
                TxbFCode.Foreground = Brushes.Black;
            }
        }

        private void TxbFCode_LostFocus(object sender, RoutedEventArgs e)
        {
            // Empty or whitespace-only text is replaced by the dark grey placeholder, which
            // FSaveImage_MouseDown then rejects.
            if (string.IsNullOrWhiteSpace(TxbFCode.Text))
            {
                TxbFCode.Text = "请输入F码";
                TxbFCode.Foreground = Brushes.DarkGray;
            }
        }
    }
}
