using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using QuataTro.Automation;
using QuataTro.Util;
using QuataTro.Util.Printing;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// Report printing dialog
	/// </summary>
	public class ReportPrintDialog : PrintGenericDialogEx
	{
		private IPrintable m_CurrPrintObject;
		private string m_ReportName;

		public ReportPrintDialog( IPrintable PrintObject, IDevice ReportAssociatedDevice, string ReportName ) : base( ReportAssociatedDevice, ReportName )
		{
			m_CurrPrintObject = PrintObject;
			m_ReportName = ReportName;
			// Connect to the event targeted for prep of printing content
			this.BuildPrintoutContent +=new BuildPrintoutHandler( OnBuildPrintoutHandler );
		}
		public void OnBuildPrintoutHandler( object sender, PrintManager manager )
		{
			// Build title page - not really a title, but a header anyway
			PrintSection section = new PrintSection( "", String.Format("{0}",m_ReportName), "", manager );

			manager.Sections.Add( section );

			// The printable goes into CurrentSection, which is expected to be the section added
			// just above.
			manager.CurrentSection.Targets.Add( m_CurrPrintObject );
		}
		public override void DoPreview( PrintDocument printDocument )
		{
			// If the printer doesn't exist (or is useless), error and return
			if ( !printDocument.PrinterSettings.IsValid )
			{
				PrintErrorMessage.ShowMessage( GlobalResources.ErrorNoValidPrinter, this );
				return;
			}

			PrintPreviewDialogEx dlg = new PrintPreviewDialogEx();
			dlg.DocumentTitle = printDocument.DocumentName;
			dlg.PrintDocument = printDocument;
			dlg.ShowDialog(this);
			// A form shown with ShowDialog is not disposed when it closes, so it is released here.
			dlg.Dispose();
		}
	}
}
