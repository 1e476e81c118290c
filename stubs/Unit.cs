// Stand-in for the radio telemetry unit at the far end of the serial line. It reads the
// program's frames on standard input and answers on standard output (socat joins both to a
// pseudo-terminal), keeping in memory the configuration it is sent (empty at start) and the
// firmware images of its two banks. It logs each message it handles on standard error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

static class Unit
{
    const byte STATUS = 128, DRT_WRITE = 129, DRT_READ = 130, SYS_WRITE = 131, SYS_READ = 132,
        DRT_TEXT_WRITE = 133, DRT_TEXT_READ = 134, COMMS_WRITE = 135, COMMS_READ = 136, ACK = 137,
        DEVICE_RESET = 139, IP_WRITE = 141, IP_READ = 142, PORT_WRITE = 143, PORT_READ = 144,
        DFU_INIT = 145, DFU_CANCEL = 146, DFU_DATA = 147, DFU_VERIFY = 148, DFU_SELECT = 149,
        DFU_RESET = 150, SMS_WRITE = 151, SMS_READ = 152;
    const ushort FIRMWARE_VERSION = 0x1012; // 1.0.18
    const byte DFU_STATE_IDLE = 0, DFU_STATE_INITIALISING = 1, DFU_STATE_DATA = 2, DFU_STATE_VERIFY = 3;
    const byte DFU_CANCEL_REASON_UNEXPECTED_MSG = 0, DFU_CANCEL_REASON_VERIFY_FAIL = 7;

    static Stream output;
    static ushort routeCount;
    static Dictionary<int, byte[]> routes = new Dictionary<int, byte[]>();
    static Dictionary<int, byte[]> routeTexts = new Dictionary<int, byte[]>();
    static byte[] system = DefaultSystemConfig();
    static byte[] commsRouting = new byte[251];
    static byte[] ipTable = new byte[251 * 4];
    static byte[] portParameters = new byte[2 * 106];
    static byte[] smsNumbers = new byte[15 * 16];
    static byte currentBank = 1, upgradeBank = 2, dfuState = DFU_STATE_IDLE;
    static List<byte> upgradeImage = new List<byte>();
    static Dictionary<byte, byte[]> banks = new Dictionary<byte, byte[]>();

