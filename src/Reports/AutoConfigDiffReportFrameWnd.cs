/*
 * Shows the result of comparing a toolbox auto-configuration against controller configurations as
 * a tree, and can export that tree to CSV or print it. Menu and toolbar items carry command-name
 * tags, and InitializeRouting binds those names to the handlers here. Each compare handler runs a
 * comparison through AutoReConfigComparisionInfo, replaces the CompareControlManifest, and passes
 * the root's Differences to ShowCompare or ShowCompareSingle, which call Init and then
 * DisplayResults. The selection flags, bSingleOrMultiple, channelType, ColumnHeader, the titles
 * and m_RedundancyForPrint are shared state: the compare handlers write them, and the update
 * handlers, the CSV export and PrePrint read them. Device must be assigned before Init runs,
 * because Init reads Device.Redundancy.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;

using QuataTro.Util;
using QuataTro.Util.Compare;
using QuataTro.Util.Printing;
using QuataTro.Automation;
using QuataTro.DocumentView;
using GlacialComponents.Controls.GlacialTreeList;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// The window is a Form and also an IView. It joins an IDocument's view list through the
	/// Document setter and leaves it again on close. Its commands come from menu and toolbar items
	/// that dispatch through m_CommandRouter, and PrePrint supplies the print content.
	/// </summary>
	public class AutoConfigDiffReportFrameWnd : Form, ICommandTarget, IPrintable, IView
	{
#region Data Members


        /// <summary>
        /// Switch for knowing ths single or multiple configuration;
        /// </summary>
        private bool bSingleOrMultiple = false;

        /// <summary>
        /// Used to Pass Redundancy Info to the <see cref="PrePrint"/> Method.
        /// </summary>
        int m_RedundancyForPrint = -1;
        /// <summary>
        /// A successful AllConnect, RConnect, SConnect or TConnect sets exactly one of these four
        /// flags true and the rest false. The flags drive the check marks in the Compare with menu,
        /// and SaveRptToCSV reads them to choose which controller columns go into the CSV header.
        /// </summary>
        private bool allChecked = true;
        private bool rChecked = false;
        private bool sChecked = false;
        private bool tChecked = false;
        /// <summary>
        /// The controller index passed to CompareAutoConfigWithSingleCtrl: RConnect stores 0,
        /// SConnect 1 and TConnect 2. It is kept so that Full and Just Difference can re-run the
        /// single-controller comparison against the same controller.
        /// </summary>
        private int channelType =0;
        /// <summary>
        /// The column title used for single-controller results. The R, S and T handlers set it, and
        /// the Full and Just Difference single-controller paths pass it back to ShowCompareSingle,
        /// where it becomes m_sRightTitleR.
        /// </summary>
        private string ColumnHeader = string.Empty; 
        /// <summary>
        /// These two flags only back the check marks of the Report submenu. Each successful compare
        /// sets one of them true and the other false.
        /// </summary>
        private bool onlyDifference = true;
        private bool fullReport = false;

        /// <summary>
        /// Represents the UserControl to display the comparison report.
        /// </summary>
        private CompareControlManifest m_UserControlCompareManifest;

        /// <summary>
        /// Represents the Differences in the Comparision.
        /// </summary>
        CompareResultNodeCollection m_Results = null;

        /// <summary>
        /// Represents the Vectorable UI Configuration.
        /// </summary>
        IVectorableUI m_SourceOne = null;

        /// <summary>
        /// Represents the Vectorable UI Configuration.
        /// </summary>
        IVectorableUI m_SourceTwo = null;

        /// <summary>
        /// Represents the Left Title in the Report.
        /// </summary>
        string m_sLeftTitle = null;

        /// <summary>
        /// Represents the Right Title in the Report.
        /// </summary>
        string m_sRightTitleR = null;

        /// <summary>
        /// Represents the Right Title in the Report.
        /// </summary>
        string m_sRightTitleS = null;

        /// <summary>
        /// Represents the Right Title in the Report.
        /// </summary>
        string m_sRightTitleT = null;

        /// <summary>
        /// The controller whose Redundancy chooses titles, column widths, header columns and
        /// enabled menu items. It is also passed to every comparison and to the print dialog. The
        /// constructor assigns it after routing is set up, which works because no handler runs
        /// before the constructor returns.
        /// </summary>
        private IControllerDevice Device;

		#endregion //Data Members

		#region IView Members
		/// <summary>
		/// Represents our parent document object
		/// All view windows can be provided with a reference to their containing document, 
		/// through which they will interface. This member provides access to the document.
		/// </summary>
		protected IDocument m_Document;

		#endregion	// IView

        #region Constructors / Destructor
		/// <summary>
		/// Initializes a new instance of the UserControl class. 
		/// </summary>
		public AutoConfigDiffReportFrameWnd(IControllerDevice device,int redundancy, bool bsingleorMul)
		{
			// This must run first, because it creates pnlReport and m_CommandRouter, which the
			// next two calls use.
			InitializeComponent();
            // Builds the tree control for the given redundancy and docks it into pnlReport.
            // m_RedundancyForPrint receives the same value, so printing matches the initial
            // layout.
            IntializeCompareControl(redundancy);
            m_RedundancyForPrint = redundancy;
            // Binds command names to handlers now, but the router only dispatches to them once the
            // window is shown and commands are raised.
            InitializeRouting();
            Device = device;
            bSingleOrMultiple = bsingleorMul;
        }

        /// <summary>
        /// Intializes the CompareControl
        /// </summary>
        /// <param name="redundancy"></param>
        private void IntializeCompareControl(int redundancy)
        {
            // An earlier control is disposed before it is replaced. The compare handlers remove it
            // from pnlReport just before this call, so the panel never holds two report controls.
            if (m_UserControlCompareManifest != null)
                m_UserControlCompareManifest.Dispose();
            m_UserControlCompareManifest = null;
            // The redundancy value is handed to the new control's constructor. The all-controllers
            // paths pass Device.Redundancy minus one, and the single-controller paths pass 0.
            m_UserControlCompareManifest = new CompareControlManifest(redundancy);

            // These anchor, location and size values are applied first. The Fill docking and size
            // set a few lines below then take over the control's placement inside the panel.
            m_UserControlCompareManifest.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                   | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            m_UserControlCompareManifest.Location = new System.Drawing.Point(0, 62);
            m_UserControlCompareManifest.Name = "m_Compare";
            m_UserControlCompareManifest.Size = new System.Drawing.Size(656, 156);
            m_UserControlCompareManifest.TabIndex = 0;
            // The control has to be in pnlReport before docking, so that Fill sizes it to the
            // panel.
            this.pnlReport.Controls.Add(this.m_UserControlCompareManifest);

            // Fill makes the tree take the whole report panel. The bottom padding of 18 keeps a
            // strip free under it.
            this.m_UserControlCompareManifest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_UserControlCompareManifest.DockPadding.Bottom = 18;
            this.m_UserControlCompareManifest.Location = new System.Drawing.Point(0, 0);
            this.m_UserControlCompareManifest.Name = "m_ReportViewer";
            this.m_UserControlCompareManifest.Size = new System.Drawing.Size(792, 524);
            this.m_UserControlCompareManifest.TabIndex = 0;
        }

       
        /// <summary>
        /// This will initialize the routing 
        /// </summary>
        public void InitializeRouting()
        {
            // Setting the host lets the router reach this window's handlers. The designer code
            // leaves Host null, so this assignment is what switches dispatching on.
            m_CommandRouter.Host = this;

            // state-testing command handlers
            m_CommandRouter.AddHandler("Print", new UICommand.ExecuteHandler(OnPrint), null);
            m_CommandRouter.AddHandler("Close", new UICommand.ExecuteHandler(OnClose), null);
            // ConnectTo has only an update handler. It is the tag of the Report submenu, and the
            // handler just keeps that submenu enabled.
            m_CommandRouter.AddHandler("ConnectTo", null, new UICommand.UpdateHandler(OnUpdateConnectTo));
            m_CommandRouter.AddHandler("AllConnect", new UICommand.ExecuteHandler(OnAllConnect), new UICommand.UpdateHandler(OnUpdateAllConnect));
            m_CommandRouter.AddHandler("RConnect", new UICommand.ExecuteHandler(OnRConnect), new UICommand.UpdateHandler(OnUpdateRConnect));
            m_CommandRouter.AddHandler("SConnect", new UICommand.ExecuteHandler(OnSConnect), new UICommand.UpdateHandler(OnUpdateSConnect));
            m_CommandRouter.AddHandler("TConnect", new UICommand.ExecuteHandler(OnTConnect), new UICommand.UpdateHandler(OnUpdateTConnect));
            m_CommandRouter.AddHandler("FullReport", new UICommand.ExecuteHandler(OnViewFullReport), new UICommand.UpdateHandler(OnUpdateFullReport));
            m_CommandRouter.AddHandler("OnlyDifference", new UICommand.ExecuteHandler(OnViewOnlyDifference), new UICommand.UpdateHandler(OnUpdateOnlyDifference));
            m_CommandRouter.AddHandler("Collapse", new UICommand.ExecuteHandler(OnViewCollapse), null);
            m_CommandRouter.AddHandler("Expand", new UICommand.ExecuteHandler(OnViewExpand), null);
            m_CommandRouter.AddHandler("ExportTOCsv", new UICommand.ExecuteHandler(OnExportTOCsv), null);
        }

        /// <summary>
        /// This will uninitialize the routing.
        /// </summary>
        public void UninitializeRouting()
        {
            // Both Dispose overloads call this, so the router is released together with the form.
            if (CommandRouter != null)
            {
                CommandRouter.Dispose();
            }
        }
	
        #endregion
        
        #region Public Properties

        /// <summary>
        /// Gives outside code the router that dispatches this window's commands.
        /// </summary>
        public CommandRouter CommandRouter
        {
            get
            {
                return m_CommandRouter;
            }
        }

		#endregion	//Public Properties

		#region Command Handlers
				#region File
        private void OnClose(UICommand cmd)
        {
            // Calls the IView Close below, which first detaches this view from its document and
            // then disposes the window.
            Close();
        }

		/// <summary>
		/// Asks for a target file, writes the report, and shows an error box when SaveRptToCSV
		/// returns false. When the user cancels, nothing is written. The dialog is disposed in
		/// every case.
		/// </summary>
		private void OnExportTOCsv(UICommand cmd)
		{
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            string fileName = null;
            saveFileDialog.AddExtension = true;
            saveFileDialog.DefaultExt = ".csv";
            saveFileDialog.ValidateNames = true;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.Filter = "Comma Seperated Values Files(*.csv)|*.CSV"; 
            // The suggested file name is the report title resource. AddExtension together with
            // DefaultExt appends .csv when the user types no extension.
            saveFileDialog.FileName = ReportComponentUIResources.AutoReconfigDiffReportTitle;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                fileName = saveFileDialog.FileName;
                if (!SaveRptToCSV(fileName))
                {
                    MessageBox.Show("Error has occured while exporting the report");
                }
            }
            saveFileDialog.Dispose();
        }

		/// <summary>
		/// Function to export the report to a CSV File
		/// </summary>
		/// <param name="fileName">Name of the file to which the report has to be exported.</param>
		/// <returns>Success or failure of the operation.</returns>
		private bool SaveRptToCSV(string fileName)
		{
            CsvFileWriter writer = null;
            QuataTro.Util.Version ctnrVersion = null;
            string headerText = null;
            try
            {
                writer = new CsvFileWriter();
                writer.Open(fileName);
                // The version comes from the informational version attribute of the assembly that
                // defines ISystem. The version line is written only when that lookup produced a
                // parsed Version.
                Assembly assembly = Assembly.GetAssembly(typeof(ISystem));
                if (assembly != null)
                {
                    object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);
                    string ctnrVersionStr = (attributes[0] as AssemblyInformationalVersionAttribute).InformationalVersion;
                    ctnrVersion = QuataTro.Util.Version.Parse(ctnrVersionStr);
                }
                if (ctnrVersion != null)
                {
                    writer.WriteLine(new string[] { ReportComponentUIResources.AutoReconfigReportsCSVVersion +
                                     (string)ctnrVersion });	// Controller Version number
                }
                writer.WriteLine(new string[] { ReportComponentUIResources.AutoReconfigDifferenceReportCSVName + fileName });
                // R is added when RConnect or AllConnect was the last selection. S and T are added
                // only when Device.Redundancy has a secondary or a tertiary. For example, with
                // allChecked on a PrimarySecondary device the text becomes "R Controller,S
                // Controller," and T is skipped.
                if (rChecked || allChecked)
                {
                    headerText = headerText + m_sRightTitleR + ",";
                }
                if (sChecked || allChecked)
                {
                    // S counts only on devices whose redundancy includes a secondary, even when
                    // allChecked is set.
                    if ((Device.Redundancy == ControllerRedundancy.PrimarySecondary) || (Device.Redundancy == ControllerRedundancy.PrimarySecondaryTertiary))
                    {
                        headerText = headerText + m_sRightTitleS + ",";
                    }
                }
                if (tChecked || allChecked)
                {
                    if (Device.Redundancy == ControllerRedundancy.PrimarySecondaryTertiary)
                    {
                        headerText = headerText + m_sRightTitleT + ",";
                    }
                }
                // This fallback builds the list from Device.Redundancy alone, joining the titles
                // with commas and no trailing comma. For PrimarySecondary it gives "R Controller,S
                // Controller".
                if (headerText.Length == 0)
                {
					if (Device.Redundancy == ControllerRedundancy.PrimaryOnly)
					{
						headerText = m_sRightTitleR;
					}
					else if (Device.Redundancy == ControllerRedundancy.PrimarySecondary)
					{
						headerText = m_sRightTitleR;
						headerText = headerText + ',' + m_sRightTitleS;
					}
					else if (Device.Redundancy == ControllerRedundancy.PrimarySecondaryTertiary)
					{
						headerText = m_sRightTitleR;
						headerText = headerText + ',' + m_sRightTitleS;
						headerText = headerText + ',' + m_sRightTitleT;
					}
                }
                // The fixed "Item" column and the left title lead the row. After an
                // all-controllers comparison on a tertiary device this gives "Item,Tool,R
                // Controller,S Controller,T Controller,".
                headerText = "Item" + ',' + m_sLeftTitle + ',' + headerText;
                char[] chs = { ',' };
                // Splitting on commas turns the header into CSV fields. A trailing comma left by
                // the selection branches becomes a final empty field, so the example above has six
                // fields.
                string[] fileHeader = headerText.Split(chs);
                writer.WriteLine(fileHeader);
                if (m_Results != null)
                {
                    // Each top-level node is written as a line with only its description.
                    // WriteChildNodes then adds that node's descendant rows directly beneath it.
                    foreach (ICompareResultNode record in m_Results)
                    {
                        IAutoConfigReportResultNode diffrecord = (IAutoConfigReportResultNode)record;
                        writer.WriteLine(new string[] { diffrecord.Description.ToString() });
                        WriteChildNodes(writer, diffrecord);
                    }
                }
                else
                {
                    // A null result set counts as failure, and OnExportTOCsv then shows its error
                    // message.
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // This runs on the success path, on the null-results path and on the exception
                // path, so the file is never left open.
                if (writer != null)
            {
                    writer.Close();
                }
                }
            }

		/// <summary>
        /// This writes the child nodes to the CSV file.
		/// </summary>
        /// <param name="csvFile">CSV fileWriter.</param>
        /// <param name="node">Result node.</param>
        public void WriteChildNodes(CsvFileWriter csvFile, IAutoConfigReportResultNode node)
        {
            List<string> record = null;
            // A node with no differences writes nothing and ends the recursion for that branch.
            if (node.Differences.Count > 0)
            {
                foreach (ICompareResultNode rec in node.Differences)
                {
                    IAutoConfigReportResultNode diffrec = (IAutoConfigReportResultNode)rec;
                    record = new List<string> { diffrec.Description.ToString() };
                    if ((diffrec.Value1 != null) && (diffrec.Value1 != string.Empty))
                    {
                        record.Add(diffrec.Value1.ToString());
                    }
                    else
                    {
                        record.Add("");
                    }
                    if ((diffrec.Value2 != null) && (diffrec.Value2 != string.Empty))
                    {
                        record.Add(diffrec.Value2.ToString());
                    }
                    else
                    {
                        record.Add("");
                    }
                    if ((diffrec.Value3 != null) && (diffrec.Value3 != string.Empty))
                    {
                        record.Add(diffrec.Value3.ToString());
                    }
                    else
                    {
                        record.Add("");
                    }
                    if ((diffrec.Value4 != null) && (diffrec.Value4 != string.Empty))
                    {
                        record.Add(diffrec.Value4.ToString());
                    }
                    else
                    {
                        record.Add("");
                    }
                    // The row is written before recursing, so the order in the file is parent
                    // first, then its subtree.
                    csvFile.WriteLine(record.ToArray());

                    WriteChildNodes(csvFile, diffrec);
                }
            }
        }
		#endregion
				#region View

		/// <summary>
		///		This will clean up any resources being used.
		/// </summary>
		public new void Dispose()
		{
			// This public Dispose releases the designer components and the command router, then
			// runs the framework's disposing path through Dispose(true).
			if( components != null )
				components.Dispose();
            UninitializeRouting();
			base.Dispose( true );
		}

        /// <summary>
        /// Collapsing the tree
        /// </summary>
        /// <param name="cmd"></param>
        private void OnViewCollapse(UICommand cmd)
        {
            // Collapses the whole tree, then re-expands each top-level node whose Checked is true,
            // so only checked roots stay open.
            m_UserControlCompareManifest.GLTreeList.CollapseAll();
            for (int curRecord = 0; curRecord < m_UserControlCompareManifest.GLTreeList.Nodes.Count; curRecord++)
            {
                if (m_UserControlCompareManifest.GLTreeList.Nodes[curRecord].Checked == true)
                {
                    m_UserControlCompareManifest.GLTreeList.Nodes[curRecord].Expand();
                }
            }
        }
        /// <summary>
        /// Expanding the tree.
        /// </summary>
        /// <param name="cmd"></param>
        private void OnViewExpand(UICommand cmd)
        {
            // Opens every node at every level.
            m_UserControlCompareManifest.GLTreeList.ExpandAll();
        }

		/// <summary>
		/// This will Show the report in the split view after comparison
		/// </summary>
        /// <param name="results"></param>
        public void ShowCompare(CompareResultNodeCollection results)
        {
            // Fixed titles name the tool column and the three controller columns. The two sources
            // are passed as null, so only the result collection feeds the view.
            string sLeftTitle = "Tool";
            string sRightTitleR = "R Controller";
            string sRightTitleS = "S Controller";
            string sRightTitleT = "T Controller";
            // Init needs Device already set, because it chooses the window caption and the
            // stretched column from Device.Redundancy.
            this.Init(results,null, null, sLeftTitle, sRightTitleR, sRightTitleS, sRightTitleT);
            this.Show();
        }

        /// <summary>
        /// This method Initializes the data members
        /// </summary>
        /// <param name="results"></param>
        /// <param name="sourceOne"></param>
        /// <param name="sourceTwo"></param>
        /// <param name="sLeftTitle"></param>
        /// <param name="sRightTitleR"></param>
        /// <param name="sRightTitleS"></param>
        /// <param name="sRightTitleT"></param>
        public void Init(CompareResultNodeCollection results,
            IVectorableUI sourceOne, IVectorableUI sourceTwo,
            string sLeftTitle, string sRightTitleR, string sRightTitleS, string sRightTitleT)
        {
            // Stores the results and titles that SaveRptToCSV and PrePrint read later, then fills
            // the tree and widens the last visible column.
            m_Results = results;
            m_SourceOne = sourceOne;
            m_SourceTwo = sourceTwo;
            m_sLeftTitle = sLeftTitle;
            m_sRightTitleR = sRightTitleR;
            m_sRightTitleS = sRightTitleS;
            m_sRightTitleT= sRightTitleT;

            // The caption lists the controller titles that the device's redundancy allows, joined
            // by commas. A redundancy outside the three cases leaves the caption unchanged.
            if (Device.Redundancy == ControllerRedundancy.PrimaryOnly)
            {
                this.Text = string.Format(ReportComponentUIResources.AutoReconfigDiffCompareResult, sLeftTitle, sRightTitleR);
            }
            else if (Device.Redundancy == ControllerRedundancy.PrimarySecondary)
            {
                this.Text = string.Format(ReportComponentUIResources.AutoReconfigDiffCompareResult, sLeftTitle, sRightTitleR + "," + sRightTitleS);
            }
            else if (Device.Redundancy == ControllerRedundancy.PrimarySecondaryTertiary)
            {
                this.Text = string.Format(ReportComponentUIResources.AutoReconfigDiffCompareResult, sLeftTitle, sRightTitleR + "," + sRightTitleS + "," + sRightTitleT);
            }

            // The four titles are handed over together. The tree decides how many of them become
            // columns, based on the redundancy its control was built with.
            m_UserControlCompareManifest.DisplayResults(m_Results, sLeftTitle, sRightTitleR, sRightTitleS, sRightTitleT); 
			
            // The last controller column takes whatever width the earlier columns leave. For
            // PrimaryOnly with a tree 800 wide and columns 0 and 1 at 200 and 250, column 2
            // becomes 800 - 450 = 350.
            if (Device.Redundancy == ControllerRedundancy.PrimaryOnly)
            {
                m_UserControlCompareManifest.GLTreeList.Columns[2].Width = m_UserControlCompareManifest.GLTreeList.Width - (m_UserControlCompareManifest.GLTreeList.Columns[0].Width
                                                                           + m_UserControlCompareManifest.GLTreeList.Columns[1].Width);
            }
            else if (Device.Redundancy == ControllerRedundancy.PrimarySecondary)
            {
                // With a secondary, column 3 is the last one, and it absorbs the remaining width
                // after columns 0 to 2.
                m_UserControlCompareManifest.GLTreeList.Columns[3].Width = m_UserControlCompareManifest.GLTreeList.Width - (m_UserControlCompareManifest.GLTreeList.Columns[0].Width
                                                                           + m_UserControlCompareManifest.GLTreeList.Columns[1].Width + m_UserControlCompareManifest.GLTreeList.Columns[2].Width);
            }
            else if (Device.Redundancy == ControllerRedundancy.PrimarySecondaryTertiary)
            {
                // With a tertiary, column 4 is the last one, and it absorbs the remaining width
                // after columns 0 to 3.
                m_UserControlCompareManifest.GLTreeList.Columns[4].Width = m_UserControlCompareManifest.GLTreeList.Width - (m_UserControlCompareManifest.GLTreeList.Columns[0].Width
                                                                           + m_UserControlCompareManifest.GLTreeList.Columns[1].Width + m_UserControlCompareManifest.GLTreeList.Columns[2].Width + m_UserControlCompareManifest.GLTreeList.Columns[3].Width);

            }
        }


        /// <summary>
        /// Shows a two-column comparison against one controller. Header becomes the right-hand
        /// title, and the left title is fixed as "Tool".
        /// </summary>
        public void ShowCompareSingle(CompareResultNodeCollection results, string Header)
        {
            string sLeftTitle = "Tool";
            string sRightTitleR = Header;
            this.Init(results, null, null, sLeftTitle, sRightTitleR);
            this.Show();
        }

        /// <summary>
        /// This method Initializes the data members
        /// </summary>
        /// <param name="results"></param>
        /// <param name="sourceOne"></param>
        /// <param name="sourceTwo"></param>
        /// <param name="sLeftTitle"></param>
        /// <param name="sRightTitleR"></param>
        public void Init(CompareResultNodeCollection results,
            IVectorableUI sourceOne, IVectorableUI sourceTwo,
            string sLeftTitle, string sRightTitleR)
        {
            // The single-controller overload stores only the R title, so m_sRightTitleS and
            // m_sRightTitleT keep whatever an earlier Init stored. Unlike the multi-controller
            // overload, it does not read Device.
            m_Results = results;
            m_SourceOne = sourceOne;
            m_SourceTwo = sourceTwo;
            m_sLeftTitle = sLeftTitle;
            m_sRightTitleR = sRightTitleR;
            // The caption is built directly here and does not depend on redundancy, for example
            // "Compare Results: Tool, S Controller".
            this.Text = "Compare Results: " + sLeftTitle + ", " + sRightTitleR;
            m_UserControlCompareManifest.DisplayResults(m_Results, sLeftTitle, sRightTitleR);
            // Column 2 is the only controller column in this layout, so it is stretched to fill
            // the rest of the tree width.
            m_UserControlCompareManifest.GLTreeList.Columns[2].Width = m_UserControlCompareManifest.GLTreeList.Width - (m_UserControlCompareManifest.GLTreeList.Columns[0].Width + m_UserControlCompareManifest.GLTreeList.Columns[1].Width);
        } 

		/// <summary>
		/// Keeps the Report submenu enabled, so Full and Just Difference are always reachable.
		/// </summary>
		private void OnUpdateConnectTo(UICommand cmd)
		{
			cmd.Enabled = true;
		}

        /// <summary>
        /// This method Compares the All parameters
        /// </summary>
        /// <param name="cmd"></param>
        private void OnAllConnect(UICommand cmd)
        {
            // A fresh root node is created for each run. The comparison fills its Differences, and
            // only that collection is displayed.
            CompareResultNode results = new CompareResultNode("Compare Results", "ToolBox Config", "R Controller Config", CompareResult.Different, CompareLevel.Root);
            AutoReConfigComparisionInfo ReConfigComparisionInfo = new AutoReConfigComparisionInfo();
            bool isCompareSuccess = false;
            bool bNoDifferenceFoundFlag = false;
            MessageBoxEx lgMessageBox;
            Button advancedOKButton;

            try
            {
                using (WaitCursor cursor = new WaitCursor(this))
                {
                    // This is the same call that OnViewOnlyDifference makes. OnViewFullReport
                    // differs only in passing true as the third argument.
                    isCompareSuccess = ReConfigComparisionInfo.CompareAutoReConfigInfo(results, Device, false, false);  
                    if (isCompareSuccess == true)
                    {
                        // When nothing differs, the empty result goes through
                        // AddNoDiffFoundMsgToComparisionResult before display, and the flag defers
                        // the information box until the wait cursor is released.
                        if (results.Differences.Count == 0)
                        {
                            ReConfigComparisionInfo.AddNoDiffFoundMsgToComparisionResult(results);
                            bNoDifferenceFoundFlag = true;
                        }
                        // The old control is detached from the panel here, and
                        // IntializeCompareControl then disposes it and docks a new one.
                        pnlReport.Controls.Remove(m_UserControlCompareManifest);
                        // The redundancy enum's integer value minus one is both the control's
                        // layout value and the print layout value. For example, an enum value of 2
                        // gives 1, which PrePrint maps to four columns.
                        int redundancy = (int) Device.Redundancy-1;
                        m_RedundancyForPrint = redundancy;
                        IntializeCompareControl(redundancy); 

                        ShowCompare(results.Differences);
                        // When the comparison reports that a device build is required, a modal box
                        // says the report reflects the last device build. It is shown after the
                        // new view, so the report is already visible behind it.
                        if (ReConfigComparisionInfo.IsDeviceBuildRequired == true)
                        {
                            lgMessageBox = new MessageBoxEx();
                            lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffReportAsPerLastDeviceBuild;
                            lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                            advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                            advancedOKButton.NotifyDefault(true);
                            lgMessageBox.AcceptButton = advancedOKButton;
                            advancedOKButton.TabIndex = 0;
                            lgMessageBox.ControlBox = false;
                            lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                            lgMessageBox.ShowDialog(this);
                        }     
                        // The flags are updated only after a successful comparison and display, so
                        // all-controllers mode, AllConnect and Just Difference become the checked
                        // menu entries.
                        bSingleOrMultiple = true;
                        allChecked = true;
                        rChecked = false;
                        sChecked = false;
                        tChecked = false;
                        onlyDifference = true;
                        fullReport = false;
                    }

                }
                #region Defect id :- 413283
                // This check sits outside the using block, so the wait cursor is already restored
                // when the box appears.
                if (bNoDifferenceFoundFlag == true)
                {
                    lgMessageBox = new MessageBoxEx();
                    lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffNoDiffFoundMsg;
                    lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                    advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                    advancedOKButton.NotifyDefault(true);
                    lgMessageBox.AcceptButton = advancedOKButton;
                    advancedOKButton.TabIndex = 0;
                    lgMessageBox.ControlBox = false;
                    lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                    lgMessageBox.ShowDialog(this);
                }
                #endregion //Defect id :- 413283  
            }
            catch (Exception ex)
            {
                // Any exception from the comparison or the display ends up here as an error box.
                // The selection flags keep their earlier values, because they are assigned only at
                // the end of the success path.
                MessageBox.Show(this, ex.Message, ReportComponentUIResources.AutoReconfigDiffReportTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// This method Updates the state of AllConnect Command
        /// </summary>
        /// <param name="cmd"></param>
		protected void OnUpdateAllConnect(UICommand cmd)
		{
			// Always enabled. The check mark follows allChecked.
			cmd.Enabled = true;
            cmd.Checked= allChecked;
        }
        /// <summary>
        /// This method Compares the Full Report.
        /// </summary>
        /// <param name="cmd"></param>
        private void OnViewFullReport(UICommand cmd)
        {
            bool isCompareSuccess = false;
            bool bNoDifferenceFoundFlag = false;
            MessageBoxEx lgMessageBox;
            Button advancedOKButton;

            if (bSingleOrMultiple == true)
            {
                CompareResultNode results = new CompareResultNode("Compare Results", "ToolBox Config", "R Controller Config", CompareResult.Different, CompareLevel.Root);
                AutoReConfigComparisionInfo ReConfigComparisionInfo = new AutoReConfigComparisionInfo();
                try
                {
                    using (WaitCursor cursor = new WaitCursor(this))
                    {
                        isCompareSuccess = ReConfigComparisionInfo.CompareAutoReConfigInfo(results, Device, true, false);
                        if (isCompareSuccess == true)
                        {
                            if (results.Differences.Count == 0)
                            {
                                ReConfigComparisionInfo.AddNoDiffFoundMsgToComparisionResult(results);
                                bNoDifferenceFoundFlag = true;
                            }
                            pnlReport.Controls.Remove(m_UserControlCompareManifest);

                            // Same layout derivation as OnAllConnect: the enum value minus one
                            // drives both the control and printing.
                            int redundancy = (int)Device.Redundancy - 1;
                            m_RedundancyForPrint = redundancy;
                            IntializeCompareControl(redundancy); 

                            ShowCompare(results.Differences);
                            if (ReConfigComparisionInfo.IsDeviceBuildRequired == true)
                            {
                                lgMessageBox = new MessageBoxEx();
                                lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffReportAsPerLastDeviceBuild;
                                lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                                advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                                advancedOKButton.NotifyDefault(true);
                                lgMessageBox.AcceptButton = advancedOKButton;
                                advancedOKButton.TabIndex = 0;
                                lgMessageBox.ControlBox = false;
                                lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                                lgMessageBox.ShowDialog(this);
                            }                            
                            // Only the report-type flags change here. bSingleOrMultiple is already
                            // true on this path.
                            fullReport = true;
                            onlyDifference = false;
                        }
                    }
                    #region Defect id :- 413283
                    if (bNoDifferenceFoundFlag == true)
                    {
                        lgMessageBox = new MessageBoxEx();
                        lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffNoDiffFoundMsg;
                        lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                        advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                        advancedOKButton.NotifyDefault(true);
                        lgMessageBox.AcceptButton = advancedOKButton;
                        advancedOKButton.TabIndex = 0;
                        lgMessageBox.ControlBox = false;
                        lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                        lgMessageBox.ShowDialog(this);
                    }
                    #endregion //Defect id :- 413283  
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, ReportComponentUIResources.AutoReconfigDiffReportTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                CompareResultNode results = new CompareResultNode("Compare Results", "ToolBox Config", "R Controller Config", CompareResult.Different, CompareLevel.Root);
                AutoReConfigComparisionInfo ReConfigComparisionInfo = new AutoReConfigComparisionInfo();

                try
                {
                    using (WaitCursor cursor = new WaitCursor(this))
                    {
                        // channelType still holds the controller chosen by the last R, S or T
                        // compare, so the full report covers that same controller.
                        isCompareSuccess = ReConfigComparisionInfo.CompareAutoConfigWithSingleCtrl(results, Device, channelType, true, true);
                        if (isCompareSuccess == true)
                        {
                            if (results.Differences.Count == 0)
                            {
                                ReConfigComparisionInfo.AddNoDiffFoundMsgToComparisionResult(results);
                                bNoDifferenceFoundFlag = true;
                            }
                            pnlReport.Controls.Remove(m_UserControlCompareManifest);
                            // Single-controller views always use layout 0, and
                            // m_RedundancyForPrint is left unchanged. PrePrint takes its
                            // single-controller branch from bSingleOrMultiple instead.
                            IntializeCompareControl(0);

                            // ColumnHeader keeps the column title chosen when the controller was
                            // first picked.
                            ShowCompareSingle(results.Differences, ColumnHeader);
                            if (ReConfigComparisionInfo.IsDeviceBuildRequired == true)
                            {
                                lgMessageBox = new MessageBoxEx();
                                lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffReportAsPerLastDeviceBuild;
                                lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                                advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                                advancedOKButton.NotifyDefault(true);
                                lgMessageBox.AcceptButton = advancedOKButton;
                                advancedOKButton.TabIndex = 0;
                                lgMessageBox.ControlBox = false;
                                lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                                lgMessageBox.ShowDialog(this);
                            }                         
                            bSingleOrMultiple = false;
                            fullReport = true;
                            onlyDifference = false;
                        }
                    }
                    #region Defect id :- 413283
                    if (bNoDifferenceFoundFlag == true)
                    {
                        lgMessageBox = new MessageBoxEx();
                        lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffNoDiffFoundMsg;
                        lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                        advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                        advancedOKButton.NotifyDefault(true);
                        lgMessageBox.AcceptButton = advancedOKButton;
                        advancedOKButton.TabIndex = 0;
                        lgMessageBox.ControlBox = false;
                        lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                        lgMessageBox.ShowDialog(this);
                    }
                    #endregion //Defect id :- 413283  
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, ReportComponentUIResources.AutoReconfigDiffReportTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// This method Updates the state of Full Report Command
        /// </summary>
        /// <param name="cmd"></param>
        protected void OnUpdateFullReport(UICommand cmd)
        {
            // Always enabled. The check mark follows fullReport.
            cmd.Enabled = true;
            cmd.Checked = fullReport;
        }
        /// <summary>
        /// This method Compares the R
        /// </summary>
        /// <param name="cmd"></param>
        private void OnRConnect(UICommand cmd)
        {
            bool isCompareSuccess = false;
            bool bNoDifferenceFoundFlag = false;
            MessageBoxEx lgMessageBox;
            Button advancedOKButton;
            CompareResultNode results = new CompareResultNode("Compare Results", "ToolBox Config", "R Controller Config", CompareResult.Different, CompareLevel.Root);
            AutoReConfigComparisionInfo ReConfigComparisionInfo = new AutoReConfigComparisionInfo();
            channelType = 0;

            try
            {
                using (WaitCursor cursor = new WaitCursor(this))
                {
                    // The last two arguments are false and true here. OnViewOnlyDifference's
                    // single path passes the same values, and the full report passes true and
                    // true.
                    isCompareSuccess = ReConfigComparisionInfo.CompareAutoConfigWithSingleCtrl(results, Device, channelType, false, true);
                    if (isCompareSuccess == true)
                    {
                        if (results.Differences.Count == 0)
                        {
                            ReConfigComparisionInfo.AddNoDiffFoundMsgToComparisionResult(results);
                            bNoDifferenceFoundFlag = true;
                        }

                        pnlReport.Controls.Remove(m_UserControlCompareManifest);
                        IntializeCompareControl(0);

                        // The title is set before ShowCompareSingle, which copies it into
                        // m_sRightTitleR. From there it names the column on screen, in the CSV
                        // header and in the printed table.
                        ColumnHeader = "R Controller";
                        ShowCompareSingle(results.Differences, ColumnHeader);
                        if (ReConfigComparisionInfo.IsDeviceBuildRequired == true)
                        {
                            lgMessageBox = new MessageBoxEx();
                            lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffReportAsPerLastDeviceBuild;
                            lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                            advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                            advancedOKButton.NotifyDefault(true);
                            lgMessageBox.AcceptButton = advancedOKButton;
                            advancedOKButton.TabIndex = 0;
                            lgMessageBox.ControlBox = false;
                            lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                            lgMessageBox.ShowDialog(this);
                        }

                        // Switches to single-controller mode with R checked and Just Difference
                        // checked, which is the state the Full and Just Difference handlers later
                        // read.
                        bSingleOrMultiple = false;
                        rChecked = true;
                        sChecked = false;
                        tChecked = false;
                        allChecked = false;
                        onlyDifference = true;
                        fullReport = false;
                    }
                }
                #region Defect id :- 413283
                if (bNoDifferenceFoundFlag == true)
                {
                    lgMessageBox = new MessageBoxEx();
                    lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffNoDiffFoundMsg;
                    lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                    advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                    advancedOKButton.NotifyDefault(true);
                    lgMessageBox.AcceptButton = advancedOKButton;
                    advancedOKButton.TabIndex = 0;
                    lgMessageBox.ControlBox = false;
                    lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                    lgMessageBox.ShowDialog(this);
                }
                #endregion //Defect id :- 413283  
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, ReportComponentUIResources.AutoReconfigDiffReportTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// This method Updates the state of RConnect Command
        /// </summary>
        /// <param name="cmd"></param>
        private void OnUpdateRConnect(UICommand cmd)
        {
            // Always enabled, because every device has an R controller. The check mark follows
            // rChecked.
            cmd.Enabled = true;
            cmd.Checked = rChecked;
        }
        /// <summary>
        /// This method Compares the S
        /// </summary>
        /// <param name="cmd"></param>
        private void OnSConnect(UICommand cmd)
        {
            bool isCompareSuccess = false;
            bool bNoDifferenceFoundFlag = false;
            MessageBoxEx lgMessageBox;
            Button advancedOKButton;
            CompareResultNode results = new CompareResultNode("Compare Results", "ToolBox Config", "R Controller Config", CompareResult.Different, CompareLevel.Root);
            AutoReConfigComparisionInfo ReConfigComparisionInfo = new AutoReConfigComparisionInfo();
            channelType = 1;

            try
            {
                using (WaitCursor cursor = new WaitCursor(this))
                {
                    isCompareSuccess = ReConfigComparisionInfo.CompareAutoConfigWithSingleCtrl(results, Device, channelType, false, true);
                    if (isCompareSuccess == true)
                    {
                        if (results.Differences.Count == 0)
                        {
                            ReConfigComparisionInfo.AddNoDiffFoundMsgToComparisionResult(results);
                            bNoDifferenceFoundFlag = true;
                        }

                        pnlReport.Controls.Remove(m_UserControlCompareManifest);
                        IntializeCompareControl(0);

                        ColumnHeader = "S Controller";
                        ShowCompareSingle(results.Differences, ColumnHeader);
                        if (ReConfigComparisionInfo.IsDeviceBuildRequired == true)
                        {
                            lgMessageBox = new MessageBoxEx();
                            lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffReportAsPerLastDeviceBuild;
                            lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                            advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                            advancedOKButton.NotifyDefault(true);
                            lgMessageBox.AcceptButton = advancedOKButton;
                            advancedOKButton.TabIndex = 0;
                            lgMessageBox.ControlBox = false;
                            lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                            lgMessageBox.ShowDialog(this);
                        }

                        // Checks S and clears the other selection flags, then enters
                        // single-controller mode.
                        sChecked = true;
                        rChecked = false;
                        tChecked = false;
                        allChecked = false;
                        onlyDifference = true;
                        fullReport = false;
                        bSingleOrMultiple = false;
                    }
                }
                #region Defect id :- 413283
                if (bNoDifferenceFoundFlag == true)
                {
                    lgMessageBox = new MessageBoxEx();
                    lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffNoDiffFoundMsg;
                    lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                    advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                    advancedOKButton.NotifyDefault(true);
                    lgMessageBox.AcceptButton = advancedOKButton;
                    advancedOKButton.TabIndex = 0;
                    lgMessageBox.ControlBox = false;
                    lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                    lgMessageBox.ShowDialog(this);
                }
                #endregion //Defect id :- 413283  
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, ReportComponentUIResources.AutoReconfigDiffReportTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// This method Updates the state of SConnect Command
        /// </summary>
        /// <param name="cmd"></param>
        private void OnUpdateSConnect(UICommand cmd)
        {
            // S is enabled only for redundancy modes that include a secondary. The check mark
            // still follows sChecked whether or not the item is enabled.
            if ((Device.Redundancy == ControllerRedundancy.PrimarySecondary)||(Device.Redundancy == ControllerRedundancy.PrimarySecondaryTertiary))
            {
                cmd.Enabled = true;
            }
            else
            {
                cmd.Enabled = false;
            }
            cmd.Checked = sChecked;
        }
        /// <summary>
        /// This method Compares the T
        /// </summary>
        /// <param name="cmd"></param>
        private void OnTConnect(UICommand cmd)
        {
            bool isCompareSuccess = false;
            bool bNoDifferenceFoundFlag = false;
            MessageBoxEx lgMessageBox;
            Button advancedOKButton;
            CompareResultNode results = new CompareResultNode("Compare Results", "ToolBox Config", "R Controller Config", CompareResult.Different, CompareLevel.Root);
            AutoReConfigComparisionInfo ReConfigComparisionInfo = new AutoReConfigComparisionInfo();
            channelType = 2;

            try
            {
                using (WaitCursor cursor = new WaitCursor(this))
                {
                    isCompareSuccess = ReConfigComparisionInfo.CompareAutoConfigWithSingleCtrl(results, Device, channelType, false, true);
                    if (isCompareSuccess == true)
                    {
                        if (results.Differences.Count == 0)
                        {
                            ReConfigComparisionInfo.AddNoDiffFoundMsgToComparisionResult(results);
                            bNoDifferenceFoundFlag = true;
                        }

                        pnlReport.Controls.Remove(m_UserControlCompareManifest);
                        IntializeCompareControl(0);                       
                        ColumnHeader = "T Controller";
                        ShowCompareSingle(results.Differences, ColumnHeader);
                        if (ReConfigComparisionInfo.IsDeviceBuildRequired == true)
                        {
                            lgMessageBox = new MessageBoxEx();
                            lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffReportAsPerLastDeviceBuild;
                            lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                            advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                            advancedOKButton.NotifyDefault(true);
                            lgMessageBox.AcceptButton = advancedOKButton;
                            advancedOKButton.TabIndex = 0;
                            lgMessageBox.ControlBox = false;
                            lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                            lgMessageBox.ShowDialog(this);
                        }

                        // Checks T and clears the other selection flags, then enters
                        // single-controller mode.
                        bSingleOrMultiple = false;
                        tChecked = true;
                        sChecked = false;
                        rChecked = false;
                        allChecked = false;
                        onlyDifference = true;
                        fullReport = false;
                    }
                }
                #region Defect id :- 413283
                if (bNoDifferenceFoundFlag == true)
                {
                    lgMessageBox = new MessageBoxEx();
                    lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffNoDiffFoundMsg;
                    lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                    advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                    advancedOKButton.NotifyDefault(true);
                    lgMessageBox.AcceptButton = advancedOKButton;
                    advancedOKButton.TabIndex = 0;
                    lgMessageBox.ControlBox = false;
                    lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                    lgMessageBox.ShowDialog(this);
                }
                #endregion //Defect id :- 413283  
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, ReportComponentUIResources.AutoReconfigDiffReportTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// This method Updates the state of TConnect Command
        /// </summary>
        /// <param name="cmd"></param>
        private void OnUpdateTConnect(UICommand cmd)
        {
            // T is enabled only when the device has a tertiary.
            if (Device.Redundancy == ControllerRedundancy.PrimarySecondaryTertiary)
            {
                cmd.Enabled = true;
            }
            else
            {
                cmd.Enabled = false;
            }
            cmd.Checked = tChecked;
        }
        /// <summary>
        /// This method Compares the Only Difference Report.
        /// </summary>
        /// <param name="cmd"></param>
        private void OnViewOnlyDifference(UICommand cmd)
        {
            bool isCompareSuccess = false;
            bool bNoDifferenceFoundFlag = false;
            MessageBoxEx lgMessageBox;
            Button advancedOKButton;

            if (bSingleOrMultiple == true)
            {
                CompareResultNode results = new CompareResultNode("Compare Results", "ToolBox Config", "R Controller Config", CompareResult.Different, CompareLevel.Root);
                AutoReConfigComparisionInfo ReConfigComparisionInfo = new AutoReConfigComparisionInfo();
                try
                {
                    using (WaitCursor cursor = new WaitCursor(this))
                    {
                        isCompareSuccess = ReConfigComparisionInfo.CompareAutoReConfigInfo(results, Device, false, false);
                        if (isCompareSuccess == true)
                        {
                            if (results.Differences.Count == 0)
                            {
                                ReConfigComparisionInfo.AddNoDiffFoundMsgToComparisionResult(results);
                                bNoDifferenceFoundFlag = true;
                            }
                            pnlReport.Controls.Remove(m_UserControlCompareManifest);

                            // The layout value is derived again from the device, which keeps
                            // printing consistent with a freshly built control.
                            int redundancy = (int)Device.Redundancy - 1;
                            m_RedundancyForPrint = redundancy;
                            IntializeCompareControl(redundancy); 

                            ShowCompare(results.Differences);
                            if (ReConfigComparisionInfo.IsDeviceBuildRequired == true)
                            {
                                lgMessageBox = new MessageBoxEx();
                                lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffReportAsPerLastDeviceBuild;
                                lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                                advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                                advancedOKButton.NotifyDefault(true);
                                lgMessageBox.AcceptButton = advancedOKButton;
                                advancedOKButton.TabIndex = 0;
                                lgMessageBox.ControlBox = false;
                                lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                                lgMessageBox.ShowDialog(this); 
                            }
                           
                            bSingleOrMultiple = true;
                            onlyDifference = true;
                            fullReport = false;
                        }
                    }
                    #region Defect id :- 413283
                    if (bNoDifferenceFoundFlag == true)
                    {
                        lgMessageBox = new MessageBoxEx();
                        lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffNoDiffFoundMsg;
                        lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                        advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                        advancedOKButton.NotifyDefault(true);
                        lgMessageBox.AcceptButton = advancedOKButton;
                        advancedOKButton.TabIndex = 0;
                        lgMessageBox.ControlBox = false;
                        lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                        lgMessageBox.ShowDialog(this);
                    }
                    #endregion //Defect id :- 413283  
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, ReportComponentUIResources.AutoReconfigDiffReportTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                CompareResultNode results = new CompareResultNode("Compare Results", "ToolBox Config", "R Controller Config", CompareResult.Different, CompareLevel.Root);
                AutoReConfigComparisionInfo ReConfigComparisionInfo = new AutoReConfigComparisionInfo();
                try
                {
                    using (WaitCursor cursor = new WaitCursor(this))
                    {
                        // Uses the same arguments as the R, S and T handlers, so this reproduces
                        // their difference-only result for the saved controller.
                        isCompareSuccess = ReConfigComparisionInfo.CompareAutoConfigWithSingleCtrl(results, Device, channelType, false, true);
                        if (isCompareSuccess == true)
                        {
                            if (results.Differences.Count == 0)
                            {
                                ReConfigComparisionInfo.AddNoDiffFoundMsgToComparisionResult(results);
                                bNoDifferenceFoundFlag = true;
                            }
                            pnlReport.Controls.Remove(m_UserControlCompareManifest);
                            IntializeCompareControl(0);

                            ShowCompareSingle(results.Differences, ColumnHeader);
                            if (ReConfigComparisionInfo.IsDeviceBuildRequired == true)
                            {
                                lgMessageBox = new MessageBoxEx();
                                lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffReportAsPerLastDeviceBuild;
                                lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                                advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                                advancedOKButton.NotifyDefault(true);
                                lgMessageBox.AcceptButton = advancedOKButton;
                                advancedOKButton.TabIndex = 0;
                                lgMessageBox.ControlBox = false;
                                lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                                lgMessageBox.ShowDialog(this);
                            }

                            bSingleOrMultiple = false;
                            fullReport = false;
                            onlyDifference = true;
                        
                        }
                        else
                        {
                            // Only this path reports an unsuccessful comparison to the user. The
                            // early return skips the no-difference box and leaves the flags
                            // unchanged.
                            string errMsg = "Error while reading manifest files";
                            MessageBox.Show(errMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    #region Defect id :- 413283
                    if (bNoDifferenceFoundFlag == true)
                    {
                        lgMessageBox = new MessageBoxEx();
                        lgMessageBox.MessageText = ReportComponentUIResources.AutoReconfigDiffNoDiffFoundMsg;
                        lgMessageBox.Text = ReportComponentUIResources.AutoReconfigDiffReportTitle;
                        advancedOKButton = lgMessageBox.AddButton(GlobalResources.OK);
                        advancedOKButton.NotifyDefault(true);
                        lgMessageBox.AcceptButton = advancedOKButton;
                        advancedOKButton.TabIndex = 0;
                        lgMessageBox.ControlBox = false;
                        lgMessageBox.UserIcon = MessageBoxIcon.Asterisk;
                        lgMessageBox.ShowDialog(this);
                    }
                    #endregion //Defect id :- 413283  
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, ReportComponentUIResources.AutoReconfigDiffReportTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// This method Updates the state of Only Difference Command
        /// </summary>
        /// <param name="cmd"></param>
        protected void OnUpdateOnlyDifference(UICommand cmd)
        {
            // Always enabled. The check mark follows onlyDifference.
            cmd.Enabled = true;
            cmd.Checked = onlyDifference;
        }
		#endregion
				#region Print

		private void OnPrint(UICommand cmd)
		{
			// The Print command goes straight to the print dialog. There is no separate preview
			// step here.
			Print();
		}

        /// <summary>
        /// Sends the print job to the printer.
        /// </summary>
        private void Print()
        {
            // The dialog receives this window and the device. The printed content comes from this
            // window's PrePrint, which reads the tree as it is currently displayed.
            ComparePrintDialog dlg = new ComparePrintDialog(this, "");
			dlg.InitPrintout(Device, this);
            dlg.ShowDialog(this);
		}

        /// <summary>
        /// Recursively fills two dictionaries keyed by each tree node's FullPath: one holds the
        /// node's depth, the other its sub-item texts joined with '#'. For example, sub-items
        /// "Speed", "10" and "12" are stored as "Speed#10#12". When a FullPath repeats, the first
        /// node's data is kept. PrePrint uses this for every level below the top.
        /// </summary>
        private void GetChildNodeData(ArrayList childNodes, Dictionary<string, int> nodeNameDepth, Dictionary<string, string> nodeColumnData)
        {
            string strRowData = "";
            foreach (object treeNode in childNodes)
            {
                strRowData = "";
                // Entries that are not GTLTreeNode are skipped, together with anything beneath
                // them.
                if (treeNode is GTLTreeNode)
                {

                    if (!nodeNameDepth.ContainsKey(((GTLTreeNode)treeNode).FullPath))
                    {
                        nodeNameDepth.Add(((GTLTreeNode)treeNode).FullPath, ((GTLTreeNode)treeNode).GetNodeDepth());
                    }
                    foreach (GTLSubItem subItem in ((GTLTreeNode)treeNode).SubItems)
                    {
                        strRowData = strRowData + subItem.Text.Trim() + "#";
                    }
                    // Drops the '#' after the last sub-item, so splitting gives exactly one field
                    // per sub-item.
                    strRowData = strRowData.Remove(strRowData.LastIndexOf("#"));
                    strRowData = strRowData.Trim();
                    if (!nodeColumnData.ContainsKey(((GTLTreeNode)treeNode).FullPath))
                    {
                        nodeColumnData.Add(((GTLTreeNode)treeNode).FullPath, strRowData);
                    }

                    // Descends into each node's children, so the dictionaries end up holding the
                    // whole subtree.
                    ArrayList childNode = ((GTLTreeNode)treeNode).GetAllChildNodes();
                    if ((childNode != null) && (childNode.Count > 0))
                    {
                        GetChildNodeData(childNode, nodeNameDepth, nodeColumnData);
                    }
                }
            }
        }
        /// <summary>
        /// Method called by host application just before printing
        /// </summary>
        /// <param name="printManager"></param>
        public void PrePrint(IPrintManager printManager)
        {
            char delimiter = (char)195;
            string column = "";
            string separator = new string(delimiter, 1);
            Dictionary<string, int> nodeNameDepth = new Dictionary<string, int>();
            Dictionary<string, string> nodeColumnData = new Dictionary<string, string>();
            string strRowData = "";

            // Create standard title/header
            PrintHelperSectionTitle title = new PrintHelperSectionTitle(ReportComponentUIResources.AutoReconfigDiffReportTitle, "", "", true);
            title.PrePrint(printManager);
            // Create standard whitespace block
            PrintHelperWhitespace ws1 = new PrintHelperWhitespace(0.1f, false);
            ws1.PrePrint(printManager);

            // Create complex table and pass to it items from the list view
            PrintHelperComplexTable table;

            // In all-controllers mode the header names are fixed. A value of 0 gives three
            // columns, 1 gives four and 2 gives five. Single-controller mode uses the stored R
            // title as the third header.
            if (bSingleOrMultiple == true)
            {
                if (m_RedundancyForPrint == 0)  //No Redundancy  -  "1"
                {
                    column = "Item" + separator + "Tool" + separator + "R Controller";
                }
                else if (m_RedundancyForPrint == 1)  //Primary and Secondary  -  "2"
                {
                    column = "Item" + separator + "Tool" + separator + "R Controller" + separator + "S Controller";
                }
                else if (m_RedundancyForPrint == 2)  //Primary and Secondary and Tertiary  -  "3"
                {
                    column = "Item" + separator + "Tool" + separator + "R Controller" + separator + "S Controller" + separator + "T Controller";
                }
            }
            else
            {
                column = "Item" + separator + "Tool" + separator + m_sRightTitleR ;
            }
            // The table is created from the separator-joined header string.
            table = new PrintHelperComplexTable(column, false, true);
            float printScale = CalculateScale(printManager);
            // Top-level nodes are recorded here, and GetChildNodeData adds their descendants. Both
            // dictionaries share the FullPath keys, which GetSpaces relies on later.
            foreach (GTLTreeNode node in m_UserControlCompareManifest.GLTreeList.Nodes)
            {
                strRowData = "";
                if (!nodeNameDepth.ContainsKey(node.FullPath))
                {
                    nodeNameDepth.Add(node.FullPath, node.GetNodeDepth());
                }
                foreach (GTLSubItem subItem in node.SubItems)
                {
                    strRowData = strRowData + subItem.Text.Trim() + "#";
                }
                strRowData = strRowData.Remove(strRowData.LastIndexOf("#"));
                strRowData = strRowData.Trim();
                if (!nodeColumnData.ContainsKey(node.FullPath))
                {
                    nodeColumnData.Add(node.FullPath, strRowData);
                }
                ArrayList childNodes = node.GetAllChildNodes();
                if ((childNodes != null) && (childNodes.Count > 0))
                {
                    GetChildNodeData(childNodes, nodeNameDepth, nodeColumnData);
                }

            }
            // The usable width is the adjusted margin width minus four text margins. Each layout
            // gives a fraction of it to each column. With a width of 700, three columns get 140,
            // 175 and 105, which uses 0.6 of the width. Four columns use 0.775 and five columns
            // 0.955.
            float width = printManager.Settings.PaperSettings.AdjustedMargins.Width - printManager.Settings.TextMarginX * 4;
            if (bSingleOrMultiple == true)
            {
                if (m_RedundancyForPrint == 0)  
                {                      
                    float[] colWidths = { width * 0.2f, width * 0.25f, width * 0.15f };
                    table.Widths = colWidths;                       
                }
                else if (m_RedundancyForPrint == 1)  
                {                         
                    float[] colWidths = { width * 0.2f, width * 0.25f, width * 0.15f, width * 0.175f };
                    table.Widths = colWidths;                       
                }
                else if (m_RedundancyForPrint == 2)  
                {   
                    float[] colWidths = { width * 0.2f, width * 0.25f, width * 0.15f, width * 0.175f, width * 0.18f };
                    table.Widths = colWidths;                       
                }
            }
            else
            {
                float[] colWidths = { width * 0.2f, width * 0.25f, width * 0.15f };
                table.Widths = colWidths;    
            }
            string tempStrTool = null;
            string tempStrF = null;
            string tempStrS = null;
            string tempStrT = null;
            string[] rowData;
            // Each stored row is split back into its sub-item texts and prefixed with indentation
            // based on depth. Empty Tool and controller fields are printed as a single space. The
            // fields are then joined with the separator and added as one table row.
            foreach (var pair in nodeColumnData)
            {
                string tempStr = "";
                string spaces = "";
                rowData = pair.Value.Split('#');
                spaces = GetSpaces(pair.Key, nodeNameDepth);
                // The row is assumed to have at least Item, Tool and one controller field. Layouts
                // with four or five columns also read indices 3 and 4.
                if (string.IsNullOrEmpty(rowData[1]))
                {
                    tempStrTool = " ";
                }
                else
                {
                    tempStrTool = rowData[1];
                }
                if (string.IsNullOrEmpty(rowData[2]))
                {
                    tempStrF = " ";
                }
                else
                {
                    tempStrF = rowData[2];
                }
                if (bSingleOrMultiple == true)
                {
                    if (m_RedundancyForPrint == 1)  //Primary and Secondary  -  "2"
                    {
                        if (string.IsNullOrEmpty(rowData[3]))
                        {
                            tempStrS = " ";
                        }
                        else
                        {
                            tempStrS = rowData[3];
                        }
                        // The four-column row holds Item, Tool, R and S.
                        tempStr = spaces + rowData[0] + separator + tempStrTool + separator + tempStrF + separator + tempStrS;
                    }
                    else if (m_RedundancyForPrint == 2)  //Primary and Secondary  -  "3"
                    {
                        if (string.IsNullOrEmpty(rowData[3]))
                        {
                            tempStrS = " ";
                        }
                        else
                        {
                            tempStrS = rowData[3];
                        }
                        if (string.IsNullOrEmpty(rowData[4]))
                        {
                            tempStrT = " ";
                        }
                        else
                        {
                            tempStrT = rowData[4];
                        }
                        // The five-column row holds Item, Tool, R, S and T.
                        tempStr = spaces + rowData[0] + separator + tempStrTool + separator + tempStrF + separator + tempStrS + separator + tempStrT;
                    }
                    else
                    {
                        tempStr = spaces + rowData[0] + separator + tempStrTool + separator + tempStrF;
                    }
                }
                else
                {
                    // In single-controller mode every row has three columns: Item, Tool and the
                    // chosen controller.
                    if (!bSingleOrMultiple || m_RedundancyForPrint == 0)  //No Redundancy  -  "1"
                    {
                            tempStr = spaces + rowData[0] + separator + tempStrTool + separator + tempStrF;
                    }
                }
                table.AddRow(tempStr);
            }
            // Hands the finished table to the print manager after the title and whitespace blocks,
            // so it prints below them.
            table.PrePrint(printManager);
        }

        /// <summary>
        /// Turns a node's stored depth into two spaces per level: depth 0 gives no indent and depth
        /// 3 gives six spaces. The key always exists, because every node whose row is stored also
        /// has its depth stored under the same FullPath.
        /// </summary>
        private string GetSpaces(string firstColumn, Dictionary<string, int> nodeNameDepth)
        {
            string spaces = "";
            int nodeLevelCnt = nodeNameDepth[firstColumn];
            if (nodeLevelCnt == 0)
            {
                return "";
            }
            for (int spaceCount = 0; spaceCount < nodeLevelCnt; spaceCount++)
            {
                spaces = spaces + "  ";
            }
            return spaces;
        }
        /// <summary>
        /// Returns the table font size in points divided by 12 and then by the screen's horizontal
        /// DPI. A 9 pt font at 96 DPI gives 9 / 12 / 96 = 0.0078125. Any exception gives 1, and the
        /// graphics object is released in finally.
        /// </summary>
        private float CalculateScale(IPrintManager printManager)
        {
        Graphics gr = null;
            try
            {
                gr = this.CreateGraphics();
                float paramsScreenDpi = gr.DpiX;
                float tableFontSize = printManager.Settings.TableFont.SizeInPoints;
                float tableSizeCalcScale = 12;
                return tableFontSize / tableSizeCalcScale / paramsScreenDpi;
            }
            catch
            {
                return 1;
            }
            finally
            {
                gr.Dispose();
             }
        }
        #endregion
		#endregion	//command handlers 

		#region IView Members
		/// <summary>
		/// The parent document object
		/// </summary>
		[Browsable(false)]
		public IDocument Document
		{
			// Returns the document this view is attached to, or null when it has none.
			get
			{
				return m_Document;
			}
			set
			{
				// Assigning a document also registers this view with it. The Contains check stops
				// the view from being added twice.
				m_Document = value;
				if (m_Document != null)
					if(!m_Document.Views.Contains(this))
						m_Document.AddView(this);
			}
		}

		/// <summary>
		/// Close the view
		/// </summary>
		public new bool Close()
		{
			// Detaches from the document first, so the document no longer lists a disposed view.
			// The form is then closed and disposed, and the method always reports success.
			if ((m_Document != null) && (m_Document.Views != null) &&
				m_Document.Views.Contains(this))
				m_Document.RemoveView(this);

			base.Close();
			this.Dispose();

			return true;
		}

		/// <summary>
		/// Called when view is to be updated
		/// </summary>
		public virtual void OnUpdate(object sender, object hint, Enum flags)
		{
		}

		#endregion	//IView Members

		#region Protected Methods

		/// <summary>
		/// Closing the window through the frame also detaches it from the document. The Contains
		/// check prevents a second removal when Close already did it.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if ((m_Document != null) && m_Document.Views.Contains(this))
				m_Document.RemoveView(this);
			base.OnClosing(e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is true, the designer components and the command router are released
			// before the base form cleans up.
			if( disposing )
			{
				if (components != null)
					components.Dispose();
				UninitializeRouting();
			}
			base.Dispose( disposing );
		}

		#endregion	//Protected Methods

		#region Windows Form Designer generated code

		// Note: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent. SetCmdTag attaches command names to menu and toolbar
        /// items there, and InitializeRouting later binds those names to handlers.
        /// </summary>
        private CommandRouter m_CommandRouter;
		private System.Windows.Forms.Panel pnlReport;
        private ToolTip toolTipx;
        private Splitter splToolbarReport;
        private Panel pnlToolbar;
        private ToolBar ReportToolbar;
        private System.Windows.Forms.ImageList ToolbarImages;
        private System.Windows.Forms.ToolBarButton tbPrint;
        private System.Windows.Forms.MenuItem mnPrint;
        private System.Windows.Forms.MenuItem menuItemSpliter;
        private System.Windows.Forms.MenuItem mnFileClose;
        private System.Windows.Forms.MainMenu mainMenuHolder;
        private System.Windows.Forms.MenuItem mnFile;
        private System.Windows.Forms.MenuItem mnView;
        private System.Windows.Forms.MenuItem mnReport;
        private System.Windows.Forms.MenuItem mnAllCompare;
        private System.Windows.Forms.MenuItem mnRAcfg;
        private System.Windows.Forms.MenuItem mnSAcfg;
        private System.Windows.Forms.MenuItem mnTAcfg;
        private System.Windows.Forms.MenuItem mnCompareTo;
        private System.Windows.Forms.MenuItem mnFullReport;
        private System.Windows.Forms.MenuItem mnOnlyDiff;
        private System.Windows.Forms.MenuItem mnCollapse;
        private System.Windows.Forms.MenuItem mnExpand;
        private System.Windows.Forms.MenuItem mnExportTOCsv;
        private MenuItem menuItem2;

		/// <summary>
		/// Builds the menus and toolbar: File holds Export to CSV, Print and Close, and View holds
		/// Report (Full, Just Difference), Compare with (All, R, S, T), Collapsed and Expanded.
		/// Each actionable item gets a command tag through SetCmdTag that matches a name in
		/// InitializeRouting. Separators and submenu holders get an empty tag. The report panel
		/// fills the area below the toolbar panel and splitter, and IntializeCompareControl docks
		/// the tree into it.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoConfigDiffReportFrameWnd));
            this.ReportToolbar = new System.Windows.Forms.ToolBar();
            this.tbPrint = new System.Windows.Forms.ToolBarButton();
            this.ToolbarImages = new System.Windows.Forms.ImageList(this.components);
            this.mnPrint = new System.Windows.Forms.MenuItem();
            this.menuItemSpliter = new System.Windows.Forms.MenuItem();
            this.mnFileClose = new System.Windows.Forms.MenuItem();
            this.mnFile = new System.Windows.Forms.MenuItem();
            this.mnExportTOCsv = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnView = new System.Windows.Forms.MenuItem();
            this.mnReport = new System.Windows.Forms.MenuItem();
            this.mnFullReport = new System.Windows.Forms.MenuItem();
            this.mnOnlyDiff = new System.Windows.Forms.MenuItem();
            this.mnCompareTo = new System.Windows.Forms.MenuItem();
            this.mnAllCompare = new System.Windows.Forms.MenuItem();
            this.mnRAcfg = new System.Windows.Forms.MenuItem();
            this.mnSAcfg = new System.Windows.Forms.MenuItem();
            this.mnTAcfg = new System.Windows.Forms.MenuItem();
            this.mnCollapse = new System.Windows.Forms.MenuItem();
            this.mnExpand = new System.Windows.Forms.MenuItem();
            this.pnlReport = new System.Windows.Forms.Panel();
            this.toolTipx = new System.Windows.Forms.ToolTip(this.components);
            this.splToolbarReport = new System.Windows.Forms.Splitter();
            this.pnlToolbar = new System.Windows.Forms.Panel();
            this.mainMenuHolder = new System.Windows.Forms.MainMenu(this.components);
            this.m_CommandRouter = new QuataTro.DocumentView.CommandRouter();
            this.pnlToolbar.SuspendLayout();
            this.SuspendLayout();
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
            this.ReportToolbar.Size = new System.Drawing.Size(819, 28);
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
            // mnFileClose
            // 
            this.m_CommandRouter.SetCmdTag(this.mnFileClose, "Close");
            this.mnFileClose.Index = 4;
            this.mnFileClose.Text = "&Close";
            // 
            // mnFile
            // 
            this.m_CommandRouter.SetCmdTag(this.mnFile, "");
            this.mnFile.Index = 0;
            this.mnFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnExportTOCsv,
            this.menuItem2,
            this.mnPrint,
            this.menuItemSpliter,
            this.mnFileClose});
            this.mnFile.Text = "&File";
            // 
            // mnExportTOCsv
            // 
            this.m_CommandRouter.SetCmdTag(this.mnExportTOCsv, "ExportTOCsv");
            this.mnExportTOCsv.Index = 0;
            this.mnExportTOCsv.Text = "&Export to CSV";
            // 
            // menuItem2
            // 
            this.m_CommandRouter.SetCmdTag(this.menuItem2, "");
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "-";
            // 
            // mnView
            // 
            this.m_CommandRouter.SetCmdTag(this.mnView, "");
            this.mnView.Index = 1;
            this.mnView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnReport,
            this.mnCompareTo,
            this.mnCollapse,
            this.mnExpand});
            this.mnView.Text = "&View";
            // 
            // mnReport
            // 
            this.m_CommandRouter.SetCmdTag(this.mnReport, "ConnectTo");
            this.mnReport.Index = 0;
            this.mnReport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnFullReport,
            this.mnOnlyDiff});
            this.mnReport.Text = "&Report";
            // 
            // mnFullReport
            // 
            this.m_CommandRouter.SetCmdTag(this.mnFullReport, "FullReport");
            this.mnFullReport.Index = 0;
            this.mnFullReport.Text = "&Full";
            // 
            // mnOnlyDiff
            // 
            this.m_CommandRouter.SetCmdTag(this.mnOnlyDiff, "OnlyDifference");
            this.mnOnlyDiff.Index = 1;
            this.mnOnlyDiff.Text = "Just &Difference";
            // 
            // mnCompareTo
            // 
            this.m_CommandRouter.SetCmdTag(this.mnCompareTo, "");
            this.mnCompareTo.Index = 1;
            this.mnCompareTo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnAllCompare,
            this.mnRAcfg,
            this.mnSAcfg,
            this.mnTAcfg});
            this.mnCompareTo.Text = "C&ompare with";
            // 
            // mnAllCompare
            // 
            this.m_CommandRouter.SetCmdTag(this.mnAllCompare, "AllConnect");
            this.mnAllCompare.Index = 0;
            this.mnAllCompare.Text = "&All";
            // 
            // mnRAcfg
            // 
            this.m_CommandRouter.SetCmdTag(this.mnRAcfg, "RConnect");
            this.mnRAcfg.Index = 1;
            this.mnRAcfg.Text = "&R-ACFG";
            // 
            // mnSAcfg
            // 
            this.m_CommandRouter.SetCmdTag(this.mnSAcfg, "SConnect");
            this.mnSAcfg.Index = 2;
            this.mnSAcfg.Text = "&S-ACFG";
            // 
            // mnTAcfg
            // 
            this.m_CommandRouter.SetCmdTag(this.mnTAcfg, "TConnect");
            this.mnTAcfg.Index = 3;
            this.mnTAcfg.Text = "&T-ACFG";
            // 
            // mnCollapse
            // 
            this.m_CommandRouter.SetCmdTag(this.mnCollapse, "Collapse");
            this.mnCollapse.Index = 2;
            this.mnCollapse.Text = "&Collapsed";
            // 
            // mnExpand
            // 
            this.m_CommandRouter.SetCmdTag(this.mnExpand, "Expand");
            this.mnExpand.Index = 3;
            this.mnExpand.Text = "&Expanded";
            // 
            // pnlReport
            // 
            this.pnlReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlReport.Location = new System.Drawing.Point(0, 28);
            this.pnlReport.Name = "pnlReport";
            this.pnlReport.Size = new System.Drawing.Size(819, 425);
            this.pnlReport.TabIndex = 5;
            // 
            // splToolbarReport
            // 
            this.splToolbarReport.Dock = System.Windows.Forms.DockStyle.Top;
            this.splToolbarReport.Enabled = false;
            this.splToolbarReport.Location = new System.Drawing.Point(0, 26);
            this.splToolbarReport.Name = "splToolbarReport";
            this.splToolbarReport.Size = new System.Drawing.Size(819, 2);
            this.splToolbarReport.TabIndex = 4;
            this.splToolbarReport.TabStop = false;
            // 
            // pnlToolbar
            // 
            this.pnlToolbar.Controls.Add(this.ReportToolbar);
            this.pnlToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlToolbar.Location = new System.Drawing.Point(0, 0);
            this.pnlToolbar.Name = "pnlToolbar";
            this.pnlToolbar.Size = new System.Drawing.Size(819, 26);
            this.pnlToolbar.TabIndex = 3;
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
            // AutoConfigDiffReportFrameWnd
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(819, 453);
            this.Controls.Add(this.pnlReport);
            this.Controls.Add(this.splToolbarReport);
            this.Controls.Add(this.pnlToolbar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenuHolder;
            this.Name = "AutoConfigDiffReportFrameWnd";
            this.pnlToolbar.ResumeLayout(false);
            this.pnlToolbar.PerformLayout();
            this.ResumeLayout(false);

        }

		#endregion
	}
}
