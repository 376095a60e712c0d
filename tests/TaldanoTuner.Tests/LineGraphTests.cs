/*
 * Checks that LineGraphBox turns four corner series into point lines spanning the whole control,
 * and that it rescales them on resize, including a pass through zero size.
 */
using System.Drawing;
using System.Linq;
using Fentavio;
using Xunit;

public class LineGraphTests
{
    [Fact]
    public void FourCornerSeriesAreDrawnWholeAndKeepTheirShapeThroughResizes()
    {
        using (LineGraphBox graph = new LineGraphBox(new Color[0]) { Size = new Size(300, 150) })
        {
            // Sixteen samples of each corner, [corner][sample]; 750 is half the scale.
            ushort[][] values = Enumerable.Range(0, 4).Select(corner => Enumerable.Range(0, 16).Select(i => (ushort)(i % 2 * 750)).ToArray()).ToArray();
            graph.updateGraph(values);
            Point[][] lines = Dialogs.Get<Point[][]>(graph, "lines");
            Assert.Equal(16, lines[3].Length);
            // The last sample is 750, half the scale, so the last point sits at the right edge and
            // half the height.
            Assert.Equal(new Point(graph.Width, graph.Height / 2), lines[3][15]);
            graph.Size = new Size(600, 300);
            Point[] resized = Dialogs.Get<Point[][]>(graph, "lines")[3].ToArray();
            Assert.Equal(new Point(graph.Width, graph.Height / 2), resized[15]);
            // Going through empty size and back must not change the shape: the points at 600×300
            // equal those taken before.
            graph.Size = Size.Empty;
            graph.Size = new Size(600, 300);
            Assert.Equal(resized, Dialogs.Get<Point[][]>(graph, "lines")[3]);
        }
    }
}
