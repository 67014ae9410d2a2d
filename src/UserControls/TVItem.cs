namespace WiFiUSBConfig.UserControls
{
    /// <summary>
    /// A combo box choice: shown by Text, stored as Value.
    /// </summary>
    class TVItem
    {
        public string Text { get; set; }
        public string Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
