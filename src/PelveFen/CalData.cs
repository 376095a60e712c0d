using System;
using System.Collections.Generic;

namespace PelveFen
{
  /// <summary>
  /// Wraps a Cal for one table set with a cursor (_pos corner, _sel cell) that the property
  /// setters clamp to the table bounds. The cells are capped at the set's maximum damper value.
  /// </summary>
  public class CalData
  {
    public Cal Values;

    private int _pos;
    private int _sel;

    public CalData(int index)
    {
      _pos = 0;
      _sel = 0;
      Values = new Cal(VehicleChoiceManager.getInstance().getMaxDamperValues()[index]);
    }
    public CalData(int index, Scanner inFile) : this(index)
    {
      for (int i = 0; i < Cal.Length; ++i)
      {
        for (int j = 0; j < Cal.Depth; ++j)
        {
          Values[i, j] = (ushort)inFile.NextInt();
        }
      }
    }

    /// <summary>
    /// Per corner, cells at 0 are empty. They are filled by straight lines through the set cells:
    /// between two set cells along the line joining them, before the first and after the last set
    /// cell along the line of the first or last pair. A corner with fewer than two set cells stays
    /// unchanged.
    /// </summary>
    public void fillEmpty()
    {
      for (int i = 0; i < Cal.Length; ++i)
      {
        List<int> set = new List<int>();
        for (int j = 0; j < Cal.Depth; ++j)
        {
          if (Values[i, j] != 0) { set.Add(j); }
        }
        if (set.Count < 2) { continue; }
        int p = 0;
        for (int l = 0; l < Cal.Depth; ++l)
        {
          if (p < set.Count - 2 && l > set[p + 1]) { ++p; }
          if (Values[i, l] != 0) { continue; }
          int j = set[p], k = set[p + 1];
          int val = Values[i, j] + (l - j) * (Values[i, k] - Values[i, j]) / (k - j);
          Values[i, l] = (ushort)(val < 0 ? 0 : Math.Min(val, ushort.MaxValue));
        }
      }
    }

    public void overwriteValues(int index, string[] array)
    {
      if (!array[0].Equals("P" + Cal.Page[index]))
      {
        throw new TypeLoadException("Array was not match the methods specifications.");
      }
      for (int i = 0; i < Cal.Depth; ++i)
      {
        Values[index, i] = Convert.ToUInt16(array[i + 1], 16);
      }
    }

    public ushort CurrentData
    {
      get { return Values[_pos, _sel]; }
      set { Values[_pos, _sel] = value; }
    }

    public int Selected
    {
      get { return _sel; }
      set { _sel = value < 0 ? 0 : (value >= Cal.Depth ? Cal.Depth - 1 : value); }
    }
    public int Position
    {
      get { return _pos; }
      set { _pos = value < 0 ? 0 : (value >= Cal.Length ? Cal.Length - 1 : value); }
    }

    public string ToStringSaveData()
    {
      return Values.ToStringSaveData();
    }
    public string ToStringPosition(int pos, int sel)
    {
      return "Value: " + Values[pos, sel] + " mA";
    }
  };
}
