/*
 * Checks ScrollableHandle against real windows. Each test window gets its own procedure that
 * records the last message and returns it plus 1000, so a result proves a message went through the
 * hook to it. Attach returns IntPtr.Zero for a fresh hook and the handle when it is already
 * attached there.
 */
using System;
using System.Runtime.InteropServices;
using ControlLibrary;
using Xunit;

public class ScrollableHandleTests
{
    [DllImport("user32.dll")]
    static extern IntPtr CreateWindowEx(int exStyle, string className, string windowName, int style,
        int x, int y, int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param);
    [DllImport("user32.dll")]
    static extern IntPtr SendMessage(IntPtr hWnd, int uMsg, IntPtr wParam, IntPtr lParam);
    [DllImport("user32.dll")]
    static extern bool DestroyWindow(IntPtr hWnd);

    int m_nLastMsg;
    /// <summary>
    /// Held in a field so the installed procedure is not collected while the window uses it.
    /// </summary>
    WinAPI.WindowProc m_theOwnProc;

    IntPtr NewWindow()
    {
        IntPtr hWnd = CreateWindowEx(0, "", "", 0, 0, 0, 0, 0, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        m_theOwnProc = (h, msg, w, l) => { m_nLastMsg = msg; return msg + 1000; };
        WinAPI.SetWindowLong(hWnd, WinAPI.WindowLongFlags.GWL_WNDPROC, m_theOwnProc);
        return hWnd;
    }

    [Fact]
    public void HookPassesMessagesOnAndLetsGoOnDestroy()
    {
        IntPtr hWnd = NewWindow();
        var hook = new ScrollableHandle();
        Assert.Equal(IntPtr.Zero, hook.Attach(hWnd));
        Assert.NotSame(m_theOwnProc, WinAPI.GetWindowLong(hWnd, WinAPI.WindowLongFlags.GWL_WNDPROC));
        // 15 plus 1000 comes back, so the hook passed the message on and returned the own
        // procedure's result.
        Assert.Equal(new IntPtr(1015), SendMessage(hWnd, 15, IntPtr.Zero, IntPtr.Zero));
        Assert.Equal(15, m_nLastMsg);

        var theHookProc = WinAPI.GetWindowLong(hWnd, WinAPI.WindowLongFlags.GWL_WNDPROC);
        // A repeat Attach to the same window installs nothing new.
        Assert.Equal(hWnd, hook.Attach(hWnd));
        Assert.Same(theHookProc, WinAPI.GetWindowLong(hWnd, WinAPI.WindowLongFlags.GWL_WNDPROC));

        Assert.True(DestroyWindow(hWnd));
        Assert.Equal(WinAPI.WindowProcTypes.WM_DESTROY, m_nLastMsg);
        // Destroying the window frees the hook, so attaching to a new window counts as fresh
        // again.
        Assert.Equal(IntPtr.Zero, hook.Attach(NewWindow()));
    }

    [Fact]
    public void AttachOfNoWindowAttachesNothingAndDetachRestores()
    {
        var hook = new ScrollableHandle();
        Assert.Equal(IntPtr.Zero, hook.Attach(new IntPtr(9999)));
        // A failed Attach leaves nothing attached, so the second attempt also returns zero.
        Assert.Equal(IntPtr.Zero, hook.Attach(new IntPtr(9998)));

        IntPtr hWnd = NewWindow();
        hook.Attach(hWnd);
        hook.Detach();
        Assert.Same(m_theOwnProc, WinAPI.GetWindowLong(hWnd, WinAPI.WindowLongFlags.GWL_WNDPROC));
        // After Detach the same window attaches afresh.
        Assert.Equal(IntPtr.Zero, hook.Attach(hWnd));
    }
}
