using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Web;
using AxSHDocVw;
using QuataTro.Util;
using QuataTro.Automation;



namespace QuataTro.UI.Reports
{
    /// <summary>
	/// Summary description for ReportWebViewer.
	/// </summary>
	public class ReportWebViewer : System.Windows.Forms.Form
	{
        #region Member Variables
        private AxSHDocVw.AxWebBrowser webBrowser;
		private ReportHtmlGenerator htmlGen;

		// Menu stuff
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnFile;
		private System.Windows.Forms.MenuItem mnSaveAs;
		private System.Windows.Forms.SaveFileDialog SaveWebReportDialog;
		private System.Windows.Forms.MenuItem mnPrint;
		private System.Windows.Forms.MenuItem mnPrintPreview;
        private System.Windows.Forms.MenuItem menuItem2;

		private QuataTro.Automation.IDevice m_ReportAssociatedDevice;

		private string m_ReportTitle;
		private string m_TemplateFile;
		private string m_ContentFile;

        private string m_SaveAsInitialDirectory;
        private string m_SaveAsInitialFilename;
        private System.Windows.Forms.MenuItem mnClose;
        private System.ComponentModel.IContainer components;
		#endregion

		#region ctor, dtor, Properties
		/// <summary>
		/// Both temp file paths are reserved once here. Every page and print template this viewer
		/// writes reuses them, and Dispose deletes them.
		/// </summary>
		public ReportWebViewer(QuataTro.Automation.IDevice device) : base()
		{
            m_ReportAssociatedDevice = device;

			InitializeComponent();

			// WebBrowser will not Navigate directly to a string, it needs a source
			// so we generate temp files that it uses, and delete them when done.
			m_TemplateFile = QuataTro.Util.FileUtils.GetTempFileName();
			m_ContentFile = QuataTro.Util.FileUtils.GetTempFileName();
			htmlGen = new ReportHtmlGenerator();
		}


		// implementation of iDisposable pattern
		protected override void Dispose(bool disposing)
		{
			htmlGen.Dispose();
			// wrap all resources to make sure we dispose of everything.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
                
                // clean up the temporary files we created
                try
                {
                    // File.Delete does nothing for a path that does not exist. Only IOException is
                    // swallowed, so other failures such as access denied still propagate out of
                    // Dispose.
                    System.IO.File.Delete(m_TemplateFile);
                    System.IO.File.Delete(m_ContentFile);
                }
                catch (System.IO.IOException) { /* do nothing */}

            }
			base.Dispose( disposing );
		}
		#endregion


		#region Properties, Save
		public string Title
		{
			get { return m_ReportTitle; }
			set { m_ReportTitle = value; }
        }
        public string SaveAsInitialDirectory
        {
            get { return m_SaveAsInitialDirectory; }
            set { m_SaveAsInitialDirectory = value; }
        }
        public string SaveAsInitialFilename
        {
            get { return m_SaveAsInitialFilename; }
            set { m_SaveAsInitialFilename = value; }
        }
		#endregion

		//
		// This thing makes a temporary file from the combined stylesheet
		//   and the HTML passed in as an argument.
		//
		#region Pages From HTML File or Report

		public void CreatePageFromHtmlFile(string htmlContent)
		{
			// The writer overwrites the content file and is disposed before Navigate, so the
			// browser reads the complete, flushed HTML.
			using (StreamWriter writer = new StreamWriter(m_ContentFile)) 
			{
				try 
				{
					writer.Write(htmlContent);
				} 
				catch (GEException gex) 
				{
					ExceptionMessageBox.Show(gex);
				}
			}

            this.Text = this.Title;

			object o = null;
            // The four optional COM arguments share one null holder passed by reference.
            webBrowser.Navigate("file://" + m_ContentFile, ref o, ref o, ref o, ref o);
			this.BringToFront();		
		}

