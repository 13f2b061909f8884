/*
 * Sells a chosen number of authorisations through the Alipay face-to-face precreate API. On load,
 * and again whenever the count combo box closes, it builds an order priced at PricePerWeChat times
 * the count and calls tradePrecreate. If that succeeds, it encodes the returned QR string into an
 * image file, shows it, and starts a background thread that queries the trade every 10 seconds. A
 * paid trade is reported to NetService.AddOrder, while a timeout only changes the message. Label
 * and image updates from that thread go through Dispatcher.Invoke, and OrderCount is shared
 * between the UI thread and the polling thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

using System.IO;
using System.Drawing;
using WeChatPc.Util;

using Com.Alipay;
using Com.Alipay.Business;
using Com.Alipay.Domain;
using Com.Alipay.Model;
using ThoughtWorks.QRCode.Codec;
using Aop.Api;
using Newtonsoft.Json.Linq;


namespace WeChatPc
{
    /// <summary>
    /// AliPayWindows.xaml 的交互逻辑
    /// </summary>
    /// 
    public partial class AliPayWindows : WeChatPc.Controls.DazzleWindow
    {

        //F2F当面付的客户端服务

        private readonly IAlipayTradeService serviceClient = F2FBiz.CreateClientInstance(
                         WeChatPc.Util.Config.serverUrl, WeChatPc.Util.Config.appId, WeChatPc.Util.Config.merchant_private_key,
                         WeChatPc.Util.Config.version, WeChatPc.Util.Config.sign_type, WeChatPc.Util.Config.alipay_public_key, WeChatPc.Util.Config.charset);

        #region 页面生成二维码相关方法
        /// <summary>
        /// Set from the combo box selection, then used both for the precreate total and for
        /// AddOrder when payment succeeds, which runs on the polling thread.
        /// </summary>
        private int OrderCount = 0;
        /// <summary>
        /// Keeps TxbCount_DropDownClosed from doing anything before Loaded has run. Loaded sets
        /// this flag and then calls the handler itself, so the initially selected count gets an
        /// order straight away.
        /// </summary>
        private bool isLoad = false;
        public AliPayWindows()
        {
            InitializeComponent();
        }

        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.Left = UtilHelper.MainForm.Left + UtilHelper.MainForm.Width / 2 - this.Width / 2;
            this.Top = UtilHelper.MainForm.Top + UtilHelper.MainForm.Height / 2 - this.Height / 2;
            isLoad = true;
            // The handler ignores its EventArgs, so passing null is harmless.
            TxbCount_DropDownClosed(sender, null);
        }

        /// <summary>
        /// 创建预下单交易的请求内容
        /// </summary>
        /// <returns>交易请求内容的AlipayTradePrecreateContentBuilder对象</returns>
        private AlipayTradePrecreateContentBuilder BuildPrecreateContent()
        {

            //构造当面付统一下单接口对应请求数据的业务Model  
            string out_trade_no = DateTime.Now.ToString("yyyyMMddHHmmss") + "0000" + new Random().Next(1,10000);
            // The out_trade_no above is a 14-digit timestamp, then "0000", then
            // Random.Next(1,10000), which gives 1 to 9999 with no padding, so its length varies.
            // total_amount is price times count: a price of 5 and a count of 3 gives "15".
            // time_expire is one hour from now.
            AlipayTradePrecreateContentBuilder builder = new AlipayTradePrecreateContentBuilder
            {
                out_trade_no = out_trade_no,
                total_amount = (UtilHelper.PricePerWeChat * OrderCount).ToString(),
                undiscountable_amount = "0",
                operator_id = "bridetor",
                subject = "微信多开助手PC端授权",
                time_expire = DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss"),//订单有效时间一个小时
                body = "订单描述",
                store_id = "微信多开助手PC端",
                seller_id = WeChatPc.Util.Config.pid
            };

            List<GoodsInfo> goodsDetail = new List<GoodsInfo>();//这个字段一定要json格式，参数值是list

            // There is a single goods line: the unit price is PricePerWeChat, and quantity is
            // taken from the combo box text.
            GoodsInfo goods1 = new GoodsInfo()
            {
                goods_id = "000001",
                goods_name = "微信多开助手PC端授权码",
                price =UtilHelper.PricePerWeChat.ToString(),
                quantity = TxbCount.Text
            };
            goodsDetail.Add(goods1);
            //关于商品详情，参考 https://doc.open.alipay.com/docs/doc.htm?spm=a219a.7386781.3.2.dgBVYi&treeId=194&articleId=106876&docType=1
            builder.goods_detail = goodsDetail;
            return builder;
        }

        /// <summary>
        /// 预下单后，生成二维码等待用户支付
        /// </summary>
        /// <param name="precreateResult"></param>
        private void DoWaitProcess(AlipayF2FPrecreateResult precreateResult)
        {
            //展示二维码，等待一定时间用于顾客支付
            string qrCode = precreateResult.response.QrCode;

            // Byte mode, the highest error-correction level H, 3 pixels per module and a fixed QR
            // version 8.
            QRCodeEncoder qrCodeEncoder = new QRCodeEncoder();
            qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
            qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H;
            qrCodeEncoder.QRCodeScale = 3;
            qrCodeEncoder.QRCodeVersion = 8;
            Bitmap map2 = qrCodeEncoder.Encode(qrCode, System.Text.Encoding.UTF8);

            // The file name follows the same timestamp-plus-random scheme as the order number.
            // Each successful precreate writes a new JPEG into the application base directory,
            // which is then loaded through an absolute URI.
            string qrname = DateTime.Now.ToString("yyyyMMddHHmmss") + "0000" + new Random().Next(1, 10000) + ".jpg";
            string url = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, qrname);
            map2.Save(url);
            imgQR.Source = new BitmapImage(new Uri(url, UriKind.Absolute));
            //获得商家订单号
            ParameterizedThreadStart parStart = new ParameterizedThreadStart(LoopQuery);
            // Polling runs on a separate thread with OutTradeNo passed as the argument, so the UI
            // handler returns at once. Each successful precreate starts its own thread, and
            // earlier threads are not stopped here.
            Thread thread = new Thread(parStart);
            object m = precreateResult.response.OutTradeNo;
            thread.Start(m);
        }

        /// <summary>
        /// 轮询查询订单状态
        /// </summary>
        /// <param name="o"></param>
        public void LoopQuery(Object o)
        {
            // Holds the most recent query result, which is handed to DoFailedProcess if polling
            // runs out.
            AlipayF2FQueryResult queryResult = new AlipayF2FQueryResult();
            // With 100 attempts spaced 10 seconds apart, the thread gives up after about 1000
            // seconds (around 16.7 minutes), plus the time the queries themselves take.
            int maxQueryRetry = 100;//最大轮询次数
            int queryDelay = 10000;//两次轮询的间隔时间(毫秒)

            String outTradeNo = o.ToString();

            //为安全考虑，我们在轮循的时候设置了一个超时机制，在用户扫码之后
            //我们会查询用户是否扫码成功，如果用户扫码成功我们会得到一个交易的状态。
            //这个状态的意义请参考：https://doc.open.alipay.com/doc2/detail?spm=a219a.7629140.0.0.BQn9IV&treeId=193&articleId=105201&docType=1
            for (int querycount = 1; querycount <= maxQueryRetry; querycount++)
            {
                // The sleep comes before the query, so the first check happens 10 seconds after
                // the QR code is shown.
                Thread.Sleep(queryDelay);
                queryResult = serviceClient.tradeQuery(outTradeNo);

                // Only a SUCCESS status ends polling early. A null result or any other status just
                // leads to another attempt.
                if (queryResult != null && queryResult.Status == ResultEnum.SUCCESS)
                {
                    DoSuccessProcess(queryResult);
                    return;
                }
            }
            //如果轮询超时则取消订单，
            //实际应用中应当考虑订单查询一段时间后，消费者仍然未支付则自动取消交易的规则进行处理
            DoFailedProcess(queryResult);
        }

        /// <summary>
        /// 交易成功的时候
        /// </summary>
        /// <param name="queryResult"></param>
        private void DoSuccessProcess(AlipayF2FQueryResult queryResult)
        {
            // Runs on the polling thread and reads OrderCount at this moment, so it reports
            // whatever count is currently selected, together with both trade numbers and the
            // total.
            WeChatPc.Util.NetService.AddOrder(UtilHelper.UserId, OrderCount, queryResult.response.OutTradeNo, queryResult.response.TradeNo,queryResult.response.TotalAmount);
            ClearImageGrid(Visibility.Hidden, "支付已成功！请前往主页面制作。\r\n" + "订单号:" + queryResult.response.OutTradeNo);
        }

        /// <summary>
        /// 交易失败的时候
        /// </summary>
        /// <param name="queryResult"></param>
        private void DoFailedProcess(AlipayF2FQueryResult queryResult)
        {            
            // The query result is not used. The QR image is reset to the default and the retry
            // message is shown.
            ClearImageGrid(Visibility.Hidden, "扫码支付失败!请重新生成二维码。");
        }
        #endregion

        /// <summary>
        /// Encodes the bitmap into a memory stream. Because of OnLoad, the pixels are decoded
        /// during EndInit, so the stream can be disposed when the using block ends, and Freeze lets
        /// the image be used from other threads.
        /// </summary>
        private BitmapImage BitmapToBitmapImage(Bitmap bitmap)
        {
            BitmapImage bitmapImage = new BitmapImage();
            using (MemoryStream ms = new MemoryStream())
            {
                bitmap.Save(ms, bitmap.RawFormat);
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = ms;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
            }
            return bitmapImage;
        }

        private void btnCreateImage_Click(object sender, RoutedEventArgs e)
        {
            // Only resets the QR image and the prompt. Orders are created from the combo box
            // handler.
            InitImageGrid();
        }

        #region 控制支付二维码控件显示状态
        /// <summary>
        /// 控制显示二维码相关控件
        /// </summary>
        private void InitImageGrid()
        {
            imgQR.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/Buy/DefaultQr.png", UriKind.Relative));
            labMessage.Text = "请先生成二维码!";
        }
        private delegate void VisibilityDelegate(Visibility visibility, String message);

        private void ClearImageGrid(Visibility visibility, string message)
        {
            // Dispatcher.Invoke runs the update synchronously on the UI thread, because these
            // calls come from the polling thread. That thread blocks until the update has
            // finished.
            imgQR.Dispatcher.Invoke(new VisibilityDelegate(ChangeImageGridVisibility), visibility, message);
        }

        private void ChangeImageGridVisibility(Visibility visibility, string message)
        {
            // Only Hidden swaps the image back to the default; any other value changes just the
            // message text.
            if (visibility == Visibility.Hidden)
            {
                imgQR.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/Buy/DefaultQr.png", UriKind.Relative));
            }
            labMessage.Text = message;
        }
        #endregion

        private void Window_Closed(object sender, EventArgs e)
        {
            // Tells the main form to call SetTxbTipDetail(true) once this window has closed.
            UtilHelper.MainForm.SetTxbTipDetail(true);
        }

        private void BtnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            this.BtnClose.Source = new BitmapImage(new Uri(@"CoommFile\关闭.png", UriKind.Relative));
        }

        private void BtnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            this.BtnClose.Source = new BitmapImage(new Uri(@"CoommFile\关闭-1.png", UriKind.Relative));
        }

        private void BtnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.BtnClose.Source = new BitmapImage(new Uri(@"CoommFile\关闭-2.png", UriKind.Relative));
            this.Close();
        }

        private void BtnMin_MouseEnter(object sender, MouseEventArgs e)
        {
            this.BtnMin.Source = new BitmapImage(new Uri(@"CoommFile\缩小-1.png", UriKind.Relative));
        }

        private void BtnMin_MouseLeave(object sender, MouseEventArgs e)
        {
            this.BtnMin.Source = new BitmapImage(new Uri(@"CoommFile\缩小.png", UriKind.Relative));
        }

        private void BtnMin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.BtnMin.Source = new BitmapImage(new Uri(@"CoommFile\缩小-2.png", UriKind.Relative));
            this.WindowState = WindowState.Minimized;
        }

        private void TxbCount_DropDownClosed(object sender, EventArgs e)
        {
            if (!isLoad) return;
            var item =  TxbCount.SelectedItem as ComboBoxItem;
            if (null == item) return;
            // int.Parse expects every combo box item's content to be an integer string; any other
            // content throws here.
            OrderCount = int.Parse(item.Content.ToString());
            AlipayTradePrecreateContentBuilder builder = BuildPrecreateContent();

            // This network call is synchronous and runs on the UI thread.
            AlipayF2FPrecreateResult precreateResult = serviceClient.tradePrecreate(builder);
            String ordermsg = "";
            // SUCCESS shows the QR code and starts polling. FAILED shows the raw response body.
            // UNKNOWN separates a null response (configuration or network) from any other
            // response. Any other status leaves the message empty.
            switch (precreateResult.Status)
            {
                case ResultEnum.SUCCESS:
                    ordermsg = "你选择了" + OrderCount + "个授权，请使用手机支付宝扫描上面的二维码进行支付！";
                    DoWaitProcess(precreateResult);
                    break;
                case ResultEnum.FAILED:
                    ordermsg = ((AopResponse)precreateResult.response).Body;
                    break;
                case ResultEnum.UNKNOWN:
                    if (precreateResult.response == null)
                    {
                        ordermsg = "配置或网络异常，请检查后重试";
                    }
                    else
                    {
                        ordermsg = "系统异常，请更新外部订单后重新发起请求";
                    }
                    break;
                default:
                    break;
            }
            this.labMessage.Text = ordermsg;
        }
    }
}
