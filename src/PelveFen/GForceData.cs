namespace PelveFen {
    using System;

    /// <summary>
    /// Wraps one GForce table with a clamped cell selection (column X, row Y) for editing.
    /// </summary>
    public class GForceData {
        public GForce Values;
        private int _selX;
        private int _selY;

        public GForceData() {
            _selX = 0;
            _selY = 0;
            Values = new GForce(0, 0, 0, 0, 1000);
        }

        /// <summary>
        /// Reads 484 offset characters in [column, row] order, then the five parameters, the
        /// layout ToStringSaveData writes.
        /// </summary>
        public GForceData(Scanner inFile) : this() {
            for (int x = 0; x < GForce.Length; x++) {
                for (int y = 0; y < GForce.Length; y++) {
                    byte[] cell = new byte[GForce.Depth];
                    for (int k = 0; k < GForce.Depth; k++) {
                        cell[k] = (byte)(inFile.NextChar() - 33);
                    }
                    Values[x, y] = cell;
                }
            }

            Values.LngRate = inFile.NextByte();
            Values.LatRate = inFile.NextByte();
            Values.MaxRate = inFile.NextByte();
            Values.RateTrigger = inFile.NextByte();
            Values.MixingPercent = inFile.NextUShort();
        }

        public int SelectedX {
            get { return _selX; }
            set { _selX = value < 0 ? 0 : value >= GForce.Length ? GForce.Length - 1 : value; }
        }

        public int SelectedY {
            get { return _selY; }
            set { _selY = value < 0 ? 0 : value >= GForce.Length ? GForce.Length - 1 : value; }
        }

        public byte[] CurrentData {
            get { return Values[_selX, _selY]; }
            set { Values[_selX, _selY] = value; }
        }

        /// <summary>
        /// Takes a read-back run laid out as sendSetArray produces it: "P8", its words, "P9", the
        /// remaining words and the five parameters. Any other first entry throws.
        /// </summary>
        public void overwriteValues(string[] array) {
            if (!array[0].Equals("P" + GForce.Page.ToString("X1"))) {
                throw new TypeLoadException("Array was not match the methods specifications.");
            }

            int i = 1;
            for (int n = 0; n < GForce.Length * GForce.Length; n++) {
                if (array[i].Equals("P" + GForce.SecondPage.ToString("X1"))) {
                    i++;
                }
                // The high byte of each word goes to the odd corner, matching the send order.
                Values[n % GForce.Length, n / GForce.Length] = new byte[] {
                    Convert.ToByte(array[i].Substring(2, 2), 16), Convert.ToByte(array[i].Substring(0, 2), 16),
                    Convert.ToByte(array[i + 1].Substring(2, 2), 16), Convert.ToByte(array[i + 1].Substring(0, 2), 16)
                };
                i += 2;
            }

            // The rates take only the low byte of their words, mixing the whole word.
            Values.LngRate = Convert.ToByte(array[i].Substring(2, 2), 16);
            Values.LatRate = Convert.ToByte(array[i + 1].Substring(2, 2), 16);
            Values.MaxRate = Convert.ToByte(array[i + 2].Substring(2, 2), 16);
            Values.RateTrigger = Convert.ToByte(array[i + 3].Substring(2, 2), 16);
            Values.MixingPercent = Convert.ToUInt16(array[i + 4], 16);
        }

        /// <summary>
        /// Per corner, fills the zero cells between two set cells of a line with the straight line
        /// through them, as the other tables' fillEmpty does; cells outside the first and last set
        /// cell stay as they are. The line runs along x when alongX, else along y, through (x, y).
        /// </summary>
        private void interpolateLine(int x, int y, bool alongX) {
            for (int k = 0; k < GForce.Depth; k++) {
                int last = -1;
                for (int j = 0; j < GForce.Length; j++) {
                    int value = alongX ? Values[j, y][k] : Values[x, j][k];
                    if (value == 0) {
                        continue;
                    }
                    if (last >= 0) {
                        int start = alongX ? Values[last, y][k] : Values[x, last][k];
                        for (int l = last + 1; l < j; l++) {
                            byte[] cell = alongX ? Values[l, y] : Values[x, l];
                            // Integer division truncates toward zero, as in fillEmpty.
                            cell[k] = (byte)(start + (l - last) * (value - start) / (j - last));
                            if (alongX) {
                                Values[l, y] = cell;
                            } else {
                                Values[x, l] = cell;
                            }
                        }
                    }
                    last = j;
                }
            }
        }

        public void interpolateWholeTable() {
            for (int y = 0; y < GForce.Length; y++) {
                interpolateLine(0, y, true);
            }
        }

        public void interpolateCurrentRow() {
            interpolateLine(_selX, _selY, true);
        }

        public void interpolateCurrentColumn() {
            interpolateLine(_selX, _selY, false);
        }

        /// <summary>
        /// The two halves stand for right and left turns, so a mirrored cell takes the other
        /// side's corners: LF with RF and LR with RR. The centre column stays as it is.
        /// </summary>
        private void mirror(bool leftToRight) {
            for (int y = 0; y < GForce.Length; y++) {
                for (int x = 0; x < GForce.Length / 2; x++) {
                    int from = leftToRight ? x : GForce.Length - 1 - x;
                    int to = GForce.Length - 1 - from;
                    byte[] cell = Values[from, y];
                    Values[to, y] = new byte[] { cell[1], cell[0], cell[3], cell[2] };
                }
            }
        }

        public void mirrorLeftToRight() {
            mirror(true);
        }

        public void mirrorRightToLeft() {
            mirror(false);
        }

        public string ToStringSaveData() {
            return Values.ToStringSaveData();
        }

        /// <summary>
        /// Shows half the stored value per corner, so 200 reads 100 and 7 reads 3.5.
        /// </summary>
        public string ToStringPosition(int x, int y) {
            byte[] cell = Values[x, y];
            return "LF[" + Decimal.Round(cell[0], 0) / 2 + "], " +
                "RF[" + Decimal.Round(cell[1], 0) / 2 + "], " +
                "LR[" + Decimal.Round(cell[2], 0) / 2 + "], " +
                "RR[" + Decimal.Round(cell[3], 0) / 2 + "]";
        }
    }
}
