using System.Drawing;
using System.Drawing.Printing;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// The paper layout, fonts and pens a printout is built with. Lengths are in inches.
	/// </summary>
	public class PrintSettings
	{
		#region Fields
		private PaperSettings m_PaperSettings;
		private float m_fTextMarginX = 0.05f;
		private Font m_TableFont = new Font(FontFamily.GenericSansSerif, 8f);
		private Font m_HeadingFont = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
		private Font m_TitleFont = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold);
		private Pen m_GrayLinePen = new Pen(Color.Gray, 0.01f);
		#endregion

		/// <summary>
		/// Initializes the settings for a page.
		/// </summary>
		/// <param name="page">The page settings of the document.</param>
		/// <param name="fFooterHeight">The height kept free at the bottom for the footer.</param>
		internal PrintSettings(PageSettings page, float fFooterHeight)
		{
			m_PaperSettings = new PaperSettings(page, fFooterHeight);
		}

		#region Properties
		/// <summary>
		/// Gets the paper layout.
		/// </summary>
		public PaperSettings PaperSettings
		{
			get { return m_PaperSettings; }
		}

		/// <summary>
		/// Gets the space kept between text and the side of its box.
		/// </summary>
		public float TextMarginX
		{
			get { return m_fTextMarginX; }
		}

		/// <summary>
		/// Gets the font of tables and plain text.
		/// </summary>
		public Font TableFont
		{
			get { return m_TableFont; }
		}

		/// <summary>
		/// Gets the pen of table rules.
		/// </summary>
		public Pen GrayLinePen
		{
			get { return m_GrayLinePen; }
		}

		/// <summary>
		/// Gets the font of headings.
		/// </summary>
		internal Font HeadingFont
		{
			get { return m_HeadingFont; }
		}

		/// <summary>
		/// Gets the font of section titles.
		/// </summary>
		internal Font TitleFont
		{
			get { return m_TitleFont; }
		}
		#endregion
	}

	/// <summary>
	/// Where on the paper a printout may draw.
	/// </summary>
	public class PaperSettings
	{
		private RectangleF m_AdjustedMargins;

		/// <summary>
		/// Initializes the layout from the paper size, orientation and margins of a page.
		/// </summary>
		/// <param name="page">The page settings.</param>
		/// <param name="fFooterHeight">The height kept free above the bottom margin.</param>
		internal PaperSettings(PageSettings page, float fFooterHeight)
		{
			float fWidth = page.PaperSize.Width / 100f;
			float fHeight = page.PaperSize.Height / 100f;
			if (page.Landscape)
			{
				float f = fWidth;
				fWidth = fHeight;
				fHeight = f;
			}
			Margins m = page.Margins;
			m_AdjustedMargins = new RectangleF(m.Left / 100f, m.Top / 100f,
				fWidth - (m.Left + m.Right) / 100f, fHeight - (m.Top + m.Bottom) / 100f - fFooterHeight);
		}

		/// <summary>
		/// Gets the area inside the margins, in inches from the paper's corner, less the footer's height.
		/// </summary>
		public RectangleF AdjustedMargins
		{
			get { return m_AdjustedMargins; }
		}
	}
}
