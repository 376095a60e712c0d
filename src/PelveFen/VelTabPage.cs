/*
 * Velocity calibration tab that keeps three VelData tables and shows the one picked by
 * GUI.EditIndex in two grids: a main grid and an LNC grid, each with 7 columns and one row per
 * quadrant, with every cell shaded by its value. Entering a cell in either grid stores its row and
 * absolute column in the VelData and loads that value into the shared CalEditGroup. Return, E or
 * Update writes the panel value back and recolors just that cell. Buttons route through one click
 * handler that switches on button text. Vehicle and table-set change callbacks retitle the tab,
 * relabel quadrant rows and show or hide controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace PelveFen {
        /// <summary>
        /// This view component represents the Velocity tab.
        /// </summary>
        public class VelTabPage : TabPage, VehicleChangeListener, TableSetChangeListener {
	    // MEMBERS
	    // Data Management
	    private string lastSave;			// last saved state of current level
	    /// <summary>
	    /// Three tables, one per edit slot; every handler reads and writes data[GUI.EditIndex], so
	    /// after changing GUI.EditIndex the grid colors only follow once updateGrid runs.
	    /// </summary>
	    public VelData[] data;			// data holder

	    // Visual Components
	    private IContainer components;
        private DataGridView grid;  //create a col of 7
        private DataGridView lncGrid;  //create a col of 7
        /// <summary>
        /// Eleven labels: indexes 0 to 6 are column headers from VELOCITY_TABLE_COLUMNS, and 7 to
        /// 10 are quadrant row names to the left of the main grid.
        /// </summary>
        private Label[] gridLabel;
        /// <summary>
        /// Row names for the LNC grid, one per quadrant, refreshed together with gridLabel 7 to 10.
        /// </summary>
        private Label[] lncGridLabel;
        private Label launchLabel;
        private Button butClearAll;
        private Button butFill;
        private CalEditGroup           calPanel;
        private CalReadWriteGroup      writePanel;
        private CalReadWriteGroup      readPanel;
        public  TravelStopGroup travelGroup;

		// singletons
		private TableSetChangeMgr mgr = TableSetChangeMgr.getInstance();
		private VehicleChoiceManager vehMgr = VehicleChoiceManager.getInstance();

		// constants
		private readonly int colOffset = ApplicationConstants.VELOCITY_COLUMN_OFFSET;
        private readonly int lncColOffset = ApplicationConstants.VELOCITY_LNC_COLUMN_OFFSET;
        /// <summary>
        /// Exclusive end of the main grid's columns within VelData.Values; grid column c maps to
        /// table column c + colOffset.
        /// </summary>
        private readonly int colMax = ApplicationConstants.VELOCITY_COLUMN_OFFSET + ApplicationConstants.VELOCITY_TABLE_COLUMNS.Length;

		// METHODS
		// General
		public VelTabPage() {
		    data = new VelData[3];
		    for (int i = 0; i < 3; i++)
			data[i] = new VelData();
		    // Snapshots the fresh table as the saved baseline, so isSaved reports unsaved changes
		    // relative to it.
		    updateSave();
		    InitializeComponent();
		    // Runs after InitializeComponent so that the child controls it walks already exist.
		    setKeyDown(this);
		    // Needs the grids built; it also selects cell [0,0], which loads the edit panel.
		    updateGrid();

		    // add to listeners
		    vehMgr.addVehicleChangeListener(this);
		    mgr.addTableSetChangeListener(this);
		}

	    /// <summary>
	    /// Hooks keyDown onto the control and, recursively, its children, except grids and numeric
	    /// boxes, which already route keys through gridKeyDown, lncGridKeyDown or numKeyDown and
	    /// would otherwise handle a key twice.
	    /// </summary>
	    private void setKeyDown(Control control) {
		control.KeyDown += new KeyEventHandler(keyDown);
		foreach (Control con in control.Controls)
		    if (!(con is DataGridView) && !(con is NumericUpDown))
			setKeyDown(con);
	    }

	    /// <summary>
	    /// Grey level falls linearly from white at 0 to black at 2000, e.g. 1000 gives 255 -
	    /// 255000/2000 = 255 - 127 = 128 in integer math.
	    /// </summary>
	    private Color colorFromValue(int value) {
		return Color.FromArgb(255 - value * 255 / 2000,
				      255 - value * 255 / 2000,
				      255 - value * 255 / 2000);
	    }

	    // Data Handling
	    public void updateGrid() {
		// Recolors every cell of both grids from the current table, walking quadrant rows and the
		// absolute column ranges of each grid.
		for (int r = 0; r < ApplicationConstants.NUM_QUADRANTS; r++) {
		    for (int c = colOffset; c < colMax; c++) {
			int value = data[GUI.EditIndex].Values[r, c];
			grid[c - colOffset, r].Style.BackColor = colorFromValue(value);
			}
		    // Upper bound equals lncColOffset plus the main grid's column count, so the LNC grid
		    // covers the same number of columns starting at its own offset.
		    for (int c = lncColOffset; c < (colMax + (lncColOffset - colOffset)) ; c++) {
			int value = data[GUI.EditIndex].Values[r, c];
			lncGrid[c - lncColOffset, r].Style.BackColor = colorFromValue(value);
		    }
		}
        // Setting CurrentCell to the cell that is already current raises no CellEnter, so hopping
        // to [1,0] then [0,0] always fires gridMove for [0,0] and refreshes the edit panel.
        lncGrid.ClearSelection();
		grid.CurrentCell = grid[1,0];
		grid.CurrentCell = grid[0,0];
	    }

	    // Saving
	    private string currentSave() {
		string l = "";
		l += data[GUI.EditIndex].ToStringSaveData();
		return l;
	    }
	    private void updateSave() {
		lastSave = currentSave();
	    }
	    /// <summary>
	    /// A plain string comparison against the last snapshot, so any change that alters
	    /// ToStringSaveData counts as unsaved.
	    /// </summary>
	    private bool isSaved() {
		return lastSave.Equals(currentSave());
	    }

	    // Events
	    private void gridMove(object sender, DataGridViewCellEventArgs e) {
            // Clears the LNC grid's highlight so only one cell across both grids appears selected.
            lncGrid.ClearSelection();

            // Position is the quadrant row and Selected the absolute table column; the commit
            // paths below rebuild the grid cell from these two values.
            data[GUI.EditIndex].Position = e.RowIndex;
            data[GUI.EditIndex].Selected = e.ColumnIndex + colOffset;
            calPanel.EditPanel = data[GUI.EditIndex].CurrentData;
            calPanel.PositionText = "Vel: " + Vel.getPositionString(e.RowIndex, e.ColumnIndex + colOffset);
	    }
        /// <summary>
        /// Mirror of gridMove for the LNC grid, offsetting the column by lncColOffset instead.
        /// </summary>
        private void lncGridMove(object sender, DataGridViewCellEventArgs e)
        {
            grid.ClearSelection();

            data[GUI.EditIndex].Position = e.RowIndex;
            data[GUI.EditIndex].Selected = e.ColumnIndex + lncColOffset;
            calPanel.EditPanel = data[GUI.EditIndex].CurrentData;
            calPanel.PositionText = "Vel:  LNC " + Vel.getPositionString(e.RowIndex, e.ColumnIndex + lncColOffset);
        }

        /// <summary>
        /// Shows the hovered cell's position and stored value in the main window's status bar while
        /// the pointer moves over the grid.
        /// </summary>
        private void gridMouseHover(object sender, DataGridViewCellMouseEventArgs e) {
		GUI.getGUI(this).StatusText = "Mouse Location (" + Vel.getPositionString(e.RowIndex, e.ColumnIndex + colOffset) + "): " + data[GUI.EditIndex].ToStringPosition(e.RowIndex, e.ColumnIndex + colOffset);
	    }
        private void lncGridMouseHover(object sender, DataGridViewCellMouseEventArgs e)
        {
            GUI.getGUI(this).StatusText = "Mouse Location (" + Vel.getPositionString(e.RowIndex, e.ColumnIndex + lncColOffset) + "): " + data[GUI.EditIndex].ToStringPosition(e.RowIndex, e.ColumnIndex + lncColOffset);
        }
        /// <summary>
        /// Empties the status text once the pointer leaves the grid, so no stale hover value stays
        /// shown.
        /// </summary>
        private void gridMouseLeave(object sender, EventArgs e)
        {
            GUI.getGUI(this).StatusText = "";
        }
        private void lncGridMouseLeave(object sender, EventArgs e)
        {
            GUI.getGUI(this).StatusText = "";
        }

        /// <summary>
        /// Without Ctrl, Return commits the panel value to the selected cell and Delete only puts
        /// 1000 in the panel; every other key, and every Ctrl key, goes to the shared keyDown.
        /// </summary>
        private void gridKeyDown(object sender, KeyEventArgs e) {
		if (!e.Control)
		    switch (e.KeyCode) {
			case Keys.Return:
			    e.Handled = true;
			    e.SuppressKeyPress = true;
			    // Writes first, then reads back CurrentData, so the color shows whatever the table
			    // actually stored.
			    data[GUI.EditIndex].CurrentData = calPanel.EditPanel;
			    int value = data[GUI.EditIndex].CurrentData;
			    grid[data[GUI.EditIndex].Selected - colOffset, data[GUI.EditIndex].Position].Style.BackColor = colorFromValue(value);
			    ((Control)sender).Focus();
			    break;
			case Keys.Delete:
			    e.Handled = true;
			    e.SuppressKeyPress = true;
			    // Only the edit panel changes; the table keeps its old value until a commit.
			    calPanel.EditPanel = 1000;
			    break;
			default:
			    this.keyDown(sender, e);
			    break;
		    }
		else
		    keyDown(sender, e);
        }
        /// <summary>
        /// Same handling as gridKeyDown, but the recolored cell is found by the LNC offset.
        /// </summary>
        private void lncGridKeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Control)
                switch (e.KeyCode)
                {
                    case Keys.Return:
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        data[GUI.EditIndex].CurrentData = calPanel.EditPanel;
                        int value = data[GUI.EditIndex].CurrentData;
                        lncGrid[data[GUI.EditIndex].Selected - lncColOffset, data[GUI.EditIndex].Position].Style.BackColor = colorFromValue(value);
                        ((Control)sender).Focus();
                        break;
                    case Keys.Delete:
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        calPanel.EditPanel = 1000;
                        break;
                    default:
                        this.keyDown(sender, e);
                        break;
                }
            else
                keyDown(sender, e);
        }

        /// <summary>
        /// Return in the edit panel's number box commits like the Update button; other keys fall
        /// back to keyDown.
        /// </summary>
        private void numKeyDown(object sender, KeyEventArgs e) {
		if (!e.Control && e.KeyCode == Keys.Return) {
		    e.Handled = true;
		    e.SuppressKeyPress = true;
		    data[GUI.EditIndex].CurrentData = calPanel.EditPanel;
		    int value = data[GUI.EditIndex].CurrentData;
		    int indx = data[GUI.EditIndex].Selected - colOffset;
		    // Columns 0 to 6 relative to colOffset are the main grid; higher ones belong to the
		    // LNC grid, whose cell index is shifted by the gap between the two offsets.
		    if (indx < gridLabel.Length - 4)
		        grid[indx, data[GUI.EditIndex].Position].Style.BackColor = colorFromValue(value);
		    else
		        lncGrid[indx - (lncColOffset - colOffset), data[GUI.EditIndex].Position].Style.BackColor = colorFromValue(value);
		    ((Control)sender).Focus(); 
		}
		else keyDown(sender, e);
	    }
	    /// <summary>
	    /// Page-wide shortcuts. Without Ctrl: E commits, C clears the panel, R reloads the panel
	    /// from the table, A runs Clear All, W opens the write dialog, and Shift focuses the grid.
	    /// With Ctrl, the letter keys set the static GUI flags and Up or Down step the calibration
	    /// while GUI.DownE is set.
	    /// </summary>
	    private void keyDown(object sender, KeyEventArgs e) {
		if (!e.Control)
		    switch (e.KeyCode) {
            case Keys.E:
            e.Handled = true;
            e.SuppressKeyPress = true;
            data[GUI.EditIndex].CurrentData = calPanel.EditPanel;
            int value = data[GUI.EditIndex].CurrentData;
            int indx = data[GUI.EditIndex].Selected - colOffset;
            if (indx < gridLabel.Length - 4)
                grid[indx, data[GUI.EditIndex].Position].Style.BackColor = colorFromValue(value);
            else
                lncGrid[indx - (lncColOffset - colOffset), data[GUI.EditIndex].Position].Style.BackColor = colorFromValue(value);
            ((Control)sender).Focus();
            break;
                case Keys.C:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    calPanel.EditPanel = 1000;
                    break;
                case Keys.R:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    calPanel.EditPanel = data[GUI.EditIndex].CurrentData;
                    break;
                case Keys.A:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    // Reuses the button handler, which matches on the text "Clear All", so the
                    // confirmation dialog still appears.
                    click(butClearAll, new EventArgs());
                    break;

                case Keys.W:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    WritingDialog writeDiag;
                    // A selection equal to NUM_QUADRANTS writes the whole table; any other value
                    // writes only that quadrant.
                    if (writePanel.Selected == ApplicationConstants.NUM_QUADRANTS)
                        writeDiag = new WritingDialog(data[GUI.EditIndex].Values);
                    else
                        writeDiag = new WritingDialog(data[GUI.EditIndex].Values, writePanel.Selected);
                    writeDiag.StartPosition = FormStartPosition.Manual;
                    writeDiag.Left = Left + 100;
                    writeDiag.Top = Top + 100;
                    writeDiag.ShowDialog();
                    break;

                case Keys.ShiftKey:
			    grid.Focus();
			    break;
                // B and D without Ctrl are caught here and do nothing on this tab.
                case Keys.B:
                case Keys.D:
                    break;
		    }
		else
		    switch (e.KeyCode) {
			case Keys.E:
			    e.Handled = true;
			    e.SuppressKeyPress = true;
			    // These flags are static on GUI and shared by every tab; this handler only sets
			    // them.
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
			    calPanel.Focus();
			    break;
			case Keys.Up:
			    e.Handled = true;
			    e.SuppressKeyPress = true;
			    if (GUI.DownE)
				calPanel.UpCal();
			    break;
			case Keys.Down:
			    e.Handled = true;
			    e.SuppressKeyPress = true;
			    if (GUI.DownE)
				calPanel.DownCal();
			    break;
		    }
	    }

	    /// <summary>
	    /// Dispatch depends on each button's Text, so renaming a button here or in the panels means
	    /// changing the matching case.
	    /// </summary>
	    private void click(object sender, EventArgs e) {
		switch (((Button)sender).Text) {
            case "Update":
                    int indx = data[GUI.EditIndex].Selected - colOffset;
                    data[GUI.EditIndex].CurrentData = calPanel.EditPanel;
                    int value = data[GUI.EditIndex].CurrentData;
                    if (indx < gridLabel.Length - 4)
                        grid[indx, data[GUI.EditIndex].Position].Style.BackColor = colorFromValue(value);
                    else
                        lncGrid[indx - (lncColOffset - colOffset), data[GUI.EditIndex].Position].Style.BackColor = colorFromValue(value);
                    break;
                case "Reset":
                    calPanel.EditPanel = data[GUI.EditIndex].CurrentData;
                    break;
                case "Clear":
                    calPanel.EditPanel = 1000;
                    break;
			    case "Clear All":
				    if (MessageBox.Show("Are you sure you want to clear all entries?", "Clear", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
					    // Replaces the table object, then moves both grids to [0,0], main grid
					    // last, so the selection ends in the main grid and the edit panel shows
					    // the new table.
					    data[GUI.EditIndex] = new VelData();
                        lncGrid.CurrentCell = lncGrid[0,0];
					    grid.CurrentCell = grid[0,0];
					    calPanel.EditPanel = data[GUI.EditIndex].CurrentData;
					    updateGrid();
				    }
				    break;
			    case "Fill Empty":
				    if (MessageBox.Show("Are you sure you want to fill all zero values?", "Clear", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
					    // Fills zero entries through VelData, then redraws every cell because any
					    // number of them may have changed.
					    data[GUI.EditIndex].fillEmpty();
					    calPanel.EditPanel = data[GUI.EditIndex].CurrentData;
					    updateGrid();
				    }
				    break;
			    case "Write":
				    WritingDialog writeDiag;
				    if (writePanel.Selected == ApplicationConstants.NUM_QUADRANTS)
					writeDiag = new WritingDialog(data[GUI.EditIndex].Values);
				    else
					writeDiag = new WritingDialog(data[GUI.EditIndex].Values, writePanel.Selected);
				    writeDiag.StartPosition = FormStartPosition.Manual;
				    writeDiag.Left = Left + 100;
				    writeDiag.Top = Top + 100;
				    writeDiag.ShowDialog();
				    break;
			    case "Read":
				    // No stays the default when nothing is unsaved; Cancel aborts, and Yes saves
				    // through the main menu handler and then goes on as if No was chosen.
				    DialogResult readDiagRes = DialogResult.No;
				    if (!isSaved())
					readDiagRes = MessageBox.Show("Any unsaved changes will be lost.\nWould you like to save first?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
				    if (readDiagRes == DialogResult.Cancel)
					break;
				    else if (readDiagRes == DialogResult.Yes) {
					GUI.getGUI(this).saveMenuClick(new MenuItem("Save"), new EventArgs());
					readDiagRes = DialogResult.No;
				    }
				    if (readDiagRes == DialogResult.No) {
					ReadingDialog reading;
					// -3 asks for the whole table; a single quadrant is requested as its selection
					// index plus 9.
					if (readPanel.Selected == ApplicationConstants.NUM_QUADRANTS)
					    reading = new ReadingDialog(-3);
					else
					    reading = new ReadingDialog(readPanel.Selected + 9);
					reading.StartPosition = FormStartPosition.Manual;
					reading.Left = Left + 100;
					reading.Top = Top + 100;
					reading.ShowDialog();

					if (reading.isAborted())
					    break;

					string[] returnArr = reading.getStringArray();
					// Splits the reply into quadrants at the PE, PF, PG and PH markers, keeping
					// each marker at the head of its slice; e.g. [x, PE, a, PF, b, PG, c, PH, d]
					// gives [PE, a], [PF, b], [PG, c] and [PH, d], with the last slice running to
					// the array end.
					if (readPanel.Selected == ApplicationConstants.NUM_QUADRANTS) {
					    string[] markers = { "PE", "PF", "PG", "PH" };
					    int start = Array.IndexOf(returnArr, markers[0], 0);
					    for (int q = 0; q < markers.Length; q++) {
						int end = q + 1 < markers.Length ? Array.IndexOf(returnArr, markers[q + 1], start + 1) : returnArr.Length;
						string[] quadArr = new string[end - start];
						Array.Copy(returnArr, start, quadArr, 0, quadArr.Length);
						data[GUI.EditIndex].overwriteValues(q, quadArr);
						start += quadArr.Length;
					    }
					}
					else {
					    // A single-quadrant reply drops its first element before the values are
					    // overwritten.
					    string[] dataArr = new string[returnArr.Length - 1];
					    Array.Copy(returnArr, 1, dataArr, 0, dataArr.Length);
					    data[GUI.EditIndex].overwriteValues(readPanel.Selected, dataArr);
					}

					// Redraws the grids and, through the selection hop, reloads the edit panel
					// from the newly read values.
					updateGrid();
				    }
				    break;
			    default:
				    MessageBox.Show("Unknown button clicked.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				    break;
			}
	    }

        /// <summary>
        /// Relabels the quadrant rows of both grids from the active table set; the column headers
        /// stay unchanged.
        /// </summary>
        public void tableSetChanged()
        {
			gridLabel[7].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.NW);
			gridLabel[8].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.NE);
			gridLabel[9].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.SW);
			gridLabel[10].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.SE);

            lncGridLabel[0].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.NW);
            lncGridLabel[1].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.NE);
            lncGridLabel[2].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.SW);
            lncGridLabel[3].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.SE);

			setTravelGroupEnablement();
		}

		/// <summary>
		/// Leaves the travel-stop group enabled whatever table set is active.
		/// </summary>
		private void setTravelGroupEnablement()
        {
			mgr.getActiveTableSet();
			travelGroup.Enabled = true;
		}

        /// <summary>
        /// Text has to be set first, because handleVehicleType decides visibility by comparing Text
        /// with NOT_APPLICABLE.
        /// </summary>
        void VehicleChangeListener.vehicleChanged() {
        
            Text = vehMgr.getVelocityTabName();
			handleVehicleType(); 	
		}

		private void handleVehicleType()
        {
			// A not-applicable vehicle hides every child control, leaving an empty tab.
			if (ApplicationConstants.NOT_APPLICABLE.Equals(this.Text))
            {
				foreach (Control c in this.Controls)
                {
					c.Visible = false;
				}
			}
			else
            {
				foreach (Control c in this.Controls)
                {
					c.Visible = true;
				}
				// The LNC grid, its row labels and its caption are shown only when acceleration
				// label 9 of the chosen vehicle contains "Launch".
				if (vehMgr.getAccelLabels()[9].Contains("Launch"))
                {
					launchLabel.Visible = true;
                    for (int r = 0; r < ApplicationConstants.NUM_QUADRANTS; r++)
                    {
                        lncGridLabel[r].Visible = true;
                    }
                    lncGrid.Visible = true;
                }
				else
                {
					launchLabel.Visible = false;
                    for (int r = 0; r < ApplicationConstants.NUM_QUADRANTS; r++)
                    {
                        lncGridLabel[r].Visible = false;
                    }
                    lncGrid.Visible = false;
                }
			}
		}

	    /// <summary>
	    /// Disposes the components container only when it was created and disposing is true, then
	    /// lets TabPage release the rest.
	    /// </summary>
	    protected override void Dispose(bool disposing) {
		if (disposing && components != null)
		    components.Dispose();
		base.Dispose(disposing);
	    }

        /// <summary>
        /// Builds both grids with AllowUserToAddRows off and fixed sizes, lays out the labels and
        /// panels at GUI.Scale positions, and wires every event. It ends by setting travel-group
        /// enablement and vehicle-based visibility so the tab starts in step with the current
        /// vehicle.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = vehMgr.getVelocityTabName();

            grid = new DataGridView();
            lncGrid = new DataGridView();

            gridLabel = new Label[11];
            for (int s = 0; s < 11; s++)
                gridLabel[s] = new Label();
            lncGridLabel = new Label[ApplicationConstants.NUM_QUADRANTS];
            for (int r = 0; r < ApplicationConstants.NUM_QUADRANTS; r++)
            {
                lncGridLabel[r] = new Label();
            }
            launchLabel = new Label();
            butClearAll = new Button();
            butFill = new Button();
            calPanel = new CalEditGroup(-1000,
                1,
                "%");
            writePanel = new CalReadWriteGroup(true);
            readPanel = new CalReadWriteGroup(false);
            travelGroup = new TravelStopGroup();
            this.Controls.Add(grid);
            this.Controls.AddRange(gridLabel);
            this.Controls.Add(lncGrid);
            this.Controls.AddRange(lncGridLabel);
            this.Controls.Add(launchLabel);
            this.Controls.Add(calPanel);
            this.Controls.Add(butClearAll);
            this.Controls.Add(butFill);
            this.Controls.Add(writePanel);
            this.Controls.Add(readPanel);
            this.Controls.Add(this.travelGroup);

            KeyDown += new KeyEventHandler(gridKeyDown);
            Padding = new Padding(3);
            TabIndex = 5;
            UseVisualStyleBackColor = true;

            int gridColWidth = GUI.Scale(85);
            int gridRowHeight = GUI.Scale(18);
            for (int i = 0; i < 7; i++)
                grid.Columns.Add(new DataGridViewTextBoxColumn());
            // Mono's grid fails when the current cell is on the row for new entries, so the last
            // row is a real one.
            grid.AllowUserToAddRows = false;
            for (int r = 0; r < 4; r++)
                grid.Rows.Add();



            for (int i = 0; i < 7; i++)
            {
                grid.Columns[i].ReadOnly = true;
                grid.Columns[i].Width = gridColWidth;
                grid.Columns[i].Resizable = DataGridViewTriState.False;
            }
            for (int r = 0; r < ApplicationConstants.NUM_QUADRANTS; r++)
            {
                grid.Rows[r].Height = gridRowHeight;
                grid.Rows[r].Resizable = DataGridViewTriState.False;
            }

            grid.CellEnter += new DataGridViewCellEventHandler(gridMove);
            grid.KeyDown += new KeyEventHandler(gridKeyDown);
            grid.CellMouseMove += new DataGridViewCellMouseEventHandler(gridMouseHover);
            grid.CellMouseLeave += new DataGridViewCellEventHandler(gridMouseLeave);
            grid.Location = new Point(GUI.Scale(100), GUI.Scale(200 + 18));
            grid.Size = new Size(gridColWidth * 7 + GUI.Scale(2), gridRowHeight * ApplicationConstants.NUM_QUADRANTS + GUI.Scale(3));
            grid.TabIndex = 0;
            grid.ColumnHeadersVisible = false;
            grid.RowHeadersVisible = false;
            grid.ScrollBars = ScrollBars.None;
            grid.MultiSelect = false;



            for (int i = 0; i < 7; i++)
                lncGrid.Columns.Add(new DataGridViewTextBoxColumn());
            lncGrid.AllowUserToAddRows = false;
            for (int r = 0; r < 4; r++)
                lncGrid.Rows.Add();

            for (int i = 0; i < 7; i++)
            {
                lncGrid.Columns[i].ReadOnly = true;
                lncGrid.Columns[i].Width = gridColWidth;
                lncGrid.Columns[i].Resizable = DataGridViewTriState.False;
            }
            for (int r = 0; r < ApplicationConstants.NUM_QUADRANTS; r++)
            {
                lncGrid.Rows[r].Height = gridRowHeight;
                lncGrid.Rows[r].Resizable = DataGridViewTriState.False;
            }

            lncGrid.CellEnter += new DataGridViewCellEventHandler(lncGridMove);
            lncGrid.KeyDown += new KeyEventHandler(lncGridKeyDown);
            lncGrid.CellMouseMove += new DataGridViewCellMouseEventHandler(lncGridMouseHover);
            lncGrid.CellMouseLeave += new DataGridViewCellEventHandler(lncGridMouseLeave);
            lncGrid.Location = new Point(GUI.Scale(100), GUI.Scale(300));
            lncGrid.Size = new Size(gridColWidth * 7 + GUI.Scale(2), gridRowHeight * ApplicationConstants.NUM_QUADRANTS + GUI.Scale(3));
            lncGrid.TabIndex = 1;
            lncGrid.ColumnHeadersVisible = false;
            lncGrid.RowHeadersVisible = false;
            lncGrid.ScrollBars = ScrollBars.None;
            lncGrid.MultiSelect = false;



            for (int i = 0; i < gridLabel.Length - 4; i++)
            {
                gridLabel[i].AutoSize = true;
                gridLabel[i].Location = new Point(GUI.Scale(118 + 85 * i), GUI.Scale(200));
            }
            for (int i = gridLabel.Length - 4; i < gridLabel.Length; i++)
            {
                gridLabel[i].AutoSize = true;
                gridLabel[i].Location = new Point(GUI.Scale(75), GUI.Scale(200 + 58 + 18 * (i - (gridLabel.Length - 2))));
            }

            for (int r = 0; r < ApplicationConstants.NUM_QUADRANTS; r++)
            {
                lncGridLabel[r].AutoSize = true;
                lncGridLabel[r].Location = new Point(GUI.Scale(75), GUI.Scale(300 + 4 + 18*r));
            }

            launchLabel.Text = "LNC:";
            launchLabel.AutoSize = true;
            launchLabel.Location = new Point(GUI.Scale(32), GUI.Scale(300+4));

			TableSetChangeMgr mgr = TableSetChangeMgr.getInstance();
			for (int i = 0; i < 7; i++)
            {
				gridLabel[i].Text = ApplicationConstants.VELOCITY_TABLE_COLUMNS[i];
			}
			gridLabel[7].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.NW);
            gridLabel[8].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.NE);
            gridLabel[9].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.SW);
            gridLabel[10].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.SE);

            lncGridLabel[0].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.NW);
            lncGridLabel[1].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.NE);
            lncGridLabel[2].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.SW);
            lncGridLabel[3].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.SE);

            calPanel.Location = new Point(GUI.Scale(38), GUI.Scale(8));
            calPanel.TabIndex = 1;
            calPanel.NumKeyDownEvent = new KeyEventHandler(numKeyDown);
            calPanel.ButtonClickEvent = new EventHandler(click);
            writePanel.Location = new Point(GUI.Scale(260), GUI.Scale(8));
            writePanel.Width = 100;
            writePanel.TabIndex = 2;
            writePanel.ButtonClickEvent = new EventHandler(click);
            readPanel.Location = new Point(GUI.Scale(380), GUI.Scale(8));
            readPanel.Width = 100;
            readPanel.TabIndex = 3;
            readPanel.ButtonClickEvent = new EventHandler(click);

            butClearAll.Location = new Point(GUI.Scale(500), GUI.Scale(109));
            butClearAll.AutoSize = true;
            butClearAll.Text = "Clear All";
            butClearAll.TabIndex = 3;
            butClearAll.Click += new EventHandler(click);

            butFill.Location = new Point(GUI.Scale(500), GUI.Scale(149));
            butFill.AutoSize = true;
            butFill.Text = "Fill Empty";
            butFill.TabIndex = 2;
            butFill.Click += new EventHandler(click);

            travelGroup.Location = new Point(GUI.Scale(4), GUI.Scale(385));
			setTravelGroupEnablement();
			handleVehicleType();
        }
    }
}
