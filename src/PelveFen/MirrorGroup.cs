/*
 * Groups two buttons that mirror one side onto the other, left to right or right to left, both
 * sent through ButtonClickEvent to one handler. The public constants are the button texts, by
 * which that handler can tell them apart.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PelveFen
{
    class MirrorGroup : GroupBox
    {
        public const string MIRROR_LEFT_RIGHT    = "Mirror Left to Right";
        public const string MIRROR_RIGHT_LEFT    = "Mirror Right to Left";
        private static readonly string TITLE = "Mirror Sides";
        private Button butMirrorLeftToRight;
        private Button butMirrorRightToLeft;
        public MirrorGroup()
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
        /// Adds rather than replaces, so each set is one more subscription.
        /// </summary>
        public EventHandler ButtonClickEvent
        {
            set 
            { 
                butMirrorLeftToRight.Click += value; 
                butMirrorRightToLeft.Click += value; 
            }
        }
        private void InitializeComponent()
        {
            this.Text = TITLE;
            components = new System.ComponentModel.Container();
            
            this.AutoSize = true;
            this.Location = new Point(GUI.Scale(0), GUI.Scale(0));
            this.Size = new Size(GUI.Scale(300), GUI.Scale(55));
            this.TabIndex = 3;

            butMirrorLeftToRight = new System.Windows.Forms.Button();
            butMirrorRightToLeft = new System.Windows.Forms.Button();

            this.Controls.Add(butMirrorLeftToRight);
            this.Controls.Add(butMirrorRightToLeft);

            butMirrorLeftToRight.Location = new Point(GUI.Scale(20), GUI.Scale(20));
            butMirrorLeftToRight.AutoSize = true;
            butMirrorLeftToRight.Text = MIRROR_LEFT_RIGHT;
            butMirrorLeftToRight.TabIndex = 1;

            butMirrorRightToLeft.Location = new Point(GUI.Scale(175), GUI.Scale(20));
            butMirrorRightToLeft.AutoSize = true;
            butMirrorRightToLeft.Text = MIRROR_RIGHT_LEFT;
            butMirrorRightToLeft.TabIndex = 2;
        }
    }
}
