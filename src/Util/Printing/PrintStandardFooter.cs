using System;
using System.Collections.Generic;
using System.Drawing;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// The title block drawn at the foot of every page: a grid of labelled cells whose values the
	/// UpdateFooterContent handlers fill in before each page's block is drawn.
	/// </summary>
	public class PrintStandardFooter : PrintPanel
	{
		#region Fields
		private static readonly string[][] s_Rows = new string[][]
		{
			new string[] { "Title", "Customer", "Site", "Sheet", "Continued" },
			new string[] { "DWG", "DM Number", "Requisition", "Shop Order", "Serial Number", "Engineer", "Print Date" },
			new string[] { "Process/Application", "Machine Size", "Build Major Rev", "Build Minor Rev", "Last Modified", "Module Rev", "Software", "Toolbox Rev" }
		};
		private Dictionary<string, string> m_Values = new Dictionary<string, string>();
		private float m_fTextMarginX;
		private float m_fGap;
		private Color m_LineColor;
		private PrintPage m_LastPagePrinted;
		#endregion

		/// <summary>
		/// Raised before the block of each page is drawn, with LastPagePrinted set to that page.
		/// </summary>
		public event EventHandler UpdateFooterContent;

		/// <summary>
		/// Initializes the footer.
		/// </summary>
		/// <param name="fTextMarginX">The space between a cell's side and its text.</param>
		/// <param name="fGap">The space between the page's content and the block.</param>
		/// <param name="lineColor">The colour of the grid.</param>
		/// <param name="fHeight">The height kept for the footer, gap included.</param>
		public PrintStandardFooter(float fTextMarginX, float fGap, Color lineColor, float fHeight)
		{
			m_fTextMarginX = fTextMarginX;
			m_fGap = fGap;
			m_LineColor = lineColor;
			Extent = new SizeF(0, fHeight);
		}

		#region Properties
		/// <summary>Gets the page whose footer is being drawn.</summary>
		public PrintPage LastPagePrinted { get { return m_LastPagePrinted; } }
		/// <summary>Sets the title of the printout.</summary>
		public string Title { set { m_Values["Title"] = value; } }
		/// <summary>Sets the customer.</summary>
		public string Customer { set { m_Values["Customer"] = value; } }
		/// <summary>Sets the site.</summary>
		public string Site { set { m_Values["Site"] = value; } }
		/// <summary>Sets the sheet number.</summary>
		public string Sheet { set { m_Values["Sheet"] = value; } }
		/// <summary>Sets the sheet the printout continues on.</summary>
		public string Continued { set { m_Values["Continued"] = value; } }
		/// <summary>Sets the drawing number.</summary>
		public string DWG { set { m_Values["DWG"] = value; } }
		/// <summary>Sets the DM number.</summary>
		public string DMNumber { set { m_Values["DM Number"] = value; } }
		/// <summary>Sets the requisition number.</summary>
		public string Requisition { set { m_Values["Requisition"] = value; } }
		/// <summary>Sets the shop order number.</summary>
		public string ShopOrderNumber { set { m_Values["Shop Order"] = value; } }
		/// <summary>Sets the serial number.</summary>
		public string SerialNumber { set { m_Values["Serial Number"] = value; } }
		/// <summary>Sets the engineer.</summary>
		public string Engineer { set { m_Values["Engineer"] = value; } }
		/// <summary>Sets the print date.</summary>
		public string PrintDate { set { m_Values["Print Date"] = value; } }
		/// <summary>Sets the process application.</summary>
		public string ProcessApplication { set { m_Values["Process/Application"] = value; } }
		/// <summary>Sets the machine size.</summary>
		public string MachineSize { set { m_Values["Machine Size"] = value; } }
		/// <summary>Sets the build's major revision.</summary>
		public string BuildMajorRevision { set { m_Values["Build Major Rev"] = value; } }
		/// <summary>Sets the build's minor revision.</summary>
		public string BuildMinorRevision { set { m_Values["Build Minor Rev"] = value; } }
		/// <summary>Sets the last modification.</summary>
		public string LastModified { set { m_Values["Last Modified"] = value; } }
		/// <summary>Sets the module revision.</summary>
		public string ModuleRevision { set { m_Values["Module Rev"] = value; } }
		/// <summary>Sets the software.</summary>
		public string Software { set { m_Values["Software"] = value; } }
		/// <summary>Sets the toolbox revision.</summary>
		public string ToolboxRevision { set { m_Values["Toolbox Rev"] = value; } }
		#endregion

		/// <summary>
		/// Lets the handlers fill in the values for the page, then draws the block below the page's content.
		/// </summary>
		/// <param name="c">The print manager.</param>
		/// <param name="pg">The page being printed.</param>
		public override void Print(IPrintManager c, PrintPage pg)
		{
			m_LastPagePrinted = pg;
			if (UpdateFooterContent != null)
			{
				UpdateFooterContent(this, EventArgs.Empty);
			}
			RectangleF margins = c.Settings.PaperSettings.AdjustedMargins;
			Location = new PointF(margins.Left, margins.Bottom + m_fGap);
			float fRowHeight = (Extent.Height - m_fGap) / s_Rows.Length;
			using (Pen pen = new Pen(m_LineColor, 0.01f))
			using (Font font = new Font(c.Settings.TableFont.FontFamily, 6f))
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisCharacter;
				for (int nRow = 0; nRow < s_Rows.Length; nRow++)
				{
					float fCellWidth = margins.Width / s_Rows[nRow].Length;
					float y = Location.Y + nRow * fRowHeight;
					for (int nCell = 0; nCell < s_Rows[nRow].Length; nCell++)
					{
						string sLabel = s_Rows[nRow][nCell];
						string sValue;
						m_Values.TryGetValue(sLabel, out sValue);
						float x = Location.X + nCell * fCellWidth;
						c.PrintContext.DrawRectangle(pen, x, y, fCellWidth, fRowHeight);
						c.PrintContext.DrawString(sLabel + ": " + sValue, font, Brushes.Black,
							new RectangleF(x + m_fTextMarginX, y, fCellWidth - 2 * m_fTextMarginX, fRowHeight), format);
					}
				}
			}
		}
	}
}
