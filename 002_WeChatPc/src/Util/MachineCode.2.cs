/*
 * Static helpers that collect identifiers for machine logging. GetCpuInfo returns the PortName
 * registry value that App.InitData creates. GetHDid and GetMoAddress query WMI classes and keep
 * the value from the last matching instance. GetVersion returns the executing assembly's version
 * string.
 */
using System;
using System.Management;
using System.Reflection;
using System.Windows;


namespace WeChatPc.Util
{
    /// <summary>
    /// 系统工具
    /// </summary>
   public class MachineCode
    {
       /// <summary>
       /// 获取本机唯一标识
       /// </summary>
       /// <returns></returns>
       public static string GetCpuInfo()
       {
           //从注册表获取本机器唯一标识
           RegistryHelper ctx = new RegistryHelper();

           // No CPU data is read here; the result is the stored registry value that InitData
           // writes.
           return ctx.GetRegistryData(Microsoft.Win32.Registry.LocalMachine, UtilHelper.RegKeyRoot, "PortName");
       }

       /// <summary>
       /// 获取硬盘ID
       /// </summary>
       /// <returns></returns>
       public static string GetHDid()
       {
           string strHDid = " ";
           using (ManagementClass cimobject1 = new ManagementClass("Win32_DiskDrive"))
           {
               ManagementObjectCollection moc2 = cimobject1.GetInstances();

               // Each pass overwrites strHDid, so with several drives the last drive's Model wins;
               // with no drives the result is a single space.
               foreach (ManagementObject mo2 in moc2)
               {

                   strHDid = (string)mo2.Properties["Model"].Value;
                   mo2.Dispose();
               }
           }
           return strHDid.ToString();
       }

       /// <summary>
       /// 获取网卡MAC
       /// </summary>
       /// <returns></returns>
       public static string GetMoAddress()
       {
           string strMoAddress = " ";
           // Any WMI failure is swallowed, and the method returns either the single-space default
           // or the last MAC found before the failure.
           try
           {

               using (ManagementClass cimobject = new ManagementClass("Win32_NetworkAdapterConfiguration"))
               {
                   ManagementObjectCollection moc = cimobject.GetInstances();

                   foreach (ManagementObject mo in moc)
                   {
                       // Only IP-enabled adapters count, and the last one enumerated wins; with
                       // none, the single-space default is returned.
                       if ((bool)mo["IPEnabled"] == true)
                           strMoAddress = mo["MacAddress"].ToString();
                       mo.Dispose();
                   }
               }
           }
           catch (Exception ex)
           {

           }
           return strMoAddress.ToString();
       }

       /// <summary>
       /// 获取版本
       /// </summary>
       /// <returns></returns>
       public static string GetVersion()
       {
           return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
       }
    }
}
