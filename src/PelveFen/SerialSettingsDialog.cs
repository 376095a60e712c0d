/*
 * Lets the user pick a serial port and baud rate from lists supplied by SerialComm, and passes the
 * chosen list positions back through SerialComm.SettingsFromIndex. The selections start at
 * SerialComm's current indices. OK applies and closes, Apply applies and stays open, and Cancel
 * just closes; closing always disposes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelveFen
{
    public class SerialSettingsDialog : Form
    {
        private IContainer components = null;
        private Label portNameLabel;
        private Label baudRateLabel;
        private ComboBox portNameBox;
        private ComboBox baudRateBox;
        private GroupBox settingsGroup;
        private Button okButton;
        private Button cancelButton;
        private Button applyButton;

		/// <summary>
		/// construct dialog
		/// </summary>
        public SerialSettingsDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Prime "portname" and "baudrate" with current values
            //
            portNameBox.SelectedIndex = SerialComm.GetPortNameIndex();
            // This must run after InitializeComponent has filled both lists, because setting
            // SelectedIndex past the item count throws.
            baudRateBox.SelectedIndex = SerialComm.GetBaudRateIndex();
        }

		private void formClosed(object sender, EventArgs e)
		{
			Dispose();
		}

		private void okClick(object sender, EventArgs e)
		{
			SerialComm.SettingsFromIndex(portNameBox.SelectedIndex,baudRateBox.SelectedIndex);
			Close();
		}

		private void applyClick(object sender, EventArgs e)
		{
			SerialComm.SettingsFromIndex(portNameBox.SelectedIndex,baudRateBox.SelectedIndex);
		}

		private void cancelClick(object sender, EventArgs e)
		{
			Close();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code

		/// <summary>
		/// Both combo boxes take their items straight from SerialComm, so their order has to match
		/// the indices SerialComm hands out and accepts.
		/// </summary>
		private void InitializeComponent()
        {
            this.portNameLabel = new System.Windows.Forms.Label();
            this.baudRateLabel = new System.Windows.Forms.Label();
            this.portNameBox = new System.Windows.Forms.ComboBox();
            this.baudRateBox = new System.Windows.Forms.ComboBox();
            this.settingsGroup = new System.Windows.Forms.GroupBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.settingsGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // SerialSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 160);
            this.MaximumSize = new System.Drawing.Size(275, 180);
            this.MinimumSize = new System.Drawing.Size(275, 180);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.settingsGroup);
            this.Text = "Serial Port Settings";
            this.settingsGroup.ResumeLayout(false);
            this.settingsGroup.PerformLayout();
            this.ResumeLayout(false);
            FormClosed+=new FormClosedEventHandler(formClosed);

            // 
            // settingsGroup
            // 
            this.settingsGroup.Text = "Serial Setting Values";
            this.settingsGroup.Controls.Add(this.portNameLabel);
            this.settingsGroup.Controls.Add(this.baudRateLabel);
            this.settingsGroup.Controls.Add(this.baudRateBox);
            this.settingsGroup.Controls.Add(this.portNameBox);
            this.settingsGroup.Location = new System.Drawing.Point(12, 12);
            this.settingsGroup.Size = new System.Drawing.Size(237, 87);
            // 
            // portNameLabel
            // 
            this.portNameLabel.AutoSize = true;
            this.portNameLabel.Location = new System.Drawing.Point(14, 25);
            this.portNameLabel.Text = "Port Name:";
            // 
            // baudRateLabel
            // 
            this.baudRateLabel.AutoSize = true;
            this.baudRateLabel.Location = new System.Drawing.Point(14, 55);
            this.baudRateLabel.Text = "Baud Rate:";
            // 
            // portNameBox
            // 
            this.portNameBox.FormattingEnabled = true;
            this.portNameBox.Location = new System.Drawing.Point(80, 22);
            this.portNameBox.Size = new System.Drawing.Size(140, 21);
            this.portNameBox.TabIndex = 0;
			this.portNameBox.Items.AddRange(SerialComm.GetPortNames());
            // 
            // baudRateBox
            // 
            this.baudRateBox.FormattingEnabled = true;
            this.baudRateBox.Location = new System.Drawing.Point(80, 52);
            this.baudRateBox.Size = new System.Drawing.Size(140, 21);
            this.baudRateBox.TabIndex = 1;
			this.baudRateBox.Items.AddRange(SerialComm.GetBaudRates());
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(12, 110);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
			okButton.Click+=new EventHandler(okClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(93, 110);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
			cancelButton.Click+=new EventHandler(cancelClick);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(174, 110);
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.TabIndex = 4;
            this.applyButton.Text = "Apply";
            this.applyButton.UseVisualStyleBackColor = true;
			applyButton.Click+=new EventHandler(applyClick);
        }
        #endregion
	}
}
