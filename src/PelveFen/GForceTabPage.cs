/*
 * Provides a tab page for editing a g-force table shown as a square grid of four-value cells, plus
 * threshold parameters, for one of three GForceData sets selected by GUI.EditIndex. Cell selection
 * in the grid loads that cell's four bytes into the shock edit panel, and Enter, the E key or an
 * Update button writes the panel back into the data and redraws just that cell. Interpolate,
 * mirror, clear-all and read operations change the data first and then call updateGrid to rebuild
 * every cell from it. The lastSave string lets Read warn before overwriting unsaved edits.
 * Keyboard shortcuts are routed through keyDown, which nested controls reach either directly or
 * through the grid and number-field handlers.
 */
using System;
using System.Windows.Forms;

namespace PelveFen {
    public partial class GForceTabPage : TabPage, TableSetChangeListener {
        // Last saved state
        private String lastSave;

        // Data values
        public GForceData[] data;

        // GForce table
        private DataGridView grid;
        /// <summary>
        /// Forty-eight labels: four runs of eleven axis captions (left, top, right, bottom edges),
        /// then Front, Rear, Left and Right.
        /// </summary>
        private Label[] gridLabel;

        // Buttons
        private Button butClearAll, butWrite, butRead;

        // Groups
        private GForceThresGroup groupThres;
        /// <summary>
        /// Edits the four bytes of the selected cell; shared by all three data sets, so it only
        /// reflects data[GUI.EditIndex] after a refresh.
        /// </summary>
        private ShockEditGroup shockPanel;
        private InterpolateGroup interpPanel;
        private MirrorGroup mirrorPanel;

        // Constructor
        public GForceTabPage() {
            // Three independent tables; every handler reads and writes only data[GUI.EditIndex],
            // so switching the index switches which table is edited.
            data = new GForceData[3];
            for (int i = 0; i < 3; i++) {
                data[i] = new GForceData();
            }
            // Taken before the controls exist, since currentSave reads only the data, so the
            // freshly built table counts as saved.
            updateSave();
            InitializeComponent();
            // Must follow InitializeComponent, because it walks the child controls that method
            // creates.
            setKeyDown(this);
            TableSetChangeMgr.getInstance().addTableSetChangeListener(this);
        }

        // Updates the Key Down handlers for a container
        private void setKeyDown(Control control) {
            // Also attached to this page itself, which the designer has already given gridKeyDown.
            control.KeyDown += keyDown;
            foreach (Control child in control.Controls) {
                // The grid and number fields are skipped, along with anything inside them, because
                // they get their own handlers (gridKeyDown, numKeyDown) that forward unhandled
                // keys to keyDown.
                if (!(child is DataGridView || child is NumericUpDown)) {
                    setKeyDown(child);
                }
            }
        }

