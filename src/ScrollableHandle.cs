/*
 * Replaces a window's procedure with OnWinProc and puts the saved one back on Detach. Attach drops
 * any earlier window first, and OnWinProc hands every message to the saved procedure, then
 * detaches itself on WM_DESTROY.
 */
using System;

namespace ControlLibrary
{
    public class ScrollableHandle
    {
        private IntPtr m_hWnd = IntPtr.Zero;
        private WinAPI.WindowProc m_newWinProc = null;
        private WinAPI.WindowProc m_oldWinProc = null;
        public ScrollableHandle()
        {
            // Held in a field so that the delegate given to SetWindowLong stays reachable while
            // the window calls it.
            m_newWinProc = new WinAPI.WindowProc(this.OnWinProc);
        }
        private int OnWinProc(IntPtr hWnd, int uMsg, IntPtr wParam, IntPtr lParam)
        {
            int nRet = m_oldWinProc(hWnd, uMsg, wParam, lParam);
            if (uMsg == WinAPI.WindowProcTypes.WM_DESTROY)
            {//窗口销毁了需要解除挂接关系
                this.Detach();
            }
            return nRet;
        }

        public IntPtr Attach(IntPtr theHandle)
        {
            if (theHandle == m_hWnd)
            {
                return m_hWnd;
            }
            // Attach returns the previous handle, or IntPtr.Zero when nothing was attached; an
            // invalid theHandle leaves the object detached.
            IntPtr hRet = m_hWnd;
            Detach();
            if (WinAPI.IsWindow(theHandle))
            {
                m_hWnd = theHandle;
                m_oldWinProc = WinAPI.GetWindowLong(m_hWnd, WinAPI.WindowLongFlags.GWL_WNDPROC);
                if (m_oldWinProc != null)
                {
                    WinAPI.SetWindowLong(m_hWnd, WinAPI.WindowLongFlags.GWL_WNDPROC, m_newWinProc);
                }
            }
            return hRet;
        }
        public void Detach()
        {
            if (m_hWnd != IntPtr.Zero && m_oldWinProc != null)
            {
                WinAPI.SetWindowLong(m_hWnd, WinAPI.WindowLongFlags.GWL_WNDPROC, m_oldWinProc);
            }
            m_oldWinProc = null;
            m_hWnd = IntPtr.Zero;
        }
    }
}
