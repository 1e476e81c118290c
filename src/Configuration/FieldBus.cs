/*
 * Holds the fieldbus master settings with their defaults: scan rate 10, 2 retries, a 100 ms
 * receive timeout and no master port. Two of the setters clamp what they are given instead of
 * rejecting it.
 */
using DUCX.Constants;

namespace DUCX.Configuration
{
    public class FieldBus
    {
        public FieldBus()
        {
        }


        #region properties
        public byte CommsConfig
        {
            get { return m_CommsConfig; }
            set { m_CommsConfig = value; }
        }

        public byte ScanRate1s
        {
            get { return m_scanRate1s; }
            set { m_scanRate1s = value; }
        }

        public byte Retries
        {
            get { return m_retries; }
            set { m_retries = value; }
        }

        public ushort RxTimeoutMs
        {
            get { return m_rxTimeoutMs; }
            // Values below 100 are raised to 100, so the timeout can never be set shorter than its
            // default.
            set { m_rxTimeoutMs = value < 100 ? (ushort)100 : value; }
        }

        public ushort SlaveAddress
        {
            get { return m_slaveAddress; }
            set { m_slaveAddress = value; }
        }

        public byte FieldbusMasterProtocol
        {
            get { return m_FieldbusMasterProtocol; }
            set { m_FieldbusMasterProtocol = value; }
        }

        public ushort MasterPort
        {
            get { return m_masterPort; }
            // COM.NONE is 3, so 0 to 2 are kept as given and 3 or more is stored as 255; a fresh
            // object reads 3, but after any such assignment "no port" reads 255.
            set { m_masterPort = value >= (ushort)COM.NONE ? (ushort)255 : value; }
        }
        #endregion

        #region Private Variables
        private byte m_scanRate1s = 10;
        private byte m_retries = 2;
        private ushort m_rxTimeoutMs = 100;
        private ushort m_slaveAddress = 0;
        private byte m_FieldbusMasterProtocol = 0;
        private ushort m_masterPort = (ushort)COM.NONE;
        private byte m_CommsConfig = 2;
        #endregion
    }
}
