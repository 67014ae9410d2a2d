/*
 * Main window for configuring a USB device through dictionary items. A read sends one item id at a
 * time: the first id goes out at once and the rest wait in a queue. Each reply adds its items,
 * stamps the reply time and sends the next id. When the queue is empty, the items are sorted and
 * laid out as DictCtrl editors, and a one-second timer gives up if replies stop. Writes send only
 * the selected editors that pass verification, and acknowledgements are passed back to the
 * editors. USB insert and remove events, fed by WndProc, keep IsDeviceInserted and the status icon
 * current.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WiFiUSBConfig.Command;
using WiFiUSBConfig.Command.Data;
using WiFiUSBConfig.Command.Model;
using WiFiUSBConfig.UserControls;

namespace WiFiUSBConfig
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Raises the insert and remove events only if initClass succeeded in Load and WndProc
        /// passes it every window message.
        /// </summary>
        private USBMonitor _monitor = new USBMonitor();
        /// <summary>
        /// Ids still to be requested for the current read, one request per reply; cleared when a
        /// read times out.
        /// </summary>
        private Queue<short[]> _dictIdsQueue = new Queue<short[]>();
        /// <summary>
        /// Collects the items from all replies of one read; emptied at the start of each read.
        /// </summary>
        private List<DictItem> dictItemList = new List<DictItem>();

        /// <summary>
        /// Set when a read starts and on each reply; the timer measures silence from this.
        /// </summary>
        private DateTime lastReceiveDictData;

        public FormMain()
        {
            InitializeComponent();

            _monitor.OnUSBDeviceInsert += _monitor_OnUSBDeviceInsert;
            _monitor.OnUSBDeviceRemove += _monitor_OnUSBDeviceRemove;
            DeviceManager.Instance.OnReceiveDictData += Instance_OnReceiveDictData;
            DeviceManager.Instance.OnReceiveAckData += Instance_OnReceiveAckData;
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // Translations are looked up with the Chinese text as the key.
            this.Text = MutiLanManager.Instance["4G/WIFI USB配置软件"];
            this.tsbReadConfig.ToolTipText = this.tsbReadConfig.Text = MutiLanManager.Instance["读取配置"];
            this.tsbWriteConfig.ToolTipText = this.tsbWriteConfig.Text = MutiLanManager.Instance["写入配置"];
            this.tsbTimming.ToolTipText = this.tsbTimming.Text = MutiLanManager.Instance["设备校时"];
            this.tpDeviceInfo.Text = MutiLanManager.Instance["设备参数"];

            // A failure only shows a message, so the form still opens but gets no insert or remove
            // events.
            if (!_monitor.initClass(Handle))
            {
                MessageBox.Show(MutiLanManager.Instance["USB设备初始化失败"]);
            }
            // Sets the icon for a device already attached at startup, since no insert event will
            // arrive for it.
            if (DeviceManager.Instance.CheckDevice())
                this.tsLabelDeviceStatus.Image = Properties.Resources.usb_connected;

            UserControls.Splash.Instance.Holder = this;
        }

        private void tsbReadConfig_Click(object sender, EventArgs e)
        {
            if (!DeviceManager.Instance.IsDeviceInserted)
            {
                MessageBox.Show(MutiLanManager.Instance["设备未插入"]);
                return;
            }

            this.dictItemList.Clear();
            var items = DictItemManager.Instance.DictItems;
            // Starts at 1 because items[0] is requested directly below; with 5 items, ids 1 to 4
            // are queued and id 0 is sent now.
            for (int i = 1; i < items.Count; i++)
            {
                this._dictIdsQueue.Enqueue(new short[] { items[i].DictId });
            }

            // Stamped before sending, so time left over from an earlier read can't end this one at
            // once.
            this.lastReceiveDictData = DateTime.Now;
            DeviceManager.Instance.ReadDeviceDict(new short[] { items[0].DictId });
            this.timerCheckDictReadComplated.Enabled = true;

            UserControls.Splash.Instance.ShowSplash();
        }

        private void tsbWriteConfig_Click(object sender, EventArgs e)
        {
            if (!DeviceManager.Instance.IsDeviceInserted)
            {
                MessageBox.Show(MutiLanManager.Instance["设备未插入"]);
                return;
            }

            var dictCtrls = this.tpDeviceInfo.Controls.Cast<DictCtrl>().Where(ctrl => ctrl != null).ToList();
            // Nothing is verified or sent unless at least one editor is selected.
            if (dictCtrls.Count(item => item.Selected) > 0)
            {
                bool verified = true;
                foreach (var ctrl in dictCtrls)
                {
                    if (!ctrl.Selected)
                        continue;

                    // The non-short-circuit &= runs Verify on every selected editor, so each shows
                    // its own result, and the write goes ahead only if all of them pass.
                    verified &= ctrl.Verify();
                }

                if (verified)
                    DeviceManager.Instance.WriteDeviceDict(dictCtrls.Where(ctrl => ctrl.Selected).Select(ctrl => ctrl.DictItem).ToList());
            }
        }

        private void tsbTimming_Click(object sender, EventArgs e)
        {
            if (!DeviceManager.Instance.IsDeviceInserted)
            {
                MessageBox.Show(MutiLanManager.Instance["设备未插入"]);
                return;
            }

            // Success comes back as an acknowledgement for id 5006, which
            // Instance_OnReceiveAckData reports.
            DeviceManager.Instance.Timming();
        }

        private void timerCheckDictReadComplated_Tick(object sender, EventArgs e)
        {
            // More than 3 s since the last reply while the timer runs, which a completed load
            // stops. With the 1000 ms tick, failure shows 3 to 4 s after the last reply.
            bool receiveTimedOut = (DateTime.Now - this.lastReceiveDictData).TotalSeconds > 3d;
            if (receiveTimedOut)
            {
                // Stopped first so the message box doesn't hold up repeated ticks that would each
                // report a failure.
                this.timerCheckDictReadComplated.Enabled = false;
                MessageBox.Show(MutiLanManager.Instance["读取失败"]);
                // Drops the ids not yet requested, so a late reply ends the read instead of asking
                // for more.
                this._dictIdsQueue.Clear();

                UserControls.Splash.Instance.HideSplash();
            }
        }

        #region USB device event

        //拨出
        private void _monitor_OnUSBDeviceRemove(string usb_VID, string usb_PID, string usb_Description)
        {
            // The IDs are compared as exact hex strings, and other devices are ignored.
            if (usb_VID == "0483" && usb_PID == "0003")
            {
                tsLabelDeviceStatus.Image = Properties.Resources.usb_disconnected;
                DeviceManager.Instance.IsDeviceInserted = false;
            }
        }

        //插入
        private void _monitor_OnUSBDeviceInsert(string usb_VID, string usb_PID, string usb_Description)
        {
            if (usb_VID == "0483" && usb_PID == "0003")
            {
                tsLabelDeviceStatus.Image = Properties.Resources.usb_connected;
                DeviceManager.Instance.IsDeviceInserted = true;
            }
        }

        #endregion

        #region device manager event

        private void Instance_OnReceiveDictData(DictData data)
        {
            // Keeps the timer from failing a read that is still making progress.
            this.lastReceiveDictData = DateTime.Now;

            this.dictItemList.AddRange(data.ItemList);

            // The next id is sent only after a reply, so at most one request is pending.
            if (_dictIdsQueue.Count > 0)
            {
                var ids = _dictIdsQueue.Dequeue();
                DeviceManager.Instance.ReadDeviceDict(ids);
            }
            else
            {
                // Replies can come in any order of ids, so the editors are ordered by each item's
                // Sort value.
                dictItemList.Sort((a, b) => { return a.Sort.CompareTo(b.Sort); });
                LoadDict(this.dictItemList);
            }
        }

        private void Instance_OnReceiveAckData(AckData data)
        {
            if (data.SuccessDictIds.Count > 0)
            {
                if (data.SuccessDictIds.Count == 1)
                {
                    var dictId = data.SuccessDictIds[0];
                    // A single acknowledged id of 5006 means a time sync succeeded.
                    if (dictId == 5006) //校时成功
                    {
                        this.Invoke(new Action(() =>
                        {
                            MessageBox.Show(MutiLanManager.Instance["校时成功"]);
                        }));
                    }
                }
                this.Invoke(new Action(() =>
                {
                    foreach (Control control in this.tpDeviceInfo.Controls)
                    {
                        var dictCtrl = control as DictCtrl;
                        if (dictCtrl == null)
                            continue;

                        // Every editor gets every acknowledged id.
                        foreach (var dictId in data.SuccessDictIds)
                        {
                            dictCtrl.SetAckData(dictId, MutiLanManager.Instance["设置成功"]);
                        }
                    }
                }));
            }
        }

        #endregion

        #region UI

        private void LoadDict(List<DictItem> dictList)
        {
            // Invoke runs the control changes on the thread that owns the form.
            this.Invoke(new Action(() =>
            {
                this.tpDeviceInfo.Controls.Clear();

                int top = 20;
                int left = 10;
                int ctrlIndex = 1;
                DictCtrl dictCtrl = null;
                foreach (var dict in dictList)
                {
                    dictCtrl = new DictCtrl(dict);
                    dictCtrl.Left = left;
                    dictCtrl.Top = top;

                    // Other languages get 50 extra pixels for longer labels.
                    if (!MutiLanManager.Instance.IsChinese)
                        dictCtrl.Width += 50;

                    this.tpDeviceInfo.Controls.Add(dictCtrl);
                    left += dictCtrl.Width + 10;
                    // Two editors per row: with width 300, the first goes at left 10 and the
                    // second at 320. After the second, left goes back to 10 and top moves down by
                    // the height plus 10.
                    if (ctrlIndex % 2 == 0)
                    {
                        left = 10;
                        top += dictCtrl.Height + 10;
                    }
                    ctrlIndex++;
                }

                UserControls.Splash.Instance.HideSplash();
                this.tbcMain.SelectedTab = this.tpDeviceInfo;
                // Stopping the timer here marks the read as done, so the timeout can't fire later.
                this.timerCheckDictReadComplated.Enabled = false;
            }));
        }

        #endregion

        /// <summary>
        /// 消息处理
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (_monitor != null)
            {
                // Passes every message to the monitor before the normal handling, so it can raise
                // its events.
                _monitor.WndProc(ref m);
            }
            base.WndProc(ref m);
        }

        private void tsbUpdateICCID_Click(object sender, EventArgs e)
        {
        }
    }
}
