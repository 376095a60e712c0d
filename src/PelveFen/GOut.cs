/*
 * Holds four corner currents and a duration as 16-bit words, capping each on assignment, and turns
 * them into text lines for a page-addressed exchange. sendSetArray and sendGetArray build a page
 * selector "PN" followed by one line per word, addressed by its byte offset 00, 02, 04, 06 or 08
 * within the page. receiveSetArray and receiveGetArray build a second form of the same lines,
 * headed by the page base as four hex digits. All four arrays take their word order from words(),
 * so every array and the save text share one order.
 */
namespace PelveFen
{
    /// <summary>
    /// G Out currents for the four corners and their duration, one word each on page N at base
    /// 3056, in the order RF, LF, RR, LR, duration. Currents are capped at
    /// GOutGroup.MAX_CURRENT and the duration at GOutGroup.MAX_DURATION.
    /// </summary>
    public class GOut
    {
        private ushort _rf, _lf, _rr, _lr, _duration;

        public const int PageOffset = 3056;
        public const char Page = 'N';

        /// <summary>
        /// Assigning through the properties rather than the fields applies the caps to constructor
        /// arguments too.
        /// </summary>
        public GOut(ushort rf, ushort lf, ushort rr, ushort lr, ushort duration)
        {
            RightFront = rf;
            LeftFront = lf;
            RightRear = rr;
            LeftRear = lr;
            Duration = duration;
        }

        public ushort RightFront
        {
            get { return _rf; }
            // A value at or above the cap stores the cap itself, so MAX_CURRENT is the largest
            // value a corner can hold; the other three setters and Duration work the same way.
            set { _rf = value < GOutGroup.MAX_CURRENT ? value : GOutGroup.MAX_CURRENT; }
        }

        public ushort LeftFront
        {
            get { return _lf; }
            set { _lf = value < GOutGroup.MAX_CURRENT ? value : GOutGroup.MAX_CURRENT; }
        }

        public ushort RightRear
        {
            get { return _rr; }
            set { _rr = value < GOutGroup.MAX_CURRENT ? value : GOutGroup.MAX_CURRENT; }
        }

        public ushort LeftRear
        {
            get { return _lr; }
            set { _lr = value < GOutGroup.MAX_CURRENT ? value : GOutGroup.MAX_CURRENT; }
        }

        public ushort Duration
        {
            get { return _duration; }
            set { _duration = value < GOutGroup.MAX_DURATION ? value : GOutGroup.MAX_DURATION; }
        }

        /// <summary>
        /// This order fixes each word's position: word i goes at byte offset 2 * i, so RF is at 00
        /// and the duration is at 08.
        /// </summary>
        private ushort[] words()
        {
            return new ushort[] { _rf, _lf, _rr, _lr, _duration };
        }

        public string[] sendSetArray()
        {
            ushort[] values = words();
            // The extra slot holds the page line ahead of the five word lines.
            string[] array = new string[values.Length + 1];
            array[0] = "P" + Page;
            for (int i = 0; i < values.Length; i++)
            {
                // For example, a duration (i = 4) of 500 gives "C08" + "01F4" = "C0801F4".
                array[i + 1] = "C" + (2 * i).ToString("X2") + values[i].ToString("X4");
            }
            return array;
        }

        public string[] receiveSetArray()
        {
            ushort[] values = words();
            string[] array = new string[values.Length + 1];
            // This array is headed by the page base rather than by the page letter.
            array[0] = PageOffset.ToString("X4");
            for (int i = 0; i < values.Length; i++)
            {
                // Each line carries the absolute address, which is the base plus the byte offset.
                // With base 3056 (0BF0), LF at offset 2 gives "0BF2" followed by its four hex
                // digits.
                array[i + 1] = (2 * i + PageOffset).ToString("X4") + values[i].ToString("X4");
            }
            return array;
        }

        public string[] sendGetArray()
        {
            // Only the number of words is used here. Each line asks for a word with "*" in place
            // of a value, for example "C04*" for RR.
            string[] array = new string[words().Length + 1];
            array[0] = "P" + Page;
            for (int i = 1; i < array.Length; i++)
            {
                array[i] = "C" + (2 * (i - 1)).ToString("X2") + "*";
            }
            return array;
        }

        public string[] receiveGetArray()
        {
            ushort[] values = words();
            string[] array = new string[values.Length + 1];
            array[0] = PageOffset.ToString("X4");
            for (int i = 0; i < values.Length; i++)
            {
                // These lines hold only the value and a trailing '+', with no address; for
                // example, a current of 1000 gives "03E8+".
                array[i + 1] = values[i].ToString("X4") + "+";
            }
            return array;
        }

        /// <summary>
        /// Space-separated in the order GOutData(Scanner) reads back: RF, LF, RR, LR, duration.
        /// </summary>
        public string ToStringSaveData()
        {
            // The values are written in decimal, unlike the hex used by the arrays above.
            return _rf + " " + _lf + " " + _rr + " " + _lr + " " + _duration;
        }
    }
}
