/* Stand-in for the user32.dll window functions the code calls through DllImport and that Mono's
 * own user32 support (libMonoSupportW) lacks, for running under Mono on Linux: SetWindowText, which
 * RemoteServerSetForm (003) calls on its borderless window when shown, and ReleaseCapture, which
 * the dialogs' title bar (BaseForm) calls before it asks the window manager to drag the window.
 * Mono's window has no native caption to set and no capture to give back, so both do nothing
 * and report success; and FindWindow, which the Service Manager's update asks whether the
 * installer's window is open: no program here has a native top-level window, so none is found. `make install` maps these names
 * to this library in the user dllmap (~/.mono/config), and keeps the user32 calls Mono itself
 * serves (libMonoSupportW: SetWindowPos, SendMessage, GetWindowLong, FindWindowEx) mapped there. */
int SetWindowText(void *hWnd, const void *lpString)
{
    (void)hWnd;
    (void)lpString;
    return 1;
}

int ReleaseCapture(void)
{
    return 1;
}

int FindWindow(const char *lpClassName, const char *lpWindowName)
{
    (void)lpClassName;
    (void)lpWindowName;
    return 0;
}
