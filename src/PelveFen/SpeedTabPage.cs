/*
 * A Windows Forms tab page for editing shock data by speed. It shows a one-row grid of ten cells,
 * one per speed label from 60 to 150, each drawn from four values; a ShockEditGroup panel that
 * edits the selected cell's four values; and four numeric boxes for per-direction thresholds.
 * Every edit works on data[GUI.EditIndex], so the shared GUI.EditIndex picks which of the three
 * SpeedData sets the grid, panel and buttons use. Grid and panel key handlers handle their own
 * Return or Delete and pass other keys to keyDown, and buttons and several shortcuts end in click.
 * The page registers with TableSetChangeMgr, so table-set changes reach the panel.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace PelveFen {
	public class SpeedTabPage : TabPage, TableSetChangeListener {
		/// <summary>
		/// Indexes into the threshold byte array, matching the getter's order of front, rear,
		/// right, left.
		/// </summary>
		public const int FRONT = 0, REAR = 1, RIGHT = 2, LEFT = 3;

		/// <summary>
		/// Snapshot from currentSave, taken in the constructor; isSaved compares it with a fresh
		/// snapshot before Read.
		/// </summary>
		private string lastSave;
		public SpeedData[] data;

		private System.ComponentModel.IContainer components;
		private DataGridView grid;
		private Label[] gridLabel;
		private Button butUpdate, butReset, butClearAll, butFill, butWrite, butRead;
		private ShockEditGroup shockPanel;

		private GroupBox gLimitGroup;
		private Label gLimitF, gLimitRe, gLimitRi, gLimitL;
		public NumericUpDown gLimitFnum, gLimitRenum, gLimitRinum, gLimitLnum;
		public Button gLimitReset, gLimitUpdate;

		//Constructor
		public SpeedTabPage () {
            // Three sets, so GUI.EditIndex must be 0, 1 or 2 whenever any handler runs.
            data = new SpeedData[3];
            for (int i = 0; i < 3; i++)
                data[i] = new SpeedData();
            updateSave();
            InitializeComponent();
			// Runs after InitializeComponent so that every child control already exists to be
			// hooked.
			setKeyDown(this);
			TableSetChangeMgr.getInstance().addTableSetChangeListener(this);
		}

		//Generic set keydown events
		private void setKeyDown(Control control) {
			// Recurses through all children but skips grids and numeric boxes; the grid forwards
			// to keyDown from gridKeyDown, which would otherwise run twice per key press.
			control.KeyDown += new KeyEventHandler(keyDown);
			foreach (Control child in control.Controls)
				if (!(child is DataGridView) && !(child is NumericUpDown))
					setKeyDown(child);
		}
        
		//For threshold numeric updown box
		public byte[] ThresPanel {
			// Turns each two-decimal box value from 0 to 1 into a byte from 0 to 100, e.g. 0.37
			// becomes 37; Maximum = 1 keeps the result within a byte.
			get	{return new byte[] {
					(byte) decimal.Round(gLimitFnum.Value*100, 0),
					(byte) decimal.Round(gLimitRenum.Value*100, 0),
					(byte) decimal.Round(gLimitRinum.Value*100, 0),
					(byte) decimal.Round(gLimitLnum.Value*100, 0)};}
			// Reverse mapping, e.g. 37 becomes 0.37; a stored byte above 100 would exceed the box
			// Maximum of 1, and NumericUpDown throws on that.
			set {
				gLimitFnum.Value = decimal.Round(value[FRONT], 0)/100;
				gLimitRenum.Value = decimal.Round(value[REAR], 0)/100;
				gLimitRinum.Value = decimal.Round(value[RIGHT], 0)/100;
				gLimitLnum.Value = decimal.Round(value[LEFT], 0)/100;}
		}

		//Updates grid cells
		public void updateGrid() {
			// Rebuilds one cell per speed from the current set's values.
			for (int i = 0; i < Speed.Length; i++)
				grid.SetCell(i, 0, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].Values[i]));
			ThresPanel = data[GUI.EditIndex].Values.Threshold;
			// Stepping to column 1 and back fires CellEnter on column 0 even if it was already
			// current, so gridMove refreshes Selected and the panel.
			grid.CurrentCell = grid[1,0];
			grid.CurrentCell = grid[0,0];
		}

		//Returns a string representing values
		private string currentSave() {
            // Covers only the set being edited, so unsaved changes in other sets do not count.
            string s = "";
            s += data[GUI.EditIndex].ToStringSaveData();
			return s;}

		//Sets saved status
		private void updateSave() {lastSave = currentSave();}
		//Returns whether current data is saved
		private bool isSaved() {return lastSave.Equals(currentSave());}

		#region Panel Events
		//Grid events:
		//Cursor change updates panel, sets mode
		private void gridMove(object sender, DataGridViewCellEventArgs e) {
			// Selected tracks the grid column, and CurrentData is then read back into the panel.
			data[GUI.EditIndex].Selected = e.ColumnIndex;
			shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
			shockPanel.PositionText = "Speed: "+Speed.getPositionString(e.ColumnIndex);}
		//Hover updates status text
		private void gridMouseHover(object sender, DataGridViewCellMouseEventArgs e) {
			// Built from the hovered column, not the selected one.
			GUI.getGUI(this).StatusText = "Mouse Location ("+Speed.getPositionString(e.ColumnIndex)+
				"): "+data[GUI.EditIndex].ToStringPosition(e.ColumnIndex);}
		private void gridMouseLeave(object sender, EventArgs e) {
			GUI.getGUI(this).StatusText = "";}
		//Grid key controls
		private void gridKeyDown(object sender, KeyEventArgs e) {if (!e.Control) {
			//RETURN updates position with current panel values, sets cursor to next
			if (e.KeyCode == Keys.Return) {
				// Stores the panel into the selected entry, repaints that cell, then advances with
				// wraparound: with ten speeds, column 9 goes to (9+1)%10 = 0, and the move fires
				// gridMove for the next entry.
				e.Handled = true; e.SuppressKeyPress = true;
				data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
				grid.SetCell(data[GUI.EditIndex].Selected, 0, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
				grid.CurrentCell = grid[(data[GUI.EditIndex].Selected+1)%Speed.Length, 0];
				((Control)sender).Focus();
				return;}
			//DELETE clears panel
			else if (e.KeyCode == Keys.Delete) {
				e.Handled = true; e.SuppressKeyPress = true;
				// Four zero bytes clear all four panel values.
				shockPanel.EditPanel = new byte[4];
				return;}}
		// Ctrl combinations and unhandled keys fall through to the page-wide shortcuts.
		keyDown(sender, e);}	//Calls generic keydown events
		#endregion

		//Keycontrols:
		private void numKeyDown(object sender, KeyEventArgs e) {if (!e.Control) {
			//RETURN updates position with current panel values, sets cursor to next
			if (e.KeyCode == Keys.Return) {
				// Same Return behavior as the grid, but triggered from the panel's numeric boxes.
				e.Handled = true; e.SuppressKeyPress = true;
				data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
				grid.SetCell(data[GUI.EditIndex].Selected, 0, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
				grid.CurrentCell = grid[(data[GUI.EditIndex].Selected+1)%Speed.Length, 0];
				((Control)sender).Focus();
				return;}}
		// Other keys from the panel get the page-wide shortcuts too.
		keyDown(sender, e);}	//Calls generic keydown events
		//Generic keydown events for tabpage
		private void keyDown(object sender, KeyEventArgs e) {if (!e.Control) {
			//E updates current entry with panel values
			if (e.KeyCode == Keys.E) {
				// Like Return, but without moving to the next cell.
				e.Handled = true; e.SuppressKeyPress = true;
				data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
				grid.SetCell(data[GUI.EditIndex].Selected, 0, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
				((Control)sender).Focus();}
			//C clears panel
			else if (e.KeyCode == Keys.C) {
				e.Handled = true; e.SuppressKeyPress = true;
				shockPanel.EditPanel = new byte[4];}
			//R loads current entry into panel
			else if (e.KeyCode == Keys.R) {
				e.Handled = true; e.SuppressKeyPress = true;
				shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;}
			//A clear all
			else if (e.KeyCode == Keys.A) {
				e.Handled = true; e.SuppressKeyPress = true;
				// Reuses the button's click path; click dispatches on the button's Text.
				click(butClearAll, new EventArgs());}
			//SPACE/W = write
			else if (e.KeyCode == Keys.Space || e.KeyCode == Keys.W) {
				e.Handled = true; e.SuppressKeyPress = true;
				click(butWrite, new EventArgs());}
			//SHIFT when focused on panel transfers focus to grid
			else if (e.KeyCode == Keys.ShiftKey) {
				e.Handled = true; e.SuppressKeyPress = true;
				// Plain Shift moves focus to the grid; Ctrl+Shift below moves it to the panel.
				grid.Focus();}}
		//CTRL+key commands
		else {
			//CTRL+E = LF select
			if (e.KeyCode == Keys.E) {
				e.Handled = true; e.SuppressKeyPress = true;
				// These Ctrl flags live in GUI and nothing here clears them; together they choose
				// which corners Ctrl+Up and Ctrl+Down change.
				GUI.DownE = true;}
			//CTRL+R = RF select
			else if (e.KeyCode == Keys.R) {
				e.Handled = true; e.SuppressKeyPress = true;
				GUI.DownR = true;}
			//CTRL+D = LR select
			else if (e.KeyCode == Keys.D) {
				e.Handled = true; e.SuppressKeyPress = true;
				GUI.DownD = true;}
			//CTRL+F = RR select
			else if (e.KeyCode == Keys.F) {
				e.Handled = true; e.SuppressKeyPress = true;
				GUI.DownF = true;}
			//CTRL+SHIFT focuses panel
			else if (e.KeyCode == Keys.ShiftKey) {
				e.Handled = true; e.SuppressKeyPress = true;
				shockPanel.Focus();}
			//CTRL+UP Increase f/r shockPanel
			else if (e.KeyCode == Keys.Up) {
				e.Handled = true; e.SuppressKeyPress = true;
				// Each flagged corner changes, so several can move in one key press.
				if (GUI.DownE) shockPanel.UpLF();
				if (GUI.DownR) shockPanel.UpRF();
				if (GUI.DownD) shockPanel.UpLR();
				if (GUI.DownF) shockPanel.UpRR();}
			//CTRL+DOWN Decrease f/r shockPanel
			else if (e.KeyCode == Keys.Down) {
				e.Handled = true; e.SuppressKeyPress = true;
				if (GUI.DownE) shockPanel.DownLF();
				if (GUI.DownR) shockPanel.DownRF();
				if (GUI.DownD) shockPanel.DownLR();
				if (GUI.DownF) shockPanel.DownRR();}
			//CTRL+LEFT/RIGHT are suppressed
			else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right) {
				// Swallowed so Ctrl+Left or Ctrl+Right does nothing on this page.
				e.Handled = true; e.SuppressKeyPress = true;}}}

		//Selecting a numeric control selects all text
		private void numEntry(object sender, EventArgs e) {
			// Only a zero value is selected, four characters covering "0.00", so typing replaces
			// it.
			if (((NumericUpDown)sender).Value == 0)
				((NumericUpDown)sender).Select(0,4);}

		//Resets or updates panel data
		private void click(object sender, EventArgs e) {
			// Grid panel buttons, the page buttons and the threshold group all land here; Name
			// "Threshold" separates the threshold Update and Reset from the panel's buttons with
			// the same Text.
			string s = ((Button)sender).Text;
			switch(s) {
				//Updates current entry with panel values
				case "Update":
					if (((Button)sender).Name.Equals("Threshold")) {
						data[GUI.EditIndex].Values.Threshold = ThresPanel;}
					else {
						data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
						grid.SetCell(data[GUI.EditIndex].Selected, 0, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));}
					break;
				//Loads current entry values to panel
				case "Reset":
					if (((Button)sender).Name.Equals("Threshold")) {
						ThresPanel = data[GUI.EditIndex].Values.Threshold;}
					else {shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;}
					break;
				//Clears panel
				case "Clear":
					shockPanel.EditPanel = new byte[4];
					break;
				//Clears all values. Prompt
				case "Clear All":
					if (MessageBox.Show("Are you sure you want to clear all entries?", "Clear",
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
						data[GUI.EditIndex] = new SpeedData();
						// Moves the grid away from column 0 before updateGrid reselects the first
						// cell.
						grid.CurrentCell = grid[9, 0];
						shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
						updateGrid();}
					break;
				//Fills all 0 data
				case "Fill Empty":
					if (MessageBox.Show("Are you sure you want to fill all zero values?", "Clear",
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
						data[GUI.EditIndex].fillEmpty();
						shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
						updateGrid();}
					break;
				//Initiates write process
				case "Write":
					// Modal dialog placed 100 pixels right of and below the page's left and top.
					new WritingDialog(data[GUI.EditIndex].Values) {
						StartPosition = FormStartPosition.Manual, Left=Left+100, Top=Top+100}.ShowDialog();
					break;
				//Initiates read process
				case "Read":
						DialogResult prompt = DialogResult.No;
						// Prompts only when the snapshot differs; Yes saves through the main form
						// and then reads, No reads, and Cancel stops.
						if(!isSaved()) {
							prompt = MessageBox.Show("Any unsaved changes will be lost.\nWould you like to save first?",
								"Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);}
						if (prompt == DialogResult.Cancel)
							break;
						if (prompt == DialogResult.Yes) {
							GUI.getGUI(this).saveMenuClick(new MenuItem("Save"), new EventArgs());
							prompt = DialogResult.No;}
						if (prompt == DialogResult.No) {
							// Returns early if the user aborted, leaving the data untouched.
							ReadingDialog read = new ReadingDialog(6) {
								StartPosition = FormStartPosition.Manual, Left=Left+100, Top=Top+100};
							read.ShowDialog();
							if (read.isAborted())
								break;
							string[] readData = read.getStringArray();
							// Drops the first string read and passes the rest, e.g. 11 strings
							// become 10, to overwriteValues.
							string[] fillData = new string[readData.Length-1];
							Array.Copy(readData, 1, fillData, 0, fillData.Length);
							this.data[GUI.EditIndex].overwriteValues(fillData);
							updateGrid();}
						break;
				//error
				default:
					// Reached by any button whose Text matches no case.
					MessageBox.Show("Unknown button clicked.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
			}
		}

		/// <summary>
		/// Passes the tab text "Speed" so the panel can find its settings.
		/// </summary>
		void TableSetChangeListener.tableSetChanged() {
			shockPanel.handleSettingChange(Text);}

		#region Initialize GUI
		protected override void Dispose( bool disposing ) {
			if( disposing && (components != null) )	components.Dispose();
			base.Dispose( disposing );}

		/// <summary>
		/// Text is set first because the ShockEditGroup constructor receives it; label x positions
		/// of 45+35*i line up with the 35-pixel columns that start at 38.
		/// </summary>
		private void InitializeComponent() {
			//TabPage basic data
			Text = "Speed";
			//GRID
			grid = new DataGridView();
			gridLabel = new Label[11];
			butUpdate = new Button();
			butReset = new Button();
			for (int i = 0; i < 11; i++)
				gridLabel[i] = new Label();
			//Contols
			butClearAll = new Button();
			butFill = new Button();
			butWrite = new Button();
			butRead = new Button();
			//shockPanel
			shockPanel = new ShockEditGroup(Text);
			//Threshold table
			gLimitGroup = new GroupBox();
			gLimitF = new Label();
			gLimitRe = new Label();
			gLimitRi = new Label();
			gLimitL = new Label();
			gLimitFnum = new NumericUpDown();
			gLimitRenum = new NumericUpDown();
			gLimitRinum = new NumericUpDown();
			gLimitLnum = new NumericUpDown();
			gLimitUpdate = new Button();
			gLimitReset = new Button();

			components = new System.ComponentModel.Container();

			//TabPage Controls
			Controls.Add(grid);
			Controls.Add(shockPanel);
			Controls.Add(butClearAll);
			Controls.Add(butFill);
			Controls.Add(butWrite);
			Controls.Add(butRead);
			Controls.AddRange(gridLabel);
			Controls.Add(gLimitGroup);
			Padding = new Padding(3);
			TabIndex = 1;
			UseVisualStyleBackColor = true;

			int h = GUI.Scale(35);

			//Grid columns
			for (int i = 0; i < 10; i++)
				grid.Columns.Add(new DataGridViewQuadColorBoxColumn());
			// Mono's grid fails when the current cell is on the row for new entries, so the row is a
			// real one.
			grid.AllowUserToAddRows = false;
			grid.Rows.Add();
			for (int i = 0; i < 10; i++) {
				grid.Columns[i].ReadOnly = true;
				grid.Columns[i].Width = h;
				grid.Columns[i].Resizable = DataGridViewTriState.False;}
			grid.Rows[0].Height = h;
			grid.Rows[0].Resizable = DataGridViewTriState.False;
			//Grid events
			grid.CellEnter += new DataGridViewCellEventHandler(gridMove);
			grid.KeyDown += new KeyEventHandler(gridKeyDown);
			grid.CellMouseMove += new DataGridViewCellMouseEventHandler(gridMouseHover);
			grid.CellMouseLeave += new DataGridViewCellEventHandler(gridMouseLeave);
			//grid data
			grid.Location = new Point(GUI.Scale(38), GUI.Scale(38));
			grid.Size = new Size(h*10 + GUI.Scale(2), h + GUI.Scale(2));
			grid.TabIndex = 0;
			grid.ColumnHeadersVisible = false;
			grid.RowHeadersVisible = false;
			grid.ScrollBars = ScrollBars.None;
			grid.MultiSelect = false;
			grid.CellBorderStyle = DataGridViewCellBorderStyle.None;
			grid.CurrentCell = grid[0,0];
			//Grid name labels
			for (int i = 0; i < 10; i++) {
				gridLabel[i].AutoSize = true;
				gridLabel[i].Location = new Point(GUI.Scale(45+35*i), GUI.Scale(20));}
			gridLabel[0].Text = "60";
			gridLabel[1].Text = "70";
			gridLabel[2].Text = "80";
			gridLabel[3].Text = "90";
			gridLabel[4].Text = "100";
			gridLabel[5].Text = "110";
			gridLabel[6].Text = "120";
			gridLabel[7].Text = "130";
			gridLabel[8].Text = "140";
			gridLabel[9].Text = "150";

			//shockPanel
			shockPanel.Location = new Point(GUI.Scale(450), GUI.Scale(10));
			shockPanel.TabIndex = 1;
			shockPanel.NumKeyDownEvent = new KeyEventHandler(numKeyDown);
			shockPanel.ButtonClickEvent = new EventHandler(click);

			//Misc buttons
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

			//Threshold table
			gLimitGroup.AutoSize = true;
			gLimitGroup.Location = new Point(GUI.Scale(30), GUI.Scale(100));
			gLimitGroup.Size = new Size(GUI.Scale(200), GUI.Scale(210));
			gLimitGroup.Text = "Speed G-Limit Threshold";
			gLimitGroup.TabIndex = 1;
			gLimitGroup.Controls.Add(gLimitF);
			gLimitGroup.Controls.Add(gLimitRe);
			gLimitGroup.Controls.Add(gLimitRi);
			gLimitGroup.Controls.Add(gLimitL);
			gLimitGroup.Controls.Add(gLimitLnum);
			gLimitGroup.Controls.Add(gLimitRinum);
			gLimitGroup.Controls.Add(gLimitRenum);
			gLimitGroup.Controls.Add(gLimitFnum);
			gLimitGroup.Controls.Add(gLimitUpdate);
			gLimitGroup.Controls.Add(gLimitReset);
			gLimitF.AutoSize = true;
			gLimitF.Location = new Point(GUI.Scale(70), GUI.Scale(30));
			gLimitF.Text = "Front:";
			gLimitRe.AutoSize = true;
			gLimitRe.Location = new Point(GUI.Scale(70), GUI.Scale(110));
			gLimitRe.Text = "Rear:";
			gLimitRi.AutoSize = true;
			gLimitRi.Location = new Point(GUI.Scale(130), GUI.Scale(70));
			gLimitRi.Text = "Right:";
			gLimitL.AutoSize = true;
			gLimitL.Location = new Point(GUI.Scale(10), GUI.Scale(70));
			gLimitL.Text = "Left:";
			gLimitFnum.Location = new Point(GUI.Scale(70), GUI.Scale(50));
			gLimitFnum.Size = new Size(GUI.Scale(50), GUI.Scale(20));
			gLimitFnum.DecimalPlaces = 2;
			gLimitFnum.Increment = .01M;
			gLimitFnum.TabIndex = 0;
			gLimitFnum.Maximum = 1;
			gLimitFnum.Click += new EventHandler(numEntry);
			gLimitFnum.Enter += new EventHandler(numEntry);
			gLimitRenum.Location = new Point(GUI.Scale(70), GUI.Scale(130));
			gLimitRenum.Size = new Size(GUI.Scale(50), GUI.Scale(20));
			gLimitRenum.DecimalPlaces = 2;
			gLimitRenum.Increment = .01M;
			gLimitRenum.TabIndex = 3;
			gLimitRenum.Maximum = 1;
			gLimitRenum.Click += new EventHandler(numEntry);
			gLimitRenum.Enter += new EventHandler(numEntry);
			gLimitRinum.Location = new Point(GUI.Scale(130), GUI.Scale(90));
			gLimitRinum.Size = new Size(GUI.Scale(50), GUI.Scale(20));
			gLimitRinum.DecimalPlaces = 2;
			gLimitRinum.Increment = .01M;
			gLimitRinum.TabIndex = 1;
			gLimitRinum.Maximum = 1;
			gLimitRinum.Click += new EventHandler(numEntry);
			gLimitRinum.Enter += new EventHandler(numEntry);
			gLimitLnum.Location = new Point(GUI.Scale(10), GUI.Scale(90));
			gLimitLnum.Size = new Size(GUI.Scale(50), GUI.Scale(20));
			gLimitLnum.DecimalPlaces = 2;
			gLimitLnum.Increment = .01M;
			gLimitLnum.TabIndex = 2;
			gLimitLnum.Maximum = 1;
			gLimitLnum.Click += new EventHandler(numEntry);
			gLimitLnum.Enter += new EventHandler(numEntry);
			gLimitReset.Location = new Point(GUI.Scale(110), GUI.Scale(170));
			gLimitReset.AutoSize = true;
			gLimitReset.Text = "Reset";
			gLimitReset.Name = "Threshold";
			gLimitReset.TabIndex = 4;
			gLimitReset.Click += new EventHandler(click);
			gLimitUpdate.Location = new Point(GUI.Scale(10), GUI.Scale(170));
			gLimitUpdate.AutoSize = true;
			gLimitUpdate.Text = "Update";
			gLimitUpdate.Name = "Threshold";
			gLimitUpdate.TabIndex = 5;
			gLimitUpdate.Click += new EventHandler(click);}
        #endregion
    }
}
