/*
 * Runs first-launch setup off the UI thread. Application_Startup starts InitData on a background
 * thread. InitData first makes sure a random machine identifier exists in the PortName registry
 * value. It then saves the executable path into user settings when the current user's registry
 * records an install path, and finally fills a MachineLogModel and passes it to
 * NetService.SaveMachineLog. The identifier must be written before MachineCode.GetCpuInfo reads it
 * back as the log's imei, so the order of these steps matters.
 */
using System;
using System.Threading;
using System.Windows;
using System.IO;
using WeChatPc.Util;
using Microsoft.Win32;

namespace WeChatPc
{
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Thread t = new Thread(InitData);
            // A background thread does not keep the process alive, so closing the app ends this
            // work even while SaveMachineLog is still running.
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        ///初始化
        /// </summary>
        public void InitData()
        {
            RegistryHelper registryHelper = new RegistryHelper();
            //设置唯一码,随机生成一个唯一码,如果之前写入过,就不重新生成,否则写入注册表
            var regkey = registryHelper.GetRegistryData(Registry.LocalMachine, UtilHelper.RegKeyRoot, "PortName");

            // Only a missing or blank value is replaced, so the same GUID survives restarts;
            // format "D" gives the hyphenated 36-character form.
            if (string.IsNullOrWhiteSpace(regkey))
            {
                registryHelper.SetRegistryData(Registry.LocalMachine, UtilHelper.RegKeyRoot, "PortName", Guid.NewGuid().ToString("D"));
            }


            #region 获取微信安装路径

            var pathValue = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Tencent\WeChat\", false);
            // Each check guards the next one, so a missing key, a missing value or a
            // whitespace-only path leaves the stored setting unchanged.
            if (pathValue != null && pathValue.GetValue("InstallPath") != null && !string.IsNullOrWhiteSpace(pathValue.GetValue("InstallPath").ToString()))
            {
                WeChatPc.Properties.Settings.Default.WeChat_Path = Path.Combine(pathValue.GetValue("InstallPath").ToString(),
                    "WeChat.exe");
                WeChatPc.Properties.Settings.Default.Save();
            }

            #endregion

            #region 软件开启记录日志

            MachineLogModel model = new MachineLogModel();
            model.androidver = Environment.OSVersion.VersionString;
            //扩平台渠道埋点获取
            if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "channel.txt")))
            {
                // When the file is missing, this block is skipped and chanleid keeps its default
                // of 0. TryParse allows surrounding whitespace, so "7\r\n" gives 7, while "abc" or
                // an empty file gives 0.
                var channelValue = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "channel.txt"));
                int channelid = 0;
                if (int.TryParse(channelValue, out channelid))
                {
                    model.chanleid = channelid;
                }
                else
                {
                    model.chanleid = 0;
                }
            }
            // Reads back the PortName GUID set above, so imei holds that GUID rather than a
            // hardware value.
            model.imei = MachineCode.GetCpuInfo();
            model.machinemac = MachineCode.GetMoAddress();
            model.model = Environment.OSVersion.Platform.ToString();
            model.remark = "";
            model.state = 0;
            model.uniqueid = "";
            model.ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            NetService.SaveMachineLog(model);

            #endregion

            Thread.CurrentThread.Abort();
        }
    }
}
