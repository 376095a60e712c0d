using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

namespace PelveFen
{
    public class TestSerial : Form
    {
        private volatile bool stopThread;
        private volatile bool wait;

        /* Some windows forms components that I create */
        private IContainer components;
        private GroupBox readWriteGroup;
        private Button startButton;
        private Button stopButton;
        private GroupBox writeGroup;
        private TextBox writeTextBox;
        private Button sendButton;
        private Button appendButton;
        private GroupBox readGroup;
        private TextBox readTextBox;
        private Button clearButton;
        private Button breakButton;
        private Button settingsButton;
        private Button okButton;

        public TestSerial()
        {
            InitializeComponent();
        }

        // Read in and display the serial port output
        private void UpdateReadBox()
        {
            while (!stopThread)
            {
                string newLine = SerialComm.ReadIn(10);
                if (!newLine.Equals(""))
                {
                    readTextBox.BeginInvoke(new Action(() => { readTextBox.AppendText(newLine); }));
                }
            }

            wait = false;
        }

        // Soft close
        private void formClosing(object sender, FormClosingEventArgs e)
        {
            buttonClick(stopButton, new EventArgs());
            Dispose();
        }

        // Hard close, in the event that soft close fails
        private void formClosed(object sender, EventArgs e)
        {
            Dispose();
        }

        private void writeKey(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                buttonClick(e.Shift ? appendButton : sendButton, new EventArgs());
            }
        }

