using System;

namespace DUCX.Constants
{
  public class cFirmwareVersion
  {
    // code to convert firmware version number from radio protocol
    // to textfield, and from textfield to radio protocol

    public static UInt16 ToUInt(ushort a, ushort b, ushort c)
    {
      // a takes the top nibble, b the next nibble and c the low byte. For example, 1, 2, 3 gives
      // 0x1203.
      return (UInt16)((a * 0x1000) | (b * 0x0100) | (c));
    }

    /// <summary>
    /// Expects text in the form "a.b.c". Fewer than three parts, or non-numeric parts, throw.
    /// </summary>
    public static UInt16 ToUInt(string Text)
    {
      string[] StringArray;
      UInt16 a, b, c;

      StringArray = Text.Split('.');

      a = (UInt16)(Convert.ToUInt16(StringArray[0]) * 0x1000);
      b = (UInt16)(Convert.ToUInt16(StringArray[1]) * 0x0100);
      c = (UInt16)(Convert.ToUInt16(StringArray[2]));

      return (UInt16)(a + b + c);
    }

    /// <summary>
    /// Reverses ToUInt. For example, 0x1203 gives "1.2.3".
    /// </summary>
    public static string ToString(UInt16 Value)
    {
      return ((Value >> 0xc) & 0x0f).ToString() + "."
           + ((Value >> 0x8) & 0x0f).ToString() + "."
           + (Value & 0xFF).ToString();
    }
  }
}
