/*
 * Shows a report in an embedded web browser, can save it as HTML or CSV, and can print it. The
 * report arrives as rows of string cells, and the first cell of each row is a tag for the row
 * type. PopulateHtmlReport passes the rows to CreateReport, which builds the HTML page and, in the
 * same pass, the CSV text. PopulateHtmlReport also keeps the rows for PrePrint, which lays out the
 * printout from those same rows. Callers set SelectedReports, LocatorStrings, ReportHeader, NoData
 * and DeviceName before PopulateHtmlReport, because report building and click navigation read
 * them. Print creates the ReportPrintDialog whose settings PrePrint reads, and the PrintDocument
 * events hold a PrintManager only between BeginPrint and EndPrint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Specialized;
using QuataTro.DataDefinition;
using QuataTro.UI.Sys;
using QuataTro.Automation;
using QuataTro.Util;
using QuataTro.Util.Printing;
using QuataTro.DocumentView;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// Form that shows the report, acts as an IPrintable source for the print helpers, and acts as
	/// an IView that registers itself in, and removes itself from, its document's view list.
	/// </summary>
	public class HTMLReportWindow : System.Windows.Forms.Form, IPrintable, QuataTro.DocumentView.IView
	{
		/// <summary>
		/// GetDeviceCaps indexes for the printer's unprintable left and top margins in device
		/// units; m_printDocument_PrintPage shifts the drawing origin by the negative of these
		/// offsets.
		/// </summary>
		private const int PHYSICALOFFSETX = 112;
		private const int PHYSICALOFFSETY = 113;

		/// <summary>
		/// Report type names, one per "H" row, in order; CreateReport and PrePrint take the next
		/// entry at each "H" row, so this needs at least as many entries as there are "H" rows, or
		/// must be null.
		/// </summary>
		private string[] m_SelectedReports;
		/// <summary>
		/// Maps link cell text to locator strings; LocateSelectedItem uses the clicked text as the
		/// key, and StringDictionary keys ignore letter case.
		/// </summary>
		private StringDictionary m_LocatorStrings;
		private ImageList m_ReportWindowImageList;
		private System.ComponentModel.IContainer components;
		private SaveFileDialog m_RptHtmlSaveFileDialog;
		/// <summary>
		/// HTML built by CreateReport; it is shown in the browser and written out without links by
		/// SaveAsHTML.
		/// </summary>
		private string m_HtmlReport;
		/// <summary>
		/// CSV text built alongside the HTML in CreateReport and written unchanged by SaveAsCSV; it
		/// stays null until a report has been populated.
		/// </summary>
		private string m_CsvReport;
		private CsvFileWriter m_CsvFields = new CsvFileWriter();	// quotes a CSV cell that holds a comma or a quote
		private string m_ReportTitle;
		private string m_ReportHeader;
		private string[] m_ColumnDescriptions;
		private string m_DeviceName;
        private string m_DeviceType;
        private WebBrowser m_WbReportClientArea;
        private MenuStrip FileMenuStrip;
        private ToolStripMenuItem m_TSMenuItemFile;
        private ToolStripMenuItem m_TsMenuItemFileSaveAsHTML;
        private ToolStripMenuItem m_TsMenuItemFilePrint;
        private ToolStripContainer toolStripContainer;
        private ToolStrip ToolbarToolStrip;
        private ToolStripButton m_TsBtnSave;
        private ToolStripButton m_TsBtnPrint;
		/// <summary>
		/// Title, labels and values for AddReportInfoTable, which pads the shorter of the two lists
		/// in place.
		/// </summary>
		private HtmlReportTableInfo m_InformationTable = new HtmlReportTableInfo();
		/// <summary>
		/// Text written as the single header cell, and as the single CSV cell, when the report has
		/// fewer than two rows.
		/// </summary>
		private string m_NoData;
		private PrintDocument m_printDocument;
		private PrintDialog m_printDialog;
		private IDevice m_Device;
		/// <summary>
		/// Window asked to navigate; LocateSelectedItem acts only when this is a ComponentFrameWnd.
		/// </summary>
		private Form m_CntrlFrmWnd;
		private ToolStripMenuItem m_TsMenuItemFileClose;
		/// <summary>
		/// Rows kept by PopulateHtmlReport so that PrePrint can walk them again to build the
		/// printed tables.
		/// </summary>
		private ArrayList m_tableRows;
		private ToolStripMenuItem m_TSMenuItemFileSaveAsCSV;
		private SaveFileDialog m_RptCSVSaveFileDialog;
        private ToolStripMenuItem helpToolStripMenuItem;
        private PrintPreviewDialog printPreviewDialog;
        private HelpProvider helpProvider;
       
        /// <summary>
        /// Created by Print or PrintPreview; PrePrint reads its preview and page settings, and
        /// OnClosing clears it.
        /// </summary>
        private ReportPrintDialog m_ReportPrintDialog;
        /// <summary>
        /// Read and reset by m_printDocument_BeginPrint, so it applies to one print job only.
        /// </summary>
        protected bool m_bPreview = false;
        /// <summary>
        /// PrintManager of the running job; BeginPrint sets it, PrintPage uses it, and EndPrint
        /// clears it.
        /// </summary>
        protected PrintManager m_Manager = null;
        protected IDocument m_Document = null;
        private bool m_bPhysicalOffsetNeeded = true;
        /// <summary>
        /// Shift applied to each printed page outside preview, computed from the printer offset
        /// divided by the graphics DPI.
        /// </summary>
        private PointF m_ptPhysicalTranslate = PointF.Empty;
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int capindex);

		#region HTMLReportWindow
		/// <summary>
		/// Device must be non-null because its DeviceType is read. InitializeComponent runs first
		/// because it creates helpProvider. DeviceType is set before InitializeHelp because the
		/// help file name is built from it.
		/// </summary>
		public HTMLReportWindow(string reportTitle, IDevice Device, Form CntrlFrmWnd)
		{
			m_Device = Device;
			m_CntrlFrmWnd = CntrlFrmWnd;
			InitializeComponent();

			this.Text = m_ReportTitle = reportTitle;
			DeviceType = Device.DeviceType.ToString().Trim();
            InitializeHelp();
        }
        /// <summary>
        /// Points F1 help for this form at a fixed topic in the device type's compiled help file.
        /// The file sits under the ToolboxST install folder, in a subfolder named by the product
        /// version. InstallInfo.Versions is called before InstallInfo.ToolboxST is read. A
        /// DeviceType of "Abc" gives "&lt;ToolboxST&gt;\&lt;version&gt;\Abc_Editor.chm".
        /// </summary>
        public void InitializeHelp()
        {
            string devicetype = this.DeviceType;
            InstallInfo.Versions("ToolBoxST");
            string toolboxSTVersion = Path.Combine(InstallInfo.ToolboxST, Application.ProductVersion);
            string compiledHelpFileName = devicetype + "_Editor.chm";
            // "Technology_Editor.chm"
            string HelpFilePath = Path.Combine(toolboxSTVersion, compiledHelpFileName);
            helpProvider.HelpNamespace = HelpFilePath;
            helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
            string helpKeyWord = "CodingPracticesReport.htm";
            helpProvider.SetHelpKeyword(this, helpKeyWord);
            helpProvider.SetShowHelp(this, true);
        }
 
		#region Dispose
		/// <summary>
		/// Disposes the designer container, which owns the image list, and disposes the Menu and
		/// ContextMenu when they are set, before the base form runs its own cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				if (Menu != null)
				{
					Menu.Dispose();
				}

				if (ContextMenu != null)
				{
					ContextMenu.Dispose();
				}

			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HTMLReportWindow));
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.m_WbReportClientArea = new WebBrowser();
            this.ToolbarToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_TsBtnSave = new System.Windows.Forms.ToolStripButton();
            this.m_TsBtnPrint = new System.Windows.Forms.ToolStripButton();
            this.FileMenuStrip = new System.Windows.Forms.MenuStrip();
            this.m_TSMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.m_TsMenuItemFileSaveAsHTML = new System.Windows.Forms.ToolStripMenuItem();
            this.m_TSMenuItemFileSaveAsCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.m_TsMenuItemFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.m_TsMenuItemFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ReportWindowImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_RptHtmlSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.m_printDocument = new System.Drawing.Printing.PrintDocument();
            this.m_printDialog = new System.Windows.Forms.PrintDialog();
            this.m_RptCSVSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.ToolbarToolStrip.SuspendLayout();
            this.FileMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.Controls.Add(this.m_WbReportClientArea);
            resources.ApplyResources(this.toolStripContainer.ContentPanel, "toolStripContainer.ContentPanel");
            resources.ApplyResources(this.toolStripContainer, "toolStripContainer");
            this.toolStripContainer.Name = "toolStripContainer";
            // 
            // toolStripContainer.TopToolStripPanel
            // 
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.FileMenuStrip);
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.ToolbarToolStrip);
            // 
            // m_WbReportClientArea
            // 
            resources.ApplyResources(this.m_WbReportClientArea, "m_WbReportClientArea");
            this.m_WbReportClientArea.IsWebBrowserContextMenuEnabled = false;
            this.m_WbReportClientArea.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_WbReportClientArea.Name = "m_WbReportClientArea";
            this.m_WbReportClientArea.WebBrowserShortcutsEnabled = false;
            this.m_WbReportClientArea.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.m_WbReportClientArea_DocumentCompleted);
            // 
            // ToolbarToolStrip
            // 
            this.ToolbarToolStrip.AllowMerge = false;
            resources.ApplyResources(this.ToolbarToolStrip, "ToolbarToolStrip");
            this.ToolbarToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolbarToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_TsBtnSave,
            this.m_TsBtnPrint});
            this.ToolbarToolStrip.Name = "ToolbarToolStrip";
            this.ToolbarToolStrip.ShowItemToolTips = false;
            // 
            // m_TsBtnSave
            // 
            this.m_TsBtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_TsBtnSave, "m_TsBtnSave");
            this.m_TsBtnSave.Name = "m_TsBtnSave";
            this.m_TsBtnSave.Click += new System.EventHandler(this.m_TsBtnSave_Click);
            // 
            // m_TsBtnPrint
            // 
            this.m_TsBtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_TsBtnPrint, "m_TsBtnPrint");
            this.m_TsBtnPrint.Name = "m_TsBtnPrint";
            this.m_TsBtnPrint.Click += new System.EventHandler(this.m_TsBtnPrint_Click);
            // 
            // FileMenuStrip
            // 
            resources.ApplyResources(this.FileMenuStrip, "FileMenuStrip");
            this.FileMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_TSMenuItemFile,
            this.helpToolStripMenuItem});
            this.FileMenuStrip.Name = "FileMenuStrip";
            // 
            // m_TSMenuItemFile
            // 
            this.m_TSMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_TsMenuItemFileSaveAsHTML,
            this.m_TSMenuItemFileSaveAsCSV,
            this.m_TsMenuItemFilePrint,
            this.m_TsMenuItemFileClose});
            this.m_TSMenuItemFile.Name = "m_TSMenuItemFile";
            resources.ApplyResources(this.m_TSMenuItemFile, "m_TSMenuItemFile");
            // 
            // m_TsMenuItemFileSaveAsHTML
            // 
            this.m_TsMenuItemFileSaveAsHTML.Name = "m_TsMenuItemFileSaveAsHTML";
            resources.ApplyResources(this.m_TsMenuItemFileSaveAsHTML, "m_TsMenuItemFileSaveAsHTML");
            this.m_TsMenuItemFileSaveAsHTML.Click += new System.EventHandler(this.m_TsMenuItemFileSave_Click);
            // 
            // m_TSMenuItemFileSaveAsCSV
            // 
            this.m_TSMenuItemFileSaveAsCSV.Name = "m_TSMenuItemFileSaveAsCSV";
            resources.ApplyResources(this.m_TSMenuItemFileSaveAsCSV, "m_TSMenuItemFileSaveAsCSV");
            this.m_TSMenuItemFileSaveAsCSV.Click += new System.EventHandler(this.m_TSMenuItemFileSaveAsCSV_Click);
            // 
            // m_TsMenuItemFilePrint
            // 
            this.m_TsMenuItemFilePrint.Name = "m_TsMenuItemFilePrint";
            resources.ApplyResources(this.m_TsMenuItemFilePrint, "m_TsMenuItemFilePrint");
            this.m_TsMenuItemFilePrint.Click += new System.EventHandler(this.m_TsMenuItemFilePrint_Click);
            // 
            // m_TsMenuItemFileClose
            // 
            this.m_TsMenuItemFileClose.Name = "m_TsMenuItemFileClose";
            resources.ApplyResources(this.m_TsMenuItemFileClose, "m_TsMenuItemFileClose");
            this.m_TsMenuItemFileClose.Click += new System.EventHandler(this.m_TsMenuItemFileClose_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // m_ReportWindowImageList
            // 
            this.m_ReportWindowImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ReportWindowImageList.ImageStream")));
            this.m_ReportWindowImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ReportWindowImageList.Images.SetKeyName(0, "Save.bmp");
            this.m_ReportWindowImageList.Images.SetKeyName(1, "Print.bmp");
            // 
            // m_printDocument
            // 
            this.m_printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.m_printDocument_PrintPage);
            this.m_printDocument.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.m_printDocument_EndPrint);
            this.m_printDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.m_printDocument_BeginPrint);
            // 
            // m_printDialog
            // 
            this.m_printDialog.Document = this.m_printDocument;
            this.m_printDialog.UseEXDialog = true;
            // 
            // printPreviewDialog
            // 
            resources.ApplyResources(this.printPreviewDialog, "printPreviewDialog");
            this.printPreviewDialog.Name = "printPreviewDialog";
            // 
            // HTMLReportWindow
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.toolStripContainer);
            this.MainMenuStrip = this.FileMenuStrip;
            this.Name = "HTMLReportWindow";
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.ToolbarToolStrip.ResumeLayout(false);
            this.ToolbarToolStrip.PerformLayout();
            this.FileMenuStrip.ResumeLayout(false);
            this.FileMenuStrip.PerformLayout();
            this.ResumeLayout(false);
        }

		#endregion

        
		#region helpToolStripMenuItem_Click
		/// <summary>
		/// Help menu item opens the same topic that OnHelp opens.
		/// </summary>
		private void helpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OnHelp();
		}
		#endregion

		#region LocatorStrings
		/// <summary>
		/// Must be non-null before the user clicks in the report, because LocateSelectedItem calls
		/// ContainsKey on it.
		/// </summary>
		public StringDictionary LocatorStrings
		{
			get { return m_LocatorStrings; }
			set { m_LocatorStrings = value; }
		}
		#endregion

		#region SelectedReports
		/// <summary>
		/// If this is null, every section's report type is the empty string, so no data cells
		/// become links.
		/// </summary>
		public string[] SelectedReports
		{
			get { return m_SelectedReports; }
			set { m_SelectedReports = value; }
		}
		#endregion

		#region ReportHeader
		/// <summary>
		/// Appears in the page title row, on the second CSV line, and as the print job's document
		/// name.
		/// </summary>
		public string ReportHeader
		{
			get { return m_ReportHeader; }
			set { m_ReportHeader = value; }
		}
		#endregion

		#region ColumnDescriptions
		public string[] ColumnDescriptions
		{
			get { return m_ColumnDescriptions; }
			set { m_ColumnDescriptions = value; }
		}
		#endregion

		#region InformationTable
		public HtmlReportTableInfo InformationTable
		{
			get { return m_InformationTable; }
			set { m_InformationTable = value; }
		}
		#endregion

		#region DeviceName
		/// <summary>
		/// Used as the start of the display context built by GetDisplayContext.
		/// </summary>
		public string DeviceName
		{
			get { return m_DeviceName; }
			set { m_DeviceName = value; }
		}
		#endregion

		#region DeviceType
		/// <summary>
		/// Set by the constructor from the device; InitializeHelp and OnHelp build the help file
		/// name from it.
		/// </summary>
		public string DeviceType
		{
			get { return m_DeviceType; }
			set { m_DeviceType = value; }
		}
		#endregion

		#region NoData
		public string NoData
		{
			get { return m_NoData; }
			set { m_NoData = value;}
		}
		#endregion

		#region LocateSelectedItem
		/// <summary>
		/// Navigates the owning component window to the item behind a clicked link. The window is
		/// restored if it is minimized, then asked to navigate with NavigateToPhase2. Any exception
		/// in these steps shows a navigation error box instead of escaping the click handler.
		/// </summary>
		private void LocateSelectedItem(string VariableName)
		{
			// Text that is not a key in LocatorStrings returns at once, so clicks on plain text or
			// empty areas do nothing.
			if(!m_LocatorStrings.ContainsKey(VariableName))
			{
				return;
			}
			Locator locator = null;
			ComponentFrameWnd window = m_CntrlFrmWnd as ComponentFrameWnd;	
			if(window == null)
			{
				return;
			}
			string locatorStr = m_LocatorStrings[VariableName];
			// A locator string equal to VARIABLE_NOT_DEFINED, in any letter case, shows an
			// undefined variable message and does not navigate.
			if ((locatorStr != null) && (locatorStr.ToUpper().Equals("VARIABLE_NOT_DEFINED")))
			{
				MessageBox.Show(ReportComponentUIResources.UndefinedVariableErrorMsg, ReportComponentUIResources.NavigationErrorMsg);
				return;
			}
			locator = new Locator(locatorStr);		
			if(locator == null)
			{
				return;
			}					 

			//To verify the locator before navigation
			try
			{
				//Bring the window in Normal state if its current state is Minimized
				if(window.WindowState == FormWindowState.Minimized)
				{
					window.WindowState = FormWindowState.Normal;
				}

				//Now Navigate to the locator
				if(!window.NavigateToPhase2(locator, 1))
				{
					return;
				}
				// The window comes to the front only after NavigateToPhase2 reports success.
				window.BringToFront();
			}
			catch
			{
				MessageBox.Show(ReportComponentUIResources.NavigationErrorMsg, ReportComponentUIResources.NavigationError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		#endregion

		#region GetReportType
		/// <summary>
		/// Returns the type of the n-th "H" row. A null SelectedReports gives an empty string, and
		/// an index past the end of the array throws IndexOutOfRangeException.
		/// </summary>
		private string GetReportType(int ReportTypeIndex)
		{
			if (m_SelectedReports != null)
			{
				return m_SelectedReports[ReportTypeIndex];
			}
			return "";
		}

		#endregion

		#region CreateReport
		/// <summary>
		/// Builds the full HTML page and, as a side effect, stores the CSV form in m_CsvReport. The
		/// first cell of each row is a tag, compared without regard to case, that picks the layout.
		/// "H-" gives spanned headers, and "H" gives column headers that also start a new report
		/// type. "D" gives data, "CD" and "CH" give one full-width row per cell, and "T" gives a
		/// table break. Any other tag gives header cells that appear only in the HTML.
		/// </summary>
		private string CreateReport(ArrayList tableRows)
		{
			StringBuilder sbCreateReport = new StringBuilder();
			HtmlReportUtility hUtil = new HtmlReportUtility();
			
			sbCreateReport.Append(hUtil.MakeNewHtmlFormTags(m_ReportTitle) );
			sbCreateReport.Append(hUtil.AddRNToFormatTag());

			sbCreateReport.Append(hUtil.GetHTMLElementTag("body", "") +hUtil.AddRNToFormatTag());

			sbCreateReport.Append(AddReportTitle());
			//Build the CSV report
			StringBuilder sbcsvReport = new StringBuilder();
			// The CSV begins with a title line and a header line stamped with the current time.
			// Every later row opens with a line break and every cell ends with a comma, so the
			// data row {"D","a","b"} adds "\r\na,b,".
			sbcsvReport.Append(m_ReportTitle+ "," + "\r\n");
			sbcsvReport.Append(m_ReportHeader + "," + System.DateTime.Now.ToString() + "," + "\r\n");

			int selectedReportTypeIndex = 0;
			string selectedReportType = null;
			// A null list, or one with a single row, counts as empty: one header cell holding
			// NoData is written and the rows are not read.
			if ( (tableRows == null) || (tableRows.Count <= 1))
			{
				sbCreateReport.Append(hUtil.GetHTMLElementTag("table","width=100% border=1 cellpadding=2% cellspacing=0" ) + hUtil.AddRNToFormatTag());
								
				sbCreateReport.Append(hUtil.GetHTMLElementTag("tr", "") + hUtil.AddRNToFormatTag());
			
				sbCreateReport.Append(hUtil.GetHTMLElementTag("th", "class=data_header align=left") + m_NoData + hUtil.GetHTMLElementTag("/th",""));
				
				sbCreateReport.Append(hUtil.GetHTMLElementTag("/tr","") + hUtil.AddRNToFormatTag());

				sbcsvReport.Append(m_NoData + ",");
			}
			else
			{
				sbCreateReport.Append(hUtil.GetHTMLElementTag("table","border=1 cellpadding=2% cellspacing=0" ) +hUtil.AddRNToFormatTag());
			
				foreach(StringCollection sc in tableRows)
				{
					// A tag such as "H-2-3" is split on '-' into {"H","2","3"}, and cell i gets
					// colspan colSpans[i]. So {"H-2-3","Inputs","Outputs"} puts "Inputs" over two
					// columns and "Outputs" over three. The tag needs one span for each cell that
					// follows it.
					if(sc[0].ToUpper().StartsWith("H-"))
					{
						string[] colSpans = sc[0].Split(new char[]{'-'});
						
						sbCreateReport.Append(hUtil.GetHTMLElementTag("tr" ,"") +hUtil.AddRNToFormatTag());
						sbcsvReport.Append("\r\n");

						for(int columnInRowIdx = 1; columnInRowIdx < sc.Count; columnInRowIdx++)
						{
							string span = "class=data_header colspan=" + colSpans[columnInRowIdx];
							sbCreateReport.Append(hUtil.GetHTMLElementTag("th", span ));
							// An empty cell shows a non-breaking space in the HTML and stays an
							// empty field in the CSV.
							if(sc[columnInRowIdx].Length > 0)
							{
								sbCreateReport.Append(sc[columnInRowIdx]);
								sbcsvReport.Append(m_CsvFields.Field(sc[columnInRowIdx]) + ",");
							}
							else
							{
								sbCreateReport.Append(hUtil.GetNonBlankSpace());
								sbcsvReport.Append(",");
							}
							sbCreateReport.Append(hUtil.GetHTMLElementTag("/th","") +hUtil.AddRNToFormatTag());

						}
						
						sbCreateReport.Append(hUtil.GetHTMLElementTag("/tr","") + hUtil.AddRNToFormatTag());
					}
					else if(sc[0].ToUpper() == "H")
					{
						// Each "H" row moves to the next entry of SelectedReports; the "D" rows
						// that follow are matched against this type to choose their link columns.
						selectedReportType = GetReportType(selectedReportTypeIndex);
						selectedReportTypeIndex++;
						
						sbCreateReport.Append(hUtil.GetHTMLElementTag("tr",  "" ) + hUtil.AddRNToFormatTag());
						sbcsvReport.Append("\r\n");

						for(int columnInRowIdx = 1; columnInRowIdx < sc.Count; columnInRowIdx++)
						{
							sbCreateReport.Append(hUtil.GetHTMLElementTag("th", "class=data_header" ) + sc[columnInRowIdx] + hUtil.GetHTMLElementTag("/th", "") + hUtil.AddRNToFormatTag());
							sbcsvReport.Append(m_CsvFields.Field(sc[columnInRowIdx]) + ",");
						}
						
						sbCreateReport.Append(hUtil.GetHTMLElementTag("/tr", "" ) + hUtil.AddRNToFormatTag());
					}
					else if(sc[0].ToUpper() == "D")
					{
						sbCreateReport.Append(hUtil.GetHTMLElementTag("tr", "" ) + hUtil.AddRNToFormatTag());
						sbcsvReport.Append("\r\n");

						// selectedReportType comes from an earlier "H" row, so a "D" row must not
						// come before the first "H" row.
						for(int columnInRowIdx = 1; columnInRowIdx < sc.Count; columnInRowIdx++)
						{
							sbCreateReport.Append(hUtil.GetHTMLElementTag("td", "class=data"));
							//For Unwritten Variables the non-empty cells of
							//columns #2 and #4 are clickable links
							if(selectedReportType.ToUpper().Trim() == "UNWRITTEN VARIABLES")
							{
								if( (columnInRowIdx == 1) ||  (columnInRowIdx == 3) )
								{
									if( (sc[columnInRowIdx] == null) || (sc[columnInRowIdx].Trim().Length == 0) )
									{
										sbCreateReport.Append(hUtil.GetNonBlankSpace());
										sbCreateReport.Append(hUtil.GetHTMLElementTag("/td", "") + hUtil.AddRNToFormatTag());
										sbcsvReport.Append(",");
									}
									else
									{
										// A link cell is an anchor with a JavaScript: href, so
										// clicking it stays on the page; Document_Click then
										// passes the cell text to LocateSelectedItem. Link cells
										// and blank cells close their own td and use continue to
										// skip the shared closing step below.
										sbCreateReport.Append(hUtil.GetHTMLElementTag("a", "href=JavaScript:" ));
										sbCreateReport.Append(sc[columnInRowIdx]);
										sbCreateReport.Append(hUtil.GetHTMLElementTag("/a", ""));
										sbCreateReport.Append(hUtil.GetHTMLElementTag("/td", "") + hUtil.AddRNToFormatTag());
										sbcsvReport.Append(m_CsvFields.Field(sc[columnInRowIdx]) + ",");
									}
									continue;
								}
							}

							//For Multiple Writes the non-empty cells of
							//columns #2, #4, #5, #6 and #7 are clickable links
							if(selectedReportType.ToUpper().Trim() == "MULTIPLE WRITES")
							{
								if( (columnInRowIdx == 1) ||  (columnInRowIdx == 3) ||  
									(columnInRowIdx == 4) || (columnInRowIdx == 5) || (columnInRowIdx == 6)  )
								{
									if( (sc[columnInRowIdx] == null) || (sc[columnInRowIdx].Trim().Length == 0) )
									{
										sbCreateReport.Append(hUtil.GetNonBlankSpace());
										sbCreateReport.Append(hUtil.GetHTMLElementTag("/td", "") + hUtil.AddRNToFormatTag());
										sbcsvReport.Append(",");
									}
									else
									{
										sbCreateReport.Append(hUtil.GetHTMLElementTag("a", "href=JavaScript:" ));
										sbCreateReport.Append(sc[columnInRowIdx]);
										sbCreateReport.Append(hUtil.GetHTMLElementTag("/a", ""));
										sbCreateReport.Append(hUtil.GetHTMLElementTag("/td", "") + hUtil.AddRNToFormatTag());
										sbcsvReport.Append(m_CsvFields.Field(sc[columnInRowIdx]) + ",");
									}
									continue;
								}
							}

							//For "Multiple Output Assigned Variables" the non-empty cells of
							//columns #2 and #4 are clickable links
							if(selectedReportType.ToUpper().Trim() == "MULTIPLE OUTPUT ASSIGNED VARIABLES")
							{
								if( (columnInRowIdx == 1) ||  (columnInRowIdx == 3) )
								{
									if( (sc[columnInRowIdx] == null) || (sc[columnInRowIdx].Trim().Length == 0) )
									{
										sbCreateReport.Append(hUtil.GetNonBlankSpace());
										sbCreateReport.Append(hUtil.GetHTMLElementTag("/td", "") + hUtil.AddRNToFormatTag());
										sbcsvReport.Append(",");
									}
									else
									{
										sbCreateReport.Append(hUtil.GetHTMLElementTag("a", "href=JavaScript:" ));
										sbCreateReport.Append(sc[columnInRowIdx]);
										sbCreateReport.Append(hUtil.GetHTMLElementTag("/a", ""));
										sbCreateReport.Append(hUtil.GetHTMLElementTag("/td", "") + hUtil.AddRNToFormatTag());
										sbcsvReport.Append(m_CsvFields.Field(sc[columnInRowIdx]) + ",");
									}
									continue;
								}
							}
							
							//For "Unused I/O" the non-empty cells of
							//columns #2 and #7 are clickable links
							if(selectedReportType.ToUpper().Trim() == "UNUSED I/O")
							{
								if( (columnInRowIdx == 1) ||  (columnInRowIdx == 6) )
								{
									if( (sc[columnInRowIdx] == null) || (sc[columnInRowIdx].Trim().Length == 0) )
									{
										sbCreateReport.Append(hUtil.GetNonBlankSpace());
										sbCreateReport.Append(hUtil.GetHTMLElementTag("/td", "") + hUtil.AddRNToFormatTag());
										sbcsvReport.Append(",");
									}
									else
									{
										sbCreateReport.Append(hUtil.GetHTMLElementTag("a", "href=JavaScript:" ));
										sbCreateReport.Append(sc[columnInRowIdx]);
										sbCreateReport.Append(hUtil.GetHTMLElementTag("/a", ""));
										sbCreateReport.Append(hUtil.GetHTMLElementTag("/td", "") + hUtil.AddRNToFormatTag());
										sbcsvReport.Append(m_CsvFields.Field(sc[columnInRowIdx]) + ",");
									}
									continue;
								}
							}
							
							// Cells outside the link columns, and every cell of other report
							// types, are written as plain text, with an empty string replaced by a
							// non-breaking space.
							if(sc[columnInRowIdx].Length > 0)
							{
								sbCreateReport.Append(sc[columnInRowIdx]);
								sbcsvReport.Append(m_CsvFields.Field(sc[columnInRowIdx]) + ",");
							}
							else
							{
								sbCreateReport.Append(hUtil.GetNonBlankSpace());
								sbcsvReport.Append(",");
							}
							sbCreateReport.Append(hUtil.GetHTMLElementTag("/td", "") + hUtil.AddRNToFormatTag());
						}
						sbCreateReport.Append(hUtil.GetHTMLElementTag("/tr", "" ) + hUtil.AddRNToFormatTag());
					}
					else if(sc[0].ToUpper() == "CD")
					{
						// Each cell becomes its own HTML row spanning 20 columns, and its own CSV
						// line.
						for(int columnInRowIdx = 1; columnInRowIdx < sc.Count; columnInRowIdx++)
						{
							sbCreateReport.Append(hUtil.GetHTMLElementTag("tr", "") + hUtil.AddRNToFormatTag());
							sbcsvReport.Append("\r\n");
							sbCreateReport.Append(hUtil.GetHTMLElementTag("td", "class=data colspan=20" ));
							if(sc[columnInRowIdx].Length > 0)
							{
								sbCreateReport.Append(sc[columnInRowIdx]);
								sbcsvReport.Append(m_CsvFields.Field(sc[columnInRowIdx]) + ",");
							}
							else
							{
								sbCreateReport.Append(hUtil.GetNonBlankSpace());
								sbcsvReport.Append(",");
							}
							sbCreateReport.Append(hUtil.GetHTMLElementTag("/td", "") + hUtil.AddRNToFormatTag());
							sbCreateReport.Append(hUtil.GetHTMLElementTag("/tr", "" ) + hUtil.AddRNToFormatTag());
						}
					}
					else if(sc[0].ToUpper() == "CH")
					{
						// Works like "CD" but writes header cells, and the CSV gets a blank line
						// before each cell.
						for(int columnInRowIdx = 1; columnInRowIdx < sc.Count; columnInRowIdx++)
						{
							sbCreateReport.Append(hUtil.GetHTMLElementTag("tr", "") + hUtil.AddRNToFormatTag());
							sbcsvReport.Append("\r\n");
							sbcsvReport.Append("\r\n");
							sbCreateReport.Append(hUtil.GetHTMLElementTag("th", "class=data_header colspan=20" ));
							if(sc[columnInRowIdx].Length > 0)
							{
								sbCreateReport.Append(sc[columnInRowIdx]);
								sbcsvReport.Append(m_CsvFields.Field(sc[columnInRowIdx]) + ",");
							}
							else
							{
								sbCreateReport.Append(hUtil.GetNonBlankSpace());
								sbcsvReport.Append(",");
							}
							sbCreateReport.Append(hUtil.GetHTMLElementTag("/th", "") + hUtil.AddRNToFormatTag());
							sbCreateReport.Append(hUtil.GetHTMLElementTag("/tr", "" ) + hUtil.AddRNToFormatTag());
						}
					}
					else if(sc[0].ToUpper() == "T")
					{
						// Closes the current table and opens a new one after a line break, so each
						// section gets its own table; nothing is added to the CSV.
						sbCreateReport.Append(hUtil.GetHTMLElementTag("/table", "" ) +hUtil.AddRNToFormatTag());
						sbCreateReport.Append(hUtil.GetHTMLElementTag("br", "" ) +hUtil.AddRNToFormatTag());
						sbCreateReport.Append(hUtil.GetHTMLElementTag("table", "border=1 cellpadding=2% cellspacing=0"  ) +hUtil.AddRNToFormatTag());
					}
					else
					{
						// A row with any other tag is written as full-width header cells in the
						// HTML only; the CSV leaves these rows out.
						sbCreateReport.Append(hUtil.GetHTMLElementTag("tr" , "") + hUtil.AddRNToFormatTag());
						
						for(int columnInRowIdx = 1; columnInRowIdx < sc.Count; columnInRowIdx++)
						{
							sbCreateReport.Append(hUtil.GetHTMLElementTag("th", "class=data_header colspan=20" ));
							if(sc[columnInRowIdx].Length  > 0)
								sbCreateReport.Append(sc[columnInRowIdx]);
							else
								sbCreateReport.Append(hUtil.GetNonBlankSpace());
							sbCreateReport.Append(hUtil.GetHTMLElementTag("/th","") + hUtil.AddRNToFormatTag());
						}
						
						sbCreateReport.Append(hUtil.GetHTMLElementTag("/tr" , "") + hUtil.AddRNToFormatTag());
					
					}
				}
			}

			// Closes whichever table is open last: the no-data table, or the last one opened after
			// a "T" row.
			sbCreateReport.Append(hUtil.GetHTMLElementTag("/table","") + hUtil.AddRNToFormatTag());
			sbCreateReport.Append(hUtil.GetHTMLElementTag("/body","") +hUtil.AddRNToFormatTag());
			sbCreateReport.Append(hUtil.CloseHtml());

			// m_CsvReport is replaced on every call, so it always matches the HTML last returned.
			m_CsvReport = sbcsvReport.ToString();
			return sbCreateReport.ToString();
		}
		#endregion

		#region PopulateHtmlReport
		/// <summary>
		/// Builds and shows the report, creating the WaitForm before the work and disposing it
		/// after. Setting DocumentStream loads the page from memory as UTF-8 bytes, and when the
		/// load completes, click handling is hooked up. The row list is kept by reference, so later
		/// changes the caller makes to it reach the printout.
		/// </summary>
		public void PopulateHtmlReport(ArrayList tableRows)
		{ 
			WaitForm waitForm = new WaitForm(this, ReportComponentUIResources.WaitGenCPReport); 

            m_WbReportClientArea.Visible = true;           
			m_HtmlReport = CreateReport(tableRows);
            MemoryStream fileStream = new MemoryStream(UTF8Encoding.UTF8.GetBytes(m_HtmlReport));
            m_WbReportClientArea.DocumentStream = fileStream;
            
			// Save a copy of the table rows (for printing)
			m_tableRows = tableRows;
			waitForm.Dispose();
		}
		#endregion
	
		#region AddReportTitle()
		/// <summary>
		/// Returns a borderless full-width table followed by a line break. Its single row has three
		/// header cells: ReportHeader, a blank spacer, and the current date and time.
		/// </summary>
		private string AddReportTitle()
		{
			StringBuilder titleBuilder = new StringBuilder();           
			HtmlReportUtility hUtil = new HtmlReportUtility();
			//Add the HTML table content and tags
            titleBuilder.Append(hUtil.GetHTMLElementTag("table", "class=page_header width=100% border=0 cellpadding=2% cellspacing=0" ) + hUtil.AddRNToFormatTag());
				
			titleBuilder.Append(hUtil.GetHTMLElementTag("tr", "align=left" ) +hUtil.AddRNToFormatTag());

			
			titleBuilder.Append(hUtil.GetHTMLElementTag("th", "class=page_header ALIGN=left nowrap"  ));
            titleBuilder.Append(hUtil.GetHTMLElementTag("h3", "" ));
			titleBuilder.Append(m_ReportHeader);
			titleBuilder.Append(hUtil.GetHTMLElementTag("/th",""));
			
			titleBuilder.Append(hUtil.GetHTMLElementTag("th", "class=page_header ALIGN=left"));
            titleBuilder.Append(hUtil.GetHTMLElementTag("h3", "" ));
			titleBuilder.Append(hUtil.GetNonBlankSpace());
            titleBuilder.Append(hUtil.GetHTMLElementTag("/th", ""));
            
			System.DateTime currentDateTime = System.DateTime.Now;
			titleBuilder.Append(hUtil.GetHTMLElementTag("th", "class=page_header ALIGN=left nowrap"  ));
            titleBuilder.Append(hUtil.GetHTMLElementTag("h3", ""));
			titleBuilder.Append(currentDateTime.ToString());
			titleBuilder.Append(hUtil.GetHTMLElementTag("/th", "") + hUtil.AddRNToFormatTag());
            			
			titleBuilder.Append(hUtil.GetHTMLElementTag("/tr", "") + hUtil.AddRNToFormatTag());
			
			titleBuilder.Append(hUtil.GetHTMLElementTag("/table","") + hUtil.AddRNToFormatTag());

			titleBuilder.Append(hUtil.GetHTMLElementTag("br", "" ) + hUtil.AddRNToFormatTag());

			return titleBuilder.ToString();
		}
		#endregion

        #region AddReportInfoTable
        /// <summary>
        /// Returns a bordered two-column table titled with InformationTable.HTMLPageTitle, with one
        /// label and value row per entry, followed by a line break.
        /// </summary>
        private string AddReportInfoTable()
		{
            StringBuilder inforTableBuilder = new StringBuilder();
			HtmlReportUtility hUtil = new HtmlReportUtility();
            //Add the HTML table content and tags
            inforTableBuilder.Append(hUtil.GetHTMLElementTag("table", "border=1 cellpadding=2% cellspacing=0") + hUtil.AddRNToFormatTag());
			
            inforTableBuilder.Append(hUtil.GetHTMLElementTag("tr", "align=left") + hUtil.AddRNToFormatTag());
            inforTableBuilder.Append(hUtil.GetHTMLElementTag("th", "class=data_header ALIGN=center nowrap colspan=2"));
            inforTableBuilder.Append(m_InformationTable.HTMLPageTitle);
            inforTableBuilder.Append(hUtil.GetHTMLElementTag("/th", "") + hUtil.AddRNToFormatTag());
            inforTableBuilder.Append(hUtil.GetHTMLElementTag("/tr", "") + hUtil.AddRNToFormatTag());

			// Pads the shorter of HTMLLabels and HTMLInfos with non-breaking spaces so that every
			// row has both cells, changing the lists in place. With 3 labels and 1 info, two blank
			// infos are added and three rows are written.
			if(m_InformationTable.HTMLLabels.Count < m_InformationTable.HTMLInfos.Count)
			{
				for(int idx = m_InformationTable.HTMLLabels.Count; idx < m_InformationTable.HTMLInfos.Count; idx++)
				{
					m_InformationTable.HTMLLabels.Add(hUtil.GetNonBlankSpace());
				}
			}
			if(m_InformationTable.HTMLInfos.Count < m_InformationTable.HTMLLabels.Count)
			{
				for(int idx = m_InformationTable.HTMLInfos.Count; idx < m_InformationTable.HTMLLabels.Count; idx++)
				{
					m_InformationTable.HTMLInfos.Add(hUtil.GetNonBlankSpace());
				}
			}

			for(int idx =0; idx < m_InformationTable.HTMLLabels.Count; idx++)
			{
                //Add Label and Info
                inforTableBuilder.Append(hUtil.GetHTMLElementTag("tr", "align=left") + hUtil.AddRNToFormatTag());
                inforTableBuilder.Append(hUtil.GetHTMLElementTag("th", "class=data ALIGN=left nowrap"));
                // Length is read on each entry, so neither list may hold null.
                if (m_InformationTable.HTMLLabels[idx].Length == 0)
                {
                    inforTableBuilder.Append(hUtil.GetNonBlankSpace());
                }
                else
                {
                    inforTableBuilder.Append(m_InformationTable.HTMLLabels[idx]);
                }
                inforTableBuilder.Append(hUtil.GetHTMLElementTag("/th", "") + hUtil.AddRNToFormatTag());

                inforTableBuilder.Append(hUtil.GetHTMLElementTag("td", "class=data ALIGN=left"));
                if (m_InformationTable.HTMLInfos[idx].Length == 0)
                {
                    inforTableBuilder.Append(hUtil.GetNonBlankSpace());
                }
                else
                {
                    inforTableBuilder.Append(m_InformationTable.HTMLInfos[idx]);
                }
                inforTableBuilder.Append(hUtil.GetHTMLElementTag("/td", "") + hUtil.AddRNToFormatTag());
                inforTableBuilder.Append(hUtil.GetHTMLElementTag("/tr", "") + hUtil.AddRNToFormatTag());
			}
			
            //Add Close Table tag
            inforTableBuilder.Append(hUtil.GetHTMLElementTag("/table", "") + hUtil.AddRNToFormatTag());

            inforTableBuilder.Append(hUtil.GetHTMLElementTag("br", "" ) + hUtil.AddRNToFormatTag());
			return inforTableBuilder.ToString();
		}
        #endregion

        #region GetDisplayContext
		/// <summary>
		/// Splits a dotted path into a header path and a context that starts with DeviceName. Dots
		/// inside single quotes are kept, and all other dots become '^' and act as separators. The
		/// first segment is dropped. The second segment starts the header, with DeviceName as the
		/// context. Each later segment holding '[' adds its name to the header and its quoted index
		/// to the context; later segments without '[' add nothing. With DeviceName "D1",
		/// "Dev.Blk.V['p.q']" gives header "Blk.V" and context "D1.[p.q]"; "V['3']" would give
		/// "D1.3".
		/// </summary>
		private void GetDisplayContext(out string displayContext, out string displayContextHeader, string context)
		{
			//Replace any '.' (dots) found outside single quotes(') with '^'
			bool escapeDots = false;
			char[] currentContext = new char[context.Length];
			
			for(int i=0; i<context.Length; i++)
			{
				if(context[i] == '.')
				{
					if(!escapeDots)
					{
						currentContext[i] = '^';
					}
					else
					{
						currentContext[i] = context[i];
					}
				}
				else
				{
					currentContext[i] = context[i];
				}
				
				// The quote test runs after the copy, so the quote character itself is kept and
				// only the dots after it are protected.
				if(context[i] == '\'' )
				{
					escapeDots = !escapeDots;
				}

			}

			string contexttemp = new string(currentContext);

			displayContextHeader = null;
			displayContext = null;
			string[] vars, index;
			string[] split =  contexttemp.Split(new char[]{'^'}, contexttemp.Length );
			for (int i=0; i<split.Length; i++)
			{
				if(i == 0)
				{
					continue;
				}
				if (i == 1 )
				{
					displayContextHeader = split[1];
					displayContext = m_DeviceName;
					continue;
				}
				if( i >= 2)
				{
					//checks context has index
					if (split[i].IndexOfAny(new char[] {'['}) >= 0)
					{
						vars = split[i].Split(new char[]{'['},2);
						// The index must be in single quotes: splitting "'p.q']" on the quote
						// gives {"", "p.q", "]"}, and index[1] is the quoted text.
						index = vars[1].Split(new char[]{'\''},3);
						displayContextHeader = displayContextHeader + '.' + vars[0];
						if ( index[1].IndexOfAny(new char[]{'.'}) < 0)
						{
							displayContext = displayContext + '.' + index[1];
						}
						else
						{
							displayContext = displayContext + ".[" + index[1] + ']';
						}
					}
				}
				
			}
			
			
			// A context with no dot outside quotes yields one segment, so both outputs are the
			// context unchanged.
			if(displayContextHeader == null) // same context
			{
				displayContextHeader = context;
				displayContext = context;
			}
			

		}
        #endregion

        #region Print
		/// <summary>
		/// Creates a new ReportPrintDialog each time, with this window as the printout source, and
		/// shows it modally. PrePrint reads this dialog's settings, so Print or PrintPreview must
		/// run before it.
		/// </summary>
		private void Print()
		{
			m_ReportPrintDialog = new ReportPrintDialog(this, m_Device, "Coding Practice Report(s) for ");
            m_ReportPrintDialog.InitPrintout(this);
            m_ReportPrintDialog.ShowDialog(this);   
		}
        #endregion

        #region PrintPreview
		/// <summary>
		/// Does the same as Print; whether the output is a preview is read later from the dialog's
		/// IsPreview.
		/// </summary>
		private void PrintPreview()
		{
			m_ReportPrintDialog = new ReportPrintDialog(this, m_Device, "Coding Practice Report(s) for ");
            m_ReportPrintDialog.InitPrintout(this);
            m_ReportPrintDialog.ShowDialog(this);  
		}
        #endregion

        #region PrinterManagerCode
        /// <summary>
        /// Each job gets a fresh PrintManager over m_printDocument, with this window added as its
        /// target, and the printout is generated before any page is requested. m_Manager is set
        /// last, so PrintPage only sees a manager that is ready.
        /// </summary>
        private void m_printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            PrintManager manager = new PrintManager(m_printDocument);

            if (m_bPreview)
            {
                manager.Preview = true;
                m_bPreview = false;
            }

            BuildPrintout(manager);
            manager.GeneratePrintout(null);

            m_printDocument.DocumentName = m_ReportHeader;
            m_Manager = manager;
        }

        private void m_printDocument_EndPrint(object sender, PrintEventArgs e)
        {
            m_Manager = null;
        }

        /// <summary>
        /// While the flag is set, reads the printer's physical offset from the device context and
        /// turns it into a negative shift of dots divided by dots per inch. For example, 50 dots at
        /// 600 DPI gives -0.0833. The HDC is released before the Graphics is used again.
        /// </summary>
        private void m_printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (m_bPhysicalOffsetNeeded)
            {
                // compensate for the printer's physical offset
                IntPtr hdc = e.Graphics.GetHdc();
                int nOfX = GetDeviceCaps(hdc, PHYSICALOFFSETX);
                int nOfY = GetDeviceCaps(hdc, PHYSICALOFFSETY);
                
                e.Graphics.ReleaseHdc(hdc);
                m_ptPhysicalTranslate = new PointF(
                    -(float)nOfX / e.Graphics.DpiX,
                    -(float)nOfY / e.Graphics.DpiY);

            }

            // The shift is applied only outside preview. m_Manager must be set, which BeginPrint
            // ensures for the running job.
            if (!m_Manager.Preview)
            {
                e.Graphics.TranslateTransform(m_ptPhysicalTranslate.X, m_ptPhysicalTranslate.Y);
            }

            m_Manager.Print(e);
        }
        #endregion

        #region BuildPrintout
        /// <summary>
        /// Adds this window to the manager's current section, so the manager lays it out through
        /// IPrintable.PrePrint.
        /// </summary>
        protected void BuildPrintout(PrintManager manager)
        {
            manager.CurrentSection.Targets.Add( this );
        }
        #endregion

        #region CalculateScale
        /// <summary>
        /// Returns the font size in points divided by 12 and then by this form's screen DPI. A
        /// 10-point table font at 96 DPI gives 10 / 12 / 96 ≈ 0.000868. If anything in the try
        /// throws, 100 is returned instead.
        /// </summary>
        private float CalculateScale(IPrintManager printManager)
        {
            Graphics g = null;

            try
            {
                g = CreateGraphics();

                float dpiX = g.DpiX;
                float rawFontSize = printManager.Settings.TableFont.SizeInPoints;
                float rawFixedWidth = 12;
                return rawFontSize / rawFixedWidth / dpiX;
            }
            catch
            {
                return 100;
            }
            finally
            {
                g.Dispose();
            }
        }
        #endregion

        #region PrePrint
        /// <summary>
        /// Lays out the printout from the rows kept by PopulateHtmlReport: a title, then for each
        /// "H" row a caption with the report type and a new table whose columns are that row's
        /// cells. Each table is filled by the "D" rows that follow it, and rows with other tags are
        /// ignored here. PopulateHtmlReport and Print must both have run, because m_tableRows and
        /// m_ReportPrintDialog are read.
        /// </summary>
        public void PrePrint(IPrintManager printManager)
        {
            
            int selectedReportTypeIndex = 0;
            string selectedReportType = null;
            PrintHelperComplexTable printTable = null;
            int iCount = 0;
            float calcScale = 0f;

            string sColumns = null;
            string sColumnsD = null;
            StringCollection columnNames = null;
            string[] sColNameArr = null;

            // Delimiter that joins column names and cell values into the single strings that
            // PrintHelperComplexTable takes.
            char cDelim = (char)195;

            //DISPLAY TITLE
            PrintHelperSectionTitle pUtilityTitle = new PrintHelperSectionTitle(string.Format("{0}", m_ReportTitle), "", "", true);
            pUtilityTitle.PrePrint(printManager);

            //DISPLAY DETAILS
            PrintHelperWhitespace whiteSpace = new PrintHelperWhitespace(0.1f, false);
            whiteSpace.PrePrint(printManager);
            if (m_ReportPrintDialog.IsPreview)
            {
                 string s = ReportComponentUIResources.WaitGenPrevReport;
            }
            else
            {
                 string s = ReportComponentUIResources.WaitGenPrintPages;
            }
            
			foreach(StringCollection sc in m_tableRows)
			{
				if(sc[0].ToUpper() == "H")
				{
					// Hands the previous section's finished table to the manager before a new one
					// starts.
					if (printTable != null)
					{
						//Finish printing the 'D' type rows
						printTable.PrePrint(printManager);
						printTable = null;
					}
					// Column count and names are reset for each section, so each "D" row uses the
					// columns of the nearest "H" row above it.
					iCount = 0;
					columnNames = new StringCollection();
                    selectedReportType = GetReportType(selectedReportTypeIndex);
					selectedReportTypeIndex++;

                    sColumns = "";
                    sColumnsD = new string(cDelim, 1);
                    for (int columnInRowIdx = 1; columnInRowIdx < sc.Count; columnInRowIdx++)
					{
                        if (sColumns.Length > 0)
                        {
                            sColumns = sColumns + sColumnsD + sc[columnInRowIdx].ToString();
                        }
                        else
                        {
                            sColumns = sColumns + sc[columnInRowIdx].ToString();
                        }
                        iCount++;
                        columnNames.Add(sc[columnInRowIdx].ToString());
                    }
                    // The column spec is the header cells joined with cDelim, so the cells "Name"
                    // and "Type" give "Name", cDelim, "Type".
                    printTable = new PrintHelperComplexTable(sColumns, false, true);
                    //print total number of pages based on user print selection
                    if (m_ReportPrintDialog.IsPreview)
                    {
                        printTable.Preview = m_ReportPrintDialog.IsPreview;
                        //Save IsAllPages flag only for Preview
                        if (m_ReportPrintDialog.IsAllPages)
                        {
                            printTable.IsAllPages = m_ReportPrintDialog.IsAllPages;
                        }
                        //Generate preview based on user selection
                        //hardcode it to -1 so that cancel ok page is included
                        else
                        {
                            printTable.TotalPages = m_ReportPrintDialog.TotalPages-1;
                        }
                    }                  
                    //Calculate the font scale
                    calcScale = CalculateScale(printManager);
                    // The report type name is printed as a caption above each table, followed by a
                    // small gap.
                    PrintHelperSimpleText phText = new PrintHelperSimpleText(selectedReportType, false);
                    phText.PrePrint(printManager);
                    PrintHelperWhitespace phWhitespace = new PrintHelperWhitespace(0.1f, false);
                    phWhitespace.PrePrint(printManager);
                    sColNameArr = new string[columnNames.Count];
                    columnNames.CopyTo(sColNameArr, 0);
                }
                else if (sc[0].ToUpper() == "D")
                {
                    string sTotalString = "";
                    float[] widths = new float[iCount];
                    int k = 0;
                    //Calculate widths and allocate array space
                    for (int iCounter = 0; iCounter < iCount; iCounter++)
                    {
                        // Widths are recomputed from every "D" row and replace the table's widths.
                        // Each column uses the longer of its header and this row's cell, times 15
                        // and the scale: a 4-character header over a 12-character cell at 10
                        // points and 96 DPI gives 12 × 15 × 0.000868 ≈ 0.156. The row needs at
                        // least as many cells after its tag as the header had.
                        float fWidth = Math.Max((float)sColNameArr[iCounter].Length, (float)sc[iCounter + 1].ToString().Length);
                        float fLineWidth = fWidth * 15;
                        widths[k] = fLineWidth * calcScale;
                        k++;
                    }

                    printTable.Widths = widths;
                    sTotalString = "";
                    for (int j = 1; j <= iCount; j++)
                    {
                        string sCellToPrint = sc[j].ToString();
                        // An empty cell prints as a single space.
                        if ((sCellToPrint == null) || (sCellToPrint == String.Empty))
                        {
                            sCellToPrint = " ";
                        }

                        if (sTotalString.Length > 0)
                        {
                            sTotalString = sTotalString + sColumnsD + sCellToPrint;
                        }
                        else
                        {
                            sTotalString = sTotalString + sCellToPrint;
                        }
                    }

                    printTable.AddRow(sTotalString);
                }
            }
            // Hands over the table of the last section, since no later "H" row does it.
            if (printTable != null)
            {
                printTable.PrePrint(printManager);
            }
        }
        #endregion

        #region SaveAsCSV
		/// <summary>
		/// Asks for a file until m_CsvReport has been written or the dialog is cancelled. An
		/// illegal name or a failed write shows a message and reopens the dialog. The file is
		/// overwritten and closed in finally, and the cursor is restored in every case.
		/// </summary>
		private void SaveAsCSV()
		{
			m_RptCSVSaveFileDialog.Title = ReportComponentUIResources.CodingPracticeReportSaveAsCSVDialogTitle;
			m_RptCSVSaveFileDialog.RestoreDirectory = true;
			m_RptCSVSaveFileDialog.OverwritePrompt = true;			
			m_RptCSVSaveFileDialog.FileName = ReportComponentUIResources.SaveAsCSVFilePrmptName;
			m_RptCSVSaveFileDialog.DefaultExt = "CSV";
			m_RptCSVSaveFileDialog.ValidateNames = true;
			m_RptCSVSaveFileDialog.Filter="CSV files(*.CSV)|*.CSV";

			bool done = false ;
			do 
			{
				if ( m_RptCSVSaveFileDialog.ShowDialog() == DialogResult.OK)
				{
					this.Cursor = Cursors.WaitCursor;
					string filePath = m_RptCSVSaveFileDialog.FileName ;
					StreamWriter resultFile = null ;
					string warningMessage = null;
					string illegalCharacters = null;
					try
					{
						string proposedFileName = Path.GetFileNameWithoutExtension(filePath);
						// Only the name without its extension is checked;
						// FileUtils.IsLegalFileName supplies the warning text shown to the user.
						if(!FileUtils.IsLegalFileName(proposedFileName, ref warningMessage, ref illegalCharacters))
                        {
                            MessageBox.Show(this, warningMessage, ReportComponentUIResources.IllegalFileNameError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						else
						{
							resultFile = new StreamWriter(filePath, false ) ; // Never append
							resultFile.Write(m_CsvReport);
							done = true;
						}
					}
					catch (System.Exception ex)
					{
						ExceptionMessageBox.Show(this, ex);
					}
					finally
					{
						if ( resultFile != null )
						{
							resultFile.Close();						
						}

						this.Cursor = Cursors.Default;
					}
				}
				else
				{
					// User cancelled the SaveAs File dialog
					done = true;
				}
			} while( ! done);
		}
		#endregion

        #region SaveAsHTML
		/// <summary>
		/// Follows the same ask, check, write and retry loop as SaveAsCSV, but writes the HTML with
		/// its navigation links removed.
		/// </summary>
		private void SaveAsHTML()
		{
			m_RptHtmlSaveFileDialog.Title = ReportComponentUIResources.CodingPracticeReportSaveAsHTMLDialogTitle;
			m_RptHtmlSaveFileDialog.RestoreDirectory = true;
			m_RptHtmlSaveFileDialog.OverwritePrompt = true;			
			m_RptHtmlSaveFileDialog.FileName = ReportComponentUIResources.SaveAsHTMLFilePrmptName;
			m_RptHtmlSaveFileDialog.DefaultExt = "html";
			m_RptHtmlSaveFileDialog.ValidateNames = true;
			m_RptHtmlSaveFileDialog.Filter="HTML files(*.html)|*.html";
			
			bool done = false ;
			do 
			{
				if ( m_RptHtmlSaveFileDialog.ShowDialog() == DialogResult.OK)
				{
					this.Cursor = Cursors.WaitCursor;
					string filePath = m_RptHtmlSaveFileDialog.FileName ;
					string warningMessage = null;
					string illegalCharacters = null;
					StreamWriter htmlResultFile = null;
					try
					{
						string proposedFileName = Path.GetFileNameWithoutExtension(filePath);
						// Only the name without its extension is checked, as in SaveAsCSV.
						if(!FileUtils.IsLegalFileName(proposedFileName, ref warningMessage, ref illegalCharacters))
						{
							MessageBox.Show(this, warningMessage, ReportComponentUIResources.IllegalFileNameError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						else
						{
							htmlResultFile = new StreamWriter(filePath, false ) ; // Never append
							// Remove the <A href="javascript:">, since that's just for navigation
							if( m_HtmlReport != null && m_HtmlReport.Trim().Length != 0)
							{
								// Only this exact opening tag text and "</A>" are removed; the
								// link text itself stays in the saved page.
								string tempReport = m_HtmlReport.Replace("<A href=\"JavaScript:\">", "");
								tempReport = tempReport.Replace("</A>", "");

                                
								htmlResultFile.Write(tempReport);
							}
							done = true;
						}
					}
					catch (System.Exception ex)
					{
						ExceptionMessageBox.Show(this, ex);
					}
					finally
					{
						if ( htmlResultFile != null )
						{
							htmlResultFile.Close();								
						}

						this.Cursor = Cursors.Default;
					}
				}
				else
				{
					// User cancelled the SaveAs File dialog
					done = true;
				}
			} while( ! done);
		}
        #endregion

		#endregion

        #region web_DocumentComplete
        /// <summary>
        /// The page loads after DocumentStream is set, into a new Document: its clicks go to Document_Click.
        /// </summary>
        private void m_WbReportClientArea_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The handler is attached to each new Document after it loads, since each load of
            // DocumentStream produces a fresh Document.
            m_WbReportClientArea.Document.Click += new HtmlElementEventHandler(Document_Click);
        }

        /// <summary>
        /// This function is located in the HTMLReportWindow because it calls LocateSelectedItem().
        /// </summary>
        private void Document_Click(object sender, HtmlElementEventArgs e)
        {
			// The active element's inner text is used as the lookup key; for a link cell, this is
			// the cell value written by CreateReport.
			LocateSelectedItem(m_WbReportClientArea.Document.ActiveElement.InnerText);
        }
        #endregion

        #region Menu Strip Events
        /// <summary>
        /// The HTML save menu item and the save toolbar button both lead to SaveAsHTML.
        /// </summary>
        private void m_TsMenuItemFileSave_Click(object sender, EventArgs e)
        {
            
            SaveAsHTML();
        }

        private void m_TsMenuItemFilePrint_Click(object sender, EventArgs e)
        {
            Print();
        }

        private void m_TsBtnSave_Click(object sender, EventArgs e)
        {
            SaveAsHTML();
        }

        private void m_TSMenuItemFileSaveAsCSV_Click(object sender, EventArgs e)
        {
            SaveAsCSV();
        }

        private void m_TsBtnPrint_Click(object sender, EventArgs e)
        {
            Print();
        }

        private void m_TsMenuItemFileClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion Menu Strip Events

        #region Implements IView
        /// <summary>
        /// Adds this view only when it is absent, so it is never registered twice; setting null
        /// leaves an earlier document's view list unchanged.
        /// </summary>
        [System.ComponentModel.Browsable( false )]
        public IDocument Document
        {
            get 
            { 
                return m_Document; 
            }
            set            
            {
                m_Document = value;

                if ( m_Document != null && ! m_Document.Views.Contains( this ) )
                {
                    m_Document.AddView( this );
                }
            }
        }
        
        /// <summary>
        /// Removes this view from the document before closing the form, and always returns true.
        /// OnClosing then finds the view already removed, so removal happens once.
        /// </summary>
        public bool Close()
        {
            if ( Document != null && Document.Views != null && Document.Views.Contains( this ) )
            {
                Document.RemoveView( this );
            }

            base.Close();

            return true;
        }

        /// <summary>
        /// Document updates are ignored; the report changes only through PopulateHtmlReport.
        /// </summary>
        public virtual void OnUpdate(Object sender, Object hint, Enum flags)
        {
        }
        #endregion

        #region Support
        /// <summary>
        /// Also removes the view when the form is closed some other way than Close. It unhooks the
        /// menu and toolbar click handlers and drops the report strings and the dialog reference
        /// before the base handler raises Closing.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
		{
            if (Document != null && Document.Views.Contains(this))
            {
                Document.RemoveView(this);
            }			
           
            //Check and Remove component level events specified
            //in the constructor of the report window

            m_TsMenuItemFileClose.Click -=new EventHandler(m_TsMenuItemFileClose_Click);
            m_TsMenuItemFilePrint.Click -=new EventHandler(m_TsMenuItemFilePrint_Click);
            m_TSMenuItemFileSaveAsCSV.Click -= new EventHandler(m_TSMenuItemFileSaveAsCSV_Click);
            m_TsBtnSave.Click -=new EventHandler(m_TsBtnSave_Click);
            m_TsBtnPrint.Click -=new EventHandler(m_TsBtnPrint_Click);

            m_HtmlReport = null;		
            m_ReportPrintDialog = null;
            m_CsvReport = null;

            base.OnClosing(e);
        }

        /// <summary>
        /// Builds the same help file path and topic as InitializeHelp and opens the topic directly.
        /// </summary>
        protected void OnHelp()
        {
            string devicetype = this.DeviceType;
            InstallInfo.Versions("ToolBoxST");
            string toolboxSTVersion = Path.Combine(InstallInfo.ToolboxST, Application.ProductVersion);
            string compiledHelpFileName = devicetype + "_Editor.chm";
            // "Technology_Editor.chm"
            string HelpFilePath = Path.Combine(toolboxSTVersion, compiledHelpFileName);
            string helpKeyWord = "CodingPracticesReport.htm";

            Help.ShowHelp(this, HelpFilePath, helpKeyWord );
        }


        #endregion Support

        /// <summary>
        /// Opens the help topic through OnHelp.
        /// </summary>
        private void HTMLReportWindow_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            OnHelp();
        }
    }
}
