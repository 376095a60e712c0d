/*
 * Groups three buttons that fill empty cells for the selected row, the selected column or the
 * whole table, all sent to one handler through ButtonClickEvent. The public constants are the
 * buttons' texts, so a shared handler can tell them apart by the sender's Text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace PelveFen
{
    public class InterpolateGroup : GroupBox
    {
        public const string INTERPOLATE_ROW = "Selected Row";
        public const string INTERPOLATE_COLUMN = "Selected Column";
        public const string INTERPOLATE_TABLE = "Whole Table";
        private static readonly String TITLE = "Fill Empty Cells";
        private Button butInterpTable;
        private Button butInterpRow;
        private Button butInterpColumn;

        public InterpolateGroup()
        {
            InitializeComponent();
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
        /// Each set adds the handler to all three buttons; setting twice subscribes it twice.
        /// </summary>
        public EventHandler ButtonClickEvent
        {
            set
            {
                butInterpTable.Click += value;
                butInterpRow.Click += value;
                butInterpColumn.Click += value;
            }
        }
        private void InitializeComponent()
        {
            this.Text = TITLE;
            components = new System.ComponentModel.Container();

            this.AutoSize = true;
            this.Location = new Point(GUI.Scale(0), GUI.Scale(0));
            this.Size = new Size(GUI.Scale(300), GUI.Scale(55));
            this.TabIndex = 2;

            butInterpRow = new System.Windows.Forms.Button();
            butInterpColumn = new System.Windows.Forms.Button();
            butInterpTable = new System.Windows.Forms.Button();

            this.Controls.Add(butInterpRow);
            this.Controls.Add(butInterpColumn);
            this.Controls.Add(butInterpTable);

            butInterpRow.Location = new Point(GUI.Scale(11), GUI.Scale(20));
            butInterpRow.AutoSize = true;
            butInterpRow.Text = INTERPOLATE_ROW;
            butInterpRow.TabIndex = 4;

            butInterpColumn.Location = new Point(GUI.Scale(104), GUI.Scale(20));
            butInterpColumn.AutoSize = true;
            butInterpColumn.Text = INTERPOLATE_COLUMN;
            butInterpColumn.TabIndex = 5;

            butInterpTable.Location = new Point(GUI.Scale(210), GUI.Scale(20));
            butInterpTable.AutoSize = true;
            butInterpTable.Text = INTERPOLATE_TABLE;
            butInterpTable.TabIndex = 3;
        }
    }
}
