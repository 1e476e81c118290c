using System;
using System.Reflection;

namespace DUCX.Constants
{
    class Defines
    {// array dimensions for datatable entries 
        /// <summary>
        /// These match the 251 station slots in IPaddressTable, which are indexed 0 to 250.
        /// </summary>
        public const UInt16 COMMS_BLOCKS = 251;
        public const UInt16 DRT_ENTRIES = 512; // number of entries in routing table
        public const UInt16 COM_ENTRIES = 3; // number of comstructs (3 ports)
        public const UInt16 PORT_PARAM_ENTRIES = 2; // two "real ports" COM1 and COM2
        public const UInt16 TRANS_DLY_ENTRIES = 3;

        // only needed to allow full read of target version (was limiting to 6 characters)
        public const Byte HEADER_SIZE = 8;

        /* constants for the data routing table section 2011-07-21 DOC/001 changes */
        public const Byte DRT_TEXT_LENGTH = 80; // -word table is 5 long four bytes each
        public const Byte FILE_NAME_LENGTH = 50; // same as sys_configlength 2012-1-26
        public const Byte SYS_CONFIG_LENGTH = 67; // limit the length of all the fields ( was 80 before)


        /// <summary>
        /// Packs major.minor.build as major×0x1000 + minor×0x100 + build; for example, 2.3.17 gives
        /// 0x2311. The fields stay distinct only while minor ≤ 15 and build ≤ 255.
        /// </summary>
        public static UInt16 DucxVersionNo
        {
            get
            {
                String _temp = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                string[] _vers = _temp.Split('.');
                UInt16 revNumber = (UInt16)((0x1000) * Convert.ToUInt16(_vers[0]));
                revNumber += (UInt16)((0x0100) * Convert.ToUInt16(_vers[1]));
                revNumber += Convert.ToUInt16(_vers[2]);
                return revNumber;
            }
        }

        /* max number of IP addresses */
        public const UInt16 IP_MAX_ENTRIES = 251;

        /* SIBD port params (cell data) */
        public const UInt16 PORTPARAMS_COM1 = 0;
        public const UInt16 PORTPARAMS_COM2 = 1;
        public const UInt16 APN_MAX_LEN = 50;
        public const UInt16 USERNAME_MAX_LEN = 20;
        public const UInt16 PASSWORD_MAX_LEN = 20;
        public const UInt16 COM1_OFFSET = 0;
        public const UInt16 COM2_OFFSET = 1;

        public const Byte NO_BANKS = 0;
        public const Byte BANK_A = 1;
        public const Byte BANK_B = 2;
    }
}
