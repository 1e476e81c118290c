/*
 * Defines the numeric codes shared by this program and the device: message opcodes, event and
 * state identifiers, column and setting indexes, DFU cancel reasons and states, serial line
 * options, and interface, data and supply type codes. Most enums use default numbering from 0 in
 * declaration order. Inserting or reordering a member therefore shifts every value after it and
 * changes what those numbers mean on the wire or in stored data.
 */
namespace DUCX.Constants
{
    #region Message Protocol constants
    /// <summary>
    /// The opcodes run from 128 to 153, with 138 left out here; eOPCODE gives 138 a name of its
    /// own.
    /// </summary>
    public enum OP_CODE
    {
        STATUS = 128,
        DRT_WRITE = 129,
        DRT_READ = 130,
        SYS_WRITE = 131,
        SYS_READ = 132,
        DRT_TEXT_WRITE = 133,
        DRT_TEXT_READ = 134,
        COMMS_WRITE = 135,
        COMMS_READ = 136,
        ACK = 137,
        DEVICE_RESET = 139,
        GET_VERSION = 140,
        IP_ADDRESS_WRITE = 141,
        IP_ADDRESS_READ = 142,
        PORT_PARAMETERS_WRITE = 143,
        PORT_PARAMETERS_READ = 144,
        DFU_INIT = 145,
        DFU_CANCEL = 146,
        DFU_DATA = 147,
        DFU_VERIFY = 148,
        DFU_SELECT = 149,
        DFU_RESET = 150,
        SMS_TEXT_NUMBER_WRITE = 151,
        SMS_TEXT_NUMBER_READ = 152,
        NAK = 153
    }
    #endregion

    /// <summary>
    /// The opcodes in use, valued as their OP_CODE twins; a request and its reply share a code.
    /// Only codes 128 to 159 survive XTP_Message's Encode and Decode.
    /// </summary>
    public enum eOPCODE
    {
        /// <summary>
        /// Request and reply names with the same code are equal values. A received code alone
        /// cannot tell them apart, and two such names cannot both be case labels in one switch.
        /// </summary>
        PING_COMMAND = OP_CODE.STATUS,
        RESPOND_PING_COMMAND = OP_CODE.STATUS,
        SET_DATA_ROUTING_REQUEST = OP_CODE.DRT_WRITE,
        GET_DATA_ROUTING_REQUEST = OP_CODE.DRT_READ,
        GET_DATA_ROUTING_COMMAND = OP_CODE.DRT_READ,
        SYS_CFG_SET_REQUEST = OP_CODE.SYS_WRITE,
        SYS_CFG_GET_REQUEST = OP_CODE.SYS_READ,
        SYS_CFG_GET_RESPONSE = OP_CODE.SYS_READ,
        SET_DATA_ROUTING_TEXT_REQUEST = OP_CODE.DRT_TEXT_WRITE,
        GET_DATA_ROUTING_TEXT_REQUEST = OP_CODE.DRT_TEXT_READ,
        GET_DATA_ROUTING_TEXT_COMMAND = OP_CODE.DRT_TEXT_READ,
        SET_COMMS_ROUTING_REQUEST = OP_CODE.COMMS_WRITE,
        GET_COMMS_ROUTING_REQUEST = OP_CODE.COMMS_READ,
        GET_COMMS_ROUTING_RESPONSE = OP_CODE.COMMS_READ,
        MESSAGE_RECEIVED = OP_CODE.ACK,
        /// <summary>
        /// 138, 154 and 155 have no OP_CODE twin, so they are given as plain numbers.
        /// </summary>
        TARGET_COMMS_STATUS_COMMAND = 138,
        RESET_COMMAND = OP_CODE.DEVICE_RESET,
        IP_ADDRESS_TABLE_SET_REQUEST = OP_CODE.IP_ADDRESS_WRITE,
        IP_ADDRESS_TABLE_GET_REQUEST = OP_CODE.IP_ADDRESS_READ,
        IP_ADDRESS_TABLE_GET_RESPONSE = OP_CODE.IP_ADDRESS_READ,
        PORT_PARAMETER_SET_REQUEST = OP_CODE.PORT_PARAMETERS_WRITE,
        PORT_PARAMETER_GET_REQUEST = OP_CODE.PORT_PARAMETERS_READ,
        PORT_PARAMETER_GET_RESPONSE = OP_CODE.PORT_PARAMETERS_READ,
        DFU_INIT_REQUEST = OP_CODE.DFU_INIT,
        DFU_INIT_RESPONSE = OP_CODE.DFU_INIT,
        DFU_CANCEL_REQUEST = OP_CODE.DFU_CANCEL,
        DFU_CANCEL_RESPONSE = OP_CODE.DFU_CANCEL,
        DFU_UPGRADE_DATA = OP_CODE.DFU_DATA,
        DFU_VERIFY_REQUEST = OP_CODE.DFU_VERIFY,
        DFU_SELECT_REQUEST = OP_CODE.DFU_SELECT,
        DFU_RESET_REQUEST = OP_CODE.DFU_RESET,
        SET_SMS_NUMBERS = OP_CODE.SMS_TEXT_NUMBER_WRITE,
        SMS_GET_NUMBERS = OP_CODE.SMS_TEXT_NUMBER_READ,
        TEST_COMMAND = 154,
        TEST_RESPONSE = 155
    }

