/*
 * A tab page for editing steering data entries: a one-row, 11-column grid shows each position of
 * the active SteerData set, and a ShockEditGroup panel edits the four bytes of the selected
 * position. Entering a grid cell loads that position into the panel. Enter, E or Update write the
 * panel back into the data and redraw the cell; Clear and Reset change only the panel. Three
 * SteerData sets exist, and the app-wide GUI.EditIndex picks which one every handler uses. The
 * page listens to the vehicle and table-set managers, which rename it, hide columns or hide the
 * whole editor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PelveFen;

public class SteerTabPage : TabPage, VehicleChangeListener, TableSetChangeListener {

	private VehicleChoiceManager vehMgr = VehicleChoiceManager.getInstance();
	private TableSetChangeMgr tableMgr = TableSetChangeMgr.getInstance();

	/// <summary>
	/// Save string of the edited set, taken once in the constructor; isSaved compares against it to
	/// decide whether Read must warn about unsaved changes.
	/// </summary>
	private String lastSave;
	
	private Label ccwLabel = new Label();
	private Label cwLabel = new Label();
	/// <summary>
	/// Three sets indexed by GUI.EditIndex, so that index must stay within 0 to 2.
	/// </summary>
	public SteerData[] data;
	/// <summary>
	/// Set to 5 when the PTM layout hides the first five columns, otherwise 0; Enter navigation
	/// uses it to skip the hidden columns.
	/// </summary>
	private int offset;
	private DataGridView grid;
	private Label[] gridLabel;
	private Button butClearAll, butFill, butWrite, butRead;
	private ShockEditGroup shockPanel;
	private System.ComponentModel.IContainer components;

	public SteerTabPage(){
		// The data must exist before updateSave and InitializeComponent, because both read
		// data[GUI.EditIndex].
		data = new SteerData[3]{new SteerData(), new SteerData(), new SteerData()};
		updateSave();
		InitializeComponent();
		// Runs after InitializeComponent so that every child control already exists to receive the
		// handler.
		setKeyDown(this);
		vehMgr.addVehicleChangeListener(this);
		tableMgr.addTableSetChangeListener(this);
	}

	/// <summary>
	/// Adds keyDown to the control and all its descendants except grids and NumericUpDowns; those
	/// have their own handlers that fall back to keyDown, so each key is handled once.
	/// </summary>
	private void setKeyDown(Control control){
		control.KeyDown += new KeyEventHandler(keyDown);
		foreach(Control c in control.Controls){
			if(!(c is DataGridView || c is NumericUpDown)) setKeyDown(c);
		}
	}

	/// <summary>
	/// Going to column 6 and then 5 makes column 5 a real move even if it was already current, so
	/// CellEnter fires and gridMove reloads the panel from the rebuilt data.
	/// </summary>
	public void updateGrid(){
		for(int i=0;i<Steer.Length;i++){
			grid.SetCell(i, 0, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].Values[i]));
		}
		grid.CurrentCell = grid[6, 0];
		grid.CurrentCell = grid[5, 0];
	}

	private String currentSave(){
		return data[GUI.EditIndex].ToStringSaveData();
	}

	private void updateSave(){
		lastSave = currentSave();
	}

	private bool isSaved(){
		return lastSave.Equals(currentSave());
	}

	/// <summary>
	/// On CellEnter, the column becomes the selected position, and that position's bytes and label
	/// are loaded into the panel.
	/// </summary>
	private void gridMove(object sender, DataGridViewCellEventArgs e){
		data[GUI.EditIndex].Selected = e.ColumnIndex;
		shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
		shockPanel.PositionText = vehMgr.getSteeringShockPanelLabel() + Steer.getPositionString(e.ColumnIndex);
	}

	private void gridMouseHover(Object sender, DataGridViewCellMouseEventArgs e){
		GUI.getGUI(this).StatusText = "Mouse Location (" + Steer.getPositionString(e.ColumnIndex) + "): " + data[GUI.EditIndex].ToStringPosition(e.ColumnIndex);
	}

	private void gridMouseLeave(object sender, EventArgs e){
		GUI.getGUI(this).StatusText = "";
	}
    
    /// <summary>
    /// Wraps to the next column and skips hidden ones, for 11 positions: with offset 5, index 10
    /// gives 0 and then 5; index 6 gives 7. With offset 0, index 10 wraps to 0.
    /// </summary>
    private int calculateNextCellIndex(int rawIndex) {
        int nextIndex = (rawIndex + 1) % Steer.Length;
        if (nextIndex < offset) nextIndex += offset;
        return nextIndex;
    }
    
	private void gridKeyDown(object sender, KeyEventArgs e){
		if(!e.Control){
			// Enter writes the panel into the selected position, redraws that cell and moves to
			// the next column.
			if(e.KeyCode == Keys.Enter){
				e.Handled = true;
                e.SuppressKeyPress = true;
				data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
				grid.SetCell(data[GUI.EditIndex].Selected, 0, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
				grid.CurrentCell = grid[calculateNextCellIndex( data[GUI.EditIndex].Selected ), 0];
				((Control)sender).Focus();
			}
			else if(e.KeyCode == Keys.Delete){
				e.Handled = true;
                e.SuppressKeyPress = true;
				// Clears only the panel; the stored position is unchanged until it is written
				// back.
				shockPanel.EditPanel = new byte[4];
			}
			else keyDown(sender, e);
		}
		else keyDown(sender, e);
	}

	/// <summary>
	/// Enter in a number box writes the panel back and advances the same way as Enter on the grid,
	/// so values can be typed and confirmed without leaving the panel.
	/// </summary>
	private void numKeyDown(object sender, KeyEventArgs e){
		if(!e.Control && e.KeyCode == Keys.Enter){
			e.Handled = true;
			e.SuppressKeyPress = true;
			data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
			grid.SetCell(data[GUI.EditIndex].Selected, 0, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
			grid.CurrentCell = grid[calculateNextCellIndex( data[GUI.EditIndex].Selected ), 0];
			((Control)sender).Focus();
		}
		else keyDown(sender, e);
	}

	private void keyDown(object sender, KeyEventArgs e){
		// Without Ctrl, the letters are shortcuts: E writes the panel back, C clears the panel, R
		// reloads it, A clears all, Space or W writes, and Shift focuses the grid. B and D are
		// ignored.
		if(!e.Control){
			switch(e.KeyCode){
				case Keys.E:
					e.Handled = true;
					e.SuppressKeyPress = true;
					data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
					grid.SetCell(data[GUI.EditIndex].Selected, 0, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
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
				case Keys.B:
				case Keys.D:
					break;
			}
		}
		else{
			// With Ctrl, E, R, D and F set GUI flags that choose which of the four values (LF, RF,
			// LR, RR) Ctrl+Up and Ctrl+Down step. Ctrl+Left and Ctrl+Right are swallowed. Nothing
			// here clears the flags.
			switch(e.KeyCode){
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
					if(GUI.DownE) shockPanel.UpLF();
					if(GUI.DownR) shockPanel.UpRF();
					if(GUI.DownD) shockPanel.UpLR();
					if(GUI.DownF) shockPanel.UpRR();
					break;
				case Keys.Down:
					e.Handled = true;
					e.SuppressKeyPress = true;
					if(GUI.DownE) shockPanel.DownLF();
					if(GUI.DownR) shockPanel.DownRF();
					if(GUI.DownD) shockPanel.DownLR();
					if(GUI.DownF) shockPanel.DownRR();
					break;
				case Keys.Left:
				case Keys.Right:
					e.Handled = true;
                    e.SuppressKeyPress = true;
					break;
			}
		}
	}

	private void numEntry(object sender, EventArgs e){
		// A zero value gets its text selected, so typing replaces it.
		if(((NumericUpDown)sender).Value == 0M) ((NumericUpDown)sender).Select(0, 4);
	}

	/// <summary>
	/// Dispatches on the button's Text, so each label must match a case exactly. Panel buttons also
	/// arrive here through ButtonClickEvent.
	/// </summary>
	private void click(object sender, EventArgs e){
		String txt = ((Button)sender).Text;
		switch(txt){
			case "Update":
				data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
				grid.SetCell(data[GUI.EditIndex].Selected, 0, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
				break;
			case "Reset":
				shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
				break;
			case "Clear":
				shockPanel.EditPanel = new byte[4];
				break;
			case "Clear All":
				if(MessageBox.Show("Are you sure you want to clear all entries?", "Clear", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes){
					// Replaces the set with a new SteerData and discards every entry, then
					// refreshes the panel and grid.
					data[GUI.EditIndex] = new SteerData();
					grid.CurrentCell = grid[9, 0];
					shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
					updateGrid();
				}
				break;
			case "Fill Empty":
				if(MessageBox.Show("Are you sure you want to fill all zero values?", "Clear", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes){
					data[GUI.EditIndex].fillEmpty();
					shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
					updateGrid();
				}
				break;
			case "Write":
				WritingDialog writeDialog = new WritingDialog(data[GUI.EditIndex].Values);
				writeDialog.StartPosition = FormStartPosition.Manual;
				writeDialog.Left = Left + 100;
				writeDialog.Top = Top + 100;
				writeDialog.ShowDialog();
				break;
			case "Read":
				// Starts as No, so the prompt appears only when the save string has changed.
				// Cancel aborts; Yes saves and then continues as No.
				DialogResult dialogResult = DialogResult.No;
                if (!isSaved())	dialogResult = MessageBox.Show("Any unsaved changes will be lost.\nWould you like to save first?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				if(dialogResult == DialogResult.Cancel)
					return;
				else if(dialogResult == DialogResult.Yes){
					GUI.getGUI(this).saveMenuClick(new MenuItem("Save"), new EventArgs());
					dialogResult = DialogResult.No;
				}
				if(dialogResult == DialogResult.No){
					ReadingDialog dialog = new ReadingDialog(7);
					dialog.StartPosition = FormStartPosition.Manual;
					dialog.Left = Left + 100;
					dialog.Top = Top + 100;
					dialog.ShowDialog();
					if(dialog.isAborted()) return;
					String[] rawInputs = dialog.getStringArray();
					// Drops the dialog's first string and passes the rest to overwriteValues.
					String[] inputs = new String[rawInputs.Length-1];
					Array.Copy(rawInputs, 1, inputs, 0, inputs.Length);
					data[GUI.EditIndex].overwriteValues(inputs);
					updateGrid();
				}
				break;
			default:
				MessageBox.Show("Unknown button clicked.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				break;
		}
	}
    
	private void handleVehicleType() {
		String[] dirLabelNames = vehMgr.getSteeringDirectionLabels();
		String[] gridLabelNames = vehMgr.getSteeringTableLabels();
		// Text was set from the vehicle manager before this call; the PTM tab hides columns 0 to
		// 4, and other tabs show all columns.
		if(Text.Equals(ApplicationConstants.PTM)) {
			offset = 5;
			for(int i=0; i<5; i++) {
				grid.Columns[i].Visible = false;
			}
			for(int i=0; i<gridLabelNames.Length; i++) {
				gridLabel[i].Text = gridLabelNames[i];
			}
			ccwLabel.Text = dirLabelNames[0];
			cwLabel.Text = dirLabelNames[1];
		}else {
			offset = 0;
			for(int i=0; i<5; i++) {
				grid.Columns[i].Visible = true;
			}
			for(int i=0; i<gridLabelNames.Length; i++) {
				gridLabel[i].Text = gridLabelNames[i];
			}
			ccwLabel.Text = dirLabelNames[0];
			cwLabel.Text = dirLabelNames[1];
		}
		
		// Refreshes the position label for the current selection, then applies the table-set
		// visibility.
		shockPanel.PositionText = vehMgr.getSteeringShockPanelLabel() + Steer.getPositionString(data[GUI.EditIndex].Selected);
		handleTableSetting();
	}
	
	/// <summary>
	/// The panel is told the tab name first. Under PTM, table sets FIRST or SECOND hide every
	/// editing control; every other case shows them.
	/// </summary>
	private void handleTableSetting() {
		shockPanel.handleSettingChange(Text);
		if(ApplicationConstants.PTM.Equals(Text)) {
			TableSetEnum setUsed = tableMgr.getActiveTableSet();
			if(TableSetEnum.FIRST == setUsed || TableSetEnum.SECOND == setUsed) {
				grid.Hide();
				shockPanel.Hide();
				butClearAll.Hide();
				butFill.Hide();
				butWrite.Hide();
				butRead.Hide();
				ccwLabel.Hide();
				cwLabel.Hide();
				foreach(Label l in gridLabel) {
					l.Hide();
				}
			}else {
				grid.Show();
				shockPanel.Show();
				butClearAll.Show();
				butFill.Show();
				butWrite.Show();
				butRead.Show();
				ccwLabel.Show();
				cwLabel.Show();
				foreach(Label l in gridLabel) {
					l.Show();
				}
			}
		}else {
			grid.Show();
			shockPanel.Show();
			butClearAll.Show();
			butFill.Show();
			butWrite.Show();
			butRead.Show();
			ccwLabel.Show();
			cwLabel.Show();
			foreach(Label l in gridLabel) {
				l.Show();
			}
		}
	}
    
    public void vehicleChanged() {
		// Text must be updated before handleVehicleType, which compares it with the PTM name.
		Text = vehMgr.getSteeringTabName();
		handleVehicleType();
	}
	
	public void tableSetChanged() {
		handleTableSetting();
	}

	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Text is set first because ShockEditGroup is built with it. The grid has one real row, and
	/// column 5 starts as current. The final handleVehicleType call needs the grid, labels, panel
	/// and buttons to exist already.
	/// </summary>
	private void InitializeComponent() {
		Text = vehMgr.getSteeringTabName();
		grid = new DataGridView();
		gridLabel = new Label[11];
		for(int i=0;i<11;i++)
            gridLabel[i] = new Label();
		butClearAll = new Button();
		butFill = new Button();
		butWrite = new Button();
		butRead = new Button();
		shockPanel = new ShockEditGroup(Text);

		Controls.Add(grid);
		Controls.Add(shockPanel);
		Controls.Add(butClearAll);
		Controls.Add(butFill);
		Controls.Add(butWrite);
		Controls.Add(butRead);
        Controls.AddRange(gridLabel);
		Controls.Add(ccwLabel);
		Controls.Add(cwLabel);

		Padding = new Padding(3);
		UseVisualStyleBackColor = true;

		int colWidth = GUI.Scale(35);

		for(int i=0;i<11;i++){
			grid.Columns.Add(new DataGridViewQuadColorBoxColumn());
		}
		// Mono's grid fails when the current cell is on the row for new entries, so the row is a
		// real one.
		grid.AllowUserToAddRows = false;
		grid.Rows.Add();
		for(int i=0;i<11;i++){
			grid.Columns[i].ReadOnly = true;
			grid.Columns[i].Width = colWidth;
			grid.Columns[i].Resizable = DataGridViewTriState.False;
		}
		grid.Rows[0].Height = colWidth;
		grid.Rows[0].Resizable = DataGridViewTriState.False;

		grid.Location = new Point(GUI.Scale(18), GUI.Scale(78));
		grid.Size = new Size(colWidth * 11 + GUI.Scale(2), colWidth + GUI.Scale(2));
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
		grid.CurrentCell = grid[5, 0];

		for(int i=0;i<11;i++){
            gridLabel[i].AutoSize = true;
			gridLabel[i].Location = new Point(GUI.Scale(20 + i * 35), GUI.Scale(60));
		}
		
		ccwLabel.AutoSize = true;
		ccwLabel.Location = new Point(GUI.Scale(18), GUI.Scale(38));
		cwLabel.AutoSize = true;
		cwLabel.Location = new Point(GUI.Scale(378), GUI.Scale(38));

		shockPanel.Location = new Point(GUI.Scale(450), GUI.Scale(10));
		shockPanel.TabIndex = 1;
		shockPanel.NumKeyDownEvent = new KeyEventHandler(numKeyDown);
		shockPanel.ButtonClickEvent = new EventHandler(click);

		butClearAll.Location = new Point(GUI.Scale(460), GUI.Scale(300));
		butClearAll.AutoSize = true;
		butClearAll.Text = "Clear All";
		butClearAll.TabIndex = 2;
		butClearAll.Click +=new EventHandler(click);

		butFill.Location = new Point(GUI.Scale(560), GUI.Scale(300));
		butFill.AutoSize = true;
		butFill.Text = "Fill Empty";
		butFill.TabIndex = 2;
		butFill.Click +=new EventHandler(click);

		butWrite.Location = new Point(GUI.Scale(460), GUI.Scale(340));
		butWrite.AutoSize = true;
		butWrite.Text = "Write";
		butWrite.TabIndex = 3;
		butWrite.Click +=new EventHandler(click);

		butRead.Location = new Point(GUI.Scale(560), GUI.Scale(340));
		butRead.AutoSize = true;
		butRead.Text = "Read";
		butRead.TabIndex = 4;
		butRead.Click +=new EventHandler(click);

	        handleVehicleType();
	}
	#endregion
}
