namespace WiFiUSBConfig.Command.Data
{
    /// <summary>
    /// The device's answer to ReadStoreData.
    /// </summary>
    class StoreData : IData
    {
    }
}
