/*
 * Builds an XML document from a cConfiguration and saves it to disk when no routing text lists are
 * passed. WriteConfig stores the configuration in prvConfig, then calls one private builder per
 * section in a fixed order. Each builder reads prvConfig, creates a section element and fills it
 * through insertChild. Passing SourceText switches the export mode: radio channels are written one
 * lower, each routing line also carries its source and destination text, and nothing is saved.
 * Exceptions are logged through MainForm.EventLogEntry rather than thrown, so the caller gets a
 * document back, possibly incomplete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Reflection;

using DUCX.Constants;
using DUCX.Message;
using DUCX.Forms;

namespace DUCX.Configuration
{
    internal class XmlConfigWriter
    {
        /// <summary>
        /// Set at the start of WriteConfig and read by every section builder, so those builders
        /// work on whichever configuration the latest WriteConfig call passed in.
        /// </summary>
        private cConfiguration prvConfig = null;
        private Serialise prvSerialise = new Serialise();

        //---------------------------------------------------------
        public XmlConfigWriter()
        {
        }

        //---------------------------------------------------------
        public XmlDocument WriteConfig(string Filename, cConfiguration Config, List<string> SourceText, List<string> DestText)
        {
            // Created outside the try so the caller still receives it when a builder throws; the
            // root is appended only after all sections succeed, so a failure leaves just the
            // declaration.
            XmlDocument XMLdoc = new XmlDocument();

            try
            {
                prvConfig = Config;

                // Prepended so the declaration stays ahead of the root element, which is appended
                // later.
                XmlDeclaration decl = XMLdoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
                XMLdoc.PrependChild(decl);

                XmlElement root = XMLdoc.CreateElement("Configuration");
                // The sections appear in the file in this order; only the interface and data
                // routing builders receive the routing text lists.
                root.AppendChild(writeDUCXversion(XMLdoc));
                root.AppendChild(writeTargetVersion(XMLdoc, Config.DUCXstatus.TargetVersionNo));
                root.AppendChild(writeFilePath(XMLdoc, Filename));
                root.AppendChild(writeXTP(XMLdoc));
                root.AppendChild(writeCOMport(XMLdoc));
                root.AppendChild(writeCOMinterfaceParameters(XMLdoc, SourceText));
                root.AppendChild(writeFieldbus(XMLdoc));
                root.AppendChild(writeDataRouting(XMLdoc, SourceText, DestText));
                root.AppendChild(writeComRoutingConfig(XMLdoc));
                root.AppendChild(writeIPaddressTable(XMLdoc));
                root.AppendChild(writeSMSnumberTable(XMLdoc));

                XMLdoc.AppendChild(root);

                // This is just to see the output in string form
                System.IO.StringWriter sw = new System.IO.StringWriter();
                // The indented text goes only into sw; the document itself, not this string, is
                // what gets saved and returned.
                XmlTextWriter xw = new XmlTextWriter(sw);
                xw.Formatting = Formatting.Indented;

                XMLdoc.WriteTo(xw);
                xw.Flush();

                // Only save document if not being used for Data Routing Strings
                if (SourceText == null)
                {
                    // Filename is still written into the FilePath section even when this save is
                    // skipped.
                    saveConfig(Filename, XMLdoc);
                }

            }
            catch (XmlException e)
            {
                // Both handlers log the full exception text and swallow it, so execution falls
                // through to the return.
                MainForm.EventLogEntry(e.ToString());
            }
            catch (Exception e)
            {
                MainForm.EventLogEntry(e.ToString());
            }

            return XMLdoc;
        }

        //---------------------------------------------------------
        private void saveConfig(string Filename, XmlDocument XMLdoc)
        {
            try
            {
                // Failures such as a missing directory or denied access are caught here, so
                // WriteConfig's own handlers never see them and the caller gets no sign beyond the
                // log entry.
                XMLdoc.Save(Filename);
            }
            catch (XmlException e)
            {
                MainForm.EventLogEntry(e.ToString());
            }
            catch (Exception e)
            {
                MainForm.EventLogEntry(e.ToString());
            }
        }

        //---------------------------------------------------------
        private XmlElement writeDUCXversion(XmlDocument XMLdoc)
        {
            XmlElement ParentNode = XMLdoc.CreateElement("DUCX");

            insertChild("Version", Assembly.GetExecutingAssembly().GetName().Version.ToString(), ParentNode, XMLdoc);

            return ParentNode;
        }

        //---------------------------------------------------------
        private XmlElement writeTargetVersion(XmlDocument XMLdoc, UInt16 TargetVersionNo)
        {
            XmlElement ParentNode = XMLdoc.CreateElement("Target");

            // The raw UInt16 is turned into display text by cFirmwareVersion.ToString.
            insertChild("FirmwareVersion", cFirmwareVersion.ToString(TargetVersionNo), ParentNode, XMLdoc);

            return ParentNode;
        }

        //---------------------------------------------------------
        private XmlElement writeFilePath(XmlDocument XMLdoc, string Path)
        {
            XmlElement ParentNode = XMLdoc.CreateElement("FilePath");

            insertChild("Name", Path, ParentNode, XMLdoc);

            return ParentNode;
        }


        //---------------------------------------------------------
        private XmlElement writeXTP(XmlDocument XMLdoc)
        {
            string Primary = "";
            string Secondary = "";

            // Port numbers are zero-based: 0 gives "COM1" and 2 gives "COM3". A larger value
            // leaves Primary empty, and then the secondary port is not examined at all.
            if (prvConfig.XTP.PrimaryPort <= 2)
            {
                Primary = "COM" + (prvConfig.XTP.PrimaryPort + 1).ToString();

                if (prvConfig.XTP.BSSecondaryPort <= 2)
                {
                    Secondary = "COM" + (prvConfig.XTP.BSSecondaryPort + 1).ToString();
                }
            }

            string Suppress = "No";
            // Bit 0 of Flags set means the alarm is suppressed; e.g. Flags = 1 gives "Yes".
            if ((prvConfig.XTP.Flags & 1) != 0)
            {
                Suppress = "Yes";
            }

            string DayLight = "No";
            // Bit 1 works the other way round: DaylightSaving is "Yes" when the bit is clear, so
            // Flags = 1 gives "Yes" and Flags = 2 gives "No".
            if ((prvConfig.XTP.Flags & 2) == 0)
            {
                DayLight = "Yes";
            }

            string PowerSave = "No";
            if (prvConfig.XTP.PowerSave != 0)
            {
                PowerSave = "Yes";
            }

            XmlElement ParentNode = XMLdoc.CreateElement("XTP");

            insertChild("SystemAddress", prvConfig.XTP.SystemAddress.ToString(), ParentNode, XMLdoc);
            insertChild("StationAddress", prvConfig.XTP.StationAddress.ToString(), ParentNode, XMLdoc);

            // The port and scan timing elements are written only with a primary port; without one
            // the section holds just the two addresses and the three Yes/No flags.
            if (Primary != "")
            {
                insertChild("PrimaryPort", Primary, ParentNode, XMLdoc);
                if (Secondary != "")
                {
                    insertChild("SecondaryPort", Secondary, ParentNode, XMLdoc);
                }
                insertChild("FastScanWindow", prvConfig.XTP.FastScanWindow.ToString(), ParentNode, XMLdoc);
                insertChild("SlowScanWindow", prvConfig.XTP.SlowScanWindow.ToString(), ParentNode, XMLdoc);
                insertChild("SlowScanRate", prvConfig.XTP.SlowScanRate.ToString(), ParentNode, XMLdoc);
                insertChild("FastRetries", prvConfig.XTP.FastRetries.ToString(), ParentNode, XMLdoc);
            }
            insertChild("SuppressDualCommsAlarm", Suppress, ParentNode, XMLdoc);
            insertChild("DaylightSaving", DayLight, ParentNode, XMLdoc);
            insertChild("PowerSave", PowerSave, ParentNode, XMLdoc);
            // The warm-up time appears only when PowerSave is nonzero.
            if (PowerSave == "Yes")
            {
                insertChild("TransducerWarmUpTime", prvConfig.XTP.TransducerWarmUpTime_ms.ToString(), ParentNode, XMLdoc);
            }

            return ParentNode;
        }

        //---------------------------------------------------------
        private XmlElement writeCOMport(XmlDocument XMLdoc)
        {
            XmlElement ParentNode = XMLdoc.CreateElement("COMport");

            // Always three ports, indices 0 to 2, so CommsConfig and TransmissionDelay need at
            // least three entries; the id is one-based, so index 0 becomes id="1".
            for (int i = 0; i <= 2; i++)
            {
                XmlElement Parent = XMLdoc.CreateElement("COM");

                XmlAttribute attr = XMLdoc.CreateAttribute("id");
                attr.Value = System.Convert.ToString(i + 1);
                Parent.Attributes.Append(attr);

                string Bits = "";
                // An enum value with no case here leaves Bits empty, which is still written as an
                // empty BitsPerChar element; Parity and StopBits behave the same way.
                switch (prvConfig.CommsConfig[i].Bits)
                {
                    case cBitLength.BITS7:
                        Bits = "7";
                        break;

                    case cBitLength.BITS8:
                        Bits = "8";
                        break;
                }

                string Parity = "";
                switch (prvConfig.CommsConfig[i].Parity)
                {
                    case cParity.EVEN:
                        Parity = "Even";
                        break;

                    case cParity.ODD:
                        Parity = "Odd";
                        break;

                    case cParity.NONE:
                        Parity = "None";
                        break;
                }

                string StopBits = "";
                switch (prvConfig.CommsConfig[i].StopBits)
                {
                    case cStopBits.HALF:
                        StopBits = "0.5";
                        break;

                    case cStopBits.ONE:
                        StopBits = "1";
                        break;

                    case cStopBits.ONE_HALF:
                        StopBits = "1.5";
                        break;

                    case cStopBits.TWO:
                        StopBits = "2";
                        break;
                }

                string RS485 = "RS232";
                // Any link type other than CONFIG_RS485 is reported as RS232.
                if (prvConfig.CommsConfig[i].RS485 == cLinkTypes.CONFIG_RS485)
                {
                    RS485 = "RS485";
                }

                string FlowControl = "No";
                if (prvConfig.CommsConfig[i].RTS_CTSflowControl != cFlowControl.DISABLED)
                {
                    FlowControl = "Yes";
                }

                insertChild("BaudRate", prvConfig.CommsConfig[i].BaudRate.ToString(), Parent, XMLdoc);
                insertChild("BitsPerChar", Bits, Parent, XMLdoc);
                insertChild("Parity", Parity, Parent, XMLdoc);
                insertChild("StopBits", StopBits, Parent, XMLdoc);
                insertChild("RS485", RS485, Parent, XMLdoc);
                insertChild("RTS_CTSflowControl", FlowControl, Parent, XMLdoc);
                // CTSdelay is written only when RTS/CTS flow control is disabled, so a port with
                // flow control on has no CTSdelay element.
                if (FlowControl == "No")
                {
                    insertChild("CTSdelay", prvConfig.CommsConfig[i].CTSdelay.ToString(), Parent, XMLdoc);
                }
                // Comes from a separate per-port array on the configuration, indexed by the same i
                // as CommsConfig.
                insertChild("TransmissionDelay", prvConfig.TransmissionDelay[i].ToString(), Parent, XMLdoc);

                ParentNode.AppendChild(Parent);
            }
            
            return ParentNode;
        }

        //---------------------------------------------------------
        private XmlElement writeCOMinterfaceParameters(XmlDocument XMLdoc, List<string> SourceText)
        {
            XmlElement ParentNode = XMLdoc.CreateElement("COMinterface");

            // Two interfaces, ids 1 and 2; DUCXstatus.CommsInterface and PortParams are both
            // indexed by i, so each needs at least two entries.
            for (int i = 0; i <= 1; i++)
            {
                XmlElement Parent = XMLdoc.CreateElement("Interface");

                XmlAttribute attr = XMLdoc.CreateAttribute("id");
                attr.Value = System.Convert.ToString(i + 1);
                Parent.Attributes.Append(attr);
                insertChild("InterfaceType", cCommsInterface.ConvertTypeToText(prvConfig.DUCXstatus.CommsInterface[i]), Parent, XMLdoc);
                // A null SourceText writes Channel unchanged; in the routing text export the value
                // is one lower, e.g. Channel 5 is written as "4".
                if (SourceText == null)
                {
                    insertChild("RadioChannel", prvConfig.PortParams[i].Channel.ToString(), Parent, XMLdoc);
                }
                else
                {
                    // Export to INI file compatible with that format
                    insertChild("RadioChannel", System.Convert.ToString(prvConfig.PortParams[i].Channel - 1), Parent, XMLdoc);
                }
                insertChild("AerialGain", prvConfig.PortParams[i].AerialGain.ToString(), Parent, XMLdoc);
                insertChild("CableLength", prvConfig.PortParams[i].CableLength.ToString(), Parent, XMLdoc);
                insertChild("CableType", cCableType.ConvertTypeToText(prvConfig.PortParams[i].CableType), Parent, XMLdoc);
                // Calling ToString on a null APN, UserName or Password throws; WriteConfig logs it
                // and the root is never attached to the document.
                insertChild("APN", prvConfig.PortParams[i].APN.ToString(), Parent, XMLdoc);
                insertChild("UserName", prvConfig.PortParams[i].UserName.ToString(), Parent, XMLdoc);
                insertChild("Password", prvConfig.PortParams[i].Password.ToString(), Parent, XMLdoc);
                if (prvConfig.PortParams[i].IpAddressString != "0.0.0.0")
                {
                    insertChild("IPaddress", prvConfig.PortParams[i].IpAddressString, Parent, XMLdoc);
                }
                if (prvConfig.PortParams[i].SubnetMaskString != "0.0.0.0")
                {
                    insertChild("SubnetMask", prvConfig.PortParams[i].SubnetMaskString, Parent, XMLdoc);
                }
                if (prvConfig.PortParams[i].DefaultGatewayString != "0.0.0.0")
                {
                    insertChild("DefaultGateway", prvConfig.PortParams[i].DefaultGatewayString, Parent, XMLdoc);
                }

                ParentNode.AppendChild(Parent);
            }

            return ParentNode;
        }

        //---------------------------------------------------------
        private XmlElement writeFieldbus(XmlDocument XMLdoc)
        {
            XmlElement ParentNode = XMLdoc.CreateElement("Fieldbus");

            int port = prvConfig.Fieldbus.MasterPort;
            // Built before the range check; port 0 gives "COM1".
            string masterString = "COM" + (port + 1).ToString();

            // A MasterPort above 2 drops all master settings, leaving SlaveAddress as the only
            // element in the section.
            if (port <= 2)
            {
                insertChild("MasterPort", masterString, ParentNode, XMLdoc);

                // Protocol codes 0, 1 and 2 map to names; any other value writes no
                // FieldbusMasterProtocol element.
                switch (prvConfig.Fieldbus.FieldbusMasterProtocol)
                {
                    case 0:
                        insertChild("FieldbusMasterProtocol", "MODBUS", ParentNode, XMLdoc);
                        break;

                    case 1:
                        insertChild("FieldbusMasterProtocol", "MITISUBISHI", ParentNode, XMLdoc);
                        break;

                    case 2:
                        insertChild("FieldbusMasterProtocol", "DF1", ParentNode, XMLdoc);
                        break;
                }
                insertChild("ScanRate", prvConfig.Fieldbus.ScanRate1s.ToString(), ParentNode, XMLdoc);
                insertChild("Retries", prvConfig.Fieldbus.Retries.ToString(), ParentNode, XMLdoc);
                insertChild("RXtimeout", prvConfig.Fieldbus.RxTimeoutMs.ToString(), ParentNode, XMLdoc);
            }

            insertChild("SlaveAddress", prvConfig.Fieldbus.SlaveAddress.ToString(), ParentNode, XMLdoc);

            return ParentNode;
        }

        //---------------------------------------------------------
        private XmlElement writeDataRouting(XmlDocument XMLdoc, List<string> SourceText, List<string> DestText)
        {
            XmlElement ParentNode = XMLdoc.CreateElement("DataRouting");

            // When SourceText is given, it and DestText are indexed by the same i, so both need at
            // least DataRouting.Count items.
            for (int i = 0; i < prvConfig.DataRouting.Count; i++)
            {
                // Only export items that have not got default values
                // Emergency fix for corrupted records when some outstations not deleted
                if (checkDefaultDataRoutingItem(prvConfig.DataRouting[i]))
                {
                    XmlElement Parent = XMLdoc.CreateElement("Line");

                    XmlAttribute attr = XMLdoc.CreateAttribute("id");
                    // The id keeps the entry's one-based position in DataRouting even when earlier
                    // entries are skipped, so ids can have gaps, e.g. keeping entries 0 and 2
                    // gives ids 1 and 3.
                    attr.Value = System.Convert.ToString(i + 1);
                    Parent.Attributes.Append(attr);
                    // Point numbers use the invariant culture so their text does not depend on the
                    // machine's regional settings.
                    insertChild("SourcePointNo", prvConfig.DataRouting[i].Source.PointNo.ToString(System.Globalization.CultureInfo.InvariantCulture), Parent, XMLdoc);
                    insertChild("SourceAddress", prvConfig.DataRouting[i].Source.Address.ToString(), Parent, XMLdoc);
                    // The stored type is used as a key into DataRoutingParameters.LookUp, and that
                    // entry's TypeLabel is written instead of the raw value.
                    insertChild("SourceType", DataRoutingParameters.LookUp[prvConfig.DataRouting[i].Source.Type].TypeLabel, Parent, XMLdoc);
                    insertChild("DestPointNo", prvConfig.DataRouting[i].Dest.PointNo.ToString(System.Globalization.CultureInfo.InvariantCulture), Parent, XMLdoc);
                    insertChild("DestAddress", prvConfig.DataRouting[i].Dest.Address.ToString(), Parent, XMLdoc);
                    insertChild("DestType", DataRoutingParameters.LookUp[prvConfig.DataRouting[i].Dest.Type].TypeLabel, Parent, XMLdoc);
                    insertChild("Quantity", prvConfig.DataRouting[i].Quantity.ToString(), Parent, XMLdoc);
                    // A null or empty description writes no element.
                    if (prvConfig.DataRouting[i].Description != null && prvConfig.DataRouting[i].Description.Length > 0)
                    {
                        insertChild("Description", prvConfig.DataRouting[i].Description.ToString(), Parent, XMLdoc);
                    }

                    // DestText is indexed whenever SourceText is non-null, so the two lists must
                    // be supplied together.
                    if (SourceText != null)
                    {
                        insertChild("SourceText", SourceText[i], Parent, XMLdoc);
                        insertChild("DestText", DestText[i], Parent, XMLdoc);
                    }

                    ParentNode.AppendChild(Parent);
                }
            }

            return ParentNode;
        }

        //---------------------------------------------------------
        internal bool checkDefaultDataRoutingItem(cDataRouting DataRouting)
        {
            // Returns true when the entry differs from a freshly constructed cDataRouting in any
            // of seven fields. Description is not compared, so an entry that differs only in its
            // description counts as default and the callers skip it.
            bool Valid = false;
            // Built on each call purely to supply the default values to compare against.
            cDataRouting MinimumDataRouting = new cDataRouting();

            if ((DataRouting.Quantity != MinimumDataRouting.Quantity) ||
                (DataRouting.Source.PointNo != MinimumDataRouting.Source.PointNo) ||
                (DataRouting.Source.Address != MinimumDataRouting.Source.Address) ||
                (DataRouting.Source.Type != MinimumDataRouting.Source.Type) ||
                (DataRouting.Dest.PointNo != MinimumDataRouting.Dest.PointNo) ||
                (DataRouting.Dest.Address != MinimumDataRouting.Dest.Address) ||
                (DataRouting.Dest.Type != MinimumDataRouting.Dest.Type))
            {
                Valid = true;
            }

            return Valid;
        }

        //---------------------------------------------------------
        private XmlElement writeDataRoutingStrings(XmlDocument XMLdoc, List<string> SourceText, List<string> DestText)
        {
            XmlElement ParentNode = XMLdoc.CreateElement("DataRoutingStrings");

            List<string> Source = SourceText;
            List<string> Dest = DestText;
            string DestName = "";
            // TrimStart removes every leading '>' from the destination text, e.g. ">>Pump" becomes
            // "Pump"; a '>' after any other character is kept.
            char[] charsToTrim = { '>', '>', '>' };

            for (int i = 0; i < prvConfig.DataRouting.Count; i++)
            {
                // Only export items that have not got default values
                // Emergency fix for corrupted records when some outstations not deleted
                if (checkDefaultDataRoutingItem(prvConfig.DataRouting[i]))
                {
                    XmlElement Parent = XMLdoc.CreateElement("DataRoutingString");

                    XmlAttribute attr = XMLdoc.CreateAttribute("id");
                    // Unlike writeDataRouting, the id here is the zero-based index, so the same
                    // entry gets id 0 here but id 1 there.
                    attr.Value = System.Convert.ToString(i);
                    Parent.Attributes.Append(attr);

                    insertChild("Source", Source[i], Parent, XMLdoc);
                    // Source and Dest are indexed by the routing index i, so both lists must cover
                    // every DataRouting entry.
                    DestName = Dest[i];
                    DestName = DestName.TrimStart(charsToTrim);
                    insertChild("Destination", DestName, Parent, XMLdoc);

                    ParentNode.AppendChild(Parent);
                }
            }

            return ParentNode;
        }

        //---------------------------------------------------------
        private XmlElement writeComRoutingConfig(XmlDocument XMLdoc)
        {
            XmlElement ParentNode = XMLdoc.CreateElement("CommsRouting");

            for (int i = 0; i < prvConfig.CommsRouting.Length; i++)
            {
                // Only store items with non-zero values
                if (prvConfig.CommsRouting[i] != 0)
                {
                    XmlElement Parent = XMLdoc.CreateElement("OutstationRouting");

                    XmlAttribute attr = XMLdoc.CreateAttribute("id");
                    // The array index becomes the zero-based id, e.g. CommsRouting[4] = 7 gives
                    // id="4" with LastRepeater 7.
                    attr.Value = System.Convert.ToString(i);
                    Parent.Attributes.Append(attr);

                    insertChild("LastRepeater", prvConfig.CommsRouting[i].ToString(), Parent, XMLdoc);

                    ParentNode.AppendChild(Parent);
                }
            }

            return ParentNode;
        }

        //---------------------------------------------------------
        private XmlElement writeIPaddressTable(XmlDocument XMLdoc)
        {
            XmlElement ParentNode = XMLdoc.CreateElement("IPaddressTable");

            for (uint i = 0; i < prvConfig.IPaddressTable.IPlist.Length; i++)
            {
                // Only store items with non-zero values
                if (prvConfig.IPaddressTable.IPlist[i] != 0)
                {
                    XmlElement Parent = XMLdoc.CreateElement("OutstationIP");

                    XmlAttribute attr = XMLdoc.CreateAttribute("id");
                    attr.Value = System.Convert.ToString(i);
                    Parent.Attributes.Append(attr);

                    // Same pattern as CommsRouting, but the written text comes from GetIpString
                    // for index i rather than from the raw stored value.
                    insertChild("IPstring", prvConfig.IPaddressTable.GetIpString(i), Parent, XMLdoc);

                    ParentNode.AppendChild(Parent);
                }
            }

            return ParentNode;
        }

        //---------------------------------------------------------
        private XmlElement writeSMSnumberTable(XmlDocument XMLdoc)
        {
            XmlElement ParentNode = XMLdoc.CreateElement("SMSnumberTable");

            for (int i = 0; i < prvConfig.SMSnumberTable.SMStextNumberList.Length; i++)
            {
                // Only store items with non-null values
                if (prvConfig.SMSnumberTable.SMStextNumberList[i] != null)
                {
                    XmlElement Parent = XMLdoc.CreateElement("SMSnumber");

                    XmlAttribute attr = XMLdoc.CreateAttribute("id");
                    // An empty string is not null, so it is still written as an empty Number
                    // element; ids are zero-based indexes.
                    attr.Value = System.Convert.ToString(i);
                    Parent.Attributes.Append(attr);

                    insertChild("Number", prvConfig.SMSnumberTable.SMStextNumberList[i], Parent, XMLdoc);

                    ParentNode.AppendChild(Parent);
                }
            }

            return ParentNode;
        }

        //---------------------------------------------------------
        private void insertChild(string name, string value, XmlElement parent, XmlDocument XMLdoc)
        {
            // Each child is appended last, so a section lists its fields in the order of the
            // insertChild calls.
            XmlElement child = XMLdoc.CreateElement(name);
            // The value is stored as text, so '<' or '&' in a password, description or routing
            // text is escaped rather than read as markup.
            child.InnerText = value;
            parent.AppendChild(child);
        }

    }
}
