/*
 * Shows the device's switches as a checkbox tree under "All", grouped by category, and writes the
 * checked set back. makeTree runs on a worker thread, sends "k", "d" and "t" over SerialComm, and
 * parses each reply up to a ">" with Scanner. It adds nodes and ticks through Invoke so that the
 * tree is changed on its own thread. Switch number n maps to bit n % 16 of word n / 16, both when
 * the state is read and when Set packs the checked nodes into a Switch for WritingDialog. The
 * buttons stay disabled while a load runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace PelveFen
{
    public class SwitchSelectDialog : Form
    {
        private IContainer components = null;
		private Button setButton;
		private Button reloadButton;
		private Button settingsButton;
        private TreeViewF selectTree;

		public SwitchSelectDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

		private void SwitchSelectDialog_Load(object sender, EventArgs e)
		{
			// Leaves a 200-pixel column right of the tree for the buttons, and sizeChanged repeats
			// this layout.
			selectTree.Size = new Size(Width-200,Height-75);
			setButton.Location = new Point(Width-178,28);
			settingsButton.Location = new Point(Width-178,68);
			reloadButton.Location = new Point(Width-98,68);
			// Started once the window exists, so that makeTree's Invoke calls reach the controls
			// on their own thread.
			new Thread(makeTree).Start();
		}

		private void formClosing(object sender, FormClosingEventArgs e)
		{
			if (SerialComm.IsOpen())
				e.Cancel=true;
		}

		private void formClosed(object sender, EventArgs e)
		{
			Dispose();
		}

		private void sizeChanged(object sender, EventArgs e)
		{
			selectTree.Size = new Size(Width-200,Height-75);
			setButton.Left = Width-178;
			settingsButton.Left = Width-178;
			reloadButton.Left = Width-98;
		}

		private void afterCheck(object sender, TreeViewEventArgs e)
		{
			// Only a user's click cascades to children and grandchildren; Checked set from code
			// raises AfterCheck with Action Unknown, so those nested events do not cascade again.
			if (e.Action!=TreeViewAction.Unknown)
			{
				foreach (TreeNode tn in e.Node.Nodes)
				{
					tn.Checked = e.Node.Checked;
					foreach (TreeNode stn in tn.Nodes)
					{
						stn.Checked = e.Node.Checked;
					}
				}
			}
			// Walks upward from the node. An unchecked node unchecks its parent and turns it black
			// once no sibling is checked. A checked node turns its parent dark red and checks it
			// when every sibling is checked.
			for (TreeNode tn = e.Node; (tn.Parent!=null); tn=tn.Parent)
			{
				if (!tn.Checked)
				{
					tn.Parent.Checked = false;
					if (allUnchecked(tn.Parent.Nodes))
					{
						tn.Parent.ForeColor=Color.Black;
					}
				}
				else
				{
					tn.Parent.ForeColor=Color.DarkRed;
					if (allChecked(tn.Parent.Nodes))
					{
						tn.Parent.Checked=true;
					}
				}
			}
		}

		private void buttonClick(object sender, EventArgs e)
		{
			// Dispatches on the button caption, so the case labels must match the Text set in
			// InitializeComponent.
			switch (((Button) sender).Text)
			{
				case "Set":
					Switch writeswitch = new Switch();
					bool done = false;
					for (int i=0; i<Switch.Length; i++)
					{
						for (int j=0; j<Switch.Bits; j++)
						{
							// Switch 18, for example, sets value 4 (bit 2) in Data[1]; packing
							// stops past the loaded switches, and switches beyond 128 are never
							// written.
							if (i*Switch.Bits+j>=switchNodes.Length)
							{
								done = true;
								break;
							}
							if (switchNodes[i*Switch.Bits+j].Checked)
								writeswitch.Data[i] += (ushort) (1 << j);
						}
						if (done) break;
					}
					WritingDialog wdlg = new WritingDialog(writeswitch);
					wdlg.StartPosition = FormStartPosition.Manual;
					wdlg.Left = Left+100;
					wdlg.Top = Top+100;
					wdlg.ShowDialog();
				break;

				case "Reload":
					setButton.Enabled = false;
					reloadButton.Enabled = false;
					settingsButton.Enabled = false;
					selectTree.Nodes.Clear();
					new Thread(makeTree).Start();
				break;

				case "Settings":
					// SettingsDefault is tried only when SettingsFromFile returns false, and the
					// dialog and the reload that follows happen only if one of them returns true.
					if (SerialComm.SettingsFromFile() || SerialComm.SettingsDefault())
					{
						SerialSettingsDialog ssd = new SerialSettingsDialog();
						ssd.StartPosition = FormStartPosition.Manual;
						ssd.Left = Left+100;
						ssd.Top = Top+100;
						ssd.ShowDialog();
						setButton.Enabled = false;
						reloadButton.Enabled = false;
						settingsButton.Enabled = false;
						selectTree.Nodes.Clear();
						new Thread(makeTree).Start();
					}
				break;

				default:
					MessageBox.Show("Unknown button clicked.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				break;
			}
		}

		private bool allChecked(TreeNodeCollection node)
		{
			foreach (TreeNode tn in node)
			{
				if (!tn.Checked)
					return false;
			}
			return true;
		}

		private bool allUnchecked(TreeNodeCollection node)
		{
			foreach (TreeNode tn in node)
			{
				if (tn.Checked)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.setButton = new System.Windows.Forms.Button();
			this.reloadButton = new System.Windows.Forms.Button();
			this.settingsButton = new System.Windows.Forms.Button();
			selectTree = new TreeViewF();
			switchNodes = new TreeNode[0];
			this.SuspendLayout();

			//
			//selectTree
			//
			selectTree.AfterCheck+=new TreeViewEventHandler(afterCheck);
			selectTree.Location = new Point(12,12);
			selectTree.CheckBoxes=true;
			selectTree.HideSelection=true;
			selectTree.TabIndex = 0;

			//
			// Set Button
			//
			this.setButton.Text="Set";
			setButton.Click+=new EventHandler(buttonClick);
			setButton.Enabled=false;

			//
			// Settings Button
			//
			this.settingsButton.Text="Settings";
			settingsButton.Click+=new EventHandler(buttonClick);
			settingsButton.Enabled=false;

			//
			// Reload Button
			//
			this.reloadButton.Text="Reload";
			reloadButton.Click+=new EventHandler(buttonClick);
			reloadButton.Enabled=false;

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(591, 546);
			this.Controls.Add(selectTree);
			this.Controls.Add(setButton);
			this.Controls.Add(reloadButton);
			this.Controls.Add(settingsButton);
			this.Text = "Switch Select";
			this.ClientSizeChanged+=new EventHandler(sizeChanged);
			FormClosed+=new FormClosedEventHandler(formClosed);
			FormClosing+=new FormClosingEventHandler(formClosing);
			Load+=new EventHandler(SwitchSelectDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// makeTree fills this on the worker thread and Set reads it; it is left empty when no load
		/// succeeds.
		/// </summary>
		TreeNode[] switchNodes;

		private void makeTree()
		{
			if (SerialComm.StartReadWrite())
			{
				try
				{
					SerialComm.WriteOutLine("k",1);
					Scanner line = new Scanner("");
					string s = "";
					// Reads chunks until one contains the ">" prompt, and that final chunk is
					// appended after the loop.
					while (!(s=SerialComm.ReadIn(1)).Contains(">"))
					{
						line.Append(s);
					}
					line.Append(s);
					line.Next('*');
					// After the "*" marker the first integer is the switch count; each switch then
					// gives three skipped integers and a name whose underscores become spaces.
					switchNodes=new TreeNode[line.NextInt()];
					for (int i=0; i<switchNodes.Length; i++)
					{
						line.NextInt();
						line.NextInt();
						line.NextInt();
						switchNodes[i] = new TreeNode(line.Next().Replace('_',' '));
					}
					SerialComm.WriteOutLine("d",1);
					s = "";
					line = new Scanner("");
					while (!(s=SerialComm.ReadIn(1)).Contains(">"))
					{
						line.Append(s);
					}
					line.Append(s);
					line.Next('*');
					int groupCount = line.NextInt();
					TreeNode[] groups = new TreeNode[groupCount];
					// The value groups.Length means no group, and it is the index the "Other" node
					// gets when it is added after the real groups.
					byte[] groupIndex = new byte[switchNodes.Length];
					for (int i=0; i<groupIndex.Length; i++)
						groupIndex[i] = (byte) groups.Length;
					for (int i=0; i<groups.Length; i++)
					{
						line.Next('*');
						groups[i] = new TreeNode(line.Next().Replace('_',' '));
						// find switch membership
						for (int j=0; j<Switch.Length; j++)
						{
							bool done = false;
							// Bit k of word j marks switch j*16+k as a member, and a switch named
							// by several groups ends up in the last of them.
							ushort word = Convert.ToUInt16(line.Next(),16);
							for (int k=0; k<Switch.Bits; k++)
							{
								if (j*Switch.Bits+k>=switchNodes.Length)
								{
									done=true;
									break;
								}
								if ((word & (1 << k)) !=0)
								{
									groupIndex[j*Switch.Bits+k] = (byte)i;
								}
							}
							if (done) break;
						}
					}

					if (InvokeRequired)
						Invoke(new Action(() => selectTree.Nodes.Add("All")));
					else
						selectTree.Nodes.Add("All");		

					if (InvokeRequired)
						Invoke(new Action(() => selectTree.Nodes[0].Nodes.AddRange(groups)));
					else
						selectTree.Nodes[0].Nodes.AddRange(groups);	

					// see if there are any uncategorized switches
					foreach (byte b in groupIndex)
					{
						if (b==groups.Length)
						{
							if (InvokeRequired)
								Invoke(new Action(() => selectTree.Nodes[0].Nodes.Add(new TreeNode("Other"))));
							else
								selectTree.Nodes[0].Nodes.Add(new TreeNode("Other"));
							// "Other" is added at most once, at index groups.Length.
							break;
						}
					}
					// set nodes
					for (int i=0; i<groupIndex.Length; i++)
					{
						if (InvokeRequired)
							Invoke(new Action(() => selectTree.Nodes[0].Nodes[groupIndex[i]].Nodes.Add(switchNodes[i])));
						else
							selectTree.Nodes[0].Nodes[groupIndex[i]].Nodes.Add(switchNodes[i]);
					}

					SerialComm.WriteOutLine("t",1);
					s = "";
					line = new Scanner("");
					while (!(s=SerialComm.ReadIn(1)).Contains(">"))
					{
						line.Append(s);
					}
					// Closes the port once the last reply is in, before its words are parsed.
					SerialComm.StopReadWrite();
					line.Append(s);
					line.Next('t');
					bool finish = false;
					for (int i=0; i<Switch.Length; i++)
					{
						// There is one state word per 16 switches after the "t" marker; ticking a
						// node from code fires afterCheck, which updates the parents without
						// cascading.
						ushort word = Convert.ToUInt16(line.Next(),16);
						for (int j=0; j<Switch.Bits; j++)
						{
							if (i*Switch.Bits+j>=switchNodes.Length)
							{
								finish = true;
								break;
							}
							if ((word & (1 << j))!=0)
							{
								if (InvokeRequired)
									Invoke(new Action(() => switchNodes[i*Switch.Bits+j].Checked = true));
								else
									switchNodes[i*Switch.Bits+j].Checked = true;
							}
						}
						if (finish)
							break;
					}
				}
				catch (Exception)
				{
					// A reply that cannot be taken apart closes the port and loads no switches, as when
					// the port does not open, so Reload and Settings come back and the dialog can close.
					SerialComm.StopReadWrite();
					switchNodes = new TreeNode[0];
				}
			}
			else
			{
				switchNodes = new TreeNode[0];
			}
			// Set is offered only when switches were loaded, while Reload and Settings come back
			// in either case.
			if (switchNodes.Length!=0)
			{
				if (InvokeRequired)
					Invoke(new Action(() => setButton.Enabled = true));
				else
					setButton.Enabled= true;
			}
			if (InvokeRequired)
				Invoke(new Action(() => {reloadButton.Enabled=true; settingsButton.Enabled=true;}));
			else
			{	
				reloadButton.Enabled=true;	
				settingsButton.Enabled=true;
			}
		}
	}
}
