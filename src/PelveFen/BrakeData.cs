/*
 * Wraps a Brake table with a selected row and fills gaps in each column by linear interpolation.
 * It loads either from a Scanner in ToStringSaveData order or from a reply array checked against
 * page "P4". Selected clamps to 0–9 and drives CurrentData and ToStringCurrentPosition. The
 * position strings show each stored value divided by two.
 */
namespace PelveFen {
    using System;

    public class BrakeData {
        /// <summary>
        /// When built from an existing Brake, this is the same object, not a copy.
        /// </summary>
        public Brake Values;
        private int _sel;

        public BrakeData() {
            _sel = 0;
            Values = new Brake();
        }

        public BrakeData(Scanner inFile) {
            _sel = 0;
            Values = new Brake();
            for (int i = 0; i < Brake.Length; i++) {
                for (int j = 0; j < Brake.Depth; j++) {
                    // Removes the 33 offset the save writer added; values over 200 are capped by
                    // the indexer.
                    Values[i, j] = (byte)(inFile.NextChar() - 33);
                }
            }
            Values.Decay = inFile.NextUShort();
            Values.Pressure = inFile.NextByte();
            Values.Speed = inFile.NextByte();
        }

        public BrakeData(byte[,] data, ushort decay, byte pressure, byte speed) {
            _sel = 0;
            Values = new Brake(data, decay, pressure, speed);
        }

        public BrakeData(Brake values) {
            _sel = 0;
            Values = values;
        }

        /// <summary>
        /// Works per column, treating zero as empty. Between each nonzero row i and the next
        /// nonzero row j, it writes the straight-line values. Before the first nonzero row, it
        /// extrapolates backwards from the first pair. After the last pair, it extrapolates forward
        /// if nothing beyond j is nonzero. For example, 20 at row 0 and 50 at row 3 fill rows 1–2
        /// as 30, 40 and rows 4–9 as 60 up to 110.
        /// </summary>
        public void fillEmpty() {
            for (int k = 0; k < Brake.Depth; k++) {
                bool zero = false;
                bool end = false;
                for (int i = 0; i < Brake.Length; i++) {
                    if (Values[i, k] != 0) {
                        if (i == 0) {
                            zero = true;
                        }

                        for (int j = i + 1; j < Brake.Length; j++) {
                            if (Values[j, k] != 0) {
                                if (j == Brake.Length - 1) {
                                    end = true;
                                }

                                // Runs once per column, for the first pair, when row 0 was empty.
                                if (!zero) {
                                    for (int x = 0; x < i; x++) {
                                        // The product is formed before the division, so the step
                                        // truncates only once: with slope 30/3, row 6 from rows 2
                                        // and 5 is 40 + 4*30/3 = 80.
                                        int result = (Values[i, k] + (x - i) * (Values[j, k] - Values[i, k]) / (j - i));
                                        // Back or forward extrapolation can leave 0..200;
                                        // out-of-range results are clamped.
                                        if (result > Brake.Max) {
                                            Values[x, k] = Brake.Max;
                                        } else if (result < Brake.Min) {
                                            Values[x, k] = Brake.Min;
                                        } else {
                                            Values[x, k] = (byte)(result);
                                        }
                                    }

                                    zero = true;
                                }

                                for (int x = i + 1; x < j; x++) {
                                    int result = (Values[i, k] + (x - i) * (Values[j, k] - Values[i, k]) / (j - i));

                                    if (result > Brake.Max) {
                                        Values[x, k] = Brake.Max;
                                    } else if (result < Brake.Min) {
                                        Values[x, k] = Brake.Min;
                                    } else {
                                        Values[x, k] = (byte)(result);
                                    }
                                }


                                if (!end) {
                                    bool empty = true;
                                    for (int x = j + 1; x < Brake.Length; x++) {
                                        // Any nonzero value after j means a later pair will fill
                                        // this stretch, so the tail is left alone.
                                        if (Values[x, k] != Brake.Min) {
                                            empty = false;
                                            break;
                                        }
                                    }

                                    for (int x = j + 1; x < Brake.Length && empty; x++) {
                                        int result = (Values[i, k] + (x - i) * (Values[j, k] - Values[i, k]) / (j - i));
                                        if (result > Brake.Max) {
                                            Values[x, k] = Brake.Max;
                                        } else if (result < Brake.Min) {
                                            Values[x, k] = Brake.Min;
                                        } else {
                                            Values[x, k] = (byte)(result);
                                        }
                                    }

                                    if (empty) {
                                        end = true;
                                    }
                                }

                                // Continues the scan from j once the loop increments.
                                i = j - 1;
                                break;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Entry 0 must equal "P4", otherwise TypeLoadException is thrown. Row entries must start
        /// with four hex digits, read as column 1 then 0, or 3 then 2. Entry 21 is parsed whole as
        /// hex for decay and then clamped by the property. Pressure and speed use characters 2–3 of
        /// their entries, so "00C8" gives 200.
        /// </summary>
        public void overwriteValues(string[] array) {
            if (!array[0].Equals("P" + Brake.Page.ToString("X1"))) {
                throw new TypeLoadException("Array was not match the methods specifications.");
            }

            for (int i = 0; i < Brake.Length; i++) {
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
        /// An out-of-range index is pulled to the nearest row: 12 becomes 9.
        /// </summary>
        public int Selected {
            get { return _sel; }
            set { _sel = value < 0 ? 0 : value >= Brake.Length ? Brake.Length - 1 : value; }
        }

        /// <summary>
        /// The getter returns a copy of the selected row, and the setter caps values at 200.
        /// </summary>
        public byte[] CurrentData {
            get { return Values[_sel]; }
            set { Values[_sel] = value; }
        }

        public string ToStringSaveData() {
            return Values.ToStringSaveData();
        }

        /// <summary>
        /// Decimal division keeps halves, so 45 shows as 22.5 and 44 as 22.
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
