/*
 * Draws one row of monospaced white text: the title, padded or cut to TitleLength characters,
 * followed by a value that its setter fits to six characters. Selecting the row swaps the
 * background to the highlight color. _backcolor keeps the unselected color so that deselecting can
 * restore it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelveFen
{
	/// <summary>
	/// Displays a real time text value.
	/// </summary>
	public class RealTimeText : UserControl
	{
		private string _title;
		private string _value;
		private Color _backcolor;
		private Color _highlight;
		private bool _selected;
		private bool _selectenabled;
		private int _titlelength;
		private string _emptytitlestring;

		private readonly FontFamily _textfamily = new FontFamily("Courier New");

		public RealTimeText()
		{
			Height=30;
			_selected = false;
			_selectenabled = true;
			BackColor=Color.Black;
			_highlight = Color.Green;
			_title = "";
			_value = "";
			TitleLength = 25;
		}

		/// <summary>
		/// Set the control width based on a number of characters
		/// </summary>
		public int TitleLength
		{
			get
			{
				return _titlelength;
			}
			set
			{
				_titlelength=(value>0)?value:0;
				// Width follows the character count; for example, 25 characters give (25+6)*8+40 =
				// 288 pixels.
				Width = (_titlelength+6)*8+40;
				_emptytitlestring = new string(' ',_titlelength);
				Invalidate();
			}
		}

		/// <summary>
		/// left string
		/// </summary>
		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title=value;
				Invalidate();
			}
		}

		/// <summary>
		/// right string
		/// </summary>
		public string Value
		{
			get
			{	
				return _value;		
			}
			set
			{
				string old	= _value;
				// A longer value keeps its first six characters, and a shorter one is
				// right-aligned in six; for example, "42" becomes ("      42").Substring(2,6) = "
				// 42".
				_value		= (value.Length>6)?value.Substring(0,6):("      "+value).Substring(value.Length,6);

				// Repaints only when the displayed text actually changes.
				if (!old.Equals(_value))
				{
					Invalidate();
				}
			}
		}

		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				// While the row is selected the new color is only stored, so the highlight stays
				// until deselection.
				if (!_selected)
					base.BackColor=value;
				_backcolor=value;
			}
		}

		public bool SelectEnabled
		{
			get
			{
				return _selectenabled;
			}
			set
			{
				_selectenabled=value;
				if (!value)
				{
					// Deselects directly, since the Selected setter ignores changes once selection
					// is off.
					_selected = false;
					base.BackColor=_backcolor;
				}
			}
		}

		public bool Selected
		{
			get
			{
				return _selected;
			}
			set
			{
				// The whole setter does nothing while SelectEnabled is false.
				if (_selectenabled)
				{
					if (value)
						base.BackColor=_highlight;
					else
						base.BackColor=_backcolor;

					_selected=value;
				}
			}
		}

		public Color HighlightColor
		{
			get
			{
				return _highlight;
			}
			set
			{
				if (_selected)
					base.BackColor=value;
				
				_highlight=value;
			}
		}

		/// <summary>
		/// Draws the padded title followed by the value.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Appending TitleLength spaces and then cutting to TitleLength pads short titles and
			// truncates long ones, so the value starts at a fixed column.
			string titlestring = _title + _emptytitlestring;
			using (Font font = new Font(_textfamily,10,FontStyle.Bold))
			{
				e.Graphics.DrawString(titlestring.Substring(0,_titlelength)+_value,font,Brushes.White,20f,10f);
			}
		}
	}
}
