/*
 * Holds a speed table of 10 rows by 4 byte columns plus four threshold bytes, and converts it to
 * and from several text forms. The indexers and set keep table cells at or below 200, and the
 * constructors and Threshold setter keep thresholds at or below 100. Speed builds outgoing command
 * strings, address-tagged strings in reply form and a compact save string. SpeedData wraps a Speed
 * with a selected row, rebuilds it from a Scanner save string or a hex reply array, and fills zero
 * cells by straight-line interpolation between nonzero cells of each column.
 */
using System;

namespace PelveFen
{
    public class Speed
    {
        /// <summary>
        /// Columns are labelled LF, RF, LR, RR by SpeedData's text methods.
        /// </summary>
        private byte[,] _data;
        
        private byte _front, _back, _right, _left;

        public const int Length = 10, Depth = 4;
        public const byte Min = 0, Max = 200;
        /// <summary>
        /// PageOffset is added to each in-page offset in the receive arrays (416 is 01A0 in hex);
        /// Page is written as the single hex digit after P in the send headers.
        /// </summary>
        public const int PageOffset = 416, Page = 6;

        public Speed(byte front = 0, byte back = 0, byte right = 0, byte left = 0)
        {
            _data = new byte[Length, Depth];
            _front = front > 100 ? (byte) 100 : front;
            _back = back > 100 ? (byte) 100 : back;
            _right = right > 100 ? (byte) 100 : right;
            _left = left > 100 ? (byte) 100 : left;
        }

        /// <summary>
        /// Copies data through set, so the caller's array is not kept and cells above 200 become
        /// 200; data must be at least 10 by 4.
        /// </summary>
        public Speed(byte[,] data, byte front = 0, byte back = 0, byte right = 0, byte left = 0)
        {
            _data = new byte[Length, Depth];
            set(data);
            _front = front > 100 ? (byte)100 : front;
            _back = back > 100 ? (byte)100 : back;
            _right = right > 100 ? (byte)100 : right;
            _left = left > 100 ? (byte)100 : left;
        }
        /// <summary>
        /// The getter builds a new array on each call, so editing it changes nothing; the setter
        /// needs at least four entries in front, back, right, left order.
        /// </summary>
        public byte[] Threshold
        {
            get
            {
                return new[] { _front, _back, _right, _left };
            }
            set
            {
                _front = value[0] > 100 ? (byte)100 : value[0];
                _back = value[1] > 100 ? (byte)100 : value[1];
                _right = value[2] > 100 ? (byte)100 : value[2];
                _left = value[3] > 100 ? (byte)100 : value[3];
            }
        }

        /// <summary>
        /// Row sel maps to 60 + 10 * sel, so row 0 gives 60 MPH and row 9 gives 150 MPH.
        /// </summary>
        public static String getPositionString(int sel)
        {
            // Hard Coded Value according to speed values
            return (sel * Length + 60).ToString() + " MPH";
        }

