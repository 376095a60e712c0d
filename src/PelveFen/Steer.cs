/*
 * Holds a steering table of 11 rows by 4 byte columns with no thresholds, and converts it to
 * outgoing command strings, address-tagged strings in reply form and a compact save string. The
 * indexers and set keep cells at or below 200. SteerData wraps a Steer with a selected row,
 * rebuilds it from a Scanner save string or a hex reply array, and fills zero cells by linear
 * interpolation within each column. Row labels come from getPositionString, whose wording depends
 * on the steering tab name that VehicleChoiceManager returns.
 */
namespace PelveFen
{
    public class Steer
    {
        private byte[,] _data;

        /// <summary>
        /// Eleven rows give centre row 5 five rows on each side in the default degree labels.
        /// </summary>
        public const int Length = 11, Depth = 4;
        public const byte Min = 0, Max = 200;
        public const int PageOffset = 464, Page = 7;

        /// <summary>
        /// PTM labels cover rows 5 to 10 only; exhaust labels cover all 11 rows.
        /// </summary>
        private static readonly string[] PTM_LABELS = { "Track", "Rain", "Dry", "Sport1", "Sport2", "Race" };
        private static readonly string[] EXHAUST_LABELS = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9","10" };

        public Steer()
        {
            _data = new byte[Length, Depth];
        }

        /// <summary>
        /// Copies data through set; the source must be at least 11 by 4, and cells above 200 are
        /// stored as 200.
        /// </summary>
        public Steer(byte[,] data)
        {
            _data = new byte[Length, Depth];
            set(data);
        }

        public byte this[int i, int j]
        {
            get { return _data[i, j]; }
            // Values above Max are stored as Max.
            set { _data[i, j] = value < Max ? value : Max; }
        }

        public byte[] this[int i]
        {
            get
            {
                var outarray = new byte[4];
                for (int j = 0; j < 4; j++)
                {
                    outarray[j] = _data[i, j];
                }
                return outarray;
            }
            set
            {
                for (int j = 0; j < 4; j++)
                {
                    _data[i, j] = value[j] < Max ? value[j] : Max;
                }
            }
        }

        public void set(byte[,] values)
        {
            for (int i = 0; i < Length; i++)
            {
                for (int j = 0; j < Depth; j++)
                {
                    _data[i, j] = values[i, j] < Max ? values[i, j] : Max;
                }
            }
        }
        public byte[,] get()
        {
            // Returns the live array, so writes through it skip the clamp.
            return _data;
        }

        public static string getPositionString(int sel)
        {
            var label = "";
            // PTM indexes its labels by sel - 5, so sel must be 5 to 10 here: row 5 is Track and
            // row 10 is Race.
            if (ApplicationConstants.PTM.Equals(VehicleChoiceManager.getInstance().getSteeringTabName()))
            {                
                label = PTM_LABELS[sel - 5];
            }
            else if (ApplicationConstants.EXHAUST.Equals(VehicleChoiceManager.getInstance().getSteeringTabName()) || ApplicationConstants.EXH_MIST.Equals(VehicleChoiceManager.getInstance().getSteeringTabName()))
            {
                label = EXHAUST_LABELS[sel]; 
            }
            else if (sel < 5)
            {
                // The digit from (5 - sel) is followed by a literal 0, so sel 0 gives 50 Deg/s
                // CCW, sel 5 gives 0 Deg/s and sel 7 gives 20 Deg/s CW.
                label += (5 - sel) + "0 Deg/s CCW";
            }
            else if (sel == 5)
            {
                label += "0 Deg/s";
            }
            else if (sel > 5)
            {
                label += (sel - 5) + "0 Deg/s CW";
            }
            return label;
        }


        /// <summary>
        /// Returns 23 command strings: a P7 header and two per row at in-page offsets i*4 and
        /// i*4+2, higher column first; unlike Speed there are no threshold entries.
        /// </summary>
        public string[] sendSetArray()
        {
            string[] array = new string[Length* 2 + 1];
            array[0] = "P" + Page.ToString("X1");
            for (int i = 0; i < Length; i++)
            {
                array[i * 2 + 1] = "C" + (i * 4).ToString("X2") + _data[i, 1].ToString("X2") + _data[i, 0].ToString("X2");
                array[i * 2 + 2] = "C" + (i * 4 + 2).ToString("X2") + _data[i, 3].ToString("X2") + _data[i, 2].ToString("X2");
            }
            return array;
        }

