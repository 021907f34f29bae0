/*
 * Shows a tree of configuration results (item, files, size in KB, download size in KB) in a hosted
 * user control and lets the user collapse or expand it, export it to CSV, print it or close the
 * window. Menu and toolbar items get command names through SetCmdTag in InitializeComponent, and
 * InitializeRouting binds the same names to handler methods, with this form as the router's host.
 * Callers construct the window with a device and then call ShowReport, or Init followed by Show,
 * to fill the tree. CSV export and printing both walk the tree depth first: export writes each row
 * as it goes, while printing first gathers each node's depth and joined text into dictionaries
 * keyed by full path. Closing takes the window off its document's view list before it is disposed.
 */
namespace QuataTro.Util
{
    using System;
    using System.Reflection;
    using System.Xml.Schema;
    using System.IO;
    using System.Drawing;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using QuataTro.Automation;
    using QuataTro.Util.Printing;
    
    using QuataTro.Util.Compare;
    using QuataTro.DocumentView;
    using QuataTro.UI;
    using QuataTro.UI.Reports;
    using GlacialComponents.Controls.GlacialTreeList;
    using GlacialComponents.Controls.GlacialTreeList.GTLFileTreeView;



    /// <summary>
    /// Acts as its own command target, printable source and document view, so the router, the print
    /// dialog and the document all talk back to this one form.
    /// </summary>
    public class AutoConfigConfigReportFrameWnd : Form, ICommandTarget, IPrintable, IView
    {
        #region members

        /// <summary>
        /// Created in code rather than by the designer; its GLTreeList is the single data source
        /// for collapse, expand, CSV export and printing.
        /// </summary>
        UserCntrlAutoConfigFileSizes m_UserCntrlAutoConfigSizeReport;
        /// <summary>
        /// Handed to the print dialog in Print and cleared on Dispose.
        /// </summary>
        IMarkVIeDevice m_Device;
        /// <summary>
        /// Document this view is registered with through the Document setter; cleared on Dispose.
        /// </summary>
        protected IDocument m_Document;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlReport;
        private CommandRouter m_CommandRouter;
        private System.Windows.Forms.Splitter splToolbarReport;
        private System.Windows.Forms.Panel pnlToolbar;
        private System.Windows.Forms.ToolBar ReportToolbar;
        private System.Windows.Forms.ToolBarButton tbPrint;
        private System.Windows.Forms.ImageList ToolbarImages;
        private System.Windows.Forms.ToolTip toolTipx;

        private MenuItem mnPrint;
        private MenuItem menuItemSpliter;
        private MenuItem mnView;
        private MenuItem mnFile;
        private MenuItem mnFileClose;
        private MainMenu mainMenuHolder;
        private MenuItem mnCollapsed;
        private MenuItem mnExpanded;
        private MenuItem mnExport;
        private MenuItem menuItem3;

        #endregion

        #region Constructors

        /// <summary>
        /// The order matters: InitializeComponent creates pnlReport and m_CommandRouter, which the
        /// next two calls use, so running them first would dereference null fields.
        /// </summary>
        private AutoConfigConfigReportFrameWnd()
        {
            InitializeComponent();
            IntializeUserControl();
            InitializeRouting();
        }

        /// <summary>
        /// m_Device is assigned only after the private constructor finishes, so it is still null
        /// while the control and routing are set up.
        /// </summary>
        public AutoConfigConfigReportFrameWnd( IMarkVIeDevice device )
            : this()
        {
            m_Device = device;
        }


        #endregion

        #region Command Routing Support

