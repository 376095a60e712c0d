/*
 * A WinForms tab page for editing three acceleration data sets. GUI.EditIndex picks which set is
 * shown as a ten-row grid of four-value colour cells, alongside threshold fields for timer, TPS
 * rate and speed. Entering a grid row loads that cell into shockPanel. Return, E or Update copies
 * the panel back into the data and redraws only that cell. One keyboard handler is wired to most
 * child controls, so letter shortcuts and Ctrl+arrow corner adjustments work from anywhere on the
 * page. The page registers with the vehicle and table-set managers so it can relabel rows and
 * refresh the edit panel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PelveFen;

/*
 * TabPage used for editing acceleration shock maps.
 */

public class AccelTabPage : TabPage, VehicleChangeListener, TableSetChangeListener {

  /// <summary>
  /// Shared manager singletons; the constructor subscribes this page to both of them.
  /// </summary>
  private VehicleChoiceManager vehMgr = VehicleChoiceManager.getInstance();
  private TableSetChangeMgr tableMgr = TableSetChangeMgr.getInstance();

  /// <summary>
  /// Snapshot of ToStringSaveData for the current set, taken in the constructor; isSaved compares
  /// it with a fresh string before a Read.
  /// </summary>
  private string lastSave;

  /* Controls for editing. */
  public AccelData[] data;

  private System.ComponentModel.IContainer components;
  public DataGridView grid;

  /// <summary>
  /// Eleven labels: ten name the grid rows, and the last one sits under the grid.
  /// </summary>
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
  /// <summary>
  /// Holds the four values being edited; nothing reaches the data until a commit (Return, E or
  /// Update) copies EditPanel back.
  /// </summary>
  private ShockEditGroup shockPanel;

  public AccelTabPage() {
    // There is one AccelData per edit index, and every handler reads and writes
    // data[GUI.EditIndex].
    data = new AccelData[3];
    for (int i = 0; i < 3; i++) {
      data[i] = new AccelData();
    }

    updateSave();
    InitializeComponent();

    // This must run after InitializeComponent, because it walks the child controls that method
    // creates.
    setKeyDown(this);
    vehMgr.addVehicleChangeListener(this);
    tableMgr.addTableSetChangeListener(this);
  }

  /// <summary>
  /// Attaches keyDown recursively. DataGridView and NumericUpDown controls, and anything inside
  /// them, are skipped. The grid instead gets gridKeyDown, which falls back to keyDown, so letters
  /// typed into a number box are not taken as shortcuts.
  /// </summary>
  private void setKeyDown(Control control) {
    control.KeyDown += new KeyEventHandler(keyDown);
    foreach (Control c in control.Controls) {
      if ((c is DataGridView) || (c is NumericUpDown)) {
        continue;
      }
      setKeyDown(c);
    }
  }