    #region Event Types
    /// <summary>
    /// Values run from SHUTDOWN = 0 upward in the order listed, ending with FIRMWARE_UPGRADE_REVERT
    /// at 19.
    /// </summary>
    public enum eEVENT_ID
    {
        SHUTDOWN = 0,
        INITIALISE,
        TOGGLE_CONNECTION,
        CONNECTION_TIMED_OUT,
        CONNECT,
        DISCONNECT,
        LOAD_CONFIG,
        MESSAGE_RECEIVED_FROM_DEVICE,
        READ_FROM_DEVICE,
        WRITE_TO_DEVICE,
        XML_FILE_READ,
        XML_FILE_WRITE,
        REQ_MESSAGE,
        SEND_MESSAGE,
        DEVICE_RESET,
        PING_DEVICE,
        PING_RESP_SUCESS,
        FIRMWARE_UPGRADE,
        FIRMWARE_UPGRADE_CANCEL,
        FIRMWARE_UPGRADE_REVERT
    }


    /// <summary>
    /// Blank lines only group the members; numbering runs straight across them. SEND_DATA_ROUTING
    /// is 3, SEND_DFU_INIT is 12, REQUEST_DATA_ROUTING is 18 and SHUTDOWN is 26.
    /// </summary>
    public enum eSTATE_ID
    {
        COMM_DISCONNECTED = 0,
        COMM_CONNECTED,
        PINGING_DEVICE,

        SEND_DATA_ROUTING,
        SEND_DATA_ROUTING_TEXT,
        SEND_COMMS_ROUTING,
        SEND_SYS_CONFIG,
        SEND_IP_TABLE,
        SEND_PORT_PARAMETERS,
        SEND_SMS_NUMBERS,
        SEND_DATA_COMPLETE,
        SEND_DEVICE_RESET,

        SEND_DFU_INIT,
        SEND_DFU_CANCEL,
        SEND_DFU_DATA,
        SEND_DFU_VERIFY,
        SEND_DFU_SELECT,
        SEND_DFU_RESET,

        REQUEST_DATA_ROUTING,
        REQUEST_DATA_ROUTING_TEXT,
        REQUEST_COMMS_ROUTING,
        REQUEST_SYS_CONFIG,
        REQUEST_IP_TABLE,
        REQUEST_PORT_PARAMETERS,
        REQUEST_SMS_NUMBERS,
        REQUEST_DATA_COMPLETE,

        SHUTDOWN
    }

    /// <summary>
    /// Eleven indexes, from SYSTEM_ADDRESS = 0 to FAST_RETRIES = 10.
    /// </summary>
    public enum XTP_INDEX
    {
        SYSTEM_ADDRESS = 0,
        STATION_ADDRESS,
        POWERSAVE,
        COMPATIBILITY_MODE,
        TRANSDUCER_WARM_UP_TIME,
        PRIMARY_PORT,
        SECONDARY_PORT,
        FAST_SCAN_WINDOW,
        SLOW_SCAN_WINDOW,
        SLOW_SCAN_RATE,
        FAST_RETRIES

    }

    /// <summary>
    /// Seven indexes, from MASTER_PROTOCOL = 0 to MASTER_TIMEOUT = 6.
    /// </summary>
    public enum FieldbusIndex
    {
        MASTER_PROTOCOL = 0,
        MASTER_SLAVE,
        MASTER_PORT,
        MASTER_SCAN_RATE,
        SLAVE_ADDRESS,
        MASTER_RETRIES,
        MASTER_TIMEOUT
    }

    public enum FieldbusProtocol
    {
        MODBUS_RTU = 0,
        MITSUBISHI,
        ALLEN_BRADLEY
    }

