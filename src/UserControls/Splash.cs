/*
 * Provides one shared overlay that, while shown, disables the holder's controls, adds itself to
 * the holder and stays centred as the holder resizes. Holder must be set before ShowSplash;
 * HideSplash re-enables the controls and removes the overlay.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WiFiUSBConfig.UserControls
{
    public partial class Splash : UserControl
    {
        private static Splash _instance;

        public static Splash Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Splash();
                }
                return _instance;
            }
        }

        private Control _Holder;

        /// <summary>
        /// The value must be non-null, since setting it centres the splash at once from the
        /// holder's size.
        /// </summary>
        public Control Holder
        {
            set
            {
                _Holder = value;

                Holder_SizeChanged(null, null);
            }

        }

        public Splash()
        {
            InitializeComponent();
            this.Visible = false;
        }

        private void Holder_SizeChanged(object sender, EventArgs e)
        {
            // Integer centring: an 800 by 600 holder and the 378 by 59 splash give Left 211 and
            // Top 270.
            this.Left = (_Holder.Width - this.Width) / 2;
            this.Top = (_Holder.Height - this.Height) / 2;
        }

        public void ShowSplash()
        {
            if (_Holder != null)
            {
                // Runs before the splash is added, so only the holder's other controls are
                // disabled.
                foreach (Control c in _Holder.Controls)
                {
                    c.Enabled = false;
                }
                // Removing before adding keeps a single handler when ShowSplash is called
                // repeatedly.
                _Holder.SizeChanged -= Holder_SizeChanged;
                _Holder.SizeChanged += Holder_SizeChanged;

                _Holder.Controls.Add(this);

                lbContent.Text = MutiLanManager.Instance["执行中，请稍等..."];
                this.Enabled = true;
                this.Visible = true;

                Holder_SizeChanged(null, null);
                this.Show();
                this.BringToFront();
            }
        }

        public void HideSplash()
        {
            if(_Holder!=null)
            {
                foreach (Control c in _Holder.Controls)
                {
                    c.Enabled = true;
                }
                _Holder.SizeChanged -= Holder_SizeChanged;
                _Holder.Controls.Remove(this);
                this.Visible = false;
            }
        }
    }
}