    static void Main()
    {
        Stream input = Console.OpenStandardInput();
        output = Console.OpenStandardOutput();
        List<byte> frame = new List<byte>();
        byte[] buffer = new byte[512];
        int count;

        while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            foreach (byte b in buffer.Take(count))
            {
                if (frame.Count == 0 && b != 1)
                {
                    continue; // wait for the start code
                }
                frame.Add(b);
                if (frame.Count >= 4 && frame.Count == 8 + frame[2] + (frame[3] << 8) + 2)
                {
                    Handle(frame.ToArray());
                    frame.Clear();
                }
            }
        }
    }

    static void Handle(byte[] frame)
    {
        byte opcode = (byte)((frame[7] & 0x1F) + ((32 - (frame[1] & 0x1F)) << 5));
        byte[] payload = frame.Skip(8).Take(frame.Length - 10).ToArray();
        int index = payload.Length >= 2 ? payload[0] + (payload[1] << 8) : 0;
        Console.Error.WriteLine("unit: opcode " + opcode + ", " + payload.Length + " bytes");

        switch (opcode)
        {
            case STATUS:
                uint now = (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
                Reply(STATUS, new byte[] { 1, FIRMWARE_VERSION & 0xFF, FIRMWARE_VERSION >> 8, currentBank,
                    (byte)now, (byte)(now >> 8), (byte)(now >> 16), (byte)(now >> 24), 0, 0, 0, 0,
                    0, 2, 1, 13, 7 }); // flash size 512, mains, COM1 radio RC1660, COM2 Ethernet
                break;
            case DRT_WRITE:
                if (index == 0xFFFF) { routeCount = (ushort)(payload[2] + (payload[3] << 8)); routes.Clear(); routeTexts.Clear(); }
                else routes[index] = payload;
                Reply(ACK, new byte[0]);
                break;
            case DRT_READ:
                Reply(DRT_READ, index == 0xFFFF ? new byte[] { 0xFF, 0xFF, (byte)routeCount, (byte)(routeCount >> 8) }
                    : Stored(routes, index, 14));
                break;
            case DRT_TEXT_WRITE: routeTexts[index] = payload; Reply(ACK, new byte[0]); break;
            case DRT_TEXT_READ: Reply(DRT_TEXT_READ, Stored(routeTexts, index, 84)); break;
            case SYS_WRITE: system = payload; Reply(ACK, new byte[0]); break;
            case SYS_READ: Reply(SYS_READ, system); break;
            case COMMS_WRITE: commsRouting = payload; Reply(ACK, new byte[0]); break;
            case COMMS_READ: Reply(COMMS_READ, commsRouting); break;
            case IP_WRITE:
                Array.Copy(payload, 4, ipTable, index * 4, payload.Length - 4);
                Reply(ACK, new byte[0]);
                break;
            case IP_READ:
                int entries = payload[2] + (payload[3] << 8);
                Reply(IP_READ, payload.Take(4).Concat(ipTable.Skip(index * 4).Take(entries * 4)).ToArray());
                break;
            case PORT_WRITE:
                if (payload.Length == portParameters.Length) portParameters = payload;
                Reply(ACK, new byte[0]);
                break;
            case PORT_READ: Reply(PORT_READ, portParameters); break;
            case SMS_WRITE:
                smsNumbers = new byte[smsNumbers.Length];
                Array.Copy(payload, smsNumbers, Math.Min(payload.Length / 16 * 16, smsNumbers.Length));
                Reply(ACK, new byte[0]);
                break;
            case SMS_READ: Reply(SMS_READ, smsNumbers); break;
            case DEVICE_RESET: Reply(DEVICE_RESET, new byte[4]); break;
            case DFU_INIT:
                dfuState = payload.Length == 0 ? DFU_STATE_INITIALISING : DFU_STATE_DATA;
                upgradeImage.Clear();
                Reply(DFU_INIT, payload.Take(8).Concat(new byte[8 - Math.Min(8, payload.Length)]).Concat(new[] { currentBank, upgradeBank }).ToArray());
                break;
            case DFU_DATA:
                if (dfuState != DFU_STATE_DATA) { CancelUpgrade(DFU_CANCEL_REASON_UNEXPECTED_MSG); break; }
                upgradeImage.AddRange(payload.Skip(6).Take(payload[4] + (payload[5] << 8)));
                Reply(ACK, new byte[0]);
                break;
            case DFU_VERIFY:
                byte[] crc = Crc(upgradeImage.ToArray());
                if (dfuState != DFU_STATE_DATA || payload.Length < 2 || crc[0] != payload[0] || crc[1] != payload[1])
                {
                    dfuState = DFU_STATE_VERIFY;
                    CancelUpgrade(DFU_CANCEL_REASON_VERIFY_FAIL);
                    break;
                }
                banks[upgradeBank] = upgradeImage.ToArray();
                Console.Error.WriteLine("unit: bank " + upgradeBank + " holds " + upgradeImage.Count + " bytes, CRC " + (crc[0] + (crc[1] << 8)));
                dfuState = DFU_STATE_IDLE;
                Reply(ACK, new byte[0]);
                break;
            case DFU_SELECT:
                byte bank = currentBank;
                currentBank = upgradeBank;
                upgradeBank = bank;
                Console.Error.WriteLine("unit: bank " + currentBank + " selected");
                Reply(ACK, new byte[0]);
                break;
            case DFU_RESET: Reply(ACK, new byte[0]); break;
            case DFU_CANCEL: CancelUpgrade(DFU_CANCEL_REASON_UNEXPECTED_MSG); break;
        }
    }

    static void CancelUpgrade(byte reason)
    {
        Reply(DFU_CANCEL, new[] { dfuState, reason });
        dfuState = DFU_STATE_IDLE;
        upgradeImage.Clear();
    }

    /// <summary>
    /// An entry as it was written, or an empty entry carrying its index.
    /// </summary>
    static byte[] Stored(Dictionary<int, byte[]> table, int index, int size)
    {
        byte[] entry;
        return table.TryGetValue(index, out entry) ? entry : new byte[] { (byte)index, (byte)(index >> 8) }.Concat(new byte[size - 2]).ToArray();
    }

    /// <summary>
    /// A valid system configuration for a unit never written: no ports, 900 s slow scan rate,
    /// 9600 baud 8N1 on each port.
    /// </summary>
    static byte[] DefaultSystemConfig()
    {
        byte[] config = new byte[117];
        byte[] start = { 2, 10, 2, 100, 0, 0, 0, 0, 3, 0, 3, 3, 0, 0, 0x84, 0x03, 0, 0, 15, 10, 0, 0, 0, 5, 0, 100, 0, 0 };
        start.CopyTo(config, 0);
        for (int port = 0; port < 3; port++)
        {
            new byte[] { 0x80, 0x25, 0, 0, 1, 2, 0, 0, 20, 0, 0 }.CopyTo(config, 28 + port * 11);
        }
        return config;
    }

    static void Reply(byte opcode, byte[] payload)
    {
        List<byte> frame = new List<byte> { (byte)(32 - (opcode >> 5)), (byte)payload.Length, (byte)(payload.Length >> 8), 0, 1, 0xFB, (byte)(opcode & 0x1F) };
        frame.AddRange(payload);
        frame.AddRange(Crc(frame.ToArray()));
        frame.Insert(0, 1);
        output.Write(frame.ToArray(), 0, frame.Count);
        output.Flush();
    }

    /// <summary>
    /// The frame checksum: reflected polynomial 0x8408 from zero, low byte first.
    /// </summary>
    static byte[] Crc(byte[] data)
    {
        ushort crc = 0;
        foreach (byte value in data)
        {
            byte b = value;
            for (int bit = 0; bit < 8; bit++, b >>= 1)
            {
                bool xor = ((crc ^ b) & 1) != 0;
                crc >>= 1;
                if (xor) crc ^= 0x8408;
            }
        }
        return new[] { (byte)crc, (byte)(crc >> 8) };
    }
}