        /// <summary>
        /// Absolute addresses start at 464 (01D0); the second entry of row 10 is at 464 + 42 = 506
        /// (01FA).
        /// </summary>
        public string[] receiveSetArray()
        {
            string[] array = new string[Length * 2 + 1];
            array[0] = PageOffset.ToString("X4");
            for (int i = 0; i < Length; i++)
            {
                array[i * 2 + 1] = (i * 4 + PageOffset).ToString("X4") + _data[i, 1].ToString("X2") + _data[i, 0].ToString("X2");
                array[i * 2 + 2] = (i * 4 + 2 + PageOffset).ToString("X4") + _data[i, 3].ToString("X2") + _data[i, 2].ToString("X2");
            }
            return array;
        }

        /// <summary>
        /// Read requests use the same header and offsets, with * in place of data.
        /// </summary>
        public string[] sendGetArray()
        {
            string[] array = new string[Length * 2 + 1];
            array[0] = "P" + Page.ToString("X1");
            for (int i = 0; i < Length; i++)
            {
                array[i * 2 + 1] = "C" + (i * 4).ToString("X2") + "*";
                array[i * 2 + 2] = "C" + (i * 4 + 2).ToString("X2") + "*";
            }
            return array;
        }

        /// <summary>
        /// Reply-form values, each four hex digits plus +; index 0 holds the page address rather
        /// than P7.
        /// </summary>
        public string[] receiveGetArray()
        {
            string[] array = new string[Length * 2 + 1];
            array[0] = PageOffset.ToString("X4");
            for (int i = 0; i < Length; i++)
            {
                array[i * 2 + 1] = (_data[i, 1].ToString("X2") + _data[i, 0].ToString("X2")) + "+";
                array[i * 2 + 2] = (_data[i, 3].ToString("X2") + _data[i, 2].ToString("X2")) + "+";
            }
            return array;
        }

        /// <summary>
        /// 44 characters: each of the 11 by 4 cells plus 33, row by row; the SteerData Scanner
        /// constructor subtracts 33 again.
        /// </summary>
        public string ToStringSaveData()
        {
            string output = "";
            for (int i = 0; i < Length; i++)
            {
                for (int j = 0; j < Depth; j++)
                {
                    output += ((char)(_data[i, j] + 33)).ToString();
                }
            }
            return output;
        }

        public override string ToString()
        {
            string output = "";
            for (int i = 0; i < Length; i++)
            {
                output += "Location: [" + i + "] Values: {";
                for (int j = 0; j < Depth; j++)
                {
                    output += _data[i, j] + " ";
                }
                output += "}\n";
            }
            return output;
        }
    }

    public class SteerData
    {
        public Steer Values = null;

        private int _sel;

        public SteerData()
        {
            _sel = 0;
            Values = new Steer();
        }

        /// <summary>
        /// Reads exactly 44 characters in save order; anything above 200 after subtracting 33 is
        /// clamped by the indexer.
        /// </summary>
        public SteerData(Scanner inFile)
        {
            _sel = 0;
            Values = new Steer();
            for (int i = 0; i < Steer.Length; i++)
            {
                for (int j = 0; j < Steer.Depth; j++)
                {
                    Values[i, j] = (byte)(inFile.NextChar() - 33);
                }
            }
        }

        public SteerData(byte[,] data)
        {
            _sel = 0;
            Values = new Steer(data);
        }

        public SteerData(Steer values)
        {
            _sel = 0;
            Values = values;
        }

