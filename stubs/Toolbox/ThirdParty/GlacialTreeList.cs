// Stand-in for the third-party GlacialComponents tree list (GlacialTreeList): a tree whose nodes show sub-items
// in columns, drawn by the control itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace GlacialComponents.Controls.GTLCommon
{
	/// <summary>How a column sorts its nodes; the stand-in never sorts.</summary>
	public enum SortTypes
	{
		None,
	}
}

namespace GlacialComponents.Controls.GlacialTreeList
{
	using GlacialComponents.Controls.GTLCommon;

	/// <summary>
	/// A column of the tree list.
	/// </summary>
	public class GTLColumn
	{
		#region Private Fields
		private string m_Name;
		private string m_Text = string.Empty;
		private int m_Width = 100;
		private int m_ImageIndex = -1;
		private Color m_BackColor = Color.White;
		private Color m_ForeColor = Color.Black;
		private SortTypes m_SortType;
		#endregion

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		/// <summary>The heading.</summary>
		public string Text
		{
			get { return m_Text; }
			set { m_Text = value; }
		}

		/// <summary>The width in pixels.</summary>
		public int Width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		/// <summary>The image shown in the heading, from the tree list's ImageList (-1: none).</summary>
		public int ImageIndex
		{
			get { return m_ImageIndex; }
			set { m_ImageIndex = value; }
		}

		/// <summary>The background of the column's cells.</summary>
		public Color BackColor
		{
			get { return m_BackColor; }
			set { m_BackColor = value; }
		}

		/// <summary>The text colour of the column's cells.</summary>
		public Color ForeColor
		{
			get { return m_ForeColor; }
			set { m_ForeColor = value; }
		}

		public SortTypes SortType
		{
			get { return m_SortType; }
			set { m_SortType = value; }
		}
	}

	/// <summary>
	/// The text of a node in one column.
	/// </summary>
	public class GTLSubItem
	{
		#region Private Fields
		private string m_Text;
		private Font m_Font;
		#endregion

		public GTLSubItem(string text)
		{
			m_Text = text;
		}

		public string Text
		{
			get { return m_Text; }
			set { m_Text = value; }
		}

