// Stand-in for the Alipay face-to-face payment SDK, a billing service that is not rebuilt: only the
// members WeChatPc calls. It contacts nothing and answers unpaid: a precreate gives a QR text made
// from the order's number and amount, and a query never reports the order paid.
using System.Collections.Generic;
using Aop.Api;
using Com.Alipay.Business;
using Com.Alipay.Domain;
using Com.Alipay.Model;

namespace Aop.Api
{
    public class AopResponse
    {
        public string Body { get; set; }
    }

    public class AlipayTradePrecreateResponse : AopResponse
    {
        public string QrCode { get; set; }
        public string OutTradeNo { get; set; }
    }

    public class AlipayTradeQueryResponse : AopResponse
    {
        public string OutTradeNo { get; set; }
        public string TradeNo { get; set; }
        public string TotalAmount { get; set; }
    }
}

namespace Com.Alipay.Model
{
    public enum ResultEnum { SUCCESS, FAILED, UNKNOWN }

    public class AlipayF2FPrecreateResult
    {
        public ResultEnum Status { get; set; }
        public AlipayTradePrecreateResponse response { get; set; }
    }

    public class AlipayF2FQueryResult
    {
        public ResultEnum Status { get; set; }
        public AlipayTradeQueryResponse response { get; set; }
    }
}

namespace Com.Alipay.Domain
{
    public class GoodsInfo
    {
        public string goods_id { get; set; }
        public string goods_name { get; set; }
        public string price { get; set; }
        public string quantity { get; set; }
    }

    public class AlipayTradePrecreateContentBuilder
    {
        public string out_trade_no { get; set; }
        public string total_amount { get; set; }
        public string undiscountable_amount { get; set; }
        public string operator_id { get; set; }
        public string subject { get; set; }
        public string time_expire { get; set; }
        public string body { get; set; }
        public string store_id { get; set; }
        public string seller_id { get; set; }
        public List<GoodsInfo> goods_detail { get; set; }
    }
}

namespace Com.Alipay.Business
{
    public interface IAlipayTradeService
    {
        AlipayF2FPrecreateResult tradePrecreate(AlipayTradePrecreateContentBuilder builder);
        AlipayF2FQueryResult tradeQuery(string outTradeNo);
    }
}

namespace Com.Alipay
{
    public class F2FBiz
    {
        public static IAlipayTradeService CreateClientInstance(string serverUrl, string appId, string merchantPrivateKey,
            string version, string signType, string alipayPublicKey, string charset)
        {
            // Every argument is ignored here. The SDK's client signs each request with the
            // merchant key and sends it to serverUrl.
            return new StandInTradeService();
        }

        private class StandInTradeService : IAlipayTradeService
        {
            public AlipayF2FPrecreateResult tradePrecreate(AlipayTradePrecreateContentBuilder builder)
            {
                AlipayF2FPrecreateResult result = new AlipayF2FPrecreateResult { response = new AlipayTradePrecreateResponse() };
                if (string.IsNullOrEmpty(builder.out_trade_no) || string.IsNullOrEmpty(builder.total_amount))
                {
                    result.Status = ResultEnum.FAILED;
                    result.response.Body = "缺少订单号或金额";
                    return result;
                }
                result.Status = ResultEnum.SUCCESS;
                result.response.OutTradeNo = builder.out_trade_no;
                result.response.QrCode = "out_trade_no=" + builder.out_trade_no + "&total_amount=" + builder.total_amount;
                return result;
            }

            public AlipayF2FQueryResult tradeQuery(string outTradeNo)
            {
                // This gives FAILED for any order number, whereas the SDK's result follows the
                // trade state the gateway reports.
                return new AlipayF2FQueryResult
                {
                    Status = ResultEnum.FAILED,
                    response = new AlipayTradeQueryResponse { OutTradeNo = outTradeNo, Body = "未支付" }
                };
            }
        }
    }
}
