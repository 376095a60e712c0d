/*
 * Wraps an Accel table with a selected row. It loads from a Scanner save stream or from a reply
 * array, and fills gaps in its columns by linear interpolation. The Scanner constructor reads the
 * ToStringSaveData layout in order: 40 characters offset by 33, then decay, pressure and speed.
 * Selected is kept within 0–9, and CurrentData and ToStringCurrentPosition act on that row. The
 * position strings show each value halved.
 */
namespace PelveFen {
    using System;

    public class AccelData {
        /// <summary>
        /// The constructor that takes an Accel assigns the same reference, so changes here and
        /// through the caller's object are shared.
        /// </summary>
        public Accel Values;
        private int _sel;

        public AccelData() {
            _sel = 0;
            Values = new Accel();
        }

        public AccelData(Scanner inFile) {
            _sel = 0;
            Values = new Accel();
            for (int i = 0; i < Accel.Length; i++) {
                for (int j = 0; j < Accel.Depth; j++) {
                    // Subtracting 33 undoes the save offset, and the indexer then caps the result
                    // at 200.
                    Values[i, j] = (byte)(inFile.NextChar() - 33);
                }
            }

            Values.Decay = inFile.NextUShort();
            Values.Pressure = inFile.NextByte();
            Values.Speed = inFile.NextByte();
        }

        public AccelData(byte[,] data, ushort decay, byte pressure, byte speed) {
            _sel = 0;
            Values = new Accel(data, decay, pressure, speed);
        }

        public AccelData(Accel values) {
            _sel = 0;
            Values = values;
        }

