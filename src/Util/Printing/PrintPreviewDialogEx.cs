using System.Drawing.Printing;
using System.Windows.Forms;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// The toolbox's print preview window: the pages of a document, titled with the document's title.
	/// </summary>
	public class PrintPreviewDialogEx : PrintPreviewDialog
	{
		/// <summary>
		/// Sets the title shown on the window.
		/// </summary>
		public string DocumentTitle
		{
			set { Text = value; }
		}

		/// <summary>
		/// Sets the document previewed.
		/// </summary>
		public PrintDocument PrintDocument
		{
			set { Document = value; }
		}
	}
}
