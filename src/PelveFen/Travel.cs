/*
 * Keeps a 4x4 grid of ushort values and clamps each write made through the indexers and set, so
 * odd columns stay at or below MaxP and even columns at or below MaxV. Travel turns one row into
 * text lines, either a "P" plus page letter header followed by "C" plus column offset lines, or
 * hex address lines based on PageOffset. TravelData wraps a Travel, fills it row by row from a
 * Scanner, or overwrites one row from hex strings. ToStringSaveData writes values in the same
 * row-major order that the Scanner constructor reads them.
 */
namespace PelveFen
{
    public class Travel
    {
        private ushort[,] _data;

        public const int Length = 4, Depth = 4;
        public const int DecimalPlaces = 1;
        public const ushort Min = 0, MaxV = 21845, MaxP = 2000;
        public const int LeftFront = 0, RightFront = 1, LeftRear = 2, RightRear = 3;

        public Travel()
        {
            _data = new ushort[Length, Depth];
        }

        public Travel(ushort[,] data)
        {
            _data = new ushort[Length, Depth];
            set(data);
        }

        public ushort this[int i, int j]
        {
            get { return _data[i, j]; }
            // Odd columns cap at MaxP and even columns at MaxV: writing 3000 to column 1 stores
            // 2000, while writing 3000 to column 0 keeps 3000.
            set { _data[i, j] = System.Math.Min(value, (j % 2 == 1) ? MaxP : MaxV); }
        }

        public ushort[] this[int i]
        {
            get
            {
                // Returns a copy, so changing the returned array leaves the grid unchanged.
                var outarray = new ushort[Depth];
                for (int j = 0; j < Depth; j++)
                {
                    outarray[j] = _data[i, j];
                }
                return outarray;
            }
            set
            {
                for (int j = 0; j < Depth; j++)
                {
                    // The value array needs at least Depth entries, and any extra entries are
                    // ignored.
                    _data[i, j] = System.Math.Min(value[j], (j % 2 == 1)? MaxP : MaxV);
                }
            }
        }

        public void set(ushort[,] values)
        {
            for (int i = 0; i < Length; i++)
            {
                for (int j = 0; j < Depth; j++)
                {
                    // The source must be at least 4x4, and larger arrays are only read in their
                    // top-left 4x4 part.
                    _data[i, j] = System.Math.Min(values[i, j], (j % 2 == 1) ? MaxP : MaxV);
                }
            }
        }
        public ushort[,] get()
        {
            // Hands out the internal array itself, so writes through it skip the clamping.
            return _data;
        }

        public static readonly int[] PageOffset = new int[Travel.Length] { 72, 152, 232, 312 };
        public static readonly char[] Page = new char[Travel.Length] { 'I', 'J', 'K', 'L' };

        public string[] sendSetArray(int index)
        {
            string[] array = new string[5];
            array[0] = "P" + Page[index];
            for (int i = 0; i < Depth; i++)
            {
                // For row 1, column 2 holding 500, this gives "C04" plus "01F4", and the header is
                // "PJ".
                array[i + 1] = "C" + (i * 2).ToString("X2") + this._data[index, i].ToString("X4");
            }
            return array;
        }

        public string[] receiveSetArray(int index)
        {
            string[] array = new string[5];
            array[0] = PageOffset[index].ToString("X4");
            for (int i = 0; i < Depth; i++)
            {
                // The address is PageOffset plus twice the column: row 0, column 3 gives 72+6=78,
                // written "004E", followed by the value.
                array[i + 1] = (i * 2 + PageOffset[index]).ToString("X4") + this._data[index, i].ToString("X4");
            }
            return array;
        }

        public string[] sendGetArray(int index)
        {
            string[] array = new string[5];
            array[0] = "P" + Page[index];
            for (int i = 0; i < Depth; i++)
            {
                // Puts "*" where the set form puts the value.
                array[i + 1] = "C" + (i * 2).ToString("X2") + "*";
            }
            return array;
        }

        public string[] receiveGetArray(int index)
        {
            string[] array = new string[5];
            array[0] = PageOffset[index].ToString("X4");
            for (int i = 0; i < Depth; i++)
            {
                // Each value in hex is followed by "+", with no address.
                array[i + 1] = this._data[index, i].ToString("X4") + "+";
            }
            return array;
        }

        public string ToStringSaveData()
        {
            string output = "";
            for (int i = 0; i < Length; i++)
            {
                for (int j = 0; j < Depth; j++)
                {
                    // Each value, including the last, is followed by a space.
                    output += _data[i, j] + " ";
                }
            }
            return output;
        }

        public override string ToString()
        {
            string output = "";
            for (int i = 0; i < Length; i++)
            {
                for (int j = 0; j < Depth; j++)
                {
                    output += "Location: [" + i + "," + j + "] Value: {" + _data[i, j] + " }\n";
                }
            }
            return output;
        }
    }

    public class TravelData
    {
        public Travel Values = null;

        public TravelData()
        {
            Values = new Travel();
        }

        public TravelData(Scanner inFile)
        {
            Values = new Travel();
            for (int i = 0; i < Travel.Length; i++)
            {
                for (int j = 0; j < Travel.Depth; j++)
                {
                    // The cast wraps negative input, so -1 becomes 65535, and the indexer then
                    // clamps it to 21845 in even columns.
                    Values[i, j] = (ushort) inFile.NextInt();
                }
            }
        }

        public TravelData(ushort[,] data)
        {
            Values = new Travel(data);
        }

        /// <summary>
        /// Keeps the caller's Travel instance instead of copying it, so changes show up on both
        /// sides.
        /// </summary>
        public TravelData(Travel values)
        {
            Values = values;
        }

        public void overwriteValues(int index ,string[] array)
        {
            // The header must exactly match this row's page, for example "PI" for row 0.
            if (!array[0].Equals("P" + Travel.Page[index]))
            {
                throw new System.TypeLoadException("Array was not match the methods specifications.");
            }

            for (int i = 0; i < Travel.Depth; ++i)
            {
                // Each later entry is parsed as base-16, so "07D0" gives 2000 before clamping;
                // text that is not hex throws FormatException and values above FFFF throw
                // OverflowException.
                Values[index, i] = System.Convert.ToUInt16(array[i + 1], 16);
            }
        }

        public string ToStringSaveData()
        {
            return Values.ToStringSaveData();
        }
    }//class end
}//namespace end
