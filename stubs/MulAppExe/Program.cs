// Stand-in for the launcher MulAppExe.exe, which can't be had here. StartWindows.CallProcess writes
// multopen.ini (UTF-16: [main], path=, num=, isrun=, isfinish=, ishide=) beside it and starts it;
// this reads that file from its own folder and starts `path` `num` times. Nothing more of the
// original launcher is rebuilt.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace MulAppExe
{
    class Program
    {
        static void Main(string[] args)
        {
            string iniFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "multopen.ini");
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(iniFile, Encoding.Unicode))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            int num = int.Parse(values["num"]);
            for (int i = 0; i < num; i++)
            {
                Process.Start(new ProcessStartInfo(values["path"]) { UseShellExecute = false });
            }
        }
    }
}
