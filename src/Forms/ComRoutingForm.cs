/*
 * Dialog for one com routing entry, holding an outstation address and a last repeater number. It
 * opens either empty or pre-filled from strings, with an index object that is handed back
 * unchanged. OK first asks the parent ConfigForm to verify the pair, then asks it to store the
 * entry, and closes only when both succeed. Cancel closes without calling the parent.
 */
using System;
using System.Windows.Forms;

namespace DUCX.Forms
{
    public partial class ComRoutingForm : Form
    {
        /// <summary>
        /// Stays null when the one-argument constructor is used; otherwise it holds whatever the
        /// caller passed, given back to UpdateComRouting as is.
        /// </summary>
        private object m_index = null;
        private ConfigForm m_parent = null;

        public ComRoutingForm(ConfigForm _parent) : base()
        {
            InitializeComponent();
            m_parent = _parent;
        }

        public ComRoutingForm(ConfigForm _parent, object Index, string StationAddress, string LastRepeater, string _totalPath)
            : base()
        {
            InitializeComponent();
            m_parent = _parent;
            m_index = Index;

            try
            {
                // Empty strings become 0. Any exception, such as a parse failure or a value
                // outside a control's Minimum and Maximum, skips the remaining assignments and is
                // shown in a message box. The dialog still opens.
                StationAddressNumericUpDown.Value = string.IsNullOrEmpty(StationAddress) ?
                    0 : int.Parse(StationAddress);
                lastRepeaterNumericUpDown.Value = string.IsNullOrEmpty(LastRepeater) ?
                    0 : int.Parse(LastRepeater);
                totalPathTextBox.Text = _totalPath;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + e.ToString(), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private bool validate()
        {
            bool valid = true;

            int station = (int)StationAddressNumericUpDown.Value;
            int lastRepeater = (int)lastRepeaterNumericUpDown.Value;

            if (!m_parent.VerifyComRoutingEntry(station, lastRepeater))
            {
                valid = false;
           }


            return valid;
        }

        /// <summary>
        /// Returns false when UpdateComRouting throws, after showing the error, so the OK handler
        /// keeps the dialog open.
        /// </summary>
        private bool populateModel()
        {
            bool bOK = false;
            try
            {
                m_parent.UpdateComRouting(m_index, (int)StationAddressNumericUpDown.Value, (int)lastRepeaterNumericUpDown.Value, totalPathTextBox.Text);
                bOK = true;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + e.ToString(), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return bOK;
        }

        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OKbutton_Click(object sender, EventArgs e)
        {
            if (validate())
            {
                if (populateModel())
                {
                    Close();
                }
            }
        }

        private void StationAddressNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Assigning Value here raises ValueChanged again; that second call finds the value in
            // range and changes nothing.
            if (StationAddressNumericUpDown.Value < 0)
            {
                StationAddressNumericUpDown.Value = 0;
            }
            else if (StationAddressNumericUpDown.Value > 255)
            {
                StationAddressNumericUpDown.Value = 255;
            }
        }

        private void lastRepeaterNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Holds the last repeater within 1 to 255; the reassignment re-enters this handler
            // once and then stops.
            if (lastRepeaterNumericUpDown.Value < 1)
            {
                lastRepeaterNumericUpDown.Value = 1;
            }
            else if (lastRepeaterNumericUpDown.Value > 255)
            {
                lastRepeaterNumericUpDown.Value = 255;
            }
        }
    }
}
