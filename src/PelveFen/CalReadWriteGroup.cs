/*
 * Offers a choice of one quadrant or all four, plus a single Read or Write button chosen by the
 * constructor flag, whose click goes to a handler the caller supplies. Selected gives the TabIndex
 * stored by the last radio change: 0 to 3 for the NW, NE, SW and SE quadrants, and 4 for All,
 * which starts checked. Quadrant captions come from the active table set and are refreshed
 * whenever the shared TableSetChangeMgr calls tableSetChanged. The constructor registers with the
 * manager and Dispose undoes it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PelveFen
{
    public class CalReadWriteGroup : GroupBox, TableSetChangeListener
    {
        public CalReadWriteGroup(Boolean write)
        {
            InitializeComponent(write);
            TableSetChangeMgr.getInstance().addTableSetChangeListener(this);
        }
        private int _selected;
        private RadioButton radioRR;
        private RadioButton radioLR;
        private RadioButton radioRF;
        private RadioButton radioLF;
        private RadioButton radioAll;
        private Button butReadWrite;

        public int Selected
        {
            get { return _selected; }
        }

        public EventHandler ButtonClickEvent
        {
            set { butReadWrite.Click += value; }
        }

        private void radioChanged(object sender, EventArgs e)
        {
            // TabIndex doubles as the selection code, so renumbering the radios changes what
            // Selected reports.
            _selected = ((RadioButton)sender).TabIndex;
        }

        void TableSetChangeListener.tableSetChanged()
        {
            TableSetChangeMgr mgr = TableSetChangeMgr.getInstance();
            radioLF.Text = mgr.getActiveTableSetQuadrantName(QuadrantEnum.NW);
            radioRF.Text = mgr.getActiveTableSetQuadrantName(QuadrantEnum.NE);
            radioLR.Text = mgr.getActiveTableSetQuadrantName(QuadrantEnum.SW);
            radioRR.Text = mgr.getActiveTableSetQuadrantName(QuadrantEnum.SE);
        }
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The shared manager outlives the group, so it lets go of it here.
            TableSetChangeMgr.getInstance().removeTableSetChangeListener(this);
            base.Dispose(disposing);
        }
        private void InitializeComponent(Boolean write)
        {
            TableSetChangeMgr mgr = TableSetChangeMgr.getInstance();
            radioRR = new System.Windows.Forms.RadioButton();
            radioLR = new System.Windows.Forms.RadioButton();
            radioRF = new System.Windows.Forms.RadioButton();
            radioLF = new System.Windows.Forms.RadioButton();
            radioAll = new System.Windows.Forms.RadioButton();
            butReadWrite = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.AutoSize = true;
            this.ResumeLayout(false);
            this.PerformLayout();
            this.ResumeLayout(false);

            this.Controls.Add(radioRR);
            this.Controls.Add(radioLR);
            this.Controls.Add(radioRF);
            this.Controls.Add(radioLF);
            this.Controls.Add(radioAll);
            this.Controls.Add(butReadWrite);
            this.Location = new Point(GUI.Scale(0), GUI.Scale(0));
            this.Size = new Size(GUI.Scale(100), GUI.Scale(178));
            TabStop = false;
            if (write)
            {
                this.Text = "Write";
            }
            else
            {
                this.Text = "Read";
            }


            radioLF.AutoSize = true;
            radioLF.Location = new System.Drawing.Point(GUI.Scale(6), GUI.Scale(19));
            radioLF.TabIndex = 0;
            radioLF.TabStop = true;
            radioLF.Text = mgr.getActiveTableSetQuadrantName(QuadrantEnum.NW);
            radioLF.UseVisualStyleBackColor = true;
            radioLF.CheckedChanged += new System.EventHandler(radioChanged);

            radioRF.AutoSize = true;
            radioRF.Location = new System.Drawing.Point(GUI.Scale(6), GUI.Scale(42));
            radioRF.TabIndex = 1;
            radioRF.TabStop = true;
            radioRF.Text = mgr.getActiveTableSetQuadrantName(QuadrantEnum.NE);
            radioRF.UseVisualStyleBackColor = true;
            radioRF.CheckedChanged += new System.EventHandler(radioChanged);

            radioLR.AutoSize = true;
            radioLR.Location = new System.Drawing.Point(GUI.Scale(6), GUI.Scale(65));
            radioLR.TabIndex = 2;
            radioLR.TabStop = true;
            radioLR.Text = mgr.getActiveTableSetQuadrantName(QuadrantEnum.SW);
            radioLR.UseVisualStyleBackColor = true;
            radioLR.CheckedChanged += new System.EventHandler(radioChanged);

            radioRR.AutoSize = true;
            radioRR.Location = new System.Drawing.Point(GUI.Scale(6), GUI.Scale(88));
            radioRR.TabIndex = 3;
            radioRR.TabStop = true;
            radioRR.Text = mgr.getActiveTableSetQuadrantName(QuadrantEnum.SE);
            radioRR.UseVisualStyleBackColor = true;
            radioRR.CheckedChanged += new System.EventHandler(radioChanged);

            radioAll.AutoSize = true;
            radioAll.Location = new System.Drawing.Point(GUI.Scale(6), GUI.Scale(111));
            radioAll.TabIndex = 4;
            radioAll.TabStop = true;
            radioAll.Text = "All";
            radioAll.UseVisualStyleBackColor = true;
            radioAll.CheckedChanged += new EventHandler(radioChanged);
            radioAll.Checked = true;

            butReadWrite.Location = new Point(GUI.Scale(12), GUI.Scale(140));
            butReadWrite.Size = new Size(GUI.Scale(75), GUI.Scale(23));
            butReadWrite.TabIndex = 4;
            if (write)
            {
                butReadWrite.Text = "Write";
            }
            else
            {
                butReadWrite.Text = "Read";
            }
            butReadWrite.UseVisualStyleBackColor = true;
        }
    }
}
