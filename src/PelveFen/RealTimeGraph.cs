/*
 * A panel control that shows a title, min and max labels, a RealTimeGraphBox, and a value string
 * it paints near its top right corner. Selection swaps the visible background between the stored
 * back colour and the highlight colour, and only takes effect while SelectEnabled is on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelveFen {
	public partial class RealTimeGraph : UserControl {
		/// <summary>
		/// The colour asked for through BackColor. It is kept apart from base.BackColor so it can
		/// be restored when a selection ends.
		/// </summary>
		private Color _backcolor;
		private Color _highlight;
		private bool _selected;
		private string _value;
		private bool _selectenabled;

		private readonly FontFamily _textfamily = new FontFamily("Courier New");

		public override Color BackColor {
			get { return base.BackColor; }
			set {
				// While the control is selected, the highlight stays visible and the new colour is
				// only stored.
				if (!this._selected) {
					base.BackColor = value;
				}
				this._backcolor = value;
			}
		}

		public bool SelectEnabled {
			get { return this._selectenabled; }
			set {
				this._selectenabled = value;
				if (!value) {
					// Deselects directly, since the Selected setter ignores every change once
					// selection is off.
					this._selected = false;
					base.BackColor = this._backcolor;
				}
			}
		}

		public bool Selected {
			get { return this._selected; }
			set {
				if (this._selectenabled) {
					if (value) {
						base.BackColor = this._highlight;
					} else {
						base.BackColor = this._backcolor;
					}
					this._selected = value;
				}
			}
		}

		public Color HighlightColor {
			get { return this._highlight; }
			set {
				if (this._selected) {
					base.BackColor = value;
				}
				this._highlight = value;
			}
		}

		public string Title {
			get { return this.title.Text; }
			set { this.title.Text = value; }
		}

		public string Min {
			get { return this.min.Text; }
			// Labels are fixed at six characters. Longer text keeps its first six, and shorter
			// text is padded on the left, so "12" becomes four spaces followed by "12".
			set { this.min.Text = value.Length > 5 ? value.Substring(0, 6) : ("      " + value).Substring(value.Length, 6); }
		}

		public string Max {
			get { return this.max.Text; }
			set { this.max.Text = value.Length > 5 ? value.Substring(0, 6) : ("      " + value).Substring(value.Length, 6); }
		}

		public string Value {
			get { return this._value; }
			set {
				string oldValue = this._value;
				this._value = value.Length > 5 ? value.Substring(0, 6) : ("      " + value).Substring(value.Length, 6);
				// Repaints only when the six-character text actually changes.
				if (!oldValue.Equals(this._value))
					this.Invalidate();
			}
		}

		//Custom callback for Labels
		public EventHandler LabelClick {
			// Setting this adds the handler to all three labels. There is no getter, and each set
			// adds another subscription.
			set {
				this.title.Click += value;
				this.min.Click += value;
				this.max.Click += value;

			}
		}

		public RealTimeGraph() {
			this._backcolor = base.BackColor;
			this._highlight = Color.Blue;
			this._selected = false;
			this._value = "";
			InitializeComponent();
			this.Invalidate();
		}

		//Redraw the graph
		protected override void OnPaint(PaintEventArgs e) {
			using (Font font = new Font(this._textfamily, 10f)) {
				// Draws 80 pixels in from the right edge and 10 down, in the same font family as
				// the labels.
				e.Graphics.DrawString(this._value, font, Brushes.Black, this.Width - 80, 10);
			}
			base.OnPaint(e);
		}

		//Changes positioning upon resizing
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			// Keeps the graph box and the min label tied to the control's current size.
			this.GraphBox.Size = new System.Drawing.Size(this.Width - 80, this.Height - 50);
			this.min.Top = this.Height - 35;
			this.Invalidate();
		}
	} //End Class
}
