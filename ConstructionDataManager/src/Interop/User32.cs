using System;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

namespace ConstructionDataManager.Interop
{
	/// <summary>
	/// The user32 list view calls of the program. There is no user32.dll under Mono, so they are
	/// done with the list view's own managed members.
	/// </summary>
	public class User32
	{
		public struct LVHITTESTINFO
		{
			public WinUser.POINT pt;
			public int iSubItem;
		}

		/// <summary>
		/// Returns the row under pt, or -1, and puts the column into iSubItem.
		/// </summary>
		public static int ListView_SubItemHitTest(IntPtr handle, ref LVHITTESTINFO info)
		{
			ListView listView = (ListView)Control.FromHandle(handle);
			ListViewHitTestInfo hit = listView.HitTest(info.pt.x, info.pt.y);
			if (hit.Item == null || hit.SubItem == null)
			{
				return -1;
			}
			info.iSubItem = hit.Item.SubItems.IndexOf(hit.SubItem);
			return hit.Item.Index;
		}

		/// <summary>
		/// Gets the bounds of a cell; for column 0 the portion (an ItemBoundsPortion) of the item.
		/// </summary>
		public static bool ListView_GetSubItemRect(IntPtr handle, int item, int subItem, int portion, ref WinUser.RECT rect)
		{
			ListViewItem listViewItem = ((ListView)Control.FromHandle(handle)).Items[item];
			Rectangle bounds = subItem == 0 ? listViewItem.GetBounds((ItemBoundsPortion)portion) : listViewItem.SubItems[subItem].Bounds;
			rect.left = bounds.Left;
			rect.top = bounds.Top;
			rect.right = bounds.Right;
			rect.bottom = bounds.Bottom;
			return true;
		}

		public static bool MessageBeep(uint type)
		{
			SystemSounds.Beep.Play();
			return true;
		}
	}
}
