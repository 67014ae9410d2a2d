using System.Collections.Generic;

namespace WiFiUSBConfig.Command.Model
{
    /// <summary>
    /// One device setting: its wire id, label, display order, type, scale and current value.
    /// </summary>
    class DictItem
    {
        public short DictId { get; set; }
        public string Description { get; set; }
        public int Sort { get; set; }
        public DataTypes DataType { get; set; }
        /// <summary>
        /// Shown value = device value * Multiple.
        /// </summary>
        public float Multiple { get; set; } = 1;
        public bool ReadOnly { get; set; }
        /// <summary>
        /// Visible choice → stored value; null for free text.
        /// </summary>
        public Dictionary<string, string> ValueDescription { get; set; }
        public string DictValue { get; set; }

        public DictItem Clone()
        {
            return (DictItem)MemberwiseClone();
        }

        /// <summary>
        /// True when DictItemManager.ConvertToBytes can encode the text for this item's type.
        /// </summary>
        public bool Verify(string value, out string info)
        {
            DictItem item = Clone();
            item.DictValue = value;
            info = DictItemManager.Instance.ConvertToBytes(item) == null ? MutiLanManager.Instance["格式错误"] : "";
            return info == "";
        }
    }
}
