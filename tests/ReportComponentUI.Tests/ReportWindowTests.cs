/*
 * Opens reports in ReportFrameWnd through Wnd, a subclass that exposes its protected report, grid,
 * status bar, find dialog and menu. The tests check CSV open and save, column changes and drags,
 * filters, find, zoom, settings kept between runs, printing, the web report, help and the IReport
 * interface. Most tests open a CSV that Csv writes into a per-instance temp directory; device
 * reports are built from a query file on a controller frame from the test helpers. Private
 * handlers are called by reflection, and modal boxes are answered through
 * TestHelpers.AnswerModalForm, whose returned string the tests compare with the expected caption
 * or message. Dispose removes the directory and the Wnd form-state key, so each test starts from
 * default window settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.UI.Sys;
using QuataTro.Util;
using QuataTro.Util.Printing;
using Xunit;

namespace QuataTro.UI.Reports.Tests
{
	/// <summary>
	/// The report window's jobs, run through ReportFrameWnd, Report and ReportViewerControl as the program joins
	/// them. A message box the code shows (an error, a not-found notice) is answered by the test.
	/// </summary>
	public class ReportWindowTests : IDisposable
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		private const string ProductKey = @"Software\QuataTro\ToolboxST\";
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own directory.
		/// </summary>
		private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "ReportWindowTests" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// The report window, with the protected members a test reads.
		/// </summary>
		private class Wnd : ReportFrameWnd
		{
			public Wnd()
			{
			}

			public Wnd(IDevice device, Form form) : base(device, form)
			{
			}

			public Report Table
			{
				get { return XReport; }
			}

			public RDataGrid Grid
			{
				get { return Viewer.GetDataGrid; }
			}

			public string Status(int nPanel)
			{
				return ReportStatusBar.Panels[nPanel].Text;
			}

			public FindDialog Find
			{
				get { return GetFindDlg; }
			}

			public MenuItem Item(string sText)
			{
				// Needs exactly one item in the whole menu tree with this text, ampersand
				// included.
				return Items(GetMainMenu.MenuItems).Single(item => item.Text == sText);
			}

			private static IEnumerable<MenuItem> Items(Menu.MenuItemCollection items)
			{
				// Flattens depth-first, each item before its submenu items.
				return items.Cast<MenuItem>().SelectMany(item => new[] { item }.Concat(Items(item.MenuItems)));
			}

			public void ClickToolbar(string sTag)
			{
				ToolBar toolbar = TestHelpers.Descendants(this).OfType<ToolBar>().Single();
				ToolBarButton button = toolbar.Buttons.Cast<ToolBarButton>().Single(b => sTag.Equals(b.Tag));
				// Calls ToolBar.OnButtonClick as a click would, choosing the button by its Tag.
				typeof(ToolBar).GetMethod("OnButtonClick", Private).Invoke(toolbar, new object[] { new ToolBarButtonClickEventArgs(button) });
			}
		}

		/// <summary>
		/// The print dialog of File > Print, with its footer.
		/// </summary>
		private class PrintDialog : ReportPrintDialog
		{
			public PrintDialog(ReportFrameWnd wnd) : base(wnd, null, wnd.ReportName)
			{
			}

			public PrintStandardFooter Footer
			{
				get { return m_Footer; }
			}
		}

		public void Dispose()
		{
			if (Directory.Exists(m_Dir))
				Directory.Delete(m_Dir, true);
			// false: no throw when the key was never written.
			Registry.CurrentUser.DeleteSubKeyTree(ProductKey + @"FormState\Wnd", false);
		}

		#region Helpers
		/// <summary>
		/// Writes a CSV report as Report.SaveAsCSV does: the version and title, the headings, the rows.
		/// </summary>
		private string Csv(string sTitle, params string[] lines)
		{
			Directory.CreateDirectory(m_Dir);
			string sFile = Path.Combine(m_Dir, Guid.NewGuid().ToString("N") + ".csv");
			string sSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			// Commas become the culture's list separator, so cell texts must not contain commas.
			File.WriteAllLines(sFile, new[] { "#(V04.06.05C) " + sTitle }.Concat(lines.Select(line => line.Replace(",", sSeparator))));
			return sFile;
		}

		private string Pumps(int nRows)
		{
			string[] states = { "Running", "Stopped", "Running hot" };
			// Row n gets entry number n in five digits, name P-(100+n) and a state cycling every
			// three rows: row 3 is "00003,P-103,Running hot", row 4 is Running again.
			return Csv("Pump List", new[] { "Entry No,Name,State" }.Concat(Enumerable.Range(1, nRows).Select(n => string.Format("{0:D5},P-{1},{2}", n, 100 + n, states[(n - 1) % 3]))).ToArray());
		}

		private static Wnd Open(string sFile)
		{
			Wnd wnd = new Wnd();
			Assert.True(wnd.LoadCSVFile(sFile));
			return wnd;
		}

		private static string[] Headings(ReportFrameWnd wnd)
		{
			Report report = wnd.GetEmbeddedReport();
			// Visible headings only, in view order.
			return Enumerable.Range(0, report.ViewColumnCount).Select(i => report.ViewColumnProperties(i)).Where(column => !column.Hidden).Select(column => column.Heading).ToArray();
		}

		private static string[] Column(ReportFrameWnd wnd, string sHeading)
		{
			Report report = wnd.GetEmbeddedReport();
			// The view column name is the heading without spaces ("Entry No" becomes "EntryNo");
			// rows follow the view's order and filter.
			return Enumerable.Range(0, report.ViewRowCount).Select(i => (string)report.ReportDefaultView[i][sHeading.Replace(" ", "")]).ToArray();
		}

		private static Wnd DeviceReport(ControllerFrameWnd frame, string sQueryName)
		{
			string sQuery = File.ReadAllText(TestHelpers.PathOf("IoListQuery.xml"));
			Wnd wnd = new Wnd(frame.Device, frame);
			// Renaming the query makes the report's settings load and save under sQueryName; null
			// means no report was built.
			Assert.NotNull(wnd.CreateReportFromXML((IControllerDoc)frame.ComponentDoc, frame, sQuery.Replace("Name=\"IO Report\"", "Name=\"" + sQueryName + "\"")));
			return wnd;
		}
		#endregion

		#region Open and save
		[Fact]
		public void ACsvGivenToTheWindowOpensWithoutTheOpenDialog()
		{
			using (Wnd wnd = Open(Pumps(3)))
			{
				Assert.Equal("Pump List", wnd.Text);
				Assert.Equal("V04.06.05C", wnd.ReportVersion);
				Assert.Equal(new[] { "Entry No", "Name", "State" }, Headings(wnd));
				Assert.Equal(3, ((DataTable)wnd.Grid.DataSource).Rows.Count);
				// Grid column 1 holds the first heading, so [1, 2] is the second row's Name.
				Assert.Equal("P-102", wnd.Grid[1, 2]);
				Assert.Equal("Line 1 of 3", wnd.Status(0));
			}
		}

		[Fact]
		public void ASavedReportOpensWithTheSameTitleHeadingsAndRows()
		{
			string sCopy = Path.Combine(m_Dir, "copy.csv");
			using (Wnd wnd = Open(Pumps(3)))
			using (Wnd reopened = new Wnd())
			{
				Assert.True(wnd.SaveAsCSV(sCopy));
				Assert.True(reopened.LoadCSVFile(sCopy));
				Assert.Equal(wnd.Text, reopened.Text);
				Assert.Equal(Headings(wnd), Headings(reopened));
				foreach (string sHeading in Headings(wnd))
					Assert.Equal(Column(wnd, sHeading), Column(reopened, sHeading));
			}
		}

		[Theory]
		[InlineData("Entry No,Name", "00001,P-101", "00002,P-102,Running")]
		[InlineData("Entry No,Name,EntryNo", "00001,P-101,1")]
		public void ACsvWithTooManyValuesOnALineOrDuplicateHeadingsIsRefused(params string[] lines)
		{
			using (Wnd wnd = Open(Pumps(3)))
			{
				string sBad = Csv("Bad", lines);
				// The refused file leaves the open report, its title and its rows as they were.
				Assert.Equal(ReportComponentUIResources.FileOpenError, TestHelpers.AnswerModalForm(() => Assert.False(wnd.LoadCSVFile(sBad))));
				Assert.Equal("Pump List", wnd.Text);
				Assert.Equal(3, wnd.RowCount);
			}
		}
		#endregion

		#region Columns
		[Fact]
		public void ChangeColumnsHidesAndOrdersTheGridsColumnsButKeepsARequiredOne()
		{
			using (Wnd wnd = Open(Pumps(3)))
			{
				wnd.Show();
				Report report = wnd.Table;
				// A required column must not be removable in the dialog.
				report.ColumnProperties(report.GetColIndex("Entry No")).Required = true;
				string sRefused = null;
				// In the dialog, the last list box holds the shown columns; click selects one item
				// and presses a button. State goes out, Name moves above Entry No, and removing
				// Entry No raises a message, answered by the nested call, before OK.
				TestHelpers.AnswerModalForm(() => wnd.Item("&Change Columns...").PerformClick(), dialog =>
				{
					ListBox selected = dialog.Controls.OfType<ListBox>().Last();
					Action<string, string> click = (sItem, sButton) =>
					{
						selected.SelectedItems.Clear();
						selected.SelectedItems.Add(selected.Items.Cast<object>().Single(item => item.ToString() == sItem));
						dialog.Controls.OfType<Button>().Single(button => button.Text == sButton).PerformClick();
					};
					click("State", "<");
					click("Name", "Up");
					sRefused = TestHelpers.AnswerModalForm(() => click("Entry No", "<"));
					dialog.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
				});

				Assert.Equal(string.Format(ReportComponentUIResources.ColumnSelectionDialogCaption, report.ReportName), sRefused);
				Assert.Equal(new[] { "Name", "Entry No" }, Headings(wnd));
				Assert.Equal(new[] { "P-101", "00001" }, new[] { wnd.Grid[0, 1], wnd.Grid[0, 2] });
			}
		}

		[Fact]
		public void DroppingAHeaderOnAnotherMovesItsColumnThere()
		{
			using (Wnd wnd = Open(Pumps(3)))
			{
				wnd.Show();
				// the toolbar fills its panel: while they resized each other the drag's closing DoEvents never ended
				ToolBar toolbar = TestHelpers.Descendants(wnd).OfType<ToolBar>().Single();
				Assert.Equal(toolbar.Parent.Height, toolbar.Height);
				RDataGrid grid = wnd.Grid;
				Rectangle entryNo = grid.GetCellBounds(0, 1);
				Point header = grid.PointToScreen(new Point(entryNo.X + 5, entryNo.Y - 5));
				// The drop carries 3, State's grid column, and lands just above Entry No's first
				// cell, in its header; State then takes Entry No's place.
				DragEventArgs drop = new DragEventArgs(new DataObject(3), 0, header.X, header.Y, DragDropEffects.Copy, DragDropEffects.Copy);
				typeof(RDataGrid).GetMethod("OnDragDrop", Private).Invoke(grid, new object[] { drop });

				Assert.Equal(new[] { "State", "Entry No", "Name" }, Headings(wnd));
				Assert.Equal("Running", grid[0, 1]);
			}
		}

		[Fact]
		public void ADragFromElsewhereThatCrossesTheHeadersAndLeavesChangesNothing()
		{
			using (Wnd wnd = Open(Pumps(3)))
			{
				wnd.Show();
				RDataGrid grid = wnd.Grid;
				Rectangle name = grid.GetCellBounds(0, 2);
				Point header = grid.PointToScreen(new Point(name.X + 5, name.Y - 5));
				// Text dragged in from outside must get DragDropEffects.None over a header, and
				// leaving must keep the column order.
				DragEventArgs drag = new DragEventArgs(new DataObject("P-200"), 0, header.X, header.Y, DragDropEffects.Copy, DragDropEffects.Copy);
				foreach (string sHandler in new[] { "OnDragEnter", "OnDragOver" })
					typeof(RDataGrid).GetMethod(sHandler, Private).Invoke(grid, new object[] { drag });
				Assert.Equal(DragDropEffects.None, drag.Effect);
				typeof(RDataGrid).GetMethod("OnDragLeave", Private).Invoke(grid, new object[] { EventArgs.Empty });

				Assert.Equal(new[] { "Entry No", "Name", "State" }, Headings(wnd));
			}
		}
		#endregion

		#region Filter
		[Fact]
		public void FilterViewHidesTheRowsThatFilterTableDeletes()
		{
			using (Wnd wnd = Open(Pumps(3)))
			{
				Report report = wnd.Table;
				// FilterView only hides rows: the table keeps 3 rows and the view shows the 2
				// Running ones.
				Assert.True(report.FilterView("State LIKE 'Running*'"));
				Assert.Equal(new[] { 3, 2 }, new[] { report.RowCount, report.ViewRowCount });
				Assert.True(report.FilterView(""));
				Assert.Equal(3, report.ViewRowCount);

				// A malformed expression fails in both; only FilterView shows the FilterError box,
				// and neither changes any rows.
				Assert.False(report.FilterTable("State = = 'Running'"));
				Assert.Equal(ReportComponentUIResources.FilterError, TestHelpers.AnswerModalForm(() => Assert.False(report.FilterView("State = = 'Running'"))));
				Assert.Equal(new[] { 3, 3 }, new[] { report.RowCount, report.ViewRowCount });

				Assert.True(report.FilterTable("State = 'Running hot'"));
				Assert.Equal(1, report.RowCount);
				// FilterTable deletes rows and renumbers the rest: P-103 is left with entry number
				// 00001.
				Assert.Equal("00001", report.GetValue(0, "Entry No"));
				Assert.Equal("P-103", report.GetValue(0, "Name"));
			}
		}

		[Fact]
		public void FilterTableAgainDeletesFromTheRowsTheFirstOneKept()
		{
			using (Wnd wnd = Open(Pumps(6)))
			{
				Report report = wnd.Table;
				// Of six rows, 1 and 4 are Running and 3 and 6 Running hot; the first filter keeps
				// four rows and the second keeps P-103 and P-106, renumbered 00001 and 00002.
				Assert.True(report.FilterTable("State LIKE 'Running*'"));
				Assert.True(report.FilterTable("State = 'Running hot'"));
				Assert.Equal(new[] { 2, 2 }, new[] { report.RowCount, report.ViewRowCount });
				Assert.Equal(new[] { "P-103", "P-106" }, new[] { report.GetValue(0, "Name"), report.GetValue(1, "Name") });
				Assert.Equal("00002", report.GetValue(1, "Entry No"));
			}
		}
		#endregion

		#region Find and zoom
		[Fact]
		public void FindGoesDownAndUpWithMatchCaseAndWholeWordAndSaysWhenNothingIsFound()
		{
			using (Wnd wnd = Open(Pumps(3)))
			{
				wnd.Show();
				wnd.Item("&Find...").PerformClick();
				FindDialog find = wnd.Find;
				Func<string, bool, bool, bool, int> next = (sText, bDown, bMatchCase, bWholeWord) =>
				{
					find.FindText = sText;
					find.FindDown = bDown;
					find.MatchCase = bMatchCase;
					find.MatchWholeWord = bWholeWord;
					// Returns the grid's current row after the search.
					find.PerformNext();
					return wnd.Grid.CurrentCell.RowNumber;
				};

				// Rows are 0 Running, 1 Stopped, 2 Running hot; each search moves on from the
				// current row. The failed searches show a box titled with the window text and
				// leave the current row, so the last "Run" goes down from row 0 to row 2.
				Assert.Equal(1, next("Stopped", true, false, false));
				Assert.Equal(2, next("running", true, false, false));
				Assert.Equal(0, next("Running", false, true, true));
				Assert.Equal(wnd.Text, TestHelpers.AnswerModalForm(() => next("running", true, true, false)));
				Assert.Equal(wnd.Text, TestHelpers.AnswerModalForm(() => next("Run", true, false, true)));
				Assert.Equal(2, next("Run", true, false, false));
				find.Close();
			}
		}

		[Fact]
		public void ZoomSetsEachLevelFromTheMenuAndStepsWithTheToolbar()
		{
			using (Wnd wnd = Open(Pumps(3)))
			{
				float rFontSize = wnd.Grid.Font.Size;
				foreach (int nZoom in new[] { 400, 200, 150, 100, 90, 75, 50 })
				{
					wnd.Item(nZoom + "%").PerformClick();
					Assert.Equal(nZoom, wnd.ZoomValue);
					Assert.Equal("Zoom: " + nZoom + "%", wnd.Status(2));
					// The font scales with the level from the size at 100%; a 10 pt font is 15 pt
					// at 150%.
					Assert.Equal(rFontSize * nZoom / 100, wnd.Grid.Font.Size, 3);
				}
				// 50% is the lowest level: ZoomIn from 50 goes to 75, and two ZoomOuts from 75
				// stop at 50.
				Assert.True(wnd.IsZoomMin);
				wnd.ClickToolbar("ZoomIn");
				Assert.Equal(75, wnd.ZoomValue);
				wnd.ClickToolbar("ZoomOut");
				wnd.ClickToolbar("ZoomOut");
				Assert.Equal(50, wnd.ZoomValue);
			}
		}
		#endregion

		#region Settings
		[Fact]
		public void ToolbarStatusBarAndPlacementComeBackOnTheNextRun()
		{
			// Closing saves the bounds and the bars' visibility, and a new Wnd reads them back;
			// turning the bars on again and closing saves that in turn.
			Rectangle bounds = new Rectangle(30, 40, 700, 500);
			using (Wnd wnd = Open(Pumps(3)))
			{
				wnd.Show();
				wnd.Bounds = bounds;
				wnd.ToolBarVisible = wnd.StatusBarVisible = true;
				wnd.Item("Toolbar").PerformClick();
				wnd.Item("Status Bar").PerformClick();
				Assert.False(wnd.ToolBarVisible || wnd.StatusBarVisible);
				wnd.Close();
			}
			using (Wnd wnd = new Wnd())
			{
				Assert.False(wnd.ToolBarVisible || wnd.StatusBarVisible || wnd.Item("Toolbar").Checked);
				Assert.Equal(bounds, wnd.Bounds);
				wnd.ToolBarVisible = wnd.StatusBarVisible = true;
				wnd.Show();
				wnd.Close();
			}
			using (Wnd wnd = new Wnd())
				Assert.True(wnd.ToolBarVisible && wnd.StatusBarVisible);
		}

		[Fact]
		public void ADeviceReportComesBackWithItsColumnsFilterAndZoom()
		{
			string sName = "Test" + Guid.NewGuid().ToString("N");
			// Settings saved under the name the renamed query uses, so DeviceReport applies them;
			// Locator is only selectable, not shown.
			IndividualReportSettings saved = new IndividualReportSettings(sName);
			saved.SelectableSetting = "Locator,Group Name";
			saved.ViewableSetting = "Entry No,Point Name,Module Name";
			saved.Save(true);
			try
			{
				using (ControllerFrameWnd frame = TestHelpers.Frame())
				{
					using (Wnd wnd = DeviceReport(frame, sName))
					{
						Assert.Equal(new[] { "Entry No", "Point Name", "Module Name", "BarCode" }, Headings(wnd).Take(4));
						Assert.DoesNotContain("Locator", Headings(wnd));
						Assert.Equal("Line 1 of 9", wnd.Status(0));
						// what Report > Apply Filter does with the editor's expression
						Assert.True(wnd.FilterView("ModuleName = 'PSCAH1A_1'"));
						wnd.Table.ReportSettings.FilterSetting = "ModuleName = 'PSCAH1A_1'";
						wnd.Item("150%").PerformClick();
						wnd.Show();
						wnd.Close();
					}
					using (Wnd wnd = DeviceReport(frame, sName))
					{
						Assert.Equal(new[] { "Entry No", "Point Name", "Module Name", "BarCode" }, Headings(wnd).Take(4));
						Assert.Equal(150, wnd.ZoomValue);
						Assert.Equal("Line 1 of 3", wnd.Status(0));
						Assert.EndsWith("(" + ReportComponentUIResources.FilteredLabel + ")", wnd.Text);

						wnd.Item("&Remove Filter").PerformClick();
						Assert.Equal("Line 1 of 9", wnd.Status(0));
						// Removing the filter restores all 9 lines and the plain title.
						Assert.Equal(wnd.Title, wnd.Text);
					}
				}
			}
			finally
			{
				// Removes the saved settings even when an assert fails.
				Registry.CurrentUser.DeleteSubKeyTree(ProductKey + @"Reports\" + sName, false);
			}
		}
		#endregion

		#region Print, web report, help
		[Fact]
		public void AReportLongerThanAPagePrintsOnSeveralPagesEachWithItsHeadingsAndFooter()
		{
			using (Wnd wnd = Open(Pumps(80)))
			using (PrintDialog dialog = new PrintDialog(wnd))
			{
				// as File > Print does, the pages printed in preview
				typeof(ReportFrameWnd).GetField("m_ReportPrintDialog", Private).SetValue(wnd, dialog);
				dialog.InitPrintout(wnd);
				PrintDocument document = (PrintDocument)typeof(PrintGenericDialogEx).GetField("m_Printout", Private).GetValue(dialog);
				PreviewPrintController preview = new PreviewPrintController();
				document.PrintController = preview;
				PrintManager manager = null;
				// m_Manager is read at the first page, once BeginPrint has built it.
				document.PrintPage += delegate { manager = (PrintManager)typeof(PrintGenericDialogEx).GetField("m_Manager", Private).GetValue(dialog); };
				int nFooters = 0;
				dialog.Footer.UpdateFooterContent += delegate { nFooters++; };
				document.Print();

				List<PrintPage> pages = manager.Sections[0].Pages;
				Assert.True(pages.Count > 1);
				Assert.Equal(pages.Count, preview.GetPreviewPageInfo().Length);
				Assert.Equal(pages.Count, nFooters);
				// Each page holds one part of the table.
				Assert.All(pages, page => Assert.Single(page.Panels.OfType<PrintHelperComplexTablePage>()));
			}
		}

		/// <summary>The jobs CUPS has had, done or not.</summary>
		private static int PrinterJobs()
		{
			using (Process lpstat = Process.Start(new ProcessStartInfo("lpstat", "-W all -o") { UseShellExecute = false, RedirectStandardOutput = true }))
			{
				// One non-empty output line per job, finished or not.
				int nJobs = lpstat.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
				lpstat.WaitForExit();
				return nJobs;
			}
		}

		[Fact]
		public void PrintAfterAPreviewSendsTheReportToThePrinter()
		{
			using (Wnd wnd = Open(Pumps(3)))
			using (ReportPrintDialog dialog = new ReportPrintDialog(wnd, null, wnd.ReportName))
			using (Timer timer = new Timer())
			{
				// as File > Print does: Preview, the preview closed, then Print
				typeof(ReportFrameWnd).GetField("m_ReportPrintDialog", Private).SetValue(wnd, dialog);
				dialog.InitPrintout(wnd);
				int nPrinted = 0;
				((PrintDocument)typeof(PrintGenericDialogEx).GetField("m_Printout", Private).GetValue(dialog)).EndPrint += delegate { nPrinted++; };
				timer.Interval = 10;
				timer.Tick += delegate
				{
					// closed once it has drawn its pages
					PrintPreviewDialog preview = Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault();
					// Closing the preview only after its print ended lets the modal preview return
					// with all pages drawn.
					if (preview != null && nPrinted == 1)
						preview.Close();
				};
				timer.Start();
				int nJobs = PrinterJobs();
				typeof(PrintGenericDialogEx).GetMethod("m_PreviewButton_Click", Private).Invoke(dialog, new object[] { null, EventArgs.Empty });
				Assert.Equal(1, nPrinted);
				typeof(PrintGenericDialogEx).GetMethod("m_OKButton_Click", Private).Invoke(dialog, new object[] { null, EventArgs.Empty });
				Assert.Equal(2, nPrinted);
				// The OK print adds exactly one job to the printer's list.
				Assert.Equal(nJobs + 1, PrinterJobs());
			}
		}

		[Fact]
		public void TheWebReportShowsTheReportAsAPageThatCanBeSaved()
		{
			using (Wnd wnd = Open(Pumps(3)))
			{
				wnd.Item("&Web Report").PerformClick();
				using (ReportWebViewer viewer = Application.OpenForms.OfType<ReportWebViewer>().Single())
				{
					// The page is the file the browser control loaded; the saved copy must match
					// it exactly.
					string sPage = File.ReadAllText(((AxSHDocVw.AxWebBrowser)typeof(ReportWebViewer).GetField("webBrowser", Private).GetValue(viewer)).LocationName);
					Assert.Contains("Pump List", sPage);
					Assert.Contains(">State</TH>", sPage);
					Assert.Contains(">P-102</TD>", sPage);

					string sSaved = Path.Combine(m_Dir, "pumps.html");
					((SaveFileDialog)typeof(ReportWebViewer).GetField("SaveWebReportDialog", Private).GetValue(viewer)).FileName = sSaved;
					Assert.True((bool)typeof(ReportWebViewer).GetMethod("saveReportFile", Private).Invoke(viewer, null));
					Assert.Equal(sPage, File.ReadAllText(sSaved));
				}
			}
		}

		[Fact]
		public void TheWebReportKeepsTextOutsideLatin1()
		{
			// Cyrillic title and cells must reach the page as they are.
			using (Wnd wnd = Open(Csv("Насосы", "Entry No,Name,State", "00001,Насос-1,Работает")))
			{
				wnd.Item("&Web Report").PerformClick();
				using (ReportWebViewer viewer = Application.OpenForms.OfType<ReportWebViewer>().Single())
				{
					string sPage = File.ReadAllText(((AxSHDocVw.AxWebBrowser)typeof(ReportWebViewer).GetField("webBrowser", Private).GetValue(viewer)).LocationName);
					Assert.Contains("<TITLE>Насосы", sPage);
					Assert.Contains(">Насос-1</TD>", sPage);
					Assert.Contains(">Работает</TD>", sPage);
				}
			}
		}

		[Fact]
		public void HelpHandsTheDevicesHelpFileToTheHelpProviderAndReturns()
		{
			using (ControllerFrameWnd frame = TestHelpers.Frame())
			using (Wnd wnd = new Wnd(frame.Device, frame))
			{
				HelpProvider help = (HelpProvider)typeof(ReportFrameWnd).GetField("helpProvider", Private).GetValue(wnd);
				// The help file path is built from the install folder and the device's version
				// folder.
				Assert.Equal(Path.Combine(InstallInfo.ToolboxST, "V04.06.05C", "MarkVIe_Editor.chm"), help.HelpNamespace);
				Assert.Equal("Reports.htm", help.GetHelpKeyword(wnd));
				Assert.Equal(HelpNavigator.Topic, help.GetHelpNavigator(wnd));
				// The Help command must return for the test to finish.
				wnd.Item("&Help").PerformClick();
			}
		}

		[Fact]
		public void AWindowGivenOnlyItsControllerFormTakesTheDeviceAndHelpFromIt()
		{
			using (ControllerFrameWnd frame = TestHelpers.Frame())
			using (ReportFrameWnd wnd = new ReportFrameWnd(frame))
			{
				// The form-only constructor takes the device from the controller form.
				Assert.Same(frame.Device, wnd.ReportAssociatedDevice);
				HelpProvider help = (HelpProvider)typeof(ReportFrameWnd).GetField("helpProvider", Private).GetValue(wnd);
				Assert.Equal(Path.Combine(InstallInfo.ToolboxST, "V04.06.05C", "MarkVIe_Editor.chm"), help.HelpNamespace);
			}
		}
		#endregion

		#region IReport and versions
		[Fact]
		public void AReportBuiltThroughIReportShowsItsValuesColoursAndImages()
		{
			using (Wnd wnd = new Wnd())
			{
				IReport report = wnd.CreateBlankReport(null);
				report.ReportName = "Pumps";
				report.AddColumn("Entry No", "", true, true);
				report.AddColumn("Name");
				report.AddColumn("Check");
				// Each row array has one more value than there are added columns, with the first
				// left empty.
				Assert.True(report.AddRow(new[] { "", "00001", "P-101", "" }));
				Assert.True(report.AddRow(new[] { "", "00002", "P-102", "" }, Color.Red));
				report.SetValue(0, "Name", "P-100");
				Assert.True(report.SetCellColor(0, "Name", Color.Yellow));
				Assert.True(report.SetCellForeColor(0, "Name", Color.Blue));
				Assert.True(report.SelectCellImg(1, "Check", ReportDefaultSymbols.Pass));
				Assert.True(report.InitializeUserGeneratedReport());
				Assert.Equal("Line 1 of 2", wnd.Status(0));

				Assert.Equal("Pumps", wnd.Text);
				Assert.Equal("P-100", report.GetValue(0, "Name"));
				Assert.Equal("P-100", wnd.Grid[0, 2]);
				Assert.Equal(new[] { Color.Yellow, Color.Red }, new[] { report.GetCellColor(0, "Name"), report.GetCellColor(1, "Name") });
				Assert.Equal(new[] { Color.Blue, Color.Empty }, new[] { report.GetCellForeColor(0, "Name"), report.GetCellForeColor(1, "Name") });
				// With P-100 hidden, view row 0 is P-102, whose fore colour is empty: colours
				// follow rows, not view positions.
				Assert.True(report.FilterView("Name <> 'P-100'"));
				Assert.Equal(Color.Empty, wnd.Table.GetCellForeColor(0, "Name"));
				Assert.Equal((int)ReportDefaultSymbols.Pass, report.GetSelectedCellImgIndex(1, "Check"));
			}
		}

		[Fact]
		public void ARowAddedAfterFilterTableHasItsOwnColours()
		{
			using (Wnd wnd = new Wnd())
			{
				IReport report = wnd.CreateBlankReport(null);
				report.AddColumn("Entry No", "", true, true);
				report.AddColumn("Name");
				foreach (string sName in new[] { "P-101", "P-102", "P-103" })
					Assert.True(report.AddRow(new[] { "", "", sName }));
				Assert.True(report.FilterTable("Name <> 'P-101'"));
				// FilterTable has removed P-101, so P-104 is row 2 and row 1 is P-103.
				Assert.True(report.AddRow(new[] { "", "00003", "P-104" }, Color.Red));
				Assert.True(report.SetCellForeColor(1, "Name", Color.Blue));

				Assert.Equal(new[] { Color.Empty, Color.Empty, Color.Red }, Enumerable.Range(0, 3).Select(i => report.GetCellColor(i, "Name")));
				Assert.Equal(new[] { Color.Empty, Color.Blue, Color.Empty }, Enumerable.Range(0, 3).Select(i => report.GetCellForeColor(i, "Name")));
			}
		}

		[Fact]
		public void AGridSortedByAColumnDrawsEachRowInItsOwnForeColour()
		{
			using (Wnd wnd = new Wnd())
			{
				IReport report = wnd.CreateBlankReport(null);
				report.AddColumn("Entry No", "", true, true);
				report.AddColumn("Name");
				Assert.True(report.AddRow(new[] { "", "00001", "P-102" }));
				Assert.True(report.AddRow(new[] { "", "00002", "P-101" }));
				Assert.True(report.SetCellForeColor(0, "Name", Color.Blue));
				Assert.True(report.InitializeUserGeneratedReport());
				wnd.Show();
				// a click on the Name heading sorts the grid by it
				Rectangle name = wnd.Grid.GetCellBounds(0, 2);
				MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, name.X + 5, name.Y - 5, 0);
				// A left click just above the first Name cell hits the heading and sorts by Name,
				// so P-101 comes first.
				typeof(RDataGrid).GetMethod("OnMouseDown", Private).Invoke(wnd.Grid, new object[] { click });
				Assert.Equal("P-101", wnd.Grid[0, 2]);

				// By grid row after sorting, blue stays with P-102, now row 1.
				Assert.Equal(new[] { Color.Empty, Color.Blue }, new[] { wnd.Table.dgcfc(0, "Name"), wnd.Table.dgcfc(1, "Name") });
			}
		}

		[Theory]
		[InlineData("V02.00.04B", "V02.00.04B", true)]
		[InlineData("V02.00.04B", "V01.09.99Z", true)]
		[InlineData("V02.00.04B", "V02.00.04C", false)]
		[InlineData("V02.00.04B", "V02.01.00A", false)]
		[InlineData("V02.00.04B", "2.0.4", false)]
		[InlineData("Undefined", "V01.00.00A", false)]
		public void IsVersionGTorEQtoComparesNumbersThenTheLetter(string sReportVersion, string sVersion, bool bExpected)
		{
			Report report = new Report(null);
			report.ReportVersion = sReportVersion;
			// Compares the dotted numbers first and then the letter; a string without the V form,
			// or a report version of Undefined, gives false.
			Assert.Equal(bExpected, report.IsVersionGTorEQto(sVersion));
		}
		#endregion
	}
}
