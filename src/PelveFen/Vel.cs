/*
 * Holds a 4-by-33 grid of ushort values, one row for each of LeftFront through RightRear. Values
 * are clamped to at most 2000 when stored through the indexers, set or the array constructor. The
 * grid is formatted for display labels, saving, and a paged command protocol. Row labels come from
 * the active table set's quadrant names.
 */
using System;
using PelveFen;

namespace PelveFen
{
  public class Vel
  {
    private ushort[,] _data;
    public const int Length = 4;
    public const int Depth = 33;
    public const int Offset = -1000;
    public const int DecimalPlaces = 1;
    public const ushort Min = 0;
    public const ushort Max = 2000;
    public const int LeftFront = 0;
    public const int RightFront = 1;
    public const int LeftRear = 2;
    public const int RightRear = 3;
    public const int LncLeftFront = 4;
    public const int LncRightFront = 5;
    public const int LncLeftRear = 6;
    public const int LncRightRear = 7;
    /// <summary>
    /// Indexed by row: row i is sent as page Page[i], and its cells are reported at addresses
    /// starting at PageOffset[i].
    /// </summary>
    public readonly static int[] PageOffset = new int[] { 3088, 3168, 3248, 3328 };
    public readonly static char[] Page = new char[] { 'E', 'F', 'G', 'H' };
    private static TableSetChangeMgr MGR = TableSetChangeMgr.getInstance();


    /// <summary>
    /// Every cell starts at 1000, which VelData.fillEmpty treats as empty.
    /// </summary>
    public Vel()
    {
      _data = new ushort[Length, Depth];

      for (int i = 0; i < Length; ++i)
      {
        for (int j = 0; j < Depth; ++j)
        {
          _data[i, j] = 1000;
        }
      }
    }
    /// <summary>
    /// Copies and clamps the given values; data smaller than 4 by 33 makes set throw
    /// IndexOutOfRangeException.
    /// </summary>
    public Vel(ushort[,] data)
    {
      _data = new ushort[Length, Depth];
      set(data);
    }

    /// <summary>
    /// Builds a column-and-row label. A sel inside the LNC column range also shifts pos by 4, so
    /// the LNC quadrant suffix is chosen; a pos outside 0 to 7 gets no suffix.
    /// </summary>
    public static string getPositionString(int pos, int sel)
    {
      string posStr = "";
      int effector = ApplicationConstants.VELOCITY_COLUMN_OFFSET;
      int lncEffector = ApplicationConstants.VELOCITY_LNC_COLUMN_OFFSET;
      if (sel >= effector && sel < effector + ApplicationConstants.VEL_DATA_COLUMNS.Length)
      {
        posStr = ApplicationConstants.VEL_DATA_COLUMNS[sel - effector];
      }
      else if (sel >= lncEffector && sel < lncEffector + ApplicationConstants.VEL_DATA_COLUMNS.Length)
      {
        posStr = ApplicationConstants.VEL_DATA_COLUMNS[sel - lncEffector];
        pos += Length;
      }
      else
      {
        // Other columns are labelled sel/2 - 8, with a plus only above 16: sel 3 gives -6.5, sel
        // 16 gives 0 and sel 20 gives +2.
        posStr = (sel > 16 ? "+" : "") + ((decimal)Math.Round((decimal)Math.Round((decimal)(sel * 4 * 4), 1) / 32 - 8, 1));
      }
      if (pos == (int)LeftFront)
      {
        posStr += " " + MGR.getActiveTableSetQuadrantName(QuadrantEnum.NW);
      }
      if (pos == (int)RightFront)
      {
        posStr += " " + MGR.getActiveTableSetQuadrantName(QuadrantEnum.NE);
      }
      if (pos == (int)LeftRear)
      {
        posStr += " " + MGR.getActiveTableSetQuadrantName(QuadrantEnum.SW);
      }
      if (pos == (int)RightRear)
      {
        posStr += " " + MGR.getActiveTableSetQuadrantName(QuadrantEnum.SE);
      }
      if (pos == (int)LncLeftFront)
      {
        posStr += " LNC-" + MGR.getActiveTableSetQuadrantName(QuadrantEnum.NW);
      }
      if (pos == (int)LncRightFront)
      {
        posStr += " LNC-" + MGR.getActiveTableSetQuadrantName(QuadrantEnum.NE);
      }
      if (pos == (int)LncLeftRear)
      {
        posStr += " LNC-" + MGR.getActiveTableSetQuadrantName(QuadrantEnum.SW);
      }
      if (pos == (int)LncRightRear)
      {
        posStr += " LNC-" + MGR.getActiveTableSetQuadrantName(QuadrantEnum.SE);
      }
      return posStr;
    }

