using System;
using System.Windows.Forms;

namespace QuataTro.Util
{
	/// <summary>
	/// Helpers for the owner-drawn menus of the toolbox.
	/// </summary>
	public static class MenuItemEx
	{
		/// <summary>
		/// Disposes every item of a menu, its sub-menus first, and then the menu itself.
		/// </summary>
		/// <param name="menu">The menu; null is allowed.</param>
		public static void DisposeMenu(Menu menu)
		{
			if (menu == null)
				return;
			MenuItem[] items = new MenuItem[menu.MenuItems.Count];
			menu.MenuItems.CopyTo(items, 0);
			menu.MenuItems.Clear();
			foreach (MenuItem item in items)
				DisposeMenu(item);
			menu.Dispose();
		}
	}
}
