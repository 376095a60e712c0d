/*
 * Plots four colored polylines over a light-gray grid inside a white, bordered panel. One of the
 * two array overloads of updateGraph loads every point and gridline in pixels. After that, the
 * matching (sel, values) overload moves one column of all four rows. Positions are kept in pixels
 * rather than as source values, so sizeChanged rescales them in place by the ratio of the new size
 * to the last point's X and the last gridline. OnPaint reads lines and heights, so one of these
 * paths must fill them before the first paint.
 */
namespace Fentavio
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class LineGraphBox : Panel
    {
        /// <summary>
        /// One point array per series, four in all; X comes from the column index, so the rows of a
        /// single load share the same X positions.
        /// </summary>
        private Point[][] lines;
        private Color[] colors;
        /// <summary>
        /// Y pixel of each horizontal gridline, top edge first; the last entry is the height at the
        /// time it was computed.
        /// </summary>
        private int[] heights;

        public LineGraphBox(Color[] colors)
        {
            // OnPaint indexes colors 0 through 3, so an array with fewer than four entries falls
            // back to the default set; entries past the fourth are kept but never drawn.
            if (colors.Length < 4)
            {
                this.colors = new Color[] { Color.Red, Color.Blue, Color.Green, Color.Gold };
            }
            else
            {
                this.colors = colors;
            }
            BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;
            // Resizes go through sizeChanged, which rescales the stored pixels instead of waiting
            // for new data.
            ClientSizeChanged += new EventHandler(sizeChanged);
        }

        /// <summary>
        /// Here values is indexed [corner][point]: four rows, each of at least two points.
        /// </summary>
        public void updateGraph(ushort[][] values)
        {
            // Spreads each row evenly from x 0 to Width and maps 0–1500 onto the height with 0 at
            // the bottom: for Height 300, a value of 750 gives y = 300 - 750*300/1500 = 150. Rows
            // need at least two points because X divides by Length - 1.
            lines = new Point[4][];
            for (int d = 0; d < 4; d++)
            {
                lines[d] = new Point[values[d].Length];
                for (int i = 0; i < lines[d].Length; i++)
                {
                    lines[d][i] = new Point(i * Width / (values[d].Length - 1), Height - values[d][i] * Height / 1500);
                }
            }
            // Sixteen gridlines including both edges, splitting the height into fifteen bands; the
            // last one is the height that sizeChanged scales by.
            heights = new int[16];
            for (int d = 0; d < 16; d++)
            {
                heights[d] = d * Height / 15;
            }
            Invalidate();
        }

        /// <summary>
        /// Rewrites only the Y of column sel in all four rows, taking values[d] for row d on the
        /// same 0–1500 scale. X and the gridlines stay as they are, so this needs an earlier full
        /// load whose rows reach index sel.
        /// </summary>
        public void updateGraph(int sel, ushort[] values)
        {
            for (int d = 0; d < 4; d++)
            {
                lines[d][sel].Y = Height - values[d] * Height / 1500;
            }
            Invalidate();
        }

        /// <summary>
        /// Unlike the ushort overload, values is indexed [point][corner], so values[i][d] feeds row
        /// d. The scale is 0–200: for Height 200, a value of 50 gives y = 150.
        /// </summary>
        public void updateGraph(byte[][] values)
        {
            lines = new Point[4][];
            for (int d = 0; d < 4; d++)
            {
                lines[d] = new Point[values.Length];
                for (int i = 0; i < lines[d].Length; i++)
                {
                    lines[d][i] = new Point(i * Width / (values.Length - 1), Height - values[i][d] * Height / 200);
                }
            }
            // Eleven gridlines split the height into ten bands; the last one equals the height
            // that sizeChanged scales by.
            heights = new int[11];
            for (int d = 0; d < 11; d++)
            {
                heights[d] = d * Height / 10;
            }
            Invalidate();
        }

        /// <summary>
        /// Single-column update on the byte scale: values[d] sets row d at column sel.
        /// </summary>
        public void updateGraph(int sel, byte[] values)
        {
            for (int d = 0; d < 4; d++)
            {
                lines[d][sel].Y = Height - values[d] * Height / 200;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Vertical gridlines sit at the X of each point in the first row.
            for (int d = 0; d < lines[0].Length; d++)
            {
                e.Graphics.DrawLine(Pens.LightGray, lines[0][d].X, 0, lines[0][d].X, Height);
            }
            for (int d = 0; d < heights.Length; d++)
            {
                e.Graphics.DrawLine(Pens.LightGray, 0, heights[d], Width, heights[d]);
            }
            for (int d = 0; d < 4; d++)
            {
                // Each series gets a new pen that is disposed at once; DrawLines needs at least
                // two points per row.
                using (Pen pen = new Pen(colors[d]))
                {
                    e.Graphics.DrawLines(pen, lines[d]);
                }
            }
            base.OnPaint(e);
        }

        private void sizeChanged(object sender, EventArgs e)
        {
            // A zero size, as when the window is minimized, is skipped, so the points are not
            // scaled to nothing and the next size still scales from the last real one.
            if (Width == 0 || Height == 0)
            {
                return;
            }
            // With data present the stored pixels are rescaled; otherwise a placeholder is built.
            if (lines != null && heights != null)
            {
                // The last X was set to the width at load or at the previous resize, so this is
                // the width ratio: widening from 400 to 600 gives 1.5 and moves a point at x 200
                // to x 300, truncated to whole pixels.
                double multiX = (double)Width / lines[0].Last().X;
                double multiY = (double)Height / heights.Last();
                for (int d = 0; d < 4; d++)
                {
                    for (int i = 0; i < lines[0].Length; i++)
                    {
                        lines[d][i] = new Point((int)(lines[d][i].X * multiX), (int)(lines[d][i].Y * multiY));
                    }
                }
                // Gridlines are recomputed evenly from the new height rather than scaled, and
                // their count stays the same.
                heights = new int[heights.Length];
                for (int d = 0; d < heights.Length; d++)
                {
                    heights[d] = d * Height / (heights.Length - 1);
                }
            }
            else
            {
                // With no data yet, each row becomes a two-point line along the top edge from x 0
                // to Width, and the gridlines are just the top and bottom edges. This gives
                // OnPaint something to draw and gives later resizes a nonzero base.
                lines = new Point[4][];
                for (int d = 0; d < 4; d++)
                {
                    lines[d] = new Point[2];
                    for (int i = 0; i < lines[d].Length; i++)
                    {
                        lines[d][i] = new Point(i * Width, 0);
                    }
                }
                heights = new int[2];
                for (int d = 0; d < heights.Length; d++)
                {
                    heights[d] = d * Height;
                }
            }
            Invalidate();
        }
    }
}
