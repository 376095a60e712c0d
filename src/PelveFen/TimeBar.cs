/*
 * Draws a horizontal bar with a fixed-width slider block whose position follows Percent, and moves
 * the slider to the point of a mouse press. Every colour and length setter triggers a repaint, and
 * so does a size change. OnPaint maps the 0–100 value onto the bar's width minus the slider
 * length.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelveFen
{
	public class TimeBar : UserControl
	{
		private double _percent;
		private int _barlength;
		private Color _outline;
		private Color _backbar;
		private Color _slider;
				
		/// <summary>
		/// The value marked by the slider (from 0.0 - 100.0)
		/// </summary>
		public double Percent
		{
			get
			{
				return _percent;
			}
			set
			{
				// Clamps out-of-range input, for example 120 becomes 100 and -5 becomes 0.
				_percent = value < 0.0 ? 0.0 : value > 100.0 ? 100.0 : value;
				Invalidate();
			}
		}
		
		public int BarLength
		{
			get
			{
				return _barlength;
			}
			set
			{
				_barlength = value;
				Invalidate();
			}
		}
		
		public Color BackBar
		{
			get
			{
				return _backbar;
			}
			set
			{
				_backbar = value;
				Invalidate();
			}
		}
		
		public Color Outline
		{
			get
			{
				return _outline;
			}
			set
			{
				_outline = value;
				Invalidate();
			}
		}
		
		public Color Slider
		{
			get
			{
				return _slider;
			}
			set
			{
				_slider = value;
				Invalidate();
			}
		}
		
		// constructor
		public TimeBar()
		{
			_percent = 0.0;
			_outline = Color.Red;
			_backbar = Color.DarkBlue;
			_slider = Color.Black;
			_barlength = 15;

			ClientSizeChanged += new EventHandler(sizeChanged);
			
			Invalidate();
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			
			SolidBrush backbar = new SolidBrush(_backbar), slider = new SolidBrush(_slider);
			Pen outline = new Pen(_outline);
			e.Graphics.FillRectangle(backbar, 0, 0, Width - 1, Height - 1);
			e.Graphics.DrawRectangle(outline, 0, 0, Width - 1, Height - 1);

			// The slider's left edge travels across Width minus the slider length: with Width 100,
			// length 15 and Percent 50 it sits at 50*84/100 = 42.
			e.Graphics.FillRectangle(slider, (int)((_percent*(Width - _barlength-1))/100), 1, _barlength, Height - 3);
			e.Graphics.DrawRectangle(outline, (int)((_percent*(Width - _barlength-1))/100), 1, _barlength, Height - 3);
			backbar.Dispose();
			slider.Dispose();
			outline.Dispose();
		}
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Integer arithmetic centres the click on the slider: with Width 100 and length 15, a
			// press at x=50 gives (50-7)*100/85 = 50. Presses near either end are then pinned to 0
			// or 100.
			_percent = (e.X - _barlength / 2) * 100 / (Width - _barlength);
			
			if(e.X < _barlength / 2) _percent = 0;
			if(e.X > Width - _barlength / 2) _percent = 100;
			
			Invalidate();
			base.OnMouseDown(e);
		}
		
		private void sizeChanged(object sender, EventArgs e)
		{
			Invalidate();
		}
	}
} 
