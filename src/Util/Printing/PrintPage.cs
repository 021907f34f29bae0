using System.Collections.Generic;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// One sheet of a printout: the panels placed on it.
	/// </summary>
	public class PrintPage
	{
		#region Fields
		private List<PrintPanel> m_Panels = new List<PrintPanel>();
		private int m_nPageNumber;
		#endregion

		/// <summary>
		/// Initializes a page that comes after every page made so far in the printout.
		/// </summary>
		/// <param name="section">The section the page belongs to.</param>
		/// <param name="orientation">The orientation the caller lays the page out for; pages print in the
		/// orientation of the document.</param>
		public PrintPage(PrintSection section, PrintOrientation orientation)
		{
			m_nPageNumber = section.Manager.PageCount + 1;
		}

		#region Properties
		/// <summary>
		/// Gets the panels placed on the page.
		/// </summary>
		public List<PrintPanel> Panels
		{
			get { return m_Panels; }
		}

		/// <summary>
		/// Gets the number of the page in the printout, from 1.
		/// </summary>
		public int PageNumber
		{
			get { return m_nPageNumber; }
		}
		#endregion
	}
}
