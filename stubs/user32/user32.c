/* Stand-in for the user32.dll window functions the code calls through DllImport and that Mono's
 * own user32 support (libMonoSupportW) lacks, for running under Mono on Linux: SetWindowText, which
 * RemoteServerSetForm (003) calls on its borderless window when shown. Mono's window has no native
 * caption to set, so the call does nothing and reports success. `make install` maps this name
 * to this library in the user dllmap (~/.mono/config), and keeps the user32 calls Mono itself
 * serves (libMonoSupportW: SetWindowPos, SendMessage, GetWindowLong, FindWindowEx) mapped there. */
int SetWindowText(void *hWnd, const void *lpString)
{
    (void)hWnd;
    (void)lpString;
    return 1;
}
