/*
 * Edits the four quadrant values of one cell as percentages in half steps, with Clear, Reset and
 * Update buttons and key presses going to handlers the caller supplies. EditPanel moves the values
 * in and out as bytes holding twice the percentage, in left front, right front, left rear, right
 * rear order. The quadrant captions are read from the shared TableSetChangeMgr for a named tab.
 * They come first from the constructor's tab name and afterwards change only when
 * handleSettingChange is called.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PelveFen
{
    public class ShockEditGroup : GroupBox
    {
        private static readonly String TITLE = "Edit Cell";
        private byte[] _shockData;
        private const int LeftFront = 0;
        private const int RightFront = 1;
        private const int LeftRear = 2;
        private const int RightRear = 3;
        private String initialTabName;
        private Label labelPosition;
        private Label labelLF;
        private Label labelRF;
        private Label labelLR;
        private Label labelRR;
        private Label[] labelUnitP;
        private NumericUpDown numRR;
        private NumericUpDown numLR;
        private NumericUpDown numRF;
        private NumericUpDown numLF;
        private Button butReset;
        private Button butClear;
        private Button butUpdate;
        public ShockEditGroup(String tabName)
	    {
            // Set before InitializeComponent, which reads it for the first captions.
            initialTabName = tabName;
            _shockData = new byte[4];
            InitializeComponent();
	    }

        #region private members
        TableSetChangeMgr mgr = TableSetChangeMgr.getInstance();
        #endregion

        #region public attributes

        public string PositionText
        {
            set { labelPosition.Text = value; }
        }
        public byte[] EditPanel
        {
            get
            {
                // Doubles and rounds each value, so 12.5% gives 25 and 12.0% gives 24; with the
                // boxes' default range of 0 to 100, the bytes stay within 0 to 200.
                return new byte[] {
                    (byte)Decimal.Round(numLF.Value * new decimal(2.0), 0),
                    (byte)Decimal.Round(numRF.Value * new decimal(2.0), 0),
                    (byte)Decimal.Round(numLR.Value * new decimal(2.0), 0),
                    (byte)Decimal.Round(numRR.Value * new decimal(2.0), 0)
                };
            }
            set
            {
                // Halves each byte, 25 giving 12.5. A byte above 200 gives more than 100, which
                // the box rejects with ArgumentOutOfRangeException, and the array needs four
                // elements.
                numLF.Value = (decimal)Decimal.Round(value[0],0) / new decimal(2.0);
                numRF.Value = (decimal)Decimal.Round(value[1],0) / new decimal(2.0);
                numLR.Value = (decimal)Decimal.Round(value[2],0) / new decimal(2.0);
                numRR.Value = (decimal)Decimal.Round(value[3],0) / new decimal(2.0);
            }
        }

        public KeyEventHandler NumKeyDownEvent
        {
            // One handler serves all four boxes, so it must go by sender to know which was keyed.
            set { numLF.KeyDown += value; numRF.KeyDown += value; numLR.KeyDown += value; numRR.KeyDown += value; }
        }

        

        public EventHandler ButtonClickEvent
        {
            set { butClear.Click += value; butReset.Click += value; butUpdate.Click += value; }
        }
        #endregion

        #region public codes
        public void UpLF()
        {
            numLF.UpButton();
        }
        public void DownLF()
        {
            numLF.DownButton();
        }
        public void UpRF()
        {
            numRF.UpButton();
        }
        public void DownRF()
        {
            numRF.DownButton();
        }
        public void UpLR()
        {
            numLR.UpButton();
        }
        public void DownLR()
        {
            numLR.DownButton();
        }
        public void UpRR()
        {
            numRR.UpButton();
        }
        public void DownRR()
        {
            numRR.DownButton();
        }
        #endregion

        #region Event Handler Methods
        /// <summary>
        /// Snaps a typed value to the nearest half step: 12.3 gives round(24.6) = 25, then 12.5.
        /// The new value passes the check, so the ValueChanged raised by setting it ends there.
        /// Decimal.Round rounds halves to even, so 12.75 becomes 13.0 and 12.25 becomes 12.0.
        /// </summary>
        private void valueChanged(object sender, EventArgs e)
        {
            // Checks the value itself for a whole or half step.
            if (((NumericUpDown)sender).Value % new decimal(0.5) != 0)
                ((NumericUpDown)sender).Value = Decimal.Round(((NumericUpDown)sender).Value*new decimal(2.0), 0) / new decimal(2.0);
        }
        private void numEntry(object sender, EventArgs e)
        {
            // Selects the three characters of "0.0", matching the one decimal place, so typing
            // replaces it.
            if (((NumericUpDown)sender).Value == Decimal.Zero)
                ((NumericUpDown)sender).Select(0, 3);
        }
        #endregion

        public void handleSettingChange(String tabName)
        {
            // NW, NE, SW and SE map to the left front, right front, left rear and right rear
            // boxes, the same order EditPanel uses.
            labelLF.Text = mgr.getActiveTableSetQuadrantName(tabName,QuadrantEnum.NW);
            labelRF.Text = mgr.getActiveTableSetQuadrantName(tabName,QuadrantEnum.NE);
            labelLR.Text = mgr.getActiveTableSetQuadrantName(tabName,QuadrantEnum.SW);
            labelRR.Text = mgr.getActiveTableSetQuadrantName(tabName,QuadrantEnum.SE);
        }
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The boxes get one decimal place and an Increment of 5 × 0.1 = 0.5, so the arrows and the
        /// Up and Down methods move by the half steps valueChanged keeps.
        /// </summary>
        private void InitializeComponent()
        {
            labelPosition = new System.Windows.Forms.Label();
            labelLF = new System.Windows.Forms.Label();
            labelRF = new System.Windows.Forms.Label();
            labelLR = new System.Windows.Forms.Label();
            labelRR = new System.Windows.Forms.Label();
            labelUnitP = new Label[4];
            for (int i = 0; i < 4; i++)
            {
                labelUnitP[i] = new System.Windows.Forms.Label();
            }
            numRR = new System.Windows.Forms.NumericUpDown();
            numLR = new System.Windows.Forms.NumericUpDown();
            numRF = new System.Windows.Forms.NumericUpDown();
            numLF = new System.Windows.Forms.NumericUpDown();
            butUpdate = new System.Windows.Forms.Button();
            butReset = new System.Windows.Forms.Button();
            butClear = new System.Windows.Forms.Button();

            TableSetChangeMgr mgr = TableSetChangeMgr.getInstance();

            components = new System.ComponentModel.Container();

            this.AutoSize = true;
            this.Location = new Point(GUI.Scale(0), GUI.Scale(0));
            this.Size = new Size(GUI.Scale(300), GUI.Scale(180));
            this.Text = TITLE;
            this.TabIndex = 1;

            this.Controls.Add(labelPosition);
            this.Controls.Add(labelLF);
            this.Controls.Add(labelRF);
            this.Controls.Add(labelLR);
            this.Controls.Add(labelRR);
            this.Controls.AddRange(labelUnitP);
            this.Controls.Add(numLF);
            this.Controls.Add(numRF);
            this.Controls.Add(numLR);
            this.Controls.Add(numRR);
            this.Controls.Add(butUpdate);
            this.Controls.Add(butReset);
            this.Controls.Add(butClear);
            #region NumUp/Down Controls

            labelPosition.AutoSize = true;
            labelPosition.Location = new Point(GUI.Scale(10), GUI.Scale(20));
            labelPosition.Text = "";

            labelLF.AutoSize = true;
            labelLF.Location = new Point(GUI.Scale(10), GUI.Scale(60));
            labelLF.Text = mgr.getActiveTableSetQuadrantName(initialTabName,QuadrantEnum.NW);

            labelRF.AutoSize = true;
            labelRF.Location = new Point(GUI.Scale(110), GUI.Scale(60));
            labelRF.Text = mgr.getActiveTableSetQuadrantName(initialTabName, QuadrantEnum.NE);

            labelLR.AutoSize = true;
            labelLR.Location = new Point(GUI.Scale(10), GUI.Scale(110));
            labelLR.Text = mgr.getActiveTableSetQuadrantName(initialTabName, QuadrantEnum.SW);

            labelRR.AutoSize = true;
            labelRR.Location = new Point(GUI.Scale(110), GUI.Scale(110));
            labelRR.Text = mgr.getActiveTableSetQuadrantName(initialTabName, QuadrantEnum.SE);

            numLF.Location = new Point(GUI.Scale(15), GUI.Scale(80));
            numLF.Size = new Size(GUI.Scale(50), GUI.Scale(20));
            numLF.DecimalPlaces = 1;
            numLF.Increment = 5 * (decimal)Math.Pow(10, -numLF.DecimalPlaces);
            numLF.TabIndex = 0;
            numLF.ValueChanged += new System.EventHandler(valueChanged);
            numLF.Click += new System.EventHandler(numEntry);
            numLF.Enter += new System.EventHandler(numEntry);

            numRF.Location = new Point(GUI.Scale(115), GUI.Scale(80));
            numRF.Size = new Size(GUI.Scale(50), GUI.Scale(20));
            numRF.DecimalPlaces = 1;
            numRF.Increment = 5 * (decimal)Math.Pow(10, -numRF.DecimalPlaces);
            numRF.TabIndex = 1;
            numRF.ValueChanged += new System.EventHandler(valueChanged);
            numRF.Click += new System.EventHandler(numEntry);
            numRF.Enter += new System.EventHandler(numEntry);

            numLR.Location = new Point(GUI.Scale(15), GUI.Scale(130));
            numLR.Size = new Size(GUI.Scale(50), GUI.Scale(20));
            numLR.DecimalPlaces = 1;
            numLR.Increment = 5 * (decimal)Math.Pow(10, -numLR.DecimalPlaces);
            numLR.TabIndex = 2;
            numLR.ValueChanged += new System.EventHandler(valueChanged);
            numLR.Click += new System.EventHandler(numEntry);
            numLR.Enter += new System.EventHandler(numEntry);

            numRR.Location = new Point(GUI.Scale(115), GUI.Scale(130));
            numRR.Size = new Size(GUI.Scale(50), GUI.Scale(20));
            numRR.DecimalPlaces = 1;
            numRR.Increment = 5 * (decimal)Math.Pow(10, -numRR.DecimalPlaces);
            numRR.TabIndex = 3;
            numRR.ValueChanged += new System.EventHandler(valueChanged);
            numRR.Click += new System.EventHandler(numEntry);
            numRR.Enter += new System.EventHandler(numEntry);

            for (int i = 0; i < 2; i++)
            {
                labelUnitP[i].AutoSize = true;
                labelUnitP[i].Location = new Point(GUI.Scale(65), GUI.Scale(82 + 50 * i));
                labelUnitP[i].Text = "%";
                labelUnitP[i].Font = new Font("Times New Roman", 10);

                labelUnitP[i + 2].AutoSize = true;
                labelUnitP[i + 2].Location = new Point(GUI.Scale(165), GUI.Scale(82 + 50 * i));
                labelUnitP[i + 2].Text = "%";
                labelUnitP[i + 2].Font = new Font("Times New Roman", 10);
            }

            #endregion

            #region Buttons
            butClear.Location = new Point(GUI.Scale(210), GUI.Scale(170));
            butClear.AutoSize = true;
            butClear.Text = "Clear";
            butClear.TabIndex = 6;

            butReset.Location = new Point(GUI.Scale(110), GUI.Scale(170));
            butReset.AutoSize = true;
            butReset.Text = "Reset";
            butReset.TabIndex = 5;

            butUpdate.Location = new Point(GUI.Scale(10), GUI.Scale(170));
            butUpdate.AutoSize = true;
            butUpdate.Text = "Update";
            butUpdate.TabIndex = 4;
            #endregion
        }
    }
}
