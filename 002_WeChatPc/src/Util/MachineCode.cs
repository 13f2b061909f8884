/*
 * Collects machine-identifying strings: a registry value read through RegistryHelper, a disk drive
 * model, the MAC address of an IP-enabled adapter, and the executing assembly's version. Each
 * static method queries its source on its own, with no shared state or required call order.
 */
using System;
using System.Management;
using System.Reflection;
using Microsoft.Win32;

namespace WeChatPc.Util
{
    public class MachineCode
    {
        /// <summary>
        ///     从注册表读取端口名
        /// </summary>
        public static string GetCpuInfo()
        {
            var rh = new RegistryHelper();
            // Reads the "PortName" value under UtilHelper.RegKeyRoot in HKEY_LOCAL_MACHINE.
            return rh.GetRegistryData(Registry.LocalMachine, UtilHelper.RegKeyRoot, "PortName");
        }

        /// <summary>
        ///     获取硬盘型号
        /// </summary>
        public static string GetHDid()
        {
            // The single space is returned when WMI lists no disk drives.
            var HDid = " ";
            using (var mc = new ManagementClass("Win32_DiskDrive"))
            {
                var moc = mc.GetInstances();
                // Each pass overwrites HDid, so with several drives the last one enumerated wins.
                foreach (ManagementObject mo in moc)
                {
                    HDid = (string) mo.Properties["Model"].Value;
                    mo.Dispose();
                }
            }
            return HDid.ToString();
        }

        /// <summary>
        ///     通过mac地址获取
        /// </summary>
        public static string GetMoAddress()
        {
            var Moadd = " ";
            // Any WMI failure is swallowed, leaving the single-space default.
            try
            {
                using (var mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
                {
                    var moc = mc.GetInstances();
                    foreach (ManagementObject mo in moc)
                    {
                        // Adapters without IP enabled leave Moadd unchanged, so the last
                        // IP-enabled adapter enumerated wins.
                        if ((bool) mo["IPEnabled"]) Moadd = mo["MacAddress"].ToString();
                        mo.Dispose();
                    }
                }
            }
            catch (Exception)
            {
            }

            return Moadd.ToString();
        }

        /// <summary>
        ///     得到当前版本
        /// </summary>
        public static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
