/*
 * Pairs communications interface card types with display text, with accessors by list position and
 * conversions between type and text. The list is not in type order, so position and type differ,
 * e.g. Type(2) returns 13. Conversions scan for the first exact match and fall back to position 1,
 * type 1 "Not known".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DUCX.Constants
{
    public class cCommsInterface
    {
        public struct tCommsInterface
        {
            readonly int prvType;
            readonly string prvText;

            public tCommsInterface(int Type, string Text)
            {
                this.prvType = Type;
                this.prvText = Text;
            }
            public int Type { get { return prvType; } }
            public string Text { get { return prvText; } }
        }
        /// <summary>
        /// Type 0 appears twice: ConvertTypeToText(0) finds "None fitted" first, while
        /// ConvertTextToType("") matches the last entry and returns 0.
        /// </summary>
        public readonly static List<tCommsInterface> LookUp = new List<tCommsInterface>
        {
            new tCommsInterface ( 	0	, 	"None fitted"	),
            new tCommsInterface ( 	1	, 	"Not known"	),
            new tCommsInterface ( 	13  , 	"458MHz Radio, RC1660 (7501-1)" ),
            new tCommsInterface ( 	14  , 	"869MHz Radio, RC1680 (7501-2)" ),
            new tCommsInterface (   15  ,   "169MHz Radio, RC1700 (7501-2)" ),
            new tCommsInterface ( 	16  , 	"458MHz Radio, RC1760 (7501-1)" ),
            new tCommsInterface ( 	17  , 	"869MHz Radio, RC1780 (7501-2)" ),
            new tCommsInterface ( 	18  , 	"458MHz Radio, RC1761 (7501-1)" ),
            new tCommsInterface ( 	19  , 	"869MHz Radio, RC1781 (7501-2)" ),
            new tCommsInterface ( 	2	, 	"Orientation sensor (7505-1)"	),
            new tCommsInterface ( 	8	, 	"GSM/GPRS modem (7502-1)"	),
            new tCommsInterface ( 	6	, 	"RS232/RS485 (7503-1)"	),
            new tCommsInterface ( 	9	, 	"V23 Modem (7504-1)"	),
            new tCommsInterface ( 	12	, 	"LC450 Radio (7507-1)"	),
            new tCommsInterface ( 	7	, 	"Ethernet (7508-1)"	),
            new tCommsInterface ( 	0	, 	""	),
        };

        /// <summary>
        /// Interface types of the cards that are not radios.
        /// </summary>
        public const int DIRECT = 6;
        /// <summary>
        /// These values match entries in LookUp: 6 RS232/RS485, 7 Ethernet, 8 GSM/GPRS modem and 9
        /// V23 Modem.
        /// </summary>
        public const int ETHERNET = 7;
        public const int GPRS = 8;
        public const int MODEM_AND_RADIO = 9;

        /// <summary>
        /// Counts every entry, including the trailing empty one, so it is 16.
        /// </summary>
        public static int MAX_NUM_ITEMS { get { return LookUp.Count; } }

        /// <summary>
        /// Index is a list position, not a type; a position outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static int Type (int Index)
        {
            return LookUp[Index].Type;
        }

        public static string Text (int Index)
        {
            return LookUp[Index].Text;
        }

        public static int ConvertTextToType(string Text)
        {
            int Index;

            for (Index = 0; Index < LookUp.Count; Index++)
            {
                // Equals compares exactly, so text differing only in case or spacing falls back to
                // type 1.
                if (LookUp[Index].Text.Equals(Text))
                    break;
            }

            if ( Index >= LookUp.Count )
                Index = 1;	// "Not known"

            return LookUp[Index].Type;
        }


        public static string ConvertTypeToText(int Type)
        {
            int Index;

            for (Index = 0; Index < LookUp.Count; Index++)
            {
                if (LookUp[Index].Type.Equals(Type))
                    break;
            }

            if ( Index >= LookUp.Count )
                Index = 1;	// "Not known"

            return LookUp[Index].Text;
        }

    }
}
