/*
 * Static calls to the server at ResourceHelper.RequestHost. Each returns the JSON reply parsed
 * into a MessageModel; saveRegInfo returns the raw text instead. GET requests go through GetHttp,
 * which turns any exception into an empty string. POST requests call WebRequestHelper.PostHttp
 * directly with no catch. Failures built locally use Status -1 for no reply and -3 for a reply
 * that cannot be parsed.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace WeChatPc.Util
{
    public class NetService
    {
        /// <summary>
        /// Returns an empty string when WebRequestHelper throws, so callers test for "" instead of
        /// catching.
        /// </summary>
        public static string GetHttp(string url, int timeout = 0x3e8)
        {
            string result = "";
            try
            {
                result = WebRequestHelper.GetHttp(url);
            }
            catch (Exception) { }
            return result;
        }

        public static MessageModel LoginVerify(string username, string password)
        {
            // Both credentials are URL-escaped and null becomes an empty value, so characters such
            // as & or = in a password cannot split the query string.
            string url =
                $"{ResourceHelper.RequestHost}Api/UserLogin/?username={Uri.EscapeDataString(username ?? "")}&password={Uri.EscapeDataString(password ?? "")}&pname={ResourceHelper.ProgramId}";
            string http = GetHttp(url);
            MessageModel model = new MessageModel();
            // An empty reply comes from a failed request or an empty response body; it maps to
            // Status -1 with a network message.
            if (http.Equals(""))
            {
                model.Message = "网络异常，请检查连接是否正常。";
                model.Status = -1;
                return model;
            }
            try
            {
                // A parse error falls to the catch and gives Status -3; a reply that parses passes
                // through with the server's own Status.
                return JsonConvert.DeserializeObject<MessageModel>(http);
            }
            catch (Exception)
            {
                model.Message = "未知错误。";
                model.Status = -3;
                return model;
            }
        }

        public static MessageModel RegisterAccount(string username, string pwd)
        {
            string targetUrl = $"{ResourceHelper.RequestHost}Api/RegUser";
            IDictionary<string, string> parameters =
                new Dictionary<string, string> { { "username", username }, { "password", pwd } };
            // There is no catch here: JSON that fails to parse throws to the caller, unlike
            // LoginVerify.
            return
                JsonConvert.DeserializeObject<MessageModel>(WebRequestHelper.PostHttp(targetUrl, parameters));
        }

        public static MessageModel UpgradeCheck(int programID = 13, int version = 0)
        {
            string targetUrl = $"{ResourceHelper.RequestHost}Api/UpgradeCheck";
            IDictionary<string, string> parameters = new Dictionary<string, string>
            {
                {
                    "programID",
                    programID.ToString()
                },
                {
                    "version",
                    version.ToString()
                }
            };
            // StartWindows tests Status > 0 and reads the upgrade details as JSON from Message.
            return
                JsonConvert.DeserializeObject<MessageModel>(WebRequestHelper.PostHttp(targetUrl, parameters));
        }

        public static MessageModel UpgradeDownload(int programID = 13)
        {
            string targetUrl = ResourceHelper.RequestHost + "Api/UpgradeDownload";
            IDictionary<string, string> parameters = new Dictionary<string, string>
            {
                {
                    "programID",
                    programID.ToString()
                }
            };
            return
                JsonConvert.DeserializeObject<MessageModel>(WebRequestHelper.PostHttp(targetUrl, parameters));
        }

        public static MessageModel UserClickUpdate(int programId, int clickType)
        {
            string url =
                $"{ResourceHelper.RequestHost}Api/UserClickUpdate/{programId}/{clickType}/";
            try
            {
                return JsonConvert.DeserializeObject<MessageModel>(GetHttp(url));
            }
            catch (Exception)
            {
                // Only the failure case is built locally: Status -3 with an empty message.
                MessageModel model = new MessageModel();
                model.Message = "";
                model.Status = -3;
                return model;
            }
        }

        public static string saveRegInfo()
        {
            string url = ResourceHelper.RequestHost + "Api/saveRegInfo";
            // The last query value is the labelled phone number and password joined into one
            // string, escaped like the other values.
            object[] objArray = new object[] {"手机号：", UtilHelper.UserName, "--密码：", UtilHelper.LoginPassword};
            return GetHttp(url + "?username=" + Uri.EscapeDataString(UtilHelper.UserName ?? "") + "&pwd=" + Uri.EscapeDataString(UtilHelper.LoginPassword ?? "") + "&psn=" + ResourceHelper.ProgramId + "&p=" + Uri.EscapeDataString(string.Concat(objArray)));
        }
    }
}