        /// <summary>
        /// This function initializes the command routing.
        /// </summary>
        public void InitializeRouting()
        {
            // We are the controller.

            m_CommandRouter.Host = this;

            // Add functions handling commands.
            m_CommandRouter.AddHandler("Collapsed", new UICommand.ExecuteHandler(OnViewCollapse), null);
            m_CommandRouter.AddHandler("Expanded", new UICommand.ExecuteHandler(OnViewExpand), null);
            m_CommandRouter.AddHandler("Close", new UICommand.ExecuteHandler(OnClose), null);
            m_CommandRouter.AddHandler("Print", new UICommand.ExecuteHandler(OnPrint), null);
            // Each name must match a tag set by SetCmdTag in InitializeComponent; for example, the
            // Export to CSV menu item carries "ExportTOCSV", which reaches OnExportTOCSV here.
            m_CommandRouter.AddHandler("ExportTOCSV", new UICommand.ExecuteHandler(OnExportTOCSV), null);
        }


        /// <summary>
        /// This function must be called when this object is no longer used.
        /// </summary>
        public void UninitializeRouting()
        {
            // Called from Dispose, which is the only place the router is torn down.
            if (CommandRouter != null)
            {
                CommandRouter.Dispose();
            }
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Init runs before Show so that the tree is filled before the window appears; Show is
        /// modeless and returns at once.
        /// </summary>
        public void ShowReport( CompareResultNodeCollection results )
        {
            Init( results );
            
            Show();
        }

        /// <summary>
        /// Sets the caption from resources and hands the results to the control, which builds the
        /// tree the other methods read.
        /// </summary>
        public void Init(CompareResultNodeCollection results)
        {
            // Set Title
            Text = ReportComponentUIResources.AutoReconfigConfigReportTitle;
            // Intialize used controls
            m_UserCntrlAutoConfigSizeReport.DisplayResults( results );
        }
        /// <summary>
        /// Releases designer components, disposes the router and drops the device and document
        /// references, then calls the base Dispose(true); Close calls this right after base.Close.
        /// </summary>
        public void Dispose()
        {
            if (null != components)
            {
                components.Dispose();
            }

            UninitializeRouting();
            m_Device = null;
            m_Document = null;

            base.Dispose(true);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Exposes the router created in InitializeComponent; UninitializeRouting reaches it
        /// through this property.
        /// </summary>
        public CommandRouter CommandRouter
        {
            get
            {
                return m_CommandRouter;
            }
        }
        #endregion

        /// <summary>
        /// The first block places the control with anchors, a fixed location and a fixed size
        /// inside pnlReport.
        /// </summary>
        private void IntializeUserControl()
        {
            // Intialize Report Compare User Control
            m_UserCntrlAutoConfigSizeReport = null;
            m_UserCntrlAutoConfigSizeReport = new UserCntrlAutoConfigFileSizes();
            m_UserCntrlAutoConfigSizeReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                           | System.Windows.Forms.AnchorStyles.Left)
                           | System.Windows.Forms.AnchorStyles.Right)));
            m_UserCntrlAutoConfigSizeReport.Location = new System.Drawing.Point(0, 62);
            m_UserCntrlAutoConfigSizeReport.Name = "m_Compare";
            m_UserCntrlAutoConfigSizeReport.Size = new System.Drawing.Size(656, 156);
            m_UserCntrlAutoConfigSizeReport.TabIndex = 0;
            pnlReport.Controls.Add(m_UserCntrlAutoConfigSizeReport);

