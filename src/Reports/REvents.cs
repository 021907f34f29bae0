/*
 * Supplies the per-row and per-column pieces a report grid paints with. RowProperties keeps four
 * values per column for one row: a background colour, a text colour, an image index and a visible
 * text width. ReportColumn is a string DataColumn that also carries report metadata and builds a
 * DataGridColoredTextBoxColumn to draw it. At paint time that column style calls back through its
 * delegates for the cell's colours and a DataRowImg, draws any image at the left of the cell and
 * writes the remaining text width back into the row's RowProperties. DataGridFind carries the
 * current find match, which Edit uses to select text in the cell editor.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace QuataTro.UI.Reports
{
    public class RowProperties
    {
        /// <summary>
        /// Each array holds one entry per column, indexed by column number and sized to the
        /// constructor's column count. Getters return a fallback value rather than throw for
        /// indexes outside that range, and setters return false.
        /// </summary>
        private Color[] m_Clr;
        private Color[] m_ForeClr;
        /// <summary>
        /// -1 means no image for that column.
        /// </summary>
        private int[] m_iImageIndex;
        /// <summary>
        /// Width left for text after any image, in pixels, as recorded by
        /// DataGridColoredTextBoxColumn.Paint; it is 9999 until the cell is first painted.
        /// </summary>
        private int[] m_TextBoundWidth;

        // Added for working with the Locator field, because not all Reports include this column.
        QuataTro.Automation.Locator m_Locator;

        /// <summary>
        /// Starts every column with the given background, no text colour, no image and a 9999 text
        /// width. Color.Empty for the text colour lets the grid's own fore brush apply in Paint. A
        /// ColumnCount of 0 gives empty arrays, so every setter returns false and every getter
        /// returns its fallback.
        /// </summary>
        public RowProperties(int ColumnCount, Color clr, QuataTro.Automation.Locator locator)
        {
            m_Clr = new Color[ColumnCount];
            m_ForeClr = new Color[ColumnCount];

            m_Locator = locator;

            m_iImageIndex = new int[ColumnCount];
            m_TextBoundWidth = new int[ColumnCount];

            for (int iCol = 0; iCol < ColumnCount; iCol++)
            {
                m_Clr[iCol] = clr;
                m_ForeClr[iCol] = Color.Empty;
                m_iImageIndex[iCol] = -1;
                m_TextBoundWidth[iCol] = 9999;
            }
        }

        /// <summary>
        /// Applies one background to every column of the row. When the type-name check passes, the
        /// colour is stored in all columns and true is returned; otherwise all columns are reset to
        /// Color.Empty and false is returned.
        /// </summary>
        public bool SetRowColor(System.Drawing.Color clr)
        {
            if (clr.GetType().ToString() == "System.Drawing.Color")
            {
                for (int iCol = 0; iCol < m_Clr.Length; iCol++)
                {
                    m_Clr[iCol] = clr;
                }
                return true;
            }

            for (int iCol = 0; iCol < m_Clr.Length; iCol++)
            {
                m_Clr[iCol] = System.Drawing.Color.Empty;
            }
            return false;
        }

        /// <summary>
        /// Out-of-range indexes return Color.Empty, which Paint treats as keeping the grid's own
        /// background brush.
        /// </summary>
        public System.Drawing.Color GetCellColor(int iCol)
        {
            if (iCol >= 0 && iCol < m_Clr.Length)
            {
                return m_Clr[iCol];
            }
            else
            {
                return System.Drawing.Color.Empty;
            }
        }

        /// <summary>
        /// An index outside the row returns false without changing anything. For a valid index
        /// whose colour fails the type-name check, the cell is reset to Color.Empty and false is
        /// still returned.
        /// </summary>
        public bool SetCellColor(int iCol, System.Drawing.Color clr)
        {
            if (iCol >= 0 && iCol < m_Clr.Length)
            {
                if (clr.GetType().ToString() == "System.Drawing.Color")
                {
                    m_Clr[iCol] = clr;
                    return true;
                }
                m_Clr[iCol] = System.Drawing.Color.Empty;
            }
            return false;
        }

        /// <summary>
        /// Color.Empty is both the default and the out-of-range result, and it leaves Paint using
        /// the grid's fore brush.
        /// </summary>
        public System.Drawing.Color GetCellForeColor(int iCol)
        {
            if (iCol >= 0 && iCol < m_ForeClr.Length)
            {
                return m_ForeClr[iCol];
            }
            else
            {
                return System.Drawing.Color.Empty;
            }
        }

        /// <summary>
        /// Same rules as SetCellColor, applied to the text colour array.
        /// </summary>
        public bool SetCellForeColor(int iCol, System.Drawing.Color clr)
        {
            if (iCol >= 0 && iCol < m_ForeClr.Length)
            {
                if (clr.GetType().ToString() == "System.Drawing.Color")
                {
                    m_ForeClr[iCol] = clr;
                    return true;
                }
                m_ForeClr[iCol] = System.Drawing.Color.Empty;
            }
            return false;
        }

        /// <summary>
        /// Returns -1 for an index outside the row, which equals the no-image default, so
        /// AdjustColumns can call it without its own range check.
        /// </summary>
        public int GetImgIndex(int iCol)
        {
            if (iCol >= 0 && iCol < m_iImageIndex.Length)
            {
                return m_iImageIndex[iCol];
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Stores any image index, including negative values or values beyond the ImageList's size;
        /// Paint only draws when the index falls inside the list.
        /// </summary>
        public bool SetImgIndex(int iCol, int iImg)
        {
            if (iCol >= 0 && iCol < m_iImageIndex.Length)
            {
                m_iImageIndex[iCol] = iImg;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns -1 for an index outside the row. The viewer's GetToolTip compares this value
        /// with a measured string width to decide whether the cell's text is cut off.
        /// </summary>
        public int GetTextBoundWidth(int iCol)
        {
            if (iCol >= 0 && iCol < m_TextBoundWidth.Length)
            {
                return m_TextBoundWidth[iCol];
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Called from Paint each time the cell is drawn, so the stored width follows the current
        /// column width minus any drawn image.
        /// </summary>
        public bool SetTextBoundWidth(int iCol, int iWid)
        {
            if (iCol >= 0 && iCol < m_TextBoundWidth.Length)
            {
                m_TextBoundWidth[iCol] = iWid;
                return true;
            }
            return false;
        }
        // Property to get the Locator field, because not all Reports include this column.
        public QuataTro.Automation.Locator Locator 
        {
            get
            {
                return m_Locator;
            }
        }
    }

    /// <summary>
    /// Wraps one report column as a nullable string DataColumn of at most 2048 characters, plus
    /// display metadata and the grid style that draws it. The Default, Hidden, Required and
    /// Exportable flags are copied into ExtendedProperties as "T" only in the constructor. Changing
    /// those properties later therefore leaves ExtendedProperties and the column style as they were
    /// built.
    /// </summary>
    public class ReportColumn : DataColumn
    {
        private string m_sHeading;
        private string m_sDescription;
        private string m_sTag;

        private bool m_bDefault;
        private bool m_bHidden;
        private bool m_bExportable;
        private bool m_bRequired;

        private string m_sAlignment;
        private string m_sFormat;

        private bool m_bLocatable;
        private bool m_bDebug;

        private DataGridColoredTextBoxColumn m_ReportColumnStyle;
        private ImageList m_ImgList;

        private System.Reflection.PropertyInfo m_ReflectDataColProp;

        private PropertyTypes m_PropType;

        private String m_sObjectType;
        private int m_iObjectType;
        private String m_sAltObjectType;
        private int m_iAltObjectType;

        /// <summary>
        /// Type whose objects SkipThisObject reports as skippable; it starts as null, so nothing is
        /// skipped.
        /// </summary>
        System.Type m_SkipObjectType;
        public ReportColumn (
            string sHeading,
            string sDesc, 
            bool bDefault,
            bool bHidden,
            bool bRequired,
            string sAlignment, 
            string sFormat, 
            bool bLocatable,
            bool bDebug,
            DataGridColoredTextBoxColumn.delegateGetRowColor   dgrc,
            DataGridColoredTextBoxColumn.delegateGetFindActive dgfa,
            DataGridColoredTextBoxColumn.delegateGetImgForRow  dgifr,
            DataGridColoredTextBoxColumn.delegateGetCellForeColor dgcfc,
            ImageList ImgList,
            System.Reflection.PropertyInfo CProp,
            string sOType,
            PropertyTypes PType,
            int iOType,
            string sAltOType,
            int iAltOType,
            bool bExportable,
            string sTag)
        {
            m_sHeading = sHeading;
            m_sDescription = sDesc;
            m_sTag = sTag;
            m_bDefault = bDefault;
            m_bRequired = bRequired;
            // A required column is always shown by default, so Required overrides a false
            // bDefault.
            if (m_bRequired)
            {
               m_bDefault = true;
            }
            m_bHidden = bHidden;
            m_sAlignment = sAlignment;
            m_sFormat = sFormat;
            m_bDebug = bDebug;
            m_bLocatable = bLocatable;
            m_ImgList = ImgList;
            m_sObjectType = sOType;
            m_ReflectDataColProp = CProp;
            m_PropType = PType;
            m_SkipObjectType = null;
            m_iObjectType = iOType;
            m_sAltObjectType = sAltOType;
            m_iAltObjectType = iAltOType;
            m_bExportable = bExportable;

            // Spaces are stripped so the column name matches the MappingName that
            // DataGridColoredTextBoxColumn derives from the same heading. For example, the heading
            // "Tag Name" becomes "TagName" in both places, which is what ties the grid style to
            // this column.
            this.ColumnName=sHeading.Replace (" ","");
            this.Caption=sDesc;
            this.DataType=Type.GetType ("System.String");        
            this.AllowDBNull=true;
            this.ColumnMapping=System.Data.MappingType.Element;        
            this.MaxLength=2048;    
            this.ReadOnly=false;

            if (m_bDefault) 
            {
                this.ExtendedProperties.Add("Default","T");
            }
            if (m_bHidden)
            {
                this.ExtendedProperties.Add("Hidden","T");
                // Hidden columns are forced to left alignment; this happens before the style is
                // built, so the style receives LEFT.
                m_sAlignment = "LEFT";
            }
            if (m_bRequired) 
            {
                this.ExtendedProperties.Add("Required","T");
            }
            if (m_bExportable)
            {
               this.ExtendedProperties.Add("Exportable", "T");
            }

            // The style gets the heading, alignment and format plus the callbacks it uses in Paint
            // and Edit. Its width is set later through ColumnStyle by the viewer's AdjustColumns.
            m_ReportColumnStyle = new DataGridColoredTextBoxColumn(
                m_sHeading,
                m_sAlignment,
                m_sFormat,
                dgrc,
                dgfa,
                dgifr,
                dgcfc);
        }
    
        /// <summary>
        /// Setting Heading changes only the stored text, not ColumnName or the style's HeaderText.
        /// </summary>
        public string Heading
        {
            get 
            {
                return m_sHeading;
            }
            set
            {
                m_sHeading = value;
            }

        }

        public string Description
        {
            get 
            {
                return m_sDescription;
            }
            set
            {
                m_sDescription = value;
            }

        }

        public string Tag
        {
            get 
            {
                return m_sTag;
            }
            set
            {
                m_sTag = value;
            }
        }

        /// <summary>
        /// Alias for the underlying DataColumn.ColumnName, which is the heading without spaces
        /// unless it has been reassigned.
        /// </summary>
        public string ColumnTableName
        {
            get
            {
                return this.ColumnName;
            }
            set
            {
                this.ColumnName = value;
            }
        }

        public bool Locatable
        {
            get 
            {
                return m_bLocatable;
            }
        }

        public bool Default
        {
            get 
            {
                return m_bDefault;
            }
            set
            {
                m_bDefault = value;
            }
        }

        public bool Debug
        {
            get 
            {
                return m_bDebug;
            }
            set
            {
                m_bDebug = value;
            }
        }

        public bool Hidden
        {
            get 
            {
                return m_bHidden;
            }
            set
            {
                m_bHidden = value;
            }
        }

        public bool Exportable
        {
           get
           {
              return m_bExportable;
           }
           set
           {
              m_bExportable = value;
           }
        }

        public bool Required
        {
            get 
            {
                return m_bRequired;
            }
            set
            {
                m_bRequired = value;
            }
        }

        /// <summary>
        /// Exposed as the base DataGridColumnStyle type; the object is the coloured column built in
        /// the constructor.
        /// </summary>
        public DataGridColumnStyle ColumnStyle
        {
            get
            {
                return m_ReportColumnStyle;
            }
        }

        public ImageList ImgList
        {
            get
            {
                return m_ImgList;
            }

            set
            {
                m_ImgList = value;
            }
        }

        public string ObjectType
        {
            get
            {
                return m_sObjectType;
            }

            set
            {
                m_sObjectType = value;
            }
        }

        public int ObjectTypeIndex
        {
            get
            {
                return m_iObjectType;
            }

            set
            {
                m_iObjectType = value;
            }
        }

        public string AltObjectType
        {
            get
            {
                return m_sAltObjectType;
            }

            set
            {
                m_sAltObjectType = value;
            }
        }

        public int AltObjectTypeIndex
        {
            get
            {
                return m_iAltObjectType;
            }

            set
            {
                m_iAltObjectType = value;
            }
        }

        public System.Reflection.PropertyInfo ReflectDataColProp
        {
            get
            {
                return m_ReflectDataColProp;
            }

            set
        {
                m_ReflectDataColProp = value;
            }
        }

        /// <summary>
        /// Returns the PropertyTypes value given to the constructor, boxed as System.Enum; there is
        /// no setter.
        /// </summary>
        public System.Enum PropType
        {
            get
            {
                return m_PropType;
            }
        }

        public System.Type SkipObjectType
        {
            get
            {
                return m_SkipObjectType;
            }
            set
            {
                m_SkipObjectType = value;
            }
        }

        /// <summary>
        /// Matches on exact type equality, so a subclass of SkipObjectType is not skipped. When no
        /// SkipObjectType is set, every object is kept.
        /// </summary>
        public bool SkipThisObject(System.Type objType)
        {
            if (SkipObjectType == null)
            {
                return false;
            }
            return objType.Equals(SkipObjectType);
        }

        /// <summary>
        /// Lists that display objects through ToString show the column's heading.
        /// </summary>
        public override string ToString()
        {
            return Heading;
        }
    }


    /// <summary>
    /// Text column style that lets its owner recolour, decorate and selectively edit individual
    /// cells. Each callback receives the row number and this column's HeaderText, and that pair is
    /// how the owner identifies the cell.
    /// </summary>
    public class DataGridColoredTextBoxColumn : DataGridTextBoxColumn
    {
        //The delegate for row color
        public delegate System.Drawing.Color delegateGetRowColor (int row,string sHeaderText);
    
        //The delegate for find active
        public delegate DataGridFind delegateGetFindActive ();
    
        //The delegate for image insertion
        public delegate DataRowImg delegateGetImgForRow (Graphics g,int row,string sHeaderText);
    
        //The delegate for cell text color
        public delegate System.Drawing.Color delegateGetCellForeColor (int row,string sHeaderText);
    
        //_getRowColor is private and holds the reference to the delegate
        private DataGridColoredTextBoxColumn            .delegateGetRowColor   _getRowColor;
        private DataGridColoredTextBoxColumn            .delegateGetFindActive _getFindActive;
        private DataGridColoredTextBoxColumn            .delegateGetImgForRow  _getImgForRow;
        private DataGridColoredTextBoxColumn            .delegateGetCellForeColor  _getCellForeColor;
    
        /// <summary>
        /// This overload sets no text colour callback, header text, mapping name or alignment.
        /// </summary>
        public DataGridColoredTextBoxColumn (DataGridColoredTextBoxColumn.delegateGetRowColor getrowColor, DataGridColoredTextBoxColumn.delegateGetFindActive getFindActive,DataGridColoredTextBoxColumn.delegateGetImgForRow getImgForRow)
            {
            // This is getting the delegate ready to be called in the Paint method.
            _getRowColor = getrowColor;
            _getFindActive = getFindActive;
            _getImgForRow = getImgForRow;
        }

        public DataGridColoredTextBoxColumn(string sColHeading, string sAlignment, string sFormat, DataGridColoredTextBoxColumn.delegateGetRowColor getrowColor, DataGridColoredTextBoxColumn.delegateGetFindActive getFindActive, DataGridColoredTextBoxColumn.delegateGetImgForRow getImgForRow, DataGridColoredTextBoxColumn.delegateGetCellForeColor getCellForeColor)
        {
            // This is getting the delegate ready to be called in the Paint method.
            _getRowColor = getrowColor;
            _getFindActive = getFindActive;
            _getImgForRow = getImgForRow;
            _getCellForeColor = getCellForeColor;

            // MappingName is the heading without spaces, matching ReportColumn's ColumnName, so
            // the grid binds this style to that data column.
            this.HeaderText=sColHeading;
            this.MappingName=sColHeading.Replace (" ","");
            // A starting width only; the viewer's AdjustColumns sets the real width after binding.
            this.Width = 10;
            this.ReadOnly=false;
            TextBox.Multiline = false;
            TextBox.BackColor = Color.LightGoldenrodYellow;
            // Null cells show a single space instead of the grid's default null text.
            this.NullText=" ";

            if (sFormat != null)
            {
                Format = sFormat;
            }

            // Alignment is matched case-insensitively; null or any value other than LEFT, CENTER
            // or RIGHT gives left alignment.
            if (sAlignment != null)
            {
                switch (sAlignment.ToUpper())
            {
                case "LEFT":
                        this.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
                        break;
                case "CENTER":
                        this.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
                        break;
                case "RIGHT":
                        this.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
                        break;
                default:
                        this.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
                        break;
                }
            }
            else
            {
                this.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
            }
        }

        /// <summary>
        /// Draws one cell. It asks the owner for background and text colours and an image, then
        /// draws the image scaled to the cell height at the left edge. It shrinks the text area by
        /// the image width, records the remaining width in the row's RowProperties, and finally
        /// lets the base class draw the text.
        /// </summary>
        protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Windows.Forms.CurrencyManager source, int rowNum, System.Drawing.Brush backBrush, System.Drawing.Brush foreBrush, bool alignToRight)
        {
            // The grid's own brushes are kept so the finally block can dispose only brushes
            // created here.
            System.Drawing.Brush gridBackBrush = backBrush, gridForeBrush = foreBrush;
            try
            {
                Color newcolor = _getRowColor.Invoke(rowNum, this.HeaderText);

                // Color.Empty from the callback means the grid's brush is kept.
                if (newcolor != System.Drawing.Color.Empty)
                {            
                    backBrush = new SolidBrush( newcolor );
                }

                Color newForeColor = _getCellForeColor.Invoke(rowNum, this.HeaderText);

                if (newForeColor != System.Drawing.Color.Empty)
                {            
                    foreBrush = new SolidBrush( newForeColor );
                }

                DataRowImg newImg = _getImgForRow.Invoke(g, rowNum, this.HeaderText);
                ImageList ImgList = newImg.m_ImgList;
                int iImageIndex = newImg.m_iImgIndex;

                if (ImgList != null && iImageIndex >= 0 && iImageIndex < ImgList.Images.Count)
                {
                    Image ColorImage = ImgList.Images[iImageIndex];

                    // Scales the image to the cell height while keeping its proportions. For
                    // example, a 32x16 image in a 20-pixel-high cell gives ratio 1.25 and width
                    // 40, so the text starts 40 pixels further right and loses 40 pixels of width.
                    float rAspectRatio = (float)(bounds.Height) / ColorImage.Size.Height;
                    int iScaledImageWidth = (int) (rAspectRatio * ColorImage.Size.Width);
            
                    Rectangle ColorImageRect = new Rectangle(bounds.X,bounds.Y,iScaledImageWidth,bounds.Height);
                    // The image area is filled first so transparent image pixels show the cell
                    // background rather than what was drawn there before.
                    g.FillRectangle(backBrush, ColorImageRect);
                    g.DrawImage(ColorImage, ColorImageRect);
                    bounds.X += ColorImageRect.Width;
                    bounds.Width -= ColorImageRect.Width;
                }

                // Stores the text width left after the image so the viewer's tooltip can tell
                // whether the text fits. This only takes effect when the callback's DataRowImg
                // carries a RowProperties and a column index inside that row.
                newImg.m_RepRow.SetTextBoundWidth(newImg.m_iColIndex, bounds.Width);
            }
            catch {}
            finally
            {
                // Runs whether or not a callback threw, so the cell text is still drawn with
                // whichever brushes were set before any failure. Any exception from the callbacks
                // or the image drawing is discarded by the empty catch.
                base.Paint(g,bounds,source,rowNum,backBrush,foreBrush,alignToRight);
                // Only brushes created above are disposed; the grid's own brushes stay with their
                // owner.
                if (backBrush != gridBackBrush)
                    backBrush.Dispose();
                if (foreBrush != gridForeBrush)
                    foreBrush.Dispose();
            }
        }

        /// <summary>
        /// Opens the cell editor only when find mode is on and the found match lies in this row and
        /// this column's header text, then selects the matched characters. In every other case no
        /// editor is shown, so clicking a cell does not start editing.
        /// </summary>
        protected override void Edit(System.Windows.Forms.CurrencyManager source, int rowNum, System.Drawing.Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            DataGridFind objDataGridFind = _getFindActive();
            if (objDataGridFind != null && objDataGridFind.m_bFindMode && objDataGridFind.m_iSelectionRow == rowNum && objDataGridFind.m_sHeaderText == this.HeaderText)
            {
                base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
                TextBox.Select(objDataGridFind.m_iStartSelection, objDataGridFind.m_iSelectionLength);
            }
        }
      }

    /// <summary>
    /// Holds the current find match: whether find mode is on, the match's row, column and header
    /// text, and the character start and length to select in the cell editor. Edit matches on row
    /// and header text. The viewer's RVDataGrid_Click clears the column and selection fields but
    /// leaves m_bFindMode as it is.
    /// </summary>
    public class DataGridFind
    {
        public bool m_bFindMode;
        public int m_iStartSelection;
        public int m_iSelectionLength;
        public int m_iSelectionRow;
        public int m_iSelectionColumn;
        public string m_sHeaderText;

        public DataGridFind()
        {
            m_bFindMode = false;
            m_iStartSelection = 0;
            m_iSelectionLength = 0;
            m_iSelectionRow = 0;
            m_iSelectionColumn = 0;
            m_sHeaderText="";
        }
    }

    /// <summary>
    /// Result of the image callback: the ImageList and index to draw, plus the row's RowProperties
    /// and the column index that Paint writes the remaining text width into. The constructor leaves
    /// the row null and the column at -1; both must be assigned for Paint to record a width.
    /// </summary>
    public class DataRowImg
    {
        public ImageList m_ImgList;
        public int m_iImgIndex;
        public RowProperties m_RepRow;
        public int m_iColIndex;

        public DataRowImg(ImageList ImgList, int ImgIndex)
        {
            m_ImgList = ImgList;
            m_iImgIndex = ImgIndex;
            m_RepRow = null;
            m_iColIndex = -1;
        }
    }
}
