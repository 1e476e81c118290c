/*
 * Holds one set of settings as plain fields with property access, each starting from a fixed
 * value. Most setters store the value as given. The port, slow scan window and retry setters
 * instead coerce input into an accepted range, and setting the primary port out of range also
 * disables the secondary port.
 */
using System;
using DUCX.Constants;


namespace DUCX.Configuration
{
    public class XTP
    {
        // *** private members ***

        private long m_Time = DateTime.UtcNow.Ticks;

        /// <summary>
        /// Both ports start at 3, a value the setters never store themselves: they keep 0, 1 or 2
        /// and turn anything else into 0xFF.
        /// </summary>
        private byte prvPrimaryPort = 3;
        private byte prvSecondaryPort = 3;

        private byte prvStationAddress = 0;
        private byte prvSystemAddress = 0;

        private uint prvSlowScanRate1s = 900;
        private byte prvSlowScanWindow1s = 15;
        private uint prvFastScanWindow1s = 10;
        private byte prvFastRetries = 5;

        private byte prvFlags = 0;

        private double prvTransducerWarmUpTime_ms = 100;

        private byte prvPowerSave = 0;

        // *** public members ***

        public XTP()
        {
        }

        public byte PrimaryPort
        {
            get
            {
                return prvPrimaryPort;
            }
            set
            {
                // Out-of-range input becomes 0xFF, and in that case the secondary port is forced
                // to 0xFF too. For example, setting 7 leaves both ports at 0xFF, while setting 1
                // leaves the secondary port unchanged.
                prvPrimaryPort = (value < 3) ? value : (byte)0xFF;

                if(prvPrimaryPort == 0xFF)
                {
                    prvSecondaryPort = 0xFF;
                }
            }
        }

        public byte BSSecondaryPort
        {
            get
            {
                return prvSecondaryPort;
            }
            set
            {
                prvSecondaryPort = (value < 3) ? value : (byte)0xFF;
            }
        }

        public UInt32 SlowScanRate
        {
            get
            {
                return prvSlowScanRate1s;
            }
            set
            {
                prvSlowScanRate1s = value;
            }
        }

        public byte SlowScanWindow
        {
            get
            {
                return prvSlowScanWindow1s;
            }
            set
            {
                // Zero is raised to 1, so the window is never stored as 0; any other byte is kept.
                prvSlowScanWindow1s = (value == 0x00) ? (byte)0x01 : value;
            }
        }

        public UInt32 FastScanWindow
        {
            get
            {
                return prvFastScanWindow1s;
            }
            set
            {
                prvFastScanWindow1s = value;
            }
        }

        public byte FastRetries
        {
            get { return prvFastRetries; }
            set
            {
               // Values 0 and 1 become 2, giving a floor of two retries; 2 and above are kept.
               prvFastRetries = (value < 2) ? (byte)2 : value;
            }
        }

        /// <summary>
        /// Starts as the UTC time in ticks taken when the object is constructed; the setter accepts
        /// any value without checks.
        /// </summary>
        public long Time
        {
            get
            {
                return m_Time;
            }
            set
            {
                m_Time = value;
            }
        }

        public byte SystemAddress
        {
            get
            {
                return prvSystemAddress;
            }
            set
            {
                prvSystemAddress = value;
            }
        }

        public byte StationAddress
        {
            get
            {
                return prvStationAddress;
            }
            set
            {
                prvStationAddress = value;
            }
        }

        public byte PowerSave
        {
            get
            {
                return prvPowerSave;
            }
            set
            {
                prvPowerSave = value;
            }
        }

        public byte Flags
        {
            get
            {
                return prvFlags;
            }
            set
            {
                prvFlags = value;
            }
        }

        public double TransducerWarmUpTime_ms
        {
            get
            {
                return prvTransducerWarmUpTime_ms;
            }
            set
            {
                prvTransducerWarmUpTime_ms = value;
            }
        }
    }
}
