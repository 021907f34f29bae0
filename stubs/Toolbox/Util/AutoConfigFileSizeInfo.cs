// Stand-in for the toolbox's auto-configuration download sizes: the files the device file lists for the download,
// with their sizes, as the result nodes of the file-size report.
using System.Globalization;
using System.Linq;
using QuataTro.Automation;
using QuataTro.Config;
using QuataTro.Util.Compare;

namespace QuataTro.Util
{
	/// <summary>
	/// Builds the file-size report of a device's auto-configuration download.
	/// </summary>
	public static class AutoConfigFileSizeInfo
	{
		/// <summary>The description of the last row, which the report shows in bold.</summary>
		private const string TotalRow = "Total Auto Configuration Download Size";

		/// <summary>
		/// The result nodes of the file-size report, sizes in KB (each file's rounded up): a node per item with its
		/// download size (Value3), under it a node per file with its file name (Value1) and size (Value2), and last
		/// the total row. Only the total is a root node: View > Collapsed keeps root nodes open, so it shows the items
		/// without their files.
		/// </summary>
		/// <param name="device">The device whose files are listed.</param>
		public static CompareResultNodeCollection GetFileSizes(IControllerDevice device)
		{
			CompareResultNodeCollection results = new CompareResultNodeCollection();
			AutoConfigFile[] files = ((ConfigObject)device).Descendants().OfType<AutoConfigFile>().ToArray();
			foreach (IGrouping<string, AutoConfigFile> item in files.GroupBy(file => file.Item))
			{
				CompareResultNode itemNode = SizeNode(item.Key, string.Empty, string.Empty, Text(item.Sum(file => Kilobytes(file))), CompareLevel.Child);
				foreach (AutoConfigFile file in item)
					itemNode.Differences.Add(SizeNode(file.Name, file.FileName, Text(Kilobytes(file)), string.Empty, CompareLevel.Child));
				results.Add(itemNode);
			}
			results.Add(SizeNode(TotalRow, string.Empty, string.Empty, Text(files.Sum(file => Kilobytes(file))), CompareLevel.Root));
			return results;
		}

		/// <summary>A row of the report.</summary>
		private static CompareResultNode SizeNode(string description, string fileName, string size, string downloadSize, CompareLevel level)
		{
			CompareResultNode node = new CompareResultNode(description, fileName, size, CompareResult.Equal, level);
			node.Value3 = downloadSize;
			return node;
		}

		private static int Kilobytes(AutoConfigFile file)
		{
			return (file.Size + 1023) / 1024;
		}

		private static string Text(int kilobytes)
		{
			return kilobytes.ToString(CultureInfo.InvariantCulture);
		}
	}
}
