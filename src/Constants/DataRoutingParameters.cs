/*
 * Defines a fixed table of data-routing point types, plus a lookup that maps a type's display
 * label to its row index. Each row is an immutable tParameters value whose constructor fills all
 * eleven fields at once, and parameter rows take their type code from the PARAMETER_TYPE enum.
 * ConvertTextToType first rewrites two short labels to their table form, then scans LookUp and
 * returns the matching position. Callers that keep or pass these indices therefore depend on the
 * table's row order.
 */
using System;
using System.Collections.Generic;

namespace DUCX.Constants
{
    public class DataRoutingParameters
    {
        /// <summary>
        /// Immutable row: every field is private and set only by the constructor, and each property
        /// has a getter only, so a row cannot change after the table is built.
        /// </summary>
        public struct tParameters
        {
            /// <summary>
            /// Group flags: in LookUp the first four rows set only Fieldbus, all later rows set
            /// XTP, and the parameter rows set Parameter as well.
            /// </summary>
            private bool prvFieldbus;
            private bool prvXTP;
            private bool prvParameter;

            private string prvTypeLabel;
            /// <summary>
            /// Type code for the row. Several rows share a code, such as Digital Output and Count
            /// Output both using 1, so the code alone does not identify a row.
            /// </summary>
            private byte prvXTPtype;

            private string prvPointLabel;
            /// <summary>
            /// Allowed range for the value paired with PointLabel. Rows with an empty PointLabel
            /// use 0 for both bounds, while rows such as SMS Analogue Trip allow -16000 to 16000.
            /// </summary>
            private Int32 prvPointMin;
            private Int32 prvPointMax;

            /// <summary>
            /// Carried through unchanged from the table; for example, Count Input has 0 and 4 here,
            /// while Battery Volts has 4 and 1.
            /// </summary>
            private Int32 prvFirstXTP;
            private Int32 prvQuantityMax;

            /// <summary>
            /// True on six rows: the SMS analogue settings and the analogue multiplier and offset.
            /// All other rows are false.
            /// </summary>
            private bool prvFloat;

            /// <summary>
            /// Arguments are positional in the same order as the table columns, so a new row must
            /// list its eleven values in exactly this order.
            /// </summary>
            public tParameters(bool Fieldbus, bool XTP, bool Parameter, string TypeLabel, byte XTPtype, string PointLabel, Int32 PointMin, Int32 PointMax, Int32 FirstXTP, Int32 QuantityMax, bool Float)
            {
                prvFieldbus = Fieldbus;
                prvXTP = XTP;
                prvParameter = Parameter;

                prvTypeLabel = TypeLabel;
                prvXTPtype = XTPtype;

                prvPointLabel = PointLabel;
                prvPointMin = PointMin;
                prvPointMax = PointMax;

                prvFirstXTP = FirstXTP;
                prvQuantityMax = QuantityMax;

                prvFloat = Float;
            }

            public bool Fieldbus
            {
                get
                {
                    return prvFieldbus;
                }
            }

            public bool XTP
            {
                get
                {
                    return prvXTP;
                }
            }

            public bool Parameter
            {
                get
                {
                    return prvParameter;
                }
            }

            public string TypeLabel
            {
                get
                {
                    return prvTypeLabel;
                }
            }

            public byte XTPtype
            {
                get
                {
                    return prvXTPtype;
                }
            }

            public string PointLabel
            {
                get
                {
                    return prvPointLabel;
                }
            }

            public Int32 PointMin
            {
                get
                {
                    return prvPointMin;
                }
            }

            public Int32 PointMax
            {
                get
                {
                    return prvPointMax;
                }
            }

            public Int32 FirstXTP
            {
                get
                {
                    return prvFirstXTP;
                }
            }

            public Int32 QuantityMax
            {
                get
                {
                    return prvQuantityMax;
                }
            }

            public bool Float
            {
                get
                {
                    return prvFloat;
                }
            }
        }

