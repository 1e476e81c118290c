namespace DUCX.Forms
{
	partial class MainForm
	{
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.openRecentToolStripMenuItem0 = new System.Windows.Forms.ToolStripMenuItem();
			this.openRecentToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.openRecentToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.openRecentToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.openRecentToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.FirmwareUpgradeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.launchDiagnosticTerminalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.readDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.writeConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cascadeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.horizontalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.verticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.megaMessengerQuickStartManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sMSTextMessagingQuickStartManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.uSBDriverInstallationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.readMeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusbarLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.mainToolStrip = new System.Windows.Forms.ToolStrip();
			this.newConfigToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.openConfigToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.saveConfigToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.saveAsConfigToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.FirmwareUpgradeToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.diagnosticsToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.connectToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.PrintButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.readDeviceToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.writeConfigurationToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.commsTimer = new System.Windows.Forms.Timer(this.components);
			this.resetTimer = new System.Windows.Forms.Timer(this.components);
			this.megaLinkTechnicalManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip.SuspendLayout();
			this.mainStatusStrip.SuspendLayout();
			this.mainToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem,
			this.toolsToolStripMenuItem,
			this.windowToolStripMenuItem,
			this.helpToolStripMenuItem});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.MdiWindowListItem = this.windowToolStripMenuItem;
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Padding = new System.Windows.Forms.Padding(9, 3, 0, 3);
			this.menuStrip.Size = new System.Drawing.Size(1476, 35);
			this.menuStrip.TabIndex = 0;
			this.menuStrip.Text = "menuStrip";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.newConfigToolStripMenuItem,
			this.openConfigurationToolStripMenuItem,
			this.saveConfigurationToolStripMenuItem,
			this.saveAsToolStripMenuItem,
			this.closeConfigurationToolStripMenuItem,
			this.printToolStripMenuItem1,
			this.toolStripSeparator5,
			this.openRecentToolStripMenuItem0,
			this.openRecentToolStripMenuItem1,
			this.openRecentToolStripMenuItem2,
			this.openRecentToolStripMenuItem3,
			this.openRecentToolStripMenuItem4,
			this.toolStripSeparator12,
			this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(50, 29);
			this.fileToolStripMenuItem.Text = "&File";
			this.fileToolStripMenuItem.Click += new System.EventHandler(this.fileToolStripMenuItem_Click);
			// 
			// newConfigToolStripMenuItem
			// 
			this.newConfigToolStripMenuItem.Image = global::DUCX.Properties.Resources.document_plain;
			this.newConfigToolStripMenuItem.Name = "newConfigToolStripMenuItem";
			this.newConfigToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
			this.newConfigToolStripMenuItem.Size = new System.Drawing.Size(337, 30);
			this.newConfigToolStripMenuItem.Text = "&New";
			this.newConfigToolStripMenuItem.Click += new System.EventHandler(this.newConfigToolStripMenuItem_Click);
			// 
			// openConfigurationToolStripMenuItem
			// 
			this.openConfigurationToolStripMenuItem.DoubleClickEnabled = true;
			this.openConfigurationToolStripMenuItem.Image = global::DUCX.Properties.Resources.folder;
			this.openConfigurationToolStripMenuItem.Name = "openConfigurationToolStripMenuItem";
			this.openConfigurationToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
			this.openConfigurationToolStripMenuItem.Size = new System.Drawing.Size(337, 30);
			this.openConfigurationToolStripMenuItem.Text = "&Open";
			this.openConfigurationToolStripMenuItem.Click += new System.EventHandler(this.openConfigurationToolStripMenuItem_Click);
			// 
			// saveConfigurationToolStripMenuItem
			// 
			this.saveConfigurationToolStripMenuItem.Image = global::DUCX.Properties.Resources.floppy_disk;
			this.saveConfigurationToolStripMenuItem.Name = "saveConfigurationToolStripMenuItem";
			this.saveConfigurationToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
			this.saveConfigurationToolStripMenuItem.Size = new System.Drawing.Size(337, 30);
			this.saveConfigurationToolStripMenuItem.Text = "&Save";
			this.saveConfigurationToolStripMenuItem.Click += new System.EventHandler(this.saveConfigurationToolStripMenuItem_Click);
			// 
			// saveAsToolStripMenuItem
			// 
			this.saveAsToolStripMenuItem.Image = global::DUCX.Properties.Resources.floppy_disk_edit;
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			this.saveAsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A;
			this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(337, 30);
			this.saveAsToolStripMenuItem.Text = "Save As";
			this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
			// 
			// closeConfigurationToolStripMenuItem
			// 
			this.closeConfigurationToolStripMenuItem.Name = "closeConfigurationToolStripMenuItem";
			this.closeConfigurationToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4;
			this.closeConfigurationToolStripMenuItem.Size = new System.Drawing.Size(337, 30);
			this.closeConfigurationToolStripMenuItem.Text = "&Close";
			this.closeConfigurationToolStripMenuItem.Click += new System.EventHandler(this.closeConfigurationToolStripMenuItem_Click);
			// 
			// printToolStripMenuItem1
			// 
			this.printToolStripMenuItem1.Name = "printToolStripMenuItem1";
			this.printToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
			this.printToolStripMenuItem1.Size = new System.Drawing.Size(337, 30);
			this.printToolStripMenuItem1.Text = "Print";
			this.printToolStripMenuItem1.Click += new System.EventHandler(this.printToolStripMenuItem1_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(334, 6);
			// 
			// openRecentToolStripMenuItem0
			// 
			this.openRecentToolStripMenuItem0.Name = "openRecentToolStripMenuItem0";
			this.openRecentToolStripMenuItem0.Size = new System.Drawing.Size(337, 30);
			this.openRecentToolStripMenuItem0.Text = "openRecentToolStripMenuItem0";
			this.openRecentToolStripMenuItem0.Visible = false;
			this.openRecentToolStripMenuItem0.Click += new System.EventHandler(this.openRecentToolStripMenuItem0_Click);
			// 
			// openRecentToolStripMenuItem1
			// 
			this.openRecentToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.openRecentToolStripMenuItem1.Name = "openRecentToolStripMenuItem1";
			this.openRecentToolStripMenuItem1.Size = new System.Drawing.Size(337, 30);
			this.openRecentToolStripMenuItem1.Text = "openRecentToolStripMenuItem1";
			this.openRecentToolStripMenuItem1.Visible = false;
			this.openRecentToolStripMenuItem1.Click += new System.EventHandler(this.openRecentToolStripMenuItem1_Click);
			// 
			// openRecentToolStripMenuItem2
			// 
			this.openRecentToolStripMenuItem2.Name = "openRecentToolStripMenuItem2";
			this.openRecentToolStripMenuItem2.Size = new System.Drawing.Size(337, 30);
			this.openRecentToolStripMenuItem2.Text = "openRecentToolStripMenuItem2";
			this.openRecentToolStripMenuItem2.Visible = false;
			this.openRecentToolStripMenuItem2.Click += new System.EventHandler(this.openRecentToolStripMenuItem2_Click);
			// 
			// openRecentToolStripMenuItem3
			// 
			this.openRecentToolStripMenuItem3.Name = "openRecentToolStripMenuItem3";
			this.openRecentToolStripMenuItem3.Size = new System.Drawing.Size(337, 30);
			this.openRecentToolStripMenuItem3.Text = "openRecentToolStripMenuItem3";
			this.openRecentToolStripMenuItem3.Visible = false;
			this.openRecentToolStripMenuItem3.Click += new System.EventHandler(this.openRecentToolStripMenuItem3_Click);
			// 
			// openRecentToolStripMenuItem4
			// 
			this.openRecentToolStripMenuItem4.Name = "openRecentToolStripMenuItem4";
			this.openRecentToolStripMenuItem4.Size = new System.Drawing.Size(337, 30);
			this.openRecentToolStripMenuItem4.Text = "openRecentToolStripMenuItem4";
			this.openRecentToolStripMenuItem4.Visible = false;
			this.openRecentToolStripMenuItem4.Click += new System.EventHandler(this.openRecentToolStripMenuItem4_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(334, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4;
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(337, 30);
			this.exitToolStripMenuItem.Text = "E&xit  ";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.FirmwareUpgradeToolStripMenuItem,
			this.toolStripSeparator6,
			this.launchDiagnosticTerminalToolStripMenuItem,
			this.toolStripSeparator7,
			this.reportsToolStripMenuItem,
			this.toolStripSeparator8,
			this.readDeviceToolStripMenuItem,
			this.writeConfigurationToolStripMenuItem});
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(65, 29);
			this.toolsToolStripMenuItem.Text = "&Tools";
			// 
			// FirmwareUpgradeToolStripMenuItem
			// 
			this.FirmwareUpgradeToolStripMenuItem.Image = global::DUCX.Properties.Resources.cpu_flash1;
			this.FirmwareUpgradeToolStripMenuItem.Name = "FirmwareUpgradeToolStripMenuItem";
			this.FirmwareUpgradeToolStripMenuItem.Size = new System.Drawing.Size(308, 30);
			this.FirmwareUpgradeToolStripMenuItem.Text = "Firmware Upgrade";
			this.FirmwareUpgradeToolStripMenuItem.Click += new System.EventHandler(this.FirmwareUpgradeToolStripMenuItem_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(305, 6);
			// 
			// launchDiagnosticTerminalToolStripMenuItem
			// 
			this.launchDiagnosticTerminalToolStripMenuItem.Image = global::DUCX.Properties.Resources.window_oscillograph1;
			this.launchDiagnosticTerminalToolStripMenuItem.Name = "launchDiagnosticTerminalToolStripMenuItem";
			this.launchDiagnosticTerminalToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D;
			this.launchDiagnosticTerminalToolStripMenuItem.Size = new System.Drawing.Size(308, 30);
			this.launchDiagnosticTerminalToolStripMenuItem.Text = "&Diagnostic Terminal";
			this.launchDiagnosticTerminalToolStripMenuItem.Click += new System.EventHandler(this.diagnosticsToolStripButton_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(305, 6);
			// 
			// reportsToolStripMenuItem
			// 
			this.reportsToolStripMenuItem.Image = global::DUCX.Properties.Resources.chart_column1;
			this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
			this.reportsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R;
			this.reportsToolStripMenuItem.Size = new System.Drawing.Size(308, 30);
			this.reportsToolStripMenuItem.Text = "&Reports";
			this.reportsToolStripMenuItem.Click += new System.EventHandler(this.ReportToolStripButton_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(305, 6);
			// 
			// readDeviceToolStripMenuItem
			// 
			this.readDeviceToolStripMenuItem.Image = global::DUCX.Properties.Resources.data_up;
			this.readDeviceToolStripMenuItem.Name = "readDeviceToolStripMenuItem";
			this.readDeviceToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G;
			this.readDeviceToolStripMenuItem.Size = new System.Drawing.Size(308, 30);
			this.readDeviceToolStripMenuItem.Text = "&Get Configuration";
			this.readDeviceToolStripMenuItem.Click += new System.EventHandler(this.readDeviceToolStripButton_Click);
			// 
			// writeConfigurationToolStripMenuItem
			// 
			this.writeConfigurationToolStripMenuItem.Image = global::DUCX.Properties.Resources.data_down;
			this.writeConfigurationToolStripMenuItem.Name = "writeConfigurationToolStripMenuItem";
			this.writeConfigurationToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W;
			this.writeConfigurationToolStripMenuItem.Size = new System.Drawing.Size(308, 30);
			this.writeConfigurationToolStripMenuItem.Text = "&Write Configuration";
			this.writeConfigurationToolStripMenuItem.Click += new System.EventHandler(this.writeConfigurationToolStripMenuItem_Click);
			// 
			// windowToolStripMenuItem
			// 
			this.windowToolStripMenuItem.AutoToolTip = true;
			this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.cascadeToolStripMenuItem,
			this.horizontalToolStripMenuItem,
			this.verticalToolStripMenuItem});
			this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
			this.windowToolStripMenuItem.Size = new System.Drawing.Size(90, 29);
			this.windowToolStripMenuItem.Text = "&Window";
			// 
			// cascadeToolStripMenuItem
			// 
			this.cascadeToolStripMenuItem.Image = global::DUCX.Properties.Resources.windows;
			this.cascadeToolStripMenuItem.Name = "cascadeToolStripMenuItem";
			this.cascadeToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.C;
			this.cascadeToolStripMenuItem.Size = new System.Drawing.Size(273, 30);
			this.cascadeToolStripMenuItem.Text = "&Cascade";
			this.cascadeToolStripMenuItem.Click += new System.EventHandler(this.cascadeToolStripMenuItem_Click);
			// 
			// horizontalToolStripMenuItem
			// 
			this.horizontalToolStripMenuItem.Image = global::DUCX.Properties.Resources.window_split_ver;
			this.horizontalToolStripMenuItem.Name = "horizontalToolStripMenuItem";
			this.horizontalToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.H;
			this.horizontalToolStripMenuItem.Size = new System.Drawing.Size(273, 30);
			this.horizontalToolStripMenuItem.Text = "&Horizontal";
			this.horizontalToolStripMenuItem.Click += new System.EventHandler(this.horizontalToolStripMenuItem_Click);
			// 
			// verticalToolStripMenuItem
			// 
			this.verticalToolStripMenuItem.Image = global::DUCX.Properties.Resources.window_split_hor;
			this.verticalToolStripMenuItem.Name = "verticalToolStripMenuItem";
			this.verticalToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.V;
			this.verticalToolStripMenuItem.Size = new System.Drawing.Size(273, 30);
			this.verticalToolStripMenuItem.Text = "&Vertical";
			this.verticalToolStripMenuItem.Click += new System.EventHandler(this.verticalToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.aboutToolStripMenuItem,
			this.toolStripSeparator10,
			this.megaLinkTechnicalManualToolStripMenuItem,
			this.toolStripMenuItem1,
			this.megaMessengerQuickStartManualToolStripMenuItem,
			this.sMSTextMessagingQuickStartManualToolStripMenuItem,
			this.uSBDriverInstallationToolStripMenuItem,
			this.readMeToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(61, 29);
			this.helpToolStripMenuItem.Text = "Help";
			this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Image = global::DUCX.Properties.Resources.about;
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(402, 30);
			this.aboutToolStripMenuItem.Text = "&About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(399, 6);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Image = global::DUCX.Properties.Resources.document;
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q;
			this.toolStripMenuItem1.Size = new System.Drawing.Size(402, 30);
			this.toolStripMenuItem1.Text = "&Mega_Link Quick-Start Manual";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			// 
			// megaMessengerQuickStartManualToolStripMenuItem
			// 
			this.megaMessengerQuickStartManualToolStripMenuItem.Name = "megaMessengerQuickStartManualToolStripMenuItem";
			this.megaMessengerQuickStartManualToolStripMenuItem.Size = new System.Drawing.Size(402, 30);
			this.megaMessengerQuickStartManualToolStripMenuItem.Text = "Mega_Messenger Quick-Start Manual";
			this.megaMessengerQuickStartManualToolStripMenuItem.Click += new System.EventHandler(this.megaMessengerQuickStartManualToolStripMenuItem_Click);
			// 
			// sMSTextMessagingQuickStartManualToolStripMenuItem
			// 
			this.sMSTextMessagingQuickStartManualToolStripMenuItem.Name = "sMSTextMessagingQuickStartManualToolStripMenuItem";
			this.sMSTextMessagingQuickStartManualToolStripMenuItem.Size = new System.Drawing.Size(402, 30);
			this.sMSTextMessagingQuickStartManualToolStripMenuItem.Text = "SMS Text Messaging Quick-Start Manual";
			this.sMSTextMessagingQuickStartManualToolStripMenuItem.Click += new System.EventHandler(this.sMSTextMessagingQuickStartManualToolStripMenuItem_Click);
			// 
			// uSBDriverInstallationToolStripMenuItem
			// 
			this.uSBDriverInstallationToolStripMenuItem.Name = "uSBDriverInstallationToolStripMenuItem";
			this.uSBDriverInstallationToolStripMenuItem.Size = new System.Drawing.Size(402, 30);
			this.uSBDriverInstallationToolStripMenuItem.Text = "USB Driver Installation Instructions";
			this.uSBDriverInstallationToolStripMenuItem.Click += new System.EventHandler(this.uSBDriverInstallationToolStripMenuItem_Click);
			// 
			// readMeToolStripMenuItem
			// 
			this.readMeToolStripMenuItem.Name = "readMeToolStripMenuItem";
			this.readMeToolStripMenuItem.Size = new System.Drawing.Size(402, 30);
			this.readMeToolStripMenuItem.Text = "ReadMe";
			this.readMeToolStripMenuItem.Click += new System.EventHandler(this.readMeToolStripMenuItem_Click);
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "DUCX files (*.ducx;*.xml)|*.ducx;*.xml";
			this.openFileDialog.Title = "Open Configuration File";
			this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog_FileOk);
			// 
			// mainStatusStrip
			// 
			this.mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel,
			this.statusbarLabel});
			this.mainStatusStrip.Location = new System.Drawing.Point(0, 941);
			this.mainStatusStrip.Name = "mainStatusStrip";
			this.mainStatusStrip.Padding = new System.Windows.Forms.Padding(2, 0, 21, 0);
			this.mainStatusStrip.Size = new System.Drawing.Size(1476, 22);
			this.mainStatusStrip.TabIndex = 2;
			this.mainStatusStrip.Text = "statusStrip1";
			// 
			// toolStripStatusLabel
			// 
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
			// 
			// statusbarLabel
			// 
			this.statusbarLabel.AutoSize = false;
			this.statusbarLabel.Name = "statusbarLabel";
			this.statusbarLabel.Size = new System.Drawing.Size(300, 17);
			this.statusbarLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mainToolStrip
			// 
			this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.newConfigToolStripButton,
			this.openConfigToolStripButton,
			this.saveConfigToolStripButton,
			this.saveAsConfigToolStripButton,
			this.toolStripSeparator1,
			this.FirmwareUpgradeToolStripButton,
			this.toolStripSeparator4,
			this.diagnosticsToolStripButton,
			this.toolStripSeparator2,
			this.connectToolStripButton,
			this.PrintButton,
			this.toolStripSeparator3,
			this.readDeviceToolStripButton,
			this.writeConfigurationToolStripButton});
			this.mainToolStrip.Location = new System.Drawing.Point(0, 35);
			this.mainToolStrip.Name = "mainToolStrip";
			this.mainToolStrip.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.mainToolStrip.Size = new System.Drawing.Size(1476, 25);
			this.mainToolStrip.TabIndex = 1;
			this.mainToolStrip.Text = "Main Toolbar";
			this.mainToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mainToolStrip_ItemClicked);
			// 
			// newConfigToolStripButton
			// 
			this.newConfigToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.newConfigToolStripButton.Image = global::DUCX.Properties.Resources.document_plain;
			this.newConfigToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.newConfigToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.newConfigToolStripButton.Name = "newConfigToolStripButton";
			this.newConfigToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.newConfigToolStripButton.Text = "New Configuration";
			this.newConfigToolStripButton.Click += new System.EventHandler(this.newConfigToolStripButton_Click);
			// 
			// openConfigToolStripButton
			// 
			this.openConfigToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.openConfigToolStripButton.Image = global::DUCX.Properties.Resources.folder;
			this.openConfigToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.openConfigToolStripButton.Name = "openConfigToolStripButton";
			this.openConfigToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.openConfigToolStripButton.Text = "Open Configuration";
			this.openConfigToolStripButton.Click += new System.EventHandler(this.openConfigToolStripButton_Click);
			// 
			// saveConfigToolStripButton
			// 
			this.saveConfigToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveConfigToolStripButton.Image = global::DUCX.Properties.Resources.floppy_disk;
			this.saveConfigToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveConfigToolStripButton.Name = "saveConfigToolStripButton";
			this.saveConfigToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.saveConfigToolStripButton.Text = "Save Configuration";
			this.saveConfigToolStripButton.Click += new System.EventHandler(this.saveConfigToolStripButton_Click);
			// 
			// saveAsConfigToolStripButton
			// 
			this.saveAsConfigToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveAsConfigToolStripButton.Image = global::DUCX.Properties.Resources.floppy_disk_edit;
			this.saveAsConfigToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveAsConfigToolStripButton.Name = "saveAsConfigToolStripButton";
			this.saveAsConfigToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.saveAsConfigToolStripButton.Text = "Save Configuration As";
			this.saveAsConfigToolStripButton.Click += new System.EventHandler(this.saveAsConfigToolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// FirmwareUpgradeToolStripButton
			// 
			this.FirmwareUpgradeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.FirmwareUpgradeToolStripButton.Image = global::DUCX.Properties.Resources.cpu_flash1;
			this.FirmwareUpgradeToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.FirmwareUpgradeToolStripButton.Name = "FirmwareUpgradeToolStripButton";
			this.FirmwareUpgradeToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.FirmwareUpgradeToolStripButton.Text = "Firmware Upgrade";
			this.FirmwareUpgradeToolStripButton.Click += new System.EventHandler(this.FirmwareUpgradeToolStripButton_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// diagnosticsToolStripButton
			// 
			this.diagnosticsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.diagnosticsToolStripButton.Image = global::DUCX.Properties.Resources.window_oscillograph1;
			this.diagnosticsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.diagnosticsToolStripButton.Name = "diagnosticsToolStripButton";
			this.diagnosticsToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.diagnosticsToolStripButton.Text = "Diagnostic";
			this.diagnosticsToolStripButton.ToolTipText = "Diagnostic Terminal";
			this.diagnosticsToolStripButton.Click += new System.EventHandler(this.diagnosticsToolStripButton_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// connectToolStripButton
			// 
			this.connectToolStripButton.AccessibleName = "";
			this.connectToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.connectToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.connectToolStripButton.Image = global::DUCX.Properties.Resources.bullet_triangle_glass_red;
			this.connectToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.connectToolStripButton.Margin = new System.Windows.Forms.Padding(0);
			this.connectToolStripButton.Name = "connectToolStripButton";
			this.connectToolStripButton.Size = new System.Drawing.Size(23, 25);
			this.connectToolStripButton.Tag = "";
			this.connectToolStripButton.Text = "Connect";
			this.connectToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.connectToolStripButton.Click += new System.EventHandler(this.connectToolStripButton_Click);
			// 
			// PrintButton
			// 
			this.PrintButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.PrintButton.Image = global::DUCX.Properties.Resources.chart_column;
			this.PrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.PrintButton.Name = "PrintButton";
			this.PrintButton.Size = new System.Drawing.Size(23, 22);
			this.PrintButton.Text = "Print";
			this.PrintButton.Click += new System.EventHandler(this.PrintButtonClicked);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// readDeviceToolStripButton
			// 
			this.readDeviceToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.readDeviceToolStripButton.Image = global::DUCX.Properties.Resources.data_up;
			this.readDeviceToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.readDeviceToolStripButton.Name = "readDeviceToolStripButton";
			this.readDeviceToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.readDeviceToolStripButton.Text = "Get Configuration";
			this.readDeviceToolStripButton.Click += new System.EventHandler(this.readDeviceToolStripButton_Click);
			// 
			// writeConfigurationToolStripButton
			// 
			this.writeConfigurationToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.writeConfigurationToolStripButton.Image = global::DUCX.Properties.Resources.data_down;
			this.writeConfigurationToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.writeConfigurationToolStripButton.Name = "writeConfigurationToolStripButton";
			this.writeConfigurationToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.writeConfigurationToolStripButton.Text = "Write Config";
			this.writeConfigurationToolStripButton.Click += new System.EventHandler(this.writeConfigurationToolStripButton_Click);
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.Filter = "DUCX file (*.ducx)|*.ducx|XML file (*.xml)|*.xml";
			this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog_FileOk);
			// 
			// commsTimer
			// 
			this.commsTimer.Tick += new System.EventHandler(this.commsTimer_Tick);
			// 
			// resetTimer
			// 
			this.resetTimer.Interval = 3000;
			this.resetTimer.Tick += new System.EventHandler(this.resetTimer_Tick);
			// 
			// megaLinkTechnicalManualToolStripMenuItem
			// 
			this.megaLinkTechnicalManualToolStripMenuItem.Name = "megaLinkTechnicalManualToolStripMenuItem";
			this.megaLinkTechnicalManualToolStripMenuItem.Size = new System.Drawing.Size(402, 30);
			this.megaLinkTechnicalManualToolStripMenuItem.Text = "Mega_Link Technical Manual";
			this.megaLinkTechnicalManualToolStripMenuItem.Click += new System.EventHandler(this.megaLinkTechnicalManualToolStripMenuItem_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1476, 963);
			this.Controls.Add(this.mainToolStrip);
			this.Controls.Add(this.mainStatusStrip);
			this.Controls.Add(this.menuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menuStrip;
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.MinimumSize = new System.Drawing.Size(949, 708);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DUCX";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.mainStatusStrip.ResumeLayout(false);
			this.mainStatusStrip.PerformLayout();
			this.mainToolStrip.ResumeLayout(false);
			this.mainToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openConfigurationToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveConfigurationToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.StatusStrip mainStatusStrip;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
		private System.Windows.Forms.ToolStripMenuItem closeConfigurationToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
		private System.Windows.Forms.ToolStrip mainToolStrip;
		private System.Windows.Forms.ToolStripButton newConfigToolStripButton;
		private System.Windows.Forms.ToolStripButton openConfigToolStripButton;
		private System.Windows.Forms.ToolStripButton saveConfigToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton diagnosticsToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton connectToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem cascadeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem horizontalToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem verticalToolStripMenuItem;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.ToolStripStatusLabel statusbarLabel;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton readDeviceToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem launchDiagnosticTerminalToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem reportsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem readDeviceToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.Timer commsTimer;
		private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton saveAsConfigToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem openRecentToolStripMenuItem0;
		private System.Windows.Forms.ToolStripMenuItem openRecentToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem openRecentToolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem openRecentToolStripMenuItem3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripMenuItem openRecentToolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem newConfigToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem writeConfigurationToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton writeConfigurationToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem FirmwareUpgradeToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton FirmwareUpgradeToolStripButton;
		private System.Windows.Forms.Timer resetTimer;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem readMeToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton PrintButton;
		private System.Windows.Forms.ToolStripMenuItem megaMessengerQuickStartManualToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sMSTextMessagingQuickStartManualToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem uSBDriverInstallationToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem megaLinkTechnicalManualToolStripMenuItem;
	}
}
