/*
 * Maps power supply codes, used as array indexes, to display names, e.g. String[8] is "12V"; empty
 * entries have no name and the table ends at index 18.
 */
using System;

namespace DUCX.Constants
{
    public static class PSU
    {
        private static string [] prvString = 
        {
            "Not known",
            "Mains",
            "Alkaline Battery Pack",
            "",
            "Solar Regulator",
            "",
            "",
            "",
            "12V",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "24V"
        };

        public static string[] String { get { return prvString; } }
    }

}