		/// <summary>
		/// Create an HTML page from a stylesheet and the data in the report table
		/// </summary>
		public void CreatePageFromReport(Report report)
		{
				// The report's data is copied only on the first call. Later calls reuse the
				// generator's existing table and ignore the data in the report passed in.
				if(!htmlGen.HasData()) 
				{
					htmlGen.DataTable  = copyReportDataTable(report);
					htmlGen.SetColumns(report.ReportSettings.ViewableSetting);
				}

			htmlGen.ControlColumnVisibility = false;
			// This runs on every call, so the key column stays out of the page even when the table
			// was set by an earlier call.
			htmlGen.RemoveColumn("ReportKey");

			string strFile = htmlGen.NewReport();
			// A null file name means generation failed. The form is disposed here, so callers must
			// not use it after this returns.
			if(strFile == null) 
			{
				MessageBox.Show("Could not display web report.  There was an internal error.", "ERROR");
                this.Dispose();
				return;
			}
			
			// if all went well, then launch the web report

			object o = null;
			// The URL is built by plain concatenation, so FileDirectory must end with a path
			// separator.
			webBrowser.Navigate("file://" + htmlGen.FileDirectory  + strFile, ref o, ref o, ref o, ref o);
			// Removing before adding keeps exactly one handler attached however many times a
			// report is shown.
			webBrowser.BeforeNavigate2 -= new DWebBrowserEvents2_BeforeNavigate2EventHandler(OnBeforeNavigate2);
			webBrowser.BeforeNavigate2 += new DWebBrowserEvents2_BeforeNavigate2EventHandler(OnBeforeNavigate2);
			
			this.BringToFront();
		}


		/// <summary>
		/// Copies only the columns named in SelectableSetting or ViewableSetting, in the source
		/// table's column order, as string columns because DataColumnCollection.Add(string)
		/// defaults to string. With no settings, every column becomes viewable. Example: columns A,
		/// B and C with selectable "A, C" and viewable "" give "A, C,". That splits and strips to
		/// A, C and an empty entry, so the copy has columns A and C.
		/// </summary>
		protected DataTable copyReportDataTable(Report report)
        {
            if (report.ReportSettings == null)
            {
                report.ReportSettings = new IndividualReportSettings(report.ReportName);
                string selectable = string.Empty;
                // Builds "A,B,C" from columns A, B and C.
                foreach (DataColumn col in report.ReportDataTable.Columns)
                {
                    if (selectable != string.Empty)
                    {
                        selectable += ",";
                    }
                    selectable += col.ColumnName;
                }
                report.ReportSettings.ViewableSetting = selectable;
            }
            // now the reportSettingsTable is filled in...

			string strColNames = report.ReportSettings.SelectableSetting;

			// add _ViewableSetting back into the mix, because otherwise, the columns can easily disappear 
			// due to strange 0-value selectable columns.
			if (strColNames != string.Empty)
				strColNames += ",";
			strColNames += report.ReportSettings.ViewableSetting;

			string[] colArray = strColNames.Split(new char[]{','});

			// since we can possibly have spaces between the comma and the next column -- strip them out.
			ArrayList cols = new ArrayList(colArray);
			for (int i = 0; i < cols.Count; i++)
			{
				// Removes every space, including one inside a name, so a column whose name
				// contains a space never matches.
				cols[i] = ((string)cols[i]).Replace(" ", string.Empty);
			}

			DataTable dt = new DataTable(report.ReportName) ;

			foreach (DataColumn col in report.ReportDataTable.Columns)
			{
				// Matching is exact and case-sensitive. Duplicate or empty entries in the list do
				// no harm.
				if (cols.Contains(col.ColumnName)) 
				{
					dt.Columns.Add(col.ColumnName);
				}
			}
			
			foreach (DataRow dr in report.ReportDataTable.Rows)
			{
					// moving data too
				DataRow nrow = dt.NewRow();
				foreach (DataColumn col in report.ReportDataTable.Columns) 
				{
					if (cols.Contains(col.ColumnName)) 
					{
						nrow[dt.Columns[col.ColumnName]] = dr[col];
					}
				}
				dt.Rows.Add(nrow);
			}
			return dt;
		}
		

		// ensure that when files are opened, they're opened inside this viewer,
		// NOT a separate window

