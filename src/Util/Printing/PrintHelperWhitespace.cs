using System.Drawing;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// Blank space of a given height between panels.
	/// </summary>
	public class PrintHelperWhitespace : PrintPanel, IPrintable
	{
		private float m_fHeight;

		/// <summary>
		/// Initializes the space.
		/// </summary>
		/// <param name="fHeight">The height in inches.</param>
		/// <param name="bNewPage">true when the space starts a new page.</param>
		public PrintHelperWhitespace(float fHeight, bool bNewPage)
		{
			m_fHeight = fHeight;
			m_bStartOnNewPage = bNewPage;
		}

		#region IPrintable Members
		/// <summary>
		/// Takes the page's width and its height, and adds the panel to the current section.
		/// </summary>
		/// <param name="c">The print manager.</param>
		public void PrePrint(IPrintManager c)
		{
			Extent = new SizeF(c.Settings.PaperSettings.AdjustedMargins.Width, m_fHeight);
			c.CurrentSection.Panels.Add(this);
		}
		#endregion

		/// <summary>
		/// Draws nothing: the space only takes room.
		/// </summary>
		/// <param name="c">The print manager.</param>
		/// <param name="pg">The page being printed.</param>
		public override void Print(IPrintManager c, PrintPage pg)
		{
		}
	}
}
