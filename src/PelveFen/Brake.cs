/*
 * Holds a 10 by 4 byte table plus decay, pressure and speed, exchanged on page 4 at base address
 * 320. Setters cap table bytes at 200, raise the scalars to at least 1, and cap decay at 10000.
 * The four array builders each produce 24 strings in the same order: a page or base entry, two
 * packed entries per row, and then the three scalars. ToStringSaveData writes the matching save
 * line that BrakeData reads back.
 */
namespace PelveFen {
    public class Brake {
        /// <summary>
        /// Rows by Length, columns by Depth.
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
        /// Added to each local offset in the receive arrays; 320 formats as "0140".
        /// </summary>
        public const int PageOffset = 320;
        public const int Page = 4;

        public Brake(ushort decay = 1, byte pressure = 1, byte speed = 1) {
            _data = new byte[Length, Depth];
            Decay = decay;
            Pressure = pressure;
            Speed = speed;
        }

        /// <summary>
        /// Goes through set, which caps each value at 200; the array must be at least 10 by 4.
        /// </summary>
        public Brake(byte[,] data, ushort decay = 1, byte pressure = 1, byte speed = 1) {
            _data = new byte[Length, Depth];
            set(data);
            Decay = decay;
            Pressure = pressure;
            Speed = speed;
        }

        public ushort Decay {
            get { return _decay; }
            // Out-of-range values are pulled into 1..10000 rather than rejected.
            set { _decay = value < 1 ? (ushort)1 : value > Max_Decay ? Max_Decay : value; }
        }

        public byte Pressure {
            get { return _pressure; }
            // Only the floor applies because a byte tops out at 255.
            set { _pressure = value < 1 ? (byte)1 : value; }
        }

        public byte Speed {
            get { return _speed; }
            set { _speed = value < 1 ? (byte)1 : value; }
        }

        public byte this[int i, int j] {
            get { return _data[i, j]; }
            // A value of 250 is stored as 200.
            set { _data[i, j] = value < Max ? value : Max; }
        }

        /// <summary>
        /// get builds a fresh copy of row i; set copies the given array in with capping and needs
        /// at least four entries.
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
        /// Hands out the live array, so edits through it are not capped.
        /// </summary>
        public byte[,] get() {
            return _data;
        }

        /// <summary>
        /// A linear step of 5 per row: sel 0 gives "5 Bar" and sel 9 gives "50 Bar"; there is no
        /// clamping, so -1 gives "0 Bar".
        /// </summary>
        public static string getPositionString(int sel) {
            return ((sel + 1) * 5) + " Bar";
        }

        /// <summary>
        /// Starts with "P4", then each row gives "C" plus two-digit offset i*4 with columns 1,0 in
        /// hex, and offset i*4+2 with columns 3,2. For example, row 2 holding {5,6,7,8} gives
        /// "C080605" and "C0A0807". The scalars use offsets 28, 2A and 2C with four hex digits
        /// each.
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
        /// Each entry starts with the absolute four-digit address instead of the "C" prefix: row 0
        /// begins "0140", and the decay entry begins "0168".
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
        /// Same page and offsets as sendSetArray, with "*" where the data would be.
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
        /// Data only, each entry ending "+", with entry 0 holding the base address.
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
        /// Table bytes shift by 33 into single characters, and the scalars follow as
        /// space-separated decimals, in the order BrakeData's Scanner constructor expects.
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
        /// A multi-line readable dump; the scalar labels run together without separators.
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