		private void OnBeforeNavigate2(object sender, AxSHDocVw.DWebBrowserEvents2_BeforeNavigate2Event e)
		{
			// The event args cast to a string definitively shows the URL that we're leaving.
			// get a string rep of it
			string strNavigatedSite = HttpUtility.UrlDecode( e.uRL.ToString() );

            // file:// as a protocol may be prepended and we want to conditionalize it out.
            if (strNavigatedSite.StartsWith("file:///"))
            {
                // drop the "file:///" that's prepended at the start of each URL
                strNavigatedSite = strNavigatedSite.Remove(0,8);
            }

			// now a few works-everywhere things work
			strNavigatedSite = strNavigatedSite.Replace("/", "\\");
			string strDir = htmlGen.FileDirectory;

			string um_strNavigatedSite = strNavigatedSite.ToUpper();
			string um_strDir = strDir.ToUpper();

			// navigated ships everything to a URL, if any "file connection" cannot be made, it gets put in here verbatim.  
			//  so, checking if the directory for pages that we've generated matches will at least
			//  show us any file in it.
			if(um_strNavigatedSite.StartsWith(um_strDir))
			{
				// yank the directory bit off.
				int total = strNavigatedSite.Length;
				// This uses the original directory string. ToUpper keeps the string length, so the
				// offset also fits the original-case URL.
				int start = htmlGen.FileDirectory.Length;

				string strFile = strNavigatedSite.Substring(start, total - start);
				htmlGen.OpenLink(strFile);
			}
		}
		#endregion

