using System;

namespace PelveFen
{
  /// <summary>
  /// Shock calibration: 4 corners by 33 cells of damper current in mA, from 0% to 100% of the
  /// damper range. Each corner has its own page, P0 to P3. Stored values are capped at Max, the
  /// table set's maximum damper value.
  /// </summary>
  public class Cal
  {
    private ushort[,] _data;
    public const int Length = 4;
    public const int Depth = 33;
    public readonly ushort Max;
    public readonly static int[] PageOffset = new int[] { 0, 80, 160, 240 };
    public readonly static char[] Page = new char[] { '0', '1', '2', '3' };
    private static TableSetChangeMgr MGR = TableSetChangeMgr.getInstance();

    public Cal(ushort max = ushort.MaxValue)
    {
      Max = max;
      _data = new ushort[Length, Depth];
    }

    /// <summary>
    /// The column as a share of the damper range, 32 steps from 0% to 100%, then the corner name.
    /// </summary>
    public static string getPositionString(int pos, int sel)
    {
      return Math.Round((decimal)sel * 100 / (Depth - 1), 1) + "% " + MGR.getActiveTableSetQuadrantName((QuadrantEnum)pos);
    }

    public ushort this[int i, int j]
    {
      get { return _data[i, j]; }
      set { _data[i, j] = value < Max ? value : Max; }
    }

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
    /// Corners in order, each as 33 space-separated values, the order CalData(index, Scanner)
    /// reads back.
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
  };
}
