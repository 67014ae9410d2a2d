using System.Collections.Generic;

namespace WiFiUSBConfig.Command.Data
{
    /// <summary>
    /// The ids whose write the device acknowledged.
    /// </summary>
    class AckData : IData
    {
        public List<short> SuccessDictIds { get; } = new List<short>();
    }
}
