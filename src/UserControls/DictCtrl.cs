/*
 * Shows one DictItem as a row with its description, an editor, a write checkbox and a red message
 * label. DictCtrl_Load fills the row from the item, choosing a free text box or, when the item has
 * value descriptions, a drop-down list. The DictItem getter writes the edited value back into that
 * same item. Verify and SetAckData report validation errors and device acknowledgements in the
 * message label.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WiFiUSBConfig.Command.Model;

namespace WiFiUSBConfig.UserControls
{
    partial class DictCtrl : UserControl
    {
        /// <summary>
        /// Shared with the caller: reading DictItem updates this object in place and returns it,
        /// not a copy.
        /// </summary>
        private DictItem dictItem;
    
        public DictCtrl(DictItem item)
        {
            InitializeComponent();
            chkWriteDict.Text = MutiLanManager.Instance["写入参数"];
            dictItem = item;
        }

        public DictItem DictItem
        {
            get
            {

                // The value being edited is written back into the shared DictItem before it is
                // returned. Text is trimmed; a list choice stores the selected TVItem's Value, and
                // with no choice selected the value stays as read.
                if (txtDictValue.Visible == true)
                {
                    dictItem.DictValue = txtDictValue.Text.Trim();
                }
                else
                {
                    TVItem item = cbbDictValue.SelectedItem as TVItem;
                    if (item != null)
                        dictItem.DictValue = item.Value;
                }
                return dictItem;
            }

        }
        public bool Selected
        {
            get
            {
                return chkWriteDict.Checked;
            }
        }


        
    
        private void DictCtrl_Load(object sender, EventArgs e)
        {
            lbDescription.Text = dictItem.Description;
            txtDictValue.Text = dictItem.DictValue;
            chkWriteDict.Visible = !dictItem.ReadOnly;
            txtDictValue.Enabled = !dictItem.ReadOnly;

            // Id 4831 overrides the ReadOnly setting: it is editable and writable only while its
            // current value contains "FF", compared case-sensitively.
            if(dictItem.DictId==4831)
            {
                chkWriteDict.Visible = dictItem.DictValue.Contains("FF");
                txtDictValue.Enabled = dictItem.DictValue.Contains("FF");

            }

            if(dictItem.ValueDescription!=null)
            {
                txtDictValue.Visible = false;
                cbbDictValue.Visible = true;
                foreach(string s in dictItem.ValueDescription.Keys)
                {
                    cbbDictValue.Items.Add(new TVItem()
                    {
                        Text=s,
                        Value= dictItem.ValueDescription[s]
                    });
                }

                // Preselects the first entry whose mapped value equals the current value exactly;
                // with no match nothing is selected, and the getter then keeps the value as read.
                TVItem item = cbbDictValue.Items.Cast<TVItem>().ToList().Find(a => a.Value == dictItem.DictValue);
                if(item!=null)
                {
                    cbbDictValue.SelectedItem = item;
                }

            }
        }

        public void SetAckData(short dictId,string message)
        {
            // Messages for other ids or for read-only items are ignored, so a caller can pass the
            // same acknowledgement to every row and only the matching row shows it.
            if(dictId==dictItem.DictId&&!dictItem.ReadOnly )
            {
                lbInfo.Text = message;
            }
        }


        public bool Verify()
        {
            // Only the text box path is validated, and on the untrimmed text; a drop-down choice
            // always passes.
            if(txtDictValue.Visible)
            {
                string info;
                if (dictItem.Verify(txtDictValue.Text, out info))
                {
                    return true;
                }
                else
                {
                    lbInfo.Text = info;
                    return false;
                }
            }
            return true;
            


        }

        private void lbDescription_DoubleClick(object sender, EventArgs e)
        {
            // Copies "description:id", for example "Name:4831" for a row labelled Name with id
            // 4831.
            Clipboard.SetText(lbDescription.Text + ":" + dictItem.DictId);
        }
    }
}
