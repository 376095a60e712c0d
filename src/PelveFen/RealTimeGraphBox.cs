/*
 * Plots a scrolling line graph of integer samples held in a fixed-size ring buffer whose unfilled
 * slots hold EmptyValue. Add and QuietAdd write at _valueindex and then advance it, so that slot
 * is the oldest one. Repaint and OnPaint walk the ring from there, putting the oldest sample at
 * the left edge and the newest at the right. GetGrid pre-renders the background and grid into
 * _gridimage; the range, interval and color setters rebuild it before repainting, and OnPaint
 * rebuilds it on every paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelveFen
{
	/// <summary>
	/// Defines an interval
	/// </summary>
	public struct Interval
	{
		public int Min;				//inclusive
		public int Max;				//inclusive

		/// <summary>
		/// Is the interval valid;
		/// </summary>
		public bool Valid
		{
			get
			{
				// The comparison is strict, so Min equal to Max is invalid, which keeps the Max -
				// Min divisor used in drawing above zero.
				return Min < Max;
			}
		}

		/// <summary>
		/// Constructor to setup new Interval.
		/// </summary>
		public Interval(int Min,int Max)
		{
			this.Min = Min;
			this.Max = Max;
		}
	}

	/// <summary>
	/// Graph Box for real time data display.
	/// </summary>
    public class RealTimeGraphBox : UserControl
    {
		/// <summary>
		/// Marks a slot with no sample, and any segment that touches such a slot is skipped, so
		/// adding Int32.MinValue itself leaves a gap.
		/// </summary>
		public const int EmptyValue = Int32.MinValue;

		private int _minimum;
		private int _maximum;
		private int _intervals;
		private float _linethickness;
		private Color _linecolor;
		private Color _gridcolor;

		private int[] _plotvalues;
		/// <summary>
		/// This is the next slot to write, and because writes wrap it is also where drawing starts.
		/// </summary>
		private int _valueindex;
		private int _tickcount;
		private Bitmap _gridimage;

		public RealTimeGraphBox()
		{
			_gridcolor = Color.LightGray;
			_linecolor = Color.Black;
			_linethickness = 1.0f;
			_minimum = 0;
			_maximum = 100;
			_intervals = 10;

			_tickcount = 10;
			_plotvalues = new int[_tickcount];
			for (int i=0; i<_tickcount; i++)
			{
				_plotvalues[i] = EmptyValue;
			}
			_valueindex = 0;

			BackColor = Color.White;
			BorderStyle = BorderStyle.FixedSingle;

			_gridimage = GetGrid();
		}

		public int Minimum
		{
			get
			{
				return (_minimum);
			}
			set
			{
				// Minimum must stay below the current Maximum, so moving both above the old
				// Maximum needs Maximum set first, or the Range property.
				if (value>=_maximum)
					throw new FormatException("The Minimum cannot be greater than or equal to the Maximum value.");

				_minimum=value;
				_gridimage = GetGrid();
				Repaint();
			}
		}

		public int Maximum
		{
			get
			{
				return(_maximum);
			}
			set
			{
				if (value<=_minimum)
					throw new FormatException("The Maximum cannot be less than or equal to the Minimum value.");

				_maximum=value;

				_gridimage = GetGrid();
				Repaint();
			}
		}

		public Interval Range
		{
			get
			{
				return (new Interval(_minimum,_maximum) );
			}
			set
			{
				if (!value.Valid)
					throw new FormatException("The Maximum cannot be less than or equal to the Minimum value.");

				_minimum	= value.Min;
				_maximum	= value.Max;

				_gridimage	= GetGrid();
				Repaint();
			}
		}

		public int Intervals
		{
			get
			{
				return (_intervals);
			}
			set
			{
				if (value<=0)
					throw new FormatException("The Intervals have to be non-zero and non-negative.");
		
				_intervals=value;

				_gridimage=GetGrid();
				Repaint();
			}
		}

		public float LineThickness
		{
			get
			{
				return (_linethickness);
			}
			set
			{
				_linethickness=value;

				_gridimage=GetGrid();
				Repaint();
			}
		}

		public Color LineColor
		{
			get
			{
				return (_linecolor);
			}
			set
			{
				_linecolor=value;

				_gridimage=GetGrid();
				Repaint();
			}
		}

		public Color GridColor
		{
			get
			{
				return (_gridcolor);
			}
			set
			{
				_gridcolor=value;

				_gridimage=GetGrid();
				Repaint();
			}
		}

		public int TickCount
		{
			get
			{
				return (_tickcount);
			}
			set
			{
				if (value<=0)
					throw new FormatException("The Tick Count has to be non-zero and non-negative.");

				int[] newarr = new int[value];

				for (int i=value; i>_tickcount; i--)
				{
					newarr[i-1] = EmptyValue;
				}

				int common = (_tickcount < value) ? _tickcount : value;
				for (int i=0; i<common; i++)
				{
					// Copies the last common written slots, oldest first; for example, with an old
					// count of 10, _valueindex 3 and a new count of 5, loc runs -2 (made 8), 9, 0,
					// 1, 2. The correction is needed because C# % keeps the sign of a negative
					// left operand.
					int loc = (_valueindex-common+i)%_tickcount;
					if (loc<0) loc+=_tickcount;
					newarr[i] = _plotvalues[loc];
				}

				for (int i=_tickcount; i<value; i++)
				{
					newarr[i] = EmptyValue;
				}

				// When growing, writing resumes at the first empty slot after the copied samples;
				// otherwise the array is full and the next write overwrites newarr[0], the oldest
				// sample.
				_valueindex = (_tickcount < value) ? _tickcount : 0;
				_tickcount = value;

				_plotvalues = newarr;

				// Only the grid is rebuilt here, so the new layout shows on the next Repaint or
				// paint.
				_gridimage = GetGrid();
			}
		}

		public int FrontValue
		{
			get
			{
				// Reads the slot just before the write position, which is the most recent sample;
				// adding _tickcount keeps the operand non-negative when _valueindex is 0.
				return _plotvalues[(_valueindex-1+_tickcount)%_tickcount];
			}
		}

		public int BackValue
		{
			get
			{
				return _plotvalues[_valueindex];
			}
		}

		public void Empty()
		{
			// Clears the samples but leaves _valueindex in place, and draws only the grid.
			for (int i=0; i<_tickcount; i++)
			{
				_plotvalues[i] = EmptyValue;
			}

			_gridimage = GetGrid();
			Graphics graphics = CreateGraphics();
			graphics.DrawImage(_gridimage,0,0);
			graphics.Dispose();
		}

		private Bitmap GetGrid()
		{
			Bitmap bImg = new Bitmap(Width,Height);
			Graphics g = Graphics.FromImage(bImg);
			SolidBrush brush = new SolidBrush(BackColor);
			Pen pen = new Pen(_gridcolor);
			g.FillRectangle(brush,0,0,Width,Height);

			// Draws one horizontal line every _intervals units using integer division; for
			// example, range 0..100, interval 10 and height 200 give y = 200, 180, ..., 0.
			for (int i=0; i<=(_maximum-_minimum); i+=_intervals)
			{
				int ny = Height-Height*i/(_maximum-_minimum);
				g.DrawLine(pen,0,ny,Width,ny);
			}

			for (int i=0; i<_tickcount-1; i++)
			{
				int nx = Width*i/(_tickcount-1);
				g.DrawLine(pen,nx,0,nx,Height);
			}

			pen.Dispose();
			brush.Dispose();
			g.Dispose();
			return(bImg);
		}

		/// <summary>
		/// draws background image then data
		/// </summary>
		public void Repaint()
		{
			Graphics graphics = CreateGraphics();
			Pen pen = new Pen(_linecolor,_linethickness);
			graphics.DrawImage(_gridimage,0,0);
			
			for (int i=0; i<TickCount-1; i++)
			{
				// Segment i joins ring positions i and i+1, counted from _valueindex. For example,
				// with height 100 and range 0..100, the value 25 maps to y = 100 - 100*25/100 =
				// 75.
				if (_plotvalues[(i+_valueindex)%_tickcount]!=EmptyValue && _plotvalues[(i+_valueindex+1)%_tickcount]!= EmptyValue)
					graphics.DrawLine(pen,
						Width*i/(_tickcount-1),
						Height-Height*(_plotvalues[(i+_valueindex)%_tickcount]-_minimum)/(_maximum-_minimum),
						(Width*(i+1))/(_tickcount-1),
						Height-Height*(_plotvalues[(i+_valueindex+1)%_tickcount]-_minimum)/(_maximum-_minimum));
			}
			pen.Dispose();
			graphics.Dispose();
		}

		public void Add(int value)
		{ 
			_plotvalues[_valueindex]=value;
			_valueindex = (_valueindex+1)%_tickcount;

			Repaint();
		}

		/// <summary>
		/// Stores like Add without drawing, so a batch of samples can be shown with one later
		/// Repaint.
		/// </summary>
		public void QuietAdd(int value)
		{
			_plotvalues[_valueindex]=value;
			_valueindex = (_valueindex+1)%_tickcount;
		}

		public void Remove(int value)
		{
			// Steps back one slot and stores value there; that slot becomes the next one Add
			// overwrites and the leftmost point Repaint draws.
			_valueindex = (_tickcount+_valueindex-1)%_tickcount;
			_plotvalues[_valueindex]=value;

			Repaint();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Rebuilding here keeps the bitmap the size of the current Width and Height.
			_gridimage = GetGrid();
			e.Graphics.DrawImage(_gridimage,0,0);

			Pen pen = new Pen(_linecolor,_linethickness);
			for (int i=0; i<TickCount-1; i++)
			{
				if (_plotvalues[(i+_valueindex)%_tickcount]!=EmptyValue && _plotvalues[(i+_valueindex+1)%_tickcount]!= EmptyValue)
					e.Graphics.DrawLine(pen,
						Width*i/(_tickcount-1),
						Height-Height*(_plotvalues[(i+_valueindex)%_tickcount]-_minimum)/(_maximum-_minimum),
						(Width*(i+1))/(_tickcount-1),
						Height-Height*(_plotvalues[(i+_valueindex+1)%_tickcount]-_minimum)/(_maximum-_minimum));
			}
			pen.Dispose();

			base.OnPaint(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Invalidating forces a full paint, which rebuilds the grid at the new size.
			Invalidate();
		}
    }
}
