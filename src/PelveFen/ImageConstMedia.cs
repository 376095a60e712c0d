using System.Drawing;

namespace PelveFen
{
    /// <summary>
    /// The media button images of MediaPanel, each in its hover, rest and down state. The artwork
    /// is missing, so each one is a blank placeholder of the button's size.
    /// </summary>
    public partial class ImageConst
    {
        public static readonly Image rec_hov = new Bitmap(34, 34), rec_rest = new Bitmap(34, 34), rec_down = new Bitmap(34, 34);
        public static readonly Image play_hov = new Bitmap(34, 34), play_rest = new Bitmap(34, 34), play_down = new Bitmap(34, 34);
        public static readonly Image pause_hov = new Bitmap(34, 34), pause_rest = new Bitmap(34, 34), pause_down = new Bitmap(34, 34);
        public static readonly Image stop_hov = new Bitmap(34, 34), stop_rest = new Bitmap(34, 34), stop_down = new Bitmap(34, 34);
        public static readonly Image next_hov = new Bitmap(34, 34), next_rest = new Bitmap(34, 34), next_down = new Bitmap(34, 34);
        public static readonly Image prev_hov = new Bitmap(34, 34), prev_rest = new Bitmap(34, 34), prev_down = new Bitmap(34, 34);
    }
}
