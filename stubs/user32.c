/* Stand-in for Windows' user32, so that WinAPI (DllImport "user32.dll") runs off Windows.
 * Not the real window manager: a table of windows, each with its current window procedure.
 * Built by the test project into libuser32.so beside ControlLibrary.dll, where Mono finds it. */
#include <stdint.h>

#define GWL_WNDPROC (-4)
#define WM_DESTROY 0x0002
#define MAX_WINDOWS 256

typedef int (*WNDPROC)(void *hWnd, int uMsg, intptr_t wParam, intptr_t lParam);

static WNDPROC windows[MAX_WINDOWS + 1];  /* handle n is windows[n]; null: no window */
static int windowCount = 0;

static int DefaultProc(void *hWnd, int uMsg, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

static WNDPROC *Find(void *hWnd)
{
    intptr_t n = (intptr_t)hWnd;
    return n > 0 && n <= windowCount && windows[n] ? &windows[n] : 0;
}

int IsWindow(void *hWnd)
{
    return Find(hWnd) != 0;
}

WNDPROC GetWindowLong(void *hWnd, int nIndex)
{
    WNDPROC *proc = Find(hWnd);
    return proc && nIndex == GWL_WNDPROC ? *proc : 0;
}

WNDPROC SetWindowLong(void *hWnd, int nIndex, WNDPROC newProc)
{
    WNDPROC *proc = Find(hWnd), old;
    if (!proc || nIndex != GWL_WNDPROC)
        return 0;
    old = *proc;
    *proc = newProc;
    return old;
}

void *CreateWindowEx(unsigned exStyle, const char *className, const char *windowName, unsigned style,
                     int x, int y, int width, int height, void *parent, void *menu, void *instance, void *param)
{
    if (windowCount == MAX_WINDOWS)
        return 0;
    windows[++windowCount] = DefaultProc;
    return (void *)(intptr_t)windowCount;
}

intptr_t SendMessage(void *hWnd, int uMsg, intptr_t wParam, intptr_t lParam)
{
    WNDPROC *proc = Find(hWnd);
    return proc ? (*proc)(hWnd, uMsg, wParam, lParam) : 0;
}

int DestroyWindow(void *hWnd)
{
    WNDPROC *proc = Find(hWnd);
    if (!proc)
        return 0;
    (*proc)(hWnd, WM_DESTROY, 0, 0);
    *proc = 0;
    return 1;
}
