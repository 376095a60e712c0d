namespace PelveFen {
	partial class RealTimeGraph {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.GraphBox = new RealTimeGraphBox();
			this.title = new System.Windows.Forms.Label();
			this.min = new System.Windows.Forms.Label();
			this.max = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// GraphBox
			// 
			this.GraphBox.Location = new System.Drawing.Point(60, 30);
			this.GraphBox.Size = new System.Drawing.Size(this.Width - 60, this.Height - 50);
			// 
			// title
			// 
			this.title.AutoSize = true;
			this.title.Font = new System.Drawing.Font(this._textfamily, 14F, System.Drawing.FontStyle.Bold);
			this.title.Location = new System.Drawing.Point(70, 2);
			// 
			// min
			// 
			this.min.AutoSize = true;
			this.min.Font = new System.Drawing.Font(this._textfamily, 10F);
			this.min.Location = new System.Drawing.Point(3, this.Height - 35);
			// 
			// max
			// 
			this.max.AutoSize = true;
			this.max.Font = new System.Drawing.Font(this._textfamily, 10F);
			this.max.Location = new System.Drawing.Point(3, 25);
			// 
			// RealTimeGraph
			// 
			this.BackColor = System.Drawing.Color.LightGray;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.GraphBox);
			this.Controls.Add(this.title);
			this.Controls.Add(this.min);
			this.Controls.Add(this.max);
			this.Size = new System.Drawing.Size(433, 249);
			this.ResumeLayout(false);
		}

		public RealTimeGraphBox GraphBox;
		private System.Windows.Forms.Label title;
		private System.Windows.Forms.Label min;
		private System.Windows.Forms.Label max;
	}
}
