using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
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
		/// Prints a title and a table of numbered rows as the report window does.
		/// </summary>
		private static Printout PrintTable(PrintStandardFooter footer, PrintProfile profile)
		{
			char sep = (char)195;
			Printout printout = new Printout();
			printout.Table = new PrintHelperComplexTable("Row" + sep + "Name", false, true);
			for (int n = 0; n < Rows; n++)
				printout.Table.AddRow(n.ToString() + sep + "Signal " + n);
			using (PrintDocument document = new PrintDocument())
			{
				PreviewPrintController controller = new PreviewPrintController();
				document.PrintController = controller;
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
					printout.Dpi = e.Graphics.DpiX;
					printout.Manager.Print(e);
				};
				document.Print();
				printout.Images = controller.GetPreviewPageInfo();
			}
			return printout;
		}

		private static int Field(object o, string sName)
		{
			return (int)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static int[] Pixels(Bitmap page, Rectangle r)
		{
			return Enumerable.Range(0, r.Width * r.Height).Select(i => page.GetPixel(r.X + i % r.Width, r.Y + i / r.Width).ToArgb()).ToArray();
		}

		private static int Ink(Bitmap page, Rectangle r)
		{
			return Pixels(page, r).Count(argb => Color.FromArgb(argb).GetBrightness() < 0.5f);
		}

		[Fact]
		public void ATableLongerThanAPageGoesOnInOrderWithItsHeadingOnEachPage()
		{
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
				Point heading = printout.Pixel(new PointF(part.Location.X, part.Location.Y + printout.Table.Padding * 3 / 4));
				int nGray = Enumerable.Range(heading.X, 40).Count(x => printout.Page(n).GetPixel(x, heading.Y).ToArgb() == Color.LightGray.ToArgb());
				Assert.True(nGray > 30, "no heading on page " + pages[n].PageNumber);
			}
			Assert.Equal(Rows, nNextRow);
		}

		[Fact]
		public void TheFooterOfEachPageShowsWhatTheDialogsUpdateFooterContentSetForIt()
		{
			using (ReportDialog dialog = new ReportDialog())
			{
				PrintStandardFooter footer = dialog.Footer;
				List<int> sheets = new List<int>();
				footer.UpdateFooterContent += delegate { sheets.Add(footer.LastPagePrinted.PageNumber); };
				Printout printout = PrintTable(footer, null);

				Assert.Equal(Enumerable.Range(1, printout.Images.Length), sheets);
				RectangleF margins = printout.Manager.Settings.PaperSettings.AdjustedMargins;
				Assert.Equal(margins.Bottom + 0.08f, footer.Location.Y, 3);
				// The first row of the block: Title, Customer, Site, Sheet, Continued.
				Func<int, Rectangle> cell = n =>
				{
					Point corner = printout.Pixel(new PointF(footer.Location.X + n * margins.Width / 5, footer.Location.Y));
					Point end = printout.Pixel(new PointF(footer.Location.X + (n + 1) * margins.Width / 5, footer.Location.Y + 0.14f));
					return Rectangle.FromLTRB(corner.X + 2, corner.Y + 2, end.X - 2, end.Y - 2);
				};
				Assert.True(Ink(printout.Page(0), cell(0)) > Ink(printout.Page(0), cell(1)) + 50);
				Assert.Equal(Pixels(printout.Page(0), cell(0)), Pixels(printout.Page(1), cell(0)));
				Assert.NotEqual(Pixels(printout.Page(0), cell(3)), Pixels(printout.Page(1), cell(3)));
			}
		}

		[Fact]
		public void APrintProfileSavedByThePrintDialogIsLoadedBack()
		{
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
