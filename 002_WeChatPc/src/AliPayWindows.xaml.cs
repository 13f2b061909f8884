/*
 * Turns a chosen licence count into two payment QR codes: one from an Alipay face-to-face
 * precreate call and one from a WeChat pre-order fetched over HTTP. Loading centres the window,
 * sets isLoad and calls the count handler, which also runs when the count drop-down closes. That
 * handler builds the Alipay request and, only on SUCCESS, draws the Alipay code and then requests
 * the WeChat one. Both codes are encoded to JPEG files in the application directory and shown from
 * there. The query button checks the stored Alipay order number and, on success, reports the order
 * to the server and resets the code image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Aop.Api;
using Com.Alipay;
using Com.Alipay.Business;
using Com.Alipay.Domain;
using Com.Alipay.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ThoughtWorks.QRCode.Codec;
using WeChatPc.Controls;
using WeChatPc.Util;

namespace WeChatPc
{
    /// <summary>
    /// AliPayWindows.xaml 的交互逻辑
    /// </summary>
    public partial class AliPayWindows : DazzleWindow
    {
        /// <summary>
        /// Quantity parsed from the selected drop-down item. It multiplies the unit price in both
        /// payment requests and is sent with the order record. It stays 0 until a selection is
        /// parsed.
        /// </summary>
        private int OrderCount = 0;//购买个数
        /// <summary>
        /// Set by the Loaded handler. Until then the drop-down handler returns at once, so no
        /// payment request is built before the window has loaded.
        /// </summary>
        private bool isLoad = false;
        /// <summary>
        /// 支付宝实例化
        /// [version]版本号固定
        /// [sign_type]签名类型固定
        /// </summary>
        private readonly IAlipayTradeService serviceClient
   = F2FBiz.CreateClientInstance(
Config.serverUrl, Config.appId, Config.merchant_private_key,
Config.version, Config.sign_type, Config.alipay_public_key,
Config.charset);

        /// <summary>
        /// 当前二维码对应的订单id
        /// </summary>
        string alipayOutOrderNumber = "";
        /// <summary>
        /// 微信订单
        /// </summary>
        string weChatOrderNumber = "";


        public AliPayWindows()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 页面加载完成后设置位置，使其显示在父窗口的正中间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DazzleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Left = UtilHelper.MainForm.Left + UtilHelper.MainForm.Width / 2 - this.Width / 2 ;
            Top = UtilHelper.MainForm.Top + UtilHelper.MainForm.Height / 2 - this.Height / 2 ;
            isLoad = true;
            // Calls the drop-down handler directly with a null event argument so that a default
            // selection, if any, produces codes as soon as the window opens. The handler reads
            // neither argument.
            TxbCount_DropDownClosed(sender, null);            
        }


        /// <summary>
        /// 构造支付请求
        /// </summary>
        private AlipayTradePrecreateContentBuilder BuildPrecreateContent()
        {
            string outOrderNumber = "";
            // Fourteen timestamp digits, a literal 0000, then a random number from 1 to 9999 with
            // no padding, so the length ranges from 19 to 22 characters. Two calls in the same
            // second differ only by that random suffix.
            outOrderNumber = DateTime.Now.ToString("yyyyMMddHHmmss") + "0000" + new Random().Next(1, 10000);//订单号生成，需要保证在商户端不重复
            // The total is the unit price times OrderCount, formatted by ToString. time_expire is
            // one hour after the current local time.
            AlipayTradePrecreateContentBuilder builder = new AlipayTradePrecreateContentBuilder()
            {
                out_trade_no = outOrderNumber,
                total_amount = (UtilHelper.PricePerWeChat*OrderCount).ToString(),
                undiscountable_amount = "0",
                operator_id = "示例商户",
                subject = "微信多开助手PC端授权",
                time_expire = DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss"),
                body = "订单描述",
                store_id = "微信多开助手PC端",
                seller_id = Config.pid
            };
            // 商品明细列表，需填写购买商品详细信息。
            List<GoodsInfo> goodsDetailList = new List<GoodsInfo>();
            // The single goods line carries the unit price and takes its quantity from the combo
            // box text, not from OrderCount.
            GoodsInfo goods1 = new GoodsInfo()
            {
                goods_id = "000001",
                goods_name = "微信多开助手PC端授权码",
                price = UtilHelper.PricePerWeChat.ToString(),
                quantity = TxbCount.Text,
            };
            goodsDetailList.Add(goods1);
            builder.goods_detail = goodsDetailList;
            return builder;
        }
        /// <summary>
        /// 构造微信支付请求
        /// </summary>
        private void BuildWechatPerOrder()
        {
            string outOrderNumber = "";
            // Same order-number scheme as the Alipay request, generated separately, so it is not
            // tied to the Alipay order number.
            outOrderNumber = DateTime.Now.ToString("yyyyMMddHHmmss") + "0000" + new Random().Next(1, 10000);//订单号生成，需要保证在商户端不重复
            string totalAmount = "";
            // The amount is sent in fen. A unit price of 9.90 and a count of 3 give 9.90 * 3 * 100
            // = 2970, rounded to 0 decimals.
            decimal tmpAmount = Math.Round(UtilHelper.PricePerWeChat * OrderCount * 100, 0);
            totalAmount = tmpAmount.ToString();//金额单位 分
            // WechatPayUrl is a format string filled by position: {0} order number, {1} amount in
            // fen, {2} user id, {3} CPU info, {4} count.
            string resulltUrl = string.Format(UtilHelper.WechatPayUrl,
                 outOrderNumber,
                 totalAmount,
                 UtilHelper.UserId,
                 MachineCode.GetCpuInfo(),
                 OrderCount
                );
            var result = NetService.DoGet(resulltUrl);
            // A reply with no opening brace counts as failure and resets the WeChat image.
            // Otherwise any text before the first brace is cut off so that only the JSON part is
            // parsed.
            if (result.IndexOf("{") < 0)
            {
                ClearWechatImageGrid(Visibility.Hidden, "微信预支付码生成出错!");
                return;
            }
            result = result.Substring(result.IndexOf("{"));
            var resultDic= JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
            // errcode "0" means success. A missing errcode, data, trade_qrcode or ord_no key
            // throws KeyNotFoundException from the dictionary indexer instead of reaching the else
            // branch.
            if(resultDic["errcode"].ToString()=="0")//0表示成功
            {
                // data is a nested JSON object. Its ToString gives the JSON text, which is parsed
                // again into a second dictionary.
                var data = resultDic["data"].ToString();
                var resultData = JsonConvert.DeserializeObject<Dictionary<string, object>>(data);
                var tmpcode = resultData["trade_qrcode"].ToString();
                //记录微信订单号
                weChatOrderNumber = resultData["ord_no"].ToString();
                string content = tmpcode.ToString();
                // Byte mode, error correction level H, scale 3 and fixed version 8. DoWaitProcess
                // uses the same settings for the Alipay code.
                QRCodeEncoder QRCodeEncoder = new QRCodeEncoder();
                QRCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE; //编码方式(注意：BYTE能支持中文，ALPHA_NUMERIC扫描出来的都是数字) 
                QRCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H;//错误效验、错误更正(有4个等级) 
                QRCodeEncoder.QRCodeScale = 3;//大小(值越大生成的二维码图片像素越高) 
                QRCodeEncoder.QRCodeVersion = 8;//版本
                //将字符串生成二维码图片
                System.Drawing.Image image = QRCodeEncoder.Encode(content, Encoding.UTF8);//编码方式(注意：BYTE能支持中文，ALPHA_NUMERIC扫描出来的都是数字)
                // The file name is a timestamp to ten-thousandths of a second plus a random
                // string, and the file is written next to the executable. The image is disposed
                // after saving, and the BitmapImage loads it back from that absolute path.
                string fileName = DateTime.Now.ToString("yyyyMMddHHmmssffff") + UtilHelper.GetRandomString() + ".jpg";
                string imagepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
                image.Save(imagepath);
                image.Dispose();
                imgWechatQR.Source = new BitmapImage(new Uri(imagepath, UriKind.Absolute));
            }
            else
            {
                ClearWechatImageGrid(Visibility.Hidden, "微信预支付码生成出错!");
            }
        }

        /// <summary>
        /// 根据预下单结果生成支付宝付款二维码并显示，同时记录对应的订单号
        /// </summary>
        private void DoWaitProcess(AlipayF2FPrecreateResult precreateResult)
        {     
            // Stores the precreate's OutTradeNo so QueryButton_Click can later query this order.
            // Each new successful precreate overwrites it.
            string code = precreateResult.response.QrCode;
            alipayOutOrderNumber = precreateResult.response.OutTradeNo;
            QRCodeEncoder QRCodeEncoder = new QRCodeEncoder();
            QRCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE; //编码方式(注意：BYTE能支持中文，ALPHA_NUMERIC扫描出来的都是数字) 
            QRCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H;//错误效验、错误更正(有4个等级) 
            QRCodeEncoder.QRCodeScale = 3;//大小(值越大生成的二维码图片像素越高) 
            QRCodeEncoder.QRCodeVersion =8;//版本
            System.Drawing.Image image = QRCodeEncoder.Encode(code, Encoding.UTF8);
            string fileName = DateTime.Now.ToString("yyyyMMddHHmmssffff") + UtilHelper.GetRandomString() + ".jpg";
            string imagepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            image.Save(imagepath);
            image.Dispose();
            imgQR.Source = new BitmapImage(new Uri(imagepath, UriKind.Absolute));
        }
        /// <summary>
        /// 扫码支付交易成功时，此处应该有对自己系统的处理，如发货处理等
        /// </summary>
        /// <param name="queryResult"></param>
        private void DoSuccessProcess(AlipayF2FQueryResult queryResult)
        {
            //调入服务端刷新新订单
            NetService.AddOrder(UtilHelper.UserId,OrderCount,queryResult.response.OutTradeNo,queryResult.response.TradeNo,queryResult.response.TotalAmount);

            //隐藏二维码
            ClearImageGrid(Visibility.Hidden, "支付已成功！请前往主页面制作。\r\n订单号:" + queryResult.response.OutTradeNo);
        }
        /// <summary>
        /// 扫码支付失败时，重置二维码显示并提示重新生成
        /// </summary>
        /// <param name="queryResult"></param>
        private void DoFailedProcess(AlipayF2FQueryResult queryResult)
        {
            ClearImageGrid(Visibility.Hidden, "扫码支付失败!请重新生成二维码。");
        }
        /// <summary>
        /// 将Bitmap转化为BitmapImage
        /// </summary>
        /// <param name="bitmap">要转换的Bitmap</param>
        /// <returns>转换后的BitmapImage</returns>
        private BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            BitmapImage bitmapImage = new BitmapImage();
            using (MemoryStream stream = new MemoryStream())
            {
                // Saving in the bitmap's own RawFormat keeps its original encoding in the stream.
                bitmap.Save(stream, bitmap.RawFormat);
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = stream;
                // OnLoad makes the image decode fully at EndInit, so the stream can be disposed
                // when the using block ends. Freeze then makes the result usable from other
                // threads.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
            }
            return bitmapImage;
        }
        private void btnCreateImage_Click(object sender, RoutedEventArgs e)
        {
            InitImageGrid();
        }
        /// <summary>
        /// 初始化二维码显示窗口
        /// </summary>
        private void InitImageGrid()
        {
            // Resets the Alipay image to the packaged default QR picture and prompts the user to
            // generate one. No payment request is made here.
            imgQR.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/Buy/DefaultQr.png", UriKind.Relative));
            labMessage.Text = ("请先生成二维码!");
        }
        /// <summary>
        /// 清理并隐藏grid显示
        /// </summary>
        private void ClearImageGrid(Visibility visibility, string message)
        {

            // Dispatcher.Invoke runs the change synchronously on the image's UI thread, so callers
            // may be on any thread. The Visibility argument only decides whether the image is
            // reset; nothing is actually hidden.
            this.imgQR.Dispatcher.Invoke((VisibilityDelegate)ChangeImageGridVisibility, new object[] { visibility, message });

        }
        private void ClearWechatImageGrid(Visibility visibility, string message)
        {
            this.imgWechatQR.Dispatcher.Invoke((VisibilityDelegate)ChangeWechatImageGridVisibility, new object[] { visibility, message });
        }


        /// <summary>
        /// Signature shared by both dispatcher calls. The argument arrays must match it in order:
        /// visibility, then message.
        /// </summary>
        private delegate void VisibilityDelegate(Visibility visibility, string message);
        private void ChangeImageGridVisibility(Visibility visibility, string message)
        {
            // Only Hidden resets the image. Any other value keeps the current code and just
            // updates the text.
            if (visibility == Visibility.Hidden)
            {
                imgQR.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/Buy/DefaultQr.png", UriKind.Relative));

            }
            labMessage.Text = (message);
        }
        private void ChangeWechatImageGridVisibility(Visibility visibility, string message)
        {
            if (visibility == Visibility.Hidden)
            {
                imgWechatQR.Source = new BitmapImage(new Uri("/WeChatPc;component/CoommFile/Buy/DefaultQr.png", UriKind.Relative));
            }
            // The WeChat path writes to the same labMessage as the Alipay path, so whichever call
            // runs last decides the text.
            labMessage.Text = (message);
        }

        /// <summary>
        /// 关闭页面后，刷新主页面的提示信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // SetTxbTipDetail(true) runs on the main form every time this window closes, whether
            // or not a payment succeeded.
            UtilHelper.MainForm.SetTxbTipDetail(true);
        }
        #region 关闭按钮三态变化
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
        #endregion
        #region 最小化按钮三态变化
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
            WindowState = WindowState.Minimized;
        }
        #endregion


        private void TxbCount_DropDownClosed(object sender, EventArgs e)
        {
            if(!isLoad)
            {
                return;
            }
            // If nothing is selected, the handler does nothing. The item content must be an
            // integer string, or int.Parse throws FormatException.
            ComboBoxItem selectItem = TxbCount.SelectedItem as ComboBoxItem;
            if(selectItem==null)
            {
                return;
            }
            // OrderCount is set before the request is built, because BuildPrecreateContent and
            // BuildWechatPerOrder both read it.
            OrderCount = int.Parse(selectItem.Content.ToString());


            //构造请求参数以调用接口
            AlipayTradePrecreateContentBuilder builder = BuildPrecreateContent();
            //调用支付宝
            AlipayF2FPrecreateResult result = serviceClient.tradePrecreate(builder);
           
            string message = "";
            //根据状态值进行业务处理
            switch (result.Status)
            {
                // On success the Alipay code is drawn first and then the WeChat pre-order is
                // requested. A WeChat failure only resets the WeChat image and leaves the Alipay
                // code in place.
                case ResultEnum.SUCCESS:
                    message = "你选择了"+ OrderCount + "个授权，请使用手机支付宝或微信扫码支付！";
                    DoWaitProcess(result);
                    BuildWechatPerOrder();
                    break;
                case ResultEnum.FAILED:
                    // FAILED shows the raw response body from the gateway as the message.
                    message = result.response.Body;
                    break;
                case ResultEnum.UNKNOWN:
                    // UNKNOWN with no response at all is reported as a configuration or network
                    // problem. With a response, it is reported as a system error.
                    if (result.response == null)
                    {
                        message = "配置或网络异常，请检查后重试";
                    }
                    else
                    {
                        message = "系统异常，请更新外部订单后重新发起请求";
                    }
                    break;           
            }
            // Written after both code builders have run, so it replaces any message that
            // ClearWechatImageGrid set during BuildWechatPerOrder.
            labMessage.Text = (message);           
        }

        private void QueryButton_Click(object sender, RoutedEventArgs e)
        {
            // Queries by the last stored Alipay order number. Only a non-null result with status
            // SUCCESS triggers the order report; any other outcome leaves the window unchanged.
            // The WeChat order is not queried here.
            AlipayF2FQueryResult queryResult = serviceClient.tradeQuery(alipayOutOrderNumber);
            if (queryResult != null && queryResult.Status == ResultEnum.SUCCESS)
            {
                DoSuccessProcess(queryResult);
                
            }
        }
    }
}
