// Stand-in for the outside USB HID library (namespace UsbHid, served by no registry) and for the
// temperature and humidity logger behind it, which these machines lack.
// The device is plugged in while the environment variable USBHID_DEVICE names a file that
// exists. That file is the device's memory as it starts: a line per setting, its decimal id and
// its value bytes in hex, in wire order. Writes are kept in memory until the device is opened
// again. Frames: a head byte, a command byte, the payload's length, then the payload, whose
// first byte is a count.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace UsbHid
{
    public interface IMessage
    {
        byte[] GetBytes();
    }

    public delegate void DataReceivedHandler(byte[] data);

    public class UsbHidDevice
    {
        const byte ReadCommand = 0x01, WriteCommand = 0x02, StoreCommand = 0x03;

        public static UsbHidDevice Instance { get; } = new UsbHidDevice();

        public event DataReceivedHandler onDataReceived;

        public bool IsDeviceConnected { get; private set; }

        Dictionary<short, byte[]> _memory;

        static string MemoryFile
        {
            get { return Environment.GetEnvironmentVariable("USBHID_DEVICE"); }
        }

        static bool Plugged
        {
            get { return File.Exists(MemoryFile); }
        }

        public static void GetHidDeviceList(ref List<string> list)
        {
            if (Plugged)
            {
                list.Add(@"\\?\hid#vid_0483&pid_0003#6&2b1c0d3&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}");
            }
        }

        public bool OpenDevice(int vid, int pid)
        {
            IsDeviceConnected = Plugged && vid == 0x0483 && pid == 0x0003;
            if (IsDeviceConnected)
            {
                _memory = File.ReadAllLines(MemoryFile)
                    .Where(line => line.Trim() != "" && !line.StartsWith("#"))
                    .Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    .ToDictionary(parts => short.Parse(parts[0]), parts => Hex(parts.Length > 1 ? parts[1] : ""));
            }
            return IsDeviceConnected;
        }

        /// <summary>
        /// A read answers each id with the value it holds, and not at all when it lacks one; a
        /// write keeps the values and acknowledges their ids; a store read answers an empty store;
        /// a restart is not answered.
        /// Answers come on a pool thread. Once the file is gone nothing answers.
        /// </summary>
        public bool SendMessage(IMessage message)
        {
            if (!IsDeviceConnected || !Plugged)
            {
                return false;
            }
            byte[] frame = message.GetBytes();
            byte command = frame[1];
            if (command != ReadCommand && command != WriteCommand && command != StoreCommand)
            {
                return true;
            }
            List<byte> answer = new List<byte>();
            byte count = 0;
            for (int i = 4; i < 3 + frame[2]; count++)
            {
                short id = (short)(frame[i] << 8 | frame[i + 1]);
                if (command == ReadCommand && !_memory.ContainsKey(id))
                {
                    return true;
                }
                answer.Add(frame[i]);
                answer.Add(frame[i + 1]);
                if (command == ReadCommand)
                {
                    byte[] value = _memory[id];
                    answer.Add((byte)value.Length);
                    answer.AddRange(value);
                    i += 2;
                }
                else
                {
                    _memory[id] = frame.Skip(i + 3).Take(frame[i + 2]).ToArray();
                    i += 3 + frame[i + 2];
                }
            }
            answer.InsertRange(0, new byte[] { frame[0], command, (byte)(answer.Count + 1), count });
            byte[] reply = answer.ToArray();
            ThreadPool.QueueUserWorkItem(state => onDataReceived?.Invoke(reply));
            return true;
        }

        static byte[] Hex(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }
    }
}
