using System.Collections.Generic;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// A part of a printout: the printable targets, the panels they add and the pages those fill.
	/// </summary>
	public class PrintSection
	{
		#region Fields
		private PrintManager m_Manager;
		private List<IPrintable> m_Targets = new List<IPrintable>();
		private List<PrintPanel> m_Panels = new List<PrintPanel>();
		private List<PrintPage> m_Pages = new List<PrintPage>();
		#endregion

		/// <summary>
		/// Initializes a section and makes it the manager's current section.
		/// </summary>
		/// <param name="sName">The name of the section.</param>
		/// <param name="sTitle">The title of the section.</param>
		/// <param name="sDescription">The description of the section.</param>
		/// <param name="manager">The print manager.</param>
		public PrintSection(string sName, string sTitle, string sDescription, PrintManager manager)
		{
			m_Manager = manager;
			manager.CurrentSection = this;
		}

		#region Properties
		/// <summary>
		/// Gets the objects asked to PrePrint into the section.
		/// </summary>
		public List<IPrintable> Targets
		{
			get { return m_Targets; }
		}

		/// <summary>
		/// Gets the panels the targets added.
		/// </summary>
		public List<PrintPanel> Panels
		{
			get { return m_Panels; }
		}

		/// <summary>
		/// Gets the pages of the section.
		/// </summary>
		public List<PrintPage> Pages
		{
			get { return m_Pages; }
		}

		/// <summary>
		/// Gets the orientation of the document's pages.
		/// </summary>
		public PrintOrientation Orientation
		{
			get { return m_Manager.Landscape ? PrintOrientation.Landscape : PrintOrientation.Portrait; }
		}

		/// <summary>
		/// Gets the print manager.
		/// </summary>
		internal PrintManager Manager
		{
			get { return m_Manager; }
		}
		#endregion
	}
}
