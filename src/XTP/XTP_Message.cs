/*
 * Builds and parses XTP frames, each made of an SOH byte, a seven-byte header, the payload and a
 * two-byte checksum. Encode fills the fields from an opcode and payload and lays out the bytes,
 * while Decode copies a received frame and reads the same fields back. Both store Header as the
 * first eight bytes and Message as the whole frame, and the getters return what the most recent
 * call stored. The checksum that Encode appends comes from calcCRC, a bitwise CRC over everything
 * after SOH.
 */
namespace DUCX.XTP
{
	using System;
	using System.Collections.Generic;
    using System.Linq;

	class XTP_Message
	{
        const byte SOH = 0x01;
        /// <summary>
        /// Written as the source address (0xFB) of every encoded frame; Decode returns true only
        /// for frames whose source differs from it.
        /// </summary>
        const byte OURADDRESS = 0b11111011;
        
        private byte[] prvMessage;
        private byte[] prvHeader;
        private byte[] prvPayload;
        /// <summary>
        /// The 5-bit length code from the first header byte. Values 28 to 31 mark the long form,
        /// which stores the length separately and carries the opcode's upper bits; lower values are
        /// the payload length itself.
        /// </summary>
        private byte prvPayloadLength1;
        private byte prvRouteLength;
        private byte prvFlags;
        private UInt16 prvPayloadLength;
        private byte prvSystemAddress;
        private byte prvSource;
        private byte[] prvDest;
        private byte prvOpCode;

        public XTP_Message()
        {
        }

        public XTP_Message(byte opcode, byte[] payload)
        {
            Encode(opcode, payload);
        }

        public XTP_Message(byte[] msg)
        {
            Decode(msg);
        }

        public byte[] Header 
        {
            get { return prvHeader; }
        }
        public byte[] Message
        {
            get { return prvMessage; }
        }
        public byte[] Payload
        {
            get { return prvPayload; }
        }
        public byte[] CRC
        {
            get
            {
                // The last two bytes of the whole frame, whatever they hold; for an encoded frame
                // these are the calcCRC bytes, low byte first.
                byte[] crc = new byte[2];
                crc[0] = prvMessage[prvMessage.Length - 2];
                crc[1] = prvMessage[prvMessage.Length - 1];
                return crc;
            }
        }
        public UInt16 PayloadLength 
        {
            get { return prvPayloadLength; }
        }
        public byte SystemAddress
        {
            get { return prvSystemAddress; }
        }
        public byte Source 
        {
            get { return prvSource; }
        }
        public byte RouteLength 
        {
            get { return prvRouteLength; }
        }
        public byte[] Dest 
        {
            get { return prvDest; }
        }
        public byte OpCode
        {
            get { return prvOpCode; }
        }
        public byte Flags
        {
            get { return prvFlags; }
        }

        public void Encode(byte opcode, byte[] payload)
        {
            // Application
            prvPayload = (byte[]) payload.Clone();
            // Network
            // The length field carries the opcode's upper bits as Decode reads them back: 28 for
            // 0x80, 29 for 0x60, 30 for 0x40 and 31 for 0x20.
            prvPayloadLength1 = (byte)(32 - (opcode >> 5));
            prvRouteLength = 0;
            prvPayloadLength = (UInt16) payload.Length;
            prvSystemAddress = 0;
            prvSource = OURADDRESS;
            prvDest = new byte[1];
            prvDest[0] = 0;
            prvOpCode = (byte)(opcode & 0x1F);
            prvFlags = 0;

            List<byte> data = new List<byte>();

            // Low 5 bits hold the length code and the top 3 bits the route length, which is 0
            // here.
            byte first = (byte)((prvPayloadLength1 & 0x1F) + ((prvRouteLength & 0x07) << 5));
            data.Add(first);
            // Payload length, low byte first; only its low 16 bits are kept.
            data.Add((byte)(prvPayload.Length & 0xFF));
            data.Add((byte)((prvPayload.Length & 0xFF00) >> 8));
            data.Add(prvSystemAddress);
            data.Add(prvSource);
            data.Add(prvDest[0]);
            // Only the opcode's low 5 bits go in this byte; the upper bits travel in the length
            // code.
            data.Add((byte)((opcode & 0x1F) + ((prvFlags & 0x03) << 5)));

            for(int i=0; i<prvPayload.Length; i++)
            {
                data.Add(prvPayload[i]);
            }

            // Copied before the CRC and SOH are added, so the CRC covers the seven header bytes
            // and the payload but not SOH.
            byte[] msg = data.ToArray();

            // CRC
            byte[] crc = calcCRC(msg);

            data.Add(crc[0]);
            data.Add(crc[1]);

            // Example: opcode 0x85 with payload AA gives 01 1C 01 00 00 FB 00 05 AA followed by
            // the two CRC bytes, eleven bytes in all.
            data.Insert(0, SOH);

            prvMessage = data.ToArray();

            // Header is SOH plus the seven header bytes.
            prvHeader = new byte[8];
            for(int i=0; i<8 && i <prvMessage.Length; i++)
            {
                prvHeader[i] = prvMessage[i];
            }
            
        }

