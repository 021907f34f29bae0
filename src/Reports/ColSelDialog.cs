/*
 * Lets the user move items between an Available list and a Selected list and reorder the Selected
 * one; the caller fills both through SelectableItemsList and SelectedList, shows the form, and
 * reads SelectedList back after OK. The four add and remove buttons, and double-clicks on either
 * list, all go through MoveItems, which does nothing while IsReadOnly and keeps any ReportColumn
 * with Required set in the Selected list. Up and Down go through MoveSelected. OnOK sets
 * DialogResult.OK only when its checks pass, so a failed check leaves the dialog open.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// The column chooser of a report: columns move between an Available and a Selected list, and the
	/// selected ones can be ordered. A required column (ReportColumn.Required) cannot be removed.
	/// </summary>
	public class ColSelDialog : Form, IRepTwoListSelDlg
	{
		#region Private Fields
		private Label m_Column1Label = new Label();
		private Label m_Column2Label = new Label();
		private ListBox m_Available = new ListBox();
		private ListBox m_Selected = new ListBox();
		private Button m_Add = new Button();
		private Button m_AddAll = new Button();
		private Button m_Remove = new Button();
		private Button m_RemoveAll = new Button();
		private Button m_MoveUp = new Button();
		private Button m_MoveDown = new Button();
		private Button m_OK = new Button();
		private Button m_Cancel = new Button();
		private ToolTip m_ToolTip = new ToolTip();
		/// <summary>
		/// Minimum size of the Selected list, checked only in OnOK; zero or less leaves only the
		/// non-empty check.
		/// </summary>
		private int m_RequiredCount;
		private bool m_bReadOnly;
		#endregion

		/// <summary>
		/// Builds the dialog with its two lists and the buttons between them.
		/// </summary>
		public ColSelDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(470, 330);
			m_Column1Label.SetBounds(10, 8, 180, 18);
			m_Column2Label.SetBounds(280, 8, 180, 18);
			m_Column1Label.Text = ReportComponentUIResources.TwoListSelectClmHeaderAvailable;
			m_Column2Label.Text = ReportComponentUIResources.TwoListSelectClmHeaderSelected;
			m_Available.SetBounds(10, 28, 180, 250);
			m_Selected.SetBounds(280, 28, 180, 250);
			m_Available.SelectionMode = SelectionMode.MultiExtended;
			m_Selected.SelectionMode = SelectionMode.MultiExtended;
			AddButton(m_Add, ">", 40, ReportComponentUIResources.TwoListSelectToolTipAddSelected, new EventHandler(OnAdd));
			AddButton(m_AddAll, ">>", 75, ReportComponentUIResources.TwoListSelectToolTipAddAll, new EventHandler(OnAddAll));
			AddButton(m_Remove, "<", 110, ReportComponentUIResources.TwoListSelectToolTipRemoveSelected, new EventHandler(OnRemove));
			AddButton(m_RemoveAll, "<<", 145, ReportComponentUIResources.TwoListSelectToolTipRemoveAll, new EventHandler(OnRemoveAll));
			AddButton(m_MoveUp, "Up", 195, ReportComponentUIResources.TwoListSelectToolTipMoveUp, new EventHandler(OnMoveUp));
			AddButton(m_MoveDown, "Down", 230, ReportComponentUIResources.TwoListSelectToolTipMoveDn, new EventHandler(OnMoveDown));
			m_OK.SetBounds(300, 294, 75, 26);
			m_OK.Text = "OK";
			m_OK.Click += new EventHandler(OnOK);
			m_Cancel.SetBounds(385, 294, 75, 26);
			m_Cancel.Text = "Cancel";
			m_Cancel.DialogResult = DialogResult.Cancel;
			// m_OK has no DialogResult of its own, so Enter runs OnOK and the dialog closes only
			// if OnOK sets DialogResult.
			AcceptButton = m_OK;
			CancelButton = m_Cancel;
			m_Available.DoubleClick += new EventHandler(OnAdd);
			m_Selected.DoubleClick += new EventHandler(OnRemove);
			Controls.AddRange(new Control[] { m_Column1Label, m_Column2Label, m_Available, m_Selected, m_OK, m_Cancel });
		}

		/// <summary>
		/// Puts each button at x 200, in the gap between Available (ending at 190) and Selected
		/// (starting at 280).
		/// </summary>
		private void AddButton(Button button, string text, int top, string toolTip, EventHandler onClick)
		{
			button.SetBounds(200, top, 70, 26);
			button.Text = text;
			button.Click += onClick;
			m_ToolTip.SetToolTip(button, toolTip);
			Controls.Add(button);
		}

		#region IRepTwoListSelDlg
		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>The selected items, in their order.</summary>
		public object[] SelectedList
		{
			get
			{
				// Copies into a new array, so later changes to the list do not change what the
				// caller holds.
				object[] items = new object[m_Selected.Items.Count];
				m_Selected.Items.CopyTo(items, 0);
				return items;
			}
			set
			{
				// Replaces the Selected items without touching Available; an item given to both
				// setters is listed twice.
				m_Selected.Items.Clear();
				m_Selected.Items.AddRange(value);
			}
		}

		/// <summary>
		/// Set: the items that can be added. Get: every item, the unselected ones first, then the selected ones.
		/// </summary>
		public object[] SelectableItemsList
		{
			get
			{
				ArrayList items = new ArrayList(m_Available.Items);
				items.AddRange(m_Selected.Items);
				return items.ToArray();
			}
			set
			{
				m_Available.Items.Clear();
				m_Available.Items.AddRange(value);
			}
		}

		/// <summary>When true, nothing can be added or removed.</summary>
		public bool IsReadOnly
		{
			get { return m_bReadOnly; }
			set
			{
				m_bReadOnly = value;
				// Up and Down stay enabled, and MoveSelected does not check m_bReadOnly, so a
				// read-only dialog can still reorder its selection.
				m_Add.Enabled = m_AddAll.Enabled = m_Remove.Enabled = m_RemoveAll.Enabled = !value;
			}
		}

		/// <summary>When true, the available items are kept in alphabetical order.</summary>
		public bool AllowUserSorting
		{
			get { return m_Available.Sorted; }
			// Only Available is sorted; items removed from Selected are placed in sorted order,
			// while Selected keeps the user's order.
			set { m_Available.Sorted = value; }
		}

		public string Column1Label
		{
			get { return m_Column1Label.Text; }
			set { m_Column1Label.Text = value; }
		}

		public string Column2Label
		{
			get { return m_Column2Label.Text; }
			set { m_Column2Label.Text = value; }
		}
		#endregion

		/// <summary>The number of items that at least must be selected (one at the least).</summary>
		public int RequiredCount
		{
			get { return m_RequiredCount; }
			set { m_RequiredCount = value; }
		}

		#region Button Handlers
		private void OnAdd(object sender, EventArgs e)
		{
			MoveItems(m_Available, m_Selected, false);
		}

		private void OnAddAll(object sender, EventArgs e)
		{
			MoveItems(m_Available, m_Selected, true);
		}

		private void OnRemove(object sender, EventArgs e)
		{
			MoveItems(m_Selected, m_Available, false);
		}

		private void OnRemoveAll(object sender, EventArgs e)
		{
			MoveItems(m_Selected, m_Available, true);
		}

		private void OnMoveUp(object sender, EventArgs e)
		{
			MoveSelected(-1);
		}

		private void OnMoveDown(object sender, EventArgs e)
		{
			MoveSelected(1);
		}

		private void OnOK(object sender, EventArgs e)
		{
			// The Count check comes first so at least one item is needed even when RequiredCount
			// is 0.
			if (m_Selected.Items.Count == 0 || m_Selected.Items.Count < m_RequiredCount)
			{
				MessageBox.Show(this, ReportComponentUIResources.PleaseSelectColumnMsg, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// A required column can be in Available only if the caller put it there, since
			// MoveItems never moves one out of Selected.
			foreach (object item in m_Available.Items)
			{
				if (IsRequired(item))
				{
					MessageBox.Show(this, ReportComponentUIResources.NoColumnSelectedMsg, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			DialogResult = DialogResult.OK;
		}
		#endregion

		private static bool IsRequired(object item)
		{
			ReportColumn column = item as ReportColumn;
			return column != null && column.Required;
		}

		/// <summary>
		/// Moves the chosen (or all) items of one list to the end of the other; a required column stays selected.
		/// </summary>
		private void MoveItems(ListBox from, ListBox to, bool all)
		{
			if (m_bReadOnly)
				return;
			// Copies the items first because removing from from.Items changes both that collection
			// and SelectedItems, which would break the foreach.
			ArrayList items = new ArrayList(all ? (ICollection)from.Items : from.SelectedItems);
			foreach (object item in items)
			{
				// Only moves out of Selected are checked; each required item gets its own message,
				// so RemoveAll over two required columns shows two boxes.
				if (from == m_Selected && IsRequired(item))
				{
					MessageBox.Show(this, string.Format(ReportComponentUIResources.RequiredColumnMsg, item), Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					continue;
				}
				from.Items.Remove(item);
				to.Items.Add(item);
			}
		}

		/// <summary>
		/// Moves the chosen selected items one place up (-1) or down (1), keeping them chosen.
		/// </summary>
		private void MoveSelected(int direction)
		{
			ArrayList chosen = new ArrayList(m_Selected.SelectedItems);
			if (chosen.Count == 0)
				return;
			ArrayList order = new ArrayList(m_Selected.Items);
			// Starts at the edge the items move toward, so a chosen item that cannot move blocks
			// the chosen ones behind it and a block moves together. Moving up with order A,B,C,D
			// and B,C chosen: B swaps with A, then C swaps with A, giving B,C,A,D; with A,B chosen
			// nothing moves.
			int first = direction < 0 ? 0 : order.Count - 1;
			for (int i = first; i >= 0 && i < order.Count; i -= direction)
			{
				int target = i + direction;
				if (chosen.Contains(order[i]) && target >= 0 && target < order.Count && !chosen.Contains(order[target]))
				{
					object item = order[i];
					order[i] = order[target];
					order[target] = item;
				}
			}
			// Clearing the list drops its selection, so the chosen items are selected again after
			// the refill; BeginUpdate holds off redrawing until EndUpdate.
			m_Selected.BeginUpdate();
			m_Selected.Items.Clear();
			m_Selected.Items.AddRange(order.ToArray());
			foreach (object item in chosen)
				m_Selected.SelectedItems.Add(item);
			m_Selected.EndUpdate();
		}
	}
}
