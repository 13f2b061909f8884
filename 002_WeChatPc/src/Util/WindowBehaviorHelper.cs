/*
 * Puts the minimize-box bit back into a borderless WPF window's style word, so the taskbar can
 * minimize and restore it. The constructor only stores the window. RepairBehavior must be called
 * before the handle exists, because it only hooks SourceInitialized, which fires once when the
 * handle is created.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using WeChatPc.Native;

namespace WeChatPc.Util
{
    /// <summary>
    /// WindowStyle=None 会去掉窗口的最小化样式，任务栏按钮就不能最小化和还原窗口；
    /// RepairBehavior 在窗口句柄生成后把这一样式加回去。
    /// </summary>
    public class WindowBehaviorHelper
    {
        private readonly Window _window;

        public WindowBehaviorHelper(Window window)
        {
            _window = window;
        }

        public void RepairBehavior()
        {
            _window.SourceInitialized += Window_SourceInitialized;
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr handle = new WindowInteropHelper(_window).Handle;
            int style = NativeMethods.GetWindowLong(handle, NativeMethods.GWL_STYLE);
            // OR keeps every other style bit unchanged; setting an already-set bit changes
            // nothing.
            NativeMethods.SetWindowLong(handle, NativeMethods.GWL_STYLE, style | NativeMethods.WS_MINIMIZEBOX);
        }
    }
}