            // Docking with Fill makes the control fill pnlReport, so the anchor, location and size
            // set above no longer decide its layout, and its name is replaced as well; its dock
            // padding keeps 18 pixels at the bottom.
            m_UserCntrlAutoConfigSizeReport.Dock = System.Windows.Forms.DockStyle.Fill;
            m_UserCntrlAutoConfigSizeReport.DockPadding.Bottom = 18;
            m_UserCntrlAutoConfigSizeReport.Location = new System.Drawing.Point(0, 0);
            m_UserCntrlAutoConfigSizeReport.Name = "m_ReportViewer";
            m_UserCntrlAutoConfigSizeReport.Size = new System.Drawing.Size(792, 524);
            m_UserCntrlAutoConfigSizeReport.TabIndex = 0;

        }

        private void OnViewCollapse(UICommand cmd)
        {

            // Collapses everything, then re-expands only the top-level nodes whose Checked flag is
            // set; deeper levels stay collapsed. With three roots where only the second is
            // checked, only the second shows its children.
            m_UserCntrlAutoConfigSizeReport.GLTreeList.CollapseAll();
            //Expand the checked tree nodes of the first level.
            for (int i = 0; i < m_UserCntrlAutoConfigSizeReport.GLTreeList.Nodes.Count; i++)
            {
                if (m_UserCntrlAutoConfigSizeReport.GLTreeList.Nodes[i].Checked == true)
                {
                    m_UserCntrlAutoConfigSizeReport.GLTreeList.Nodes[i].Expand();
                }
            }
        }
        private void OnClose(UICommand cmd)
        {
            Close();
        }

        /// <summary>
        /// Offers a save dialog that defaults the file name to the report title and filters on CSV;
        /// any exception, including one from ExportToCSV's version lookup, is shown through
        /// ExceptionMessageBox.
        /// </summary>
        private void OnExportTOCSV(UICommand cmd)
        {

            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.AddExtension = true;
                saveFileDialog.ValidateNames = true;

                saveFileDialog.FileName = ReportComponentUIResources.AutoReconfigConfigReportTitle;
                saveFileDialog.SupportMultiDottedExtensions = false;
                saveFileDialog.ShowHelp = false;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.Filter = "Comma Separated Value Files (*.csv)|*.CSV";
                saveFileDialog.DefaultExt = ".csv";
                saveFileDialog.AutoUpgradeEnabled = true;
                
                if (DialogResult.OK == saveFileDialog.ShowDialog(this))
                {
                    string userFileName = saveFileDialog.FileName;
                    // AddExtension with DefaultExt appends .csv to a bare name; a chosen name that
                    // still ends in something else fails this case-insensitive check, and nothing
                    // is written and no message is shown.
                    if (userFileName.EndsWith(".csv", StringComparison.OrdinalIgnoreCase))
                    {
                        ExportToCSV(userFileName);
                    }
                }
                saveFileDialog.Dispose();
            }
            catch (System.Exception x)
            {
                ExceptionMessageBox.Show(this, x);
            }
        }

        /// <summary>
        /// Writes an optional version row, a row naming the target file, a header row with four
        /// column titles, and then one row per tree node.
        /// </summary>
        private void ExportToCSV(string strUserFileName)
        {

            CsvFileWriter csvFileWriter = null;
            Version assemblyVersion = null;

            Assembly assemblyPublicSystem = Assembly.GetAssembly(typeof(ISystem));
            if (assemblyPublicSystem != null)
            {
                object[] objAssemblyInformationalVersionAttr = assemblyPublicSystem.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);
                AssemblyInformationalVersionAttribute attrAssemblyInformationalVersionAttrProt = (AssemblyInformationalVersionAttribute)objAssemblyInformationalVersionAttr[0];
                string assemblyString = attrAssemblyInformationalVersionAttrProt.InformationalVersion;
                assemblyVersion = Version.Parse(assemblyString);
            }

            // A failure while writing shows the export-failed message; the finally block closes
            // the writer whether or not writing succeeded.
            try
            {
                csvFileWriter = new CsvFileWriter();
                csvFileWriter.Open(strUserFileName);

                if (assemblyVersion != null)
                {
                    // A single cell made by appending the version to a resource prefix.
                    csvFileWriter.WriteLine(new string[] { ReportComponentUIResources.AutoReconfigReportsCSVVersion + assemblyVersion });
                }

                csvFileWriter.WriteLine(new string[] { ReportComponentUIResources.AutoReconfigConfigurationReportCSVName + strUserFileName});
                
                csvFileWriter.WriteLine(new string[] { ReportComponentUIResources.AutoReconfigConfigReportColumnItem, 
                                                       ReportComponentUIResources.AutoReconfigConfigReportColumnFiles, 
                                                       ReportComponentUIResources.AutoReconfigConfigReportColumnSizeKB, 
                                                       ReportComponentUIResources.AutoReconfigConfigReportColumnDownloadSizeKB 
                                                     });

                // Only the roots are iterated here and WriteChildNodes recurses into each one, so
                // the output is in preorder: a root, then each child followed by that child's own
                // descendants, then the next root.
                foreach (GTLTreeNode node in this.m_UserCntrlAutoConfigSizeReport.GLTreeList.Nodes)
                {
                    WriteSubItemTextToCSV(csvFileWriter, node);
                    WriteChildNodes(csvFileWriter, node);

                }
            }
            catch (System.Exception ex)
            {
                ExceptionMessageBox.Show(this, ex, ReportComponentUIResources.AutoReconfigConfigReportExportFailed);

            }
            finally
            {
                if (csvFileWriter != null)
                {
                    csvFileWriter.Close();
                }
            }
        }

        /// <summary>
        /// Recurses once per tree level, writing each child before its own children; a leaf node
        /// writes nothing more.
        /// </summary>
        public void WriteChildNodes(CsvFileWriter csvFileWriter, GTLTreeNode node)
        {
            if (node.Nodes.Count > 0)
            {
                foreach (GTLTreeNode childnode in node.Nodes)
                {
                    WriteSubItemTextToCSV(csvFileWriter, childnode);

                    // Then write all the proceeding child nodes
                    WriteChildNodes(csvFileWriter, childnode);
                }
            }
        }

        /// <summary>
        /// Each row starts with the node text. Sub-item 0 is added only when it is non-empty and
        /// differs from the node text, and a blank cell is added when it is empty. Sub-items 1 to 3
        /// always add a cell, blank when empty. For node "A" with sub-items "A","3","12","10" the
        /// row is A,3,12,10; with "","3","12","10" it is A,"",3,12,10.
        /// </summary>
        private void WriteSubItemTextToCSV(CsvFileWriter csvFileWriter, GTLTreeNode node)
        {
            List<string> CSVStr = new List<string> { node.Text };

            if ((node.SubItems[0] != null) && (!string.IsNullOrEmpty(node.SubItems[0].Text)))
            {
                if (node.Text != node.SubItems[0].Text)
                {
                    CSVStr.Add(node.SubItems[0].Text);
                }
            }
            else
                CSVStr.Add("");
            if ((node.SubItems[1] != null) && (!string.IsNullOrEmpty(node.SubItems[1].Text)))
            {
                CSVStr.Add(node.SubItems[1].Text);
            }
            else
                CSVStr.Add("");
            if ((node.SubItems[2] != null) && (!string.IsNullOrEmpty(node.SubItems[2].Text)))
            {
                CSVStr.Add(node.SubItems[2].Text);
            }
            else
                CSVStr.Add("");

            if ((node.SubItems[3] != null) && (!string.IsNullOrEmpty(node.SubItems[3].Text)))
            {
                CSVStr.Add(node.SubItems[3].Text);
            }
            else
                CSVStr.Add("");

            csvFileWriter.WriteLine(CSVStr.ToArray());
        }

        private void OnPrint(UICommand cmd)
        {
            Print();
        }

        private void OnViewExpand(UICommand cmd)
        {
            m_UserCntrlAutoConfigSizeReport.GLTreeList.ExpandAll();
        }


        #region Printing helper functions

        /// <summary>
        /// Passes the device and this window, as the printable source, to the dialog, which is
        /// shown modally over this form.
        /// </summary>
        void Print()
        {
            ComparePrintDialog printDialog = new ComparePrintDialog(this, "");
            printDialog.InitPrintout(m_Device, this);
            printDialog.ShowDialog(this);
        }


        /// <summary>
        /// Records, for each node, its depth and its sub-item texts joined with '#', both keyed by
        /// FullPath, and recurses into the node's children; if a path is already present, the first
        /// entry is kept.
        /// </summary>
        void GetChildNodeData(ArrayList childNodes, Dictionary<string, int> nodeNameDepth, Dictionary<string, string> nodeColumnData)
        {
            string columnData = "";

            foreach (object childNode in childNodes)
            {
                columnData = "";

                if (childNode is GTLTreeNode)
                {
                    if (!nodeNameDepth.ContainsKey(((GTLTreeNode)childNode).FullPath))
                    {
                        nodeNameDepth.Add(((GTLTreeNode)childNode).FullPath, ((GTLTreeNode)childNode).GetNodeDepth());
                    }

                    foreach (GTLSubItem subItem in ((GTLTreeNode)childNode).SubItems)
                    {
                        columnData = columnData + subItem.Text.Trim() + "#";
                    }
                    // Removes only the trailing separator. For sub-items "Item","2","5","" the
                    // text "Item#2#5##" becomes "Item#2#5#", which later splits into the four
                    // parts Item, 2, 5 and an empty one.
                    columnData = columnData.Remove(columnData.LastIndexOf("#"));
                    columnData = columnData.Trim();

                    if (!nodeColumnData.ContainsKey(((GTLTreeNode)childNode).FullPath))
                    {
                        nodeColumnData.Add(((GTLTreeNode)childNode).FullPath, columnData);
                    }
                    System.Collections.ArrayList childChildnodes = ((GTLTreeNode)childNode).GetAllChildNodes();

                    if (childChildnodes != null && childChildnodes.Count > 0)
                    {
                        GetChildNodeData(childChildnodes, nodeNameDepth, nodeColumnData);
                    }
                }

            }
        }

        /// <summary>
        /// Queues a title, a small gap and a four-column table on the print manager. The table rows
        /// come from the nodeColumnData dictionary in its enumeration order, and each row is
        /// indented according to the node's depth.
        /// </summary>
        public void PrePrint(IPrintManager printCtrl)
        {
            // The same separator character joins the header titles and every row string, and
            // PrintHelperComplexTable splits on it to find the columns.
            char tableColumnCharSearateor = '\u00C3';
            string strTableColumns = "";

            // Adding a column in first place - for the first column data sign
            string columnAxisData = new string(tableColumnCharSearateor, 1);

            // Both dictionaries use the node's FullPath as key and are filled together here and in
            // GetChildNodeData, so every key in nodeColumnData also has a depth for GetSpaces.
            Dictionary<string, int> nodeNameDepth = new Dictionary<string, int>();
            Dictionary<string, string> nodeColumnData = new Dictionary<string, string>();

            string columnData = "";

            // Title
            PrintHelperSectionTitle title = new PrintHelperSectionTitle(ReportComponentUIResources.AutoReconfigConfigReportTitle, "", "", true);
            title.PrePrint(printCtrl);

            // Extra Space to keep the rows off the underlying text
            PrintHelperWhitespace whitespaceBeforeTable = new PrintHelperWhitespace(0.1f, false);
            whitespaceBeforeTable.PrePrint(printCtrl);

            // Table
            strTableColumns = ReportComponentUIResources.AutoReconfigConfigReportColumnItem + columnAxisData + ReportComponentUIResources.AutoReconfigConfigReportColumnFiles +
                              columnAxisData + ReportComponentUIResources.AutoReconfigConfigReportColumnSizeKB + columnAxisData +
                              ReportComponentUIResources.AutoReconfigConfigReportColumnDownloadSizeKB;
            PrintHelperComplexTable table = new PrintHelperComplexTable(strTableColumns, false, true);

            // Let's calculate he scale with which we want to adjust or strings
            // so that they fit our columns
            float scale = CalculateScale(printCtrl);

            // Populate Table
            foreach (GTLTreeNode node in this.m_UserCntrlAutoConfigSizeReport.GLTreeList.Nodes)
            {
                columnData = "";

                if (!nodeNameDepth.ContainsKey(node.FullPath))
                {
                    nodeNameDepth.Add(node.FullPath, node.GetNodeDepth());
                }

                foreach (GTLSubItem subItem in node.SubItems)
                {
                    columnData = columnData + subItem.Text.Trim() + "#";
                }
                columnData = columnData.Remove(columnData.LastIndexOf("#"));//remove last '#' symbol
                columnData = columnData.Trim();

                if (!nodeColumnData.ContainsKey(node.FullPath))
                {
                    nodeColumnData.Add(node.FullPath, columnData);
                }

                System.Collections.ArrayList childnodes = node.GetAllChildNodes();

                if (childnodes != null && childnodes.Count > 0)
                {
                    GetChildNodeData(childnodes, nodeNameDepth, nodeColumnData);
                }
            }
            {
                // Here, we assume that the width of all the fields are same as column width
                // so that we have individual strings to write to in the table column
                RectangleF marginRect = printCtrl.Settings.PaperSettings.AdjustedMargins;
                // The usable width is the margin rectangle minus four text margins.
                float width = marginRect.Width - printCtrl.Settings.TextMarginX * 4.0f;

                // The columns take 20%, 25%, 15% and 17.5% of that width; for a width of 1000 that
                // gives 200, 250, 150 and 175.
                float[] widths = new float[] { width * 0.2f, width * 0.25f, width * 0.15f, width * 0.175f };
                table.Widths = widths;

                {
                    string spaces = "";
                    string file1 = null;
                    string file2 = null;
                    string file3 = null;

                    foreach (KeyValuePair<string, string> nodeColumnDataEntry in nodeColumnData)
                    {
                        // Each entry must split into at least four parts; the first part, which is
                        // sub-item 0 rather than the node text, becomes the indented item column.
                        string[] allCols = (nodeColumnDataEntry.Value).Split(new char[] { '#' });
                        spaces = GetSpaces(nodeColumnDataEntry.Key, nodeNameDepth);
                        if (String.IsNullOrEmpty(allCols[1]))
                        {
                            file1 = " ";// worst case insert a whitespace, otherwise the string is below the previous row.
                        }
                        else
                            file1 = allCols[1];
                        if (String.IsNullOrEmpty(allCols[2]))
                        {
                            file2 = " ";
                        }
                        else
                            file2 = allCols[2];
                        if (String.IsNullOrEmpty(allCols[3]))
                        {
                            file3 = " ";
                        }
                        else
                            file3 = allCols[3];
                        // For depth 2 and parts "Item","2","5","" the row is four spaces plus
                        // Item, then 2, 5 and a single space, with the separator between each.
                        columnData = spaces + allCols[0] + columnAxisData + file1 + columnAxisData + file2 + columnAxisData + file3;
                        table.AddRow(columnData);
                    }

                    table.PrePrint(printCtrl);
                }
            }
        }

        /// <summary>
        /// Indents by two spaces per tree level: depth 0 gives nothing and depth 3 gives six
        /// spaces. The key must be present in nodeNameDepth or the lookup throws.
        /// </summary>
        private string GetSpaces(string firstColumn, Dictionary<string, int> nodeNameDepth)
        {
            string spaces = "";
            int depth = nodeNameDepth[firstColumn];

            if (depth == 0)
            {
                return ""; // no white space is required
            }
            for (int index = 0; index < depth; index++)
            {
                spaces = spaces + "  ";
            }


            return spaces;
        }

        /// <summary>
        /// Divides the table font size by a 12 pt reference and then by the screen's horizontal
        /// DPI; a 9 pt font at 96 DPI gives 0.75 / 96, about 0.0078. It returns 1.0 if reading
        /// these values throws.
        /// </summary>
        float CalculateScale(IPrintManager printCtrl)
        {
            Graphics graph = null;
            try
            {
                graph = this.CreateGraphics();
                float horizontalDPI = graph.DpiX;
                float tableFontSizeInPoints = printCtrl.Settings.TableFont.SizeInPoints;
                float preferredFontSize = 12.0f;
                return (tableFontSizeInPoints / preferredFontSize) / horizontalDPI;
            }
            catch
            {
                return 1.0f; // Who cares
            }
            finally
            {
                graph.Dispose();
            }
        }
        #endregion
        #region IView Interface Implementation
        /// <summary>
        /// The setter registers this view with the new document unless it is already listed;
        /// setting null leaves any previous document's view list unchanged.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public IDocument Document
        {
            set
            {
                m_Document = value;

                if (m_Document != null && !m_Document.Views.Contains(this))
                {
                    m_Document.AddView(this);
                }
            }
            get
            {
                return m_Document;
            }
        }

        // Overridden IView::Close
        // Returns true if the view was closed, else returns false
        public bool Close()
        {
            // base.Close raises the closing event, and OnClosing removes the view as well, so both
            // places check Contains before removing to avoid doing it twice. The method always
            // reports true.
            if (Document != null && Document.Views != null &&
                Document.Views.Contains(this))
            {
                Document.RemoveView(this);
            }

            base.Close();
            Dispose();

            return true;
        }

        // Overridden IView::OnUpdate
        public virtual void OnUpdate(object sender, object hint, Enum flags)
        {
        }
        // Overridden OnClosing
        protected override void OnClosing(CancelEventArgs e)
        {
            // Covers closes that do not go through Close, such as the window's own close box, so
            // the document never keeps a view that has closed.
            if (Document != null && Document.Views.Contains(this))
            {
                Document.RemoveView(this);
            }

            base.OnClosing(e);
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuataTro.Util.AutoConfigConfigReportFrameWnd));
            this.pnlReport = new System.Windows.Forms.Panel();
            this.splToolbarReport = new System.Windows.Forms.Splitter();
            this.pnlToolbar = new System.Windows.Forms.Panel();
            this.ReportToolbar = new System.Windows.Forms.ToolBar();
            this.tbPrint = new System.Windows.Forms.ToolBarButton();
            this.ToolbarImages = new System.Windows.Forms.ImageList(this.components);
            this.toolTipx = new System.Windows.Forms.ToolTip(this.components);
            this.mnPrint = new System.Windows.Forms.MenuItem();
            this.menuItemSpliter = new System.Windows.Forms.MenuItem();
            this.mnView = new System.Windows.Forms.MenuItem();
            this.mnCollapsed = new System.Windows.Forms.MenuItem();
            this.mnExpanded = new System.Windows.Forms.MenuItem();
            this.mnFile = new System.Windows.Forms.MenuItem();
            this.mnExport = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnFileClose = new System.Windows.Forms.MenuItem();
            this.mainMenuHolder = new System.Windows.Forms.MainMenu(this.components);
            this.m_CommandRouter = new QuataTro.DocumentView.CommandRouter();
            this.pnlToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlReport
            // 
            this.pnlReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlReport.Location = new System.Drawing.Point(0, 28);
            this.pnlReport.Name = "pnlReport";
            this.pnlReport.Size = new System.Drawing.Size(776, 379);
            this.pnlReport.TabIndex = 8;
            // 
            // splToolbarReport
            // 
            this.splToolbarReport.Dock = System.Windows.Forms.DockStyle.Top;
            this.splToolbarReport.Enabled = false;
            this.splToolbarReport.Location = new System.Drawing.Point(0, 26);
            this.splToolbarReport.Name = "splToolbarReport";
            this.splToolbarReport.Size = new System.Drawing.Size(776, 2);
            this.splToolbarReport.TabIndex = 7;
            this.splToolbarReport.TabStop = false;
            // 
            // pnlToolbar
            // 
            this.pnlToolbar.Controls.Add(this.ReportToolbar);
            this.pnlToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlToolbar.Location = new System.Drawing.Point(0, 0);
            this.pnlToolbar.Name = "pnlToolbar";
            this.pnlToolbar.Size = new System.Drawing.Size(776, 26);
            this.pnlToolbar.TabIndex = 6;
            // 
            // ReportToolbar
            // 
            this.ReportToolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.ReportToolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbPrint});
            this.m_CommandRouter.SetCmdTag(this.ReportToolbar, "");
            this.ReportToolbar.DropDownArrows = true;
            this.ReportToolbar.ImageList = this.ToolbarImages;
            this.ReportToolbar.Location = new System.Drawing.Point(0, 0);
            this.ReportToolbar.Name = "ReportToolbar";
            this.ReportToolbar.ShowToolTips = true;
            this.ReportToolbar.Size = new System.Drawing.Size(776, 28);
            this.ReportToolbar.TabIndex = 0;
            // 
            // tbPrint
            // 
            this.m_CommandRouter.SetCmdTag(this.tbPrint, "Print");
            this.tbPrint.ImageIndex = 1;
            this.tbPrint.Name = "tbPrint";
            this.tbPrint.Tag = "";
            this.tbPrint.ToolTipText = "Print the current report";
            // 
            // ToolbarImages
            // 
            this.ToolbarImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ToolbarImages.ImageStream")));
            this.ToolbarImages.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.ToolbarImages.Images.SetKeyName(0, "Save.bmp");
            this.ToolbarImages.Images.SetKeyName(1, "Print.bmp");
            // 
            // mnPrint
            // 
            this.m_CommandRouter.SetCmdTag(this.mnPrint, "Print");
            this.mnPrint.Index = 2;
            this.mnPrint.ShowShortcut = false;
            this.mnPrint.Text = "&Print...";
            // 
            // menuItemSpliter
            // 
            this.m_CommandRouter.SetCmdTag(this.menuItemSpliter, "");
            this.menuItemSpliter.Index = 3;
            this.menuItemSpliter.Text = "-";
            // 
            // mnView
            // 
            this.m_CommandRouter.SetCmdTag(this.mnView, "");
            this.mnView.Index = 1;
            this.mnView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnCollapsed,
            this.mnExpanded});
            this.mnView.Text = "&View";
            // 
            // mnCollapsed
            // 
            this.m_CommandRouter.SetCmdTag(this.mnCollapsed, "Collapsed");
            this.mnCollapsed.Index = 0;
            this.mnCollapsed.Text = "&Collapsed";
            // 
            // mnExpanded
            // 
            this.m_CommandRouter.SetCmdTag(this.mnExpanded, "Expanded");
            this.mnExpanded.Index = 1;
            this.mnExpanded.Text = "&Expanded";
            // 
            // mnFile
            // 
            this.m_CommandRouter.SetCmdTag(this.mnFile, "");
            this.mnFile.Index = 0;
            this.mnFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnExport,
            this.menuItem3,
            this.mnPrint,
            this.menuItemSpliter,
            this.mnFileClose});
            this.mnFile.Text = "&File";
            // 
            // mnExport
            // 
            this.m_CommandRouter.SetCmdTag(this.mnExport, "ExportTOCSV");
            this.mnExport.Index = 0;
            this.mnExport.Text = "&Export to CSV";
            // 
            // menuItem3
            // 
            this.m_CommandRouter.SetCmdTag(this.menuItem3, "");
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "-";
            // 
            // mnFileClose
            // 
            this.m_CommandRouter.SetCmdTag(this.mnFileClose, "Close");
            this.mnFileClose.Index = 4;
            this.mnFileClose.Text = "&Close";
            // 
            // mainMenuHolder
            // 
            this.mainMenuHolder.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnFile,
            this.mnView});
            // 
            // m_CommandRouter
            // 
            this.m_CommandRouter.Host = null;
            this.m_CommandRouter.UpdateInvisibleItems = false;
            // 
            // AutoConfigConfigReportFrameWnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 407);
            this.Controls.Add(this.pnlReport);
            this.Controls.Add(this.splToolbarReport);
            this.Controls.Add(this.pnlToolbar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenuHolder;
            this.Name = "AutoConfigConfigReportFrameWnd";
            this.pnlToolbar.ResumeLayout(false);
            this.pnlToolbar.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