        /// <summary>
        /// Same gap filling as SpeedData.fillEmpty over 11 rows: zeros are empty, gaps between
        /// nonzero cells follow a straight line, the first pair is extended down to row 0, and the
        /// last pair is extended up to row 10 only if nothing above it is nonzero. Example: rows 5
        /// = 100 and 8 = 160 give rows 0 to 4 as 0, 20, 40, 60, 80, rows 6 and 7 as 120 and 140,
        /// and rows 9 and 10 as 180 and 200.
        /// </summary>
        public void fillEmpty()
        {
            for (int k = 0; k < Steer.Depth; k++)
            {
                bool bottom = false;
                bool top = false;
                for (int i = 0; i < Steer.Length; ++i)
                {
                    if (Values[i, k] != 0)
                    {
                        if (i == 0) { bottom = true; }
                        for (int j = i + 1; j < Steer.Length; ++j)
                        {
                            if (Values[j, k] != 0)
                            {
                                if (j == Steer.Length - 1) { top = true; }
                                if (!bottom)
                                {
                                    for (int row = 0; row < i; row++)
                                    {
                                        // The multiply happens before the integer division, so row
                                        // 0 in the example is 100 + (-5 * 60) / 3 = 0; negative
                                        // results are clamped to Min.
                                        int result = Values[i, k] + (row - i) * ((Values[j, k] - Values[i, k])) / ((j - i));
                                        if (result > Steer.Max)
                                        {
                                            Values[row, k] = Steer.Max;
                                        }
                                        else if (result < Steer.Min)
                                        {
                                            Values[row, k] = Steer.Min;
                                        }
                                        else
                                        {
                                            Values[row, k] = (byte)result;
                                        }
                                    }
                                    bottom = true;
                                }

                                for (int row = i + 1; row < j; row++)
                                {
                                    int result = Values[i, k] + (row - i) * ((Values[j, k] - Values[i, k])) / ((j - i));
                                    if (result > Steer.Max)
                                    {
                                        Values[row, k] = Steer.Max;
                                    }
                                    else if (result < Steer.Min)
                                    {
                                        Values[row, k] = Steer.Min;
                                    }
                                    else
                                    {
                                        Values[row, k] = (byte)result;
                                    }
                                }
                                if (!top)
                                {
                                    bool allempty = true;
                                    for (int m = j + 1; m < Steer.Length; m++)
                                    {
                                        if (Values[m, k] != 0)
                                        {
                                            allempty = false;
                                            break;
                                        }
                                    }
                                    for (int m = j + 1; m < Steer.Length && allempty; ++m)
                                    {
                                        int result = Values[i, k] + (m - i) * ((Values[j, k] - Values[i, k])) / ((j - i));
                                        if (result > Steer.Max)
                                        {
                                            Values[m, k] = Steer.Max;
                                        }
                                        else if (result < Steer.Min)
                                        {
                                            Values[m, k] = Steer.Min;
                                        }
                                        else
                                        {
                                            Values[m, k] = (byte)result;
                                        }
                                    }
                                    if (allempty)
                                    {
                                        top = true;
                                    }
                                }
                                // Sets i so that the loop's ++i lands on j, which then starts the
                                // next pair.
                                i = j - 1;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks only the P7 header; entries 1 to 22 must begin with four hex digits, higher
        /// column first, and values are clamped by the indexer.
        /// </summary>
        public void overwriteValues(string[] array)
        {
            if (!array[0].Equals("P" + Steer.Page.ToString("X1")))
            {
                throw new System.TypeLoadException("Array was not match the methods specifications.");
            }
            
            for(int i = 0; i < Steer.Length; ++i)
            {
                Values[i, 1] = System.Convert.ToByte(array[i * 2 + 1].Substring(0, 2), 16);
                Values[i, 0] = System.Convert.ToByte(array[i * 2 + 1].Substring(2, 2), 16);
                Values[i, 3] = System.Convert.ToByte(array[i * 2 + 2].Substring(0, 2), 16);
                Values[i, 2] = System.Convert.ToByte(array[i * 2 + 2].Substring(2, 2), 16);
            }
        }

        public int Selected {
            get { return _sel; }
            // Clamps to 0..10; any value of 11 or more selects row 10.
            set {_sel = value < 0 ? 0 : value >= Steer.Length ? 10 : value;}
        }

        public byte[] CurrentData
        {
            get { return Values[_sel]; }
            // Writes the whole selected row, clamping each of the first four values.
            set { Values[_sel] = value; }
        }

        public string ToStringSaveData()
        {
            return Values.ToStringSaveData();
        }

        /// <summary>
        /// Shows each cell halved, so 45 prints as 22.5.
        /// </summary>
        public string ToStringPosition(int sel)
        {
            return "LF[" + (System.Decimal.Round(Values[sel, 0], 1) / 2) + "], RF[" + (System.Decimal.Round(Values[sel, 1], 1) / 2) + "], LR[" + (System.Decimal.Round(Values[sel, 2], 1) / 2) + "], RR[" + (System.Decimal.Round(Values[sel, 3], 1) / 2) + "]";
        }
        public string ToStringCurrent()
        {
            return "LF[" + (System.Decimal.Round(Values[_sel, 0], 1) / 2) + "], RF[" + (System.Decimal.Round(Values[_sel, 1], 1) / 2) + "], LR[" + (System.Decimal.Round(Values[_sel, 2], 1) / 2) + "], RR[" + (System.Decimal.Round(Values[_sel, 3], 1) / 2) + "]";
        }
    }
}
