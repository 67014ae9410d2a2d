/*
 * Keeps a fixed registry of device parameters keyed by a 16-bit id, and converts between that
 * registry and a binary list of id/length/value entries. The single instance is built on first use
 * of Instance. Its constructor fills the table with each id's localized label, display order, data
 * type, scale factor, read-only flag and, for switch-like settings, a label-to-value map.
 * ConvertToDict walks a received byte array and returns filled-in items for the ids it knows, and
 * ConvertToBytes does the reverse for items the caller supplies. Both take data type and scale
 * from the registry, not from the caller, and both treat multi-byte values as most significant
 * byte first on the wire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WiFiUSBConfig.Command.Model
{
    /// <summary>
    /// Sole owner of the registry; the constructor is private, so Instance is the only way to reach
    /// it.
    /// </summary>
    class DictItemManager
    {
        /// <summary>
        /// Backing field for the lazily created instance; it stays null until Instance is first
        /// read.
        /// </summary>
        static DictItemManager instance;
        /// <summary>
        /// Builds the manager on the first read and returns the same object after that, so every
        /// Description label is looked up once, at that moment.
        /// </summary>
        public static DictItemManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DictItemManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Registry of template items keyed by parameter id. ConvertToDict casts incoming ids to
        /// Int16, so an id of 0x8000 or more turns negative and matches no key here.
        /// </summary>
        Dictionary<Int16, DictItem> _dict = new Dictionary<short, DictItem>();
        /// <summary>
        /// A duplicate id would make Dictionary.Add throw and abort construction, so each id may
        /// appear only once. Sort runs from 1 to 27 and sets the order DictItems returns, whatever
        /// the insertion order.
        /// </summary>
        DictItemManager()
        {
            // STRING items are carried as UTF-8 text in wire byte order, with no scaling.
            _dict.Add(4833,   new DictItem() { DictId = 4833  , Description = MutiLanManager.Instance["WIFI账号"], Sort = 1, DataType = DataTypes.STRING });
            _dict.Add(5002,   new DictItem() { DictId = 5002  , Description = MutiLanManager.Instance["设备名称"], Sort = 2, DataType = DataTypes.STRING });
            _dict.Add(4834,   new DictItem() { DictId = 4834  , Description = MutiLanManager.Instance["WIFI密码"], Sort = 3, DataType = DataTypes.STRING });
            // A Multiple of 0.1 means the device holds tenths: a raw 235 reads as 23.5, and 23.5
            // is written back as 235.
            _dict.Add(252,    new DictItem() { DictId = 252   , Description = MutiLanManager.Instance["湿度偏差"], Sort = 4, DataType = DataTypes.INT16S, Multiple = 0.1f });
            // ReadOnly marks values the device only reports; ConvertToBytes does not look at this
            // flag and encodes whatever it is given.
            _dict.Add(4832,   new DictItem() { DictId = 4832  , Description = MutiLanManager.Instance["设备型号"], Sort = 5, DataType = DataTypes.STRING, ReadOnly = true });

            _dict.Add(263,    new DictItem() { DictId = 263   , Description = MutiLanManager.Instance["温度偏差"], Sort = 6, DataType = DataTypes.INT16S, Multiple = 0.1f });
            // Version values are shown as "V" + first wire byte + "." + second wire byte, and
            // ConvertToBytes has no case for this type.
            _dict.Add(5003,   new DictItem() { DictId = 5003  , Description = MutiLanManager.Instance["版本号"], Sort = 7, DataType = DataTypes.Version, ReadOnly = true });
            _dict.Add(259,    new DictItem() { DictId = 259   , Description = MutiLanManager.Instance["湿度上限值"], Sort = 8, DataType = DataTypes.INT16S, Multiple = 0.1f });
            _dict.Add(3461,   new DictItem() { DictId = 3461  , Description = MutiLanManager.Instance["当前温度值"], Sort = 9, DataType = DataTypes.INT16S, Multiple = 0.1f, ReadOnly = true });
            _dict.Add(260,    new DictItem() { DictId = 260      , Description = MutiLanManager.Instance["湿度下限值"]  , Sort = 10, DataType = DataTypes.INT16S, Multiple=0.1f});
            _dict.Add(3462,   new DictItem() { DictId = 3462  , Description = MutiLanManager.Instance["当前湿度值"], Sort = 11, DataType = DataTypes.INT16U, Multiple=0.1f, ReadOnly = true });
            _dict.Add(248,    new DictItem() { DictId = 248   , Description = MutiLanManager.Instance["温度上限值"], Sort = 12, DataType = DataTypes.INT16S, Multiple = 0.1f });
            // INT32TimeStamp holds seconds counted from the start of 1970 and is displayed in
            // yyyy-MM-dd HH:mm:ss form.
            _dict.Add(5006,   new DictItem() { DictId = 5006  , Description = MutiLanManager.Instance["当前时间"], Sort = 13, DataType = DataTypes.INT32TimeStamp, ReadOnly = true });
            _dict.Add(249,    new DictItem() { DictId = 249   , Description = MutiLanManager.Instance["温度下限值"], Sort = 14, DataType = DataTypes.INT16S, Multiple =0.1f });
            // ValueDescription maps a label to the raw text value "1" or "0"; ConvertToBytes
            // parses DictValue directly, so the value it is given must be the digit, not the
            // label.
            _dict.Add(40, new DictItem() { DictId = 40, Description =MutiLanManager.Instance["离线存储使能"], Sort = 15, DataType = DataTypes.INT8U, ValueDescription = new Dictionary<string, string>() { {MutiLanManager.Instance["使能"], "1" }, { MutiLanManager.Instance["禁止"], "0" } } });

            _dict.Add(16, new DictItem() { DictId = 16, Description = MutiLanManager.Instance["获取IP方式"], Sort = 16, DataType = DataTypes.INT8U, ValueDescription = new Dictionary<string, string>() { { MutiLanManager.Instance["自动获取"], "1" }, { MutiLanManager.Instance["静态IP"], "0" } } });
            // No Multiple is set for this INT16U item, so its scaling depends on the default
            // DictItem gives Multiple.
            _dict.Add(38, new DictItem() { DictId = 38, Description = MutiLanManager.Instance["离线存储间隔(秒)"], Sort = 17, DataType = DataTypes.INT16U });
            _dict.Add(13, new DictItem() { DictId = 13, Description = MutiLanManager.Instance["静态IP"], Sort = 18, DataType = DataTypes.IP });
            _dict.Add(255, new DictItem() { DictId = 255, Description = MutiLanManager.Instance["报警使能"], Sort = 19, DataType = DataTypes.INT8U, ValueDescription = new Dictionary<string, string>() { { MutiLanManager.Instance["使能"], "1" }, { MutiLanManager.Instance["禁止"], "0" } } });

            _dict.Add(15, new DictItem() { DictId = 15, Description = MutiLanManager.Instance["网关地址"], Sort = 20, DataType = DataTypes.IP });
            _dict.Add(32, new DictItem() { DictId = 32, Description = MutiLanManager.Instance["数据上传间隔(分钟)"], Sort = 21, DataType = DataTypes.INT16U });
            _dict.Add(14, new DictItem() { DictId = 14, Description = MutiLanManager.Instance["子网掩码"], Sort = 22, DataType = DataTypes.IP });
            // BCD items travel as the bytes ToHexBytes produces and are read back through
            // ToHexStr, both in wire order.
            _dict.Add(4831, new DictItem() { DictId = 4831, Description = MutiLanManager.Instance["设备8位地址"], Sort = 23, DataType = DataTypes.BCD });
            _dict.Add(20, new DictItem() { DictId = 20, Description = MutiLanManager.Instance["目标地址"], Sort = 24, DataType = DataTypes.STRING });

            _dict.Add(21, new DictItem() { DictId = 21, Description = MutiLanManager.Instance["目标端口"], Sort = 25, DataType = DataTypes.STRING });
            _dict.Add(22, new DictItem() { DictId = 22, Description = MutiLanManager.Instance["ICCID"], Sort = 26, DataType = DataTypes.STRING, ReadOnly=true });
            _dict.Add(6823, new DictItem() { DictId = 6823, Description = MutiLanManager.Instance["MAC地址"], Sort = 27, DataType = DataTypes.STRING, ReadOnly = true });
        }

        /// <summary>
        /// Returns the Clone() result for a known id rather than the stored entry itself, and null
        /// for an unknown id.
        /// </summary>
        public DictItem this[Int16 id]
        {
            get
            {
                if (_dict.ContainsKey(id))
                {
                    return _dict[id].Clone();
                }
                return null;
            }
        }


        /// <summary>
        /// Holds the stored entries themselves, not clones, in ascending Sort order; a new list is
        /// built on each read, but changing an item in it changes the registry entry.
        /// </summary>
        internal List<DictItem> DictItems
        {
            get
            {
                List<DictItem> list = _dict.Values.ToList();
                list.Sort(new Comparison<DictItem>((a,b) => { return a.Sort.CompareTo(b.Sort); }));
                return list;
            }
        }

        /// <summary>
        /// Unknown ids give null; otherwise the returned item carries the registry's type and scale
        /// plus the caller's raw text value.
        /// </summary>
        public DictItem CreateDict(Int16 dictId, string dictValue)
        {
            DictItem item = this[dictId];
            if (item != null)
            {
                item.DictValue = dictValue;
            }
            return item;
        }

        /// <summary>
        /// Parses a frame whose entry count sits at offset 3 and whose entries start at offset 4,
        /// each a 2-byte id, a 1-byte length and that many value bytes. Ids not in the registry are
        /// stepped over, and decoded items come back in frame order.
        /// </summary>
        public List<DictItem> ConvertToDict(byte[] data)
        {
            List<DictItem> list = new List<DictItem>();
            try
            {
                // A count of zero returns null, while a frame too short to reach offset 3 throws
                // into the catch and returns an empty list.
                byte num = data[3];
                if (num <= 0)
                {
                    return null;
                }
                int index = 4;
                for (byte i = 0; i < num; i++)
                {
                    // The id bytes go through ToHexStr and are parsed as base 16, so with plain
                    // hex text the first byte is the high byte: 12 E1 gives id 4833.
                    byte[] idBytes = new byte[] { data[index], data[index + 1] };
                    int dictId = Convert.ToInt32(idBytes.ToHexStr(false), 16);
                    byte dataLength = data[index + 2];
                    byte[] value = new byte[dataLength];
                    Array.Copy(data, index + 3, value, 0, dataLength);
                    // Values arrive most significant byte first; reversing gives the
                    // low-byte-first order BitConverter reads on a little-endian host. STRING and
                    // BCD reverse again below to restore wire order.
                    Array.Reverse(value);



                    // The cast keeps the low 16 bits. The indexer's null for an unknown id skips
                    // decoding, but the index below still advances past the entry.
                    DictItem dict = this[(Int16)dictId];
                    if (dict != null)
                    {
                        switch (dict.DataType)
                        {
                            case DataTypes.INT8U:
                            case DataTypes.INT8S:
                                {
                                    // Only value[0] is read, which after the reversal is the last
                                    // wire byte; a zero-length value throws here and ends the
                                    // parse.
                                    int v = value[0];
                                    dict.DictValue = v.ToString();
                                }
                                break;
                            case DataTypes.INT16U:
                                {
                                    UInt16 v = BitConverter.ToUInt16(value, 0);
                                    // Multiplying by the float Multiple makes the text a float, so
                                    // steps of 0.1 show as decimals.
                                    dict.DictValue = (v * dict.Multiple).ToString();
                                }
                                break;
                            case DataTypes.INT16S:
                                {
                                    Int16 v = BitConverter.ToInt16(value, 0);
                                    // Example: wire bytes FF 38 become 38 FF, read as -200, and
                                    // with Multiple 0.1 the text is "-20".
                                    dict.DictValue = (v * dict.Multiple).ToString();
                                }
                                break;
                            case DataTypes.INT32U:
                                {
                                    UInt32 v = BitConverter.ToUInt32(value, 0);
                                    dict.DictValue = v.ToString();
                                }
                                break;
                            case DataTypes.INT32TimeStamp:
                                {
                                    UInt32 v = BitConverter.ToUInt32(value, 0);
                                    // The seconds are added to the start of 1970 with no time-zone
                                    // adjustment and printed as yyyy-MM-dd HH:mm:ss.
                                    dict.DictValue = new DateTime(1970, 1, 1).AddSeconds(v).ToString("yyyy-MM-dd HH:mm:ss");
                                }
                                break;
                            case DataTypes.INT32S:
                                {
                                    Int32 v = BitConverter.ToInt32(value, 0);
                                    dict.DictValue = v.ToString();
                                }
                                break;
                            case DataTypes.FLOAT:
                                {
                                    float v = BitConverter.ToSingle(value, 0);
                                    dict.DictValue = v.ToString();
                                }
                                break;
                            case DataTypes.CHAR:
                                {
                                    char v = BitConverter.ToChar(value, 0);
                                    dict.DictValue = v.ToString();
                                }
                                break;
                            case DataTypes.STRING:
                                {
                                    // Undoes the reversal above so the text decodes in the byte
                                    // order it was sent.
                                    Array.Reverse(value);
                                    dict.DictValue = Encoding.UTF8.GetString(value);
                                }
                                break;
                            case DataTypes.IP:
                                {
                                    dict.DictValue = "";
                                    for (int j = value.Length - 1; j >= 0; j--)
                                    {
                                        dict.DictValue += value[j].ToString() + ".";
                                    }
                                    if (dict.DictValue.EndsWith("."))
                                    {
                                        dict.DictValue = dict.DictValue.Substring(0, dict.DictValue.Length - 1);
                                    }
                                }
                                break;
                            case DataTypes.Version:
                                {
                                    // After reversal value[1] is the first wire byte, so 02 05
                                    // shows as "V2.5"; a value shorter than two bytes throws and
                                    // ends the parse.
                                    dict.DictValue = "V" + value[1].ToString() + "." + value[0].ToString();
                                }
                                break;
                            case DataTypes.BCD:
                                {
                                    // Restores wire order before turning the bytes into hex text.
                                    Array.Reverse(value);
                                    dict.DictValue = value.ToHexStr(false);
                                }
                                break;
                        }
                        list.Add(dict);
                    }
                    // Steps past the 2-byte id, the length byte and the value so the next entry
                    // starts right after; both branches agree when the length is 0.
                    if (dataLength == 0)
                    {
                        index += 2 + 1;
                    }
                    else
                    {
                        index += 2 + 1 + dataLength;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception while parsing, such as a frame ending before its declared entries,
            // leaves the items decoded up to that point, and those are returned.
            return list;
        }

        /// <summary>
        /// Encodes items as a count byte followed by, for each encodable item, a 2-byte id, a
        /// 1-byte length and the value, multi-byte parts most significant byte first. The count
        /// sits at offset 0, not at the offset 3 ConvertToDict reads, and the result is null when
        /// nothing could be encoded.
        /// </summary>
        public byte[] ConvertToBytes(params DictItem[] dataList)
        {
            List<byte> bytes = new List<byte>();
            byte count = 0;
            foreach (DictItem item in dataList)
            {
                try
                {
                    // Ids outside the registry are left out and do not add to the count.
                    if (!_dict.ContainsKey(item.DictId))
                    {
                        continue;
                    }
                    // Starting from the registry template means DataType and Multiple come from
                    // here; only the caller's DictValue is used.
                    DictItem model = this[item.DictId].Clone();
                    model.DictValue = item.DictValue;

                    // GetBytes on the Int16 id yields two bytes low first on a little-endian host;
                    // reversing sends the high byte first, so 4833 goes out as 12 E1.
                    byte[] id = BitConverter.GetBytes(model.DictId);
                    Array.Reverse(id);
                    byte[] data = null;
                    switch (model.DataType)
                    {
                        case DataTypes.INT8U:
                        case DataTypes.INT8S:
                            {
                                // Parses base-10 text into one byte; "256" or a label from
                                // ValueDescription throws, and the item is dropped.
                                byte v = Convert.ToByte(model.DictValue, 10);
                                data = new byte[] { v };
                                break;
                            }
                        case DataTypes.INT16U:
                            {
                                // Divided by Multiple, the inverse of ConvertToDict.
                                data = BitConverter.GetBytes(Convert.ToUInt16(Convert.ToSingle(model.DictValue) / model.Multiple));
                                break;
                            }
                        case DataTypes.INT16S:
                            {
                                // Convert.ToInt16 rounds rather than truncates: "-20" / 0.1f is
                                // about -199.99999 and becomes -200, sent as FF 38. Out-of-range
                                // results throw and drop the item.
                                data = BitConverter.GetBytes(Convert.ToInt16(Convert.ToSingle(model.DictValue) / model.Multiple));
                                break;
                            }
                        case DataTypes.INT32U:
                            {
                                data = BitConverter.GetBytes(Convert.ToUInt32(model.DictValue));
                                break;
                            }
                        case DataTypes.INT32TimeStamp:
                            {
                                // DateTime.Parse reads the text with the current culture; the
                                // seconds since the start of 1970 are cut to int and encoded as
                                // four bytes.
                                int total = (int)(DateTime.Parse(model.DictValue) - new DateTime(1970, 1, 1)).TotalSeconds;
                                data = BitConverter.GetBytes(total);
                                break;
                            }
                        case DataTypes.INT32S:
                            {
                                data = BitConverter.GetBytes(Convert.ToInt32(model.DictValue));
                                break;
                            }
                        case DataTypes.FLOAT:
                            {
                                data = BitConverter.GetBytes(Convert.ToSingle(model.DictValue));
                                break;
                            }
                        case DataTypes.CHAR:
                            {
                                data = BitConverter.GetBytes(Convert.ToChar(model.DictValue));
                                break;
                            }
                        case DataTypes.STRING:
                            {
                                byte[] v = Encoding.UTF8.GetBytes(model.DictValue);
                                // Reversed here and again at the shared step below, so the
                                // string's bytes go out in their original order.
                                Array.Reverse(v);
                                data = v;
                                break;
                            }
                        case DataTypes.IP:
                            {
                                List<byte> bs = new List<byte>();
                                string[] strs = model.DictValue.Split('.');
                                Array.Reverse(strs);
                                foreach (string s in strs)
                                {
                                    bs.Add((byte)ushort.Parse(s));
                                }
                                data = bs.ToArray();
                                break;
                            }
                        case DataTypes.BCD:
                            {
                                // As with STRING, the double reversal leaves the ToHexBytes output
                                // in its own order on the wire.
                                byte[] v = model.DictValue.ToHexBytes();
                                Array.Reverse(v);
                                data = v;
                                break;
                            }
                    }
                    // Null data means a type with no case here, such as Version; those items are
                    // skipped and do not add to the count.
                    if (data != null)
                    {
                        bytes.AddRange(id);
                        // Turns BitConverter's low-byte-first output into high byte first, and for
                        // STRING, IP and BCD cancels the earlier reversal. The length is stored in
                        // a single byte.
                        Array.Reverse(data);
                        bytes.Add((byte)data.Length);
                        bytes.AddRange(data);
                        count++;
                    }
                }
                catch
                {
                }
            }
            // The count goes in front only after the loop, because items can be skipped; if no
            // item was encoded the method returns null rather than a lone zero count.
            if (bytes.Count > 0)
            {
                bytes.Insert(0, count);
                return bytes.ToArray();
            }
            return null;
        }
    }

}
