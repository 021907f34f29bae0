// Stand-in for the toolbox's auto-reconfiguration compare service: reads the tool's manifest and each controller's
// from the device file and compares them item by item.
using System.Linq;
using QuataTro.Automation;
using QuataTro.Config;
using QuataTro.Util.Compare;

namespace QuataTro.Util
{
	/// <summary>
	/// Compares the auto-reconfiguration manifest the tool built for a device with the manifests of its R, S and T
	/// controllers. A result node holds the tool's value (Value1) and the controllers' (Value2 on).
	/// </summary>
	public class AutoReConfigComparisionInfo
	{
		#region Private Fields
		/// <summary>The controller sides by channel.</summary>
		private static readonly string[] s_Sides = { "R", "S", "T" };
		private bool m_IsDeviceBuildRequired;
		#endregion

		/// <summary>
		/// Gets whether the tool's manifest was built from another revision of the device than the current one: the
		/// report shows the last build, not the current configuration. Set by a compare.
		/// </summary>
		public bool IsDeviceBuildRequired
		{
			get { return m_IsDeviceBuildRequired; }
		}

		#region Public Methods
		/// <summary>
		/// Compares the tool's manifest with those of all the controllers the device's redundancy has.
		/// </summary>
		/// <param name="root">Receives a node for each top-level item.</param>
		/// <param name="device">The device holding the manifests.</param>
		/// <param name="fullReport">true: every item; false: only the items that are not equal.</param>
		/// <param name="singleController">true: the controllers' values from Value2 in turn; false: each in its own column (R Value2, S Value3, T Value4).</param>
		/// <returns>false when a manifest is missing.</returns>
		public bool CompareAutoReConfigInfo(CompareResultNode root, IControllerDevice device, bool fullReport, bool singleController)
		{
			return Compare(root, device, Enumerable.Range(0, (int)device.Redundancy).ToArray(), fullReport, singleController);
		}

		/// <summary>
		/// Compares the tool's manifest with one controller's.
		/// </summary>
		/// <param name="channel">0: R, 1: S, 2: T.</param>
		/// <returns>false when a manifest is missing.</returns>
		public bool CompareAutoConfigWithSingleCtrl(CompareResultNode root, IControllerDevice device, int channel, bool fullReport, bool singleController)
		{
			return Compare(root, device, new int[] { channel }, fullReport, singleController);
		}

		/// <summary>
		/// Adds the node that says that no differences were found.
		/// </summary>
		public void AddNoDiffFoundMsgToComparisionResult(CompareResultNode root)
		{
			root.Differences.Add(new CompareResultNode("No differences found", string.Empty, string.Empty, CompareResult.Equal, CompareLevel.Root));
		}
		#endregion

		#region Compare
		private bool Compare(CompareResultNode root, IControllerDevice device, int[] channels, bool fullReport, bool singleController)
		{
			AutoReconfigManifest tool = AutoReconfigManifest.Find(device, "Tool");
			AutoReconfigManifest[] controllers = channels.Select(channel => AutoReconfigManifest.Find(device, s_Sides[channel])).ToArray();
			if (tool == null || controllers.Contains(null))
				return false;
			m_IsDeviceBuildRequired = tool.MajorRevision != device.MajorRevision || tool.MinorRevision != device.MinorRevision;
			int[] columns = singleController ? Enumerable.Range(0, channels.Length).ToArray() : channels;
			root.Differences.AddRange(CompareItems(tool.Items, controllers.Select(manifest => manifest.Items).ToArray(), columns, fullReport, CompareLevel.Root));
			return true;
		}

		/// <summary>
		/// Compares the items of one level, each name once: the tool's items, then those only controllers have.
		/// </summary>
		/// <param name="toolItems">The tool's items.</param>
		/// <param name="controllerItems">Each controller's items.</param>
		/// <param name="columns">The value column of each controller (0: Value2).</param>
		private static CompareResultNodeCollection CompareItems(ManifestItem[] toolItems, ManifestItem[][] controllerItems, int[] columns, bool fullReport, CompareLevel level)
		{
			CompareResultNodeCollection results = new CompareResultNodeCollection();
			foreach (string name in toolItems.Concat(controllerItems.SelectMany(items => items)).Select(item => item.Name).Distinct())
			{
				ManifestItem tool = toolItems.FirstOrDefault(item => item.Name == name);
				ManifestItem[] controllers = controllerItems.Select(items => items.FirstOrDefault(item => item.Name == name)).ToArray();
				CompareResultNode node = CompareItem(name, tool, controllers, columns, fullReport, level);
				if (fullReport || node.Result != CompareResult.Equal)
					results.Add(node);
			}
			return results;
		}

		/// <summary>
		/// Compares an item present on one side at least: MissingData when a side lacks it, Different when a value
		/// or a child item differs, else Equal.
		/// </summary>
		private static CompareResultNode CompareItem(string name, ManifestItem tool, ManifestItem[] controllers, int[] columns, bool fullReport, CompareLevel level)
		{
			ManifestItem[] sides = new ManifestItem[] { tool }.Concat(controllers).ToArray();
			CompareResultNodeCollection children = CompareItems(ItemsOf(tool), controllers.Select(ItemsOf).ToArray(), columns, fullReport, CompareLevel.Child);
			bool differs = children.Any(child => child.Result != CompareResult.Equal) || sides.Where(side => side != null).Select(side => side.Value).Distinct().Count() > 1;
			CompareResult result = sides.Contains(null) ? CompareResult.MissingData : differs ? CompareResult.Different : CompareResult.Equal;
			string[] values = new string[4];
			values[0] = ValueOf(tool);
			for (int i = 0; i < controllers.Length; i++)
				values[columns[i] + 1] = ValueOf(controllers[i]);
			CompareResultNode node = new CompareResultNode(name, values[0], values[1], result, level);
			node.Value3 = values[2];
			node.Value4 = values[3];
			node.Differences.AddRange(children);
			return node;
		}

		private static ManifestItem[] ItemsOf(ManifestItem item)
		{
			return item == null ? new ManifestItem[0] : item.Items;
		}

		/// <summary>The value of an item; empty on a side that lacks it.</summary>
		private static string ValueOf(ManifestItem item)
		{
			return item == null ? string.Empty : item.Value;
		}
		#endregion
	}
}
