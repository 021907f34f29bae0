// Stand-in for the toolbox's command routing (QuataTro.DocumentView): menu items and toolbar buttons carry a
// command tag; a click runs the execute handler of its tag, and update handlers set Enabled and Checked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuataTro.DocumentView
{
	/// <summary>
	/// A command: the handlers added for one tag and the menu items and toolbar buttons that carry the tag.
	/// Setting Enabled or Checked shows on those items.
	/// </summary>
	public class UICommand
	{
		/// <summary>Runs the command.</summary>
		public delegate void ExecuteHandler(UICommand cmd);

		/// <summary>Sets Enabled and Checked of the command.</summary>
		public delegate void UpdateHandler(UICommand cmd);

		#region Private Fields
		private readonly List<object> m_Items = new List<object>();
		private bool m_Enabled = true;
		private bool m_Checked;
		private ExecuteHandler m_Execute;
		private UpdateHandler m_Update;
		#endregion

		/// <summary>Whether the command's items can be used.</summary>
		public bool Enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				ShowState();
			}
		}

		/// <summary>Whether the command's items are shown checked (menu items) or pushed (toolbar buttons).</summary>
		public bool Checked
		{
			get { return m_Checked; }
			set
			{
				if (m_Checked == value)
					return;
				m_Checked = value;
				ShowState();
			}
		}

		/// <summary>The menu items and toolbar buttons that carry the command's tag.</summary>
		internal List<object> Items
		{
			get { return m_Items; }
		}

		/// <summary>
		/// Whether one of the items is on screen without opening a menu: a toolbar button or a menu bar item.
		/// </summary>
		internal bool IsShownDirectly
		{
			get
			{
				foreach (object item in m_Items)
				{
					MenuItem menuItem = item as MenuItem;
					ToolBarButton button = item as ToolBarButton;
					if ((menuItem != null && menuItem.Visible && menuItem.Parent is MainMenu) || (button != null && button.Visible))
						return true;
				}
				return false;
			}
		}

		/// <summary>Sets the handlers; either may be null.</summary>
		internal void SetHandlers(ExecuteHandler execute, UpdateHandler update)
		{
			m_Execute = execute;
			m_Update = update;
		}

		/// <summary>Runs the execute handler.</summary>
		internal void RunExecute()
		{
			if (m_Execute != null)
				m_Execute(this);
		}

		/// <summary>Lets the update handler set the state.</summary>
		internal void RunUpdate()
		{
			if (m_Update != null)
				m_Update(this);
		}

		/// <summary>Shows the state on the items: Checked as a menu item's check mark, as a button pushed.</summary>
		private void ShowState()
		{
			foreach (object item in m_Items)
			{
				MenuItem menuItem = item as MenuItem;
				if (menuItem != null)
				{
					menuItem.Enabled = m_Enabled;
					menuItem.Checked = m_Checked;
				}
				ToolBarButton button = item as ToolBarButton;
				if (button != null)
				{
					button.Enabled = m_Enabled;
					button.Pushed = m_Checked;
				}
			}
		}
	}

	/// <summary>
	/// Routes the clicks of tagged menu items and toolbar buttons to the execute handler of their tag, and runs the
	/// update handlers: when the application is idle for the items on screen (toolbar buttons, menu bar items; every
	/// item when UpdateInvisibleItems is set), and when a menu opens for the items in it. It works while it has a
	/// visible host.
	/// </summary>
	public class CommandRouter : Component
	{
		#region Private Fields
		private readonly Dictionary<string, UICommand> m_Commands = new Dictionary<string, UICommand>();
		private readonly Dictionary<object, UICommand> m_ItemCommands = new Dictionary<object, UICommand>();
		private Control m_Host;
		private bool m_UpdateInvisibleItems;
		#endregion

		#region Properties
		/// <summary>The window whose commands are routed; null stops the idle updates.</summary>
		public Control Host
		{
			get { return m_Host; }
			set
			{
				Application.Idle -= OnIdle;
				m_Host = value;
				if (m_Host != null)
					Application.Idle += OnIdle;
			}
		}

		/// <summary>Whether idle updates also run for items in closed menus.</summary>
		public bool UpdateInvisibleItems
		{
			get { return m_UpdateInvisibleItems; }
			set { m_UpdateInvisibleItems = value; }
		}
		#endregion

		/// <summary>
		/// Gives a menu item or toolbar button a command tag. A toolbar (any tag) hands the clicks of its buttons
		/// to the router; an item with an empty tag has no command.
		/// </summary>
		public void SetCmdTag(object item, string tag)
		{
			ToolBar toolBar = item as ToolBar;
			if (toolBar != null)
			{
				toolBar.ButtonClick += OnButtonClick;
				return;
			}
			MenuItem menuItem = item as MenuItem;
			if (menuItem != null)
			{
				menuItem.Click += OnMenuItemClick;
				menuItem.Popup += OnMenuPopup;
			}
			if (string.IsNullOrEmpty(tag))
				return;
			UICommand cmd = GetCommand(tag);
			cmd.Items.Add(item);
			m_ItemCommands[item] = cmd;
		}

		/// <summary>
		/// Sets the handlers of a tag; either may be null.
		/// </summary>
		public void AddHandler(string tag, UICommand.ExecuteHandler execute, UICommand.UpdateHandler update)
		{
			GetCommand(tag).SetHandlers(execute, update);
		}

		protected override void Dispose(bool disposing)
		{
			Application.Idle -= OnIdle;
			base.Dispose(disposing);
		}

		#region Routing
		private UICommand GetCommand(string tag)
		{
			UICommand cmd;
			if (!m_Commands.TryGetValue(tag, out cmd))
			{
				cmd = new UICommand();
				m_Commands.Add(tag, cmd);
			}
			return cmd;
		}

		private void Execute(object item)
		{
			UICommand cmd;
			if (m_ItemCommands.TryGetValue(item, out cmd))
				cmd.RunExecute();
		}

		private void OnMenuItemClick(object sender, EventArgs e)
		{
			Execute(sender);
		}

		private void OnButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			Execute(e.Button);
		}

		private void OnMenuPopup(object sender, EventArgs e)
		{
			UICommand cmd;
			foreach (MenuItem child in ((MenuItem)sender).MenuItems)
			{
				if (m_ItemCommands.TryGetValue(child, out cmd))
					cmd.RunUpdate();
			}
		}

		private void OnIdle(object sender, EventArgs e)
		{
			if (!m_Host.Visible)
				return;
			foreach (UICommand cmd in m_Commands.Values)
			{
				if (m_UpdateInvisibleItems || cmd.IsShownDirectly)
					cmd.RunUpdate();
			}
		}
		#endregion
	}
}
