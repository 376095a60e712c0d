namespace PelveFen {
	partial class ReadingDialog {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.readProgress = new System.Windows.Forms.ProgressBar();
			this.progressGroup = new System.Windows.Forms.GroupBox();
			this.countLabel = new System.Windows.Forms.Label();
			this.sendingLabel = new System.Windows.Forms.Label();
			this.abortButton = new System.Windows.Forms.Button();
			this.doneButton = new System.Windows.Forms.Button();
			this.worker = new System.ComponentModel.BackgroundWorker();
			this.progressGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// progressGroup
			// 
			this.progressGroup.Controls.Add(this.countLabel);
			this.progressGroup.Controls.Add(this.sendingLabel);
			this.progressGroup.Controls.Add(this.readProgress);
			this.progressGroup.Location = new System.Drawing.Point(12, 12);
			this.progressGroup.Size = new System.Drawing.Size(260, 91);
			this.progressGroup.TabStop = false;
			this.progressGroup.Text = "Progress";
			// 
			// sendingLabel
			// 
			this.sendingLabel.AutoSize = true;
			this.sendingLabel.Location = new System.Drawing.Point(13, 21);
			this.sendingLabel.Text = "Starting";
			// 
			// readProgress
			// 
			this.readProgress.Location = new System.Drawing.Point(16, 46);
			this.readProgress.Size = new System.Drawing.Size(224, 23);
			this.readProgress.Minimum = 0;
			this.readProgress.Maximum = 100;
			this.readProgress.Value = 0;
			// 
			// countLabel
			// 
			this.countLabel.AutoSize = true;
			this.countLabel.Location = new System.Drawing.Point(13, 72);
			// 
			// abortButton
			// 
			this.abortButton.Location = new System.Drawing.Point(46, 109);
			this.abortButton.Size = new System.Drawing.Size(75, 23);
			this.abortButton.TabIndex = 1;
			this.abortButton.Text = "Abort";
			this.abortButton.UseVisualStyleBackColor = true;
			this.abortButton.Click += new System.EventHandler(this.buttonClicked);
			this.abortButton.Enabled = false;
			// 
			// doneButton
			// 
			this.doneButton.Location = new System.Drawing.Point(161, 109);
			this.doneButton.Size = new System.Drawing.Size(75, 23);
			this.doneButton.TabIndex = 0;
			this.doneButton.Text = "Begin";
			this.doneButton.UseVisualStyleBackColor = true;
			this.doneButton.Click += new System.EventHandler(this.buttonClicked);
			// 
			// worker
			// 
			this.worker.WorkerReportsProgress = true;
			this.worker.WorkerSupportsCancellation = true;
			this.worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.doWork);
			this.worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.progressChanged);
			this.worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.runWorkerCompleted);
			// 
			// ReadingDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 143);
			this.Controls.Add(this.doneButton);
			this.Controls.Add(this.abortButton);
			this.Controls.Add(this.progressGroup);
			this.Text = "Reading...";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.formClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formClosing);
			this.progressGroup.ResumeLayout(false);
			this.progressGroup.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ProgressBar readProgress;
		private System.Windows.Forms.GroupBox progressGroup;
		private System.Windows.Forms.Button abortButton;
		private System.Windows.Forms.Button doneButton;
		private System.Windows.Forms.Label sendingLabel;
		private System.Windows.Forms.Label countLabel;
		private System.ComponentModel.BackgroundWorker worker;
	}
}
