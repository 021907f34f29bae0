/*
 * Hosts one Report (the data, its column and filter state) in a form whose ReportViewerControl
 * grid shows it, and adds menus, a toolbar, a status bar, find, zoom, CSV open/save and printing
 * around it. Reports come from a CSV file through a temporary Report that replaces the current one
 * only on success, or from an XML query through ReportQuery, which alone makes Refresh possible.
 * Most of the IReport members are one-line pass-throughs to the embedded Report. After any change
 * to content, filter or zoom, the code calls the three menu Popup handlers and UpdateLineNumber so
 * that enabled states, checkmarks and status panes match the data. Printing goes through
 * ReportPrintDialog and the PrintDocument events: BeginPrint builds a PrintManager with this
 * window as its section target, PrePrint turns the visible view into a table, and PrintPage draws
 * each page. Closing detaches the document view and saves the common and per-report settings.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using System.Windows.Forms;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// Report editor frame window.
	/// </summary>
	public class ReportFrameWnd : System.Windows.Forms.Form , QuataTro.Automation.IReport, QuataTro.Util.IPrintable, QuataTro.DocumentView.IView
	{
        #region controls
        private System.Windows.Forms.Panel pnlToolbar;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnFile;
		private System.Windows.Forms.MenuItem mnFileClose;
		private System.Windows.Forms.MenuItem mnFileOpen;
		private System.Windows.Forms.MenuItem mnFileSave;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.Splitter splToolbarReport;
		private System.Windows.Forms.Panel pnlReport;
		private System.Windows.Forms.ToolBar ReportToolbar;
		private System.Windows.Forms.ImageList ToolbarImages;
		private System.Windows.Forms.ToolBarButton tbOpen;
		private System.Windows.Forms.ToolBarButton tbSave;
		private System.Windows.Forms.ToolBarButton tbPrint;
		private System.Windows.Forms.OpenFileDialog OpenReportDialog;
		private System.Windows.Forms.MenuItem mnReport;
		private System.Windows.Forms.MenuItem mnChangeColumns;
		private System.Windows.Forms.MenuItem mnRemoveFilter;
		private System.Windows.Forms.MenuItem mnApplyFilter;
		private System.Windows.Forms.ToolBarButton tbFilter;
		private System.Windows.Forms.ToolBarButton tbNoFilter;
		private System.Windows.Forms.ToolBarButton tbChange;
		private QuataTro.Util.FormStatePersister formStatePersister1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnFind;
		private System.Windows.Forms.ToolBarButton tbFind;
		private System.Windows.Forms.MenuItem mnView;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem mnToolbar;
		private System.Windows.Forms.MenuItem mnStatusBar;
		private System.Windows.Forms.MenuItem mn400p;
		private System.Windows.Forms.MenuItem mn200p;
		private System.Windows.Forms.MenuItem mn150p;
		private System.Windows.Forms.MenuItem mn100p;
		private System.Windows.Forms.ToolBarButton tbZoomIn;
		private System.Windows.Forms.ToolBarButton tbZoomOut;
		private System.Windows.Forms.MenuItem mnZoomValues;
		private System.Windows.Forms.MenuItem mn90p;
		private System.Windows.Forms.MenuItem mn75p;
		private System.Windows.Forms.MenuItem mn50p;
		private System.Windows.Forms.StatusBar sbarReport;
		private System.Windows.Forms.StatusBarPanel sbpnlLine;
		private System.Windows.Forms.StatusBarPanel sbpnlFiltered;
		private System.Windows.Forms.StatusBarPanel sbpnlZoom;
		private System.Windows.Forms.MenuItem mnPageSetup;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem mnPrintPreview;
		private System.Windows.Forms.MenuItem mnPrint;
		private System.Windows.Forms.MenuItem mnRefresh;
		private System.Drawing.Printing.PrintDocument m_printDocument;
		private System.Windows.Forms.PrintDialog m_printDialog;
		private System.Windows.Forms.PrintPreviewDialog m_printPreviewDialog;
		private System.Windows.Forms.PageSetupDialog m_pageSetupDialog;
        private System.Windows.Forms.SaveFileDialog SaveReportDialog;
		private System.Windows.Forms.ToolBarButton separator1;
		private System.Windows.Forms.ToolBarButton separator2;
		private System.Windows.Forms.ToolTip toolTipx;
		private System.Windows.Forms.ToolBarButton tbRefresh;
		private System.Windows.Forms.MenuItem mnHelp;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.ToolBarButton tbHelp;
        private ToolBarButton separator3;
        private Panel viewArea;
        #endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;

		// private Area data members
		private Report m_Report;
        /// <summary>
        /// Replaced as a whole by SetViewer; the XReport setter also writes the current report into
        /// it, so it must exist before any report is assigned.
        /// </summary>
        private ReportViewerControl m_ReportViewer; // user control used as report viewer window

		/// <summary>
		/// Find options are copied from the FindDialog on each Find Next and copied back into a new
		/// dialog by mnFind_Click, so they survive the dialog being closed and reopened.
		/// </summary>
		private string m_sFindText = "";
		private FindDialog m_FindDialog = null;
		private bool m_bMatchCase = false;
		private bool m_bMatchWholeWord = false;
		private bool m_bFindDown = true;
		/// <summary>
		/// Percent value; ZoomIn and ZoomOut only step when this matches the text of a Zoom menu
		/// item, for example 75 matching "75%".
		/// </summary>
		private int m_iZoomValue = 100;
		private bool m_bReportFiltered = false;
		/// <summary>
		/// Base fonts for zooming, captured on the first PerformZoom and reset by UpdateFont; every
		/// zoom scales from these, so 150% means 1.5 times the base size and not 1.5 times the
		/// current size.
		/// </summary>
		private Font m_OrigCellFont = null;
		private Font m_OrigHeaderFont = null;
		/// <summary>
		/// Shown in the line pane through the LineNumber setter.
		/// </summary>
		private int m_iLineNumber = 1;
		/// <summary>
		/// Read and cleared by m_printDocument_BeginPrint, so it affects only the next print job.
		/// </summary>
		protected bool m_bPreview = false;

		// printing data members
		private ReportPrintDialog m_ReportPrintDialog = null;
		/// <summary>
		/// Set in BeginPrint and cleared in EndPrint; PrintPage dereferences it, so it is only
		/// valid while a print job is running.
		/// </summary>
		protected QuataTro.Util.Printing.PrintManager m_Manager = null;
		/// <summary>
		/// Shared by every print job; its contents are refilled by OnUpdateFooterContent through
		/// the UpdateFooterContent event.
		/// </summary>
		protected QuataTro.Util.Printing.PrintStandardFooter m_Footer = null;
		/// <summary>
		/// Matches the 18-pixel height of the status bar, which is anchored rather than docked and
		/// sits over the bottom of pnlReport; this much bottom padding keeps the grid from drawing
		/// under it.
		/// </summary>
		private const int PaddingOffset = 18;

		/// <summary>
		/// Base window caption; the ReportFiltered setter appends the filtered label to this value,
		/// not to the current Text.
		/// </summary>
		private string m_sTitle = "";
        public const string DEFAULT_REPORT_NAME = "Untitled Report";
		
		/// <summary>
		/// Created in InitializeFrameWnd and saved again in OnClosing and UpdateFont.
		/// </summary>
		private CommonReportSettings CRSettings = null;
		/// <summary>
		/// Stays null until CreateIndividualReportSettings is called; OnClosing only saves
		/// per-report settings when it is set.
		/// </summary>
		private IndividualReportSettings IRSettings = null;

		private QuataTro.Automation.IDevice m_ReportAssociatedDevice = null;
		private System.Windows.Forms.Form m_ReportAssociatedForm = null;
		/// <summary>
		/// Non-null only after one of the CreateReportFromXML overloads; RefreshReportView returns
		/// at once without it, and the Refresh menu and button stay disabled.
		/// </summary>
		private ReportQuery m_ReportQuery = null;

        /// <summary>
        /// The document this window is registered with as a view; set through the Document
        /// property.
        /// </summary>
        protected QuataTro.DocumentView.IDocument m_Document = null;

		// zoom parameters
		public const int ZOOM_MAX_VALUE = 400;
        public const int ZOOM_MIN_VALUE = 50;

        // needed for dealing with padding from physical printers from upper-left corner of paper
        private const int PHYSICALOFFSETX = 112;
        private const int PHYSICALOFFSETY = 113;
        /// <summary>
        /// Translation applied to real printer output; it holds the last value computed in
        /// PrintPage.
        /// </summary>
        private PointF m_ptPhysicalTranslate = PointF.Empty;
        /// <summary>
        /// While true, PrintPage reads the physical offsets from the printer's device context on
        /// every page.
        /// </summary>
        private bool m_bPhysicalOffsetNeeded = true;

        /// <summary>
        /// Default constructor
        /// </summary>
		public ReportFrameWnd()
		{
			// InitializeComponent must run first: InitializeFrameWnd adds the viewer into
			// pnlReport and sets up toolbar tags, which all need the designer controls.
			InitializeComponent();

			InitializeFrameWnd();
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="RepAssociatedDev">Device associated with report (note: no controller form)</param>
		public ReportFrameWnd(QuataTro.Automation.IDevice RepAssociatedDev)
		{
			InitializeComponent();

			// The device is assigned before the form so that the ReportAssociatedForm setter skips
			// its device lookup and InitializeHelp can use this device.
			ReportAssociatedDevice	= RepAssociatedDev;
			// A form still under construction has no parent, so this normally passes null; the
			// setter is still worth calling because it runs InitializeHelp.
			ReportAssociatedForm	= this.ParentForm;

			InitializeFrameWnd();
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="RepAssociatedForm">Form that is associated with report</param>
		public ReportFrameWnd(System.Windows.Forms.Form RepAssociatedForm)
		{
			InitializeComponent();
			// If the form implements IControllerFrameWnd, the setter takes the report's device
			// from it and then initializes help.
			ReportAssociatedForm = RepAssociatedForm;

			InitializeFrameWnd();
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="RepAssociatedDev">Device associated with report</param>
		/// <param name="RepAssociatedForm">Controller Form associated with report</param>
		public ReportFrameWnd(QuataTro.Automation.IDevice RepAssociatedDev, System.Windows.Forms.Form RepAssociatedForm)
		{
			InitializeComponent();

			// Same order as the device-only constructor: the device first, so the form setter does
			// not replace it with the form's device.
			ReportAssociatedDevice	= RepAssociatedDev;
			ReportAssociatedForm	= RepAssociatedForm;

			InitializeFrameWnd();
		}

		#region InitFrameWnd
		/// <summary>
		/// Initialize data members and attributes for form
		/// </summary>
		private void InitializeFrameWnd()
		{
			// The viewer receives this frame in its constructor and is placed into pnlReport
			// filling it.
			m_ReportViewer = new QuataTro.UI.Reports.ReportViewerControl(this);
            pnlReport.Controls.Add(m_ReportViewer);
            m_ReportViewer.Dock = DockStyle.Fill;
			// Leaves room at the bottom for the status bar, which is visible at start.
			m_ReportViewer.DockPadding.Bottom = PaddingOffset;
			m_ReportViewer.Location = new System.Drawing.Point(0, 0);
			m_ReportViewer.Name = "m_ReportViewer";
			m_ReportViewer.Size = new System.Drawing.Size(792, 524);
			m_ReportViewer.TabIndex = 0;

			// Assigning through XReport also gives the new Report to the viewer, which is why the
			// viewer is created first.
			XReport		 = new Report(this);
			// the panel takes the toolbar's own height: Mono's toolbar takes its height back from a panel that docks
			// it shorter or taller, and the two would go on resizing each other
			ReportToolbar.SizeChanged += delegate { pnlToolbar.Height = ReportToolbar.Height; };

			// set toolbar item tags to menus items, for firing validation events
			tbOpen.Tag		= mnFileOpen;
			// Toolbar buttons carry their menu item so ReportToolbar_ButtonClick can run
			// PerformClick, making each button and menu item share one Click handler.
			tbSave.Tag		= mnFileSave;
			tbChange.Tag	= mnChangeColumns;
			tbFilter.Tag    = mnApplyFilter;
			tbNoFilter.Tag  = mnRemoveFilter;
			tbFind.Tag		= mnFind;
			tbPrint.Tag		= mnPrint;
			tbRefresh.Tag   = mnRefresh;
			tbHelp.Tag		= mnHelp;
			// The zoom buttons carry strings instead; ReportToolbar_ButtonClick passes them
			// straight to PerformZoom.
			tbZoomIn.Tag	= "ZoomIn";
			tbZoomOut.Tag	= "ZoomOut";
			// The Web Report item is built in code rather than by the designer.
			MenuItem mnWebReport = new MenuItem("&Web Report", new EventHandler(this.mnWebReport_Click));
			// Inserting at Refresh's current index puts Web Report directly before Refresh in the
			// View menu.
			mnView.MenuItems.Add(mnRefresh.Index, mnWebReport);
			// set report footer
			m_Footer		= new QuataTro.Util.Printing.PrintStandardFooter(0.08f, 0.08f, Color.Black, 0.5f);
            // The footer asks for fresh content through this event; OnUpdateFooterContent fills in
            // device data and page numbers.
            m_Footer.UpdateFooterContent
                 += new EventHandler(this.OnUpdateFooterContent);
            
			// PrintDocument margins are in hundredths of an inch, so each margin starts at half an
			// inch.
			m_printDocument.DefaultPageSettings.Margins.Left = 50;
			m_printDocument.DefaultPageSettings.Margins.Right = 50;
			m_printDocument.DefaultPageSettings.Margins.Top = 50;
			m_printDocument.DefaultPageSettings.Margins.Bottom = 50;

			// ReportName writes into the Report and also sets the window Text.
			Title   = ReportName = DEFAULT_REPORT_NAME;

            // UpdateReportObj receives this window; UpdateSettingObj with Save is the reverse path
            // used on closing and font change.
            CRSettings 			= new CommonReportSettings();
			CRSettings.UpdateReportObj(this);

			// Synchronizes the Zoom menu checkmarks and the Refresh and Remove Filter states with
			// the initial values.
			mnView_Popup(this, System.EventArgs.Empty);

			// Sets zoom to 100, installs the application's main font as the base font, and saves
			// the common settings.
			UpdateFont();
			// Raises the Load event directly with null event arguments while still inside the
			// constructor.
			OnLoad(null);
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed members are released only when called from Dispose, not from the finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

				// The viewer and report are disposed explicitly here.
				this.Viewer.Dispose();
				this.XReport.Dispose();
				// MenuItemEx.DisposeMenu is also used for the context menu, which is passed
				// through as it stands.
				QuataTro.Util.MenuItemEx.DisposeMenu(this.Menu);
				QuataTro.Util.MenuItemEx.DisposeMenu(this.ContextMenu);
			}
			// Always reached, whatever the value of disposing.
			base.Dispose( disposing );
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportFrameWnd));
            this.pnlToolbar = new System.Windows.Forms.Panel();
            this.ReportToolbar = new System.Windows.Forms.ToolBar();
            this.tbOpen = new System.Windows.Forms.ToolBarButton();
            this.tbSave = new System.Windows.Forms.ToolBarButton();
            this.tbPrint = new System.Windows.Forms.ToolBarButton();
            this.separator1 = new System.Windows.Forms.ToolBarButton();
            this.tbChange = new System.Windows.Forms.ToolBarButton();
            this.tbFilter = new System.Windows.Forms.ToolBarButton();
            this.tbNoFilter = new System.Windows.Forms.ToolBarButton();
            this.separator2 = new System.Windows.Forms.ToolBarButton();
            this.tbFind = new System.Windows.Forms.ToolBarButton();
            this.tbZoomIn = new System.Windows.Forms.ToolBarButton();
            this.tbZoomOut = new System.Windows.Forms.ToolBarButton();
            this.tbRefresh = new System.Windows.Forms.ToolBarButton();
            this.separator3 = new System.Windows.Forms.ToolBarButton();
            this.tbHelp = new System.Windows.Forms.ToolBarButton();
            this.ToolbarImages = new System.Windows.Forms.ImageList(this.components);
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.mnFile = new System.Windows.Forms.MenuItem();
            this.mnFileOpen = new System.Windows.Forms.MenuItem();
            this.mnFileSave = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnPageSetup = new System.Windows.Forms.MenuItem();
            this.mnPrintPreview = new System.Windows.Forms.MenuItem();
            this.mnPrint = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.mnFileClose = new System.Windows.Forms.MenuItem();
            this.mnView = new System.Windows.Forms.MenuItem();
            this.mnToolbar = new System.Windows.Forms.MenuItem();
            this.mnStatusBar = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnZoomValues = new System.Windows.Forms.MenuItem();
            this.mn400p = new System.Windows.Forms.MenuItem();
            this.mn200p = new System.Windows.Forms.MenuItem();
            this.mn150p = new System.Windows.Forms.MenuItem();
            this.mn100p = new System.Windows.Forms.MenuItem();
            this.mn90p = new System.Windows.Forms.MenuItem();
            this.mn75p = new System.Windows.Forms.MenuItem();
            this.mn50p = new System.Windows.Forms.MenuItem();
            this.mnRefresh = new System.Windows.Forms.MenuItem();
            this.mnReport = new System.Windows.Forms.MenuItem();
            this.mnChangeColumns = new System.Windows.Forms.MenuItem();
            this.mnApplyFilter = new System.Windows.Forms.MenuItem();
            this.mnRemoveFilter = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnFind = new System.Windows.Forms.MenuItem();
            this.mnHelp = new System.Windows.Forms.MenuItem();
            this.splToolbarReport = new System.Windows.Forms.Splitter();
            this.pnlReport = new System.Windows.Forms.Panel();
            this.sbarReport = new System.Windows.Forms.StatusBar();
            this.sbpnlLine = new System.Windows.Forms.StatusBarPanel();
            this.sbpnlFiltered = new System.Windows.Forms.StatusBarPanel();
            this.sbpnlZoom = new System.Windows.Forms.StatusBarPanel();
            this.OpenReportDialog = new System.Windows.Forms.OpenFileDialog();
            this.SaveReportDialog = new System.Windows.Forms.SaveFileDialog();
            this.m_printDialog = new System.Windows.Forms.PrintDialog();
            this.m_printDocument = new System.Drawing.Printing.PrintDocument();
            this.m_printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.m_pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
            this.toolTipx = new System.Windows.Forms.ToolTip(this.components);
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.formStatePersister1 = new QuataTro.Util.FormStatePersister(this.components);
            this.viewArea = new System.Windows.Forms.Panel();
            this.pnlToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sbpnlLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpnlFiltered)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpnlZoom)).BeginInit();
            this.viewArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlToolbar
            // 
            this.pnlToolbar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlToolbar.Controls.Add(this.ReportToolbar);
            this.pnlToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlToolbar.Location = new System.Drawing.Point(0, 0);
            this.pnlToolbar.Name = "pnlToolbar";
            this.pnlToolbar.Size = new System.Drawing.Size(943, 26);
            this.pnlToolbar.TabIndex = 0;
            // 
            // ReportToolbar
            // 
            this.ReportToolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.ReportToolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbOpen,
            this.tbSave,
            this.tbPrint,
            this.separator1,
            this.tbChange,
            this.tbFilter,
            this.tbNoFilter,
            this.separator2,
            this.tbFind,
            this.tbZoomIn,
            this.tbZoomOut,
            this.tbRefresh,
            this.separator3,
            this.tbHelp});
            this.ReportToolbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReportToolbar.DropDownArrows = true;
            this.ReportToolbar.ImageList = this.ToolbarImages;
            this.ReportToolbar.Location = new System.Drawing.Point(0, 0);
            this.ReportToolbar.Name = "ReportToolbar";
            this.ReportToolbar.ShowToolTips = true;
            this.ReportToolbar.Size = new System.Drawing.Size(943, 28);
            this.ReportToolbar.TabIndex = 0;
            this.ReportToolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ReportToolbar_ButtonClick);
            // 
            // tbOpen
            // 
            this.tbOpen.ImageIndex = 0;
            this.tbOpen.Name = "tbOpen";
            this.tbOpen.Tag = "";
            this.tbOpen.ToolTipText = "Open a report from a file";
            // 
            // tbSave
            // 
            this.tbSave.ImageIndex = 1;
            this.tbSave.Name = "tbSave";
            this.tbSave.Tag = "";
            this.tbSave.ToolTipText = "Save the current report to a file";
            // 
            // tbPrint
            // 
            this.tbPrint.ImageIndex = 2;
            this.tbPrint.Name = "tbPrint";
            this.tbPrint.Tag = "";
            this.tbPrint.ToolTipText = "Print the current report";
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            this.separator1.Pushed = true;
            this.separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbChange
            // 
            this.tbChange.ImageIndex = 3;
            this.tbChange.Name = "tbChange";
            this.tbChange.Tag = "";
            this.tbChange.ToolTipText = "Change report columns";
            // 
            // tbFilter
            // 
            this.tbFilter.ImageIndex = 4;
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.Tag = "";
            this.tbFilter.ToolTipText = "Apply a filter to report";
            // 
            // tbNoFilter
            // 
            this.tbNoFilter.ImageIndex = 5;
            this.tbNoFilter.Name = "tbNoFilter";
            this.tbNoFilter.Tag = "";
            this.tbNoFilter.ToolTipText = "Remove filter from report";
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            this.separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbFind
            // 
            this.tbFind.ImageIndex = 6;
            this.tbFind.Name = "tbFind";
            this.tbFind.ToolTipText = "Find text in report";
            // 
            // tbZoomIn
            // 
            this.tbZoomIn.ImageIndex = 7;
            this.tbZoomIn.Name = "tbZoomIn";
            this.tbZoomIn.Tag = "";
            this.tbZoomIn.ToolTipText = "Zoom In";
            // 
            // tbZoomOut
            // 
            this.tbZoomOut.ImageIndex = 8;
            this.tbZoomOut.Name = "tbZoomOut";
            this.tbZoomOut.Tag = "";
            this.tbZoomOut.ToolTipText = "Zoom Out ";
            // 
            // tbRefresh
            // 
            this.tbRefresh.ImageIndex = 10;
            this.tbRefresh.Name = "tbRefresh";
            this.tbRefresh.ToolTipText = "Refresh report";
            // 
            // separator3
            // 
            this.separator3.Name = "separator3";
            this.separator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbHelp
            // 
            this.tbHelp.ImageIndex = 11;
            this.tbHelp.Name = "tbHelp";
            this.tbHelp.ToolTipText = "Help";
            // 
            // ToolbarImages
            // 
            this.ToolbarImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ToolbarImages.ImageStream")));
            this.ToolbarImages.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.ToolbarImages.Images.SetKeyName(0, "Open.bmp");
            this.ToolbarImages.Images.SetKeyName(1, "Save.bmp");
            this.ToolbarImages.Images.SetKeyName(2, "Print.bmp");
            this.ToolbarImages.Images.SetKeyName(3, "Change.bmp");
            this.ToolbarImages.Images.SetKeyName(4, "Filter.bmp");
            this.ToolbarImages.Images.SetKeyName(5, "NoFilter.bmp");
            this.ToolbarImages.Images.SetKeyName(6, "Find.bmp");
            this.ToolbarImages.Images.SetKeyName(7, "ZoomIn.bmp");
            this.ToolbarImages.Images.SetKeyName(8, "ZoomOut.bmp");
            this.ToolbarImages.Images.SetKeyName(9, "Web.bmp");
            this.ToolbarImages.Images.SetKeyName(10, "Refresh.bmp");
            this.ToolbarImages.Images.SetKeyName(11, "Help.bmp");
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnFile,
            this.mnView,
            this.mnReport,
            this.mnHelp});
            // 
            // mnFile
            // 
            this.mnFile.Index = 0;
            this.mnFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnFileOpen,
            this.mnFileSave,
            this.menuItem4,
            this.mnPageSetup,
            this.mnPrintPreview,
            this.mnPrint,
            this.menuItem7,
            this.mnFileClose});
            this.mnFile.Text = "&File";
            this.mnFile.Popup += new System.EventHandler(this.mnFile_Popup);
            // 
            // mnFileOpen
            // 
            this.mnFileOpen.Index = 0;
            this.mnFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.mnFileOpen.Text = "&Open Report";
            this.mnFileOpen.Click += new System.EventHandler(this.mnFileOpen_Click);
            // 
            // mnFileSave
            // 
            this.mnFileSave.Index = 1;
            this.mnFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.mnFileSave.Text = "&Save Report";
            this.mnFileSave.Click += new System.EventHandler(this.mnFileSave_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "-";
            // 
            // mnPageSetup
            // 
            this.mnPageSetup.Index = 3;
            this.mnPageSetup.ShowShortcut = false;
            this.mnPageSetup.Text = "Page Set&up...";
            this.mnPageSetup.Click += new System.EventHandler(this.mnPageSetup_Click);
            // 
            // mnPrintPreview
            // 
            this.mnPrintPreview.Index = 4;
            this.mnPrintPreview.ShowShortcut = false;
            this.mnPrintPreview.Text = "Print Previe&w...";
            this.mnPrintPreview.Click += new System.EventHandler(this.mnPrintPreview_Click);
            // 
            // mnPrint
            // 
            this.mnPrint.Index = 5;
            this.mnPrint.ShowShortcut = false;
            this.mnPrint.Text = "&Print...";
            this.mnPrint.Click += new System.EventHandler(this.mnPrint_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 6;
            this.menuItem7.Text = "-";
            // 
            // mnFileClose
            // 
            this.mnFileClose.Index = 7;
            this.mnFileClose.Text = "Close";
            this.mnFileClose.Click += new System.EventHandler(this.mnFileClose_Click);
            // 
            // mnView
            // 
            this.mnView.Index = 1;
            this.mnView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnToolbar,
            this.mnStatusBar,
            this.menuItem5,
            this.mnZoomValues,
            this.mnRefresh});
            this.mnView.Text = "&View";
            this.mnView.Popup += new System.EventHandler(this.mnView_Popup);
            // 
            // mnToolbar
            // 
            this.mnToolbar.Checked = true;
            this.mnToolbar.Index = 0;
            this.mnToolbar.Text = "Toolbar";
            this.mnToolbar.Click += new System.EventHandler(this.mnToolbar_Click);
            // 
            // mnStatusBar
            // 
            this.mnStatusBar.Checked = true;
            this.mnStatusBar.Index = 1;
            this.mnStatusBar.Text = "Status Bar";
            this.mnStatusBar.Click += new System.EventHandler(this.mnStatusBar_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 2;
            this.menuItem5.Text = "-";
            // 
            // mnZoomValues
            // 
            this.mnZoomValues.Index = 3;
            this.mnZoomValues.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mn400p,
            this.mn200p,
            this.mn150p,
            this.mn100p,
            this.mn90p,
            this.mn75p,
            this.mn50p});
            this.mnZoomValues.Text = "Zoom...";
            // 
            // mn400p
            // 
            this.mn400p.Index = 0;
            this.mn400p.Text = "400%";
            this.mn400p.Click += new System.EventHandler(this.mnZoom_Click);
            // 
            // mn200p
            // 
            this.mn200p.Index = 1;
            this.mn200p.Text = "200%";
            this.mn200p.Click += new System.EventHandler(this.mnZoom_Click);
            // 
            // mn150p
            // 
            this.mn150p.Index = 2;
            this.mn150p.Text = "150%";
            this.mn150p.Click += new System.EventHandler(this.mnZoom_Click);
            // 
            // mn100p
            // 
            this.mn100p.Checked = true;
            this.mn100p.Index = 3;
            this.mn100p.Text = "100%";
            this.mn100p.Click += new System.EventHandler(this.mnZoom_Click);
            // 
            // mn90p
            // 
            this.mn90p.Index = 4;
            this.mn90p.Text = "90%";
            this.mn90p.Click += new System.EventHandler(this.mnZoom_Click);
            // 
            // mn75p
            // 
            this.mn75p.Index = 5;
            this.mn75p.Text = "75%";
            this.mn75p.Click += new System.EventHandler(this.mnZoom_Click);
            // 
            // mn50p
            // 
            this.mn50p.Index = 6;
            this.mn50p.Text = "50%";
            this.mn50p.Click += new System.EventHandler(this.mnZoom_Click);
            // 
            // mnRefresh
            // 
            this.mnRefresh.Index = 4;
            this.mnRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.mnRefresh.Text = "Refresh";
            this.mnRefresh.Click += new System.EventHandler(this.mnRefresh_Click);
            // 
            // mnReport
            // 
            this.mnReport.Index = 2;
            this.mnReport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnChangeColumns,
            this.mnApplyFilter,
            this.mnRemoveFilter,
            this.menuItem1,
            this.mnFind});
            this.mnReport.Text = "&Report";
            this.mnReport.Popup += new System.EventHandler(this.mnReport_Popup);
            // 
            // mnChangeColumns
            // 
            this.mnChangeColumns.Index = 0;
            this.mnChangeColumns.Shortcut = System.Windows.Forms.Shortcut.CtrlF5;
            this.mnChangeColumns.Text = "&Change Columns...";
            this.mnChangeColumns.Click += new System.EventHandler(this.mnChangeColumns_Click);
            // 
            // mnApplyFilter
            // 
            this.mnApplyFilter.Index = 1;
            this.mnApplyFilter.Shortcut = System.Windows.Forms.Shortcut.CtrlF6;
            this.mnApplyFilter.Text = "&Apply Filter...";
            this.mnApplyFilter.Click += new System.EventHandler(this.mnApplyFilter_Click);
            // 
            // mnRemoveFilter
            // 
            this.mnRemoveFilter.Index = 2;
            this.mnRemoveFilter.Shortcut = System.Windows.Forms.Shortcut.CtrlF7;
            this.mnRemoveFilter.Text = "&Remove Filter";
            this.mnRemoveFilter.Click += new System.EventHandler(this.mnRemoveFilter_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 3;
            this.menuItem1.Text = "-";
            // 
            // mnFind
            // 
            this.mnFind.Index = 4;
            this.mnFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.mnFind.Text = "&Find...";
            this.mnFind.Click += new System.EventHandler(this.mnFind_Click);
            // 
            // mnHelp
            // 
            this.mnHelp.Index = 3;
            this.mnHelp.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.mnHelp.Text = "&Help";
            this.mnHelp.Click += new System.EventHandler(this.mnHelp_Click);
            // 
            // splToolbarReport
            // 
            this.splToolbarReport.Dock = System.Windows.Forms.DockStyle.Top;
            this.splToolbarReport.Enabled = false;
            this.splToolbarReport.Location = new System.Drawing.Point(0, 0);
            this.splToolbarReport.Name = "splToolbarReport";
            this.splToolbarReport.Size = new System.Drawing.Size(943, 2);
            this.splToolbarReport.TabIndex = 1;
            this.splToolbarReport.TabStop = false;
            // 
            // pnlReport
            // 
            this.pnlReport.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlReport.Location = new System.Drawing.Point(0, 26);
            this.pnlReport.Name = "pnlReport";
            this.pnlReport.Size = new System.Drawing.Size(943, 462);
            this.pnlReport.TabIndex = 2;
            // 
            // sbarReport
            // 
            this.sbarReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sbarReport.Dock = System.Windows.Forms.DockStyle.None;
            this.sbarReport.Location = new System.Drawing.Point(0, 470);
            this.sbarReport.Name = "sbarReport";
            this.sbarReport.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.sbpnlLine,
            this.sbpnlFiltered,
            this.sbpnlZoom});
            this.sbarReport.ShowPanels = true;
            this.sbarReport.Size = new System.Drawing.Size(943, 18);
            this.sbarReport.TabIndex = 1;
            this.sbarReport.Text = "Ready";
            // 
            // sbpnlLine
            // 
            this.sbpnlLine.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.sbpnlLine.MinWidth = 100;
            this.sbpnlLine.Name = "sbpnlLine";
            this.sbpnlLine.Text = "Line:";
            this.sbpnlLine.ToolTipText = "Cursor Line Number";
            // 
            // sbpnlFiltered
            // 
            this.sbpnlFiltered.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.sbpnlFiltered.MinWidth = 100;
            this.sbpnlFiltered.Name = "sbpnlFiltered";
            this.sbpnlFiltered.Text = "Filtered:";
            this.sbpnlFiltered.ToolTipText = "Row Filtered Percent";
            // 
            // sbpnlZoom
            // 
            this.sbpnlZoom.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.sbpnlZoom.MinWidth = 100;
            this.sbpnlZoom.Name = "sbpnlZoom";
            this.sbpnlZoom.Text = "Zoom:";
            this.sbpnlZoom.ToolTipText = "Zoom Value";
            // 
            // OpenReportDialog
            // 
            this.OpenReportDialog.DefaultExt = "csv";
            this.OpenReportDialog.Filter = "Comma Separated Value Files (*.csv)|*.csv|All files (*.*)|*.*";
            this.OpenReportDialog.Title = "Open Report...";
            // 
            // SaveReportDialog
            // 
            this.SaveReportDialog.DefaultExt = "csv";
            this.SaveReportDialog.FileName = "report1";
            this.SaveReportDialog.Filter = "Comma Separated Value Files (*.csv)|*.csv|All files (*.*)|*.*";
            this.SaveReportDialog.RestoreDirectory = true;
            this.SaveReportDialog.Title = "Save Report As CSV...";
            // 
            // m_printDialog
            // 
            this.m_printDialog.Document = this.m_printDocument;
            // 
            // m_printDocument
            // 
            this.m_printDocument.DocumentName = "Report";
            this.m_printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.m_printDocument_PrintPage);
            this.m_printDocument.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(this.m_printDocument_QueryPageSettings);
            this.m_printDocument.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.m_printDocument_EndPrint);
            this.m_printDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.m_printDocument_BeginPrint);
            // 
            // m_printPreviewDialog
            // 
            this.m_printPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.m_printPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.m_printPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
            this.m_printPreviewDialog.Document = this.m_printDocument;
            this.m_printPreviewDialog.Enabled = true;
            this.m_printPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("m_printPreviewDialog.Icon")));
            this.m_printPreviewDialog.Name = "m_printPreviewDialog";
            this.m_printPreviewDialog.Visible = false;
            // 
            // formStatePersister1
            // 
            this.formStatePersister1.Form = this;
            this.formStatePersister1.SaveAllWindowStyles = false;
            this.formStatePersister1.SaveInstances = false;
            // 
            // viewArea
            // 
            this.viewArea.Controls.Add(this.sbarReport);
            this.viewArea.Controls.Add(this.pnlReport);
            this.viewArea.Controls.Add(this.pnlToolbar);
            this.viewArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewArea.Location = new System.Drawing.Point(0, 2);
            this.viewArea.Name = "viewArea";
            this.viewArea.Size = new System.Drawing.Size(943, 488);
            this.viewArea.TabIndex = 2;
            // 
            // ReportFrameWnd
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(943, 490);
            this.Controls.Add(this.viewArea);
            this.Controls.Add(this.splToolbarReport);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.MinimumSize = new System.Drawing.Size(320, 200);
            this.Name = "ReportFrameWnd";
            this.pnlToolbar.ResumeLayout(false);
            this.pnlToolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sbpnlLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpnlFiltered)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpnlZoom)).EndInit();
            this.viewArea.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region public members
        /// <summary>
        /// Title of report window
        /// </summary>
		public string Title
		{
			// Plain field access; the setter does not change the window Text.
			get
			{
				return m_sTitle;
			}
			set
			{
				m_sTitle = value;
			}
		}
				
		/// <summary> 
		/// Positive decimal representation of zoom percent value
		/// </summary>
		public float ZoomFactor
		{
			get 
			{
				// ZoomValue divided by 100, for example 75 gives 0.75; reading ZoomValue also
				// refreshes the zoom pane.
				return ZoomValue/100.0f;
			}
		}
		#endregion

		/// <summary>
		/// Protected flag that also rewrites the window caption on every assignment.
		/// </summary>
		protected bool ReportFiltered
		{
			get	
			{
				return m_bReportFiltered;
			}
			set	
			{
				// Stored first so that LineNumber and the popup handlers read the new state.
				m_bReportFiltered = value;
				string sFilterText = ReportComponentUIResources.FilteredLabel;
				// Built from Title, so setting true repeatedly does not stack labels, and false
				// restores the plain Title.
				this.Text = (value)?  Title + " (" + sFilterText + ")":  Title;
			}
		}

		/// <summary>
		/// Show/Hide the status bar
		/// </summary>
		public bool StatusBarVisible
		{
			// The menu checkmark is the stored state; nothing else holds it.
			get
			{
				return mnStatusBar.Checked;
			}
			set
			{
				// Hides the bar and its menu checkmark together.
				sbarReport.Visible = value;
				mnStatusBar.Checked = value;
				// reset viewer's dockpadding so this value is reset when create new report
				if (value) 
				{
					// With the bar visible the viewer keeps PaddingOffset at its bottom; when
					// hidden the padding drops to 0 so the grid uses the freed space.
					m_ReportViewer.DockPadding.Bottom = PaddingOffset;
				}
				else 
				{
					m_ReportViewer.DockPadding.Bottom = 0;
				}
			}
		}

		/// <summary>
		/// Show/hide the toolbar
		/// </summary>
		public bool ToolBarVisible
		{
			get
			{
				// As with the status bar, the checkmark holds the state.
				return mnToolbar.Checked;
			}
			set
			{
				// Hiding the panel hides the toolbar inside it.
				pnlToolbar.Visible = value;
				mnToolbar.Checked = value;
			}
		}

		/// <summary>
		/// Set/Get report zoom factor percent value;
		/// </summary>
		public int ZoomValue
		{
			get 
			{
				// The getter also rewrites the zoom pane, so any read, for example from IsZoomMax
				// or ZoomFactor, keeps the pane current.
				sbpnlZoom.Text = string.Format("Zoom: {0}%", m_iZoomValue);
				return m_iZoomValue;
			}
			set 
			{
				// Changes the number and the pane only; fonts are rescaled by PerformZoom, not
				// here.
				m_iZoomValue = value;
				sbpnlZoom.Text = string.Format("Zoom: {0}%", value);
			}
		}

		/// <summary>
		/// Check if current zoom value is at max.
		/// </summary>
		public bool IsZoomMax
		{
			get
			{
				// True from 400 upwards; UpdateZoomToolBarButtons disables Zoom In then.
				return (ZoomValue >= ZOOM_MAX_VALUE);
			}
		}

		/// <summary>
		/// Check if current zoom value is at min.
		/// </summary>
		public bool IsZoomMin
		{
			get
			{
				// True at 50 or below; UpdateZoomToolBarButtons disables Zoom Out then.
				return (ZoomValue <= ZOOM_MIN_VALUE);
			}
		}

        /// <summary>
        /// Get/Set device associated with report frame window
        /// </summary>
        public QuataTro.Automation.IDevice ReportAssociatedDevice
        {
            get
            {
                // May also be filled by the ReportAssociatedForm setter.
                return m_ReportAssociatedDevice;
            }
            set
            {
                // Does not re-run InitializeHelp; help is only refreshed by assigning
                // ReportAssociatedForm.
                m_ReportAssociatedDevice = value;
            }
        }

        /// <summary>
        /// Get/Set form associated with report frame window
        /// </summary>
        public System.Windows.Forms.Form ReportAssociatedForm
        {
            get
            {
                return m_ReportAssociatedForm;
            }
            set
            { 
                // The form is stored before the device lookup, which reads it.
                m_ReportAssociatedForm = value;
				// A device already set is kept; only when none is set, and the form is a
				// controller frame with a device, is that device taken.
				if (m_ReportAssociatedDevice == null && m_ReportAssociatedForm is QuataTro.InternalInterfaces.IControllerFrameWnd)
				{
					if (((QuataTro.InternalInterfaces.IControllerFrameWnd)m_ReportAssociatedForm).Device != null)
					{
						ReportAssociatedDevice = ((QuataTro.InternalInterfaces.IControllerFrameWnd)m_ReportAssociatedForm).Device;
					}
				}
				// after have all info, initialize help stuff
				this.InitializeHelp();
            }
        }

        #region IReport interface methods
        /// <summary>
        /// Create an individual report settings object, which is used to save various report settings
        /// </summary>
        /// <param name="sReportName">Name of report; will be appended with "ReportSetting\" to prevent conflict with other toolbox settings</param>
        /// <returns>Report setting object, if succeeds; Null reference, if fails</returns>
        public IndividualReportSettings CreateIndividualReportSettings(string sReportName)
        {
            // Only the first call creates settings and attaches them to the Report; later calls
            // return null and leave the first object in use.
            if (IRSettings == null)
            {
                IRSettings = new IndividualReportSettings(sReportName);
                // Attaching to the Report is what lets BindReport callers apply the stored filter
                // and zoom, and lets OnClosing save them.
                XReport.ReportSettings = IRSettings;
                return IRSettings;
            }
            return null;
        }

        /// <summary>
        /// Creates a blank report.
        /// </summary>
        /// <param name="RepAssociatedForm">Form associated with report</param>
        /// <returns>Reference to instance of IReport</returns>
        public QuataTro.Automation.IReport CreateBlankReport(System.Windows.Forms.Form RepAssociatedForm)
		{
			// Sets the form, which may also set the device and help, and returns this window
			// unchanged as the blank report.
			ReportAssociatedForm = RepAssociatedForm;
			return this;
        }
        /// <summary>
        /// Create a report from a file of commma seperatred values
        /// </summary>
        /// <param name="RepAssociatedForm">Form associated with report</param>
        /// <param name="sFile">File name</param>
        /// <returns>Reference to instance of IReport</returns>
		public QuataTro.Automation.IReport CreateReportFromCSV(System.Windows.Forms.Form RepAssociatedForm, string sFile)
		{
			// The form is set even if the load then fails.
			ReportAssociatedForm = RepAssociatedForm;

			// A non-null path loads without the file dialog; a missing file, a failed load or a
			// cancelled column dialog all yield null.
			if (!LoadCSVFile(sFile))
				return null;
			
			return this;
		}

		/// <summary>
		/// Create a report from an XML string conforming to the ReportQuery schema
		/// </summary>
		/// <param name="CntrlDoc">Document associated with report generation</param>
		/// <param name="compFrameWnd">Comonent framewindow associated with X-Report</param>
		/// <param name="sReportQueryXML">XML string conforming to ReportQuery schema</param>
		/// <returns>Reference to instance of IReport</returns>
		public QuataTro.Automation.IReport CreateReportFromXML(QuataTro.DocumentView.IControllerDoc CntrlDoc, QuataTro.UI.Sys.ComponentFrameWnd compFrameWnd, string sReportQueryXML)
		{			
			// Both the controller document and the component window are required; otherwise
			// nothing is changed and null is returned.
			if (compFrameWnd == null || CntrlDoc == null)
			{
				return null;
			}
			QuataTro.Automation.IControllerDevice dev = CntrlDoc.Device;
			// The component window becomes both the Report's controller form and this frame's
			// associated form.
			XReport.ControllerForm = compFrameWnd;
			ReportAssociatedForm = compFrameWnd;
			// Kept in a field so RefreshReportView can later re-run the same query.
			m_ReportQuery = new ReportQuery(this, this.XReport);
			// For example, a device "G1" in system "Plant" gives "{0} for G1 (Plant)"; {0} is
			// filled with the report name once it is known.
			string sTitleFormat  = "{0} for " + dev.Name + " (" + dev.TheSystem.Name + ")";
			// On failure null is returned, but the associated form, the controller form and the
			// query object assigned above remain in place.
			if (!m_ReportQuery.GenerateReport(compFrameWnd, CntrlDoc, sReportQueryXML, sTitleFormat))
			{
				return null;
			}
			XReport.ReportDeviceName = dev.Name;
			// A report named "Alarms" would be titled "Alarms for G1 (Plant)"; both Title and Text
			// get it.
			this.Text = Title = string.Format(sTitleFormat, XReport.ReportName);
			
			// bind the table, apply settings
			Viewer.BindReport();
			// Stored filter and zoom are only applied when individual settings were attached,
			// after binding so that the grid and table style exist.
			if (XReport.ReportSettings != null)
			{
				if (XReport.ReportSettings.FilterSetting != string.Empty)
				{
					// The filtered flag reflects whether FilterView succeeded.
					ReportFiltered = XReport.FilterView(XReport.ReportSettings.FilterSetting);
				}

				// A zoom setting that does not parse, or is outside 50 to 400, leaves the zoom
				// unchanged.
				PerformZoom(XReport.ReportSettings.ZoomSetting);
			}

			// Brings menus, toolbar buttons and status panes in line with the new data.
			mnReport_Popup(this, EventArgs.Empty);
			mnFile_Popup(this, EventArgs.Empty);
			mnView_Popup(this, EventArgs.Empty);
			UpdateLineNumber();

			this.BringToFront();
			return this;
		}


		/// <summary>
		/// Create a report from an XML string conforming to the ReportQuery schema
		/// </summary>
		/// <param name="cntlrform">Form associated with report generation</param>
		/// <param name="sReportQueryXML">XML string conforming to ReportQuery schema</param>
		/// <returns>Reference to instance of IReport</returns>
		public QuataTro.Automation.IReport CreateReportFromXML(System.Windows.Forms.Form cntlrform, string sReportQueryXML)
		{
			// Only a form implementing IControllerFrameWnd is accepted; any other input gives null
			// without changes.
			if (cntlrform == null)
			{
				return null;
			}
			QuataTro.InternalInterfaces.IControllerFrameWnd frameWnd = cntlrform as QuataTro.InternalInterfaces.IControllerFrameWnd;
			if (frameWnd == null)
			{
				return null;
			}
			XReport.ControllerForm = frameWnd as System.Windows.Forms.Form;
			ReportAssociatedForm = frameWnd as System.Windows.Forms.Form;
			m_ReportQuery = new ReportQuery(this, this.XReport);
			// This overload builds "{0} for System_Device", using an underscore instead of
			// parentheses.
			string sTitleFormat  = "{0} for " + frameWnd.Device.TheSystem.Name + "_" + frameWnd.Device.Name;
			// Same failure behaviour as the other overload: null, with the forms and query object
			// already assigned.
			if (!m_ReportQuery.GenerateReport(frameWnd, sReportQueryXML, sTitleFormat))
			{
				return null;
			}
			// From here the sequence is the same as in the other overload: title, bind, filter,
			// zoom, then menu and status sync.
			XReport.ReportDeviceName = frameWnd.Device.Name;
			this.Text = Title = string.Format(sTitleFormat, XReport.ReportName);
			
			// bind the table, apply settings
			Viewer.BindReport();
			if (XReport.ReportSettings != null)
			{
				if (XReport.ReportSettings.FilterSetting != string.Empty)
				{
					ReportFiltered = XReport.FilterView(XReport.ReportSettings.FilterSetting);
				}

				PerformZoom(XReport.ReportSettings.ZoomSetting);
			}

			mnReport_Popup(this, EventArgs.Empty);
			mnFile_Popup(this, EventArgs.Empty);
			mnView_Popup(this, EventArgs.Empty);
			UpdateLineNumber();

			this.BringToFront();
			return this;
		}
		#endregion

		/// <summary>
		/// Refresh the report view,
		/// </summary>
		public virtual void RefreshReportView()
		{
			// Reports loaded from CSV or created blank have no query, so refresh is a no-op for
			// them.
			if (m_ReportQuery == null)
			{
				return;
			}
			
			// The wait cursor is shown for the whole refresh and removed when the block exits.
			using (new QuataTro.Util.WaitCursor(this))
			{
				// get data
				m_ReportQuery.RefreshReportData();
		
				// apply filters, set view settings
				if (XReport.ReportSettings != null)
				{
					// The filter and zoom stored in the settings are re-applied to the refreshed
					// data.
					if (XReport.ReportSettings.FilterSetting != string.Empty)
					{
						ReportFiltered = XReport.FilterView(XReport.ReportSettings.FilterSetting);
					}

					// If the stored zoom equals the current one, PerformZoom changes nothing and
					// only updates the zoom buttons.
					PerformZoom(XReport.ReportSettings.ZoomSetting);
				}

				// Row counts may have changed, so menus, the filtered percentage and the line pane
				// are recomputed.
				mnReport_Popup(this, EventArgs.Empty);
				mnFile_Popup(this, EventArgs.Empty);
				mnView_Popup(this, EventArgs.Empty);
				UpdateLineNumber();
			}
		}

		/// <summary>
		/// Protected access for subclasses.
		/// </summary>
		protected OpenFileDialog OpenDialog
		{
			get
			{
				return OpenReportDialog;
			}
		}

		protected SaveFileDialog SaveDialog
		{
			get
			{
				return SaveReportDialog;
			}
		}

		/// <summary>
		/// Unlike SetViewer, the setter only replaces the field; it does not move controls or give
		/// the viewer the report.
		/// </summary>
		protected ReportViewerControl Viewer
		{
			get
			{
				return m_ReportViewer;
			}
			set
			{
				m_ReportViewer = value;
			}
		}

		/// <summary>
		/// Protected; the setter keeps the viewer pointed at the same Report.
		/// </summary>
		protected Report XReport
		{
			get
			{
				return m_Report;
			}
			set
			{
				// Callers replacing the report dispose the old one first, as
				// LoadCSVIntoReportObject does.
				m_Report = value;
				m_ReportViewer.XReport = value;
			}
		}

        /// <summary>
        /// Public route to the same Report instance that the XReport property returns.
        /// </summary>
        public Report GetEmbeddedReport()
        {
            return this.m_Report;
        }

		protected int LineNumber
		{
			// Plain field read.
			get
			{
				return m_iLineNumber;
			}
			set
			{
				m_iLineNumber = value;
				// The total shown is the filtered row count when a filter is active, otherwise all
				// rows.
				sbpnlLine.Text = string.Format(ReportComponentUIResources.LineFormatLabel, value, (ReportFiltered)? this.ViewRowCount : this.RowCount);
			}
		}

		/// <summary>
		/// Gets report's tool tip component.
		/// </summary>
		public ToolTip GetToolTip
		{
			get
			{
				// The designer's tooltip component, exposed so others can attach tips.
				return toolTipx;
			}
		}

		/// <summary>
		/// Returns "Apply Filter" menu reference
		/// </summary>
		protected MenuItem GetFilterMenu
		{
			get
			{
				// Protected menu access for subclasses.
				return mnApplyFilter;
			}
		}

		/// <summary>
		/// Returns "Remove Filter" menu reference
		/// </summary>
		protected MenuItem GetRemoveFilterMenu
		{
			get
			{
				return mnRemoveFilter;
			}
		}

		/// <summary>
		/// Returns Find dialog reference
		/// </summary>
		protected FindDialog GetFindDlg
		{
			get
			{
				// Null whenever no find dialog is open.
				return m_FindDialog;
			}
		}

		/// <summary>
		/// Returns main menu reference
		/// </summary>
		protected MainMenu GetMainMenu
		{
			get
			{
				// The designer-built menu set as this form's Menu.
				return mainMenu1;
			}
		}

		/// <summary>
		/// Returns status bar reference
		/// </summary>
		protected StatusBar ReportStatusBar
		{
			get
			{
				// Protected access to the status bar.
				return sbarReport;
			}
		}

		protected string SetFilteredStatusPane
		{
			set
			{
				// Lets subclasses write the filtered pane directly; mnReport_Popup overwrites it
				// on the next sync.
				sbpnlFiltered.Text = value;
			}
		}

		/// <summary>
		/// Update the status bar
		/// </summary>
		public void UpdateStatusBar()
		{
			// update line and filtered panes; account for .Text==""
			if (m_ReportViewer.GetDataGrid.CurrentRowIndex < 1)
				this.LineNumber = 1;
			else
				this.LineNumber = m_ReportViewer.GetDataGrid.CurrentRowIndex + 1;
		
			// update zoom pane
			int nZoomPercent		= this.ZoomValue;
		}

        #region IView implementations

        /// <summary>
        /// Get/Set document associated with report frame window
        /// </summary>
        [Browsable(false)]
        public QuataTro.DocumentView.IDocument Document
        {
            // Plain field read of the attached document.
            get
            {
                return m_Document;
            }
            set
            {
                // Setting null detaches nothing from a previously set document.
                m_Document = value;

                // Guards against registering this view twice with the same document.
                if (m_Document != null && false == m_Document.Views.Contains(this))
                    m_Document.AddView(this);
            }
        }

        /// <summary>
        /// Close the report window.
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            // The document is told first so it no longer holds a closing view.
            if (Document != null
                && Document.Views != null
                && Document.Views.Contains(this))
                Document.RemoveView(this);

            // Form.Close raises the closing events, so OnClosing runs and checks the document a
            // second time.
            base.Close();

            // Returns true whether or not the close was cancelled.
            return true;
        }

        /// <summary>
        /// Updates report frame and all attached windows
        /// </summary>
        public void UpdateScreen()
        {
            // update ReportAssociatedForm
            if (ReportAssociatedForm != null)
            {
                // Forces an immediate repaint of invalidated areas, without waiting for the
                // message loop.
                ReportAssociatedForm.Update();
            }
            // update Parent
            if (this.Parent != null)
            {
                // The parent, if any, is repainted before this frame.
                this.Parent.Update();
            }
            // update this Frame
            this.Update();
            // update all child windows
            foreach (Form form in this.OwnedForms)
            {
                // Owned forms include the find dialog, whose Owner is set to this window.
                form.Update();
            }
        }

        #endregion

        //**************** IViewer Implementation ****************
        /// <summary>
        /// Set viewer for report
        /// </summary>
        /// <param name="ReptViewer">viewer to use, derived from ReportViewerControl</param>
        public void SetViewer(ReportViewerControl ReptViewer)
        {
            // The new viewer gets the current report before it is shown, so it never displays
            // without data.
            ReptViewer.XReport = this.XReport;
            // The old viewer is removed and disposed; the frame owns exactly one viewer in
            // pnlReport.
            pnlReport.Controls.Remove(m_ReportViewer);
            if (m_ReportViewer != null)
                m_ReportViewer.Dispose();
            pnlReport.Controls.Add(ReptViewer);
            m_ReportViewer = ReptViewer;

            // Same layout values as in InitializeFrameWnd, so the bottom padding is PaddingOffset
            // even when the status bar is hidden.
            m_ReportViewer.Dock = DockStyle.Fill;
            m_ReportViewer.DockPadding.Bottom = PaddingOffset;
            m_ReportViewer.Location = new System.Drawing.Point(0, 0);
            m_ReportViewer.Name = "m_ReportViewer";
            m_ReportViewer.Size = new System.Drawing.Size(792, 524);
            m_ReportViewer.TabIndex = 0;
        }

        #region private members

        /// <summary>
        /// Returns true at once when whole-word matching is off; otherwise a match counts only if
        /// the characters on both sides are not letters or digits, or are the string ends.
        /// </summary>
        private bool WholeWordCheck(string sFindText, string sText, int iStart)
		{
			// if user opted not to search for whole words, bail out
			if (!m_bMatchWholeWord)
				return true;

			// For "pump 12" with "pump" at 0: the start is at 0, the end index 4 is a space, so it
			// matches; in "pumps" index 4 is "s", so it fails.
			int iLength = sText.Length;
			int iSearchLength = sFindText.Length;

			// determine whether character BEFORE match has been found is whitespace or word break character
			bool bStartFound = false;
			// A match at index 0 has nothing before it and is bounded on the left.
			if (iStart == 0)
				bStartFound = true;
			else if (iStart > 0 && iStart < iLength)
				bStartFound = !char.IsLetterOrDigit(sText, iStart - 1);

			// determine whether character AFTER match has been found is whitespace or word break character
			bool bEndFound = false;
			// A match ending exactly at the end of the text is bounded on the right.
			if (iStart+iSearchLength == iLength)
				bEndFound = true;
			else if (iStart+iSearchLength < iLength && iStart >= 0)
				bEndFound = !char.IsLetterOrDigit(sText, iStart+iSearchLength);

			// yield true when both word's sides are bounded by a break character or whitespace
			if (bStartFound)
				return bEndFound;

			// Reached only when the left side is a letter or digit.
			return false;
		}

		/// <summary>
		/// Prepares DataGridFind so that the next FindNext starts from the current row, at its
		/// first column going down or at its last column going up.
		/// </summary>
		protected void InitializeDataGridFind()
		{
			// Without DataGridFind data on the report there is nothing to set up.
			DataGridFind datagridfind = this.XReport.DataGridFindData as DataGridFind;
			if (datagridfind == null)
				return;

			// initialize find selection settings for normally performing find next from top left
			if (m_bFindDown)
			{
				// Downwards the search starts at offset 0 with length 0, so FindNext's first probe
				// is at position 0 of the first column.
				datagridfind.m_iSelectionRow = m_ReportViewer.GetDataGrid.CurrentRowIndex;
				datagridfind.m_iSelectionColumn = 0;
				datagridfind.m_iStartSelection = 0;
				datagridfind.m_iSelectionLength = 0;
			}
				// initialize find selection settings for when performing from bottom-right
			else
			{
				datagridfind.m_iSelectionRow = m_ReportViewer.GetDataGrid.CurrentRowIndex;
				// Upwards the search starts in the last view column; Max keeps it at 0 when there
				// are no columns.
				datagridfind.m_iSelectionColumn = System.Math.Max(0, this.XReport.ViewColumnCount - 1);
				// For a cell "valve" (5 chars) and find text "al", the start is 5 - 2 = 3 with
				// length 2, so FindNext begins its backwards scan at 3 - 2 = 1.
				datagridfind.m_iStartSelection = m_ReportViewer.GetDataGrid[datagridfind.m_iSelectionRow, datagridfind.m_iSelectionColumn].ToString().Length - System.Math.Max(1, m_sFindText.Length);
				datagridfind.m_iSelectionLength = m_sFindText.Length;
			}

			// Find mode stays on while the dialog is open; ClosingFindDialog turns it off.
			datagridfind.m_bFindMode = true;
		}

		/// <summary>
		/// Scans view cells from the last selection for m_sFindText, storing the hit in
		/// DataGridFind and returning true; with no hit it shows a message and returns false.
		/// </summary>
		private bool FindNext()
		{
			// Scratch position within the current cell text.
			int iLoopStart = 0;
			string sHaystack = "";

			DataGridFind datagridfind = this.XReport.DataGridFindData as DataGridFind;
			if (datagridfind == null)
				return false;

			// initialize settings for starting find at top left
			int iColumn = datagridfind.m_iSelectionColumn;
			int iStart = datagridfind.m_iStartSelection;
			int iLength = datagridfind.m_iSelectionLength;

			// normally find from selection to bottom right
			if (m_bFindDown)
			{
				// Rows are counted on the DefaultView, so only rows passing the filter are
				// searched.
				for (int i = datagridfind.m_iSelectionRow; i < this.XReport.ReportDataTable.DefaultView.Count; i++)
				{
					for (int j = iColumn; j < this.XReport.ViewColumnCount; j++)
					{
						// skip if column is hidden
						if (this.XReport.ViewColumnProperties(j).Hidden)
							continue;

						sHaystack = m_ReportViewer.GetDataGrid[i,j].ToString();
						// Resuming after the previous match prevents finding it again: a match at
						// 2 with length 3 continues at 5.
						iLoopStart = iStart + iLength;

						// The last position tried is where the whole find text still fits: for a
						// cell of length 10 and text of length 3, position 7.
						for (; iLoopStart >= 0 && (iLoopStart + m_sFindText.Length) <= sHaystack.Length; iLoopStart++)
						{
							// The ignoreCase argument is the inverse of Match Case.
							if (string.Compare(m_sFindText, 0, sHaystack, iLoopStart, m_sFindText.Length, !m_bMatchCase) == 0)
							{
								// if whole word matching is enabled and whole word check fails, then skip; otherwise, match found!
								if (WholeWordCheck(m_sFindText, sHaystack, iLoopStart))
								{
									// The hit is stored for FindDialogOnFindNext to select, and
									// becomes the resume point of the next search.
									datagridfind.m_iSelectionRow = i;
									datagridfind.m_iSelectionColumn = j;
									datagridfind.m_iStartSelection = iLoopStart;
									datagridfind.m_iSelectionLength = m_sFindText.Length;
									return true;
								}
							}
						}
						// Cells after the first are searched from position 0.
						iStart = 0;
						iLength = 0;
					}
					// Rows after the first start at column 0.
					iColumn = 0;
				}
			}
			// find from selection to top left
			else
			{
				// The upwards search walks rows and columns in reverse from the selection to row
				// 0, column 0.
				for (int i = datagridfind.m_iSelectionRow; i >= 0; i--)
				{
					for (int j = iColumn; j >=0 ; j--)
					{
						// skip if column is hidden
						if (this.XReport.ViewColumnProperties(j).Hidden)
							continue;

						sHaystack = m_ReportViewer.GetDataGrid[i,j].ToString();
						// -1 means start from the end of this cell's text.
						if (iStart == -1)
							iStart = sHaystack.Length;
						// Steps back by the previous match length, or at least one: with iStart 10
						// and iLength 3 the scan starts at 7.
						iLoopStart = iStart - System.Math.Max(1,iLength);
						
						// Positions where the text would run past the end of the cell are skipped.
						for (; iLoopStart >= 0 && iLoopStart <= (sHaystack.Length - System.Math.Max(1, m_sFindText.Length)); iLoopStart--)
						{
							if (string.Compare(m_sFindText, 0, sHaystack, iLoopStart, m_sFindText.Length, !m_bMatchCase) == 0)
							{
								if (WholeWordCheck(m_sFindText, sHaystack, iLoopStart))
								{
									datagridfind.m_iSelectionRow = i;
									datagridfind.m_iSelectionColumn = j;
									datagridfind.m_iStartSelection = iLoopStart;
									datagridfind.m_iSelectionLength = m_sFindText.Length;
									return true;
								}
							}
						}
						// Every following cell is scanned from its end, stepping back by the find
						// text length.
						iStart = -1;
						iLength = m_sFindText.Length;
					}
					// Rows after the first continue from the last view column.
					iColumn = this.XReport.ViewColumnCount - 1;
				}
			}

			// The search does not wrap around; reaching the end or start of the grid without a hit
			// shows this message.
			MessageBox.Show(String.Format(ReportComponentUIResources.ErrorMsgCannotFind, m_sFindText), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return false;
		}

		/// <summary>
		/// Accepts "ZoomIn", "ZoomOut" or a percent string, rescales grid and header fonts and
		/// column widths from the base fonts, and returns whether the zoom changed.
		/// </summary>
		private bool PerformZoom(string sZoom)
		{
			// make local copy of style and table references
			DataGrid dataGrid						= m_ReportViewer.GetDataGrid;
			DataGridTableStyle dataGridTableStyle	= this.XReport.ReportDataTableStyle;

			// determine whether we are clicking the zoom in/out buttons or setting a fixed value
			bool bZoomChanged = false;
			// Base fonts are captured only once, so later zooms always scale from the unzoomed
			// size.
			if (m_OrigCellFont == null)
				m_OrigCellFont = dataGrid.Font;
			if (m_OrigHeaderFont == null)
				m_OrigHeaderFont = dataGridTableStyle.HeaderFont;

			if (dataGrid != null && dataGridTableStyle != null && m_OrigCellFont != null && m_OrigHeaderFont != null)
			{
				// The Zoom menu lists 400% down to 50%, so stepping out moves to the next item:
				// 100% becomes 90%.
				if (sZoom == "ZoomOut")
				{
					foreach (MenuItem mi in mnZoomValues.MenuItems)
					{
						// The current value must equal an item's text; a value such as 120 set
						// from settings matches no item and nothing changes.
						if (mi.Text == m_iZoomValue.ToString()+"%" && mi.Index < mnZoomValues.MenuItems.Count-1)
						{
							// set zoom value
							this.ZoomValue = int.Parse(mnZoomValues.MenuItems[mi.Index+1].Text.Replace("%", ""));
							bZoomChanged = true;
							break;
						}
					}
				}
				else if (sZoom == "ZoomIn")
				{
					// Stepping in moves to the previous item: 100% becomes 150%.
					foreach (MenuItem mi in mnZoomValues.MenuItems)
					{
						if (mi.Text == m_iZoomValue.ToString()+"%" && mi.Index > 0)
						{
							// set zoom value
							this.ZoomValue = int.Parse(mnZoomValues.MenuItems[mi.Index-1].Text.Replace("%", ""));
							bZoomChanged = true;
							break;
						}
					}
				}
				else
				{
					// Any numeric value from 50 to 400 is accepted, even one not in the menu.
					try
					{
						int iNewZoom = int.Parse(sZoom);
						// Setting the same value again counts as no change, so fonts are not
						// rebuilt.
						if (iNewZoom >= ZOOM_MIN_VALUE && iNewZoom <= ZOOM_MAX_VALUE && iNewZoom != this.ZoomValue)
						{
							this.ZoomValue = iNewZoom;
							bZoomChanged = true;
						}
					}
					catch
					{
					}
				}

				// break early if zoom value has not been prepared for transition
				if (!bZoomChanged)
				{
					// The buttons are still updated so they match the current limits.
					UpdateZoomToolBarButtons();
					return bZoomChanged;
				}

				// Repaints pending areas before the wait cursor and relayout.
				Update();
				using (new QuataTro.Util.WaitCursor(this))
				{
					float sc = this.ZoomFactor;
					dataGrid.SuspendLayout();
					// The new size is the base size times the factor: 8.25pt at 150% becomes
					// 12.375pt.
					Font f = new Font(m_OrigCellFont.Name, m_OrigCellFont.Size*sc, m_OrigCellFont.Style);
					Font fOld = dataGrid.Font;
					dataGrid.Font = f;
					// Headers get the same font as cells.
					dataGridTableStyle.HeaderFont = f;
					// The replaced font is disposed unless it is the base font, which must stay
					// alive for later zooms.
					if (fOld != m_OrigCellFont)
						fOld.Dispose();
					// Column widths are scaled with the same factor, capped by the viewer's
					// maximum column width.
					m_ReportViewer.AdjustColumns(m_ReportViewer.MaxColumnWidth, sc);
					dataGrid.ResumeLayout();
					dataGrid.Refresh();
				}
			}
	
			// enable/disable toolbar zoom buttons
			UpdateZoomToolBarButtons();
			
			// Also false when the grid, table style or base fonts were missing.
			return bZoomChanged;
		}

		/// <summary>
		/// Updates the enabled state of the zoom toolbar buttons.
		/// </summary>
		private void UpdateZoomToolBarButtons()
		{
			// Zoom In is disabled at 400 or above.
			if (this.IsZoomMax)
			{
				tbZoomIn.Enabled = false;
			}
			else
			{
				tbZoomIn.Enabled = true;
			}
			// Zoom Out is disabled at 50 or below.
			if (this.IsZoomMin)
			{
				tbZoomOut.Enabled = false;
			}
			else
			{
				tbZoomOut.Enabled = true;
			}
		}

		/// <summary>
		/// Updates the value of the line number.
		/// </summary>
		protected void UpdateLineNumber()
		{
			this.LineNumber = m_ReportViewer.GetDataGrid.CurrentRowIndex + 1;
		}

		/// <summary>
		/// Passing null makes LoadCSVFile ask for the file with the Open dialog.
		/// </summary>
		private bool LoadCSV()
		{
			return LoadCSVFile(null);
		}

		public bool LoadCSVFile(string sFile)
		{
			// A null path means the dialog is shown; any other path is loaded directly.
			return LoadCSVFile(sFile, sFile == null);
		}

		/// <summary>
		/// Resolves the file, from the dialog or the argument, and loads it through
		/// LoadCSVIntoReportObject.
		/// </summary>
		private bool LoadCSVFile(string sFile, bool bUseFileOpenDialog)
		{
			// default to OK
			DialogResult dlgResult = DialogResult.OK;

			if (bUseFileOpenDialog)
			{
				// Get user's input file from the File Open dialog
				dlgResult = this.OpenReportDialog.ShowDialog(this);
			}

			// Cancelling the dialog returns false with no change.
			if (sFile == null && dlgResult != DialogResult.OK)
			{
				return false;
			}

			// The dialog's file name is used only when no path was given.
			sFile = (sFile != null)? sFile : OpenReportDialog.FileName;

			// update form let modal dialogs have chance to perform
			Update();

			// put up wait cursor while loading the file
			if (bUseFileOpenDialog)
			{
				// The wait cursor is only shown when the user picked the file interactively.
				using (new QuataTro.Util.WaitCursor(this))
				{
					return LoadCSVIntoReportObject(sFile);
				}
			}
			else
			{
				return LoadCSVIntoReportObject(sFile);
			}
		}
		
		/// <summary>
		/// Loads into a temporary Report so that a failed load or a cancelled column selection
		/// leaves the current report untouched.
		/// </summary>
		private bool LoadCSVIntoReportObject(string sFile)
		{
			if (File.Exists(sFile))
			{
				Report tempReport = new Report(this);

				// A failed parse disposes the temporary report and keeps the current one.
				if (!tempReport.LoadCSVFile(sFile))
				{
					tempReport.Dispose();
					return false;
				}
				
				// The user must accept the column selection for the new report to replace the
				// current one.
				if (!tempReport.ColumnSelectionDialog(true, true))
				{
					tempReport.Dispose();
					return false;
				}

				// The loaded report keeps the same controller form as the window.
				tempReport.ControllerForm = this.ReportAssociatedForm;

				// The find dialog is closed because its stored positions refer to the old report.
				if (m_FindDialog != null)
					m_FindDialog.CloseFindDialog();

				// The old report is disposed before the new one replaces it in the frame and the
				// viewer.
				if (XReport != null)
					XReport.Dispose();
				XReport = tempReport;
				// With this false Refresh stays disabled, even if a query from an earlier XML
				// report is still held.
				XReport.IsRefreshable = false;

				// set report and view names
				if (tempReport.ReportName == DEFAULT_REPORT_NAME || tempReport.ReportName == string.Empty)
				{
					// A report with the default or an empty name is named and titled after its
					// file path.
					Title = ReportName = sFile;
				}
				else
				{
					// Otherwise only the title follows the stored name.
					Title = tempReport.ReportName;
				}

				// suspend layout until we have finished view settings
				m_ReportViewer.GetDataGrid.SuspendLayout();
				
				// bind table and properly size
				this.Viewer.BindReport();

				// resume layout and update line pane
				this.m_ReportViewer.GetDataGrid.ResumeLayout();
				// Layout is resumed before the line pane reads the grid's current row.
				this.UpdateLineNumber();

				// A freshly loaded report is shown unfiltered.
				ReportFiltered = false;
				this.mnReport_Popup(this, EventArgs.Empty);
				this.mnFile_Popup(this, EventArgs.Empty);
				this.mnView_Popup(this, EventArgs.Empty);
				this.BringToFront();
				return true;
			}
			// Reached when the path does not exist, including a path from the dialog.
			MessageBox.Show(ReportComponentUIResources.ErrorMsgFileDoesNotExists, ReportComponentUIResources.ErrorMsgLabelFileDoesNotExists, 
							MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return false;
		}

		/// <summary>
		/// Save report object as csv text file, output settings using IRSettings.
		/// </summary>
		/// <param name="sFile">Output file containing the report view</param>
		/// <returns>True, if succeeds; False, otherwise</returns>
		public bool SaveAsCSV(string sFile)
		{
			// Saves straight to the given path with no dialog.
			return XReport.SaveAsCSV(sFile);
		}

		/// <summary>
		/// Asks for a target file and saves the report there as CSV; on an error it asks once more
		/// under a default name.
		/// </summary>
		public bool SaveAsCSV()
		{
			bool bSaved = false;
			try
			{
				// The suggested name marks filtered output: report "Alarms" becomes "Alarms_"
				// followed by the filtered label.
				if (ReportFiltered)
				{
					SaveReportDialog.FileName = ReportName + "_" + ReportComponentUIResources.FilteredLabel;
				}
				else
				{
					SaveReportDialog.FileName = ReportName;
				}

				// The dialog opens in the report's own directory.
				SaveReportDialog.InitialDirectory = ReportDirectory;

				if (this.SaveReportDialog.ShowDialog(this) == DialogResult.OK)
				{
                    // The chosen name is read before the repaint and the save.
                    String filename = this.SaveReportDialog.FileName;

					// update form let modal dialogs have chance to perform
					this.Update();

					// put up wait cursor while saving the file
					using (new QuataTro.Util.WaitCursor(this))
					{
						// The result of the save is returned; cancelling the dialog returns false.
						bSaved = XReport.SaveAsCSV(filename);
					}
				}
			}
			catch (Exception e)
			{
				// An exception from the dialog or the save is shown, then the dialog is offered
				// again with the default saved-report name.
				MessageBox.Show(e.Message, ReportComponentUIResources.FileOpenError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				SaveReportDialog.FileName = ReportComponentUIResources.DefaultSavedReportFileName;
				
				try
				{
					if (this.SaveReportDialog.ShowDialog(this) == DialogResult.OK)
					{
                        String filename = this.SaveReportDialog.FileName;
						
						// update form let modal dialogs have chance to perform
						this.Update();

						// put up wait cursor while saving the file
						using (new QuataTro.Util.WaitCursor(this))
						{
							bSaved = XReport.SaveAsCSV(filename);
						}
					}
				}
				catch(Exception ex)
				{
					// A second failure gives up and returns false.
					MessageBox.Show(ex.Message, ReportComponentUIResources.FileSaveError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
			}
			return bSaved;
		}

		/// <summary>
		/// Points the HelpProvider at a help file named after the associated device's type and sets
		/// the topic for this window.
		/// </summary>
		public void InitializeHelp()
		{	// no device -> no help -> bail
			if (m_ReportAssociatedDevice==null)
				return;

			// Obtain help chm file name
			string sFileName; 
			// A device type "Pump" gives "Pump_Editor.chm".
			sFileName = m_ReportAssociatedDevice.DeviceType.ToString().Trim() + "_" + "Editor" + ".chm";
			QuataTro.Util.InstallInfo.Versions("ToolBoxST");
			// create the path to the help file
			string pathName = Path.Combine(QuataTro.Util.InstallInfo.ToolboxST, Application.ProductVersion);
			string fullname = Path.Combine(pathName, sFileName);

			// Initialize the help provider
			helpProvider.HelpNamespace = fullname;
			// F1 on this window opens the help file at the topic given by the keyword below.
			helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);  //default setting
			string sHtmlPage = "Reports.htm";
			helpProvider.SetHelpKeyword(this, sHtmlPage);  //default setting
		}

		#endregion
		#region Report interface wrappings

		/// <summary>
		/// Report name; applies to IReport interface property Name
		/// </summary>
		public string ReportName
		{
			get
			{
				// Delegates to the embedded Report.
				return XReport.ReportName;
			}
			set
			{
				// The window Text is also set, without any filtered label.
				XReport.ReportName = value;
				this.Text = value;
			}
		}

		/// <summary>
		/// Directory (path to) where report is to be saved; applies to IReport interface property Directory
		/// </summary>
		public string ReportDirectory
		{
			get
			{
				// SaveAsCSV starts its dialog in this directory.
				return XReport.ReportDirectory;
			}
			set
			{
				XReport.ReportDirectory = value;
			}
		}

		/// <summary>
		/// Report document version number.
		/// </summary>
		public string ReportVersion
		{
			get
			{
				// Read-only, from the report document.
				return XReport.ReportVersion;
			}
		}

		/// <summary>
		/// Description of data in report
		/// </summary>
		public string Description
		{
			get
			{
				// Delegates to the Report's description.
				return XReport.Description;
			}
			set
			{
				XReport.Description = value;
			}
		}

		/// <summary>
		/// Windows Form, if any, which spawned the report editor
		/// </summary>
		public System.Windows.Forms.Form ControllerForm
		{
			get
			{
				// The Report's controller form, which can differ from ReportAssociatedForm; the
				// Refresh state and the footer read this one.
				return XReport.ControllerForm;
			}
			set
			{
				XReport.ControllerForm = value;
			}
		}

		/// <summary>
		/// Number of rows in report table 
		/// </summary>
		public int RowCount
		{
			get
			{
				// All rows in the table, whatever the filter.
				return XReport.RowCount;
			}
		}

		/// <summary>
		/// Number of rows in view table (account for filtering)
		/// </summary>
		public int ViewRowCount
		{
			get
			{
				// Rows left after filtering.
				return XReport.ViewRowCount;
			}
		}

		/// <summary>
		/// Number of columns in report table
		/// </summary>
		public int ColumnCount
		{
			get
			{
				// All columns in the table.
				return XReport.ColumnCount;
			}
		}

		/// <summary>
		/// Number of columns in view table (account for user's selection of column display)
		/// </summary>
		public int ViewColumnCount
		{
			get
			{
				// Columns in the view after the user's column selection.
				return XReport.ViewColumnCount;
			}
		}

		public System.Data.DataTable ReportDataTable
		{
			get
			{
				// This and the members down to GetSelectedCellImgIndex forward to the Report with
				// no added logic.
				return XReport.ReportDataTable;
			}
		}
		public System.Data.DataView ReportDefaultView
		{
			get
			{
				return XReport.ReportDefaultView;
			}
		}

		public DataGridTableStyle ReportDataTableStyle
		{
			get 
			{
				return XReport.ReportDataTableStyle;
			}
		}

		public ImageList DefaultImgList
		{
			get
			{
				return XReport.DefaultImgList;
			}
		}

		public bool AllowReportSorting
		{
			get
			{
				return XReport.AllowReportSorting;
			}
			set
			{
				XReport.AllowReportSorting = value;
			}
		}

		/// <summary>
		/// Row and column are given by number and heading; the Report does the lookup.
		/// </summary>
		public string GetValue(int iRowNum, string sColumnHeading)
		{
			return XReport.GetValue(iRowNum, sColumnHeading);
		}

		public void SetValue(int iRowNum, string sColumnHeading, string sValue)
		{
			XReport.SetValue(iRowNum, sColumnHeading, sValue);
		}
		
		//-- PUBLIC Method ------------------------------------------------------- 

		/// <summary>
		/// Test if the document version is numerically larger-than/equal-to the value given.
		/// </summary>
		public bool IsVersionGTorEQto(string sVersion)
		{
			// The version comparison itself lives in the Report.
			return XReport.IsVersionGTorEQto(sVersion);
		}

		/// <summary>
		/// Filter the report table on a column using a filter string given.
		/// </summary>
		public bool FilterTable(string sFilter)
		{
			// FilterTable and FilterView both forward; neither updates ReportFiltered or the
			// status panes.
			return XReport.FilterTable(sFilter);
		}

		public bool FilterView(string sFilter)
		{
			return XReport.FilterView(sFilter);
		}

		/// <summary>
		/// Adding rows does not re-run the menu sync or refresh the grid.
		/// </summary>
		public bool AddRow(string[] row)
		{
			return XReport.AddRow(row);
		}

		public bool AddRow(string[] row, QuataTro.Automation.Locator locator)
		{
			return XReport.AddRow(row, locator);
		}

		public bool AddRow(string[] row, System.Drawing.Color clr)
		{
			return XReport.AddRow(row, clr);
		}

		/// <summary>
		/// Each AddColumn overload passes its arguments through unchanged.
		/// </summary>
		public void AddColumn(string sColumnHeading)
		{
			XReport.AddColumn(sColumnHeading);
		}

		public void AddColumn(string sColumnHeading, string sColumnDescription, bool bDefault, bool bRequired)
		{
			XReport.AddColumn(sColumnHeading, sColumnDescription, bDefault, bRequired);
		}

		public void AddColumn(string sColumnHeading, string sColumnDescription, bool bDefault)
		{
			XReport.AddColumn(sColumnHeading, sColumnDescription, bDefault);
		}

		public void AddColumn(string sColumnHeading, string sColumnDescription)
		{
			XReport.AddColumn(sColumnHeading, sColumnDescription);
		}

		public void AddColumn(string sColumnHeading, string sDesc, bool bDefault, bool bHidden, bool bRequired, string sAlignment, bool bLocatable, ImageList ImgList)
		{
			XReport.AddColumn(sColumnHeading, sDesc, bDefault, bHidden, bRequired, sAlignment, bLocatable, ImgList);
		}

		/// <summary>
		/// Colour, image and image-list setters return the Report's success flag.
		/// </summary>
		public bool SetRowColor(int iRow, Color clr)
		{
			return XReport.SetRowColor(iRow, clr);
		}

		public bool SetCellColor(int iRow, string sColumnHeading, Color clr)
		{
			return XReport.SetCellColor(iRow, sColumnHeading, clr);
		}

		public Color GetCellColor(int iRow, string sColumnHeading)
		{
			return XReport.GetCellColor(iRow, sColumnHeading);
		}

		public bool SetCellForeColor(int iRow, string sColumnHeading, Color clr)
		{
			return XReport.SetCellForeColor(iRow, sColumnHeading, clr);
		}

		public Color GetCellForeColor(int iRow, string sColumnHeading)
		{
			return XReport.GetCellForeColor(iRow, sColumnHeading);
		}

		public ImageList GetColImgList(string sColumnHeading)
		{
			return XReport.GetColImgList(sColumnHeading);
		}

		public bool SetColImgList(string sColumnHeading, ImageList imgList)
		{
			return XReport.SetColImgList(sColumnHeading, imgList);
		}

		public bool SelectCellImg(int iRow, string sColumnHeading, int iImg)
		{
			return XReport.SelectCellImg(iRow, sColumnHeading, iImg);
		}

		public bool SelectCellImg(int iRow, string sColumnHeading, QuataTro.Automation.ReportDefaultSymbols eImg)
		{
			// The default symbol enum is passed on as its integer image index.
			return XReport.SelectCellImg(iRow, sColumnHeading, (int)eImg);
		}

		public int GetSelectedCellImgIndex(int iRow, string sColumnHeading)
		{
			// Returns whatever index the Report holds for that cell.
			return this.XReport.GetSelectedCellImgIndex(iRow, sColumnHeading);
		}

		#endregion

        /// <summary>
        /// Run column selection dialog.
        /// </summary>
        /// <returns>True, if select OK; False, otherwise</returns>
		public bool InitializeUserGeneratedReport()
		{
			// Cancelling the column dialog returns false before anything else changes.
			if (!XReport.ColumnSelectionDialog(true))
				return false;

			// The title takes the report's current name.
			Title = ReportName;
			XReport.ControllerForm = this.ReportAssociatedForm;

			// close find dialog as Find is dependent on contents of report
			if (m_FindDialog != null)
				m_FindDialog.CloseFindDialog();

			// initialize zoom and view
			m_ReportViewer.GetDataGrid.SuspendLayout();
			// Binding happens with layout suspended, before filter and zoom, which need the bound
			// grid.
			this.Viewer.BindReport();
			if (this.XReport.ReportSettings != null)
			{
				if (this.XReport.ReportSettings.FilterSetting != string.Empty)
				{
					// Stored settings bring back the last filter and zoom.
					this.ReportFiltered = this.XReport.FilterView(this.XReport.ReportSettings.FilterSetting);
				}

				PerformZoom(XReport.ReportSettings.ZoomSetting);
			}
			else
			{
				// Without settings the report starts unfiltered at 100; assigning ZoomValue
				// updates the number and pane but does not rescale fonts.
				ReportFiltered = false;
				ZoomValue = 100;
			}
			m_ReportViewer.GetDataGrid.ResumeLayout();
			
			// enable disable menu items and complete view
			mnReport_Popup(this, EventArgs.Empty);
			mnFile_Popup(this, EventArgs.Empty);
			mnView_Popup(this, EventArgs.Empty);
			UpdateLineNumber();
			this.BringToFront();
			
			// True once the column selection was accepted.
			return true;
			
		}

		#region Control event handler
		/// <summary>
		/// Handles Find Next from the dialog: reads its options, searches from the grid's current
		/// row, and moves the current cell to the hit.
		/// </summary>
		private void FindDialogOnFindNext(object sender, EventArgs e)
		{
			// Events from a dialog other than the current one are ignored.
			if (m_FindDialog != ((FindDialog)sender))
				return;
			
			// set from dialog user inputs
			m_sFindText = m_FindDialog.FindText;
			m_bMatchCase = m_FindDialog.MatchCase;
			m_bFindDown = m_FindDialog.FindDown;
			m_bMatchWholeWord = m_FindDialog.MatchWholeWord;

			// set private vars in somewhat convoluted fashion
			DataGridFind datagridfind = this.XReport.DataGridFindData as DataGridFind;
			if (datagridfind == null)
				return;

			// Only the row is reset to the current row; column, start and length from the last
			// match remain, so the search continues after it in that row.
			datagridfind.m_iSelectionRow = m_ReportViewer.GetDataGrid.CurrentRowIndex;
			if (FindNext())
			{
				// a match was found, so select cell, scroll to it, update statusbar
				m_ReportViewer.GetDataGrid.UnSelect(this.Viewer.GetDataGrid.CurrentRowIndex);
				DataGridCell dgStart = m_ReportViewer.GetDataGrid.CurrentCell;
				DataGridCell dgEnd = new DataGridCell(datagridfind.m_iSelectionRow, datagridfind.m_iSelectionColumn);
				
				// hack so that DataGrid appears to always have focus on find
				if (dgStart.RowNumber == dgEnd.RowNumber)
				{
					// When the hit is in the current row, and either in the same column or in the
					// first or last view row, the cell is first moved to another row so the grid
					// registers a change.
					if (dgStart.ColumnNumber == dgEnd.ColumnNumber ||
						(	dgStart.RowNumber == 0 || // add check for top/bottom so find looks like it works
						dgStart.RowNumber == this.XReport.ViewRowCount - 1 )
						)
					{	// if top row, then increment to the next row to get current!
						// One row above the hit; for a hit in row 0 it is row 1 if there are at
						// least two rows, otherwise row 0.
						int index = (datagridfind.m_iSelectionRow - 1 == -1)? this.XReport.ViewRowCount > 1? 1 : 0 : datagridfind.m_iSelectionRow - 1;
						dgStart = new DataGridCell(index, datagridfind.m_iSelectionColumn);
						
						m_ReportViewer.GetDataGrid.CurrentCell = dgStart;
						m_ReportViewer.GetDataGrid.UnSelect(this.Viewer.GetDataGrid.CurrentRowIndex);
					}
				}

				// Scrolls using the row above the hit, then makes the hit the current cell and
				// repaints.
				m_ReportViewer.GetDataGrid.ScrollToRow(datagridfind.m_iSelectionRow-1);
				m_ReportViewer.GetDataGrid.CurrentCell = dgEnd;
				m_ReportViewer.GetDataGrid.Invalidate();
			}
		}

		/// <summary>
		/// Runs when the find dialog closes: selects the current row again, leaves find mode and
		/// drops the dialog so the next Find creates a new one.
		/// </summary>
		private void ClosingFindDialog(object sender, EventArgs e)
		{
			m_ReportViewer.GetDataGrid.RowSelect(m_ReportViewer.GetDataGrid.CurrentRowIndex);

			// set data grid data so range is updated
			DataGridFind datagridfind = this.XReport.DataGridFindData as DataGridFind;
			if (datagridfind == null)
				return;

			// Clearing find mode tells the report's find data that searching has ended.
			datagridfind.m_bFindMode = false;

			m_FindDialog = null;
		}

		private void mnFileOpen_Click(object sender, System.EventArgs e)
		{
			// The result is ignored; a cancel returns quietly and a missing file already showed a
			// message.
			LoadCSV();
	
		}	// ReportFrameWnd.mnFileOpen_Click

		private void mnFileSave_Click(object sender, System.EventArgs e)
		{
			// Failures are reported inside SaveAsCSV.
			this.SaveAsCSV();
		}	// ReportFrameWnd.mnFileSave_Click

		private void mnFileClose_Click(object sender, System.EventArgs e)
		{
            // detach document and close window
            Close();
		}	// ReportFrameWnd.mnFileClose_Click

		/// <summary>
		/// Saves common and per-report settings, detaches this view and the print dialogs from
		/// their document, then continues the normal closing.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
            // detach document
            if (Document != null
                && Document.Views.Contains(this))
                Document.RemoveView(this);

			// The common settings read the current window state and are written out.
			if (CRSettings != null)
			{
				CRSettings.UpdateSettingObj(this);
				CRSettings.Save(true);
			}
			if (IRSettings != null)
			{
				if (this.XReport.ReportSettings != null)
				{
					// The Report's column selection is refreshed with these arguments before the
					// settings are saved.
					this.XReport.ColumnSelectionDialog(true, false);
					// Zoom is stored as text, the form PerformZoom parses when the report is
					// rebuilt.
					this.XReport.ReportSettings.ZoomSetting = this.ZoomValue.ToString();
					IRSettings.Save(true);
				}
			}
			// The print dialogs stop referring to the print document before it is released.
			m_printDialog.Document = null;
			m_printPreviewDialog.Document = null;
			m_pageSetupDialog.Document = null;
			

			// unsubscibe from all events
			m_printDialog.Document = null;
			// The four event handlers are removed before the print document reference is cleared.
			m_printDocument.BeginPrint -= new PrintEventHandler(this.m_printDocument_BeginPrint);
			m_printDocument.EndPrint -= new PrintEventHandler(this.m_printDocument_EndPrint);
			m_printDocument.QueryPageSettings -= new QueryPageSettingsEventHandler(this.m_printDocument_QueryPageSettings);
			m_printDocument.PrintPage -= new PrintPageEventHandler(this.m_printDocument_PrintPage);

			// set to null
			m_printDocument = null;
			m_ReportPrintDialog = null;
			// The base class raises Closing last, after all of the above.
			base.OnClosing (e);
		}

		/// <summary>
		/// Shows the column selection dialog with layout suspended and rebinds the grid if the user
		/// accepts.
		/// </summary>
		private void mnChangeColumns_Click(object sender, System.EventArgs e)
		{
			m_ReportViewer.SuspendLayout();
			m_ReportViewer.GetDataGrid.SuspendLayout();

			using (new QuataTro.Util.WaitCursor(this))
			{
				// On cancel, layout is resumed in reverse order and nothing is rebound.
				if (!XReport.ColumnSelectionDialog())
				{
					m_ReportViewer.GetDataGrid.ResumeLayout();
					m_ReportViewer.ResumeLayout();
					return;
				}

				if (m_FindDialog != null)
				{	// initialize data grid find class for finding
					// Column changes move cell positions, so an open find dialog restarts from the
					// current row.
					this.InitializeDataGridFind();
				}
			}

			// Rebinding after the wait cursor block applies the new column set.
			m_ReportViewer.BindReport();
			m_ReportViewer.GetDataGrid.ResumeLayout();
			m_ReportViewer.ResumeLayout();

			this.BringToFront();
		}

		/// <summary>
		/// Shows the filter editor until the filter applies or the user cancels, then stores the
		/// filter and resyncs the view.
		/// </summary>
		protected void mnApplyFilter_Click(object sender, System.EventArgs e)
		{
			using (ReportFilterEditor filter = new ReportFilterEditor(XReport))
			{
				try
				{
					// init filter string for editor
					filter.Filter = ((DataTable)(m_ReportViewer.GetDataGrid.DataSource)).DefaultView.RowFilter;

					// save current filter string in case we need to restore it
					string sSavedFilter = filter.Filter;

					// loop until Cancel is pressed or until dataview is successfully filtered
					bool bFiltered = true;

					// An expression that fails to apply reopens the editor with the same text so
					// it can be corrected.
					do
					{
						if (filter.ShowDialog(this) == DialogResult.OK)
						{
							// unselect rows to prevent DataGrid error after filtering
							if (m_ReportViewer.GetDataGrid.VisibleRowCount > 0 && m_ReportViewer.GetDataGrid.CurrentRowIndex >= 0)
							{
								// The current row is unselected before filtering so the grid is
								// not left pointing at a removed row.
								m_ReportViewer.GetDataGrid.UnSelect(m_ReportViewer.GetDataGrid.CurrentRowIndex);
							}

							// apply the filter
							bFiltered = XReport.FilterView(filter.Filter);
							
							// An empty filter shows all rows, so the report is not marked filtered
							// even when it applied.
							if (filter.Filter != "")
							{
								ReportFiltered = bFiltered;
							}
							else
							{
								ReportFiltered = false;
							}

							// clear row selection
							if (m_ReportViewer.GetDataGrid.VisibleRowCount > 0)
							{
								// Row 0 is selected after filtering when any rows are visible.
								m_ReportViewer.GetDataGrid.RowSelect(0);
							}
		
							// initialize dialog if used
							if (m_FindDialog != null)
							{
								InitializeDataGridFind();
							}
						}
						else
						{	// restore filter settings and show rows
							// Cancel ends the loop and re-applies the saved filter; the report
							// counts as filtered only if that filter is non-empty and applied.
							bFiltered = true;
							filter.Filter = sSavedFilter;
							ReportFiltered = XReport.FilterView(sSavedFilter) && sSavedFilter != "";
						}
					} while (!bFiltered);

					// update report settings with filter string
					if (XReport.ReportSettings != null)
					{
						// The settings keep whichever filter is now in the editor, including the
						// restored one after Cancel.
						XReport.ReportSettings.FilterSetting = filter.Filter;
					}

					// update menus and status bar
					mnReport_Popup(this, EventArgs.Empty);
					mnFile_Popup(this, EventArgs.Empty);
					mnView_Popup(this, EventArgs.Empty);
					UpdateLineNumber();
					this.BringToFront();
				}
				catch (Exception exc)
				{	// show feedback to user
					// Errors while filtering are shown instead of propagating.
					QuataTro.Util.ExceptionMessageBox.Show(exc, ReportComponentUIResources.FilterError);
				}
			}
		}

		/// <summary>
		/// Clears the row filter, resets the filtered state and the stored filter, and resyncs
		/// menus and panes.
		/// </summary>
		protected void mnRemoveFilter_Click(object sender, System.EventArgs e)
		{
			// An empty filter string shows all rows.
			this.XReport.FilterView("");
			
			ReportFiltered = false;
			if (XReport.ReportSettings != null)
			{
				XReport.ReportSettings.FilterSetting = string.Empty;
			}

			// Row 0 is selected if the bound table has any rows.
			if (((DataTable)(m_ReportViewer.GetDataGrid.DataSource)).Rows.Count > 0)
			{
				m_ReportViewer.GetDataGrid.RowSelect(0);
			}

			// reinitialize find data as Find is dependent on contents of report
			if (m_FindDialog != null)
				InitializeDataGridFind();

			// The filtered percentage drops to 0 and Remove Filter is disabled by this sync.
			mnReport_Popup(this, EventArgs.Empty);
			mnFile_Popup(this, EventArgs.Empty);
			mnView_Popup(this, EventArgs.Empty);
			UpdateLineNumber();
			this.BringToFront();
		}

		/// <summary>
		/// Routes toolbar clicks: zoom strings go to PerformZoom, menu-item tags run that item's
		/// click handler, and buttons with other tags, such as separators, do nothing.
		/// </summary>
		private void ReportToolbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag is string)
				if (e.Button.Tag as string == "ZoomIn" || e.Button.Tag as string == "ZoomOut")
				{
					PerformZoom(e.Button.Tag as string);
					return;
				}
			// fire validation event off menu item clicked in Tag member of toolbar
			if (e.Button.Tag is MenuItem)
			{
				MenuItem menuItem = e.Button.Tag as MenuItem;
				// PerformClick raises the item's Click handler, so button and menu share one code
				// path.
				menuItem.PerformClick();
			}
		}

		/// <summary>
		/// The first call opens a modeless find dialog; later calls, such as Ctrl+F again, ask the
		/// open dialog for its next match.
		/// </summary>
		private void mnFind_Click(object sender, System.EventArgs e)
		{
			if (m_FindDialog == null)
			{	// initialize find dialog for find next
				m_FindDialog = new FindDialog();
				// Find state is prepared before the dialog can fire Find Next.
				this.InitializeDataGridFind();

				m_FindDialog.Owner = this;
				// The dialog starts with the last search text and options.
				m_FindDialog.FindText = m_sFindText;
				m_FindDialog.MatchCase = m_bMatchCase;
				m_FindDialog.MatchWholeWord = m_bMatchWholeWord;
				m_FindDialog.FindDown = m_bFindDown;
				if (m_sFindText.Length <= 0)
				{
					// With no text yet, its Find button starts disabled.
					m_FindDialog.FindTextButtonEnabled = false;
				}

				m_FindDialog.FindNext += new EventHandler(this.FindDialogOnFindNext);
				m_FindDialog.CloseDlg += new EventHandler(this.ClosingFindDialog);

				// Shown modeless, so the report stays usable while searching.
				m_FindDialog.Show();
			}
			else
			{
				m_FindDialog.PerformNext();
			}
		}

		private void mnWebReport_Click(object sender, System.EventArgs e)
		{
			// Each click opens a new web viewer for the associated device, shows it and then
			// builds its page from the current report.
			ReportWebViewer viewer = new ReportWebViewer(m_ReportAssociatedDevice);
			viewer.Title = Title;
			viewer.Show();
			viewer.CreatePageFromReport(XReport);
		}

		private void mnZoom_Click(object sender, EventArgs e)
		{
			// Menu text "150%" becomes "150", which PerformZoom parses as a fixed value.
			PerformZoom(((MenuItem)sender).Text.Replace("%", ""));
		}

		private void mnToolbar_Click(object sender, EventArgs e)
		{
			// The setter hides the toolbar panel and updates the checkmark.
			ToolBarVisible = !ToolBarVisible;
			((MenuItem)sender).Checked = ToolBarVisible;
		}

		private void mnStatusBar_Click(object sender, EventArgs e)
		{
			// The setter also adjusts the viewer's bottom padding.
			StatusBarVisible = !StatusBarVisible;
			((MenuItem)sender).Checked = StatusBarVisible;
		}

		/// <summary>
		/// Opens the page setup dialog on the report's print document; errors are shown in a
		/// message box.
		/// </summary>
		protected void mnPageSetup_Click(object sender, EventArgs e)
		{
			try
			{
				// set proper document on page setup dialog
				this.m_pageSetupDialog.Document = m_printDocument;
				this.m_pageSetupDialog.ShowDialog(this);
			}
			catch(Exception exc)
			{
				MessageBox.Show(ReportComponentUIResources.PageSetupError + "...\n" + exc.Message, ReportComponentUIResources.PageSetupError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Opens the report print dialog for the device behind the associated form, which PrePrint
		/// later reads for preview and page range.
		/// </summary>
		protected void mnPrint_Click(object sender, EventArgs e)
		{
			QuataTro.Automation.IDevice device = null;
			QuataTro.UI.Sys.ComponentFrameWnd compFormRF = null;
			QuataTro.InternalInterfaces.IControllerFrameWnd contFormRF = null;

			try
			{
				// A component window gives its device through RootDataObject; a controller frame
				// through Device; anything else leaves the device null.
				if (ReportAssociatedForm is QuataTro.UI.Sys.ComponentFrameWnd)
				{
					compFormRF = ReportAssociatedForm as QuataTro.UI.Sys.ComponentFrameWnd;
					device = compFormRF.RootDataObject as QuataTro.Automation.IDevice;
				}
				else
				{
					contFormRF = ReportAssociatedForm as QuataTro.InternalInterfaces.IControllerFrameWnd;
					device = (contFormRF != null) ? contFormRF.Device : null;
				}

				// use Toolbox-based print dialog
				m_ReportPrintDialog = new ReportPrintDialog(this, device, XReport.ReportName);
				m_ReportPrintDialog.InitPrintout(this);

				// call the dialog
				m_ReportPrintDialog.ShowDialog(this);
			}
			catch(Exception exc)
			{
				// Any failure building or showing the dialog is reported and swallowed.
				MessageBox.Show(ReportComponentUIResources.PrintErrorMsg + "...\n" + exc.Message, ReportComponentUIResources.PrintError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Same sequence as mnPrint_Click, opening the same report print dialog.
		/// </summary>
		protected void mnPrintPreview_Click(object sender, EventArgs e)
		{
			QuataTro.Automation.IDevice device = null;
			QuataTro.UI.Sys.ComponentFrameWnd compFormRF = null;
			QuataTro.InternalInterfaces.IControllerFrameWnd contFormRF = null;

			try
			{
				if (ReportAssociatedForm is QuataTro.UI.Sys.ComponentFrameWnd)
				{
					compFormRF = ReportAssociatedForm as QuataTro.UI.Sys.ComponentFrameWnd;
					device = compFormRF.RootDataObject as QuataTro.Automation.IDevice;
				}
				else
				{
					contFormRF = ReportAssociatedForm as QuataTro.InternalInterfaces.IControllerFrameWnd;
					device = (contFormRF != null) ? contFormRF.Device : null;
				}
				// use Toolbox-based print dialog
				m_ReportPrintDialog = new ReportPrintDialog(this, device, XReport.ReportName);
				m_ReportPrintDialog.InitPrintout(this);

				// call the dialog
				m_ReportPrintDialog.ShowDialog(this);
			}
			catch(Exception exc)
			{
				MessageBox.Show(ReportComponentUIResources.PrintErrorMsg + "...\n" + exc.Message, ReportComponentUIResources.PrintError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Only has an effect for reports built from an XML query.
		/// </summary>
		private void mnRefresh_Click(object sender, EventArgs e)
		{
			RefreshReportView();
		}

		/// <summary>
		/// Enables Find, Change Columns, Filter, Remove Filter and Refresh from the current rows
		/// and filter state, and fills the filtered pane.
		/// </summary>
		protected void mnReport_Popup(object sender, EventArgs e)
		{
			// Find and Save need visible rows; the column and filter commands only need rows in
			// the table.
			bool bHasViewRows = (this.XReport.ViewRowCount > 0);
			bool bHasRows = (this.XReport.RowCount > 0);

			mnFind.Enabled				= bHasViewRows;
			tbFind.Enabled				= bHasViewRows;
			mnChangeColumns.Enabled		= bHasRows;
			tbChange.Enabled			= bHasRows;
			mnApplyFilter.Enabled		= bHasRows;
			tbFilter.Enabled			= bHasRows;
			// Remove Filter is only available while a filter is active and the table has rows.
			tbNoFilter.Enabled			= (!ReportFiltered)? false : bHasRows;
			mnRemoveFilter.Enabled		= (!ReportFiltered)? false : bHasRows;
			// Refresh needs a query, a controller form and a refreshable report.
			mnRefresh.Enabled			= m_ReportQuery != null 
										  && XReport.ControllerForm != null 
										  && XReport.IsRefreshable;
			tbRefresh.Enabled			= mnRefresh.Enabled;


			// update filter pane; account for pane.Text == ""

			if (XReport.RowCount < 1)
				sbpnlFiltered.Text = string.Format(ReportComponentUIResources.MenuPopupLabelFiltered, 0.0);
			else
			{
				// For 200 rows with 150 passing the filter this gives (200 - 150) / 200 * 100 =
				// 25.
				float fPercentFiltered = ((float)(XReport.RowCount - XReport.ReportDefaultView.Count)/XReport.RowCount)*100;
				sbpnlFiltered.Text = string.Format(ReportComponentUIResources.MenuPopupLabelFiltered, fPercentFiltered);
			}
		}

		/// <summary>
		/// Save is only enabled when the filtered view has rows.
		/// </summary>
		protected void mnFile_Popup(object sender, EventArgs e)
		{
			bool bHasViewRows = (this.XReport.ViewRowCount > 0);

			mnFileSave.Enabled		= bHasViewRows;
			tbSave.Enabled			= bHasViewRows;
		}

		/// <summary>
		/// Checks the Zoom item matching the current zoom and re-evaluates Refresh and Remove
		/// Filter.
		/// </summary>
		protected void mnView_Popup(object sender, EventArgs e)
		{
			// synch zoom menu to toolbar buttons
			foreach (MenuItem mi in mnZoomValues.MenuItems)
			{
				// A zoom not in the menu, such as 120, leaves every item unchecked.
				if (mi.Text == m_iZoomValue.ToString()+"%")
				{
					mi.Checked = true;
				}
				else
				{
					mi.Checked = false;
				}
			}

			// Same Refresh rule as mnReport_Popup.
			mnRefresh.Enabled	= m_ReportQuery != null 
								  && XReport.ControllerForm != null
								  && XReport.IsRefreshable;
			tbRefresh.Enabled	= mnRefresh.Enabled;

			bool bHasRows = (this.XReport.RowCount > 0);
			
			// Same Remove Filter rule as mnReport_Popup.
			mnRemoveFilter.Enabled		= (!ReportFiltered)? false : bHasRows;
		}

		/// <summary>
		/// Fills the print footer from the report's device and from page counters; the footer
		/// raises this through its UpdateFooterContent event.
		/// </summary>
		public void OnUpdateFooterContent(object sender, System.EventArgs e)
		{
			QuataTro.InternalInterfaces.IControllerFrameWnd controllerForm = this.XReport.ControllerForm as QuataTro.InternalInterfaces.IControllerFrameWnd;
			QuataTro.UI.Sys.ComponentFrameWnd compoForm = this.XReport.ControllerForm as QuataTro.UI.Sys.ComponentFrameWnd;
			string deviceName = ReportComponentUIResources.UndefinedLabel;
			QuataTro.Automation.IControllerDevice contrlDevice = null;
			QuataTro.Automation.IDevice device = null;

			// The device comes first from ReportAssociatedDevice, then from a controller frame,
			// and last from a component window's root object.
			if (ReportAssociatedDevice != null)
			{
				contrlDevice = ReportAssociatedDevice as QuataTro.Automation.IControllerDevice;
				device = ReportAssociatedDevice;
			}
			else if (controllerForm != null)
			{
				contrlDevice = controllerForm.Device;
				device = controllerForm.Device;
			}

			// update footer
			// special case: if we have a controller device use it to gain revision level
			if (contrlDevice != null)
			{
				// Revision numbers are only filled in when a controller device was found on one of
				// the first two paths.
				m_Footer.BuildMajorRevision = contrlDevice.MajorRevision.ToString();
				m_Footer.BuildMinorRevision = contrlDevice.MinorRevision.ToString();
				m_Footer.LastModified = contrlDevice.MinorRevision.ToString();
			}
			else if (compoForm != null && compoForm.RootDataObject != null)
			{
				contrlDevice = compoForm.RootDataObject as QuataTro.Automation.IControllerDevice;
				device = contrlDevice;
			}
			// Without any device, the customer and requisition fields keep their previous values
			// and the title shows the undefined label.
			if (device != null)
			{
				m_Footer.Customer = device.TheSystem.CustomerName;
				m_Footer.DMNumber = device.ReqInfo.DMNumber;
				m_Footer.DWG = device.ReqInfo.DrawingNumber;
				m_Footer.Engineer = device.ReqInfo.Engineer;
				m_Footer.ProcessApplication = device.ReqInfo.ProcessApplication;
				m_Footer.Requisition = device.ReqInfo.RequisitionNumber;
				m_Footer.SerialNumber = device.ReqInfo.SerialNumber;
				m_Footer.ShopOrderNumber = device.ReqInfo.ShopOrderNo;
				m_Footer.Site = device.TheSystem.Site;
				deviceName = device.Name;
				m_Footer.MachineSize = device.ReqInfo.MachineSize;
			}
			// The title pairs the report name with the device name.
			m_Footer.Title = string.Format("{0}   (Device {1})", this.XReport.ReportName, deviceName);
			// Page numbers are four digits: after page 7, Continued is "0008" and Sheet is "0007".
			m_Footer.Continued = string.Format("{0:0000}", m_Footer.LastPagePrinted.PageNumber + 1);
			
			// WARNING: no version APIs for these values
			// simply left as their default values
			m_Footer.ModuleRevision = "";

			// get the print date
			m_Footer.PrintDate = DateTime.Now.ToString();
			
			// fill in sheet number data
			m_Footer.Sheet = string.Format("{0:0000}", m_Footer.LastPagePrinted.PageNumber);

			// WARNING: no version APIs for these values
			// simply left as their default values
			m_Footer.Software = "";

			// get toolbox revision data
			m_Footer.ToolboxRevision = Application.ProductVersion;
		}

		#endregion
		#region Printing code

		/// <summary>
		/// Builds a new PrintManager for each job before any page is printed.
		/// </summary>
		private void m_printDocument_BeginPrint(object sender, PrintEventArgs e)
		{
			// PreInit PrintManager BEFORE printing/previewing
			QuataTro.Util.Printing.PrintManager manager = new QuataTro.Util.Printing.PrintManager(m_printDocument);
			manager.Footer = m_Footer;
			// ensure we are in preview mode if needed before working with file handles!
			if (m_bPreview)
			{
				// The preview flag is passed on once and then reset so the next real print is not
				// treated as a preview.
				manager.Preview = true;
				m_bPreview = false;
			}

			// generate output and print
			this.BuildPrintout(manager);
			manager.GeneratePrintout(null);
			// The job is named after the report.
			m_printDocument.DocumentName = XReport.ReportName;
			
			// assign manager to fields
			m_Manager = manager;
		}

		/// <summary>
		/// The manager only lives for the duration of one job.
		/// </summary>
		private void m_printDocument_EndPrint(object sender, PrintEventArgs e)
		{
			m_Manager = null;
		}

		/// <summary>
		/// Prints one page through the manager, shifting real printer output by the printer's
		/// physical offset.
		/// </summary>
		private void m_printDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			// some printers need offset
			if (m_bPhysicalOffsetNeeded)
			{
				// get physical offsets
				IntPtr hdc = e.Graphics.GetHdc();
				// The device context must be released before drawing with the Graphics object
				// again.
				int physOffX = GetDeviceCaps(hdc, PHYSICALOFFSETX);
				int physOffY = GetDeviceCaps(hdc, PHYSICALOFFSETY);
				e.Graphics.ReleaseHdc(hdc);
				
				// unit on graphics appears to be inches for these values
				m_ptPhysicalTranslate = new PointF(-(float)physOffX/e.Graphics.DpiX, -(float)physOffY/e.Graphics.DpiY);
			}
			
			// Preview output is drawn without the physical offset.
			if (!m_Manager.Preview)
			{
				e.Graphics.TranslateTransform(m_ptPhysicalTranslate.X, m_ptPhysicalTranslate.Y);
			}
			
			// Requires the manager set up in BeginPrint.
			m_Manager.Print(e);
		}

		private void m_printDocument_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
		{
		}

		/// <summary>
		/// Adds one section titled with the report name and makes this window its target.
		/// </summary>
		protected void BuildPrintout(QuataTro.Util.Printing.PrintManager manager)
		{
			// setup print sections.
			QuataTro.Util.Printing.PrintSection section1 = new QuataTro.Util.Printing.PrintSection("", string.Format("{0}", this.XReport.ReportName), "", manager);
			manager.Sections.Add(section1);
			manager.CurrentSection.Targets.Add(this);
		}

		/// <summary>
		/// P/Invoke into GDI, used to read printer capabilities.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern int GetDeviceCaps(IntPtr hdc, int capindex);

		/// <summary>
		/// Converts on-screen column widths for print by the ratio of the print table font to the
		/// grid font, divided by the screen DPI.
		/// </summary>
		private float CalculateScale(QuataTro.Util.IPrintManager iManager)
		{
			Graphics graphics = null;
			try
			{
				graphics = this.CreateGraphics();
				float dpiX = graphics.DpiX;
				float reportFontSize = iManager.Settings.TableFont.SizeInPoints;
				float windowFontSize = this.Viewer.GetDataGrid.Font.SizeInPoints;
				// With equal font sizes at 96 DPI, a 96-pixel column becomes 96 / 96 = 1.0.
				return reportFontSize / windowFontSize / dpiX;
			}
			catch
			{
				// If the calculation throws, a fixed 100 is returned.
				return 100;	
			}
			finally
			{
				// The screen Graphics is released whether or not the calculation succeeded.
				graphics.Dispose();
			}
		}

		/// <summary>
		/// Builds the print helpers for one printout: a title, some whitespace, a device heading,
		/// and a table of the filtered rows with visible columns only.
		/// </summary>
		public void PrePrint(QuataTro.Util.IPrintManager iManager)
		{
			// This character separates columns in the header and in each row string.
			char pageBorder = (char)195;

			// build heading
			QuataTro.Util.Printing.PrintHelperSectionTitle sectionTitle = new QuataTro.Util.Printing.PrintHelperSectionTitle(string.Format("{0}", XReport.ReportName),
				"", "", true);
			QuataTro.Util.Printing.PrintHelperWhitespace ws1 = new QuataTro.Util.Printing.PrintHelperWhitespace(0.1f, false);

			// build device name
			QuataTro.InternalInterfaces.IControllerFrameWnd controllerForm = this.XReport.ControllerForm as QuataTro.InternalInterfaces.IControllerFrameWnd;
			QuataTro.UI.Sys.ComponentFrameWnd compoForm = this.XReport.ControllerForm as QuataTro.UI.Sys.ComponentFrameWnd;
			// The device name follows the same order as in the footer: associated device,
			// controller frame, then component window.
			string deviceName = "Undefined";
			if (ReportAssociatedDevice != null)
			{
				deviceName = ReportAssociatedDevice.Name;
			}
			else if (controllerForm != null)
			{
				deviceName = controllerForm.Device.Name;
			}
			else if (compoForm != null && compoForm.RootDataObject != null)
			{
				QuataTro.Automation.IControllerDevice controllerDevice = compoForm.RootDataObject as QuataTro.Automation.IControllerDevice;
				deviceName = controllerDevice.Name;
			}

			string statusTitle;
            // The report print dialog must have been created by mnPrint_Click or
            // mnPrintPreview_Click before printing reaches here.
            if (m_ReportPrintDialog.IsPreview)
            {
                statusTitle = ReportComponentUIResources.WaitGenPrevReport;
            }
			else
            {
                statusTitle = ReportComponentUIResources.WaitGenPrintPages;
            }
            // Heading text such as "Device G1".
            QuataTro.Util.Printing.PrintHelperHeading sectionHeading = new QuataTro.Util.Printing.PrintHelperHeading(string.Format("Device {0}", deviceName), false);

			// get number of columns for this printout
			int iHeader = 0;
			string sHeader = "";
			string strSeperator = new string(pageBorder, 1);
			// Hidden columns are left out: with A, B hidden and C, the header is A, separator, C,
			// and iHeader is 2.
			for (int i = 0; i < this.XReport.ViewColumnCount; i++)
			{
				if (!this.XReport.ViewColumnProperties(i).Hidden)
				{
					if (sHeader.Length > 0)
					{
						sHeader += strSeperator + this.XReport.ViewColumnProperties(i).Heading;
					}
					else
					{
						sHeader += this.XReport.ViewColumnProperties(i).Heading;
					}
					
					// increase count of columns to print
					iHeader += 1;
				}
			}
			
			// build table print helper
			PrintHelperComplexTable compTable = 
				new PrintHelperComplexTable(sHeader, false, true);
			// In preview the table is told whether all pages are printed, otherwise the page count
			// from the dialog minus one.
			if (m_ReportPrintDialog.IsPreview)
			{
				//set the preview header 'Total Page' values
				compTable.Preview = m_ReportPrintDialog.IsPreview;
				if (m_ReportPrintDialog.IsAllPages)
				{
					compTable.IsAllPages = m_ReportPrintDialog.IsAllPages;
				}
				else
				{
					compTable.TotalPages = m_ReportPrintDialog.TotalPages - 1;
				}
			}

			// Now build listing of report data
			float fScale = CalculateScale(iManager);
			// Only rows passing the filter are printed.
			int nLines = this.XReport.ReportDefaultView.Count;
			string sReportLine;

			// calculate scaled widths
			float[] scaledColumnWidths = new float[iHeader];
			int index = 0;
			for (int i = 0; i < this.XReport.ViewColumnCount; i++)
			{
				if (!this.XReport.ViewColumnProperties(i).Hidden)
				{
					float width = this.XReport.ViewColumnProperties(i).ColumnStyle.Width;
					// The grid column width converted with the scale from CalculateScale.
					scaledColumnWidths[index] = width * fScale;
					index += 1;
				}
			}
			// assign widths to table helper
			compTable.Widths = scaledColumnWidths;

			// add data lines via DataTableView's DefaultView element
			for (int c = 0; c < nLines; c++)
			{
				sReportLine = "";
				for (int j = 0; j < this.XReport.ViewColumnCount; j++)
				{
					// Each view column is mapped to its table column through IncludedColumnNumber.
					string data = XReport.ReportDefaultView[c][this.XReport.IncludedColumnNumber(j)].ToString();
					// Empty values become a single space.
					if (data == null || data == string.Empty)
					{
						// set default value to prevent error
						data = " ";
					}
					// Hidden columns are read but not added to the line.
					if (!this.XReport.ViewColumnProperties(j).Hidden)
					{
						if (sReportLine.Length > 0)
						{
							sReportLine += strSeperator + data;
						}
						else
						{
							sReportLine += data;
						}
					}
				}
				// Each row is one separator-joined string matching the header.
				compTable.AddRow(sReportLine);
			}

			// prepair printable helpers
			sectionTitle.PrePrint(iManager);
			ws1.PrePrint(iManager);
			sectionHeading.PrePrint(iManager);
			compTable.PrePrint(iManager);
		}
		#endregion

        /// <summary>
        /// Process "Help" menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void mnHelp_Click(object sender, System.EventArgs e)
		{
			// Sends F1 so the HelpProvider opens the topic set by InitializeHelp.
			SendKeys.Send("{F1}");
		}

        /// <summary>
        /// Default Update method for ReportFrameWnd
        /// </summary>
        /// <param name="sender">Originator of event</param>
        /// <param name="hint">Event object if any</param>
        /// <param name="flags">Event type of IDocument interface</param>
        public void OnUpdate(object sender, object hint, System.Enum flags)
        {
            // Flags of any other enum type are ignored.
            if (!(flags is QuataTro.DocumentView.UpdateFlag))
                return;
            QuataTro.DocumentView.UpdateFlag uflags = (QuataTro.DocumentView.UpdateFlag)flags;

            // handle "SHOW"
            if ((uflags & QuataTro.DocumentView.UpdateFlag.UPDATE_DOC_FLAG_WINDOW_STATE) == QuataTro.DocumentView.UpdateFlag.UPDATE_DOC_FLAG_WINDOW_STATE)
            {
                // Each of the three window states shows the window.
                switch ((FormWindowState)hint)
                {
                    case FormWindowState.Normal:
                    case FormWindowState.Minimized:
                    case FormWindowState.Maximized:
                        this.Show();
                        break;
                }
            }

            // handle font update
            if ((uflags & QuataTro.DocumentView.UpdateFlag.UPDATE_DOC_FLAG_ALL_VIEWS) == QuataTro.DocumentView.UpdateFlag.UPDATE_DOC_FLAG_ALL_VIEWS
                &&  this.Font != QuataTro.Util.ToolboxGlobal.Values["Application\\System\\MainFont"] as Font)
            {
                // Runs on an all-views update when this form's font differs from the application's
                // main font.
                UpdateFont();
            }
        }

        /// <summary>
        /// Resets zoom to 100 first, so the fonts installed next become the unzoomed base that
        /// later zooms scale from.
        /// </summary>
        private void UpdateFont()
        {
            // reset zoom, otherwise zooms X sqared on font change
            this.ZoomValue = 100;
            // Zoom buttons are re-enabled for the reset value.
            UpdateZoomToolBarButtons();

            // set correct default font and table font
            this.Font = QuataTro.Util.ToolboxGlobal.Values["Application\\System\\MainFont"] as Font;
            // The grid font and both base fonts are set to the form's new font.
            m_ReportViewer.GridFont = this.m_OrigCellFont = this.m_OrigHeaderFont = this.Font;
            
            // just in case we want to save it
            if (CRSettings != null)
            {
                // The common settings are updated from this window and saved.
                CRSettings.UpdateSettingObj(this);
                CRSettings.Save(true);
            }
        }
    }
}
