/*
 * Adds a ListView event that fires on left double-click before default processing; a handler that
 * sets Cancel on the passed CancelEventArgs suppresses default handling.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace ConstructionDataManager
{
	public class ListViewEx : ListView
	{
		public event EventHandler LButtonDoubleClick;

		protected override void WndProc(ref Message m)
		{
			// WM_LBUTTONDBLCLK
			const int WM_LBUTTONDBLCLK = 0x0203;
			if (m.Msg == WM_LBUTTONDBLCLK && LButtonDoubleClick != null)
			{
				CancelEventArgs ce = new CancelEventArgs();
				// The sender is null.
				LButtonDoubleClick(null, ce);
				if (ce.Cancel == true)
					return;
			}
			base.WndProc(ref m);
		}
	}
}
