/*
 * Declares the user32 calls and constants for swapping a window's procedure through GWL_WNDPROC,
 * with the procedure marshalled as a delegate, and for checking a handle with IsWindow.
 */
using System;
using System.Runtime.InteropServices;

namespace ControlLibrary
{
    /// <summary>
    /// user32 的窗口过程挂接接口，ScrollableHandle 使用
    /// </summary>
    public class WinAPI
    {
        /// <summary>
        /// A delegate handed to SetWindowLong must stay referenced while installed, or the
        /// collector may free it.
        /// </summary>
        public delegate int WindowProc(IntPtr hWnd, int uMsg, IntPtr wParam, IntPtr lParam);

        public class WindowProcTypes
        {
            public const int WM_DESTROY = 0x0002;
        }
        public class WindowLongFlags
        {
            public const int GWL_WNDPROC = -4;
        }

        [DllImport("user32.dll")]
        public static extern bool IsWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        public static extern WindowProc GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll")]
        public static extern WindowProc SetWindowLong(IntPtr hWnd, int nIndex, WindowProc dwNewLong);
    }
}
