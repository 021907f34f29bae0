using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using GlacialComponents.Controls.GlacialTreeList;
using QuataTro.Automation;
using QuataTro.Config;
using QuataTro.Util;
using QuataTro.Util.Compare;
using Xunit;

namespace QuataTro.UI.Reports.Tests
{
	/// <summary>
	/// The auto-reconfiguration difference report and the file-size report on the Mark VIe sample, opened as the
	/// start opens them and driven through their menus.
	/// </summary>
	public class AutoConfigReportTests : IDisposable
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		private readonly string m_File = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			// File.Delete does not throw for a missing file, so this also holds for tests that
			// never export or never save the sample.
			File.Delete(m_File + ".csv");
			File.Delete(m_File + ".xml");
		}

		#region Helpers
		/// <summary>The Mark VIe sample; with equal manifests, R and S hold copies of the tool's manifest.</summary>
		private IControllerDevice Sample(bool equalManifests)
		{
			XmlDocument document = new XmlDocument();
			document.Load(TestHelpers.PathOf("MarkVIe.xml"));
			if (equalManifests)
			{
				// Each controller manifest is swapped for a deep copy of the tool's. The copy
				// keeps the controller's Side so that it is still found per side, and every
				// compare then comes out equal.
				XmlElement tool = (XmlElement)document.SelectSingleNode("//AutoReconfigManifest[@Side='Tool']");
				foreach (XmlElement controller in document.SelectNodes("//AutoReconfigManifest[@Side!='Tool']"))
				{
					XmlElement copy = (XmlElement)tool.CloneNode(true);
					copy.SetAttribute("Side", controller.GetAttribute("Side"));
					controller.ParentNode.ReplaceChild(copy, controller);
				}
			}
			// The device is loaded from the saved copy, so the edit never touches the shared
			// sample file.
			document.Save(m_File + ".xml");
			return DeviceLoader.Load(m_File + ".xml");
		}

		/// <summary>Opens the difference report as the start does: all controllers, just the differences.</summary>
		private static AutoConfigDiffReportFrameWnd DiffReport(IControllerDevice device)
		{
			AutoReConfigComparisionInfo compareInfo = new AutoReConfigComparisionInfo();
			CompareResultNode results = new CompareResultNode("Compare Results", "ToolBox Config", "R Controller Config", CompareResult.Different, CompareLevel.Root);
			// fullReport false keeps only the differences. singleController false gives each
			// controller its own column: R Value2, S Value3.
			compareInfo.CompareAutoReConfigInfo(results, device, false, false);
			if (results.Differences.Count == 0)
				compareInfo.AddNoDiffFoundMsgToComparisionResult(results);
			AutoConfigDiffReportFrameWnd wnd = new AutoConfigDiffReportFrameWnd(device, (int)device.Redundancy - 1, true);
			wnd.ShowCompare(results.Differences);
			return wnd;
		}

		/// <summary>Every node of the window's tree (with shownOnly, the rows it shows: the children of expanded nodes
		/// only): its texts joined by '|', indented by its depth.</summary>
		private static string[] Rows(Form wnd, bool shownOnly = false)
		{
			GlacialTreeList list = (GlacialTreeList)wnd.Controls.Find("m_GLTreeList", true).Single();
			// ShownNodes is private, so reflection is the only way to reach the rows the tree
			// actually shows.
			IEnumerable<GTLTreeNode> nodes = shownOnly ? (IEnumerable<GTLTreeNode>)typeof(GlacialTreeList).GetMethod("ShownNodes", Private).Invoke(list, null) : Nodes(list.Nodes);
			// Depth becomes leading spaces, e.g. " Firmware|..." for a child row; the Trim and
			// StartsWith(" ") checks below rely on this.
			return nodes.Select(node => new string(' ', node.GetNodeDepth()) + string.Join("|", node.SubItems.Select(item => item.Text))).ToArray();
		}

		private static IEnumerable<GTLTreeNode> Nodes(IEnumerable<GTLTreeNode> nodes)
		{
			return nodes.SelectMany(node => new[] { node }.Concat(Nodes(node.Nodes)));
		}

		/// <summary>The menu item with a text (without its '&amp;'), its state updated as when its menu opens.</summary>
		private static MenuItem Item(Form wnd, string text)
		{
			// Declared first so the lambda can call itself for the nested menus.
			Func<Menu, IEnumerable<MenuItem>> items = null;
			items = menu => menu.MenuItems.Cast<MenuItem>().SelectMany(item => new[] { item }.Concat(items(item)));
			MenuItem found = items(wnd.Menu).Single(item => item.Text.Replace("&", "") == text);
			// Popping up the parent menu refreshes Checked and Enabled as opening it would. Single
			// throws when the text is missing or not unique.
			typeof(MenuItem).GetMethod("OnPopup", Private).Invoke(found.Parent, new object[] { EventArgs.Empty });
			return found;
		}

		private static void Click(Form wnd, string text)
		{
			Item(wnd, text).PerformClick();
		}

		/// <summary>Exports a window's report with its private CSV writer (File > Export to CSV asks for the file) and reads it back, after the version and file name lines.</summary>
		private string[] Export(Form wnd, string writer)
		{
			wnd.GetType().GetMethod(writer, Private).Invoke(wnd, new object[] { m_File + ".csv" });
			// The first two lines hold the version and the file name, not report rows.
			return File.ReadAllLines(m_File + ".csv").Skip(2).ToArray();
		}
		#endregion

		[Fact]
		public void DifferenceReportShowsAndExportsTheSampleDifferences()
		{
			using (AutoConfigDiffReportFrameWnd wnd = DiffReport(Sample(false)))
			{
				Assert.Equal("Comparing 'Tool' against 'R Controller,S Controller'.", wnd.Text);
				// Columns run Tool, R, S. PDOAH1B_1 has no S value, so its last column is empty.
				Assert.Equal(new[]
				{
					"PAICH1A_1|||", " Configuration CRC|0x5A31C0DE|0x5A31C0DD|0x5A31C0DE",
					"PSCAH1A_1|||", " Firmware|V04.05.00A|V04.05.00A|V04.04.02A",
					"PDOAH1B_1|||", " Parameter CRC|0x0000BEEF|0x0000BEEF|",
				}, Rows(wnd));
				Assert.Equal(new[]
				{
					"Item,Tool,R Controller,S Controller,",
					"PAICH1A_1", "Configuration CRC,0x5A31C0DE,0x5A31C0DD,0x5A31C0DE,",
					"PSCAH1A_1", "Firmware,V04.05.00A,V04.05.00A,V04.04.02A,",
					"PDOAH1B_1", "Parameter CRC,0x0000BEEF,0x0000BEEF,,",
				}, Export(wnd, "SaveRptToCSV"));
			}
		}

		/// <summary>
		/// Just Difference leaves out the equal items; an item a controller lacks is a difference with an empty value;
		/// a single controller's compare shows its own differences only, in the one controller column.
		/// </summary>
		[Fact]
		public void CompareShowsEqualDifferentAndMissingItemsForAllOrOneController()
		{
			using (AutoConfigDiffReportFrameWnd wnd = DiffReport(Sample(false)))
			{
				Click(wnd, "Full");
				// Full also brings in the equal items, 14 rows in all.
				Assert.Equal(14, Rows(wnd).Length);
				Assert.Contains(" Firmware|V04.06.01C|V04.06.01C|V04.06.01C", Rows(wnd));
				// S-ACFG compares S alone, so its values move into the one controller column and
				// R's PAICH1A_1 difference drops out.
				Click(wnd, "S-ACFG");
				Assert.Equal(new[] { "PSCAH1A_1||", " Firmware|V04.05.00A|V04.04.02A", "PDOAH1B_1||", " Parameter CRC|0x0000BEEF|" }, Rows(wnd));
				Click(wnd, "Full");
				Click(wnd, "Just Difference");
				// Just Difference unchecks Full but keeps the S-ACFG choice.
				Assert.False(Item(wnd, "Full").Checked);
				Assert.True(Item(wnd, "Just Difference").Checked && Item(wnd, "S-ACFG").Checked);
				Click(wnd, "R-ACFG");
				Assert.Equal(new[] { "PAICH1A_1||", " Configuration CRC|0x5A31C0DE|0x5A31C0DD" }, Rows(wnd));
				Assert.Equal("Compare Results: Tool, R Controller", wnd.Text);
			}
			using (AutoConfigDiffReportFrameWnd wnd = DiffReport(Sample(true)))
			{
				// All finds nothing to show, so a modal box with the report title opens. The tree
				// is then left with the single no-differences row.
				Assert.Equal(ReportComponentUIResources.AutoReconfigDiffReportTitle, TestHelpers.AnswerModalForm(() => Click(wnd, "All")));
				Assert.Equal(new[] { "No differences found|||" }, Rows(wnd));
			}
		}

		[Fact]
		public void FileSizeReportShowsAndExportsTheSampleFiles()
		{
			IControllerDevice device = Sample(false);
			using (AutoConfigConfigReportFrameWnd wnd = new AutoConfigConfigReportFrameWnd((IMarkVIeDevice)device))
			{
				wnd.ShowReport(AutoConfigFileSizeInfo.GetFileSizes(device));
				// Sizes are in KB, each file rounded up. An item row holds the sum of its files,
				// and the total row is 4+19+9+8 = 40.
				string[] rows =
				{
					"Controller|||4", " Manifest|acfg_manifest.xml|4|",
					"PAICH1A_1|||19", " Configuration|PAICH1A_1.cfg|14|", " Parameters|PAICH1A_1.prm|5|",
					"PSCAH1A_1|||9", " Configuration|PSCAH1A_1.cfg|9|",
					"PDOAH1B_1|||8", " Configuration|PDOAH1B_1.cfg|6|", " Parameters|PDOAH1B_1.prm|2|",
					"Total Auto Configuration Download Size|||40",
				};
				Assert.Equal(rows, Rows(wnd));
				// The export writes rows without their indentation, with '|' becoming ','.
				Assert.Equal(new[] { "Item,Files,Size (kb),Download Size (kb)" }.Concat(rows.Select(row => row.Trim().Replace('|', ','))), Export(wnd, "ExportToCSV"));
				Click(wnd, "Collapsed");
				// Collapsed hides the file rows and leaves the item and total rows.
				Assert.Equal(rows.Where(row => !row.StartsWith(" ")), Rows(wnd, true));
				Click(wnd, "Expanded");
				Assert.Equal(rows, Rows(wnd, true));
			}
		}

		/// <summary>A text with a comma stays one field of its row in the exported file.</summary>
		[Fact]
		public void FileSizeReportExportsATextWithACommaAsOneField()
		{
			IControllerDevice device = Sample(false);
			CompareResultNodeCollection results = AutoConfigFileSizeInfo.GetFileSizes(device);
			// Index 1 is the PAICH1A_1 item, since the Controller item comes first.
			results[1].Differences.Add(new CompareResultNode("Parameters, tuned", "PAICH1A_1.tun", "1", CompareResult.Equal, CompareLevel.Child));
			using (AutoConfigConfigReportFrameWnd wnd = new AutoConfigConfigReportFrameWnd((IMarkVIeDevice)device))
			{
				wnd.ShowReport(results);
				// Only the field holding the comma is quoted.
				Assert.Contains("\"Parameters, tuned\",PAICH1A_1.tun,1,", Export(wnd, "ExportToCSV"));
			}
		}
	}
}
