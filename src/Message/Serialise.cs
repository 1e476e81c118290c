/*
 * Converts between the in-memory configuration objects and the byte payloads sent to and from the
 * device, in both directions, for system settings, data routing entries and their text, comms
 * routing, device status, the IP address table, port parameters, SMS numbers and firmware-upgrade
 * messages. Each encoder fills a byte array through a running index _n using the little-endian
 * toByte helpers, and each decoder walks the payload with the same kind of running index, so field
 * order in a matching encoder and decoder must stay identical. Data routing entries pass through
 * prvDUCXtoXTP before sending and prvXTPtoDUCX after receiving, and both are keyed on the
 * DataRoutingParameters.LookUp table. Many decoders replace the affected part of the configuration
 * with a new default instance when validation fails, and size mismatches are reported with a
 * MessageBox.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DUCX.Configuration;
using DUCX.Message;
using DUCX.Constants;

namespace DUCX.Message
{
    /// <summary>
    /// Holds no fields; every method works only on its arguments and the
    /// DataRoutingParameters.LookUp table, so one instance can serve every message.
    /// </summary>
    class Serialise
    {
        #region Primitive data <--> bytes
        /// <summary>
        /// Extracts byte Index (0 = least significant) by shifting right 8*Index bits and masking;
        /// for 0x1234, Index 0 gives 0x34 and Index 1 gives 0x12. The encoders call it with rising
        /// Index, so multi-byte fields go out low byte first.
        /// </summary>
        public byte toByte(UInt16 _var, int Index)
        {
            return (byte)((_var >> (8 * Index)) & 0xff);
        }
        /// <summary>
        /// Reinterprets the signed value's bits as unsigned, so -2 (0xFFFE) gives 0xFE at Index 0
        /// and 0xFF at Index 1.
        /// </summary>
        private byte toByte(Int16 _var, int Index)
        {
            return (toByte((UInt16)_var, Index));
        }
        /// <summary>
        /// Same shift-and-mask as the 16-bit version, for indexes 0 to 3; for 0x12345678, Index 2
        /// gives 0x34.
        /// </summary>
        public byte toByte(UInt32 _var, int Index)
        {
            return (byte)((_var >> (8 * Index)) & 0xffU);
        }
        /// <summary>
        /// The cast keeps the two's-complement bits, so negative values encode as their unsigned
        /// pattern.
        /// </summary>
        private byte toByte(Int32 _var, int Index)
        {
            return (toByte((UInt32)_var, Index));
        }
        /// <summary>
        /// Reads the first two bytes as little-endian: {0x34, 0x12} gives 0x1234. Extra bytes are
        /// ignored, and fewer than two throw IndexOutOfRangeException.
        /// </summary>
        public UInt16 toUInt16(byte[] _bytes)
        {
            UInt16 _var;
            _var = (UInt16)((_bytes[1] << 8) + _bytes[0]);
            return (_var);
        }
        /// <summary>
        /// With the default unchecked arithmetic the cast reinterprets the unsigned bits, so {0xFE,
        /// 0xFF} yields -2.
        /// </summary>
        private Int16 toInt16(byte[] _bytes)
        {
            Int16 _var;
            _var = (Int16)toUInt16(_bytes);
            return (_var);
        }
        /// <summary>
        /// Little-endian four-byte read with byte 0 least significant: {0x78, 0x56, 0x34, 0x12}
        /// gives 0x12345678. Each byte is widened to UInt32 before shifting, so setting bit 31
        /// raises no sign problem.
        /// </summary>
        public UInt32 toUInt32(byte[] _bytes)
        {
            UInt32 _var;
            _var = ((UInt32)_bytes[3] << 24) + ((UInt32)_bytes[2] << 16) + ((UInt32)_bytes[1] << 8) + (_bytes[0]);
            return (_var);
        }
        /// <summary>
        /// Reinterprets the bit pattern, so 0xFFFFFFFF becomes -1; the status decoder uses it for
        /// the signed UTC offset.
        /// </summary>
        private Int32 toInt32(byte[] _bytes)
        {
            Int32 _var;
            _var = (Int32)toUInt32(_bytes);
            return (_var);
        }
        /// <summary>
        /// Builds a string from the leading run of bytes in 0x20..0x7F; the first byte outside that
        /// range, such as a zero pad, ends it. Example: {0x41, 0x42, 0x00, 0x43} gives "AB", and an
        /// empty array gives "".
        /// </summary>
        private string toString(byte[] _byteArray)
        {
            string _string = "";

            foreach (byte b in _byteArray)
            {
                if (b >= 0x20 && b <= 0x7f)
                {
                    _string += (char)b;
                }
                else
                {
                    break;
                }
            }
            return (_string);
        }
        #endregion //#region Primitive data <--> bytes

        /// <summary>
        /// Encodes the system configuration as the fixed fields followed by the configuration name,
        /// padded to FILE_NAME_LENGTH bytes. The fields written below add up to 67 bytes (10
        /// fieldbus, 15 XTP, 2 warm-up, 1 power save, 33 serial, 6 delay), so SYS_CONFIG_LENGTH
        /// must equal that count or the mismatch box appears. Field order here must mirror
        /// ConvertPayloadToSysConfig exactly.
        /// </summary>
        public byte[] ConvertSysConfigToPayload(cConfiguration Config)
        {
            const int _totalsz = Defines.SYS_CONFIG_LENGTH;
            byte[] _bytes = new byte[_totalsz + Defines.FILE_NAME_LENGTH];
            int _n = 0;

            _bytes[_n++] = Config.Fieldbus.CommsConfig;						// 14
            _bytes[_n++] = Config.Fieldbus.ScanRate1s;						// 15
            _bytes[_n++] = Config.Fieldbus.Retries;							// 16
            // 16-bit values go out low byte first, which is the order the decoder's toUInt16
            // expects.
            _bytes[_n++] = toByte(Config.Fieldbus.RxTimeoutMs, 0);			// 17
            _bytes[_n++] = toByte(Config.Fieldbus.RxTimeoutMs, 1);			// 18
            _bytes[_n++] = toByte(Config.Fieldbus.SlaveAddress, 0);			// 19 LSB of Master MODBUS slave address
            _bytes[_n++] = toByte(Config.Fieldbus.SlaveAddress, 1);			// 20 MSB of Master MODBUS slave address
            _bytes[_n++] = Config.Fieldbus.FieldbusMasterProtocol;			// 21
            _bytes[_n++] = toByte(Config.Fieldbus.MasterPort, 0);			// 22 LSB of Master port represented as ASCII characters
            _bytes[_n++] = toByte(Config.Fieldbus.MasterPort, 1);			// 23 MSB of Master port represented as ASCII characters
            _bytes[_n++] = Config.XTP.PrimaryPort;							// 24 XTP/2000 primary port type
            _bytes[_n++] = Config.XTP.BSSecondaryPort;						// 25 XTP/2000 secondary port type
            _bytes[_n++] = Config.XTP.StationAddress;						// 26
            _bytes[_n++] = Config.XTP.SystemAddress;						// 27
            // SlowScanRate takes four bytes, low byte first, and the decoder rebuilds it with
            // toUInt32.
            _bytes[_n++] = toByte(Config.XTP.SlowScanRate, 0);				// 28 LoByte
            _bytes[_n++] = toByte(Config.XTP.SlowScanRate, 1);				// 29 HiByte
            _bytes[_n++] = toByte(Config.XTP.SlowScanRate, 2);				// 30 LoByte
            _bytes[_n++] = toByte(Config.XTP.SlowScanRate, 3);				// 31 HiByte
            _bytes[_n++] = Config.XTP.SlowScanWindow;						// 32
            _bytes[_n++] = toByte(Config.XTP.FastScanWindow, 0);			// 33
            _bytes[_n++] = toByte(Config.XTP.FastScanWindow, 1);			// 34
            _bytes[_n++] = toByte(Config.XTP.FastScanWindow, 2);			// 35
            _bytes[_n++] = toByte(Config.XTP.FastScanWindow, 3);			// 36
            _bytes[_n++] = Config.XTP.FastRetries;							// 37	1..10, 0 means use bs default value
            _bytes[_n++] = Config.XTP.Flags;								// 38	defines store and forward timestamp style
            
            UInt16 _wu_t; // warm_up_time
            // Warm-up time is squeezed into 16 bits: up to 60000 ms it is sent as milliseconds,
            // and above that as 60000 plus whole seconds. Example: 90500 ms gives 60000 + 90.5,
            // truncated by the cast to 60090, which the decoder turns back into 90 * 1000 = 90000
            // ms.
            if( Config.XTP.TransducerWarmUpTime_ms <= 60000d )
            {
                _wu_t = (UInt16)Config.XTP.TransducerWarmUpTime_ms;		// if warm up < 60s, encode directly
            }
            else
            {
                _wu_t = (UInt16) ( 60000d + ((double)Config.XTP.TransducerWarmUpTime_ms)/1000); // if warm up time > 60s, encode as 60k + number of seconds
            }
            _bytes[_n++] = toByte(_wu_t, 0);								// 39
            _bytes[_n++] = toByte(_wu_t, 1);								// 40

            _bytes[_n++] = Config.XTP.PowerSave;							// 41

            // Three serial channels of 11 bytes each, in index order 0, 1, 2, so
            // Config.CommsConfig needs at least three entries.
            for (int channel = 0; channel <= 2; ++channel)
            {
                _bytes[_n++] = toByte(Config.CommsConfig[channel].BaudRate, 0);					// 42	COM1 LoByte
                _bytes[_n++] = toByte(Config.CommsConfig[channel].BaudRate, 1);					// 43	COM1
                _bytes[_n++] = toByte(Config.CommsConfig[channel].BaudRate, 2);					// 44	COM1
                _bytes[_n++] = toByte(Config.CommsConfig[channel].BaudRate, 3);					// 45	COM1 HiByte
                _bytes[_n++] = Config.CommsConfig[channel].Bits;									// 46	COM1 No. of serial data bits
                _bytes[_n++] = Config.CommsConfig[channel].Parity;								// 47	COM1 Serial data parity
                _bytes[_n++] = Config.CommsConfig[channel].StopBits;								// 48	COM1 No. of stop bits
                _bytes[_n++] = Config.CommsConfig[channel].RTS_CTSflowControl;					// 49	COM1 Disabled / Enabled
                _bytes[_n++] = toByte(Config.CommsConfig[channel].CTSdelay, 0);					// 50	COM1 LoByte
                _bytes[_n++] = toByte(Config.CommsConfig[channel].CTSdelay, 1);					// 51	COM1 HiByte
                _bytes[_n++] = Config.CommsConfig[channel].RS485;								// 52	COM1
            }
            // Transmission delays follow all three channel blocks instead of being interleaved
            // with them, two bytes per channel.
            for (int channel = 0; channel <= 2; ++channel)
            {
                _bytes[_n++] = toByte(Config.TransmissionDelay[channel], 0);						// 53	COM1 LoByte Transmission delays in milliseconds
                _bytes[_n++] = toByte(Config.TransmissionDelay[channel], 1);						// 54	COM1 HiByte
            }

            // A mismatch is only reported; the buffer is still filled and returned.
            if (_n != _totalsz)
            {
                MessageBox.Show("ConvertSysConfigToPayload: MSG_SZ mismatch, was " + _n + " expected " + _totalsz);
            }

            // The name starts right after the fixed fields; SerialiseText zero-pads or truncates
            // it to FILE_NAME_LENGTH bytes.
            SerialiseText(_bytes, _totalsz, Config.ConfigName, Defines.FILE_NAME_LENGTH);

            return (_bytes);
        }

        /// <summary>
        /// Decodes a system configuration payload in the order ConvertSysConfigToPayload writes it.
        /// The result goes back through ref: on success Config becomes the decoded object, and on
        /// failure it is replaced by a new blank cConfiguration and false is returned. A payload
        /// shorter than the fixed fields throws IndexOutOfRangeException before any check runs.
        /// </summary>
        public bool ConvertPayloadToSysConfig(ref cConfiguration Config, byte[] Payload)
        {
            bool _isValidPayload = true; //
            // Decoded fields are written into _incoming, which starts as the caller's object.
            cConfiguration _incoming = Config;
            const int _totalsz = Defines.SYS_CONFIG_LENGTH;
            int _n = 0;
            int i = 0;

            _incoming.Fieldbus.CommsConfig          = Payload[_n++];
            _incoming.Fieldbus.ScanRate1s           = Payload[_n++];
            _incoming.Fieldbus.Retries              = Payload[_n++];
            // C# evaluates array initialiser elements left to right, so the first Payload[_n++] is
            // the low byte, matching the encoder's order.
            _incoming.Fieldbus.RxTimeoutMs          = toUInt16(new byte[] { Payload[_n++], Payload[_n++] });
            _incoming.Fieldbus.SlaveAddress         = toUInt16(new byte[] { Payload[_n++], Payload[_n++] });
            _incoming.Fieldbus.FieldbusMasterProtocol = Payload[_n++];
            _incoming.Fieldbus.MasterPort           = toUInt16(new byte[] { Payload[_n++], Payload[_n++] });
            _incoming.XTP.PrimaryPort               = Payload[_n++];
            _incoming.XTP.BSSecondaryPort           = Payload[_n++];
            _incoming.XTP.StationAddress            = Payload[_n++];
            _incoming.XTP.SystemAddress             = Payload[_n++];
            _incoming.XTP.SlowScanRate              = toUInt32(new byte[] { Payload[_n++], Payload[_n++], Payload[_n++], Payload[_n++] });
            _incoming.XTP.SlowScanWindow            = Payload[_n++];
            _incoming.XTP.FastScanWindow            = toUInt32(new byte[] { Payload[_n++], Payload[_n++], Payload[_n++], Payload[_n++] });
            _incoming.XTP.FastRetries               = Payload[_n++];
            _incoming.XTP.Flags                     = Payload[_n++]; // defines store&forward timestamp style
            
            UInt16 _wu_t;
            // Reverses the warm-up encoding: values below 60000 are milliseconds and larger ones
            // are 60000 plus seconds, so 60090 gives 90000 ms.
            _wu_t = toUInt16(new byte[] { Payload[_n++], Payload[_n++] }); // warm_up_time
            if( _wu_t < 60000 )
            {
                _incoming.XTP.TransducerWarmUpTime_ms = _wu_t;
            }
            else
            {
                _incoming.XTP.TransducerWarmUpTime_ms = (_wu_t - 60000) * 1000;
            }

            _incoming.XTP.PowerSave                 = Payload[_n++];
            
            for (i = 0; i <= 2; ++i)
            {
                _incoming.CommsConfig[i].BaudRate               = toUInt32(new byte[] { Payload[_n++], Payload[_n++], Payload[_n++], Payload[_n++] });
                _incoming.CommsConfig[i].Bits                   = Payload[_n++];
                _incoming.CommsConfig[i].Parity                 = Payload[_n++];
                _incoming.CommsConfig[i].StopBits               = Payload[_n++];
                _incoming.CommsConfig[i].RTS_CTSflowControl    = Payload[_n++];
                _incoming.CommsConfig[i].CTSdelay               = toUInt16(new byte[] { Payload[_n++], Payload[_n++] });
                _incoming.CommsConfig[i].RS485                  = Payload[_n++];
            }
            for (i = 0; i <= 2; ++i)
            {
                _incoming.TransmissionDelay[i]                  = toUInt16(new byte[] { Payload[_n++], Payload[_n++] } );
            }
            // Only counts the reads against SYS_CONFIG_LENGTH; Payload.Length is not compared
            // here.
            if (_n != _totalsz)
            {   // missing sz
                _isValidPayload = false;
                MessageBox.Show("ConvertPayloadToSysConfig: MSG_SZ mismatch, was " + _n + " expected " + _totalsz);
            }

            // Name bytes are read only when the payload reaches 117 bytes; a shorter payload
            // leaves ConfigName empty and nothing past the fixed fields is read.
            if( Payload.Length < 117 )
            {   // sys config without config_name
                _incoming.ConfigName = "";
            }
            else
            {
                // Copies the FILE_NAME_LENGTH bytes that follow the fixed fields, continuing the
                // running index.
                byte[] _lname = new byte[Defines.FILE_NAME_LENGTH];
                for (byte _lname_count = 0; _lname_count < Defines.FILE_NAME_LENGTH; _lname_count++)
                {
                    _lname[_lname_count] = Payload[_n++];
                }
                // Clearing byte 49 limits the name to at most 49 characters, since toString stops
                // at the first zero.
                _lname[49] = 0;
                _incoming.ConfigName = toString(_lname);
            }

            // SlowScanRate is accepted from 10 to 86400 inclusive; a value outside that range
            // rejects the whole payload, even when every size check passed.
            if( _incoming.XTP.SlowScanRate < 10u || _incoming.XTP.SlowScanRate > 86400u )
            {
                _isValidPayload = false;
                MessageBox.Show("The incoming configuration failed validation.");
            }

            // Either outcome replaces the caller's reference, so a failed decode never leaves a
            // half-filled configuration behind.
            if (_isValidPayload)
            {   // overwrite the input config with a valid config
                Config = _incoming;
            }
            else
            {   // return a new blank config
                Config = new cConfiguration();
            }

            return (_isValidPayload);
        }

        /// <summary>
        /// Builds the 14-byte message for routing entry Offset: a 4-byte header holding the entry
        /// index low byte first, a state byte and padding, then the route converted to XTP
        /// numbering. Offset must be a valid index into Config.DataRouting.
        /// </summary>
        public byte[] ConvertDataRoutingToPayload(cConfiguration Config, int Offset)
        {   
            const int _totalsz = 14;
            byte[] _bytes = new byte[_totalsz];
            int _n = 0;

            _bytes[_n++] = toByte(Offset, 0);		// 13	least significant byte data entry index
            _bytes[_n++] = toByte(Offset, 1);		// 14	most significant byte data entry index
            // Every entry sent this way carries state 1.
            _bytes[_n++] = 1;						// 15	routing configuration state: 0 = empty and not communicated, 1 = enabled
            _bytes[_n++] = 0;						// 16	padding

            // The entry is rebuilt as a new cDataRouting and converted through prvDUCXtoXTP before
            // any route byte is written.
            cDataRouting _ducxDataRouting = new cDataRouting(Config.DataRouting[Offset]);
            //	convert ducx dataroute to xtp..
            cDataRouting _xtpDataRoute = prvDUCXtoXTP(_ducxDataRouting);

            // PointNo is cast to int and only its low 16 bits are sent.
            _bytes[_n++] = toByte((int)_xtpDataRoute.Source.PointNo, 0);	// 17 Least Significant Byte source point number
            _bytes[_n++] = toByte((int)_xtpDataRoute.Source.PointNo, 1);	// 18 Most Significant Byte source point number
            _bytes[_n++] = _xtpDataRoute.Source.Address;			// 19 Source unit routing address 0-9
            _bytes[_n++] = _xtpDataRoute.Source.Type;				// 20 Source point type (byte) - section 3.5.3 of the XTP Developers Guide v1.04
            _bytes[_n++] = toByte((int)_xtpDataRoute.Dest.PointNo, 0);	// 21 Least Significant Byte destination point number
            _bytes[_n++] = toByte((int)_xtpDataRoute.Dest.PointNo, 1);	// 22 Most Significant Byte destination point number
            _bytes[_n++] = _xtpDataRoute.Dest.Address;				// 23 Destination unit routing address 0-9
            _bytes[_n++] = _xtpDataRoute.Dest.Type;					// 24 Destination point type (byte) - section 3.5.3 of the XTP Developers Guide v1.04
            _bytes[_n++] = _xtpDataRoute.Quantity;					// 25 Number of points to route 0..14
            _bytes[_n++] = 0;										// 26 padding

            // The 4 header bytes and 10 route bytes fill exactly 14, so this only reports when
            // fields are added or removed.
            if (_n != _totalsz)
            {
                MessageBox.Show("ConvertDataRoutingToPayload: MSG_SZ mismatch, was " + _n + " expected " + _totalsz);
            }

            return (_bytes);
        }

        /// <summary>
        /// Decodes one routing-entry reply and stores it at Offset in Config.DataRouting, or
        /// records the entry count when the first two bytes are both 0xFF. Entry data starts at
        /// byte 4, matching ConvertDataRoutingToPayload. Nothing is stored when prvXTPtoDUCX cannot
        /// map the types, so any earlier entry at Offset is kept.
        /// </summary>
        public void ConvertPayloadToDataRouting(cConfiguration Config, byte[] Payload, UInt16 Offset)
        {
            const int _totalsz = 14;
            int _n = 4;

            if (Payload[0] == 0xFF && Payload[1] == 0xFF)
            {	//	special case..record number of entries..
                // In this form bytes 2 and 3 carry the count, low byte first, in place of a route.
                Config.NoEntries = toUInt16(new byte[] { Payload[2], Payload[3] });
            }
            else
            {
                cDataRouting _xtpDataRoute = new cDataRouting();
                int _xtpPoint;
                // Point numbers are rebuilt as low + high * 256; bytes {0x10, 0x02} give 0x0210 =
                // 528.
                _xtpPoint = Payload[_n++];
                _xtpPoint += Payload[_n++] * 256;
                _xtpDataRoute.Source.PointNo = _xtpPoint;
                _xtpDataRoute.Source.Address = Payload[_n++];
                _xtpDataRoute.Source.Type = Payload[_n++];

                _xtpPoint = Payload[_n++];
                _xtpPoint += Payload[_n++] * 256;
                _xtpDataRoute.Dest.PointNo = _xtpPoint;
                _xtpDataRoute.Dest.Address = Payload[_n++];
                _xtpDataRoute.Dest.Type = Payload[_n++];

                _xtpDataRoute.Quantity = Payload[_n++];
                // Skips the padding byte so _n ends at 14.
                _n++;
                if (_n != _totalsz)
                {
                    MessageBox.Show("ConvertPayloadToDataRouting: MSG_SZ mismatch, was " + _n + " expected " + _totalsz);
                }
                else
                {
                    cDataRouting DucxDataRoute = prvXTPtoDUCX(_xtpDataRoute);
                    // prvXTPtoDUCX signals an unmapped source or destination by setting
                    // Source.Type to 255.
                    if (DucxDataRoute.Source.Type == 255)
                    {   // data error..entry is not stored
                    }
                    else
                    {
                        Config.DataRouting[Offset] = DucxDataRoute;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a DUCX-form route to XTP form through DataRoutingParameters.LookUp indexed by the
        /// DUCX type, so both the source and destination types must be valid indexes into that
        /// table. Only point numbers and types are set below; every other field comes from the
        /// cDataRouting constructor applied to the input.
        /// </summary>
        private cDataRouting prvDUCXtoXTP( cDataRouting DUCXdataRouting )
        {
            cDataRouting XTPdataRouting = new cDataRouting(DUCXdataRouting);

            // convert and copy source type..
            if( DataRoutingParameters.LookUp[ DUCXdataRouting.Source.Type ].Parameter )
            {	// if this is a parameter type then the source point is really a 32 bit float..
                // For parameter types the point values are floats and are sent in the 16-bit form
                // that ConvertFloatToFloat16 produces.
                XTPdataRouting.Source.PointNo = DUCXdataRouting.Source.ConvertFloatToFloat16();
                XTPdataRouting.Dest.PointNo = DUCXdataRouting.Dest.ConvertFloatToFloat16();
            }
            else
            {
                //	if just one single source then route from the first one only..
                if( DataRoutingParameters.LookUp[DUCXdataRouting.Source.Type].QuantityMax == 1 )
                {
                    // Single-point types always send the type's first XTP point, whatever DUCX
                    // point was chosen.
                    XTPdataRouting.Source.PointNo = DataRoutingParameters.LookUp[ DUCXdataRouting.Source.Type ].FirstXTP;
                }
                else
                {
                    //	we need to adjust this from DUCX relative form (where first point is 0 and last is QtyMax - 1)
                    //	to the XTP absolute form (where DigitalP1 type starts at point 0, say, and last point is QtyMax)
                    XTPdataRouting.Source.PointNo = DUCXdataRouting.Source.PointNo + ( DataRoutingParameters.LookUp[ DUCXdataRouting.Source.Type ].FirstXTP - 1);
                }
            }
            // The type is converted last, after PointNo has been worked out from the original DUCX
            // type. For multi-point types the shift above adds FirstXTP - 1: with FirstXTP 5, DUCX
            // point 2 becomes XTP point 6.
            XTPdataRouting.Source.Type = DataRoutingParameters.LookUp[ DUCXdataRouting.Source.Type ].XTPtype;

            // convert and copy destination type..
            if( DataRoutingParameters.LookUp[ DUCXdataRouting.Dest.Type ].QuantityMax == 1 )
            {
                //	if just one single source then route from the first one only..
                XTPdataRouting.Dest.PointNo = DataRoutingParameters.LookUp[ DUCXdataRouting.Dest.Type ].FirstXTP;
            }
            else
            {
                //	we need to adjust this from DUCX relative form (where first point is 0 and last is QtyMax - 1)
                //	to the XTP absolute form (where DigitalP1 type starts at point 0, say, and last point is QtyMax)
                XTPdataRouting.Dest.PointNo = DUCXdataRouting.Dest.PointNo + ( DataRoutingParameters.LookUp[ DUCXdataRouting.Dest.Type ].FirstXTP - 1);
            }

            // Destination conversion mirrors the source, and multi-point destinations get the same
            // shift, so with FirstXTP 5 point 0 becomes 4.
            XTPdataRouting.Dest.Type = DataRoutingParameters.LookUp[ DUCXdataRouting.Dest.Type ].XTPtype;

            return( XTPdataRouting );
        }

        /// <summary>
        /// Maps an XTP-form route back to DUCX form by searching DataRoutingParameters.LookUp for
        /// entries whose XTPtype matches, once for the source and once for the destination. Several
        /// table entries can share an XTP type, so an entry that fails the range or exception
        /// checks is skipped with continue and the search goes on. The DUCX type becomes the table
        /// index of the first accepted entry, and 255 in Source.Type marks a route that could not
        /// be mapped.
        /// </summary>
        private cDataRouting prvXTPtoDUCX( cDataRouting XTPdataRouting )
        {
            // A byte index reused by both searches and read after each loop to give the DUCX type.
            byte InternalIndex;
            cDataRouting DucxDataRoute = new cDataRouting(XTPdataRouting);

            bool SourceFound = false;
            bool DestinationFound = false;

            // After a break, InternalIndex still holds the index of the matching entry.
            for( InternalIndex = 0; InternalIndex < DataRoutingParameters.LookUp.Count; InternalIndex++ )
            {
                if (XTPdataRouting.Source.Type == DataRoutingParameters.LookUp[InternalIndex].XTPtype)
                {   // found the source point type..

                    // Matching is by TypeLabel text, so renaming that label in the table changes
                    // which routes are accepted.
                    if( ( DataRoutingParameters.LookUp[InternalIndex].TypeLabel == "Analogue Exception" ) && 
                        ( XTPdataRouting.Dest.Type < 2 ) )
                        continue;	//	analogue exceptions cannot be routed to local alalogue or digital outputs directly
                
                    if( !DataRoutingParameters.LookUp[InternalIndex].Parameter )
                    {	// only do point based arithmetic if the type is not a parameter type
                        //	make sure the point is in range..
                        if( XTPdataRouting.Source.PointNo < DataRoutingParameters.LookUp[InternalIndex].FirstXTP )
                            continue;
                        // Accepts points from FirstXTP to FirstXTP + PointMax inclusive; with
                        // FirstXTP 5 and PointMax 8, points 5 to 13 pass.
                        if( XTPdataRouting.Source.PointNo > ( DataRoutingParameters.LookUp[InternalIndex].FirstXTP + DataRoutingParameters.LookUp[InternalIndex].PointMax ) )
                            continue;

                        //	if this type is only one point drop out now..
                        if( DataRoutingParameters.LookUp[ InternalIndex ].QuantityMax == 1 )
                        {	//	only equals are allowed..
                            // A single-point type must match FirstXTP exactly and becomes DUCX
                            // point 0.
                            if ( XTPdataRouting.Source.PointNo == DataRoutingParameters.LookUp[InternalIndex].FirstXTP )
                                DucxDataRoute.Source.PointNo = 0;
                            else
                                continue;
                        }
                        else
                        {	// move to 0 to n index..
                            // Undoes the encoder's shift: XTP point 6 with FirstXTP 5 becomes 6 -
                            // 4 = 2.
                            DucxDataRoute.Source.PointNo -= ( DataRoutingParameters.LookUp[InternalIndex].FirstXTP - 1 );
                        }
                    }
                    // Parameter types skip the range checks and are accepted on the first XTPtype
                    // match.
                    SourceFound = true;
                    //	convert type..
                    DucxDataRoute.Source.Type = InternalIndex;
                    break;	// found something..
                }
            }

            // A found source's PointNo is then passed through ConvertFloat16ToFloat, whichever
            // kind of type matched.
            if( SourceFound )
            {
                DucxDataRoute.Source.Type = InternalIndex;
                DucxDataRoute.Source.PointNo = DucxDataRoute.Source.ConvertFloat16ToFloat();
            }
            else
            {	//	configuration not found..
                // A value of 255 tells ConvertPayloadToDataRouting to discard the entry.
                DucxDataRoute.Source.Type = 255;
            }
            
            //	search for destination..
            for( InternalIndex = 0; InternalIndex < DataRoutingParameters.LookUp.Count; InternalIndex++ )
            {
                if (XTPdataRouting.Dest.Type == DataRoutingParameters.LookUp[InternalIndex].XTPtype)
                {   // found the destination point type..

                    //	make sure the point is in range..
                    if( XTPdataRouting.Dest.PointNo < DataRoutingParameters.LookUp[InternalIndex].FirstXTP )
                        continue;
                    // Same inclusive range check as for the source.
                    if( XTPdataRouting.Dest.PointNo > ( DataRoutingParameters.LookUp[InternalIndex].FirstXTP + DataRoutingParameters.LookUp[InternalIndex].PointMax ) )
                        continue;

                    //	if this type is only one point drop out now..
                    if( DataRoutingParameters.LookUp[ InternalIndex ].QuantityMax == 1 )
                    {
                        // Unlike the source search, a single-point destination need not equal
                        // FirstXTP; any in-range point becomes 0.
                        DucxDataRoute.Dest.PointNo = 0;
                    }
                    else
                    {	// move to 0 to n index..
                        DucxDataRoute.Dest.PointNo -= ( DataRoutingParameters.LookUp[InternalIndex].FirstXTP - 1 );
                    }
                    DestinationFound = true;
                    //	convert type..
                    DucxDataRoute.Dest.Type = InternalIndex;
                    break;	// found something..
                }
            }

            if( DestinationFound )
            {
                DucxDataRoute.Dest.Type = InternalIndex;
                DucxDataRoute.Dest.PointNo = DucxDataRoute.Dest.ConvertFloat16ToFloat();
            }
            else
            {	//	configuration not found..mark the whole route as invalid
                // A missing destination is recorded in Source.Type because that is the one field
                // the caller checks.
                DucxDataRoute.Source.Type = 255;
            }

            // power failed to power restored fix..due to statemachine flaw in XTP..
            switch (DucxDataRoute.Source.Type )
			{
                // These remaps work on the DUCX type indexes after both searches; when the source
                // was not found Source.Type is 255 and neither case applies.
                case 15:
                    // Source type 15 with destination type 13 is moved to destination type 14 when
                    // the point is below LookUp[14].PointMax.
                    if ((DucxDataRoute.Dest.Type == 13) && (DucxDataRoute.Dest.PointNo < DataRoutingParameters.LookUp[14].PointMax))
                        DucxDataRoute.Dest.Type = 14;
                    break;
                // Source type 33 routed to destination type 12 or 13 becomes source type 34; other
                // destinations keep 33.
                case 33:
                    switch( DucxDataRoute.Dest.Type )
                    {
                        case 12:
                        case 13:
                            DucxDataRoute.Source.Type = 34;
                            break;
                    }
                    break;
                default:break;
			}

            return( DucxDataRoute );
        }

        /// <summary>
        /// Writes String into Buffer from index i for exactly Length bytes, truncating a longer
        /// string and zero-padding a shorter or null one. Each char is cast to byte, so only its
        /// low 8 bits are kept. Buffer must hold i + Length bytes, and the same array is returned.
        /// Example: "AB" with Length 4 writes 0x41, 0x42, 0, 0.
        /// </summary>
        public byte[] SerialiseText(byte[] Buffer, int i, string String, int Length)
        {
            for (int _name_count = 0; _name_count < Length; _name_count++)
            {
                if( String != null && _name_count < String.Length )
                {   // unpadded
                    Buffer[i++] = (byte)String[_name_count];
                }
                else
                {   // padded
                    Buffer[i++] = 0;
                }
            }
            return (Buffer);
        }

        /// <summary>
        /// Reads DRT_TEXT_LENGTH bytes of description text for routing entry _offset, starting at
        /// byte 4, and stores its leading printable part. The size check expects 4 +
        /// DRT_TEXT_LENGTH to equal 84.
        /// </summary>
        public void SerialDataRoutingTextToConfig(cConfiguration Config, byte[] Payload, ushort _offset)
        {
            const int _totalsz = 84;
            byte[] _dataRouteText = new byte[Defines.DRT_TEXT_LENGTH];
            int n = 4;
            
            for (int k = 0; k < Defines.DRT_TEXT_LENGTH; k++)
            { // 5..84
                _dataRouteText[k] = Payload[n++];
            }
            // The text ends at the first byte outside 0x20..0x7F, so trailing zero padding is
            // dropped.
            Config.DataRouting[_offset].Description = toString(_dataRouteText);

            if (n != _totalsz)
            {
                MessageBox.Show("SerialDataRoutingTextToConfig: MSG_SZ mismatch, was " + n + " expected " + _totalsz);
            }
        }

        /// <summary>
        /// Copies COMMS_BLOCKS bytes one for one from the payload into Config.CommsRouting at the
        /// same indexes; Payload and CommsRouting must each hold that many bytes.
        /// </summary>
        public void ConvertPayloadToConfig_CommsRouting(cConfiguration Config, byte[] Payload)
        {
            const int _totalsz = Defines.COMMS_BLOCKS;   // 5 + 30 x 8 usb + 4 (x3) serial port
            int _n=0;
            for( _n = 0; _n < _totalsz; ++_n )
            {
                Config.CommsRouting[_n] = Payload[_n];
            }

            if (_n != _totalsz)
            {
                MessageBox.Show("ConvertPayloadToConfig_CommsRouting: MSG_SZ mismatch, was " + _n + " expected " + _totalsz);
            }
        }
        /// <summary>
        /// Inverse of ConvertPayloadToConfig_CommsRouting: copies COMMS_BLOCKS bytes of
        /// Config.CommsRouting, in the same order, into a new array of that size.
        /// </summary>
        public byte[] ConvertConfig_CommsRoutingToPayload(cConfiguration Config) 
        {   
            const int _totalsz = Defines.COMMS_BLOCKS;   // 5 + 30 x 8 usb + 4 (x3) serial port
            byte[] _bytes = new byte[_totalsz];
            int _n = 0;
            for( _n = 0; _n < _totalsz; ++_n )
            {
                _bytes[_n] = Config.CommsRouting[_n];
            }

            if (_n != _totalsz)
            {
                MessageBox.Show("ConvertConfig_CommsRoutingToPayload: MSG_SZ mismatch, was " + _n + " expected " + _totalsz);
            }

            return (_bytes);
        }

        /// <summary>
        /// Decodes one of two status layouts chosen by _isStatus: the 17-byte full form (product,
        /// version, bank, UTC time, signed UTC offset, flash size, PSU type, two interface bytes)
        /// or the 6-byte short form without bank, time, offset and flash size. Config.DUCXstatus is
        /// set to the decoded object on success or to a new cDUCXstatus on failure.
        /// </summary>
        public bool ConvertPayloadToDUCXstatus(ref cConfiguration Config, byte[] Payload, bool _isStatus)
        {
            bool _isValidPayload = true; // if payload cant be validated dont change config and return false
            cDUCXstatus _incoming = new cDUCXstatus();
            const int _vstatus = 17;
            const int _vstatus1001 = 6;
            int _n;
            int _totalsz;
            
            if (_isStatus)
            {
                _totalsz = _vstatus;
            }
            else
            {
                _totalsz = _vstatus1001;
            }

            _n = 0;

            _incoming.ProductID = Payload[_n++];
            // The version is two bytes, low byte first; the SMS number methods later compare this
            // value with cFirmwareVersion.ToUInt results.
            _incoming.TargetVersionNo = toUInt16(new byte[]{ Payload[_n++], Payload[_n++] });
            if (_isStatus)
            {
                _incoming.CurrentBank = Payload[_n++];
                _incoming.UtcTime = toUInt32( new byte[] { Payload[_n++], Payload[_n++], Payload[_n++], Payload[_n++] } );
                // The offset is read with toInt32 so that a negative offset keeps its sign.
                _incoming.UtcOffset = toInt32( new byte[] { Payload[_n++], Payload[_n++], Payload[_n++], Payload[_n++] } );
                _incoming.FlashSize = toUInt16( new byte[] { Payload[_n++], Payload[_n++] });
                _incoming.PsuType = Payload[_n++];
                _incoming.CommsInterface[0] = Payload[_n++];
                _incoming.CommsInterface[1] = Payload[_n++];
            }
            else
            {
                _incoming.PsuType = Payload[_n++];
                _incoming.CommsInterface[0] = Payload[_n++];
                _incoming.CommsInterface[1] = Payload[_n++];
            }

            // Counts reads against the layout size; extra trailing bytes in Payload go undetected.
            if (_n != _totalsz)
            {   // missing sz
                _isValidPayload = false;
                MessageBox.Show("DucxStatusToConfig1001: MSG_SZ mismatch, was " + _n + " expected " + _totalsz);
            }
            else
            {
                _isValidPayload = true;
            }
            if (_isValidPayload)
            {
                Config.DUCXstatus = _incoming;
            }

            if (!_isValidPayload)
            {   // error correction
                Config.DUCXstatus = new cDUCXstatus();
            }
            return (_isValidPayload);
        }

        #region Ipaddress table, port params, default mobile numbers
        /// <summary>
        /// Encodes entries _startAddress to _startAddress + _noEntries - 1 of the IP table behind a
        /// 4-byte header that carries start and count, low byte first. Each address is written most
        /// significant byte first, unlike the header. Example: start 2 and count 3 give a 16-byte
        /// array holding entries 2, 3 and 4.
        /// </summary>
        public byte[] ConvertConfig_IPaddressTableToPayload(cConfiguration Config, UInt16 _startAddress, UInt16 _noEntries)
        {
            byte[] _noPayload = new byte[] { 0 }; // used to signal error in construction
            const int _payloadHeaderSize = 4;
            int _payloadDataSize = _noEntries * 4; // each IP entry is 4B
            int _totalsz = _payloadHeaderSize + _payloadDataSize;
            // The array is sized before the range check, so an out-of-range request still returns
            // an all-zero array of this size.
            byte[] _bytes = new byte[_totalsz]; // n bytes to be returned..
            int _n = 0;
            UInt16 _k = 0;
            UInt32[] _ipaddress = Config.IPaddressTable.IPlist;

            // The sum is computed as int, so large UInt16 values cannot wrap past the check.
            if( (_startAddress + _noEntries) <= Defines.IP_MAX_ENTRIES ) // dont try to access unallocated area of the table
            {
                _bytes[_n++] = toByte(_startAddress, 0);	// lsB node address
                _bytes[_n++] = toByte(_startAddress, 1);	// msB node address
                _bytes[_n++] = toByte(_noEntries, 0);	// no. entries requested here, not alloc.
                _bytes[_n++] = toByte(_noEntries, 1);	// mSB

                _k = _startAddress;
                while (_k < (_startAddress + _noEntries))
                {   // 5..8
                    // Reversed byte order: 0x12345678 goes out as 0x12, 0x34, 0x56, 0x78.
                    _bytes[_n++] = toByte(_ipaddress[_k], 3);		// msB
                    _bytes[_n++] = toByte(_ipaddress[_k], 2);
                    _bytes[_n++] = toByte(_ipaddress[_k], 1);
                    _bytes[_n++] = toByte(_ipaddress[_k], 0);		// lsB
                    ++_k;
                }

                if( _n > _totalsz )
                {   // too many
                    MessageBox.Show("ConvertConfig_IPaddressTableToPayload: MSG_SZ mismatch, was " + _n + " expected " + _totalsz);
                }
            }
            else
            {
                MessageBox.Show("ConvertConfig_IPaddressTableToPayload: Invalid start address and/or no. of entries.");
            }

            return (_bytes);
        }

        /// <summary>
        /// Stores IP entries from a reply laid out as ConvertConfig_IPaddressTableToPayload writes
        /// it. An empty payload returns true and changes nothing. The table is updated only when
        /// the range fits IP_MAX_ENTRIES and the length is exactly 4 + 4 * count; otherwise false
        /// is returned and no entry is written.
        /// </summary>
        public bool ConvertPayloadToConfig_IPaddressTable(ref cConfiguration Config, byte[] Payload) // data is the child creators payload as sent by the DUCX, allocated approp.
        {
            bool _isValidPayload = true;
            IPaddressTable _incoming = Config.IPaddressTable;
            const int _payloadHeaderSize = 4; // 2 words, address and no.
            int _n = 0;
            UInt16 _k = 0;
            UInt16 _startAddress = 0;
            UInt16 _noEntries = 0;
            int _payloadDataSize = 0;

            if (Payload.Length != 0) // if we have some response data
            {
                _startAddress = toUInt16(new byte[2] { Payload[_n++], Payload[_n++] });
                _noEntries = toUInt16(new byte[2] { Payload[_n++], Payload[_n++] });

                if( (_startAddress + _noEntries) <= Defines.IP_MAX_ENTRIES ) // dont try to access unallocated area of the table
                {
                    _payloadDataSize = _noEntries * 4;

                    // Example: a count of 2 needs exactly 4 + 8 = 12 bytes.
                    if (Payload.Length == _payloadHeaderSize + _payloadDataSize)
                    {
                        _k = _startAddress;
                        while (_k < (_startAddress + _noEntries))
                        {   // 5..8, msB first
                            // Incoming bytes come most significant first, so they are placed in
                            // reverse before the little-endian toUInt32: 0x12, 0x34, 0x56, 0x78
                            // becomes 0x12345678.
                            byte[] _ip = new byte[4];
                            _ip[3] = Payload[_n++];
                            _ip[2] = Payload[_n++];
                            _ip[1] = Payload[_n++];
                            _ip[0] = Payload[_n++];
                            // Entries outside the received range keep their previous values.
                            _incoming.IPlist[_k] = toUInt32(_ip);
                            ++_k;
                        }

                        Config.IPaddressTable = _incoming;
                    }
                    else
                    {   // wrong payload size
                        _isValidPayload = false;
                    }
                }
                else
                {   // start + no > total supported
                    _isValidPayload = false;
                }
            }

            return (_isValidPayload);
        }

        /// <summary>
        /// Decodes two port-parameter blocks, each holding APN, user name and password text of
        /// fixed lengths followed by 16 bytes of address, mask, gateway, channel, cable and gain
        /// settings. The payload must be exactly two blocks long. On any failure both PortParams
        /// entries are reset to new cPortParams, port 0 included even if it had already been
        /// decoded.
        /// </summary>
        public bool ConvertPayloadToConfig_PortParameters(ref cConfiguration Config, byte[] Payload)
        {
            bool _isValidPayload = true; // used to hold continue status of validation
            
            const int _apnTextSize = Defines.APN_MAX_LEN;
            const int _userNameTextSize = Defines.USERNAME_MAX_LEN;
            const int _passwordTextSize = Defines.PASSWORD_MAX_LEN;
            const int _ipAddressSize = 4;
            const int _subnetMaskSize = 4;
            const int _defaultGatewaySize = 4;
            const int _channelSize = 1;
            const int _cableLengthSize = 1;
            const int _cableTypeSize = 1;
            const int _aerialGainSize = 1;

            const int _singleMessageSize = (_apnTextSize + _userNameTextSize + _passwordTextSize +
                                    (_ipAddressSize + _subnetMaskSize + _defaultGatewaySize) +
                                    (_channelSize + _cableLengthSize + _cableTypeSize + _aerialGainSize)); // bytes

            if (Payload.Length == (_singleMessageSize * 2))
            {   // validated length against single msg length, process..

                // Port 0 is decoded first, and port 1 only when port 0 succeeded.
                if (SinglePayloadToConfig_PortParameter(ref Config, 0, Payload, 0, _singleMessageSize))
                {
                    if (!SinglePayloadToConfig_PortParameter(ref Config, 1, Payload, 1, _singleMessageSize))
                    {
                        _isValidPayload = false;
                    }
                }
                else
                {
                    _isValidPayload = false;
                }
            }
            else
            {   // incorrect message length
                _isValidPayload = false;
            }

            if (!_isValidPayload)
            {   // on error put back a blank cportparam..
                for (int k = 0; k < 2; k++)
                {
                    Config.PortParams[k] = new cPortParams();
                }
            }
            return (_isValidPayload);
        }

        /// <summary>
        /// Decodes block _comPortOffset from Payload starting at _comPortOffset * _msgSize, and
        /// writes a new cPortParams into Config.PortParams at that index.
        /// </summary>
        private bool SinglePayloadToConfig_PortParameter(ref cConfiguration Config, int _comPortOffset, byte[] Payload, int _offset, int _msgSize)
        {
            const int _apnTextSize = Defines.APN_MAX_LEN;
            const int _userNameTextSize = Defines.USERNAME_MAX_LEN;
            const int _passwordTextSize = Defines.PASSWORD_MAX_LEN;

            bool _isValidPayload = true; // used to hold continue status of validation
            cPortParams _incoming = new cPortParams();
            int _n = _comPortOffset * _msgSize; // either 0x6a or 0x00
            byte[] _apnText = new byte[_apnTextSize];
            byte[] _userNameText = new byte[_userNameTextSize];
            byte[] _passwordText = new byte[_passwordTextSize];

            int zi;
            for (zi = 0; zi < _apnTextSize; zi++)
            {
                _apnText[zi] = Payload[_n++];
            }
            // Each text field is cut at its first non-printable byte, so zero padding is dropped.
            _incoming.APN = toString(_apnText);
            for (zi = 0; zi < _userNameTextSize; zi++)
            {
                _userNameText[zi] = Payload[_n++];
            }
            _incoming.UserName = toString(_userNameText);
            for (zi = 0; zi < _passwordTextSize; zi++)
            {
                _passwordText[zi] = Payload[_n++];
            }
            _incoming.Password = toString(_passwordText);

            // Network addresses arrive most significant byte first and are stored with that byte
            // at index 3.
            _incoming.IpAddress[3]      = Payload[_n++]; // copy the port settings accross
            _incoming.IpAddress[2]      = Payload[_n++];
            _incoming.IpAddress[1]      = Payload[_n++];
            _incoming.IpAddress[0]      = Payload[_n++];
            _incoming.SubnetMask[3]     = Payload[_n++];
            _incoming.SubnetMask[2]     = Payload[_n++];
            _incoming.SubnetMask[1]     = Payload[_n++];
            _incoming.SubnetMask[0]     = Payload[_n++];
            _incoming.DefaultGateway[3] = Payload[_n++];
            _incoming.DefaultGateway[2] = Payload[_n++];
            _incoming.DefaultGateway[1] = Payload[_n++];
            _incoming.DefaultGateway[0] = Payload[_n++];
            _incoming.Channel           = Payload[_n++];
            _incoming.CableLength       = Payload[_n++];
            _incoming.CableType         = Payload[_n++];
            // The gain byte is reinterpreted as signed, so 0xFE becomes -2.
            _incoming.AerialGain        = (sbyte)Payload[_n++];
            Config.PortParams[_comPortOffset] = _incoming;
            return (_isValidPayload);
        }

        /// <summary>
        /// Encodes both port-parameter blocks into one array, port 0 first, in the layout the
        /// decoder reads. If either block fails its length checks a single-byte array is returned
        /// in its place.
        /// </summary>
        public byte[] ConvertConfig_PortParametersToPayload(cConfiguration Config)
        {
            const int _apnTextSize = Defines.APN_MAX_LEN;
            const int _userNameTextSize = Defines.USERNAME_MAX_LEN;
            const int _passwordTextSize = Defines.PASSWORD_MAX_LEN;
            // Text lengths plus 12 address bytes plus 4 one-byte settings, the same total the
            // decoder derives.
            const int _singleMessageSize = (_apnTextSize + _userNameTextSize + _passwordTextSize + (4*3) + 4); // bytes
            
            byte[] _bytes = new byte[2 * _singleMessageSize]; 

            if( SingleConfig_PortParameterToPayload( Config, 0, ref _bytes, 0, _singleMessageSize ) )
            {
                if( !SingleConfig_PortParameterToPayload( Config, 1, ref _bytes, 1, _singleMessageSize ) )
                {
                    _bytes = new byte[1];
                }
            }
            else
            {
                _bytes = new byte[1];
            }

            return (_bytes);
        }

        /// <summary>
        /// Writes block _comPortOffset at _comPortOffset * _msgSize of the shared array. Each text
        /// array must already be exactly its maximum length; a text of any other length is not
        /// written and false is returned, which makes the caller discard the whole array.
        /// </summary>
        private bool SingleConfig_PortParameterToPayload(cConfiguration Config, int _comPortOffset, ref byte[] Payload, int _offset, int _msgSize)
        { // _comPortOffset * _msgSize gives 0 or sizeof(message) for port 0 and port 1 respectively
            bool _isValidPayload = true;
            int _n = _comPortOffset * _msgSize;

            byte[] _apnText      = Config.PortParams[_comPortOffset].ApnBytes;
            byte[] _userNameText = Config.PortParams[_comPortOffset].UserNameBytes;
            byte[] _passwordText = Config.PortParams[_comPortOffset].PasswordBytes;

            int zi;

            if( _apnText.Length == Defines.APN_MAX_LEN )
            {
                for (zi = 0; zi < _apnText.Length; zi++)
                {
                    Payload[_n++] = _apnText[zi];
                }
            }
            else
            {
                _isValidPayload = false;
            }

            if( _userNameText.Length == Defines.USERNAME_MAX_LEN )
            {
                for (zi = 0; zi < _userNameText.Length; zi++)
                {
                    Payload[_n++] = _userNameText[zi];
                }
            }
            else
            {
                _isValidPayload = false;
            }

            if( _passwordText.Length == Defines.PASSWORD_MAX_LEN )
            {
                for (zi = 0; zi < _passwordText.Length; zi++)
                {
                    Payload[_n++] = _passwordText[zi];
                }
            }
            else
            {
                _isValidPayload = false;
            }

            // Most significant address byte first, mirroring the decoder.
            Payload[_n++] = Config.PortParams[_comPortOffset].IpAddress[3];
            Payload[_n++] = Config.PortParams[_comPortOffset].IpAddress[2];
            Payload[_n++] = Config.PortParams[_comPortOffset].IpAddress[1];
            Payload[_n++] = Config.PortParams[_comPortOffset].IpAddress[0];
            Payload[_n++] = Config.PortParams[_comPortOffset].SubnetMask[3];
            Payload[_n++] = Config.PortParams[_comPortOffset].SubnetMask[2];
            Payload[_n++] = Config.PortParams[_comPortOffset].SubnetMask[1];
            Payload[_n++] = Config.PortParams[_comPortOffset].SubnetMask[0];
            Payload[_n++] = Config.PortParams[_comPortOffset].DefaultGateway[3];
            Payload[_n++] = Config.PortParams[_comPortOffset].DefaultGateway[2];
            Payload[_n++] = Config.PortParams[_comPortOffset].DefaultGateway[1];
            Payload[_n++] = Config.PortParams[_comPortOffset].DefaultGateway[0];
            Payload[_n++] = Config.PortParams[_comPortOffset].Channel;
            Payload[_n++] = Config.PortParams[_comPortOffset].CableLength;
            Payload[_n++] = Config.PortParams[_comPortOffset].CableType;
            // The signed gain is written as its two's-complement byte, so -2 becomes 0xFE.
            Payload[_n++] = (byte)Config.PortParams[_comPortOffset].AerialGain;

            return (_isValidPayload);
        }
        #endregion
        
        #region Mobile phone number table
        /// <summary>
        /// Replaces the SMS number table from a payload of fixed-width slots, relying on
        /// Config.DUCXstatus already holding the device version, as ConvertPayloadToDUCXstatus sets
        /// it. Below version 1.0.0 nothing happens and true is returned; from 1.0.18 there are
        /// MAX_SMS_NUMBERS slots, and MAX_SMS_NUMBERS_V1_0_17 for older versions. If the payload
        /// length is not slots times MAX_SMS_DIGITS, the table is replaced by an empty one.
        /// </summary>
        public bool ConvertPayloadToSMSnumbers(ref cConfiguration Config, byte[] Payload) // data is the child creators payload as sent by the DUCX, allocated approp.
        {
            bool isValidPayload = true;

            if (Config.DUCXstatus.TargetVersionNo >= cFirmwareVersion.ToUInt(1, 0, 0))
            {
                // first set up which firmware version..
                int maxTbNumbers;
                if (Config.DUCXstatus.TargetVersionNo >= cFirmwareVersion.ToUInt(1, 0, 18))
                {
                    maxTbNumbers = SMStextNumberTable.MAX_SMS_NUMBERS;
                }
                else
                {
                    maxTbNumbers = SMStextNumberTable.MAX_SMS_NUMBERS_V1_0_17;
                }

                SMStextNumberTable _incoming = new SMStextNumberTable();
                int _incomingSz = maxTbNumbers * SMStextNumberTable.MAX_SMS_DIGITS;
                byte[] _temp = new byte[SMStextNumberTable.MAX_SMS_DIGITS];
                string _numberOut = "";

                if (Payload.Length == _incomingSz)
                {
                    // Each slot is MAX_SMS_DIGITS bytes, and Index / MAX_SMS_DIGITS is kept as the
                    // table position, so empty slots leave gaps instead of shifting later numbers.
                    for (int Index = 0; Index < Payload.Length; Index += SMStextNumberTable.MAX_SMS_DIGITS)
                    {
                        Array.Clear(_temp, 0, _temp.Length);
                        _numberOut = "";
                        Buffer.BlockCopy(Payload, Index, _temp, 0, SMStextNumberTable.MAX_SMS_DIGITS);
                        // A slot whose first byte is zero yields an empty string and is skipped.
                        _numberOut = toString(_temp);
                        if (_numberOut.Length != 0)
                        {
                            // A rejected number stops decoding and empties the whole table.
                            if (!_incoming.SetSMSnumber(Index / SMStextNumberTable.MAX_SMS_DIGITS, _numberOut))
                            {   // failed to fit in the data structure
                                isValidPayload = false;
                                break;
                            }
                        }
                    }
                }
                else
                {   // incoming length invalid vs expected
                    isValidPayload = false;
                }

                if (isValidPayload)
                {
                    Config.SMSnumberTable = _incoming;
                }
                else
                {
                    Config.SMSnumberTable = new SMStextNumberTable();
                }
            }

            return (isValidPayload);
        }

        /// <summary>
        /// Encodes the SMS number table as fixed-width slots and pads with all-zero slots up to the
        /// slot count for the device version. Below version 1.0.0 a one-byte zero array is
        /// returned.
        /// </summary>
        public byte[] ConvertSMSnumbersToPayload(cConfiguration Config)
        {
            byte[] _payload = new byte[1];

            if (Config.DUCXstatus.TargetVersionNo >= cFirmwareVersion.ToUInt(1, 0, 0))
            {
                // first set up which firmware version..
                ushort maxTbNumbers;
                if (Config.DUCXstatus.TargetVersionNo >= cFirmwareVersion.ToUInt(1, 0, 18))
                {
                    maxTbNumbers = SMStextNumberTable.MAX_SMS_NUMBERS;
                }
                else
                {
                    maxTbNumbers = SMStextNumberTable.MAX_SMS_NUMBERS_V1_0_17;
                }

                List<byte> _payloadList = new List<byte>();

                int count = 0;
                foreach (string _item in Config.SMSnumberTable.SMStextNumberList)
                {
                    // Numbers that are null or too long for a slot come back null and are left
                    // out, so later numbers move up one slot and the padding grows by one.
                    byte[] _temp = StringToByteArray(_item, SMStextNumberTable.MAX_SMS_DIGITS);
                    if (_temp != null)
                    {
                        _payloadList.AddRange(_temp);
                        ++count; // count the entries made
                    }
                }

                byte[] _emptyNumber = new byte[SMStextNumberTable.MAX_SMS_DIGITS];
                Array.Clear(_emptyNumber, 0, _emptyNumber.Length);

                // Padding only adds slots; once count reaches maxTbNumbers no slot is added.
                while (count < maxTbNumbers)
                {
                    _payloadList.AddRange(_emptyNumber);
                    ++count;
                }

                _payload = _payloadList.ToArray();
            }

            return (_payload);
        }

        /// <summary>
        /// Returns _string as ASCII zero-padded to exactly _length bytes, or null when the string
        /// is null or leaves no room for at least one trailing zero. Example: "123" with length 5
        /// gives 31 32 33 00 00, while "12345" with length 5 gives null. Under Encoding.ASCII
        /// non-ASCII characters become '?'.
        /// </summary>
        public byte[] StringToByteArray(string _string, int _length)
        {
            byte[] _byteArray;

            if ((_string != null) && ((_string.Length + 1) <= _length))
            {
                _byteArray = Encoding.ASCII.GetBytes(_string.PadRight(_length, '\0'));
            }
            else
            {
                _byteArray = null;
            }

            return (_byteArray);
        }

        #endregion
        #region DFU messages
        /// <summary>
        /// Builds the 10-byte firmware-upgrade start message: total image size and packet count as
        /// four bytes each, low byte first, then the current and upgrade bank numbers. Only the
        /// size, count and bank arguments are written.
        /// </summary>
        public byte[] SerialConfigToDFUInit(DFUconfig _dfuInitMsg, int TargetVersion, UInt32 _totalSize, UInt32 _totalPackets, byte _currentBank, byte _upgradeBank)
        {
            const int _totalsz = 10;
            byte[] _bytes = new byte[_totalsz];
            int _n = 0;

            _bytes[_n++] = toByte(_totalSize, 0);		// LSsB
            _bytes[_n++] = toByte(_totalSize, 1);		// LSB
            _bytes[_n++] = toByte(_totalSize, 2);		// MSB
            _bytes[_n++] = toByte(_totalSize, 3);		// MSsB
            _bytes[_n++] = toByte(_totalPackets, 0);		// LSsB
            _bytes[_n++] = toByte(_totalPackets, 1);		// LSB
            _bytes[_n++] = toByte(_totalPackets, 2);		// MSB
            _bytes[_n++] = toByte(_totalPackets, 3);		// MSsB

            _bytes[_n++] = _currentBank;		// current bank
            _bytes[_n++] = _upgradeBank;		// upgrade bank

            if (_n > _totalsz)
            {
                MessageBox.Show("SerialConfigToDFUInit: MSG_SZ mismatch, was " + _n + " expected " + _totalsz);
            }

            return (_bytes);
        }

        /// <summary>
        /// Reads an upgrade start reply laid out as SerialConfigToDFUInit writes it, keeping only
        /// the two bank bytes at offsets 8 and 9, and hands the decoded object back through the ref
        /// argument.
        /// </summary>
        public bool SerialDFUInitToConfig(ref DFUconfig _dfuInitMsg, byte[] Payload)
        {
            bool _validPayload = true;
            DFUconfig _incoming = new DFUconfig();
            const int _totalsz = 10;
            int _n = 0;

            // Steps over the four size bytes and four packet-count bytes without reading them.
            _n++; // image size
            _n++;
            _n++;
            _n++;
            _n++; // total packets
            _n++;
            _n++;
            _n++;
            _incoming.CurrentBank = Payload[_n++];
            _incoming.UpgradeBank = Payload[_n++];

            if (_n != _totalsz)
            {   // missing sz
                _validPayload = false;
                _dfuInitMsg = new DFUconfig();
                MessageBox.Show("DFUInitToConfig: MSG_SZ mismatch, was " + _n + " expected " + _totalsz);
            }
            else
            {
                _validPayload = true;
                _dfuInitMsg = _incoming;
            }

            return (_validPayload);
        }

        /// <summary>
        /// Decodes a two-byte cancel message, state then reason, into a new DfuCancel that is
        /// handed back through the ref argument.
        /// </summary>
        public bool SerialDFUCancelToConfig(ref DfuCancel _dfuCancelMsg, byte[] Payload)
        {
            bool _validPayload = true;
            DfuCancel _incoming = new DfuCancel();
            const int _totalsz = 2;
            int _n = 0;

            _incoming.CancelState = Payload[_n++];
            _incoming.CancelReason = Payload[_n++];

            if (_n != _totalsz)
            {   // missing sz
                _validPayload = false;
                MessageBox.Show("SerialDFUCancelToConfig: MSG_SZ mismatch, was " + _n + " expected " + _totalsz);
            }
            else
            {
                _validPayload = true;
                _dfuCancelMsg = _incoming;
            }

            if (!_validPayload)
            {   // error clean-up
                _dfuCancelMsg = new DfuCancel();
            }

            return (_validPayload);
        }
        #endregion
    }
}