        public byte this[int i, int j]
        {
            get { return _data[i, j]; }
            // Writes above Max are stored as Max, so 250 is kept as 200.
            set { _data[i, j] = value < Max ? value : Max; }
        }
        /// <summary>
        /// Reading copies the row's four cells out; writing needs at least four values, each
        /// clamped to Max.
        /// </summary>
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
                    _data[i, j] = values[i,j] < Max ? values[i,j] : Max;
                }
            }
        } 
        public byte[,] get()
        {
            // Returns the live array, so writes through it skip the Max clamp.
            return _data;
        }

        /// <summary>
        /// Builds 23 command strings: a P6 header, two per row, then two threshold entries. Each
        /// row uses in-page offsets i*4 and i*4+2 with the higher column first, so row 3 holding 10
        /// and 30 in columns 0 and 1 gives C0C1E0A. The thresholds take offsets 40 and 42, just
        /// past the ten 4-byte rows.
        /// </summary>
        public String[] sendSetArray()
        {
            String[] array = new String[Length* 2 + 3];
            array[0] = "P" + Page.ToString("X1");
            for (var i = 0; i < Length; i++)
            {
                array[i * 2 + 1] = "C" + (i * 4).ToString("X2") + _data[i, 1].ToString("X2") + _data[i, 0].ToString("X2");
                array[i * 2 + 2] = "C" + (i * 4 + 2).ToString("X2") + _data[i, 3].ToString("X2") + _data[i, 2].ToString("X2");
            }
            array[Length * 2 + 1] = "C" + 40.ToString("X2") + _front.ToString("X2") + _back.ToString("X2");
            array[Length * 2 + 2] = "C" + 42.ToString("X2") + _right.ToString("X2") + _left.ToString("X2");

            return array;
        }

        /// <summary>
        /// Same layout as sendSetArray but with four-digit absolute addresses: row 3 starts at 416
        /// + 12 = 428 (01AC), and the thresholds sit at 456 and 458, which are PageOffset + 40 and
        /// + 42.
        /// </summary>
        public String[] receiveSetArray()
        {
            String[] array = new String[Length * 2 + 3];
            array[0] = PageOffset.ToString("X4");
            for (var i = 0; i < Length; i++)
            {
                array[i * 2 + 1] = (i * 4 + PageOffset).ToString("X4") + _data[i, 1].ToString("X2") + _data[i, 0].ToString("X2");
                array[i * 2 + 2] = (i * 4 + 2 + PageOffset).ToString("X4") + _data[i, 3].ToString("X2") + _data[i, 2].ToString("X2");
            }
            array[Length * 2 + 1] = (456).ToString("X4") + _front.ToString("X2") + _back.ToString("X2");
            array[Length * 2 + 2] = (458).ToString("X4") + _right.ToString("X2") + _left.ToString("X2");
            
            return array;
        }

        /// <summary>
        /// Read requests put * after each offset where sendSetArray puts data, under the same P6
        /// header.
        /// </summary>
        public String[] sendGetArray()
        {
            String[] array = new String[Speed.Length * 2 + 3];
            array[0] = "P" + Speed.Page.ToString("X1");
            for (var i = 0; i <= Speed.Length; i++)
            {
                array[i * 2 + 1] = "C" + (i * 4).ToString("X2") + "*";
                array[i * 2 + 2] = "C" + (i * 4 + 2).ToString("X2") + "*";
            }
            return array;
        }

        /// <summary>
        /// Reply-form values: each entry is the four data hex digits followed by +, with entries 21
        /// and 22 holding the thresholds.
        /// </summary>
        public String[] receiveGetArray()
        {
            String[] array = new String[23];
            array[0] = PageOffset.ToString("X4");
            for (var i = 0; i < Length; i++)
            {
                array[i * 2 + 1] = (_data[i, 1].ToString("X2") + _data[i, 0].ToString("X2")) + "+";
                array[i * 2 + 2] = (_data[i, 3].ToString("X2") + _data[i, 2].ToString("X2")) + "+";
            }
            array[21] = (_front.ToString("X2") + _back.ToString("X2")) + "+";
            array[22] = (_right.ToString("X2") + _left.ToString("X2")) + "+";

            return array;
        } 

        /// <summary>
        /// Each byte becomes one character offset by 33, 44 characters in all: 0 becomes ! and 65
        /// becomes b. The SpeedData Scanner constructor reverses this by subtracting 33.
        /// </summary>
        public String ToStringSaveData()
        {
            String output = "";
            for (int i = 0; i < Length; i++)
            {
                for (int j = 0; j < Depth; j++)
                {
                    output += ((char)(_data[i, j] + 33)).ToString();
                }
            }
            output += ((char)(_front + 33)).ToString();
            output += ((char)(_back + 33)).ToString();
            output += ((char)(_right + 33)).ToString();
            output += ((char)(_left + 33)).ToString();
            return output;
        }

        public override String ToString()
        {
            String output = "";
            for (int i = 0; i < Length; i++) 
            {
                output += "Location: [" + i + "] Values: {";
                for (int j = 0; j < Depth; j++)
                {
                    output += _data[i, j] + " ";
                }
                output += "}\n";
            }
            output += "Threshold Values: {";
            output += _front + " ";
            output += _back + " ";
            output += _right + " ";
            output += _left + " ";
            output += "}\n";
            return output;
        }
    }

    public class SpeedData
    {
        public Speed Values = null;

        private int _sel;

        public SpeedData() 
        {
            _sel = 0;
            Values = new Speed(0, 0, 0, 0);
        }

        /// <summary>
        /// Reads 44 characters in save order: the 40 cells row by row, then front, back, right and
        /// left thresholds, each minus 33 and then clamped by the indexer or Threshold setter.
        /// </summary>
        public SpeedData(Scanner inFile)
        {
            _sel = 0;
            Values = new Speed(0, 0, 0, 0);
            for (int i = 0; i < Speed.Length; i++)
            {
                for (int j = 0; j < Speed.Depth; j++)
                {
                    Values[i, j] = (byte)(inFile.NextChar() - 33);
                }
            }
            Values.Threshold = new byte[4]{(byte)(inFile.NextChar() - 33), (byte)(inFile.NextChar() - 33), (byte)(inFile.NextChar() - 33), (byte)(inFile.NextChar() - 33)};
        }

        public SpeedData(byte[,] data, byte[] threshold)
        {
            _sel = 0;
            Values = new Speed(data, threshold[0], threshold[1], threshold[2], threshold[3]);
        }

        public SpeedData(Speed values)
        {
            _sel = 0;
            Values = values;
        }

        /// <summary>
        /// Expects array[0] to be P6 and entries 1 to 22 to begin with four hex digits, higher
        /// column first. A wrong header throws TypeLoadException, and Convert.ToByte throws on
        /// non-hex text. Cells go through the clamping indexer and thresholds through the Threshold
        /// setter.
        /// </summary>
        public void overwriteValues(String[] array)
        {
            if (!array[0].Equals("P" + Speed.Page.ToString("X1")))
            {
                throw new TypeLoadException("Array was not match the methods specifications.");
            }

            for (int i = 0; i < Speed.Length; ++i)
            {
                Values[i, 1] = Convert.ToByte(array[i * 2 + 1].Substring(0, 2), 16);
                Values[i, 0] = Convert.ToByte(array[i * 2 + 1].Substring(2, 2), 16);
                Values[i, 3] = Convert.ToByte(array[i * 2 + 2].Substring(0, 2), 16);
                Values[i, 2] = Convert.ToByte(array[i * 2 + 2].Substring(2, 2), 16);
            }
            Values.Threshold = new [] { Convert.ToByte(array[21].Substring(0, 2), 16), Convert.ToByte(array[21].Substring(2, 2), 16),
                                        Convert.ToByte(array[22].Substring(0, 2), 16), Convert.ToByte(array[22].Substring(2, 2), 16)};
        }

        /// <summary>
        /// Treats 0 as empty. In each column it fills gaps on the line through neighbouring nonzero
        /// cells, extends the first pair down to row 0, and extends the last pair up to row 9 when
        /// all rows above it are zero. Results are clamped to 0..200, and a column with fewer than
        /// two nonzero cells is left unchanged. Example: rows 2 = 40 and 5 = 100 alone give rows 0
        /// to 9 as 0, 20, 40, 60, 80, 100, 120, 140, 160, 180.
        /// </summary>
        public void fillEmpty()
        {
            for (int k = 0; k < Speed.Depth; k++)
            {
                bool bottom = false;
                bool top = false;
                for (int i = 0; i < Speed.Length; ++i)
                {
                    if (Values[i, k] != 0)
                    {
                        if (i == 0) { bottom = true; }
                        for (int j = i + 1; j < Speed.Length; ++j)
                        {
                            if (Values[j, k] != 0)
                            {
                                if (j == Speed.Length-1) { top = true; }
                                if(!bottom)
                                {
                                    for (int row = 0; row < i; row++)
                                    {
                                        // The multiply happens before the integer division, so row
                                        // 0 above is 40 + (-2 * 60) / 3 = 0 and row 1 is 40 - 20 =
                                        // 20.
                                        int result = Values[i, k] + (row - i) * ((Values[j, k] - Values[i, k])) / ((j - i));
                                        if (result > Speed.Max)
                                        {
                                            Values[row, k] = Speed.Max;
                                        }
                                        else if (result < Speed.Min)
                                        {
                                            Values[row, k] = Speed.Min;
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
                                    if (result > Speed.Max)
                                    {
                                        Values[row, k] = Speed.Max;
                                    }
                                    else if (result < Speed.Min)
                                    {
                                        Values[row, k] = Speed.Min;
                                    }
                                    else
                                    {
                                        Values[row, k] = (byte)result;
                                    }
                                }
                                if (!top)
                                {
                                    bool allempty = true;
                                    for (int m = j + 1; m < Speed.Length; m++)
                                    {
                                        if (Values[m, k] != 0)
                                        {
                                            allempty = false;
                                            break;
                                        }
                                    }
                                    for (int m = j + 1; m < Speed.Length && allempty; ++m)
                                    {
                                        int result = Values[i, k] + (m - i) * ((Values[j, k] - Values[i, k])) / ((j - i));
                                        if (result > Speed.Max)
                                        {
                                            Values[m, k] = Speed.Max;
                                        }
                                        else if (result < Speed.Min)
                                        {
                                            Values[m, k] = Speed.Min;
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
                                // Sets i so that the loop's ++i lands on j, which then becomes the
                                // left end of the next pair.
                                i = j - 1;
                                break;
                            }
                        }
                    }
                }
            }
        }

        public int Selected {
            get { return _sel; }
            // Clamps to 0..9; any value of 10 or more selects row 9.
            set {_sel = value < 0 ? 0 : value >= Speed.Length ? 9 : value;}
        }

        public byte[] CurrentData
        {
            get { return Values[_sel]; }
            set { Values[_sel] = value; }
        }

        public String ToStringSaveData()
        {
            return Values.ToStringSaveData();
        }

        /// <summary>
        /// Halves each cell for display, so 45 shows as 22.5; rounding a byte to zero places leaves
        /// it unchanged.
        /// </summary>
        public String ToStringPosition(int sel)
        {
            return "LF[" + (Decimal.Round(Values[sel, 0], 0) / 2) + "], RF[" + (Decimal.Round(Values[sel, 1], 0) / 2) + "], LR[" + (Decimal.Round(Values[sel, 2], 0) / 2) + "], RR[" + (Decimal.Round(Values[sel, 3], 0) / 2) + "]";
        }

        public String ToStringCurrentPosition()
        {
            return "LF[" + (Decimal.Round(Values[_sel, 0], 0) / 2) + "], RF[" + (Decimal.Round(Values[_sel, 1], 0) / 2) + "], LR[" + (Decimal.Round(Values[_sel, 2], 0) / 2) + "], RR[" + (Decimal.Round(Values[_sel, 3], 0) / 2) + "]";
        }
    }//class end
}//namespcace end
