using System.Drawing;

namespace PelveFen
{
    /// <summary>
    /// The media button images of MediaPanel, each in its hover, rest and down state. The artwork
    /// is missing, so each one is a blank grey placeholder of the button's size.
    /// </summary>
    public partial class ImageConst
    {
        public static readonly Image rec_hov = blank(), rec_rest = blank(), rec_down = blank();
        public static readonly Image play_hov = blank(), play_rest = blank(), play_down = blank();
        public static readonly Image pause_hov = blank(), pause_rest = blank(), pause_down = blank();
        public static readonly Image stop_hov = blank(), stop_rest = blank(), stop_down = blank();
        public static readonly Image next_hov = blank(), next_rest = blank(), next_down = blank();
        public static readonly Image prev_hov = blank(), prev_rest = blank(), prev_down = blank();

        private static Image blank()
        {
            Bitmap image = new Bitmap(34, 34);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.Gray);
            }
            return image;
        }
    }
}
