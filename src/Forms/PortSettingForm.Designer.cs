namespace DUCX.Forms
{
    public partial class PortSettingForm : System.Windows.Forms.Form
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PortSettingForm));
            this.RS485button = new System.Windows.Forms.RadioButton();
            this.RS232button = new System.Windows.Forms.RadioButton();
            this.linkGroupBox = new System.Windows.Forms.GroupBox();
            this.bitLength8RadioButton = new System.Windows.Forms.RadioButton();
            this.bitLength7RadioButton = new System.Windows.Forms.RadioButton();
            this.charLengthGroupBox = new System.Windows.Forms.GroupBox();
            this.parityOddRadioButton = new System.Windows.Forms.RadioButton();
            this.parityEvenRadioButton = new System.Windows.Forms.RadioButton();
            this.parityNoneRadioButton = new System.Windows.Forms.RadioButton();
            this.parityGroupBox = new System.Windows.Forms.GroupBox();
            this.baudRateComboBox = new System.Windows.Forms.ComboBox();
            this.baudRateLabel = new System.Windows.Forms.Label();
            this.stopBitTwoRadioButton = new System.Windows.Forms.RadioButton();
            this.stopBitOneHalfRadioButton = new System.Windows.Forms.RadioButton();
            this.stopBitHalfRadioButton = new System.Windows.Forms.RadioButton();
            this.stopBitOneRadioButton = new System.Windows.Forms.RadioButton();
            this.stopBitGroupBox = new System.Windows.Forms.GroupBox();
            this.flowControlDelayNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.flowControlCheckBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.OKbutton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.interfaceLabel = new System.Windows.Forms.Label();
            this.COMportGroupBox = new System.Windows.Forms.GroupBox();
            this.transmissionDelayNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.trasmissionDelayLabel = new System.Windows.Forms.Label();
            this.GPRSgroupBox = new System.Windows.Forms.GroupBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.UserNameTextBox = new System.Windows.Forms.TextBox();
            this.apnLabel = new System.Windows.Forms.Label();
            this.APNtextBox = new System.Windows.Forms.TextBox();
            this.EthernetGroupBox = new System.Windows.Forms.GroupBox();
            this.defaultGatewayLabel = new System.Windows.Forms.Label();
            this.subnetMaskLabel = new System.Windows.Forms.Label();
            this.ipAddressLabel = new System.Windows.Forms.Label();
            this.RadioGroupBox = new System.Windows.Forms.GroupBox();
            this.AerialHelpButton = new System.Windows.Forms.Button();
            this.RadioChannelComboBox = new System.Windows.Forms.ComboBox();
            this.CableTypeComboBox = new System.Windows.Forms.ComboBox();
            this.cableTypeLabel = new System.Windows.Forms.Label();
            this.CableLengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.cableLengthLabel = new System.Windows.Forms.Label();
            this.AerialGainNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.radioAerialGainLabel = new System.Windows.Forms.Label();
            this.radioChannelLabel = new System.Windows.Forms.Label();
            this.comPortPanel = new System.Windows.Forms.Panel();
            this.radioIpPanel = new System.Windows.Forms.Panel();
            this.IPgroupBox = new System.Windows.Forms.GroupBox();
            this.InterfaceComboBox = new System.Windows.Forms.ComboBox();
            this.IPaddressControl = new IPAddressControlLib.IPAddressControl();
            this.DefaultGatewayControl = new IPAddressControlLib.IPAddressControl();
            this.SubnetMaskControl = new IPAddressControlLib.IPAddressControl();
            this.linkGroupBox.SuspendLayout();
            this.charLengthGroupBox.SuspendLayout();
            this.parityGroupBox.SuspendLayout();
            this.stopBitGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flowControlDelayNumericUpDown)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.COMportGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.transmissionDelayNumericUpDown)).BeginInit();
            this.GPRSgroupBox.SuspendLayout();
            this.EthernetGroupBox.SuspendLayout();
            this.RadioGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CableLengthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AerialGainNumericUpDown)).BeginInit();
            this.comPortPanel.SuspendLayout();
            this.radioIpPanel.SuspendLayout();
            this.IPgroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // RS485button
            // 
            this.RS485button.AutoSize = true;
            this.RS485button.Location = new System.Drawing.Point(6, 42);
            this.RS485button.Name = "RS485button";
            this.RS485button.Size = new System.Drawing.Size(58, 17);
            this.RS485button.TabIndex = 1;
            this.RS485button.Text = "RS485";
            this.RS485button.UseVisualStyleBackColor = true;
            this.RS485button.CheckedChanged += new System.EventHandler(this.RS485button_CheckedChanged);
            // 
            // RS232button
            // 
            this.RS232button.AutoSize = true;
            this.RS232button.Checked = true;
            this.RS232button.Location = new System.Drawing.Point(6, 19);
            this.RS232button.Name = "RS232button";
            this.RS232button.Size = new System.Drawing.Size(58, 17);
            this.RS232button.TabIndex = 0;
            this.RS232button.TabStop = true;
            this.RS232button.Text = "RS232";
            this.RS232button.UseVisualStyleBackColor = true;
            this.RS232button.CheckedChanged += new System.EventHandler(this.RS232button_CheckedChanged);
            // 
            // linkGroupBox
            // 
            this.linkGroupBox.Controls.Add(this.RS485button);
            this.linkGroupBox.Controls.Add(this.RS232button);
            this.linkGroupBox.Enabled = false;
            this.linkGroupBox.Location = new System.Drawing.Point(221, 78);
            this.linkGroupBox.Name = "linkGroupBox";
            this.linkGroupBox.Size = new System.Drawing.Size(100, 100);
            this.linkGroupBox.TabIndex = 6;
            this.linkGroupBox.TabStop = false;
            this.linkGroupBox.Text = "Link";
            this.linkGroupBox.Enter += new System.EventHandler(this.linkGroupBox_Enter);
            // 
            // bitLength8RadioButton
            // 
            this.bitLength8RadioButton.AutoSize = true;
            this.bitLength8RadioButton.Checked = true;
            this.bitLength8RadioButton.Location = new System.Drawing.Point(8, 42);
            this.bitLength8RadioButton.Name = "bitLength8RadioButton";
            this.bitLength8RadioButton.Size = new System.Drawing.Size(50, 17);
            this.bitLength8RadioButton.TabIndex = 1;
            this.bitLength8RadioButton.TabStop = true;
            this.bitLength8RadioButton.Text = "8 bits";
            this.bitLength8RadioButton.UseVisualStyleBackColor = true;
            this.bitLength8RadioButton.CheckedChanged += new System.EventHandler(this.bitLength8RadioButton_CheckedChanged);
            // 
            // bitLength7RadioButton
            // 
            this.bitLength7RadioButton.AutoSize = true;
            this.bitLength7RadioButton.Location = new System.Drawing.Point(8, 19);
            this.bitLength7RadioButton.Name = "bitLength7RadioButton";
            this.bitLength7RadioButton.Size = new System.Drawing.Size(50, 17);
            this.bitLength7RadioButton.TabIndex = 0;
            this.bitLength7RadioButton.Text = "7 bits";
            this.bitLength7RadioButton.UseVisualStyleBackColor = true;
            this.bitLength7RadioButton.CheckedChanged += new System.EventHandler(this.bitLength7RadioButton_CheckedChanged);
            // 
            // charLengthGroupBox
            // 
            this.charLengthGroupBox.Controls.Add(this.bitLength8RadioButton);
            this.charLengthGroupBox.Controls.Add(this.bitLength7RadioButton);
            this.charLengthGroupBox.Location = new System.Drawing.Point(115, 78);
            this.charLengthGroupBox.Name = "charLengthGroupBox";
            this.charLengthGroupBox.Size = new System.Drawing.Size(100, 100);
            this.charLengthGroupBox.TabIndex = 5;
            this.charLengthGroupBox.TabStop = false;
            this.charLengthGroupBox.Text = "Char Length";
            // 
            // parityOddRadioButton
            // 
            this.parityOddRadioButton.AutoSize = true;
            this.parityOddRadioButton.Location = new System.Drawing.Point(6, 65);
            this.parityOddRadioButton.Name = "parityOddRadioButton";
            this.parityOddRadioButton.Size = new System.Drawing.Size(45, 17);
            this.parityOddRadioButton.TabIndex = 2;
            this.parityOddRadioButton.Text = "Odd";
            this.parityOddRadioButton.UseVisualStyleBackColor = true;
            this.parityOddRadioButton.CheckedChanged += new System.EventHandler(this.parityOddRadioButton_CheckedChanged);
            // 
            // parityEvenRadioButton
            // 
            this.parityEvenRadioButton.AutoSize = true;
            this.parityEvenRadioButton.Location = new System.Drawing.Point(6, 42);
            this.parityEvenRadioButton.Name = "parityEvenRadioButton";
            this.parityEvenRadioButton.Size = new System.Drawing.Size(50, 17);
            this.parityEvenRadioButton.TabIndex = 1;
            this.parityEvenRadioButton.Text = "Even";
            this.parityEvenRadioButton.UseVisualStyleBackColor = true;
            this.parityEvenRadioButton.CheckedChanged += new System.EventHandler(this.parityEvenRadioButton_CheckedChanged);
            // 
            // parityNoneRadioButton
            // 
            this.parityNoneRadioButton.AutoSize = true;
            this.parityNoneRadioButton.Checked = true;
            this.parityNoneRadioButton.Location = new System.Drawing.Point(6, 19);
            this.parityNoneRadioButton.Name = "parityNoneRadioButton";
            this.parityNoneRadioButton.Size = new System.Drawing.Size(51, 17);
            this.parityNoneRadioButton.TabIndex = 0;
            this.parityNoneRadioButton.TabStop = true;
            this.parityNoneRadioButton.Text = "None";
            this.parityNoneRadioButton.UseVisualStyleBackColor = true;
            this.parityNoneRadioButton.CheckedChanged += new System.EventHandler(this.parityNoneRadioButton_CheckedChanged);
            // 
            // parityGroupBox
            // 
            this.parityGroupBox.Controls.Add(this.parityOddRadioButton);
            this.parityGroupBox.Controls.Add(this.parityEvenRadioButton);
            this.parityGroupBox.Controls.Add(this.parityNoneRadioButton);
            this.parityGroupBox.Location = new System.Drawing.Point(9, 78);
            this.parityGroupBox.Name = "parityGroupBox";
            this.parityGroupBox.Size = new System.Drawing.Size(100, 100);
            this.parityGroupBox.TabIndex = 4;
            this.parityGroupBox.TabStop = false;
            this.parityGroupBox.Text = "Parity";
            // 
            // baudRateComboBox
            // 
            this.baudRateComboBox.FormattingEnabled = true;
            this.baudRateComboBox.Items.AddRange(new object[] {
            "300",
            "600",
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.baudRateComboBox.Location = new System.Drawing.Point(145, 14);
            this.baudRateComboBox.Name = "baudRateComboBox";
            this.baudRateComboBox.Size = new System.Drawing.Size(121, 21);
            this.baudRateComboBox.TabIndex = 1;
            this.baudRateComboBox.SelectedIndexChanged += new System.EventHandler(this.baudRateComboBox_SelectedIndexChanged);
            // 
            // baudRateLabel
            // 
            this.baudRateLabel.Location = new System.Drawing.Point(71, 14);
            this.baudRateLabel.Name = "baudRateLabel";
            this.baudRateLabel.Size = new System.Drawing.Size(68, 20);
            this.baudRateLabel.TabIndex = 0;
            this.baudRateLabel.Text = "Baud Rate :";
            this.baudRateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // stopBitTwoRadioButton
            // 
            this.stopBitTwoRadioButton.AutoSize = true;
            this.stopBitTwoRadioButton.Location = new System.Drawing.Point(6, 88);
            this.stopBitTwoRadioButton.Name = "stopBitTwoRadioButton";
            this.stopBitTwoRadioButton.Size = new System.Drawing.Size(31, 17);
            this.stopBitTwoRadioButton.TabIndex = 3;
            this.stopBitTwoRadioButton.Text = "2";
            this.stopBitTwoRadioButton.UseVisualStyleBackColor = true;
            this.stopBitTwoRadioButton.CheckedChanged += new System.EventHandler(this.stopBitTwoRadioButton_CheckedChanged);
            // 
            // stopBitOneHalfRadioButton
            // 
            this.stopBitOneHalfRadioButton.AutoSize = true;
            this.stopBitOneHalfRadioButton.Location = new System.Drawing.Point(6, 65);
            this.stopBitOneHalfRadioButton.Name = "stopBitOneHalfRadioButton";
            this.stopBitOneHalfRadioButton.Size = new System.Drawing.Size(40, 17);
            this.stopBitOneHalfRadioButton.TabIndex = 2;
            this.stopBitOneHalfRadioButton.Text = "1.5";
            this.stopBitOneHalfRadioButton.UseVisualStyleBackColor = true;
            this.stopBitOneHalfRadioButton.CheckedChanged += new System.EventHandler(this.stopBitOneHalfRadioButton_CheckedChanged);
            // 
            // stopBitHalfRadioButton
            // 
            this.stopBitHalfRadioButton.AutoSize = true;
            this.stopBitHalfRadioButton.Location = new System.Drawing.Point(6, 19);
            this.stopBitHalfRadioButton.Name = "stopBitHalfRadioButton";
            this.stopBitHalfRadioButton.Size = new System.Drawing.Size(40, 17);
            this.stopBitHalfRadioButton.TabIndex = 0;
            this.stopBitHalfRadioButton.Text = "0.5";
            this.stopBitHalfRadioButton.UseVisualStyleBackColor = true;
            this.stopBitHalfRadioButton.CheckedChanged += new System.EventHandler(this.stopBitHalfRadioButton_CheckedChanged);
            // 
            // stopBitOneRadioButton
            // 
            this.stopBitOneRadioButton.AutoSize = true;
            this.stopBitOneRadioButton.Checked = true;
            this.stopBitOneRadioButton.Location = new System.Drawing.Point(6, 42);
            this.stopBitOneRadioButton.Name = "stopBitOneRadioButton";
            this.stopBitOneRadioButton.Size = new System.Drawing.Size(31, 17);
            this.stopBitOneRadioButton.TabIndex = 1;
            this.stopBitOneRadioButton.TabStop = true;
            this.stopBitOneRadioButton.Text = "1";
            this.stopBitOneRadioButton.UseVisualStyleBackColor = true;
            this.stopBitOneRadioButton.CheckedChanged += new System.EventHandler(this.stopBitOneRadioButton_CheckedChanged);
            // 
            // stopBitGroupBox
            // 
            this.stopBitGroupBox.Controls.Add(this.stopBitTwoRadioButton);
            this.stopBitGroupBox.Controls.Add(this.stopBitOneHalfRadioButton);
            this.stopBitGroupBox.Controls.Add(this.stopBitHalfRadioButton);
            this.stopBitGroupBox.Controls.Add(this.stopBitOneRadioButton);
            this.stopBitGroupBox.Location = new System.Drawing.Point(9, 185);
            this.stopBitGroupBox.Name = "stopBitGroupBox";
            this.stopBitGroupBox.Size = new System.Drawing.Size(100, 112);
            this.stopBitGroupBox.TabIndex = 7;
            this.stopBitGroupBox.TabStop = false;
            this.stopBitGroupBox.Text = "Stop Bits";
            // 
            // flowControlDelayNumericUpDown
            // 
            this.flowControlDelayNumericUpDown.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.flowControlDelayNumericUpDown.Location = new System.Drawing.Point(112, 57);
            this.flowControlDelayNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.flowControlDelayNumericUpDown.Name = "flowControlDelayNumericUpDown";
            this.flowControlDelayNumericUpDown.Size = new System.Drawing.Size(58, 20);
            this.flowControlDelayNumericUpDown.TabIndex = 2;
            this.flowControlDelayNumericUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.flowControlDelayNumericUpDown.ValueChanged += new System.EventHandler(this.flowControlDelayNumericUpDown_ValueChanged);
            // 
            // flowControlCheckBox
            // 
            this.flowControlCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.flowControlCheckBox.Location = new System.Drawing.Point(8, 28);
            this.flowControlCheckBox.Name = "flowControlCheckBox";
            this.flowControlCheckBox.Size = new System.Drawing.Size(162, 17);
            this.flowControlCheckBox.TabIndex = 0;
            this.flowControlCheckBox.Text = "Enable Flow Control :";
            this.flowControlCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.flowControlCheckBox.UseVisualStyleBackColor = true;
            this.flowControlCheckBox.CheckedChanged += new System.EventHandler(this.flowControlCheckBox_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 20);
            this.label3.TabIndex = 1;
            this.label3.Text = " Delay(ms):";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.flowControlDelayNumericUpDown);
            this.groupBox5.Controls.Add(this.flowControlCheckBox);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Location = new System.Drawing.Point(115, 190);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(206, 107);
            this.groupBox5.TabIndex = 8;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "RTS/CTS Flow Control";
            this.groupBox5.Enter += new System.EventHandler(this.groupBox5_Enter);
            // 
            // OKbutton
            // 
            this.OKbutton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKbutton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OKbutton.Location = new System.Drawing.Point(414, 408);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(91, 28);
            this.OKbutton.TabIndex = 6;
            this.OKbutton.Text = "OK";
            this.OKbutton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.OKbutton.UseVisualStyleBackColor = false;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Location = new System.Drawing.Point(515, 408);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(91, 28);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // interfaceLabel
            // 
            this.interfaceLabel.Location = new System.Drawing.Point(213, 9);
            this.interfaceLabel.Name = "interfaceLabel";
            this.interfaceLabel.Size = new System.Drawing.Size(55, 20);
            this.interfaceLabel.TabIndex = 0;
            this.interfaceLabel.Text = "Interface :";
            this.interfaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // COMportGroupBox
            // 
            this.COMportGroupBox.Controls.Add(this.transmissionDelayNumericUpDown);
            this.COMportGroupBox.Controls.Add(this.trasmissionDelayLabel);
            this.COMportGroupBox.Controls.Add(this.baudRateComboBox);
            this.COMportGroupBox.Controls.Add(this.parityGroupBox);
            this.COMportGroupBox.Controls.Add(this.baudRateLabel);
            this.COMportGroupBox.Controls.Add(this.charLengthGroupBox);
            this.COMportGroupBox.Controls.Add(this.linkGroupBox);
            this.COMportGroupBox.Controls.Add(this.groupBox5);
            this.COMportGroupBox.Controls.Add(this.stopBitGroupBox);
            this.COMportGroupBox.Location = new System.Drawing.Point(15, 7);
            this.COMportGroupBox.Name = "COMportGroupBox";
            this.COMportGroupBox.Size = new System.Drawing.Size(330, 301);
            this.COMportGroupBox.TabIndex = 2;
            this.COMportGroupBox.TabStop = false;
            this.COMportGroupBox.Text = "Only Relevant for a Modem or RS232 Interface:";
            this.COMportGroupBox.Enter += new System.EventHandler(this.COMportGroupBox_Enter);
            // 
            // transmissionDelayNumericUpDown
            // 
            this.transmissionDelayNumericUpDown.Location = new System.Drawing.Point(145, 43);
            this.transmissionDelayNumericUpDown.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this.transmissionDelayNumericUpDown.Name = "transmissionDelayNumericUpDown";
            this.transmissionDelayNumericUpDown.Size = new System.Drawing.Size(121, 20);
            this.transmissionDelayNumericUpDown.TabIndex = 3;
            this.transmissionDelayNumericUpDown.ValueChanged += new System.EventHandler(this.transmissionDelayNumericUpDown_ValueChanged);
            // 
            // trasmissionDelayLabel
            // 
            this.trasmissionDelayLabel.Location = new System.Drawing.Point(12, 39);
            this.trasmissionDelayLabel.Name = "trasmissionDelayLabel";
            this.trasmissionDelayLabel.Size = new System.Drawing.Size(129, 20);
            this.trasmissionDelayLabel.TabIndex = 2;
            this.trasmissionDelayLabel.Text = "Transmission Delay (ms) :";
            this.trasmissionDelayLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // GPRSgroupBox
            // 
            this.GPRSgroupBox.Controls.Add(this.passwordLabel);
            this.GPRSgroupBox.Controls.Add(this.PasswordTextBox);
            this.GPRSgroupBox.Controls.Add(this.userNameLabel);
            this.GPRSgroupBox.Controls.Add(this.UserNameTextBox);
            this.GPRSgroupBox.Controls.Add(this.apnLabel);
            this.GPRSgroupBox.Controls.Add(this.APNtextBox);
            this.GPRSgroupBox.Location = new System.Drawing.Point(3, 136);
            this.GPRSgroupBox.Name = "GPRSgroupBox";
            this.GPRSgroupBox.Size = new System.Drawing.Size(248, 100);
            this.GPRSgroupBox.TabIndex = 4;
            this.GPRSgroupBox.TabStop = false;
            this.GPRSgroupBox.Text = "Only Relevant for GPRS Interface:";
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(20, 75);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(56, 13);
            this.passwordLabel.TabIndex = 4;
            this.passwordLabel.Text = "Password:";
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Location = new System.Drawing.Point(82, 71);
            this.PasswordTextBox.MaxLength = 20;
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.Size = new System.Drawing.Size(157, 20);
            this.PasswordTextBox.TabIndex = 5;
            this.PasswordTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.PasswordTextBox.TextChanged += new System.EventHandler(this.PasswordTextBox_TextChanged);
            this.PasswordTextBox.LostFocus += new System.EventHandler(this.PasswordTextBox_LostFocus);
            // 
            // userNameLabel
            // 
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.Location = new System.Drawing.Point(13, 48);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(63, 13);
            this.userNameLabel.TabIndex = 2;
            this.userNameLabel.Text = "User Name:";
            // 
            // UserNameTextBox
            // 
            this.UserNameTextBox.Location = new System.Drawing.Point(82, 45);
            this.UserNameTextBox.MaxLength = 20;
            this.UserNameTextBox.Name = "UserNameTextBox";
            this.UserNameTextBox.Size = new System.Drawing.Size(157, 20);
            this.UserNameTextBox.TabIndex = 3;
            this.UserNameTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.UserNameTextBox.TextChanged += new System.EventHandler(this.UserNameTextBox_TextChanged);
            // 
            // apnLabel
            // 
            this.apnLabel.AutoSize = true;
            this.apnLabel.Location = new System.Drawing.Point(44, 22);
            this.apnLabel.Name = "apnLabel";
            this.apnLabel.Size = new System.Drawing.Size(32, 13);
            this.apnLabel.TabIndex = 0;
            this.apnLabel.Text = "APN:";
            // 
            // APNtextBox
            // 
            this.APNtextBox.Location = new System.Drawing.Point(82, 19);
            this.APNtextBox.MaxLength = 50;
            this.APNtextBox.Name = "APNtextBox";
            this.APNtextBox.Size = new System.Drawing.Size(157, 20);
            this.APNtextBox.TabIndex = 1;
            this.APNtextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.APNtextBox.TextChanged += new System.EventHandler(this.APNtextBox_TextChanged);
            // 
            // EthernetGroupBox
            // 
            this.EthernetGroupBox.Controls.Add(this.DefaultGatewayControl);
            this.EthernetGroupBox.Controls.Add(this.SubnetMaskControl);
            this.EthernetGroupBox.Controls.Add(this.defaultGatewayLabel);
            this.EthernetGroupBox.Controls.Add(this.subnetMaskLabel);
            this.EthernetGroupBox.Location = new System.Drawing.Point(4, 291);
            this.EthernetGroupBox.Name = "EthernetGroupBox";
            this.EthernetGroupBox.Size = new System.Drawing.Size(248, 73);
            this.EthernetGroupBox.TabIndex = 5;
            this.EthernetGroupBox.TabStop = false;
            this.EthernetGroupBox.Text = "Only Relevant for Ethernet Interface:";
            // 
            // defaultGatewayLabel
            // 
            this.defaultGatewayLabel.AutoSize = true;
            this.defaultGatewayLabel.Location = new System.Drawing.Point(7, 48);
            this.defaultGatewayLabel.Name = "defaultGatewayLabel";
            this.defaultGatewayLabel.Size = new System.Drawing.Size(89, 13);
            this.defaultGatewayLabel.TabIndex = 4;
            this.defaultGatewayLabel.Text = "Default Gateway:";
            // 
            // subnetMaskLabel
            // 
            this.subnetMaskLabel.AutoSize = true;
            this.subnetMaskLabel.Location = new System.Drawing.Point(20, 22);
            this.subnetMaskLabel.Name = "subnetMaskLabel";
            this.subnetMaskLabel.Size = new System.Drawing.Size(76, 13);
            this.subnetMaskLabel.TabIndex = 2;
            this.subnetMaskLabel.Text = "Subnet Mask: ";
            // 
            // ipAddressLabel
            // 
            this.ipAddressLabel.AutoSize = true;
            this.ipAddressLabel.Location = new System.Drawing.Point(27, 22);
            this.ipAddressLabel.Name = "ipAddressLabel";
            this.ipAddressLabel.Size = new System.Drawing.Size(64, 13);
            this.ipAddressLabel.TabIndex = 0;
            this.ipAddressLabel.Text = "IP Address: ";
            // 
            // RadioGroupBox
            // 
            this.RadioGroupBox.Controls.Add(this.AerialHelpButton);
            this.RadioGroupBox.Controls.Add(this.RadioChannelComboBox);
            this.RadioGroupBox.Controls.Add(this.CableTypeComboBox);
            this.RadioGroupBox.Controls.Add(this.cableTypeLabel);
            this.RadioGroupBox.Controls.Add(this.CableLengthNumericUpDown);
            this.RadioGroupBox.Controls.Add(this.cableLengthLabel);
            this.RadioGroupBox.Controls.Add(this.AerialGainNumericUpDown);
            this.RadioGroupBox.Controls.Add(this.radioAerialGainLabel);
            this.RadioGroupBox.Controls.Add(this.radioChannelLabel);
            this.RadioGroupBox.Location = new System.Drawing.Point(3, 7);
            this.RadioGroupBox.Name = "RadioGroupBox";
            this.RadioGroupBox.Size = new System.Drawing.Size(248, 122);
            this.RadioGroupBox.TabIndex = 3;
            this.RadioGroupBox.TabStop = false;
            this.RadioGroupBox.Text = "Only Relevant for a Radio Interface:";
            // 
            // AerialHelpButton
            // 
            this.AerialHelpButton.Location = new System.Drawing.Point(183, 43);
            this.AerialHelpButton.Name = "AerialHelpButton";
            this.AerialHelpButton.Size = new System.Drawing.Size(56, 23);
            this.AerialHelpButton.TabIndex = 8;
            this.AerialHelpButton.Text = "Help";
            this.AerialHelpButton.UseVisualStyleBackColor = true;
            this.AerialHelpButton.Click += new System.EventHandler(this.AerialHelpButton_Click);
            // 
            // RadioChannelComboBox
            // 
            this.RadioChannelComboBox.FormattingEnabled = true;
            this.RadioChannelComboBox.Items.AddRange(new object[] {
            "cv ndvn,",
            "sdcfL:Kdd;"});
            this.RadioChannelComboBox.Location = new System.Drawing.Point(82, 20);
            this.RadioChannelComboBox.Name = "RadioChannelComboBox";
            this.RadioChannelComboBox.Size = new System.Drawing.Size(157, 21);
            this.RadioChannelComboBox.TabIndex = 10;
            this.RadioChannelComboBox.SelectedIndexChanged += new System.EventHandler(this.RadioChannelComboBox_SelectedIndexChanged_1);
            // 
            // CableTypeComboBox
            // 
            this.CableTypeComboBox.FormattingEnabled = true;
            this.CableTypeComboBox.Location = new System.Drawing.Point(99, 93);
            this.CableTypeComboBox.MaxDropDownItems = 3;
            this.CableTypeComboBox.Name = "CableTypeComboBox";
            this.CableTypeComboBox.Size = new System.Drawing.Size(121, 21);
            this.CableTypeComboBox.Sorted = true;
            this.CableTypeComboBox.TabIndex = 7;
            this.CableTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.CableTypeComboBox_SelectedIndexChanged);
            // 
            // cableTypeLabel
            // 
            this.cableTypeLabel.Location = new System.Drawing.Point(5, 92);
            this.cableTypeLabel.Name = "cableTypeLabel";
            this.cableTypeLabel.Size = new System.Drawing.Size(91, 20);
            this.cableTypeLabel.TabIndex = 6;
            this.cableTypeLabel.Text = "Cable Type:";
            this.cableTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CableLengthNumericUpDown
            // 
            this.CableLengthNumericUpDown.Location = new System.Drawing.Point(100, 69);
            this.CableLengthNumericUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.CableLengthNumericUpDown.Name = "CableLengthNumericUpDown";
            this.CableLengthNumericUpDown.Size = new System.Drawing.Size(58, 20);
            this.CableLengthNumericUpDown.TabIndex = 5;
            this.CableLengthNumericUpDown.ValueChanged += new System.EventHandler(this.CableLengthNumericUpDown_ValueChanged);
            // 
            // cableLengthLabel
            // 
            this.cableLengthLabel.Location = new System.Drawing.Point(5, 67);
            this.cableLengthLabel.Name = "cableLengthLabel";
            this.cableLengthLabel.Size = new System.Drawing.Size(91, 20);
            this.cableLengthLabel.TabIndex = 4;
            this.cableLengthLabel.Text = "Cable Length (m):";
            this.cableLengthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // AerialGainNumericUpDown
            // 
            this.AerialGainNumericUpDown.Location = new System.Drawing.Point(100, 43);
            this.AerialGainNumericUpDown.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.AerialGainNumericUpDown.Minimum = new decimal(new int[] {
            128,
            0,
            0,
            -2147483648});
            this.AerialGainNumericUpDown.Name = "AerialGainNumericUpDown";
            this.AerialGainNumericUpDown.Size = new System.Drawing.Size(58, 20);
            this.AerialGainNumericUpDown.TabIndex = 3;
            this.AerialGainNumericUpDown.ValueChanged += new System.EventHandler(this.AerialGainNumericUpDown_ValueChanged);
            // 
            // radioAerialGainLabel
            // 
            this.radioAerialGainLabel.Location = new System.Drawing.Point(8, 44);
            this.radioAerialGainLabel.Name = "radioAerialGainLabel";
            this.radioAerialGainLabel.Size = new System.Drawing.Size(88, 20);
            this.radioAerialGainLabel.TabIndex = 2;
            this.radioAerialGainLabel.Text = "Aerial Gain (dB):";
            this.radioAerialGainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // radioChannelLabel
            // 
            this.radioChannelLabel.Location = new System.Drawing.Point(0, 19);
            this.radioChannelLabel.Name = "radioChannelLabel";
            this.radioChannelLabel.Size = new System.Drawing.Size(81, 20);
            this.radioChannelLabel.TabIndex = 0;
            this.radioChannelLabel.Text = "Radio Channel:";
            this.radioChannelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comPortPanel
            // 
            this.comPortPanel.Controls.Add(this.COMportGroupBox);
            this.comPortPanel.Location = new System.Drawing.Point(1, 34);
            this.comPortPanel.Name = "comPortPanel";
            this.comPortPanel.Size = new System.Drawing.Size(360, 318);
            this.comPortPanel.TabIndex = 8;
            // 
            // radioIpPanel
            // 
            this.radioIpPanel.Controls.Add(this.IPgroupBox);
            this.radioIpPanel.Controls.Add(this.RadioGroupBox);
            this.radioIpPanel.Controls.Add(this.EthernetGroupBox);
            this.radioIpPanel.Controls.Add(this.GPRSgroupBox);
            this.radioIpPanel.Location = new System.Drawing.Point(364, 34);
            this.radioIpPanel.Name = "radioIpPanel";
            this.radioIpPanel.Size = new System.Drawing.Size(266, 366);
            this.radioIpPanel.TabIndex = 9;
            // 
            // IPgroupBox
            // 
            this.IPgroupBox.Controls.Add(this.ipAddressLabel);
            this.IPgroupBox.Controls.Add(this.IPaddressControl);
            this.IPgroupBox.Location = new System.Drawing.Point(8, 239);
            this.IPgroupBox.Name = "IPgroupBox";
            this.IPgroupBox.Size = new System.Drawing.Size(242, 46);
            this.IPgroupBox.TabIndex = 6;
            this.IPgroupBox.TabStop = false;
            this.IPgroupBox.Text = "Only relevant for GPRS or Ethernet Interface";
            this.IPgroupBox.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // InterfaceComboBox
            // 
            this.InterfaceComboBox.FormattingEnabled = true;
            this.InterfaceComboBox.Location = new System.Drawing.Point(265, 10);
            this.InterfaceComboBox.Name = "InterfaceComboBox";
            this.InterfaceComboBox.Size = new System.Drawing.Size(213, 21);
            this.InterfaceComboBox.Sorted = true;
            this.InterfaceComboBox.TabIndex = 11;
            this.InterfaceComboBox.SelectedIndexChanged += new System.EventHandler(this.InterfaceComboBox_SelectedIndexChanged);
            // 
            // IPaddressControl
            // 
            this.IPaddressControl.AllowInternalTab = false;
            this.IPaddressControl.AutoHeight = true;
            this.IPaddressControl.BackColor = System.Drawing.SystemColors.Window;
            this.IPaddressControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.IPaddressControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.IPaddressControl.Location = new System.Drawing.Point(99, 22);
            this.IPaddressControl.MinimumSize = new System.Drawing.Size(87, 20);
            this.IPaddressControl.Name = "IPaddressControl";
            this.IPaddressControl.ReadOnly = false;
            this.IPaddressControl.Size = new System.Drawing.Size(98, 20);
            this.IPaddressControl.TabIndex = 1;
            this.IPaddressControl.Text = "...";
            this.IPaddressControl.Click += new System.EventHandler(this.IPaddressControl_Click);
            // 
            // DefaultGatewayControl
            // 
            this.DefaultGatewayControl.AllowInternalTab = false;
            this.DefaultGatewayControl.AutoHeight = true;
            this.DefaultGatewayControl.BackColor = System.Drawing.SystemColors.Window;
            this.DefaultGatewayControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.DefaultGatewayControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.DefaultGatewayControl.Location = new System.Drawing.Point(104, 45);
            this.DefaultGatewayControl.MinimumSize = new System.Drawing.Size(87, 20);
            this.DefaultGatewayControl.Name = "DefaultGatewayControl";
            this.DefaultGatewayControl.ReadOnly = false;
            this.DefaultGatewayControl.Size = new System.Drawing.Size(98, 20);
            this.DefaultGatewayControl.TabIndex = 5;
            this.DefaultGatewayControl.Text = "...";
            this.DefaultGatewayControl.Click += new System.EventHandler(this.DefaultGatewayControl_Click);
            // 
            // SubnetMaskControl
            // 
            this.SubnetMaskControl.AllowInternalTab = false;
            this.SubnetMaskControl.AutoHeight = true;
            this.SubnetMaskControl.BackColor = System.Drawing.SystemColors.Window;
            this.SubnetMaskControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SubnetMaskControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.SubnetMaskControl.Location = new System.Drawing.Point(104, 19);
            this.SubnetMaskControl.MinimumSize = new System.Drawing.Size(87, 20);
            this.SubnetMaskControl.Name = "SubnetMaskControl";
            this.SubnetMaskControl.ReadOnly = false;
            this.SubnetMaskControl.Size = new System.Drawing.Size(98, 20);
            this.SubnetMaskControl.TabIndex = 3;
            this.SubnetMaskControl.Text = "...";
            this.SubnetMaskControl.Click += new System.EventHandler(this.SubnetMaskControl_Click);
            // 
            // PortSettingForm
            // 
            this.AcceptButton = this.OKbutton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(630, 448);
            this.Controls.Add(this.InterfaceComboBox);
            this.Controls.Add(this.radioIpPanel);
            this.Controls.Add(this.comPortPanel);
            this.Controls.Add(this.interfaceLabel);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PortSettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Port Setting";
            this.linkGroupBox.ResumeLayout(false);
            this.linkGroupBox.PerformLayout();
            this.charLengthGroupBox.ResumeLayout(false);
            this.charLengthGroupBox.PerformLayout();
            this.parityGroupBox.ResumeLayout(false);
            this.parityGroupBox.PerformLayout();
            this.stopBitGroupBox.ResumeLayout(false);
            this.stopBitGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flowControlDelayNumericUpDown)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.COMportGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.transmissionDelayNumericUpDown)).EndInit();
            this.GPRSgroupBox.ResumeLayout(false);
            this.GPRSgroupBox.PerformLayout();
            this.EthernetGroupBox.ResumeLayout(false);
            this.EthernetGroupBox.PerformLayout();
            this.RadioGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CableLengthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AerialGainNumericUpDown)).EndInit();
            this.comPortPanel.ResumeLayout(false);
            this.radioIpPanel.ResumeLayout(false);
            this.IPgroupBox.ResumeLayout(false);
            this.IPgroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton RS485button;
        private System.Windows.Forms.RadioButton RS232button;
        private System.Windows.Forms.GroupBox linkGroupBox;
        private System.Windows.Forms.RadioButton bitLength8RadioButton;
        private System.Windows.Forms.RadioButton bitLength7RadioButton;
        private System.Windows.Forms.GroupBox charLengthGroupBox;
        private System.Windows.Forms.RadioButton parityOddRadioButton;
        private System.Windows.Forms.RadioButton parityEvenRadioButton;
        private System.Windows.Forms.RadioButton parityNoneRadioButton;
        private System.Windows.Forms.GroupBox parityGroupBox;
        private System.Windows.Forms.ComboBox baudRateComboBox;
        private System.Windows.Forms.Label baudRateLabel;
        private System.Windows.Forms.RadioButton stopBitTwoRadioButton;
        private System.Windows.Forms.RadioButton stopBitOneHalfRadioButton;
        private System.Windows.Forms.RadioButton stopBitHalfRadioButton;
        private System.Windows.Forms.RadioButton stopBitOneRadioButton;
        private System.Windows.Forms.GroupBox stopBitGroupBox;
        private System.Windows.Forms.NumericUpDown flowControlDelayNumericUpDown;
        private System.Windows.Forms.CheckBox flowControlCheckBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button OKbutton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label interfaceLabel;
        private System.Windows.Forms.GroupBox COMportGroupBox;
        private System.Windows.Forms.GroupBox GPRSgroupBox;
        private System.Windows.Forms.GroupBox EthernetGroupBox;
        private System.Windows.Forms.GroupBox RadioGroupBox;
        private System.Windows.Forms.NumericUpDown AerialGainNumericUpDown;
        private System.Windows.Forms.Label radioAerialGainLabel;
        private System.Windows.Forms.Label radioChannelLabel;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox PasswordTextBox;
        private System.Windows.Forms.Label userNameLabel;
        private System.Windows.Forms.TextBox UserNameTextBox;
        private System.Windows.Forms.Label apnLabel;
        private System.Windows.Forms.TextBox APNtextBox;
        private System.Windows.Forms.NumericUpDown transmissionDelayNumericUpDown;
        private System.Windows.Forms.Label trasmissionDelayLabel;
        private System.Windows.Forms.Label subnetMaskLabel;
        private System.Windows.Forms.Label ipAddressLabel;
        private System.Windows.Forms.Label defaultGatewayLabel;
        private IPAddressControlLib.IPAddressControl IPaddressControl;
        private IPAddressControlLib.IPAddressControl DefaultGatewayControl;
        private IPAddressControlLib.IPAddressControl SubnetMaskControl;
        private System.Windows.Forms.NumericUpDown CableLengthNumericUpDown;
        private System.Windows.Forms.Label cableLengthLabel;
        private System.Windows.Forms.Label cableTypeLabel;
        private System.Windows.Forms.ComboBox CableTypeComboBox;
        private System.Windows.Forms.Button AerialHelpButton;
        private System.Windows.Forms.Panel comPortPanel;
        private System.Windows.Forms.Panel radioIpPanel;
        private System.Windows.Forms.GroupBox IPgroupBox;
        private System.Windows.Forms.ComboBox RadioChannelComboBox;
        private System.Windows.Forms.ComboBox InterfaceComboBox;
    }
}
