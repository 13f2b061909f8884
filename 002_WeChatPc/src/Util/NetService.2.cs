/*
 * Wraps each server API call in a static method that appends a relative path to
 * UtilHelper.RemoteServer, sends it through the blocking DoPost helper and turns the reply into a
 * MessageModel. Parameters go in the query string, and Register, SaveMachineLog and
 * AddOrderWithFCode also send a UTF-8 JSON body. DoPost returns an empty string on any non-200
 * status or exception. Every caller maps that empty string to Status 0 with the network-error
 * message and does not deserialize it.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using Newtonsoft.Json;
using WeChatPc.Native;

namespace WeChatPc.Util
{
    public class NetService
    {


        public static MessageModel Login(string userName, string password)
        {
            var result = new MessageModel();
            // The path is concatenated with no separator, so RemoteServer must end with a slash
            // for the final URL to be well formed.
            var url = UtilHelper.RemoteServer;
            // Both credentials are percent-escaped and a null becomes an empty value, so Login("a
            // b", null) posts to ...?userName=a%20b&password= with no body.
            var serviceUrl = string.Format("api/Account/Login?userName={0}&password={1}", Uri.EscapeDataString(userName ?? ""), Uri.EscapeDataString(password ?? ""));
            var jsonStr = DoPost(url+serviceUrl, null);
            // An empty string from DoPost stands for every kind of failure; any non-empty reply is
            // treated as JSON in MessageModel's shape.
            if (!string.IsNullOrEmpty(jsonStr))
            {
                result = JsonConvert.DeserializeObject<MessageModel>(jsonStr);
            }
            else
            {
                // Status 0 is the failure marker callers get when no usable reply arrived.
                result.Message = "网络异常";
                result.Status = 0;
            }

            return result;
        }

        public static MessageModel Register(Account account)
        {
            var result = new MessageModel();
            var url = UtilHelper.RemoteServer;
            var serviceUrl = string.Format("api/Account/Register");
            // The whole Account object is serialized with Json.NET and sent as an application/json
            // UTF-8 body, not in the URL.
            var content = new StringContent(JsonConvert.SerializeObject(account), Encoding.UTF8, "application/json");
            var jsonStr = DoPost(url+serviceUrl, content);
            if (!string.IsNullOrEmpty(jsonStr))
            {
                result = JsonConvert.DeserializeObject<MessageModel>(jsonStr);
            }
            else
            {
                result.Message = "网络异常";
                result.Status = 0;
            }

            return result;
        }

        public static MessageModel QueryMultCount(int userId)
        {
            var result = new MessageModel();
            var url = UtilHelper.RemoteServer;
            // userId is an int, so formatting it needs no escaping.
            var serviceUrl = String.Format("api/Order/QueryMultCount?userId={0}", userId);
            var jsonStr = DoPost(url + serviceUrl, null);
            if (!string.IsNullOrEmpty(jsonStr))
            {
                result = JsonConvert.DeserializeObject<MessageModel>(jsonStr);
            }
            else
            {
                result.Message = "网络异常";
                result.Status = 0;
            }

            return result;
        }

        public static MessageModel AddOrder(int userId, int orderCount, string orderNum, string innerOrderNum, string orderPrice)
        {
            var result = new MessageModel();
            var url = UtilHelper.RemoteServer;
            // The machine code from MachineCode.GetCpuInfo is sent as the imei parameter alongside
            // the order fields.
            var machineCode = MachineCode.GetCpuInfo();
            // Values fill the format slots in order: userId, machine code, count, order number,
            // inner order number, price.
            var serviceUrl = String.Format("api/Order/AddOrderWithImei?userId={0}&imei={1}&orderCount={2}&orderNum={3}&innerOrderNum={4}&orderPrice={5}", userId,machineCode, orderCount, orderNum, innerOrderNum, orderPrice);
            var jsonStr = DoPost(url + serviceUrl, null);
            if (!string.IsNullOrEmpty(jsonStr))
            {
                result = JsonConvert.DeserializeObject<MessageModel>(jsonStr);
            }
            else
            {
                result.Message = "网络异常";
                result.Status = 0;
            }

            return result;
        }


        public static MessageModel SaveMachineLog(MachineLogModel log)
        {
            var result = new MessageModel();
            var url = UtilHelper.RemoteServer;
            var serviceUrl = "api/Static/SaveMachineLog";
            // The log model travels as a JSON body, so its fields are not limited by URL length or
            // escaping.
            var content = new StringContent(JsonConvert.SerializeObject(log), Encoding.UTF8, "application/json");
            var jsonStr = DoPost(url + serviceUrl, content);
            if (!string.IsNullOrEmpty(jsonStr))
            {
                result = JsonConvert.DeserializeObject<MessageModel>(jsonStr);
            }
            else
            {
                result.Message = "网络异常";
                result.Status = 0;
            }

            return result;
        }


        public static MessageModel AddOrderWithFCode(FCodeRequestModel fCodeRequestModel)
        {
            var result = new MessageModel();
            var url = UtilHelper.RemoteServer;
            var serviceUrl = "api/Order/AddOrderWithFcode";
            // As in Register, the request model is sent whole as a UTF-8 JSON body.
            var content = new StringContent(JsonConvert.SerializeObject(fCodeRequestModel), Encoding.UTF8, "application/json");
            var jsonStr = DoPost(url + serviceUrl, content);
            if (!string.IsNullOrEmpty(jsonStr))
            {
                result = JsonConvert.DeserializeObject<MessageModel>(jsonStr);
            }
            else
            {
                result.Message = "网络异常";
                result.Status = 0;
            }

            return result;
        }

        /// <summary>
        /// 使用者点击检测升级
        /// </summary>
        /// <returns></returns>
        public static MessageModel UpgradeCheck(int type,int version)
        {
            var result = new MessageModel();
            var url = UtilHelper.RemoteServer;
            // Both ints are formatted straight into the query; type 1 and version 3 give
            // api/Static/UpgradeCheck?type=1&version=3.
            var serviceUrl = string.Format("api/Static/UpgradeCheck?type={0}&version={1}" , type,version);
            var jsonStr = DoPost(url + serviceUrl, null);
            if (!string.IsNullOrEmpty(jsonStr))
            {
                result = JsonConvert.DeserializeObject<MessageModel>(jsonStr);
            }
            else
            {
                result.Message = "网络异常";
                result.Status = 0;
            }

            return result;
        }

        /// <summary>
        /// 记录使用者点击
        /// </summary>
        /// <returns></returns>
        public static MessageModel UserClickUpdate(int type,int keyItem)
        {
            var result = new MessageModel();
            var url = UtilHelper.RemoteServer;
            // The user id comes from UtilHelper.UserId rather than a parameter, and the machine
            // code and version are read again on each call.
            var serviceUrl = String.Format("api/Static/MakeClick?imei={0}&userId={1}&keyItem={2}&version={3}", MachineCode.GetCpuInfo(),UtilHelper.UserId,keyItem,MachineCode.GetVersion());
            var jsonStr = DoPost(url + serviceUrl, null);
            if (!string.IsNullOrEmpty(jsonStr))
            {
                result = JsonConvert.DeserializeObject<MessageModel>(jsonStr);
            }
            else
            {
                result.Message = "网络异常";
                result.Status = 0;
            }

            return result;
        }

        /// <summary>
        /// Post方式提交数据
        /// </summary>
        /// <param name="url"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private static string DoPost(string url, HttpContent content)
        {
            // The handler decompresses GZip replies before ReadAsStringAsync sees them; a new
            // handler and client are built per call and released when the using block ends.
            var handler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip };
            using (var client = new HttpClient(handler))
            {
                try
                {
                    // Wait blocks the calling thread until the request completes; a failed request
                    // rethrows as an AggregateException, which the catch below turns into an empty
                    // string.
                    var response = client.PostAsync(url, content);
                    response.Wait();
                    // Only 200 OK counts as success; any other status, including other 2xx codes
                    // such as 201 or 204, yields an empty string just like a failure.
                    if (response.Result.StatusCode == HttpStatusCode.OK)
                    {
                        // The body is read by blocking in the same way; a 200 reply with an empty
                        // body also returns an empty string, which callers cannot tell apart from
                        // a failure.
                        var sr = response.Result.Content.ReadAsStringAsync();
                        sr.Wait();
                        return sr.Result;
                    }
                    else
                    {
                        return "";
                    }
                }
                catch (Exception)
                {
                    return "";
                }

            }
        }


        /// <summary>
        /// GET counterpart of DoPost with the same rules: GZip decoding, blocking waits, and an
        /// empty string for any non-200 status or exception.
        /// </summary>
        public static string DoGet(string url)
        {
            var handler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip };
            using (var client = new HttpClient(handler))
            {
                try
                {
                    var response = client.GetAsync(url);
                    response.Wait();
                    if (response.Result.StatusCode == HttpStatusCode.OK)
                    {
                        var sr = response.Result.Content.ReadAsStringAsync();
                        sr.Wait();
                        return sr.Result;
                    }
                    else
                    {
                        return "";
                    }
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }
    }
}
