/*
 * Computes a 16-bit CRC as a HashAlgorithm, using a 256-entry lookup table built for each
 * polynomial. Tables are kept in a static synchronized cache, so instances with the same
 * polynomial share one table. The state starts at zero, each input byte is folded in through the
 * table, and the final value is inverted and returned low byte first. The static Compute overloads
 * all run through one shared default instance and return the two bytes as an Int16.
 */
namespace DUCX.XTP
{
    using System;
    using System.Security.Cryptography;
    using System.IO;
    using System.Collections;
    using System.Text;

    public class CRC16 : HashAlgorithm
    {
        public static readonly UInt16 DefaultPolynomial = 0x8408;
        private static UInt16 _allOnes = 0xFFFF;
        /// <summary>
        /// Keyed by polynomial; a table is not changed after it is built.
        /// </summary>
        private static Hashtable _crc16TablesCache = Hashtable.Synchronized(new Hashtable());
        private static CRC16 _defaultCRC = new CRC16();

        private UInt16[] _crc16Table;
        private UInt16 _crc;

        public CRC16() : this(DefaultPolynomial) {}

        public CRC16(UInt16 polynomial)
        {
            this.HashSizeValue = 16;
            _crc16Table = (UInt16[]) _crc16TablesCache[polynomial];
            if(_crc16Table == null)
            {
                _crc16Table = _buildCRC16Table(polynomial);
                _crc16TablesCache.Add(polynomial, _crc16Table);
            }
            Initialize();
        }

        public override void Initialize()
        {
            _crc = 0;
        }

        protected override void HashCore(byte[] buffer, int offset, int count)
        {
            // Stops at the end of the buffer even if offset + count goes past it.
            for (int x = offset; x < offset + count && x < buffer.Length; x++)
            {
                // Table-driven step for a reflected CRC: the low byte of the state XOR the input
                // byte selects a table entry, which is XORed into the state shifted right by 8.
                // Example: from state 0, input 0x01 gives index 1 and state 0x1189.
                byte index = (byte)(_crc ^ buffer[x]);
                _crc = (unchecked((ushort)(_crc >> 8)));
                _crc ^= _crc16Table[index];
            }
        }

        protected override byte[] HashFinal()
        {
            byte[] finalHash = new byte[2];
            // Example: for empty input the state stays 0, the inverted value is 0xFFFF and the
            // result is FF FF.
            UInt16 finalCRC = (ushort)(_crc ^ _allOnes);

            finalHash[0] = (byte)(finalCRC & 0x00FF);
            finalHash[1] = (byte)((finalCRC >> 8) & 0x00FF);

            return finalHash;


        }

        public static Int16 Compute(string asciiString)
        {
            _defaultCRC.Initialize();
            // Values above 0x7FFF come back negative; FF FF gives -1 on a little-endian machine.
            return ToInt16(_defaultCRC.ComputeHash(asciiString));
        }

        public static Int16 Compute(System.IO.Stream inputStream)
        {
            _defaultCRC.Initialize();
            return ToInt16(_defaultCRC.ComputeHash(inputStream));
        }

        public static Int16 Compute(byte[] buffer)
        {
            _defaultCRC.Initialize();
            return ToInt16(_defaultCRC.ComputeHash(buffer));
        }

        public static Int16 Compute(byte[] buffer, int offset, int count)
        {
            _defaultCRC.Initialize();
            return ToInt16(_defaultCRC.ComputeHash(buffer, offset, count));
        }

        public byte[] ComputeHash(string asciiString)
        {
            // ASCII encoding turns any character outside 0-127 into '?', so such strings hash as
            // if they held '?'.
            byte[] rawBytes = System.Text.Encoding.ASCII.GetBytes(asciiString);
            return ComputeHash(rawBytes);
        }

        public byte[] ComputeHash(System.IO.Stream inputStream)
        {

            byte[] buffer = new byte[4096];
            int bytesRead;
            Initialize();
            // Reads in 4096-byte chunks until Read returns 0; the CRC state carries over from one
            // chunk to the next.
            while((bytesRead = inputStream.Read(buffer, 0, 4096)) > 0)
            {
                HashCore(buffer, 0, bytesRead);
            }
            return HashFinal();
        }

        public byte[] ComputeHash(byte[] buffer)
        {
            return ComputeHash(buffer, 0, buffer.Length);
        }

        public byte[] ComputeHash(byte[] buffer, int offset, int count)
        {
            // Each hash starts from zero, so the same object gives the same result every time.
            Initialize();
            HashCore(buffer, offset, count);
            return HashFinal();
        }

        private static UInt16[] _buildCRC16Table(UInt16 polynomial)
        {
            UInt16[] table = new UInt16[256];
            UInt16 value;
            UInt16 temp;
            for (UInt16 i = 0; i < table.Length; ++i)
            {
                value = 0;
                temp = i;
                for (byte j = 0; j < 8; ++j)
                {
                    // Bits are processed LSB first. For i = 1 the eight steps go 0x8408, 0x4204,
                    // 0x2102, 0x1081, 0x8C48, 0x4624, 0x2312, 0x1189.
                    if (((value ^ temp) & 0x0001) != 0)
                    {
                        value = (UInt16)((value >> 1) ^ polynomial);
                    }
                    else
                    {
                        value >>= 1;
                    }
                    temp >>= 1;
                }
                table[i] = value;
            }
            return table;
        }

        private static Int16 ToInt16(byte[] buffer)
        {
            return BitConverter.ToInt16(buffer, 0);
        }
    }
}
