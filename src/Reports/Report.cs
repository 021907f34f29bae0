/*
 * Holds one report as a DataTable whose column 0 is a hidden key into a parallel list of per-row
 * display properties, plus a DataGridTableStyle that fixes which columns the grid shows and in
 * what order. Columns come in through the AddColumn overloads and rows through AddRow;
 * ColumnSelectionDialog then picks the shown columns and saves the choice as comma lists in the
 * report settings. LoadCSVFile fills a fresh report from a CSV file and SaveAsCSV writes the
 * shown, exportable columns of the current view back out. The static ImportReport walks a loaded
 * report row by row, resolves each row's locator on the controller's distributed I/O, writes
 * changed values to points, screws, jumpers and parameters, colors the failing cells, and returns
 * a result code from CheckForSuccess.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Text;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using QuataTro.Automation;
using QuataTro.Util;

namespace QuataTro.UI.Reports
{
    /// <summary>
    /// Report data held in a table, with column and row properties, CSV load/save and import.
    /// </summary>
    /// <seealso cref="IReport"/>
    /// <seealso cref="IndividualReportSettings"/>
    [XmlFileAble()]
    public class Report : IReport, IDisposable
    {
        /// <summary>
        /// Callbacks handed to every ReportColumn in AddColumn, so each grid column can ask this
        /// report for a cell's back color, the find state, a row image and a fore color.
        /// InitializeReport binds them, so any column created before it runs would get null
        /// callbacks.
        /// </summary>
        public DataGridColoredTextBoxColumn.delegateGetRowColor dgrc; 
        public DataGridColoredTextBoxColumn.delegateGetFindActive dgfa; 
        public DataGridColoredTextBoxColumn.delegateGetImgForRow dgifr;
        public DataGridColoredTextBoxColumn.delegateGetCellForeColor dgcfc;

        /// <summary>
        /// Built in InitializeReport from a strip of 12x12 symbols. It is used for any column added
        /// without its own list, and it is released in Dispose.
        /// </summary>
        private ImageList m_DefaultImgList;
        protected ReportQuery m_Query;
        private System.Windows.Forms.Form m_CntrlFrmWnd;
        /// <summary>
        /// May be null; ImportReport builds its reports with a null frame. GetImgForRow then
        /// returns null and SaveAsCSV takes the heading text from ReportName instead of the frame
        /// title.
        /// </summary>
        private ReportFrameWnd m_ReportFrameWnd;
        /// <summary>
        /// Source of the saved column choices; while null, UserSelectableColumns and
        /// UserViewableColumns read as empty and writes to them are dropped.
        /// </summary>
        private IndividualReportSettings m_ReportSettings;

        private bool disposed = false;

        /// <summary>
        /// One RowProperties per AddRow call, in call order. Entries are never removed, even when
        /// FilterTable deletes rows, because each DataRow stores its entry's index in column 0.
        /// That stored index, not the row's position, links a row to its colors and images, so the
        /// link holds under sorting and filtering.
        /// </summary>
        private ArrayList m_RowProperties = new ArrayList();
        /// <summary>
        /// Every cell is stored as a string; GetValue casts cells back to string.
        /// </summary>
        private DataTable m_RDataTable = new DataTable();
        /// <summary>
        /// Its GridColumnStyles order is the on-screen column order; ColumnSelectionDialog and
        /// ChangeColumns rebuild it from m_iIncludedColNums.
        /// </summary>
        private DataGridTableStyle m_RDataGridTableStyle = new DataGridTableStyle();
        private string m_EntryColumnName = ReportComponentUIResources.EntryHeaderName;
        protected string m_sReportName = "";
        protected string m_sReportDirectory = "";
        protected string m_sReportVersion = "";
        protected string m_sDeviceName = "";
        protected string m_sReportDescription = "";
        private bool m_bRefreshable = true;
        /// <summary>
        /// Shared find state; GetFindActive refreshes its header text before handing it to the grid
        /// columns.
        /// </summary>
        private DataGridFind m_DataGridFindData = new DataGridFind();

        /// <summary>
        /// Table column indexes of the shown columns, in display order; a view column position is
        /// an index into this list. It is empty until ColumnSelectionDialog runs, and the empty
        /// state is how that method tells a first selection from a restored one.
        /// </summary>
        private ArrayList m_iIncludedColNums = new ArrayList();

        /// <summary>
        /// String arrays of rows that the table refused with a ConstraintException in AddRow; they
        /// keep their key and row-properties slot but are not in the table.
        /// </summary>
        private ArrayList m_HiddenRowsList = new ArrayList();

        #region IReport Members
        /// <summary>
        /// Constructor
        /// </summary>

        public Report(ReportFrameWnd ReportFrameWnd)
        {
            // A null frame is accepted here; the static import path relies on that.
            this.m_ReportFrameWnd = ReportFrameWnd;

            // Must run before any AddColumn call, because it creates the callbacks and the default
            // image list that AddColumn passes to each column.
            InitializeReport();
        }

        public void Dispose()
        {
            // Only the managed path exists; there is no finalizer here calling Dispose(false).
            Dispose(true);
        }
        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing after the first.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Releases the table and its rows; the report must not be used for data after
                    // this.
                    m_RDataTable.Dispose();
                    m_DefaultImgList.Dispose();


                    // Dropping the references to the forms and settings lets them be collected
                    // while this object is still reachable.
                    m_DefaultImgList = null;
                    m_CntrlFrmWnd = null;
                    m_ReportFrameWnd = null;
                    m_ReportSettings = null;
                }

            }
            // Set on both paths, so even Dispose(false) marks the object as disposed.
            this.disposed = true;
        }
        /// <summary>
        /// initialize object data
        /// </summary>
        private void InitializeReport()
        {

            // Grid look: read-only, no row headers, alternating back color and a yellow-tinted
            // selection.
            m_RDataGridTableStyle.AlternatingBackColor = System.Drawing.Color.WhiteSmoke;
            m_RDataGridTableStyle.DataGrid = null;
            m_RDataGridTableStyle.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            m_RDataGridTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            // The grid applies a table style only to a table whose TableName equals MappingName,
            // so this string must stay equal to the table name set below.
            m_RDataGridTableStyle.MappingName = "ReportViewerDataTable";
            // The grid never edits cells; changes go through SetValue, AddRow and the filter
            // methods.
            m_RDataGridTableStyle.ReadOnly = true;
            m_RDataGridTableStyle.RowHeadersVisible = false;
            m_RDataGridTableStyle.RowHeaderWidth = 16;
            m_RDataGridTableStyle.PreferredColumnWidth = 8;
            m_RDataGridTableStyle.PreferredRowHeight = 8;
            m_RDataGridTableStyle.SelectionBackColor = System.Drawing.Color.LightGoldenrodYellow;
            m_RDataGridTableStyle.SelectionForeColor = System.Drawing.Color.Black;

            m_RDataTable.TableName = "ReportViewerDataTable";

            // Binds the column callbacks to this instance. The fore-color callback uses
            // GetCellForeColor, the variant that remaps rows when a view filter is set, not
            // GetCellForeClr.
            this.dgrc = new DataGridColoredTextBoxColumn.delegateGetRowColor(GetCellClr);
            this.dgfa = new DataGridColoredTextBoxColumn.delegateGetFindActive(GetFindActive);
            this.dgifr = new DataGridColoredTextBoxColumn.delegateGetImgForRow(GetImgForRow);
            this.dgcfc = new DataGridColoredTextBoxColumn.delegateGetCellForeColor(GetCellForeColor);

            // 12x12 is the tile size AddStrip uses to cut the strip resource; image N is the Nth
            // tile from the left.
            m_DefaultImgList = new System.Windows.Forms.ImageList();
            m_DefaultImgList.ImageSize = new System.Drawing.Size(12, 12);

            // The order of tiles defines the ReportDefaultSymbols numbering used by SelectCellImg.
            m_DefaultImgList.Images.AddStrip(ReportComponentUIResources.ReportDefaultImageSymbols);

            // Defaults that LoadCSVFile overwrites from the file's heading line. The product
            // version only counts as a report version for IsVersionGTorEQto if it has the
            // V##.##.##X form.
            ReportName = "Untitled Report";
            ReportVersion = Application.ProductVersion;

        }

        /// <summary>
        /// Given a Column Name, return the column index in the report table
        /// </summary>
        /// <param name="sColumnHeading"></param>
        /// <returns></returns>
        public int GetColIndex(string sColumnHeading)
        {
            // Spaces are removed before lookup, so the heading 'Entry No' is searched as
            // 'EntryNo'; a column is found only if its name is stored without spaces. Returns -1
            // when no column matches.
            return m_RDataTable.Columns.IndexOf(sColumnHeading.Replace(" ", ""));
        }

        public int IncludedColumnNumber(int index)
        {
            // Maps a view position to a table column index. A negative position gives -1; a
            // position past the end makes ArrayList throw ArgumentOutOfRangeException.
            if (index >= 0)
                return (int)m_iIncludedColNums[index];
            else
                return -1;
        }

        /// <summary>
        /// Moves one shown column from view position nFrom to nTo. For example, with [1,3,4] moving
        /// 0 to 2 removes 1 to give [3,4], then inserts it at 2 to give [3,4,1]. Either position
        /// out of range returns false and changes nothing.
        /// </summary>
        public bool ChangeColumns(int nFrom, int nTo)
        {
            //test bounds
            if (nTo < 0 || nTo >= m_iIncludedColNums.Count ||
                nFrom < 0 || nFrom >= m_iIncludedColNums.Count)
                return false;

            //Rearrange items in this list
            object movedColNum = this.m_iIncludedColNums[nFrom];
            // The insert index is read after the removal has shifted the later entries down by
            // one.
            this.m_iIncludedColNums.RemoveAt(nFrom);
            // Insert at Count is allowed, so moving to the last position appends.
            this.m_iIncludedColNums.Insert(nTo, movedColNum);

            //rearrange items in the datagridstyle
            if (m_iIncludedColNums.Count > 0)
            {
                // The styles collection is cleared and refilled because its order is the display
                // order, which the list now holds.
                ReportDataTableStyle.GridColumnStyles.Clear();
                for (int i = 0; i < m_iIncludedColNums.Count; i++)
                {
                    // Each style comes from the ReportColumn at the mapped table index.
                    ReportDataTableStyle.GridColumnStyles.Add(ColumnProperties(IncludedColumnNumber(i)).ColumnStyle);
                }
            }

            // Returns true even when the list was empty and no styles were rebuilt.
            return true;
        }

        /// <summary>
        /// display the column selection dialog, filled wigth appropreate data
        /// </summary>
        /// <returns>true if items were selected, false otherwize</returns>
        public bool ColumnSelectionDialog()
        {
            // Shows the dialog, and uses the saved column lists when they exist.
            return ColumnSelectionDialog(false, false);
        }

        public bool ColumnSelectionDialog(bool bSkipDialog)
        {
            // With bSkipDialog true, the computed selection is applied without showing anything.
            return ColumnSelectionDialog(bSkipDialog, false);
        }

        /// <summary>
        /// Builds the left (selectable) and right (shown) lists, either from column flags, from the
        /// saved comma lists, or from the current included list. It then shows the dialog, saves
        /// the result, merges the hidden columns back in and rebuilds the grid styles. Returns
        /// false only on cancel.
        /// </summary>
        public bool ColumnSelectionDialog(bool bSkipDialog, bool bUseColDefaults)
        {
            // The dialog is closed and disposed on both the cancel and the success path.
            ColSelDialog dlg = new ColSelDialog();

            // The caption is a resource format string that takes the report name.
            dlg.Caption = string.Format(ReportComponentUIResources.ColumnSelectionDialogCaption, ReportName);
            dlg.Column1Label = ReportComponentUIResources.SelectableColumnsLabel;
            dlg.Column2Label = ReportComponentUIResources.ReportColumnsLabel;
            // Owner may be null when the report has no frame.
            dlg.Owner = Frame;

            // The sl lists hold headings and the a lists hold ReportColumn objects; aAuto collects
            // hidden columns, which are never offered but are always put back into the result.
            StringCollection slShown = new StringCollection();
            StringCollection slSelected = new StringCollection();
            StringCollection slAuto = new StringCollection();
            ArrayList aShown = new ArrayList();
            ArrayList aSelected = new ArrayList();
            ArrayList aAuto = new ArrayList();
            // Keys are a prefix plus a number, so the string sort gives the order: saved
            // selectable ('AS'), saved shown ('AV'), new not-default ('ZS'), new default ('ZV').
            // Within each prefix the number keeps the saved order or the column order.
            SortedList OrderedColumns = new SortedList();

            // Both stay null on the defaults path; only the saved-lists path indexes into them.
            string[] hide = null;
            string[] select = null;

            // Column flags decide the split when the caller asks for defaults or when nothing is
            // saved. A null ReportSettings also lands here, since both lists then read as empty.
            bool bGetDefaults = bUseColDefaults || (UserSelectableColumns == string.Empty && UserViewableColumns == string.Empty);

            // Split gives exact headings. For an empty saved list it gives one empty string, which
            // matches no heading.
            if (!bGetDefaults)
            {
                hide = UserSelectableColumns.Split(',');
                select = UserViewableColumns.Split(',');
            }

            // The work is done on a separate list so m_iIncludedColNums keeps its old content if
            // the dialog is cancelled.
            ArrayList AlreadyOrdered = (ArrayList)m_iIncludedColNums.Clone();

            // An empty included list means no selection has been applied yet in this session.
            if (AlreadyOrdered.Count == 0)
            {

                // Numbers for columns missing from the saved lists start at the column count and
                // rise, so each Z key is distinct and SortedList.Add does not meet a duplicate
                // key.
                int extraNum = ColumnCount;
                //create a custom ordering for new reports or reports with no settings
                //select at a minimum these values - all others will be sorted according to the reports column order
                for (int i = 0; i < ColumnCount; i++)
                {
                    // Hidden columns, such as the ReportKey column that AddColumn creates first,
                    // skip both lists and go to aAuto.
                    if (!ColumnProperties(i).Hidden)
                    {
                        // Defaults path: columns flagged Default or Required start on the shown
                        // side and all others on the selectable side, in table order.
                        if (bGetDefaults)
                        {
                            if (ColumnProperties(i).Default || ColumnProperties(i).Required)
                            {
                                slSelected.Add(ColumnProperties(i).Heading);
                                aSelected.Add(ColumnProperties(i));
                            }
                            else
                            {
                                slShown.Add(ColumnProperties(i).Heading);
                                aShown.Add(ColumnProperties(i));
                            }

                        }
                        else if (Array.IndexOf(hide, ColumnProperties(i).Heading) > -1)
                        {
                            // The key number is the heading's position in the saved selectable
                            // list, padded to three digits; for example, the third entry gives
                            // 'AS002', which sorts after 'AS001'.
                            OrderedColumns.Add("AS" + Array.IndexOf(hide, ColumnProperties(i).Heading).ToString("D3"), ColumnProperties(i).Heading);
                        }
                        else if (Array.IndexOf(select, ColumnProperties(i).Heading) > -1)
                        {
                            // Same scheme for the saved shown list, so the user's previous column
                            // order comes back.
                            OrderedColumns.Add("AV" + Array.IndexOf(select, ColumnProperties(i).Heading).ToString("D3"), ColumnProperties(i).Heading);
                        }
                        else
                        {
                            // A column in neither saved list, for example one added to the report
                            // after the settings were saved, gets a Z key after every saved
                            // column.
                            extraNum++;
                            // Its Default flag decides which side it lands on.
                            if (ColumnProperties(i).Default)
                            {
                                OrderedColumns.Add("ZV" + extraNum.ToString(), ColumnProperties(i).Heading);
                            }
                            else
                            {
                                OrderedColumns.Add("ZS" + extraNum.ToString(), ColumnProperties(i).Heading);
                            }
                        }
                    }
                    else
                    {
                        // Collected here so the merge after the dialog can put every hidden column
                        // back into the included list.
                        aAuto.Add(ColumnProperties(i));
                    }
                }

                // Only the saved-lists path filled OrderedColumns; here its sorted entries are
                // split onto the two sides.
                if (!bGetDefaults)
                {
                    // The key and value lists share the sorted order, so index i in one matches
                    // index i in the other.
                    IList keyList = OrderedColumns.GetKeyList();
                    IList valueList = OrderedColumns.GetValueList();
                    for (int i = 0; i < OrderedColumns.Count; i++)
                    {
                        // 'AS' and 'ZS' entries go to the selectable side, 'AV' and 'ZV' entries
                        // to the shown side.
                        if (((string)keyList[i]).StartsWith("AS"))
                        {
                            slShown.Add((string)valueList[i]);
                            // The heading is turned back into a ReportColumn through GetColIndex,
                            // which drops spaces before looking up the name.
                            aShown.Add(ColumnProperties(GetColIndex((string)valueList[i])));
                        }
                        else if (((string)keyList[i]).StartsWith("AV"))
                        {
                            slSelected.Add((string)valueList[i]);
                            aSelected.Add(ColumnProperties(GetColIndex((string)valueList[i])));
                        }
                        else if (((string)keyList[i]).StartsWith("ZS"))
                        {
                            slShown.Add((string)valueList[i]);
                            aShown.Add(ColumnProperties(GetColIndex((string)valueList[i])));
                        }
                        else if (((string)keyList[i]).StartsWith("ZV"))
                        {
                            slSelected.Add((string)valueList[i]);
                            aSelected.Add(ColumnProperties(GetColIndex((string)valueList[i])));
                        }
                    }
                }


            }
            else
            {
                //reports with existing settings where the columns have already been selected by the user
                for (int i = 0; i < ColumnCount; i++)
                {
                    // Restored path: the current included list stays on the shown side in its
                    // present order, and every other visible column is offered on the selectable
                    // side.
                    if (!ColumnProperties(i).Hidden)
                    {
                        // Not currently shown, so it goes on the selectable side in table order.
                        if (AlreadyOrdered.IndexOf(i) == -1)
                        {
                            slShown.Add(ColumnProperties(i).Heading);
                            aShown.Add(ColumnProperties(i));
                        }
                    }
                    else
                    {
                        // Hidden columns leave the right-hand list here and are merged back after
                        // the dialog.
                        aAuto.Add(ColumnProperties(i));
                        // Expects each hidden column to be in the list; the merge at the end of
                        // this method inserts every hidden column it finds into the included list.
                        int index = AlreadyOrdered.IndexOf(i);
                        AlreadyOrdered.RemoveAt(index);
                    }
                }

                // What remains are the user-visible shown columns in their current display order.
                for (int i = 0; i < AlreadyOrdered.Count; i++)
                {
                    aSelected.Add(ColumnProperties((int)AlreadyOrdered[i]));
                }
            }

            //create items for the checklistboxes
            object[] aShowItems = null;

            // The dialog works with object arrays of ReportColumn items; later the code turns
            // items back into headings with ToString and GetColIndex, so an item's ToString text
            // has to be its heading.
            aShowItems = new object[aShown.Count];
            aShown.CopyTo(aShowItems, 0);

            // Left side of the dialog.
            dlg.SelectableItemsList = aShowItems;

            aShowItems = new object[aSelected.Count];
            aSelected.CopyTo(aShowItems, 0);

            // Right side of the dialog, in display order.
            dlg.SelectedList = aShowItems;

            // Zero lets the user confirm with no shown columns at all.
            dlg.RequiredCount = 0;

            //show the dialog
            DialogResult eRes = DialogResult.OK;

            //only show dialog if required - otherwise just use the defaults
            if (!bSkipDialog)
                eRes = dlg.ShowDialog();

            //if a selection was made, 
            if (eRes == DialogResult.OK)
            {
                //create arrays of strings for the columns to be shown and hidden
                aShowItems = new object[dlg.SelectedList.Length];
                // After OK, SelectedList is the right side in the order the user left it.
                string[] aSelectedHeadings = new string[dlg.SelectedList.Length];
                // Copies the selected items so they can replace aSelected below.
                dlg.SelectedList.CopyTo(aShowItems, 0);

                // The unselected headings are taken as the first Count entries of
                // SelectableItemsList, where Count is that array's length minus the selected
                // length; with 10 items and 4 selected, the first 6 are read.
                int Count = dlg.SelectableItemsList.Length - dlg.SelectedList.Length;

                // The arrays have the size Count so both copies match.
                object[] aHideItems = new object[Count];
                string[] aSelectable = new string[Count];

                // Relies on the dialog returning SelectableItemsList with the unselected items
                // first.
                System.Array.Copy(dlg.SelectableItemsList, 0, aHideItems, 0, Count);

                for (int i = 0; i < dlg.SelectedList.Length; i++)
                {
                    aSelectedHeadings[i] = aShowItems[i].ToString();
                }

                for (int i = 0; i < Count; i++)
                {
                    aSelectable[i] = aHideItems[i].ToString();
                }

                // Saved as comma-joined headings, or empty when a side is empty; the next call
                // splits these into the hide and select arrays. Nothing is stored when
                // ReportSettings is null.
                UserViewableColumns = (aSelectedHeadings.Length == 0 ? string.Empty : string.Join(",", aSelectedHeadings));
                UserSelectableColumns = (aSelectable.Length == 0 ? string.Empty : string.Join(",", aSelectable));

                // The shown side is replaced by the dialog's result, in the dialog's order.
                slSelected.Clear();
                slSelected.AddRange(aSelectedHeadings);
                aSelected.Clear();
                // The items are still ReportColumn objects, converted to indexes below through
                // ToString.
                aSelected.AddRange(aShowItems);
            }
            else
            {
                // Cancel returns before anything is committed, so the included list and the grid
                // styles stay as they were.
                dlg.Close();
                dlg.Dispose();
                return false;
            }

            // The copy is reused to build the new display order.
            AlreadyOrdered.Clear();


            for (int i = 0; i < aSelected.Count; i++)
            {
                // Headings that no longer match a column give -1 and are dropped.
                int index = GetColIndex(aSelected[i].ToString());
                if (index != -1)
                    AlreadyOrdered.Add(GetColIndex(aSelected[i].ToString()));
            }

            // Each hidden column goes back in just before the first entry whose table index is at
            // least its own, or at the end if there is none.
            for (int i = 0; i < aAuto.Count; i++)
            {
                int index = GetColIndex(aAuto[i].ToString());
                if (index != -1)
                {
                    int pos = 0;

                    //find the position
                    pos = 0;
                    // Example: the list [0,5,2,7] with hidden index 6 stops at position 3 (7 is
                    // the first entry at least 6), giving [0,5,2,6,7]. Hidden index 0 on [5,2]
                    // stops at position 0.
                    for (pos = 0; pos < AlreadyOrdered.Count; pos++)
                    {
                        if (index <= (int)AlreadyOrdered[pos])
                            break;
                    }

                    // Insert at Count appends when no larger index exists.
                    AlreadyOrdered.Insert(pos, index);
                }
            }

            // The included list is replaced only on this success path.
            m_iIncludedColNums.Clear();
            m_iIncludedColNums.AddRange(AlreadyOrdered);


            //rearrange items in the datagridstyle
            if (m_iIncludedColNums.Count > 0)
            {
                // An empty selection leaves the old styles in place, while the included list is
                // now empty.
                ReportDataTableStyle.GridColumnStyles.Clear();
                for (int i = 0; i < m_iIncludedColNums.Count; i++)
                {
                    ReportDataTableStyle.GridColumnStyles.Add(ColumnProperties(IncludedColumnNumber(i)).ColumnStyle);
                }
            }

            // Frees the dialog's window resources on the success path.
            dlg.Close();
            dlg.Dispose();

            // True means a selection was applied, whether or not the dialog was shown.
            return true;
        }

        /// <summary>
        /// add a new column to the report - specifies all options
        /// </summary>
        /// <param name="sColumnHeading"></param>
        public void AddColumn(string sColumnHeading, string sDesc, bool bDefault, bool bHidden, bool bRequired, string sAlignment, string sFormat, bool bLocatable, ImageList ImgList, bool bDebug, PropertyInfo CProp, string sOType, PropertyTypes PType, int iOType, string sAltOType, int iAltOType, bool bExportable, string sTag)
        {
            // Adds a column with every option. The first call also creates the hidden, required,
            // non-exportable 'ReportKey' column at table index 0, so the user's columns start at
            // index 1 and AddRow has somewhere to store row keys.
            ReportColumn col = null;

            // The table is empty only before the first column, so the key column is created once.
            if (m_RDataTable.Columns.Count < 1)
            {
                // The key column takes its argument list from this call, except that sTag is
                // passed through from the first user column.
                col = new ReportColumn("ReportKey", "", false, true, true, "LEFT", "", false, false, dgrc, dgfa, dgifr, dgcfc, DefaultImgList, null, "", PropertyTypes.ReportKey, 0, "", -1, false, sTag);
                // The style and the table column are added in the same order, so style i matches
                // table column i until a selection reorders the styles.
                m_RDataGridTableStyle.GridColumnStyles.Add(col.ColumnStyle);
                m_RDataTable.Columns.Add(col);
            }

            // A column without its own image list gets the report's 12x12 default symbols.
            if (ImgList == null)
                ImgList = DefaultImgList;

            // The column receives the four callbacks, so its cells draw using this report's row
            // properties.
            col = new ReportColumn(sColumnHeading, sDesc, bDefault, bHidden, bRequired, sAlignment, sFormat, bLocatable, bDebug, dgrc, dgfa, dgifr, dgcfc, ImgList, CProp, sOType, PType, iOType, sAltOType, iAltOType, bExportable, sTag);

            // A new column is styled immediately but is not in m_iIncludedColNums until
            // ColumnSelectionDialog rebuilds it.
            m_RDataGridTableStyle.GridColumnStyles.Add(col.ColumnStyle);
            m_RDataTable.Columns.Add(col);
        }


        /// <summary>
        /// Back-color callback for the grid. iRow is a position in the DefaultView, so the color
        /// follows a row when the view is sorted or filtered. It returns Color.Empty for an
        /// out-of-range row, an unknown heading or a row with no properties.
        /// </summary>
        public Color GetCellClr(int iRow, string sColumnHeading)
        {
            // Checked against the view row count, not the table row count.
            if (iRow >= 0 && iRow < ViewRowCount)
            {
                // The heading is matched with spaces removed, via GetColIndex.
                if (GetColIndex(sColumnHeading) != -1)
                {
                    // Resolved through the row's stored key, not its position.
                    RowProperties rp = ViewRowProperties(iRow);
                    if (rp != null)
                    {
                        return rp.GetCellColor(GetColIndex(sColumnHeading));
                    }
                }
            }

            // Color.Empty tells the column to keep its normal colors.
            return Color.Empty;
        }

        /// <summary>
        /// Get the data to be used for find
        /// </summary>
        /// <returns></returns>
        public DataGridFind GetFindActive()
        {
            // Called by the columns before drawing to read the find state; the header text is
            // refreshed from the column now at the selection's view position.
            if (m_DataGridFindData != null)
            {
                // m_iSelectionColumn is a view position; when it is out of range, the header text
                // keeps its previous value.
                if (ViewColumnProperties(m_DataGridFindData.m_iSelectionColumn) != null)
                    m_DataGridFindData.m_sHeaderText = ViewColumnProperties(m_DataGridFindData.m_iSelectionColumn).Heading;
            }

            // The same shared instance is returned each time; callers see each other's changes.
            return m_DataGridFindData;
        }

        /// <summary>
        /// Gets an image for a row in the data table
        /// where sHeaderText is the column heading to match the row with
        /// the Name of the column (without spaces) must match the sHeaderText to get an image
        /// </summary>
        /// <param name="iRow"></param>
        /// <returns></returns>
        public DataRowImg GetImgForRow(Graphics g, int iRow, string sHeaderText)
        {
            // Image callback: iRow is a DefaultView position. It returns null with no frame or a
            // bad row; otherwise it returns an image holder even when there is no image, so the
            // caller still gets the row properties and column index.
            if (iRow >= 0 && iRow < ViewRowCount && Frame != null)
            {
                // May be null when the row's key points past the properties list.
                RowProperties rp = ViewRowProperties(iRow);
                int i = GetColIndex(sHeaderText);
                DataRowImg DRI;

                // Needs row properties, a known column and an image index other than -1 for that
                // cell.
                if (rp != null && i != -1 && rp.GetImgIndex(i) != -1)
                {
                    // The image list comes from the column, the index from the row, so rows in one
                    // column all draw from the same list.
                    DRI = new DataRowImg(ColumnProperties(i).ImgList, rp.GetImgIndex(i));
                }
                else
                {
                    // A null list with -1 means draw no image.
                    DRI = new DataRowImg(null, -1);
                }

                // The row and column are set on both paths; m_iColIndex is -1 for an unknown
                // heading.
                DRI.m_RepRow = rp;
                DRI.m_iColIndex = i;

                return DRI;
            }

            // Null also covers a report created without a frame.
            return null;
        }

        /// <summary>
        /// get the color of a cell in the report 
        /// where sColumnHeading is the column heading 
        /// the Name of the column (without spaces) must match the sHeaderText to get an image
        /// </summary>
        /// <param name="iRow"></param>
        /// <returns></returns>
        public Color GetCellForeClr(int iRow, string sColumnHeading)
        {
            // The same DefaultView-based lookup as GetCellClr, but for the text color.
            if (iRow >= 0 && iRow < ViewRowCount)
            {
                if (GetColIndex(sColumnHeading) != -1)
                {
                    RowProperties rp = ViewRowProperties(iRow);
                    if (rp != null)
                    {
                        return rp.GetCellForeColor(GetColIndex(sColumnHeading));
                    }
                }
            }

            return Color.Empty;
        }


        /// <summary>
        /// the report's name
        /// </summary>
        public string ReportName
        {
            get
            {
                // Appears in the dialog caption and, without a frame, in the CSV heading;
                // LoadCSVFile and ImportReport overwrite it.
                return m_sReportName;
            }
            set
            {
                m_sReportName = value;
            }
        }

        /// <summary>
        /// the directory on the controller where the report is stored - used for printing
        /// </summary>
        public string ReportDirectory
        {
            get
            {
                // Stored and returned only; nothing in this class reads it.
                return m_sReportDirectory;
            }
            set
            {
                m_sReportDirectory = value;
            }
        }

        /// <summary>
        /// get/set report's version
        /// </summary>
        public string ReportVersion
        {
            get
            {
                // For IsVersionGTorEQto this must have the form V##.##.##X; LoadCSVFile stores
                // 'Undefined' when the file heading has another form.
                return m_sReportVersion;
            }
            set
            {
                m_sReportVersion = value;
            }
        }

        /// <summary>
        /// The settings file
        /// </summary>
        public IndividualReportSettings ReportSettings
        {
            get
            {
                // Null is allowed; the column-list properties below then read as empty and ignore
                // writes.
                return m_ReportSettings;
            }
            set
            {
                m_ReportSettings = value;
            }
        }

        /// <summary>
        /// The Controller used to generate this report
        /// </summary>
        public string ReportDeviceName
        {
            get
            {
                return m_sDeviceName;
            }
            set
            {
                m_sDeviceName = value;
            }
        }

        /// <summary>
        /// A description of this column
        /// </summary>
        public string Description
        {
            get
            {
                return m_sReportDescription;
            }
            set
            {
                m_sReportDescription = value;
            }
        }


        /// <summary>
        /// returns the db manager associated with the report
        /// 
        /// May be null, but returns a valid value when a report is associated with it
        /// Setup by the Report Controller
        /// </summary>
        public Form ControllerForm
        {
            get
            {
                // Stored and returned only; this class never reads it.
                return m_CntrlFrmWnd;
            }
            set
            {
                m_CntrlFrmWnd = value;
            }
        }

        /// <summary>
        /// returns the Frame associated with this object
        /// </summary>
        public ReportFrameWnd Frame
        {
            get
            {
                // Read by ColumnSelectionDialog for the dialog owner, by GetImgForRow, and by
                // SaveAsCSV for the heading title.
                return m_ReportFrameWnd;
            }
            set
            {
                m_ReportFrameWnd = value;
            }
        }

        /// <summary>
        /// Get the number of rows of data currently available in the report 
        /// </summary>
        public int RowCount
        {
            get
            {
                // Every row in the table, whatever the view filter; FilterTable is the only method
                // here that shrinks it.
                return m_RDataTable.Rows.Count;
            }
        }

        /// <summary>
        /// Get the number of rows of data currently available in the report 
        /// </summary>
        public int ViewRowCount
        {
            get
            {
                // Rows that pass DefaultView.RowFilter, in view order. It is smaller than RowCount
                // after FilterView, and the 'View' methods use its positions.
                return m_RDataTable.DefaultView.Count;
            }
        }

        /// <summary>
        /// Get the number of columns in the report 
        /// </summary>
        public int ColumnCount
        {
            get
            {
                // Includes the hidden ReportKey column once any column exists, so a report with
                // three added columns reports 4.
                return m_RDataTable.Columns.Count;
            }
        }


        /// <summary>
        /// Get the number of columns in the report 
        /// </summary>
        public int ViewColumnCount
        {
            get
            {
                // The number of grid styles, which includes the hidden columns the selection merge
                // puts back.
                return m_RDataGridTableStyle.GridColumnStyles.Count;
            }
        }

        //get properties that are available in the datagrid
        public object DataGridFindData
        {
            get
            {
                // The same object GetFindActive returns, typed as object.
                return m_DataGridFindData;
            }
        }

        /// <summary>
        /// return a table that is the datasource for the view control, fill
        /// in data only by filling the data received from this method
        /// </summary>
        public DataTable ReportDataTable
        {
            get
            {
                // The live table. Rows added to it directly get no entry in m_RowProperties, and
                // the row-properties lookups parse column 0 as that entry's index.
                return m_RDataTable;
            }
        }

        public DataView ReportDefaultView
        {
            get
            {
                // The view the grid shows and SaveAsCSV writes; FilterView sets its RowFilter.
                return m_RDataTable.DefaultView;
            }
        }

        /// <summary>
        /// Return a table that supports a particularl view of the datagrid, 
        /// unlike the real table that contains every value in the order given, this is the itemized view
        /// </summary>
        public DataGridTableStyle ReportDataTableStyle
        {
            get
            {
                // Changing its GridColumnStyles outside the selection methods breaks the match
                // with m_iIncludedColNums.
                return m_RDataGridTableStyle;
            }
        }

        /// <summary>
        /// Return the default report ImageList
        /// </summary>
        public ImageList DefaultImgList
        {
            get
            {
                // The list that AddColumn gives to columns that have none.
                return m_DefaultImgList;
            }
        }

        /// <summary>
        /// get/set the source query
        /// </summary>
        public ReportQuery SourceQuery
        {
            get
            {
                // Stored and returned only here.
                return m_Query;
            }
            set
            {
                m_Query = value;
            }
        }

        /// <summary>
        /// get/set the value that determines if a report is refreshable
        /// </summary>
        public bool IsRefreshable
        {
            get
            {
                // Stored flag; nothing in this class reads it.
                return this.m_bRefreshable;
            }
            set
            {
                this.m_bRefreshable = value;
            }
        }

        /// <summary>
        /// the Selectbable Columns is a comma seperated list of columns that the user should be allowed to select
        /// for viewing - default columns should be included in this list
        /// </summary>
        public string UserSelectableColumns
        {
            get
            {
                // Comma list of headings the user left unselected; ColumnSelectionDialog reads it
                // to rebuild the left side in its saved order.
                if (ReportSettings != null)
                    return ReportSettings.SelectableSetting;
                else
                    return string.Empty;
            }
            set
            {
                // Writes are dropped while ReportSettings is null.
                if (ReportSettings != null)
                    ReportSettings.SelectableSetting = value;
            }
        }

        /// <summary>
        /// the Viewable Columns is a comma seperated list of columns that the user will see from a previous session
        /// for viewing - default columns should be included in this list
        /// </summary>
        public string UserViewableColumns
        {
            get
            {
                // Comma list of shown headings in display order, from the last confirmed
                // selection.
                if (ReportSettings != null)
                    return ReportSettings.ViewableSetting;
                else
                    return string.Empty;
            }
            set
            {
                // Writes are dropped while ReportSettings is null.
                if (ReportSettings != null)
                    ReportSettings.ViewableSetting = value;
            }
        }

        public ArrayList GetHiddenRows
        {
            get
            {
                // Rows refused by a table constraint in AddRow, kept as their string arrays with
                // the key already written into slot 0.
                return m_HiddenRowsList;
            }
        }
        /// <summary>
        /// /Determines if this version is greater than or equal to the version passed in "sVersion"
        /// </summary>
        /// <param name="sVersion"></param>
        public bool IsVersionGTorEQto(string sVersion)
        {
            // check for proper format
            if (!Regex.IsMatch(sVersion.ToUpper(), @"^V\d{2}\.\d{2}\.\d{2}[A-Z]$"))
                return false;

            // check for proper format
            if (!Regex.IsMatch(ReportVersion.ToUpper(), @"^V\d{2}\.\d{2}\.\d{2}[A-Z]$"))
                return false;

            // Both strings have passed the V##.##.##X format check (case ignored). The three
            // number pairs join into one integer, so 'V01.02.00B' gives '010200', which is 10200;
            // the compare then works as major, minor, patch in order.
            int nThis = Convert.ToInt32(ReportVersion.Substring(1, 2) + ReportVersion.Substring(4, 2) + ReportVersion.Substring(7, 2));
            // Example: the report 'V02.00.04A' against 'V02.00.04B' gives 20004 both times, so the
            // letter at index 9 decides: 'A' is below 'B', so the result is false. A report
            // version of 'Undefined' fails the format check and always gives false.
            int nThat = Convert.ToInt32(sVersion.Substring(1, 2) + sVersion.Substring(4, 2) + sVersion.Substring(7, 2));

            // Report version > parameter version, return true
            if (nThis > nThat)
                return true;

            // Report version = parameter version, continue testing
            else if (nThis == nThat)
            {
                //check version letter
                if (ReportVersion[9] >= sVersion[9])
                    return true;
                else
                    return false;
            }
            //else Report version < parameter version, return false
            return false;
        }


        /// <summary>
        /// return the value currently in a given cell in the report, data can be used for process/calculations
        /// </summary>
        /// <param name="iRowNum"></param>
        /// <param name="sColumnHeading"></param>
        /// <returns></returns>
        public string GetValue(int iRowNum, string sColumnHeading)
        {
            // Takes a table row index (not a view position) and a heading; unknown headings give
            // -1 and fall out in the bounds test.
            int nCol = GetColIndex(sColumnHeading);

            // Returns null for a bad row or column. The import's GetCellValue reads null as
            // 'column not present'.
            if (iRowNum >= 0 && iRowNum < RowCount &&
                nCol >= 0 && nCol < ColumnCount)
            {
                // The cast to string matches how AddRow and SetValue store cells.
                return (string)m_RDataTable.Rows[iRowNum][nCol];
            }

            // Null also results when the table has no such column.
            return null; // Row or Column number out of bounds
        }

        /// <summary>
        /// If location of data has changed (i.e. for strings that were generating by concatenating data together)  then the cell can be updated.
        /// </summary>
        /// <param name="iRowNum"></param>
        /// <param name="sColumnHeading"></param>
        /// <param name="sValue"></param>
        public void SetValue(int iRowNum, string sColumnHeading, string sValue)
        {
            // A table row index; bad rows or unknown headings are ignored without an error.
            int nCol = GetColIndex(sColumnHeading);

            // Returns nothing; callers cannot tell whether the write happened.
            if (iRowNum >= 0 && iRowNum < RowCount &&
                nCol >= 0 && nCol < ColumnCount)
            {
                m_RDataTable.Rows[iRowNum][nCol] = sValue;
            }
        }

        /// <summary>
        /// Sets the color of an entire row.
        /// the color is addative, so if a cell is colored as well, the cell color will override this color
        /// </summary>
        /// <param name="iRow"></param>
        /// <param name="clr"></param>
        public bool SetRowColor(int iRow, Color clr)
        {
            // Row color for a table row index; the cell colors set by SetCellColor take precedence
            // when drawn.
            if (iRow >= 0 && iRow < RowCount &&
                clr.GetType().ToString() == "System.Drawing.Color")
            {
                // Goes through the row's stored key to its RowProperties.
                RowProperties(iRow).SetRowColor(clr);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Change the indiv color of a cell
        /// </summary>
        /// <param name="iRow"></param>
        /// <param name="sColumnHeading"></param>
        /// <param name="clr"></param>
        /// <returns></returns>
        public bool SetCellColor(int iRow, string sColumnHeading, Color clr)
        {
            // Only the row index and the heading decide; the return value comes from
            // RowProperties.SetCellColor.
            if (iRow >= 0 && iRow < RowCount &&
                clr.GetType().ToString() == "System.Drawing.Color" &&
                GetColIndex(sColumnHeading) != -1)
            {
                // The heading is resolved again here and passed as a table column index.
                return RowProperties(iRow).SetCellColor(GetColIndex(sColumnHeading), clr);
            }

            return false;
        }

        /// <summary>
        /// Get the backgrounds cell color of a cell 
        /// </summary>
        /// <param name="iRow"></param>
        /// <param name="sColumnHeading"></param>
        public Color GetCellColor(int iRow, string sColumnHeading)
        {
            // Table row index, unlike GetCellClr, which takes a view position; Color.Empty for bad
            // input.
            if (iRow >= 0 && iRow < RowCount && GetColIndex(sColumnHeading) != -1)
            {
                return RowProperties(iRow).GetCellColor(GetColIndex(sColumnHeading));
            }

            return Color.Empty;
        }

        /// <summary>
        /// Change the fore color of a cell
        /// </summary>
        /// <param name="iRow"></param>
        /// <param name="sColumnHeading"></param>
        /// <param name="clr"></param>
        /// <returns></returns>
        public bool SetCellForeColor(int iRow, string sColumnHeading, Color clr)
        {
            // Same checks as SetCellColor, but for the text color.
            if (iRow >= 0 && iRow < RowCount &&
                clr.GetType().ToString() == "System.Drawing.Color" &&
                GetColIndex(sColumnHeading) != -1)
            {
                return RowProperties(iRow).SetCellForeColor(GetColIndex(sColumnHeading), clr);
            }

            return false;
        }

        /// <summary>
        /// Get the foreground cell color of a cell 
        /// </summary>
        /// <param name="iRow"></param>
        /// <param name="sColumnHeading"></param>
        public Color GetCellForeColor(int iRow, string sColumnHeading)
        {
            // The fore-color callback. With no view filter it uses the view position directly;
            // with a filter it maps the view row back to a table row through the entry-number
            // column.
            string filter = ReportDefaultView.RowFilter;

            // RowFilter is an empty string, not null, when no filter is set.
            if (filter.Equals(string.Empty))
            {
                // Bounds are checked against the table row count, while the lookup below goes
                // through the view.
                if (iRow >= 0 && iRow < RowCount && GetColIndex(sColumnHeading) != -1)
                {
                    // ViewRowProperties follows the view's sort order through the stored key.
                    return ViewRowProperties(iRow).GetCellForeColor(GetColIndex(sColumnHeading));
                }

                return Color.Empty;
            }
            else
            {
                // The entry-number column is found by the heading held in the EntryNumColumnName
                // resource.
                int nEntryColIdx = GetColIndex(ReportComponentUIResources.EntryNumColumnName);
                // The cell is read as a 1-based table row number; for example, the value '00007'
                // maps to table row 6. A non-numeric value makes int.Parse throw.
                int NewRowNum = (int.Parse(ReportDefaultView[iRow][nEntryColIdx].ToString())) - 1;

                // The mapped row is checked against the table, not the view.
                if (NewRowNum >= 0 && NewRowNum < RowCount && GetColIndex(sColumnHeading) != -1)
                {
                    return RowProperties(NewRowNum).GetCellForeColor(GetColIndex(sColumnHeading));
                }

                return Color.Empty;
            }
        }

        /// <summary>
        /// permanently remove data from the column that does not pass the filter, defn of filter expression is available in art
        /// </summary>
        /// <param name="sFilter"></param>
        public bool FilterTable(string sFilter)
        {
            // Filters without progress reporting.
            return FilterTable(sFilter, null);
        }

        /// <summary>
        /// permanently remove data from the column that does not pass the filter, defn of filter expression is available in art
        /// </summary>
        /// <param name="sFilter"></param>
        public bool FilterTable(string sFilter, ProgressDialog Progress)
        {
            // A null or empty filter does nothing and returns true.
            if (sFilter != null && sFilter != "")
            {
                DataRow[] rows = null;
                // An invalid expression makes Select throw; the catch returns false with the table
                // unchanged.
                try
                {
                    // Select gives the rows that pass; every other row is deleted below.
                    rows = m_RDataTable.Select(sFilter);
                }
                catch
                {
                    return false;
                }

                // Select returns an array, possibly empty; an empty array removes every row.
                if (rows == null)
                    return false;

                // Kept as a list so each table row can be tested with Contains.
                ArrayList FilteredRows = new ArrayList(rows);
                // The row count before deletion; it is the fixed denominator for the progress
                // percentage.
                int Count = this.RowCount;
                int percentDone = 0;
                int percentDonePrev = -1;

                // The progress bar is set to 0..100 in steps of 1 and starts at 1.
                if (Progress != null && RowCount > 0)
                {
                    Progress.SetMinMaxStepValues(0, 100, 1);
                    Progress.MainProgressBarValue = 1;
                    Progress.SetMainText(ReportComponentUIResources.ReportProgressMainText);
                    Progress.Refresh();
                }


                // RowCount is read again on each pass, so the loop end follows the deletions.
                for (int i = 0; i < RowCount; i++)
                {
                    if (!FilteredRows.Contains(m_RDataTable.Rows[i]))
                    {
                        // RemoveAt takes the row out of the collection at once.
                        m_RDataTable.Rows.RemoveAt(i);
                        // Stepping back one re-tests the row that has just moved into position i.
                        i--;
                    }

                    // Progress is updated on every pass, including passes that removed a row.
                    if (Progress != null)
                    {
                        // Integer math: with 200 rows and nothing removed, i=0 gives 100-100=0 and
                        // i=100 gives 100-50=50. Removals shrink RowCount, which moves the figure
                        // forward.
                        percentDone = 100 - ((100 * (RowCount - i)) / Count);

                        // The bar is redrawn only when the whole percentage changes and is above
                        // zero.
                        if (percentDone != percentDonePrev && percentDone > 0)
                        {
                            percentDonePrev = percentDone;
                            Progress.MainProgressBarValue = percentDone;
                            Progress.Refresh();
                        }
                    }
                }

                // Commits the pending row states after the deletions.
                m_RDataTable.AcceptChanges();

                //rebuild entry # array
                for (int i = 0; i < RowCount; i++)
                {
                    // Renumbers 'Entry No' from 1 with five digits, for example row 0 gets
                    // '00001', so it matches table positions again. Column 0 keys are kept, so
                    // each row keeps its colors and images.
                    this.SetValue(i, "Entry No", string.Format("{0:D5}", (i + 1)));
                }
            }

            return true;
        }

        /// <summary>
        /// view only reports that pass a filter, won't affect report output
        /// </summary>
        /// <param name="sFilter"></param>
        public bool FilterView(string sFilter)
        {
            // Changes only what the view shows; the table keeps all rows. SaveAsCSV writes from
            // this view, so the filter limits what it writes. Null leaves the current filter
            // unchanged; an empty string clears it.
            if (sFilter != null)
            {
                // An invalid expression raises a DataException subtype when it is assigned.
                try
                {
                    // After this, ViewRowCount and every view-position callback use the filtered
                    // rows.
                    m_RDataTable.DefaultView.RowFilter = sFilter;
                }
                catch (DataException e)
                {
                    // Square brackets are stripped from the error text before it is formatted into
                    // the resource message.
                    MessageBox.Show(string.Format(ReportComponentUIResources.FilterErrorMsgEval, e.Message.Replace("[", string.Empty).Replace("]", string.Empty)), ReportComponentUIResources.FilterError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The filter is reset to show every row, not left at its previous value.
                    m_RDataTable.DefaultView.RowFilter = string.Empty;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// appends a new row to the table, input array must be the same length expected (or throws an exception) 
        /// </summary>
        /// <param name="row"></param>
        public bool AddRow(string[] row)
        {
            // Adds a row with no row color and no locator.
            return AddRow(row, Color.Empty, null);
        }

        public bool AddRow(string[] row, Locator locator)
        {
            // Adds a row with a locator stored in its row properties.
            return AddRow(row, Color.Empty, locator);
        }

        /// <summary>
        /// appends a new row to the table, input array must be the same length expected (or throws an exception) 
        /// </summary>
        /// <param name="row"></param>
        public bool AddRow(string[] row, Color clr)
        {
            // Adds a row with a base color and no locator.
            return AddRow(row, clr, null);
        }

        /// <summary>
        /// Appends a row: it creates its row-properties entry, writes the entry's index into slot 0
        /// and stores the strings. It returns true even when the table refuses the row.
        /// </summary>
        public bool AddRow(string[] row, Color clr, Locator locator)
        {
            // The array must have ColumnCount entries, including slot 0 for the key, whose content
            // is overwritten; an empty or wrong-length array returns false with nothing added.
            if (row.Length > 0 && row.Length == ColumnCount)
            {
                // Added before the table insert, so a row that ends up in m_HiddenRowsList still
                // uses an index.
                m_RowProperties.Add(new RowProperties(ColumnCount, clr, locator));

                // The new row belongs to the table but is not in it until Rows.Add.
                DataRow NewRow = m_RDataTable.NewRow();

                // The caller's array is changed: slot 0 gets the index, for example '2' for the
                // third row added.
                row[0] = (m_RowProperties.Count - 1).ToString();

                for (int i = 0; i < row.Length; i++)
                {
                    // Null cells become empty strings, so GetValue never returns null for an
                    // existing cell.
                    if (row[i] == null)
                        row[i] = string.Empty;

                    // The key column's MaxLength is the limit for every cell. A cell of MaxLength
                    // or more characters is cut to MaxLength-10 characters plus ' ...'; with a
                    // limit of 100, a 150-character value becomes 94 characters.
                    if (row[i].Length >= ColumnProperties(0).MaxLength)
                    {
                        row[i] = row[i].Substring(0, ColumnProperties(0).MaxLength - 10) + " ...";
                    }
                }

                // Assigning ItemArray fills the cells in column order.
                NewRow.ItemArray = row;

                // Only a constraint failure is caught; other errors from Rows.Add propagate to the
                // caller.
                try
                {
                    m_RDataTable.Rows.Add(NewRow);
                }
                catch (System.Data.ConstraintException)
                {
                    // The refused row keeps its data in m_HiddenRowsList instead of the table.
                    m_HiddenRowsList.Add(row);
                }



                // True once the array was the right length, whether or not the table took the row.
                return true;
            }

            // False only for the length check.
            return false;
        }


        /// <summary>
        /// add a new column to the report, by defualt - can be shown from the 'View' embeded report window, will be
        /// in placed after the 1st (index) column 
        /// </summary>
        /// <param name="sColumnHeading"></param>
        public void AddColumn(string sColumnHeading)
        {
            // Defaults: a shown default column, not hidden or required, left-aligned, no format,
            // not locatable, default images, exportable.
            AddColumn(sColumnHeading, "", true, false, false, "LEFT", "", false, DefaultImgList, false, null, "", PropertyTypes.Value, 0, "", -1, true, "");
        }

        /// <summary>
        /// add a new column to the report, set the description
        /// </summary>
        /// <param name="sColumnHeading"></param>
        /// <param name="sColumnDescription"></param>
        public void AddColumn(string sColumnHeading, string sColumnDescription)
        {
            // Same defaults as the one-argument form, plus a description.
            AddColumn(sColumnHeading, sColumnDescription, true, false, false, "LEFT", "", false, DefaultImgList, false, null, "", PropertyTypes.Value, 0, "", -1, true, "");
        }

        /// <summary>
        /// add a new column to the report - 
        /// default columns are shown, non-default columns can be shown in the view, but not in the 
        /// saved file - these columns will also not appear in portfolio reports
        /// </summary>
        /// <param name="sColumnHeading"></param>
        /// <param name="sColumnDescription"></param>
        /// <param name="bDefault"></param>
        public void AddColumn(string sColumnHeading, string sColumnDescription, bool bDefault)
        {
            // As above, but the caller chooses whether the column starts on the shown side of the
            // selection dialog.
            AddColumn(sColumnHeading, sColumnDescription, bDefault, false, false, "LEFT", "", false, DefaultImgList, false, null, "", PropertyTypes.Value, 0, "", -1, true, "");
        }

        /// <summary>
        /// add a new column to the report 
        /// 
        /// o non-default columns can be shown in the view, but not in the 
        /// saved file - these columns will also not appear in portfolio reports
        /// o required shows that a column cannot be hidden - associated with locator columns
        /// (if you don't know what a locator is, ask a programmer - otherwise just use this as is)
        /// </summary>
        /// <param name="sColumnHeading"></param>
        /// <param name="sColumnDescription"></param>
        /// <param name="bDefault"></param>
        public void AddColumn(string sColumnHeading, string sColumnDescription, bool bDefault, bool bRequired)
        {
            // Required columns go to the shown side on the defaults path of ColumnSelectionDialog.
            AddColumn(sColumnHeading, sColumnDescription, bDefault, false, bRequired, "LEFT", "", false, DefaultImgList, false, null, "", PropertyTypes.Value, 0, "", -1, true, "");
        }

        /// <summary>
        /// add a new column to the report - specifies all options
        /// 
        /// o non-default columns can be shown in the view, but not in the 
        /// saved file - these columns will also not appear in portfolio reports
        /// o required shows that a column cannot be hidden - associated with locator columns
        /// (if you don't know what a locator is, ask a programmer - otherwise just use this as is)
        /// o alignment - should be 'LEFT'/'RIGHT'
        /// o locatable - should be set true if this column is associated with a Locator - false otherwize
        /// o ImgList - if present, return value is available in the return display
        /// </summary>
        /// <param name="sColumnHeading"></param>
        public void AddColumn(string sColumnHeading, string sDesc, bool bDefault, bool bHidden, bool bRequired, string sAlignment, bool bLocatable, ImageList ImgList)
        {
            // Passes an empty format, no debug, no property info and the Value property type.
            AddColumn(sColumnHeading, sDesc, bDefault, bHidden, bRequired, sAlignment, "", bLocatable, ImgList, false, null, "", PropertyTypes.Value, 0, "", -1, true, "");
        }

        public void AddColumn(string sColumnHeading, string sDesc, bool bDefault, bool bHidden, bool bRequired, string sAlignment, string sFormat, bool bLocatable, ImageList ImgList, bool bDebug)
        {
            // Adds the format and debug flag; the property and type options keep their defaults.
            AddColumn(sColumnHeading, sDesc, bDefault, bHidden, bRequired, sAlignment, sFormat, bLocatable, ImgList, bDebug, null, "", PropertyTypes.Value, 0, "", -1, true, "");
        }

        /// <summary>
        /// asks user for parameters required to generate a report - after this call, any processes can be
        /// completed to fill in the table with data
        /// </summary>
        /// <returns>true if this object has been initalized with a new report, false if this report was canceld with </returns>
        public bool InitializeUserGeneratedReport()
        {
            // Returns false and does nothing.
            return false;
        }

        /// <summary>
        /// Returns a list of images associated with any column
        /// </summary>
        /// <returns>null if column heading is invalid (or if the column has no images)</returns>
        public ImageList GetColImgList(string sColumnHeading)
        {
            // Unknown headings give -1 and fall through to null.
            int nCol = GetColIndex(sColumnHeading);

            // The column index includes the key column, so 0 is a valid index here.
            if (nCol >= 0 && nCol < ColumnCount)
            {
                return ColumnProperties(nCol).ImgList;
            }

            // Null for an unknown heading; a known column returns the list it was given in
            // AddColumn or SetColImgList.
            return null;
        }

        /// <summary>
        /// Replace or assign an image list for a column
        /// </summary>
        /// <param name="sColumnHeading"></param>
        /// <param name="imgList"></param>
        /// <returns>false if sColumnHeading is not a column in the report</returns>
        public bool SetColImgList(string sColumnHeading, ImageList imgList)
        {
            // Replaces the list the column draws from; image indexes already stored in rows are
            // left as they are.
            int nCol = GetColIndex(sColumnHeading);

            if (nCol >= 0 && nCol < ColumnCount)
            {
                // GetImgForRow reads this list the next time it draws.
                ColumnProperties(nCol).ImgList = imgList;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Generate a verification status symbol for a cell 0 - failed/red-bad, 1 - passed/green-good, 2 - unverified/blankcircl
        /// requires a report default image list or an image list added to the colum with AddColumnOptions
        /// </summary>
        /// <param name="iRow"></param>
        /// <param name="sColumnHeading"> name of the column this cell.</param>
        public bool SelectCellImg(int iRow, string sColumnHeading, int iImg)
        {
            // Table row index. The column must have an image list and iImg must be within its
            // image count, so the default strip limits the indexes its tiles allow.
            int nCol = GetColIndex(sColumnHeading);

            // Every bound is tested before any lookup, so bad input returns false with nothing
            // stored.
            if (nCol >= 0 && nCol < ColumnCount && iRow >= 0 &&
                iRow < RowCount && ColumnProperties(nCol).ImgList != null &&
                iImg >= 0 && iImg < ColumnProperties(nCol).ImgList.Images.Count)
            {
                // The result comes from RowProperties.SetImgIndex.
                return RowProperties(iRow).SetImgIndex(nCol, iImg);
            }
            return false;
        }

        public bool SelectCellImg(int iRow, string sColumnHeading, ReportDefaultSymbols eImg)
        {
            // An enum value equals a tile position in the default strip.
            return SelectCellImg(iRow, sColumnHeading, (int)eImg);
        }

        /// <summary>
        /// Return the image (as an int) associated with a cell;
        /// </summary>
        /// <param name="iRow"></param>
        /// <param name="sColumnHeading"></param>
        /// <returns>-1 if there is no image for this column, or if its out of bounds</returns>
        public int GetSelectedCellImgIndex(int iRow, string sColumnHeading)
        {
            // -1 for a bad row or column, or a column whose list has no images.
            int nCol = GetColIndex(sColumnHeading);

            // Table row index, as in SelectCellImg.
            if (nCol >= 0 && nCol < ColumnCount && iRow >= 0 &&
                iRow < RowCount && ColumnProperties(nCol).ImgList.Images.Count > 0)
            {
                return RowProperties(iRow).GetImgIndex(nCol);
            }
            return -1;
        }

        /// <summary>
        /// turns the sorting with the indvidual report data grid on/off
        /// </summary>
        public bool AllowReportSorting
        {
            get
            {
                // The table style's sort switch; a grid sort reorders the view, which is why the
                // drawing callbacks resolve rows through ViewRowProperties.
                return ReportDataTableStyle.AllowSorting;
            }
            set
            {
                // Takes effect on the grid using this style.
                ReportDataTableStyle.AllowSorting = value;
            }
        }


        /// <summary>
        /// Table row index to RowProperties: column 0 holds the index into m_RowProperties, so the
        /// link survives row deletion. Null for a bad row or a key past the list.
        /// </summary>
        public RowProperties RowProperties(int iRow)
        {
            // Range-checked against the table, not the view.
            if (iRow < 0 || iRow >= RowCount)
            {
                return null;
            }

            // A non-numeric key makes int.Parse throw.
            int iProps = int.Parse((string)m_RDataTable.Rows[iRow][0]);

            // A key outside the list gives null instead of throwing.
            if (iProps >= 0 && iProps < m_RowProperties.Count)
            {
                return (RowProperties)(m_RowProperties[iProps]);
            }

            return null;
        }

        //get the rowproperties of the row at iRow in the view data grid
        public RowProperties ViewRowProperties(int iRow)
        {
            // The same lookup for a DefaultView position, so it follows the current sort and
            // filter.
            if (iRow < 0 || iRow >= ViewRowCount)
            {
                return null;
            }

            // The view row exposes the same column 0 key as the table row.
            int iProps = int.Parse((string)ReportDefaultView[iRow][0]);

            if (iProps >= 0 && iProps < m_RowProperties.Count)
            {
                return (RowProperties)(m_RowProperties[iProps]);
            }

            return null;
        }

        /// <summary>
        /// Table column index to ReportColumn; index 0 is the key column once any column exists.
        /// </summary>
        public ReportColumn ColumnProperties(int iColumn)
        {
            if (iColumn < 0 || iColumn >= ColumnCount)
            {
                return null;
            }

            // Every column is added as a ReportColumn, which the cast relies on.
            return (ReportColumn)m_RDataTable.Columns[iColumn];
        }

        /// <summary>
        /// Returns the column props of a column of the view data grid - if its out of bounds - it returns null
        /// </summary>
        /// <param name="iColumn"></param>
        /// <returns></returns>
        public ReportColumn ViewColumnProperties(int iColumn)
        {
            // Bounded by the included list, not by ViewColumnCount, so before any selection it
            // returns null for every position.
            if (iColumn < 0 || iColumn >= m_iIncludedColNums.Count)
            {
                return null;
            }

            // The view position is mapped through the included list to the table column.
            return (ReportColumn)m_RDataTable.Columns[IncludedColumnNumber(iColumn)];
        }

        /// <summary>
        /// Loads the data from the text defined in art to the datagrid for the report
        /// </summary>
        public bool LoadCSVFile(string sFile)
        {
            // Adds the file's columns and rows to this report, so it is meant for a fresh report;
            // on failure, whatever was added before the error stays in the table.
            CsvFileReader csvReader = new CsvFileReader();

            try
            {
                // The file is read as UTF-8; the reader is closed in the finally block on every
                // path.
                csvReader.Open(sFile, Encoding.UTF8);

                // Read file to determine delimiter and column names.
                if (!csvReader.ReadNextLine())
                {
                    // An empty or unreadable first line shows the line number and fails.
                    MessageBox.Show(string.Format(ReportComponentUIResources.InvalidCSVFileMsg, csvReader.Linenumber), ReportComponentUIResources.InvalidCSVFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    csvReader.Close();
                    return false;
                }
                // Each header name becomes a default, shown, left-aligned column. Without header
                // names the thrown ArgumentNullException is caught by the SystemException handler,
                // which shows its message and returns false.
                if (csvReader.HasColumnsNames)
                {
                    // The first AddColumn also creates the key column, so a file with 3 headings
                    // gives ColumnCount 4.
                    foreach (string col in csvReader.ColumnNames)
                    {
                        // These three exact names mark a column as locatable; the test uses the
                        // untrimmed name.
                        if (col.Equals("Path") || col.Equals("Locator") || col.Equals("Location"))
                        {
                            // A null format and a null image list; AddColumn swaps the null list
                            // for the default symbols.
                            AddColumn(col.Trim(), "", true, false, false, "LEFT", null, true, null, false);
                        }
                        else
                        {
                            // The heading is trimmed before it becomes the column name.
                            AddColumn(col.Trim(), "", true, false, false, "LEFT", null, false, null, false);
                        }
                    }
                }
                else
                    throw new System.ArgumentNullException("ReportReader.HasColumns");

                // read remainder of file, copy values from row into array of strings, then use AddRow to build report.
                do
                {
                    // The body runs first on the line the header check already read, so that
                    // line's values are taken as the first data row.
                    StringCollection TmpMiddleRow = new StringCollection();

                    // An empty slot 0 lines the values up after the key column; AddRow overwrites
                    // it.
                    TmpMiddleRow.Add("");
                    // LineValues holds the parsed fields of the current line.
                    TmpMiddleRow.AddRange(csvReader.LineValues);

                    // The field count plus the key slot.
                    int nValues = csvReader.LineValues.Length + 1;

                    // Sized to the table: a short line leaves trailing nulls, which AddRow turns
                    // into empty strings; for example, 2 values with ColumnCount 4 leave slot 3
                    // empty.
                    string[] saRow = new string[ColumnCount];
                    // Surrounding double quotes are stripped below.
                    char[] charsToTrim = { '"' };

                    // A line with more fields than headings indexes past the array; the resulting
                    // exception is caught as a SystemException and the load fails.
                    for (int iCol = 0; iCol < nValues; iCol++)
                    {
                        // Strips every leading and trailing quote character, for example '"abc"'
                        // becomes 'abc'.
                        saRow[iCol] = TmpMiddleRow[iCol].TrimStart(charsToTrim).TrimEnd(charsToTrim);
                    }

                    // saRow always has ColumnCount entries, so AddRow fails here only if the table
                    // has no columns.
                    if (!AddRow(saRow))
                    {
                        MessageBox.Show(string.Format(ReportComponentUIResources.InvalidCSVFileMsg, csvReader.Linenumber), ReportComponentUIResources.InvalidCSVFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        csvReader.Close();
                        return false;
                    }

                } while (csvReader.ReadNextLine());

                // Comment lines collected by the reader are searched for the heading under the key
                // '1'.
                if (csvReader.CommentLines.Count > 0)
                {
                    // Get returns null when there is no such key, and the heading is then left at
                    // its defaults.
                    if (csvReader.CommentLines.Get("1") != null)
                    {
                        // Expected in the SaveAsCSV form, for example '#(V01.02.00B) My Report,'.
                        string sReportHeading = csvReader.CommentLines.Get("1");

                        // Now parse report heading.
                        sReportHeading = sReportHeading.TrimStart('#').TrimEnd(',').TrimEnd(' ');

                        // A heading under 12 characters has no room for '(V##.##.##X)', so both
                        // the name and the version fall back.
                        if (sReportHeading.Length < 12)
                        {
                            ReportName = "Untitled Report";
                            ReportVersion = "Undefined";
                        }
                        else
                        {
                            // The first 12 characters, for example '(V01.02.00B)', become
                            // 'V01.02.00B' after upper-casing and trimming the parentheses.
                            string sReportVersion = sReportHeading.Substring(0, 12).ToUpper().TrimStart('(').TrimEnd(')');

                            //check to see if this is in a valid version # form
                            if (!Regex.IsMatch(sReportVersion, @"^V\d{2}\.\d{2}\.\d{2}[A-Z]$"))
                            {
                                // 'Undefined' fails the format check in IsVersionGTorEQto, so the
                                // report counts as older than any version it is compared with.
                                ReportVersion = "Undefined";
                            }
                            else
                            {
                                // Stored upper-cased.
                                ReportVersion = sReportVersion;
                            }

                            // The rest after position 12 is the name, for example ' My Report'
                            // becomes 'My Report'.
                            ReportName = sReportHeading.Substring(12, sReportHeading.Length - 12).Trim(' ');
                        }
                    }
                }


            }
            catch (SystemException e)
            {
                // Covers file, parse and indexing errors; the message is shown and the load fails.
                MessageBox.Show(e.Message, ReportComponentUIResources.FileOpenError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            catch (ApplicationException e)
            {
                // Exceptions derived from ApplicationException are handled the same way.
                MessageBox.Show(e.Message, ReportComponentUIResources.FileOpenError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {

                // Runs after the early returns as well as on success.
                csvReader.Close();
                csvReader = null;

            }

            return true;
        }

        /// <summary>
        /// saves the data from the datagrid for this report to a CSV file
        /// </summary>
        public bool SaveAsCSV(string sFilename)
        {
            //do the save here based on contents of the reports datagrid
            try
            {
                //Get the current Table ListSeparator.
                string Delimiter = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                // The delimiter is the current culture's list separator, so files saved under
                // different regional settings can use different delimiters; '#' starts comment
                // lines.
                CsvFileWriter csvWrtr = new CsvFileWriter(Delimiter, '#', false);

                // The file is written as UTF-8.
                csvWrtr.Open(sFilename, Encoding.UTF8);
                // Generate Headings based on column names

                try
                {
                    // Reused for the heading line, then for each header and cell.
                    string temp = string.Empty;

                    // The frame title wins over ReportName when a frame exists.
                    if (Frame != null)
                    {

                        // Gives '(V01.02.00B) Title', the 12-character prefix form that
                        // LoadCSVFile parses back.
                        temp = "(" + ReportVersion + ") " + Frame.Title;
                    }
                    else
                    {
                        // Used for reports without a frame, such as the import's.
                        temp = "(" + ReportVersion + ") " + ReportName;
                    }

                    // Written as a comment line, which is where LoadCSVFile looks for the heading.
                    csvWrtr.WriteCommentLine(temp);

                    temp = string.Empty;

                    // The headers of the shown, exportable columns, in display order; the key
                    // column is created non-exportable and so is left out.
                    ArrayList HeadersList = new ArrayList();

                    // Walks view positions; each is mapped through the included list by
                    // ViewColumnProperties.
                    for (int colCount = 0; colCount < ViewColumnCount; colCount++)
                    {
                        // The same test is applied per cell below, so headers and values stay
                        // aligned.
                        if (ViewColumnProperties(colCount).Exportable)
                        {
                            temp = ViewColumnProperties(colCount).Heading;
                            HeadersList.Add(temp);
                        }
                    }

                    // The header line lists exactly the exportable shown columns.
                    csvWrtr.WriteColumnHeaderLine((string[])HeadersList.ToArray(typeof(string)));

                    // An empty table with at least one real column (the key makes ColumnCount 1)
                    // writes one NoEntries line in place of data.
                    if (RowCount == 0 && ColumnCount > 1)
                    {
                        // Skip table data
                        csvWrtr.WriteLine(new string[1] { ReportComponentUIResources.NoEntries });
                    }
                    else
                    {
                        // One list is reused for each row's values.
                        ArrayList columnData = new ArrayList();

                        // Iterates the DefaultView, so the current filter and sort decide which
                        // rows are written and in what order.
                        for (int rowCount = 0; rowCount < ReportDefaultView.Count; rowCount++)
                        {
                            temp = "";
                            columnData.Clear();

                            // Same column loop as the header, so each value lands under its
                            // heading.
                            for (int colCount = 0; colCount < ViewColumnCount; colCount++)
                            {
                                if (ViewColumnProperties(colCount).Exportable)
                                {
                                    // The view position becomes a table column index before the
                                    // cell is read from the view row.
                                    temp = (string)ReportDefaultView[rowCount][this.IncludedColumnNumber(colCount)];
                                    columnData.Add(temp);
                                }
                            }

                            // Each written line has the same number of fields as the header line.
                            csvWrtr.WriteLine((string[])columnData.ToArray(typeof(string)));
                        }
                    }
                }
                finally
                {
                    // The writer is closed even if writing throws; the outer catch then reports
                    // the error.
                    csvWrtr.Close();
                }

                // True once the whole file is written and closed.
                return true;
            }
            catch (SystemException e)
            {
                // I/O and other SystemException errors are shown in a message box and give false.
                MessageBox.Show(e.Message, ReportComponentUIResources.FileSaveError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }
        #endregion

        /// <summary>
        /// import setting from a CSV file
        /// </summary>
        #region Import

        /// <summary>
        /// Checks if the max number of allowed errors and warnings has been reached
        /// </summary>
        /// <param name="nWrnErrCnt">number of errors and warnings</param>
        /// <returns></returns>
        private bool IsMaxWrnErrCount(ref int nWrnErrCnt)
        {
            // Counts an error or warning and, once the count passes 200, asks whether to go on.
            // Yes resets the count, allowing another 200; No returns true, and the import then
            // returns at once through CheckForSuccess.
            if (++nWrnErrCnt > 200)
            {
                // Only the reply matters.
                DialogResult DR;
                DR = MessageBox.Show(ReportComponentUIResources.IoReportWrnErrLmtReachedMsg,
                    ReportComponentUIResources.IoReportLmtReachedHdr, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                // The count is passed by reference, so the reset reaches the caller.
                if (DR == DialogResult.Yes)
                {
                    // Continuing clears the count, so the next prompt comes after 201 more
                    // reports.
                    nWrnErrCnt = 0;
                    return false;
                }
                // True tells the import to stop.
                return true;
            }
            return false;
        }

        /// <summary>
        /// The import's cell read: a trimmed value, or null when the column is absent or the row is
        /// out of range. Callers treat null as 'column not in file' and an empty string as 'cell
        /// left blank'.
        /// </summary>
        private string GetCellValue(int irow, string colName)
        {
            string slValue = string.Empty;

            // Trimming means a cell of spaces reads as empty.
            if ((slValue = GetValue(irow, colName)) != null)
                return slValue.Trim();

            return null;
        }

        /// <summary>
        /// Sets one parameter under the row's locator from a cell value, if it differs. It returns
        /// whether a value changed and throws with a message for an unknown locator, a
        /// non-modifiable parameter or a value outside its enumeration. A blank or null cell
        /// returns false without any lookup.
        /// </summary>
        private bool ImportParameter(IPoint currentPoint, Locator currentLoc, string sTarget, string colName, string cellValue, IControllerDevice controllerDevice)
        {
            // Stays false unless a different value is written.
            bool bChanged = false;

            // Blank or absent cells skip the whole lookup.
            if (cellValue != "" && cellValue != null)
            {
                // The target is appended as one more locator part, for example the point locator
                // plus '|Parameter:Low_Input'.
                Locator parameterLoc = new Locator(currentLoc.Location.ToString() + "|" + sTarget);

                // The same Find call and depth argument as the row lookup.
                ILocatable locatableObj = controllerDevice.DistributedIO.Find(parameterLoc, 2);
                // The message is built from the invalid-locator resource; the caller in
                // ImportReport reports it as an error for that cell.
                if (locatableObj == null)
                {
                    // Thrown, not returned, so the caller's catch colors the cell and counts the
                    // error.
                    throw new Exception(string.Format(ReportComponentUIResources.IoReportInvalidLocator, parameterLoc.Location));
                }

                // A found object that is not a parameter is ignored and the method returns false.
                if (locatableObj is IParameter)
                {
                    string errMsg = string.Empty;
                    // CheckModify reports a read-only property by throwing; only that exception
                    // type is caught here.
                    try
                    {
                        // Checks the 'Value' property on the found object.
                        PropertyModifiableInfo.CheckModify("Value", locatableObj as IModifiable);
                    }
                    catch (GEException e)
                    {
                        errMsg = e.Message;
                    }
                    // An empty message means the value may be changed.
                    if (errMsg == string.Empty)
                    {
                        IParameter parameter = locatableObj as IParameter;
                        // Enumerated parameters accept only one of their listed values.
                        if (parameter.HasEnumerations)
                        {
                            // A listed value is written only if it differs from the current one.
                            if (parameter.Enumerations.Contains(cellValue))
                            {
                                // An equal value leaves bChanged false.
                                if (parameter.Value != cellValue)
                                {
                                    parameter.Value = cellValue;
                                    bChanged = true;
                                }
                            }
                            else
                            {
                                throw new Exception(string.Format(ReportComponentUIResources.IoReportInvalidEnumValue, colName, cellValue));
                            }
                        }
                        else if (parameter.Value != cellValue)
                        {
                            parameter.Value = cellValue;
                            bChanged = true;
                        }
                    }
                    else
                    {
                        // The modify-check message is rethrown so the caller reports it against
                        // this column.
                        throw new Exception(errMsg);
                    }
                }

            }

            // The caller ORs this into componentChanged.
            return bChanged;
        }

        /// <summary>
        /// Returns the error text for the first character that is not a letter or digit, or empty
        /// when every character passes; an empty code passes.
        /// </summary>
        private string ValidatedBarCodeCharacters(string sBarcode)
        {
            // Char.IsLetterOrDigit also accepts non-Latin letters and digits.
            foreach (char cRef in sBarcode)
            {
                // Stops at the first bad character, so only that one is named.
                if (!Char.IsLetterOrDigit(cRef))
                {
                    return string.Format(ReportComponentUIResources.BarcodeCharError, cRef);
                }
            }
            // The empty string means valid.
            return string.Empty;
        }

        /// <summary>
        /// A bar code must have at most 7 characters, all letters or digits; returns the error text
        /// or empty. An empty part, for example the middle of 'A1;;B2', passes and is later padded
        /// to seven zeros.
        /// </summary>
        private string BarCodeValidation(string sBarcode)
        {
            // Stays empty when both checks pass.
            string errMsg = string.Empty;
            // Valid bar code should be at most 7 characters long
            if (sBarcode.Length > 7)
            {
                // The length limit is formatted into the message.
                errMsg = string.Format(ReportComponentUIResources.IoRepImpErrBarcodeLen, 7);
            }
            else if (ValidatedBarCodeCharacters(sBarcode) != string.Empty)
            {
                // The character check runs twice, once as the test and once for the message.
                errMsg = ValidatedBarCodeCharacters(sBarcode);
            }
            return errMsg;
        }

        /// <summary>
        /// Loads a CSV file into a new frameless report and imports it. It returns null if the
        /// device or its distributed I/O is missing or the file fails to load; on those paths
        /// reportImportResults is not assigned.
        /// </summary>
        public static IReport ImportReport(string fullFilePath, IControllerDevice controllerDevice, ReportType reportType, IErrorContext errorContext, ref ReportImportResults reportImportResults, ref bool componentChanged)
        {
            // A null frame keeps GetImgForRow and the dialogs' owners out of the import.
            Report report = new Report(null);
            // LoadCSVFile shows its own message box on failure before null is returned.
            if (controllerDevice == null || controllerDevice.DistributedIO == null || !report.LoadCSVFile(fullFilePath))
            {
                return null;
            }
            // The name is the import resource text joined to the device name with '_'.
            report.ReportName = string.Format("{0}_{1}", ReportComponentUIResources.IoImportReportText, controllerDevice.Name);
            // The loaded table is imported and the report itself is returned as the result.
            return ImportReport(report, controllerDevice, reportType, errorContext, ref reportImportResults, ref componentChanged);
        }

        /// <summary>
        /// Imports a Report CSV file into a GEDevice.
        /// </summary>
        /// <param name="report"></param>
        /// <param name="controllerDevice"></param>
        /// <param name="reportType"></param>
        /// <param name="errorContext"></param>
        public static IReport ImportReport(Report report, IControllerDevice controllerDevice, ReportType reportType, IErrorContext errorContext, ref ReportImportResults reportImportResults, ref bool componentChanged)
        {
            // Applies each row of a loaded report to the controller's distributed I/O. Per row:
            // resolve the locator, dispatch on the object's kind, write each known column if it
            // differs and may be modified, and color and log each failure. It returns the report
            // with a result code, or null when the user declines an old-version file.
            if (controllerDevice == null || controllerDevice.DistributedIO == null || report == null)
            {
                return null;
            }

            // Every locator lookup below goes through this object.
            IDistributedIO dio = controllerDevice.DistributedIO;
            IInternalPoint currentIntPt = null;
            IPoint currentPt = null;
            IExtraCircuit currentEC = null;
            IParameter currentParam = null;
            IScrew currentScrew = null;
            IJumper currentJumper = null;
            ISense currentSense = null;
            // The row locator last resolved; consecutive rows with the same locator reuse the
            // object found for the first of them.
            Locator currentLoc = null;

            // Reset before each column so an old message is not reported again.
            string errMsg = string.Empty;
            // Slots: 0 LAN module name, 1 port name (sub-assembly only), 2 terminal board name, 3
            // aux position as text. They are updated at the end of each point row, so module bar
            // codes and TB locations are applied once per run of rows on the same module or board.
            string[] prevLocatorValues = new string[4] { string.Empty, string.Empty, string.Empty, string.Empty };
            string colName = "";
            string strTemp = "";
            string parameterString = "";
            string barcodeErrorMsg = string.Empty;
            // One count for the whole import, for both errors and warnings.
            int errorWarningCount = 0;
            // Makes sure the old-version question is asked at most once per import.
            bool versionWarningAccepted = false;
            // Set to true by each write to the device model.
            componentChanged = false;

            // Rename 1st column to name if version < 01.02.00B
            // if version equal or greater, rename 1st column to Locator, but make sure it still handles the old name too
            string sCurLocColName = "Locator";
            // Files older than V01.02.00B, or with an undefined version, keep the locator in a
            // 'Name' column. The user is asked once; No ends the import with the result Unknown
            // and returns null.
            if (!report.IsVersionGTorEQto("V01.02.00B"))
            {
                // Every later locator read uses this column name.
                sCurLocColName = "Name";
                DialogResult eAnswer;
                eAnswer = MessageBox.Show(ReportComponentUIResources.IoReportVersionWarningMsg,
                    ReportComponentUIResources.IoReportVersionWarningHdr, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                // Declining stops before any row is touched.
                if (eAnswer == DialogResult.No)
                {
                    reportImportResults = ReportImportResults.Unknown;
                    return null;
                }
                // Later old-version checks see this and do not ask again.
                versionWarningAccepted = true;
            }

            // Import each row of the spreadsheet
            for (int i = 0; i < report.RowCount; i++)
            {
                // Each row has its own try, so a failure in one row is logged and the loop goes on
                // to the next.
                try
                {
                    strTemp = "";
                    // Multi-module cells hold up to three values separated by semicolons.
                    char[] semiColonSeparators = new char[] { ';' };

                    //Lets try to create a locator without throwing an exception.
                    if ((strTemp = report.GetCellValue(i, sCurLocColName)) != "" && strTemp != null)
                    {
                        // The locator is parsed, then rebuilt as this controller's location plus
                        // the part returned by Location.ToString(2), so the file's device name
                        // does not matter. The rebuilt text is written back into the cell before
                        // the lookup.
                        Locator loc = new Locator(strTemp);

                        //the key figure should always be the systems name
                        loc = new Locator(controllerDevice.Location.ToString() + "|" + loc.Location.ToString(2));

                        //edit the value so that it shows that the extra columns have been appended
                        //AND the format will be corrected to the new format
                        report.SetValue(i, sCurLocColName, loc.Location.ToString());

                        //do one for each point - don't need to do all 4 points again
                        if (loc != currentLoc)
                        {
                            // A new locator: all current object references are cleared before the
                            // lookup so no earlier row's object is used.
                            currentLoc = loc;
                            currentIntPt = null;
                            currentPt = null;
                            currentEC = null;
                            currentParam = null;

                            // The result's interface type decides which sections below run.
                            ILocatable locatableObj = dio.Find(loc, 2);
                            // An unknown locator colors the locator cell red, logs an error and
                            // skips to the next row without counting toward the limit.
                            if (locatableObj == null)
                            {
                                // Colors only the locator cell; the catch below colors the whole
                                // row for its invalid-locator case.
                                report.SetCellColor(i, sCurLocColName, Color.Red);
                                report.ReportError(currentLoc, colName, string.Format(ReportComponentUIResources.IoReportInvalidLocator, currentLoc.Location), i, errorContext, reportType);
                                // Leaves the rest of the row unprocessed.
                                continue;
                            }
                            else if (locatableObj is IInternalPoint)
                            {
                                // Internal Point
                                currentIntPt = locatableObj as IInternalPoint;
                                // Internal points are tested before IPoint because an internal
                                // point is also an IPoint; the assignment to currentPt further
                                // down relies on that. Testing it first keeps internal points out
                                // of the module and terminal-board section.
                                currentEC = null;
                                currentParam = null;

                                // Only one current reference is set per resolved locator.
                                currentPt = null;
                            }
                            else if (locatableObj is IPoint)
                            {
                                // Regular Point
                                currentPt = locatableObj as IPoint;
                                // A regular point runs the module, terminal-board, sense, analog
                                // and informational-column sections.
                                currentEC = null;
                                currentParam = null;
                                currentIntPt = null;
                            }
                            else if (locatableObj is IExtraCircuit)
                            {
                                // Extra Circuit
                                currentEC = locatableObj as IExtraCircuit;
                                // Extra circuits only reach the screw section.
                                currentPt = null;
                                currentParam = null;
                                currentIntPt = null;
                            }
                            else if (locatableObj is IParameter)
                            {
                                // Parameter
                                currentParam = locatableObj as IParameter;
                                // Parameter rows run the Config Value section and may borrow their
                                // parent point for the tag, variable, jumper and screw sections.
                                currentPt = null;
                                currentEC = null;
                                currentIntPt = null;
                            }
                        }

                        // Point-only section: module bar codes, group and position, sense, analog
                        // parameters, ranges and the informational checks.
                        if (currentPt != null)
                        {
                            // A point on a sub-assembly module is compared through its parent
                            // port's module for group and name, and its port name takes part in
                            // change tracking.
                            bool isPointAttachedToSubAssembly = currentPt.PointsLanModule.IsSubAssembly;

                            #region Bar Code Integrity Check
                            // colName also tells the catch block which cell to color if an
                            // unexpected exception escapes.
                            colName = "BarCode";
                            // Cleared so an earlier row's bar-code message is not reused.
                            barcodeErrorMsg = string.Empty;

                            // Setting bar codes
                            if ((strTemp = report.GetCellValue(i, colName)) != "" && strTemp != null)
                            {
                                // Needs a selected terminal board, and the module (or module and
                                // port) must differ from the previous point row's; later rows on
                                // the same module skip the bar codes.
                                if (currentPt.PointsLanModule.SelectedTerminalBoard != null && report.HasRowItemChanged(loc, prevLocatorValues, "LanModule", isPointAttachedToSubAssembly))
                                {
                                    // TBS and TBHSSL terminal boards take one code per I/O pack;
                                    // every other board takes one code.
                                    int iNumBarcode = DeviceUtil.isTBSType(currentPt.PointsLanModule.SelectedTerminalBoard) || DeviceUtil.isTBHSSLType(currentPt.PointsLanModule.SelectedTerminalBoard) ? currentPt.PointsLanModule.NumberOfIoPacks : 1;
                                    // At most 4 parts, so any extra text gathers in a fourth part,
                                    // which the count check then rejects; 'A1;B2' gives 2 parts.
                                    string[] barcodes = strTemp.Split(semiColonSeparators, 4);

                                    // Spaces around each code are removed before validation.
                                    for (int count = 0; count < barcodes.Length; ++count)
                                    {
                                        barcodes[count] = barcodes[count].Trim();
                                    }

                                    // Fails when the code count is outside 1 to 3 or differs from
                                    // the expected count; for example, 2 codes for a 1-pack
                                    // module.
                                    if (barcodes == null || barcodes.Length > 3 || barcodes.Length < 1 || barcodes.Length != iNumBarcode)
                                    {
                                        // Logged against the bar-code cell, which is colored red.
                                        report.ReportError(currentLoc, colName, ReportComponentUIResources.IoRepImpErrNumOfBarcodes, i, errorContext, reportType);
                                        // Each logged problem counts toward the limit; stopping
                                        // returns the current outcome.
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                    else
                                    {
                                        // The first invalid code stops the check, so only its
                                        // message is reported.
                                        foreach (string barcode in barcodes)
                                        {
                                            // Checks length and characters for each code.
                                            barcodeErrorMsg = report.BarCodeValidation(barcode);
                                            if (barcodeErrorMsg != string.Empty)
                                            {
                                                break;
                                            }
                                        }
                                        // Only fully valid code lists go on to the modify check.
                                        if (barcodeErrorMsg == string.Empty)
                                        {

                                            // Sets the new bar code
                                            try
                                            {
                                                // The module's 'BarCodes' property must be
                                                // modifiable; otherwise its message is reported.
                                                PropertyModifiableInfo.CheckModify("BarCodes", currentPt.PointsLanModule as IModifiable);
                                            }
                                            catch (GEException e)
                                            {
                                                // The modify check's message is kept as the error
                                                // text.
                                                barcodeErrorMsg = e.Message;
                                            }
                                            // The module allows the change.
                                            if (barcodeErrorMsg == string.Empty)
                                            {

                                                // Three slots are always written, whatever the
                                                // number of packs.
                                                string[] barcodeValues = new string[3] { string.Empty, string.Empty, string.Empty };
                                                // Each code is normalised in place before it is
                                                // copied into its slot.
                                                for (int count = 0; count < barcodes.Length; ++count)
                                                {
                                                    // Short codes get leading zeros and are upper-cased,
                                                    // for example 'ab12' becomes '000AB12'.
                                                    if (barcodes[count].Length < 7)
                                                    {
                                                        // Padding comes before upper-casing; the result is
                                                        // the same either way.
                                                        barcodes[count] = barcodes[count].PadLeft(7, '0');
                                                        barcodes[count] = barcodes[count].ToUpper();
                                                    }
                                                    else
                                                    {
                                                        barcodes[count] = barcodes[count].ToUpper();
                                                    }

                                                    // Slots past the code count keep the empty string
                                                    // until the copy below.
                                                    barcodeValues[count] = barcodes[count];
                                                }

                                                // One code fills all three slots; two codes put the
                                                // first into the third slot.
                                                if (iNumBarcode == 1)
                                                {
                                                    // on single module IO copy barcode to all array elements
                                                    barcodeValues[1] = barcodeValues[0];
                                                    // Example: 'a1' on a 1-pack module gives three
                                                    // copies of '00000A1'.
                                                    barcodeValues[2] = barcodeValues[0];
                                                }
                                                else if (iNumBarcode == 2)
                                                {
                                                    // on two module IO copy 1st barcode to 3rd array element. 3rd barcode is for RPM
                                                    barcodeValues[2] = barcodeValues[0];
                                                }

                                                // The array is written only if some slot differs, so
                                                // unchanged modules do not set componentChanged.
                                                bool changed = false;
                                                // Compares slot by slot with the module's current
                                                // bar codes.
                                                for (int count = 0; count < barcodeValues.Length; ++count)
                                                {
                                                    if (currentPt.PointsLanModule.BarCodes[count] != barcodeValues[count])
                                                    {
                                                        changed = true;
                                                        break;
                                                    }
                                                }

                                                // Writes all three slots together.
                                                if (changed)
                                                {
                                                    // Assigns the whole array in one step.
                                                    currentPt.PointsLanModule.BarCodes = barcodeValues;

                                                    // Marks the device model as changed for the caller.
                                                    componentChanged = true;
                                                }
                                            }
                                            else
                                            {
                                                // A modify-check failure is logged against the
                                                // bar-code cell.
                                                report.ReportError(currentLoc, colName, barcodeErrorMsg, i, errorContext, reportType);
                                                if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                                {
                                                    return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A length or character failure is logged with the
                                            // first bad code's message.
                                            report.ReportError(currentLoc, colName, barcodeErrorMsg, i, errorContext, reportType);
                                            if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                            {
                                                return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                            }
                                        }
                                    }
                                }
                            }


                            #endregion


                            #region Group Name

                            // Setting LAN Module group

                            colName = "Group Name";
                            // Cleared before the group name is checked.
                            errMsg = string.Empty;

                            // If old report version, refer to the Panel Name column instead
                            if (!report.IsVersionGTorEQto("V02.00.04B"))
                            {
                                // Files older than V02.00.04B name this column 'Panel Name'; the
                                // shared prompt is shown only if the earlier version question was
                                // not answered.
                                colName = "Panel Name";
                                // Defaults to Yes, so no prompt means go on.
                                DialogResult eAnswer = DialogResult.Yes;
                                // Asks only if no version prompt was answered earlier in this
                                // import.
                                if (!versionWarningAccepted)
                                {
                                    eAnswer = MessageBox.Show(ReportComponentUIResources.IoReportVersionWarningMsg,
                                        ReportComponentUIResources.IoReportVersionWarningHdr, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                                }
                                // No stops the import with the result so far.
                                if (eAnswer == DialogResult.No)
                                {
                                    return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                }
                                // Later old-version checks will not ask again.
                                versionWarningAccepted = true;
                            }

                            // A blank or absent cell leaves the group unchanged.
                            if ((strTemp = report.GetCellValue(i, colName)) != "" && strTemp != null)
                            {
                                // Compared with the module's own group when it is not on a
                                // sub-assembly, or with the parent port's module's group when it
                                // is; an equal name does nothing.
                                if ((currentPt.PointsLanModule.GroupName != strTemp && !isPointAttachedToSubAssembly) ||
                                    (currentPt.PointsLanModule.PortThatThisLanModuleIsAttachedTo != null &&
                                    currentPt.PointsLanModule.PortThatThisLanModuleIsAttachedTo.IPortLanModule.GroupName != strTemp && isPointAttachedToSubAssembly))
                                {
                                    // The check is made on the point's own module in both cases.
                                    try
                                    {
                                        PropertyModifiableInfo.CheckModify("GroupName", currentPt.PointsLanModule as IModifiable);
                                    }
                                    catch (GEException e)
                                    {
                                        errMsg = e.Message;
                                    }
                                    // The module may be changed.
                                    if (errMsg == string.Empty)
                                    {
                                        // Groups are never created here; the name must match an
                                        // existing LAN module group exactly.
                                        bool existsGroup = false;
                                        // Searches the distributed I/O's existing LAN module
                                        // groups.
                                        foreach (IHardwareGroup group in dio.HardwareGroups(HardwareGroupType.LanModuleGroup))
                                        {
                                            if (strTemp == group.Name)
                                            {
                                                existsGroup = true;
                                                break;
                                            }
                                        }

                                        // A matching group was found by exact name.
                                        if (existsGroup)
                                        {
                                            // The point's own module is added to the group.
                                            dio.AddLanModuleToGroup(currentPt.PointsLanModule, strTemp);
                                            // A selected terminal board gets the same group name
                                            // as its module.
                                            if (currentPt.PointsLanModule.SelectedTerminalBoard != null)
                                            {
                                                currentPt.PointsLanModule.SelectedTerminalBoard.GroupName = strTemp;
                                            }
                                            // Moving groups resets the module's HART polling
                                            // address.
                                            currentPt.PointsLanModule.ResetHartPollingAddress();
                                            componentChanged = true;
                                        }
                                        else
                                        {
                                            // An unknown group name becomes an error instead of a
                                            // new group.
                                            errMsg = ReportComponentUIResources.IoReportInvalidGroup;
                                        }
                                    }

                                    // Both the modify-check failure and the unknown group reach
                                    // this log step.
                                    if (errMsg != string.Empty)
                                    {
                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region Position In Group

                            // Setting LAN Module panel and position

                            colName = "TB Location";
                            // Cleared before the TB location is checked.
                            errMsg = string.Empty;

                            // if old report version, refer to panel location instead
                            if (!report.IsVersionGTorEQto("V02.00.01M"))
                            {
                                // Files older than V02.00.01M name this column 'Panel Location';
                                // same one-time prompt as above.
                                colName = "Panel Location";
                                DialogResult eAnswer = DialogResult.Yes;
                                if (!versionWarningAccepted)
                                {
                                    eAnswer = MessageBox.Show(ReportComponentUIResources.IoReportVersionWarningMsg,
                                        ReportComponentUIResources.IoReportVersionWarningHdr,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                                }
                                if (eAnswer == DialogResult.No)
                                {
                                    return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                }
                                versionWarningAccepted = true;
                            }

                            // Runs only for a point with a terminal board, a non-blank cell, and a
                            // module, port, board or aux position that differs from the previous
                            // point row's.
                            if ((strTemp = report.GetCellValue(i, colName)) != "" && strTemp != null &&
                                currentPt.PointsTerminalBoard != null && report.HasRowItemChanged(loc, prevLocatorValues, "TerminalBoard",
                                isPointAttachedToSubAssembly, currentPt.PointsTerminalBoard.AuxPosition))
                            {
                                // Cleared again for this check.
                                errMsg = string.Empty;
                                // The TBS check is made on the point's board and the TBHSSL check
                                // on the module's selected board; either gives one location per
                                // I/O pack.
                                int iNumOfTB = DeviceUtil.isTBSType(currentPt.PointsTerminalBoard) || DeviceUtil.isTBHSSLType(currentPt.PointsLanModule.SelectedTerminalBoard) ? currentPt.PointsLanModule.NumberOfIoPacks : 1;

                                // At most 4 parts, as for the bar codes; values are not trimmed
                                // here.
                                string[] terminalLocations = strTemp.Split(semiColonSeparators, 4);

                                // The count must be 1 to 3 and match the expected count.
                                if (terminalLocations == null || terminalLocations.Length > 3 || terminalLocations.Length < 1 || terminalLocations.Length != iNumOfTB)
                                {
                                    report.ReportError(currentLoc, colName, ReportComponentUIResources.IoRepImpErrNumOfTBLocations, i, errorContext, reportType);
                                    if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                    {
                                        return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                    }
                                }
                                else
                                {
                                    // The check is made on the terminal board's 'PositionInGroup'
                                    // property.
                                    try
                                    {
                                        PropertyModifiableInfo.CheckModify("PositionInGroup", currentPt.PointsTerminalBoard as IModifiable);
                                    }
                                    catch (GEException e)
                                    {
                                        errMsg = e.Message;
                                    }

                                    // The board may be changed.
                                    if (errMsg == string.Empty)
                                    {

                                        // Three slots, filled the same way as the bar codes but
                                        // without padding or upper-casing.
                                        string[] positionValues = new string[3] { string.Empty, string.Empty, string.Empty };
                                        for (int count = 0; count < terminalLocations.Length; ++count)
                                        {
                                            positionValues[count] = terminalLocations[count];
                                        }

                                        // One location fills all three slots; two locations put
                                        // the first into the third slot.
                                        if (iNumOfTB == 1)
                                        {
                                            // on single module IO copy TB location to all array elements
                                            positionValues[1] = terminalLocations[0];
                                            // Example: 'P3' on a single-pack board gives
                                            // ['P3','P3','P3'].
                                            positionValues[2] = terminalLocations[0];
                                        }
                                        else if (iNumOfTB == 2)
                                        {
                                            // on two module IO copy 1st terminal location to 3rd array element. 3rd location is for RPM
                                            positionValues[2] = terminalLocations[0];
                                        }

                                        // Written only when some slot differs from the board's
                                        // current positions.
                                        bool changed = false;
                                        for (int count = 0; count < positionValues.Length; ++count)
                                        {
                                            if (currentPt.PointsTerminalBoard.PositionInGroup[count] != positionValues[count])
                                            {
                                                changed = true;
                                                break;
                                            }
                                        }

                                        // Assigns all three positions together.
                                        if (changed)
                                        {
                                            // Marks the device model as changed for the caller.
                                            currentPt.PointsTerminalBoard.PositionInGroup = positionValues;

                                            componentChanged = true;
                                        }
                                    }
                                    else
                                    {
                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region Sense

                            // The sense value, for points with at least one sense.
                            colName = "Sense";
                            // Cleared before the sense value is checked.
                            errMsg = string.Empty;

                            // Setting the Sense Resistor value of the LAN Module
                            if ((strTemp = report.GetCellValue(i, colName)) != "" && strTemp != null)
                            {
                                // Cleared so no earlier row's sense is used.
                                currentSense = null;
                                // Only the point's first sense is considered; a point with no
                                // senses ignores this cell without an error.
                                if (currentPt.Senses.Length > 0)
                                {
                                    currentSense = currentPt.Senses[0];
                                }

                                // A blank or absent cell never reaches here.
                                if (currentSense != null)
                                {
                                    // The value must match one of the sense's listed values
                                    // exactly.
                                    ArrayList senseVals = new ArrayList(currentSense.Values);
                                    // A value not in the list is logged as an error.
                                    if (!senseVals.Contains(strTemp))
                                    {
                                        // The message shows the column, the locator and the
                                        // sense's current value.
                                        report.ReportError(currentLoc, colName, string.Format(ReportComponentUIResources.IoReportInvalidEnumValue, colName, currentLoc.Location, currentSense.SelectedValue), i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                    else if (currentSense.SelectedValue != strTemp)
                                    {

                                        // Checked only when the value is allowed and differs from
                                        // the current one.
                                        try
                                        {
                                            PropertyModifiableInfo.CheckModify("SelectedValue", currentSense as IModifiable);
                                        }
                                        catch (GEException e)
                                        {
                                            errMsg = e.Message;
                                        }
                                        if (errMsg == string.Empty)
                                        {

                                            // Marks the device model as changed for the caller.
                                            currentSense.SelectedValue = strTemp;
                                            componentChanged = true;

                                        }
                                        else
                                        {
                                            report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                            if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                            {
                                                return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion

                            #region Config Type
                            // (Mostly for AI/AO/AMA/AMAA)
                            if (currentPt.IOTypeDir == IOTypeDirs.AI || currentPt.IOTypeDir == IOTypeDirs.AO)
                            {
                                // Setting configuration type parameter
                                colName = "Config Type";
                                // Analog points only: AI uses the InputType, Low_Input and
                                // High_Input parameters, and AO uses Output_MA, Low_MA and
                                // High_MA. Each parameter has its own try, so a failure in one
                                // column does not stop the next.
                                errMsg = string.Empty;

                                // The Config Type column.
                                try
                                {
                                    // The parameter name follows the point's I/O direction.
                                    parameterString = currentPt.IOTypeDir == IOTypeDirs.AI ? "Parameter:InputType" : "Parameter:Output_MA";
                                    // A blank cell returns false; any change ORs into
                                    // componentChanged.
                                    componentChanged |= report.ImportParameter(currentPt, currentLoc, parameterString, colName, report.GetCellValue(i, colName), controllerDevice);
                                }
                                catch (Exception e)
                                {
                                    // ImportParameter signals unknown locators, read-only values
                                    // and bad enumerations by throwing; each becomes a red cell
                                    // and a counted error.
                                    report.ReportError(currentLoc, colName, e.Message, i, errorContext, reportType);
                                    if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                    {
                                        return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                    }
                                }

                                // Setting low type parameter
                                colName = "Raw Low";
                                // The Raw Low column, cleared before its check.
                                errMsg = string.Empty;

                                try
                                {
                                    // The raw low limit, by direction.
                                    parameterString = currentPt.IOTypeDir == IOTypeDirs.AI ? "Parameter:Low_Input" : "Parameter:Low_MA";
                                    componentChanged |= report.ImportParameter(currentPt, currentLoc, parameterString, colName, report.GetCellValue(i, colName), controllerDevice);
                                }
                                catch (Exception e)
                                {
                                    report.ReportError(currentLoc, colName, e.Message, i, errorContext, reportType);
                                    if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                    {
                                        return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                    }
                                }

                                // Setting Engr low type parameter
                                colName = "Engr Low";
                                errMsg = string.Empty;

                                try
                                {
                                    // The engineering limits use the same parameter names for AI
                                    // and AO.
                                    parameterString = "Parameter:Low_Value";
                                    componentChanged |= report.ImportParameter(currentPt, currentLoc, parameterString, colName, report.GetCellValue(i, colName), controllerDevice);
                                }
                                catch (Exception e)
                                {
                                    report.ReportError(currentLoc, colName, e.Message, i, errorContext, reportType);
                                    if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                    {
                                        return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                    }
                                }

                                // Setting high type parameter
                                colName = "Raw High";
                                errMsg = string.Empty;

                                try
                                {
                                    // The raw high limit, by direction.
                                    parameterString = currentPt.IOTypeDir == IOTypeDirs.AI ? "Parameter:High_Input" : "Parameter:High_MA";
                                    componentChanged |= report.ImportParameter(currentPt, currentLoc, parameterString, colName, report.GetCellValue(i, colName), controllerDevice);
                                }
                                catch (Exception e)
                                {
                                    report.ReportError(currentLoc, colName, e.Message, i, errorContext, reportType);
                                    if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                    {
                                        return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                    }
                                }

                                // Setting Engr high type parameter
                                colName = "Engr High";
                                errMsg = string.Empty;

                                try
                                {
                                    // The engineering high limit, same for both directions.
                                    parameterString = "Parameter:High_Value";
                                    componentChanged |= report.ImportParameter(currentPt, currentLoc, parameterString, colName, report.GetCellValue(i, colName), controllerDevice);
                                }
                                catch (Exception e)
                                {
                                    report.ReportError(currentLoc, colName, e.Message, i, errorContext, reportType);
                                    if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                    {
                                        return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                    }
                                }
                            }
                            #endregion

                            #region State vs Event Determination

                            // Setting state vs event determination parameter
                            colName = "SeqOfEvents";
                            // Applied to every point, not only analog ones.
                            errMsg = string.Empty;

                            // Its own try, like the analog parameters.
                            try
                            {
                                // A non-blank cell on a point without this parameter makes
                                // ImportParameter throw an invalid-locator error.
                                parameterString = "Parameter:SeqOfEvents";
                                // Blank cells leave the parameter alone.
                                componentChanged |= report.ImportParameter(currentPt, currentLoc, parameterString, colName, report.GetCellValue(i, colName), controllerDevice);
                            }
                            catch (Exception e)
                            {
                                report.ReportError(currentLoc, colName, e.Message, i, errorContext, reportType);
                                if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                {
                                    return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                }
                            }

                            #endregion

                            #region Engr Range
                            // (Mostly for AI/AO/AMA/AMAA)
                            if (currentPt.ConnectedVariable != null && !currentPt.ConnectedVariable.IsUndefined)
                            {
                                // Setting low level entry limit
                                colName = "Entry Low";
                                // The connected variable's entry and display limits, parsed as
                                // numbers; this block runs only for a connected variable that is
                                // defined.
                                errMsg = string.Empty;

                                // A blank or absent cell skips the limit.
                                if ((strTemp = report.GetCellValue(i, colName)) != "" && strTemp != null)
                                {

                                    // The variable's 'EntryLowLimit' property must be modifiable.
                                    try
                                    {
                                        PropertyModifiableInfo.CheckModify("EntryLowLimit", currentPt.ConnectedVariable as IModifiable);
                                    }
                                    catch (GEException e)
                                    {
                                        errMsg = e.Message;
                                    }
                                    // The variable may be changed.
                                    if (errMsg == string.Empty)
                                    {
                                        // Double.Parse uses the current culture, so '1,5' and
                                        // '1.5' read differently under different regional
                                        // settings; text that does not parse becomes an error for
                                        // this cell.
                                        try
                                        {
                                            // Numeric comparison, so '10' and '10.0' count as
                                            // equal and write nothing.
                                            if (currentPt.ConnectedVariable.EntryLowLimit != Double.Parse(strTemp))
                                            {
                                                currentPt.ConnectedVariable.EntryLowLimit = Double.Parse(strTemp);
                                                componentChanged = true;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            report.ReportError(currentLoc, colName, e.Message, i, errorContext, reportType);
                                            if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                            {
                                                return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                }

                                // Setting high level entry limit
                                colName = "Entry High";
                                // Entry High follows the same pattern for the upper entry limit.
                                errMsg = string.Empty;

                                if ((strTemp = report.GetCellValue(i, colName)) != "" && strTemp != null)
                                {

                                    try
                                    {
                                        PropertyModifiableInfo.CheckModify("EntryHighLimit", currentPt.ConnectedVariable as IModifiable);
                                    }
                                    catch (GEException e)
                                    {
                                        errMsg = e.Message;
                                    }

                                    if (errMsg == string.Empty)
                                    {
                                        try
                                        {
                                            if (currentPt.ConnectedVariable.EntryHighLimit != Double.Parse(strTemp))
                                            {
                                                currentPt.ConnectedVariable.EntryHighLimit = Double.Parse(strTemp);
                                                componentChanged = true;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            report.ReportError(currentLoc, colName, e.Message, i, errorContext, reportType);
                                            if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                            {
                                                return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                }

                                // Setting low level display range
                                colName = "Display Low";
                                // Display Low follows the same pattern for the lower display
                                // range.
                                errMsg = string.Empty;

                                if ((strTemp = report.GetCellValue(i, colName)) != "" && strTemp != null)
                                {

                                    try
                                    {
                                        PropertyModifiableInfo.CheckModify("DisplayLow", currentPt.ConnectedVariable as IModifiable);
                                    }
                                    catch (GEException e)
                                    {
                                        errMsg = e.Message;
                                    }
                                    if (errMsg == string.Empty)
                                    {
                                        try
                                        {
                                            if (currentPt.ConnectedVariable.DisplayLow != Double.Parse(strTemp))
                                            {
                                                currentPt.ConnectedVariable.DisplayLow = Double.Parse(strTemp);
                                                componentChanged = true;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            report.ReportError(currentLoc, colName, e.Message, i, errorContext, reportType);
                                            if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                            {
                                                return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                }

                                // Setting high level display range
                                colName = "Display High";
                                // Display High follows the same pattern for the upper display
                                // range.
                                errMsg = string.Empty;

                                if ((strTemp = report.GetCellValue(i, colName)) != "" && strTemp != null)
                                {

                                    try
                                    {
                                        PropertyModifiableInfo.CheckModify("DisplayHigh", currentPt.ConnectedVariable as IModifiable);
                                    }
                                    catch (GEException e)
                                    {
                                        errMsg = e.Message;
                                    }
                                    if (errMsg == string.Empty)
                                    {
                                        try
                                        {
                                            if (currentPt.ConnectedVariable.DisplayHigh != Double.Parse(strTemp))
                                            {
                                                currentPt.ConnectedVariable.DisplayHigh = Double.Parse(strTemp);
                                                componentChanged = true;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            report.ReportError(currentLoc, colName, e.Message, i, errorContext, reportType);
                                            if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                            {
                                                return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                }
                            }
                            #endregion

                            // Check module name
                            colName = "Module Name";

                            // For backwards compatibility, use the previous version names if the report version is an older one
                            string currentSerialName = currentPt.PointsLanModule.DisplayFullName;
                            // Files from V03.01.00A on compare against DisplayName; older files
                            // compare against DisplayFullName.
                            if (report.IsVersionGTorEQto("V03.01.00A"))
                            {
                                // The short display name for newer files.
                                currentSerialName = currentPt.PointsLanModule.DisplayName;
                            }

                            // Module Name is only checked, never written: a mismatch gives a
                            // warning. Points not on a sub-assembly compare with their own module;
                            // points on a sub-assembly compare with the parent port's module's
                            // full name.
                            if ((strTemp = report.GetCellValue(i, colName)) != null && currentSerialName != strTemp && !isPointAttachedToSubAssembly ||
                                (currentPt.PointsLanModule.PortThatThisLanModuleIsAttachedTo != null &&
                                currentPt.PointsLanModule.PortThatThisLanModuleIsAttachedTo.IPortLanModule.DisplayFullName != strTemp && isPointAttachedToSubAssembly))
                            {
                                // Warnings color the cell yellow and count toward the same limit
                                // as errors.
                                report.ReportWarning(currentLoc, colName, ReportComponentUIResources.IoRepImpWrnNotImportable, i, errorContext, reportType);
                                if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                {
                                    return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                }
                            }

                            // Check TB name
                            colName = "TB Name";

                            // Informational too: a point with no terminal board compares against
                            // an empty name, so any non-empty cell warns.
                            if ((strTemp = report.GetCellValue(i, colName)) != null && (currentPt.PointsTerminalBoard != null ? currentPt.PointsTerminalBoard.Name : string.Empty) != strTemp)
                            {
                                report.ReportWarning(currentLoc, colName, ReportComponentUIResources.IoRepImpWrnNotImportable, i, errorContext, reportType);
                                if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                {
                                    return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                }
                            }

                            // Check units
                            colName = "Units";

                            // Checked only when the point has a connected variable; the units text
                            // comes from the formatter for that variable.
                            if ((strTemp = report.GetCellValue(i, colName)) != null &&
                                currentPt.ConnectedVariable != null &&
                                LiveDataFormatter.GetUnitsFromVariable(currentPt.ConnectedVariable) != strTemp)
                            {
                                report.ReportWarning(currentLoc, colName, ReportComponentUIResources.IoRepImpWrnNotImportable, i, errorContext, reportType);
                                if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                {
                                    return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                }
                            }

                            // Check TB hardware form
                            colName = "TB Hardware Form";

                            // Compared with the board's hardware form, or with an empty string
                            // when there is no board.
                            if ((strTemp = report.GetCellValue(i, colName)) != null && (currentPt.PointsTerminalBoard != null ? currentPt.PointsTerminalBoard.HardwareForm : string.Empty) != strTemp)
                            {
                                report.ReportWarning(currentLoc, colName, ReportComponentUIResources.IoRepImpWrnNotImportable, i, errorContext, reportType);
                                if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                {
                                    return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                }
                            }

                            //store the last aux position, so we know if we need to recalc or not
                            int iAuxPosition = currentPt.PointsTerminalBoard != null ? currentPt.PointsTerminalBoard.AuxPosition : 0;

                            //always check for changed hierarchy of a point on a terminal board
                            if (currentPt.PointsTerminalBoard != null && report.HasRowItemChanged(loc, prevLocatorValues, "TerminalBoard", isPointAttachedToSubAssembly, iAuxPosition))
                            {
                                // Records this row's board name and aux position after all columns
                                // are done, so the next row on the same board skips the TB
                                // location.
                                prevLocatorValues[2] = loc.IDInstanceName(report.IndexOfIDTypeName(loc, "TerminalBoard", 1)).Trim();
                                // The aux position is stored as text, matching how
                                // HasRowItemChanged compares it.
                                prevLocatorValues[3] = currentPt.PointsTerminalBoard != null ? currentPt.PointsTerminalBoard.AuxPosition.ToString() : "0";
                            }

                            // Module tracking is updated separately; the board test above already
                            // includes the module.
                            if (report.HasRowItemChanged(loc, prevLocatorValues, "LanModule", isPointAttachedToSubAssembly, iAuxPosition))
                            {
                                // Records the first LanModule part of the locator.
                                prevLocatorValues[0] = loc.IDInstanceName(report.IndexOfIDTypeName(loc, "LanModule", 1)).Trim();
                                // The port name is tracked only for sub-assembly points.
                                if (isPointAttachedToSubAssembly)
                                {
                                    // Records the first Port part of the locator.
                                    prevLocatorValues[1] = loc.IDInstanceName(report.IndexOfIDTypeName(loc, "Port", 1)).Trim();
                                }
                                else
                                {
                                    // Cleared for other points so a stale port name cannot set off
                                    // a change.
                                    prevLocatorValues[1] = string.Empty;
                                }
                            }
                        }

                        // Shared section for points, internal points and parameters: device tag
                        // and connected variable on a point, config value on a parameter.
                        if ((currentPt != null) || (currentIntPt != null) || (currentParam != null))
                        {
                            // Internal points and parameter rows have no currentPt yet.
                            if (currentPt == null)
                            {
                                // An internal point is used as the point for the tag and variable
                                // columns.
                                currentPt = currentIntPt;
                                // Still null means this is a parameter row.
                                if (currentPt == null)
                                {
                                    // We will attempt to find a point to apply changes to, the point has to
                                    // be the parent the parameter associated to currentPt
                                    ILocatable parentPoint = null;
                                    // A parameter without SearchHeritage gets no parent point, so
                                    // only Config Value applies.
                                    if (currentParam.SearchHeritage != null)
                                    {
                                        // The parent locator is rebuilt on this controller the
                                        // same way as the row locator.
                                        Locator parentLoc = new Locator(controllerDevice.Location.ToString() + "|" + currentParam.SearchHeritage.Location.ToString(2));
                                        // Uses the same Find depth as the row lookup.
                                        parentPoint = dio.Find(parentLoc, 2);
                                    }

                                    // Only a parent that is a point is used.
                                    if (parentPoint is IPoint)
                                    {
                                        // From here on, the tag, variable, jumper and screw
                                        // sections act on the parent point for this parameter row.
                                        currentPt = parentPoint as IPoint;
                                    }
                                }
                            }

                            // A point, internal point or parent point.
                            if (currentPt != null)
                            {
                                #region Device Tag

                                // Text field: a null cell means the column is absent, but an empty
                                // cell is a value and clears a tag that is set.
                                colName = "Device Tag";
                                // Cleared before the tag is checked.
                                errMsg = string.Empty;

                                // Setting device tag
                                if ((strTemp = report.GetCellValue(i, colName)) != null && strTemp != currentPt.DeviceTag)
                                {

                                    // The check is made on the point's 'DeviceTag' property.
                                    try
                                    {
                                        PropertyModifiableInfo.CheckModify("DeviceTag", (IModifiable)currentPt);
                                    }
                                    catch (GEException e)
                                    {
                                        errMsg = e.Message;
                                    }
                                    // The point may be changed.
                                    if (errMsg == string.Empty)
                                    {
                                        // Characters outside ValidateData's set give a warning and
                                        // leave the tag unchanged.
                                        if (!report.ValidateData(strTemp))
                                        {
                                            // The rejected text is named in the warning.
                                            errMsg = string.Format(ReportComponentUIResources.InvalidImportedData, strTemp);
                                            report.ReportWarning(currentLoc, colName, errMsg, i, errorContext, reportType);
                                            if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                            {
                                                return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                            }
                                        }
                                        else
                                        {
                                            // Marks the device model as changed for the caller.
                                            currentPt.DeviceTag = strTemp;
                                            componentChanged = true;
                                        }
                                    }
                                    else
                                    {
                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                }

                                #endregion

                                #region Connected Variable

                                // Connected Variable: the point's connection text.
                                colName = "Connected Variable";
                                // Cleared before the connection is checked.
                                errMsg = string.Empty;

                                // Renaming of the Connected Variable to allow access from the Controller Data Table Client's Datalink.
                                // if old report version, refer to variable name instead
                                if (!report.IsVersionGTorEQto("V02.00.01H"))
                                {
                                    // Files older than V02.00.01H name this column 'Variable
                                    // Name'; same one-time prompt.
                                    colName = "Variable Name";
                                    DialogResult eAnswer = DialogResult.Yes;
                                    if (!versionWarningAccepted)
                                    {
                                        eAnswer = MessageBox.Show(ReportComponentUIResources.IoReportVersionWarningMsg,
                                            ReportComponentUIResources.IoReportVersionWarningHdr, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                                    }
                                    if (eAnswer == DialogResult.No)
                                    {
                                        return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                    }
                                    versionWarningAccepted = true;
                                }

                                // An empty cell is a value and clears the connection; no character
                                // check is made.
                                if ((strTemp = report.GetCellValue(i, colName)) != null &&
                                        strTemp != currentPt.Connection)
                                {
                                    try
                                    {
                                        PropertyModifiableInfo.CheckModify("Connection", (IModifiable)currentPt);
                                    }
                                    catch (GEException e)
                                    {
                                        errMsg = e.Message;
                                    }
                                    if (errMsg == string.Empty)
                                    {
                                        // Marks the device model as changed for the caller.
                                        currentPt.Connection = strTemp;
                                        componentChanged = true;
                                    }
                                    else
                                    {
                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                }
                                #endregion
                            }

                            // Parameter rows only, whether or not a parent point was found.
                            if (currentParam != null)
                            {

                                #region Config Value


                                // Config Value is applied only when it differs from the current
                                // value.
                                colName = "Config Value";
                                // Its label cell must equal the parameter's name, so a row cannot
                                // set some other parameter.
                                string paramName = "Config Label";
                                string label = string.Empty;
                                errMsg = string.Empty;

                                // Setting config value
                                if ((strTemp = report.GetCellValue(i, colName)) != "" && strTemp != null && strTemp != currentParam.Value)
                                {
                                    // A missing or different label skips the value without an
                                    // error.
                                    if ((label = report.GetCellValue(i, paramName)) != "" && label != null && label == currentParam.Name)
                                    {

                                        try
                                        {
                                            // The check is made on the parameter's 'Value'
                                            // property.
                                            PropertyModifiableInfo.CheckModify("Value", currentParam as IModifiable);
                                        }
                                        catch (GEException e)
                                        {
                                            errMsg = e.Message;
                                        }
                                        if (errMsg == string.Empty)
                                        {
                                            try
                                            {
                                                // Enumerated, IP address and other data types each
                                                // take their own route.
                                                if (currentParam.HasEnumerations)
                                                {
                                                    // Check to make sure value string exists in enumeration list
                                                    if (!currentParam.Enumerations.Contains(strTemp))
                                                    {
                                                        // The error lists every valid name, for example 'On,
                                                        // Off, Auto'.
                                                        string validNames = string.Empty;
                                                        bool addComma = false;
                                                        // The first name is written without a comma and
                                                        // every later one with ', ' before it.
                                                        foreach (IEnumeration enumeration in currentParam.Enumerations)
                                                        {
                                                            if (!addComma)
                                                            {
                                                                validNames = enumeration.Name;
                                                                addComma = true;
                                                            }
                                                            else
                                                            {
                                                                validNames = validNames + ", " + enumeration.Name;
                                                            }
                                                        }
                                                        // The message shows the rejected value and the list
                                                        // of valid names.
                                                        errMsg = string.Format(ReportComponentUIResources.IoImportErrorInvalidEnumeratedName, strTemp, validNames);
                                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                                        {
                                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A listed value is stored as given.
                                                        currentParam.Value = strTemp;
                                                        componentChanged = true;
                                                    }
                                                }
                                                else if (currentParam.DataType == DataType.IPADDR)
                                                {
                                                    // IP address parameters are validated by the
                                                    // converter.
                                                    IPAddressConverter converter = new IPAddressConverter();
                                                    // The converter returns the text 'Invalid' for input
                                                    // it rejects.
                                                    string strValue = (string)converter.ConvertFrom(null, null, strTemp);
                                                    // Rejected input becomes a counted error.
                                                    if (strValue == "Invalid")
                                                    {
                                                        errMsg = string.Format(ReportComponentUIResources.IoImportErrorInvalidIPAddress, strTemp);
                                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                                        {
                                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The cell text is stored as written, not the
                                                        // converter's output.
                                                        currentParam.Value = strTemp;
                                                        componentChanged = true;
                                                    }
                                                    
                                                }
                                                else
                                                {
                                                    // Other data types convert the text to their
                                                    // invariant string form before storing; a conversion
                                                    // failure becomes an error.
                                                    try
                                                    {
                                                        // The converted text is what is stored.
                                                        currentParam.Value = currentParam.DataType.ValueStringToInvariantString(strTemp);
                                                        componentChanged = true;
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        report.ReportError(currentLoc, colName, e.Message, i, errorContext, reportType);
                                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                                        {
                                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                // Catches anything the enumeration and IP address
                                                // routes throw.
                                                report.ReportError(currentLoc, colName, e.Message, i, errorContext, reportType);
                                                if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                                {
                                                    return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                            if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                            {
                                                return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                        }

                        #region Applies to Points and ECCs
                        // Point rows, including internal points and parameter rows that borrowed a
                        // parent point.
                        if (currentPt != null)
                        {
                            #region Jumpers
                            // Setting jumper values (ECC has no jumpers)
                            if (currentPt != null)
                            {
                                // The jumper name selects one of the point's jumpers; 'Jumper
                                // Value' sets it.
                                colName = "Jumpers";
                                // Cleared before the jumper is looked up.
                                errMsg = string.Empty;

                                // A blank or absent name skips both jumper columns.
                                if ((strTemp = report.GetCellValue(i, colName)) != "" && strTemp != null)
                                {
                                    // Cleared so no earlier row's jumper is used.
                                    currentJumper = null;

                                    // The first jumper whose name matches exactly is used.
                                    foreach (IJumper jumper in currentPt.Jumpers)
                                    {
                                        if (jumper.Name == strTemp)
                                        {
                                            currentJumper = jumper;
                                            break;
                                        }
                                    }

                                    // An unknown jumper name is skipped without an error.
                                    if (currentJumper != null)
                                    {
                                        // Read the jumper value
                                        colName = "Jumper Value";
                                        // Cleared before the jumper value is checked.
                                        errMsg = string.Empty;

                                        // A blank or absent value leaves the jumper unchanged.
                                        if ((strTemp = report.GetCellValue(i, colName)) != "" && strTemp != null)
                                        {
                                            // The value must be one of the jumper's listed values.
                                            ArrayList jumperVals = new ArrayList(currentJumper.Values);
                                            // Unlisted values are logged as errors.
                                            if (!jumperVals.Contains(strTemp))
                                            {
                                                // The message shows the column, the locator and the
                                                // jumper's current value.
                                                report.ReportError(currentLoc, colName, string.Format(ReportComponentUIResources.IoReportInvalidEnumValue, colName, currentLoc.Location, currentJumper.SelectedValue), i, errorContext, reportType);
                                                if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                                {
                                                    return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                                }
                                            }
                                            else if (currentJumper.SelectedValue != strTemp)
                                            {

                                                // Checked only for an allowed value that differs
                                                // from the current one.
                                                try
                                                {
                                                    PropertyModifiableInfo.CheckModify("SelectedValue", currentJumper as IModifiable);
                                                }
                                                catch (GEException e)
                                                {
                                                    errMsg = e.Message;
                                                }
                                                if (errMsg == string.Empty)
                                                {

                                                    // Marks the device model as changed for the caller.
                                                    currentJumper.SelectedValue = strTemp;
                                                    componentChanged = true;
                                                }
                                                else
                                                {
                                                    report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                                    if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                                    {
                                                        return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                        #endregion

                        #region Measurement Points and Extra Circuits

                        // Screw columns apply to points, to parent points and to extra circuits;
                        // the screw is chosen by name.
                        colName = "Screw Name";
                        // Cleared before the screw is looked up.
                        errMsg = string.Empty;

                        // Setting on screw name
                        if ((strTemp = report.GetCellValue(i, colName)) != "" && strTemp != null)
                        {
                            // Filled from the point if there is one, otherwise from the extra
                            // circuit; with neither, it stays empty.
                            ArrayList screws = new ArrayList();
                            currentScrew = null;

                            // A point's screws take precedence over an extra circuit's.
                            if (currentPt != null)
                            {
                                screws.AddRange(currentPt.Screws);
                            }
                            else if (currentEC != null)
                            {
                                // Extra circuits reach only this section.
                                screws.AddRange(currentEC.Screws);
                            }

                            // The first screw whose name matches exactly is used.
                            foreach (IScrew screw in screws)
                            {
                                if (screw.Name == strTemp)
                                {
                                    currentScrew = screw;
                                    break;
                                }
                            }

                            // An unknown screw name is skipped without an error.
                            if (currentScrew != null)
                            {
                                // Cable Number
                                colName = "Cable Number";
                                // Cleared before the cable number is checked.
                                errMsg = string.Empty;

                                // Text fields: a null cell means the column is absent, but an
                                // empty cell is a value and clears a field that is set.
                                if ((strTemp = report.GetCellValue(i, colName)) != null && strTemp != currentScrew.CableNumber)
                                {
                                    try
                                    {
                                        PropertyModifiableInfo.CheckModify("CableNumber", currentScrew as IModifiable);
                                    }
                                    catch (GEException e)
                                    {
                                        errMsg = e.Message;
                                    }
                                    if (errMsg == string.Empty)
                                    {
                                        // Text with characters outside ValidateData's set gives a
                                        // warning and is not stored.
                                        if (!report.ValidateData(strTemp))
                                        {
                                            errMsg = string.Format(ReportComponentUIResources.InvalidImportedData, strTemp);
                                            report.ReportWarning(currentLoc, colName, errMsg, i, errorContext, reportType);
                                            if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                            {
                                                return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                            }
                                        }
                                        else
                                        {
                                            // Marks the device model as changed for the caller.
                                            currentScrew.CableNumber = strTemp;
                                            componentChanged = true;
                                        }
                                    }
                                    else
                                    {
                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                }

                                // Wire Number
                                colName = "Wire Number";
                                // Wire Number follows the same pattern as Cable Number.
                                errMsg = string.Empty;

                                // Written only when it differs from the current value.
                                if ((strTemp = report.GetCellValue(i, colName)) != null && strTemp != currentScrew.WireNumber)
                                {
                                    try
                                    {
                                        PropertyModifiableInfo.CheckModify("WireNumber", currentScrew as IModifiable);
                                    }
                                    catch (GEException e)
                                    {
                                        errMsg = e.Message;
                                    }
                                    if (errMsg == string.Empty)
                                    {
                                        if (!report.ValidateData(strTemp))
                                        {
                                            errMsg = string.Format(ReportComponentUIResources.InvalidImportedData, strTemp);
                                            report.ReportWarning(currentLoc, colName, errMsg, i, errorContext, reportType);
                                            if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                            {
                                                return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                            }
                                        }
                                        else
                                        {
                                            currentScrew.WireNumber = strTemp;
                                            componentChanged = true;
                                        }
                                    }
                                    else
                                    {
                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                }

                                // Wire Jumpers
                                colName = "Wire Jumpers";
                                // Wire Jumpers follows the same pattern.
                                errMsg = string.Empty;

                                // Written only when it differs from the current value.
                                if ((strTemp = report.GetCellValue(i, colName)) != null && strTemp != currentScrew.WireJumpers)
                                {
                                    try
                                    {
                                        PropertyModifiableInfo.CheckModify("WireJumpers", currentScrew as IModifiable);
                                    }
                                    catch (GEException e)
                                    {
                                        errMsg = e.Message;
                                    }
                                    if (errMsg == string.Empty)
                                    {
                                        if (!report.ValidateData(strTemp))
                                        {
                                            errMsg = string.Format(ReportComponentUIResources.InvalidImportedData, strTemp);
                                            report.ReportWarning(currentLoc, colName, errMsg, i, errorContext, reportType);
                                            if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                            {
                                                return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                            }
                                        }
                                        else
                                        {
                                            currentScrew.WireJumpers = strTemp;
                                            componentChanged = true;
                                        }
                                    }
                                    else
                                    {
                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                }

                                // Interposing TB
                                colName = "Interposing TB";
                                // Interposing TB follows the same pattern.
                                errMsg = string.Empty;

                                // Written only when it differs from the current value.
                                if ((strTemp = report.GetCellValue(i, colName)) != null && strTemp != currentScrew.InterposingTB)
                                {
                                    try
                                    {
                                        PropertyModifiableInfo.CheckModify("InterposingTB", currentScrew as IModifiable);
                                    }
                                    catch (GEException e)
                                    {
                                        errMsg = e.Message;
                                    }
                                    if (errMsg == string.Empty)
                                    {
                                        if (!report.ValidateData(strTemp))
                                        {
                                            errMsg = string.Format(ReportComponentUIResources.InvalidImportedData, strTemp);
                                            report.ReportWarning(currentLoc, colName, errMsg, i, errorContext, reportType);
                                            if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                            {
                                                return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                            }
                                        }
                                        else
                                        {
                                            currentScrew.InterposingTB = strTemp;
                                            componentChanged = true;
                                        }
                                    }
                                    else
                                    {
                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                }

                                // Screw Terminal Note
                                colName = "Screw Note";
                                // Screw Note follows the same pattern.
                                errMsg = string.Empty;

                                // Unlike the other screw fields, a note is stored without the
                                // ValidateData check.
                                if ((strTemp = report.GetCellValue(i, colName)) != null && strTemp != currentScrew.Note)
                                {
                                    try
                                    {
                                        PropertyModifiableInfo.CheckModify("Note", currentScrew as IModifiable);
                                    }
                                    catch (GEException e)
                                    {
                                        errMsg = e.Message;
                                    }
                                    if (errMsg == string.Empty)
                                    {
                                        // Marks the device model as changed for the caller.
                                        currentScrew.Note = strTemp;
                                        componentChanged = true;
                                    }
                                    else
                                    {
                                        report.ReportError(currentLoc, colName, errMsg, i, errorContext, reportType);
                                        if (report.IsMaxWrnErrCount(ref errorWarningCount))
                                        {
                                            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                                        }
                                    }
                                }
                            }
                        }

                        #endregion
                    }
                    else
                    {
                        // A row with a blank locator cell is an error for the whole row.
                        strTemp = "Locator is undefined!";
                        // Built from the invalid-locator resource so the catch below recognises it
                        // and colors the whole row.
                        throw new Exception(string.Format(ReportComponentUIResources.IoReportInvalidLocator, strTemp));
                    }
                }
                catch (Exception e)
                {
                    // Exceptions the column handlers did not catch end up here; colName names the
                    // column last worked on.
                    if (e is GEException)
                    {
                        // A modify-check exception colors that cell yellow.
                        report.SetCellColor(i, colName, Color.Yellow);
                    }
                    else if (e.Message.Substring(0, 15) == string.Format(ReportComponentUIResources.IoReportInvalidLocator, "").Substring(0, 15))
                    {
                        //invalid locator - color the entire row red
                        report.SetRowColor(i, Color.Red);
                    }
                    else
                    {
                        // Other exceptions color the cell red. A message starting with the same 15
                        // characters as the invalid-locator text colors the whole row red instead.
                        report.SetCellColor(i, colName, Color.Red);
                    }

                    // The row number is shown 1-based.
                    errMsg = string.Format(ReportComponentUIResources.IoReportImportError, i + 1, colName, e.Message, reportType);
                    // Logged as a recoverable error.
                    errorContext.ReportError(currentLoc, ErrorType.Recoverable, errMsg);
                    // Counts toward the same limit as the per-column errors.
                    if (report.IsMaxWrnErrCount(ref errorWarningCount))
                    {
                        return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
                    }
                }
            }
            // After the last row, the outcome comes from the errors and warnings the context
            // holds.
            return report.CheckForSuccess(errorContext, report, reportType, ref reportImportResults);
        }

        /// <summary>
        /// Accepts text made only of digits, letters, punctuation, separators such as spaces, and a
        /// few listed characters. Symbols such as '+', '$' or '=' and control characters such as
        /// tab fail; an empty string passes.
        /// </summary>
        private bool ValidateData(string input)
        {
            // Stops at the first failing character.
            for (int i = 0; i < input.Length; i++)
            {
                char c = input[i];
                // The extra characters are allowed by this list as well as by the category checks.
                ArrayList extras = new ArrayList(new char[] { '_', '-', '(', ')', '/', '\\' });
                // Unicode categories decide, so accented and non-Latin letters pass.
                if (!Char.IsNumber(c) && !Char.IsLetter(c) && !Char.IsPunctuation(c)
                        && !Char.IsSeparator(c) && !(extras.Contains(c)))
                {
                    return false;
                }
            }
            // No character failed.
            return true;
        }

        /// <summary>
        /// 0-based index of the nth locator part whose type name matches, or -1 when there are
        /// fewer. For example, if parts 1 and 4 are LanModule, occurrence 1 gives 1 and occurrence
        /// 2 gives 4.
        /// </summary>
        private int IndexOfIDTypeName(Locator loc, string typeName, int occurrenceToReturn)
        {
            int occurrences = 0;
            int index = -1;
            // Parts are scanned from the start.
            for (int i = 0; i < loc.Count; i++)
            {
                // The type name must match exactly.
                if (loc.IDTypeName(i) == typeName)
                {
                    occurrences++;
                    // The loop stops as soon as the requested occurrence is reached.
                    if (occurrences >= occurrenceToReturn)
                    {
                        index = i;
                        break;
                    }
                }
            }
            // -1 when there are fewer matches than asked for.
            return index;
        }

        private bool HasRowItemChanged(Locator loc, string[] currentValues, string valueTypeName, bool pointIsAttachedToSubAssembly)
        {
            // Aux position 0 is passed; the LanModule comparison does not use it.
            return HasRowItemChanged(loc, currentValues, valueTypeName, pointIsAttachedToSubAssembly, 0);
        }

        /// <summary>
        /// Compares the row's locator with the values saved from the previous point row. On the
        /// first row the saved values are empty, so any non-empty name counts as changed. An
        /// unknown type name returns false.
        /// </summary>
        private bool HasRowItemChanged(Locator loc, string[] currentValues, string valueTypeName, bool pointIsAttachedToSubAssembly, int auxPosition)
        {
            switch (valueTypeName)
            {
                // Module change: the module name differs, or for sub-assembly points the port name
                // differs.
                case "LanModule":
                    // Sub-assembly points also compare the port name.
                    if (pointIsAttachedToSubAssembly)
                    {
                        // Uses slots 0 and 1.
                        return currentValues[0] != loc.IDInstanceName(IndexOfIDTypeName(loc, "LanModule", 1)).Trim() || currentValues[1] != loc.IDInstanceName(IndexOfIDTypeName(loc, "Port", 1)).Trim();
                    }
                    // Other points compare only slot 0.
                    return currentValues[0] != loc.IDInstanceName(IndexOfIDTypeName(loc, "LanModule", 1)).Trim();
                // Board change: the module, the board name or the aux position differs, plus the
                // port for sub-assembly points.
                case "TerminalBoard":
                    if (pointIsAttachedToSubAssembly)
                    {
                        return currentValues[0] != loc.IDInstanceName(IndexOfIDTypeName(loc, "LanModule", 1)).Trim()
                            || currentValues[1] != loc.IDInstanceName(IndexOfIDTypeName(loc, "Port", 1)).Trim()
                            || currentValues[2] != loc.IDInstanceName(IndexOfIDTypeName(loc, "TerminalBoard", 1)).Trim()
                            || currentValues[3] != auxPosition.ToString();
                    }
                    // Slot 1 (the port) is not compared for points off a sub-assembly.
                    return currentValues[0] != loc.IDInstanceName(IndexOfIDTypeName(loc, "LanModule", 1)).Trim()
                        || currentValues[2] != loc.IDInstanceName(IndexOfIDTypeName(loc, "TerminalBoard", 1)).Trim()
                        || currentValues[3] != auxPosition.ToString();
                // Other type names fall through to false.
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Maps the error context's state to a result code and posts a matching progress message.
        /// Each branch returns the report, so a partly applied import still returns the table with
        /// its colored cells.
        /// </summary>
        private IReport CheckForSuccess(IErrorContext errorContext, IReport report, ReportType reportType, ref ReportImportResults reportImportResults)
        {
            // Checks the whole context, including entries made before this import began.
            if (!errorContext.HasError && !errorContext.HasWarning)
            {
                // Progress messages go through ReportError with the ProgressStatus type.
                errorContext.ReportError(null, ErrorType.ProgressStatus, string.Format(ReportComponentUIResources.IoImportReportImportedSuccessful, reportType.ToString()));
                // No errors or warnings.
                reportImportResults = ReportImportResults.Successful;
                return report;
            }
            else if (errorContext.HasError && !errorContext.HasWarning)
            {
                // Errors only.
                errorContext.ReportError(null, ErrorType.ProgressStatus, string.Format(ReportComponentUIResources.IoImportReportImportedError, reportType.ToString()));
                reportImportResults = ReportImportResults.BadData;
                return report;
            }
            else if (!errorContext.HasError && errorContext.HasWarning)
            {
                // Warnings only.
                errorContext.ReportError(null, ErrorType.ProgressStatus, string.Format(ReportComponentUIResources.IoImportReportImportedWarning, reportType.ToString()));
                reportImportResults = ReportImportResults.Warning;
                return report;
            }
            else if (errorContext.HasError && errorContext.HasWarning)
            {
                // Errors and warnings both.
                errorContext.ReportError(null, ErrorType.ProgressStatus, string.Format(ReportComponentUIResources.IoImportReportImportedErrorWarning, reportType.ToString()));
                reportImportResults = ReportImportResults.BadDataAndWarning;
                return report;
            }
            // Returned only if none of the four cases above matched.
            return null;
        }



        /// <summary>
        /// Colors the cell yellow, formats the message with the 1-based row number, and logs it as
        /// a critical warning; the formatted text is returned.
        /// </summary>
        private string ReportWarning(Locator currentLoc, string colName, string errMsg, int iRow, IErrorContext errorContext, ReportType reportType)
        {
            // An unknown column name leaves the row uncolored.
            SetCellColor(iRow, colName, Color.Yellow);
            // The resource gets the row number, column, detail text and report type.
            errMsg = string.Format(ReportComponentUIResources.IoReportImportWarning, iRow + 1, colName, errMsg, reportType);
            // Passes the row's locator so the entry can be tied to the object.
            errorContext.ReportError(currentLoc, ErrorType.CriticalWarning, errMsg);
            return errMsg;
        }


        /// <summary>
        /// The same as ReportWarning, but with a red cell and a recoverable error entry.
        /// </summary>
        private string ReportError(Locator currentLoc, string colName, string errMsg, int iRow, IErrorContext errorContext, ReportType reportType)
        {
            // An unknown column name leaves the row uncolored.
            SetCellColor(iRow, colName, Color.Red);
            errMsg = string.Format(ReportComponentUIResources.IoReportImportError, iRow + 1, colName, errMsg, reportType);
            // Logged as a recoverable error.
            errorContext.ReportError(currentLoc, ErrorType.Recoverable, errMsg);
            return errMsg;
        }

        #endregion



    }
}
