/*
 * Shows the calibration table for the current edit index as a 4-row by 33-column grid, shading
 * each cell from white toward black by its value. Choosing a cell loads its value into the edit
 * panel. Enter, the E key or the Update button writes the panel value back into the CalData and
 * recolours that cell. Other buttons and keys clear or fill the table, open the writing dialog, or
 * read one row or all four rows from a reading dialog. The page listens to the table-set manager
 * so it can rename its title and quadrant labels and refresh the shading divisor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PelveFen;

public class CalTabPage : TabPage, TableSetChangeListener {
	private static readonly String SUFFIX = " Calibration";
	/// <summary>
	/// Save text of data[GUI.EditIndex] as captured by updateSave; isSaved compares the current
	/// save text against it before a Read.
	/// </summary>
	private String lastSave;
	public CalData[] data;
	private TableSetChangeMgr mgr = TableSetChangeMgr.getInstance();
	/// <summary>
	/// Divisor for the shade formula 255 - val*255/colorDivisor, which maps 0 to white and
	/// colorDivisor to black; e.g. with a divisor of 200 and a value of 100, 25500/200 = 127 and
	/// the grey level is 128.
	/// </summary>
	private ushort colorDivisor;
	
	public CalTabPage() : base() {
		// One CalData per edit index, each built with its own index. Which one is shown is chosen
		// by GUI.EditIndex, not by this page.
		data = new CalData[3];
		for (int i = 0; i < 3; i++)
			data[i] = new CalData(i);
		// Must follow the loop, since currentSave reads data[GUI.EditIndex].
		updateSave();
		setColorDivisor();
		
		InitializeComponent();
		
		// Runs after InitializeComponent because it walks the child controls that
		// InitializeComponent adds.
		setKeyDown(this);
		
		mgr.addTableSetChangeListener( this );
	}
	
	/// <summary>
	/// Recursively attaches keyDown to this control and its descendants, but skips grids and
	/// numeric fields and everything beneath them, so those don't receive the general handler.
	/// </summary>
	private void setKeyDown(Control control) {
		control.KeyDown += new KeyEventHandler(keyDown);
		foreach (Control child in control.Controls) {
			if (!(child is DataGridView) && !(child is NumericUpDown))
				setKeyDown(child);
		}
	}
	
	/// <summary>
	/// Values is indexed [row, position], while the grid indexer takes [column, row], so pos
	/// selects the column.
	/// </summary>
	public void updateGrid() {
		for (int index = 0; index < 4; index++)
			for (int pos = 0; pos < 33; pos++) {
				int val = data[GUI.EditIndex].Values[index, pos];
				grid[pos, index].Style.BackColor = 
					System.Drawing.Color.FromArgb(255-val*255/colorDivisor, 255-val*255/colorDivisor, 255-val*255/colorDivisor);
			}
		// Stepping to another cell and back makes CellEnter run gridMove for the first cell even
		// when it was already current, which reloads the edit panel.
		grid.CurrentCell = grid[1, 0];
		grid.CurrentCell = grid[0, 0];
	}
	
	private String currentSave() {
		return data[GUI.EditIndex].ToStringSaveData();
	}
	
	private void updateSave() {
		lastSave = currentSave();
	}
	
	private bool isSaved() {
		return lastSave.Equals(currentSave());
	}
	
	/// <summary>
	/// The grid row becomes Position and the column becomes Selected; the other handlers address
	/// the grid as grid[Selected, Position] to find this same cell.
	/// </summary>
	private void gridMove(Object sender, DataGridViewCellEventArgs e) {
		int row = e.RowIndex;
		int col = e.ColumnIndex;
		data[GUI.EditIndex].Position = row;
		data[GUI.EditIndex].Selected = col;
		calPanel.EditPanel = data[GUI.EditIndex].CurrentData;
		calPanel.PositionText = "Cal: " + Cal.getPositionString(row, col);
	}
	
	private void gridMouseHover(Object sender, DataGridViewCellMouseEventArgs e) {
		GUI.getGUI(this).StatusText = 
			"Mouse Location (" + Cal.getPositionString(e.RowIndex, e.ColumnIndex) +
			"): " + data[GUI.EditIndex].ToStringPosition(e.RowIndex, e.ColumnIndex);
	}
	
	private void gridMouseLeave(Object sender, EventArgs e) {
		GUI.getGUI(this).StatusText = "";
	}
	
	/// <summary>
	/// Return commits the panel value and recolours the cell. Delete only zeroes the panel and
	/// leaves the stored data as it was. All other keys, and every Ctrl combination, go to keyDown.
	/// </summary>
	private void gridKeyDown(Object sender, KeyEventArgs e) {
		if (!e.Control) {
			if (e.KeyCode == Keys.Return) {
				e.Handled = true;
				e.SuppressKeyPress = true;
				data[GUI.EditIndex].CurrentData = calPanel.EditPanel;
				int val = data[GUI.EditIndex].CurrentData;
				grid[data[GUI.EditIndex].Selected, data[GUI.EditIndex].Position].Style.BackColor = 
					System.Drawing.Color.FromArgb(255-val*255/colorDivisor, 255-val*255/colorDivisor, 255-val*255/colorDivisor);
				((Control) sender).Focus();
			} else if (e.KeyCode == Keys.Delete) {
				e.Handled = true;
				e.SuppressKeyPress = true;
				calPanel.EditPanel = 0;
			} else
				keyDown(sender, e);
		} else
			keyDown(sender, e);
	}
	
	/// <summary>
	/// Return commits like Update and then gives focus back to the sender; all other keys go to
	/// keyDown.
	/// </summary>
	private void numKeyDown(Object sender, KeyEventArgs e) {
		if (!e.Control && e.KeyCode == Keys.Return) {
			e.Handled = true;
			e.SuppressKeyPress = true;
			data[GUI.EditIndex].CurrentData = calPanel.EditPanel;
			int val = data[GUI.EditIndex].CurrentData;
			grid[data[GUI.EditIndex].Selected, data[GUI.EditIndex].Position].Style.BackColor = 
				System.Drawing.Color.FromArgb(255-val*255/colorDivisor, 255-val*255/colorDivisor, 255-val*255/colorDivisor);
			((Control) sender).Focus();
		} else
			keyDown(sender, e);
	}
	
	/// <summary>
	/// Without Ctrl, the E, C, R, A and W keys mirror Update, Clear, Reset, Clear All and Write,
	/// and Shift focuses the grid. With Ctrl, E, R, D and F only set GUI flags, which this method
	/// never clears. Up and Down step the edit panel only while GUI.DownE is set.
	/// </summary>
	private void keyDown(Object sender, KeyEventArgs e) {
		if (!e.Control) {
			switch(e.KeyCode) {
			case Keys.E:
				e.Handled = true;
				e.SuppressKeyPress = true;
				data[GUI.EditIndex].CurrentData = calPanel.EditPanel;
				int val = data[GUI.EditIndex].CurrentData;
				grid[data[GUI.EditIndex].Selected, data[GUI.EditIndex].Position].Style.BackColor = 
					System.Drawing.Color.FromArgb(255-val*255/colorDivisor, 255-val*255/colorDivisor, 255-val*255/colorDivisor);
				((Control) sender).Focus();
				break;
			case Keys.C:
				e.Handled = true;
				e.SuppressKeyPress = true;
				calPanel.EditPanel = 0;
				break;
			case Keys.R:
				e.Handled = true;
				e.SuppressKeyPress = true;
				calPanel.EditPanel = data[GUI.EditIndex].CurrentData;
				break;
			case Keys.A:
				e.Handled = true;
				e.SuppressKeyPress = true;
				// Passing butClearAll matters because click picks its branch from the sender's
				// Text, and the confirmation prompt is kept.
				click(butClearAll, new EventArgs());
				break;
			case Keys.W:
				e.Handled = true;
				e.SuppressKeyPress = true;
				WritingDialog form;
				// A selection of 4 uses the overload given only the values; any other selection is
				// passed on as a row.
				if (writePanel.Selected == 4)
					form = new WritingDialog(data[GUI.EditIndex].Values);
				else
					form = new WritingDialog(data[GUI.EditIndex].Values, writePanel.Selected);
				form.StartPosition = FormStartPosition.Manual;
				form.Left = this.Left + 100;
				form.Top = this.Top + 100;
				form.ShowDialog();
				break;
			case Keys.ShiftKey:
				grid.Focus(); break;
			}
		} else {
			switch(e.KeyCode) {
			case Keys.E:
				e.Handled = true;
				e.SuppressKeyPress = true;
				GUI.DownE = true;
				break;
			case Keys.R:
				e.Handled = true;
				e.SuppressKeyPress = true;
				GUI.DownR = true;
				break;
			case Keys.D: // Ctrl-D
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
				calPanel.Focus(); break;
			case Keys.Up:
				e.Handled = true;
				e.SuppressKeyPress = true;
				if (GUI.DownE) {
					calPanel.UpCal();
				}
				break;
			case Keys.Down:
				e.Handled = true;
				e.SuppressKeyPress = true;
				if (GUI.DownE) {
					calPanel.DownCal();
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Dispatches on the button's caption, so changing a caption changes which branch runs. A
	/// caption not listed here shows an error box.
	/// </summary>
	private void click(Object sender, EventArgs e) {
		String name = ((Button) sender).Text;
		switch (name) {
			case "Update":
				data[GUI.EditIndex].CurrentData = calPanel.EditPanel;
				int val = data[GUI.EditIndex].CurrentData;
				grid[data[GUI.EditIndex].Selected, data[GUI.EditIndex].Position].Style.BackColor = 
					System.Drawing.Color.FromArgb(255-val*255/colorDivisor, 255-val*255/colorDivisor, 255-val*255/colorDivisor);
				break;
			case "Reset":
				calPanel.EditPanel = data[GUI.EditIndex].CurrentData;
				break;
			case "Clear":
				calPanel.EditPanel = 0;
				break;
			case "Clear All":
				if (MessageBox.Show("Are you sure you want to clear all entries?", "Clear",
					MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
						// Replaces the CalData with a fresh one for the same index, then reselects
						// the first cell and repaints the grid.
						data[GUI.EditIndex] = new CalData(GUI.EditIndex);
						grid.CurrentCell = grid[0, 0];
						calPanel.EditPanel = data[GUI.EditIndex].CurrentData;
						updateGrid();
				}
				break;
			case "Fill Empty":
				if (MessageBox.Show("Are you sure you want to fill all zero values?", "Clear",
					MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
						data[GUI.EditIndex].fillEmpty();
						calPanel.EditPanel = data[GUI.EditIndex].CurrentData;
						updateGrid();
				}
				break;
			case "Write":
				WritingDialog form;
				if (writePanel.Selected == 4)
					form = new WritingDialog(data[GUI.EditIndex].Values);
				else
					form = new WritingDialog(data[GUI.EditIndex].Values, writePanel.Selected);
				form.StartPosition = FormStartPosition.Manual;
				form.Left = this.Left + 100;
				form.Top = this.Top + 100;
				form.ShowDialog();
				break;
			case "Read":
				// Defaults to No, so an unchanged table reads without a prompt. Yes saves first
				// and then falls into the No branch.
				DialogResult save = DialogResult.No;
				if (!isSaved())
					save = MessageBox.Show("Any unsaved changes will be lost.\nWould you like to save first?", "Unsaved Changes",
						MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
				if (save == DialogResult.Cancel)
					break;
				if (save == DialogResult.Yes) {
					GUI.getGUI(this).saveMenuClick(new MenuItem("Save"), new EventArgs());
					save = DialogResult.No;
				}
				if (save == DialogResult.No) {
					ReadingDialog reading;
					if (readPanel.Selected == 4) {
						reading = new ReadingDialog(-1);
						reading.StartPosition = FormStartPosition.Manual;
						reading.Left = this.Left + 100;
						reading.Top = this.Top + 100;
						reading.ShowDialog();
						if (reading.isAborted())
							break;
						int i = 0;
						String[] readData = reading.getStringArray();
						// The reply holds markers P0 to P3. Each row's slice starts at its own
						// marker and runs up to the next marker, and each search starts at i+1 so
						// the current marker isn't matched again. For example, with
						// [P0,a,b,P1,c,P2,d,P3,e] the slices are [P0,a,b], [P1,c], [P2,d] and, for
						// the last row, the rest [P3,e].
						i = Array.IndexOf(readData, "P0", 0);
						String[] fillData = new String[Array.IndexOf(readData, "P1", i + 1) - i];
						Array.Copy(readData, i, fillData, 0, fillData.Length);
						data[GUI.EditIndex].overwriteValues(0, fillData);
						i += fillData.Length;
						fillData = new String[Array.IndexOf(readData, "P2", i + 1) - i];
						Array.Copy(readData, i, fillData, 0, fillData.Length);
						data[GUI.EditIndex].overwriteValues(1, fillData);
						i += fillData.Length;
						fillData = new String[Array.IndexOf(readData, "P3", i + 1) - i];
						Array.Copy(readData, i, fillData, 0, fillData.Length);
						data[GUI.EditIndex].overwriteValues(2, fillData);
						i += fillData.Length;
						fillData = new String[readData.Length - i];
						Array.Copy(readData, i, fillData, 0, fillData.Length);
						data[GUI.EditIndex].overwriteValues(3, fillData);
					} else {
						reading = new ReadingDialog(readPanel.Selected);
						reading.StartPosition = FormStartPosition.Manual;
						reading.Left = this.Left + 100;
						reading.Top = this.Top + 100;
						reading.ShowDialog();
						if (reading.isAborted())
							break;
						String[] readData = reading.getStringArray();
						// A single-row read drops the first element of the reply and passes the
						// rest to overwriteValues for the selected row.
						String[] fillData = new String[readData.Length - 1];
						Array.Copy(readData, 1, fillData, 0, fillData.Length);
						data[GUI.EditIndex].overwriteValues(readPanel.Selected, fillData);
					}
					updateGrid();
				}
				break;
			default:
				MessageBox.Show("Unknown button clicked.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				break;
		}
	}
	
	private void setColorDivisor() {
		colorDivisor = mgr.getActiveTableSetMaxDamperValue();
	}
	
	/// <summary>
	/// Only the divisor is refreshed here; existing cell colours keep their old shading until
	/// updateGrid or a commit repaints them.
	/// </summary>
	public void tableSetChanged()
	{
		Text = mgr.getActiveTableSetDamperName() + SUFFIX;
		gridLabel[11].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.NW);
		gridLabel[12].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.NE);
		gridLabel[13].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.SW);
		gridLabel[14].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.SE);
		setColorDivisor();
	}
	
	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) { components.Dispose(); }
		base.Dispose(disposing);
	}
	
	private System.ComponentModel.IContainer components = null;
	private DataGridView grid;
	/// <summary>
	/// Entries 0–10 label the columns from 0% to 100%, and entries 11–14 label the rows in NW, NE,
	/// SW, SE order.
	/// </summary>
	private Label[] gridLabel;
	private Button butClearAll;
	private Button butFill;
	private CalEditGroup calPanel;
	private CalReadWriteGroup writePanel;
	private CalReadWriteGroup readPanel;
	
	/// <summary>
	/// Builds a read-only, fixed-size grid of 33 columns by 4 rows with no headers or scrollbars,
	/// plus its labels, panels and buttons. Every panel and button click is routed to click. The
	/// page itself and the grid both get gridKeyDown.
	/// </summary>
	private void InitializeComponent()
	{
		TableSetChangeMgr mgr = TableSetChangeMgr.getInstance();
		grid = new DataGridView();
		gridLabel = new Label[15];
		for (int i = 0; i < 15; i++)
			gridLabel[i] = new Label();
		butClearAll = new Button();
		butFill = new Button();
		calPanel = new CalEditGroup(0, 0, "mA");
		writePanel = new CalReadWriteGroup(true);
		readPanel = new CalReadWriteGroup(false);
		
		// Controls
		Controls.Add(grid);
		Controls.AddRange(gridLabel);
		Controls.Add(calPanel);
		Controls.Add(butClearAll);
		Controls.Add(butFill);
		Controls.Add(writePanel);
		Controls.Add(readPanel);
		
		// CalTabPage
		KeyDown += new KeyEventHandler(gridKeyDown);
		Padding = new Padding(3);
		TabIndex = 5;
		Text = mgr.getActiveTableSetDamperName() + SUFFIX;
		
		UseVisualStyleBackColor = true;
		
		//Data Grid
		int cellWidth = GUI.Scale(18);
		int cellHeight = GUI.Scale(35);
		for (int i = 0; i < 33; i++)
			grid.Columns.Add(new DataGridViewTextBoxColumn());
		// Mono's grid fails when the current cell is on the row for new entries, so the last row is
		// a real one.
		grid.AllowUserToAddRows = false;
		for (int index = 0; index < 4; index++)
			grid.Rows.Add();
		for (int cell = 0; cell < 33; cell++) {
			grid.Columns[cell].ReadOnly = true;
			grid.Columns[cell].Width = cellWidth;
			grid.Columns[cell].Resizable = DataGridViewTriState.False;
		}
		for (int row = 0; row < 4; row++) {
			grid.Rows[row].Height = cellHeight;
			grid.Rows[row].Resizable = DataGridViewTriState.False;
		}
		
		grid.CellEnter += new DataGridViewCellEventHandler(gridMove);
		grid.KeyDown += new KeyEventHandler(gridKeyDown);
		grid.CellMouseMove += new DataGridViewCellMouseEventHandler(gridMouseHover);
		grid.CellMouseLeave += new DataGridViewCellEventHandler(gridMouseLeave);
		grid.Location = new Point(GUI.Scale(38), GUI.Scale(228));
		
		grid.Size = new Size(cellWidth * 33 + GUI.Scale(2), cellHeight * 4 + GUI.Scale(2));
		grid.TabIndex = 0;
		
		grid.ColumnHeadersVisible = false;
		grid.RowHeadersVisible = false;
		grid.ScrollBars = ScrollBars.None;
		grid.MultiSelect = false;

		//Grid Labels
		for (int i = 0; i < 11; i++) {
			gridLabel[i].AutoSize = true;
			gridLabel[i].Location = new Point(GUI.Scale(38 + 58*i), GUI.Scale(210));
		}
		
		for (int i = 11; i < 15; i++) {
			gridLabel[i].AutoSize = true;
			gridLabel[i].Location = new Point(GUI.Scale(15), GUI.Scale(242 + 35*(i-11)));
		}
		
		// labels for damper positions
		gridLabel[0].Text = "0%";
		gridLabel[1].Text = "10%";
		gridLabel[2].Text = "20%";
		gridLabel[3].Text = "30%";
		gridLabel[4].Text = "40%";
		gridLabel[5].Text = "50%";
		gridLabel[6].Text = "60%";
		gridLabel[7].Text = "70%";
		gridLabel[8].Text = "80%";
		gridLabel[9].Text = "90%";
		gridLabel[10].Text = "100%";
		
		// labels for quadrants
		gridLabel[11].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.NW);
		gridLabel[12].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.NE);
		gridLabel[13].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.SW);
		gridLabel[14].Text = mgr.getActiveTableSetShortQuadrantName(QuadrantEnum.SE);
		
		//Edit
		calPanel.Location = new Point(GUI.Scale(38), GUI.Scale(8));
		calPanel.TabIndex = 1;
		calPanel.NumKeyDownEvent = new KeyEventHandler(numKeyDown);
		calPanel.ButtonClickEvent = new EventHandler(click);
		
		//Read/Write
		writePanel.Location = new Point(GUI.Scale(260), GUI.Scale(8));
		writePanel.Width = 100;
		writePanel.TabIndex = 2;
		writePanel.ButtonClickEvent = new EventHandler(click);
		readPanel.Location = new Point(GUI.Scale(380), GUI.Scale(8));
		readPanel.Width = 100;
		readPanel.TabIndex = 3;
		readPanel.ButtonClickEvent = new EventHandler(click);
		
		//Clear All
		butClearAll.Location = new Point(GUI.Scale(500), GUI.Scale(109));
		butClearAll.AutoSize = true;
		butClearAll.Text = "Clear All";
		butClearAll.TabIndex = 3;
		butClearAll.Click += new EventHandler(click);
		
		//Fill Empty
		butFill.Location = new Point(GUI.Scale(500), GUI.Scale(149));
		butFill.AutoSize = true;
		butFill.Text = "Fill Empty";
		butFill.TabIndex = 2;
		butFill.Click += new EventHandler(click);
	}
}
