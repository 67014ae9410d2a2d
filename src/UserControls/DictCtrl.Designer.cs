namespace WiFiUSBConfig.UserControls
{
    partial class DictCtrl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbDescription = new System.Windows.Forms.Label();
            this.txtDictValue = new System.Windows.Forms.TextBox();
            this.chkWriteDict = new System.Windows.Forms.CheckBox();
            this.lbInfo = new System.Windows.Forms.Label();
            this.cbbDictValue = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbDescription
            // 
            this.lbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDescription.Location = new System.Drawing.Point(0, 0);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(248, 29);
            this.lbDescription.TabIndex = 1;
            this.lbDescription.Text = "字典名称";
            this.lbDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbDescription.DoubleClick += new System.EventHandler(this.lbDescription_DoubleClick);
            // 
            // txtDictValue
            // 
            this.txtDictValue.Location = new System.Drawing.Point(0, 0);
            this.txtDictValue.Margin = new System.Windows.Forms.Padding(0);
            this.txtDictValue.Name = "txtDictValue";
            this.txtDictValue.Size = new System.Drawing.Size(198, 29);
            this.txtDictValue.TabIndex = 2;
            // 
            // chkWriteDict
            // 
            this.chkWriteDict.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkWriteDict.Location = new System.Drawing.Point(460, 0);
            this.chkWriteDict.Name = "chkWriteDict";
            this.chkWriteDict.Size = new System.Drawing.Size(93, 29);
            this.chkWriteDict.TabIndex = 3;
            this.chkWriteDict.Text = "写入参数";
            this.chkWriteDict.UseVisualStyleBackColor = true;
            // 
            // lbInfo
            // 
            this.lbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbInfo.ForeColor = System.Drawing.Color.Red;
            this.lbInfo.Location = new System.Drawing.Point(562, 0);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(154, 29);
            this.lbInfo.TabIndex = 4;
            // 
            // cbbDictValue
            // 
            this.cbbDictValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbDictValue.FormattingEnabled = true;
            this.cbbDictValue.Location = new System.Drawing.Point(0, 0);
            this.cbbDictValue.Margin = new System.Windows.Forms.Padding(0);
            this.cbbDictValue.Name = "cbbDictValue";
            this.cbbDictValue.Size = new System.Drawing.Size(198, 29);
            this.cbbDictValue.TabIndex = 5;
            this.cbbDictValue.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.cbbDictValue);
            this.panel1.Controls.Add(this.txtDictValue);
            this.panel1.Location = new System.Drawing.Point(253, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(201, 29);
            this.panel1.TabIndex = 6;
            // 
            // DictCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbDescription);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chkWriteDict);
            this.Controls.Add(this.lbInfo);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "DictCtrl";
            this.Size = new System.Drawing.Size(719, 29);
            this.Load += new System.EventHandler(this.DictCtrl_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbDescription;
        private System.Windows.Forms.TextBox txtDictValue;
        private System.Windows.Forms.CheckBox chkWriteDict;
        private System.Windows.Forms.Label lbInfo;
        private System.Windows.Forms.ComboBox cbbDictValue;

        private System.Windows.Forms.Panel panel1;
    }
}