    public enum COMinterfaceParametersIndex
    {
        RADIO_CHANNEL = 0,
        AERIAL_GAIN,
        CABLE_LENGTH,
        CABLE_TYPE,
        APN,
        USER_NAME,
        Password,
        IP_ADDRESS,
        SUBNET_MASK,
        DEFAULT_GATEWAY
    }

    /// <summary>
    /// END_OF_LIST equals the number of members before it, 3.
    /// </summary>
    public enum COMMS_ROUTING
    {
        STATION_ADDRESS = 0,
        LAST_REPEATER,
        TOTAL_PATH,
        END_OF_LIST
    }

    /// <summary>
    /// END_OF_LIST is 11, one past DESCRIPTION at 10.
    /// </summary>
    public enum DATA_ROUTING
    {
        LINE_NUMBER = 0,
        SOURCE_ADDRESS,
        SOURCE_TYPE,
        SOURCE_POINT,
        DEST_ADDRESS,
        DEST_TYPE,
        DEST_POINT,
        QUANTITY,
        SOURCE_TEXT,
        DEST_TEXT,
        DESCRIPTION,
        END_OF_LIST
    }

    /// <summary>
    /// END_OF_LIST is 2, one past IP_ADDRESS.
    /// </summary>
    public enum IP_LOOKUP
    {
        STATION_ADDRESS = 0,
        IP_ADDRESS,
        END_OF_LIST
    }

    #endregion

    /// <summary>
    /// Reasons are numbered 0 to 9 in the order listed.
    /// </summary>
    public enum DFUCancelReasons
    {
        DFU_CANCEL_REASON_UNEXPECTED_MSG = 0,
        DFU_CANCEL_REASON_INIT_FAIL ,
        DFU_CANCEL_REASON_BUILD_TOO_BIG,
        DFU_CANCEL_REASON_DATA_READ_FAIL,
        DFU_CANCEL_REASON_DATA_WRITE_FAIL,
        DFU_CANCEL_REASON_DATA_LEN,
        DFU_CANCEL_REASON_DATA_SEQ_NO_ERR,
        DFU_CANCEL_REASON_VERIFY_FAIL,
        DFU_CANCEL_REASON_IMAGE_SELECT_FAIL,
        DFU_CANCEL_REASON_DATA_PAYLOAD_ERR
    }
    
    public enum DFUCancelState
    {
        DFU_STATE_IDLE = 0,
        DFU_STATE_INITIALISING,
        DFU_STATE_DATA,
        DFU_STATE_VERIFY,
        DFU_STATE_SELECT
    }

    /// <summary>
    /// NONE is 3, one past the last port; FieldBus.MasterPort stores any value of 3 or more as 255.
    /// </summary>
    public enum COM 
    { 
        COM1, 
        COM2, 
        COM3, 
        NONE 
    }

    /// <summary>
    /// The values are ordinals, not bit counts: _7 is 0 and _8 is 1.
    /// </summary>
    public enum BITS 
    { 
        _7 = 0, 
        _8 
    }

    /// <summary>
    /// EVEN is 0 and NONE is 2, so a zero byte means even parity, not none.
    /// </summary>
    public enum PARITY 
    { 
        EVEN, 
        ODD, 
        NONE 
    }

    /// <summary>
    /// The values are not in numeric order: _1 is 0, _0_5 is 1, _2 is 2 and _1_5 is 3.
    /// </summary>
    public enum STOP_BITS 
    { 
        _1, 
        _0_5,
        _2,
        _1_5 
    }

    public enum RS
    {
        RS232 = 0,
        RS485
    }

    public enum CABLE_TYPE
    {
        RG213 = 0,
        LOW_LOSS,
        ULTRA_LOW_LOSS,
        RG58
    }

    /// <summary>
    /// Markers and aliases share values with real members: IF_BLUETOOTH equals
    /// IF_COMMS_DEVICE_START at 4, IF_LC450 equals IF_RADIO_START at 12, and IF_RADIO_458 equals
    /// IF_RC1760 at 16. Numbering continues from the alias, so IF_RC1780 is 17, and both END
    /// markers equal IF_RC1781 at 19.
    /// </summary>
    public enum COMMS_INTERFACE_TYPE
    {
        IF_NONE = 0,
        IF_UNKNOWN,

        IF_COMPASS,

        IF_SDI_12,

        IF_COMMS_DEVICE_START,
        IF_BLUETOOTH = IF_COMMS_DEVICE_START,
        IF_ZIGBEE,
        IF_RS232,
        IF_ETHERNET,
        IF_GPRS,
        IF_V23_MODEM,

        IF_Spare10,
        IF_Spare11,

        IF_RADIO_START,
        IF_LC450 = IF_RADIO_START,