        // Updates the grid entries
        public void updateGrid() {
            // Replacing each cell object drops its style, which is why the gray axis colouring is
            // reapplied below.
            for (int y = 0; y < GForce.Length; y++) {
                for (int x = 0; x < GForce.Length; x++) {
                    grid.SetCell(y, x, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].Values[y, x]));
                }
            }
            // Row 5 and column 5 are the zero axes (labelled ".0"), drawn gray to mark the table's
            // centre cross.
            for (int i = 0; i < GForce.Length; i++) {
                grid.Rows[i].Cells[5].Style.BackColor = System.Drawing.Color.LightGray;
                grid.Rows[5].Cells[i].Style.BackColor = System.Drawing.Color.LightGray;
            }
            groupThres.LngRate = data[GUI.EditIndex].Values.LngRate;
            groupThres.LatRate = data[GUI.EditIndex].Values.LatRate;
            groupThres.MaxRate = data[GUI.EditIndex].Values.MaxRate;
            groupThres.RateTrigger = data[GUI.EditIndex].Values.RateTrigger;
            groupThres.MixingPercent = data[GUI.EditIndex].Values.MixingPercent;
            // Moving to a different cell first makes the move to [0,0] a real change, so CellEnter
            // fires and gridMove resets the selection and edit panel even when [0,0] was already
            // current.
            grid.CurrentCell = grid[0, 1];
            grid.CurrentCell = grid[0, 0];
        }

        // Updates the grid entries while keeping the location
        private void updateGridKeepLocation(int x, int y) {
            // updateGrid leaves the selection at [0,0]; callers pass the coordinates by value
            // before this call, so the old position survives that reset.
            updateGrid();
            grid.CurrentCell = grid[x, y];
        }

        // Computes the save state
        private String currentSave() {
            // Only the active data set is compared, so edits to the other two sets are not seen by
            // isSaved.
            return data[GUI.EditIndex].ToStringSaveData();
        }

        // Updates the save state
        private void updateSave() {
            lastSave = currentSave();
        }

        // Checks if the currently displayed data is saved
        private bool isSaved() {
            return lastSave.Equals(currentSave());
        }

        // Boundary Condition: Active cell moves to a new location
        private void gridMove(Object sender, DataGridViewCellEventArgs e) {
            // The grid fires this on every change of current cell, keeping SelectedX/SelectedY in
            // step with the grid, including the reset done by updateGrid.
            data[GUI.EditIndex].SelectedY = e.RowIndex;
            data[GUI.EditIndex].SelectedX = e.ColumnIndex;
            shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
            // Columns are reported as latitude and rows as longitude.
            shockPanel.PositionText = "Latitude: " + GForce.getPositionXString(e.ColumnIndex) + "\nLongitude: " + GForce.getPositionYString(e.RowIndex);
        }

        // Boundary Condition: Mouse hover over grid location
        private void gridMouseHover(Object sender, DataGridViewCellMouseEventArgs e) {
            // Fires on every mouse move over a cell, so the status line always shows the hovered
            // cell; the grid selection is left as is.
            GUI.getGUI(this).StatusText = "Mouse Location (" + GForce.getPositionYString(e.RowIndex) + ", " + GForce.getPositionXString(e.ColumnIndex) + "): " + data[GUI.EditIndex].ToStringPosition(e.ColumnIndex, e.RowIndex);
        }

        // Boundary Condition: Mouse leaves grid location
        private void gridMouseLeave(Object sender, EventArgs e) {
            GUI.getGUI(this).StatusText = "";
        }

        // Boundary Condition: Key Down for grid
        private void gridKeyDown(Object sender, KeyEventArgs e) {
            // Ctrl combinations and any key other than Enter and Delete fall through to keyDown at
            // the end.
            if (!e.Control) { // No control pressed
                // Check for key down
                if (e.KeyCode == Keys.Return) { // Enter button
                    // Suppressing the key stops the grid's own Enter handling from moving the
                    // current cell.
                    e.Handled = true; e.SuppressKeyPress = true;
                    data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
                    grid.SetCell(data[GUI.EditIndex].SelectedX, data[GUI.EditIndex].SelectedY, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
                    // The new cell object has no style, so axis cells need their gray background
                    // again.
                    if (data[GUI.EditIndex].SelectedY == 5 || data[GUI.EditIndex].SelectedX == 5) {
                        grid[data[GUI.EditIndex].SelectedX, data[GUI.EditIndex].SelectedY].Style.BackColor = System.Drawing.Color.LightGray;
                    }
                    // Advances down the same column; on the last row it steps to the next column
                    // and wraps to row 0. Example: column 3, row 10 gives grid[4, 0], and column
                    // 10, row 10 wraps to grid[0, 0].
                    grid[(data[GUI.EditIndex].SelectedX + (data[GUI.EditIndex].SelectedY < 10 ? 0 : 1)) % GForce.Length, (data[GUI.EditIndex].SelectedY + 1) % GForce.Length].Selected = true;
                    ((Control)sender).Focus();
                    return;
                } else if (e.KeyCode == Keys.Delete) { // Delete button
                    e.Handled = true; e.SuppressKeyPress = true;
                    // Clears only the edit panel to four zero bytes; the table keeps its value
                    // until the panel is committed.
                    shockPanel.EditPanel = new byte[4];
                    return;
                }
            }
            keyDown(sender, e);
        }

        // Boundary Condition: Key Down for number entry
        private void numKeyDown(Object sender, KeyEventArgs e) {
            // Same commit-and-advance as Enter in the grid, so typing a value and pressing Enter
            // in a number field stores it and moves to the next cell.
            if (!e.Control) {
                if (e.KeyCode == Keys.Return) {
                    e.Handled = true; e.SuppressKeyPress = true;
                    data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
                    grid.SetCell(data[GUI.EditIndex].SelectedX, data[GUI.EditIndex].SelectedY, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
                    if (data[GUI.EditIndex].SelectedY == 5 || data[GUI.EditIndex].SelectedX == 5) {
                        grid[data[GUI.EditIndex].SelectedX, data[GUI.EditIndex].SelectedY].Style.BackColor = System.Drawing.Color.LightGray;
                    }
                    grid[(data[GUI.EditIndex].SelectedX + (data[GUI.EditIndex].SelectedY < 10 ? 0 : 1)) % GForce.Length, (data[GUI.EditIndex].SelectedY + 1) % GForce.Length].Selected = true;
                    ((Control)sender).Focus();
                    return;
                }
            }
            keyDown(sender, e);
        }

        // Boundary Condition: Key Down
        private void keyDown(Object sender, KeyEventArgs e) {
            // Plain letter shortcuts act on the selected cell, while Ctrl combinations below pick
            // corners and nudge their values.
            if (!e.Control) { // No control pressed
                // Check for key down
                switch (e.KeyCode) {
                    // Commits like Enter but leaves the selection where it is.
                    case Keys.E: e.Handled = true; e.SuppressKeyPress = true;
                        data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
                        grid.SetCell(data[GUI.EditIndex].SelectedX, data[GUI.EditIndex].SelectedY, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
                        if (data[GUI.EditIndex].SelectedY == 5 || data[GUI.EditIndex].SelectedX == 5) {
                            grid[data[GUI.EditIndex].SelectedX, data[GUI.EditIndex].SelectedY].Style.BackColor = System.Drawing.Color.LightGray;
                        }
                        ((Control)sender).Focus();
                        return;
                    case Keys.C: e.Handled = true; e.SuppressKeyPress = true;
                        shockPanel.EditPanel = new byte[4];
                        return;
                    // Discards panel edits by reloading the stored value of the selected cell.
                    case Keys.R: e.Handled = true; e.SuppressKeyPress = true;
                        shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
                        return;
                    case Keys.A: e.Handled = true; e.SuppressKeyPress = true;
                        // Passes the real button so click can route on its "Clear All" text,
                        // including the confirmation prompt.
                        click(butClearAll, new EventArgs());
                        return;
                    case Keys.Space:
                    case Keys.W: e.Handled = true; e.SuppressKeyPress = true;
                        click(butWrite, new EventArgs());
                        return;
                    // Shift alone moves focus to the grid, while Ctrl+Shift moves it to the edit
                    // panel.
                    case Keys.ShiftKey: e.Handled = true; e.SuppressKeyPress = true;
                        grid.Focus();
                        return;
                    // Returned without marking the event handled, so the control still receives
                    // these keys.
                    case Keys.B:
                    case Keys.D: // Do nothing
                        return;
                }
            } else {
                switch (e.KeyCode) { // Control is pressed
                    case Keys.E: e.Handled = true; e.SuppressKeyPress = true;
                        // Ctrl+E, R, D and F arm the LF, RF, LR and RR corners; the flags live on
                        // GUI, so they are shared with other pages and only set here.
                        GUI.DownE = true;
                        return; 
			        case Keys.R: e.Handled = true; e.SuppressKeyPress = true;
                        GUI.DownR = true;
                        return; 
			        case Keys.D: e.Handled = true; e.SuppressKeyPress = true;
                        GUI.DownD = true;
                        return; 
			        case Keys.F: e.Handled = true; e.SuppressKeyPress = true;
                        GUI.DownF = true;
                        return;
                    case Keys.ShiftKey: e.Handled = true; e.SuppressKeyPress = true;
                        shockPanel.Focus();
                        return;
                    case Keys.Up: e.Handled = true; e.SuppressKeyPress = true;
                        // Each armed corner is nudged, so several corners can move together.
                        if (GUI.DownE) shockPanel.UpLF();
                        if (GUI.DownR) shockPanel.UpRF();
                        if (GUI.DownD) shockPanel.UpLR();
                        if (GUI.DownF) shockPanel.UpRR();
                        return;
                    case Keys.Down: e.Handled = true; e.SuppressKeyPress = true;
                        if (GUI.DownE) shockPanel.DownLF();
                        if (GUI.DownR) shockPanel.DownRF();
                        if (GUI.DownD) shockPanel.DownLR();
                        if (GUI.DownF) shockPanel.DownRR();
                        return;
                    // Swallowed so Ctrl+Left/Right neither moves the grid selection nor reaches
                    // other controls.
                    case Keys.Left:
                    case Keys.Right: e.Handled = true; e.SuppressKeyPress = true;
                        return;
                }
            }
        }

        // Boundary Condition: Click event
        private void click(Object sender, EventArgs e) {
            // Buttons from this page, the edit panel and the threshold group all share this
            // handler, which routes on the button caption.
            String text = ((Button)sender).Text;
            switch (text) {
                case "Update":
                    // The threshold group's button carries this name; any other Update button is
                    // taken to belong to the shock edit panel.
                    if (((Button)sender).Name.Equals("G-C-Parameters")) {
                        data[GUI.EditIndex].Values.LngRate = groupThres.LngRate;
                        data[GUI.EditIndex].Values.LatRate = groupThres.LatRate;
                        data[GUI.EditIndex].Values.MaxRate = groupThres.MaxRate;
                        data[GUI.EditIndex].Values.RateTrigger = groupThres.RateTrigger;
                        data[GUI.EditIndex].Values.MixingPercent = groupThres.MixingPercent;
                    } else {
                        data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
                        grid.SetCell(data[GUI.EditIndex].SelectedX, data[GUI.EditIndex].SelectedY, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
                        if (data[GUI.EditIndex].SelectedY == 5 || data[GUI.EditIndex].SelectedX == 5) {
                            grid[data[GUI.EditIndex].SelectedX, data[GUI.EditIndex].SelectedY].Style.BackColor = System.Drawing.Color.LightGray;
                        }
                    }
                    break;
                case "Reset":
                    // Reset copies stored values back into the controls, the reverse of Update.
                    if (((Button)sender).Name.Equals("G-C-Parameters")) {
                        groupThres.LngRate = data[GUI.EditIndex].Values.LngRate;
                        groupThres.LatRate = data[GUI.EditIndex].Values.LatRate;
                        groupThres.MaxRate = data[GUI.EditIndex].Values.MaxRate;
                        groupThres.RateTrigger = data[GUI.EditIndex].Values.RateTrigger;
                        groupThres.MixingPercent = data[GUI.EditIndex].Values.MixingPercent;
                    } else {
                        shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
                    }
                    break;
                case "Clear":
                    shockPanel.EditPanel = new byte[4];
                    break;
                case "Clear All":
                    // A brand-new GForceData replaces the active set, and the current cell is
                    // moved to [0,0] before the grid is rebuilt from it.
                    if (MessageBox.Show("Are you sure you want to clear all entries?", "Clear", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
                        data[GUI.EditIndex] = new GForceData();
                        grid.CurrentCell = grid[0, 0];
                        shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
                        updateGrid();
                    }
                    break;
                case "Write":
                    // Writes the Values of the active set; the dialog sits 100 units right and
                    // down of this page's Left and Top.
                    WritingDialog dialog = new WritingDialog(data[GUI.EditIndex].Values);
                    dialog.StartPosition = FormStartPosition.Manual;
                    dialog.Left = Left + 100; dialog.Top = Top + 100;
                    dialog.ShowDialog();
                    break;
                case "Read":
                    DialogResult result = DialogResult.No;
                    // Saved data skips the prompt and goes straight to reading, because result
                    // starts as No.
                    if (!isSaved()) {
                        result = MessageBox.Show("Any unsaved changes will be lost.\nWould you like to save first?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                    }
                    if (result == DialogResult.Cancel) return;
                    // After saving through the main window's Save handler, the code carries on
                    // exactly as if No had been chosen.
                    if (result == DialogResult.Yes) {
                        GUI.getGUI(this).saveMenuClick(new MenuItem("Save"), new EventArgs());
                        result = DialogResult.No;
                    }
                    if (result == DialogResult.No) { // No
                        // The dialog result must hold at least one string; the first is dropped
                        // and the rest are handed to overwriteValues.
                        ReadingDialog reading = new ReadingDialog(8);
                        reading.StartPosition = FormStartPosition.Manual;
                        reading.Left = Left + 100; reading.Top = Top + 100;
                        reading.ShowDialog();
                        if (reading.isAborted()) {
                            return;
                        }
                        String[] readData = reading.getStringArray();
                        String[] fillData = new String[readData.Length - 1];
                        Array.Copy(readData, 1, fillData, 0, fillData.Length);
                        data[GUI.EditIndex].overwriteValues(fillData);
                        // Read replaces the table but not lastSave, so the next isSaved check
                        // reports it as unsaved.
                        updateGrid();
                    }
                    break;
                default:
                    MessageBox.Show("Unknown button clicked.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        // Boundary Condition: Interpolate
        private void interpolate(Object sender, EventArgs e) {
            // Wired to the interpolate group's buttons, which are matched by their captions.
            String text = ((Button)sender).Text;
            switch (text) {
                case "Whole Table":
                    // Whole-table interpolation returns the selection to [0,0], while row and
                    // column interpolation keep the selected cell.
                    data[GUI.EditIndex].interpolateWholeTable();
                    updateGrid();
                    break;
                case "Selected Row":
                    data[GUI.EditIndex].interpolateCurrentRow();
                    updateGridKeepLocation(data[GUI.EditIndex].SelectedX, data[GUI.EditIndex].SelectedY);
                    break;
                case "Selected Column":
                    data[GUI.EditIndex].interpolateCurrentColumn();
                    updateGridKeepLocation(data[GUI.EditIndex].SelectedX, data[GUI.EditIndex].SelectedY);
                    break;
                default:
                    MessageBox.Show("Unknown button clicked.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        // Boundary Condition: Mirror
        private void mirror(Object sender, EventArgs e) {
            String text = ((Button)sender).Text;
            switch (text) {
                case "Mirror Left to Right":
                    // Each mirror direction asks for confirmation because it overwrites half of
                    // the table.
                    if (MessageBox.Show("This will replace the right half of the table.\nAre you sure you want to proceed?", "Mirror Left Half", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
                        data[GUI.EditIndex].mirrorLeftToRight();
                        updateGrid();
                    }
                    break;
                case "Mirror Right to Left":
                    if (MessageBox.Show("This will replace the left half of the table.\nAre you sure you want to proceed?", "Mirror Right Half", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
                        data[GUI.EditIndex].mirrorRightToLeft();
                        updateGrid();
                    }
                    break;
                default:
                    MessageBox.Show("Unknown button clicked.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        // TableSetChangeListener

        void TableSetChangeListener.tableSetChanged() {
            // The page Text, "GForce" from InitializeComponent, tells the shared edit panel which
            // settings to use when the table set changes.
            shockPanel.handleSettingChange(this.Text);
        }
    }
}
