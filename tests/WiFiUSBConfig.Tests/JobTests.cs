/*
 * Drives the running program as a user would through the shared AppFixture: clicking toolbar
 * buttons, filling rows, closing message boxes and reading what the window shows, with direct
 * DeviceManager calls where no button reaches. The device memory lives in the fixture's device
 * file. Tests that change it put it back in a finally block or by a second write, because other
 * tests expect the starting values. Protected window members are reached by reflection, and
 * control access goes through app.Ui on the window's thread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using UsbHid;
using WiFiUSBConfig.Command;
using WiFiUSBConfig.Command.Data;
using WiFiUSBConfig.Command.Model;
using WiFiUSBConfig.UserControls;
using Xunit;

namespace WiFiUSBConfig.Tests
{
    [Collection("App")]
    public class JobTests
    {
        /// <summary>
        /// One program shared by every test in the App collection, passed in by xUnit.
        /// </summary>
        readonly AppFixture app;

        public JobTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>
        /// Reads a child control's text on the window's thread, as WinForms requires.
        /// </summary>
        string Text(DictCtrl row, string name)
        {
            return app.Ui(() => app.Find<Control>(row, name).Text);
        }

        void Set(DictCtrl row, string value, bool tick)
        {
            app.Ui(() => app.Find<TextBox>(row, "txtDictValue").Text = value);
            app.Ui(() => app.Find<CheckBox>(row, "chkWriteDict").Checked = tick);
        }

        [Fact]
        public void Start_GetsJsonFromResourceAndOpensEnglishWindowWithDeviceConnected()
        {
            Assembly json = AppDomain.CurrentDomain.GetAssemblies().Single(a => a.GetName().Name == "Newtonsoft.Json");
            // An empty Location means the assembly was loaded from bytes; with no dll beside the
            // binaries, it must have come from the Newtonsoft_Json resource.
            Assert.Equal("", json.Location);
            Assert.False(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Newtonsoft.Json.dll")));

            Assert.Equal("4G/WIFI USB Configuration", app.Ui(() => app.Form.Text));
            var buttons = app.Ui(() => app.Find<ToolStrip>(app.Form, "toolStripMain").Items.Cast<ToolStripItem>().Where(b => b.Visible).Select(b => b.Text).ToArray());
            Assert.Equal(new[] { "Read Config", "Write Config", "Device Timing" }, buttons);
            Assert.Equal("Device Parameters", app.Ui(() => app.Find<TabPage>(app.Form, "tpDeviceInfo").Text));
            Assert.True(DeviceManager.Instance.IsDeviceInserted);
        }

        [Fact]
        public void Language_EnglishFromTableChineseKeysOnChineseCulture_EveryKeyTranslated()
        {
            // The UI culture belongs to the thread, so it is restored for whatever runs here next.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                Assert.Equal("Read Config", MutiLanManager.Instance["读取配置"]);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
                Assert.Equal("读取配置", MutiLanManager.Instance["读取配置"]);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }

            // Five levels up from the output folder lies src, which is scanned for every literal
            // translator key.
            string src = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../src");
            var keys = Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories)
                .SelectMany(file => Regex.Matches(File.ReadAllText(file), "MutiLanManager\\.Instance\\[\"([^\"]+)\"\\]").Cast<Match>())
                .Select(match => match.Groups[1].Value).Distinct().ToList();
            // Without this floor an empty key list, say from a wrong path, would pass Assert.All
            // vacuously.
            Assert.True(keys.Count >= 43);
            Assert.All(keys, key => Assert.Contains("\"" + key + "\":", Properties.Resources.lan));
        }

        [Fact]
        public void Read_ShowsAllSettingsSortedTwoToALineDecodedByType()
        {
            DictCtrl[] rows = app.Read();

            // Rows follow Sort 1 to 27; the first two share a top and the third sits lower, so
            // settings stand two to a line.
            Assert.Equal(Enumerable.Range(1, 27), rows.Select(row => row.DictItem.Sort));
            Assert.Equal(rows[0].Top, rows[1].Top);
            Assert.True(rows[2].Top > rows[1].Top);
            Assert.Equal("Device Model", Text(app.Row(rows, 4832), "lbDescription"));
            Assert.Equal("V1.2", Text(app.Row(rows, 5003), "txtDictValue"));
            Assert.Equal("-0.5", Text(app.Row(rows, 263), "txtDictValue"));
            Assert.Equal("192.168.1.100", Text(app.Row(rows, 13), "txtDictValue"));
            Assert.Equal("FFFFFFFF", Text(app.Row(rows, 4831), "txtDictValue"));
            // A choice row shows the choice text, not the stored value.
            Assert.Equal("Disable", Text(app.Row(rows, 255), "cbbDictValue"));
            Assert.False(app.Ui(() => app.Find<CheckBox>(app.Row(rows, 4832), "chkWriteDict").Visible));
            Assert.True(app.Ui(() => app.Find<CheckBox>(app.Row(rows, 4831), "chkWriteDict").Visible));
        }

        [Fact]
        public void ReadTimeout_ShowsReadFailedAndHidesSplash()
        {
            string device = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.txt");
            // With the file gone the device counts as unplugged and nothing answers.
            File.Delete(app.DeviceFile);
            try
            {
                DateTime start = DateTime.Now;
                app.Click("tsbReadConfig");
                Assert.Equal("Read failed", app.CloseMessageBox());
                // The message comes 3 to 6 seconds after the click, so the failure comes from the
                // read timing out.
                Assert.InRange((DateTime.Now - start).TotalSeconds, 3, 6);
                AppFixture.WaitFor(() => !app.Ui(() => Splash.Instance.Visible));

                // A device without the last setting (6823) leaves only the last request unanswered.
                File.WriteAllLines(app.DeviceFile, File.ReadAllLines(device).Where(line => !line.StartsWith("6823")));
                // The device reads its file only when opened, so reopening loads the shortened
                // memory.
                UsbHidDevice.Instance.OpenDevice(0x0483, 0x0003);
                app.Click("tsbReadConfig");
                Assert.Equal("Read failed", app.CloseMessageBox());
                AppFixture.WaitFor(() => !app.Ui(() => Splash.Instance.Visible));
            }
            finally
            {
                // Copying the full file back and reopening restore the memory other tests expect.
                File.Copy(device, app.DeviceFile, true);
                UsbHidDevice.Instance.OpenDevice(0x0483, 0x0003);
            }
        }

        [Fact]
        public void Write_RefusesInvalidRowsThenWritesTickedRowsAndReadsThemBack()
        {
            DictCtrl[] rows = app.Read();
            string name = Text(app.Row(rows, 5002), "txtDictValue");
            Set(app.Row(rows, 5002), name + "-1", true);
            Set(app.Row(rows, 248), "", true);
            // The click runs synchronously, so the invalid row's mark can be checked right after,
            // with no wait.
            app.Ui(() => { app.Button("tsbWriteConfig").PerformClick(); return true; });
            Assert.Equal("Invalid value", Text(app.Row(rows, 248), "lbInfo"));

            rows = app.Read();
            // 5002 is unchanged on the device, so one invalid ticked row stops the whole write,
            // valid rows included.
            Assert.Equal(name, Text(app.Row(rows, 5002), "txtDictValue"));
            Set(app.Row(rows, 5002), name + "-1", true);
            Set(app.Row(rows, 259), "35", true);
            app.Click("tsbWriteConfig");
            // Click returns at once, so the test polls both info labels until the acknowledgements
            // arrive.
            AppFixture.WaitFor(() => Text(app.Row(rows, 5002), "lbInfo") == "Set OK" && Text(app.Row(rows, 259), "lbInfo") == "Set OK");

            rows = app.Read();
            Assert.Equal(name + "-1", Text(app.Row(rows, 5002), "txtDictValue"));
            Assert.Equal("35", Text(app.Row(rows, 259), "txtDictValue"));

            // A choice row whose value matches no choice is written back as it was read.
            DeviceManager.Instance.WriteDeviceDict(new List<DictItem> { DictItemManager.Instance.CreateDict(255, "2") });
            rows = app.Read();
            app.Ui(() => app.Find<CheckBox>(app.Row(rows, 255), "chkWriteDict").Checked = true);
            app.Ui(() => { app.Button("tsbWriteConfig").PerformClick(); return true; });
            AppFixture.WaitFor(() => Text(app.Row(rows, 255), "lbInfo") == "Set OK");
            Assert.Equal("", Text(app.Row(app.Read(), 255), "cbbDictValue"));
            // Puts 255 back to 0, which the other tests expect to read as Disable.
            DeviceManager.Instance.WriteDeviceDict(new List<DictItem> { DictItemManager.Instance.CreateDict(255, "0") });
        }

        [Fact]
        public void Timing_WritesLocalTimeAndShowsSuccess()
        {
            app.Click("tsbTimming");
            Assert.Equal("Timing succeeded", app.CloseMessageBox());
            // A direct call also returns true and ends in the same message box, which must be
            // closed.
            Assert.True(DeviceManager.Instance.Timming());
            Assert.Equal("Timing succeeded", app.CloseMessageBox());
            // The timestamp read back lies within 30 seconds before now, so local time was
            // written.
            DateTime time = DateTime.Parse(Text(app.Row(app.Read(), 5006), "txtDictValue"));
            Assert.InRange((DateTime.Now - time).TotalSeconds, 0, 30);
        }

        [Fact]
        public void NoDevice_NothingIsSentAndEachButtonSaysNotInserted()
        {
            // A missing path makes the device count as unplugged.
            Environment.SetEnvironmentVariable("USBHID_DEVICE", app.DeviceFile + ".missing");
            try
            {
                Assert.False(DeviceManager.Instance.CheckDevice());
                Assert.False(DeviceManager.Instance.ReadDeviceDict(5002));
                foreach (string button in new[] { "tsbReadConfig", "tsbWriteConfig", "tsbTimming" })
                {
                    app.Click(button);
                    Assert.Equal("Device not inserted", app.CloseMessageBox());
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("USBHID_DEVICE", app.DeviceFile);
                // CheckDevice restores the inserted state once the path names the file again.
                DeviceManager.Instance.CheckDevice();
            }
        }

        /// <summary>
        /// A WM_DEVICECHANGE message laid out as Windows lays it out: a DEV_BROADCAST_DEVICEINTERFACE
        /// whose name starts at byte 28, in the platform's Auto character set.
        /// </summary>
        void SendDeviceChange(int change, string name)
        {
            // Auto means UTF-16 when the default character size is two bytes; the name ends with a
            // null.
            Encoding encoding = Marshal.SystemDefaultCharSize == 2 ? Encoding.Unicode : Encoding.UTF8;
            byte[] text = encoding.GetBytes(name + "\0");
            IntPtr buffer = Marshal.AllocHGlobal(28 + text.Length);
            try
            {
                // Layout: total size, device type 5 for a device interface, a reserved zero, a
                // class GUID at offset 12, then the name at offset 28.
                Marshal.WriteInt32(buffer, 0, 28 + text.Length);
                Marshal.WriteInt32(buffer, 4, 5);
                Marshal.WriteInt32(buffer, 8, 0);
                Marshal.Copy(Guid.NewGuid().ToByteArray(), 0, buffer + 12, 16);
                Marshal.Copy(text, 0, buffer + 28, text.Length);
                // 0x219 is WM_DEVICECHANGE; the change code goes in WParam and the buffer in
                // LParam.
                object[] args = { System.Windows.Forms.Message.Create(app.Ui(() => app.Form.Handle), 0x219, (IntPtr)change, buffer) };
                app.Ui(() => typeof(FormMain).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.Form, args));
            }
            finally
            {
                // Freed only after WndProc returns, since the message carries just a pointer into
                // it.
                Marshal.FreeHGlobal(buffer);
            }
        }

        [Fact]
        public void Plug_DeviceChangeMessagesReachMonitorAndSetInserted()
        {
            const string path = @"\\?\USB#VID_0483&PID_0003#6&2B1C0D3&0&1#{a5dcbf10-6530-11d2-901f-00c04fb951ed}";
            try
            {
                // 0x8004 is a removal; one for another vendor id leaves the device counted as
                // inserted.
                SendDeviceChange(0x8004, path.Replace("0483", "1234"));
                Assert.True(DeviceManager.Instance.IsDeviceInserted);
                SendDeviceChange(0x8004, path);
                Assert.False(DeviceManager.Instance.IsDeviceInserted);
                // 0x8000 is an arrival.
                SendDeviceChange(0x8000, path);
                Assert.True(DeviceManager.Instance.IsDeviceInserted);
            }
            finally
            {
                // Resets the flag from the device itself so later tests start inserted.
                DeviceManager.Instance.CheckDevice();
            }
        }

        [Fact]
        public void CopyName_DoubleClickPutsLabelAndIdOnClipboard()
        {
            DictCtrl row = app.Row(app.Read(), 5002);
            string text = app.Ui(() =>
            {
                Label label = app.Find<Label>(row, "lbDescription");
                // OnDoubleClick is protected, so reflection raises the double click a user would
                // make.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(label, new object[] { EventArgs.Empty });
                // Read on the window's thread, which the fixture starts in the single-threaded
                // apartment the clipboard needs.
                return Clipboard.GetText();
            });
            Assert.Equal("Device Name:5002", text);
        }

        [Fact]
        public void UnusedCalls_StoreReadIsAnsweredAndRestartAndClearAreSent()
        {
            StoreData store = null;
            DeviceManager.OnReceiveStoreDataHandler handler = data => store = data;
            DeviceManager.Instance.OnReceiveStoreData += handler;
            try
            {
                Assert.True(DeviceManager.Instance.ReadStoreData());
                // WaitFor polls until the handler has stored a non-null answer.
                AppFixture.WaitFor(() => store);
                Assert.True(DeviceManager.Instance.Restart());
                Assert.True(DeviceManager.Instance.ClearStoreData());
                // Setting 255 still reads Disable after the restart and clear calls.
                Assert.Equal("Disable", Text(app.Row(app.Read(), 255), "cbbDictValue"));
            }
            finally
            {
                // The manager outlives this test, so the handler is removed even when an assertion
                // fails.
                DeviceManager.Instance.OnReceiveStoreData -= handler;
            }
        }
    }
}
