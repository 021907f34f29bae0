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
	/// The print engine with the report table, printed in preview on the default (PDF) printer.
	/// </summary>
	public class PrintTests
	{
		private const int Rows = 150;

		/// <summary>
		/// What a preview printout left: the manager, the page images and their resolution.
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
		/// Prints a title and a table of numbered rows as the report window does.
		/// </summary>
		private static Printout PrintTable(PrintStandardFooter footer, PrintProfile profile)
		{
			char sep = (char)195;
			PrintHelperComplexTable table = new PrintHelperComplexTable("Row" + sep + "Name", false, true);
			for (int n = 0; n < Rows; n++)
				table.AddRow(n.ToString() + sep + "Signal " + n);
			Printout printout = new Printout();
			printout.Table = table;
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
					printout.Manager.CurrentSection.Targets.Add(table);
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

		/// <summary>
		/// Counts the dark pixels of a rectangle of a page.
		/// </summary>
		private static int Ink(Bitmap page, Rectangle r)
		{
			int nInk = 0;
			for (int x = r.Left; x < r.Right; x++)
				for (int y = r.Top; y < r.Bottom; y++)
					nInk += page.GetPixel(x, y).GetBrightness() < 0.5f ? 1 : 0;
			return nInk;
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
		public void TheFooterOfEachPageShowsWhatUpdateFooterContentSetForIt()
		{
			PrintStandardFooter footer = new PrintStandardFooter(0.08f, 0.08f, Color.Black, 0.5f);
			List<int> sheets = new List<int>();
			footer.UpdateFooterContent += delegate
			{
				sheets.Add(footer.LastPagePrinted.PageNumber);
				footer.Title = footer.LastPagePrinted.PageNumber == 1 ? "" : new string('W', 20);
			};
			Printout printout = PrintTable(footer, null);

			Assert.Equal(Enumerable.Range(1, printout.Images.Length), sheets);
			RectangleF margins = printout.Manager.Settings.PaperSettings.AdjustedMargins;
			Assert.Equal(margins.Bottom + 0.08f, footer.Location.Y, 3);
			Point corner = printout.Pixel(footer.Location);
			Point end = printout.Pixel(new PointF(footer.Location.X + margins.Width / 5, footer.Location.Y + 0.14f));
			Rectangle titleCell = Rectangle.FromLTRB(corner.X + 2, corner.Y + 2, end.X - 2, end.Y - 2);
			Assert.True(Ink(printout.Page(1), titleCell) > Ink(printout.Page(0), titleCell) + 50);
		}

		[Fact]
		public void ASavedPrintProfileAndProfileListAreLoadedBack()
		{
			string sKey = @"PrintingProfiles\Test" + Guid.NewGuid().ToString("N");
			try
			{
				PrintProfile saved = new PrintProfile(SettingsCategory.CurrentUser, sKey);
				saved.IsLandscape = true;
				saved.MarginLeft = 0.75f;
				saved.MarginBottom = 1.25f;
				saved.PaperSize = "US Letter";
				saved.PaperSource = null;
				saved.Save();
				PrintProfileList names = new PrintProfileList(SettingsCategory.CurrentUser, sKey + @"\ProfileList");
				Assert.Empty(names.Profiles);
				names.Profiles = new string[] { "Wide", "Narrow" };
				names.Save();

				PrintProfile loaded = new PrintProfile(SettingsCategory.CurrentUser, sKey);
				Assert.True(loaded.IsLandscape);
				Assert.Equal(0.75f, loaded.MarginLeft);
				Assert.Equal(0.5f, loaded.MarginTop);
				Assert.Equal(1.25f, loaded.MarginBottom);
				Assert.Equal("US Letter", loaded.PaperSize);
				Assert.Equal("", loaded.PaperSource);
				Assert.Equal(new string[] { "Wide", "Narrow" }, new PrintProfileList(SettingsCategory.CurrentUser, sKey + @"\ProfileList").Profiles);
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\QuataTro\" + sKey, false);
			}
		}
	}
}
