/*
 * Keeps one shared manager for a USB HID device with vendor id 0483 and product id 0003.
 * CheckDevice scans the HID device list and records whether a matching device is present. Each
 * command method sends only while that flag is true, and opens the device first if it is not yet
 * connected. Replies arrive through the HID library's data event, are parsed by DataResolver and
 * passed on through one of three typed events, so callers subscribe to those events to get answers
 * to what they sent.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UsbHid;
using WiFiUSBConfig.Command.Data;
using WiFiUSBConfig.Command.Model;


namespace WiFiUSBConfig.Command
{
    class DeviceManager
    {
        private static DeviceManager _instance;

        /// <summary>
        /// Created lazily on first read; construction also subscribes to the HID data event, so no
        /// replies are forwarded until Instance has been read once.
        /// </summary>
        public static DeviceManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DeviceManager();
                }
                return _instance;
            }
        }

        public event OnReceiveDictDataHanlder OnReceiveDictData;
        public event OnReceiveStoreDataHandler OnReceiveStoreData;
        public event OnReceiveAckDataHandler OnReceiveAckData;
        public delegate void OnReceiveDictDataHanlder(DictData data);
        public delegate void OnReceiveStoreDataHandler(StoreData data);
        public delegate void OnReceiveAckDataHandler(AckData data);

        /// <summary>
        /// These hex digits are matched as text against HID device paths in CheckDevice and parsed
        /// as hexadecimal for OpenDevice, so "0483" becomes 1155 and "0003" becomes 3.
        /// </summary>
        string vid = "0483";
        string pid = "0003";
        private DeviceManager()
        {
            UsbHidDevice.Instance.onDataReceived += Instance_onDataReceived;
        }

        /// <summary>
        /// Set by CheckDevice and also publicly writable; every command method returns false
        /// without sending while it is false.
        /// </summary>
        public bool IsDeviceInserted { set; get; }

        public bool CheckDevice()
        {
            List<string> list = new List<string>();
            UsbHidDevice.GetHidDeviceList(ref list);
            // Matches any path containing "vid_0483&pid_0003"; string.Contains compares ordinally
            // and case-sensitively.
            bool b = list.Find(a => a.Contains("vid_" + vid + "&pid_" + pid)) != null;
            IsDeviceInserted = b;
            return b;
        }

        private void Instance_onDataReceived(byte[] data)
        {

            // The runtime type name of the parsed object picks the event; any other type, or an
            // event with no subscribers, is dropped silently.
            IData o = DataResolver.Resolver(data);
            switch (o.GetType().Name)
            {
                case "DictData":

                    OnReceiveDictData?.Invoke(o as DictData);
                    break;
                case "StoreData":

                    OnReceiveStoreData?.Invoke(o as StoreData);
                    break;
                case "AckData":
                    OnReceiveAckData?.Invoke(o as AckData);
                    break;
                default:
                    break;

            }


        }

        /// <summary>
        /// Sends a single ReadDict request for all the given ids; true means only that the request
        /// was handed to the HID layer, and the values arrive later through OnReceiveDictData.
        /// </summary>
        public bool ReadDeviceDict(params Int16[] dictIds)
        {
            if (IsDeviceInserted)
            {
                if (!UsbHidDevice.Instance.IsDeviceConnected)
                {
                    UsbHidDevice.Instance.OpenDevice(int.Parse(vid, System.Globalization.NumberStyles.HexNumber), int.Parse(pid, System.Globalization.NumberStyles.HexNumber));
                }

                UsbHidDevice.Instance.SendMessage(new ReadDict(dictIds));
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool WriteDeviceDict(List<DictItem> dictList)
        {
            if (IsDeviceInserted)
            {
                if (!UsbHidDevice.Instance.IsDeviceConnected)
                {
                    UsbHidDevice.Instance.OpenDevice(int.Parse(vid, System.Globalization.NumberStyles.HexNumber), int.Parse(pid, System.Globalization.NumberStyles.HexNumber));
                }

                // Sends one WriteDict message per item with a 500 ms pause after each, including
                // the last, so the calling thread blocks for about half a second per item; an
                // empty list sends nothing but still returns true.
                foreach (DictItem item in dictList)
                {
                    UsbHidDevice.Instance.SendMessage(new WriteDict(item));
                    System.Threading.Thread.Sleep(500);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool ReadStoreData()
        {
            if (IsDeviceInserted)
            {
                if (!UsbHidDevice.Instance.IsDeviceConnected)
                {
                    UsbHidDevice.Instance.OpenDevice(int.Parse(vid, System.Globalization.NumberStyles.HexNumber), int.Parse(pid, System.Globalization.NumberStyles.HexNumber));
                }

                UsbHidDevice.Instance.SendMessage(new ReadStoreData());
                return true;
            }
            else
            {
                return false;
            }
        }


        public bool Restart()
        {
            if (IsDeviceInserted)
            {
                if (!UsbHidDevice.Instance.IsDeviceConnected)
                {
                    UsbHidDevice.Instance.OpenDevice(int.Parse(vid, System.Globalization.NumberStyles.HexNumber), int.Parse(pid, System.Globalization.NumberStyles.HexNumber));
                }

                UsbHidDevice.Instance.SendMessage(new RestartDevice());
                return true;
            }

            return false;
        }


        public bool Timming()
        {
            if (IsDeviceInserted)
            {
                if (!UsbHidDevice.Instance.IsDeviceConnected)
                {
                    UsbHidDevice.Instance.OpenDevice(int.Parse(vid, System.Globalization.NumberStyles.HexNumber), int.Parse(pid, System.Globalization.NumberStyles.HexNumber));
                }

                // Writes the current local time as a 19-character "yyyy-MM-dd HH:mm:ss" string to
                // dictionary id 5006.
                DictItem item = DictItemManager.Instance.CreateDict(5006, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                UsbHidDevice.Instance.SendMessage(new WriteDict(item));
                return true;
            }

            return false;
        }


        public bool ClearStoreData()
        {
            if (IsDeviceInserted)
            {
                if (!UsbHidDevice.Instance.IsDeviceConnected)
                {
                    UsbHidDevice.Instance.OpenDevice(int.Parse(vid, System.Globalization.NumberStyles.HexNumber), int.Parse(pid, System.Globalization.NumberStyles.HexNumber));
                }


                // Clearing is done as an ordinary dictionary write of "0" to id 5016.
                DictItem item = DictItemManager.Instance.CreateDict(5016, "0");

                UsbHidDevice.Instance.SendMessage(new WriteDict(item));
                return true;
            }
            return false;
        }
    }
}
