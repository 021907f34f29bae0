/*
 * Drives the print engine directly. A PrintManager with one section of targets is paginated either
 * by Paginate, on a worker thread, or by PrintTable, through a PrintDocument printed with a
 * PreviewPrintController whose page images the tests inspect pixel by pixel. PrintTable builds the
 * manager and its whole printout in BeginPrint, and only draws pages in PrintPage. The Printout it
 * returns keeps the manager, table, images and the DPI of the page Graphics. TableParts and Field
 * read each table part's row range from private fields by reflection, checking every row appears
 * once and in order. ReportDialog exposes the dialog's footer and profile commands.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using QuataTro.Util.Printing;
using Xunit;

namespace QuataTro.UI.Reports.Tests
{
	/// <summary>
	/// The print engine with the report table and the print dialog, printed in preview on the default (PDF) printer.
	/// </summary>
	public class PrintTests
	{
		/// <summary>
		/// Enough rows to need more than one page, which the tests assert rather than assume.
		/// </summary>
		private const int Rows = 80;

		/// <summary>
		/// What a preview printout left: the manager, the table, the page images and their resolution.
		/// </summary>
		private class Printout
		{
			public PrintManager Manager;
			public PrintHelperComplexTable Table;
			public PreviewPageInfo[] Images;
			public float Dpi;

			public Bitmap Page(int n)
			{
				return (Bitmap)Images[n].Image;
			}

			public Point Pixel(PointF inches)
			{
				// Inches to device pixels at the recorded DPI, truncated; at 100 DPI, (1, 0.5) in
				// becomes (100, 50).
				return new Point((int)(inches.X * Dpi), (int)(inches.Y * Dpi));
			}
		}

		/// <summary>
		/// Gives a test the print dialog's footer and profile commands.
		/// </summary>
		private class ReportDialog : PrintGenericDialogEx
		{
			public ReportDialog() : base(null, "Pumps")
			{
			}

			public PrintStandardFooter Footer
			{
				get { return m_Footer; }
			}

			public void SaveProfileAs(string sName)
			{
				SaveProfileByName(sName);
			}

			public void RemoveProfile(string sName)
			{
				RemoveProfileByName(sName);
			}
		}

		/// <summary>
		/// A table of numbered rows, as the report window builds it.
		/// </summary>
		private static PrintHelperComplexTable NumberedTable()
		{
			// The same char joins the heading texts and each row's cell texts into one string,
			// which the table splits into its two columns.
			char sep = (char)195;
			PrintHelperComplexTable table = new PrintHelperComplexTable("Row" + sep + "Name", false, true);
			for (int n = 0; n < Rows; n++)
				table.AddRow(n.ToString() + sep + "Signal " + n);
			return table;
		}

		/// <summary>
		/// Prints a title and a table of numbered rows as the report window does.
		/// </summary>
		private static Printout PrintTable(PrintStandardFooter footer, PrintProfile profile)
		{
			Printout printout = new Printout();
			printout.Table = NumberedTable();
			// Images are taken from the controller before the document is disposed at the end of
			// the using block.
			using (PrintDocument document = new PrintDocument())
			{
				PreviewPrintController controller = new PreviewPrintController();
				document.PrintController = controller;
				// BeginPrint builds a fresh manager and generates the whole printout, so PrintPage
				// only draws pages that already exist.
				document.BeginPrint += delegate
				{
					printout.Manager = new PrintManager(document, profile);
					printout.Manager.Footer = footer;
					printout.Manager.Sections.Add(new PrintSection("", "Report", "", printout.Manager));
					printout.Manager.CurrentSection.Targets.Add(new PrintHelperSectionTitle("Report", "", "", true));
					printout.Manager.CurrentSection.Targets.Add(printout.Table);
					printout.Manager.GeneratePrintout(null);
				};
				document.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					// Read from the page Graphics so that Pixel maps inches onto the preview
					// images at their own scale.
					printout.Dpi = e.Graphics.DpiX;
					printout.Manager.Print(e);
				};
				document.Print();
				printout.Images = controller.GetPreviewPageInfo();
			}
			return printout;
		}

		/// <summary>
		/// Builds the pages of the targets on a thread of its own, as BeginPrint does; stops it and fails, rather than
		/// hangs, when that does not end.
		/// </summary>
		private static PrintManager Paginate(params QuataTro.Util.IPrintable[] targets)
		{
			PrintDocument document = new PrintDocument();
			PrintManager manager = new PrintManager(document);
			manager.Sections.Add(new PrintSection("", "Report", "", manager));
			manager.CurrentSection.Targets.AddRange(targets);
			Exception error = null;
			// An exception on the worker thread is caught and kept, so it can be asserted null on
			// the test thread.
			Thread thread = new Thread(() => { try { manager.GeneratePrintout(null); } catch (Exception e) { error = e; } });
			// A background thread stuck in pagination does not keep the process alive.
			thread.IsBackground = true;
			thread.Start();
			bool bEnded = thread.Join(TimeSpan.FromSeconds(20));
			if (!bEnded)
				thread.Abort();
			Assert.True(bEnded, "the pages are still being made");
			Assert.Null(error);
			document.Dispose();
			return manager;
		}

		/// <summary>The parts of a table on the pages of a printout, page by page; each row once, in order.</summary>
		private static List<PrintHelperComplexTablePage> TableParts(PrintManager manager, int nRows)
		{
			// Table parts across all pages, in page order.
			List<PrintHelperComplexTablePage> parts = manager.Sections[0].Pages.SelectMany(page => page.Panels.OfType<PrintHelperComplexTablePage>()).ToList();
			int nNextRow = 0;
			foreach (PrintHelperComplexTablePage part in parts)
			{
				// Each part must start where the previous one ended; parts of 30, 30 and 20 rows
				// start at 0, 30 and 60 and sum to 80.
				Assert.Equal(nNextRow, Field(part, "m_nFirstRow"));
				nNextRow += Field(part, "m_nNumberOfRows");
			}
			Assert.Equal(nRows, nNextRow);
			return parts;
		}

		private static int Field(object o, string sName)
		{
			// Reads a private int instance field by name; it throws if the field is renamed.
			return (int)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static int[] Pixels(Bitmap page, Rectangle r)
		{
			// Pixels are read row by row: index i maps to (X + i % Width, Y + i / Width), so with
			// width 4, i = 6 is (X + 2, Y + 1).
			return Enumerable.Range(0, r.Width * r.Height).Select(i => page.GetPixel(r.X + i % r.Width, r.Y + i / r.Width).ToArgb()).ToArray();
		}

		private static int Ink(Bitmap page, Rectangle r)
		{
			// A pixel with brightness under 0.5 counts as ink.
			return Pixels(page, r).Count(argb => Color.FromArgb(argb).GetBrightness() < 0.5f);
		}

		[Fact]
		public void ATableLongerThanAPageGoesOnInOrderWithItsHeadingOnEachPage()
		{
			// A unique name under Unsaved keeps stored settings from other runs out; the 1-inch
			// left margin is what each part's X must equal.
			PrintProfile profile = new PrintProfile(SettingsCategory.CurrentUser, @"PrintingProfiles\Unsaved" + Guid.NewGuid().ToString("N"));
			profile.MarginLeft = 1f;
			Printout printout = PrintTable(null, profile);

			List<PrintPage> pages = printout.Manager.Sections[0].Pages;
			Assert.True(pages.Count > 1);
			Assert.Equal(pages.Count, printout.Images.Length);
			int nNextRow = 0;
			for (int n = 0; n < pages.Count; n++)
			{
				PrintHelperComplexTablePage part = Assert.Single(pages[n].Panels.OfType<PrintHelperComplexTablePage>());
				Assert.Equal(n + 1, pages[n].PageNumber);
				Assert.Equal(1f, part.Location.X);
				Assert.Equal(nNextRow, Field(part, "m_nFirstRow"));
				nNextRow += Field(part, "m_nNumberOfRows");
				// Samples a row three quarters of the padding below the part's top; more than 30
				// light-gray pixels out of 40 counts as a heading on that page.
				Point heading = printout.Pixel(new PointF(part.Location.X, part.Location.Y + printout.Table.Padding * 3 / 4));
				int nGray = Enumerable.Range(heading.X, 40).Count(x => printout.Page(n).GetPixel(x, heading.Y).ToArgb() == Color.LightGray.ToArgb());
				Assert.True(nGray > 30, "no heading on page " + pages[n].PageNumber);
			}
			Assert.Equal(Rows, nNextRow);
		}

		[Fact]
		public void ATableWhoseHeadingDoesNotFitOnAFilledPageStartsAtTheTopOfTheNext()
		{
			PrintHelperComplexTable table = NumberedTable();
			PageSettings page = new PageSettings();
			// a blank space that leaves a tenth of an inch of the first page
			PrintManager manager = Paginate(new PrintHelperWhitespace((page.PaperSize.Height - page.Margins.Top - page.Margins.Bottom) / 100f - 0.1f, false), table);

			List<PrintHelperComplexTablePage> parts = TableParts(manager, Rows);
			Assert.Empty(manager.Sections[0].Pages[0].Panels.OfType<PrintHelperComplexTablePage>());
			Assert.Same(parts[0], manager.Sections[0].Pages[1].Panels.Single());
			// The table starts at the top margin of page two, and more than two rows there shows
			// its heading did not stay behind alone.
			Assert.Equal(manager.Settings.PaperSettings.AdjustedMargins.Top, parts[0].Location.Y);
			Assert.True(Field(parts[0], "m_nNumberOfRows") > 2);
		}

		[Fact]
		public void ARowTallerThanAPageGetsAPageOfItsOwn()
		{
			char sep = (char)195;
			PrintHelperComplexTable table = new PrintHelperComplexTable("Row" + sep + "Notes", false, true);
			for (int n = 0; n < 6; n++)
				table.AddRow(n.ToString() + sep + (n == 3 ? string.Join("\n", Enumerable.Repeat("Note", 200)) : "Note"));
			PrintManager manager = Paginate(new PrintHelperSectionTitle("Report", "", "", true), table);

			List<PrintHelperComplexTablePage> parts = TableParts(manager, 6);
			// Row 3's 200 lines exceed the printable height, yet the row still gets one part
			// holding only it, and pagination ends.
			Assert.True(table.Heights[3] > manager.Settings.PaperSettings.AdjustedMargins.Height);
			PrintHelperComplexTablePage tall = parts.Single(part => Field(part, "m_nFirstRow") == 3);
			Assert.Equal(1, Field(tall, "m_nNumberOfRows"));
		}

		[Fact]
		public void ASecondGeneratePrintoutMakesTheSamePages()
		{
			PrintManager manager = Paginate(new PrintHelperSectionTitle("Report", "", "", true), NumberedTable());
			List<PrintPage> pages = manager.Sections[0].Pages;
			int[] panels = pages.Select(page => page.Panels.Count).ToArray();
			Assert.True(panels.Length > 1);

			// as a print after a preview of the same sections
			manager.GeneratePrintout(null);
			Assert.Equal(panels, pages.Select(page => page.Panels.Count));
			Assert.Equal(Enumerable.Range(1, panels.Length), pages.Select(page => page.PageNumber));
			Assert.Equal(2, manager.Sections[0].Panels.Count);
			TableParts(manager, Rows);
		}

		[Fact]
		public void TheFooterOfEachPageShowsWhatTheDialogsUpdateFooterContentSetForIt()
		{
			using (ReportDialog dialog = new ReportDialog())
			{
				PrintStandardFooter footer = dialog.Footer;
				List<int> sheets = new List<int>();
				// Each UpdateFooterContent records the page just printed; the expected list is 1
				// to n in order.
				footer.UpdateFooterContent += delegate { sheets.Add(footer.LastPagePrinted.PageNumber); };
				Printout printout = PrintTable(footer, null);

				Assert.Equal(Enumerable.Range(1, printout.Images.Length), sheets);
				RectangleF margins = printout.Manager.Settings.PaperSettings.AdjustedMargins;
				// The footer sits 0.08 in below the bottom margin, compared to three decimals.
				Assert.Equal(margins.Bottom + 0.08f, footer.Location.Y, 3);
				// The first row of the block: Title, Customer, Site, Sheet, Continued.
				Func<int, Rectangle> cell = n =>
				{
					// Cell n of the footer's first row spans a fifth of the printable width and is
					// 0.14 in high; the 2-pixel inset keeps grid lines out.
					Point corner = printout.Pixel(new PointF(footer.Location.X + n * margins.Width / 5, footer.Location.Y));
					Point end = printout.Pixel(new PointF(footer.Location.X + (n + 1) * margins.Width / 5, footer.Location.Y + 0.14f));
					return Rectangle.FromLTRB(corner.X + 2, corner.Y + 2, end.X - 2, end.Y - 2);
				};
				// The first cell carries clearly more ink than the second, is identical on both
				// pages, while the fourth differs from page to page.
				Assert.True(Ink(printout.Page(0), cell(0)) > Ink(printout.Page(0), cell(1)) + 50);
				Assert.Equal(Pixels(printout.Page(0), cell(0)), Pixels(printout.Page(1), cell(0)));
				Assert.NotEqual(Pixels(printout.Page(0), cell(3)), Pixels(printout.Page(1), cell(3)));
			}
		}

		[Fact]
		public void APrintProfileSavedByThePrintDialogIsLoadedBack()
		{
			// The unique name, together with the finally block, removes both the profile and its
			// LocalMachine key, so no run leaves a profile behind.
			string sName = "Test" + Guid.NewGuid().ToString("N");
			using (ReportDialog dialog = new ReportDialog())
			{
				try
				{
					dialog.InitPrintout(null);
					PrintProfile wide = new PrintProfile(SettingsCategory.CurrentUser, @"PrintingProfiles\Unsaved" + sName);
					wide.IsLandscape = true;
					wide.MarginLeft = 0.75f;
					wide.MarginBottom = 1.25f;
					wide.PaperSize = "US Letter";
					dialog.LoadProfile(wide);
					dialog.SaveProfileAs(sName);

					// Saved under LocalMachine, although the unsaved profile lived under
					// CurrentUser; the top margin of 0.5 was never set here.
					PrintProfile loaded = new PrintProfile(SettingsCategory.LocalMachine, @"PrintingProfiles\" + sName);
					Assert.True(loaded.IsLandscape);
					Assert.Equal(0.75f, loaded.MarginLeft);
					Assert.Equal(0.5f, loaded.MarginTop);
					Assert.Equal(1.25f, loaded.MarginBottom);
					Assert.Equal("US Letter", loaded.PaperSize);
					Assert.Contains(sName, new PrintProfileList(SettingsCategory.LocalMachine, @"PrintingProfiles\ProfileList").Profiles);
				}
				finally
				{
					dialog.RemoveProfile(sName);
					Registry.LocalMachine.DeleteSubKeyTree(@"Software\QuataTro\ToolboxST\PrintingProfiles\" + sName, false);
				}
			}
		}
	}
}
