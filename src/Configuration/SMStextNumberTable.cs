/*
 * Holds SMS phone numbers as text in an array of MAX_SMS_NUMBERS slots and accepts a number only
 * after checking it. SetSMSnumber writes a slot only when the index, the length and every
 * character pass, so a rejected number leaves the old entry in place. GetSmsNumber returns null
 * for an index outside the array or for a slot never set.
 */
using System;

namespace DUCX.Configuration
{
    public class SMStextNumberTable
    {
        public const int MAX_SMS_NUMBERS = 15; // number of entries

        public const int MAX_SMS_NUMBERS_V1_0_17 = 5; // number of entries

        public const int MAX_SMS_DIGITS = 16; // bytes in one number, its closing NUL included

        private String[] m_smsTextNumberList = new String[MAX_SMS_NUMBERS];

        public String[] SMStextNumberList
        {
            get
            {
                return m_smsTextNumberList;
            }
            set
            {
                m_smsTextNumberList = value;
            }
        }

        /// <summary>
        /// Slots 0 to 4 are set to null here; the other slots are already null because a new string
        /// array starts that way.
        /// </summary>
        public SMStextNumberTable()
        {
            /* initialise with invalid phone numbers */
            m_smsTextNumberList[0] = null;
            m_smsTextNumberList[1] = null;
            m_smsTextNumberList[2] = null;
            m_smsTextNumberList[3] = null;
            m_smsTextNumberList[4] = null;

        }

        public bool SetSMSnumber(Object Index, String SMSnumber)
        { // wrapper to call the original method
            bool myResult = true; // false means It contained non digits
            int _index = 0;

            // A null Index selects slot 0; any other value must be a boxed int for this unboxing
            // cast.
            if (Index != null) _index = (int)Index;

            if (_index< 0 || _index > m_smsTextNumberList.Length - 1)
            {
                myResult = false;
            }
            else
            {

                if (SMSnumber == null)
                {
                    myResult = false;
                }
                else
                {
                    // Accepts 1 to MAX_SMS_NUMBERS (15) characters, with whitespace counted, so a
                    // 16-character number is rejected before any character is checked.
                    if (SMSnumber.Length <= 0 || SMSnumber.Length > MAX_SMS_NUMBERS)
                    {
                        myResult = false;
                    }
                    else
                    {
                        // Whitespace is skipped anywhere, and '+' is allowed only at index 0. The
                        // first other non-digit stops the scan with false: "+44 123" passes, while
                        // "12-34" fails at '-'.
                        for (int i = 0; i < SMSnumber.Length; i++)
                        {
                            if (!Char.IsWhiteSpace(SMSnumber[i]))
                            {
                                if ((i == 0) && (SMSnumber[i] == '+'))
                                { // this is valid on the first position...but unlikely to be valid for sending
                                }
                                else
                                {
                                    if (!Char.IsDigit(SMSnumber[i]))
                                    {
                                        myResult = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

            }

            // The slot is written only on success, and the stored text keeps any whitespace and
            // leading '+'.
            if (myResult == true)
            {
                m_smsTextNumberList[_index] = SMSnumber;
            }

            return myResult;
        }

        public String GetSmsNumber(int Index)
        {
            String myResult = null;

            if (Index<0 || Index > m_smsTextNumberList.Length - 1)
            {
                myResult = null;
            }
            else
            { // return the text version
                myResult = m_smsTextNumberList[Index];
            }

            return myResult;
        }
    }
}
