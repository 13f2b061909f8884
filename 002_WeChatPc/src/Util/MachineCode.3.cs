/*
 * Reads hardware identifiers through WMI: the MAC address of the first IP-enabled network adapter,
 * and the processor ID. GetHardwareId returns the processor ID unchanged, and the F code window
 * sends it as Imei.
 */
using System;
using System.Management;
using System.Security.Cryptography;

namespace WeChatPc.Util
{
    public class MachineCode
    {
        #region 机器码
        ///   <summary>  
        ///   MAC   地址  
        ///   </summary>  
        ///   <returns></returns>  
        public static string GetMacAddress()
        {
            // Any WMI failure falls back to the same all-zero address as finding no IP-enabled
            // adapter. This includes an IPEnabled value that is missing and so makes the bool cast
            // throw.
            try
            {
                //获取网卡硬件地址 
                string mac = "";
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        mac = mo["MacAddress"].ToString();
                        break;
                    }
                }
                if (!mac.Equals(""))
                {
                    return mac;
                }
                else
                {
                    return "00-00-00-00-00-00";
                }
            }
            catch
            {
                return "00-00-00-00-00-00";
            }
        }

        ///   <summary>  
        ///   获取唯一的硬件标示  
        ///   </summary>  
        ///   <returns></returns>  
        public static string GetHardwareId()
        {
            return GetCpuInfo();
        }

        #region 获取cpu序列编码
        /// <summary>
        /// 获取cpu序列编码
        /// </summary>
        /// <returns></returns>
        public static string GetCpuInfo()
        {
            string cpuInfo = "";//cpu序列号 
            ManagementClass cimobject = new ManagementClass("Win32_Processor");

            ManagementObjectCollection moc = cimobject.GetInstances();
            // Each processor overwrites cpuInfo, so on a machine with several processors the last
            // one's ID is returned, and with none the result is an empty string. WMI exceptions
            // here propagate to the caller.
            foreach (ManagementObject mo in moc)
            {
                cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
            }
            return cpuInfo;

        }
        #endregion

        #endregion
    }
}
