/*
 * Holds the settings of one communications port. The interface, APN, user name and password are
 * kept as text, and the address, subnet mask and gateway as four-byte arrays. Channel, aerial
 * gain, cable length and cable type are single bytes. Each text setting also has a fixed-length
 * byte-array form, built by ConvertStringToArray on every read. Each address also has a
 * dotted-text form, converted through ipStringToByte and ConvertIParrayToString.
 */
using System;
using System.Linq;
using DUCX.Constants;

namespace DUCX.Configuration
{
    public class cPortParams
    {
        string m_Interface = "";
        string m_apn = "";
        string m_userName = "";
        string m_password = "";
        byte[] m_ipAddress = new byte[4];
        byte[] m_subnetMask = new byte[4];
        byte[] m_defaultGateway = new byte[4];
        byte m_channel = 1;
        sbyte m_aerialGain = 0;
        byte m_cableLength = 0;
        byte m_CableType = 2;




        /// <summary>
        /// Splits on dots and parses the first four parts; extra parts are ignored, fewer than four
        /// throw IndexOutOfRangeException and non-numeric parts throw FormatException.
        /// </summary>
        public byte[] ipStringToByte(string _ipAddress)
        {
            string[] IPStrs = _ipAddress.Split('.');

            byte[] addrBytes = new byte[4];
            for (int i = 0; i < 4; ++i)
            {
                addrBytes[i] = (byte)int.Parse(IPStrs[i]);
            }
            return addrBytes;            
        }

        private string ConvertIParrayToString(byte[] _addrBytes)
        {
            string[] strIpAddr = { "", "", "", "" };

            for (int i = 0; i < 4; ++i)
            {
                strIpAddr[i] = _addrBytes[i].ToString();
            }

             return String.Join(".", strIpAddr);
        }

        /// <summary>
        /// Returns _byteCount bytes holding the string's characters as bytes followed by zero
        /// padding, e.g. "ab" with 5 gives {97, 98, 0, 0, 0}.
        /// </summary>
        public byte[] ConvertStringToArray(string _string, int _byteCount)
        {
            byte[] arrayByte = new byte[_byteCount];
            int j = 0;
            int sLen = _string.Length;

            // The string must be at least two shorter than _byteCount: with _byteCount 10, up to 8
            // characters fit and leave two zero bytes, while 9 or more return a single zero byte
            // instead.
            if (sLen + 1 < _byteCount)
            {
                for (int i = 0; i < _byteCount; i++)
                {
                    if (i < sLen)
                    {
                        arrayByte[j++] = (byte)_string[i];
                    }
                    else
                    {
                        arrayByte[j++] = 0;		                // NULL terminate _string
                    }
                }
            }
            else
                arrayByte = new byte[1];

            return arrayByte;
        }

        public string APN { get { return m_apn;} set { m_apn = value; } }
        public byte[] ApnBytes { get { return ConvertStringToArray(m_apn, Defines.APN_MAX_LEN); } }
        public string Interface { get { return m_Interface; } set { m_Interface = value; } }
        public string UserName { get { return m_userName; } set { m_userName = value; } }
        public byte[] UserNameBytes { get { return ConvertStringToArray(m_userName, Defines.USERNAME_MAX_LEN); } }
        public string Password { get { return m_password; } set { m_password = value; } }
        public byte[] PasswordBytes { get { return ConvertStringToArray(m_password, Defines.PASSWORD_MAX_LEN); } }
        public byte[] IpAddress { get { return m_ipAddress; } set { m_ipAddress = value; } }
        /// <summary>
        /// Setting the text replaces the stored array with one parsed from it; a string that fails
        /// to parse throws before the assignment, so the old address stays.
        /// </summary>
        public string IpAddressString { get { return ConvertIParrayToString(m_ipAddress); } set { m_ipAddress = ipStringToByte(value); } }
        public byte[] SubnetMask { get { return m_subnetMask; } set { m_subnetMask = value; } }
        public string SubnetMaskString { get { return ConvertIParrayToString(m_subnetMask); } set { m_subnetMask = ipStringToByte(value); } }
        public byte[] DefaultGateway { get { return m_defaultGateway; } set { m_defaultGateway = value; } }
        public string DefaultGatewayString { get { return ConvertIParrayToString(m_defaultGateway); } set { m_defaultGateway = ipStringToByte(value); } }
        public byte Channel { get { return m_channel; } set { m_channel = value; } }
        public sbyte AerialGain { get { return m_aerialGain; } set { m_aerialGain = value; } }
        public byte CableLength { get { return m_cableLength; } set { m_cableLength = value; } }
        public byte CableType { get { return m_CableType; } set { m_CableType = value; } }

        /// <summary>
        /// A copy to edit, so that setting its values leaves this object as it was. The address
        /// arrays are shared until one is replaced through its setter.
        /// </summary>
        public cPortParams Copy()
        {
            return (cPortParams)MemberwiseClone();
        }
    }
}
