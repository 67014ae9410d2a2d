/*
 * Holds the settings ConvertToDict decoded from one dict reply frame.
 */
using System.Collections.Generic;
using WiFiUSBConfig.Command.Model;

namespace WiFiUSBConfig.Command.Data
{
    class DictData : IData
    {
        public List<DictItem> ItemList { get; set; }
    }
}
