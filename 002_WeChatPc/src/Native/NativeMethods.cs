/*
 * Imports user32's GetWindowLong and SetWindowLong, with the constants that select a window's
 * style word and its minimize-box bit, for reading and rewriting that style.
 */
using System;
using System.Runtime.InteropServices;

namespace WeChatPc.Native
{
    /// <summary>
    /// Win32 窗口样式读写，供 WindowBehaviorHelper 使用
    /// </summary>
    public static class NativeMethods
    {
        public const int GWL_STYLE = -16;
        public const int WS_MINIMIZEBOX = 0x00020000;

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
