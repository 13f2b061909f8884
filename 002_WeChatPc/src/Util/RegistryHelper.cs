/*
 * Instance wrapper over RegistryKey that reads or writes a string value, and removes or tests for
 * a child key, under a given root and path.
 */
using Microsoft.Win32;

namespace WeChatPc.Util
{
    public class RegistryHelper
    {
       /// <summary>
       /// Returns an empty string when either the subkey or the value is absent, so a missing value
       /// cannot be told apart from an empty one.
       /// </summary>
       public string GetRegistryData(RegistryKey root, string subkey, string name)
        {
            string data = "";
            RegistryKey mysubkey = root.OpenSubKey(subkey, true);
            if (mysubkey != null)
            {
                object value = mysubkey.GetValue(name);
                if (value != null)
                {
                    data = value.ToString();
                }
            }
            return data;
        }
       public void SetRegistryData(RegistryKey root, string subkey, string name, string value)
        {
            RegistryKey newsubkey;
            // CreateSubKey also opens a key that already exists, so repeated calls overwrite the
            // value instead of failing.
            newsubkey = root.CreateSubKey(subkey); //创建项
            newsubkey.SetValue(name, value);//创建项的键值对
        }
       /// <summary>
       /// Matches name against child key names, not value names, using exact string equality. A
       /// match removes that child together with all its descendants.
       /// </summary>
       public void DeleteRegist(RegistryKey root, string subkey, string name)
        {
            string[] subkeyNames;
            RegistryKey mysubkey = root.OpenSubKey(subkey, true);
            if (mysubkey == null)
            {
                return;
            }
            subkeyNames = mysubkey.GetSubKeyNames();
            foreach (string keyName in subkeyNames)
            {
                if (keyName == name)
                {
                    mysubkey.DeleteSubKeyTree(name);
                }
            }
        }
       /// <summary>
       /// Like DeleteRegist, looks for a child key called name and returns false when the parent
       /// path does not exist.
       /// </summary>
       public bool IsRegistryExist(RegistryKey root, string subkey, string name)
        {
            bool result = false;
            string[] subkeyNames;
            RegistryKey mysubkey = root.OpenSubKey(subkey, true);
            if (mysubkey == null)
            {
                return result;
            }
            subkeyNames = mysubkey.GetSubKeyNames();
            foreach (string keyName in subkeyNames)
            {
                if (keyName == name)
                {
                    result = true;
                    return result;
                }
            }
            return result;
        }
    }
}