        IF_RC1660,
        IF_RC1680,
        IF_RC1700,
        IF_RC1760,
        IF_RADIO_458 = IF_RC1760,
        IF_RC1780,
        IF_RC1761,
        IF_RC1781,
        IF_RADIO_END = IF_RC1781,
        IF_COMMS_DEVICE_END = IF_RC1781

    };

    /// <summary>
    /// This numbering matches COMMS_INTERFACE_TYPE up to 12, with IF_ORIENTATION_SENSOR at 2 where
    /// the other has IF_COMPASS. After that the radio codes differ: IF_RC1660 is 21 here but 13
    /// there, and IF_RC1680 is 22 here but 14 there.
    /// </summary>
    public enum COMMS_INTERFACE_TYPE_preV1_0_17
    {
        IF_NONE = 0,
	    IF_UNKNOWN,

        IF_ORIENTATION_SENSOR,

	    IF_SDI_12,

        IF_COMMS_DEVICE_START,
        IF_BLUETOOTH = IF_COMMS_DEVICE_START,
        IF_ZIGBEE,
        IF_RS232,
        IF_ETHERNET,
        IF_GPRS,
        IF_V23_MODEM,

        IF_Spare10,
        IF_Spare11,

        IF_RADIO_START,
        IF_LC450 = IF_RADIO_START,
        IF_TWIMO_169MHz,
        IF_TWIMO_433MHz,
        IF_TWIMO_458MHz,
        IF_TWIMO_868MHz,
        IF_TWIMO_868MHzWB,
        IF_RC1240_433MHz,
        IF_RC1280_868MHz,
        IF_RC1280HP_868MHz,
        IF_RC1660,
        IF_RC1680,
        IF_RADIO_END = IF_RC1680,
        IF_COMMS_DEVICE_END = IF_RC1680
            
    } ;

    /// <summary>
    /// END_OF_TABLE is 36, yet six more members follow it at 37 to 42, so it is not the highest
    /// value.
    /// </summary>
    public enum DATA_TYPE
    {
        FIELDBUS_DIGITAL_INPUT = 0,
        FIELDBUS_DIGITAL_OUTPUT,
        FIELDBUS_INPUT_REGISTER,
        FIELDBUS_OUTPUT_REGISTER,
        OUTSTATION_COMMS_FAIL,
        BATTERY_LOW_ALARM,
        BASESTATION_COMMS_FAIL,
        FIELDBUS_COMMS_FAIL,
        BASESTATION_TOTAL_COMMS_FAIL,
        CHARGER_FAIL,
        BASESTATION_DUAL_COMMS_FAIL,
        OUTSTATION_DUAL_COMMS_FAIL,
        DIGITAL_INPUT,
        DIGITAL_OUTPUT,
        COUNT_OUTPUT,
        COUNT_INPUT,
        BATTERY_VOLTS,
        RSSI,
        ANALOGUE_INPUT,
        RESULT,
        BASESTATION_RSSI,
        ANALOGUE_OUTPUT,
        DIGITAL_INPUT_REGISTER,
        DIGITAL_OUTPUT_REGISTER,
        ANALOGUE_EXCEPTION,
        DIGITAL_EXCEPTION,
        ANALOGUE_EXCEPTION_SCAN_RATE,
        DISPLAY_ANALOGUE_TRIP,
        INVERT_DIGITAL,
        ANALOGUE_MULTIPLIER,
        ANALOGUE_OFFSET,
        MAX_PULSE_RATE,
        INITIATION_DELAY,
        ANALOGUE_VALUE_ON_COMMS_FAIL,
        DIGITAL_STATE_ON_COMMS_FAIL,
        DISPLAY_ANALOGUE_SPAN,
        END_OF_TABLE,
        DISPLAY_ANALOGUE_HYSTERESIS,
        DISPLAY_ANALOGUE_OFFSET,
        ABSOLUTE_INPUT_DIGITAL,
        ABSOLUTE_INPUT_REGISTER,
        ABSOLUTE_OUTPUT_DIGITAL,
        ABSOLUTE_OUTPUT_REGISTER
    }

    /// <summary>
    /// Each value is a single bit (1, 2, 4, 8, 16), so a combination such as mains with solar, 5,
    /// still shows both parts. Without a Flags attribute, ToString prints such a combination as its
    /// number.
    /// </summary>
    public enum PSUType
    {
        PSU_UNKNOWN = 0,
	    PSU_MAINS = 1,
	    PSU_ALKALINE = 2,
	    PSU_SOLAR = 4,
	    PSU_12V = 8,
	    PSU_24V = 0x10
    }


}
