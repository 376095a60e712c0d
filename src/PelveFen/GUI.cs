/*
 * Runs the main window of a suspension table editor that holds three sets of eight tables (gforce,
 * brake, accel, speed, steer, cal, vel and travel) plus one GOut record. Files are written by
 * joining every table's save string with newlines and compressing the result, and unloadFile reads
 * them back line by line to rebuild each table. A snapshot of those strings in lastSave is
 * compared with the live strings to decide whether to ask about saving before New, Open, Read All,
 * a vehicle change or closing. The serial menu items first load port settings and then open a
 * dialog or trade short commands with the board through SerialComm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace PelveFen
{
    /// <summary>
    /// The constructor registers the window with the vehicle choice manager, so vehicleChanged runs
    /// whenever the active vehicle type changes. The tab pages that own the table data are public
    /// fields; only setTab, which holds the GOut group, is private.
    /// </summary>
    public class GUI : System.Windows.Forms.Form, VehicleChangeListener
    {
        //Declares
        private const float STANDARD_DPI = 96f;
        /// <summary>
        /// Shared by every instance and by the static Scale helper. It stays 1 unless the
        /// constructor sees a horizontal DPI above 96, so screens at or below standard DPI are
        /// never shrunk. For example, 144 DPI gives 144 / 96 = 1.5.
        /// </summary>
        private static float SCALE_FACTOR = 1;

        /// <summary>
        /// Rounds by adding 0.5 and then truncating, which gives the nearest integer for positive
        /// inputs. With a factor of 1.25, 555 becomes 693.75 + 0.5 = 694.25, which truncates to
        /// 694. The result depends on SCALE_FACTOR having been set first, and the constructor does
        /// that before InitializeComponent calls this.
        /// </summary>
        public static int Scale(int ordinate)
        {
            return (int)(SCALE_FACTOR * ordinate + 0.5f);
        }

        /// <summary>
        /// Base window title. makeLocalGuiName uses it as the prefix of every title it builds.
        /// </summary>
        private string GUIName = "TALDANO Suspension " + (ApplicationConstants.isTuner ? "Tuner" : "Loader");
        /// <summary>
        /// Null means the tables have no file yet. saveMenuClick then falls through to Save As, and
        /// performNewAction sets it back to null.
        /// </summary>
        private string curFile;
        /// <summary>
        /// Snapshot of the 25 strings from currentSave, taken after the last load, save or reset.
        /// isSaved and isSetSaved compare against it.
        /// </summary>
        private string[] lastSave;

        //Declares
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu guiMenu;
        private System.Windows.Forms.MenuItem guiFile;
        private System.Windows.Forms.MenuItem guiTools;
        private System.Windows.Forms.MenuItem guiHelp;
        private StatusStrip guiStatus;
        /// <summary>
        /// Holds the tab pages in tuner mode only. In loader mode the control is created but never
        /// added to the form.
        /// </summary>
        private TabControl guiTabControl;
        public GForceTabPage gforceTab;
        public BrakeTabPage brakeTab;
        public AccelTabPage accelTab;
        public SpeedTabPage speedTab;
        public SteerTabPage steerTab;
        public CalTabPage calTab;
        public VelTabPage velTab;
        private SettingsTabPage setTab;
        /// <summary>
        /// Created only in tuner mode, one entry per vehicle type name, and used as a radio group.
        /// In loader mode it stays null, and the Vehicle submenu that calls menuVehicleTypeClick
        /// does not exist.
        /// </summary>
        public MenuItem[] vehicleTypeMenus;
        /// <summary>
        /// Cached singleton. Some methods call getInstance again instead of using this field, and
        /// both reach the same manager.
        /// </summary>
        private VehicleChoiceManager vehMgr = VehicleChoiceManager.getInstance();

        //Flags
        public static bool DownE;
        /// <summary>
        /// Static key flags shared across the program. This class only ever clears them, in keyUp,
        /// when the matching key is released.
        /// </summary>
        public static bool DownR;
        public static bool DownD;
        public static bool DownF;
        /// <summary>
        /// Selects which of the three table sets (0 to 2) the title names and currentSetSave reads.
        /// The constructor resets it to 0 on each new window.
        /// </summary>
        public static int EditIndex;

        public static int DeviceIndex;

        /// <summary>
        /// The order matters. The DPI scale must be known before InitializeComponent, because the
        /// layout calls Scale. updateSave must come after InitializeComponent, because currentSave
        /// reads the tab data the tabs create. The key handlers are attached on Load, once the
        /// whole control tree exists.
        /// </summary>
        public GUI()
        {
            // For DPI calculating.
            float x;
            // CreateGraphics is available here because the Form base constructor has already run.
            // The using block disposes the Graphics as soon as the DPI has been read.
            using (Graphics graphics = CreateGraphics())
            {
                x = graphics.DpiX;                                  // Gets the computer's current horizontal DPI
            }
            // Only a higher DPI changes the static factor, so a second window on a standard screen
            // keeps whatever an earlier window set.
            if (x > STANDARD_DPI)
            {
                SCALE_FACTOR = x / STANDARD_DPI;
            }
            EditIndex = 0;
            if (ApplicationConstants.isTuner)
            {
                BackColor = Color.Yellow;
            }
            else
            {
                BackColor = Color.AliceBlue;
            }
            DeviceIndex = 0;
            // After this call every tab's data holds its defaults, so the first snapshot treats a
            // fresh window as already saved.
            InitializeComponent();
            updateSave();
            // Hooks formLoad, which wires keyUp onto all child controls once the form is about to
            // be shown.
            Load += new System.EventHandler(formLoad);
            VehicleChoiceManager.getInstance().addVehicleChangeListener(this);
        }

        /// <summary>
        /// In tuner mode the result is GUIName, the vehicle type title in parentheses, then the
        /// suffix. For a type titled "A" and the suffix " - New - S", the title ends in "Tuner(A) -
        /// New - S". In loader mode the suffix and vehicle title are dropped and only GUIName is
        /// returned. vehicleChanged relies on the first ")" to find where the suffix begins.
        /// </summary>
        private String makeLocalGuiName(string suffix)
        {
            String vehicleTypeTitle = VehicleChoiceManager.getInstance().getActiveVehicleTypeTitle();
            if (ApplicationConstants.isTuner)
            {
                return GUIName + "(" + vehicleTypeTitle + ")" + suffix;
            }
            return GUIName;
        }

        /// <summary>
        /// Walks up the parent chain until it reaches the enclosing main window. A control with no
        /// such ancestor throws InvalidOperationException once Parent is null. A null argument
        /// fails on its first Parent access.
        /// </summary>
        public static GUI getGUI(System.Windows.Forms.Control control)
        {
            while (!(control is GUI))
            {
                if (control.Parent == null)
                {
                    throw new InvalidOperationException();
                }
                control = control.Parent;
            }
            return (GUI)control;
        }

        /// <summary>
        /// Reads and writes the single label that InitializeComponent adds to the status strip, at
        /// item index 0.
        /// </summary>
        public String StatusText
        {
            get { return guiStatus.Items[0].Text; }
            set { guiStatus.Items[0].Text = value; }
        }

        /// <summary>
        /// Refreshes every grid from its data, including the travel group that sits inside the
        /// velocity tab. The GOut grid is not part of this refresh.
        /// </summary>
        public void updateAllGrid()
        {
            gforceTab.updateGrid();
            accelTab.updateGrid();
            brakeTab.updateGrid();
            speedTab.updateGrid();
            steerTab.updateGrid();
            calTab.updateGrid();
            velTab.updateGrid();
            velTab.travelGroup.updateGrid();
        }

        //
        //Misc.
        //


        #region Misc.

        private string[] currentSave()
        {
            // This is the snapshot compared by isSaved. It has eight entries per set, travel last,
            // plus the GOut string.
            return new string[]
            {
                gforceTab.data[0].ToStringSaveData(),
                brakeTab.data[0].ToStringSaveData(),
                accelTab.data[0].ToStringSaveData(),
                speedTab.data[0].ToStringSaveData(),
                steerTab.data[0].ToStringSaveData(),
                calTab.data[0].ToStringSaveData(),
                velTab.data[0].ToStringSaveData(),
                velTab.travelGroup.data[0].ToStringSaveData(),
                gforceTab.data[1].ToStringSaveData(),
                brakeTab.data[1].ToStringSaveData(),
                accelTab.data[1].ToStringSaveData(),
                speedTab.data[1].ToStringSaveData(),
                steerTab.data[1].ToStringSaveData(),
                calTab.data[1].ToStringSaveData(),
                velTab.data[1].ToStringSaveData(),
                velTab.travelGroup.data[1].ToStringSaveData(),
                gforceTab.data[2].ToStringSaveData(),
                brakeTab.data[2].ToStringSaveData(),
                accelTab.data[2].ToStringSaveData(),
                speedTab.data[2].ToStringSaveData(),
                steerTab.data[2].ToStringSaveData(),
                calTab.data[2].ToStringSaveData(),
                velTab.data[2].ToStringSaveData(),
                velTab.travelGroup.data[2].ToStringSaveData(),
                setTab.gOutGroup.getDataAsString()
            };
        }

        /// <summary>
        /// Builds the same eight strings as one block of currentSave, in the same order, but only
        /// for the set at EditIndex.
        /// </summary>
        private string[] currentSetSave()
        {
            return new string[]
            {
                gforceTab.data[EditIndex].ToStringSaveData(),
                brakeTab.data[EditIndex].ToStringSaveData(),
                accelTab.data[EditIndex].ToStringSaveData(),
                speedTab.data[EditIndex].ToStringSaveData(),
                steerTab.data[EditIndex].ToStringSaveData(),
                calTab.data[EditIndex].ToStringSaveData(),
                velTab.data[EditIndex].ToStringSaveData(),
                velTab.travelGroup.data[EditIndex].ToStringSaveData()
            };
        }

        /// <summary>
        /// Marks the current table contents as the saved state, so the next isSaved call returns
        /// true until something changes.
        /// </summary>
        private void updateSave()
        {
            lastSave = currentSave();
        }

        private bool isSaved()
        {
            // Compares the strings element by element. An edit that is later undone back to the
            // same text therefore counts as saved again.
            return lastSave.SequenceEqual(currentSave());
        }

        private bool isSetSaved()
        {
            // Copies the block of eight strings that belongs to the set being edited. For
            // EditIndex 2 that is entries 16 to 23, which leaves out the GOut string at index 24.
            string[] lastSetSave = new string[8];
            Array.Copy(lastSave, EditIndex * 8, lastSetSave, 0, 8);
            return lastSetSave.SequenceEqual(currentSetSave());
        }

        /// <summary>
        /// Expects three sets of eight lines, in the order written by saveTextToWriteFile: gforce,
        /// brake, accel, speed, steer, cal, vel, travel. One GOut line follows. A line that cannot
        /// be read raises NullReferenceException, and that slot is filled with default data
        /// instead. Returns false when the user aborts.
        /// </summary>
        private bool unloadFile(Scanner inFile)
        {
            // Each array holds one raw line per set, indexed 0 to 2. Nothing reaches the tabs
            // until every line has been collected, so the first prompt can still back out with all
            // tables untouched.
            string[] gforceLines = new string[3];
            string[] brakeLines = new string[3];
            string[] accelLines = new string[3];
            string[] speedLines = new string[3];
            string[] steerLines = new string[3];
            string[] calLines = new string[3];
            string[] velLines = new string[3];
            string[] travelLines = new string[3];
            // A copy of the text still to read, so that Retry reads the same data again.
            var scanner = new Scanner(inFile.PeekAll());
            // Only the table lines set this flag. A missing GOut line is silently replaced by
            // defaults and shows no warning.
            var isNull = false;
            // Reads lines in file order: for each set, the eight table lines in sequence. Set 1's
            // gforce line is therefore the ninth line of the text.
            for (int index = 0; index < 3; ++index)
            {
                try { gforceLines[index] = inFile.NextLine(); }
                catch (NullReferenceException) { gforceLines[index] = new GForceData().ToStringSaveData(); isNull = true; }
                try { brakeLines[index] = inFile.NextLine(); }
                catch (NullReferenceException) { brakeLines[index] = new BrakeData().ToStringSaveData(); isNull = true; }
                try { accelLines[index] = inFile.NextLine(); }
                catch (NullReferenceException) { accelLines[index] = new AccelData().ToStringSaveData(); isNull = true; }
                try { speedLines[index] = inFile.NextLine(); }
                catch (NullReferenceException) { speedLines[index] = new SpeedData().ToStringSaveData(); isNull = true; }
                try { steerLines[index] = inFile.NextLine(); }
                catch (NullReferenceException) { steerLines[index] = new SteerData().ToStringSaveData(); isNull = true; }
                try { calLines[index] = inFile.NextLine(); }
                catch (NullReferenceException) { calLines[index] = new CalData(index).ToStringSaveData(); isNull = true; }
                try { velLines[index] = inFile.NextLine(); }
                catch (NullReferenceException) { velLines[index] = new VelData().ToStringSaveData(); isNull = true; }
                try { travelLines[index] = inFile.NextLine(); }
                catch (NullReferenceException) { travelLines[index] = new TravelData().ToStringSaveData(); isNull = true; }
            }
            string gOutLine;
            // The GOut line must come after all 24 table lines. If it is missing, a default GOut
            // record takes its place.
            try { gOutLine = inFile.NextLine(); }
            catch (NullReferenceException) { gOutLine = new GOutData().ToStringSaveData(); }
            // Abort leaves every table unchanged. Retry starts over with the same text.
            // Ignore loads what was read, including the defaults.
            if (isNull)
            {
                var nullAction = MessageBox.Show("Some data could not be retrieved.\nThis means that some tables will be empty.",
                                                 "Null Data Warning",
                                                 MessageBoxButtons.AbortRetryIgnore,
                                                 MessageBoxIcon.Warning);
                if (nullAction == DialogResult.Abort)
                {
                    return false;
                }
                else if (nullAction == DialogResult.Retry)
                {
                    // Retry calls this method again on the copy, and that call takes its own copy
                    // in turn, so every retry reads the same text from the same starting point.
                    return unloadFile(scanner);
                }
            }
            // Second phase: each stored line is parsed and the result is assigned straight into
            // its tab. An Abort here returns false, but any tables already replaced earlier in
            // this loop stay replaced.
            for (int index = 0; index < 3; ++index)
            {
                try
                {
                    // If parsing throws, the slot keeps its previous data. Ignore then moves on to
                    // the next table in the order.
                    gforceTab.data[index] = new GForceData(new Scanner(gforceLines[index]));
                    gforceTab.updateGrid();
                }
                catch (NullReferenceException)
                {
                    var badDataAction = MessageBox.Show("The 'GForce " + index + "' data is corrupt.\nSome data may not be the same or readable.",
                                                        "Bad Data Warning",
                                                        MessageBoxButtons.AbortRetryIgnore,
                                                        MessageBoxIcon.Warning);
                    if (badDataAction == DialogResult.Abort)
                        return false;
                    else if (badDataAction == DialogResult.Retry)
                    {
                        return unloadFile(scanner);
                    }
                }
                try
                {
                    brakeTab.data[index] = new BrakeData(new Scanner(brakeLines[index]));
                    brakeTab.updateGrid();
                }
                catch (NullReferenceException)
                {
                    var badDataAction = MessageBox.Show("The 'Brake " + index + "' data is corrupt.\nSome data may not be the same or readable.",
                                                        "Bad Data Warning",
                                                        MessageBoxButtons.AbortRetryIgnore,
                                                        MessageBoxIcon.Warning);
                    if (badDataAction == DialogResult.Abort)
                        return false;
                    else if (badDataAction == DialogResult.Retry)
                    {
                        return unloadFile(scanner);
                    }
                }
                try
                {
                    accelTab.data[index] = new AccelData(new Scanner(accelLines[index]));
                    accelTab.updateGrid();
                }
                catch (NullReferenceException)
                {
                    var badDataAction = MessageBox.Show("The 'Acceleration " + index + "' data is corrupt.\nSome data may not be the same or readable.",
                                                        "Bad Data Warning",
                                                        MessageBoxButtons.AbortRetryIgnore,
                                                        MessageBoxIcon.Warning);
                    if (badDataAction == DialogResult.Abort)
                        return false;
                    else if (badDataAction == DialogResult.Retry)
                    {
                        return unloadFile(scanner);
                    }
                }
                try
                {
                    speedTab.data[index] = new SpeedData(new Scanner(speedLines[index]));
                    speedTab.updateGrid();
                }
                catch (NullReferenceException)
                {
                    var badDataAction = MessageBox.Show("The 'Speed " + index + "' data is corrupt.\nSome data may not be the same or readable.",
                                                        "Bad Data Warning",
                                                        MessageBoxButtons.AbortRetryIgnore,
                                                        MessageBoxIcon.Warning);
                    if (badDataAction == DialogResult.Abort)
                        return false;
                    else if (badDataAction == DialogResult.Retry)
                    {
                        return unloadFile(scanner);
                    }
                }
                try
                {
                    steerTab.data[index] = new SteerData(new Scanner(steerLines[index]));
                    steerTab.updateGrid();
                }
                catch (NullReferenceException)
                {
                    var badDataAction = MessageBox.Show("The 'Steering " + index + "' data is corrupt.\nSome data may not be the same or readable.",
                                                        "Bad Data Warning",
                                                        MessageBoxButtons.AbortRetryIgnore,
                                                        MessageBoxIcon.Warning);
                    if (badDataAction == DialogResult.Abort)
                        return false;
                    else if (badDataAction == DialogResult.Retry)
                    {
                        return unloadFile(scanner);
                    }
                }
                try
                {
                    // Calibration data is built with its set index as well as its line, matching
                    // the CalData(index) defaults used elsewhere.
                    calTab.data[index] = new CalData(index, new Scanner(calLines[index]));
                    calTab.updateGrid();
                }
                catch (NullReferenceException)
                {
                    var badDataAction = MessageBox.Show("The 'Calibration " + index + "' data is corrupt.\nSome data may not be the same or readable.",
                                                        "Bad Data Warning",
                                                        MessageBoxButtons.AbortRetryIgnore,
                                                        MessageBoxIcon.Warning);
                    if (badDataAction == DialogResult.Abort)
                        return false;
                    else if (badDataAction == DialogResult.Retry)
                    {
                        return unloadFile(scanner);
                    }
                }
                try
                {
                    velTab.data[index] = new VelData(new Scanner(velLines[index]));
                    velTab.updateGrid();
                }
                catch (NullReferenceException)
                {
                    var badDataAction = MessageBox.Show("The 'Velocity " + index + "' data is corrupt.\nSome data may not be the same or readable.",
                                                        "Bad Data Warning",
                                                        MessageBoxButtons.AbortRetryIgnore,
                                                        MessageBoxIcon.Warning);
                    if (badDataAction == DialogResult.Abort)
                        return false;
                    else if (badDataAction == DialogResult.Retry)
                    {
                        return unloadFile(scanner);
                    }
                }
                try
                {
                    // The travel tables live in the group nested in the velocity tab, and that
                    // group keeps its own grid.
                    velTab.travelGroup.data[index] = new TravelData(new Scanner(travelLines[index]));
                    velTab.travelGroup.updateGrid();
                }
                catch (NullReferenceException)
                {
                    var badDataAction = MessageBox.Show("The 'Velocity " + index + "' data is corrupt.\nSome data may not be the same or readable.",
                                                        "Bad Data Warning",
                                                        MessageBoxButtons.AbortRetryIgnore,
                                                        MessageBoxIcon.Warning);
                    if (badDataAction == DialogResult.Abort)
                        return false;
                    else if (badDataAction == DialogResult.Retry)
                    {
                        return unloadFile(scanner);
                    }
                }
            }
            try
            {
                // GOut is a single record rather than three sets, and it goes through setData
                // instead of a direct field assignment.
                setTab.gOutGroup.setData(new GOutData(new Scanner(gOutLine)));
            }
            catch (NullReferenceException)
            {
                var badDataAction = MessageBox.Show("The 'GOut' data is corrupt.\nSome data may not be the same or readable.",
                                                    "Bad Data Warning",
                                                    MessageBoxButtons.AbortRetryIgnore,
                                                    MessageBoxIcon.Warning);
                if (badDataAction == DialogResult.Abort)
                    return false;
                else if (badDataAction == DialogResult.Retry)
                {
                    return unloadFile(scanner);
                }
            }
            // Reaching this point means every table was loaded, or its failure was ignored.
            // openMenuClick only then adopts the file name and takes a new snapshot.
            return true;
        }

        /// <summary>
        /// Writes the same 25 strings as currentSave, joined with "\n", with no newline after the
        /// GOut string at the end. The text is compressed and written to FileUtils.writeBin.
        /// Callers must open the writer with SetWriteBin before calling this and close it
        /// afterwards.
        /// </summary>
        private void saveTextToWriteFile()
        {
            FileUtils.writeBin.Write(FileUtils.Compress(gforceTab.data[0].ToStringSaveData() + "\n" + brakeTab.data[0].ToStringSaveData() + "\n"
                + accelTab.data[0].ToStringSaveData() + "\n" + speedTab.data[0].ToStringSaveData() + "\n" + steerTab.data[0].ToStringSaveData() + "\n"
                + calTab.data[0].ToStringSaveData() + "\n" + velTab.data[0].ToStringSaveData() + "\n" + velTab.travelGroup.data[0].ToStringSaveData() + "\n"
                + gforceTab.data[1].ToStringSaveData() + "\n" + brakeTab.data[1].ToStringSaveData() + "\n" + accelTab.data[1].ToStringSaveData() + "\n"
                + speedTab.data[1].ToStringSaveData() + "\n" + steerTab.data[1].ToStringSaveData() + "\n" + calTab.data[1].ToStringSaveData() + "\n"
                + velTab.data[1].ToStringSaveData() + "\n" + velTab.travelGroup.data[1].ToStringSaveData() + "\n"
                + gforceTab.data[2].ToStringSaveData() + "\n" + brakeTab.data[2].ToStringSaveData() + "\n" + accelTab.data[2].ToStringSaveData() + "\n"
                + speedTab.data[2].ToStringSaveData() + "\n" + steerTab.data[2].ToStringSaveData() + "\n" + calTab.data[2].ToStringSaveData() + "\n"
                + velTab.data[2].ToStringSaveData() + "\n" + velTab.travelGroup.data[2].ToStringSaveData() + "\n" + setTab.gOutGroup.getDataAsString()));
        }

        /// <summary>
        /// Adds keyUp to every descendant of the given control, recursing through nested
        /// containers. It does not add it to the control passed in. Each call adds one more handler
        /// per control, so it is run once, from formLoad.
        /// </summary>
        private void setKeyUp(Control coll)
        {
            foreach (Control coll1 in coll.Controls)
            {
                coll1.KeyUp += new System.Windows.Forms.KeyEventHandler(keyUp);
                setKeyUp(coll1);
            }
        }

        #endregion

        //
        //Event Handling
        //


        #region Events

        private void tabSelectionChanged(object sender, EventArgs e)
        {
            // Keeps the help content in step with the tab the user is viewing.
            HelpManager.setActiveTab(guiTabControl.SelectedIndex);
        }

        /// <summary>
        /// Asks only when the snapshot differs from the current tables. Cancel keeps the window
        /// open. Yes runs saveMenuClick, which opens Save As when there is no file, and the close
        /// then goes ahead whatever the save did.
        /// </summary>
        private void guiFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            var action = DialogResult.No;

            if (!isSaved())
            {
                action = MessageBox.Show("Any unsaved changes will be lost.\nWould you like to save first?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            }

            if (action == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }
            else if (action == DialogResult.Yes)
            {
                saveMenuClick(new MenuItem("Save"), new EventArgs());
                action = DialogResult.No;
            }
            if (action == DialogResult.No)
            {
                // Disposes the form from within its own closing handler once the user has chosen
                // not to cancel.
                Dispose();
            }
        }

        private void formLoad(object sender, EventArgs e)
        {
            setKeyUp(this);
        }

        /// <summary>
        /// Brings up a yes/no dialog if there are unsaved changes.
        /// </summary>
        /// <returns>
        /// The dialog result
        /// </returns>
        private DialogResult performNewAction()
        {
            // Callers stop when this returns Cancel. On No, the current file is dropped and every
            // table goes back to its defaults.
            var action = DialogResult.No;

            if (!isSaved())
            {
                action = MessageBox.Show("Any unsaved changes will be lost.\nWould you like to save first?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            }

            if (action == DialogResult.Cancel)
            {
                return action;
            }
            else if (action == DialogResult.Yes)
            {
                saveMenuClick(new MenuItem("Save"), new EventArgs());
                action = DialogResult.No;
            }

            if (action == DialogResult.No)
            {
                curFile = null;
                // The title names the set at EditIndex through the vehicle manager's table set
                // names, so those names must have at least EditIndex + 1 entries.
                Text = makeLocalGuiName(" - New - " + vehMgr.getTableSetNames()[EditIndex]);

                // Resets all three sets, not just the one being edited. Calibration defaults take
                // the set index as an argument.
                for (int index = 0; index < 3; index++)
                {
                    gforceTab.data[index] = new GForceData();
                    brakeTab.data[index] = new BrakeData();
                    accelTab.data[index] = new AccelData();
                    speedTab.data[index] = new SpeedData();
                    steerTab.data[index] = new SteerData();
                    calTab.data[index] = new CalData(index);
                    velTab.data[index] = new VelData();
                    velTab.travelGroup.data[index] = new TravelData();
                }

                gforceTab.updateGrid();
                brakeTab.updateGrid();
                accelTab.updateGrid();
                speedTab.updateGrid();
                steerTab.updateGrid();
                calTab.updateGrid();
                velTab.updateGrid();
                velTab.travelGroup.updateGrid();
                // The single GOut record is reset through its group.
                setTab.gOutGroup.setData(new GOutData());

                // Taking the snapshot here makes freshly reset defaults count as saved, so closing
                // right afterwards does not ask.
                updateSave();
            }

            return action;
        }

        /// <summary>
        /// Clicking the vehicle type that is already active does nothing. Otherwise the tables are
        /// reset first, and the whole change is skipped if the user cancels. The title built during
        /// the reset still shows the old vehicle. setActiveVehicleType then notifies listeners, and
        /// vehicleChanged rebuilds the title with the new vehicle title while keeping the suffix.
        /// </summary>
        public void menuVehicleTypeClick(Object sender, EventArgs e)
        {
            String vehicleTypeName = ((MenuItem)sender).Text;
            // The menu item text is taken as the vehicle type name, so the menu labels must match
            // the names the manager uses.
            if (!vehMgr.getActiveVehicleTypeName().Equals(vehicleTypeName))
            {
                if (performNewAction() == DialogResult.Cancel)
                {
                    return;
                }

                VehicleTypeEnum newVehicleType = VehicleChoiceManager.getVehicleTypeByName(vehicleTypeName);
                //Set checked menu items
                foreach (MenuItem vehicleTypeMenu in vehicleTypeMenus)
                {
                    if (vehicleTypeName.Equals(vehicleTypeMenu.Text))
                    {
                        vehicleTypeMenu.Checked = true;
                    }
                    else
                    {
                        vehicleTypeMenu.Checked = false;
                    }
                }
                // The checkmarks move before the manager is told, so they already show the new
                // type when listeners run.
                vehMgr.setActiveVehicleType(newVehicleType);
            }
        }

        public void aboutMenuClick(object sender, System.EventArgs e)
        {
            // Passing this as the owner makes the box modal to the main window.
            MessageBox.Show(this, ApplicationConstants.ABOUT_TEXT, ApplicationConstants.ABOUT_TITLE);
        }

        public void helpMenuClick(object sender, EventArgs e)
        {
            HelpManager.showHelpWindow();
        }

        public void newMenuClick(Object sender, EventArgs e)
        {
            // The result is not needed here, because Cancel simply leaves the tables as they are.
            performNewAction();
        }

        public void openMenuClick(Object sender, EventArgs e)
        {
            // Uses the same prompt pattern as closing. After Yes, the open goes ahead even if the
            // save did not happen.
            var action = DialogResult.No;

            if (!isSaved())
            {
                action = MessageBox.Show("Any unsaved changes will be lost.\nWould you like to save first?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            }

            if (action == DialogResult.Cancel)
            {
                return;
            }
            else if (action == DialogResult.Yes)
            {
                saveMenuClick(new MenuItem("Save"), new EventArgs());
                action = DialogResult.No;
            }

            if (action == DialogResult.No)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                // Two filter entries: the data file extension and all files. FilterIndex is
                // 1-based, so 1 selects the data files.
                ofd.Filter = "TALDANO " + (ApplicationConstants.isTuner ? "Tuner" : "Loader") + " Data File|*.aprf|All Files (*.*)|*.*";
                ofd.FilterIndex = 1;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // Whether or not the load works, the reader is closed. Only a finished load
                    // makes the file current and the tables now shown the saved state.
                    if (FileUtils.SetReadBin(ofd.FileName))
                    {
                        try
                        {
                            // The whole file is read as a single string from readBin,
                            // decompressed, and wrapped in a Scanner for unloadFile. Any exception
                            // on this path, decompression errors included, shows the file error,
                            // and the tables may already be partly replaced.
                            if (unloadFile(new Scanner(FileUtils.Decompress(FileUtils.readBin.ReadString()))))
                            {
                                curFile = ofd.FileName;
                                // SafeFileName is the file name without its folder, so only that
                                // appears between the separators.
                                Text = makeLocalGuiName(ApplicationConstants.TITLE_SEPARATOR + ofd.SafeFileName + ApplicationConstants.TITLE_SEPARATOR + vehMgr.getTableSetNames()[EditIndex]);
                                updateSave();
                            }
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("The file is corrupt and unreadable.\nThis file will not be opened",
                                              "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        FileUtils.CloseReadBin();
                    }
                    ofd.Dispose();
                }
            }
        }

        /// <summary>
        /// With no current file this behaves as Save As. If SetWriteBin fails, nothing is written
        /// and the snapshot stays as it was. If writing throws, the finally block still closes the
        /// writer, the exception continues, and updateSave is skipped.
        /// </summary>
        public void saveMenuClick(Object sender, EventArgs e)
        {
            if (curFile != null)
            {
                if (FileUtils.SetWriteBin(curFile))
                {
                    try
                    {
                        saveTextToWriteFile();
                    }
                    finally
                    {
                        FileUtils.CloseWriteBin();
                    }
                    updateSave();
                }
            }
            else
            {
                saveAsMenuClick(sender, e);
            }
        }

        /// <summary>
        /// The file name, the title and the snapshot change only after the writer opened and
        /// saveTextToWriteFile returned.
        /// </summary>
        public void saveAsMenuClick(Object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "TALDANO " + (ApplicationConstants.isTuner ? "Tuner" : "Loader") + " Data File|*.aprf|All Files (*.*)|*.*";
            sfd.FilterIndex = 1;

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                if (FileUtils.SetWriteBin(sfd.FileName))
                {
                    try
                    {
                        saveTextToWriteFile();
                    }
                    finally
                    {
                        FileUtils.CloseWriteBin();
                    }
                    curFile = sfd.FileName;
                    // The title uses only the part after the last backslash or slash.
                    Text = makeLocalGuiName(ApplicationConstants.TITLE_SEPARATOR + sfd.FileName.Substring(sfd.FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1) + ApplicationConstants.TITLE_SEPARATOR +vehMgr.getTableSetNames()[EditIndex]) ;
                    updateSave();
                }
                sfd.Dispose();
            }
        }

        public void exitMenuClick(Object sender, EventArgs e)
        {
            // Close raises FormClosing, so guiFormClosing's unsaved-changes check runs here too.
            Close();
        }

        /// <summary>
        /// Settings come from the settings file, with defaults as the fallback. If both fail, no
        /// dialog opens. The dialog is placed 100 pixels right of and below the main window and
        /// shown modally.
        /// </summary>
        public void serialSettingsMenuClick(object sender, EventArgs e)
        {
            if (!SerialComm.SettingsFromFile() && !SerialComm.SettingsDefault()) { return; }

            new SerialSettingsDialog() { StartPosition = FormStartPosition.Manual, Left = Left + 100, Top = Top + 100 }.ShowDialog();
        }

        /// <summary>
        /// Unlike the other serial items, this one opens its dialog even when loading the defaults
        /// fails.
        /// </summary>
        public void testPortMenuClick(object sender, EventArgs e)
        {
            if (!SerialComm.SettingsFromFile())
            {
                SerialComm.SettingsDefault();
            }

            new TestSerial() { StartPosition = FormStartPosition.Manual, Left = Left + 100, Top = Top + 100 }.ShowDialog();
        }

        /// <summary>
        /// Passes the live Values of all three sets of each table, in set order 0 to 2, plus the
        /// one GOut record. The dialog is modal, so the tables cannot change while it runs.
        /// </summary>
        public void writeAllMenuClick(object sender, EventArgs e)
        {
            new WritingDialog(
                new GForce[] { gforceTab.data[0].Values, gforceTab.data[1].Values, gforceTab.data[2].Values },
                new Brake[] { brakeTab.data[0].Values, brakeTab.data[1].Values, brakeTab.data[2].Values },
                new Accel[] { accelTab.data[0].Values, accelTab.data[1].Values, accelTab.data[2].Values },
                new Speed[] { speedTab.data[0].Values, speedTab.data[1].Values, speedTab.data[2].Values },
                new Steer[] { steerTab.data[0].Values, steerTab.data[1].Values, steerTab.data[2].Values },
                new Cal[] { calTab.data[0].Values, calTab.data[1].Values, calTab.data[2].Values },
                new Vel[] { velTab.data[0].Values, velTab.data[1].Values, velTab.data[2].Values },
                new Travel[] { velTab.travelGroup.data[0].Values, velTab.travelGroup.data[1].Values, velTab.travelGroup.data[2].Values },
                setTab.gOutGroup.data.Values
                ) { StartPosition = FormStartPosition.Manual, Left = Left + 100, Top = Top + 100 }.ShowDialog();
        }

        /// <summary>
        /// Overwrites the tables in place with the values read from the board, after the usual
        /// unsaved-changes prompt. The snapshot is not updated afterwards, so the tables count as
        /// unsaved.
        /// </summary>
        public void readAllMenuClick(object sender, EventArgs e)
        {
            DialogResult action = DialogResult.No;

            if (!isSaved())
            {
                action = MessageBox.Show("Any unsaved changes will be lost.\nWould you like to save first?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            }

            if (action == DialogResult.Cancel)
            {
                return;
            }
            else if (action == DialogResult.Yes)
            {
                saveMenuClick(new MenuItem("Save"), new EventArgs());
                action = DialogResult.No;
            }

            if (action == DialogResult.No)
            {
                // Decides whether a GOut block follows the third set and how the last field of
                // that set ends.
                bool vehicleHasGOut = VehicleChoiceManager.getInstance().getActiveVehicleHasGOut();

                ReadingDialog readingDialog = new ReadingDialog();
                readingDialog.StartPosition = FormStartPosition.Manual;
                readingDialog.Left = this.Left + 100;
                readingDialog.Top = this.Top + 100;
                readingDialog.ShowDialog(); //Reads all data from Arduino

                // An aborted read returns before any table is touched.
                if (readingDialog.isAborted()) { return; }

                // Element 0 of the read strings is never copied into a table. workStrings starts
                // empty, so the first index += 0 leaves index at 1.
                int index = 1;
                String[] readStrings = readingDialog.getStringArray();
                String[] workStrings = new String[0];
                for (int set = 0; set < 3; ++set)
                {
                    //Caster
                    index += workStrings.Count();
                    // Each field runs from index up to the next marker, searched from index + 1 so
                    // the current marker is skipped. For [x, a, b, P1, c, P2] the first slice is
                    // [a, b] and index moves to 3, so the next slice is [P1, c]. Every slice after
                    // the first therefore begins with its marker. If a marker is missing, IndexOf
                    // gives -1, the array size is negative, and the allocation throws.
                    workStrings = new String[(Array.IndexOf(readStrings, "P1", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    // Calibration has four parts per set, chosen by the first argument (0 to 3).
                    // Velocity and travel below use the same scheme for their four wheels.
                    calTab.data[set].overwriteValues(0, workStrings);

                    //Fork Offset
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "P2", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    calTab.data[set].overwriteValues(1, workStrings);

                    //Steer Ratio
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "P3", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    calTab.data[set].overwriteValues(2, workStrings);

                    //Anti-dive Ride Height
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "P4", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    calTab.data[set].overwriteValues(3, workStrings);

                    //Brake
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "P5", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    brakeTab.data[set].overwriteValues(workStrings);

                    //Acceleration
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "P6", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    accelTab.data[set].overwriteValues(workStrings);

                    //Speed
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "P7", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    speedTab.data[set].overwriteValues(workStrings);

                    //Steer Travel
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "P8", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    steerTab.data[set].overwriteValues(workStrings);

                    //GForce
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "PE", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    gforceTab.data[set].overwriteValues(workStrings);

                    //FL Travel
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "PF", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    velTab.data[set].overwriteValues(0, workStrings);

                    //FR Travel
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "PG", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    velTab.data[set].overwriteValues(1, workStrings);

                    //RL Travel
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "PH", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    velTab.data[set].overwriteValues(2, workStrings);

                    //RR Travel
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "PI", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    velTab.data[set].overwriteValues(3, workStrings);

                    //FL Droop
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "PJ", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    velTab.travelGroup.data[set].overwriteValues(0, workStrings);

                    //FR Droop
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "PK", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    velTab.travelGroup.data[set].overwriteValues(1, workStrings);

                    //RL Droop
                    index += workStrings.Count();
                    workStrings = new String[(Array.IndexOf(readStrings, "PL", index + 1)) - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    velTab.travelGroup.data[set].overwriteValues(2, workStrings);

                    //RR Droop
                    index += workStrings.Count();
                    // For sets 0 and 1 the last field ends at the next "P0" marker. In set 2 it
                    // ends at "PN" when the vehicle has GOut, otherwise at the end of the array.
                    if (vehicleHasGOut)
                    {
                        workStrings = new String[(set == 2 ? Array.IndexOf(readStrings, "PN", index + 1) : Array.IndexOf(readStrings, "P0", index + 1)) - index];
                    }
                    else
                    {
                        workStrings = new String[(set == 2 ? readStrings.Length : Array.IndexOf(readStrings, "P0", index + 1)) - index];
                    }
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    velTab.travelGroup.data[set].overwriteValues(3, workStrings);
                }

                if (vehicleHasGOut)
                {
                    // The GOut slice runs from the "PN" marker to the end of the read strings.
                    index += workStrings.Count();
                    workStrings = new String[readStrings.Length - index];
                    Array.Copy(readStrings, index, workStrings, 0, workStrings.Length);
                    setTab.gOutGroup.data.overwriteValues(workStrings);
                }

                // Refreshes every grid, GOut included, so the screen shows the overwritten values.
                calTab.updateGrid();
                steerTab.updateGrid();
                velTab.updateGrid();
                velTab.travelGroup.updateGrid();
                brakeTab.updateGrid();
                accelTab.updateGrid();
                speedTab.updateGrid();
                gforceTab.updateGrid();
                setTab.gOutGroup.updateGrid();
            }
        }

        /// <summary>
        /// Returns exactly the packet bodies. After splitting, even positions hold whatever lay
        /// outside a pair of marks, so "*hello*" becomes ["", "hello", ""] and only "hello" is
        /// kept. Two packets read as "*a**b*" give "a" and "b".
        /// </summary>
        private String[] getMessage(int messageCount)
        {
            string totalMessage = "";
            int counter = 0;
            // Reads one character at a time until the buffer holds 2 * messageCount '*' marks,
            // since each packet is framed as "*packet*". After about 5000 reads without enough
            // marks it throws, and the callers below show that exception's message.
            while ((totalMessage += SerialComm.ReadIn(1)).Count(x => x == '*') < 2 * messageCount) //Multiply by 2 for packet count. Format: "*packet*packet*packet*"
            {
                if (++counter > 5000)
                {
                    throw new Exception("Retrieving device data timed out.");
                }
            }
            return totalMessage.Split('*').Where((x, index) => index % 2 == 1).ToArray();
        }

        /// <summary>
        /// Sends "Y", shows the first packet the board replies with as a Yes/No question, sends the
        /// answer back, then shows the board's second packet. Any exception, including the
        /// getMessage timeout, is shown in an error box. The port is closed at the end if it is
        /// still open.
        /// </summary>
        public void zeroTravelMenuClick(object sender, EventArgs e)
        {
            try
            {
                if (!SerialComm.SettingsFromFile() && !SerialComm.SettingsDefault()) { return; }
                if (SerialComm.StartReadWrite()) //Start the pipe
                {
                    SerialComm.WriteOutLine("Y", 1);   //Sends 'Y' out the port.
                    switch (MessageBox.Show(getMessage(1)[0], "Center Travel", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        case DialogResult.Yes:  //User clicks Yes
                            SerialComm.WriteOut("Y", 1);   //Writes 'Y' back to Arduino.
                            MessageBox.Show(getMessage(1)[0], "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        case DialogResult.No:  //User clicks No
                            SerialComm.WriteOut("N", 1);   //Writes 'N' back to Arduino.
                            MessageBox.Show(getMessage(1)[0], "Cancel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        // Any other dialog result sends only the return sequence and closes the
                        // port before leaving.
                        default:            //If user closes box, resets board without doing anything.
                            SerialComm.WriteOutReturn(1);
                            SerialComm.StopReadWrite();
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (SerialComm.IsOpen()) { SerialComm.StopReadWrite(); }
        }

        /// <summary>
        /// Sends "R", calls ReadIn(100) and discards what it returns, then closes the port before
        /// confirming. There is no exception handling here, unlike zeroTravelMenuClick.
        /// </summary>
        public void resetBoardMenuClick(object sender, EventArgs e)
        {
            if (!SerialComm.SettingsFromFile() && !SerialComm.SettingsDefault()) { return; }
            if (SerialComm.StartReadWrite()) //Start the pipe
            {
                SerialComm.WriteOutLine("R");    //Sends 'R' out the port.
                SerialComm.ReadIn(100);
                SerialComm.StopReadWrite();
                MessageBox.Show("Board is reset.", "Reset", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public void switchInputMenuClick(object sender, EventArgs e)
        {
            if (!SerialComm.SettingsFromFile() && !SerialComm.SettingsDefault()) { return; }
            // Shown modally, so the main window waits until the dialog closes.
            new SwitchSelectDialog() { StartPosition = FormStartPosition.Manual, Left = Left + 100, Top = Top + 100 }.ShowDialog();
        }

        public void recordMenuClick(object sender, EventArgs e)
        {
            if (!SerialComm.SettingsFromFile() && !SerialComm.SettingsDefault()) { return; }
            // Show is modeless, so the playback window stays open while the main window remains
            // usable.
            new VisPlaybackDialog() { StartPosition = FormStartPosition.Manual, Left = Left + 100, Top = Top + 100 }.Show();
        }

        /// <summary>
        /// Clears the flag for E, R, D or F when that key is released anywhere in the window. Other
        /// keys are ignored.
        /// </summary>
        private void keyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.E:
                    DownE = false;
                    break;
                case Keys.R:
                    DownR = false;
                    break;
                case Keys.D:
                    DownD = false;
                    break;
                case Keys.F:
                    DownF = false;
                    break;
            }
        }

        //This can be used to toggle fields in the Form that are specific to tuner or loader
        public void vehicleChanged()
        {
            // Everything after the first ")" is kept as the suffix and the title is rebuilt around
            // the new vehicle title. "Tuner(Old) - f.aprf - S" keeps " - f.aprf - S". A title with
            // no ")" gives -1, so the whole title becomes the suffix, which makeLocalGuiName drops
            // in loader mode anyway.
            string currentTitle = Text;
            int index = currentTitle.IndexOf(")");
            String suffix = currentTitle.Substring(index + 1);
            Text = makeLocalGuiName(suffix);
            // Refreshes the help for the current tab, since its content can depend on the vehicle
            // type.
            HelpManager.setActiveTab(guiTabControl.SelectedIndex);
        }

        #endregion

        //
        //Component Designer Generated
        //


        #region Component Designer

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container's components only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu, status strip, tabs and window size. Tuner mode adds the New item, the
        /// Vehicle radio submenu, the help dialog item, all eight tab pages and a larger minimum
        /// size. Loader mode shows a background image instead, and its tab control is never added
        /// to the form. Sizes go through Scale or SCALE_FACTOR, so the DPI must be known first. The
        /// initial title names table set 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GUI));
            this.guiMenu = new System.Windows.Forms.MainMenu();
            this.guiFile = new System.Windows.Forms.MenuItem();
            this.guiTools = new System.Windows.Forms.MenuItem();
            this.guiHelp = new System.Windows.Forms.MenuItem();
            this.guiStatus = new System.Windows.Forms.StatusStrip();
            guiTabControl = new System.Windows.Forms.TabControl();
            gforceTab = new PelveFen.GForceTabPage();
            brakeTab = new PelveFen.BrakeTabPage();
            accelTab = new PelveFen.AccelTabPage();
            speedTab = new PelveFen.SpeedTabPage();
            steerTab = new PelveFen.SteerTabPage();
            calTab = new PelveFen.CalTabPage();
            velTab = new PelveFen.VelTabPage();
            setTab = new PelveFen.SettingsTabPage();
            this.guiStatus.SuspendLayout();
            guiTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // guiMenu
            // 
            this.guiMenu.MenuItems.Add(this.guiFile);
            this.guiMenu.MenuItems.Add(this.guiTools);
            this.guiMenu.MenuItems.Add(this.guiHelp);
            // 
            // guiFile
            // 
            this.guiFile.Text = "File";
            if (ApplicationConstants.isTuner)
            {
                this.guiFile.MenuItems.Add("New", new System.EventHandler(this.newMenuClick));
            }
            this.guiFile.MenuItems.Add("Open...", new System.EventHandler(this.openMenuClick));
            if (ApplicationConstants.isTuner)
            {
                this.guiFile.MenuItems.Add("-");
                int vehicleTypeCount = VehicleConstants.VEHICLE_TYPE_NAMES.Length;
                vehicleTypeMenus = new MenuItem[vehicleTypeCount];
                for (int x = 0; x < vehicleTypeCount; x++)
                {
                    vehicleTypeMenus[x] = new MenuItem(VehicleConstants.VEHICLE_TYPE_NAMES[x], new System.EventHandler(this.menuVehicleTypeClick));
                    vehicleTypeMenus[x].RadioCheck = true;
                }
                vehicleTypeMenus[(int)VehicleChoiceManager.getInstance().getActiveVehicleType()].Checked = true;
                this.guiFile.MenuItems.Add("Vehicle", vehicleTypeMenus);
            }
            this.guiFile.MenuItems.Add("-");
            this.guiFile.MenuItems.Add("Save", new System.EventHandler(this.saveMenuClick));
            this.guiFile.MenuItems.Add("Save As...", new System.EventHandler(this.saveAsMenuClick));
            this.guiFile.MenuItems.Add("-");
            this.guiFile.MenuItems.Add("Exit", new System.EventHandler(this.exitMenuClick));
            // 
            // guiTools
            // 
            this.guiTools.Text = "Tools";
            this.guiTools.MenuItems.Add("Serial Settings...", new System.EventHandler(this.serialSettingsMenuClick));
            this.guiTools.MenuItems.Add("Codes && Configuration...", new System.EventHandler(this.testPortMenuClick));
            this.guiTools.MenuItems.Add("-");
            this.guiTools.MenuItems.Add("Write All...", new System.EventHandler(this.writeAllMenuClick));
            this.guiTools.MenuItems.Add("Read All...", new System.EventHandler(this.readAllMenuClick));
            this.guiTools.MenuItems.Add("Reset Board", new System.EventHandler(this.resetBoardMenuClick));
            this.guiTools.MenuItems.Add("Zero Travel", new System.EventHandler(this.zeroTravelMenuClick));
            this.guiTools.MenuItems.Add("-");
            this.guiTools.MenuItems.Add("Configure Data Log...", new System.EventHandler(this.switchInputMenuClick));
            this.guiTools.MenuItems.Add("Record Data Log...", new System.EventHandler(this.recordMenuClick));
            // 
            // guiHelp
            // 
            this.guiHelp.Text = "Help";
            if (ApplicationConstants.isTuner)
            {
                this.guiHelp.MenuItems.Add("Open Help Dialog...", new System.EventHandler(this.helpMenuClick));
            }
            this.guiHelp.MenuItems.Add("About TALDANO Suspension " + (ApplicationConstants.isTuner ? "Tuner" : "Loader") + "...", new System.EventHandler(this.aboutMenuClick));
            // 
            // guiStatus
            // 
            this.guiStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.guiStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            new System.Windows.Forms.ToolStripStatusLabel()});
            this.guiStatus.SizingGrip = false;
            this.guiStatus.Stretch = false;
            // 
            // guiTabControl
            // 
            if (ApplicationConstants.isTuner)
            {
                guiTabControl.Controls.Add(gforceTab);
                guiTabControl.Controls.Add(brakeTab);
                guiTabControl.Controls.Add(accelTab);
                guiTabControl.Controls.Add(speedTab);
                guiTabControl.Controls.Add(steerTab);
                guiTabControl.Controls.Add(calTab);
                guiTabControl.Controls.Add(velTab);
                guiTabControl.Controls.Add(setTab);
            }
            guiTabControl.Location = new System.Drawing.Point(Scale(8), Scale(8));
            guiTabControl.SelectedIndex = 0;
            if (ApplicationConstants.isTuner)
            {
                guiTabControl.Size = new System.Drawing.Size(Scale(770), Scale(555));
            }
            else
            {
                this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("taldano-rectangle-small")));
            }
            guiTabControl.TabIndex = 0;
            guiTabControl.SelectedIndexChanged += new System.EventHandler(this.tabSelectionChanged);
            // 
            // GUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            if (ApplicationConstants.isTuner)
            {
                this.MinimumSize = new System.Drawing.Size((int)(SCALE_FACTOR * 810f), (int)(SCALE_FACTOR * 670f));
            }
            else
            {
                this.MinimumSize = new System.Drawing.Size((int)(SCALE_FACTOR * 600f), (int)(SCALE_FACTOR * 200f));
            }
            this.Controls.Add(this.guiStatus);
            if (ApplicationConstants.isTuner)
            {
                this.Controls.Add(guiTabControl);
            }
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.guiFormClosing);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.guiMenu;
            this.Text = makeLocalGuiName(" - New - " + vehMgr.getTableSetNames()[0]);
            this.guiStatus.ResumeLayout(false);
            this.guiStatus.PerformLayout();
            guiTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
