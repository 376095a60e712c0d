using System.Collections.Generic;

namespace PelveFen {
    /// <summary>
    /// Eleven-by-eleven G-Force table, indexed [column, row] from left to right and front to
    /// rear, each cell holding four corner bytes (LF, RF, LR, RR), plus the G Comfort parameters.
    /// The cells fill page 8 (base 512) and go on in page 9 (base 768), where the parameters
    /// follow them.
    /// </summary>
    public class GForce {
        private byte[,,] _data;
        private byte _lngRate;
        private byte _latRate;
        private byte _maxRate;
        private byte _rateTrigger;
        private ushort _mixingPercent;

        public const int Length = 11;
        public const int Depth = 4;
        public const byte Min = 0;
        public const byte Max = 200;
        /// <summary>
        /// Mixing is kept in tenths of a percent, up to 100.0%.
        /// </summary>
        private const ushort Max_Mixing = 1000;

        public const int PageOffset = 512, Page = 8;
        public const int SecondPageOffset = 768, SecondPage = 9;
        /// <summary>
        /// Words that fit the 256 bytes of page 8; the rest start page 9 at offset 0.
        /// </summary>
        private const int FirstPageWords = 128;

        private static readonly string[] POSITIONS = { "1.0", ".8", ".6", ".4", ".2", ".0", ".2", ".4", ".6", ".8", "1.0" };

        public GForce(byte lngRate, byte latRate, byte maxRate, byte rateTrigger, ushort mixingPercent) {
            _data = new byte[Length, Length, Depth];
            LngRate = lngRate;
            LatRate = latRate;
            MaxRate = maxRate;
            RateTrigger = rateTrigger;
            MixingPercent = mixingPercent;
        }

        public byte LngRate {
            get { return _lngRate; }
            set { _lngRate = value < Max ? value : Max; }
        }

        public byte LatRate {
            get { return _latRate; }
            set { _latRate = value < Max ? value : Max; }
        }

        public byte MaxRate {
            get { return _maxRate; }
            set { _maxRate = value < Max ? value : Max; }
        }

        public byte RateTrigger {
            get { return _rateTrigger; }
            set { _rateTrigger = value; }
        }

        public ushort MixingPercent {
            get { return _mixingPercent; }
            set { _mixingPercent = value < Max_Mixing ? value : Max_Mixing; }
        }

        /// <summary>
        /// A copy of the cell's four corners; the setter caps each at Max.
        /// </summary>
        public byte[] this[int x, int y] {
            get {
                byte[] temp = new byte[Depth];
                for (int k = 0; k < Depth; k++) {
                    temp[k] = _data[x, y, k];
                }
                return temp;
            }

            set {
                for (int k = 0; k < Depth; k++) {
                    _data[x, y, k] = value[k] < Max ? value[k] : Max;
                }
            }
        }

        public static string getPositionXString(int x) {
            return POSITIONS[x];
        }

        public static string getPositionYString(int y) {
            return POSITIONS[y];
        }

        /// <summary>
        /// The table as device words: two per cell in row order, the higher corner of each pair in
        /// the high byte as in Accel, then the five parameters.
        /// </summary>
        private ushort[] words() {
            ushort[] values = new ushort[2 * Length * Length + 5];
            for (int n = 0; n < Length * Length; n++) {
                int x = n % Length, y = n / Length;
                values[2 * n] = (ushort)(_data[x, y, 1] << 8 | _data[x, y, 0]);
                values[2 * n + 1] = (ushort)(_data[x, y, 3] << 8 | _data[x, y, 2]);
            }
            int i = 2 * Length * Length;
            values[i] = _lngRate;
            values[i + 1] = _latRate;
            values[i + 2] = _maxRate;
            values[i + 3] = _rateTrigger;
            values[i + 4] = _mixingPercent;
            return values;
        }

        /// <summary>
        /// Word w sits at byte 2w of page 8 until that page's 256 bytes are full, then at byte
        /// 2w - 256 of page 9.
        /// </summary>
        private static int offset(int w) {
            return w < FirstPageWords ? 2 * w : 2 * (w - FirstPageWords);
        }

        private static int pageOffset(int w) {
            return w < FirstPageWords ? PageOffset : SecondPageOffset;
        }

        private static string pageCommand(int w) {
            return "P" + (w < FirstPageWords ? Page : SecondPage).ToString("X1");
        }

        /// <summary>
        /// A page select before the first word of each page, then one command per word.
        /// </summary>
        public string[] sendSetArray() {
            ushort[] values = words();
            List<string> array = new List<string>();
            for (int w = 0; w < values.Length; w++) {
                if (w == 0 || w == FirstPageWords) {
                    array.Add(pageCommand(w));
                }
                array.Add("C" + offset(w).ToString("X2") + values[w].ToString("X4"));
            }
            return array.ToArray();
        }

        /// <summary>
        /// Same order as sendSetArray, with the absolute address in place of the command.
        /// </summary>
        public string[] receiveSetArray() {
            ushort[] values = words();
            List<string> array = new List<string>();
            for (int w = 0; w < values.Length; w++) {
                if (w == 0 || w == FirstPageWords) {
                    array.Add(pageOffset(w).ToString("X4"));
                }
                array.Add((offset(w) + pageOffset(w)).ToString("X4") + values[w].ToString("X4"));
            }
            return array.ToArray();
        }

        public string[] sendGetArray() {
            ushort[] values = words();
            List<string> array = new List<string>();
            for (int w = 0; w < values.Length; w++) {
                if (w == 0 || w == FirstPageWords) {
                    array.Add(pageCommand(w));
                }
                array.Add("C" + offset(w).ToString("X2") + "*");
            }
            return array.ToArray();
        }

        public string[] receiveGetArray() {
            ushort[] values = words();
            List<string> array = new List<string>();
            for (int w = 0; w < values.Length; w++) {
                if (w == 0 || w == FirstPageWords) {
                    array.Add(pageOffset(w).ToString("X4"));
                }
                array.Add(values[w].ToString("X4") + "+");
            }
            return array.ToArray();
        }

        /// <summary>
        /// Each corner byte becomes one character offset by 33, cells in [column, row] order,
        /// then the five parameters separated by spaces; GForceData reads it back the same way.
        /// </summary>
        public string ToStringSaveData() {
            string str = "";

            for (int x = 0; x < Length; x++) {
                for (int y = 0; y < Length; y++) {
                    for (int k = 0; k < Depth; k++) {
                        str += ((char)(_data[x, y, k] + 33)).ToString();
                    }
                }
            }
            str += " " + _lngRate;
            str += " " + _latRate;
            str += " " + _maxRate;
            str += " " + _rateTrigger;
            str += " " + _mixingPercent;

            return str;
        }
    }
}