		/// <summary>The font of the cell; null draws with the node's font.</summary>
		public Font Font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}
	}

	/// <summary>
	/// The child nodes of a node, or the root nodes of a tree list.
	/// </summary>
	public class GTLTreeNodeCollection : Collection<GTLTreeNode>
	{
		#region Private Fields
		private readonly GTLTreeNode m_OwnerNode;
		private readonly GlacialTreeList m_OwnerList;
		#endregion

		internal GTLTreeNodeCollection(GTLTreeNode ownerNode, GlacialTreeList ownerList)
		{
			m_OwnerNode = ownerNode;
			m_OwnerList = ownerList;
		}

		protected override void InsertItem(int index, GTLTreeNode item)
		{
			item.Attach(m_OwnerNode, m_OwnerList);
			base.InsertItem(index, item);
			Changed();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			Changed();
		}

		private void Changed()
		{
			GlacialTreeList list = m_OwnerList ?? m_OwnerNode.TreeList;
			if (list != null)
				list.OnNodesChanged();
		}
	}

	/// <summary>
	/// A node of the tree list. Sub-item 0 is the node's own text; sub-items 1.. are the other columns. A node in a
	/// tree list has at least one sub-item for each column (empty ones are added for the columns it leaves out).
	/// </summary>
	public class GTLTreeNode
	{
		#region Private Fields
		private readonly List<GTLSubItem> m_SubItems = new List<GTLSubItem>();
		private readonly GTLTreeNodeCollection m_Nodes;
		private GTLTreeNode m_Parent;
		private GlacialTreeList m_List;
		private bool m_Expanded;
		private bool m_Checked;
		private Font m_Font;
		private int m_ImageIndex = -1;
		private int m_SelectedImageIndex = -1;
		private object m_Tag;
		#endregion

		public GTLTreeNode(string text)
		{
			m_Nodes = new GTLTreeNodeCollection(this, null);
			m_SubItems.Add(new GTLSubItem(text));
		}

		#region Properties
		/// <summary>The node's own text (sub-item 0).</summary>
		public string Text
		{
			get { return m_SubItems[0].Text; }
			set { m_SubItems[0].Text = value; }
		}

		/// <summary>The node's texts, one per column.</summary>
		public List<GTLSubItem> SubItems
		{
			get
			{
				while (TreeList != null && m_SubItems.Count < TreeList.Columns.Count)
					m_SubItems.Add(new GTLSubItem(string.Empty));
				return m_SubItems;
			}
		}

		public GTLTreeNodeCollection Nodes
		{
			get { return m_Nodes; }
		}

		/// <summary>A mark the caller keeps on the node (the tree list shows no check boxes).</summary>
		public bool Checked
		{
			get { return m_Checked; }
			set { m_Checked = value; }
		}

		/// <summary>The font of the node; unset, the tree list's font.</summary>
		public Font Font
		{
			get { return m_Font ?? (TreeList != null ? TreeList.Font : Control.DefaultFont); }
			set { m_Font = value; }
		}

		/// <summary>The image from the tree list's ImageList (-1 or an index past the list: none).</summary>
		public int ImageIndex
		{
			get { return m_ImageIndex; }
			set { m_ImageIndex = value; }
		}

		/// <summary>The image shown while the node is selected.</summary>
		public int SelectedImageIndex
		{
			get { return m_SelectedImageIndex; }
			set { m_SelectedImageIndex = value; }
		}

		public object Tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		/// <summary>The texts of the node and its parents, from the root, separated by '\'.</summary>
		public string FullPath
		{
			get { return m_Parent == null ? Text : m_Parent.FullPath + "\\" + Text; }
		}

		internal bool IsExpanded
		{
			get { return m_Expanded; }
		}

		/// <summary>The tree list the node is in, through its root; null while it is in none.</summary>
		internal GlacialTreeList TreeList
		{
			get { return m_Parent != null ? m_Parent.TreeList : m_List; }
		}
		#endregion

		/// <summary>How many parents the node has (0 for a root node).</summary>
		public int GetNodeDepth()
		{
			return m_Parent == null ? 0 : m_Parent.GetNodeDepth() + 1;
		}

		/// <summary>The child nodes.</summary>
		public ArrayList GetAllChildNodes()
		{
			return new ArrayList(m_Nodes);
		}

		/// <summary>Shows the child nodes.</summary>
		public void Expand()
		{
			SetExpanded(false, true);
		}

		/// <summary>Expands or collapses the node, and its descendants too when deep.</summary>
		internal void SetExpanded(bool deep, bool expanded)
		{
			m_Expanded = expanded;
			if (deep)
			{
				foreach (GTLTreeNode child in m_Nodes)
					child.SetExpanded(true, expanded);
			}
			if (TreeList != null)
				TreeList.OnNodesChanged();
		}

		internal void Attach(GTLTreeNode parent, GlacialTreeList list)
		{
			m_Parent = parent;
			m_List = list;
		}
	}

	/// <summary>
	/// A tree list: column headings, then one row per shown node, indented by depth, with a +/- box for nodes with
	/// children (click it, or double-click the row), the node's image and its sub-items in the columns. A click
	/// selects a row.
	/// </summary>
	public class GlacialTreeList : ScrollableControl
	{
		#region Private Fields
		private const int Indent = 16;
		private readonly List<GTLColumn> m_Columns = new List<GTLColumn>();
		private readonly GTLTreeNodeCollection m_Nodes;
		private ImageList m_ImageList;
		private Color m_AlternateBackground = Color.Empty;
		private Color m_HotTrackingColor = SystemColors.HotTrack;
		private Color m_SelectionColor = SystemColors.Highlight;
		private Color m_UnfocusedSelectionColor = SystemColors.Highlight;
		private Color m_SelectedTextColor = SystemColors.HighlightText;
		private bool m_DrawToEnd;
		private int m_UpdateDepth;
		private GTLTreeNode m_SelectedNode;
		private Point m_PaintedScrollPosition;
		#endregion

		public GlacialTreeList()
		{
			m_Nodes = new GTLTreeNodeCollection(null, this);
			AutoScroll = true;
			DoubleBuffered = true;
			ResizeRedraw = true;
			BackColor = Color.White;
		}

		#region Properties
		public List<GTLColumn> Columns
		{
			get { return m_Columns; }
		}

		/// <summary>The root nodes.</summary>
		public GTLTreeNodeCollection Nodes
		{
			get { return m_Nodes; }
		}

		/// <summary>The images of the nodes and headings.</summary>
		public ImageList ImageList
		{
			get { return m_ImageList; }
			set { m_ImageList = value; }
		}

		/// <summary>The background of every second row (Color.Empty: the columns' own).</summary>
		public Color AlternateBackground
		{
			get { return m_AlternateBackground; }
			set { m_AlternateBackground = value; }
		}

		/// <summary>The colour of the row under the mouse when hot tracking is on; the stand-in has it off.</summary>
		public Color HotTrackingColor
		{
			get { return m_HotTrackingColor; }
			set { m_HotTrackingColor = value; }
		}

		/// <summary>The background of the selected row while the list has the focus.</summary>
		public Color SelectionColor
		{
			get { return m_SelectionColor; }
			set { m_SelectionColor = value; }
		}

		/// <summary>The background of the selected row while the list does not have the focus.</summary>
		public Color UnfocusedSelectionColor
		{
			get { return m_UnfocusedSelectionColor; }
			set { m_UnfocusedSelectionColor = value; }
		}

		/// <summary>The text colour of the selected row.</summary>
		public Color SelectedTextColor
		{
			get { return m_SelectedTextColor; }
			set { m_SelectedTextColor = value; }
		}

		/// <summary>Whether the last column reaches the right edge of the control.</summary>
		public bool DrawToEnd
		{
			get { return m_DrawToEnd; }
			set { m_DrawToEnd = value; }
		}

		private int RowHeight
		{
			get { return Math.Max(Font.Height, 12) + 4; }
		}
		#endregion

		#region Public Methods
		/// <summary>Stops redrawing until EndUpdate.</summary>
		public void BeginUpdate()
		{
			m_UpdateDepth++;
		}

		/// <summary>Redraws after the changes since BeginUpdate.</summary>
		public void EndUpdate()
		{
			m_UpdateDepth--;
			OnNodesChanged();
		}

		public void ExpandAll()
		{
			SetAllExpanded(true);
		}

		public void CollapseAll()
		{
			SetAllExpanded(false);
		}
		#endregion

		#region Layout and Drawing
		/// <summary>Sizes the scroll area to the shown rows and redraws, unless updates are suspended.</summary>
		internal void OnNodesChanged()
		{
			if (m_UpdateDepth > 0)
				return;
			int width = 0;
			foreach (GTLColumn column in m_Columns)
				width += column.Width;
			AutoScrollMinSize = new Size(width, RowHeight * (ShownNodes().Count + 1));
			Invalidate();
		}

		private void SetAllExpanded(bool expanded)
		{
			BeginUpdate();
			foreach (GTLTreeNode node in m_Nodes)
				node.SetExpanded(true, expanded);
			EndUpdate();
		}

		/// <summary>The rows: the root nodes and the children of expanded nodes, in order.</summary>
		private List<GTLTreeNode> ShownNodes()
		{
			List<GTLTreeNode> shown = new List<GTLTreeNode>();
			AddShown(m_Nodes, shown);
			return shown;
		}

		private static void AddShown(IEnumerable<GTLTreeNode> nodes, List<GTLTreeNode> shown)
		{
			foreach (GTLTreeNode node in nodes)
			{
				shown.Add(node);
				if (node.IsExpanded)
					AddShown(node.Nodes, shown);
			}
		}

		/// <summary>The left edges of the columns, and the right edge of the last one, scrolled.</summary>
		private int[] ColumnEdges()
		{
			int[] edges = new int[m_Columns.Count + 1];
			edges[0] = AutoScrollPosition.X;
			for (int i = 0; i < m_Columns.Count; i++)
				edges[i + 1] = edges[i] + m_Columns[i].Width;
			if (m_DrawToEnd && m_Columns.Count > 0)
				edges[m_Columns.Count] = Math.Max(edges[m_Columns.Count], ClientSize.Width);
			return edges;
		}

		/// <summary>The +/- box of a node in the first column.</summary>
		private Rectangle ExpanderBox(GTLTreeNode node, int left, int top)
		{
			return new Rectangle(left + 4 + node.GetNodeDepth() * Indent, top + (RowHeight - 9) / 2, 8, 8);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Scrolling moves the drawn rows and headings and repaints only the uncovered strip: draw it all again.
			if (AutoScrollPosition != m_PaintedScrollPosition)
			{
				m_PaintedScrollPosition = AutoScrollPosition;
				Invalidate();
			}
			Graphics g = e.Graphics;
			int[] edges = ColumnEdges();
			int rowHeight = RowHeight;
			List<GTLTreeNode> shown = ShownNodes();
			for (int row = 0; row < shown.Count; row++)
			{
				int top = rowHeight * (row + 1) + AutoScrollPosition.Y;
				if (top + rowHeight > 0 && top < ClientSize.Height)
					DrawRow(g, shown[row], row, top, edges);
			}
			for (int i = 0; i < m_Columns.Count; i++)
			{
				Rectangle cell = new Rectangle(edges[i], 0, edges[i + 1] - edges[i], rowHeight);
				ControlPaint.DrawButton(g, cell, ButtonState.Normal);
				int textLeft = cell.Left + 2;
				if (m_ImageList != null && m_Columns[i].ImageIndex >= 0 && m_Columns[i].ImageIndex < m_ImageList.Images.Count)
				{
					m_ImageList.Draw(g, textLeft, cell.Top + 2, m_Columns[i].ImageIndex);
					textLeft += m_ImageList.ImageSize.Width + 2;
				}
				DrawText(g, m_Columns[i].Text, Font, new Rectangle(textLeft, cell.Top, cell.Right - textLeft, cell.Height), ForeColor);
			}
		}

		private void DrawRow(Graphics g, GTLTreeNode node, int row, int top, int[] edges)
		{
			bool selected = node == m_SelectedNode;
			List<GTLSubItem> subItems = node.SubItems;
			for (int i = 0; i < m_Columns.Count; i++)
			{
				Rectangle cell = new Rectangle(edges[i], top, edges[i + 1] - edges[i], RowHeight);
				Color back = m_Columns[i].BackColor;
				if (selected)
					back = Focused ? m_SelectionColor : m_UnfocusedSelectionColor;
				else if (row % 2 == 1 && !m_AlternateBackground.IsEmpty)
					back = m_AlternateBackground;
				using (Brush brush = new SolidBrush(back))
					g.FillRectangle(brush, cell);
				int textLeft = cell.Left + 2;
				if (i == 0)
				{
					Rectangle box = ExpanderBox(node, cell.Left, top);
					if (node.Nodes.Count > 0)
					{
						g.DrawRectangle(Pens.Gray, box);
						g.DrawLine(Pens.Black, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
						if (!node.IsExpanded)
							g.DrawLine(Pens.Black, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
					}
					textLeft = box.Right + 4;
					int image = selected ? node.SelectedImageIndex : node.ImageIndex;
					if (m_ImageList != null && image >= 0 && image < m_ImageList.Images.Count)
					{
						m_ImageList.Draw(g, textLeft, top + 2, image);
						textLeft += m_ImageList.ImageSize.Width + 2;
					}
				}
				Rectangle textCell = new Rectangle(textLeft, top, cell.Right - textLeft, cell.Height);
				DrawText(g, subItems[i].Text, subItems[i].Font ?? node.Font, textCell, selected ? m_SelectedTextColor : m_Columns[i].ForeColor);
			}
		}

		private static void DrawText(Graphics g, string text, Font font, Rectangle cell, Color color)
		{
			TextRenderer.DrawText(g, text, font, cell, color,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
		}
		#endregion

		#region Mouse and Focus
		/// <summary>The row at a point; -1 on the headings or below the last row.</summary>
		private int RowAt(Point point, List<GTLTreeNode> shown)
		{
			int row = (point.Y - AutoScrollPosition.Y) / RowHeight - 1;
			return point.Y < RowHeight || row < 0 || row >= shown.Count ? -1 : row;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			List<GTLTreeNode> shown = ShownNodes();
			int row = RowAt(e.Location, shown);
			if (row < 0)
				return;
			GTLTreeNode node = shown[row];
			Rectangle box = ExpanderBox(node, AutoScrollPosition.X, RowHeight * (row + 1) + AutoScrollPosition.Y);
			if (node.Nodes.Count > 0 && box.Contains(e.Location))
				node.SetExpanded(false, !node.IsExpanded);
			m_SelectedNode = node;
			Invalidate();
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			List<GTLTreeNode> shown = ShownNodes();
			int row = RowAt(e.Location, shown);
			if (row >= 0 && shown[row].Nodes.Count > 0)
				shown[row].SetExpanded(false, !shown[row].IsExpanded);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}
		#endregion
	}
}
