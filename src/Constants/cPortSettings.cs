namespace DUCX.Constants
{
    /// <summary>
    /// The ports, as COM numbers them.
    /// </summary>
    public static class cPorts
    {
        public const int COM1 = (int)COM.COM1;
        public const int COM2 = (int)COM.COM2;
        public const int COM3 = (int)COM.COM3;
    }

    /// <summary>
    /// The serial line settings as cCommsConfig stores them, after PARITY, STOP_BITS, RS and BITS.
    /// </summary>
    public static class cParity
    {
        public const byte EVEN = (byte)PARITY.EVEN;
        public const byte ODD = (byte)PARITY.ODD;
        public const byte NONE = (byte)PARITY.NONE;
    }

    public static class cStopBits
    {
        public const byte ONE = (byte)STOP_BITS._1;
        public const byte HALF = (byte)STOP_BITS._0_5;
        public const byte TWO = (byte)STOP_BITS._2;
        public const byte ONE_HALF = (byte)STOP_BITS._1_5;
    }

    public static class cLinkTypes
    {
        public const byte CONFIG_RS232 = (byte)RS.RS232;
        public const byte CONFIG_RS485 = (byte)RS.RS485;
    }

    public static class cBitLength
    {
        public const byte BITS7 = (byte)BITS._7;
        public const byte BITS8 = (byte)BITS._8;
    }

    public static class cFlowControl
    {
        public const byte DISABLED = 0;
        public const byte ENABLED = 1;
    }
}