    public ushort this[int i, int j]
    {
      get { return _data[i, j]; }
      // Writes above 2000 are stored as 2000; reads return the stored value.
      set { _data[i, j] = value < Max ? value : Max; }
    }
    /// <summary>
    /// The getter returns a copy of row i, so editing it leaves the grid unchanged; the setter
    /// reads the first 33 entries of value and clamps each.
    /// </summary>
    public ushort[] this[int i]
    {
      get
      {
        ushort[] data = new ushort[Depth];
        for (int j = 0; j < Depth; ++j)
        {
          data[j] = _data[i, j];
        }
        return data;
      }
      set
      {
        for (int j = 0; j < Depth; ++j)
        {
          _data[i, j] = value[j] < Max ? value[j] : Max;
        }
      }
    }

    public void set(ushort[,] values)
    {
      for (int i = 0; i < Length; ++i)
      {
        for (int j = 0; j < Depth; ++j)
        {
          _data[i, j] = values[i, j] < Max ? values[i, j] : Max;
        }
      }
    }
    /// <summary>
    /// Returns the backing array itself, so changes made through it alter this grid and are not
    /// clamped.
    /// </summary>
    public ushort[,] get()
    {
      return _data;
    }

    /// <summary>
    /// Entry 0 selects the page, for example "PE" for row 0. Each cell becomes "C", its address 2*i
    /// in two hex digits and its value in four: cell 5 holding 1000 gives "C0A03E8".
    /// </summary>
    public string[] sendSetArray(int index)
    {
      string[] transmit = new string[Depth + 1];
      transmit[0] = "P" + Page[index];
      for (int i = 0; i < Depth; ++i)
      {
        transmit[i + 1] = "C" + (2 * i).ToString("X2") + _data[index, i].ToString("X4");
      }
      return transmit;
    }
    /// <summary>
    /// Pairs each cell's address, 2*i plus the row's PageOffset, with its value, both in four hex
    /// digits: row 0, cell 1 holding 1000 gives "0C1203E8".
    /// </summary>
    public string[] receiveSetArray(int index)
    {
      string[] receive = new string[Depth + 1];
      receive[0] = PageOffset[index].ToString("X4");
      for (int i = 0; i < Depth; ++i)
      {
        receive[i + 1] = (2 * i + PageOffset[index]).ToString("X4") + _data[index, i].ToString("X4");
      }
      return receive;
    }

    /// <summary>
    /// Same layout as sendSetArray, but "*" takes the place of each cell's value.
    /// </summary>
    public string[] sendGetArray(int index)
    {
      string[] transmit = new string[Depth + 1];
      transmit[0] = "P" + Page[index];
      for (int i = 0; i < Depth; ++i)
      {
        transmit[i + 1] = "C" + (2 * i).ToString("X2") + "*";
      }
      return transmit;
    }
    /// <summary>
    /// After the row's PageOffset, lists each value in four hex digits followed by "+".
    /// </summary>
    public string[] receiveGetArray(int index)
    {
      string[] receive = new string[Depth + 1];
      receive[0] = PageOffset[index].ToString("X4");
      for (int i = 0; i < Depth; ++i)
      {
        receive[i + 1] = _data[index, i].ToString("X4") + "+";
      }
      return receive;
    }

    /// <summary>
    /// Writes all 132 values row by row, separated by spaces with a trailing space, in the order
    /// VelData's Scanner constructor reads them back.
    /// </summary>
    public string ToStringSaveData()
    {
      string ret = "";
      for (int index = 0; index < Length; ++index)
      {
        for (int i = 0; i < Depth; ++i)
        {
          ret += _data[index, i] + " ";
        }
      }
      return ret;
    }
    public override string ToString()
    {
      string ret = "";
      for (int index = 0; index < Length; ++index)
      {
        for (int i = 0; i < Depth; ++i)
        {
          ret += "Location: [" + index + "," + i + "] Value: {" + _data[index, i] + " }\n";
        }
      }
      return ret;
    }
  };
}
