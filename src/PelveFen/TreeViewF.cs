using System;
using System.Windows.Forms;

namespace PelveFen
{
	/// <summary>
	/// Tree view that ignores left button double clicks
	/// </summary>
	public class TreeViewF : TreeView		
	{
		protected override void WndProc(ref Message m)
		{
			// Suppress WM_LBUTTONDBLCLK message
			if (m.Msg == 0x0203)
			{
				// Base never sees the double click, so the tree does nothing with it.
				m.Result = IntPtr.Zero;
			}
			else
				base.WndProc(ref m);
		}
	}
}
