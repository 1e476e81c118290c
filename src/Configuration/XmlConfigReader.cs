/*
 * Loads a configuration XML file into a new cConfiguration. ReadXmlConfig loads the document and
 * hands it to readConfig, which runs one reader per section in a fixed order. Each reader finds
 * its elements by tag name or XPath, switches on the child element names, parses their text with
 * the small parse helpers and writes into its part of the configuration. Any exception is logged
 * through Forms.MainForm.EventLogEntry and stops the remaining readers, so the caller still gets a
 * configuration with the sections read before the failure. Unknown element names are ignored
 * throughout.
 */
using System;
using System.Linq;
using System.Xml;

using DUCX.Constants;
using DUCX.Configuration;
using System.Windows;

namespace DUCX.Configuration
{
    /// <summary>
    /// Holds no state, so each call to ReadXmlConfig builds and returns its own configuration.
    /// </summary>
    class XmlConfigReader
    {
        // section of the DUCX.Config file
        public cConfiguration ReadXmlConfig(String filename)
        { // method to populate cConfiguration

            // Created before the try so that it is returned even when the file cannot be loaded or
            // parsed; the method never returns null.
            cConfiguration currentConfig = new cConfiguration();
            

            try
            {
                XmlDocument inputDoc = new XmlDocument();


                // Load reads the file by name. A missing file or malformed XML throws here, and
                // then no section is read.
                inputDoc.Load(filename);

                readConfig(inputDoc, currentConfig);
            }
            catch (XmlException e)
            {// XMLparserError
                // XmlException comes from malformed XML. Both handlers log the full exception text
                // and fall through to return the configuration as it stands.
                Forms.MainForm.EventLogEntry(e.ToString());
            }
            catch (Exception e)
            {
                Forms.MainForm.EventLogEntry(e.ToString());
            }

            return currentConfig;
        }

        /// <summary>
        /// The integer parse helpers use the current culture and throw on empty, non-numeric or
        /// out-of-range text. For example, "256" read as a byte throws OverflowException, which
        /// ends the whole read through the catch in ReadXmlConfig.
        /// </summary>
        byte getByteValue(XmlNode _node)
        {
            return byte.Parse(_node.InnerText);
        }

        /// <summary>
        /// SByte.Parse accepts -128 to 127, so this helper serves the values that may be negative.
        /// </summary>
        SByte getSByteValue(XmlNode _node)
        {
            return SByte.Parse(_node.InnerText);
        }

        /// <summary>
        /// Reads unsigned 32-bit values. Several callers cast the result down to ushort or byte
        /// after parsing.
        /// </summary>
        UInt32 getNodeValue(XmlNode _node)
        {
            return UInt32.Parse(_node.InnerText);
        }

        int getIntValue(XmlNode _node)
        {
            return int.Parse(_node.InnerText);
        }

