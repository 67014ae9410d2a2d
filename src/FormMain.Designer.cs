namespace WiFiUSBConfig
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.tsbReadConfig = new System.Windows.Forms.ToolStripButton();
            this.tsbWriteConfig = new System.Windows.Forms.ToolStripButton();
            this.tsbTimming = new System.Windows.Forms.ToolStripButton();
            this.tsbUpdateICCID = new System.Windows.Forms.ToolStripButton();
            this.tbcMain = new System.Windows.Forms.TabControl();
            this.tpDeviceInfo = new System.Windows.Forms.TabPage();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsLabelDeviceStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerCheckDictReadComplated = new System.Windows.Forms.Timer(this.components);
            this.toolStripMain.SuspendLayout();
            this.tbcMain.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripMain
            // 
            this.toolStripMain.Font = new System.Drawing.Font("Microsoft YaHei UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.toolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMain.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbReadConfig,
            this.tsbWriteConfig,
            this.tsbTimming,
            this.tsbUpdateICCID});
            this.toolStripMain.Location = new System.Drawing.Point(0, 0);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new System.Drawing.Size(1004, 60);
            this.toolStripMain.Stretch = true;
            this.toolStripMain.TabIndex = 17;
            this.toolStripMain.Text = "toolStrip1";
            // 
            // tsbReadConfig
            // 
            this.tsbReadConfig.Image = global::WiFiUSBConfig.Properties.Resources.usb_read;
            this.tsbReadConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbReadConfig.Name = "tsbReadConfig";
            this.tsbReadConfig.Size = new System.Drawing.Size(78, 57);
            this.tsbReadConfig.Text = "读取配置";
            this.tsbReadConfig.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbReadConfig.Click += new System.EventHandler(this.tsbReadConfig_Click);
            // 
            // tsbWriteConfig
            // 
            this.tsbWriteConfig.Image = global::WiFiUSBConfig.Properties.Resources.usb_write;
            this.tsbWriteConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbWriteConfig.Name = "tsbWriteConfig";
            this.tsbWriteConfig.Size = new System.Drawing.Size(78, 57);
            this.tsbWriteConfig.Text = "写入配置";
            this.tsbWriteConfig.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbWriteConfig.Click += new System.EventHandler(this.tsbWriteConfig_Click);
            // 
            // tsbTimming
            // 
            this.tsbTimming.Image = global::WiFiUSBConfig.Properties.Resources.timming;
            this.tsbTimming.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTimming.Name = "tsbTimming";
            this.tsbTimming.Size = new System.Drawing.Size(78, 57);
            this.tsbTimming.Text = "设备校时";
            this.tsbTimming.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbTimming.Click += new System.EventHandler(this.tsbTimming_Click);
            // 
            // tsbUpdateICCID
            // 
            this.tsbUpdateICCID.Image = global::WiFiUSBConfig.Properties.Resources.update;
            this.tsbUpdateICCID.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUpdateICCID.Name = "tsbUpdateICCID";
            this.tsbUpdateICCID.Size = new System.Drawing.Size(122, 57);
            this.tsbUpdateICCID.Text = "上传设备ICCID";
            this.tsbUpdateICCID.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbUpdateICCID.Visible = false;
            this.tsbUpdateICCID.Click += new System.EventHandler(this.tsbUpdateICCID_Click);
            // 
            // tbcMain
            // 
            this.tbcMain.Controls.Add(this.tpDeviceInfo);
            this.tbcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcMain.Location = new System.Drawing.Point(0, 60);
            this.tbcMain.Name = "tbcMain";
            this.tbcMain.SelectedIndex = 0;
            this.tbcMain.Size = new System.Drawing.Size(1004, 448);
            this.tbcMain.TabIndex = 18;
            // 
            // tpDeviceInfo
            // 
            this.tpDeviceInfo.Location = new System.Drawing.Point(4, 30);
            this.tpDeviceInfo.Name = "tpDeviceInfo";
            this.tpDeviceInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tpDeviceInfo.Size = new System.Drawing.Size(996, 414);
            this.tpDeviceInfo.TabIndex = 0;
            this.tpDeviceInfo.Text = "设备参数";
            this.tpDeviceInfo.UseVisualStyleBackColor = true;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Font = new System.Drawing.Font("Microsoft YaHei UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsLabelDeviceStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 508);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(1004, 22);
            this.statusStrip1.TabIndex = 19;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsLabelDeviceStatus
            // 
            this.tsLabelDeviceStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsLabelDeviceStatus.Image = global::WiFiUSBConfig.Properties.Resources.usb_disconnected;
            this.tsLabelDeviceStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsLabelDeviceStatus.Name = "tsLabelDeviceStatus";
            this.tsLabelDeviceStatus.Size = new System.Drawing.Size(16, 17);
            // 
            // timerCheckDictReadComplated
            // 
            this.timerCheckDictReadComplated.Interval = 1000;
            this.timerCheckDictReadComplated.Tick += new System.EventHandler(this.timerCheckDictReadComplated_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1004, 530);
            this.Controls.Add(this.tbcMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStripMain);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "4G/WIFI USB配置软件";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.tbcMain.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripButton tsbReadConfig;
        private System.Windows.Forms.ToolStripButton tsbWriteConfig;
        private System.Windows.Forms.ToolStripButton tsbTimming;
        private System.Windows.Forms.TabControl tbcMain;
        private System.Windows.Forms.TabPage tpDeviceInfo;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsLabelDeviceStatus;
        private System.Windows.Forms.Timer timerCheckDictReadComplated;
        private System.Windows.Forms.ToolStripButton tsbUpdateICCID;
    }
}
