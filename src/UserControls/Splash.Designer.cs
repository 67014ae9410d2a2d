namespace WiFiUSBConfig.UserControls
{
    partial class Splash
    {
        /// <summary> 
        /// required designer variable.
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
            this.lbContent = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbContent
            // 
            this.lbContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbContent.Location = new System.Drawing.Point(0, 0);
            this.lbContent.Name = "lbContent";
            this.lbContent.Size = new System.Drawing.Size(378, 59);
            this.lbContent.TabIndex = 2;
            this.lbContent.Text = "执行中，请稍等...";
            this.lbContent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Splash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.HighlightText;
            this.Controls.Add(this.lbContent);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Name = "Splash";
            this.Size = new System.Drawing.Size(378, 59);
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.Label lbContent;
    }
}
