/*
 * Wraps a Vel grid with a clamped cursor (Position for the row, Selected for the column), so
 * callers can read, edit and display one cell at a time. It also fills cells marked empty by the
 * value 1000 through linear interpolation along each row. Rows can be loaded from page responses
 * or saved text.
 */
using System;
using PelveFen;

namespace PelveFen
{
  public class VelData
  {
    public Vel Values;

    private int _pos;
    private int _sel;

    public VelData()
    {
      _pos = 0;
      _sel = 0;
      Values = new Vel();
    }
    /// <summary>
    /// Reads 132 integers row by row, the layout ToStringSaveData writes. Each is cast to ushort
    /// and then clamped, so -1 becomes 65535 and is stored as 2000.
    /// </summary>
    public VelData(Scanner inFile)
    {
      _pos = 0;
      _sel = 0;
      Values = new Vel();
      for (int i = 0; i < Vel.Length; ++i)
      {
        for (int j = 0; j < Vel.Depth; ++j)
        {
          Values[i, j] = (ushort)inFile.NextInt();
        }
      }
    }
    public VelData(ushort[,] data)
    {
      _pos = 0;
      _sel = 0;
      Values = new Vel(data);
    }
    /// <summary>
    /// Keeps the given Vel rather than copying it, so edits made here also change that object.
    /// </summary>
    public VelData(Vel values)
    {
      _pos = 0;
      _sel = 0;
      Values = values;
    }

    /// <summary>
    /// Treats 1000 as empty, including a real 1000. Cells between each pair of neighbouring
    /// non-empty cells j and k are interpolated. Cells before the first pair are extrapolated from
    /// that pair's line, and cells after k only when all of them are empty. Results are clamped to
    /// 0..2000, and rows with fewer than two non-empty cells stay unchanged.
    /// </summary>
    public void fillEmpty()
    {
      for (int i = 0; i < Vel.Length; ++i)
      {
        bool headFilled = false;
        bool tailFilled = false;
        for (int j = 0; j < Vel.Depth; ++j)
        {
          if (Values[i, j] != 1000)
          {
            if (j == 0) { headFilled = true; }
            for (int k = j + 1; k < Vel.Depth; ++k)
            {
              if (Values[i, k] != 1000)
              {
                if (k == Vel.Depth - 1) { tailFilled = true; }
                if (!headFilled)
                {
                  for (int l = 0; l < j; ++l)
                  {
                    // Example: 1100 at cell 2 and 1400 at cell 5 give 100 per cell, so cell 0
                    // becomes 1100 + (-2)*300/3 = 900 and cell 1 becomes 1000. Integer division
                    // truncates toward zero.
                    int val = Values[i, j] + (l - j) * (Values[i, k] - Values[i, j]) / (k - j);
                    if (val > 2000)
                    {
                      Values[i, l] = 2000;
                    }
                    else if (val < 0)
                    {
                      Values[i, l] = 0;
                    }
                    else
                    {
                      Values[i, l] = (ushort)val;
                    }
                  }
                  headFilled = true;
                }
                for (int l = j + 1; l < k; ++l)
                {
                  int val = Values[i, j] + (l - j) * (Values[i, k] - Values[i, j]) / (k - j);
                  if (val > 2000)
                  {
                    Values[i, l] = 2000;
                  }
                  else if (val < 0)
                  {
                    Values[i, l] = 0;
                  }
                  else
                  {
                    Values[i, l] = (ushort)val;
                  }
                }
                if (!tailFilled)
                {
                  bool rest = true;
                  for (int l = k + 1; l < Vel.Depth; ++l)
                  {
                    if (Values[i, l] != 1000)
                    {
                      rest = false;
                      break;
                    }
                  }
                  for (int l = k + 1; l < Vel.Depth && rest; ++l)
                  {
                    // Continuing that example, cell 32 would be 1100 + 30*100 = 4100, which is
                    // stored as 2000.
                    int val = Values[i, j] + (l - j) * (Values[i, k] - Values[i, j]) / (k - j);
                    if (val > 2000)
                    {
                      Values[i, l] = 2000;
                    }
                    else if (val < 0)
                    {
                      Values[i, l] = 0;
                    }
                    else
                    {
                      Values[i, l] = (ushort)val;
                    }
                  }
                  if (rest) { tailFilled = true; }
                }
                // Setting j to k - 1 lets the outer loop's ++j resume at k, so k becomes the left
                // end of the next pair.
                j = k - 1;
                break;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Entry 0 must equal "P" plus the row's page letter, or TypeLoadException is thrown. Entries 1
    /// to 33 must be bare hex numbers up to FFFF, or Convert.ToUInt16 throws. Parsed values are
    /// clamped to 2000 on storage.
    /// </summary>
    public void overwriteValues(int index, string[] array)
    {
      if (!array[0].Equals("P" + Vel.Page[index]))
      {
        throw new TypeLoadException("Array was not match the methods specifications.");
      }
      for (int i = 0; i < Vel.Depth; ++i)
      {
        Values[index, i] = Convert.ToUInt16(array[i + 1], 16);
      }
    }

    public ushort CurrentData
    {
      // Reads or writes the cell at the cursor; writes are clamped to 2000 by Vel.
      get { return Values[_pos, _sel]; }
      set { Values[_pos, _sel] = value; }
    }

    public int Selected
    {
      get { return _sel; }
      // Out-of-range columns are pinned to 0 or 32 rather than rejected; Position does the same
      // with rows 0 and 3.
      set { _sel = value < 0 ? 0 : (value >= Vel.Depth ? Vel.Depth - 1 : value); }
    }
    public int Position
    {
      get { return _pos; }
      set { _pos = value < 0 ? 0 : (value >= Vel.Length ? Vel.Length - 1 : value); }
    }

    public string ToStringSaveData()
    {
      return Values.ToStringSaveData();
    }
    /// <summary>
    /// Shows (raw + Offset) / 10 to one decimal: 1250 gives "Value: 25.0%", 1000 gives 0.0 and 0
    /// gives -100.0.
    /// </summary>
    public string ToStringPosition(int pos, int sel)
    {
      return "Value: " + Math.Round((decimal)Math.Pow(10, -Vel.DecimalPlaces) * (Values[pos, sel] + Vel.Offset), Vel.DecimalPlaces) + "%";
    }
    public string ToStringCurrentPosition()
    {
      return "Value: " + Math.Round((decimal)Math.Pow(10, -Vel.DecimalPlaces) * (Values[_pos, _sel] + Vel.Offset), Vel.DecimalPlaces) + "%";
    }
  };
}
