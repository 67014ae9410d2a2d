/*
 * Translates interface strings through a string-to-string map deserialized once from the embedded
 * JSON resource `lan`, in a lazily created singleton. When the UI culture is zh-CN and no `.lang`
 * file sits beside the executable, keys are returned unchanged. Otherwise keys are looked up, and
 * missing ones are stored as their own translation. The same Chinese check picks the date-time
 * format.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Globalization;
using WiFiUSBConfig.Properties;
using System.IO;
using System;

namespace WiFiUSBConfig
{
    class MutiLanManager
    {
        private static readonly object locker = new object();
        /// <summary>
        /// `volatile` together with the second null check inside the lock lets only one thread
        /// construct the instance, while later reads skip the lock.
        /// </summary>
        private static volatile MutiLanManager instance = null;

        public static MutiLanManager Instance {
            get {
                if (instance == null) {
                    lock (locker) {
                        if (instance == null) {
                            instance = new MutiLanManager();
                        }
                    }
                }
                return instance;
            }
        }

        private Dictionary<string, string> _lanDict = new Dictionary<string, string>();
        private string _langFileName = null;

        private MutiLanManager()
        {
            _lanDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(Resources.lan);
        }

        private string LangFileName
        {
            get {
                if (string.IsNullOrEmpty(_langFileName)) {
                    _langFileName = AppDomain.CurrentDomain.FriendlyName;
                    // Swaps the last three characters for "lang", e.g. "WiFiUSBConfig.exe" becomes
                    // "WiFiUSBConfig.lang", so the name must end in a three-letter extension.
                    _langFileName = _langFileName.Substring(0, _langFileName.Length - 3) + "lang";
                }
                return _langFileName;
            }
        }

        public string DateTimeFormatter {
            get {
                if (IsChinese) {
                    return "yyyy年MM月dd日HH:mm";
                }
                else {
                    return "yyyy-MM-dd HH:mm";
                }
            }
        }


        public bool IsChinese {
            get {
                // The file is checked on every call, so creating the `.lang` file switches a zh-CN
                // session to translated strings without a restart.
                return CultureInfo.CurrentUICulture.Name.ToLower() == "zh-cn" && !File.Exists(LangFileName);
            }
        }

        public string this[string key] {
            get {
                if (IsChinese || _lanDict == null) {//简体中文直接返回
                    return key;
                }
                if (string.IsNullOrEmpty(key)) {
                    return key;
                }
                if (!_lanDict.ContainsKey(key)) {
                    // Storing the key means later lookups of an untranslated string hit the map
                    // directly.
                    _lanDict[key] = key;//没找到对应的语言,就简单复制，并储存.
                }
                return _lanDict[key];
            }
        }
    }
}
