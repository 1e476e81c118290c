/*
 * Gathers a whole device configuration in one object: data routing and comms routing, XTP and
 * fieldbus settings, per-port comms settings, status, the IP and SMS tables, port parameters and
 * transmission delays. Field initialisers create the empty lists and arrays, then the constructor
 * fills each list to its fixed size, so indexing works on a new object. Every property returns the
 * live list, array or object, and each setter swaps the reference without copying it or checking
 * its length.
 */
using System.Collections.Generic;
using DUCX.Constants;

namespace DUCX.Configuration
{
    public class cConfiguration
    {
        /// <summary>
        /// For the three lists, these numbers are both the initial capacity and how many default
        /// entries setup adds; TRANS_DLY_ENTRIES only sizes the delay array.
        /// </summary>
        private const int DATAROUTING_ENTRIES = 512;
        private const int COM_ENTRIES = 3;
        private const int PORT_PARAM_ENTRIES = 2;
        private const int TRANS_DLY_ENTRIES = 3;

        public cConfiguration()
        {
            // Field initialisers run before this body, so the lists that setup fills already
            // exist.
            setup();
        }

        private void setup()
        {
            int i = 0;

            // Each slot gets its own new default object, giving 512 data routing entries, 3 comms
            // configs and 2 port parameter sets; a list assigned later through a property may hold
            // any count.
            for (i = 0; i < DATAROUTING_ENTRIES; i++)
            {
                prvDataRouting.Add(new cDataRouting());
            }

            for (i = 0; i < COM_ENTRIES; i++)
            {
                prvCommsConfig.Add(new cCommsConfig());
            }
            for (i = 0; i < PORT_PARAM_ENTRIES; i++)
            {
                prvPortParams.Add(new cPortParams());
            }

        }

        public string ConfigName
        {
            get { return prvConfigName; }
            set { prvConfigName = value; }
        }

        public byte[] CommsRouting
        {
            get { return prvCommsRouting; }
            set { prvCommsRouting = value; }
        }

        public ushort StartAddress
        {
            get { return prvStartAddress; }
            set { prvStartAddress = value; }
        }

        public ushort NoEntries
        {
            get { return prvNoOfEntries; }
            set { prvNoOfEntries = value; }
        }

        public List<cDataRouting> DataRouting
        {
            get { return prvDataRouting; }
            set { prvDataRouting = value; }
        }

        public XTP XTP
        {
            get { return prvXTP; }
            set { prvXTP = value; }
        }

        public FieldBus Fieldbus
        {
            get { return prvFieldbus; }
            set { prvFieldbus = value; }
        }

        public List<cCommsConfig> CommsConfig
        {
            get { return prvCommsConfig; }
            set { prvCommsConfig = value; }
        }

        public cDUCXstatus DUCXstatus
        {
            get { return prvDUCXstatus; }
            set { prvDUCXstatus = value; }
        }

        public IPaddressTable IPaddressTable
        {
            get { return prvIPaddressTable; }
            set { prvIPaddressTable = value; }
        }

        public List<cPortParams> PortParams
        {
            get { return prvPortParams; }
            set { prvPortParams = value; }
        }

        public ushort[] TransmissionDelay
        {
            get { return prvTransmissionDelay; }
            set { prvTransmissionDelay = value; }
        }

        public SMStextNumberTable SMSnumberTable
        {
            get { return prvSMSnumberList; }
            set { prvSMSnumberList = value; }
        }

        #region Private Variables
        /// <summary>
        /// Left null until a name is assigned.
        /// </summary>
        private string prvConfigName;
        private XTP prvXTP = new XTP();
        private FieldBus prvFieldbus = new FieldBus();
        private List<cDataRouting> prvDataRouting = new List<cDataRouting>(DATAROUTING_ENTRIES);
        private List<cCommsConfig> prvCommsConfig = new List<cCommsConfig>(COM_ENTRIES);
        /// <summary>
        /// Sized by Defines.COMMS_BLOCKS, with every byte starting at zero.
        /// </summary>
        private byte[] prvCommsRouting = new byte[Defines.COMMS_BLOCKS];
        private ushort prvStartAddress = 0;
        private ushort prvNoOfEntries = 0;
        private cDUCXstatus prvDUCXstatus = new cDUCXstatus();
        private IPaddressTable prvIPaddressTable = new IPaddressTable();
        private List<cPortParams> prvPortParams = new List<cPortParams>(PORT_PARAM_ENTRIES);
        /// <summary>
        /// Three delays, all starting at zero.
        /// </summary>
        private ushort[] prvTransmissionDelay = new ushort[TRANS_DLY_ENTRIES];
        private SMStextNumberTable prvSMSnumberList = new SMStextNumberTable();
        #endregion

        /// <summary>
        /// Reads and writes go straight to the status object, so they follow whichever cDUCXstatus
        /// is assigned to DUCXstatus at the time of the call.
        /// </summary>
        public int[] CommsInterface
        {
            get { return prvDUCXstatus.CommsInterface; }
            set { prvDUCXstatus.CommsInterface = value; }
        }

    }
}
