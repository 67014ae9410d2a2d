/*
 * Traces values through the wire format without the window: items are encoded with ConvertToBytes,
 * wrapped by Reply into a device reply, and decoded by ConvertToDict or DataResolver. All tests
 * use the shared DictItemManager, and the App collection runs them after the program has started,
 * in sequence with the window tests.
 */
using System.Collections.Generic;
using System.Linq;
using WiFiUSBConfig.Command.Data;
using WiFiUSBConfig.Command.Model;
using Xunit;

namespace WiFiUSBConfig.Tests
{
    /// <summary>
    /// The rules that reading and writing rest on: DictItemManager's decoding and encoding,
    /// DictItem.Verify and DataResolver.
    /// </summary>
    [Collection("App")]
    public class ConversionTests
    {
        static DictItemManager Manager
        {
            get { return DictItemManager.Instance; }
        }

        /// <summary>
        /// A dict reply: three leading bytes, then ConvertToBytes' layout from the count on.
        /// </summary>
        static byte[] Reply(params byte[] body)
        {
            // Byte 2 holds the body length and decoding reads the item count from byte 3, so
            // body[0] is the count.
            return new byte[] { 0xA5, 0x01, (byte)body.Length }.Concat(body).ToArray();
        }

        [Theory]
        [InlineData(5002, "TH-Logger")]
        [InlineData(259, "35")]
        [InlineData(38, "60")]
        [InlineData(40, "1")]
        [InlineData(13, "192.168.1.100")]
        [InlineData(4831, "12345678")]
        [InlineData(5006, "2026-01-01 08:00:00")]
        public void EncodedValueDecodesToTheSameText(short id, string text)
        {
            byte[] bytes = Manager.ConvertToBytes(Manager.CreateDict(id, text));
            List<DictItem> items = Manager.ConvertToDict(Reply(bytes));
            Assert.Equal(text, items.Single().DictValue);
        }

        [Fact]
        public void ReplyCutShortGivesWhatDecodedBeforeTheCut()
        {
            // Count 2: id 40 with one value byte, then id 0x0103 (259) claiming two value bytes
            // but followed by only one, so only id 40 decodes.
            List<DictItem> items = Manager.ConvertToDict(Reply(2, 0x00, 0x28, 1, 1, 0x01, 0x03, 2, 0x01));
            Assert.Equal(new short[] { 40 }, items.Select(item => item.DictId));
        }

        [Fact]
        public void UnknownIdIsSkippedOnBothSides()
        {
            // 0x270F is 9999, an id the manager does not know; its value byte is skipped and id 40
            // still decodes.
            List<DictItem> items = Manager.ConvertToDict(Reply(2, 0x27, 0x0F, 1, 9, 0x00, 0x28, 1, 1));
            Assert.Equal(new short[] { 40 }, items.Select(item => item.DictId));

            DictItem unknown = Manager.CreateDict(40, "1");
            unknown.DictId = 9999;
            // The 9999 item is dropped from the count and the body alike: count 1, id 0x0028,
            // length 1, value 1.
            Assert.Equal(new byte[] { 1, 0x00, 0x28, 1, 1 }, Manager.ConvertToBytes(unknown, Manager.CreateDict(40, "1")));
        }

        [Fact]
        public void VerifyRefusesWhatItsTypeCannotTake()
        {
            string info;
            Assert.False(Manager[259].Verify("", out info));
            Assert.Equal("Invalid value", info);
            Assert.False(Manager[40].Verify("x", out info));
            // Seven characters, where this setting reads back as eight hex digits.
            Assert.False(Manager[4831].Verify("1234567", out info));
            Assert.True(Manager[259].Verify("35", out info));
        }

        [Fact]
        public void ResolverTellsFramesByCommandByte()
        {
            DictData dict = Assert.IsType<DictData>(DataResolver.Resolver(Reply(1, 0x00, 0x28, 1, 1)));
            Assert.Equal("1", dict.ItemList.Single().DictValue);
            // Count 2, then ids 0x138E (5006) and 0x0103 (259), each high byte first.
            AckData ack = Assert.IsType<AckData>(DataResolver.Resolver(new byte[] { 0xA5, 0x02, 5, 2, 0x13, 0x8E, 0x01, 0x03 }));
            Assert.Equal(new short[] { 5006, 259 }, ack.SuccessDictIds);
            Assert.IsType<StoreData>(DataResolver.Resolver(new byte[] { 0xA5, 0x03, 1, 0 }));
        }
    }
}
