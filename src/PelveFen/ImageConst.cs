/*
 * Gives the partial class ImageConst a public constructor that takes no arguments and does
 * nothing.
 */
namespace PelveFen
{
    public partial class ImageConst
    {
        public ImageConst() { }
    }
}
