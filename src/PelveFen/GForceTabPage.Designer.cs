using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelveFen {
    partial class GForceTabPage {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.Text = "GForce";

            components = new Container();
            grid = new DataGridView();
            gridLabel = new Label[48];
            for (int i = 0; i < 48; i++) {
                gridLabel[i] = new Label();
            }
            butClearAll = new Button();
            butWrite = new Button();
            butRead = new Button();
            shockPanel = new ShockEditGroup(Text);
            interpPanel = new InterpolateGroup();
            mirrorPanel = new MirrorGroup();
            groupThres = new GForceThresGroup();

            Controls.Add(grid);
            Controls.Add(shockPanel);
            Controls.Add(interpPanel);
            Controls.Add(mirrorPanel);
            Controls.Add(butClearAll);
            Controls.Add(butWrite);
            Controls.Add(butRead);
            Controls.AddRange(gridLabel);
            Controls.Add(groupThres);
            KeyDown += gridKeyDown;
            Padding = new System.Windows.Forms.Padding(3);
            TabIndex = 0;
            UseVisualStyleBackColor = true;

            int s = GUI.Scale(30);

            for (int i = 0; i < 11; i++) {
                grid.Columns.Add(new DataGridViewQuadColorBoxColumn());
            }
            // Mono's grid fails when the current cell is on the row for new entries, so the last
            // row is a real one.
            grid.AllowUserToAddRows = false;
            for (int i = 0; i < 11; i++) {
                grid.Rows.Add();
            }
            for (int i = 0; i < 11; i++) {
                grid.Columns[i].ReadOnly = true;
                grid.Columns[i].Width = s;
                grid.Rows[i].Height = s;
                grid.Columns[i].Resizable = DataGridViewTriState.False;
                grid.Rows[i].Resizable = DataGridViewTriState.False;
            }
            grid.CellEnter += gridMove;
            grid.KeyDown += gridKeyDown;
            grid.CellMouseMove += gridMouseHover;
            grid.CellMouseLeave += gridMouseLeave;
            grid.Location = new System.Drawing.Point(GUI.Scale(48), GUI.Scale(48));
            grid.Size = new Size(s*11+GUI.Scale(2), s*11+GUI.Scale(2));
            grid.TabIndex = 0;
            grid.ColumnHeadersVisible = false;
            grid.RowHeadersVisible = false;
            grid.ScrollBars = ScrollBars.None;
            grid.MultiSelect = false;
            grid.CellBorderStyle = DataGridViewCellBorderStyle.None;

            for (int i = 0; i < 11; i++) {
                grid.Rows[i].Cells[5].Style.BackColor = System.Drawing.Color.LightGray;
                grid.Rows[5].Cells[i].Style.BackColor = System.Drawing.Color.LightGray;
            }

            for (int i = 0; i < 11; i++) {
                gridLabel[i].AutoSize = true;
                gridLabel[i].Location = new System.Drawing.Point(GUI.Scale(20), GUI.Scale(60 + 30 * i));
                gridLabel[i + 11].AutoSize = true;
                gridLabel[i + 11].Location = new System.Drawing.Point(GUI.Scale(55 + 30 * i), GUI.Scale(30));
                gridLabel[i + 22].AutoSize = true;
                gridLabel[i + 22].Location = new System.Drawing.Point(GUI.Scale(387), GUI.Scale(60 + 30 * i));
                gridLabel[i + 33].AutoSize = true;
                gridLabel[i + 33].Location = new System.Drawing.Point(GUI.Scale(55 + 30 * i), GUI.Scale(387));
            }
            gridLabel[44].AutoSize = true;
            gridLabel[44].Location = new System.Drawing.Point(GUI.Scale(8), GUI.Scale(43));
            gridLabel[45].AutoSize = true;
            gridLabel[45].Location = new System.Drawing.Point(GUI.Scale(8), GUI.Scale(373));
            gridLabel[46].AutoSize = true;
            gridLabel[46].Location = new System.Drawing.Point(GUI.Scale(42), GUI.Scale(12));
            gridLabel[47].AutoSize = true;
            gridLabel[47].Location = new System.Drawing.Point(GUI.Scale(357), GUI.Scale(12));

            for (int i = 0; i < 4; i++) {
                gridLabel[11 * i + 0].Text = "1.0";
                gridLabel[11 * i + 1].Text = ".8";
                gridLabel[11 * i + 2].Text = ".6";
                gridLabel[11 * i + 3].Text = ".4";
                gridLabel[11 * i + 4].Text = ".2";
                gridLabel[11 * i + 5].Text = ".0";
                gridLabel[11 * i + 6].Text = ".2";
                gridLabel[11 * i + 7].Text = ".4";
                gridLabel[11 * i + 8].Text = ".6";
                gridLabel[11 * i + 9].Text = ".8";
                gridLabel[11 * i + 10].Text = "1.0";
            }
            gridLabel[44].Text = "Front";
            gridLabel[45].Text = "Rear";
            gridLabel[46].Text = "Left";
            gridLabel[47].Text = "Right";

            shockPanel.Location = new System.Drawing.Point(GUI.Scale(450), GUI.Scale(10));
            shockPanel.TabIndex = 1;
            shockPanel.NumKeyDownEvent = numKeyDown;
            shockPanel.ButtonClickEvent = click;
            interpPanel.Location = new System.Drawing.Point(GUI.Scale(450), GUI.Scale(240));
            interpPanel.TabIndex = 2;
            interpPanel.ButtonClickEvent = interpolate;
            mirrorPanel.Location = new System.Drawing.Point(GUI.Scale(450), GUI.Scale(320));
            mirrorPanel.TabIndex = 3;
            mirrorPanel.ButtonClickEvent = mirror;

            groupThres.Location = new Point(GUI.Scale(12), GUI.Scale(435));
            groupThres.ButtonClickEvent = click;

            butClearAll.Location = new System.Drawing.Point(GUI.Scale(440), GUI.Scale(400));
            butClearAll.AutoSize = true;
            butClearAll.Text = "Clear All";
            butClearAll.TabIndex = 2;
            butClearAll.Click += click;
            butWrite.Location = new System.Drawing.Point(GUI.Scale(580), GUI.Scale(400));
            butWrite.AutoSize = true;
            butWrite.Text = "Write";
            butWrite.TabIndex = 3;
            butWrite.Click += click;
            butRead.Location = new System.Drawing.Point(GUI.Scale(670), GUI.Scale(400));
            butRead.AutoSize = true;
            butRead.Text = "Read";
            butRead.TabIndex = 4;
            butRead.Click += click;
        }

        #endregion
    }
}
