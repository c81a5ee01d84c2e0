/*
 * Stand-in for the Windows user32.dll / kernel32.dll functions the program calls through
 * P/Invoke (SendMessage, GetAsyncKeyState, GetSystemMetrics, MessageBeep, SetDllDirectory).
 * Built by the project into libwin32stub.so and mapped to those DLL names by the dllmap lines in
 * src/LazyVoiceFinder/App.config when the program runs under Mono. Outside Windows there is no
 * window manager behind these calls, so each one (but the Pause key of GetAsyncKeyState, read
 * from the X display) answers as Windows does when it has nothing to do; the window toolkit of
 * the runtime does the real work.
 */
#include <dlfcn.h>
#include <stddef.h>
#include <stdint.h>

/* SendMessage: the message is taken as handled with the result 0. */
intptr_t SendMessage(void *hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd; (void)msg; (void)wParam; (void)lParam;
    return 0;
}

/* GetAsyncKeyState: the Pause key (the program's cancel key) is read from the X display's keymap
 * through libX11, loaded on first use; no other key or mouse button, and nothing without a
 * display, is down. */
int16_t GetAsyncKeyState(int32_t vKey)
{
    static void *display;
    static int (*queryKeymap)(void *, char *);
    static unsigned char (*keysymToKeycode)(void *, unsigned long);
    char keys[32];
    unsigned char code;

    if (vKey != 0x13) {     /* VK_PAUSE */
        return 0;
    }
    if (display == NULL) {
        void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
        void *(*openDisplay)(const char *) = x11 ? (void *(*)(const char *))dlsym(x11, "XOpenDisplay") : NULL;
        queryKeymap = x11 ? (int (*)(void *, char *))dlsym(x11, "XQueryKeymap") : NULL;
        keysymToKeycode = x11 ? (unsigned char (*)(void *, unsigned long))dlsym(x11, "XKeysymToKeycode") : NULL;
        display = openDisplay && queryKeymap && keysymToKeycode ? openDisplay(NULL) : NULL;
        if (display == NULL) {
            return 0;
        }
    }
    code = keysymToKeycode(display, 0xff13);    /* XK_Pause */
    if (code == 0 || !queryKeymap(display, keys)) {
        return 0;
    }
    return (keys[code / 8] >> (code % 8)) & 1 ? (int16_t)0x8000 : 0;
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
