/*
 * Edits one calibration value in a numeric box, with Clear, Reset and Update buttons and key
 * presses going to handlers the caller supplies. offSet and decimalPlaces set the scale. The
 * minimum is offSet scaled down by 10^decimalPlaces. The maximum adds the active table set's
 * largest damper value from the shared TableSetChangeMgr and is recomputed each time the manager
 * calls tableSetChanged. EditPanel converts between the shown decimal and a whole count of steps
 * above the minimum.
 */
using System;

using System.Drawing;

using System.Windows.Forms;


namespace PelveFen
{
    public class CalEditGroup : UserControl, TableSetChangeListener
    {
        private int offSet;
        private int decimalPlaces;
        private Label labelPosition;
        private Label labelCal;
        private Label labelMA;
        private NumericUpDown numCal;
        private Button butReset;
        private Button butClear;
        private Button butUpdate;

        TableSetChangeMgr mgr = TableSetChangeMgr.getInstance();
        public CalEditGroup(int OffSet, int DecimalPlaces, String UnitLabel)
        {
            // Both must be set before InitializeComponent, which derives the minimum, maximum and
            // step from them.
            offSet = OffSet;
            decimalPlaces = DecimalPlaces;
            InitializeComponent(UnitLabel);

            mgr.addTableSetChangeListener(this);
        }
        #region public attributes
        public string PositionText
        {
            set { labelPosition.Text = value; }
        }

        public ushort EditPanel
        {
            // The getter counts steps above Minimum and the setter reverses it: with offSet 40 and
            // one decimal place, Minimum is 4.0, so 6.5 reads as (6.5 - 4.0) × 10 = 25, and 25
            // writes back as 25 × 0.1 + 4.0 = 6.5.
            get { return (ushort)((decimal)Math.Pow(10, numCal.DecimalPlaces) * (numCal.Value - numCal.Minimum)); }
            set { numCal.Value = (decimal)Math.Pow(10, -numCal.DecimalPlaces) * (decimal)value + numCal.Minimum; }
        }

        public KeyEventHandler NumKeyDownEvent
        {
            set { numCal.KeyDown += value; }
        }

        public EventHandler ButtonClickEvent
        {
            // Each set adds the handler to all three buttons, so it must tell them apart by
            // sender, and setting twice subscribes twice.
            set { butUpdate.Click += value; butReset.Click += value; butClear.Click += value; }
        }
        public void UpCal()
        {
            numCal.UpButton();
        }
        public void DownCal()
        {
            numCal.DownButton();
        }

        #endregion

        #region Event Handler Methods
        private void numEntry(object sender, EventArgs e)
        {
            // Selects the shown zero, "0.0" being 2 + 1 characters at one decimal place, so typing
            // replaces it.
            if (numCal.Value == Decimal.Zero)
                numCal.Select(0, 2 + numCal.DecimalPlaces);
        }
        #endregion

        #region TableSetChangedListener
        private void setNumEntryMax()
        {
            // With offSet 40, a largest damper value of 200 and one decimal place, Maximum is 240
            // × 0.1 = 24.0.
            numCal.Maximum = (decimal)((offSet + mgr.getActiveTableSetMaxDamperValue()) * Math.Pow(10, -decimalPlaces));
        }

        public void tableSetChanged()
        {
            setNumEntryMax();
        }
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The shared manager outlives the panel, so it lets go of it here.
            mgr.removeTableSetChangeListener(this);
            base.Dispose(disposing);
        }
        private void InitializeComponent(string UnitLabel)
        {
            labelPosition = new System.Windows.Forms.Label();
            labelCal = new System.Windows.Forms.Label();
            labelMA = new System.Windows.Forms.Label();
            numCal = new System.Windows.Forms.NumericUpDown();
            butUpdate = new System.Windows.Forms.Button();
            butReset = new System.Windows.Forms.Button();
            butClear = new System.Windows.Forms.Button();
            this.AutoScaleMode = AutoScaleMode.Font;
            components = new System.ComponentModel.Container();

            this.AutoSize = true;
            this.Location = new Point(GUI.Scale(0), GUI.Scale(0));
            this.Size = new Size(GUI.Scale(200), GUI.Scale(180));
            this.TabIndex = 1;
            this.Text = "Calibration Edit Panel";

            this.Controls.Add(labelPosition);
            this.Controls.Add(labelCal);
            this.Controls.Add(labelMA);
            this.Controls.Add(numCal);
            this.Controls.Add(butUpdate);
            this.Controls.Add(butReset);
            this.Controls.Add(butClear);
            #region NumUp/Down Controls

            labelPosition.AutoSize = true;
            labelPosition.Location = new Point(GUI.Scale(10), GUI.Scale(20));
            labelPosition.Text = "";

            labelCal.AutoSize = true;
            labelCal.Location = new Point(GUI.Scale(10), GUI.Scale(60));
            labelCal.Text = "Calibrated At:";

            numCal.Location = new Point(GUI.Scale(105), GUI.Scale(58));
            numCal.Size = new Size(GUI.Scale(50), GUI.Scale(15));
            numCal.TabIndex = 0;
            setNumEntryMax();
            numCal.Minimum = (decimal)(offSet * Math.Pow(10, -decimalPlaces));
            numCal.DecimalPlaces = decimalPlaces;
            numCal.Increment = (decimal)Math.Pow(10, -decimalPlaces);
            numCal.Click += new System.EventHandler(numEntry);
            numCal.Enter += new System.EventHandler(numEntry);

            labelMA.AutoSize = true;
            labelMA.Location = new Point(GUI.Scale(157), GUI.Scale(58));
            labelMA.Text = UnitLabel;
            labelMA.Font = new Font("Times New Roman", 10);

            #endregion

            #region Buttons

            butClear.Location = new Point(GUI.Scale(10), GUI.Scale(100));
            butClear.AutoSize = true;
            butClear.Text = "Clear";
            butClear.TabIndex = 1;

            butReset.Location = new Point(GUI.Scale(110), GUI.Scale(100));
            butReset.AutoSize = true;
            butReset.Text = "Reset";
            butReset.TabIndex = 2;

            butUpdate.Location = new Point(GUI.Scale(10), GUI.Scale(140));
            butUpdate.AutoSize = true;
            butUpdate.Text = "Update";
            butUpdate.TabIndex = 3;
            #endregion
        }
        #endregion
    }
}
