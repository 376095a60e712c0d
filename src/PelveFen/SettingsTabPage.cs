/*
 * Builds a settings tab with two radio groups and two buttons. One group picks the table set that
 * is shown and edited, the other picks the set written to the device, and the buttons write the
 * edited set's tables to the controller or read a controller dump back into them. A choice in
 * either group updates GUI.EditIndex or GUI.DeviceIndex. When the active vehicle has a driveline,
 * the third set is kept selected in both groups together, and handlingRadioSelection stops the two
 * handlers from re-entering each other. A vehicle change resets both groups to set 0 and relabels
 * or hides radios from the manager's table-set names. Reading cuts the dialog's string array into
 * consecutive marker-bounded slices and hands each one, in fixed order, to one tab's data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace PelveFen;

/// <summary>
/// Registers itself as a vehicle change listener so vehicleChanged can refresh the radio labels and
/// selection.
/// </summary>
public class SettingsTabPage : TabPage, VehicleChangeListener{
    private VehicleChoiceManager vehMgr = VehicleChoiceManager.getInstance();
    /// <summary>
    /// Set while one handler programmatically checks a radio in the other group, so the
    /// CheckedChanged that this raises does not mirror the change straight back.
    /// </summary>
    private bool handlingRadioSelection = false;

    private System.ComponentModel.IContainer components;

    private GroupBox groupEdit, groupDevice;

    /// <summary>
    /// Both arrays are indexed by table set, and each radio's TabIndex equals its array index,
    /// which the handlers use as the set number.
    /// </summary>
    private RadioButton[] radioEdit, radioDevice;
    private Button butRead, butWrite;
    private TravelCalGroup groupTravelCal;
    private TravelTotalGroup groupTravelTotal;
    public GOutGroup gOutGroup;

    /// <summary>
    /// InitializeComponent must run before registering, because vehicleChanged indexes radioEdit
    /// and radioDevice, which are only allocated there.
    /// </summary>
    public SettingsTabPage() {
        InitializeComponent();
        vehMgr.addVehicleChangeListener(this);
    }

    /// <summary>
    /// Reads one character per call until the buffer holds at least two asterisks per expected
    /// message, giving up after 5000 reads. It returns the text between each pair of asterisks:
    /// "*A**B*" splits into "", "A", "", "B", "" and the odd indices give A and B.
    /// </summary>
    private string[] getMessage(int messageCount){
        string message = "";
        int errorCount = 0;
        while((message += SerialComm.ReadIn(1)).Count(x => x == '*') < 2 * messageCount){
            if(++errorCount > 5000) {
                throw new Exception("Retrieving device data timed out.");
            }
        }
        return message.Split('*').Where((x, index) => index % 2 == 1).ToArray();
    }


    private void checkedEditChanged(object sender, EventArgs e){
        // CheckedChanged also fires on the radio being unchecked, so only the newly checked one is
        // handled.
        if((sender as RadioButton).Checked){
            // TabIndex was set to the radio's array position in InitializeComponent, so it doubles
            // as the table set number.
            int tableSetIndex = (sender as RadioButton).TabIndex;
            GUI.EditIndex = tableSetIndex;
            switch (tableSetIndex){
                case (int)TableSetEnum.FIRST:
            		GUI.getGUI(this).BackColor = Color.Yellow;
                    break;
                case (int)TableSetEnum.SECOND:
            		GUI.getGUI(this).BackColor = Color.Red;
                    break;
                case (int)TableSetEnum.THIRD:
            		GUI.getGUI(this).BackColor = Color.Blue;
                    break;
                // An index outside the three named sets falls back to set 0 with the first set's
                // colour.
                default:
                    GUI.EditIndex = 0;
                    GUI.getGUI(this).BackColor = Color.Yellow;
                    break;
            }
			TableSetChangeMgr.getInstance().setCurrentTableSet((TableSetEnum)tableSetIndex);

			GUI gui = GUI.getGUI(this);
			// Keeps the title up to the last separator plus three characters from its start, then
			// appends the selected set's name. If the separator is absent, LastIndexOf gives -1
			// and only the first two characters survive.
			gui.Text = gui.Text.Substring(0, gui.Text.LastIndexOf(ApplicationConstants.TITLE_SEPARATOR) + 3) + vehMgr.getTableSetNames()[tableSetIndex];
			gui.updateAllGrid();

            // Only the user-driven change syncs the device group; the change this block itself
            // triggers sees the flag set and stops here.
            if(!handlingRadioSelection && vehMgr.getActiveVehicleHasDriveline()) {
                try {
                    handlingRadioSelection = true;
                    int sel = 0;
                    // If no device radio is checked, sel stays 0.
                    for(int i = 0; i < radioDevice.Count<RadioButton>(); ++i) {
                        if(radioDevice[i].Checked) {
                            sel = i;
                            break;
                        }
                    }
                    // Example: picking edit set THIRD while the device group is on FIRST moves the
                    // device group to THIRD. Picking SECOND while the device group is on THIRD
                    // moves it to SECOND. Picking SECOND while it is on FIRST leaves it alone.
                    if ((int)TableSetEnum.THIRD == tableSetIndex) {
                        if ((int)TableSetEnum.THIRD != sel) {
                            radioDevice[(int)TableSetEnum.THIRD].Checked = true;
                        }
                    }
                    else {
                        if ((int)TableSetEnum.THIRD == sel) {
                            radioDevice[tableSetIndex].Checked = true;
                        }
                    }
                }
                finally {
                    // Cleared in finally so a throwing Checked assignment cannot leave both
                    // handlers permanently skipping the sync.
                    handlingRadioSelection = false;
                }
            }
		}
    }

    private void checkedDeviceChanged(object sender, EventArgs e) {
        if((sender as RadioButton).Checked) {
            int deviceIndex = (sender as RadioButton).TabIndex;
            GUI.DeviceIndex = deviceIndex;
            // Mirrors checkedEditChanged with the roles swapped, keeping the third set linked
            // between both groups.
            if(!handlingRadioSelection && vehMgr.getActiveVehicleHasDriveline()) {
                try {
                    handlingRadioSelection = true;
                    int sel = 0;
                    for(int i = 0; i < radioEdit.Count<RadioButton>(); ++i) {
                        if(radioEdit[i].Checked) {
                            sel = i;
                            break;
                        }
                    }
                    if((int)TableSetEnum.THIRD == deviceIndex) {
                        if((int)TableSetEnum.THIRD != sel) {
                            radioEdit[(int)TableSetEnum.THIRD].Checked = true;
                        }
                    }
                    else {
                        if((int)TableSetEnum.THIRD == sel) {
                            radioEdit[deviceIndex].Checked = true;
                        }
                    }
                }
                finally {
                    handlingRadioSelection = false;
                }
            }
        }
    }

    private void buttonClick(object sender, EventArgs e){
        // Dispatches on the button caption, so changing either button's Text in
        // InitializeComponent without changing these labels disconnects it.
        switch(((Control)sender).Text) {
            case "Write to Controller":
                // Passes each tab's table values for the set being edited, plus the gOut values,
                // which have no per-set index.
                new WritingDialog(GUI.getGUI(this).gforceTab.data[GUI.EditIndex].Values, GUI.getGUI(this).brakeTab.data[GUI.EditIndex].Values, GUI.getGUI(this).accelTab.data[GUI.EditIndex].Values, GUI.getGUI(this).speedTab.data[GUI.EditIndex].Values, GUI.getGUI(this).steerTab.data[GUI.EditIndex].Values, GUI.getGUI(this).calTab.data[GUI.EditIndex].Values, GUI.getGUI(this).velTab.data[GUI.EditIndex].Values, GUI.getGUI(this).velTab.travelGroup.data[GUI.EditIndex].Values, gOutGroup.data.Values) {
                    StartPosition = FormStartPosition.Manual,
                    Left = Left + 100,
                    Top = Top + 100
                }.ShowDialog();
                break;
            case "Read from Controller": {
                var readDialog = new ReadingDialog(-2) {
                    StartPosition = FormStartPosition.Manual,
                    Left = Left + 100,
                    Top = Top + 100
                };
                readDialog.ShowDialog();
                // An aborted read returns before any table is touched.
                if(readDialog.isAborted()) {
                    return;
                }
                // Element 0 of the dialog's array is skipped; parsing starts at index 1.
                int i = 1;
                // read in travel angle calibration
                var messageList = readDialog.getStringArray();
                // Each slice runs from i up to, but not including, the next expected marker,
                // searched from i + 1 so a marker sitting at i is not found again. Example: with i
                // = 5 and "P2" at 9, the slice covers indices 5 to 8. If a marker is missing,
                // IndexOf gives -1, the length is negative and the array construction throws.
                var workStrings = new string[System.Array.IndexOf(messageList, "P1", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                // The leading argument picks which of the four calibration slices, 0 to 3, this
                // data replaces in calTab.
                GUI.getGUI(this).calTab.data[GUI.EditIndex].overwriteValues(0, workStrings);
                // Advancing by the slice length puts i on the marker just found, so every later
                // slice starts with its own marker, and the markers must arrive in exactly this
                // order.
                i += workStrings.Length;

                // read in longAcc calibration
                workStrings = new string[System.Array.IndexOf(messageList, "P2", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).calTab.data[GUI.EditIndex].overwriteValues(1, workStrings);
                i += workStrings.Length;

                // read in corner long acc calibration
                workStrings = new string[System.Array.IndexOf(messageList, "P3", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).calTab.data[GUI.EditIndex].overwriteValues(2, workStrings);
                i += workStrings.Length;

                // read in lateral acc calibration
                workStrings = new string[System.Array.IndexOf(messageList, "P4", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).calTab.data[GUI.EditIndex].overwriteValues(3, workStrings);
                i += workStrings.Length;

                // read in Braking
                workStrings = new string[System.Array.IndexOf(messageList, "P5", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                // Brake, traction, speed, steering and G-force data each take a whole slice with
                // no slice number.
                GUI.getGUI(this).brakeTab.data[GUI.EditIndex].overwriteValues(workStrings);
                i += workStrings.Length;

                // read in Traction
                workStrings = new string[System.Array.IndexOf(messageList, "P6", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).accelTab.data[GUI.EditIndex].overwriteValues(workStrings);
                i += workStrings.Length;

                // read in Speed
                workStrings = new string[System.Array.IndexOf(messageList, "P7", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).speedTab.data[GUI.EditIndex].overwriteValues(workStrings);
                i += workStrings.Length;

                // read in Steering
                workStrings = new string[System.Array.IndexOf(messageList, "P8", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).steerTab.data[GUI.EditIndex].overwriteValues(workStrings);
                i += workStrings.Length;

                // read in G-Force
                workStrings = new string[System.Array.IndexOf(messageList, "PE", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).gforceTab.data[GUI.EditIndex].overwriteValues(workStrings);
                i += workStrings.Length;

                // read in speed lookup RPM axis
                workStrings = new string[System.Array.IndexOf(messageList, "PF", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).velTab.data[GUI.EditIndex].overwriteValues(0, workStrings);
                i += workStrings.Length;

                // read in speed lookup angle axis
                workStrings = new string[System.Array.IndexOf(messageList, "PG", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).velTab.data[GUI.EditIndex].overwriteValues(1, workStrings);
                i += workStrings.Length;

                // read in speed lookup target speed
                workStrings = new string[System.Array.IndexOf(messageList, "PH", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).velTab.data[GUI.EditIndex].overwriteValues(2, workStrings);
                i += workStrings.Length;

                // read in speed lookup RPM scale factor
                workStrings = new string[System.Array.IndexOf(messageList, "PI", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).velTab.data[GUI.EditIndex].overwriteValues(3, workStrings);
                i += workStrings.Length;

                // read in travel APPS trim lookup(PadDeg Axis)
                workStrings = new string[System.Array.IndexOf(messageList, "PJ", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                // The four travel trim slices fill travelGroup data 0 to 3, following the same
                // pattern as the velocity lookup slices above.
                GUI.getGUI(this).velTab.travelGroup.data[GUI.EditIndex].overwriteValues(0, workStrings);
                i += workStrings.Length;

                // read in travel BPPS trim lookup(PadDeg Axis)
                workStrings = new string[System.Array.IndexOf(messageList, "PK", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).velTab.travelGroup.data[GUI.EditIndex].overwriteValues(1, workStrings);
                i += workStrings.Length;

                // read in travel AppsTrim trim lookup(Apps Axis)
                workStrings = new string[System.Array.IndexOf(messageList, "PL", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).velTab.travelGroup.data[GUI.EditIndex].overwriteValues(2, workStrings);
                i += workStrings.Length;

                // read in travel BppsTrim trim lookup(Bpps Axis)
                workStrings = new string[System.Array.IndexOf(messageList, "PN", i + 1) - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                GUI.getGUI(this).velTab.travelGroup.data[GUI.EditIndex].overwriteValues(3, workStrings);
                i += workStrings.Length;

                // read in gOut
                workStrings = new string[messageList.Length - i];
                Array.Copy(messageList, i, workStrings, 0, workStrings.Length);
                gOutGroup.data.overwriteValues(workStrings);
                gOutGroup.updateGrid();
                // gOutGroup is refreshed on its own first, then every tab's grid is redrawn with
                // the newly read values.
                GUI.getGUI(this).updateAllGrid();
                break;
            }
        }
    }

    #region {Events}
    public void vehicleChanged() {
        // A set 0 that is already checked fires no CheckedChanged, so its handler is called here.
        if(radioEdit[0].Checked) {
            checkedEditChanged(radioEdit[0], EventArgs.Empty);
        }
        // Checking set 0 here fires checkedEditChanged if another set was checked, so colour,
        // title and grids follow the new vehicle.
        radioEdit[0].Checked = true;
        radioDevice[0].Checked = true;
        // Relies on getTableSetNames returning at least NUM_TABLE_SETS entries; a set with an
        // empty name is hidden in both groups.
        for(int i = 0; i < ApplicationConstants.NUM_TABLE_SETS; ++i) {
            var t = vehMgr.getTableSetNames()[i];
            radioEdit[i].Text = t;
            radioDevice[i].Text = t;
            if(t.Length > 0) {
                radioEdit[i].Visible = true;
                radioDevice[i].Visible = true;
            }
            else {
                radioEdit[i].Visible = false;
                radioDevice[i].Visible = false;
            }
        }
    }
    #endregion


    #region Component Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing){
        if(disposing && components != null){
            components.Dispose();
        }
        // The base call disposes the child controls added to Controls, including the radio groups,
        // buttons and the three groups.
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        //=============
        // Allocation
        //=============
        groupEdit = new GroupBox();
        groupDevice = new GroupBox();
        radioEdit = new RadioButton[ApplicationConstants.NUM_TABLE_SETS];
        radioDevice = new RadioButton[ApplicationConstants.NUM_TABLE_SETS];
        for(int i = 0; i < ApplicationConstants.NUM_TABLE_SETS; ++i) {
            radioDevice[i] = new RadioButton();
            radioEdit[i] = new RadioButton();
        }

        butWrite = new Button();
        butRead = new Button();
        
        groupTravelCal = new TravelCalGroup();
        groupTravelTotal = new TravelTotalGroup();
        gOutGroup = new GOutGroup();
        
        groupEdit.SuspendLayout();
        groupDevice.SuspendLayout();
        this.SuspendLayout();

        //=================
        // groupEdit
        //=================
        groupEdit.Controls.AddRange(radioEdit);
        groupEdit.Location = new Point(GUI.Scale(18), GUI.Scale(18));
        groupEdit.Size = new Size(GUI.Scale(135), GUI.Scale(92));
        groupEdit.TabIndex = 0;
        groupEdit.TabStop = false;
        groupEdit.Text = "Show/Edit Tables for:";

        //=================
        // groupDevice
        //=================
        groupDevice.Controls.AddRange(radioDevice);
        groupDevice.Location = new Point(GUI.Scale(160), GUI.Scale(18));
        groupDevice.Size = new Size(GUI.Scale(135), GUI.Scale(92));
        groupDevice.TabIndex = 1;
        groupDevice.TabStop = false;
        groupDevice.Text = "Write Tables to:";

        //=================
        // radioEdits
        //=================
        radioEdit[0].Checked = true;
        radioDevice[0].Checked = true;
        for(int i = 0; i < ApplicationConstants.NUM_TABLE_SETS; ++i) {
            string Name = vehMgr.getTableSetNames()[i];

            //Edit radios
            radioEdit[i].Location = new Point(GUI.Scale(6),GUI.Scale(19+20 * i));
            radioEdit[i].TabIndex = i;
            radioEdit[i].TabStop = true;
            radioEdit[i].Text = Name;
            radioEdit[i].AutoSize = true;
            radioEdit[i].UseVisualStyleBackColor = true;
            radioEdit[i].CheckedChanged += new System.EventHandler(checkedEditChanged);

            //Device Radios
            radioDevice[i].Location = new Point(GUI.Scale(6),GUI.Scale(19+20 * i));
            radioDevice[i].TabIndex = i;
            radioDevice[i].TabStop = true;
            radioDevice[i].Text = Name;
            radioDevice[i].AutoSize = true;
            radioDevice[i].UseVisualStyleBackColor = true;
            radioDevice[i].CheckedChanged += new System.EventHandler(checkedDeviceChanged);

            if(Name.Length <= 0) {
                radioEdit[i].Visible = false;
                radioDevice[i].Visible = false;
            }
        }
        //=================
        // butRead
        //=================
        butRead.Location = new Point(GUI.Scale(18), GUI.Scale(122));
        butRead.Size = new Size(GUI.Scale(135), GUI.Scale(23));
        butRead.TabIndex = 3;
        butRead.Text = "Read from Controller";
        butRead.UseVisualStyleBackColor = true;
        butRead.Click += new System.EventHandler(buttonClick);

        //=================
        // butWrite
        //=================
        butWrite.Location = new Point(GUI.Scale(160), GUI.Scale(122));
        butWrite.Size = new Size(GUI.Scale(135), GUI.Scale(23));
        butWrite.TabIndex = 2;
        butWrite.Text = "Write to Controller";
        butWrite.UseVisualStyleBackColor = true;
        butWrite.Click += new System.EventHandler(buttonClick);

        //===================
        // groupTravelCal
        //===================
        groupTravelCal.Location = new Point(GUI.Scale(302), GUI.Scale(18));
        groupTravelCal.TabIndex = 6;

        groupTravelTotal.Location = new Point(GUI.Scale(410), GUI.Scale(18));
        groupTravelTotal.TabIndex = 7;

        gOutGroup.Location = new Point(GUI.Scale(18), GUI.Scale(240));
        gOutGroup.TabIndex = 8;

        //==============
        // Add Elements
        //==============
        this.Controls.Add(butRead);
        this.Controls.Add(butWrite);
        this.Controls.Add(groupDevice);
        this.Controls.Add(groupEdit);
        this.Controls.Add(groupTravelCal);
        this.Controls.Add(groupTravelTotal);
        this.Controls.Add(gOutGroup);

        //================
        // TabPage Layout
        //================
        this.Text = "Settings";
        this.Size = new System.Drawing.Size(GUI.Scale(538), GUI.Scale(439));
        groupEdit.ResumeLayout(false);
        groupEdit.PerformLayout();
        groupDevice.ResumeLayout(false);
        groupDevice.PerformLayout();
        this.ResumeLayout(false);

        //=================
        // Show/Hide Stuff
        //=================
        if(vehMgr.getActiveVehicleHasGOut()) {
            gOutGroup.Visible = true;
        }
        else {
            gOutGroup.Visible = false;
        }
    }
    #endregion
}
