using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// Builds a printout from sections of printable targets and prints it page by page, with a footer on
	/// every page. Its graphics draw in inches.
	/// </summary>
	public class PrintManager : IPrintManager
	{
		#region Fields
		private PrintDocument m_Document;
		private PrintProfile m_Profile;
		private List<PrintSection> m_Sections = new List<PrintSection>();
		private PrintSection m_CurrentSection;
		private PrintStandardFooter m_Footer;
		private bool m_bPreview;
		private PrintSettings m_Settings;
		private PrintGraphics m_InformationContext;
		private PrintGraphics m_PrintContext;
		private int m_nPagesPrinted;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a manager that prints with the document's page settings.
		/// </summary>
		/// <param name="document">The document being printed.</param>
		public PrintManager(PrintDocument document) : this(document, null)
		{
		}

		/// <summary>
		/// Initializes a manager that prints with a profile.
		/// </summary>
		/// <param name="document">The document being printed.</param>
		/// <param name="profile">The profile applied to the document's page settings; null for none.</param>
		public PrintManager(PrintDocument document, PrintProfile profile)
		{
			m_Document = document;
			m_Profile = profile;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the footer drawn on every page; null for none.
		/// </summary>
		public PrintStandardFooter Footer
		{
			get { return m_Footer; }
			set { m_Footer = value; }
		}

		/// <summary>
		/// Gets or sets whether the printout goes to a preview rather than a printer.
		/// </summary>
		public bool Preview
		{
			get { return m_bPreview; }
			set { m_bPreview = value; }
		}

		/// <summary>
		/// Gets the sections, printed in order.
		/// </summary>
		public List<PrintSection> Sections
		{
			get { return m_Sections; }
		}

		/// <summary>
		/// Gets the section being built or printed.
		/// </summary>
		public PrintSection CurrentSection
		{
			get { return m_CurrentSection; }
			internal set { m_CurrentSection = value; }
		}

		/// <summary>
		/// Gets the last page of the current section.
		/// </summary>
		public PrintPage CurrentPage
		{
			// This throws if no section is current or the current section has no pages.
			// BuildSection adds a first page before any target runs, so PrePrint can always use
			// this property.
			get { return m_CurrentSection.Pages[m_CurrentSection.Pages.Count - 1]; }
		}

		/// <summary>
		/// Gets the layout, fonts and pens; set by GeneratePrintout.
		/// </summary>
		public PrintSettings Settings
		{
			get { return m_Settings; }
		}

		/// <summary>
		/// Gets the graphics for measuring text while GeneratePrintout runs.
		/// </summary>
		public PrintGraphics InformationContext
		{
			get { return m_InformationContext; }
		}

		/// <summary>
		/// Gets the graphics of the page being printed.
		/// </summary>
		public PrintGraphics PrintContext
		{
			get { return m_PrintContext; }
		}

		/// <summary>
		/// Gets whether the document prints in landscape.
		/// </summary>
		internal bool Landscape
		{
			get { return m_Document.DefaultPageSettings.Landscape; }
		}

		/// <summary>
		/// Gets the number of pages made so far.
		/// </summary>
		internal int PageCount
		{
			get
			{
				int nCount = 0;
				foreach (PrintSection section in m_Sections)
				{
					nCount += section.Pages.Count;
				}
				return nCount;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Builds the pages: applies the profile, drops the pages and panels of an earlier build, then for each
		/// section asks its targets to PrePrint and paginates the panels they added.
		/// </summary>
		/// <param name="profile">The profile applied to the document's page settings; null for the one
		/// given to the constructor.</param>
		public void GeneratePrintout(PrintProfile profile)
		{
			ApplyProfile(profile ?? m_Profile);
			// The footer's height is held back from every page. With no footer, nothing is held
			// back.
			m_Settings = new PrintSettings(m_Document.DefaultPageSettings, m_Footer == null ? 0f : m_Footer.Extent.Height);
			// Reset so that Print starts again at the first page after a rebuild.
			m_nPagesPrinted = 0;
			foreach (PrintSection section in m_Sections)
			{
				// Clearing keeps a second build from adding its pages and panels to those of the
				// first.
				section.Pages.Clear();
				section.Panels.Clear();
			}
			// A 1x1 bitmap set to 96 dpi gives a measuring graphics that matches
			// PrintGraphics.Dpi, so text can be measured without a printer.
			using (Bitmap bitmap = new Bitmap(1, 1))
			{
				bitmap.SetResolution(PrintGraphics.Dpi, PrintGraphics.Dpi);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					m_InformationContext = new PrintGraphics(graphics);
					foreach (PrintSection section in m_Sections)
					{
						BuildSection(section);
					}
				}
			}
			// The graphics behind this context has been disposed by the using block, so the
			// context is only valid while GeneratePrintout runs.
			m_InformationContext = null;
		}

		/// <summary>
		/// Makes a section current, starts its first page, lets its targets add their panels and places those.
		/// </summary>
		/// <param name="section">The section.</param>
		private void BuildSection(PrintSection section)
		{
			m_CurrentSection = section;
			// The first page is added before the targets run, so that CurrentPage is valid inside
			// PrePrint.
			section.Pages.Add(new PrintPage(section, section.Orientation));
			foreach (IPrintable target in section.Targets)
			{
				target.PrePrint(this);
			}
			// Panels are placed only after every target has added its own, in the order they were
			// added.
			foreach (PrintPanel panel in section.Panels)
			{
				panel.Paginate(this);
			}
		}

		/// <summary>
		/// Prints the next page: its panels, then the footer; tells whether more pages follow.
		/// </summary>
		/// <param name="e">The page event of the document.</param>
		public void Print(PrintPageEventArgs e)
		{
			PrintPage page = null;
			// The index counts across all sections. Example: with sections of 3 and 2 pages, index
			// 4 skips the first section (4 - 3 = 1) and gives page 1 of the second section.
			int nIndex = m_nPagesPrinted++;
			foreach (PrintSection section in m_Sections)
			{
				if (nIndex < section.Pages.Count)
				{
					// The section is made current so that panels and the footer see the section of
					// the page they print.
					m_CurrentSection = section;
					page = section.Pages[nIndex];
					break;
				}
				nIndex -= section.Pages.Count;
			}
			m_PrintContext = new PrintGraphics(e.Graphics);
			foreach (PrintPanel panel in page.Panels)
			{
				panel.Print(this, page);
			}
			// The footer is drawn after the panels, so it lies on top of them.
			if (m_Footer != null)
			{
				m_Footer.Print(this, page);
			}
			// e.Graphics belongs to this page event only, so the context is dropped once the page
			// is drawn.
			m_PrintContext = null;
			// Print relies on GeneratePrintout having been run. It counts pages against the total
			// built, which tells the document when to stop.
			e.HasMorePages = m_nPagesPrinted < PageCount;
		}

		/// <summary>
		/// Sets the document's orientation, margins, paper size and paper source from a profile.
		/// </summary>
		/// <param name="profile">The profile; null leaves the page settings as they are.</param>
		private void ApplyProfile(PrintProfile profile)
		{
			if (profile == null)
				return;
			PageSettings page = m_Document.DefaultPageSettings;
			page.Landscape = profile.IsLandscape;
			// The Margins constructor takes left, right, top, bottom, in that order.
			page.Margins = new Margins(Hundredths(profile.MarginLeft), Hundredths(profile.MarginRight),
				Hundredths(profile.MarginTop), Hundredths(profile.MarginBottom));
			// If several sizes match, the last one wins. If none matches, the paper size is left
			// as it was; the same holds for the paper source below.
			foreach (PaperSize size in m_Document.PrinterSettings.PaperSizes)
			{
				if (size.PaperName == profile.PaperSize)
					page.PaperSize = size;
			}
			foreach (PaperSource source in m_Document.PrinterSettings.PaperSources)
			{
				if (source.SourceName == profile.PaperSource)
					page.PaperSource = source;
			}
		}

		/// <summary>
		/// Converts inches to the hundredths of an inch of the page settings.
		/// </summary>
		/// <param name="fInches">The length in inches.</param>
		/// <returns>The length in hundredths of an inch, rounded.</returns>
		private static int Hundredths(float fInches)
		{
			// Example: 0.75 in gives 75. Math.Round rounds halves to even, so 0.125 in (12.5)
			// gives 12.
			return (int)Math.Round(fInches * 100f);
		}
		#endregion
	}
}