        /// <summary>
        /// The text is parsed as a double and then narrowed to float. The file always uses "." as
        /// the decimal mark, whatever the current culture.
        /// </summary>
        float getFloatValue(XmlNode _node)
        {
            return (float)Double.Parse(_node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
        }

        ushort getUshortValue(XmlNode _node)
        {
            return ushort.Parse(_node.InnerText);
        }

        /// <summary>
        /// Unlike the other helpers it takes an XmlElement, and it parses the text as a long with
        /// the current culture.
        /// </summary>
        long getLongValue(XmlElement _element)
        {
            string _doublestring = _element.InnerText;
            return long.Parse(_doublestring);
        }


        XmlNode readNextNodeValue(XmlNode currentNode, uint output)
        {
            output = getNodeValue(currentNode.NextSibling);
            return currentNode.NextSibling;
        }

        XmlNode readNextNode(XmlNode currentNode, byte output)
        {
            output = getByteValue(currentNode.NextSibling);
            return currentNode.NextSibling;
        }

        XmlNode readNextNode(XmlNode currentNode, int output)
        {
            output = (int)getNodeValue(currentNode.NextSibling);
            return currentNode.NextSibling;
        }

        XmlNode readNextNode(XmlNode currentNode, uint output)
        {
            output = getNodeValue(currentNode.NextSibling);
            return currentNode.NextSibling;
        }

        /// <summary>
        /// The readers share the one Config and run in this order. An exception in any reader
        /// reaches ReadXmlConfig, so a failure in readFieldbus, for example, leaves the data
        /// routing, comms routing, IP and SMS tables unread, while the target, XTP and port data
        /// already stored are kept.
        /// </summary>
        void readConfig(XmlDocument XMLdoc, cConfiguration Config)
        {

            readTargetVersion(XMLdoc, Config);
            readXTP(XMLdoc, Config);
            readCOMport(XMLdoc, Config); // 3 port settings
            readCOMinterfaceParameters(XMLdoc, Config); // get interface options
            readFieldbus(XMLdoc, Config); // fieldbus info
            readDataRouting(XMLdoc, Config); // Map all devices to this master
            readCommsRouting(XMLdoc, Config);
            readIPaddressTable(XMLdoc, Config);
            readSMSnumberTable(XMLdoc, Config);

        }

        /// <summary>
        /// Stores FirmwareVersion from the Target section through cFirmwareVersion.ToUInt.
        /// GetElementsByTagName searches every descendant of the root, and the section is skipped
        /// unless exactly one Target element exists.
        /// </summary>
        void readTargetVersion(XmlDocument XMLdoc, cConfiguration Config)
        {
            XmlElement configElement = XMLdoc.DocumentElement;

            XmlNodeList CONFIGURATION_list = configElement.GetElementsByTagName("Target");

            if (CONFIGURATION_list != null)
            {
                if (CONFIGURATION_list.Count == 1)
                { // must have one section
                    XmlElement CONFIGURATION_list_item = (XmlElement)CONFIGURATION_list.Item(0);

                    foreach (XmlElement xe in CONFIGURATION_list_item.ChildNodes)
                    {
                        String nodeName = xe.Name;
                        switch (nodeName)
                        {
                            case "FirmwareVersion":
                                {
                                    Config.DUCXstatus.TargetVersionNo = cFirmwareVersion.ToUInt(xe.InnerText);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills Config.XTP from the single XTP element. With zero XTP elements or with several,
        /// nothing in Config.XTP is touched, not even Flags.
        /// </summary>
        void readXTP(XmlDocument XMLdoc, cConfiguration Config)
        {
            XmlElement configElement = XMLdoc.DocumentElement;

            XmlNodeList CONFIGURATION_list = configElement.GetElementsByTagName("XTP");

            if (CONFIGURATION_list != null)
            {
                if (CONFIGURATION_list.Count == 1)
                { // must have one and only  one 
                    XmlElement CONFIGURATION_list_item = (XmlElement)CONFIGURATION_list.Item(0);
                    // Flags is cleared first so that its bits come only from this file; a flag
                    // element that is absent leaves its bit at 0.
                    Config.XTP.Flags = 0;

                    foreach (XmlElement xe in CONFIGURATION_list_item.ChildNodes)
                    {
                        String nodeName = xe.Name;


                        switch (nodeName)
                        {
                            case "PrimaryPort":
                                {
                                    string option = xe.InnerText.ToString();

                                    // COM1 to COM3 become zero-based port numbers: "COM2" loses
                                    // its prefix to give 2, and minus 1 gives 1. Any other text,
                                    // such as "COM4" or an empty value, stores 0xFF.
                                    switch (option)
                                    {
                                        case "COM1":
                                        case "COM2":
                                        case "COM3":
                                            Config.XTP.PrimaryPort = (byte)(Int32.Parse(option.Replace("COM", "")) - 1);
                                            break;

                                        default:
                                            Config.XTP.PrimaryPort = 0xFF;
                                            break;
                                    }
                                }
                                break;

                            case "SecondaryPort":
                                {
                                    string option = xe.InnerText.ToString();

                                    switch (option)
                                    {
                                        case "COM1":
                                        case "COM2":
                                        case "COM3":
                                            // Same mapping as PrimaryPort: "COM3" gives 2, and
                                            // anything else gives 0xFF.
                                            Config.XTP.BSSecondaryPort = (byte)(Int32.Parse(option.Replace("COM", "")) - 1);
                                            break;

                                        default:
                                            Config.XTP.BSSecondaryPort = 0xFF; // Backup port not present
                                            break;
                                    }
                                }
                                break;

                            case "StationAddress":
                                // Station and system addresses are parsed as bytes, so they must
                                // lie in 0 to 255.
                                Config.XTP.StationAddress = getByteValue(xe);
                                break;

                            case "SystemAddress":
                                Config.XTP.SystemAddress = getByteValue(xe);
                                break;

                            case "SlowScanRate":
                                // Empty text selects the built-in value 900. Any other text must
                                // parse as an unsigned 32-bit number, so text that is only
                                // whitespace, or is negative, throws.
                                if (xe.InnerText.Equals("")) // default value 2014-1-3
                                    Config.XTP.SlowScanRate = 900;
                                else
                                    Config.XTP.SlowScanRate = getNodeValue(xe);
                                break;

                            case "SlowScanWindow":
                                // Empty text gives 15; otherwise the text is parsed as a byte and
                                // must lie in 0 to 255.
                                if (xe.InnerText.Equals("")) // default value 2014-1-3
                                    Config.XTP.SlowScanWindow = 15;
                                else
                                    Config.XTP.SlowScanWindow = getByteValue(xe);

                                break;

                            case "FastScanWindow":
                                // Empty text gives 10; otherwise the text is parsed as an unsigned
                                // 32-bit value.
                                if (xe.InnerText.Equals("")) // default value 2014-1-3
                                    Config.XTP.FastScanWindow = 10;
                                else
                                    Config.XTP.FastScanWindow = getNodeValue(xe);
                                break;

                            case "FastRetries":
                                // Empty text gives 5; otherwise the text is parsed as a byte.
                                if (xe.InnerText.Equals("")) // default value 2014-1-3
                                    Config.XTP.FastRetries = 5;
                                else
                                    Config.XTP.FastRetries = getByteValue(xe);
                                break;

                            case "SuppressDualCommsAlarm":
                                {
                                    // Bit 0 of Flags is set only for the exact text "Yes"; "yes"
                                    // or any other text clears it.
                                    if (xe.InnerText == "Yes")
                                    {
                                        Config.XTP.Flags |= 0x01;
                                    }
                                    else
                                    {
                                        Config.XTP.Flags &= 0xFE;
                                    }
                                }
                                break;

                            case "DaylightSaving":
                                {
                                    // The sense is inverted here: bit 1 is set when the text is
                                    // exactly "No" and cleared for anything else, so "Yes" leaves
                                    // the bit at 0.
                                    if (xe.InnerText == "No")
                                    {
                                        Config.XTP.Flags |= 0x02;
                                    }
                                    else
                                    {
                                        Config.XTP.Flags &= 0xFD;
                                    }
                                }
                                break;

                            case "PowerSave":
                                {
                                    // Only "Yes" writes 1. Any other text leaves PowerSave at the
                                    // value it already had in the configuration.
                                    if (xe.InnerText == "Yes")
                                    {
                                        Config.XTP.PowerSave = 0x0001;
                                    } 
                                }
                                break;

                            case "TransducerWarmUpTime":
                                // Parsed as an unsigned 32-bit number before the cast to ushort,
                                // so text such as "-5" throws instead of being read.
                                Config.XTP.TransducerWarmUpTime_ms = (ushort)getNodeValue(xe);
                                break;

                         }
                    }
                }
            }
        }

        /// <summary>
        /// Fills Config.Fieldbus from the Fieldbus element, under the same rule as Target and XTP:
        /// the section is read only when exactly one such element exists.
        /// </summary>
        void readFieldbus(XmlDocument XMLdoc, cConfiguration Config)
        {
            XmlElement configElement = XMLdoc.DocumentElement;
            XmlNodeList CONFIGURATION_list = configElement.GetElementsByTagName("Fieldbus");

            if (CONFIGURATION_list != null)
            {
                if (CONFIGURATION_list.Count == 1)
                { // must have one and only one section
                    XmlElement CONFIGURATION_list_item = (XmlElement)CONFIGURATION_list.Item(0);

                    foreach (XmlElement xe in CONFIGURATION_list_item.ChildNodes)
                    {     // read all the fieldbus settings into Config.Fieldbus
                        String nodeName = xe.Name;
                        int temp;

                        switch (nodeName)
                        {
                            case "FieldbusMasterProtocol":
                                {
                                    string fieldbusprotocol = xe.InnerText.ToString();

                                    // Matching is exact and case-sensitive. "MODBUS" gives 0,
                                    // "MITISUBISHI" gives 1, "DF1" gives 2, and any other text
                                    // falls back to 0, the same value as "MODBUS".
                                    if (fieldbusprotocol.Equals("MODBUS"))
                                    {
                                        Config.Fieldbus.FieldbusMasterProtocol = 0;
                                    }
                                    else if (fieldbusprotocol.Equals("MITISUBISHI"))
                                    {
                                        Config.Fieldbus.FieldbusMasterProtocol = 1;
                                    }
                                    else if (fieldbusprotocol.Equals("DF1"))
                                    {
                                        Config.Fieldbus.FieldbusMasterProtocol = 2;
                                    }
                                    else
                                    {
                                        Config.Fieldbus.FieldbusMasterProtocol = 0;
                                    }
                                }
                                break;

                            case "MasterPort":
                                {
                                    string fieldbusport = xe.InnerText.ToString();

                                    temp = 222; // just a number that is not really used

                                    // "Disabled" stores 0xFF. Otherwise the "COM" text is removed
                                    // and the number is made zero-based, so "COM2" gives 1. Text
                                    // that is still not a number after the removal, such as "USB",
                                    // throws FormatException and ends the read.
                                    if (fieldbusport.Equals("Disabled"))
                                    {
                                        temp = 0xFF; // special number
                                    }
                                    else
                                    {
                                        fieldbusport = fieldbusport.Replace("COM", ""); // get rid of the COM text
                                        temp = Int32.Parse(fieldbusport) - 1;
                                    }
                                    Config.Fieldbus.MasterPort = (ushort)temp;
                                }
                                break;

                            case "ScanRate":
                                // ScanRate is parsed as a byte, so values above 255 throw.
                                Config.Fieldbus.ScanRate1s = getByteValue(xe);
                                break;

                            case "SlaveAddress":
                                // The text is read as an unsigned 32-bit number and then cast to
                                // ushort.
                                Config.Fieldbus.SlaveAddress = (ushort)getNodeValue(xe);
                                break;

                            case "Retries":
                                // Retries is parsed as a byte, so it must lie in 0 to 255.
                                Config.Fieldbus.Retries = getByteValue(xe);
                                break;

                            case "RXtimeout":
                                {
                                    // The text is read as an unsigned 32-bit number and cast to
                                    // ushort for RxTimeoutMs.
                                    Config.Fieldbus.RxTimeoutMs = (ushort)getNodeValue(xe);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies each COM element under COMport into Config.CommsConfig by position: the first COM
        /// element goes to entry 0, the second to entry 1, and so on. Elements at or beyond
        /// CommsConfig.Count are skipped, while the counter still advances.
        /// </summary>
        void readCOMport(XmlDocument XMLdoc, cConfiguration Config)
        {
            XmlElement configElement = XMLdoc.DocumentElement;

            XmlNodeList nodelist = configElement.SelectNodes("//Configuration/COMport/COM");

            int i = 0;

            foreach (XmlNode node in nodelist)
            {
                if (i < Config.CommsConfig.Count)
                {
                    foreach (XmlElement xe in node.ChildNodes)
                    {
                        string nodeName = xe.Name;

                        switch (nodeName)
                        {
                            case "BaudRate":
                                Config.CommsConfig[i].BaudRate = getNodeValue(xe);
                                break;

                            case "BitsPerChar":
                                {
                                    // Only "7" and "8" are recognised, and any other text leaves
                                    // Bits unchanged. Parity, RS485 and StopBits below follow the
                                    // same rule for their own values.
                                    switch (xe.InnerText)
                                    {
                                        case "7":
                                            Config.CommsConfig[i].Bits = cBitLength.BITS7;
                                            break;

                                        case "8":
                                            Config.CommsConfig[i].Bits = cBitLength.BITS8;
                                            break;
                                    }
                                }
                                break;

                            case "Parity":
                                {
                                    switch (xe.InnerText)
                                    {
                                        case "Odd":
                                            Config.CommsConfig[i].Parity = cParity.ODD;
                                            break;

                                        case "Even":
                                            Config.CommsConfig[i].Parity = cParity.EVEN;
                                            break;

                                        case "None":
                                            Config.CommsConfig[i].Parity = cParity.NONE;
                                            break;
                                    }
                                }
                                break;

                            case "RS485":
                                {
                                    switch (xe.InnerText)
                                    {
                                        case "RS232":
                                            Config.CommsConfig[i].RS485 = cLinkTypes.CONFIG_RS232;
                                            break;

                                        case "RS485":
                                            Config.CommsConfig[i].RS485 = cLinkTypes.CONFIG_RS485;
                                            break;
                                    }
                                }
                                break;

                            case "StopBits":
                                {
                                    switch (xe.InnerText)
                                    {
                                        // The text is matched exactly, so "1.0" or "2.0" leave
                                        // StopBits unchanged.
                                        case "0.5":
                                            Config.CommsConfig[i].StopBits = cStopBits.HALF;
                                            break;

                                        case "1":
                                            Config.CommsConfig[i].StopBits = cStopBits.ONE;
                                            break;

                                        case "1.5":
                                            Config.CommsConfig[i].StopBits = cStopBits.ONE_HALF;
                                            break;

                                        case "2":
                                            Config.CommsConfig[i].StopBits = cStopBits.TWO;
                                            break;
                                    }
                                }
                                break;

                            case "RTS_CTSflowControl":
                                {
                                    // Only "Yes" sets ENABLED, and any other text leaves the
                                    // setting as it was, so this reader never turns flow control
                                    // off.
                                    if (xe.InnerText == "Yes")
                                    {

                                        Config.CommsConfig[i].RTS_CTSflowControl = cFlowControl.ENABLED;
                                    }
                                }
                                break;

                            case "CTSdelay":
                                // CTSdelay is parsed as a ushort, so it must lie in 0 to 65535.
                                Config.CommsConfig[i].CTSdelay = getUshortValue(xe);
                                break;

                            case "TransmissionDelay":
                                {
                                    // TransmissionDelay is a separate array on Config, indexed by
                                    // the same COM position i as CommsConfig.
                                    Config.TransmissionDelay[i] = getUshortValue(xe);
                                }
                                break;

                        }
                    }
                }
                // Incremented for every COM node, skipped ones included, so each node keeps the
                // entry that matches its position.
                i++;
            }
        }

        /// <summary>
        /// Matches each Interface element under COMinterface by position to a port index and writes
        /// its children into Config.DUCXstatus.CommsInterface and Config.PortParams at that index.
        /// Nodes whose position reaches CommsConfig.Count are passed over.
        /// </summary>
        void readCOMinterfaceParameters(XmlDocument XMLdoc, cConfiguration Config)
        {
            XmlElement configElement = XMLdoc.DocumentElement;

            XmlNodeList nodelist = configElement.SelectNodes("//Configuration/COMinterface/Interface");

            int port = 0;

            foreach (XmlNode node in nodelist)
            {
                if (port < Config.CommsConfig.Count)
                {
                    foreach (XmlElement xe in node.ChildNodes)
                    {
                        switch (xe.Name)
                        {
                            case "InterfaceType":
                                // The interface name is turned into a number by
                                // cCommsInterface.ConvertTextToType and stored as a ushort in the
                                // status block rather than in PortParams.
                                Config.DUCXstatus.CommsInterface[port] = (ushort)cCommsInterface.ConvertTextToType(xe.InnerText);
                                break;
                            case "Interface":
                                Config.PortParams[port].Interface = xe.InnerText;
                                break;

                            case "RadioChannel":
                                Config.PortParams[port].Channel = getByteValue(xe);
                                break;

                            case "AerialGain":
                                // AerialGain is parsed as a signed byte, so it may be negative,
                                // from -128 to 127.
                                Config.PortParams[port].AerialGain = getSByteValue(xe);
                                break;

                            case "CableLength":
                                Config.PortParams[port].CableLength = getByteValue(xe);
                                break;

                            case "CableType":
                                {
                                    // A numeric CableType is stored as its byte value, and a name
                                    // is converted by cCableType.ConvertTextToType. For example,
                                    // "4" stores 4 without the name lookup.
                                    if (isIntNumber(xe.InnerText))
                                    {
                                        Config.PortParams[port].CableType = getByteValue(xe);
                                    }
                                    else
                                    {
                                        Config.PortParams[port].CableType = (byte)cCableType.ConvertTextToType(xe.InnerText);
                                    }
                                }
                                break;

                            case "APN":
                                // APN, UserName and Password are copied as the raw element text.
                                Config.PortParams[port].APN = xe.InnerText;
                                break;

                            case "UserName":
                                Config.PortParams[port].UserName = xe.InnerText;
                                break;

                            case "Password":
                                Config.PortParams[port].Password = xe.InnerText;
                                break;
                              
                            // Both the "IpAddress" and the "IPaddress" spellings write
                            // IpAddressString, so when both appear, the one later in the document
                            // wins.
                            case "IpAddress":

                                Config.PortParams[port].IpAddressString = xe.InnerText;
                                break;

                            case "SubnetMask":
                                Config.PortParams[port].SubnetMaskString = xe.InnerText;
                                break;

                            case "DefaultGateway":
                                Config.PortParams[port].DefaultGatewayString = xe.InnerText;
                                break;
                           
                            case "IPaddress":
                                Config.PortParams[port].IpAddressString = xe.InnerText;
                                break;
                        }
                    }
                }

                // Advanced for every Interface node, as in readCOMport.
                port++;
            }
        }

        /// <summary>
        /// Uses int.TryParse with the current culture, so surrounding whitespace and a leading sign
        /// are accepted, and a number outside the int range gives false.
        /// </summary>
        private bool isIntNumber(String _num)
        {
            bool myResult = true;
            int outValue = 0;

            myResult = int.TryParse(_num, out outValue);

            return myResult;
        }

        /// <summary>
        /// Reads each Line under DataRouting into the next Config.DataRouting entry, then adjusts
        /// its types and point numbers. A line is counted only when neither its source type nor its
        /// destination type is 255. Otherwise i stays put and the next Line is read into the same
        /// entry, so such a line takes no slot.
        /// </summary>
        void readDataRouting(XmlDocument XMLdoc, cConfiguration Config)
        {
            XmlElement configElement = XMLdoc.DocumentElement;



            // All lines are contained in the DataRouting element -> Line

            /* 
             * if there are no DRT file there will be no nodes so count 
             * entries allow the routingcount to stay at 0.
             */
            XmlNodeList routingNodes = configElement.SelectNodes("//Configuration/DataRouting/Line");

            int i = 0;
            // Source_text and Dest_text keep the raw point-number text, because the float value
            // alone cannot tell "20000" from "20000.0" in the test further down.
            String Source_text = "";
            String Dest_text = "";

            foreach (XmlNode node in routingNodes)
            {
                // Lines past DataRouting.Count are ignored.
                if (i < Config.DataRouting.Count)
                {

                    foreach (XmlElement xe in node.ChildNodes)
                    { // read them into a memory structure 
                        switch (xe.Name)
                        {
                            case "Quantity":
                                Config.DataRouting[i].Quantity = getByteValue(xe);
                                break;

                            case "Description":
                                Config.DataRouting[i].Description = xe.InnerText;
                                break;

                            case "SourcePointNo":
                                Source_text = xe.InnerText;
                                Config.DataRouting[i].Source.PointNo = getFloatValue(xe);
                                break;

                            case "SourceAddress":
                                Config.DataRouting[i].Source.Address = getByteValue(xe);
                                break;

                            case "SourceType":
                                // The type name is converted through
                                // DataRoutingParameters.ConvertTextToType and cast to byte, and
                                // the result is used below as an index into
                                // DataRoutingParameters.LookUp.
                                Config.DataRouting[i].Source.Type = (byte)DataRoutingParameters.ConvertTextToType(xe.InnerText);
                                break;

                            case "DestPointNo":
                                Dest_text = xe.InnerText;
                                Config.DataRouting[i].Dest.PointNo = getFloatValue(xe);
                                break;

                            case "DestAddress":
                                Config.DataRouting[i].Dest.Address = getByteValue(xe);
                                break;

                            case "DestType":
                                Config.DataRouting[i].Dest.Type = (byte)DataRoutingParameters.ConvertTextToType(xe.InnerText);
                                break;
                        }

                    }

                    // The adjustments below run only when both types differ from 255, which is
                    // also the only case in which the entry is kept.
                    if (Config.DataRouting[i].Source.Type != 255
                                        &&
                        Config.DataRouting[i].Dest.Type != 255)
                    { // handle the ILC float swap here

                        // Source type 24 becomes 25 when the destination type is 12, 13, 0 or 1;
                        // for any other destination it stays 24. This runs before the LookUp test
                        // below, so that test sees the new type.
                        if (Config.DataRouting[i].Source.Type == 24) // this could have been a float put into a int_16 field
                        {
                            switch (Config.DataRouting[i].Dest.Type)
                            {
                                case 12:
                                case 13:
                                case 0:
                                case 1:
                                    Config.DataRouting[i].Source.Type = 25; // just transfer a float bit pattern
                                    break;
                            }
                        }

                        // Same rule for source type 33, which becomes 34 for the same four
                        // destination types.
                        if (Config.DataRouting[i].Source.Type == 33) // this could have been a float put into a int_16 field
                        {
                            switch (Config.DataRouting[i].Dest.Type)
                            {
                                case 12:
                                case 13:
                                case 0:
                                case 1:
                                    Config.DataRouting[i].Source.Type = 34; // just transfer a float bit pattern
                                    break;

                            }
                        }

                        // A point number goes through ConvertFloat16ToFloat only when its type's
                        // LookUp entry is marked Float, the raw text has no leading '-' and no
                        // '.', and the value is above 16383. For example, "20000" is converted,
                        // while "20000.5", "-20000" and "16383" keep their parsed value.
                        if (DataRoutingParameters.LookUp[Config.DataRouting[i].Source.Type].Float &&
                            !Source_text.StartsWith("-") && !Source_text.Contains(".") &&
                            Config.DataRouting[i].Source.PointNo > 16383)
                        {
                            Config.DataRouting[i].Source.PointNo = Config.DataRouting[i].Source.ConvertFloat16ToFloat();
                        }

                        // The destination point number follows the same test, using its own type
                        // and raw text.
                        if (DataRoutingParameters.LookUp[Config.DataRouting[i].Dest.Type].Float &&
                            !Dest_text.StartsWith("-") && !Dest_text.Contains(".") &&
                            Config.DataRouting[i].Dest.PointNo > 16383)
                        {
                            Config.DataRouting[i].Dest.PointNo = Config.DataRouting[i].Dest.ConvertFloat16ToFloat();
                        }

                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Each OutstationRouting element sets one byte of Config.CommsRouting: the id attribute
        /// picks the entry, and the element text, parsed as unsigned 32-bit and cast to byte, is
        /// the value. Ids at or above the array length are skipped, and a later element with the
        /// same id overwrites an earlier one.
        /// </summary>
        void readCommsRouting(XmlDocument XMLdoc, cConfiguration Config)
        {
            XmlElement configElement = XMLdoc.DocumentElement;

            XmlNodeList routingNodes = configElement.SelectNodes("//Configuration/CommsRouting/OutstationRouting");

            foreach (XmlElement _element in routingNodes)
            {
                // The id must be integer text; anything int.Parse rejects ends the whole read
                // through the catch in ReadXmlConfig.
                int _in = int.Parse(_element.GetAttribute("id"));
                if (_in < Config.CommsRouting.Length)
                {
                    Config.CommsRouting[_in] = (byte)getNodeValue(_element);
                }
            }
        }

        /// <summary>
        /// Stores station IP addresses. The id attribute gives the station, and each child
        /// element's text goes to IPaddressTable.AddIpAddrString, which expects four dot-separated
        /// numbers of 0 to 255. With several children, the last one written stays.
        /// </summary>
        void readIPaddressTable(XmlDocument _doc, cConfiguration _config)
        {
            XmlElement _docElement = _doc.DocumentElement;

            XmlNodeList _configNodes = _docElement.SelectNodes("//Configuration/IPaddressTable/OutstationIP");

            foreach (XmlElement _element in _configNodes)
            {
                uint _station = uint.Parse(_element.GetAttribute("id")); // station no of the item
                if (_station < _config.IPaddressTable.IPlist.Length)
                { // valid only
                    foreach (XmlElement _xe in _element.ChildNodes)
                    {
                        // InnerXml is used here; for a child holding only digits and dots it gives
                        // the same string as InnerText.
                        _config.IPaddressTable.AddIpAddrString(_station, _xe.InnerXml);
                    }
                }
            }
        }

        /// <summary>
        /// Stores SMS numbers. The id attribute picks the slot, and each child's text goes to
        /// SMStextNumberTable.SetSMSnumber. Its result is ignored, so a number it rejects leaves
        /// the slot unchanged with no log entry, and with several children the last accepted one
        /// stays.
        /// </summary>
        void readSMSnumberTable(XmlDocument XMLdoc, cConfiguration Config)
        {
            XmlElement configElement = XMLdoc.DocumentElement;

            XmlNodeList routingNodes = configElement.SelectNodes("//Configuration/SMSnumberTable/SMSnumber");

            foreach (XmlElement _element in routingNodes)
            {
                int _in = int.Parse(_element.GetAttribute("id"));
                if (_in < Config.SMSnumberTable.SMStextNumberList.Length)
                { // valid only
                    foreach (XmlElement _xe in _element.ChildNodes)
                    {
                        // _in is boxed to object here, and SetSMSnumber unboxes it back to int.
                        Config.SMSnumberTable.SetSMSnumber(_in, _xe.InnerText);
                    }
                }

            }
        }
    }
}
