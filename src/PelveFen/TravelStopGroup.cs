/*
 * Shows and edits travel stop settings for four wheels in a GroupBox that holds four
 * TravelStopRowPanel rows, labelled LF, RF, LR and RR, and five buttons that share one click
 * handler. The rows always edit the TravelData set at GUI.EditIndex, one of three sets. Values
 * move from the data to the rows through updateGrid or Reset, and back to the data only through
 * Update. Write passes the stored values to a WritingDialog. Read takes a reply from a
 * ReadingDialog, cuts it at the PI, PJ, PK and PL markers into four slices, hands each slice to
 * the data set and then refreshes the rows. Each row packs a stop and a start position into one
 * UInt16, as high and low bytes, next to a plain current value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelveFen
{
    /// <summary>
    /// Index i means the same corner in data rows, panelStops and labelPosition, so row 0 is LF, 1
    /// is RF, 2 is LR and 3 is RR.
    /// </summary>
    public class TravelStopGroup : GroupBox
    {
        /// <summary>
        /// This is the text form of the displayed set at the last updateSave call; isSaved compares
        /// against it by string equality.
        /// </summary>
        private String lastSave;
        /// <summary>
        /// Every access goes through GUI.EditIndex, which this class reads but never changes.
        /// Changing that index alone does not refresh the rows; updateGrid does.
        /// </summary>
        public TravelData[] data;

        public TravelStopGroup()
        {
            // Three data sets are created, and GUI.EditIndex selects which one the panel shows and
            // edits.
            data = new TravelData[3];
            for (int i = 0; i < 3; i++)
                data[i] = new TravelData();

            // The snapshot is taken before any edits, so a freshly built panel counts as saved.
            updateSave();
            // updateSave reads only data, so it can run before the controls exist.
            InitializeComponent();
        }

        private String currentSave()
        {
            // The snapshot only covers the set selected by GUI.EditIndex, so unsaved edits in
            // other sets are not detected.
            return data[GUI.EditIndex].ToStringSaveData();
        }

        /// <summary>
        /// Within this class, only the constructor calls this method.
        /// </summary>
        private void updateSave()
        {
            lastSave = currentSave();
        }

        private bool isSaved()
        {
            // Any value that differs from the snapshot makes the set count as unsaved, even a
            // value that was edited away and then back through Update and a later read.
            return lastSave.Equals(currentSave());
        }

        public void updateGrid()
        {
            // The columns per data row are: packed compression positions, compression current,
            // packed droop positions and droop current. The position setters cap what they load.
            // The current setters pass values straight to NumericUpDown, which throws
            // ArgumentOutOfRangeException for values above its Maximum.
            for (int i = 0; i < 4; i++)
            {
                panelStops[i].CompMMs = data[GUI.EditIndex].Values[i, 0];
                panelStops[i].CompMilliamps = data[GUI.EditIndex].Values[i, 1];
                panelStops[i].DroopMMs = data[GUI.EditIndex].Values[i, 2];
                panelStops[i].DroopMilliamps = data[GUI.EditIndex].Values[i, 3];
            }
        }

        /// <summary>
        /// One handler serves all five buttons and tells them apart by their caption, so renaming a
        /// button's Text breaks its action.
        /// </summary>
        private void click(object sender, System.EventArgs e)
        {
            switch (((Button)sender).Text)
            {
                // Values pass through the panel getters, so a start above its stop is stored
                // clamped to the stop. For example, stop 40 with start 55 is stored as 40*256+40 =
                // 10280.
                case "Update":
                    // Update copies the grid into the data without calling updateSave, so the
                    // change counts as unsaved until it is saved elsewhere.
                    for (int i = 0; i < 4; i++)
                        data[GUI.EditIndex].Values[i] = new UInt16[] { panelStops[i].CompMMs, panelStops[i].CompMilliamps, panelStops[i].DroopMMs, panelStops[i].DroopMilliamps };

                    break;
                // Reset discards grid edits by reloading the values held in data.
                case "Reset":
                    for (int i = 0; i < 4; i++)
                    {
                        panelStops[i].CompMMs = data[GUI.EditIndex].Values[i, 0];
                        panelStops[i].CompMilliamps = data[GUI.EditIndex].Values[i, 1];
                        panelStops[i].DroopMMs = data[GUI.EditIndex].Values[i, 2];
                        panelStops[i].DroopMilliamps = data[GUI.EditIndex].Values[i, 3];
                    }
                    break;
                // Clear only zeroes the grid; the stored data is unchanged until Update is
                // pressed.
                case "Clear":
                    for (int i = 0; i < 4; i++)
                    {
                        panelStops[i].CompMMs = 0;
                        panelStops[i].CompMilliamps = 0;
                        panelStops[i].DroopMMs = 0;
                        panelStops[i].DroopMilliamps = 0;
                    }
                    break;
                case "Write":
                    // Write sends the stored values, not the grid, so grid edits must be applied
                    // with Update first.
                    WritingDialog writingDialog = new WritingDialog(data[GUI.EditIndex].Values)
                    {
                        StartPosition = FormStartPosition.Manual,
                        Left = this.Left + 100,
                        Top = this.Top + 100
                    };
                    // ShowDialog blocks until the dialog closes, and its result is not examined
                    // here, so the data and the rows stay as they were either way.
                    writingDialog.ShowDialog();
                    break;

                case "Read":
                    DialogResult saveResult = DialogResult.No;

                    // The save prompt only appears when the displayed set differs from the
                    // snapshot taken by updateSave; otherwise the read goes ahead directly.
                    if (!isSaved())
                        saveResult = MessageBox.Show("Any unsaved changes will be lost.\nWould you like to save first?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                    // Cancel at the prompt ends the click with nothing read.
                    if (saveResult == DialogResult.Cancel)
                        return;

                    if (saveResult == DialogResult.Yes)
                    {
                        // The save runs through the main window's save menu handler, which
                        // GUI.getGUI finds from this control. A new MenuItem captioned Save is
                        // passed as the sender.
                        GUI.getGUI(this).saveMenuClick(new MenuItem("Save"), new EventArgs());
                        // After saving, the result is set to No so that the read below still runs.
                        saveResult = DialogResult.No;
                    }

                    if (saveResult == DialogResult.No)
                    {
                        ReadingDialog reader = new ReadingDialog(-4)
                        {
                            StartPosition = FormStartPosition.Manual,
                            Left = this.Left + 100,
                            Top = this.Top + 100
                        };
                        reader.ShowDialog();
                        // An aborted read leaves the data and the grid unchanged.
                        if (reader.isAborted())
                            return;

                        int index = 0;
                        // The reply lines are searched for exact matches of the markers, so a line
                        // holding a marker plus any other text does not count as that marker.
                        String[] read = reader.getStringArray();
                        // A reply that lacks one of the markers cannot be split, so the data is
                        // left as it was.
                        if (Array.IndexOf(read, "PI") < 0 || Array.IndexOf(read, "PJ") < 0 || Array.IndexOf(read, "PK") < 0 || Array.IndexOf(read, "PL") < 0)
                        {
                            MessageBox.Show("The reply from the device is incomplete.\nThe data was not changed.", "Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        // The reply is split at the "PI", "PJ" and "PL" markers into four slices,
                        // one per wheel; each slice starts at its own marker, and the last runs to
                        // the end of the array.
                        index = Array.IndexOf(read, "PI", 0);
                        String[] subArray = new String[Array.IndexOf(read, "PJ", index + 1) - index];
                        Array.Copy(read, index, subArray, 0, subArray.Length);
                        // Each slice reaches overwriteValues with its marker as the first element,
                        // and the first argument picks the wheel row from 0 to 3.
                        data[GUI.EditIndex].overwriteValues(0, subArray);

                        // Advancing by the slice length lands the index on the next marker, so the
                        // following search starts just after it.
                        index += subArray.Length;
                        subArray = new String[Array.IndexOf(read, "PK", index + 1) - index];
                        Array.Copy(read, index, subArray, 0, subArray.Length);
                        data[GUI.EditIndex].overwriteValues(1, subArray);

                        index += subArray.Length;
                        subArray = new String[Array.IndexOf(read, "PL", index + 1) - index];
                        Array.Copy(read, index, subArray, 0, subArray.Length);
                        data[GUI.EditIndex].overwriteValues(2, subArray);

                        index += subArray.Length;
                        // The last slice runs from PL to the end of the reply, so any lines after
                        // the last wheel's data are passed along as well.
                        subArray = new String[read.Length - index];
                        Array.Copy(read, index, subArray, 0, subArray.Length);
                        data[GUI.EditIndex].overwriteValues(3, subArray);

                        // The snapshot is not retaken after a read, so values just read that
                        // differ from it count as unsaved at the next check.
                        updateGrid();
                    }

                    break;

                default:
                    // This case is reached only when a button's Text matches none of the captions
                    // above.
                    MessageBox.Show("Unknown button clicked.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private IContainer components;
        Button butReset;
        Button butUpdate;
        Button butClear;
        Button butRead;
        Button butWrite;

        /// <summary>
        /// These are the four rows, laid out two per line in a two-by-two grid.
        /// </summary>
        TravelStopRowPanel[] panelStops;
        System.Windows.Forms.Label[] labelPosition;
        System.Windows.Forms.Label[] labelValues;
        System.Windows.Forms.Label[] sublabelValues;

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            labelPosition = new System.Windows.Forms.Label[] {
                new System.Windows.Forms.Label(),
                new System.Windows.Forms.Label(),
                new System.Windows.Forms.Label(),
                new System.Windows.Forms.Label() };

            labelValues = new System.Windows.Forms.Label[] {
                new System.Windows.Forms.Label(),
                new System.Windows.Forms.Label(),
                new System.Windows.Forms.Label(),
                new System.Windows.Forms.Label()};

            sublabelValues = new System.Windows.Forms.Label[] {
                new System.Windows.Forms.Label(),
                new System.Windows.Forms.Label(),
                new System.Windows.Forms.Label(),
                new System.Windows.Forms.Label() };

            panelStops = new TravelStopRowPanel[] {
                  new TravelStopRowPanel(),
                  new TravelStopRowPanel(),
                  new TravelStopRowPanel(),
                  new TravelStopRowPanel()};

            butUpdate = new Button();
            butReset = new Button();
            butClear = new Button();
            butRead = new Button();
            butWrite = new Button();

            this.SuspendLayout();

            int offsetPositionLabelY = 5;

            this.Name = "TravelStopGroup";
            this.Size = new Size(GUI.Scale(1000), GUI.Scale(90));

            this.ResumeLayout(false);

            this.Controls.AddRange(panelStops);
            this.Controls.AddRange(labelPosition);
            this.Controls.AddRange(sublabelValues);
            this.Controls.AddRange(labelValues);
            this.Controls.Add(butReset);
            this.Controls.Add(butUpdate);
            this.Controls.Add(butClear);
            this.Controls.Add(butRead);
            this.Controls.Add(butWrite);

            this.Location = new System.Drawing.Point(0, 0);
            this.Size = new System.Drawing.Size((panelStops[0].Width * 2) + GUI.Scale(90), (panelStops[0].Height * 2) + GUI.Scale(90));
            this.TabIndex = 0;
            this.TabStop = false;
            this.Text = "Travel Stops";

            labelValues[0].Text = "Compression";
            labelValues[0].Width = labelValues[0].PreferredWidth;
            labelValues[0].Location = new System.Drawing.Point(GUI.Scale(29) + (panelStops[0].Width - (labelValues[0].Width * 2)) / 4, GUI.Scale(10));

            labelValues[1].Text = "Droop";
            labelValues[1].Width = labelValues[1].PreferredWidth;
            labelValues[1].Location = new System.Drawing.Point(GUI.Scale(29) + ((panelStops[0].Width * 3) - (labelValues[1].Width * 2)) / 4, GUI.Scale(10));

            labelValues[2].Text = "Compression";
            labelValues[2].Width = labelValues[2].PreferredWidth;
            labelValues[2].Location = new System.Drawing.Point(GUI.Scale(69) + ((panelStops[0].Width * 5) - (labelValues[2].Width * 2)) / 4, GUI.Scale(10));

            labelValues[3].Text = "Droop";
            labelValues[3].Width = labelValues[3].PreferredWidth;
            labelValues[3].Location = new System.Drawing.Point(GUI.Scale(69) + ((panelStops[0].Width * 7) - (labelValues[3].Width * 2)) / 4, GUI.Scale(10));

            String defaultText = "Stop(mm) Start(mm)  Current(mA)";
            sublabelValues[0].Text = defaultText;
            sublabelValues[0].Width = sublabelValues[0].PreferredWidth;
            sublabelValues[0].Location = new System.Drawing.Point(GUI.Scale(23) + (panelStops[0].Width - (sublabelValues[0].Width * 2)) / 4, GUI.Scale(25));

            sublabelValues[1].Text = defaultText;
            sublabelValues[1].Width = sublabelValues[1].PreferredWidth;
            sublabelValues[1].Location = new System.Drawing.Point(GUI.Scale(33) + ((panelStops[0].Width * 3) - (sublabelValues[1].Width * 2)) / 4, GUI.Scale(25));

            sublabelValues[2].Text = defaultText;
            sublabelValues[2].Width = sublabelValues[2].PreferredWidth;
            sublabelValues[2].Location = new System.Drawing.Point(GUI.Scale(72) + ((panelStops[0].Width * 5) - (sublabelValues[2].Width * 2)) / 4, GUI.Scale(25));

            sublabelValues[3].Text = defaultText;
            sublabelValues[3].Width = sublabelValues[3].PreferredWidth;
            sublabelValues[3].Location = new System.Drawing.Point(GUI.Scale(82) + ((panelStops[0].Width * 7) - (sublabelValues[3].Width * 2)) / 4, GUI.Scale(25));

            labelPosition[0].Text = "LF";
            labelPosition[1].Text = "RF";
            labelPosition[2].Text = "LR";
            labelPosition[3].Text = "RR";

            for (int i = 0; i < 4; i++)
            {
                labelPosition[i].Location = new System.Drawing.Point(GUI.Scale(6) + (i % 2) * (panelStops[0].Width + 50), GUI.Scale(45) + (i / 2) * (panelStops[0].Height + offsetPositionLabelY));
                labelPosition[i].Width = labelPosition[i].PreferredWidth;

                panelStops[i].Location = new System.Drawing.Point(GUI.Scale(27) + (i % 2) * (panelStops[0].Width + 50), GUI.Scale(43) + (i / 2) * (panelStops[0].Height + offsetPositionLabelY));
                panelStops[i].TabIndex = i;
            }

            butUpdate.Location = new System.Drawing.Point(GUI.Scale(53), GUI.Scale(100));
            butUpdate.AutoSize = true;
            butUpdate.Name = "Threshold";
            butUpdate.TabIndex = 4;
            butUpdate.Text = "Update";
            butUpdate.UseVisualStyleBackColor = true;
            butUpdate.Click += new System.EventHandler(click);

            butReset.Location = new System.Drawing.Point(GUI.Scale(183), GUI.Scale(100));
            butReset.AutoSize = true;
            butReset.Name = "Threshold";
            butReset.TabIndex = 5;
            butReset.Text = "Reset";
            butReset.UseVisualStyleBackColor = true;
            butReset.Click += new System.EventHandler(click);

            butClear.Location = new System.Drawing.Point(GUI.Scale(313), GUI.Scale(100));
            butClear.AutoSize = true;
            butClear.Name = "Threshold";
            butClear.TabIndex = 6;
            butClear.Text = "Clear";
            butClear.UseVisualStyleBackColor = true;
            butClear.Click += new System.EventHandler(click);

            butRead.Location = new System.Drawing.Point(GUI.Scale(443), GUI.Scale(100));
            butRead.AutoSize = true;
            butRead.Name = "Threshold";
            butRead.TabIndex = 7;
            butRead.Text = "Read";
            butRead.UseVisualStyleBackColor = true;
            butRead.Click += new System.EventHandler(click);

            butWrite.Location = new System.Drawing.Point(GUI.Scale(573), GUI.Scale(100));
            butWrite.AutoSize = true;
            butWrite.Name = "Threshold";
            butWrite.TabIndex = 8;
            butWrite.Text = "Write";
            butWrite.UseVisualStyleBackColor = true;
            butWrite.Click += new System.EventHandler(click);
        }
        #endregion
    }

    /// <summary>
    /// This is one wheel's row of compression and droop stop, start and current inputs, exchanged
    /// as packed UInt16 values.
    /// </summary>
    public class TravelStopRowPanel : Panel
    {
        /// <summary>
        /// This constant is both the Maximum of the position controls and the cap in the packed
        /// getters and setters, so those limits stay the same.
        /// </summary>
        private const UInt16 MaxMM = 85;

        public TravelStopRowPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DroopMMs repeats this packing over the droop controls.
        /// </summary>
        public UInt16 CompMMs
        {
            get
            {
                UInt16 stop = (UInt16)numCompStop.Value;
                if (stop > MaxMM)
                    stop = MaxMM;
                UInt16 trig = (UInt16)numCompTrigger.Value;
                // The start position is clamped so it never exceeds the stop position, both when
                // reading the controls and when loading a packed value.
                if (trig > stop)
                    trig = stop;

                // The stop position goes in the high byte and the start position in the low byte,
                // so both must stay at or below 255; for example, stop 60 and start 20 pack to
                // 60*256+20 = 15380.
                return (UInt16)((stop << 8) + trig);
            }
            set
            {
                // The stop is capped at MaxMM before assignment because NumericUpDown throws when
                // given a value above its Maximum of 85.
                UInt16 stop = (UInt16)(value >> 8);
                if (stop > MaxMM)
                    stop = MaxMM;

                numCompStop.Value = stop;

                // The low byte is recovered by subtracting the high byte times 256; for example,
                // 15380 - 60*256 = 20.
                UInt16 trig = (UInt16)(value - ((value >> 8) * (1 << 8)));
                // A packed value whose start exceeds its stop, or whose stop was capped, loads
                // with the start cut to the stop. For example, 0x6450 (stop 100, start 80) loads
                // as stop 85 and start 80, and 0x2050 (stop 32, start 80) loads as 32 and 32.
                if (trig > stop)
                    trig = stop;

                numCompTrigger.Value = trig;
            }
        }

        public UInt16 CompMilliamps
        {
            get
            {
                return (UInt16)numCompCurrent.Value;
            }
            set
            {
                // Unlike the position setters, this setter has no cap, so a value above
                // Travel.MaxP makes NumericUpDown throw ArgumentOutOfRangeException.
                numCompCurrent.Value = value;
            }
        }

        public UInt16 DroopMMs
        {
            get
            {
                UInt16 stop = (UInt16)numDroopStop.Value;
                if (stop > MaxMM)
                    stop = MaxMM;
                UInt16 trig = (UInt16)numDroopTrigger.Value;
                if (trig > stop)
                    trig = stop;

                // For example, stop 85 with start 0 packs to 85*256 = 21760.
                return (UInt16)((stop << 8) + trig);
            }
            set
            {
                UInt16 stop = (UInt16)(value >> 8);
                if (stop > MaxMM)
                    stop = MaxMM;

                numDroopStop.Value = stop;

                UInt16 trig = (UInt16)(value - ((value >> 8) * (1 << 8)));
                if (trig > stop)
                    trig = stop;

                numDroopTrigger.Value = trig;
            }
        }

        public UInt16 DroopMilliamps
        {
            get
            {
                return (UInt16)numDroopCurrent.Value;
            }
            set
            {
                numDroopCurrent.Value = value;
            }
        }

        /// <summary>
        /// Selecting the zero text on entry means typing replaces it instead of being appended
        /// after it.
        /// </summary>
        private void numEntry(object sender, System.EventArgs e)
        {
            // The check uses Value, so a box that shows a non-zero number keeps the caret wherever
            // the click or tab placed it.
            if (((NumericUpDown)sender).Value == 0)
                ((NumericUpDown)sender).Select(0, ((NumericUpDown)sender).Text.Length);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Each direction has a stop box, a start box and a current box, and the packed properties
        /// above map the stop and start boxes to one value.
        /// </summary>
        NumericUpDown numCompStop;
        NumericUpDown numCompTrigger;

        NumericUpDown numCompCurrent;

        NumericUpDown numDroopStop;
        NumericUpDown numDroopTrigger;

        NumericUpDown numDroopCurrent;

        private IContainer components;

        /// <summary>
        /// The boxes are placed left to right, with offsetMargin between boxes within a direction
        /// and offsetGroup between compression and droop, and tab indexes 0 to 5 follow that order.
        /// The position boxes take MaxMM as Maximum and the current boxes take Travel.MaxP. The
        /// later Size assignment replaces the earlier one.
        /// </summary>
        private void InitializeComponent()
        {
            numCompStop = new System.Windows.Forms.NumericUpDown();
            numCompTrigger = new System.Windows.Forms.NumericUpDown();
            numCompCurrent = new System.Windows.Forms.NumericUpDown();
            numDroopStop = new System.Windows.Forms.NumericUpDown();
            numDroopTrigger = new System.Windows.Forms.NumericUpDown();
            numDroopCurrent = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(numCompStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numCompTrigger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numCompCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numDroopStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numDroopTrigger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numDroopCurrent)).BeginInit();
            this.SuspendLayout();

            int boxWidth = GUI.Scale(36);
            int offsetWidth = GUI.Scale(49);
            int offsetMargin = GUI.Scale(12);
            int offsetGroup = GUI.Scale(18);

            UInt16 maxTravel = MaxMM;

            int maxCurrent = Travel.MaxP;

            int left = 0;

            this.Size = new Size(GUI.Scale(1000), GUI.Scale(77));
            ((System.ComponentModel.ISupportInitialize)(numCompStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numCompTrigger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numCompCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numDroopStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numDroopTrigger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numDroopCurrent)).EndInit();
            this.ResumeLayout(false);

            this.Controls.Add(numCompStop);
            this.Controls.Add(numCompTrigger);

            this.Controls.Add(numCompCurrent);

            this.Controls.Add(numDroopStop);
            this.Controls.Add(numDroopTrigger);

            this.Controls.Add(numDroopCurrent);

            this.Location = new System.Drawing.Point(0, 0);
            this.Size = new System.Drawing.Size((boxWidth * 4) + (offsetWidth * 2) + (offsetMargin * 4) + offsetGroup, GUI.Scale(20));

            numCompStop.Location = new System.Drawing.Point(GUI.Scale(0), GUI.Scale(0));
            numCompStop.Size = new System.Drawing.Size(boxWidth, GUI.Scale(20));
            numCompStop.TabIndex = 0;
            numCompStop.Minimum = 0;
            numCompStop.Maximum = maxTravel;
            numCompStop.DecimalPlaces = 0;
            numCompStop.Increment = 1;
            numCompStop.Click += new EventHandler(numEntry);
            numCompStop.Enter += new EventHandler(numEntry);

            left = boxWidth + offsetMargin;
            numCompTrigger.Location = new System.Drawing.Point(left, GUI.Scale(0));
            numCompTrigger.Size = new System.Drawing.Size(boxWidth, GUI.Scale(20));
            numCompTrigger.TabIndex = 1;
            numCompTrigger.Minimum = 0;
            numCompTrigger.Maximum = maxTravel;
            numCompTrigger.DecimalPlaces = 0;
            numCompTrigger.Increment = 1;
            numCompTrigger.Click += new EventHandler(numEntry);
            numCompTrigger.Enter += new EventHandler(numEntry);

            left = left + boxWidth + offsetMargin;
            numCompCurrent.Location = new System.Drawing.Point(left, GUI.Scale(0));
            numCompCurrent.Size = new System.Drawing.Size(offsetWidth, GUI.Scale(20));
            numCompCurrent.TabIndex = 2;
            numCompCurrent.Minimum = 0;
            numCompCurrent.Maximum = maxCurrent;
            numCompCurrent.DecimalPlaces = 0;
            numCompCurrent.Increment = 1;
            numCompCurrent.Click += new EventHandler(numEntry);
            numCompCurrent.Enter += new EventHandler(numEntry);

            left = left + offsetWidth + offsetGroup;
            numDroopStop.Location = new System.Drawing.Point(left, GUI.Scale(0));
            numDroopStop.Size = new System.Drawing.Size(boxWidth, GUI.Scale(20));
            numDroopStop.TabIndex = 3;
            numDroopStop.Minimum = 0;
            numDroopStop.Maximum = maxTravel;
            numDroopStop.DecimalPlaces = 0;
            numDroopStop.Increment = 1;
            numDroopStop.Click += new EventHandler(numEntry);
            numDroopStop.Enter += new EventHandler(numEntry);

            left = left + boxWidth + offsetMargin;
            numDroopTrigger.Location = new System.Drawing.Point(left, GUI.Scale(0));
            numDroopTrigger.Size = new System.Drawing.Size(boxWidth, GUI.Scale(20));
            numDroopTrigger.TabIndex = 4;
            numDroopTrigger.Minimum = 0;
            numDroopTrigger.Maximum = maxTravel;
            numDroopTrigger.DecimalPlaces = 0;
            numDroopTrigger.Increment = 1;
            numDroopTrigger.Click += new EventHandler(numEntry);
            numDroopTrigger.Enter += new EventHandler(numEntry);

            left = left + boxWidth + offsetMargin;
            numDroopCurrent.Location = new System.Drawing.Point(left, GUI.Scale(0));
            numDroopCurrent.Size = new System.Drawing.Size(offsetWidth, GUI.Scale(20));
            numDroopCurrent.TabIndex = 5;
            numDroopCurrent.Minimum = 0;
            numDroopCurrent.Maximum = maxCurrent;
            numDroopCurrent.DecimalPlaces = 0;
            numDroopCurrent.Increment = 1;
            numDroopCurrent.Click += new EventHandler(numEntry);
            numDroopCurrent.Enter += new EventHandler(numEntry);
        }
        #endregion
    }
}