        private void buttonClick(Object sender, EventArgs e)
        {
            switch (((Button)sender).Text)
            {
                case "Start":
                    if (SerialComm.StartReadWrite())
                    {
                        startButton.Enabled = false;
                        settingsButton.Enabled = false;
                        stopButton.Enabled = true;
                        writeGroup.Enabled = true;
                        writeTextBox.Focus();
                        // Set before the reader starts, so that a Stop right after Start is not lost.
                        wait = true;
                        stopThread = false;
                        new Thread(UpdateReadBox).Start();
                    }
                    break;
                case "Stop":
                    {
                        stopThread = true;
                        stopButton.Enabled = false;
                        writeGroup.Enabled = false;
                        while (wait);
                        startButton.Enabled = true;
                        settingsButton.Enabled = true;
                        SerialComm.StopReadWrite();
                    }
                    break;
                case "Break":
                    {
                        SerialComm.WriteOutReturn();
                    }
                    break;
                case "Send":
                    {
                        SerialComm.WriteOutLine(writeTextBox.Text);
                        writeTextBox.Text = "";
                    }
                    break;
                case "Append":
                    {
                        SerialComm.WriteOut(writeTextBox.Text);
                        writeTextBox.Text = "";
                    }
                    break;
                case "Clear":
                    readTextBox.Text = "";
                    break;
                case "Settings":
                    {
                        if (SerialComm.SettingsFromFile() || SerialComm.SettingsDefault())
                        {
                            new SerialSettingsDialog() { StartPosition = FormStartPosition.Manual, Left = Left + 100, Top = Top + 100 }.ShowDialog();
                        }
                    }
                    break;
                case "OK":
                    Close();
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.startButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.readWriteGroup = new System.Windows.Forms.GroupBox();
            this.writeGroup = new System.Windows.Forms.GroupBox();
            this.writeTextBox = new System.Windows.Forms.TextBox();
            this.sendButton = new System.Windows.Forms.Button();
            this.appendButton = new System.Windows.Forms.Button();
            this.readGroup = new System.Windows.Forms.GroupBox();
            this.readTextBox = new System.Windows.Forms.TextBox();
            this.breakButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.settingsButton = new System.Windows.Forms.Button();
            this.readWriteGroup.SuspendLayout();
            this.writeGroup.SuspendLayout();
            this.readGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // readWriteGroup
            // 
            this.readWriteGroup.Controls.Add(this.startButton);
            this.readWriteGroup.Controls.Add(this.stopButton);
            this.readWriteGroup.Location = new System.Drawing.Point(12, 12);
            this.readWriteGroup.Size = new System.Drawing.Size(195, 57);
            this.readWriteGroup.TabIndex = 0;
            this.readWriteGroup.Text = "Read Write Mode";
            // 
            // startButton
            // 
            this.startButton.Location = new System.Drawing.Point(12, 22);
            this.startButton.Size = new System.Drawing.Size(75, 23);
            this.startButton.TabIndex = 0;
            this.startButton.Text = "Start";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.buttonClick);
            // 
            // stopButton
            // 
            this.stopButton.Location = new System.Drawing.Point(104, 22);
            this.stopButton.Size = new System.Drawing.Size(75, 23);
            this.stopButton.TabIndex = 1;
            this.stopButton.Text = "Stop";
            this.stopButton.Enabled = false;
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new System.EventHandler(this.buttonClick);
            // 
            // writeGroup
            // 
            this.writeGroup.Controls.Add(this.writeTextBox);
            this.writeGroup.Controls.Add(this.breakButton);
            this.writeGroup.Controls.Add(this.appendButton);
            this.writeGroup.Controls.Add(this.sendButton);
            this.writeGroup.Location = new System.Drawing.Point(12, 85);
            this.writeGroup.Size = new System.Drawing.Size(195, 107);
            this.writeGroup.TabIndex = 1;
            this.writeGroup.Text = "Write Out";
            this.writeGroup.Enabled = false;
            // 
            // writeTextBox
            // 
            this.writeTextBox.Location = new System.Drawing.Point(12, 22);
            this.writeTextBox.Font = new Font(new FontFamily("Courier New"), 8f);
            this.writeTextBox.Size = new System.Drawing.Size(167, 20);
            this.writeTextBox.TabIndex = 0;
            this.writeTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.writeKey);
            // 
            // breakButton
            // 
            this.breakButton.Location = new System.Drawing.Point(12, 48);
            this.breakButton.Size = new System.Drawing.Size(75, 23);
            this.breakButton.TabIndex = 2;
            this.breakButton.Text = "Break";
            this.breakButton.UseVisualStyleBackColor = true;
            this.breakButton.Click += new System.EventHandler(this.buttonClick);
            // 
            // appendButton
            // 
            this.appendButton.Location = new System.Drawing.Point(104, 48);
            this.appendButton.Size = new System.Drawing.Size(75, 23);
            this.appendButton.TabIndex = 1;
            this.appendButton.Text = "Append";
            this.appendButton.UseVisualStyleBackColor = true;
            this.appendButton.Click += new System.EventHandler(this.buttonClick);
            // 
            // sendButton
            // 
            this.sendButton.Location = new System.Drawing.Point(104, 75);
            this.sendButton.Size = new System.Drawing.Size(75, 23);
            this.sendButton.TabIndex = 1;
            this.sendButton.Text = "Send";
            this.sendButton.UseVisualStyleBackColor = true;
            this.sendButton.Click += new System.EventHandler(this.buttonClick);
            // 
            // readGroup
            // 
            this.readGroup.Controls.Add(this.readTextBox);
            this.readGroup.Controls.Add(this.clearButton);
            this.readGroup.Location = new System.Drawing.Point(223, 12);
            this.readGroup.Size = new System.Drawing.Size(321, 214);
            this.readGroup.TabIndex = 2;
            this.readGroup.Text = "Read In";
            // 
            // readTextBox
            // 
            this.readTextBox.Location = new System.Drawing.Point(12, 22);
            this.readTextBox.Font = new Font(new FontFamily("Courier New"), 8f);
            this.readTextBox.Multiline = true;
            this.readTextBox.ScrollBars = ScrollBars.Both;
            this.readTextBox.Size = new System.Drawing.Size(293, 150);
            this.readTextBox.TabIndex = 0;
            this.readTextBox.ReadOnly = true;
            // 
            // clearButton
            // 
            this.clearButton.Location = new System.Drawing.Point(230, 178);
            this.clearButton.Size = new System.Drawing.Size(75, 23);
            this.clearButton.TabIndex = 1;
            this.clearButton.Text = "Clear";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.buttonClick);
            // 
            // settingsButton
            //
            this.settingsButton.Location = new System.Drawing.Point(117, 210);
            this.settingsButton.Size = new System.Drawing.Size(75, 23);
            this.settingsButton.TabIndex = 4;
            this.settingsButton.Text = "Settings";
            this.settingsButton.UseVisualStyleBackColor = true;
            this.settingsButton.Click += new System.EventHandler(this.buttonClick);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(25, 210);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.buttonClick);
            // 
            // TestSerial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 232);
            this.MaximumSize = new System.Drawing.Size(576, 282);
            this.MinimumSize = new System.Drawing.Size(576, 282);
            this.Controls.Add(this.settingsButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.readGroup);
            this.Controls.Add(this.writeGroup);
            this.Controls.Add(this.readWriteGroup);
            this.Text = "Serial Port Tester";
            this.FormClosing += new FormClosingEventHandler(this.formClosing);
            this.FormClosed += new FormClosedEventHandler(this.formClosed);
            this.readWriteGroup.ResumeLayout(false);
            this.readWriteGroup.PerformLayout();
            this.writeGroup.ResumeLayout(false);
            this.writeGroup.PerformLayout();
            this.readGroup.ResumeLayout(false);
            this.readGroup.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
