/*
 * Purchase window for more WeChat instances. The constructor builds the payment SDK configuration,
 * refreshes the instance limit from the server and shows how many instances are used and left. The
 * confirm handler checks the typed quantity, then shows the reply from PayHelp_1.Alipay in the tip
 * text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using ThoughtWorks.QRCode.Codec;
using WeChatPc.Controls;
using WeChatPc.Properties;
using WeChatPc.Util;
using Alipay;
using Alipay.AopRes.Request;
using Alipay.AopRes.Response;
using static WeChatPc.Util.PayHelp_1;

namespace WeChatPc
{
    /// <summary>
    /// AliPayWindows.xaml 的交互逻辑
    /// </summary>
    public partial class AliPayWindows : DazzleWindow
    {
        public AliPayWindows()
        {
            InitializeComponent();

            // Config() runs once per window, before the confirm handler can call PayHelp_1.Alipay.
            PayHelp_1.Config_AopSDK Config = new PayHelp_1.Config_AopSDK();
            Config.Config();

            TxbMakeSum.Text = "1元/个";
            // Passing true queries the server, so RemoteMaxWeChat is fresh before the text below
            // reads it; the middle figure is derived, e.g. limit 5 with 2 left shows 3 opened.
            int CurrentMaxWeChat = UtilHelper.GetCurrentMaxWeChat(true);
            this.txbTipDetail.Text = string.Format("您的授权码可开启微信分身{0}个，已打开分身{1}个，还可以打开分身{2}个。", UtilHelper.RemoteMaxWeChat, UtilHelper.RemoteMaxWeChat - CurrentMaxWeChat, CurrentMaxWeChat);
            Output();
        }

        private void DazzleWindow_Closed(object sender, EventArgs e)
        {

        }

        private void sure_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(TxbDownSum.Text))
            {
                new TipWindow("请输入购买数量。").ShowDialog();
                return;
            }
            if (!Common.IsNumeric(TxbDownSum.Text.Trim()))
            {
                new TipWindow("请输入正确的数量格式。").ShowDialog();
                return;
            }
            int num = int.Parse(TxbDownSum.Text.Trim());
            // Zero and negative counts get a tip and no payment request is made.
            if (num <= 0)
            {
                new TipWindow("最少需要开1个。").ShowDialog();
            }
            else
            {
                // The second argument is built from the saved user id and the limit after
                // purchase, the current limit plus num.
                string alipayReturn = PayHelp_1.Alipay(num, Settings.Default.USERNAME_ID + (UtilHelper.RemoteMaxWeChat+ num)) ;
                // A null or empty reply counts as a failed request; any other reply replaces the
                // tip text as it is.
                if ((alipayReturn == null) || alipayReturn.Equals("", StringComparison.CurrentCultureIgnoreCase))
                {
                    new TipWindow("请求失败，请稍后再试。").ShowDialog();
                }
                else
                {
                    txbTipDetail.Text = alipayReturn;
                }
                return;
            }
        }

        public void Output()
        {

        }
    }
}
