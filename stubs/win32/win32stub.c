/*
 * Stand-in for the Windows user32.dll / kernel32.dll functions the program calls through
 * P/Invoke (SendMessage, GetAsyncKeyState, GetSystemMetrics, MessageBeep, SetDllDirectory,
 * DestroyIcon).
 * Built by the project into libwin32stub.so and mapped to those DLL names by the dllmap lines in
 * src/LazyVoiceFinder/App.config when the program runs under Mono. Outside Windows there is no
 * window manager behind these calls, so each one answers as Windows does when it has nothing to
 * do; the window toolkit of the runtime does the real work.
 */
#include <stdint.h>

/* SendMessage: the message is taken as handled with the result 0. */
intptr_t SendMessage(void *hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd; (void)msg; (void)wParam; (void)lParam;
    return 0;
}

/* GetAsyncKeyState: no key or mouse button is down. */
int16_t GetAsyncKeyState(int32_t vKey)
{
    (void)vKey;
    return 0;
}

/* GetSystemMetrics: the scroll bar sizes of a default Windows desktop at 96 DPI; 0 (as Windows
 * returns for an unknown index) for every other metric. */
int32_t GetSystemMetrics(int32_t nIndex)
{
    switch (nIndex) {
    case 2:     /* SM_CXVSCROLL */
    case 3:     /* SM_CYHSCROLL */
        return 17;
    default:
        return 0;
    }
}

/* MessageBeep: the sound is queued; there is no sound device to play it on. */
int32_t MessageBeep(uint32_t uType)
{
    (void)uType;
    return 1;
}

/* SetDllDirectory: succeeds; libraries are found through the normal library search path. */
int32_t SetDllDirectory(const char *lpPathName)
{
    (void)lpPathName;
    return 1;
}

/* DestroyIcon: succeeds; the icon handle belongs to the runtime's drawing library, which keeps
 * its own image behind it. */
int32_t DestroyIcon(void *hIcon)
{
    (void)hIcon;
    return 1;
}
