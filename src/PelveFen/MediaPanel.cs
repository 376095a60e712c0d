/*
 * Draws a row of five picture-box buttons (stop, play/pause, previous, next, record) above a
 * TimeBar, and tracks which one is active with a set of boolean flags. Mouse clicks and the public
 * Hit methods all go through mouseDown. It switches on each box's Name, swaps in the hover, rest
 * or pressed image from the ButtonImage sets, and disables the boxes around a SerialComm.Sleep
 * call. The hover and leave handlers change images only for buttons that are not active, so a
 * pressed look stays. SetTime feeds in elapsed time, which moves the time bar and repaints the
 * elapsed/total text drawn in OnPaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelveFen
{
	public class MediaPanel: UserControl
	{
		// fields:

		private bool PlayOn;
		private bool PauseOn;
		private bool StopOn;
		private bool NextOn;
		private bool PrevOn;
		private bool RecOn;
		private TimeSpan _totaltime;
		/// <summary>
		/// _lasttime holds the value from the previous SetTime call, so the step between calls can
		/// be returned.
		/// </summary>
		private TimeSpan _curtime, _lasttime;

		public Color TimeColor;		

		private IContainer components;
		
		private PictureBox recBox, stopBox, playBox, prevBox, nextBox;
		
		private ButtonImage rec, play, pause, stop, next, prev;
				
		public TimeBar timeBar;
		
		// properties:
		
		public new int Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				// The value is ignored, so the control's height is always 60.
				base.Height = 60;
			}
		}

		public new Size Size
		{
			get
			{
				return base.Size;
			}
			set
			{
				base.Size = new Size(value.Width, 60);
			}
		}

		public TimeSpan TotalTime
		{
			get
			{
				return _totaltime;
			}
			set
			{
				_totaltime = value;
				Invalidate();
			}
		}

		// methods:

		public MediaPanel()
		{
			InitializeComponent();

			// StopOn starts true to match stopBox, which InitializeComponent shows with its
			// pressed image.
			StopOn = true;
			_totaltime = TimeSpan.Zero;
			_curtime = TimeSpan.Zero;
			_lasttime = TimeSpan.Zero;
			TimeColor = Color.Wheat;
		}
		
		/// <summary>
		/// Repaints only when the whole-second count changes: going from 1.9s to 2.1s gives last=1
		/// and current=2, so it repaints and returns 0.2s. With a total of 120s and a time of 30s,
		/// Percent is set to 25; the bar is left alone while the total is zero.
		/// </summary>
		public TimeSpan SetTime(TimeSpan Time)
		{
			_lasttime = _curtime;
			int last = (int)_lasttime.TotalSeconds;
			_curtime = Time;
			if(last != (int)_curtime.TotalSeconds) Invalidate();
			if(_totaltime != TimeSpan.Zero)timeBar.Percent = (_curtime.TotalMilliseconds / _totaltime.TotalMilliseconds)*100;
			return _curtime - _lasttime;
		}
		
		/// <summary>
		/// Write-only; each handler is added after the internal mouseDown subscription, so it runs
		/// once the button state has already changed. Hit methods call mouseDown directly and do
		/// not raise MouseClick.
		/// </summary>
		public MouseEventHandler MouseClickEvent
		{
			set
			{
				stopBox.MouseClick += value;
				playBox.MouseClick += value;
				prevBox.MouseClick += value;
				nextBox.MouseClick += value;
				recBox.MouseClick += value;
			}
		}

		public bool isPlayOn()
		{
			return PlayOn;
		}

		public bool isStopOn()
		{
			return StopOn;
		}

		public bool isPauseOn()
		{
			return PauseOn;
		}

		public bool isNextOn()
		{
			return NextOn;
		}

		public bool isPrevOn()
		{
			return PrevOn;
		}

		/// <summary>
		/// Each Hit method runs the same path as a click on the matching box, passing the box
		/// itself so that its Name selects the switch case.
		/// </summary>
		public void HitStop()
		{
			mouseDown(stopBox, new EventArgs());
		}

		public void HitPlayPause()
		{
			mouseDown(playBox, new EventArgs());
		}

		public void HitNext()
		{
			mouseDown(nextBox, new EventArgs());
		}

		public void HitPrev()
		{
			mouseDown(prevBox, new EventArgs());
		}

		public void HitRec()
		{
			mouseDown(recBox, new EventArgs());
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Keeps a 7-pixel margin on each side, matching the bar's x of 7.
			timeBar.Width = Width - 14;
			Invalidate();
		}
			
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			
			using (Font font = new Font("Courier New", 8))
			using (SolidBrush brush = new SolidBrush(this.TimeColor))
			{
				// The first eight characters of a TimeSpan string are hh:mm:ss, so
				// 00:01:05.5000000 is drawn as 00:01:05.
				e.Graphics.DrawString(_curtime.ToString().Substring(0, 8) + " / " + _totaltime.ToString().Substring(0, 8),
				                      font, brush, new Point(Width - 200, 10));
			}
		}

		private void mouseHover(object sender, EventArgs e)
		{
			switch(((Control)sender).Name)
			{
				case "stop":
					if(!StopOn)stopBox.Image = stop.hov; 
					break;
				case "play":
				{
					// While playing, the play box acts as pause, so its hover image comes from the
					// pause set.
					if(!PlayOn)playBox.Image = play.hov;
					else playBox.Image = pause.hov;
					break;
				}
				case "prev":
					if(!PrevOn)prevBox.Image = prev.hov;
					break;
				case "next":
					if(!NextOn) nextBox.Image = next.hov;
					break;
				case "rec":
					if(!RecOn) recBox.Image = rec.hov;
					break;
			}
		}	

		private void mouseLeave(object sender, EventArgs e)
		{			
			switch(((Control)sender).Name)
			{
				case "stop":
					if(!StopOn)stopBox.Image = stop.rest;
					break;
				case "play":
					if(!PlayOn)playBox.Image = play.rest;
					else playBox.Image = pause.rest;
					break;
				case "prev":
					if(!PrevOn)prevBox.Image = prev.rest;
					break;
				case "next":
					if(!NextOn)nextBox.Image = next.rest;
					break;
				case "rec":
					if(!RecOn) recBox.Image = rec.rest;
					break;
			}
		}

		/// <summary>
		/// Same steps as the paused branch of mouseDown: the pressed pause image is shown during
		/// the sleep, and then the play image, because the next press resumes playback.
		/// </summary>
		public void Pause()
		{
			prevBox.Enabled = false;
			nextBox.Enabled = false;
			playBox.Enabled = false;
			stopBox.Enabled = false;

			StopOn = false;
			PlayOn = false;
			PauseOn = true;
			PrevOn = false;
			NextOn = false;
			
			playBox.Image = pause.down;
			stopBox.Image = stop.rest;
			prevBox.Image = prev.rest;
			nextBox.Image = next.rest;
			
			if(PauseOn)SerialComm.Sleep(100);
			playBox.Image = play.rest;
			prevBox.Enabled = true;
			nextBox.Enabled = true;
			playBox.Enabled = true;
			stopBox.Enabled = true;
		}
		
		public void Stop()
		{
			playBox.Enabled = false;
			nextBox.Enabled = false;
			prevBox.Enabled = false;
			recBox.Enabled = false;
			stopBox.Enabled = false;
			
			StopOn = true;
			PlayOn = false;
			PauseOn = false;
			PrevOn = false;
			NextOn = false;
			RecOn = false;
			
			stopBox.Image = stop.down;
			playBox.Image = play.rest;
			prevBox.Image = prev.rest;
			nextBox.Image = next.rest;
			recBox.Image = rec.rest;
			
			playBox.Enabled = true;
			nextBox.Enabled = true;
			prevBox.Enabled = true;
			recBox.Enabled = true;
			
			stopBox.Enabled = true;
			timeBar.Enabled = true;
		}
		
		/// <summary>
		/// Dispatches on the sender's Name as set in InitializeComponent; an unknown name does
		/// nothing.
		/// </summary>
		private void mouseDown(object sender, EventArgs e)
		{
			switch(((Control)sender).Name)
			{
				case "stop":
					// Stop acts only from the playing or paused states.
					if (PlayOn||PauseOn)
					{
						Stop();
					}
					break;
				case "play":
					if(!PlayOn)
					{
						prevBox.Enabled = false;
						nextBox.Enabled = false;
						playBox.Enabled = false;
						stopBox.Enabled = false;
						// recBox stays disabled while playing; only Stop re-enables it.
						recBox.Enabled = false;
	
						StopOn = false;
						PlayOn = true;
						PauseOn = false;
						PrevOn = false;
						NextOn = false;
	
						playBox.Image = play.down;
						stopBox.Image = stop.rest;
						prevBox.Image = prev.rest;
						nextBox.Image = next.rest;
						recBox.Image = rec.rest;
	
						SerialComm.Sleep(100);
						// After the press, the box shows the pause image because a second press
						// takes the else branch and pauses.
						playBox.Image = pause.rest;
	
						prevBox.Enabled = true;
						nextBox.Enabled = true;
						playBox.Enabled = true;
						stopBox.Enabled = true;
					}
					else
					{
						prevBox.Enabled = false;
						nextBox.Enabled = false;
						playBox.Enabled = false;
						stopBox.Enabled = false;
	
						StopOn = false;
						PlayOn = false;
						PauseOn = true;
						PrevOn = false;
						NextOn = false;
	
						playBox.Image = pause.down;
						stopBox.Image = stop.rest;
						prevBox.Image = prev.rest;
						nextBox.Image = next.rest;
	
						if(PauseOn)SerialComm.Sleep(100);
						playBox.Image = play.rest;
						
						prevBox.Enabled = true;
						nextBox.Enabled = true;
						playBox.Enabled = true;
						stopBox.Enabled = true;
					}
					break;
				case "prev":
					prevBox.Enabled = false;
					nextBox.Enabled = false;
					playBox.Enabled = false;
					stopBox.Enabled = false;
					recBox.Enabled = false;

					// Previous and next both leave the panel paused. Their own flag is set only
					// for the length of the call and is cleared before the boxes are re-enabled.
					PrevOn = true;
					StopOn = false;
					PlayOn = false;
					PauseOn = true;
					NextOn = false;
					
					playBox.Image = play.rest;
					prevBox.Image = prev.down;
					stopBox.Image = stop.rest;
					nextBox.Image = next.rest;
					recBox.Image = rec.rest;
					
					SerialComm.Sleep(100);
					prevBox.Image = prev.rest;
					PrevOn = false;

					prevBox.Enabled = true;
					nextBox.Enabled = true;
					playBox.Enabled = true;
					stopBox.Enabled = true;
					break;
				case "next":
					prevBox.Enabled = false;
					nextBox.Enabled = false;
					playBox.Enabled = false;
					stopBox.Enabled = false;
					recBox.Enabled = false;

					NextOn = true;
					StopOn = false;
					PlayOn = false;
					PauseOn = true;
					PrevOn = false;

					playBox.Image = play.rest;
					nextBox.Image = next.down;
					stopBox.Image = stop.rest;
					prevBox.Image = prev.rest;
					recBox.Image = rec.rest;

					SerialComm.Sleep(100);
					nextBox.Image = next.rest;
					NextOn = false;

					prevBox.Enabled = true;
					nextBox.Enabled = true;
					playBox.Enabled = true;
					stopBox.Enabled = true;
					break;
				case "rec":
					// Everything, including the time bar, is disabled, and only stop is turned
					// back on below; Stop restores the rest.
					timeBar.Enabled = false;
					stopBox.Enabled = false;
					playBox.Enabled = false;
					recBox.Enabled = false;
					nextBox.Enabled = false;
					prevBox.Enabled = false;

					StopOn = false;
					RecOn = true;

					recBox.Image = rec.down;
					stopBox.Image = stop.rest;
					playBox.Image = play.rest;
					prevBox.Image = prev.rest;
					nextBox.Image = next.rest;
					stopBox.Enabled = true;
					break;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Buttons sit side by side at x 3, 36, 69, 108 and 147, with the time bar below them at y
		/// 45. Each box gets the same leave, move and click handlers, which tell the boxes apart by
		/// Name.
		/// </summary>
		private void InitializeComponent()
		{
			stopBox = new PictureBox();
			playBox = new PictureBox();
			prevBox = new PictureBox();
			nextBox = new PictureBox();
			recBox = new PictureBox();

			rec = new ButtonImage(ImageConst.rec_hov, ImageConst.rec_rest, ImageConst.rec_down);
			play = new ButtonImage(ImageConst.play_hov, ImageConst.play_rest, ImageConst.play_down);
			pause = new ButtonImage(ImageConst.pause_hov, ImageConst.pause_rest, ImageConst.pause_down);
			stop = new ButtonImage(ImageConst.stop_hov, ImageConst.stop_rest, ImageConst.stop_down);
			next = new ButtonImage(ImageConst.next_hov, ImageConst.next_rest, ImageConst.next_down);
			prev = new ButtonImage(ImageConst.prev_hov, ImageConst.prev_rest, ImageConst.prev_down);

			timeBar = new TimeBar();

			((ISupportInitialize)stopBox).BeginInit();
			((ISupportInitialize)playBox).BeginInit();
			((ISupportInitialize)prevBox).BeginInit();
			((ISupportInitialize)nextBox).BeginInit();
			SuspendLayout();

			stopBox.Location = new Point(3, 3);
			stopBox.Name = "stop";
			stopBox.Size = new Size(34, 34);
			stopBox.TabIndex = 0;
			stopBox.TabStop = false;
			stopBox.Image = stop.down;
			stopBox.SizeMode = PictureBoxSizeMode.StretchImage;

			stopBox.MouseLeave += new System.EventHandler(this.mouseLeave);
			stopBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseHover);
			stopBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mouseDown);
			
			playBox.Location = new Point(36, 3);
			playBox.Name = "play";
			playBox.Size = new Size(34, 34);
			playBox.TabIndex = 1;
			playBox.TabStop = false;
			playBox.Image = play.rest;
			playBox.SizeMode = PictureBoxSizeMode.StretchImage;
			
			playBox.MouseLeave += new System.EventHandler(this.mouseLeave);
			playBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseHover);
			playBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mouseDown);
			
			prevBox.Location = new Point(69, 3);
			prevBox.Name = "prev";
			prevBox.Size = new Size(40, 34);
			prevBox.TabIndex = 2;
			prevBox.TabStop = false;
			prevBox.Image = prev.rest;
			prevBox.SizeMode = PictureBoxSizeMode.StretchImage;

			prevBox.MouseLeave += new System.EventHandler(this.mouseLeave);
			prevBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseHover);
			prevBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mouseDown);

			nextBox.Location = new Point(108, 3);
			nextBox.Name = "next";
			nextBox.Size = new Size(34, 34);
			nextBox.TabIndex = 3;
			nextBox.TabStop = false;
			nextBox.Image = next.rest;
			nextBox.SizeMode = PictureBoxSizeMode.StretchImage;
			
			nextBox.MouseLeave += new System.EventHandler(this.mouseLeave);
			nextBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseHover);
			nextBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mouseDown);
			
			recBox.Location = new Point(147, 3);
			recBox.Name = "rec";
			recBox.Size = new Size(34, 34);
			recBox.TabIndex = 4;
			recBox.TabStop = false;
			recBox.Image = rec.rest;
			recBox.SizeMode = PictureBoxSizeMode.StretchImage;

			recBox.MouseLeave += new System.EventHandler(this.mouseLeave);
			recBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseHover);
			recBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mouseDown);
			
			timeBar.Size = new Size(this.Width - 14, 10);
			timeBar.Location = new Point(7, 45);
			timeBar.Name = "bar";

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.Black;
			Controls.Add(nextBox);
			Controls.Add(prevBox);
			Controls.Add(playBox);
			Controls.Add(stopBox);
			Controls.Add(recBox);
			Controls.Add(timeBar);
			Name = "MediaPanel";
			Height = 60;
			((ISupportInitialize)stopBox).EndInit();
			((ISupportInitialize)playBox).EndInit();
			((ISupportInitialize)prevBox).EndInit();
			((ISupportInitialize)nextBox).EndInit();
			ResumeLayout(false);
		}
	}
	
	/// <summary>
	/// Holds the hover, resting and pressed images for one button.
	/// </summary>
	public struct ButtonImage
	{
		public Image hov;
		public Image rest;
		public Image down;
		
		public ButtonImage(Image hov, Image rest, Image down)
		{
			this.hov = hov;
			this.rest = rest;
			this.down = down;
		}
	}
} 
