/*
 * Two WinForms group boxes edit controller parameters and show or hide parts of themselves when
 * the active vehicle changes. GForceThresGroup holds half-step rate fields exposed as bytes scaled
 * by two, a whole-number trigger and a mix percentage scaled by ten, and its Update and Reset
 * buttons call whatever handler the owner assigns. GOutGroup keeps a GOutData model, copies it
 * into its fields with updateGrid and back with updateDataFromDisplay, and reads it from or writes
 * it to the controller through dialogs. Both register with the shared VehicleChoiceManager when
 * constructed and react in vehicleChanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace PelveFen
{
    public class GForceThresGroup : GroupBox, VehicleChangeListener
    {
        private VehicleChoiceManager vehMgr = VehicleChoiceManager.getInstance();

        IContainer components;
        Button butReset;
        Button butUpdate;
        NumericUpDown numTrigger;
        NumericUpDown numMax;
        NumericUpDown numLat;
        NumericUpDown numLng;
        NumericUpDown numMixing;
        Label labelTrigger;
        Label labelMax;
        Label labelLat;
        Label labelLng;
        Label labelMixing;

        public GForceThresGroup()
        {
            InitializeComponent();

            vehMgr.addVehicleChangeListener(this);
        }

        /// <summary>
        /// Write-only: each assignment adds the handler to both buttons again, so assigning twice
        /// makes one click run it twice; the handler must tell the buttons apart by sender.
        /// </summary>
        public EventHandler ButtonClickEvent
        {
            set
            {
                butReset.Click += new EventHandler(value);
                butUpdate.Click += new EventHandler(value);
            }
        }

        /// <summary>
        /// Exposed as a count of half steps, for example 12.5 in the box reads as 25, and setting
        /// 25 shows 12.5; the box maximum of 100 gives at most 200, which fits a byte.
        /// </summary>
        public byte LngRate
        {
            get
            {
                return (byte)decimal.Round(numLng.Value * 2, 0);
            }
            set
            {
                numLng.Value = decimal.Round(value, 0) / 2;
            }
        }
        public byte LatRate
        {
            get
            {
                return (byte)decimal.Round(numLat.Value * 2, 0);
            }
            set
            {
                numLat.Value = decimal.Round(value, 0) / 2;
            }
        }
        public byte MaxRate
        {
            get
            {
                return (byte)decimal.Round(numMax.Value * 2, 0);
            }
            set
            {
                numMax.Value = decimal.Round(value, 0) / 2;
            }
        }
        /// <summary>
        /// Unscaled whole number from 0 to 255, since this box has no decimal places.
        /// </summary>
        public byte RateTrigger
        {
            get
            {
                return (byte)numTrigger.Value;
            }
            set
            {
                numTrigger.Value = value;
            }
        }

        /// <summary>
        /// Exposed in tenths, for example 45.5 reads as 455, and setting 455 shows 45.5; a set
        /// value above 1000 lies past the box maximum of 100, which NumericUpDown rejects with an
        /// exception.
        /// </summary>
        public ushort MixingPercent
        {
            get
            {
                return (ushort)decimal.Round(numMixing.Value * 10, 0);
            }
            set
            {
                numMixing.Value = decimal.Round(value, 0) / 10;
            }
        }

        /// <summary>
        /// Snaps a typed value to the nearest half, for example 12.3 doubles to 24.6, rounds to 25
        /// and becomes 12.5; decimal.Round rounds halves to even, so 12.25 becomes 12.0. Setting
        /// Value raises ValueChanged again, but the snapped value passes the check, so it stops
        /// there.
        /// </summary>
        private void valueChanged(Object sender, EventArgs e)
        {
            // Checks the value itself for a whole or half step.
            if (((NumericUpDown)sender).Value % 0.5M != 0)
            {
                ((NumericUpDown)sender).Value = decimal.Round(((NumericUpDown)sender).Value * 2.0M, 0) / 2.0M;
            }
        }

        /// <summary>
        /// Selects the text of a zero value so that typing replaces the 0 instead of adding digits
        /// to it.
        /// </summary>
        private void numEntry(Object sender, EventArgs e)
        {
            if (((NumericUpDown)sender).Value == 0)
            {
                ((NumericUpDown)sender).Select(0, 3);
            }
        }

        public void vehicleChanged()
        {
            setVisibility();
        }

        /// <summary>
        /// Also runs at the end of InitializeComponent, so the mixing field starts out matching the
        /// vehicle active at construction.
        /// </summary>
        private void setVisibility()
        {
            if (vehMgr.getActiveVehicleHasGOut())
            {
                numMixing.Visible = true;
                labelMixing.Visible = true;
            }
            else
            {
                numMixing.Visible = false;
                labelMixing.Visible = false;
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

        private void InitializeComponent()
        {
            this.labelLng = new System.Windows.Forms.Label();
            this.labelLat = new System.Windows.Forms.Label();
            this.labelMax = new System.Windows.Forms.Label();
            this.labelTrigger = new System.Windows.Forms.Label();
            this.labelMixing = new System.Windows.Forms.Label();
            this.numLng = new System.Windows.Forms.NumericUpDown();
            this.numLat = new System.Windows.Forms.NumericUpDown();
            this.numMax = new System.Windows.Forms.NumericUpDown();
            this.numTrigger = new System.Windows.Forms.NumericUpDown();
            this.numMixing = new System.Windows.Forms.NumericUpDown();
            this.butUpdate = new System.Windows.Forms.Button();
            this.butReset = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numLng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTrigger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMixing)).BeginInit();
            this.SuspendLayout();
            // 
            // GForceThresGroup
            // 
            this.Name = "GForceThresGroup";
            ((System.ComponentModel.ISupportInitialize)(this.numLng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTrigger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMixing)).EndInit();
            this.ResumeLayout(false);
            this.Controls.Add(this.butReset);
            this.Controls.Add(this.butUpdate);
            this.Controls.Add(this.numTrigger);
            this.Controls.Add(this.numMax);
            this.Controls.Add(this.numLat);
            this.Controls.Add(this.numLng);
            this.Controls.Add(this.numMixing);
            this.Controls.Add(this.labelTrigger);
            this.Controls.Add(this.labelMax);
            this.Controls.Add(this.labelLat);
            this.Controls.Add(this.labelLng);
            this.Controls.Add(this.labelMixing);
            this.Location = new System.Drawing.Point(GUI.Scale(0), GUI.Scale(0));
            this.Size = new System.Drawing.Size(GUI.Scale(736), GUI.Scale(80));
            this.TabIndex = 0;
            this.TabStop = false;
            this.Text = "G Comfort Parameters";
            this.labelLng.AutoSize = true;
            this.labelLng.Location = new System.Drawing.Point(GUI.Scale(9), GUI.Scale(19));
            this.labelLng.Size = new System.Drawing.Size(GUI.Scale(54), GUI.Scale(13));
            this.labelLng.TabIndex = 0;
            this.labelLng.Text = "Default Rate:";
            this.labelMax.AutoSize = true;
            this.labelMax.Location = new System.Drawing.Point(GUI.Scale(170), GUI.Scale(19));
            this.labelMax.Size = new System.Drawing.Size(GUI.Scale(56), GUI.Scale(13));
            this.labelMax.TabIndex = 2;
            this.labelMax.Text = "Offset:";
            this.labelTrigger.AutoSize = true;
            this.labelTrigger.Location = new System.Drawing.Point(GUI.Scale(296), GUI.Scale(19));
            this.labelTrigger.Size = new System.Drawing.Size(GUI.Scale(69), GUI.Scale(13));
            this.labelTrigger.TabIndex = 3;
            this.labelTrigger.Text = "Sensitivity:";
            this.labelLat.AutoSize = true;
            this.labelLat.Location = new System.Drawing.Point(GUI.Scale(438), GUI.Scale(19));
            this.labelLat.Size = new System.Drawing.Size(GUI.Scale(51), GUI.Scale(13));
            this.labelLat.TabIndex = 1;
            this.labelLat.Text = "G Rate Max:";
            this.labelMixing.AutoSize = true;
            this.labelMixing.Location = new System.Drawing.Point(GUI.Scale(600), GUI.Scale(19));
            this.labelMixing.Size = new System.Drawing.Size(GUI.Scale(51), GUI.Scale(13));
            this.labelMixing.TabIndex = 4;
            this.labelMixing.Text = "G Mix (%):";
            // 
            // numLng
            // 
            this.numLng.Location = new System.Drawing.Point(GUI.Scale(88), GUI.Scale(18));
            this.numLng.Size = new System.Drawing.Size(GUI.Scale(54), GUI.Scale(20));
            this.numLng.TabIndex = 4;
            this.numLng.Minimum = 0M;
            this.numLng.Maximum = 100M;
            this.numLng.DecimalPlaces = 1;
            this.numLng.Increment = 0.5M;
            this.numLng.ValueChanged += new System.EventHandler(this.valueChanged);
            this.numLng.Click += new System.EventHandler(this.numEntry);
            this.numLng.Enter += new System.EventHandler(this.numEntry);
            // 
            // numLat
            // 
            this.numLat.Location = new System.Drawing.Point(GUI.Scale(218), GUI.Scale(18));
            this.numLat.Size = new System.Drawing.Size(GUI.Scale(54), GUI.Scale(20));
            this.numLat.TabIndex = 5;
            this.numLat.Minimum = 0M;
            this.numLat.Maximum = 100M;
            this.numLat.DecimalPlaces = 1;
            this.numLat.Increment = 0.5M;
            this.numLat.ValueChanged += new System.EventHandler(this.valueChanged);
            this.numLat.Click += new System.EventHandler(this.numEntry);
            this.numLat.Enter += new System.EventHandler(this.numEntry);
            // 
            // numTrigger
            // 
            this.numTrigger.Location = new System.Drawing.Point(GUI.Scale(360), GUI.Scale(18));
            this.numTrigger.Size = new System.Drawing.Size(GUI.Scale(54), GUI.Scale(20));
            this.numTrigger.TabIndex = 6;
            this.numTrigger.Minimum = 0.0M;
            this.numTrigger.Maximum = 255.0M;
            this.numTrigger.Click += new System.EventHandler(this.numEntry);
            this.numTrigger.Enter += new System.EventHandler(this.numEntry);
            // 
            // numMax
            // 
            this.numMax.Location = new System.Drawing.Point(GUI.Scale(515), GUI.Scale(18));
            this.numMax.Size = new System.Drawing.Size(GUI.Scale(54), GUI.Scale(20));
            this.numMax.TabIndex = 7;
            this.numMax.Minimum = 0M;
            this.numMax.Maximum = 100M;
            this.numMax.DecimalPlaces = 1;
            this.numMax.Increment = 0.5M;
            this.numMax.ValueChanged += new System.EventHandler(this.valueChanged);
            this.numMax.Click += new System.EventHandler(this.numEntry);
            this.numMax.Enter += new System.EventHandler(this.numEntry);
            // 
            // numMixing
            // 
            this.numMixing.Location = new System.Drawing.Point(GUI.Scale(662), GUI.Scale(18));
            this.numMixing.Size = new System.Drawing.Size(GUI.Scale(54), GUI.Scale(20));
            this.numMixing.TabIndex = 8;
            this.numMixing.Minimum = 0.0M;
            this.numMixing.Maximum = 100.0M;
            this.numMixing.DecimalPlaces = 1;
            this.numMixing.Increment = 0.1M;
            this.numMixing.Value = 100.0M;
            this.numMixing.Click += new System.EventHandler(this.numEntry);
            this.numMixing.Enter += new System.EventHandler(this.numEntry);
            // 
            // butUpdate
            // 
            this.butUpdate.Location = new System.Drawing.Point(GUI.Scale(226), GUI.Scale(45));
            this.butUpdate.AutoSize = true;
            this.butUpdate.Name = "G-C-Parameters";
            this.butUpdate.TabIndex = 9;
            this.butUpdate.Text = "Update";
            this.butUpdate.UseVisualStyleBackColor = true;
            // 
            // butReset
            // 
            this.butReset.Location = new System.Drawing.Point(GUI.Scale(431), GUI.Scale(45));
            this.butReset.AutoSize = true;
            this.butReset.Name = "G-C-Parameters";
            this.butReset.TabIndex = 10;
            this.butReset.Text = "Reset";
            this.butReset.UseVisualStyleBackColor = true;
            this.setVisibility();
        }
    }

    public class GOutGroup : GroupBox, VehicleChangeListener
    {
        public const ushort MAX_CURRENT = 2000;
        public const ushort MAX_DURATION = 2000;

        private VehicleChoiceManager vehMgr = VehicleChoiceManager.getInstance();

        /// <summary>
        /// Snapshot of the save string, compared by isSaved with the current one to decide whether
        /// to warn before a read overwrites the data.
        /// </summary>
        private String lastSave;
        public GOutData data;

        IContainer components;
        Button butRead;
        Button butWrite;
        Button butUpdate;
        Button butReset;
        NumericUpDown numLF;
        NumericUpDown numRF;
        NumericUpDown numLR;
        NumericUpDown numRR;
        NumericUpDown numDuration;
        Label labelLF;
        Label labelRF;
        Label labelLR;
        Label labelRR;
        Label labelDuration;

        public GOutGroup()
        {
            // data must exist before updateSave takes its snapshot and before any later updateGrid
            // reads it.
            data = new GOutData();
            updateSave();

            InitializeComponent();

            vehMgr.addVehicleChangeListener(this);
        }

        private String currentSave()
        {
            return data.ToStringSaveData();
        }

        private void updateSave()
        {
            lastSave = currentSave();
        }

        private bool isSaved()
        {
            return lastSave.Equals(currentSave());
        }

        /// <summary>
        /// Duration is kept in hundredths of a second, for example 250 shows as 2.50; values past
        /// 2000 or 2000 hundredths exceed the box maximums and make NumericUpDown throw.
        /// </summary>
        public void updateGrid()
        {
            numLF.Value = data.Values.LeftFront;
            numRF.Value = data.Values.RightFront;
            numLR.Value = data.Values.LeftRear;
            numRR.Value = data.Values.RightRear;
            numDuration.Value = (decimal)data.Values.Duration / 100;
        }

        /// <summary>
        /// Keeps the passed object itself as data, then refreshes the boxes from it.
        /// </summary>
        public void setData(GOutData newData)
        {
            data = newData;
            updateGrid();
        }
        public String getDataAsString()
        {
            return data.ToStringSaveData();
        }

        /// <summary>
        /// Reverse of updateGrid: 2.50 seconds becomes 250; the casts drop any fraction.
        /// </summary>
        private void updateDataFromDisplay()
        {
            data.Values.LeftFront = (ushort)numLF.Value;
            data.Values.RightFront = (ushort)numRF.Value;
            data.Values.LeftRear = (ushort)numLR.Value;
            data.Values.RightRear = (ushort)numRR.Value;
            data.Values.Duration = (ushort)(numDuration.Value * 100);
        }

        private void numEntry(Object sender, EventArgs e)
        {
            if (((NumericUpDown)sender).Value == 0)
            {
                ((NumericUpDown)sender).Select(0, 4);
            }
        }

        /// <summary>
        /// Chooses the action by the button's Text, so changing a caption changes which branch
        /// runs.
        /// </summary>
        private void buttonClick(Object sender, EventArgs e)
        {
            String text = ((Control)sender).Text;
            if (text.Equals("Update"))
            {
                updateDataFromDisplay();
            }
            else if (text.Equals("Reset"))
            {
                updateGrid();
            }
            else if (text.Equals("Write to Controller"))
            {
                WritingDialog w = new WritingDialog(data.Values);
                w.StartPosition = FormStartPosition.Manual;
                w.Left = this.Left + 100;
                w.Top = this.Top + 100;
                w.ShowDialog();
            }
            else if (text.Equals("Read from Controller"))
            {
                // Starts as No so that when nothing is unsaved the read goes ahead with no prompt.
                DialogResult result = DialogResult.No;
                if (!isSaved())
                {
                    result = MessageBox.Show("Any unsaved changes will be lost.\nWould you like to save first?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                }
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                // Saving goes through the main window's save handler, then the read carries on as
                // if No were chosen.
                if (result == DialogResult.Yes)
                {
                    GUI.getGUI(this).saveMenuClick(new MenuItem("Save"), new EventArgs());
                    result = DialogResult.No;
                }
                if (result == DialogResult.No)
                {
                    ReadingDialog d = new ReadingDialog(17);
                    d.StartPosition = FormStartPosition.Manual;
                    d.Left = this.Left + 100;
                    d.Top = this.Top + 100;
                    d.ShowDialog();
                    if (d.isAborted())
                    {
                        return;
                    }
                    String[] array = d.getStringArray();
                    // The first entry from the dialog is dropped and only the rest go to
                    // overwriteValues.
                    String[] goutRead = new String[array.Length - 1];
                    Array.Copy(array, 1, goutRead, 0, goutRead.Length);
                    data.overwriteValues(goutRead);
                    updateGrid();
                }
            }
        }

        /// <summary>
        /// Hides the whole group when the vehicle has no G out, whereas GForceThresGroup hides only
        /// its mixing field.
        /// </summary>
        public void vehicleChanged()
        {
            if (vehMgr.getActiveVehicleHasGOut())
            {
                this.Visible = true;
            }
            else
            {
                this.Visible = false;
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

        private void InitializeComponent()
        {
            this.labelLF = new System.Windows.Forms.Label();
            this.labelRF = new System.Windows.Forms.Label();
            this.labelLR = new System.Windows.Forms.Label();
            this.labelRR = new System.Windows.Forms.Label();
            this.labelDuration = new System.Windows.Forms.Label();
            this.numLF = new System.Windows.Forms.NumericUpDown();
            this.numRF = new System.Windows.Forms.NumericUpDown();
            this.numLR = new System.Windows.Forms.NumericUpDown();
            this.numRR = new System.Windows.Forms.NumericUpDown();
            this.numDuration = new System.Windows.Forms.NumericUpDown();
            this.butUpdate = new System.Windows.Forms.Button();
            this.butReset = new System.Windows.Forms.Button();
            this.butRead = new System.Windows.Forms.Button();
            this.butWrite = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numLF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDuration)).BeginInit();
            this.SuspendLayout();
            // 
            // GOutGroup
            // 
            this.Name = "GOutGroup";
            ((System.ComponentModel.ISupportInitialize)(this.numLF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDuration)).EndInit();
            this.ResumeLayout(false);
            this.Controls.Add(this.butRead);
            this.Controls.Add(this.butWrite);
            this.Controls.Add(this.butUpdate);
            this.Controls.Add(this.butReset);
            this.Controls.Add(this.numLF);
            this.Controls.Add(this.numRF);
            this.Controls.Add(this.numLR);
            this.Controls.Add(this.numRR);
            this.Controls.Add(this.numDuration);
            this.Controls.Add(this.labelLF);
            this.Controls.Add(this.labelRF);
            this.Controls.Add(this.labelLR);
            this.Controls.Add(this.labelRR);
            this.Controls.Add(this.labelDuration);
            this.Location = new System.Drawing.Point(GUI.Scale(0), GUI.Scale(0));
            this.Size = new System.Drawing.Size(GUI.Scale(330), GUI.Scale(195));
            this.TabIndex = 0;
            this.TabStop = false;
            this.Text = "G Out Parameters";
            this.labelLF.AutoSize = true;
            this.labelLF.Location = new System.Drawing.Point(GUI.Scale(9), GUI.Scale(22));
            this.labelLF.Size = new System.Drawing.Size(GUI.Scale(69), GUI.Scale(13));
            this.labelLF.Text = "Left Front (mA):";
            this.labelRF.AutoSize = true;
            this.labelRF.Location = new System.Drawing.Point(GUI.Scale(170), GUI.Scale(22));
            this.labelRF.Size = new System.Drawing.Size(GUI.Scale(56), GUI.Scale(13));
            this.labelRF.Text = "Right Front (mA):";
            this.labelLR.AutoSize = true;
            this.labelLR.Location = new System.Drawing.Point(GUI.Scale(9), GUI.Scale(51));
            this.labelLR.Size = new System.Drawing.Size(GUI.Scale(51), GUI.Scale(13));
            this.labelLR.Text = "Left Rear (mA):";
            this.labelRR.AutoSize = true;
            this.labelRR.Location = new System.Drawing.Point(GUI.Scale(170), GUI.Scale(51));
            this.labelRR.Size = new System.Drawing.Size(GUI.Scale(54), GUI.Scale(13));
            this.labelRR.Text = "Right Rear (mA):";
            this.labelDuration.AutoSize = true;
            this.labelDuration.Location = new System.Drawing.Point(GUI.Scale(100), GUI.Scale(85));
            this.labelDuration.Size = new System.Drawing.Size(GUI.Scale(51), GUI.Scale(13));
            this.labelDuration.Text = "Duration (sec):";
            // 
            // numLF
            // 
            this.numLF.Location = new System.Drawing.Point(GUI.Scale(88), GUI.Scale(21));
            this.numLF.Size = new System.Drawing.Size(GUI.Scale(54), GUI.Scale(20));
            this.numLF.TabIndex = 0;
            this.numLF.Minimum = 0.0M;
            this.numLF.Maximum = 2000.0M;
            this.numLF.Click += new System.EventHandler(this.numEntry);
            this.numLF.Enter += new System.EventHandler(this.numEntry);
            // 
            // numRF
            // 
            this.numRF.Location = new System.Drawing.Point(GUI.Scale(260), GUI.Scale(21));
            this.numRF.Size = new System.Drawing.Size(GUI.Scale(54), GUI.Scale(20));
            this.numRF.TabIndex = 1;
            this.numRF.Minimum = 0.0M;
            this.numRF.Maximum = 2000.0M;
            this.numRF.Click += new System.EventHandler(this.numEntry);
            this.numRF.Enter += new System.EventHandler(this.numEntry);
            // 
            // numLR
            // 
            this.numLR.Location = new System.Drawing.Point(GUI.Scale(88), GUI.Scale(50));
            this.numLR.Size = new System.Drawing.Size(GUI.Scale(54), GUI.Scale(20));
            this.numLR.TabIndex = 2;
            this.numLR.Minimum = 0.0M;
            this.numLR.Maximum = 2000.0M;
            this.numLR.Click += new System.EventHandler(this.numEntry);
            this.numLR.Enter += new System.EventHandler(this.numEntry);
            // 
            // numRR
            // 
            this.numRR.Location = new System.Drawing.Point(GUI.Scale(260), GUI.Scale(50));
            this.numRR.Size = new System.Drawing.Size(GUI.Scale(54), GUI.Scale(20));
            this.numRR.TabIndex = 3;
            this.numRR.Minimum = 0.0M;
            this.numRR.Maximum = 2000.0M;
            this.numRR.Click += new System.EventHandler(this.numEntry);
            this.numRR.Enter += new System.EventHandler(this.numEntry);
            // 
            // numDuration
            // 
            this.numDuration.Location = new System.Drawing.Point(GUI.Scale(180), GUI.Scale(84));
            this.numDuration.Size = new System.Drawing.Size(GUI.Scale(54), GUI.Scale(20));
            this.numDuration.TabIndex = 4;
            this.numDuration.Minimum = 0.0M;
            this.numDuration.Maximum = 20.0M;
            this.numDuration.DecimalPlaces = 2;
            this.numDuration.Increment = 0.01M;
            this.numDuration.Click += new System.EventHandler(this.numEntry);
            this.numDuration.Enter += new System.EventHandler(this.numEntry);
            // 
            // butUpdate
            // 
            this.butUpdate.Location = new System.Drawing.Point(GUI.Scale(65), GUI.Scale(124));
            this.butUpdate.Size = new System.Drawing.Size(GUI.Scale(65), GUI.Scale(23));
            this.butUpdate.TabIndex = 5;
            this.butUpdate.Text = "Update";
            this.butUpdate.UseVisualStyleBackColor = true;
            this.butUpdate.Click += new System.EventHandler(this.buttonClick);
            // 
            // butReset
            // 
            this.butReset.Location = new System.Drawing.Point(GUI.Scale(210), GUI.Scale(124));
            this.butReset.Size = new System.Drawing.Size(GUI.Scale(65), GUI.Scale(23));
            this.butReset.TabIndex = 6;
            this.butReset.Text = "Reset";
            this.butReset.UseVisualStyleBackColor = true;
            this.butReset.Click += new System.EventHandler(this.buttonClick);
            // 
            // butRead
            // 
            this.butRead.Location = new System.Drawing.Point(GUI.Scale(30), GUI.Scale(160));
            this.butRead.Size = new System.Drawing.Size(GUI.Scale(120), GUI.Scale(23));
            this.butRead.Name = "ReadGOut";
            this.butRead.TabIndex = 7;
            this.butRead.Text = "Read from Controller";
            this.butRead.UseVisualStyleBackColor = true;
            this.butRead.Click += new System.EventHandler(this.buttonClick);
            // 
            // butWrite
            // 
            this.butWrite.Location = new System.Drawing.Point(GUI.Scale(180), GUI.Scale(160));
            this.butWrite.Size = new System.Drawing.Size(GUI.Scale(120), GUI.Scale(23));
            this.butWrite.Name = "WriteGOut";
            this.butWrite.TabIndex = 8;
            this.butWrite.Text = "Write to Controller";
            this.butWrite.UseVisualStyleBackColor = true;
            this.butWrite.Click += new System.EventHandler(this.buttonClick);
        }
    }

}
