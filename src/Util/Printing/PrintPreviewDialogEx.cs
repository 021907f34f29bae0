using System.Drawing.Printing;
using System.Windows.Forms;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// The toolbox's print preview window: the pages of a document, titled with the document's title.
	/// </summary>
	public class PrintPreviewDialogEx : PrintPreviewDialog
	{
		#region Private Fields
		private PrintController m_PrintController;
		#endregion

		/// <summary>
		/// Sets the title shown on the window.
		/// </summary>
		public string DocumentTitle
		{
			set { Text = value; }
		}

		/// <summary>
		/// Sets the document previewed, and keeps the print controller it has.
		/// </summary>
		public PrintDocument PrintDocument
		{
			set
			{
				m_PrintController = value.PrintController;
				Document = value;
			}
		}

		/// <summary>
		/// Gives the document back the print controller it had: Mono's preview leaves its own in the document, so
		/// that a print after the preview would go into the preview.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			Document.PrintController = m_PrintController;
			base.OnFormClosed(e);
		}
	}
}
