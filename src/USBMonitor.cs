/*
 * Turns Windows device-change messages into insert and remove events carrying a USB vendor ID,
 * product ID and description. `initClass` registers a window handle for USB device-interface
 * broadcasts. The owning window must pass its messages to `WndProc`, which reads the device path
 * from each broadcast and splits it into the event arguments. The finalizer unregisters the
 * notification handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace WiFiUSBConfig
{
    class USBMonitor
    {
        public delegate void OnUSBChangedHandler(string usb_VID, string usb_PID, string usb_Description);
        public event OnUSBChangedHandler OnUSBDeviceInsert = null;
        public event OnUSBChangedHandler OnUSBDeviceRemove = null;
        IntPtr hDeviceNotification;

        /// <summary>
        /// Pass the handle of the window whose message loop forwards to `WndProc`; returns false
        /// when Windows refuses the registration.
        /// </summary>
        public bool initClass(IntPtr Handle)
        {
            if (RegisterHidNotification(Handle))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Lets callers fire the event themselves; does nothing when there are no subscribers.
        /// </summary>
        public void RaiseDeviceInsert(string usb_VID, string usb_PID, string usb_Description)
        {
            if (OnUSBDeviceInsert != null)
            {
                OnUSBDeviceInsert(usb_VID,usb_PID ,usb_Description);
            }
        }
        public void RaiseDeviceRemove(string usb_VID, string usb_PID, string usb_Description)
        {
            if (OnUSBDeviceRemove != null)
            {
                OnUSBDeviceRemove(usb_VID, usb_PID, usb_Description);
            }
        }

        /// <summary>
        /// Uses the handle stored by `RegisterHidNotification`, which is IntPtr.Zero if
        /// registration never ran.
        /// </summary>
        ~USBMonitor()
        {//析构函数   
            Win32API.UnregisterDeviceNotification(hDeviceNotification);
        }

        public void WndProc(ref Message m)
        {
            int DevType;
            Win32API.DEV_BROADCAST_HDR devicetype;
            Win32API.DEV_BROADCAST_DEVICEINTERFACE DeviceInterface;

            switch (m.Msg)//消息
            {
                case Win32API.WM_DEVICECHANGE:
                    {
                        // Only arrival and removal-complete notifications are handled; other
                        // WM_DEVICECHANGE codes fall through.
                        if ((m.WParam.ToInt32() == Win32API.DBT_DEVICEARRIVAL || m.WParam.ToInt32() == Win32API.DBT_DEVICEREMOVECOMPLETE))
                        {
                            devicetype = (Win32API.DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(Win32API.DEV_BROADCAST_HDR));
                            DevType = devicetype.devicetype;//设备类型
                            // Only device-interface broadcasts carry a device path; volume, port
                            // and other broadcast types are skipped.
                            if (DevType == Win32API.DBT_DEVTYP_DEVICEINTERFACE)//设备接口类型
                            {
                                DeviceInterface = (Win32API.DEV_BROADCAST_DEVICEINTERFACE)Marshal.PtrToStructure(m.LParam, typeof(Win32API.DEV_BROADCAST_DEVICEINTERFACE));
                                // 28 is the size of the fixed header (3 ints plus a 16-byte GUID)
                                // before the name.
                                string str = Marshal.PtrToStringAuto(m.LParam + 28, (DeviceInterface.dbcc_size - 28) );
                                // A path such as "\\?\USB#VID_1234&PID_5678#ABC123#{guid}" splits
                                // into four parts: apath[1] holds the IDs and apath[2] the
                                // instance string that becomes the description. The indexing
                                // expects at least three parts and an '&' in the second.
                                string[] apath = str.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
                                string[] vidPid = apath[1].Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries);
                                // Upper-casing first lets lowercase prefixes match too, e.g.
                                // "vid_1234" becomes "1234".
                                vidPid[0]=vidPid[0].ToUpper().Replace("VID_", "");
                                vidPid[1] = vidPid[1].ToUpper().Replace("PID_", "");
                                if ((OnUSBDeviceInsert != null) && (m.WParam.ToInt32() == Win32API.DBT_DEVICEARRIVAL))
                                {//插入的时                            
                                    OnUSBDeviceInsert(vidPid[0], vidPid[1], apath[2]);
                                }
                                if ((OnUSBDeviceRemove != null) && (m.WParam.ToInt32() == Win32API.DBT_DEVICEREMOVECOMPLETE))
                                {//移除的时候                            
                                    OnUSBDeviceRemove(vidPid[0], vidPid[1], apath[2]);
                                }
                            }
                        }

                    }
                    break;
                default:
                    break;
            }
        }
        //注册监听设备使用  lpDeviceInterface指针
        private bool RegisterHidNotification(IntPtr Handle)
        {
            // Filters for the USB device interface class only, and sizes the structure from its
            // own marshaled layout.
            Win32API.DEV_BROADCAST_DEVICEINTERFACE notification = new Win32API.DEV_BROADCAST_DEVICEINTERFACE();
            int Size = Marshal.SizeOf(notification);
            notification.dbcc_size = Size;
            notification.dbcc_devicetype = Win32API.DBT_DEVTYP_DEVICEINTERFACE;
            notification.dbcc_classguid = Win32API.GUID_DEVINTERFACE_USB_DEVICE;   
            notification.dbcc_reserved = 0;
            notification.dbcc_name = 0;
            IntPtr NotificationPtr = Marshal.AllocHGlobal(Size);
            Marshal.StructureToPtr(notification, NotificationPtr, true);  
            hDeviceNotification = Win32API.RegisterDeviceNotification(Handle, notification, Win32API.DEVICE_NOTIFY_WINDOW_HANDLE);
            Marshal.FreeHGlobal(NotificationPtr);
            // A zero handle means registration failed.
            if (hDeviceNotification == IntPtr.Zero)
            {
                return false;
            }
            return true;
        }
    }

}
