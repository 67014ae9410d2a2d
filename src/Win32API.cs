/*
 * Provides P/Invoke declarations and constants for registering a window for device-change
 * notifications and for reading the broadcast structures those messages carry. The structures are
 * declared as classes with sequential layout, so they marshal by reference and can be filled by
 * `Marshal.PtrToStructure`.
 */
using System; 
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WiFiUSBConfig
{
    internal static class Win32API
    {
        public const Int32 WM_DEVICECHANGE = 0x219;
        public const Int32 DBT_DEVICEARRIVAL = 0x8000;
        public const Int32 DBT_DEVICEREMOVECOMPLETE = 0x8004;
        /// <summary>
        /// Flag telling `RegisterDeviceNotification` that the recipient is a window handle, as
        /// `USBMonitor` uses it.
        /// </summary>
        public const Int32 DEVICE_NOTIFY_WINDOW_HANDLE = (0);
        public const Int32 DEVICE_NOTIFY_SERVICE_HANDLE = (1);
        public const Int32 DBT_DEVTYP_DEVICEINTERFACE = (5);
        public static Guid GUID_DEVINTERFACE_HID = new Guid("4D1E55B2-F16F-11CF-88CB-001111000030");
        /// <summary>
        /// Standard interface class for USB devices, which `USBMonitor` uses as its notification
        /// filter.
        /// </summary>
        public static Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient,
                                      DEV_BROADCAST_DEVICEINTERFACE NotificationFilter,
                                      uint Flags);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern uint UnregisterDeviceNotification(IntPtr hHandle);

        [StructLayout(LayoutKind.Sequential)]
        public class SP_DEVINFO_DATA
        {
            public int cbSize;
            public Guid classGuid;
            public Int32 devInst;
            public ulong reserved;
        }

        /// <summary>
        /// Common header of every device broadcast; `devicetype` tells which full structure follows
        /// at the same address.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class DEV_BROADCAST_HDR
        {
            public Int32 cbSize;
            public Int32 devicetype;
            public Int32 reserved;
        }
        /// <summary>
        /// Three ints and a 16-byte GUID make 28 bytes before `dbcc_name`. `dbcc_name` holds the
        /// first character of the variable-length path, so the marshaled size is that header plus
        /// one char and padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            public short dbcc_name;
        }

    }
}
