using System;

namespace DUCX.Configuration
{
    /// <summary>
    /// The unit's status, as its status reply reports it: product, firmware version, running bank,
    /// clock, flash size, power supply and the interface card fitted behind each port.
    /// </summary>
    public class cDUCXstatus
    {
        public byte ProductID { get; set; }
        public UInt16 TargetVersionNo { get; set; }
        public byte CurrentBank { get; set; }
        public UInt32 UtcTime { get; set; }
        public Int32 UtcOffset { get; set; }
        public UInt16 FlashSize { get; set; }
        public byte PsuType { get; set; }

        /// <summary>
        /// One interface type per port, COM1 to COM3.
        /// </summary>
        public int[] CommsInterface { get; set; } = new int[3];
    }
}
