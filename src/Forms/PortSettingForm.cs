/*
 * Edits the comms settings of one port for the parent ConfigForm, working on copies that reach the
 * parent only through its setters when OK succeeds. The constructor loads the copies and calls
 * CopyCOMportToView, which picks a path by port. COM1 and COM2 get an interface list, radio, GPRS,
 * Ethernet and IP sections enabled by interface type and password, and then the shared serial
 * fields. COM3 gets only the serial fields, with the form narrowed. Changing the interface or
 * leaving the password box rebuilds the view. OK runs CopyViewToParent, which calls the parent
 * setters in a fixed order and closes only on success.
 */
using DUCX.Configuration;
using DUCX.Constants;
using System;
using System.Linq;
using System.Windows.Forms;

namespace DUCX.Forms
{
    public partial class PortSettingForm : Form
    {
        /// <summary>
        /// Every edit handler writes straight into prvCommsConfig and prvPortParams, copies of the
        /// objects in the parent's configuration. The parent setters run only from OK, so Cancel
        /// leaves the parent's configuration as it was.
        /// </summary>
        private ConfigForm prvParent = null;
        /// <summary>
        /// Holds a cPorts value. It picks the branch in CopyCOMportToView and CopyViewToParent and
        /// indexes the parent's per-port arrays.
        /// </summary>
        private int prvPort = 0;
        private cCommsConfig prvCommsConfig = null;
        /// <summary>
        /// Filled only for COM1 and COM2 and null otherwise. The COM3 view path never reads it.
        /// </summary>
        private cPortParams prvPortParams = null;
        /// <summary>
        /// Loaded only for COM1 and COM2 and replaced by InterfaceComboBox_SelectedIndexChanged. It
        /// decides which sections CopyCOM1_2toView enables and is sent back through
        /// SetCommsInterface on OK.
        /// </summary>
        private int prvCommsInterfaceType = 0;
        /// <summary>
        /// Kept apart from prvCommsConfig and sent to the parent through its own setter,
        /// SetTransmissionDelay.
        /// </summary>
        private ushort prvTransmissionDelay = 0;

        public PortSettingForm(ConfigForm Parent, int Port)
        {
            InitializeComponent();

            prvParent = Parent;
            prvPort = Port;

            prvCommsConfig = Parent.Config.CommsConfig[prvPort].Copy();

            // Only COM1 and COM2 carry port parameters and an interface type, so only they take
            // these copies.
            if ((prvPort == cPorts.COM1) || (prvPort == cPorts.COM2))
            {
                prvPortParams = Parent.Config.PortParams[prvPort].Copy();
                prvCommsInterfaceType = Parent.Config.DUCXstatus.CommsInterface[prvPort];
            }

            prvTransmissionDelay = Parent.Config.TransmissionDelay[prvPort];

            // This runs after InitializeComponent has wired the handlers. Loading the view
            // therefore fires the value-changed handlers, which write the loaded values straight
            // back into the copies.
            CopyCOMportToView();
        }

