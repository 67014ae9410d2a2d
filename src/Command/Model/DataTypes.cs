namespace WiFiUSBConfig.Command.Model
{
    /// <summary>
    /// How a setting's value bytes are laid out on the wire.
    /// </summary>
    enum DataTypes
    {
        STRING,
        INT8U,
        INT8S,
        INT16U,
        INT16S,
        INT32U,
        INT32S,
        INT32TimeStamp,
        FLOAT,
        CHAR,
        IP,
        Version,
        BCD
    }
}