        public bool Decode(byte[] msg)
        {
            bool forme = false;

            prvMessage = (byte[])msg.Clone();

            // Header is copied before the frame is checked, so even a short or rejected frame gets
            // one, zero-filled past the frame's end.
            prvHeader = new byte[8];
            for(int i=0; i<8 && i < prvMessage.Length; i++)
            {
                prvHeader[i] = prvMessage[i];
            }

            // Frames shorter than ten bytes, or not starting with SOH, are not parsed: the fields
            // keep their earlier values (null on a fresh object) and the method returns false.
            if(msg.Length >= 10 && msg[0] == SOH)
            {
                prvPayloadLength1 = (byte)(msg[1] & 0x1F);
                prvRouteLength = (byte)((msg[1] >> 5) & 0x07);
                // Long form takes the length from bytes 2-3, low byte first, plus a system
                // address; short form uses the code itself (0-27) as the length and sets the
                // system address to 0.
                if (prvPayloadLength1 >= 28)
                {
                    prvPayloadLength = (ushort)(msg[2] + (msg[3] << 8));
                    prvSystemAddress = msg[4];
                }
                else
                {
                    prvPayloadLength = prvPayloadLength1;
                    prvSystemAddress = 0;
                }
                prvSource = msg[5];
                int i = 0;
                // RouteLength is 3 bits, so at most 8 bytes are copied from index 6 on, which fits
                // the 8-byte array.
                prvDest = new byte[8];
                do
                {
                    prvDest[i] = msg[6 + i];
                }while (++i <= prvRouteLength);
                prvOpCode = (byte)(msg[7] & 0x1F);
                prvFlags = (byte)((msg[7] >> 5) & 0x03);
                if (prvPayloadLength1 >= 28)
                {
                    // Restores the opcode's upper bits from the length code: a code of 28 adds
                    // 0x80, so an opcode byte of 0x05 decodes to 0x85.
                    prvOpCode += (byte)((32 - prvPayloadLength1) << 5);
                }

                // Sized by the declared length; if the frame runs out first, the remaining bytes
                // stay zero.
                prvPayload = new byte[prvPayloadLength];
                for(int ii=0; ii<prvPayloadLength && 8+ii<msg.Length; ii++)
                {
                    prvPayload[ii] = msg[8 + ii];
                }
                if (prvSource != OURADDRESS)
                {
                    forme = true;
                }
            }

            return forme;
        }

        /// <summary>
        /// Bitwise form of the reflected 0x8408 CRC, starting at zero with no final inversion and
        /// returning the result low byte first. Input 01 gives 89 11, while CRC16 gives 76 EE for
        /// the same byte, the bitwise complement.
        /// </summary>
        public byte[] calcCRC(byte[] msg)
        {
            ushort i;
            ushort cs = 0;
            byte b, j, a;
            byte[] cst = new byte[2];

            for (i = 0; i < msg.Length; i++)
            {
                j = 8;
                a = msg[i];
                do
                {
                    // Each input bit, taken LSB first and XORed with the state's low bit, decides
                    // whether the polynomial is XORed in after the shift.
                    b = (byte)(((byte)cs) ^ (a & 1));
                    a >>= 1;
                    cs >>= 1;
                    if ((b & 1) == 1)
                    { cs ^= 0x8408; }
                } while (--j != 0);
            }
            cst[0] = (byte)(cs & 0xFF);
            cst[1] = (byte)((cs & 0xFF00) >> 8);
            return cst;
        }

        /// <summary>
        /// Same computation as calcCRC, except that its loop index is an int rather than a ushort.
        /// </summary>
        public byte[] calcLongCRC(byte[] msg)
        {
            int i;
            ushort cs = 0;
            byte b, j, a;
            byte[] cst = new byte[2];

            for (i = 0; i < msg.Length; i++)
            {
                j = 8;
                a = msg[i];
                do
                {
                    b = (byte)(((byte)cs) ^ (a & 1));
                    a >>= 1;
                    cs >>= 1;
                    if ((b & 1) == 1)
                    { cs ^= 0x8408;}
                } while (--j != 0);
            }
            cst[0] = (byte)(cs & 0xFF);
            cst[1] = (byte)((cs & 0xFF00) >> 8);
            return cst;

        }
    
        /// <summary>
        /// Uses the CRC16 class, whose result is the inverted form of calcCRC's result.
        /// </summary>
        private byte[] CRCenc(List<byte> data)
        {
            CRC16 crc = new CRC16();
            byte[] crcvalue = crc.ComputeHash(data.ToArray());
            
            return crcvalue;
        }

        private bool CRCcheck(byte[] payload, byte[] CRC)
        {
            CRC16 crc = new CRC16();
            byte[] crcvalue = crc.ComputeHash(payload);
            // True only when a CRC was given and both of its bytes match CRC16's result for the
            // payload.
            if (CRC != null && crcvalue.SequenceEqual(CRC))
                return true;
            else
                return false;
        }
    }
}
