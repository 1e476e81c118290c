using System; 
using System.Linq;

using DUCX.Constants;
using DUCX.Message;

namespace DUCX.Configuration
{
    /// <summary>
    /// Class holds list of IP addresses for stations
    /// Convert IP address from text to bye arrary format (byte[4]
    /// from byte[4] to UInt32
    /// and private method from UInt32 to text
    /// </summary>
    public class IPaddressTable
    {
        /// <summary>
        /// Indexed directly by station address. Slot 0 exists, so 251 entries cover addresses 0 to
        /// 250.
        /// </summary>
        private uint[] m_ipList = new uint[Defines.IP_MAX_ENTRIES];

        public uint[] IPlist
        {
            get { return m_ipList; }
            set { m_ipList = value; }
        }

        /// <summary>
        /// Returns false only for a null array or one whose length is not 4. An address of 251 or
        /// more is ignored but still returns true.
        /// </summary>
        public bool AddIpAddrByte(uint _StationAddress, byte[] _ipAddr)
        {
            bool result = true;
            Serialise serialiser = new Serialise();

            if (_ipAddr != null)
            {
                if (_ipAddr.Length == 4)
                {
                    if (_StationAddress < Defines.IP_MAX_ENTRIES) // 1-250
                    {
                        m_ipList[_StationAddress] = serialiser.toUInt32(_ipAddr);
                    }
                }
                else
                {
                    result = false;
                }
            }
            else {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Expects dotted-quad text. Fewer than four parts throws and extra parts are ignored. Each
        /// part is cast to byte, so "256" becomes 0. The address is not range-checked here, and the
        /// method always returns true.
        /// </summary>
        public bool AddIpAddrString(uint _StationAddress, string _ipAddr)
        {
            bool result = true;
            Serialise serialiser = new Serialise();
             
            string[] ipAddrList = (_ipAddr).Split('.');

            byte[] ipAddrAsByte = new byte[4];

            for (int i = 0; i < 4; i++)
            {
                ipAddrAsByte[i] = (byte)int.Parse(ipAddrList[i]);
            }

            m_ipList[_StationAddress] = serialiser.toUInt32(ipAddrAsByte);

            return result;
        }


        public string GetIpString(uint Index)
        { // return text value in dot notation
            return getStringVersion(m_ipList[Index]);
        }

        /// <summary>
        /// Private method that converts Raw IP address to
        /// dot notation version
        /// </summary>
        /// <param name="_rawIpAddress">raw is UINT32 version</param>
        /// <returns>String version of form nnn.nnn.nnn.nnn</returns>
        private string getStringVersion(UInt32 _rawIpAddress)
        {
            Serialise serialiser = new Serialise();

            string[] _temp = new string[4] { "", "", "", "" };

            for (int i = 0; i < 4; i++)
            {
                _temp[i] = serialiser.toByte(_rawIpAddress, i).ToString();
            }
            return String.Join(".", _temp);
        }
    }
}
