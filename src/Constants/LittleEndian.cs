/*
 * Combines two bytes into a 16-bit value, first byte low: 0x34, 0x12 gives 0x1234.
 */
namespace DUCX.Constants
{
  public class LittleEndian
  {
    public ushort ToUInt16(byte Byte0, byte Byte1)
    {
      return (ushort)(Byte0 + (Byte1 << 8));
    }
  }
}
