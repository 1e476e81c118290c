/*
 * Describes one serial port's line settings. The defaults are 9600 baud, 8 data bits, no parity,
 * one stop bit, RS232, RTS/CTS flow control off and a 20 ms CTS delay. cConfiguration keeps three
 * of these, and Copy gives an editor a separate instance to change.
 */
using DUCX.Constants;


namespace DUCX.Configuration
{
    public class cCommsConfig
    {
        public cCommsConfig()
        {
        }

        /// <summary>
        /// A copy to edit, so that changing it leaves this object as it was.
        /// </summary>
        public cCommsConfig Copy()
        {
            // MemberwiseClone is a shallow copy, and every field here is a value type, so the copy
            // shares no state with the original.
            return (cCommsConfig)MemberwiseClone();
        }

        public uint BaudRate
        {
            get { return m_baudRate;  }
            set { m_baudRate = value; }
        }

        public byte Bits
        {
            get { return m_bit; }
            set { m_bit = value; }
        }

        public byte Parity
        {
            get { return m_parity; }
            set { m_parity = value; }
        }

        public byte StopBits
        {
            get { return m_stopBits; }
            set { m_stopBits = value; }
        }

        public byte RTS_CTSflowControl
        {
            get { return m_rtsCtsFlowControl; }
            set { m_rtsCtsFlowControl = value; }
        }

        public ushort CTSdelay
        {
            get { return m_rtsCtsDelayMs; }
            set { m_rtsCtsDelayMs = value; }
        }

        public byte RS485
        {
            get { return m_rs485; }
            set { m_rs485 = value; }
        }

        #region Private members
        private uint m_baudRate = 9600;
        /// <summary>
        /// Bits, parity and stop bits hold enum ordinals rather than counts: 8 bits is stored as 1,
        /// no parity as 2 and one stop bit as 0.
        /// </summary>
        private byte m_bit = (byte)BITS._8;
        private byte m_parity = (byte)PARITY.NONE;
        private byte m_stopBits = (byte)STOP_BITS._1;
        private byte m_rtsCtsFlowControl = 0;
        private ushort m_rtsCtsDelayMs = 20;
        private byte m_rs485 = (byte)RS.RS232;
        #endregion
    }
}
