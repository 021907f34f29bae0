using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.Util;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// Prints and previews a compare report: the report print dialog, made once the device is known.
	/// </summary>
	public class ComparePrintDialog
	{
		#region Private Fields
		private IPrintable m_PrintObject;
		private string m_ReportName;
		private ReportPrintDialog m_Dialog;
		#endregion

		/// <summary>
		/// Initializes the dialog for a report.
		/// </summary>
		/// <param name="printObject">The report, which adds its panels to the printout.</param>
		/// <param name="reportName">The report's name, in the heading of the printout and in the page footer.</param>
		public ComparePrintDialog(IPrintable printObject, string reportName)
		{
			m_PrintObject = printObject;
			m_ReportName = reportName;
		}

		/// <summary>
		/// Prepares the printout of the report for a device.
		/// </summary>
		/// <param name="device">The device whose data the page footer shows.</param>
		/// <param name="target">The window printed; its name names the document.</param>
		public void InitPrintout(IDevice device, object target)
		{
			m_Dialog = new ReportPrintDialog(m_PrintObject, device, m_ReportName);
			m_Dialog.InitPrintout(target);
		}

		/// <summary>
		/// Shows the print dialog: print, preview, page options and print profiles.
		/// </summary>
		public DialogResult ShowDialog(IWin32Window owner)
		{
			return m_Dialog.ShowDialog(owner);
		}
	}
}
