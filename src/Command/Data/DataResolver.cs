using WiFiUSBConfig.Command.Model;

namespace WiFiUSBConfig.Command.Data
{
    static class DataResolver
    {
        /// <summary>
        /// Tells a frame by its command byte; byte 3 is the count, as in ConvertToDict. An ack
        /// lists its ids high byte first.
        /// </summary>
        public static IData Resolver(byte[] data)
        {
            switch (data[1])
            {
                case CommandMessage.DictCommand:
                    return new DictData() { ItemList = DictItemManager.Instance.ConvertToDict(data) };
                case CommandMessage.WriteCommand:
                    AckData ack = new AckData();
                    for (int i = 0; i < data[3]; i++)
                    {
                        ack.SuccessDictIds.Add((short)(data[4 + i * 2] << 8 | data[5 + i * 2]));
                    }
                    return ack;
                case CommandMessage.StoreCommand:
                    return new StoreData();
            }
            return null;
        }
    }
}
