/*
 * Holds a fixed list of radio channel numbers with their display texts and converts between list
 * index, channel number and text. Separator entries of number 0 and empty text split the list into
 * groups, and channel numbers repeat across groups. Number-to-text lookup therefore takes a start
 * index to pick the group, while text-to-number lookup relies on each text being unique.
 */
using System.Collections.Generic;

namespace DUCX.Constants
{
  public class cRadioChannel
  {
    /// <summary>
    /// Immutable pair set once by the constructor: a channel number and the exact text shown for
    /// it.
    /// </summary>
    public struct tRadioChannel
    {
      private int prvChannelNo;
      private string prvText;

      public tRadioChannel(int ChannelNo, string Text)
      {
        prvChannelNo = ChannelNo;
        prvText = Text;
      }

      public int ChannelNo
      {
        get
        {
          return prvChannelNo;
        }
      }

      public string Text
      {
        get
        {
          return prvText;
        }
      }

      
    }



    /// <summary>
    /// Six groups, each followed by a (0, "") separator, giving 56 entries in total. The first
    /// group runs 1 to 32 without 20 at indices 0 to 30, and the second runs 1 to 10 from index 32.
    /// Text matching is exact, including the two spaces after single-digit numbers in the first two
    /// groups.
    /// </summary>
    private static readonly List<tRadioChannel> LookUp = new List<tRadioChannel>() 
    {
      new tRadioChannel(1, "1  (458.5125MHz)"),
      new tRadioChannel(2, "2  (458.5250MHz)"),
      new tRadioChannel(3, "3  (458.5375MHz)"),
      new tRadioChannel(4, "4  (458.5500MHz)"),
      new tRadioChannel(5, "5  (458.5625MHz)"),
      new tRadioChannel(6, "6  (458.5750MHz)"),
      new tRadioChannel(7, "7  (458.5875MHz)"),
      new tRadioChannel(8, "8  (458.6000MHz)"),
      new tRadioChannel(9, "9  (458.6125MHz)"),
      new tRadioChannel(10,"10 (458.6250MHz)"),
      new tRadioChannel(11,"11 (458.6375MHz)"),
      new tRadioChannel(12,"12 (458.6500MHz)"),
      new tRadioChannel(13,"13 (458.6625MHz)"),
      new tRadioChannel(14,"14 (458.6750MHz)"),
      new tRadioChannel(15,"15 (458.6875MHz)"),
      new tRadioChannel(16,"16 (458.7000MHz)"),
      new tRadioChannel(17,"17 (458.7125MHz)"),
      new tRadioChannel(18,"18 (458.7250MHz)"),
      new tRadioChannel(19,"19 (458.7375MHz)"),
      new tRadioChannel(21,"21 (458.7625MHz)"),
      new tRadioChannel(22,"22 (458.7750MHz)"),
      new tRadioChannel(23,"23 (458.7875MHz)"),
      new tRadioChannel(24,"24 (458.8000MHz)"),
      new tRadioChannel(25,"25 (458.8125MHz)"),
      new tRadioChannel(26,"26 (458.8500MHz)"),
      new tRadioChannel(27,"27 (458.8625MHz)"),
      new tRadioChannel(28,"28 (458.8750MHz)"),
      new tRadioChannel(29,"29 (458.8875MHz)"),
      new tRadioChannel(30,"30 (458.9125MHz)"),
      new tRadioChannel(31,"31 (458.9250MHz)"),
      new tRadioChannel(32,"32 (458.9375MHz)"),
      new tRadioChannel( 0, ""),

      new tRadioChannel(1, "1  (869.4125MHz)"),
      new tRadioChannel(2, "2  (869.4375MHz)"),
      new tRadioChannel(3, "3  (869.4625MHz)"),
      new tRadioChannel(4, "4  (869.4875MHz)"),
      new tRadioChannel(5, "5  (869.5125MHz)"),
      new tRadioChannel(6, "6  (869.5375MHz)"),
      new tRadioChannel(7, "7  (869.5625MHz)"),
      new tRadioChannel(8, "8  (869.5875MHz)"),
      new tRadioChannel(9, "9  (869.6125MHz)"),
      new tRadioChannel(10,"10 (869.6375MHz)"),
      new tRadioChannel( 0, ""),

      new tRadioChannel(75, "1 (457.9375MHz) - ch 75"),
      new tRadioChannel(87, "2 (458.0875MHz) - ch 87"),
      new tRadioChannel(155, "3 (463.4375MHz) - ch 155"),
      new tRadioChannel(167, "4 (463.5875MHz) - ch 167"),
      new tRadioChannel( 0, ""),

      new tRadioChannel( 61, "1 (457.7625MHz) - ch 61"),
      new tRadioChannel( 0, ""),
        
      new tRadioChannel(81,  "1 (458.0125MHz)"),
      new tRadioChannel(161, "2 (463.5125MHz)"),
      new tRadioChannel(0,""),

      new tRadioChannel(73,"1 (457.9125MHz) - ch 73"),
      new tRadioChannel(153,"2 (463.4125MHz) - ch 153"),
      new tRadioChannel( 0, "")

    };


    /// <summary>
    /// The number of entries, separators included.
    /// </summary>
    public static int MAX_NUM_ITEMS { get { return LookUp.Count; } }

    /// <summary>
    /// Index is a list position with separators counted; an index outside 0 to MAX_NUM_ITEMS - 1
    /// makes the List indexer throw.
    /// </summary>
    public static int ChannelNo(int Index)
    {
      return LookUp[Index].ChannelNo;
    }

    public static string ChannelText(int Index)
    {
      return LookUp[Index].Text;
    }

    /// <summary>
    /// Returns the number of the first entry whose text matches exactly; an empty text hits the
    /// first separator and gives 0. Unknown or null text falls back to index 1, giving 2.
    /// </summary>
    public static int ConvertTextToChannelNo(string Text)
    {
      int i = 0;

      for (; i < LookUp.Count; i++)
      {
        if (LookUp[i].Text.Equals(Text))
        {
          break;
        }
      }

      if (i >= LookUp.Count)
      {
        i = 1;
      }
      
      return LookUp[i].ChannelNo;
    }


    /// <summary>
    /// Searches from LookupStart onward: number 1 from start 0 gives "1  (458.5125MHz)", and from
    /// start 32 gives "1  (869.4125MHz)". A number not found after the start falls back to index 0
    /// whatever the start.
    /// </summary>
    public static string ConvertChannelNoToText(int ChannelNo, int LookupStart)
    {
      int i = LookupStart;

      for (; i < LookUp.Count; i++)
      {
        if (LookUp[i].ChannelNo.Equals(ChannelNo))
        {
          break;
        }
      }


      if (i >= LookUp.Count)
      {
        i = 0;
      }

      return LookUp[i].Text;
    }


  }
}
