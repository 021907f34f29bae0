using System.Drawing;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// A panel of lines of text, one under the other, each in the font its kind of helper gives it.
	/// </summary>
	public abstract class PrintHelperText : PrintPanel, IPrintable
	{
		#region Fields
		private string[] m_sLines;
		private float[] m_fHeights;
		#endregion

		/// <summary>
		/// Initializes the panel.
		/// </summary>
		/// <param name="bNewPage">true when the panel starts a new page.</param>
		/// <param name="sLines">The lines; empty lines take no room.</param>
		protected PrintHelperText(bool bNewPage, params string[] sLines)
		{
			m_bStartOnNewPage = bNewPage;
			m_sLines = sLines;
		}

		/// <summary>
		/// Gives the font of a line.
		/// </summary>
		/// <param name="settings">The print settings.</param>
		/// <param name="nLine">The index of the line.</param>
		/// <returns>The font.</returns>
		protected abstract Font LineFont(PrintSettings settings, int nLine);

		#region IPrintable Members
		/// <summary>
		/// Measures the lines across the width of the page and adds the panel to the current section.
		/// </summary>
		/// <param name="c">The print manager.</param>
		public void PrePrint(IPrintManager c)
		{
			float fWidth = c.Settings.PaperSettings.AdjustedMargins.Width;
			float fHeight = 0;
			m_fHeights = new float[m_sLines.Length];
			for (int n = 0; n < m_sLines.Length; n++)
			{
				if (m_sLines[n].Length > 0)
				{
					m_fHeights[n] = c.InformationContext.MeasureString(m_sLines[n], LineFont(c.Settings, n), new SizeF(fWidth, 0), StringFormat.GenericDefault).Height;
				}
				fHeight += m_fHeights[n];
			}
			Extent = new SizeF(fWidth, fHeight);
			c.CurrentSection.Panels.Add(this);
		}
		#endregion

		/// <summary>
		/// Draws the lines.
		/// </summary>
		/// <param name="c">The print manager.</param>
		/// <param name="pg">The page being printed.</param>
		public override void Print(IPrintManager c, PrintPage pg)
		{
			float y = Location.Y;
			for (int n = 0; n < m_sLines.Length; n++)
			{
				c.PrintContext.DrawString(m_sLines[n], LineFont(c.Settings, n), Brushes.Black,
					new RectangleF(Location.X, y, Extent.Width, m_fHeights[n]), StringFormat.GenericDefault);
				y += m_fHeights[n];
			}
		}
	}

	/// <summary>
	/// A section title: the title in large bold type, then a subtitle and a description.
	/// </summary>
	public class PrintHelperSectionTitle : PrintHelperText
	{
		/// <summary>
		/// Initializes the title.
		/// </summary>
		/// <param name="sTitle">The title.</param>
		/// <param name="sSubTitle">The subtitle; empty for none.</param>
		/// <param name="sDescription">The description; empty for none.</param>
		/// <param name="bNewPage">true when the title starts a new page.</param>
		public PrintHelperSectionTitle(string sTitle, string sSubTitle, string sDescription, bool bNewPage)
			: base(bNewPage, sTitle, sSubTitle, sDescription)
		{
		}

		/// <summary>
		/// Gives the title font to the title and the table font to the other lines.
		/// </summary>
		protected override Font LineFont(PrintSettings settings, int nLine)
		{
			return nLine == 0 ? settings.TitleFont : settings.TableFont;
		}
	}

	/// <summary>
	/// A heading in bold type.
	/// </summary>
	public class PrintHelperHeading : PrintHelperText
	{
		/// <summary>
		/// Initializes the heading.
		/// </summary>
		/// <param name="sHeading">The heading.</param>
		/// <param name="bNewPage">true when the heading starts a new page.</param>
		public PrintHelperHeading(string sHeading, bool bNewPage) : base(bNewPage, sHeading)
		{
		}

		/// <summary>
		/// Gives the heading font.
		/// </summary>
		protected override Font LineFont(PrintSettings settings, int nLine)
		{
			return settings.HeadingFont;
		}
	}

	/// <summary>
	/// A paragraph of plain text, wrapped at the width of the page.
	/// </summary>
	public class PrintHelperSimpleText : PrintHelperText
	{
		/// <summary>
		/// Initializes the text.
		/// </summary>
		/// <param name="sText">The text.</param>
		/// <param name="bNewPage">true when the text starts a new page.</param>
		public PrintHelperSimpleText(string sText, bool bNewPage) : base(bNewPage, sText)
		{
		}

		/// <summary>
		/// Gives the table font.
		/// </summary>
		protected override Font LineFont(PrintSettings settings, int nLine)
		{
			return settings.TableFont;
		}
	}
}