        // Private functions
        private bool CopyCOMportToView()
        {
            bool Success = false;

            try
            {
                // COM1 and COM2 share one path. Any other port value leaves the designer defaults
                // on screen.
                switch (prvPort)
                {
                    case cPorts.COM1:
                    case cPorts.COM2:
                        CopyCOM1_2toView();
                        break;

                    case cPorts.COM3:
                        CopyCOM3toView();
                        break;

                    default:
                        Success = false;
                        break;
                }
            }
            catch (Exception exception)
            {
                // On an exception the view may be only partly loaded, and the message shows the
                // full exception text.
                MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + exception.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return Success;
        }

        private bool CopyCOM1_2toView()
        {
            bool Success = false;

            // Every section starts disabled, so after a rebuild only the sections matching the
            // current type and password end up enabled.
            COMportGroupBox.Enabled = false;
            RadioGroupBox.Enabled = false;
            GPRSgroupBox.Enabled = false;
            IPgroupBox.Enabled = false;
            EthernetGroupBox.Enabled = false;

            try
            {
                int i = 0;
                string r;
                int listindex;

                InterfaceComboBox.Items.Clear();

                // Reads cCommsInterface.Text(0), Text(1) and so on, stopping at the first empty
                // string or at MAX_NUM_ITEMS. Because the combo is Sorted, positions differ from
                // these indices, so the code below looks items up by text.
                do
                {
                    r = cCommsInterface.Text(i++);
                    if (r == "") break;

                    InterfaceComboBox.Items.Add(r);
                } while (i < cCommsInterface.MAX_NUM_ITEMS);

                // A type with no matching text falls to index 0. Setting SelectedIndex fires the
                // interface handler: if item 0's type differs, the handler stores that type and
                // re-enters CopyCOMportToView, rebuilding the whole view before this call goes on.
                listindex = InterfaceComboBox.Items.IndexOf(cCommsInterface.ConvertTypeToText(prvCommsInterfaceType));
                if (listindex < 0)
                    listindex = 0;
                InterfaceComboBox.SelectedIndex = listindex;

                // Types 12 to 19 take this branch. Every other type is handled by the switch in
                // the else part.
                if ((prvCommsInterfaceType >= 12) && (prvCommsInterfaceType <= 19)) // Radio port
                {
                    RadioGroupBox.Enabled = true;

                    // The password chooses whether the channel list can be edited: "0" to "3" lock
                    // it, any other value unlocks it.
                    switch (prvPortParams.Password)
                    {
                        case "0":
                        case "1":
                        case "2":
                        case "3":
                            // Password is a customer code
                            RadioChannelComboBox.Enabled = false;
                            break;
                        default:
                            RadioChannelComboBox.Enabled = true;

                            // Within this branch, types 12 to 16 and 18 also enable the GPRS box,
                            // but with APN and user name disabled only the password stays
                            // editable.
                            if ((prvCommsInterfaceType <= 16) || (prvCommsInterfaceType == 18)) // GPRS
                            {
                                GPRSgroupBox.Enabled = true;
                                APNtextBox.Enabled = false;
                                UserNameTextBox.Enabled = false;
                            }
                            break;
                    }
                }
                else
                {
                    switch (prvCommsInterfaceType)
                    {
                        case cCommsInterface.MODEM_AND_RADIO:       // Modem & radio
                            COMportGroupBox.Enabled = true;
                            RadioGroupBox.Enabled = true;
                            GPRSgroupBox.Enabled = true;
                            EthernetGroupBox.Enabled = true;
                            IPgroupBox.Enabled = true;
                            break;
                        case cCommsInterface.DIRECT:                // RS232
                            COMportGroupBox.Enabled = true;
                            break;
                        case cCommsInterface.ETHERNET:              // Ethernet
                            EthernetGroupBox.Enabled = true;
                            IPgroupBox.Enabled = true;
                            break;
                        case cCommsInterface.GPRS:                  // GPRS only
                            GPRSgroupBox.Enabled = true;
                            IPgroupBox.Enabled = true;
                            break;
                        default:
                            break;
                    }
                }

                // Each assignment fires its TextChanged handler, which writes the same string back
                // into prvPortParams.
                APNtextBox.Text = prvPortParams.APN;
                UserNameTextBox.Text = prvPortParams.UserName;
                PasswordTextBox.Text = prvPortParams.Password;

                IPaddressControl.SetAddressBytes(prvPortParams.IpAddress);
                SubnetMaskControl.SetAddressBytes(prvPortParams.SubnetMask);
                DefaultGatewayControl.SetAddressBytes(prvPortParams.DefaultGateway);

                // If LowChannel is still 0 after the switch, the list comes from the cRadioChannel
                // table. The "457" and "463" cases set it non-zero and build their own list.
                int LowChannel = 0;
                int BandsToSkip = 0;

                RadioChannelComboBox.Items.Clear();

                // BandsToSkip counts how many empty-terminated blocks of cRadioChannel entries to
                // skip before listing channels. For example, BandsToSkip = 2 skips two blocks.
                switch (prvPortParams.Password)
                {
                    case "0":
                    case "Lorrarix":
                        BandsToSkip = 2;
                        break;

                    case "1":
                    case "EMR":
                        BandsToSkip = 3;
                        break;

                    case "2":
                    case "EPS":
                        BandsToSkip = 4;
                        break;

                    case "3":
                    case "GARNENIA":
                        BandsToSkip = 5;
                        break;

                    // Builds 80 entries 12.5 kHz apart. Entry 1 shows 457.49375 + 0.0125 =
                    // 457.50625 MHz, and combo index 0 stands for channel 40.
                    case "457":
                        {
                            double StartFrequency = 457.49375;
                            LowChannel = 40;

                            for (int i2 = 1; i2 <= 80; i2++)
                            {
                                double Offset = i2 * 0.0125;
                                RadioChannelComboBox.Items.Add(String.Concat(i2, " (", Convert.ToString(StartFrequency + Offset), "MHz)"));
                            }

                            // Only channels 40 to 119 map into the list, index = Channel − 40. For
                            // example, channel 45 selects index 5, the entry labelled 6. Anything
                            // else selects index 0.
                            if ((prvPortParams.Channel >= LowChannel) && prvPortParams.Channel < (LowChannel + 80))
                                RadioChannelComboBox.SelectedIndex = prvPortParams.Channel - LowChannel;
                            else
                                RadioChannelComboBox.SelectedIndex = 0;
                        }
                        break;

                    case "463":
                        {
                            double StartFrequency = 462.99375;
                            LowChannel = 120;

                            for (int i3 = 1; i3 <= 80; i3++)
                            {
                                double Offset = i3 * 0.0125;
                                RadioChannelComboBox.Items.Add(String.Concat(i3, " (", Convert.ToString(StartFrequency + Offset), "MHz)"));
                            }

                            if ((prvPortParams.Channel >= LowChannel) && prvPortParams.Channel < (LowChannel + 80))
                                RadioChannelComboBox.SelectedIndex = prvPortParams.Channel - LowChannel;
                            else
                                RadioChannelComboBox.SelectedIndex = 0;
                        }
                        break;

                    default:
                        // For any other password, types 14, 17 and 19 skip one block and the other
                        // types list the first block.
                        if ((prvCommsInterfaceType == 14) || (prvCommsInterfaceType == 17) || (prvCommsInterfaceType == 19))
                            BandsToSkip = 1;
                        break;
                }

                if (LowChannel == 0)
                {
                    // Each pass moves LowChannel just past the next empty entry, so it ends on the
                    // first entry of the following block. For example, if entry 5 is the first
                    // empty one, BandsToSkip = 1 leaves LowChannel at 6. A pass also stops at
                    // MAX_NUM_ITEMS.
                    while (BandsToSkip-- != 0)
                    {
                        do
                        {
                            if (cRadioChannel.ChannelText(LowChannel++) == "") break;
                        } while (LowChannel < cRadioChannel.MAX_NUM_ITEMS);
                    }

                    i = LowChannel;

                    // Lists the chosen block up to its closing empty entry or the end of the
                    // table.
                    do
                    {
                        r = cRadioChannel.ChannelText(i++);
                        if (r == "") break;

                        RadioChannelComboBox.Items.Add(r);
                    } while (i < cRadioChannel.MAX_NUM_ITEMS);

                    // The block's start index is passed so the stored channel number can be turned
                    // into list text. If no item matches, index 0 is chosen, and its handler then
                    // stores that entry's channel number.
                    string Channel = cRadioChannel.ConvertChannelNoToText(prvPortParams.Channel, LowChannel);

                    listindex = RadioChannelComboBox.Items.IndexOf(Channel);
                    if (listindex < 0)
                        listindex = 0;
                    RadioChannelComboBox.SelectedIndex = listindex;
                }

                // The box allows −128 to 127. A stored 127 is shown as 0, and the ValueChanged
                // handler then writes 0 back into the copy.
                if (prvPortParams.AerialGain >= AerialGainNumericUpDown.Maximum)
                    AerialGainNumericUpDown.Value = 0;
                else
                    AerialGainNumericUpDown.Value = prvPortParams.AerialGain;

                // The box's Maximum is 200. A stored length above that makes the Value setter
                // throw ArgumentOutOfRangeException, which lands in the catch below.
                CableLengthNumericUpDown.Value = prvPortParams.CableLength;

                byte CableType = prvPortParams.CableType;

                CableTypeComboBox.Items.Clear();
                // Items are added in LookUp order, but the Sorted combo reorders them, so the
                // selection below is found by text.
                for (i = 0; i < cCableType.LookUp.Count; i++)
                {
                    CableTypeComboBox.Items.Add(cCableType.LookUp[i].Text);
                }

                listindex = CableTypeComboBox.Items.IndexOf(cCableType.ConvertTypeToText(CableType));
                if (listindex < 0)
                    listindex = 0;
                CableTypeComboBox.SelectedIndex = listindex;

                // The serial fields shared with COM3 are loaded last.
                CopyUSARTtoView();

                Success = true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + exception.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return Success;
        }

        private bool CopyCOM3toView()
        {
            bool Success = false;

            try
            {
                COMportGroupBox.Enabled = true;
                // COM3 has no interface choice, so the selector is hidden and
                // prvCommsInterfaceType stays 0.
                interfaceLabel.Enabled = false;
                interfaceLabel.Visible = false;
                InterfaceComboBox.Enabled = false;
                InterfaceComboBox.Visible = false;
                RadioGroupBox.Enabled = false;
                GPRSgroupBox.Enabled = false;
                IPgroupBox.Enabled = false;
                EthernetGroupBox.Enabled = false;
                // Sets the outer width to 1 + 360 = 361 pixels, the right edge of comPortPanel.
                // This cuts off radioIpPanel, which starts at x 364.
                this.Width = comPortPanel.Location.X + comPortPanel.Width;

                CopyUSARTtoView();

                Success = true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + exception.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return Success;
        }

        private void CopyUSARTtoView()
        {
            // A rate that is not in the list gives IndexOf −1, which leaves the baud combo with no
            // selection.
            baudRateComboBox.SelectedIndex = baudRateComboBox.Items.IndexOf(prvCommsConfig.BaudRate.ToString());
            // The designer creates the link box disabled. It is enabled here on every path that
            // loads the serial fields.
            linkGroupBox.Enabled = true;

            // A stored value that matches no case leaves the designer's default button checked.
            // Handlers fire only when a button's Checked state actually changes, so loading a
            // value equal to the default writes nothing.
            switch (prvCommsConfig.Parity)
            {
                case cParity.NONE:
                    parityNoneRadioButton.Checked = true;
                    break;
                case cParity.ODD:
                    parityOddRadioButton.Checked = true;
                    break;
                case cParity.EVEN:
                    parityEvenRadioButton.Checked = true;
                    break;
            }

            switch (prvCommsConfig.StopBits)
            {
                case cStopBits.HALF:
                    stopBitHalfRadioButton.Checked = true;
                    break;
                case cStopBits.ONE:
                    stopBitOneRadioButton.Checked = true;
                    break;
                case cStopBits.ONE_HALF:
                    stopBitOneHalfRadioButton.Checked = true;
                    break;
                case cStopBits.TWO:
                    stopBitTwoRadioButton.Checked = true;
                    break;
            }

            switch (prvCommsConfig.RS485)
            {
                case cLinkTypes.CONFIG_RS232:
                    RS232button.Checked = true;
                    break;
                case cLinkTypes.CONFIG_RS485:
                    RS485button.Checked = true;
                    break;
            }

            switch (prvCommsConfig.Bits)
            {
                case cBitLength.BITS7:
                    bitLength7RadioButton.Checked = true;
                    break;
                case cBitLength.BITS8:
                    bitLength8RadioButton.Checked = true;
                    break;
            }

            // The box allows up to 65535, so any ushort delay fits.
            flowControlDelayNumericUpDown.Value = prvCommsConfig.CTSdelay;

            // The delay box can be edited only while flow control is off. The checkbox handler
            // keeps the same rule.
            if (prvCommsConfig.RTS_CTSflowControl == cFlowControl.ENABLED)
            {
                flowControlCheckBox.Checked = true;
                flowControlDelayNumericUpDown.Enabled = false;
            }
            else
            {
                flowControlCheckBox.Checked = false;
                flowControlDelayNumericUpDown.Enabled = true;
            }

            // The box's Maximum is 30000. A larger stored delay throws, and the caller's catch
            // shows the message.
            transmissionDelayNumericUpDown.Value = prvTransmissionDelay;
        }

        private bool CopyViewToParent()
        {
            bool Success = false;
            // Port parameters go first. If that step fails, the comms config and transmission
            // delay are not sent to the parent.
            switch (prvPort)
            {
                case cPorts.COM1:
                case cPorts.COM2:
                    if (CopyViewToPortParams())
                        Success = CopyViewToCommsConfig();
                    break;

                case cPorts.COM3:
                    Success = CopyViewToCommsConfig();
                    break;

                // Any other port returns false, so OK leaves the dialog open.
                default:
                    Success = false;
                    break;
            }

            return Success;
        }

        private bool CopyViewToCommsConfig()
        {
            bool Success = false;

            try
            {
                // The transmission delay is sent before the comms config. Both come from this
                // form's own fields.
                prvParent.SetTransmissionDelay(prvPort, prvTransmissionDelay);
                prvParent.SetCommsConfig(prvPort, prvCommsConfig);
                Success = true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + exception.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return Success;
        }

        private bool CopyViewToPortParams()
        {
            bool Success = false;

            try
            {
                // The IP address, subnet mask and gateway are read back from their controls on OK.
                prvPortParams.IpAddress = IPaddressControl.GetAddressBytes();
                prvPortParams.SubnetMask = SubnetMaskControl.GetAddressBytes();
                prvPortParams.DefaultGateway = DefaultGatewayControl.GetAddressBytes();

                // The parameters are set before the interface type. If SetCommsInterface throws,
                // the parameters have already reached the parent.
                prvParent.SetPortParameters(prvPort, prvPortParams);
                prvParent.SetCommsInterface(prvPort, prvCommsInterfaceType);

                Success = true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + exception.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return Success;
        }

        private void CopyRadioChannelToView(int CommsInterfaceType)
        {
        }

        // Event handlers
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Closing drops the copies unchanged. The designer also gives this button DialogResult
            // Cancel.
            Close();
        }

        private void OKbutton_Click(object sender, EventArgs e)
        {
            // If any step fails, its message box is shown and the dialog stays open for another
            // try.
            if (CopyViewToParent())
                Close();
        }

        private void InterfaceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The type is taken from the item text because the sorted list position carries no
            // meaning. It is narrowed to byte before the comparison.
            byte NewInterfaceType = (byte)cCommsInterface.ConvertTextToType(InterfaceComboBox.Text);
            // Picking the type already held does nothing. This also ends the re-entry that
            // CopyCOM1_2toView starts when it sets SelectedIndex.
            if (prvCommsInterfaceType != NewInterfaceType)
            {
                prvCommsInterfaceType = NewInterfaceType;

                CopyCOMportToView();
            }
        }

        private void flowControlCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (flowControlCheckBox.Checked)
            {
                prvCommsConfig.RTS_CTSflowControl = cFlowControl.ENABLED;
                flowControlDelayNumericUpDown.Enabled = false;
            }
            else
            {
                prvCommsConfig.RTS_CTSflowControl = cFlowControl.DISABLED;
                flowControlDelayNumericUpDown.Enabled = true;
            }
        }

        private void AerialHelpButton_Click(object sender, EventArgs e)
        {
            // Opened as a modal dialog and disposed when it closes.
            using (AerialGainHelp form = new AerialGainHelp())
            {
                form.ShowDialog();
            }
        }

        private void COMportGroupBox_Enter(object sender, EventArgs e)
        {
        }

        private void linkGroupBox_Enter(object sender, EventArgs e)
        {
        }

        private void RS232button_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both when this button is checked and when it is cleared, and
            // the handler writes its value either way. The other radio-button handlers below work
            // the same way.
            prvCommsConfig.RS485 = cLinkTypes.CONFIG_RS232;
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {
        }

        private void DefaultGatewayControl_Click(object sender, EventArgs e)
        {
            prvPortParams.DefaultGateway = DefaultGatewayControl.GetAddressBytes();
        }

        private void IPaddressControl_Click(object sender, EventArgs e)
        {
        }

        private void RadioChannelComboBox_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // Mirrors the lists built in CopyCOM1_2toView. For "457", index 5 stores channel 45;
            // for "463", index 0 stores channel 120.
            switch (prvPortParams.Password)
            {
                case "457":
                    prvPortParams.Channel = (byte)(RadioChannelComboBox.SelectedIndex + 40);
                    break;
                case "463":
                    prvPortParams.Channel = (byte)(RadioChannelComboBox.SelectedIndex + 120);
                    break;
                default:
                    // Other passwords turn the item text back into a channel number through
                    // cRadioChannel.
                    prvPortParams.Channel = (byte)cRadioChannel.ConvertTextToChannelNo(RadioChannelComboBox.Text);
                    break;
            }
        }

        private void CableLengthNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // The box limits the value to 0–200, which fits a byte.
            prvPortParams.CableLength = (byte)CableLengthNumericUpDown.Value;
        }

