using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DUCX.Configuration;
using DUCX.Constants;
using DUCX.Events;

namespace DUCX.Forms
{
    /// <summary>
    /// The MDI child that shows and edits one configuration. The XTP, fieldbus and data routing
    /// grids are copied into the configuration by Populate_Config; the comms routing, IP address
    /// and SMS tables and the port settings are edited in the configuration through the dialogs.
    /// </summary>
    public class ConfigForm : Form
    {
        private static readonly string[] XtpLabels = { "System Address", "Station Address", "Power Save", "Flags",
            "Transducer Warm-up Time (ms)", "Primary Port", "Secondary Port", "Fast Scan Window (s)",
            "Slow Scan Window (s)", "Slow Scan Rate (s)", "Fast Retries" };

        private static readonly string[] FieldbusLabels = { "Master Protocol", "Master/Slave", "Master Port",
            "Master Scan Rate (s)", "Slave Address", "Master Retries", "Master Timeout (ms)" };

        private static readonly string[] DataRoutingHeaders = { "Line", "Source Address", "Source Type", "Source Point",
            "Dest Address", "Dest Type", "Dest Point", "Quantity", "Source", "Destination", "Description" };

        private MainForm prvParent;
        private cConfiguration prvConfig;
        private string prvXmlPath;
        /// <summary>
        /// The comms routing station or IP table station that an open dialog is editing; null while
        /// a dialog adds an entry.
        /// </summary>
        private object prvEditIndex = null;
        /// <summary>
        /// The setting being read from the view, named when its value is not valid.
        /// </summary>
        private string prvField = "";

        private DataGridView xtpGrid;
        private DataGridView fieldbusGrid;
        private DataGridView dataRoutingGrid;
        private DataGridView commsRoutingGrid;
        private DataGridView ipGrid;
        private DataGridView smsGrid;
        private DataGridView portGrid;
        private Label statusLabel = new Label();

        public bool promptSave = false;

        public ConfigForm(MainForm parent, string path, cConfiguration config, bool update, string title)
        {
            prvParent = parent;
            prvXmlPath = path;
            prvConfig = config;

            InitializeComponent();

            Text = prvParent.nameConfigForm(title, path);
            copyConfigToView();
        }

        #region Members the main window and the dialogs use

        public cConfiguration Config
        {
            get { return prvConfig; }
        }

        public string XmlPath
        {
            get { return prvXmlPath; }
            set { prvXmlPath = value; }
        }

        public List<string> SourceDataRoutingStrings
        {
            get { return prvConfig.DataRouting.Select(d => routingText(d.Source)).ToList(); }
        }

        public List<string> DestDataRoutingStrings
        {
            get { return prvConfig.DataRouting.Select(d => routingText(d.Dest)).ToList(); }
        }

