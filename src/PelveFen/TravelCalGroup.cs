/*
 * Two WinForms group boxes each let the user pick one of four radio options and run a
 * prompt-and-answer exchange with a device over SerialComm. A click loads serial settings, first
 * from file and then from defaults, opens the link, and sends a command picked by the checked
 * radio. Each '*'-framed reply the device sends back is shown in a message box, and the user's
 * answer goes back as "Y", "N" or a return. Replies are collected by getMessage, which blocks
 * until the requested number of framed bodies has arrived. Paths that open the link stop it,
 * either just before an early return or through the IsOpen check after the try/catch.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace PelveFen
{
    public class TravelCalGroup : GroupBox
    {
        #region Private members

        private System.ComponentModel.IContainer components = null;
        private RadioButton radioRR;
        private RadioButton radioLR;
        private RadioButton radioRF;
        private RadioButton radioLF;
        private Button butCalibrate;

        #endregion

        public TravelCalGroup() => InitializeComponent();

        /// <summary>
        /// Blocks the UI thread until messageCount framed replies have been read from the serial
        /// link, then returns their bodies in arrival order.
        /// </summary>
        private string[] getMessage(int messageCount)
        {
            string message = "";

            int count = 0;
            // Reads one unit at a time until 2 * messageCount asterisks have arrived, so each
            // requested message needs both its opening and closing '*'. The loop gives up after
            // 5000 extra reads with an exception, which the click handler shows as an error
            // dialog.
            while ((message += SerialComm.ReadIn(1)).Count(x => x == '*') < 2 * messageCount)
                if (++count > 5000)
                    throw new Exception("Retrieving device data timed out.");

            // Splitting on '*' puts each framed body at an odd index, so "*hello**world*" splits
            // to ["", "hello", "", "world", ""] and yields "hello" and "world"; text before,
            // between or after the frames lands at even indices and is dropped.
            return message.Split('*').Where((x, index) => index % 2 == 1).ToArray();
        }

        #region Event handlers

        /// <summary>
        /// Runs up to three prompt rounds, and each round's reply text becomes the prompt of the
        /// next round.
        /// </summary>
        private void buttonClick(object sender, EventArgs e)
        {
            try
            {
                // If neither settings source succeeds, the method returns before the link is
                // opened, so there is nothing to stop.
                if (!SerialComm.SettingsFromFile() && !SerialComm.SettingsDefault())
                    return;

                // When the link fails to start, control skips to the IsOpen check at the end.
                if (SerialComm.StartReadWrite())
                {
                    if (radioLF.Checked)
                        SerialComm.WriteOutLine("A1", 1);
                    else if (radioRF.Checked)
                        SerialComm.WriteOutLine("A2", 1);
                    else if (radioLR.Checked)
                        SerialComm.WriteOutLine("A3", 1);
                    else if (radioRR.Checked)
                        SerialComm.WriteOutLine("A4", 1);
                    else
                    {
                        // The return leaves the method and skips the IsOpen cleanup below, so the
                        // link must be stopped here.
                        SerialComm.StopReadWrite();
                        return;
                    }

                    // The device's first framed reply is the text of the first prompt.
                    string message = getMessage(1)[0];
                    DialogResult result = MessageBox.Show(message, "Calibrate Height", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    switch (result)
                    {
                        case DialogResult.Yes:
                            SerialComm.WriteOut("Y", 1);

                            // A Yes answer expects two replies: the first is shown as a success
                            // message, and the second becomes the next prompt.
                            string[] replies = getMessage(2);

                            message = replies[1];
                            MessageBox.Show(replies[0], "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;

                        case DialogResult.No:
                            SerialComm.WriteOut("N", 1);

                            // A No answer expects a single reply, which becomes the next prompt
                            // without a success dialog.
                            message = getMessage(1)[0];
                            break;

                        // Any other answer, such as Cancel, sends a return and stops the link
                        // here, because the return bypasses the final cleanup.
                        default:
                            SerialComm.WriteOutReturn(1);
                            SerialComm.StopReadWrite();
                            return;
                    }

                    result = MessageBox.Show(message, "Calibrate Height", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    switch (result)
                    {
                        case DialogResult.Yes:
                            SerialComm.WriteOut("Y", 1);

                            string[] replies = getMessage(2);

                            message = replies[1];
                            MessageBox.Show(replies[0], "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;

                        case DialogResult.No:
                            SerialComm.WriteOut("N", 1);

                            message = getMessage(1)[0];
                            break;

                        default:
                            SerialComm.WriteOutReturn(1);
                            SerialComm.StopReadWrite();
                            return;
                    }

                    // The third round differs from the first two: Yes reads one reply and shows it
                    // as success, and No reads nothing further.
                    result = MessageBox.Show(message, "Calibrate Height", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    switch (result)
                    {
                        case DialogResult.Yes:
                            SerialComm.WriteOut("Y", 1);

                            MessageBox.Show(getMessage(1)[0], "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;

                        case DialogResult.No:
                            SerialComm.WriteOut("N", 1);
                            break;

                        default:
                            SerialComm.WriteOutReturn(1);
                            SerialComm.StopReadWrite();
                            return;
                    }
                }
            }
            catch (Exception x)
            {
                // Errors, including the getMessage timeout, are reported here; execution then
                // carries on to the IsOpen check, which closes the link.
                MessageBox.Show(x.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (SerialComm.IsOpen())
                SerialComm.StopReadWrite();
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// radioLF starts checked, so one of the command branches is always selected when the form
        /// first opens.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioRR = new System.Windows.Forms.RadioButton();
            this.radioLR = new System.Windows.Forms.RadioButton();
            this.radioRF = new System.Windows.Forms.RadioButton();
            this.radioLF = new System.Windows.Forms.RadioButton();
            this.butCalibrate = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TravelCalGroup
            // 
            this.AutoSize = true;
            this.ResumeLayout(false);
            this.PerformLayout();
            this.ResumeLayout(false);

            // 
            // this (TravelCalGroup)
            // 
            this.Controls.Add(this.radioRR);
            this.Controls.Add(this.radioLR);
            this.Controls.Add(this.radioRF);
            this.Controls.Add(this.radioLF);
            this.Controls.Add(this.butCalibrate);
            this.Location = new System.Drawing.Point(GUI.Scale(0), GUI.Scale(0));
            this.Size = new System.Drawing.Size(GUI.Scale(100), GUI.Scale(155));
            this.TabStop = false;
            this.Text = "Travel Sensor";
            // 
            // radioLF
            // 
            this.radioLF.AutoSize = true;
            this.radioLF.Location = new System.Drawing.Point(GUI.Scale(6), GUI.Scale(19));
            this.radioLF.TabIndex = 0;
            this.radioLF.TabStop = true;
            this.radioLF.Text = "Left-Front";
            this.radioLF.UseVisualStyleBackColor = true;
            this.radioLF.Checked = true;
            // 
            // radioRF
            // 
            this.radioRF.AutoSize = true;
            this.radioRF.Location = new System.Drawing.Point(GUI.Scale(6), GUI.Scale(42));
            this.radioRF.TabIndex = 1;
            this.radioRF.TabStop = true;
            this.radioRF.Text = "Right-Front";
            this.radioRF.UseVisualStyleBackColor = true;
            // 
            // radioLR
            // 
            this.radioLR.AutoSize = true;
            this.radioLR.Location = new System.Drawing.Point(GUI.Scale(6), GUI.Scale(65));
            this.radioLR.TabIndex = 2;
            this.radioLR.TabStop = true;
            this.radioLR.Text = "Left-Rear";
            this.radioLR.UseVisualStyleBackColor = true;
            // 
            // radioRR
            // 
            this.radioRR.AutoSize = true;
            this.radioRR.Location = new System.Drawing.Point(GUI.Scale(6), GUI.Scale(88));
            this.radioRR.TabIndex = 3;
            this.radioRR.TabStop = true;
            this.radioRR.Text = "Right-Rear";
            this.radioRR.UseVisualStyleBackColor = true;
            // 
            // butCalibrate
            // 
            this.butCalibrate.Location = new System.Drawing.Point(GUI.Scale(12), GUI.Scale(117));
            this.butCalibrate.Size = new System.Drawing.Size(GUI.Scale(75), GUI.Scale(23));
            this.butCalibrate.TabIndex = 4;
            this.butCalibrate.Text = "Calibrate";
            this.butCalibrate.UseVisualStyleBackColor = true;
            this.butCalibrate.Click += new System.EventHandler(this.buttonClick);
        }
        #endregion
    }

    /// <summary>
    /// Follows the same link setup and command selection as TravelCalGroup, but with one Yes/No
    /// round that sends the value from numTravel.
    /// </summary>
    public class TravelTotalGroup : GroupBox
    {
        #region Private members

        private System.ComponentModel.IContainer components = null;
        private RadioButton radioRR;
        private RadioButton radioLR;
        private RadioButton radioRF;
        private RadioButton radioLF;
        private Button butSet;
        /// <summary>
        /// Holds the total travel value; its 0 to 15 range with three decimal places keeps 1000
        /// times the value within 0..15000.
        /// </summary>
        private NumericUpDown numTravel;

        #endregion

        public TravelTotalGroup() => InitializeComponent();

        /// <summary>
        /// Reads one unit at a time until 2 * messageCount asterisks have arrived, throws once 5000
        /// extra reads pass, and returns the odd-indexed pieces of the '*' split, which are the
        /// framed bodies.
        /// </summary>
        private string[] getMessage(int messageCount)
        {
            string message = "";

            int count = 0;
            while ((message += SerialComm.ReadIn(1)).Count(x => x == '*') < 2 * messageCount)
                if (++count > 5000)
                    throw new Exception("Retrieving device data timed out.");

            return message.Split('*').Where((x, index) => index % 2 == 1).ToArray();
        }

        #region Event handlers

        private void buttonClick(object sender, EventArgs e)
        {
            try
            {
                if (!SerialComm.SettingsFromFile() && !SerialComm.SettingsDefault())
                    return;

                if (SerialComm.StartReadWrite())
                {
                    if (radioLF.Checked)
                        SerialComm.WriteOutLine("A5", 1);
                    else if (radioRF.Checked)
                        SerialComm.WriteOutLine("A6", 1);
                    else if (radioLR.Checked)
                        SerialComm.WriteOutLine("A7", 1);
                    else if (radioRR.Checked)
                        SerialComm.WriteOutLine("A8", 1);
                    else
                    {
                        // Stops the link directly, because returning from inside the try skips the
                        // IsOpen cleanup after the catch.
                        SerialComm.StopReadWrite();
                        return;
                    }

                    // The reply to the selected command is shown as a Yes/No question.
                    DialogResult result = MessageBox.Show(getMessage(1)[0], "Set Total Travel", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    
                    switch (result)
                    {
                        case DialogResult.Yes:
                            // The value is sent as four uppercase hex digits after "Y"; for
                            // example, 2.5 becomes 2500, which is sent as "Y09C4", and the maximum
                            // 15.000 becomes "Y3A98".
                            SerialComm.WriteOut("Y" + ((int)(1000m * numTravel.Value)).ToString("X4"), 1);

                            MessageBox.Show(getMessage(1)[0], "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;

                        case DialogResult.No:
                            SerialComm.WriteOut("N", 1);

                            // After a No answer, the device sends one reply, which is shown under
                            // the "Cancel" caption.
                            MessageBox.Show(getMessage(1)[0], "Cancel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;

                        default:
                            // Any result other than Yes or No sends a return and stops the link
                            // before the early return.
                            SerialComm.WriteOutReturn(1);
                            SerialComm.StopReadWrite();
                            return;
                    }
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (SerialComm.IsOpen())
                SerialComm.StopReadWrite();
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// numTravel gets its range, precision and step here; with an increment of 0.001 and three
        /// decimal places, the cast to int in the click handler drops nothing.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioRR = new System.Windows.Forms.RadioButton();
            this.radioLR = new System.Windows.Forms.RadioButton();
            this.radioRF = new System.Windows.Forms.RadioButton();
            this.radioLF = new System.Windows.Forms.RadioButton();
            this.butSet = new System.Windows.Forms.Button();
            this.numTravel = new System.Windows.Forms.NumericUpDown();
            this.SuspendLayout();
            // 
            // TravelTotalGroup
            // 
            this.AutoSize = true;
            this.ResumeLayout(false);
            this.PerformLayout();
            this.ResumeLayout(false);
            // 
            // this (TravelTotalGroup)
            // 
            this.Controls.Add(this.radioRR);
            this.Controls.Add(this.radioLR);
            this.Controls.Add(this.radioRF);
            this.Controls.Add(this.radioLF);
            this.Controls.Add(this.numTravel);
            this.Controls.Add(this.butSet);
            this.Location = new System.Drawing.Point(GUI.Scale(0), GUI.Scale(0));
            this.Size = new System.Drawing.Size(GUI.Scale(100), GUI.Scale(193));
            this.TabStop = false;
            this.Text = "Total Travel";
            // 
            // radioLF
            // 
            this.radioLF.AutoSize = true;
            this.radioLF.Location = new System.Drawing.Point(GUI.Scale(6), GUI.Scale(19));
            this.radioLF.TabIndex = 0;
            this.radioLF.TabStop = true;
            this.radioLF.Text = "Left-Front";
            this.radioLF.UseVisualStyleBackColor = true;
            this.radioLF.Checked = true;
            // 
            // radioRF
            // 
            this.radioRF.AutoSize = true;
            this.radioRF.Location = new System.Drawing.Point(GUI.Scale(6), GUI.Scale(42));
            this.radioRF.TabIndex = 1;
            this.radioRF.TabStop = true;
            this.radioRF.Text = "Right-Front";
            this.radioRF.UseVisualStyleBackColor = true;
            // 
            // radioLR
            // 
            this.radioLR.AutoSize = true;
            this.radioLR.Location = new System.Drawing.Point(GUI.Scale(6), GUI.Scale(65));
            this.radioLR.TabIndex = 2;
            this.radioLR.TabStop = true;
            this.radioLR.Text = "Left-Rear";
            this.radioLR.UseVisualStyleBackColor = true;
            // 
            // radioRR
            // 
            this.radioRR.AutoSize = true;
            this.radioRR.Location = new System.Drawing.Point(GUI.Scale(6), GUI.Scale(88));
            this.radioRR.TabIndex = 3;
            this.radioRR.TabStop = true;
            this.radioRR.Text = "Right-Rear";
            this.radioRR.UseVisualStyleBackColor = true;
            // 
            // numTravel
            // 
            this.numTravel.Location = new System.Drawing.Point(GUI.Scale(8), GUI.Scale(116));
            this.numTravel.Size = new System.Drawing.Size(GUI.Scale(70), GUI.Scale(15));
            this.numTravel.TabIndex = 0;
            this.numTravel.Minimum = 0.000m;
            this.numTravel.Maximum = 15.000m;
            this.numTravel.DecimalPlaces = 3;
            this.numTravel.Increment = 0.001m;
            // 
            // butSet
            // 
            this.butSet.Location = new System.Drawing.Point(GUI.Scale(12), GUI.Scale(155));
            this.butSet.Size = new System.Drawing.Size(GUI.Scale(75), GUI.Scale(23));
            this.butSet.TabIndex = 4;
            this.butSet.Text = "Set";
            this.butSet.UseVisualStyleBackColor = true;
            this.butSet.Click += new System.EventHandler(this.buttonClick);
        }
        #endregion
    }
}
