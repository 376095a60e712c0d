using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelveFen {
    /// <summary>
    /// Modeless help window: a title and the help text that HelpManager hands it. Closing it tells
    /// HelpManager, so the next request opens a new dialog.
    /// </summary>
    class HelpDialog : Form {
        private Label labelTitle;
        private TextBox textContents;

        public HelpDialog() {
            InitializeComponent();
        }

        public void setText(String label, String contents) {
            labelTitle.Text = label;
            Text = "Help - " + label;
            // The help texts break lines with "\n" alone, which a TextBox does not show.
            textContents.Text = contents.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            textContents.Select(0, 0);
        }

        private void formClosing(Object sender, FormClosingEventArgs e) {
            HelpManager.helpClosing();
        }

        private void InitializeComponent() {
            labelTitle = new Label();
            textContents = new TextBox();
            SuspendLayout();

            labelTitle.Dock = DockStyle.Top;
            labelTitle.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
            labelTitle.Height = GUI.Scale(30);
            labelTitle.TextAlign = ContentAlignment.MiddleLeft;

            textContents.Dock = DockStyle.Fill;
            textContents.Multiline = true;
            textContents.ReadOnly = true;
            textContents.ScrollBars = ScrollBars.Vertical;
            textContents.WordWrap = true;

            Controls.Add(textContents);
            Controls.Add(labelTitle);
            ClientSize = new Size(GUI.Scale(500), GUI.Scale(400));
            FormClosing += new FormClosingEventHandler(formClosing);
            ResumeLayout(false);
        }
    }
}
