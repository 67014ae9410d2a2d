using System;
using System.Linq;

namespace WiFiUSBConfig.Command.Model
{
    static class ByteExtensions
    {
        /// <summary>
        /// Upper-case hex, e.g. 12 E1 gives "12E1", or "12 E1" with separators.
        /// </summary>
        public static string ToHexStr(this byte[] bytes, bool withSpace)
        {
            return string.Join(withSpace ? " " : "", bytes.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// Inverse of ToHexStr: "12E1" or "12 E1" gives 12 E1; an odd digit count throws.
        /// </summary>
        public static byte[] ToHexBytes(this string hex)
        {
            hex = hex.Replace(" ", "");
            byte[] bytes = new byte[(hex.Length + 1) / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
    }
}
