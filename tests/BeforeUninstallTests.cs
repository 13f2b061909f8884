/*
 * Checks that running the BeforeUninstall assembly's entry point ends processes named WeChat and
 * WeChatWeb, while a process named WeChatHelperTest keeps running. Each process is a renamed copy
 * of /bin/sleep in a fresh temp folder, so the test needs a Unix-like host.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

// The tests share the stand-in's port and the processes named WeChat.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WeChatPc.Tests
{
    public class BeforeUninstallTests
    {
        // Starts a copy of /bin/sleep under the given process name.
        internal static Process StartNamed(string dir, string name)
        {
            string exe = Path.Combine(dir, name);
            File.Copy("/bin/sleep", exe);
            // File.Copy throws if dir already holds a file of that name, so each process of the
            // same name needs its own folder; sleep 60 keeps it alive past the test.
            return Process.Start(new ProcessStartInfo(exe, "60") { UseShellExecute = false });
        }

        [Fact]
        public void EndsWeChatAndWeChatWebAndLeavesOtherProcessesRunning()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Process weChat = StartNamed(dir, "WeChat");
            Process weChatWeb = StartNamed(dir, "WeChatWeb");
            Process other = StartNamed(dir, "WeChatHelperTest");
            try
            {
                // Calls Main in this process with an empty argument array.
                Assembly.Load("BeforeUninstall").EntryPoint.Invoke(null, new object[] { new string[0] });

                Assert.True(weChat.WaitForExit(10000));
                Assert.True(weChatWeb.WaitForExit(10000));
                Assert.False(other.HasExited);
            }
            finally
            {
                foreach (Process p in new[] { weChat, weChatWeb, other })
                {
                    // Only processes still running are killed, so no sleep copy outlives the test
                    // before its folder is deleted.
                    if (!p.HasExited) p.Kill();
                }
                Directory.Delete(dir, true);
            }
        }
    }
}