        private void CableTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            prvPortParams.CableType = (byte)cCableType.ConvertTextToType(CableTypeComboBox.Text);
        }

        private void AerialGainNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // The box limits the value to −128–127, which fits an sbyte.
            prvPortParams.AerialGain = (sbyte)AerialGainNumericUpDown.Value;
        }

        private void APNtextBox_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke. The box's MaxLength of 50 caps the stored APN.
            prvPortParams.APN = APNtextBox.Text;
        }

        private void UserNameTextBox_TextChanged(object sender, EventArgs e)
        {
            prvPortParams.UserName = UserNameTextBox.Text;
        }

        private void PasswordTextBox_TextChanged(object sender, EventArgs e)
        {
            // Stored on every keystroke, but the channel list and enabled sections are rebuilt
            // only when focus leaves the box.
            prvPortParams.Password = PasswordTextBox.Text;
        }

        private void PasswordTextBox_LostFocus(object sender, EventArgs e)
        {
            // Rebuilds the COM1/COM2 view so the channel band and locks follow the new password.
            // Other fields reload from the copies, which already hold every edit.
            CopyCOM1_2toView();
        }

        private void baudRateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list items are decimal strings, so the selected text parses straight to a rate.
            prvCommsConfig.BaudRate = Convert.ToUInt32(baudRateComboBox.Text);
        }

        private void parityNoneRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            prvCommsConfig.Parity = cParity.NONE;
        }

        private void parityOddRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            prvCommsConfig.Parity = cParity.ODD;
        }

        private void parityEvenRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            prvCommsConfig.Parity = cParity.EVEN;
        }

        private void stopBitHalfRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            prvCommsConfig.StopBits = cStopBits.HALF;
        }

        private void stopBitOneRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            prvCommsConfig.StopBits = cStopBits.ONE;
        }

        private void stopBitOneHalfRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            prvCommsConfig.StopBits = cStopBits.ONE_HALF;
        }

        private void stopBitTwoRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            prvCommsConfig.StopBits = cStopBits.TWO;
        }

        private void RS485button_CheckedChanged(object sender, EventArgs e)
        {
            prvCommsConfig.RS485 = cLinkTypes.CONFIG_RS485;
        }

        private void bitLength7RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            prvCommsConfig.Bits = cBitLength.BITS7;
        }

        private void bitLength8RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            prvCommsConfig.Bits = cBitLength.BITS8;
        }

        private void groupBox5_Enter(object sender, EventArgs e)
        {
        }

        private void flowControlDelayNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // The box allows up to 65535, so the ushort cast keeps the value.
            prvCommsConfig.CTSdelay = (ushort)flowControlDelayNumericUpDown.Value;
        }

        private void SubnetMaskControl_Click(object sender, EventArgs e)
        {
            // The address is captured here on click and read again from the control on OK.
            prvPortParams.SubnetMask = SubnetMaskControl.GetAddressBytes();
        }

        private void transmissionDelayNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Kept in the form field rather than the copy. CopyViewToCommsConfig sends it on OK.
            prvTransmissionDelay = (ushort)transmissionDelayNumericUpDown.Value;
        }
    }
}
