/*
 * Runs NetService and UtilHelper against a StandInServer listening on UtilHelper.RemoteServer and
 * checks what the client makes of each answer. The tests cover sign-up and sign-in, the refused
 * licence and F-code routes, the upgrade offer, the start log, the WeChat pay precreate, and calls
 * made with nothing listening. Each server is disposed at the end of its using block, which stops
 * the listener. Two tests touch the registry through RegistryHelper.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Newtonsoft.Json;
using RemoteServer;
using WeChatPc.Util;
using Xunit;

namespace WeChatPc.Tests
{
    public class NetServiceTests
    {
        // The stand-in where the test assembly's App.config points RemoteHost, offering version 1.1.0.0.
        private static StandInServer StartServer(TextWriter log)
        {
            StandInServer server = new StandInServer(UtilHelper.RemoteServer, log, new Version(1, 1, 0, 0), "http://localhost/WeChatPc-1.1.0.0.zip");
            server.Start();
            return server;
        }

        [Fact]
        public void RegisterThenLogIn()
        {
            using (StartServer(TextWriter.Null))
            {
                // The server answers a registration with the new account's id, counted from 1, as
                // Status, so a positive Status means it was created.
                MessageModel registered = NetService.Register(new Account { UserName = "张三abc", Password = "secret1" });
                Assert.True(registered.Status > 0);

                // A successful sign-in returns that same id as Status, so the two must match.
                Assert.Equal(registered.Status, NetService.Login("张三abc", "secret1").Status);
                MessageModel wrong = NetService.Login("张三abc", "secret2");
                Assert.Equal(0, wrong.Status);
                Assert.Equal("用户名或密码错误", wrong.Message);
            }
        }

        [Fact]
        public void AllowanceWithTheLicenceRefusedIsTwoLessRunningWeChatsAndNeverBelowZero()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Process[] weChats = new Process[3];
            try
            {
                using (StartServer(TextWriter.Null))
                {
                    weChats[0] = BeforeUninstallTests.StartNamed(dir, "WeChat");
                    // With one WeChat running and the licence query refused, the expected
                    // allowance is 2 − 1 = 1.
                    Assert.Equal(1, UtilHelper.GetCurrentMaxWeChat(true));
                    Assert.Equal(2, UtilHelper.RemoteMaxWeChat);
                }
                // Each further copy goes in its own subfolder, since a second copy to the same
                // path would throw.
                weChats[1] = BeforeUninstallTests.StartNamed(Directory.CreateDirectory(Path.Combine(dir, "1")).FullName, "WeChat");
                weChats[2] = BeforeUninstallTests.StartNamed(Directory.CreateDirectory(Path.Combine(dir, "2")).FullName, "WeChat");
                // The server is already stopped and false is passed; three running WeChats give 2
                // − 3 = −1, which the expected 0 shows is raised to zero.
                Assert.Equal(0, UtilHelper.GetCurrentMaxWeChat(false));
            }
            finally
            {
                foreach (Process p in weChats)
                {
                    // Entries stay null when an earlier step threw, hence the null check.
                    if (p != null && !p.HasExited) p.Kill();
                }
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FCodeOrderIsRefused()
        {
            using (StartServer(TextWriter.Null))
            {
                FCodeRequestModel request = new FCodeRequestModel { UserId = 1, FCode = "F123", OrderNum = "F123", OrderCount = 1, Imei = "id" };
                MessageModel result = NetService.AddOrderWithFCode(request);
                // The route answers Status 0 and F码无效 whatever the request holds.
                Assert.Equal(0, result.Status);
                Assert.Equal("F码无效", result.Message);
            }
        }

        [Fact]
        public void UpgradeCheckOffersOnlyANewerVersion()
        {
            using (StartServer(TextWriter.Null))
            {
                MessageModel older = NetService.UpgradeCheck(12, 1000000);
                Assert.Equal(1, older.Status);
                UpgradeInfoModel info = JsonConvert.DeserializeObject<UpgradeInfoModel>(older.Message);
                Assert.Equal("http://localhost/WeChatPc-1.1.0.0.zip", info.Url);
                Assert.Contains("1.1.0.0", info.UpdateContent);

                // 1010000 equals the offered code, and equal counts as current, so Status is 0.
                Assert.Equal(0, NetService.UpgradeCheck(12, 1010000).Status);
            }
        }

        [Fact]
        public void StartLogIsSentWithLowerCaseKeys()
        {
            // The server writes each SaveMachineLog body to this writer, so the test can inspect
            // the JSON the client sent.
            StringWriter log = new StringWriter();
            using (StartServer(log))
            {
                MachineLogModel model = new MachineLogModel { imei = "id-1", ver = "1.0.0.0", chanleid = 3 };
                Assert.Equal(1, NetService.SaveMachineLog(model).Status);
            }
            // The property names must reach the body with their casing unchanged.
            Assert.Contains("\"imei\":\"id-1\"", log.ToString());
            Assert.Contains("\"chanleid\":3", log.ToString());
        }

        [Fact]
        public void WechatPrecreateThroughDoGetGivesTheBody()
        {
            using (StartServer(TextWriter.Null))
            {
                // The server reads only orderNo and amount from the query and echoes them into
                // trade_qrcode.
                string body = NetService.DoGet(string.Format(UtilHelper.WechatPayUrl, "20261218", "880", 1, "id", 1));
                // This compares the exact raw body, so DoGet must return the response text
                // unchanged.
                Assert.Equal("{\"errcode\":0,\"data\":{\"trade_qrcode\":\"ord_no=20261218&amount=880\",\"ord_no\":\"20261218\"}}", body);
            }
        }

        [Fact]
        public void MachineIdIsThePortNameValueUnderRegKeyRoot()
        {
            RegistryHelper registryHelper = new RegistryHelper();
            // The current value is saved first and written back in finally, because the test
            // changes machine-wide registry state.
            string before = registryHelper.GetRegistryData(Registry.LocalMachine, UtilHelper.RegKeyRoot, "PortName");
            string id = Guid.NewGuid().ToString("D");
            try
            {
                registryHelper.SetRegistryData(Registry.LocalMachine, UtilHelper.RegKeyRoot, "PortName", id);
                // The id must come back unchanged from MachineCode.GetCpuInfo, so that call has to
                // read this registry value.
                Assert.Equal(id, MachineCode.GetCpuInfo());
            }
            finally
            {
                registryHelper.SetRegistryData(Registry.LocalMachine, UtilHelper.RegKeyRoot, "PortName", before);
            }
        }

        [Fact]
        public void ChildKeyLookupUnderAMissingKeyIsFalse()
        {
            // A key that does not exist must give false rather than throw.
            Assert.False(new RegistryHelper().IsRegistryExist(Registry.CurrentUser, @"Software\WeChatPc.Tests.Missing", "x"));
        }

        [Fact]
        public void WithNoServerListeningACallGivesNetworkError()
        {
            // Nothing is listening here because tests run one at a time and each disposes its
            // server. Login turns the failed connection into Status 0 with 网络异常, while DoGet gives
            // an empty string.
            MessageModel result = NetService.Login("a", "b");
            Assert.Equal(0, result.Status);
            Assert.Equal("网络异常", result.Message);
            Assert.Equal("", NetService.DoGet(string.Format(UtilHelper.WechatPayUrl, "20261218", "880", 1, "id", 1)));
        }
    }
}
