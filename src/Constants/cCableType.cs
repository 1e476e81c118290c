/*
 * Pairs cable type numbers with display names and converts either way by a linear scan for the
 * first exact, case-sensitive match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DUCX.Constants
{
    public class cCableType
    {
        public struct tCableType
        {
            readonly int prvType;
            readonly string prvText;

            public tCableType(int Type, string Text)
            {
                this.prvType = Type;
                this.prvText = Text;
            }
            public int Type { get { return prvType; } }
            public string Text { get { return prvText; } }
        }
        /// <summary>
        /// List order matters for the fallback to index 1, so inserting an entry before it changes
        /// what unknown values map to.
        /// </summary>
        public readonly static List<tCableType> LookUp = new List<tCableType>
        {
            new tCableType ( 	0	, 	"RG213"	),
            new tCableType ( 	1	, 	"Low Loss"	),
            new tCableType ( 	2	, 	"Ultra Low Loss"	),
            new tCableType ( 	3	, 	"RG58"	),
        };

        public static int ConvertTextToType(string Text)
        {
            int Index;

            for (Index = 0; Index < LookUp.Count; Index++)
            {
                if (LookUp[Index].Text.Equals(Text))
                    break;
            }

            // Unmatched input falls back to index 1, so an unknown name returns type 1 and an
            // unknown type returns "Low Loss"; e.g. "rg58" does not match "RG58" and gives 1.
            if (Index >= LookUp.Count)
                Index = 1;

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

            if (Index >= LookUp.Count)
                Index = 1;

            return LookUp[Index].Text;
        }
    }
}
