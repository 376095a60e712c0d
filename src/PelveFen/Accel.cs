/*
 * Holds a 10 by 4 byte table plus decay, pressure and speed, and formats them for a
 * page-and-register text exchange and for save files. Writes through the indexers or set cap bytes
 * at Max (200). The scalar setters raise values to at least 1, and Decay also caps at 10000. The
 * four array builders each return 24 strings: a page entry, two entries per row that pack the four
 * columns in pairs, and then decay, pressure and speed.
 */
namespace PelveFen {
    public class Accel {
        /// <summary>
        /// Indexed [row, column]: Length rows of Depth columns.
        /// </summary>
        private byte[,] _data;
        private ushort _decay;
        private byte _pressure;
        private byte _speed;

        private const ushort Max_Decay = 10000;
        public const int Length = 10;
        public const int Depth = 4;
        public const byte Min = 0;
        public const byte Max = 200;

        /// <summary>
        /// Added to each local offset to form the four-digit hex addresses in the receive arrays;
        /// 368 formats as "0170".
        /// </summary>
        public const int PageOffset = 368;
        public const int Page = 5;

        /// <summary>
        /// Defaults of 1 match the floor the property setters enforce.
        /// </summary>
        public Accel(ushort decay = 1, byte pressure = 1, byte speed = 1) {
            _data = new byte[Length, Depth];
            Decay = decay;
            Pressure = pressure;
            Speed = speed;
        }

        /// <summary>
        /// Values pass through set, so each one is capped at 200; data must be at least 10 by 4.
        /// </summary>
        public Accel(byte[,] data, ushort decay = 1, byte pressure = 1, byte speed = 1) {
            _data = new byte[Length, Depth];
            set(data);
            Decay = decay;
            Pressure = pressure;
            Speed = speed;
        }

        public ushort Decay {
            get { return _decay; }
            // Clamps into 1..10000: 0 becomes 1 and 20000 becomes 10000.
            set { _decay = value < 1 ? (ushort)1 : value > Max_Decay ? Max_Decay : value; }
        }

        public byte Pressure {
            get { return _pressure; }
            // A byte cannot exceed 255, so only the lower bound needs checking.
            set { _pressure = value < 1 ? (byte)1 : value; }
        }

        public byte Speed {
            get { return _speed; }
            set { _speed = value < 1 ? (byte)1 : value; }
        }

        public byte this[int i, int j] {
            get { return _data[i, j]; }
            // Anything above 200 is stored as 200; Min (0) needs no check for a byte.
            set { _data[i, j] = value < Max ? value : Max; }
        }

        /// <summary>
        /// The getter returns a copy, so editing the array leaves _data unchanged until it is
        /// assigned back through the setter, which caps each value.
        /// </summary>
        public byte[] this[int i] {
            get {
                byte[] temp = new byte[Depth];
                for (int j = 0; j < Depth; j++) {
                    temp[j] = _data[i, j];
                }
                return temp;
            }

            set {
                for (int j = 0; j < Depth; j++) {
                    _data[i, j] = value[j] < Max ? value[j] : Max;
                }
            }
        }

        public void set(byte[,] values) {
            for (int i = 0; i < Length; i++) {
                for (int j = 0; j < Depth; j++) {
                    _data[i, j] = values[i, j] < Max ? values[i, j] : Max;
                }
            }
        }

        /// <summary>
        /// Returns the internal array itself, so writes through it skip the cap.
        /// </summary>
        public byte[,] get() {
            return _data;
        }

        /// <summary>
        /// sel 3 gives ".4 GForce", a negative sel gives ".0 GForce", and 9 or more gives "1.0
        /// GForce".
        /// </summary>
        public static string getPositionString(int sel) {
            string str = "";
            if (sel < 0){
                str = ".0 GForce";
            } else if (sel < 9) {
                str = "." + (sel + 1) + " GForce";
            } else if (sel >= 9) {
                str = "1.0 GForce";
            }
            return str;
        }