        /// <summary>
        /// Returns the zero-based position of the first row whose TypeLabel equals the text, or -1
        /// when none does. The comparison is exact and case-sensitive, and a null text matches
        /// nothing, so it also yields -1.
        /// </summary>
        public static int ConvertTextToType(string DataTypeText)
        {
            // patch to fix decision to change this label in diagnostics
            // but not on database
            if (DataTypeText == "Exception")
            {
                DataTypeText = "Analogue Exception";
            }

            // patch to fix decision to change this label in diagnostics only
            if (DataTypeText == "Value on Comms Fail")
            {
                DataTypeText = "Analogue Value on Comms Fail";
            }

            // Linear scan; after the loop, i equals LookUp.Count only when no row matched. For
            // example, "Exception" is first rewritten to "Analogue Exception" and then found at
            // index 24, while "Fieldbus Digital Input" gives 0.
            int i = 0;

            for (; i < LookUp.Count; i++)
            {
                if (LookUp[i].TypeLabel.Equals(DataTypeText))
                {
                    break;
                }
            }

            // Turns the past-the-end position into the not-found result.
            if (i >= LookUp.Count)
            {
                i = -1;
            }

            return i;
        }

        /// <summary>
        /// Each row's position is its identity for ConvertTextToType, so inserting, removing or
        /// reordering rows changes the numbers returned for every later label. The "END OF TABLE"
        /// row sits at index 36 but does not stop the search, so rows 37 to 42 after it are still
        /// found. Parameter rows pass a PARAMETER_TYPE value cast to int into the byte XTPtype
        /// argument. This compiles only because each is a constant from 16 to 28, within byte
        /// range.
        /// </summary>
        public static readonly List<tParameters> LookUp = new List<tParameters>()
        {
            new tParameters(  true, false, false, "Fieldbus Digital Input",                   128, "Number",       0,     65535,   0, 255, false),
            new tParameters(  true, false, false, "Fieldbus Digital Output",                  129, "Number",       0,     65535,   0, 255, false),
            new tParameters(  true, false, false, "Fieldbus Input Register",                  130, "Number",       0,     65535,   0,  50, false),
            new tParameters(  true, false, false, "Fieldbus Output Register",                 131, "Number",       0,     65535,   0,  50, false),

            new tParameters( false,  true, false, "Outstation Comms Fail",                    0, "",             0,         0,   0,  1, false),
            new tParameters( false,  true, false, "Battery Low Alarm",                        0, "",             0,         0,   1,  1, false),
            new tParameters( false,  true, false, "Base-station Comms Fail",                  0, "",             0,         0,   2,  1, false),
            new tParameters( false,  true, false, "Fieldbus Comms Fail",                      0, "",             0,         0,   3,  1, false),

            new tParameters( false,  true, false, "Base-station Total Comms Fail",            0, "",             0,         0,   4,  1, false),
            new tParameters( false,  true, false, "Mains Fail",                               0, "",             0,         0,   5,  1, false),

            new tParameters( false,  true, false, "Base-station Dual Comms Fail",             0, "",             0,         0,   6,  1, false),
            new tParameters( false,  true, false, "Outstation Dual Comms Fail",               0, "",             0,         0,   7,  1, false),

            new tParameters( false,  true, false, "Digital Input",                            0, "Number",       1,     10000,   8, 255, false),
            new tParameters( false,  true, false, "Digital Output",                           1, "Number",       1,     10000,   8, 255, false),
            new tParameters( false,  true, false, "Count Output",   /* same as O/P */         1, "Number",       1,        16,   8, 255, false),

            new tParameters( false,  true, false, "Count Input",                              2, "Number",       1,         4,   0,   4, false),
            new tParameters( false,  true, false, "Battery Volts",                            2, "",             0,         0,   4,   1, false),
            new tParameters( false,  true, false, "RSSI",                                     2, "",             0,         0,   5,   1, false),

            new tParameters( false,  true, false, "Analogue Input",                           2, "Number",       1,      1000,   6, 255, false),

            new tParameters( false,  true, false, "Result",                                   3, "Number",       1,         5,   0,   4, false),

            new tParameters( false,  true, false, "Base-station RSSI",                       3, "",             0,         0,   5,   1, false),
            new tParameters( false,  true, false, "Analogue Output",                          3, "Number",       1,      1000,   6, 255, false),

            new tParameters( false,  true, false, "Digital Input Register",                   6, "Number",       1,      1000,   0, 255, false),
            new tParameters( false,  true, false, "Digital Output Register",                  7, "Number",       1,      1000,   0, 255, false),

            new tParameters( false,  true,  true, "Analogue Exception",                       (int)PARAMETER_TYPE.P_EXCEPTION, "Limit",        1,     10000,   0, 255, false),
            new tParameters( false,  true,  true, "Digital Exception",                        (int)PARAMETER_TYPE.P_EXCEPTION, "",             0,         0,   0, 255, false),
            new tParameters( false,  true,  true, "Analogue Exception Scan Rate",             (int)PARAMETER_TYPE.P_ANALOGUE_EXCEPTION_SCAN_RATE, "Seconds", 0,     1000,   0, 255, false),
            new tParameters( false,  true,  true, "SMS Analogue Trip",                        (int)PARAMETER_TYPE.P_ANALOGUE_TRIP, "Value", -16000,    16000,   0, 255,  true),
            new tParameters( false,  true,  true, "Invert Digital",                           (int)PARAMETER_TYPE.P_INVERT_DIGITAL, "",        0,         0,   0, 255, false),
            new tParameters( false,  true,  true, "Analogue Multiplier",                      (int)PARAMETER_TYPE.P_ANALOGUE_MULTIPLIER, "Value", -16000,  16000,   0, 255,  true),
            new tParameters( false,  true,  true, "Analogue Offset",                          (int)PARAMETER_TYPE.P_ANALOGUE_OFFSET, "Value",  -16000,    16000,   0, 255,  true),
            new tParameters( false,  true,  true, "Max Pulse Rate",                           (int)PARAMETER_TYPE.P_MAX_PULSE_RATE, "Max Counts/Day", 100, 65535, 0,   4, false),
            new tParameters( false,  true,  true, "Initiation Delay",                         (int)PARAMETER_TYPE.P_INITIATION_DELAY, "Seconds", 0,     10000,   0,   8, false),
            new tParameters( false,  true,  true, "Analogue Value on Comms Fail",             (int)PARAMETER_TYPE.P_VALUE_ON_COMMS_FAIL, "Value", 0,    65535,   0, 255, false),
            new tParameters( false,  true,  true, "Digital State on Comms Fail",              (int)PARAMETER_TYPE.P_VALUE_ON_COMMS_FAIL, "Value", 0,        1,   0, 255, false),
            new tParameters( false,  true,  true, "SMS Analogue Span",                        (int)PARAMETER_TYPE.P_DISPLAY_ANALOGUE_SPAN, "Value", -4000,   4000,   6, 255,  true),
            new tParameters( false,  true,  true, "END OF TABLE",                             (int)PARAMETER_TYPE.P_END_OF_TABLE, "",          0,         0,   0,   1, false),

            new tParameters( false,  true,  true, "SMS Analogue Hysteresis",                  (int)PARAMETER_TYPE.P_ANALOGUE_HYSTERESIS, "Value", 0,     4000,   0, 255,  true),
            new tParameters( false,  true,  true, "SMS Analogue Offset",                      (int)PARAMETER_TYPE.P_DISPLAY_ANALOGUE_OFFSET, "Value", -4000, 4000,   6, 255,  true),

            new tParameters( false,  true, false, "Absolute Input Digital",   /* as O/P */    0, "Number",       1,      7999,   0, 255, false),
            new tParameters( false,  true, false, "Absolute Input Register",  /* as O/P */    2, "Number",       1,      1999,   0, 255, false),
            new tParameters( false,  true, false, "Absolute Output Digital",                  1, "Number",       1,      7999,   0, 255, false),
            new tParameters( false,  true, false, "Absolute Output Register",                 3, "Number",       1,      1999,   0, 255, false),

          };

        /// <summary>
        /// Type codes used as XTPtype for the parameter rows, numbered contiguously from 16 to 28.
        /// A new member used in LookUp must stay within 0 to 255, or the constant conversion to the
        /// byte argument no longer compiles. P_EXCEPTION and P_VALUE_ON_COMMS_FAIL are each shared
        /// by an analogue row and a digital row.
        /// </summary>
        public enum PARAMETER_TYPE
        {
            P_EXCEPTION = 16,
            P_ANALOGUE_EXCEPTION_SCAN_RATE = 17,
            P_ANALOGUE_TRIP = 18,
            P_INVERT_DIGITAL = 19,
            P_ANALOGUE_MULTIPLIER = 20,
            P_ANALOGUE_OFFSET = 21,
            P_MAX_PULSE_RATE = 22,
            P_INITIATION_DELAY = 23,
            P_VALUE_ON_COMMS_FAIL = 24,
            P_DISPLAY_ANALOGUE_SPAN = 25,
            P_END_OF_TABLE = 26,
            P_ANALOGUE_HYSTERESIS = 27,
            P_DISPLAY_ANALOGUE_OFFSET = 28,
        } ;
    }
}
