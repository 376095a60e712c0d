/*
 * Shows a Windows Forms tab for editing brake data, working on one of three BrakeData sets chosen
 * by GUI.EditIndex. A ten-row, one-column grid shows one position per row in reverse order.
 * Entering a row loads that position's four bytes into the shock edit panel. Enter, E or the
 * panel's Update button writes the panel back into the data and redraws the cell. A threshold
 * group edits decay, pressure and speed. Buttons and keyboard shortcuts all run through the one
 * click handler, and a saved snapshot string is compared before Read to warn about unsaved
 * changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace PelveFen {
    /// <summary>
    /// As a TableSetChangeListener, the page passes its Text to the shock panel whenever the table
    /// set changes.
    /// </summary>
    public class BrakeTabPage : TabPage, TableSetChangeListener {
        /// <summary>
        /// Save string of the edited set, captured by updateSave and compared by isSaved.
        /// </summary>
        private String lastSave;
        /// <summary>
        /// Three sets indexed by GUI.EditIndex; every handler reads the set at the current index,
        /// so changing the index changes which set all handlers edit.
        /// </summary>
        public BrakeData[] data;

        private System.ComponentModel.IContainer components;
        public DataGridView grid;
        private Label[] gridLabel;
        private GroupBox thresGroup;
        private NumericUpDown decayNum;
        private Label decayLabel;
        private NumericUpDown pressureNum;
        private Label pressureLabel;
        private NumericUpDown speedNum;
        private Label speedLabel;
        private Button butUpdate;
        private Button butReset;

        private Button butClearAll;
        private Button butFill;
        private Button butWrite;
        private Button butRead;

        private ShockEditGroup shockPanel;

        public BrakeTabPage() {
            // The sets must exist before updateSave, because currentSave reads
            // data[GUI.EditIndex].
            data = new BrakeData[3];
            for (int i = 0; i < 3; i++) {
                data[i] = new BrakeData();
            }
            updateSave();

            // Must run before setKeyDown, which walks the Controls tree that InitializeComponent
            // fills.
            InitializeComponent();

            setKeyDown(this);
            TableSetChangeMgr.getInstance().addTableSetChangeListener(this);
        }

        /// <summary>
        /// Attaches keyDown to a control and its descendants, but skips grids and spinners along
        /// with their children; the grid gets gridKeyDown instead, which passes unhandled keys on
        /// to keyDown.
        /// </summary>
        private void setKeyDown(Control control) {
            control.KeyDown += new KeyEventHandler(keyDown);
            foreach (Control child in control.Controls) {
                if (child is DataGridView || child is NumericUpDown) {
                    continue;
                }
                setKeyDown(child);
            }
        }

        /// <summary>
        /// Rebuilds each position's cell from the current set, with position i in row 9 - i, then
        /// copies the threshold values into the spinners; a NumericUpDown throws if a value is
        /// outside its Minimum..Maximum.
        /// </summary>
        public void updateGrid() {
            for (int i = 0; i < Brake.Length; i++) {
                grid.SetCell(0, 9 - i, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].Values[i]));
                grid[0, 9 - i].Style.BackColor = Color.LightGray;
            }

            decayNum.Value = data[GUI.EditIndex].Values.Decay;
            pressureNum.Value = data[GUI.EditIndex].Values.Pressure;
            speedNum.Value = data[GUI.EditIndex].Values.Speed;
            // Going through row 9 makes CellEnter fire for row 8 even if it was already current,
            // so gridMove always ends with Selected = 1 and the panel showing position 1.
            grid.CurrentCell = grid[0, 9];
            grid.CurrentCell = grid[0, 8];
        }

        private String currentSave() {
            return data[GUI.EditIndex].ToStringSaveData();
        }

        private void updateSave() {
            lastSave = currentSave();
        }

        private bool isSaved() {
            // Any difference in the save string counts as unsaved, so an edit reverted by hand
            // reads as saved again.
            return lastSave.Equals(currentSave());
        }


        /// <summary>
        /// CellEnter handler that turns a row into a position; for example, row 7 gives Selected =
        /// 2, and that position's bytes are loaded into the panel.
        /// </summary>
        private void gridMove(object sender, DataGridViewCellEventArgs e) {
            data[GUI.EditIndex].Selected = 9 - e.RowIndex;
            shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
            shockPanel.PositionText = "Pressure: " + Brake.getPositionString(9 - e.RowIndex);
        }

        private void gridMouseHover(object sender, DataGridViewCellMouseEventArgs e) {
            // The status text shows the hovered row's position and its values without changing the
            // selection.
            GUI.getGUI(this).StatusText = "Mouse Location (" + Brake.getPositionString(9 - e.RowIndex) + "): " + data[GUI.EditIndex].ToStringPosition(9 - e.RowIndex);
        }

        private void gridMouseLeave(object sender, EventArgs e) {
            GUI.getGUI(this).StatusText = "";
        }

        /// <summary>
        /// Enter commits and then advances; Delete clears only the panel, not the stored data.
        /// Every other key, including any Ctrl combination, falls through to keyDown.
        /// </summary>
        private void gridKeyDown(object sender, KeyEventArgs e) {
            if (!e.Control) {
                if (e.KeyCode == Keys.Return) {
                    e.Handled = true;
                    e.SuppressKeyPress = true;

                    // Commits the panel's bytes into the selected position, then replaces the cell
                    // so the grid shows the new values.
                    data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;

                    grid.SetCell(0, 9 - data[GUI.EditIndex].Selected, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
                    grid[0, 9 - data[GUI.EditIndex].Selected].Style.BackColor = Color.LightGray;

                    // Advances with wraparound: with Selected = 3 the current cell becomes row 9 -
                    // 4 = 5, and from the last position (Selected + 1) % Brake.Length is 0, giving
                    // row 9. The CellEnter this causes loads the next position into the panel.
                    grid.CurrentCell = grid[0, 9 - (data[GUI.EditIndex].Selected + 1) % Brake.Length];

                    ((Control)sender).Focus();
                } else if (e.KeyCode == Keys.Delete) {
                    e.Handled = true;
                    e.SuppressKeyPress = true;

                    shockPanel.EditPanel = new byte[4];
                } else {
                    keyDown(sender, e);
                }
            } else {
                keyDown(sender, e);
            }
        }

        /// <summary>
        /// Wired to the shock panel through NumKeyDownEvent, so pressing Enter in its inputs
        /// commits and advances the same way the grid does.
        /// </summary>
        private void numKeyDown(object sender, KeyEventArgs e) {
            if (!e.Control && e.KeyCode == Keys.Return) {
                e.Handled = true;
                e.SuppressKeyPress = true;

                data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;

                grid.SetCell(0, 9 - data[GUI.EditIndex].Selected, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
                grid[0, 9 - data[GUI.EditIndex].Selected].Style.BackColor = Color.LightGray;

                grid.CurrentCell = grid[0, 9 - (data[GUI.EditIndex].Selected + 1) % Brake.Length];

                ((Control)sender).Focus();
            } else {
                keyDown(sender, e);
            }
        }


        /// <summary>
        /// Shared shortcuts. Without Ctrl: E commits without moving, C clears the panel, R reloads
        /// it from the data, A runs Clear All, Space or W writes, and Shift focuses the grid. With
        /// Ctrl: E, R, D and F set flags, and Up or Down then step each panel value whose flag is
        /// set.
        /// </summary>
        private void keyDown(object sender, KeyEventArgs e) {
            if (!e.Control) {
                switch (e.KeyCode) {
                    case Keys.E:
                        e.Handled = true;
                        e.SuppressKeyPress = true;

                        data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;

                        grid.SetCell(0, 9 - data[GUI.EditIndex].Selected, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
                        grid[0, 9 - data[GUI.EditIndex].Selected].Style.BackColor = Color.LightGray;

                        ((Control)sender).Focus();
                        break;
                    case Keys.C:
                        e.Handled = true;
                        e.SuppressKeyPress = true;

                        shockPanel.EditPanel = new byte[4];
                        break;
                    case Keys.R:
                        e.Handled = true;
                        e.SuppressKeyPress = true;

                        shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
                        break;
                    case Keys.A:
                        e.Handled = true;
                        e.SuppressKeyPress = true;

                        // Calling click with the real button lets its Text pick the branch, so the
                        // shortcut gets the same confirmation prompt as the button.
                        click(butClearAll, new EventArgs());
                        break;
                    case Keys.Space:
                    case Keys.W:
                        e.Handled = true;
                        e.SuppressKeyPress = true;

                        click(butWrite, new EventArgs());
                        break;
                    case Keys.ShiftKey:
                        e.Handled = true;
                        e.SuppressKeyPress = true;

                        grid.Focus();
                        break;
                }
            } else {
                switch (e.KeyCode) {
                    case Keys.E:
                        e.Handled = true;
                        e.SuppressKeyPress = true;

                        // The flags are static on GUI and outlive the key press, so a later
                        // Ctrl+arrow still acts on them.
                        GUI.DownE = true;
                        break;
                    case Keys.R:
                        e.Handled = true;
                        e.SuppressKeyPress = true;

                        GUI.DownR = true;
                        break;
                    case Keys.D:
                        e.Handled = true;
                        e.SuppressKeyPress = true;

                        GUI.DownD = true;
                        break;
                    case Keys.F:
                        e.Handled = true;
                        e.SuppressKeyPress = true;

                        GUI.DownF = true;
                        break;
                    case Keys.ShiftKey:
                        e.Handled = true;
                        e.SuppressKeyPress = true;

                        shockPanel.Focus();
                        break;
                    case Keys.Up:
                        e.Handled = true;
                        e.SuppressKeyPress = true;

                        // Several flags can be set at once, so one key press can step up to four
                        // values together.
                        if (GUI.DownE) {
                            shockPanel.UpLF();
                        }
                        if (GUI.DownR) {
                            shockPanel.UpRF();
                        }
                        if (GUI.DownD) {
                            shockPanel.UpLR();
                        }
                        if (GUI.DownF) {
                            shockPanel.UpRR();
                        }
                        break;
                    case Keys.Down:
                        e.Handled = true;
                        e.SuppressKeyPress = true;

                        if (GUI.DownE) {
                            shockPanel.DownLF();
                        }
                        if (GUI.DownR) {
                            shockPanel.DownRF();
                        }
                        if (GUI.DownD) {
                            shockPanel.DownLR();
                        }
                        if (GUI.DownF) {
                            shockPanel.DownRR();
                        }
                        break;
                    case Keys.Left:
                    // Ctrl+Left and Ctrl+Right are consumed with no action.
                    case Keys.Right:
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        break;
                }
            }
        }


        /// <summary>
        /// Runs on Click and Enter of the threshold spinners and finds the spinner by Name; when a
        /// spinner holds its minimum of 1, the digit is selected so typing replaces it.
        /// </summary>
        private void numEntry(object sender, EventArgs e) {
            switch (((NumericUpDown)sender).Name) {
                case "Decay":
                    if (decayNum.Value == 1) {
                        decayNum.Select(0, 1);
                    }
                    break;
                case "Pressure":
                    if (pressureNum.Value == 1) {
                        pressureNum.Select(0, 1);
                    }
                    break;
                case "Speed":
                    if (speedNum.Value == 1) {
                        speedNum.Select(0, 1);
                    }
                    break;
            }
        }

        /// <summary>
        /// One handler for every button, dispatched on the button's Text. Update and Reset use Name
        /// "Threshold" to tell the threshold group apart from the shock panel's buttons, which
        /// reach here through ButtonClickEvent.
        /// </summary>
        private void click(object sender, EventArgs e) {
            switch (((Button)sender).Text) {
                case "Update":
                    if (((Button)sender).Name.Equals("Threshold")) {
                        // The spinner ranges, 1..10000 and 1..255, keep these casts within ushort
                        // and byte.
                        data[GUI.EditIndex].Values.Decay = (ushort)decayNum.Value;
                        data[GUI.EditIndex].Values.Pressure = (byte)pressureNum.Value;
                        data[GUI.EditIndex].Values.Speed = (byte)speedNum.Value;
                    } else {
                        data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;

                        grid.SetCell(0, 9 - data[GUI.EditIndex].Selected, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
                        grid[0, 9 - data[GUI.EditIndex].Selected].Style.BackColor = Color.LightGray;
                    }
                    break;
                case "Reset":
                    if (((Button)sender).Name.Equals("Threshold")) {
                        decayNum.Value = data[GUI.EditIndex].Values.Decay;
                        pressureNum.Value = data[GUI.EditIndex].Values.Pressure;
                        speedNum.Value = data[GUI.EditIndex].Values.Speed;
                    } else {
                        shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
                    }
                    break;
                case "Clear":
                    shockPanel.EditPanel = new byte[4];
                    break;
                case "Clear All":
                    if (MessageBox.Show("Are you sure you want to clear all entries?",
                            "Clear", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning) == DialogResult.Yes) {
                        // Replaces the whole set, thresholds included, and not just the grid
                        // values.
                        data[GUI.EditIndex] = new BrakeData();

                        grid.CurrentCell = grid[0, 9];
                        shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
                        updateGrid();
                    }
                    break;
                case "Fill Empty":
                    if (MessageBox.Show("Are you sure you want to fill all zero values?",
                            "Clear", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning) == DialogResult.Yes) {
                        // The panel is reloaded after the fill so it shows the filled value for
                        // the selected position.
                        data[GUI.EditIndex].fillEmpty();

                        shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
                        updateGrid();
                    }
                    break;
                case "Write":
                    // The dialog gets only the Values of the current set and is placed 100 pixels
                    // right of and below this page's Left and Top.
                    WritingDialog writing = new WritingDialog(data[GUI.EditIndex].Values);
                    writing.StartPosition = FormStartPosition.Manual;
                    writing.Left = this.Left + 100;
                    writing.Top = this.Top + 100;
                    writing.ShowDialog();
                    break;
                case "Read":
                    // Starts as No, so a set that matches lastSave skips the prompt and goes
                    // straight to reading.
                    DialogResult alreadySaved = DialogResult.No;
                    if (!isSaved()) {
                        alreadySaved = MessageBox.Show("Any unsaved changes will be lost.\nWould you like to save first?",
                                "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    }
                    if (alreadySaved == DialogResult.Cancel) {
                        return;
                    } else if (alreadySaved == DialogResult.Yes) {
                        GUI.getGUI(this).saveMenuClick(new MenuItem("Save"), new EventArgs());
                        alreadySaved = DialogResult.No;
                    }
                    if (alreadySaved == DialogResult.No) {
                        ReadingDialog reading = new ReadingDialog(4);
                        reading.StartPosition = FormStartPosition.Manual;
                        reading.Left = this.Left + 100;
                        reading.Top = this.Top + 100;
                        reading.ShowDialog();

                        // An aborted read leaves the data and the grid unchanged.
                        if (reading.isAborted()) {
                            return;
                        }

                        string[] readData = reading.getStringArray();
                        // The first string read is dropped; with five strings read, the last four
                        // are passed to overwriteValues.
                        string[] fillData = new string[readData.Length - 1];
                        Array.Copy(readData, 1, fillData, 0, fillData.Length);
                        data[GUI.EditIndex].overwriteValues(fillData);
                        updateGrid();
                    }
                    break;
                default:
                    MessageBox.Show("Unknown button clicked.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }
        void TableSetChangeListener.tableSetChanged() {
            // Passes the tab's Text ("Brake") so the shock panel can apply the setting change for
            // this tab.
            shockPanel.handleSettingChange(Text);
        }

        protected override void Dispose(bool disposing) {
            // Disposes the components container only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout, with every size and position passed through GUI.Scale. The grid has
        /// ten fixed rows 35 units high and no new-entry row. Labels[0..9] are spaced 35 units
        /// apart from the bottom, so label i sits beside row 9 - i.
        /// </summary>
        private void InitializeComponent() {
            Text = "Brake";
            grid = new DataGridView();
            gridLabel = new Label[11];
            thresGroup = new GroupBox();
            decayNum = new NumericUpDown();
            decayLabel = new Label();
            pressureNum = new NumericUpDown();
            pressureLabel = new Label();
            speedNum = new NumericUpDown();
            speedLabel = new Label();
            butUpdate = new Button();
            butReset = new Button();

            for (int i = 0; i < 11; i++) {
                gridLabel[i] = new Label();
            }

            butClearAll = new Button();
            butFill = new Button();
            butWrite = new Button();
            butRead = new Button();

            shockPanel = new ShockEditGroup(Text);

            components = new System.ComponentModel.Container();

            Controls.Add(grid);
            Controls.Add(thresGroup);
            Controls.Add(shockPanel);
            Controls.Add(butClearAll);
            Controls.Add(butFill);
            Controls.Add(butWrite);
            Controls.Add(butRead);

            Padding = new Padding(GUI.Scale(3));
            UseVisualStyleBackColor = true;
            // 
            // Grid
            // 
            DataGridViewColumn tempColumn = new DataGridViewQuadColorBoxColumn();
            grid.Columns.Add(tempColumn);
            // Mono's grid fails when the current cell is on the row for new entries, so the last
            // row is a real one.
            grid.AllowUserToAddRows = false;
            for (int i = 0; i < 10; i++) { grid.Rows.Add(); }
            grid.Columns[0].ReadOnly = true;
            grid.Columns[0].Width = GUI.Scale(35);
            grid.Columns[0].Resizable = DataGridViewTriState.False;
            foreach (DataGridViewRow row in grid.Rows) {
                row.Height = GUI.Scale(35);
                row.Resizable = DataGridViewTriState.False;
                row.Cells[0].Style.BackColor = Color.LightGray;
            }
            grid.Size = new System.Drawing.Size(GUI.Scale(37), GUI.Scale(352));
            grid.Location = new Point(GUI.Scale(108), GUI.Scale(38));
            grid.TabIndex = 0;
            grid.ColumnHeadersVisible = false;
            grid.RowHeadersVisible = false;
            grid.ScrollBars = ScrollBars.None;
            grid.MultiSelect = false;
            grid.CellBorderStyle = DataGridViewCellBorderStyle.None;
            grid.CellEnter += new DataGridViewCellEventHandler(gridMove);
            grid.KeyDown += new KeyEventHandler(gridKeyDown);
            grid.CellMouseMove += new DataGridViewCellMouseEventHandler(gridMouseHover);
            grid.CellMouseLeave += new DataGridViewCellEventHandler(gridMouseLeave);
            // 
            // Grid Labels
            // 
            foreach (Label label in gridLabel) {
                label.AutoSize = true;
                Controls.Add(label);
            }
            gridLabel[0].Text = " 5";
            gridLabel[1].Text = "10";
            gridLabel[2].Text = "15";
            gridLabel[3].Text = "20";
            gridLabel[4].Text = "25";
            gridLabel[5].Text = "30";
            gridLabel[6].Text = "35";
            gridLabel[7].Text = "40";
            gridLabel[8].Text = "45";
            gridLabel[9].Text = "50";
            gridLabel[10].Text = "Pressure (Bar)";

            for (int i = 0; i < 10; i++) {
                gridLabel[i].Location = new System.Drawing.Point(GUI.Scale(83), GUI.Scale(365 - 35 * i));
            }
            gridLabel[10].Location = new Point(GUI.Scale(20), GUI.Scale(35));
            // 
            // Threshold
            // 
            thresGroup.Text = "Threshold";
            thresGroup.TabIndex = 1;
            thresGroup.Location = new Point(GUI.Scale(238), GUI.Scale(76));
            thresGroup.Size = new System.Drawing.Size(GUI.Scale(92), GUI.Scale(262));
            thresGroup.Controls.Add(decayNum);
            thresGroup.Controls.Add(decayLabel);
            thresGroup.Controls.Add(pressureNum);
            thresGroup.Controls.Add(pressureLabel);
            thresGroup.Controls.Add(speedNum);
            thresGroup.Controls.Add(speedLabel);
            thresGroup.Controls.Add(butUpdate);
            thresGroup.Controls.Add(butReset);

            decayLabel.Text = "Decay:";
            decayLabel.Location = new Point(GUI.Scale(8), GUI.Scale(22));
            decayLabel.AutoSize = true;
            decayNum.Location = new Point(GUI.Scale(12), GUI.Scale(42));
            decayNum.Size = new System.Drawing.Size(GUI.Scale(65), GUI.Scale(20));
            decayNum.Minimum = 1;
            decayNum.Maximum = 10000;
            decayNum.TabIndex = 0;
            decayNum.Name = "Decay";
            decayNum.Click += new EventHandler(numEntry);
            decayNum.Enter += new EventHandler(numEntry);

            pressureLabel.Text = "Pressure:";
            pressureLabel.Location = new Point(GUI.Scale(8), GUI.Scale(82));
            pressureLabel.AutoSize = true;
            pressureNum.Location = new Point(GUI.Scale(12), GUI.Scale(102));
            pressureNum.Size = new System.Drawing.Size(GUI.Scale(65), GUI.Scale(20));
            pressureNum.Minimum = 1;
            pressureNum.Maximum = 255;
            pressureNum.TabIndex = 1;
            pressureNum.Name = "Pressure";
            pressureNum.Click += new EventHandler(numEntry);
            pressureNum.Enter += new EventHandler(numEntry);

            speedLabel.Text = "Speed:";
            speedLabel.Location = new Point(GUI.Scale(8), GUI.Scale(142));
            speedLabel.AutoSize = true;
            speedNum.Location = new Point(GUI.Scale(12), GUI.Scale(162));
            speedNum.Size = new System.Drawing.Size(GUI.Scale(65), GUI.Scale(20));
            speedNum.Minimum = 1;
            speedNum.Maximum = 255;
            speedNum.TabIndex = 2;
            speedNum.Name = "Speed";
            speedNum.Click += new EventHandler(numEntry);
            speedNum.Enter += new EventHandler(numEntry);

            butUpdate.Location = new Point(GUI.Scale(8), GUI.Scale(202));
            butUpdate.AutoSize = true;
            butUpdate.Name = "Threshold";
            butUpdate.Text = "Update";
            butUpdate.TabIndex = 3;
            butUpdate.Click += new EventHandler(click);

            butReset.Location = new Point(GUI.Scale(8), GUI.Scale(232));
            butReset.AutoSize = true;
            butReset.Name = "Threshold";
            butReset.Text = "Reset";
            butReset.TabIndex = 4;
            butReset.Click += new EventHandler(click);

            // 
            // Shock Panel
            // 
            shockPanel.Location = new Point(GUI.Scale(450), GUI.Scale(10));
            shockPanel.TabIndex = 1;
            shockPanel.NumKeyDownEvent = numKeyDown;
            shockPanel.ButtonClickEvent = click;

            butClearAll.Location = new Point(GUI.Scale(460), GUI.Scale(300));
            butClearAll.AutoSize = true;
            butClearAll.Text = "Clear All";
            butClearAll.TabIndex = 2;
            butClearAll.Click += new EventHandler(click);

            butFill.Location = new Point(GUI.Scale(560), GUI.Scale(300));
            butFill.AutoSize = true;
            butFill.Text = "Fill Empty";
            butFill.TabIndex = 2;
            butFill.Click += new EventHandler(click);

            butWrite.Location = new Point(GUI.Scale(460), GUI.Scale(340));
            butWrite.AutoSize = true;
            butWrite.Text = "Write";
            butWrite.TabIndex = 3;
            butWrite.Click += new EventHandler(click);

            butRead.Location = new Point(GUI.Scale(560), GUI.Scale(340));
            butRead.AutoSize = true;
            butRead.Text = "Read";
            butRead.TabIndex = 4;
            butRead.Click += new EventHandler(click);
        }
    }
}
