/* Stand-in for Windows' user32.dll device notification calls, which these machines lack.
   Mono loads it as libuser32.so from beside the exe. Registration always succeeds; no
   WM_DEVICECHANGE message ever comes from it. */
static int notification;

void *RegisterDeviceNotification(void *recipient, void *filter, unsigned int flags)
{
    return &notification;
}

unsigned int UnregisterDeviceNotification(void *handle)
{
    return 1;
}
