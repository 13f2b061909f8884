/*
 * Ends every running WeChat process, then every WeChatWeb process, without waiting for either to
 * exit.
 */
namespace BeforeUninstall
{
    class Program
    {
        static void Main(string[] args)
        {
            // Names match without the .exe extension; if none are running, the array is empty and
            // the loop does nothing.
            System.Diagnostics.Process[] pe = System.Diagnostics.Process.GetProcessesByName("WeChat");
            foreach (System.Diagnostics.Process p in pe)
                p.Kill();    //先结束主程序
            System.Diagnostics.Process[] ppe = System.Diagnostics.Process.GetProcessesByName("WeChatWeb");
            foreach (System.Diagnostics.Process pp in ppe)
                pp.Kill();   //后结束辅助程序（以确保余留的辅助进程也被结束）
        }
    }
}
