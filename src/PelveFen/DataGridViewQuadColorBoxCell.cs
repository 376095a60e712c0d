/*
 * Draws grid cells that keep their text and overlay four small shaded squares, one per quadrant,
 * divided by a grey cross. Each shade is either one given colour for all four or a gray level from
 * a byte 0 to 200, white at 0 and black at 200. The column type sets such a cell as its template,
 * so new cells carry its colours through Clone. SetCell swaps a cell into a grid and keeps the
 * row's cell count equal to the column count when the runtime inserts instead of replacing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PelveFen
{
    class DataGridViewQuadColorBoxCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Clone copies these references, so a template and its copies share the same brush
        /// objects.
        /// </summary>
        Brush LT;
        Brush RT;
        Brush LB;
        Brush RB;
        public DataGridViewQuadColorBoxCell()
        {
            LT = new SolidBrush(Color.White);
            RT = new SolidBrush(Color.White);
            LB = new SolidBrush(Color.White);
            RB = new SolidBrush(Color.White);
        }
        public DataGridViewQuadColorBoxCell(Color c)
        {
            LT = new SolidBrush(c);
            RT = new SolidBrush(c);
            LB = new SolidBrush(c);
            RB = new SolidBrush(c);
        }
        public DataGridViewQuadColorBoxCell(byte LeftTop, byte RightTop, byte LeftBottom, byte RightBottom)
        {
            LT = new SolidBrush(GrayColorScale(LeftTop));
            RT = new SolidBrush(GrayColorScale(RightTop));
            LB = new SolidBrush(GrayColorScale(LeftBottom));
            RB = new SolidBrush(GrayColorScale(RightBottom));
        }
        public DataGridViewQuadColorBoxCell(byte[] values)
        {
            // Needs at least four bytes, read as left top, right top, left bottom, right bottom; a
            // shorter array throws IndexOutOfRangeException, and any byte above 200 throws in
            // GrayColorScale.
            LT = new SolidBrush(GrayColorScale(values[0]));
            RT = new SolidBrush(GrayColorScale(values[1]));
            LB = new SolidBrush(GrayColorScale(values[2]));
            RB = new SolidBrush(GrayColorScale(values[3]));
        }
        /// <summary>
        /// New cells of a column are clones of its template, so the colours go with the copy.
        /// </summary>
        public override object Clone()
        {
            // The base clone knows nothing of these fields, so without the copies below the new
            // cell would keep whatever brushes its own construction gave it.
            DataGridViewQuadColorBoxCell cell = (DataGridViewQuadColorBoxCell)base.Clone();
            cell.LT = LT;
            cell.RT = RT;
            cell.LB = LB;
            cell.RB = RB;
            return cell;
        }
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            // Each square is a fifth of the cell's width and height, placed at the 1/5 and 3/5
            // marks: in a 50 × 25 cell at (0, 0) the left top square covers (10, 5) to (20, 10)
            // and the right bottom one (30, 15) to (40, 20); integer division drops remainders.
            graphics.FillRectangle(LT, cellBounds.X + cellBounds.Width / 5, cellBounds.Y + cellBounds.Height / 5, cellBounds.Width / 5, cellBounds.Height / 5);
            graphics.FillRectangle(RT, cellBounds.X + 3 * cellBounds.Width / 5, cellBounds.Y + cellBounds.Height / 5, cellBounds.Width / 5, cellBounds.Height / 5);
            graphics.FillRectangle(LB, cellBounds.X + cellBounds.Width / 5, cellBounds.Y + 3 * cellBounds.Height / 5, cellBounds.Width / 5, cellBounds.Height / 5);
            graphics.FillRectangle(RB, cellBounds.X + 3 * cellBounds.Width / 5, cellBounds.Y + 3 * cellBounds.Height / 5, cellBounds.Width / 5, cellBounds.Height / 5);

            // The cross runs along the halfway marks, in the gaps between the squares, and is
            // drawn over the base text.
            graphics.DrawLine(Pens.Gray, cellBounds.X + cellBounds.Width / 2, cellBounds.Y, cellBounds.X + cellBounds.Width / 2, cellBounds.Y + cellBounds.Height);
            graphics.DrawLine(Pens.Gray, cellBounds.X, cellBounds.Y + cellBounds.Height / 2, cellBounds.X + cellBounds.Width, cellBounds.Y + cellBounds.Height / 2);
        }

        private Color GrayColorScale(byte index)
        {
            if (index < 0 || index > 200)
                throw new IndexOutOfRangeException("Index must be between 0 and 200");

            // Scales linearly with integer division: 0 gives 255 (white), 100 gives 255 - 25500 /
            // 200 = 128, and 200 gives 0 (black).
            return Color.FromArgb(255 - index * 255 / 200,
                255 - index * 255 / 200,
                255 - index * 255 / 200);
        }
    }
    class DataGridViewQuadColorBoxColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewQuadColorBoxColumn() : base()
        {
            this.CellTemplate = new DataGridViewQuadColorBoxCell();
        }
        public DataGridViewQuadColorBoxColumn(Color c)
        {
            this.CellTemplate = new DataGridViewQuadColorBoxCell(c);
        }
        public DataGridViewQuadColorBoxColumn(byte LeftTop, byte RightTop, byte LeftBottom, byte RightBottom)
        {
            this.CellTemplate = new DataGridViewQuadColorBoxCell(LeftTop, RightTop, LeftBottom, RightBottom);
        }
        public DataGridViewQuadColorBoxColumn(byte[] values)
        {
            this.CellTemplate = new DataGridViewQuadColorBoxCell(values);
        }
    }
    /// <summary>
    /// Puts a cell in place of the one at a column and row of a grid.
    /// </summary>
    static class GridCellExtensions
    {
        public static void SetCell(this DataGridView grid, int columnIndex, int rowIndex, DataGridViewCell cell)
        {
            grid[columnIndex, rowIndex] = cell;
            // Mono's indexer inserts the cell and pushes the old one a column right, where .NET
            // replaces it; the one pushed aside goes, and the new one is current in its stead.
            DataGridViewCellCollection cells = grid.Rows[rowIndex].Cells;
            // With three columns and a set at index 1, an inserting indexer leaves four cells with
            // the old one at index 2, which is then removed; a replacing indexer leaves three, and
            // this block is skipped.
            if (cells.Count > grid.ColumnCount)
            {
                if (grid.CurrentCell == cells[columnIndex + 1]) { grid.CurrentCell = cell; }
                cells.RemoveAt(columnIndex + 1);
            }
        }
    }
}