        /// <summary>
        /// Entry 0 is "P5". Row i then yields "C" plus offset i*4 and columns 1,0 in hex, and "C"
        /// plus offset i*4+2 and columns 3,2. For example, row 1 holding {10,20,30,40} gives
        /// "C04140A" and "C06281E". Entries 21–23 use offsets 28, 2A and 2C with four-digit values,
        /// so decay 500 gives "C2801F4".
        /// </summary>
        public string[] sendSetArray() {
            string[] values = new string[2 * Length + 4];
            values[0] = "P" + Page.ToString("X1");
            for (int i = 0; i < Length; i++) {
                values[i * 2 + 1] = "C" + (i * Depth).ToString("X2") + _data[i, 1].ToString("X2") + _data[i, 0].ToString("X2");
                values[i * 2 + 2] = "C" + (i * Depth + 2).ToString("X2") + _data[i, 3].ToString("X2") + _data[i, 2].ToString("X2");
            }

            values[2 * Length + 1] = "C" + (4 * Length).ToString("X2") + _decay.ToString("X4");
            values[2 * Length + 2] = "C" + (4 * Length + 2).ToString("X2") + _pressure.ToString("X4");
            values[2 * Length + 3] = "C" + (4 * Length + 4).ToString("X2") + _speed.ToString("X4");

            return values;
        }

        /// <summary>
        /// Same layout, but each entry starts with the absolute four-digit address PageOffset plus
        /// offset and has no prefix: row 0 begins "0170", and the decay entry begins "0198".
        /// </summary>
        public string[] receiveSetArray() {
            string[] values = new string[2 * Length + 4];
            values[0] = PageOffset.ToString("X4");
            for (int i = 0; i < Length; i++) {
                values[i * 2 + 1] = (i * Depth + PageOffset).ToString("X4") + _data[i, 1].ToString("X2") + _data[i, 0].ToString("X2");
                values[i * 2 + 2] = (i * Depth + 2 + PageOffset).ToString("X4") + _data[i, 3].ToString("X2") + _data[i, 2].ToString("X2");
            }

            values[2 * Length + 1] = (4 * Length + PageOffset).ToString("X4") + _decay.ToString("X4");
            values[2 * Length + 2] = (4 * Length + 2 + PageOffset).ToString("X4") + _pressure.ToString("X4");
            values[2 * Length + 3] = (4 * Length + 4 + PageOffset).ToString("X4") + _speed.ToString("X4");

            return values;
        }

        /// <summary>
        /// A request form: the same page and offsets as sendSetArray, with "*" in place of the
        /// data.
        /// </summary>
        public string[] sendGetArray() {
            string[] values = new string[2 * Length + 4];
            values[0] = "P" + Page.ToString("X1");
            for (int i = 0; i < Length; i++) {
                values[i * 2 + 1] = "C" + (i * Depth).ToString("X2") + "*";
                values[i * 2 + 2] = "C" + (i * Depth + 2).ToString("X2") + "*";
            }

            values[2 * Length + 1] = "C" + (4 * Length).ToString("X2") + "*";
            values[2 * Length + 2] = "C" + (4 * Length + 2).ToString("X2") + "*";
            values[2 * Length + 3] = "C" + (4 * Length + 4).ToString("X2") + "*";

            return values;
        }

        /// <summary>
        /// A reply form: data only, in the same pair order, each entry ending "+"; entry 0 carries
        /// PageOffset.
        /// </summary>
        public string[] receiveGetArray() {
            string[] values = new string[2 * Length + 4];
            values[0] = PageOffset.ToString("X4");
            for (int i = 0; i < Length; i++) {
                values[i * 2 + 1] = _data[i, 1].ToString("X2") + _data[i, 0].ToString("X2") + "+";
                values[i * 2 + 2] = _data[i, 3].ToString("X2") + _data[i, 2].ToString("X2") + "+";
            }

            values[2 * Length + 1] = _decay.ToString("X4") + "+";
            values[2 * Length + 2] = _pressure.ToString("X4") + "+";
            values[2 * Length + 3] = _speed.ToString("X4") + "+";

            return values;
        }

        /// <summary>
        /// Each byte becomes the character with code value+33, so 0 maps to code 33 and 200 to code
        /// 233. The three scalars follow as space-separated decimals, in the order the Scanner
        /// constructors read them back.
        /// </summary>
        public string ToStringSaveData() {
            string str = "";

            for (int i = 0; i < Length; i++) {
                for (int j = 0; j < Depth; j++) {
                    str += ((char)(_data[i, j] + 33)).ToString();
                }
            }
            str += " " + _decay;
            str += " " + _pressure;
            str += " " + _speed;

            return str;
        }

        /// <summary>
        /// A readable dump with one line per row; the three scalar labels follow one another with
        /// no separator between them.
        /// </summary>
        public override string ToString() {
            string str = "";

            for (int i = 0; i < Length; i++) {
                str += "Location: [" + i + "] Values: {";
                for (int j = 0; j < Depth; j++) {
                    str += _data[i, j] + " ";
                }
                str += "}\n";
            }

            str += "Decay: " + _decay;
            str += "Pressure: " + _pressure;
            str += "Speed " + _speed;

            return str;
        }
    }
}
