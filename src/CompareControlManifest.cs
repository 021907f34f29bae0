using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GlacialComponents.Controls.GlacialTreeList;
using QuataTro.Util.Compare;

namespace QuataTro.UI
{
	/// <summary>
	/// Displays the results of an auto-reconfiguration compare as a tree list: the item, its value on the tool side
	/// and on each controller compared; items that are not equal are in bold.
	/// </summary>
	public class CompareControlManifest : System.Windows.Forms.UserControl
	{
		#region Private Fields
		private GlacialTreeList m_GLTreeList = new GlacialTreeList();
		#endregion

		/// <summary>
		/// Initializes the control with the columns Item, Tool and those of the controllers.
		/// </summary>
		/// <param name="redundancy">0: R; 1: R and S; 2: R, S and T.</param>
		public CompareControlManifest(int redundancy)
		{
			string[] headings = { "Item", "Tool", "R Controller", "S Controller", "T Controller" };
			// Takes 3 headings for redundancy 0, 4 for 1 and 5 for 2. The column count set here
			// decides how many titles DisplayResults uses and how many values AddNodes shows.
			foreach (string heading in headings.Take(redundancy + 3))
			{
				GTLColumn column = new GTLColumn();
				column.Text = heading;
				column.Width = column.Text == "Item" ? 220 : 140;
				m_GLTreeList.Columns.Add(column);
			}
			m_GLTreeList.Name = "m_GLTreeList";
			m_GLTreeList.AlternateBackground = Color.FromArgb(224, 224, 224);
			m_GLTreeList.DrawToEnd = true;
			m_GLTreeList.Dock = DockStyle.Fill;
			Controls.Add(m_GLTreeList);
		}

		/// <summary>
		/// Gets the GlacialTreeList contained in this control.
		/// </summary>
		public GlacialTreeList GLTreeList
		{
			get { return m_GLTreeList; }
		}

		#region DisplayResults()
		/// <summary>
		/// Displays compare results of the tool against one controller, or against the R, S and T controllers
		/// (as many as the columns).
		/// </summary>
		/// <param name="results">The result nodes: Value1 the tool's, Value2 to Value4 the controllers'.</param>
		/// <param name="titles">The headings of the tool's column and of the controllers' columns.</param>
		public void DisplayResults(CompareResultNodeCollection results, params string[] titles)
		{
			// Column 0 keeps the heading Item. titles needs at least one entry per other column,
			// and extra entries are ignored: with 3 columns only titles[0] and titles[1] are read.
			for (int i = 1; i < m_GLTreeList.Columns.Count; i++)
				m_GLTreeList.Columns[i].Text = titles[i - 1];
			m_GLTreeList.BeginUpdate();
			m_GLTreeList.Nodes.Clear();
			AddNodes(m_GLTreeList.Nodes, results);
			m_GLTreeList.EndUpdate();
		}

		/// <summary>
		/// Adds a tree node for each result node and, under it, those of its differences. The top nodes are checked:
		/// collapsing the tree leaves them expanded.
		/// </summary>
		private void AddNodes(GTLTreeNodeCollection treeNodes, CompareResultNodeCollection results)
		{
			foreach (IAutoConfigReportResultNode result in results)
			{
				GTLTreeNode treeNode = new GTLTreeNode(result.Description);
				treeNode.Checked = result.IsRootNode;
				if (result.Result != CompareResult.Equal)
					treeNode.Font = new Font(m_GLTreeList.Font, FontStyle.Bold);
				string[] values = { result.Value1, result.Value2, result.Value3, result.Value4 };
				foreach (string value in values.Take(m_GLTreeList.Columns.Count - 1))
					treeNode.SubItems.Add(new GTLSubItem(value ?? string.Empty));
				treeNodes.Add(treeNode);
				AddNodes(treeNode.Nodes, result.Differences);
			}
		}
		#endregion
	}
}