        /// <summary>
        /// For each column, zero cells count as empty. The scan finds a nonzero row i and the next
        /// nonzero row j, and fills the rows between them on the line through both points. Rows
        /// before the first nonzero value are extrapolated back, and rows after the last pair are
        /// extrapolated forward only when all of them are zero. For example, 40 at row 2 and 70 at
        /// row 5 fill rows 0–9 as 20, 30, 40, 50, 60, 70, 80, 90, 100, 110. A column with one or no
        /// nonzero values is left unchanged.
        /// </summary>
        public void fillEmpty() {
            for (int k = 0; k < Accel.Depth; k++) {
                bool zero = false;
                bool end = false;
                for (int i = 0; i < Accel.Length; i++) {
                    if (Values[i, k] != 0) {
                        // zero marks that the rows before the first nonzero value need no
                        // back-fill.
                        if (i == 0) {
                            zero = true;
                        }

                        for (int j = i + 1; j < Accel.Length; j++) {
                            if (Values[j, k] != 0) {
                                // end marks that no tail remains to extrapolate.
                                if (j == Accel.Length - 1) {
                                    end = true;
                                }

                                if (!zero) {
                                    for (int x = 0; x < i; x++) {
                                        // Integer line through (i, Values[i,k]) and (j,
                                        // Values[j,k]); x below i gives a negative step, and the
                                        // division truncates toward zero.
                                        int result = (Values[i, k] + (x - i) * (Values[j, k] - Values[i, k]) / (j - i));
                                        if (result > Accel.Max) {
                                            Values[x, k] = Accel.Max;
                                        } else if (result < Accel.Min) {
                                            Values[x, k] = Accel.Min;
                                        } else {
                                            Values[x, k] = (byte)(result);
                                        }
                                    }

                                    zero = true;
                                }

                                for (int x = i + 1; x < j; x++) {
                                    int result = (Values[i, k] + (x - i) * (Values[j, k] - Values[i, k]) / (j - i));

                                    if (result > Accel.Max) {
                                        Values[x, k] = Accel.Max;
                                    } else if (result < Accel.Min) {
                                        Values[x, k] = Accel.Min;
                                    } else {
                                        Values[x, k] = (byte)(result);
                                    }
                                }


                                // The tail is filled only if every row after j is zero; otherwise
                                // a later pair covers it.
                                if (!end) {
                                    bool empty = true;
                                    for (int x = j + 1; x < Accel.Length; x++) {
                                        if (Values[x, k] != 0) {
                                            empty = false;
                                            break;
                                        }
                                    }

                                    for (int x = j + 1; x < Accel.Length && empty; x++) {
                                        int result = (Values[i, k] + (x - i) * (Values[j, k] - Values[i, k]) / (j - i));
                                        // Extrapolating a steep fall can go below 0: 100 at row 1
                                        // and 10 at row 2 give -80 at row 3, which is stored as 0.
                                        if (result > Accel.Max) {
                                            Values[x, k] = Accel.Max;
                                        } else if (result < Accel.Min) {
                                            Values[x, k] = Accel.Min;
                                        } else {
                                            Values[x, k] = (byte)(result);
                                        }
                                    }

                                    if (empty) {
                                        end = true;
                                    }
                                }

                                // The loop increment lands on j, so j becomes the left end of the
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
        /// Index 0 must be "P5", otherwise TypeLoadException is thrown. Each row entry must begin
        /// with four hex digits: the first two go to column 1 and the next two to column 0, and
        /// likewise columns 3 then 2. Entry 21 must be all hex, so "01F4" sets decay 500. Pressure
        /// and speed take digits 2–3, the low byte of a four-digit field. The array needs at least
        /// 24 entries.
        /// </summary>
        public void overwriteValues(string[] array) {
            if (!array[0].Equals("P" + Accel.Page.ToString("X1"))) {
                throw new TypeLoadException("Array was not match the methods specifications.");
            }

            for (int i = 0; i < Accel.Length; i++) {
                Values[i, 1] = Convert.ToByte(array[i * 2 + 1].Substring(0, 2), 16);
                Values[i, 0] = Convert.ToByte(array[i * 2 + 1].Substring(2, 2), 16);
                Values[i, 3] = Convert.ToByte(array[i * 2 + 2].Substring(0, 2), 16);
                Values[i, 2] = Convert.ToByte(array[i * 2 + 2].Substring(2, 2), 16);
            }

            Values.Decay = Convert.ToUInt16(array[21], 16);
            Values.Pressure = Convert.ToByte(array[22].Substring(2, 2), 16);
            Values.Speed = Convert.ToByte(array[23].Substring(2, 2), 16);
        }

        /// <summary>
        /// Clamps to a row index: -1 becomes 0 and 15 becomes 9.
        /// </summary>
        public int Selected {
            get { return _sel; }
            set { _sel = value < 0 ? 0 : value >= Accel.Length ? Accel.Length - 1 : value; }
        }

        /// <summary>
        /// Reads a copy of the selected row; writing caps each value at 200.
        /// </summary>
        public byte[] CurrentData {
            get { return Values[_sel]; }
            set { Values[_sel] = value; }
        }

        public string ToStringSaveData() {
            return Values.ToStringSaveData();
        }

        /// <summary>
        /// The byte converts to decimal, so rounding leaves it unchanged, and halving keeps the
        /// fraction: 45 shows as 22.5.
        /// </summary>
        public string ToStringPosition(int sel) {
            return "LF[" + Decimal.Round(Values[sel, 0], 0) / 2 + "], " +
                "RF[" + Decimal.Round(Values[sel, 1], 0) / 2 + "], " +
                "LR[" + Decimal.Round(Values[sel, 2], 0) / 2 + "], " +
                "RR[" + Decimal.Round(Values[sel, 3], 0) / 2 + "]";
        }

        public string ToStringCurrentPosition() {
            return "LF[" + Decimal.Round(Values[_sel, 0], 0) / 2 + "], " +
                "RF[" + Decimal.Round(Values[_sel, 1], 0) / 2 + "], " +
                "LR[" + Decimal.Round(Values[_sel, 2], 0) / 2 + "], " +
                "RR[" + Decimal.Round(Values[_sel, 3], 0) / 2 + "]";
        }
    }
}
