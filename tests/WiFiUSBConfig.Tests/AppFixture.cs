using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using WiFiUSBConfig.UserControls;
using Xunit;

namespace WiFiUSBConfig.Tests
{
    /// <summary>
    /// Starts the program once through Program.Main, with the stand-in device plugged in (a copy
    /// of stubs/device.txt), and drives its window from the test thread.
    /// </summary>
    public class AppFixture : IDisposable
    {
        internal FormMain Form { get; }
        public string DeviceFile { get; } = Path.Combine(Path.GetTempPath(), "wifiusbconfig-device.txt");

        public AppFixture()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.txt"), DeviceFile, true);
            Environment.SetEnvironmentVariable("USBHID_DEVICE", DeviceFile);
            Thread ui = new Thread(() => typeof(FormMain).Assembly.EntryPoint.Invoke(null, null)) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Form = WaitFor(() => Application.OpenForms.OfType<FormMain>().FirstOrDefault(f => f.IsHandleCreated));
            WaitFor(() => Ui(() => Form.Text != "4G/WIFI USB配置软件"));
        }

        /// <summary>
        /// Runs on the window's thread; an exception there comes back to the test, not the loop.
        /// </summary>
        public T Ui<T>(Func<T> func)
        {
            ExceptionDispatchInfo error = null;
            T value = (T)Form.Invoke(new Func<T>(() =>
            {
                try
                {
                    return func();
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                    return default(T);
                }
            }));
            error?.Throw();
            return value;
        }

        public static T WaitFor<T>(Func<T> func, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            T value;
            while (Equals(value = func(), default(T)))
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
            return value;
        }

        public T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public ToolStripItem Button(string name)
        {
            return Ui(() => Find<ToolStrip>(Form, "toolStripMain").Items[name]);
        }

        /// <summary>
        /// Clicks a toolbar button without waiting for it, as a message box may hold the click.
        /// </summary>
        public void Click(string name)
        {
            ToolStripItem button = Button(name);
            Form.BeginInvoke(new Action(() => button.PerformClick()));
        }

        /// <summary>
        /// Waits for the message box that the program shows, closes it and gives its text.
        /// </summary>
        public string CloseMessageBox()
        {
            Form box = WaitFor(() => Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Visible)));
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            Ui(() => { box.Close(); return true; });
            return text;
        }

        /// <summary>
        /// Clicks "read configuration" and waits for the splash to go and all 27 rows to stand.
        /// </summary>
        internal DictCtrl[] Read()
        {
            Click("tsbReadConfig");
            return WaitFor(() => Ui(() =>
            {
                DictCtrl[] rows = Find<TabPage>(Form, "tpDeviceInfo").Controls.OfType<DictCtrl>().ToArray();
                return rows.Length == 27 && !Splash.Instance.Visible ? rows : null;
            }));
        }

        internal DictCtrl Row(DictCtrl[] rows, short id)
        {
            return rows.Single(row => row.DictItem.DictId == id);
        }

        public void Dispose()
        {
            Form.BeginInvoke(new Action(Form.Close));
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
