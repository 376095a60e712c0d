/*
 * A fixed 80 by 100 white panel that keys the graph's four colors to the labels LF, RF, LR and RR.
 * The constructor places a bold heading and the four labels. OnPaint then draws a filled,
 * black-outlined swatch beside each label, so colors[d] lines up with the d-th label.
 */
namespace Fentavio
{
    using System.Drawing;
    using System.Windows.Forms;

    public class LineGraphLegend : Panel
    {
        private Color[] colors;

        public LineGraphLegend(Color[] colors)
        {
            // OnPaint indexes colors 0 through 3, hence the default set for shorter arrays.
            if (colors.Length < 4)
            {
                this.colors = new Color[] { Color.Red, Color.Blue, Color.Green, Color.Gold };
            }
            else
            {
                this.colors = colors;
            }
            Size = new Size(80, 100);
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = Color.White;
            Label legend = new Label();
            legend.Text = "Legend:";
            legend.Font = new Font(legend.Font.FontFamily, 8f, FontStyle.Bold);
            legend.AutoSize = true;
            legend.Location = new Point(8, 8);
            Controls.Add(legend);
            Label[] labels = new Label[4];
            for (int d = 0; d < 4; d++)
            {
                labels[d] = new Label();
            }
            labels[0].Text = "LF";
            labels[1].Text = "RF";
            labels[2].Text = "LR";
            labels[3].Text = "RR";
            for (int d = 0; d < 4; d++)
            {
                labels[d].AutoSize = true;
                // Rows step 15 pixels down from y 30, matching the swatch rows in OnPaint; labels
                // start at x 35, just past swatches that span x 15 to 30.
                labels[d].Location = new Point(35, d * 15 + 30);
                Controls.Add(labels[d]);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            for (int d = 0; d < 4; d++)
            {
                using (SolidBrush brush = new SolidBrush(colors[d]))
                {
                    // The fill is drawn before the outline so it does not cover the border.
                    e.Graphics.FillRectangle(brush, 15, d * 15 + 30, 15, 10);
                }
                e.Graphics.DrawRectangle(Pens.Black, 15, d * 15 + 30, 15, 10);
            }
            base.OnPaint(e);
        }
    }
}
