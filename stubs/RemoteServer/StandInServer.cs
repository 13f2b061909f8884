// Stand-in for the program's remote HTTP API, which can't be had here: a small HTTP server on
// TcpListener that answers the routes Util/NetService.2.cs calls and the WeChat pay precreate that
// UtilHelper.WechatPayUrl names. Sign-in is a plain stand-in with accounts kept in memory. The
// licence and billing routes always refuse, and nothing it answers marks an order paid.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RemoteServer
{
    public class StandInServer : IDisposable
    {
        // A TcpListener, not an HttpListener: that one refuses a POST without Content-Length (411),
        // such as curl -X POST sends.
        private readonly TcpListener _listener;
        private readonly string _basePath;
        private readonly TextWriter _log;
        private readonly Version _latest;
        private readonly string _upgradeUrl;
        // user name -> (id, password)
        private readonly Dictionary<string, KeyValuePair<int, string>> _accounts = new Dictionary<string, KeyValuePair<int, string>>();

        /// <param name="prefix">the address to listen on, such as http://127.0.0.1:18760/</param>
        /// <param name="latest">the newest version offered by UpgradeCheck, or null for none</param>
        public StandInServer(string prefix, TextWriter log, Version latest, string upgradeUrl)
        {
            Uri uri = new Uri(prefix);
            _listener = new TcpListener(Dns.GetHostAddresses(uri.Host)[0], uri.Port);
            _basePath = uri.AbsolutePath;
            _log = log;
            _latest = latest;
            _upgradeUrl = upgradeUrl;
        }

        public void Start()
        {
            _listener.Start();
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        private void Listen()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    try
                    {
                        Serve(stream);
                    }
                    catch (Exception)
                    {
                        // a broken request or a closed connection: nothing to answer
                    }
                }
            }
        }

        // One request a connection: the request line and headers up to a blank line, then
        // Content-Length bytes of UTF-8 body; the answer closes the connection.
        private void Serve(NetworkStream stream)
        {
            string[] requestLine = ReadLine(stream).Split(' ');
            int length = 0;
            string header;
            while ((header = ReadLine(stream)) != "")
            {
                if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                {
                    length = int.Parse(header.Substring(15).Trim());
                }
                else if (header.StartsWith("Expect: 100-continue", StringComparison.OrdinalIgnoreCase))
                {
                    Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                }
            }
            byte[] body = new byte[length];
            for (int read = 0, got = 1; read < length && got > 0; read += got)
            {
                got = stream.Read(body, read, length - read); // 0: the client closed early
            }
            Uri url = new Uri(new Uri("http://localhost"), requestLine[1]);
            string status = "200 OK";
            string answer;
            try
            {
                answer = Answer(url.AbsolutePath.Substring(_basePath.Length), url.Query.TrimStart('?'), Encoding.UTF8.GetString(body));
                if (answer == null)
                {
                    status = "404 Not Found";
                    answer = "";
                }
            }
            catch (Exception ex)
            {
                status = "500 Internal Server Error";
                answer = ex.Message;
            }
            byte[] content = Encoding.UTF8.GetBytes(answer);
            Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
                + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(content, 0, content.Length);
        }

        private static string ReadLine(NetworkStream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r') line.Append((char)b);
            }
            return line.ToString();
        }

        private static void Write(NetworkStream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        private string Answer(string route, string queryString, string body)
        {
            NameValueCollection query = ParseQuery(queryString);
            switch (route)
            {
                case "api/Account/Register":
                    return Register(JObject.Parse(body));
                case "api/Account/Login":
                    return Login(query["userName"], query["password"]);
                case "api/Order/QueryMultCount":
                    return Reply(0, "未购买授权");
                case "api/Order/AddOrderWithFcode":
                    return Reply(0, "F码无效");
                case "api/Order/AddOrderWithImei":
                    return Reply(0, "订单未支付");
                case "api/Static/UpgradeCheck":
                    return UpgradeCheck(int.Parse(query["version"]));
                case "api/Static/SaveMachineLog":
                    _log.WriteLine("SaveMachineLog " + body);
                    return Reply(1, "");
                case "api/Static/MakeClick":
                    _log.WriteLine("MakeClick " + queryString);
                    return Reply(1, "");
                case "api/Pay/WechatPrecreate":
                    return WechatPrecreate(query["orderNo"], query["amount"]);
                default:
                    return null;
            }
        }

        // Not System.Web's HttpUtility: under Mono, loading it swaps the process's configuration
        // system for the web one, and appSettings then read empty.
        private static NameValueCollection ParseQuery(string queryString)
        {
            NameValueCollection query = new NameValueCollection();
            foreach (string pair in queryString.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                query[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : "";
            }
            return query;
        }

        private static string Reply(int status, string message)
        {
            return JsonConvert.SerializeObject(new { Status = status, Message = message });
        }

        private string Register(JObject account)
        {
            string userName = (string)account["UserName"];
            lock (_accounts)
            {
                if (string.IsNullOrEmpty(userName))
                {
                    return Reply(0, "用户名不能为空");
                }
                if (_accounts.ContainsKey(userName))
                {
                    return Reply(0, "用户名已存在");
                }
                int id = _accounts.Count + 1;
                _accounts[userName] = new KeyValuePair<int, string>(id, (string)account["Password"]);
                return Reply(id, "注册成功");
            }
        }

        private string Login(string userName, string password)
        {
            KeyValuePair<int, string> account;
            lock (_accounts)
            {
                if (userName != null && _accounts.TryGetValue(userName, out account) && account.Value == password)
                {
                    return Reply(account.Key, "登录成功");
                }
            }
            return Reply(0, "用户名或密码错误");
        }

        // Versions are compared as the client sends them: Major*1000000 + Minor*10000 + Build*100 + Revision.
        private string UpgradeCheck(int version)
        {
            if (_latest == null)
            {
                return Reply(0, "已是最新版本");
            }
            int latestCode = _latest.Major * 1000000 + _latest.Minor * 10000 + _latest.Build * 100 + _latest.Revision;
            if (version >= latestCode)
            {
                return Reply(0, "已是最新版本");
            }
            var upgradeInfo = new
            {
                State = 1,
                Ver = _latest.ToString(),
                Vercode = latestCode,
                Updatetime = DateTime.Now.ToString("yyyy-MM-dd"),
                UpdateContent = "新版本 " + _latest,
                Url = _upgradeUrl
            };
            return Reply(1, JsonConvert.SerializeObject(upgradeInfo));
        }

        private static string WechatPrecreate(string orderNo, string amount)
        {
            if (string.IsNullOrEmpty(orderNo) || string.IsNullOrEmpty(amount))
            {
                return JsonConvert.SerializeObject(new { errcode = 1, errmsg = "缺少订单号或金额" });
            }
            var data = new { trade_qrcode = "ord_no=" + orderNo + "&amount=" + amount, ord_no = orderNo };
            return JsonConvert.SerializeObject(new { errcode = 0, data = data });
        }
    }
}
