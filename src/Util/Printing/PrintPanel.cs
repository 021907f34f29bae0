using System;
using System.Drawing;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// A block of a printout: placed on a page by Paginate, drawn there by Print. Lengths are in inches.
	/// </summary>
	public abstract class PrintPanel
	{
		#region Fields
		/// <summary>True when the panel starts a new page.</summary>
		protected bool m_bStartOnNewPage;
		private PointF m_Location;
		private SizeF m_Extent;
		#endregion

		#region Properties
		/// <summary>
		/// Gets whether the panel starts a new page.
		/// </summary>
		public bool StartOnNewPage
		{
			get { return m_bStartOnNewPage; }
		}

		/// <summary>
		/// Gets or sets the top left corner of the panel on its page.
		/// </summary>
		public PointF Location
		{
			get { return m_Location; }
			set { m_Location = value; }
		}

		/// <summary>
		/// Gets or sets the size of the panel.
		/// </summary>
		public SizeF Extent
		{
			get { return m_Extent; }
			set { m_Extent = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Places the panel below what is on the current page; starts a new page first when the page is
		/// not empty and the panel does not fit or starts on a new page.
		/// </summary>
		/// <param name="c">The print manager.</param>
		public virtual void Paginate(IPrintManager c)
		{
			RectangleF margins = c.Settings.PaperSettings.AdjustedMargins;
			float fTop = margins.Top;
			foreach (PrintPanel panel in c.CurrentPage.Panels)
			{
				fTop = Math.Max(fTop, panel.Location.Y + panel.Extent.Height);
			}
			if (fTop > margins.Top && (m_bStartOnNewPage || fTop + m_Extent.Height > margins.Bottom))
			{
				c.CurrentSection.Pages.Add(new PrintPage(c.CurrentSection, c.CurrentSection.Orientation));
				fTop = margins.Top;
			}
			m_Location = new PointF(margins.Left, fTop);
			c.CurrentPage.Panels.Add(this);
		}

		/// <summary>
		/// Draws the panel on the page being printed.
		/// </summary>
		/// <param name="c">The print manager.</param>
		/// <param name="pg">The page being printed.</param>
		public abstract void Print(IPrintManager c, PrintPage pg);
		#endregion
	}
}
