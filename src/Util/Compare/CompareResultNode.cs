using System.Collections.Generic;

namespace QuataTro.Util.Compare
{
	/// <summary>
	/// The outcome of comparing one item.
	/// </summary>
	public enum CompareResult
	{
		Equal,
		Different,
		IncorrectOrder,
		LogicalInconsistency,
		MissingData
	}

	/// <summary>
	/// Where a result node stands in the result tree.
	/// </summary>
	public enum CompareLevel
	{
		/// <summary>The top of a compare: it holds the results of the items compared.</summary>
		Root,
		/// <summary>The result of one item, under the root or under another item.</summary>
		Child
	}

	/// <summary>
	/// A node of a compare result tree.
	/// </summary>
	public interface ICompareResultNode
	{
		/// <summary>What was compared.</summary>
		string Description { get; }

		/// <summary>The outcome.</summary>
		CompareResult Result { get; }

		/// <summary>The results of the parts of the item.</summary>
		CompareResultNodeCollection Differences { get; }
	}

	/// <summary>
	/// A compare result node of the auto-reconfiguration reports: the values of the item on each side
	/// (tool, then R, S and T controllers; or file name and sizes).
	/// </summary>
	public interface IAutoConfigReportResultNode : ICompareResultNode
	{
		/// <summary>true for the top of a compare.</summary>
		bool IsRootNode { get; }

		string Value1 { get; }
		string Value2 { get; }
		string Value3 { get; }
		string Value4 { get; }
	}

	/// <summary>
	/// Result nodes, in the order they were added.
	/// </summary>
	public class CompareResultNodeCollection : List<ICompareResultNode>
	{
	}

	/// <summary>
	/// A compare result node with up to four values; the compare adds the results of the item's parts to Differences.
	/// </summary>
	public class CompareResultNode : IAutoConfigReportResultNode
	{
		#region Private Fields
		private readonly CompareResultNodeCollection m_Differences = new CompareResultNodeCollection();
		private readonly CompareLevel m_Level;
		#endregion

		/// <summary>
		/// Initializes a node with the values of the first two sides.
		/// </summary>
		/// <param name="description">What was compared.</param>
		/// <param name="value1">The value on the first side.</param>
		/// <param name="value2">The value on the second side.</param>
		/// <param name="result">The outcome.</param>
		/// <param name="level">Where the node stands.</param>
		public CompareResultNode(string description, string value1, string value2, CompareResult result, CompareLevel level)
		{
			Description = description;
			Value1 = value1;
			Value2 = value2;
			Result = result;
			m_Level = level;
		}

		#region Properties
		public string Description { get; private set; }
		public CompareResult Result { get; private set; }
		public string Value1 { get; private set; }
		public string Value2 { get; private set; }

		/// <summary>The value on the third side, set by a compare with more than two sides.</summary>
		public string Value3 { get; set; }

		/// <summary>The value on the fourth side, set by a compare with more than three sides.</summary>
		public string Value4 { get; set; }

		public CompareResultNodeCollection Differences
		{
			get { return m_Differences; }
		}

		public bool IsRootNode
		{
			get { return m_Level == CompareLevel.Root; }
		}
		#endregion
	}
}