        /// <summary>
        /// Reads the view into a scratch configuration, then checks each data routing entry's
        /// points and quantity against DataRoutingParameters for its types.
        /// </summary>
        public bool validate()
        {
            cConfiguration scratch = new cConfiguration();

            if (!copyViewToConfig(scratch))
            {
                return false;
            }

            for (int i = 0; i < scratch.DataRouting.Count; i++)
            {
                cDataRouting route = scratch.DataRouting[i];
                DataRoutingParameters.tParameters source = DataRoutingParameters.LookUp[route.Source.Type];
                DataRoutingParameters.tParameters dest = DataRoutingParameters.LookUp[route.Dest.Type];
                string error = checkPoint("source", route.Source.PointNo, source) ?? checkPoint("destination", route.Dest.PointNo, dest);
                int quantityMax = Math.Min(source.QuantityMax, dest.QuantityMax);

                if ((error == null) && ((route.Quantity < 1) || (route.Quantity > quantityMax)))
                {
                    error = "the quantity must be from 1 to " + quantityMax;
                }

                if (error != null)
                {
                    MessageBox.Show(this, "Data routing line " + (i + 1) + ": " + error + ".", "Invalid Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            return true;
        }

        public bool Populate_Config()
        {
            return copyViewToConfig(prvConfig);
        }

        public void writeConfigToDevice()
        {
            if (validate() && Populate_Config())
            {
                prvParent.StateMachine.QueueEvent(new EventItem(eEVENT_ID.WRITE_TO_DEVICE, prvConfig));
            }
        }

        public bool VerifyComRoutingEntry(int station, int lastRepeater)
        {
            string error = null;

            if ((station < 1) || (station >= prvConfig.CommsRouting.Length))
            {
                error = "The station address must be from 1 to " + (prvConfig.CommsRouting.Length - 1) + ".";
            }
            else if (lastRepeater >= prvConfig.CommsRouting.Length)
            {
                error = "The last repeater must be from 1 to " + (prvConfig.CommsRouting.Length - 1) + ".";
            }
            else if (station == lastRepeater)
            {
                error = "A station cannot be its own last repeater.";
            }
            else if ((prvConfig.CommsRouting[station] != 0) && !station.Equals(prvEditIndex))
            {
                error = "Station " + station + " already has a route.";
            }

            if (error != null)
            {
                MessageBox.Show(this, error, "Comms Routing", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return error == null;
        }

        public void UpdateComRouting(object index, int station, int lastRepeater, string totalPath)
        {
            if (index != null)
            {
                prvConfig.CommsRouting[(int)index] = 0;
            }
            prvConfig.CommsRouting[station] = (byte)lastRepeater;
            copyCommsRoutingToView();
        }

        public bool ipAddressExists(uint station)
        {
            return (station < prvConfig.IPaddressTable.IPlist.Length) && (prvConfig.IPaddressTable.IPlist[station] != 0) && !station.Equals(prvEditIndex);
        }

        public bool updateIpTableEntry(object index, uint station, string ip)
        {
            if (index != null)
            {
                prvConfig.IPaddressTable.IPlist[(uint)index] = 0;
            }
            bool result = prvConfig.IPaddressTable.AddIpAddrString(station, ip);
            copyIpTableToView();
            return result;
        }

        public bool updateSmsTableEntry(object index, string number)
        {
            bool result = prvConfig.SMSnumberTable.SetSMSnumber(index, number);
            copySmsTableToView();
            return result;
        }

        public void SetTransmissionDelay(int port, ushort value)
        {
            prvConfig.TransmissionDelay[port] = value;
        }

        public void SetCommsConfig(int port, cCommsConfig value)
        {
            prvConfig.CommsConfig[port] = value;
        }

        public void SetPortParameters(int port, cPortParams value)
        {
            prvConfig.PortParams[port] = value;
        }

        public void SetCommsInterface(int port, int value)
        {
            prvConfig.CommsInterface[port] = value;
        }

        #endregion

        #region Configuration to view

        private void copyConfigToView()
        {
            DUCX.Configuration.XTP xtp = prvConfig.XTP;
            fillSettings(xtpGrid, XtpLabels, xtp.SystemAddress, xtp.StationAddress, xtp.PowerSave, xtp.Flags,
                xtp.TransducerWarmUpTime_ms, portText(xtp.PrimaryPort), portText(xtp.BSSecondaryPort), xtp.FastScanWindow,
                xtp.SlowScanWindow, xtp.SlowScanRate, xtp.FastRetries);

            FieldBus fieldbus = prvConfig.Fieldbus;
            fillSettings(fieldbusGrid, FieldbusLabels, (FieldbusProtocol)fieldbus.FieldbusMasterProtocol,
                fieldbus.CommsConfig, portText(fieldbus.MasterPort), fieldbus.ScanRate1s, fieldbus.SlaveAddress,
                fieldbus.Retries, fieldbus.RxTimeoutMs);

            // Entries past NoEntries are shown up to the last one that is not a blank entry, since
            // a configuration read from a file does not set NoEntries.
            XmlConfigWriter writer = new XmlConfigWriter();
            int count = prvConfig.NoEntries;
            for (int i = 0; i < prvConfig.DataRouting.Count; i++)
            {
                if (writer.checkDefaultDataRoutingItem(prvConfig.DataRouting[i]))
                {
                    count = Math.Max(count, i + 1);
                }
            }

            dataRoutingGrid.Rows.Clear();
            foreach (cDataRouting route in prvConfig.DataRouting.Take(count))
            {
                dataRoutingGrid.Rows.Add(dataRoutingRow(route));
            }
            numberDataRoutingLines();

            copyCommsRoutingToView();
            copyIpTableToView();
            copySmsTableToView();
            copyPortsToView();
        }

        private static void fillSettings(DataGridView grid, string[] labels, params object[] values)
        {
            grid.Rows.Clear();
            for (int i = 0; i < labels.Length; i++)
            {
                grid.Rows.Add(labels[i], values[i].ToString());
            }
        }

        private object[] dataRoutingRow(cDataRouting route)
        {
            object[] row = new object[(int)DATA_ROUTING.END_OF_LIST];
            row[(int)DATA_ROUTING.SOURCE_ADDRESS] = route.Source.Address.ToString();
            row[(int)DATA_ROUTING.SOURCE_TYPE] = typeLabel(route.Source.Type);
            row[(int)DATA_ROUTING.SOURCE_POINT] = route.Source.PointNo.ToString();
            row[(int)DATA_ROUTING.DEST_ADDRESS] = route.Dest.Address.ToString();
            row[(int)DATA_ROUTING.DEST_TYPE] = typeLabel(route.Dest.Type);
            row[(int)DATA_ROUTING.DEST_POINT] = route.Dest.PointNo.ToString();
            row[(int)DATA_ROUTING.QUANTITY] = route.Quantity.ToString();
            row[(int)DATA_ROUTING.SOURCE_TEXT] = routingText(route.Source);
            row[(int)DATA_ROUTING.DEST_TEXT] = routingText(route.Dest);
            row[(int)DATA_ROUTING.DESCRIPTION] = route.Description;
            return row;
        }

        private void numberDataRoutingLines()
        {
            foreach (DataGridViewRow row in dataRoutingGrid.Rows)
            {
                row.Cells[(int)DATA_ROUTING.LINE_NUMBER].Value = (row.Index + 1).ToString();
            }
        }

        private void copyCommsRoutingToView()
        {
            commsRoutingGrid.Rows.Clear();
            for (int station = 0; station < prvConfig.CommsRouting.Length; station++)
            {
                if (prvConfig.CommsRouting[station] != 0)
                {
                    commsRoutingGrid.Rows.Add(station.ToString(), prvConfig.CommsRouting[station].ToString(), totalPath(station));
                }
            }
        }

        /// <summary>
        /// The repeaters from the first to the station, following each station's last repeater.
        /// </summary>
        private string totalPath(int station)
        {
            List<int> path = new List<int> { station };
            int repeater = prvConfig.CommsRouting[station];

            while ((repeater != 0) && !path.Contains(repeater))
            {
                path.Insert(0, repeater);
                repeater = prvConfig.CommsRouting[repeater];
            }

            return String.Join(" > ", path);
        }

        private void copyIpTableToView()
        {
            ipGrid.Rows.Clear();
            for (uint station = 0; station < prvConfig.IPaddressTable.IPlist.Length; station++)
            {
                if (prvConfig.IPaddressTable.IPlist[station] != 0)
                {
                    ipGrid.Rows.Add(station.ToString(), prvConfig.IPaddressTable.GetIpString(station));
                }
            }
        }

        private void copySmsTableToView()
        {
            smsGrid.Rows.Clear();
            for (int slot = 0; slot < prvConfig.SMSnumberTable.SMStextNumberList.Length; slot++)
            {
                smsGrid.Rows.Add((slot + 1).ToString(), prvConfig.SMSnumberTable.GetSmsNumber(slot));
            }
        }

        private void copyPortsToView()
        {
            portGrid.Rows.Clear();
            portGrid.Rows.Add("Interface", cCommsInterface.ConvertTypeToText(prvConfig.CommsInterface[0]), cCommsInterface.ConvertTypeToText(prvConfig.CommsInterface[1]));
            foreach (COMinterfaceParametersIndex item in Enum.GetValues(typeof(COMinterfaceParametersIndex)))
            {
                portGrid.Rows.Add(item.ToString(), portParameter(prvConfig.PortParams[0], item), portParameter(prvConfig.PortParams[1], item));
            }

            cDUCXstatus status = prvConfig.DUCXstatus;
            statusLabel.Text = "Unit firmware " + cFirmwareVersion.ToString(status.TargetVersionNo) + ", power supply: " +
                (status.PsuType < PSU.String.Length ? PSU.String[status.PsuType] : PSU.String[0]) + ", flash size " + status.FlashSize;
        }

        private static string portParameter(cPortParams port, COMinterfaceParametersIndex item)
        {
            switch (item)
            {
                case COMinterfaceParametersIndex.RADIO_CHANNEL: return port.Channel.ToString();
                case COMinterfaceParametersIndex.AERIAL_GAIN: return port.AerialGain.ToString();
                case COMinterfaceParametersIndex.CABLE_LENGTH: return port.CableLength.ToString();
                case COMinterfaceParametersIndex.CABLE_TYPE: return cCableType.ConvertTypeToText(port.CableType);
                case COMinterfaceParametersIndex.APN: return port.APN;
                case COMinterfaceParametersIndex.USER_NAME: return port.UserName;
                case COMinterfaceParametersIndex.Password: return port.Password;
                case COMinterfaceParametersIndex.IP_ADDRESS: return port.IpAddressString;
                case COMinterfaceParametersIndex.SUBNET_MASK: return port.SubnetMaskString;
                default: return port.DefaultGatewayString;
            }
        }

        private static string typeLabel(byte type)
        {
            return type < DataRoutingParameters.LookUp.Count ? DataRoutingParameters.LookUp[type].TypeLabel : "";
        }

        private static string routingText(cRoutingElement element)
        {
            if (element.Type >= DataRoutingParameters.LookUp.Count)
            {
                return "";
            }

            DataRoutingParameters.tParameters parameters = DataRoutingParameters.LookUp[element.Type];
            return "Station " + element.Address + " " + parameters.TypeLabel +
                (parameters.PointLabel == "" ? "" : " " + parameters.PointLabel + " " + element.PointNo);
        }

        private static string portText(int port)
        {
            return port <= (int)COM.COM3 ? ((COM)port).ToString() : "None";
        }

        #endregion

        #region View to configuration

        /// <summary>
        /// Copies the XTP, fieldbus and data routing grids into _config. A value that cannot be
        /// read is named to the user, and false is returned.
        /// </summary>
        private bool copyViewToConfig(cConfiguration _config)
        {
            try
            {
                DUCX.Configuration.XTP xtp = _config.XTP;
                xtp.SystemAddress = byte.Parse(setting(xtpGrid, (int)XTP_INDEX.SYSTEM_ADDRESS));
                xtp.StationAddress = byte.Parse(setting(xtpGrid, (int)XTP_INDEX.STATION_ADDRESS));
                xtp.PowerSave = byte.Parse(setting(xtpGrid, (int)XTP_INDEX.POWERSAVE));
                xtp.Flags = byte.Parse(setting(xtpGrid, (int)XTP_INDEX.COMPATIBILITY_MODE));
                xtp.TransducerWarmUpTime_ms = double.Parse(setting(xtpGrid, (int)XTP_INDEX.TRANSDUCER_WARM_UP_TIME));
                xtp.PrimaryPort = (byte)portValue(setting(xtpGrid, (int)XTP_INDEX.PRIMARY_PORT));
                xtp.BSSecondaryPort = (byte)portValue(setting(xtpGrid, (int)XTP_INDEX.SECONDARY_PORT));
                xtp.FastScanWindow = uint.Parse(setting(xtpGrid, (int)XTP_INDEX.FAST_SCAN_WINDOW));
                xtp.SlowScanWindow = byte.Parse(setting(xtpGrid, (int)XTP_INDEX.SLOW_SCAN_WINDOW));
                xtp.SlowScanRate = uint.Parse(setting(xtpGrid, (int)XTP_INDEX.SLOW_SCAN_RATE));
                xtp.FastRetries = byte.Parse(setting(xtpGrid, (int)XTP_INDEX.FAST_RETRIES));

                FieldBus fieldbus = _config.Fieldbus;
                fieldbus.FieldbusMasterProtocol = (byte)(FieldbusProtocol)Enum.Parse(typeof(FieldbusProtocol), setting(fieldbusGrid, (int)FieldbusIndex.MASTER_PROTOCOL));
                fieldbus.CommsConfig = byte.Parse(setting(fieldbusGrid, (int)FieldbusIndex.MASTER_SLAVE));
                fieldbus.MasterPort = (ushort)portValue(setting(fieldbusGrid, (int)FieldbusIndex.MASTER_PORT));
                fieldbus.ScanRate1s = byte.Parse(setting(fieldbusGrid, (int)FieldbusIndex.MASTER_SCAN_RATE));
                fieldbus.SlaveAddress = ushort.Parse(setting(fieldbusGrid, (int)FieldbusIndex.SLAVE_ADDRESS));
                fieldbus.Retries = byte.Parse(setting(fieldbusGrid, (int)FieldbusIndex.MASTER_RETRIES));
                fieldbus.RxTimeoutMs = ushort.Parse(setting(fieldbusGrid, (int)FieldbusIndex.MASTER_TIMEOUT));

                List<cDataRouting> routes = new List<cDataRouting>();
                foreach (DataGridViewRow row in dataRoutingGrid.Rows)
                {
                    cDataRouting route = new cDataRouting();
                    prvField = "data routing line " + (row.Index + 1);
                    route.Source.Address = byte.Parse(cellText(row, DATA_ROUTING.SOURCE_ADDRESS));
                    route.Source.Type = typeValue(cellText(row, DATA_ROUTING.SOURCE_TYPE));
                    route.Source.PointNo = float.Parse(cellText(row, DATA_ROUTING.SOURCE_POINT));
                    route.Dest.Address = byte.Parse(cellText(row, DATA_ROUTING.DEST_ADDRESS));
                    route.Dest.Type = typeValue(cellText(row, DATA_ROUTING.DEST_TYPE));
                    route.Dest.PointNo = float.Parse(cellText(row, DATA_ROUTING.DEST_POINT));
                    route.Quantity = byte.Parse(cellText(row, DATA_ROUTING.QUANTITY));
                    route.Description = cellText(row, DATA_ROUTING.DESCRIPTION);
                    routes.Add(route);
                }
                _config.DataRouting = routes;
                _config.NoEntries = (ushort)routes.Count;
            }
            catch (Exception e) when ((e is FormatException) || (e is OverflowException) || (e is ArgumentException))
            {
                MessageBox.Show(this, "The value of " + prvField + " is not valid.", "Invalid Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        private string setting(DataGridView grid, int row)
        {
            prvField = (string)grid.Rows[row].Cells[0].Value;
            return (grid.Rows[row].Cells[1].Value ?? "").ToString();
        }

        private static string cellText(DataGridViewRow row, DATA_ROUTING column)
        {
            return (row.Cells[(int)column].Value ?? "").ToString();
        }

        private static byte typeValue(string label)
        {
            int type = DataRoutingParameters.ConvertTextToType(label);
            if (type < 0)
            {
                throw new FormatException();
            }
            return (byte)type;
        }

        /// <summary>
        /// "COM1" to "COM3" give 0 to 2, and "None" gives 255.
        /// </summary>
        private static int portValue(string text)
        {
            if (text == "None")
            {
                return 255;
            }
            COM port = (COM)Enum.Parse(typeof(COM), text);
            if (port == COM.NONE)
            {
                throw new FormatException();
            }
            return (int)port;
        }

        private static string checkPoint(string end, float point, DataRoutingParameters.tParameters parameters)
        {
            if ((parameters.PointLabel != "") && ((point < parameters.PointMin) || (point > parameters.PointMax)))
            {
                return "the " + end + " " + parameters.PointLabel.ToLower() + " of a " + parameters.TypeLabel +
                    " must be from " + parameters.PointMin + " to " + parameters.PointMax;
            }
            return null;
        }

        #endregion

        #region Event handlers

        private void insertDataRouting(INSERT where)
        {
            cDataRouting route = new cDataRouting();
            route.Quantity = 1;
            int index = dataRoutingGrid.Rows.Count;

            if ((where != INSERT.APPEND) && (dataRoutingGrid.CurrentRow != null))
            {
                index = dataRoutingGrid.CurrentRow.Index + (where == INSERT.AFTER ? 1 : 0);
            }

            dataRoutingGrid.Rows.Insert(index, dataRoutingRow(route));
            numberDataRoutingLines();
        }

        private void deleteDataRouting()
        {
            if (dataRoutingGrid.CurrentRow != null)
            {
                dataRoutingGrid.Rows.RemoveAt(dataRoutingGrid.CurrentRow.Index);
                numberDataRoutingLines();
            }
        }

        /// <summary>
        /// Keeps an edited line's source and destination text in step with its values.
        /// </summary>
        private void dataRoutingGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.RowIndex < 0) || (e.ColumnIndex == (int)DATA_ROUTING.SOURCE_TEXT) || (e.ColumnIndex == (int)DATA_ROUTING.DEST_TEXT))
            {
                return;
            }

            DataGridViewRow row = dataRoutingGrid.Rows[e.RowIndex];
            cRoutingElement source = new cRoutingElement();
            cRoutingElement dest = new cRoutingElement();
            byte address;
            float point;

            source.Type = (byte)DataRoutingParameters.ConvertTextToType(cellText(row, DATA_ROUTING.SOURCE_TYPE));
            dest.Type = (byte)DataRoutingParameters.ConvertTextToType(cellText(row, DATA_ROUTING.DEST_TYPE));
            source.Address = byte.TryParse(cellText(row, DATA_ROUTING.SOURCE_ADDRESS), out address) ? address : (byte)0;
            dest.Address = byte.TryParse(cellText(row, DATA_ROUTING.DEST_ADDRESS), out address) ? address : (byte)0;
            source.PointNo = float.TryParse(cellText(row, DATA_ROUTING.SOURCE_POINT), out point) ? point : 0;
            dest.PointNo = float.TryParse(cellText(row, DATA_ROUTING.DEST_POINT), out point) ? point : 0;

            row.Cells[(int)DATA_ROUTING.SOURCE_TEXT].Value = routingText(source);
            row.Cells[(int)DATA_ROUTING.DEST_TEXT].Value = routingText(dest);
        }

        private object selectedKey(DataGridView grid, Func<string, object> parse)
        {
            return grid.CurrentRow == null ? null : parse((string)grid.CurrentRow.Cells[0].Value);
        }

        private void addCommsRouting()
        {
            prvEditIndex = null;
            new ComRoutingForm(this).ShowDialog(this);
        }

        private void editCommsRouting()
        {
            prvEditIndex = selectedKey(commsRoutingGrid, s => int.Parse(s));
            if (prvEditIndex != null)
            {
                DataGridViewCellCollection cells = commsRoutingGrid.CurrentRow.Cells;
                new ComRoutingForm(this, prvEditIndex, (string)cells[(int)COMMS_ROUTING.STATION_ADDRESS].Value,
                    (string)cells[(int)COMMS_ROUTING.LAST_REPEATER].Value, (string)cells[(int)COMMS_ROUTING.TOTAL_PATH].Value).ShowDialog(this);
            }
        }

        private void deleteCommsRouting()
        {
            object station = selectedKey(commsRoutingGrid, s => int.Parse(s));
            if (station != null)
            {
                prvConfig.CommsRouting[(int)station] = 0;
                copyCommsRoutingToView();
            }
        }

        private void addIpAddress()
        {
            prvEditIndex = null;
            new IpAddressEntryForm(this).ShowDialog(this);
        }

        private void editIpAddress()
        {
            prvEditIndex = selectedKey(ipGrid, s => uint.Parse(s));
            if (prvEditIndex != null)
            {
                uint station = (uint)prvEditIndex;
                byte[] address = prvConfig.IPaddressTable.GetIpString(station).Split('.').Select(byte.Parse).ToArray();
                new IpAddressEntryForm(this, station, station, address).ShowDialog(this);
            }
        }

        private void deleteIpAddress()
        {
            object station = selectedKey(ipGrid, s => uint.Parse(s));
            if (station != null)
            {
                prvConfig.IPaddressTable.IPlist[(uint)station] = 0;
                copyIpTableToView();
            }
        }

        private void addSmsNumber()
        {
            int slot = Array.IndexOf(prvConfig.SMSnumberTable.SMStextNumberList, null);
            if (slot < 0)
            {
                MessageBox.Show(this, "The SMS number table is full.", "SMS Numbers", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            new SmsNumberEntryForm(this, slot, null).ShowDialog(this);
        }

        private void editSmsNumber()
        {
            object slot = selectedKey(smsGrid, s => int.Parse(s) - 1);
            if (slot != null)
            {
                new SmsNumberEntryForm(this, slot, prvConfig.SMSnumberTable.GetSmsNumber((int)slot)).ShowDialog(this);
            }
        }

        private void deleteSmsNumber()
        {
            object slot = selectedKey(smsGrid, s => int.Parse(s) - 1);
            if (slot != null)
            {
                prvConfig.SMSnumberTable.SMStextNumberList[(int)slot] = null;
                copySmsTableToView();
            }
        }

        private void openPortSettings(int port)
        {
            new PortSettingForm(this, port).ShowDialog(this);
            copyPortsToView();
        }

        /// <summary>
        /// A configuration never saved asks to be saved when the user closes it.
        /// </summary>
        private void ConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (promptSave && (e.CloseReason != CloseReason.MdiFormClosing) && (e.CloseReason != CloseReason.ApplicationExitCall))
            {
                switch (MessageBox.Show(this, "Save " + Text + " before closing?", "DUCX", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        Activate();
                        prvParent.SaveXMLfile();
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }

        private void ConfigForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            prvParent.removeTitleFromList(Text);
        }

        #endregion

        #region Layout

        private void InitializeComponent()
        {
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;

            xtpGrid = settingsGrid();
            fieldbusGrid = settingsGrid();
            TableLayoutPanel settings = new TableLayoutPanel();
            settings.ColumnCount = 2;
            settings.RowCount = 1;
            settings.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            settings.Controls.Add(xtpGrid, 0, 0);
            settings.Controls.Add(fieldbusGrid, 1, 0);
            addTab(tabs, "Settings", settings);

            dataRoutingGrid = grid(DataRoutingHeaders);
            DataGridViewComboBoxColumn sourceType = typeColumn(DataRoutingHeaders[(int)DATA_ROUTING.SOURCE_TYPE]);
            DataGridViewComboBoxColumn destType = typeColumn(DataRoutingHeaders[(int)DATA_ROUTING.DEST_TYPE]);
            dataRoutingGrid.Columns.RemoveAt((int)DATA_ROUTING.SOURCE_TYPE);
            dataRoutingGrid.Columns.Insert((int)DATA_ROUTING.SOURCE_TYPE, sourceType);
            dataRoutingGrid.Columns.RemoveAt((int)DATA_ROUTING.DEST_TYPE);
            dataRoutingGrid.Columns.Insert((int)DATA_ROUTING.DEST_TYPE, destType);
            dataRoutingGrid.ReadOnly = false;
            foreach (DATA_ROUTING column in new[] { DATA_ROUTING.LINE_NUMBER, DATA_ROUTING.SOURCE_TEXT, DATA_ROUTING.DEST_TEXT })
            {
                dataRoutingGrid.Columns[(int)column].ReadOnly = true;
            }
            dataRoutingGrid.CellValueChanged += dataRoutingGrid_CellValueChanged;
            dataRoutingGrid.DataError += (s, e) => e.ThrowException = false;
            addTab(tabs, "Data Routing", dataRoutingGrid,
                button("Insert Before", (s, e) => insertDataRouting(INSERT.BEFORE)),
                button("Insert After", (s, e) => insertDataRouting(INSERT.AFTER)),
                button("Append", (s, e) => insertDataRouting(INSERT.APPEND)),
                button("Delete", (s, e) => deleteDataRouting()));

            commsRoutingGrid = grid("Station Address", "Last Repeater", "Total Path");
            addTab(tabs, "Comms Routing", commsRoutingGrid, button("Add", (s, e) => addCommsRouting()),
                button("Edit", (s, e) => editCommsRouting()), button("Delete", (s, e) => deleteCommsRouting()));

            ipGrid = grid("Station Address", "IP Address");
            addTab(tabs, "IP Addresses", ipGrid, button("Add", (s, e) => addIpAddress()),
                button("Edit", (s, e) => editIpAddress()), button("Delete", (s, e) => deleteIpAddress()));

            smsGrid = grid("Entry", "SMS Number");
            addTab(tabs, "SMS Numbers", smsGrid, button("Add", (s, e) => addSmsNumber()),
                button("Edit", (s, e) => editSmsNumber()), button("Delete", (s, e) => deleteSmsNumber()));

            portGrid = grid("Parameter", "COM1", "COM2");
            statusLabel.Dock = DockStyle.Bottom;
            Panel ports = new Panel();
            ports.Controls.Add(portGrid);
            ports.Controls.Add(statusLabel);
            addTab(tabs, "Ports", ports, button("COM1", (s, e) => openPortSettings(cPorts.COM1)),
                button("COM2", (s, e) => openPortSettings(cPorts.COM2)), button("COM3", (s, e) => openPortSettings(cPorts.COM3)));

            Controls.Add(tabs);
            ClientSize = new Size(900, 480);
            FormClosing += ConfigForm_FormClosing;
            FormClosed += ConfigForm_FormClosed;
        }

        private static DataGridView grid(params string[] headers)
        {
            DataGridView view = new DataGridView();
            view.Dock = DockStyle.Fill;
            view.AllowUserToAddRows = false;
            view.AllowUserToDeleteRows = false;
            view.ReadOnly = true;
            view.RowHeadersVisible = false;
            view.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            view.MultiSelect = false;
            view.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            foreach (string header in headers)
            {
                view.Columns.Add(header.Replace(" ", ""), header);
            }
            return view;
        }

        private static DataGridView settingsGrid()
        {
            DataGridView view = grid("Setting", "Value");
            view.ReadOnly = false;
            view.Columns[0].ReadOnly = true;
            view.SelectionMode = DataGridViewSelectionMode.CellSelect;
            return view;
        }

        private static DataGridViewComboBoxColumn typeColumn(string header)
        {
            DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn();
            column.HeaderText = header;
            column.Name = header.Replace(" ", "");
            column.Items.AddRange(DataRoutingParameters.LookUp.Select(p => (object)p.TypeLabel).ToArray());
            return column;
        }

        private static Button button(string text, EventHandler click)
        {
            Button item = new Button();
            item.Text = text;
            item.AutoSize = true;
            item.Click += click;
            return item;
        }

        private static void addTab(TabControl tabs, string title, Control content, params Button[] buttons)
        {
            TabPage page = new TabPage(title);
            FlowLayoutPanel buttonBar = new FlowLayoutPanel();
            buttonBar.Dock = DockStyle.Bottom;
            buttonBar.AutoSize = true;
            buttonBar.Controls.AddRange(buttons);
            content.Dock = DockStyle.Fill;
            page.Controls.Add(content);
            page.Controls.Add(buttonBar);
            tabs.TabPages.Add(page);
        }

        #endregion
    }
}
