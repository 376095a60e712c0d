/*
 * Records numeric channels from a serial device or loads them from a saved file, shows each
 * channel as a graph and a text box on two tabs, and replays them in step with a media panel.
 * Every button click goes through one handler. For recording or opening, it clears the old
 * channels and starts a worker thread. makeGraphsSerial reads the channel list from the device and
 * then calls recGraph to stream frames, while makeGraphsFile parses text in the layout written by
 * saveString. The UI and the workers share graphData, _timestamp and _threadrunning, and workers
 * change controls through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace PelveFen {
	public class VisPlaybackDialog : Form {
		
		/// <summary>
		/// One entry per frame, holding the time since recording started. Entry i lines up with
		/// StoredValues index i of every channel. A new list is created by the rec and open paths.
		/// </summary>
		private List<TimeSpan> _timestamp;
		/// <summary>
		/// Flag that the worker loops in recGraph and playGraph poll; button handlers clear it to
		/// end those loops. The "play" case toggles it, so a second press stops playback.
		/// </summary>
		private bool _threadrunning;
		/// <summary>
		/// Set by play, next, prev and the time bar. The "stop" case re-enables the file buttons
		/// and rewinds the channels only while it is set.
		/// </summary>
		private bool _playmode;
		
		private IContainer components = null;
        
        private System.Windows.Forms.Panel graphPanel;
        private System.Windows.Forms.Panel textPanel;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage graphTab;
        private System.Windows.Forms.TabPage textTab;
        private MediaPanel mediaPanel;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button openButton;
        private System.Windows.Forms.Button settingsButton;
        private System.Windows.Forms.TextBox openBox;

        /// <summary>
        /// One entry per channel, starting empty, so each Length check works before anything is
        /// loaded. Worker threads replace the whole array.
        /// </summary>
        private GraphData[] graphData;
		
		public VisPlaybackDialog() {
			_threadrunning = false;
			InitializeComponent();
		}
		
		/// <summary>
		/// Places the channels by OrderIndex, so their indexes must run from 0 to Length-1 with no
		/// repeats. The text has a count line, then one line per channel holding the minimum,
		/// maximum, intervals and a title with spaces turned into underscores. After that comes one
		/// line per frame with whole milliseconds followed by each channel's value. For example, a
		/// frame at 1.5 s with values 10 and 20 gives "1500 10 20 ". The text ends with
		/// long.MinValue, which makeGraphsFile reads as the end marker.
		/// </summary>
		private string saveString() {
			GraphData[] sorted = new GraphData[graphData.Length];
			foreach(GraphData graphdata in graphData) {
				sorted[graphdata.OrderIndex] = graphdata;
			}
			string save = sorted.Length + "\n";
			foreach(GraphData graphdata in sorted) {
				save += graphdata.Graph.GraphBox.Minimum + " " + 
					    graphdata.Graph.GraphBox.Maximum + " " + 
					    graphdata.Graph.GraphBox.Intervals + " " + 
					    graphdata.Graph.Title.Replace(' ', '_') + "\n";
			}
			for(int i = 0; i < _timestamp.Count; i++) {
				save += (int) _timestamp.ElementAt(i).TotalMilliseconds + " ";
				foreach(GraphData graphdata in sorted) {
					save += graphdata.StoredValues.ElementAt(i) + " ";
				}
				save += "\n";
			}
			save += long.MinValue;
			return save;
		}
		
		/// <summary>
		/// Closing is refused while the serial port is open or playback is on, so no worker is left
		/// using disposed controls.
		/// </summary>
		private void formClosing(object sender, FormClosingEventArgs e) {
			if(SerialComm.IsOpen() || mediaPanel.isPlayOn()) {
				e.Cancel = true;
			}
		}
		
		private void formClosed(object sender, FormClosedEventArgs e) {
			Dispose();
		}
		
		private void formLoad(object sender, EventArgs e)
		{
            // The tab control leaves 200 px of height below it for the media panel and the row of
            // buttons. Both inner panels are kept slightly smaller than the tab control so they
            // fit inside a tab page.
            tabControl.Size = new Size(Width - 40, Height - 200);
            graphPanel.Size = tabControl.Size - new Size(6, 26);
            textPanel.Size = tabControl.Size - new Size(6, 26);
            mediaPanel.Location = new Point(tabControl.Left, tabControl.Bottom);
            mediaPanel.Width = tabControl.Width;
			// The buttons sit 90 px apart along the bottom, and the path box takes the rest of the
			// width.
			settingsButton.Location = new Point(30, Height - 85);
			saveButton.Location = new Point(120, Height - 85);
			openButton.Location = new Point(210, Height - 85);
			openBox.Location = new Point(300, Height - 83);
			openBox.Width = this.Width - 330;
		}

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            tabControl.Size = new Size(Width - 40, Height - 200);
            graphPanel.Size = tabControl.Size - new Size(6, 26);
            textPanel.Size = tabControl.Size - new Size(6, 26);
            mediaPanel.Top = tabControl.Bottom;
            mediaPanel.Width = tabControl.Width;
            // Each graph is stretched to the new panel width, leaving 30 px for the scroll bar.
            foreach (GraphData data in graphData)
            {
                data.Graph.Width = graphPanel.Width - 30;
                // Text boxes flow left to right in as many columns as fit the panel width. For
                // example, a 600 px panel and 150 px boxes give 4 columns, so OrderIndex 5 goes to
                // column 1, row 1. A panel narrower than one box still gives one column.
                int columns = Math.Max(1, textPanel.Width / data.Text.Width);
                data.Text.Location = new Point((data.OrderIndex % columns) * data.Text.Width, (data.OrderIndex / columns) * data.Text.Height);
            }
            settingsButton.Top = Height - 85;
            saveButton.Top = Height - 85;
            openButton.Top = Height - 85;
            openBox.Top = Height - 83;
            openBox.Width = this.Width - 330;
        }

		/// <summary>
		/// Mouse wheel handler for the form. A negative delta (wheel toward the user) adds to the
		/// scroll value. The graph tab moves 200 px per notch, the height of one graph, and the
		/// text tab moves 60 px.
		/// </summary>
		private void panelScroll(object sender, MouseEventArgs e) {
			if(tabControl.SelectedTab.Equals(graphTab)) {
				if(graphPanel.VerticalScroll.Visible) {
					int scroll = graphPanel.VerticalScroll.Value - ((e.Delta < 0) ? (-200) : 200);
					// Both bounds are clamped by hand, because assigning a scroll value outside
					// them throws, and the highest value a user can reach shows the last graph at
					// the bottom.
					if(0 > scroll) {
						scroll = 0;
					} else if(graphPanel.VerticalScroll.Maximum - graphPanel.VerticalScroll.LargeChange + 1 < scroll) {
						scroll = graphPanel.VerticalScroll.Maximum - graphPanel.VerticalScroll.LargeChange + 1;
					}
					graphPanel.VerticalScroll.Value = scroll;
					graphPanel.VerticalScroll.Value = scroll;
				}
			} else {
				if(textPanel.VerticalScroll.Visible) {
					int scroll = textPanel.VerticalScroll.Value - ((e.Delta < 0) ? (-60) : 60);
					if(0 > scroll) {
						scroll = 0;
					} else if(textPanel.VerticalScroll.Maximum - textPanel.VerticalScroll.LargeChange + 1 < scroll) {
						scroll = textPanel.VerticalScroll.Maximum - textPanel.VerticalScroll.LargeChange + 1;
					}
					textPanel.VerticalScroll.Value = scroll;
					textPanel.VerticalScroll.Value = scroll;
				}
			}
		}

		/// <summary>
		/// Jumps to the clicked spot on the time bar: it pauses playback, converts the bar's
		/// percentage into a time within TotalTime, and points every channel at the first frame at
		/// or after that time. If no frame is that late, FrontIndex stays as it was. With no
		/// channels loaded, the bar simply resets to zero.
		/// </summary>
		private void timeBarClick(object sender, EventArgs e) {
			if(0 != graphData.Length) {
				_playmode = true;
				_threadrunning = false;
				mediaPanel.Pause();
				TimeSpan timespan = new TimeSpan((long) ((mediaPanel.timeBar.Percent/100)*mediaPanel.TotalTime.Ticks));
				mediaPanel.SetTime(timespan);
				for(int i = 0; i < _timestamp.Count(); i++) {
					if(_timestamp.ElementAt(i) >= timespan) {
						for(int j = 0; j < graphData.Length; j++) {
							graphData[j].FrontIndex = i;
						}
						return;
					}
				}
			} else {
				mediaPanel.timeBar.Percent = 0;
			}
		}

		private void buttonClick(object sender, EventArgs e)
		{
			// The case is chosen by the sender's Name, which the form and the media panel both
			// route here.
			string button = ((Control) sender).Name;
			switch (button)
			{
                case "stop":
                    _threadrunning = false;
                    mediaPanel.timeBar.Percent = 0;
                    if (0 != graphData.Length)
                    {
                        if (_playmode)
                        {
                            openButton.Enabled = true;
                            saveButton.Enabled = true;
                            settingsButton.Enabled = true;
                            for (int i = 0; i < graphData.Length; i++)
                            {
                                graphData[i].Restart();
                            }
                            mediaPanel.SetTime(TimeSpan.Zero);
                        }
                    }
                    _playmode = false;
                    break;
                case "play":
                    _playmode = true;
                    if (0 != graphData.Length)
                    {
                        openButton.Enabled = false;
                        saveButton.Enabled = false;
                        settingsButton.Enabled = false;
                        // The assignment toggles the flag. A worker thread starts only when
                        // playback was not running, and a press during playback clears the flag so
                        // playGraph's loop exits.
                        if (_threadrunning = !_threadrunning)
                        {
                            new Thread(new ThreadStart(playGraph)).Start();
                        }
                    } else {
                        mediaPanel.Stop();
                    }
                    break;
                case "next":
					_playmode = true;
					if(0 != graphData.Length) {
						// Stepping halts any running playback first, then moves every channel one
						// frame. The shown time follows channel 0's front frame.
						_threadrunning = false;
						for(int i = 0; i < graphData.Length; i++) {
							graphData[i].Next();
						}
						mediaPanel.SetTime(_timestamp.ElementAt(graphData[0].FrontIndex));
					} else {
						mediaPanel.Stop();
					}
					break;
				case "prev":
					_playmode = true;
					if(0 != graphData.Length) {
						_threadrunning = false;
						for(int i = 0; i < graphData.Length; i++) {
							graphData[i].Prev();
						}
						mediaPanel.SetTime(_timestamp.ElementAt(graphData[0].FrontIndex));
					} else {
						mediaPanel.Stop();
					}
					break;
				case "rec":
					// The time bar is disabled while recording, because frames are still arriving
					// and TotalTime is not yet known.
					mediaPanel.timeBar.Percent = 0;
					mediaPanel.timeBar.Enabled = false;
					_timestamp = new List<TimeSpan>();
					foreach(GraphData graphdata in graphData) {
                        graphPanel.Controls.Remove(graphdata.Graph);
                        textPanel.Controls.Remove(graphdata.Text);
					}
					openButton.Enabled = false;
					saveButton.Enabled = false;
					settingsButton.Enabled = false;
					_threadrunning = true;
					new Thread(new ThreadStart(makeGraphsSerial)).Start();
					break;
				case "save":
					SaveFileDialog sfsave = new SaveFileDialog();
					sfsave.Filter = "Project Media|*.pmed|All Files (*.*)|*.*";
					sfsave.FilterIndex = 1;
					// The file is written only when the user confirms and FileUtils can open it
					// for writing.
					if(DialogResult.OK == sfsave.ShowDialog() && FileUtils.SetWriteBin(sfsave.FileName)) {
						FileUtils.writeBin.Write(saveString());
						FileUtils.CloseWriteBin();
						openBox.Text = sfsave.FileName;
					}
					break;
				case "open":
					OpenFileDialog sfopen = new OpenFileDialog();
					sfopen.Filter = "Project Media|*.pmed|All Files (*.*)|*.*";
					sfopen.FilterIndex = 1;
					if(DialogResult.OK == sfopen.ShowDialog()) {
						openBox.Text = sfopen.FileName;
						foreach(GraphData graphdata in graphData) {
                            graphPanel.Controls.Remove(graphdata.Graph);
                            textPanel.Controls.Remove(graphdata.Text);
                        }
						openButton.Enabled = false;
						saveButton.Enabled = false;
						settingsButton.Enabled = false;
						_threadrunning = true;
						new Thread(new ThreadStart(makeGraphsFile)).Start();
					}
					break;
                case "settings":
                    // The settings dialog opens only when the settings can be loaded from a file
                    // or, failing that, from defaults.
                    if (SerialComm.SettingsFromFile() || SerialComm.SettingsDefault())
                    {
                        SerialSettingsDialog dialog = new SerialSettingsDialog();
                        dialog.StartPosition = FormStartPosition.Manual;
                        dialog.Left = Left + 100;
                        dialog.Top = Top + 100;
                        dialog.ShowDialog();
                    }
                    break;
                default:
				    MessageBox.Show("Unknown button clicked.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
			}
		}

		/// <summary>
		/// Runs on the worker thread after makeGraphsSerial has built the channels. It sends "j"
		/// and discards everything up to the first '*'. From then on, each '*' that arrives closes
		/// a frame: the elapsed time is stored and one integer is read per channel in graphData
		/// order. When _threadrunning is cleared, it sends a return and drains any frames still
		/// buffered. It finishes by re-enabling the controls, rewinding every channel and setting
		/// TotalTime.
		/// </summary>
		private void recGraph() {
			if(SerialComm.StartReadWrite()) {
				// A first one-unit read is discarded before the "j" command goes out.
				SerialComm.ReadIn(1);
				SerialComm.WriteOutLine("j", 1);
				Scanner scanner = new Scanner(SerialComm.ReadIn(1));
				while(!scanner.Contains('*')) {
					scanner.Append(SerialComm.ReadIn(1));
				}
				scanner.Next('*');
				DateTime start = DateTime.Now;
				while(_threadrunning) {
					scanner.Append(SerialComm.ReadIn(1));
					if(scanner.Contains('*')) {
						_timestamp.Add(DateTime.Now - start);
						mediaPanel.SetTime(_timestamp.Last());
						foreach(GraphData data in graphData) {
							data.Add(scanner.NextInt());
						}
						scanner.Next('*');
					}
				}
				// Frames already sent before the device acknowledged the stop are still parsed, so
				// the recording loses no trailing data.
				SerialComm.WriteOutReturn(1);
				scanner.Append(SerialComm.ReadIn(1));
				while(scanner.Contains('*')) {
					_timestamp.Add(DateTime.Now - start);
					mediaPanel.SetTime(_timestamp.Last());
					foreach(GraphData data in graphData) {
						data.Add(scanner.NextInt());
					}
					scanner.Next('*');
				}
				scanner.Close();
				scanner.Dispose();
			}
			SerialComm.StopReadWrite();
			// With no frame recorded there is nothing to replay, so the channels are dropped, as
			// when none were listed.
			if(0 == _timestamp.Count) {
				this.Invoke(new Action(() => {
					graphPanel.Controls.Clear();
					textPanel.Controls.Clear();
				}));
				graphData = new GraphData[0];
			}
			if(InvokeRequired) {
				this.Invoke(new Action(() => {
					saveButton.Enabled = true;
					openButton.Enabled = true;
					mediaPanel.Enabled = true;
					settingsButton.Enabled = true;
					openBox.Text = "~Buffer~";
					mediaPanel.Stop();
					Focus();
				}));
			} else {
				saveButton.Enabled = true;
				openButton.Enabled = true;
				mediaPanel.Enabled = true;
				settingsButton.Enabled = true;
				openBox.Text = "~Buffer~";
				mediaPanel.Stop();
				Focus();
			}
			// Read is set on every channel so it is treated as holding recorded data from now on.
			for(int i = 0; i < graphData.Length; i++) {
				graphData[i].Restart();
				graphData[i].Read = true;
			}
			mediaPanel.SetTime(TimeSpan.Zero);
			// Zero when no frame arrived.
			mediaPanel.TotalTime = _timestamp.LastOrDefault();
		}

		/// <summary>
		/// Playback loop on a worker thread. Each pass advances every channel by one frame, and the
		/// first Next that returns false ends playback by pressing the media panel's play/pause on
		/// the UI thread. Otherwise it sets the shown time to the new frame's timestamp. It then
		/// sleeps for the span SetTime returns, less the time this pass took, with a floor of zero.
		/// While the media panel is stopped, no sleep happens.
		/// </summary>
		private void playGraph() {
			while(_threadrunning) {
				DateTime start = DateTime.Now;
				for(int i = 0; i < graphData.Length; i++) {
					if(!graphData[i].Next()) {
						if(InvokeRequired) {
							this.Invoke(new Action(() => {
								mediaPanel.HitPlayPause();
							}));
						} else {
							mediaPanel.HitPlayPause();
						}
						_threadrunning = false;
						return;
					}
				}
				if(!mediaPanel.isStopOn()) {
					TimeSpan pause = mediaPanel.SetTime(_timestamp.ElementAt(graphData[0].FrontIndex)) - (DateTime.Now - start);
					SerialComm.Sleep(pause > TimeSpan.Zero ? pause : TimeSpan.Zero);
				}
			}
		}
		
		/// <summary>
		/// Standard WinForms dispose pattern. formClosed calls Dispose once the window has closed.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls by hand. The named buttons feed buttonClick, and the media panel's
		/// clicks go there too. Save stays disabled until channels exist.
		/// </summary>
		private void InitializeComponent()
		{
			tabControl = new TabControl();
			graphTab = new TabPage();
			textTab = new TabPage();
            graphData = new GraphData[0];
            graphPanel = new Panel();
			textPanel = new Panel();
			saveButton = new Button();
			openButton = new Button();
			openBox = new TextBox();
            settingsButton = new Button();
			mediaPanel = new MediaPanel();
            SuspendLayout();
            // 
            // VisRecordDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(702, 543);
            Controls.Add(tabControl);
            Controls.Add(mediaPanel);
            Controls.Add(saveButton);
            Controls.Add(openButton);
			Controls.Add(openBox);
			Controls.Add(settingsButton);
            Name = "VisRecordDialog";
			Text = "Record";
			ResumeLayout(false);
			MouseWheel += new MouseEventHandler(panelScroll);
			FormClosing += new FormClosingEventHandler(formClosing);
			FormClosed += new FormClosedEventHandler(formClosed);
			Load += new EventHandler(formLoad);
			// 
			// tabControl
			// 
			tabControl.Location = new Point(12, 12);
            tabControl.Controls.Add(graphTab);
            tabControl.Controls.Add(textTab);
			//
			// graphTab
			//
			graphTab.Controls.Add(graphPanel);
			graphTab.Text = "Graph";
			graphTab.TabIndex = 0;
			//
			// textTab
			//
			textTab.Controls.Add(textPanel);
			textTab.Text = "Text";
			textTab.TabIndex = 1;
			//
			// graphPanel
			//
			graphPanel.AutoScroll = true;
			graphPanel.Location = new Point(0, 0);
			graphPanel.TabIndex = 0;
			graphPanel.VerticalScroll.Visible = true;
			graphPanel.BorderStyle = BorderStyle.FixedSingle;
			//
			// textPanel
			//
			textPanel.AutoScroll = true;
			textPanel.BackColor = Color.Black;
			textPanel.Location = new Point(0, 0);
			textPanel.TabIndex = 0;
			textPanel.VerticalScroll.Visible = true;
			textPanel.BorderStyle = BorderStyle.FixedSingle;
			//
			// mediaPanel
			//
			mediaPanel.MouseClickEvent = new MouseEventHandler(buttonClick);
			mediaPanel.timeBar.Click += new EventHandler(timeBarClick);
			// 
			// saveButton
			//
			saveButton.Text = "Save";
			saveButton.Name = "save";
			saveButton.Click += new EventHandler(buttonClick);
			//
			// openButton
			//
			openButton.Text = "Open";
			openButton.Name = "open";
			openButton.Click += new EventHandler(buttonClick);
			//
			// openBox
			//
			openBox.ReadOnly = true;
			//
			// settingsButton
			//
			settingsButton.Text = "Settings";
			settingsButton.Name = "settings";
			settingsButton.Click += new EventHandler(buttonClick);
			saveButton.Enabled = false;
		}
		
		/// <summary>
		/// Worker for "rec". It sends "l" and collects input until a '&gt;' arrives, then closes
		/// the port. After the first '*', the reply gives a channel count, then for each channel a
		/// minimum, maximum, intervals and an underscore-joined title. Each channel gets a 200 px
		/// graph stacked by index and a text box in the flowing grid. With no channels, the
		/// controls are re-enabled and recording is skipped. Otherwise recGraph streams frames.
		/// </summary>
		private void makeGraphsSerial() {
			if(SerialComm.StartReadWrite()) {
				SerialComm.WriteOutLine("l", 1);
				Scanner scan = new Scanner("");
				string s;
				while(!(s = SerialComm.ReadIn(1)).Contains(">")) {
					scan.Append(s);
				}
				scan.Append(s);
				SerialComm.StopReadWrite();
				mediaPanel.TotalTime = TimeSpan.Zero;
				try {
					scan.Next('*');
					graphData = new GraphData[scan.NextInt()];
					for(int i = 0; i < graphData.Length; i++) {
						if(InvokeRequired) {
							// Invoke runs the lambda synchronously on the UI thread, so the
							// captured i still holds this pass's index.
							this.Invoke(new Action(() => {
								graphData[i] = new GraphData(scan.NextInt(),scan.NextInt(),scan.NextInt(),scan.Next().Replace('_', ' '),true,i);
								graphPanel.Controls.Add(graphData[i].Graph);
								graphData[i].Graph.Location = new Point(0, 200*i);
								graphData[i].Graph.Size = new Size(graphPanel.Width - 30, 200);
								textPanel.Controls.Add(graphData[i].Text);
								int columns = Math.Max(1, textPanel.Width / graphData[i].Text.Width);
								graphData[i].Text.Location = new Point((i % columns) * graphData[i].Text.Width, (i / columns) * graphData[i].Text.Height);
							}));
						} else {
							graphData[i] = new GraphData(scan.NextInt(),scan.NextInt(),scan.NextInt(),scan.Next().Replace('_', ' '),true,-1);
							graphPanel.Controls.Add(graphData[i].Graph);
							graphData[i].Graph.Location = new Point(0, 200*i);
							graphData[i].Graph.Size = new Size(graphPanel.Width - 30, 200);
							textPanel.Controls.Add(graphData[i].Text);
							int columns = Math.Max(1, textPanel.Width / graphData[i].Text.Width);
							graphData[i].Text.Location = new Point((i % columns) * graphData[i].Text.Width, (i / columns) * graphData[i].Text.Height);
						}
					}
				} catch(NullReferenceException) {
					graphData = new GraphData[0];
					MessageBox.Show("Data was not read properly.", "Corrupt Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				scan.Close();
				scan.Dispose();
			} else {
				graphData = new GraphData[0];
			}
			if(0 == graphData.Length) {
				if(InvokeRequired) {
					this.Invoke(new Action(() => {
						mediaPanel.Stop();
						mediaPanel.Enabled = true;
						settingsButton.Enabled = true;
						Focus();
					}));
				} else {
					mediaPanel.Stop();
					mediaPanel.Enabled = true;
					settingsButton.Enabled = true;
					Focus();
				}
				return;
			}
			recGraph();
		}

		/// <summary>
		/// Worker for "open". It reads one string from the file at the path shown in openBox,
		/// rebuilds the channels from the header the same way makeGraphsSerial does, and then reads
		/// frames until the long.MinValue marker that saveString appends. Each frame is a
		/// millisecond count followed by one value per channel.
		/// </summary>
		private void makeGraphsFile() {
			if(FileUtils.SetReadBin(openBox.Text)) {
				Scanner scan = new Scanner(FileUtils.readBin.ReadString());
				FileUtils.CloseReadBin();
				try {
					_timestamp = new List<TimeSpan>();
					graphData = new GraphData[scan.NextInt()];
					for(int i = 0; i < graphData.Length; i++) {
						if(InvokeRequired) {
							this.Invoke(new Action(() => {
								graphData[i] = new GraphData(scan.NextInt(),scan.NextInt(),scan.NextInt(),scan.Next().Replace('_', ' '),false,i);
								graphPanel.Controls.Add(graphData[i].Graph);
								graphData[i].Graph.Location = new Point(0, 200*i);
								graphData[i].Graph.Size = new Size(graphPanel.Width - 30, 200);
								textPanel.Controls.Add(graphData[i].Text);
								int columns = Math.Max(1, textPanel.Width / graphData[i].Text.Width);
								graphData[i].Text.Location = new Point((i % columns) * graphData[i].Text.Width, (i / columns) * graphData[i].Text.Height);
							}));
						} else {
							graphData[i] = new GraphData(scan.NextInt(),scan.NextInt(),scan.NextInt(),scan.Next().Replace('_', ' '),false,i);
							graphPanel.Controls.Add(graphData[i].Graph);
							graphData[i].Graph.Location = new Point(0, 200*i);
							graphData[i].Graph.Size = new Size(graphPanel.Width - 30, 200);
							textPanel.Controls.Add(graphData[i].Text);
							int columns = Math.Max(1, textPanel.Width / graphData[i].Text.Width);
							graphData[i].Text.Location = new Point((i % columns) * graphData[i].Text.Width, (i / columns) * graphData[i].Text.Height);
						}
					}
					long ms;
					while((ms = scan.NextLong()) != long.MinValue) {
						_timestamp.Add(new TimeSpan(ms*TimeSpan.TicksPerMillisecond));
						for(int i = 0; i < graphData.Length; i++) {
							graphData[i].StoredValues.Add(scan.NextInt());
						}
					}
					// Every channel is rewound so playback starts from the first frame.
					for(int i = 0; i < graphData.Length; i++) {
						graphData[i].Restart();
					}
				} catch(NullReferenceException) {
					graphData = new GraphData[0];
					MessageBox.Show("Data was not read properly.", "Corrupt Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				scan.Close();
				scan.Dispose();
			} else {
				graphData = new GraphData[0];
			}
			// Save and TotalTime are set only when channels were loaded, because Last would throw
			// on an empty timestamp list.
			if(0 != graphData.Length) {
				mediaPanel.TotalTime = _timestamp.Last();
				if(InvokeRequired) {
					this.Invoke(new Action(() => {
						saveButton.Enabled = true;
					}));
				} else {
					saveButton.Enabled = true;
				}
			}
			if(InvokeRequired) {
				this.Invoke(new Action(() => {
					mediaPanel.Stop();
					settingsButton.Enabled = true;
					openButton.Enabled = true;
					Focus();
				}));
			} else {
				mediaPanel.Stop();
				settingsButton.Enabled = true;
				openButton.Enabled = true;
				Focus();
			}
			// Clearing the flag here means the next "play" press toggles it back to true and
			// starts playback.
			_threadrunning = false;
		}
	}
}