  /* Coloration updated whenever grid is switched. */
  public void updateGrid() {
    // Rebuilds every cell from the stored values, then copies the thresholds into the number
    // boxes.
    for (int i = 0; i < Accel.Length; i++) {
      grid.SetCell(0, i, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].Values[i]));
      grid[0, i].Style.BackColor =Color.LightGray;
    }

    decayNum.Value = data[GUI.EditIndex].Values.Decay;
    pressureNum.Value = data[GUI.EditIndex].Values.Pressure;
    speedNum.Value = data[GUI.EditIndex].Values.Speed;

    // Setting CurrentCell to the cell it already holds raises no CellEnter. Hopping to row 1 and
    // back to row 0 forces gridMove to reload shockPanel from row 0.
    grid.CurrentCell = grid[0, 1];
    grid.CurrentCell = grid[0, 0];
  }

  private string currentSave() {
    return data[GUI.EditIndex].ToStringSaveData();
  }

  private void updateSave() {
    lastSave = currentSave();
  }

  private bool isSaved() {
    return lastSave.Equals(currentSave());
  }

  /* Move in grid event, updates shock editing panel. */
  private void gridMove(object sender, DataGridViewCellEventArgs e) {
    // Selected must be set first, because CurrentData reads the row it points to.
    data[GUI.EditIndex].Selected = e.RowIndex;
    shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
    shockPanel.PositionText = "Cell: " + getCellLabel(e.RowIndex);
  }

  /* Mouse hover over grid event, updates status bar text. */
  private void gridMouseHover(object sender, DataGridViewCellMouseEventArgs e) {
    // Built from the row label and the data's own text for that row.
    GUI.getGUI(this).StatusText = "Mouse Location (" + getCellLabel(e.RowIndex) + "): " +
      data[GUI.EditIndex].ToStringPosition(e.RowIndex);
  }

  private string getCellLabel(int index) {
    return gridLabel[index].Text.Trim();
  }

  /* Mouse no longer hovering over grid event, clears status bar text. */
  private void gridMouseLeave(object sender, EventArgs e) {
    GUI.getGUI(this).StatusText = "";
  }

  /* When return is typed over the grid then update data. */
  private void gridKeyDown(object sender, KeyEventArgs e) {
    // With Control not held, Return commits the panel and advances the current cell, wrapping
    // around: with Selected 9 and Accel.Length 10, (9 + 1) % 10 moves to row 0. Delete clears only
    // the panel, not the stored cell. Every other key goes to keyDown.
    if (!e.Control) {
      if (e.KeyCode == Keys.Return) {
        e.Handled = true;
        e.SuppressKeyPress = true;

        data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
        grid.SetCell(0, data[GUI.EditIndex].Selected, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
        grid[0, data[GUI.EditIndex].Selected].Style.BackColor = Color.LightGray;
        grid.CurrentCell = grid[0, (data[GUI.EditIndex].Selected + 1) % Accel.Length];
        ((Control)sender).Focus();

        return;
      } else if (e.KeyCode == Keys.Delete) {
        e.Handled = true;
        e.SuppressKeyPress = true;
        shockPanel.EditPanel = new byte[4];
        return;
      }
    }

    keyDown(sender, e);
  }

  /* Enter in one of fields updates too */
  private void numKeyDown(object sender, KeyEventArgs e) {
    // Return in one of shockPanel's number fields does the same commit-and-advance as Return on
    // the grid.
    if (!e.Control && (e.KeyCode == Keys.Return)) {
      e.Handled = true;
      e.SuppressKeyPress = true;

      data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
      grid.SetCell(0, data[GUI.EditIndex].Selected, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
      grid[0, data[GUI.EditIndex].Selected].Style.BackColor = Color.LightGray;
      grid.CurrentCell = grid[0, (data[GUI.EditIndex].Selected + 1) % Accel.Length];
      ((Control)sender).Focus();
      return;
    }

    keyDown(sender, e);
  }

  /// <summary>
  /// Without Ctrl: E commits without moving, C zeroes the panel, R reloads the stored cell, A and
  /// Space/W act as the Clear All and Write buttons, and Shift focuses the grid. With Ctrl: E, R, D
  /// and F set GUI flags, and Up/Down then step each corner whose flag is set. Left and Right are
  /// swallowed.
  /// </summary>
  private void keyDown(object sender, KeyEventArgs e) {
    if (!e.Control) {
      switch (e.KeyCode) {
        case Keys.E:
          e.Handled = true;
          e.SuppressKeyPress = true;

          data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
          grid.SetCell(0, data[GUI.EditIndex].Selected, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
          grid[0, data[GUI.EditIndex].Selected].Style.BackColor = Color.LightGray;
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
        // Shift alone moves focus to the grid, and Ctrl+Shift moves it to shockPanel, so focus can
        // be switched from the keyboard.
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
        case Keys.Right:
          e.Handled = true;
          e.SuppressKeyPress = true;
          break;
      }
    }
  }

  /* Highlight number entry. */
  private void numEntry(object sender, EventArgs e) {
    // Matches on the box's Name. When the value sits at the minimum of 1, the digit is selected so
    // that typing replaces it instead of appending to it.
    switch (((NumericUpDown)sender).Name) {
      case "Decay":
        if (decayNum.Value == 1) {
          decayNum.Select(0,1);
        }
        break;
      case "TPS Rate":
        if (pressureNum.Value == 1) {
          pressureNum.Select(0,1);
        }
        break;
      case "Speed":
        if (speedNum.Value == 1) {
          speedNum.Select(0,1);
        }
        break;
    }
  }

  /* Shock numberic entry buttons. */
  private void click(object sender, EventArgs e) {
    // Buttons are told apart by Text. The threshold group's Update and Reset carry the Name
    // "Threshold", which separates them from shockPanel's buttons with the same text that arrive
    // through ButtonClickEvent.
    switch (((Button)sender).Text) {
      case "Update":
        if (((Button)sender).Name.Equals("Threshold")) {
          // The casts cannot overflow: the Maximum values are 10000 for decay (ushort) and 255 for
          // pressure and speed (byte).
          data[GUI.EditIndex].Values.Decay = (ushort)decayNum.Value;
          data[GUI.EditIndex].Values.Pressure = (byte)pressureNum.Value;
          data[GUI.EditIndex].Values.Speed = (byte)speedNum.Value;
        } else {
          data[GUI.EditIndex].CurrentData = shockPanel.EditPanel;
          grid.SetCell(0, data[GUI.EditIndex].Selected, new DataGridViewQuadColorBoxCell(data[GUI.EditIndex].CurrentData));
          grid[0, data[GUI.EditIndex].Selected].Style.BackColor = Color.LightGray;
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
        if (MessageBox.Show("Are you sure you want to clear all entries?", "Clear",
            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
          // Replaces the whole set with a new AccelData, then reloads both the panel and the grid
          // from it.
          data[GUI.EditIndex] = new AccelData();
          grid.CurrentCell = grid[0, 9];
          shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
          updateGrid();
        }
        break;
      case "Fill Empty":
        if (MessageBox.Show("Are you sure you want to fill all zero values?", "Clear",
            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
          data[GUI.EditIndex].fillEmpty();
          shockPanel.EditPanel = data[GUI.EditIndex].CurrentData;
          updateGrid();
        }
        break;
      case "Write":
        // Receives the current set's Values.
        WritingDialog dialog = new WritingDialog(data[GUI.EditIndex].Values);
        dialog.StartPosition = FormStartPosition.Manual;
        dialog.Left = Left + 100;
        dialog.Top = Top + 100;
        dialog.ShowDialog();
        break;
      case "Read":
        // Starts at No so that an already-saved set goes straight to reading. Cancel stops here.
        // Yes runs the main Save menu handler first and is then treated as No.
        DialogResult result = DialogResult.No;
        if (!isSaved()) {
          result = MessageBox.Show("Any unsaved changes will be lost.\n" +
            "Would you like to save first?", "Unsaved Changes",
            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
        }

        if (result == DialogResult.Cancel) {
          break;
        }

        if (result == DialogResult.Yes) {
          GUI.getGUI(this).saveMenuClick(new MenuItem("Save"), new EventArgs());
          result = DialogResult.No;
        }

        if (result == DialogResult.No) {
          ReadingDialog reading = new ReadingDialog(5);
          reading.StartPosition = FormStartPosition.Manual;
          reading.Left = Left + 100;
          reading.Top = Top + 100;
          reading.ShowDialog();

          // An aborted read leaves the data untouched. Otherwise the returned lines overwrite the
          // current set and the grid is redrawn.
          if (!reading.isAborted()) {
            string[] readData = reading.getStringArray();
            string[] fillData = new string[readData.Length - 1]; //ignore address line
            Array.Copy(readData, 1, fillData, 0, fillData.Length);
            data[GUI.EditIndex].overwriteValues(fillData);
            updateGrid();
          }
        }
        break;
      default:
        MessageBox.Show("Unknown button clicked.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        break;
    }
  }

  /* When vehicle type is changed, update accordingly. */
  private void handleVehicleType() {
    // Sets one label per string returned, so row names follow the vehicle. labels[0] is also read,
    // so at least one label is required.
    string[] labels = vehMgr.getAccelLabels();
    for (int i=0; i<labels.Length; i++) {
      gridLabel[i].Text = labels[i];
    }

    shockPanel.PositionText = "Cell: " + labels[0].Trim();
  }

  /* Vehicle change event */
  public void vehicleChanged() {
    handleVehicleType();
  }

  /** TableSetChangeMgr event */
  void TableSetChangeListener.tableSetChanged() {
    // Passes this tab's Text ("Accel"), the same value shockPanel was built with.
    shockPanel.handleSettingChange(this.Text);
  }

  /// <summary>
  /// Disposes the component container, then lets the TabPage dispose its child controls.
  /// </summary>
  protected override void Dispose( bool disposing ) {
    if (disposing && (components != null)) {
      components.Dispose();
    }

    base.Dispose( disposing );
  }
  
  /// <summary>
  /// Creates every control before any is configured. handleVehicleType runs partway through, so
  /// gridLabel and shockPanel must already exist when it does. The grid is one read-only column of
  /// ten fixed 35-pixel rows. The ten row labels stand 35 pixels apart beside it, and the eleventh,
  /// "Rear", sits below it. The number boxes' Minimum and Maximum set the ranges that click relies
  /// on when casting. All sizes and positions pass through GUI.Scale.
  /// </summary>
  private void InitializeComponent() {
    // 
    // this
    // 

    Text = "Accel";

    // 
    // grid
    // 

    grid = new DataGridView();

    // 
    // thresGroup
    // 

    thresGroup = new GroupBox();
    decayNum = new NumericUpDown();
    decayLabel = new Label();
    pressureNum = new NumericUpDown();
    pressureLabel = new Label();
    speedNum = new NumericUpDown();
    speedLabel = new Label();
    butUpdate = new Button();
    butReset = new Button();

    // 
    // gridLabel
    // 

    gridLabel = new Label[11];
    for (int i = 0; i < 11; i++) {
      gridLabel[i] = new Label();
    }

    // 
    // butClearAll
    // 

    butClearAll = new Button();

    // 
    // butFill
    // 

    butFill = new Button();

    // 
    // butWrite
    // 

    butWrite = new Button();

    // 
    // butRead
    // 

    butRead = new Button();

    // 
    // shockPanel
    // 

    shockPanel = new ShockEditGroup(Text);

    // 
    // components
    // 
    components = new System.ComponentModel.Container();

    // 
    // this
    // 

    Controls.Add(grid);
    Controls.Add(thresGroup);
    Controls.Add(shockPanel);
    Controls.Add(butClearAll);
    Controls.Add(butFill);
    Controls.Add(butWrite);
    Controls.Add(butRead);

    Padding = new Padding(3);
    UseVisualStyleBackColor = true;

    // 
    // grid
    // 

    grid.Columns.Add(new DataGridViewQuadColorBoxColumn());
    // Mono's grid fails when the current cell is on the row for new entries, so the last row is
    // a real one.
    grid.AllowUserToAddRows = false;
    for (int i = 0; i < 10; i++) {
      grid.Rows.Add();
    }

    grid.Columns[0].ReadOnly = true;
    grid.Columns[0].Width = GUI.Scale(35);
    grid.Columns[0].Resizable = DataGridViewTriState.False;

    foreach (DataGridViewRow r in grid.Rows) {
      r.Height = GUI.Scale(35);
      r.Resizable = DataGridViewTriState.False;
      r.Cells[0].Style.BackColor = Color.LightGray;
    }

    grid.Size = new Size(GUI.Scale(37), GUI.Scale(352));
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

    foreach (Label l in gridLabel) {
      l.AutoSize = true;
      Controls.Add(l);
    }

    handleVehicleType();
    gridLabel[10].Text = "Rear";

    for (int i = 0; i < 10; i++) {
      gridLabel[i].Location = new Point(GUI.Scale(30), GUI.Scale(50 + 35 * i));
    }
    gridLabel[10].Location = new Point(GUI.Scale(111), GUI.Scale(395));

    // 
    // thresGroup
    // 

    thresGroup.Text = "Threshold";
    thresGroup.TabIndex = 1;
    thresGroup.Location = new Point(GUI.Scale(238), GUI.Scale(76));
    thresGroup.Size = new Size(GUI.Scale(92), GUI.Scale(262));

    thresGroup.Controls.Add(decayNum);
    thresGroup.Controls.Add(decayLabel);
    thresGroup.Controls.Add(pressureNum);
    thresGroup.Controls.Add(pressureLabel);
    thresGroup.Controls.Add(speedNum);
    thresGroup.Controls.Add(speedLabel);
    thresGroup.Controls.Add(butUpdate);
    thresGroup.Controls.Add(butReset);

    decayLabel.Text = "Timer:";
    decayLabel.Location = new Point(GUI.Scale(8), GUI.Scale(22));
    decayLabel.AutoSize = true;

    decayNum.Location = new Point(GUI.Scale(12), GUI.Scale(42));
    decayNum.Size = new Size(GUI.Scale(65), GUI.Scale(20));
    decayNum.Minimum = 1;
    decayNum.Maximum = 10000;
    decayNum.TabIndex = 0;
    decayNum.Name = "Decay";
    decayNum.Click += new EventHandler(numEntry);
    decayNum.Enter += new EventHandler(numEntry);

    pressureLabel.Text = "TPS Rate:";
    pressureLabel.Location = new Point(GUI.Scale(8), GUI.Scale(82));
    pressureLabel.AutoSize = true;

    pressureNum.Location = new Point(GUI.Scale(12), GUI.Scale(102));
    pressureNum.Size = new Size(GUI.Scale(65), GUI.Scale(20));
    pressureNum.Minimum = 1;
    pressureNum.Maximum = 255;
    pressureNum.TabIndex = 1;
    pressureNum.Name = "TPS Rate";
    pressureNum.Click += new EventHandler(numEntry);
    pressureNum.Enter += new EventHandler(numEntry);

    speedLabel.Text = "Speed:";
    speedLabel.Location = new Point(GUI.Scale(8), GUI.Scale(142));
    speedLabel.AutoSize = true;

    speedNum.Location = new Point(GUI.Scale(12), GUI.Scale(162));
    speedNum.Size = new Size(GUI.Scale(65), GUI.Scale(20));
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
    // shockPanel
    // 

    shockPanel.Location = new Point(GUI.Scale(450), GUI.Scale(10));
    shockPanel.TabIndex = 1;
    shockPanel.NumKeyDownEvent = new KeyEventHandler(numKeyDown);
    shockPanel.ButtonClickEvent = new EventHandler(click);

    // 
    // butClearAll
    // 

    butClearAll.Location = new Point(GUI.Scale(460), GUI.Scale(300));
    butClearAll.AutoSize = true;
    butClearAll.Text = "Clear All";
    butClearAll.TabIndex = 2;
    butClearAll.Click += new EventHandler(click);

    // 
    // butFill
    // 

    butFill.Location = new Point(GUI.Scale(560), GUI.Scale(300));
    butFill.AutoSize = true;
    butFill.Text = "Fill Empty";
    butFill.TabIndex = 2;
    butFill.Click += new EventHandler(click);

    // 
    // butWrite
    // 

    butWrite.Location = new Point(GUI.Scale(460), GUI.Scale(340));
    butWrite.AutoSize = true;
    butWrite.Text = "Write";
    butWrite.TabIndex = 3;
    butWrite.Click += new EventHandler(click);

    // 
    // butRead
    // 

    butRead.Location = new Point(GUI.Scale(560), GUI.Scale(340));
    butRead.AutoSize = true;
    butRead.Text = "Read";
    butRead.TabIndex = 4;
    butRead.Click += new EventHandler(click);
  }
}