		/// <summary>
		/// Save current webview as an HTML file
		/// </summary>
		#region Save Report and PDF Methods
		/// <summary>
		/// This function is used to save the report data.
		/// </summary>
		private bool saveReportFile()
		{
			try
			{
				// Repaints the form after the save dialog closes, before the wait cursor and the
				// copy begin.
				Update();
				using (WaitCursor waitCursor = new WaitCursor(this))
				{
					// Copies the generated file on disk, not the rendered page, and overwrites an
					// existing destination. If the first argument is rooted, Path.Combine returns
					// it unchanged.
					string strSource = webBrowser.LocationName;
					string strDest = SaveWebReportDialog.FileName;

					string strSourceFile = System.IO.Path.Combine(htmlGen.FileDirectory, strSource);
					System.IO.File.Copy(strSourceFile, strDest, true);
				}

			}
			catch(Exception ex)
			{
				// Any failure is shown to the user and becomes false. The click handler ignores
				// the result.
				MessageBox.Show(ex.Message, ReportComponentUIResources.FileOpenError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			
			return true;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportWebViewer));
            this.webBrowser = new AxSHDocVw.AxWebBrowser();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.mnFile = new System.Windows.Forms.MenuItem();
            this.mnSaveAs = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnPrintPreview = new System.Windows.Forms.MenuItem();
            this.mnPrint = new System.Windows.Forms.MenuItem();
            this.SaveWebReportDialog = new System.Windows.Forms.SaveFileDialog();
            this.mnClose = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.webBrowser)).BeginInit();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Enabled = true;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("webBrowser.OcxState")));
            this.webBrowser.Size = new System.Drawing.Size(862, 510);
            this.webBrowser.TabIndex = 0;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnFile});
            // 
            // mnFile
            // 
            this.mnFile.Index = 0;
            this.mnFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnSaveAs,
            this.menuItem2,
            this.mnPrintPreview,
            this.mnPrint,
            this.mnClose});
            this.mnFile.Text = "&File";
            // 
            // mnSaveAs
            // 
            this.mnSaveAs.Index = 0;
            this.mnSaveAs.Text = "Save &As...";
            this.mnSaveAs.Click += new System.EventHandler(this.mnSaveAs_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "-";
            // 
            // mnPrintPreview
            // 
            this.mnPrintPreview.Index = 2;
            this.mnPrintPreview.Text = "Print Pre&view...";
            this.mnPrintPreview.Click += new System.EventHandler(this.mnPrintPreview_Click);
            // 
            // mnPrint
            // 
            this.mnPrint.Index = 3;
            this.mnPrint.Text = "&Print...";
            this.mnPrint.Click += new System.EventHandler(this.mnPrint_Click);
            // 
            // SaveWebReportDialog
            // 
            this.SaveWebReportDialog.DefaultExt = "html";
            this.SaveWebReportDialog.Filter = "HTML Files (*.html)|*.html|All files (*.*)|*.*";
            // 
            // mnClose
            // 
            this.mnClose.Index = 4;
            this.mnClose.Text = "&Close";
            this.mnClose.Click += new System.EventHandler(this.mnClose_Click);
            // 
            // ReportWebViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(862, 510);
            this.Controls.Add(this.webBrowser);
            this.Menu = this.mainMenu1;
            this.Name = "ReportWebViewer";
            this.Text = "Web Report";
            ((System.ComponentModel.ISupportInitialize)(this.webBrowser)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        #region Menu Click Handlers
        private void mnSaveAs_Click(object sender, System.EventArgs e)
        {
            // These are reset from the properties on each open, so a choice made in an earlier
            // dialog is not kept.
            SaveWebReportDialog.InitialDirectory = SaveAsInitialDirectory;
            SaveWebReportDialog.FileName = SaveAsInitialFilename;
            if (SaveWebReportDialog.ShowDialog(this) == DialogResult.OK)
            {
                saveReportFile();
            }
        }
        
        private void mnPrint_Click(object sender, System.EventArgs e)
        {
            object dummyValue = null;
            // The template is rewritten before every print or preview so the title and print time
            // are current. Its path goes to ExecWB as the command's input argument.
            CreateTemplateFileWithSubstitutions(m_TemplateFile);
            object templatefileValue = m_TemplateFile;
            webBrowser.ExecWB(SHDocVw.OLECMDID.OLECMDID_PRINT, SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_PROMPTUSER, ref templatefileValue, ref dummyValue);
        }

        private void mnPrintPreview_Click(object sender, System.EventArgs e)
        {
            object dummyValue = null;
            CreateTemplateFileWithSubstitutions(m_TemplateFile);
            object templatefileValue = m_TemplateFile;
            webBrowser.ExecWB(SHDocVw.OLECMDID.OLECMDID_PRINTPREVIEW, SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_PROMPTUSER, ref templatefileValue, ref dummyValue);
        }

		/// <summary>
		/// This template file is created with the REQUISITION for this Device substituted for the markers
		/// inserted into the HTML that's loaded in the browser window.	 We do it this way because we can't
		/// know the HTML on its own -- it might be any report.
		/// </summary>
        private void CreateTemplateFileWithSubstitutions(string templateFile)
        {
            // This stays null for a null device or any other device type. Then only ##Title## is
            // replaced, and the other markers remain in the output as literal text.
            IRequisitionInfo req = null;

            // Each device type stores its requisition info slightly differently
            if (m_ReportAssociatedDevice is IControllerDevice)
            {
                IControllerDevice d = m_ReportAssociatedDevice as IControllerDevice;
                req = d.ReqInfo;
            }
            else if (m_ReportAssociatedDevice is IPowerConversionDevice)
            {
                IPowerConversionDevice d = m_ReportAssociatedDevice as IPowerConversionDevice;
                req = d.ReqInfo;
            }


            // Source file for this Template
            string headerTemplate = ReportComponentUIResources.HeaderFooter;
            // first substitute in the title...
            headerTemplate = headerTemplate.Replace("##Title##", this.Title);

            // String.Replace with a null replacement removes the marker, so a null Title or a null
            // field leaves a blank.
            if (req != null)
            {
                headerTemplate = headerTemplate.Replace("##Customer##", m_ReportAssociatedDevice.TheSystem.CustomerName);
                headerTemplate = headerTemplate.Replace("##Requisition##", req.RequisitionNumber);
                headerTemplate = headerTemplate.Replace("##Site##", m_ReportAssociatedDevice.TheSystem.Site);
                headerTemplate = headerTemplate.Replace("##DMNumber##", req.DMNumber);
                headerTemplate = headerTemplate.Replace("##ToolboxSTVersion##", Application.ProductVersion);
                headerTemplate = headerTemplate.Replace("##DWG##", req.DrawingNumber);
                headerTemplate = headerTemplate.Replace("##Engineer##", req.Engineer);
                // Fourteen digits, year first, 24-hour clock, no separators.
                headerTemplate = headerTemplate.Replace("##PrintDate##", DateTime.Now.ToString("yyyyMMddHHmmss"));
                headerTemplate = headerTemplate.Replace("##ProcessApplication##", req.ProcessApplication);
                headerTemplate = headerTemplate.Replace("##SerialNumber##", req.SerialNumber);
                headerTemplate = headerTemplate.Replace("##ShopOrderNumber##", req.ShopOrderNo);
                headerTemplate = headerTemplate.Replace("##MachineSize##", req.MachineSize);
            }

            // Overwrites the template file on each call.
            using (StreamWriter writer = new StreamWriter(templateFile))
            {
                try
                {
                    writer.Write(headerTemplate);
                }
                catch (GEException gex)
                {
                    ExceptionMessageBox.Show(gex);
                }
            }
        }

        private void mnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
