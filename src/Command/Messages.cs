using System.Collections.Generic;
using UsbHid;
using WiFiUSBConfig.Command.Model;

namespace WiFiUSBConfig.Command
{
    /// <summary>
    /// A frame for the device: a fixed head, a command byte, the length of the payload, then the
    /// payload. The device answers with the same head and command byte, which DataResolver reads.
    /// </summary>
    abstract class CommandMessage : IMessage
    {
        public const byte Head = 0xA5;
        public const byte DictCommand = 0x01;
        public const byte WriteCommand = 0x02;
        public const byte StoreCommand = 0x03;
        public const byte RestartCommand = 0x04;

        private readonly byte _command;
        private readonly byte[] _payload;

        protected CommandMessage(byte command, byte[] payload)
        {
            _command = command;
            _payload = payload ?? new byte[0];
        }

        public byte[] GetBytes()
        {
            List<byte> bytes = new List<byte>() { Head, _command, (byte)_payload.Length };
            bytes.AddRange(_payload);
            return bytes.ToArray();
        }
    }

    /// <summary>
    /// Payload: the id count, then each id high byte first.
    /// </summary>
    class ReadDict : CommandMessage
    {
        public ReadDict(short[] ids) : base(DictCommand, IdBytes(ids)) { }

        private static byte[] IdBytes(short[] ids)
        {
            List<byte> bytes = new List<byte>() { (byte)ids.Length };
            foreach (short id in ids)
            {
                bytes.Add((byte)(id >> 8));
                bytes.Add((byte)id);
            }
            return bytes.ToArray();
        }
    }

    /// <summary>
    /// Payload: ConvertToBytes' output for the item; empty when the item cannot be encoded.
    /// </summary>
    class WriteDict : CommandMessage
    {
        public WriteDict(DictItem item) : base(WriteCommand, DictItemManager.Instance.ConvertToBytes(item)) { }
    }

    class ReadStoreData : CommandMessage
    {
        public ReadStoreData() : base(StoreCommand, null) { }
    }

    class RestartDevice : CommandMessage
    {
        public RestartDevice() : base(RestartCommand, null) { }
    }
}
