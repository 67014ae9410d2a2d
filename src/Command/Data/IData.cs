namespace WiFiUSBConfig.Command.Data
{
    /// <summary>
    /// A frame the device sent, as DataResolver decodes it.
    /// </summary>
    interface IData
    {
    }
}
