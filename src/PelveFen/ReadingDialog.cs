/*
 * Reads configuration pages from one device or from all three over the serial link and collects
 * the replies for the caller. A constructor builds sendArray as a list of commands, each group
 * opening with a device-select "O" command followed by page reads, and allocates receiveArray at
 * the same length so that reply i belongs to command i. Clicking Begin runs beginRead, which opens
 * the port and starts the background worker. doWork sends each command with retries,
 * progressChanged updates the labels, and runWorkerCompleted closes the port and records whether
 * the run was aborted. The caller then reads isAborted and getStringArray.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelveFen {
	/******************************************
	 * The window that opens for reading 
	 * RENBELIX cards
	 */
	public partial class ReadingDialog : System.Windows.Forms.Form {
		/// <summary>
		/// Commands in the order they are sent. receiveArray holds the reply for the same index and
		/// stays null at any index the worker never reached.
		/// </summary>
		private string[] sendArray;
		private string[] receiveArray;

		/// <summary>
		/// Written by the worker thread as it steps through sendArray, and read by progressChanged
		/// on the UI thread to label the progress.
		/// </summary>
		private int commandIndex;

		/// <summary>
		/// Reported through isAborted. It is set by a failed start, by a cancelled or failed run,
		/// or by closing the window before Begin was clicked.
		/// </summary>
		private bool aborted;
		private bool writing;

		/****************************************
		 * Constructor for reading all pages
		 * of every device.
		 */
		public ReadingDialog() {
			InitializeComponent();

			bool hasGout = VehicleChoiceManager.getInstance().getActiveVehicleHasGOut();

			List<string> command = new List<string>();
			// Repeats the full page set for devices 1 to 3. Each block opens with "O1", "O2" or
			// "O3" so that the reads after it go to that device.
			for (int i = 0; i < 3; i++) {
				command.Add("O" + (i + 1).ToString());
				command.AddRange(new Cal().sendGetArray(0));
				command.AddRange(new Cal().sendGetArray(1));
				command.AddRange(new Cal().sendGetArray(2));
				command.AddRange(new Cal().sendGetArray(3));

				command.AddRange(new Brake(1, 1, 1).sendGetArray());
				command.AddRange(new Accel(1, 1, 1).sendGetArray());
				command.AddRange(new Speed(0, 0, 0, 0).sendGetArray());
				command.AddRange(new Steer().sendGetArray());
				command.AddRange(new GForce(0, 0, 0, 0, 1000).sendGetArray());
				command.AddRange(new Vel().sendGetArray(0));
				command.AddRange(new Vel().sendGetArray(1));
				command.AddRange(new Vel().sendGetArray(2));
				command.AddRange(new Vel().sendGetArray(3));
				command.AddRange(new Travel().sendGetArray(0));
				command.AddRange(new Travel().sendGetArray(1));
				command.AddRange(new Travel().sendGetArray(2));
				command.AddRange(new Travel().sendGetArray(3));
			}
			// The GOut pages are read once, after device 1 is selected again, and only when the
			// active vehicle reports having them.
			if (hasGout) {
				command.Add("O1");
				command.AddRange(new GOut(0, 0, 0, 0, 0).sendGetArray());
			}

			this.sendArray = command.ToArray();
			this.receiveArray = new string[command.Count];

		}

		/********************************************
		 * Constructor for custom commands.
		 * Receives an integer that specifies
		 * which command to read, or a special
		 * case, and returns. Opens a ReadingDialog
		 * window to read the device
		 */
		public ReadingDialog(int page) {
			InitializeComponent();

			bool hasGout = VehicleChoiceManager.getInstance().getActiveVehicleHasGOut();

			// Negative pages pick a group of pages, 0 to 16 pick a single page set, and 17 picks
			// the GOut pages. Each list starts with "O" plus DeviceIndex + 1, so DeviceIndex 1
			// sends "O2" first.
			switch (page) {
			case -4: { //Travel
					List<string> command = new List<string>();
					command.Add("O" + (GUI.DeviceIndex + 1).ToString());
					command.AddRange(new Travel().sendGetArray(0));
					command.AddRange(new Travel().sendGetArray(1));
					command.AddRange(new Travel().sendGetArray(2));
					command.AddRange(new Travel().sendGetArray(3));
					this.sendArray = command.ToArray();
					this.receiveArray = new string[command.Count];
				}

				break;
			case -3: { //Velocity
					List<string> command = new List<string>();
					command.Add("O" + (GUI.DeviceIndex + 1).ToString());
					command.AddRange(new Vel().sendGetArray(0));
					command.AddRange(new Vel().sendGetArray(1));
					command.AddRange(new Vel().sendGetArray(2));
					command.AddRange(new Vel().sendGetArray(3));
					this.sendArray = command.ToArray();
					this.receiveArray = new string[command.Count];
				}
				break;
			case -2: {   //All
					List<string> command = new List<string>();
					command.Add("O" + (GUI.DeviceIndex + 1).ToString());
					command.AddRange(new Cal().sendGetArray(0));
					command.AddRange(new Cal().sendGetArray(1));
					command.AddRange(new Cal().sendGetArray(2));
					command.AddRange(new Cal().sendGetArray(3));
					command.AddRange(new Brake(1, 1, 1).sendGetArray());
					command.AddRange(new Accel(1, 1, 1).sendGetArray());
					command.AddRange(new Speed(0, 0, 0, 0).sendGetArray());
					command.AddRange(new Steer().sendGetArray());
					command.AddRange(new GForce(0, 0, 0, 0, 1000).sendGetArray());
					command.AddRange(new Vel().sendGetArray(0));
					command.AddRange(new Vel().sendGetArray(1));
					command.AddRange(new Vel().sendGetArray(2));
					command.AddRange(new Vel().sendGetArray(3));
					command.AddRange(new Travel().sendGetArray(0));
					command.AddRange(new Travel().sendGetArray(1));
					command.AddRange(new Travel().sendGetArray(2));
					command.AddRange(new Travel().sendGetArray(3));
					// Unlike the default constructor, this group appends the GOut read without
					// checking hasGout.
					command.Add("O1");
					command.AddRange(new GOut(0, 0, 0, 0, 0).sendGetArray());
					this.sendArray = command.ToArray();
					this.receiveArray = new string[command.Count];
				}
				break;
			case -1: { //General
					List<string> command = new List<string>();
					command.Add("O" + (GUI.DeviceIndex + 1).ToString());
					command.AddRange(new Cal().sendGetArray(0));
					command.AddRange(new Cal().sendGetArray(1));
					command.AddRange(new Cal().sendGetArray(2));
					command.AddRange(new Cal().sendGetArray(3));
					this.sendArray = command.ToArray();
					this.receiveArray = new string[command.Count];
				}
				break;
			case 0:
			case 1:
			case 2:
			case 3: {
					List<string> command = new List<string>();
					command.Add("O" + (GUI.DeviceIndex + 1).ToString());
					command.AddRange(new Cal().sendGetArray(page));
					this.sendArray = command.ToArray();
					this.receiveArray = new string[command.Count];
				}
				break;
			case 4: { //Brake
					List<string> command = new List<string>();
					command.Add("O" + (GUI.DeviceIndex + 1).ToString());
					command.AddRange(new Brake(1, 1, 1).sendGetArray());
					this.sendArray = command.ToArray();
					this.receiveArray = new string[command.Count];
				}
				break;
			case 5: { //Accel
					List<string> command = new List<string>();
					command.Add("O" + (GUI.DeviceIndex + 1).ToString());
					command.AddRange(new Accel(1, 1, 1).sendGetArray());
					this.sendArray = command.ToArray();
					this.receiveArray = new string[command.Count];
				}
				break;
			case 6: {//Speed
					List<string> command = new List<string>();
					command.Add("O" + (GUI.DeviceIndex + 1).ToString());
					command.AddRange(new Speed(0, 0, 0, 0).sendGetArray());
					this.sendArray = command.ToArray();
					this.receiveArray = new string[command.Count];
				}
				break;
			case 7: { //Steering
					List<string> command = new List<string>();
					command.Add("O" + (GUI.DeviceIndex + 1).ToString());
					command.AddRange(new Steer().sendGetArray());
					this.sendArray = command.ToArray();
					this.receiveArray = new string[command.Count];
				}
				break;
			case 8: {  //GForce
					List<string> command = new List<string>();
					command.Add("O" + (GUI.DeviceIndex + 1).ToString());
					command.AddRange(new GForce(0, 0, 0, 0, 1000).sendGetArray());
					this.sendArray = command.ToArray();
					this.receiveArray = new string[command.Count];
				}
				break;
			case 9:
			case 10:
			case 11:
			case 12: {//Velocity
					List<string> command = new List<string>();
					command.Add("O" + (GUI.DeviceIndex + 1).ToString());
					// Pages 9 to 12 map to Vel pages 0 to 3, so page 11 reads Vel page 2.
					command.AddRange(new Vel().sendGetArray(page - 9));
					this.sendArray = command.ToArray();
					this.receiveArray = new string[command.Count];
				}
				break;
			case 13:
			case 14:
			case 15:
			case 16: {//Travel
					List<string> command = new List<string>();
					command.Add("O" + (GUI.DeviceIndex + 1).ToString());
					// Pages 13 to 16 map to Travel pages 0 to 3 in the same way.
					command.AddRange(new Travel().sendGetArray(page - 13));
					this.sendArray = command.ToArray();
					this.receiveArray = new string[command.Count];
				}
				break;
			case 17: {//GOut
					// GOut is read from device 1 whatever DeviceIndex is. Without GOut, no command
					// list is built and the form is closed from inside the constructor.
					if (hasGout) {
						List<string> command = new List<string>();
						command.Add("O1");
						command.AddRange(new GOut(0, 0, 0, 0, 0).sendGetArray());
						this.sendArray = command.ToArray();
						this.receiveArray = new string[command.Count];
					} else
						this.Close();
				}
				break;
			// For any page outside -4 to 17, no command list is built and the form closes from
			// inside the constructor.
			default:
				this.Close();
				break;
			}

		}

		//Determines if the specific command was completed
		private bool isReading(string sent, string received) {
			// Returns true while the reply is still incomplete, so doWork keeps reading. The
			// checks run in the order '*', 'P', 'O'. A "*" command is done once a '+' arrives, a
			// page command once the reply holds that page's offset, and a device select once the
			// reply holds the listed string. Any other command, or an unlisted P or O command,
			// counts as done at once.
			if (sent.Contains('*')) //Reading done with "*" always get/pull multiple values
				return !received.Contains('+');
			else if (sent.Contains('P')) { //Reading done with "P"  always get only one page config register 
				switch (sent) {
				case "P0":
					// X4 formats the offset as four uppercase hex digits with leading zeros, so an
					// offset of 0x1A0 is looked for as "01A0".
					return !received.Contains(Cal.PageOffset[0].ToString("X4"));
				case "P1":
					return !received.Contains(Cal.PageOffset[1].ToString("X4"));
				case "P2":
					return !received.Contains(Cal.PageOffset[2].ToString("X4"));
				case "P3":
					return !received.Contains(Cal.PageOffset[3].ToString("X4"));
				case "P4":
					return !received.Contains(Brake.PageOffset.ToString("X4"));
				case "P5":
					return !received.Contains(Accel.PageOffset.ToString("X4"));
				case "P6":
					return !received.Contains(Speed.PageOffset.ToString("X4"));
				case "P7":
					return !received.Contains(Steer.PageOffset.ToString("X4"));
				case "P8":
					return !received.Contains(GForce.PageOffset.ToString("X4"));
				case "P9":
					return !received.Contains(GForce.SecondPageOffset.ToString("X4"));
				case "PA":
					return !received.Contains(Switch.PageOffset.ToString("X4"));
				case "PE":
					return !received.Contains(Vel.PageOffset[0].ToString("X4"));
				case "PF":
					return !received.Contains(Vel.PageOffset[1].ToString("X4"));
				case "PG":
					return !received.Contains(Vel.PageOffset[2].ToString("X4"));
				case "PH":
					return !received.Contains(Vel.PageOffset[3].ToString("X4"));
				case "PN":
					return !received.Contains(GOut.PageOffset.ToString("X4"));
				default:
					return false;
				}
			} else if (sent.Contains('O')) { //Reading done with "O" selects the device
				switch (sent) {
				case "O1":
					return !received.Contains("0000");
				case "O2":
					return !received.Contains("0400");
				case "O3":
					return !received.Contains("0800");
				default:
					return false;
				}
			}
			return false;
		}

		//When everything is ready, start the send/recieve loop
		private void beginRead() {
			// Shows the total before anything is sent. The same label is updated later by
			// progressChanged.
			countLabel.Text = "Completed " + 0 + " of " + (this.sendArray.Length);

			// Serial settings come from the settings file first and fall back to the defaults. If
			// both fail, the dialog goes straight to the aborted state with the Close button
			// enabled, and the worker never starts.
			if (!SerialComm.SettingsFromFile()) {
                    if (!SerialComm.SettingsDefault())
                    {
					abortButton.Enabled = false;
					doneButton.Enabled = true;
					sendingLabel.Text = "Aborted";
					this.aborted = true;
					return;
				}
			}
            if (SerialComm.StartReadWrite())
            {
				// Set before the worker starts and cleared in runWorkerCompleted. formClosing reads
				// it to block closing in between.
				writing = true;
				worker.RunWorkerAsync();
			} else {
				// If the port cannot be opened, the dialog shows the same aborted state.
				abortButton.Enabled = false;
				doneButton.Enabled = true;
				sendingLabel.Text = "Aborted";
				this.aborted = true;
			}
		}

		//Called when closing form
		private void formClosing(Object sender, System.Windows.Forms.FormClosingEventArgs e) {
			// While the worker runs, the close is cancelled, so the form stays open until
			// runWorkerCompleted has stopped the port.
			if (this.writing) {
				e.Cancel = true;
				return;
			} else if (doneButton.Text.Equals("Begin")) {
				this.aborted = true;
			}
		}

		//Called when closing form
		private void formClosed(Object sender, System.Windows.Forms.FormClosedEventArgs e) {
			// Disposes the form as soon as it closes. isAborted and getStringArray only return
			// fields, so they still answer afterwards.
			this.Dispose();
		}

		//Depending on the current state of the window,
		//executes a defined command for the buttons
		private void buttonClicked(Object sender, EventArgs e) {
			// The action comes from the button's text, not from which button was clicked.
			// doneButton reads Begin at first and Close after that, so one button starts the read
			// and later closes the window.
			string command = ((System.Windows.Forms.Button)sender).Text;
			switch (command) {
			case "Begin":
				doneButton.Enabled = false;
				doneButton.Text = "Close";
				abortButton.Enabled = true;
				beginRead();
				break;
			case "Abort":
				// This only requests cancellation. doWork sees the request after the current send
				// attempt and stops before the next command.
				worker.CancelAsync();
				break;
			case "Close":
				this.Close();
				break;
			default:
				System.Windows.Forms.MessageBox.Show("Unknown button clicked.", "Error",
									  System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				break;
			}
		}

		//Upon beginning the asyncronous task, executes
		//the switch. This is where the bulk of communication
		//resides
		private void doWork(Object sender, System.ComponentModel.DoWorkEventArgs e) {
			// Stops before the first command taken up after e.Cancel has been set. commandIndex is
			// a field so that progressChanged can show it.
			for (commandIndex = 0; commandIndex < this.sendArray.Length && !e.Cancel; commandIndex++) {
                bool success = false;
				// Each command gets up to five send attempts.
				for (int j = 0; j < 5 && !success; j++) {
					string received;
					SerialComm.WriteOutLine(this.sendArray[commandIndex], 1);
					received = SerialComm.ReadIn(10);
					// After the first read, keeps appending single reads, at most 1000 more, while
					// isReading says the reply is still incomplete.
					for (int a = 0; a < 1000 && isReading(this.sendArray[commandIndex], received); received += SerialComm.ReadIn(1), a++) ;

					if (received.Contains('+')) {
						// The value is the 4 characters just before the last '+'. For a reply
						// ending "...12AB+" this stores "12AB". A '+' at index below 4 makes
						// Substring throw, and runWorkerCompleted then ends the read as aborted.
						this.receiveArray[commandIndex] = received.Substring(received.LastIndexOf('+') - 4, 4);
						success = true;
					} else if (this.sendArray[commandIndex].Contains('P') || this.sendArray[commandIndex].Contains('O')) {
						this.receiveArray[commandIndex] = this.sendArray[commandIndex];
						success = true;
					} else {
						// No '+' for any other command means the attempt failed, and the loop
						// sends the command again if attempts remain.
						success = false;
					}

					// Setting e.Cancel here does not stop the remaining attempts for this command.
					// It only ends the outer loop.
					if (worker.CancellationPending)
						e.Cancel = true;

				} //End Send Loop

				// After five failed attempts, the timeout message is shown and the run ends as
				// cancelled, so runWorkerCompleted reports Aborted.
				if (!success) {
					System.Windows.Forms.MessageBox.Show("The operation has timed out.\nPlease check your device or\nsettings and try again", "Timeout Error",
						  System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					e.Cancel = true;
				} else {
					// Gives the percentage done in whole numbers. With 40 commands, finishing
					// index 0 reports 100*1/40 = 2, and finishing index 39 reports 100.
					worker.ReportProgress((100 * (commandIndex + 1)) / this.sendArray.Length);
				}

			} //End For Loop

			// Catches a cancel requested after the last command finished, so that run also ends as
			// aborted.
			if (worker.CancellationPending)
				e.Cancel = true;

		}

		//Called during the asyncronous task
		//updates the progress window
		private void progressChanged(Object sender, System.ComponentModel.ProgressChangedEventArgs e) {
			readProgress.Value = e.ProgressPercentage;

			// commandIndex is written by the worker while this runs on the UI thread, so it may
			// already point one past the finished command. The bounds check keeps the index valid
			// once commandIndex reaches the end.
			if (this.commandIndex < this.sendArray.Length)
				sendingLabel.Text = "Getting " + this.sendArray[this.commandIndex];
			// The count shown is commandIndex as it reads at this moment, not the index that
			// belongs to this progress report.
			countLabel.Text = "Completed: " + this.commandIndex + " of " + (this.sendArray.Length);
			this.Text = "Reading... " + e.ProgressPercentage + " %";
		}

		//Called when completed
		private void runWorkerCompleted(Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
			doneButton.Enabled = true;
			abortButton.Enabled = false;
			// A reply that the worker could not take apart ends the run as an abort too.
			if (e.Cancelled == true || e.Error != null) {
				sendingLabel.Text = "Aborted";
				this.aborted = true;
			} else {
				sendingLabel.Text = "Finished";
				this.aborted = false;
			}
			// The port is stopped on every outcome. writing is cleared after that, which lets
			// formClosing allow the window to close.
			SerialComm.StopReadWrite();
			writing = false;
		}

		//Get and Set Methods
		public bool isAborted() {
			return this.aborted;
		}

		/// <summary>
		/// Returns the array itself, not a copy. Each filled entry is either the four characters
		/// taken before a '+' or the echoed text of a P or O command.
		/// </summary>
		public string[] getStringArray() {
			return this.receiveArray;
		}
	}
}
