/*
 * Shows a Report in a data grid and turns grid events into report actions. XReport and Frame must
 * be set before BindReport runs. BindReport binds the report's table and table style, inserts a
 * placeholder row for an empty report and sizes columns through AdjustColumns. Cell painting
 * records each cell's visible text width, and GetToolTip compares it with a measured string width
 * to show the full text when it is cut off. A click ends any find selection and redraws the yellow
 * cell outline, while a double-click works out a Locator for the row and asks the controlling
 * component frame to navigate to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using QuataTro.Automation;
using QuataTro.Util;

namespace QuataTro.UI.Reports
{
    public class ReportViewerControl : UserControl
    {
        /// <summary>
        /// Extra width added to a locatable column's measured text, in pixels before scaling; other
        /// columns get 30.
        /// </summary>
        private const float m_rColOffset = 35;
        /// <summary>
        /// Layout width passed to MeasureString, so longer text is measured as wrapped at this
        /// width.
        /// </summary>
        private const float m_rMaxColumnWidth = 1024;

        private RDataGrid m_RVDataGrid;

        private System.ComponentModel.Container components = null;

        private ReportFrameWnd m_ReportFrameWnd;
        private Report m_Report;

        /// <summary>
        /// Creates its own grid before InitializeComponent, which configures and subscribes to
        /// whichever grid m_RVDataGrid holds.
        /// </summary>
        public ReportViewerControl(ReportFrameWnd reportFrameWnd)
        {
            m_RVDataGrid = new RDataGrid();
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Use InitializeComponent to add any constructor code after InitializeComponent call
            m_ReportFrameWnd = reportFrameWnd;
            m_RVDataGrid.GetToolTip = new RDataGrid.delegateGetToolTip(GetToolTip);
        }

        /// <summary>
        /// Uses a caller-supplied grid. InitializeComponent then overwrites its layout and
        /// appearance settings and subscribes the click and current-cell handlers.
        /// </summary>
        public ReportViewerControl(ReportFrameWnd reportFrameWnd, RDataGrid dataGrid)
        {
            m_RVDataGrid = dataGrid;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Use InitializeComponent to add any constructor code after InitializeComponent call
            m_ReportFrameWnd = reportFrameWnd;
            m_RVDataGrid.GetToolTip = new RDataGrid.delegateGetToolTip(GetToolTip);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Disposes the context menu through the shared helper and drops the report and
                // frame references.
                QuataTro.Util.MenuItemEx.DisposeMenu(ContextMenu);

                m_ReportFrameWnd = null;
                m_Report = null;

                // Removes the three handlers InitializeComponent attached. While subscribed, the
                // grid's events keep a reference to this control, which matters when the grid came
                // from the caller.
                m_RVDataGrid.DoubleClick -= new EventHandler(RVDataGrid_DoubleClick);
                m_RVDataGrid.Click -= new EventHandler(RVDataGrid_Click);
                m_RVDataGrid.CurrentCellChanged -= new EventHandler(RVDataGrid_CurrentCellChanged);
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.m_RVDataGrid)).BeginInit();
            this.SuspendLayout();

            this.m_RVDataGrid.AllowDrop = true;
            this.m_RVDataGrid.AlternatingBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_RVDataGrid.CaptionVisible = false;
            this.m_RVDataGrid.DataMember = "";
            this.m_RVDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RVDataGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_RVDataGrid.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_RVDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.m_RVDataGrid.Location = new System.Drawing.Point(0, 0);
            this.m_RVDataGrid.Name = "m_RVDataGrid";
            this.m_RVDataGrid.PreferredRowHeight = 8;
            this.m_RVDataGrid.ReadOnly = true;
            this.m_RVDataGrid.RowHeadersVisible = false;
            this.m_RVDataGrid.RowHeaderWidth = 24;
            this.m_RVDataGrid.SelectionBackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.m_RVDataGrid.SelectionForeColor = System.Drawing.Color.Black;
            this.m_RVDataGrid.Size = new System.Drawing.Size(100, 100);
            this.m_RVDataGrid.TabIndex = 0;
            this.m_RVDataGrid.DoubleClick += new System.EventHandler(this.RVDataGrid_DoubleClick);
            this.m_RVDataGrid.Click += new System.EventHandler(this.RVDataGrid_Click);
            this.m_RVDataGrid.CurrentCellChanged += new System.EventHandler(this.RVDataGrid_CurrentCellChanged);

            this.Controls.Add(this.m_RVDataGrid);
            this.Name = "ReportViewerControl";
            this.Size = new System.Drawing.Size(100, 100);
            ((System.ComponentModel.ISupportInitialize)(this.m_RVDataGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Header hits show the column's description. Cell hits measure the text wrapped at
        /// MaxColumnWidth times the zoom, pad it by 25 for locatable columns or 5 otherwise, and
        /// compare the result with the width Paint last recorded. For example, text measuring 120
        /// in a locatable column gives 145; a recorded width of 100 is not larger, so the tooltip
        /// shows the text. Below 90% zoom the text is shown regardless, and any other hit type gets
        /// an empty string.
        /// </summary>
        private string GetToolTip(int irow, int icol, DataGrid.HitTestType htype)
        {
            if (htype == DataGrid.HitTestType.ColumnHeader)
            {
                return XReport.ViewColumnProperties(icol).Description;                
            }
            if (htype == DataGrid.HitTestType.Cell)
            {
                int iStringWidth;

                if (XReport.ViewColumnProperties(icol).Locatable)
                {
                    // icol is a view column; IncludedColumnNumber maps it to the data column index
                    // used for the row data and for RowProperties.
                    iStringWidth = GetColumnStringWidth((string)XReport.ReportDefaultView[irow][XReport.IncludedColumnNumber(icol)], (int)(MaxColumnWidth * Frame.ZoomFactor), 0) + 25;
                }
                else
                {
                    iStringWidth = GetColumnStringWidth((string)XReport.ReportDefaultView[irow][XReport.IncludedColumnNumber(icol)], (int)(MaxColumnWidth * Frame.ZoomFactor), 0) + 5;
                }
                // This is the width Paint stored through SetTextBoundWidth, that is, the column
                // width minus any drawn image.
                int iCellWidth = XReport.ViewRowProperties(irow).GetTextBoundWidth(XReport.IncludedColumnNumber(icol));
                if (iCellWidth <= iStringWidth || Frame.ZoomFactor < .9f)
                {
                    return (string)XReport.ReportDefaultView[irow][XReport.IncludedColumnNumber(icol)];
                }
                else
                {
                    return "";
                }
            }
            return "";
        }

        /// <summary>
        /// Measures text with typographic formatting and no trimming, wrapping at iMaxColumnWidth,
        /// and adds iImgOffset. For example, text 180 pixels wide with a 35 offset returns 215;
        /// text longer than the limit is measured at its wrapped width.
        /// </summary>
        private int GetColumnStringWidth(string sTestString, int iMaxColumnWidth, int iImgOffset)
        {
            using (Graphics g = Graphics.FromHwnd(this.m_RVDataGrid.Handle))
            using (StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic))
            {
                stringFormat.Trimming = StringTrimming.None;
                return (int)g.MeasureString(sTestString, this.m_RVDataGrid.Font, iMaxColumnWidth, stringFormat).Width + iImgOffset;
            }
        }

        /// <summary>
        /// Sizes columns at a scale of 1.
        /// </summary>
        public void AdjustColumns(float rMaxColumnWidth)
        {
            AdjustColumns(rMaxColumnWidth, 1.0f);
        }

        /// <summary>
        /// Sets each view column's width to the widest of its heading and its cell values, each
        /// measured with the column's padding and wrapped at rMaxColumnWidth times rScaleFactor.
        /// Afterwards, the last visible column is stretched to fill any space left in the grid.
        /// </summary>
        public void AdjustColumns(float rMaxColumnWidth, float rScaleFactor)
        {
            int iRunningColTotal = 0;
            for (int iCol = 0; iCol < this.XReport.ViewColumnCount; iCol++)
            {
                if (XReport.ViewColumnProperties(iCol) == null)
                {
                    // Columns from the first one without properties onward keep their current
                    // widths and are not counted in the total.
                    break;
                }
                float rImgOffset = 0;
                if (XReport.ViewColumnProperties(iCol).Locatable)
                {
                    rImgOffset = m_rColOffset;
                }
                else
                {
                    // Non-locatable columns get 30 pixels of padding instead of m_rColOffset's 35.
                    // Both are scaled by rScaleFactor and truncated; for example, 35 at a scale of
                    // 1.5 adds 52.
                    rImgOffset = 30;
                }
                int iCalcWidth = 0;
                // Hidden columns are given width 0.
                if (!XReport.ViewColumnProperties(iCol).Hidden)
                {
                    iCalcWidth = GetColumnStringWidth(XReport.ViewColumnProperties(iCol).Heading, (int)(rMaxColumnWidth * rScaleFactor), (int)(rImgOffset * rScaleFactor));

                    int iMatchWidth = 0;
                    int iLastImgOffset = 0;
                    string sValue = "";
                    string sLastValue = "";
                    for (int iRow = 0; iRow < XReport.ReportDefaultView.Count; iRow++)
                    {
                        float rCurrImgOffset = 0;
                        sValue = XReport.ReportDefaultView[iRow][XReport.IncludedColumnNumber(iCol)].ToString();

                        // A cell showing an image adds 16 pixels to that row's measured width.
                        rCurrImgOffset = XReport.ViewRowProperties(iRow).GetImgIndex(XReport.IncludedColumnNumber(iCol)) == -1 ? 0 : 16;

                        // Re-measures only when the value or image offset differs from the
                        // previous row, so a run of identical consecutive values is measured once.
                        // Identical values separated by other rows are measured again.
                        if (sValue != sLastValue || (int)rCurrImgOffset != iLastImgOffset)
                        {
                            sLastValue = sValue;
                            iLastImgOffset = (int)rCurrImgOffset;
                            iMatchWidth = GetColumnStringWidth(sValue, (int)(rMaxColumnWidth * rScaleFactor), (int)((rCurrImgOffset + rImgOffset) * rScaleFactor));
                            if (iMatchWidth > iCalcWidth)
                            {
                                iCalcWidth = iMatchWidth;
                            }
                        }
                    }
                }
                XReport.ViewColumnProperties(iCol).ColumnStyle.Width = iCalcWidth;
                iRunningColTotal += iCalcWidth;
            }

            // Leftover grid width goes to the last visible column, minus the scrollbar width plus
            // 4 when the vertical scrollbar shows, or minus 4 otherwise. For example, an 800-pixel
            // grid with 600 pixels of columns and a 17-pixel scrollbar adds 179 to that column.
            if (this.XReport.ViewColumnCount > 0 && iRunningColTotal < m_RVDataGrid.Width)
            {
                for (int iCol = this.XReport.ViewColumnCount - 1; iCol >= 0; iCol--)
                {
                    if (!this.XReport.ViewColumnProperties(iCol).Hidden)
                    {
                        this.XReport.ViewColumnProperties(iCol).ColumnStyle.Width += ((m_RVDataGrid.Width - iRunningColTotal) - ((m_RVDataGrid.VertScrollBarVisible) ? m_RVDataGrid.VertScrollWidth + 4 : 4));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the column holding the row's location: the first locatable view column if there is
        /// one. Otherwise it takes the first column whose cell text contains both SYSTEM: and
        /// DEVICE: in any case and whose heading contains LOCATOR, NAME or LOCATION. It returns -1
        /// for a negative row or when nothing matches.
        /// </summary>
        protected int LocationColumn(int iRowNum)
        {
            if (iRowNum >= 0)
            {
                for (int i = 0; i < XReport.ViewColumnCount; i++)
                {
                    if (XReport.ViewColumnProperties(i).Locatable)
                    {
                        return i;
                    }
                }

                for (int i = 0; i < XReport.ViewColumnCount; i++)
                {
                    if (((string)m_RVDataGrid[iRowNum, i]).ToUpper().IndexOf("SYSTEM:") != -1 && ((string)m_RVDataGrid[iRowNum, i]).ToUpper().IndexOf("DEVICE:") != -1)
                    {
                        if (XReport.ViewColumnProperties(i).Heading.ToUpper().IndexOf("LOCATOR") != -1 || XReport.ViewColumnProperties(i).Heading.ToUpper().IndexOf("NAME") != -1 || XReport.ViewColumnProperties(i).Heading.ToUpper().IndexOf("LOCATION") != -1)
                        {
                            return i;
                        }
                    }
                }
            }
            return -1;
        }

        public RDataGrid GetDataGrid
        {
            get
            {
                return m_RVDataGrid;
            }
        }

        /// <summary>
        /// MeasureString's layout limit as a whole number, 1024.
        /// </summary>
        public int MaxColumnWidth
        {
            get
            {
                return (int)m_rMaxColumnWidth;
            }
        }

        public ReportFrameWnd Frame
        {
            get
            {
                return m_ReportFrameWnd;
            }
            set
            {
                m_ReportFrameWnd = value;
            }
        }

        public Report XReport
        {
            get
            {
                return m_Report;
            }
            set
            {
                m_Report = value;
            }
        }

        public Font GridFont
        {
            get
            {
                return m_RVDataGrid.Font;
            }
            set
            {
                // The current header font is captured before it is replaced, and disposed once the
                // new bold font is in place on the grid and both table styles.
                Font oldFont = m_RVDataGrid.HeaderFont;
                this.m_RVDataGrid.Font = value;
                // The header uses the same font with bold added; for example, an italic body font
                // gives a bold italic header.
                Font newFont = new Font(value, value.Style | FontStyle.Bold);
                m_RVDataGrid.HeaderFont = newFont;
                if (XReport != null)
                {
                    XReport.ReportDataTableStyle.HeaderFont = newFont;
                }
                // In order to set the header font, need to access the Tablestyle in the Table styles collection. Does not appear that these are linked.
                if(m_RVDataGrid.TableStyles.Contains("ReportViewerDataTable"))
                {
                    m_RVDataGrid.TableStyles["ReportViewerDataTable"].HeaderFont = newFont;
                }
                oldFont.Dispose();
                if (Frame != null)
                {
                    // Zoom is reset to 100 before the widths are recomputed at scale 1 for the new
                    // font.
                    Frame.ZoomValue = 100;
                }
                AdjustColumns(MaxColumnWidth);
                this.m_RVDataGrid.Refresh();
            }
        }

        public virtual void BindReport()
        {
            BindReport(true);
        }

        /// <summary>
        /// Rebinds the report to the grid. With bAdjustments the columns are re-sized; without it
        /// no sizing is done and the previous horizontal scroll position is restored.
        /// </summary>
        public void BindReport(bool bAdjustments)
        {
            Frame.UpdateScreen();
            // Read before the table styles are cleared and the data rebound, so it can be restored
            // when no sizing is done.
            int iCurrentHorizScrollPos = this.m_RVDataGrid.HorizScrollPos;

            // In order to set the header font, need to access the Tablestyle in the Table styles collection. Does not appear that these are linked.
            if (m_RVDataGrid.TableStyles.Contains("ReportViewerDataTable"))
            {
                // Carries the header font from the style about to be cleared into the report's
                // style, so a font chosen through GridFont survives rebinding.
                XReport.ReportDataTableStyle.HeaderFont = m_RVDataGrid.TableStyles["ReportViewerDataTable"].HeaderFont;
}

            this.m_RVDataGrid.TableStyles.Clear();

            using (WaitCursor wc = new WaitCursor(Frame)) 
            {
                // An empty report with more than one column gets a blank row whose cell at
                // IncludedColumnNumber(1) holds the no-entries message. A report with a single
                // column gets no placeholder.
                if (this.XReport.RowCount == 0 && this.XReport.ColumnCount > 1)
                {
                    string [] saDummyRow = new string[XReport.ColumnCount];
                    this.XReport.AddRow(saDummyRow);
                    this.XReport.ReportDataTable.Rows[0][XReport.IncludedColumnNumber(1)] = ReportComponentUIResources.NoEntries;
                }

                // The table style is added before binding so the grid uses the report's column
                // styles for the new data source.
                this.m_RVDataGrid.TableStyles.Add(this.XReport.ReportDataTableStyle);
                this.m_RVDataGrid.SetDataBinding(this.XReport.ReportDataTable, "");

                if (bAdjustments)
                {
                    this.AdjustColumns(m_rMaxColumnWidth); 
                }
                else
                {
                    this.m_RVDataGrid.ScrollToHorizPos(iCurrentHorizScrollPos);
                }
                // Selects the first row, which for an empty report is the placeholder row.
                if (((DataTable)this.m_RVDataGrid.DataSource).Rows.Count > 0)
                {
                    this.m_RVDataGrid.RowSelect(0);
                }

                // Need to reset frame statusbar again after binding report.
                Frame.UpdateStatusBar();
            }

            // Added to bring CAte to the front.  Clear/P&Id bug.  (Exception thrown when header clicked twice.)
            this.Frame.BringToFront();
        }
        
        /// <summary>
        /// Highlights the current cell's row, outlines the cell in yellow and refreshes the status
        /// bar; RVDataGrid_Click also calls it directly.
        /// </summary>
        protected virtual void RVDataGrid_CurrentCellChanged(object sender, System.EventArgs e)
        {
            // Added to mimic "ClearMark" and "MarkTreeNode" of EDTree.cs
            this.m_RVDataGrid.RowSelect(m_RVDataGrid.CurrentCell.RowNumber);
            // Forces the row highlight to paint now, so the yellow outline drawn next is not
            // painted over by that pending repaint.
            m_RVDataGrid.Update();

            Rectangle rcSelectedCell = m_RVDataGrid.GetCellBounds(m_RVDataGrid.CurrentCell.RowNumber,m_RVDataGrid.CurrentCell.ColumnNumber);
            // Shrinks the cell rectangle by one pixel on each side so the 2-pixel yellow outline
            // sits inside the cell.
            rcSelectedCell.Inflate (-1,-1);
            this.m_RVDataGrid.DrawRectangle(rcSelectedCell.X, rcSelectedCell.Y, rcSelectedCell.Width, rcSelectedCell.Height, Color.Yellow,2);

            Frame.UpdateStatusBar();
        }

        /// <summary>
        /// On a double-clicked cell, highlights the row, finds a Locator for it and asks the
        /// controlling ComponentFrameWnd to navigate there, bringing that frame forward on success.
        /// The Locator comes from the location column's text, or from RowProperties.Locator when no
        /// location column exists. If both yield nothing, it comes from a Path, Locator or Location
        /// column of the selected DataRow, checked in that order. Any other controller form, an
        /// out-of-range row or a missing Locator ends the handler without a message.
        /// </summary>
        protected virtual void RVDataGrid_DoubleClick(object sender, System.EventArgs e)
        {
            Point oMousePoint = m_RVDataGrid.PointToClient(Cursor.Position);
            DataGrid.HitTestInfo hti = m_RVDataGrid.HitTest(oMousePoint);

            if (hti.Type == DataGrid.HitTestType.Cell)
            {
                // Select (hilite) the dbl-clicked row (same as RVDataGrid_Click())
                m_RVDataGrid.RowSelect(m_RVDataGrid.CurrentCell.RowNumber);

                // If we're looking at a Report in CatalogAttributesExplorer, there's no need for the:
                // EquipActiveX.StartEquipAttrAccess and
                // locator.AttachEntity parts of the following flow of this event.
                QuataTro.UI.Sys.ComponentFrameWnd oComponentFrameWnd = XReport.ControllerForm as QuataTro.UI.Sys.ComponentFrameWnd;
                if (oComponentFrameWnd == null)
                {
                    return;
                }

                // Check for out-of-bounds pointers
                if (hti.Row < 0 || hti.Row >= XReport.ReportDefaultView.Count)
                {
    return;
                }

                int iLocationColumn = LocationColumn(hti.Row);
                Locator oReportLocator = null;
                if (iLocationColumn < 0 || iLocationColumn >= XReport.ViewColumnCount)
                {
                    // Reports without a location column can carry the Locator on the row's
                    // properties instead.
                    RowProperties oReportRowPropGrid = XReport.RowProperties(hti.Row);                    
                    if (oReportRowPropGrid != null && oReportRowPropGrid.Locator != null)
                    {
                        oReportLocator = oReportRowPropGrid.Locator;
                    }
                }
                else
                {
                    String sLocator = (string)m_RVDataGrid[hti.Row, iLocationColumn];

                    if (!String.IsNullOrEmpty(sLocator))
                    {
                        // The cell text is parsed as the Locator; empty text leaves oReportLocator
                        // null, so the data-row fallback below runs.
                        oReportLocator = new Locator(sLocator);
                    }
                }

                if (oReportLocator == null)
                {
                    // The fallback reads the underlying DataRow rather than the grid's columns, so
                    // table columns outside the view can still supply the Locator.
                    DataRow oDataRow = GetSelectedRowObject(m_RVDataGrid);
                    if (oDataRow == null)
                    {
                        return;
                    }
                    String sLocator = null;

                    // Report Locators should always be properly stored in the ReportData table.
                    if (oDataRow.Table.Columns.Contains("Path"))
                    {
                        sLocator = oDataRow["Path"] as String;
                    }
                    else if (oDataRow.Table.Columns.Contains("Locator"))
                    {
                        sLocator = oDataRow["Locator"] as String;
                    }
                    else if (oDataRow.Table.Columns.Contains("Location"))
                    {
                        sLocator = oDataRow["Location"] as String;
                    }

                    if (!String.IsNullOrEmpty(sLocator))
                    {
                        oReportLocator = new Locator(sLocator);
                    }
                }

                try
                {
                    if (oReportLocator == null)
                    {
                        return;
                    }

                    // get the currently active component/tree by sending it the locator
                    if (!oComponentFrameWnd.NavigateToPhase2(oReportLocator, 1))
                    {
                        return;
                    }

                    oComponentFrameWnd.BringToFront();
                }
                catch (Exception ex)
                {
                    // Navigation failures are shown to the user against the report frame instead
                    // of escaping the event handler.
                    QuataTro.Util.ExceptionMessageBox.Show(Frame, ex, ReportComponentUIResources.NavigationErrorMsg);
                }
            }
        }

        /// <summary>Get the selected row object from the supplied DataGrid.</summary>
        private DataRow GetSelectedRowObject(DataGrid dg)
        {
            // Reads rows through the grid's CurrencyManager view so row indexes follow the grid's
            // displayed order. The first selected row is returned, and null means no row is
            // selected.
            CurrencyManager cm = (CurrencyManager)this.BindingContext[dg.DataSource, dg.DataMember];
            DataView oDataView = (DataView)cm.List;
            for (int r = 0; r < oDataView.Count; r++)
            {
                if (dg.IsSelected(r))
                {
                    return oDataView[r].Row;
                }
            }
            return null;
        }

        /// <summary>
        /// On a cell click, ends any find selection by zeroing its column, start and length, then
        /// redraws the row highlight and outline through the current-cell handler. m_bFindMode
        /// stays as it was. When the report has no find data, the handler returns before redrawing.
        /// </summary>
        protected virtual void RVDataGrid_Click(object sender, System.EventArgs e)
        {
            Point oMousePoint = m_RVDataGrid.PointToClient(Cursor.Position);
            DataGrid.HitTestInfo hti = m_RVDataGrid.HitTest(oMousePoint);

            if (hti.Type == DataGrid.HitTestType.Cell)
            {
                DataGridFind objDataGridFind = XReport.DataGridFindData as DataGridFind;

                if (objDataGridFind == null)
                {
                    return;
                }

                if (objDataGridFind.m_bFindMode)
                {
                    //End the Find Process when the user clicks on a particular cell.
                    objDataGridFind.m_iSelectionColumn = 0;
                    objDataGridFind.m_iStartSelection = 0;
                    objDataGridFind.m_iSelectionLength = 0;
                }
                RVDataGrid_CurrentCellChanged(sender, e);

            }
        }
    }
}
