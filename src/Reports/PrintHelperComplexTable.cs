/*
 * Lays a table of string cells out for printing across as many pages as it needs. The caller
 * builds it from a header string split into columns, adds rows with AddRow, and may set Widths;
 * PrePrint then measures column widths, the heading height and each row height and adds the table
 * to the current section. Paginate walks the rows in bands that fit vertically, and each band in
 * column slices that fit horizontally. Each slice becomes a PrintHelperComplexTablePage panel on
 * its own page, and that panel does the drawing from this object's measured arrays.
 */
namespace QuataTro.UI.Reports
{
    using System;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Drawing.Text;
    using System.Web;
    using System.Windows.Forms;

    using QuataTro.Util.Printing;

    /// <summary>
    ///	Summary description for PrintHelperComplexTable.
    /// </summary>
    public class PrintHelperComplexTable : PrintPanel, QuataTro.Util.IPrintable
    {
        /// <summary>
        /// Added to each column width and row height, and halved as the text inset when cells are
        /// drawn, so widths and heights are in the same unit as this value.
        /// </summary>
        private float m_fPadding = 0.04f;  //0.04 inch

        private string m_sAllColumns;
        private string[] m_sColumns;
        /// <summary>
        /// One collection per column, indexed as [column][row]; AddRow keeps every column the same
        /// length, which the row loops in PrePrint and in the page panels rely on.
        /// </summary>
        private StringCollection[] m_sData;
        private float[] m_fWidths;
        /// <summary>
        /// Row and column counts per output page, indexed by the page counter in Paginate and grown
        /// one slot at a time as pages are added.
        /// </summary>
        private int[] m_nRowsOnPage;
        private int[] m_nColsOnPage;
        private float[] m_fHeights;
        private float m_fHeadingHeight;
        private bool m_bNoWrap;
        private StringFormat m_StringFormat;

        /// <summary>
        /// Separates the fields both in the header string and in each row string, so callers must
        /// build both with this same character.
        /// </summary>
        private char splitchar = (char) 195;

        private bool m_IsPreview = false;
        private bool m_IsAllPages = false;
        /// <summary>
        /// Page index at which Paginate stops adding panels when previewing a single page.
        /// </summary>
        private int m_iTotalPages;


		/// <summary>
		/// Initializes a new instance of the <see cref="PrintHelperComplexTable"/> class.
		/// </summary>
		/// <param name="sColumns">sColumn string.</param>
		/// <param name="bNewPage">true if a new page is required; otherwise false.</param>
		/// <param name="bNoWrap">true if no need for wrap-around; otherwise false.</param>
        public PrintHelperComplexTable(string sColumns, bool bNewPage, bool bNoWrap)
        {
            m_bNoWrap = bNoWrap;
            m_sAllColumns = sColumns;
            // The number of headings fixes the column count for the data, width and per-page
            // arrays.
            this.m_sColumns = sColumns.Split(splitchar);
            m_bStartOnNewPage = bNewPage;
            m_sData = new StringCollection[m_sColumns.Length];
            int n;
			for( n = 0; n < m_sColumns.Length; n++ )
            {
                m_sData[n] = new StringCollection();
            }
            // Widths start at zero, so PrePrint sizes every column from its heading unless a
            // caller assigns Widths before PrePrint runs.
            m_fWidths = new float[ m_sColumns.Length];
			
            m_StringFormat= new StringFormat();
            // With NoWrap, cell text stays on one line and is clipped at the column edge;
            // otherwise it wraps, and PrePrint also widens each column to at least its heading
            // width.
            if (m_bNoWrap == true)
            {
                m_StringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
            }
            else
            {
                m_StringFormat.FormatFlags= StringFormatFlags.MeasureTrailingSpaces;
            }
            m_StringFormat.Trimming= StringTrimming.Character;
        }

		/// <summary>
		/// Gets or sets the widths.
		/// </summary>
		/// <value>The widths.</value>
        public float[] Widths
        {
            get
            {
                return m_fWidths;
            }
            set 
            { 
                m_fWidths = value; 
            }
        }

		/// <summary>
		/// Gets the data.
		/// </summary>
		/// <value>The data.</value>
        public StringCollection[] Data
        {
            get
            {
                return m_sData;
            }
        }

        ///Padding
        public float Padding
        {
            get
            {
                return m_fPadding;
            }
        }

        
		/// <summary>
		/// Gets the columns.
		/// </summary>
		/// <value>The columns.</value>
        public string[] Columns
        {
            get
            {
                return m_sColumns;
            }
        }
        ///TableStringFormat
        public StringFormat TableStringFormat
        {
            get
            {
                return m_StringFormat;
            }
            set 
            { 
                m_StringFormat = value; 
            }
        }

		/// <summary>
		/// Gets the height of the heading.
		/// </summary>
		/// <value>The height of the heading.</value>
		public float HeadingHeight
        {
            get
            {
                return m_fHeadingHeight;
            }
        }
        ///Heights
        public float[] Heights
        {
            get
            {
                return m_fHeights;
            }
        }


		/// <summary>
		/// Adds the row.
		/// </summary>
		/// <param name="sRow">The s row.</param>
		public void AddRow( string sRow )
        {
            string[] sValues = sRow.Split(splitchar);
            // A row whose field count differs from the column count is silently dropped, which
            // keeps all columns the same length; for example, a row with two fields for a
            // three-column table adds nothing.
            if ( sValues.Length != m_sData.Length ) 
            {
                return;
            }

            int n;
            for( n = 0; n < sValues.Length; n++ )
            {
                m_sData[n].Add( sValues[n] );
            }
        }

		public string AllColumns
		{
			get
			{
				return this.m_sAllColumns;
			}
		}

		/// <summary>
		/// TotalPages, Preview and IsAllPages are read only by Paginate, where they stop pagination
		/// early for a single-page preview.
		/// </summary>
		public int TotalPages         //Added for preview
		{
			set
			{
				m_iTotalPages = value;
			}
		}

		public bool Preview           //Added for preview
		{			
			set
			{
				m_IsPreview = value;
			}
		}
		public bool IsAllPages        //Added for preview
		{
			set
			{
				m_IsAllPages = value;
			}
		}
		#region IPrintable Members
		/// <summary>
		/// Prints the specified c.
		/// </summary>
		/// <param name="c">The c.</param>
        public void PrePrint(QuataTro.Util.IPrintManager c)
        {
            // Printable width, or the printable height in landscape, less the text margin on both
            // sides; it is used only to bound the heading measurement.
            float fMaxX = c.Settings.PaperSettings.AdjustedMargins.Width;
            if ( c.CurrentSection.Orientation == PrintOrientation.Landscape )
                fMaxX = c.Settings.PaperSettings.AdjustedMargins.Height;
            fMaxX -= c.Settings.TextMarginX * 2;

            SizeF size;

            //Calculate the column widths
            for( int n = 0; n < m_fWidths.Length; n++ )
            {
                size = c.InformationContext.MeasureString( m_sColumns[n], c.Settings.TableFont );
                float fWidth = size.Width;
                // A zero width takes the measured heading width plus padding; a preset width at or
                // below 0.03 (negative values included) shrinks to 0.01; any other preset width
                // gets the padding added. For example, a preset 0.5 becomes 0.54.
                if ( m_fWidths[n] == 0 )
                {
                    m_fWidths[n] = fWidth + m_fPadding;
                }
                else if ( m_fWidths[n] <= 0.03 )
                {
                    m_fWidths[n] = 0.01f;
                }
                else
                {
                    m_fWidths[n] += m_fPadding;
                }
                
                // When wrapping is allowed, a column is never narrower than its heading: a preset
                // 0.5 whose heading measures 0.8 ends at 0.8, not 0.54.
                if ( m_bNoWrap == false )
                {
                    m_fWidths[n] = m_fWidths[n] < fWidth ? fWidth : m_fWidths[n];
                }
            }

            // Calculate heading height
            size = c.InformationContext.MeasureString(m_sAllColumns, c.Settings.TableFont, (int)( (fMaxX)*100) ,this.TableStringFormat);
            
            // The heading height also starts the running total that becomes the panel height.
            m_fHeadingHeight = size.Height + m_fPadding; 
            float height = m_fHeadingHeight;

            //Calculate rows on this page
            m_fHeights = new float[m_sData[0].Count];
            // The row count comes from the first column, so the table needs at least one column;
            // every column has the same count because of AddRow.
            for( int row = 0; row < m_fHeights.Length; row++ )
            {
                // Find the tallest cell
                float maxY = 0;
                for( int cols = 0; cols < m_sData.Length; cols++ )
                {
                    // Each cell is measured at its column width with an open height, so wrapped
                    // text reports its full height.
                    size = c.InformationContext.MeasureString( m_sData[cols][row], c.Settings.TableFont, new SizeF( m_fWidths[cols], 0) ,this.TableStringFormat);
                    if ( size.Height > maxY )
                    {
                        maxY = size.Height;
                    }
                }

                // The row is as tall as the tallest cell, plus some padding
                if ( maxY == 0 )
                {
                    // A row whose cells all measure zero height, such as a row of empty strings,
                    // still gets a fixed minimum height.
                    m_fHeights[row] = 0.18f;  //5 mm
                }
                else
                {
                    m_fHeights[row] = maxY + m_fPadding;
                }
                // Sum of the heading and all row heights; it becomes the panel's Extent height.
                height += m_fHeights[row];
            }
            
            // Add the panel.
            c.CurrentSection.Panels.Add( this );

            // Set up my panel.
			this.Extent = new SizeF(
			    c.Settings.PaperSettings.AdjustedMargins.Width,
			    height);
        }

		/// <summary>
		/// Paginates the specified c.
		/// </summary>
		/// <param name="c">The c.</param>
        public override void Paginate(QuataTro.Util.IPrintManager c)
        {
            // The bottom edge of the lowest panel already on the current page; it stays at the top
            // margin when the page is empty.
            float fMaxY = c.Settings.PaperSettings.AdjustedMargins.Top;
            float fMaxX = c.Settings.PaperSettings.AdjustedMargins.Left;
            for( int n = 0; n < c.CurrentPage.Panels.Count; n++ )
            {
                float fTemp = c.CurrentPage.Panels[n].Location.Y + c.CurrentPage.Panels[n].Extent.Height;
                if ( fTemp > fMaxY ) fMaxY = fTemp;
            }

            // Find out how much space we have left on the page
            float fTotalY = c.Settings.PaperSettings.AdjustedMargins.Height - fMaxY;
            float fTotalX = c.Settings.PaperSettings.AdjustedMargins.Width;

            // If there's not enough space for the heading plus some rows, go on new page
            bool bMoveToNewPage = false;

            m_nRowsOnPage = new int[1];
            m_nRowsOnPage[0] = 0;

            m_nColsOnPage = new int[1];
            m_nColsOnPage[0] = 0;

            // The table stays on the current page only if the heading fits there together with at
            // least three rows, or with at least one row when the table has two rows or fewer. For
            // example, if only two of ten rows fit, the whole table moves to a new page.
            if ( m_fHeadingHeight > fTotalY )
            {
                bMoveToNewPage = true;
            }
            else
            {
                float fRemainingY = fTotalY-m_fHeadingHeight;
                for( int row = 0; row < m_fHeights.Length; row++ )
                {
                    if ( fRemainingY < m_fHeights[row] ) 
                        break;
					
                    m_nRowsOnPage[0]++;
                    fRemainingY -= m_fHeights[row];
                }
				
                // If there are less than 3 rows remaining, print the rest on a new sheet
                if ( m_nRowsOnPage[0] <= 2 && m_fHeights.Length > 2 )
                {
                    bMoveToNewPage = true;
                }
            }
			
            // A new page is also started when the table is set to start on a new page and the
            // current page already holds content.
            if ( bMoveToNewPage || ( StartOnNewPage && fMaxY != c.Settings.PaperSettings.AdjustedMargins.Top ) ) 
            {
                c.CurrentSection.Pages.Add( new PrintPage( c.CurrentSection, c.CurrentSection.Orientation ) );
                m_nRowsOnPage[0] = 0;
                m_nColsOnPage[0] = 0;
            }

            int rowsleft = this.m_fHeights.Length;
            int totalrows = 0;
            // The page counter starts at 1 after a move, so the first table page uses a fresh slot
            // in the per-page arrays.
            int pagenum = bMoveToNewPage==true?1:0;
            while( rowsleft > 0 )
            {
                int[] temp;
                // Increase the size of the array so we can add a page
                int nNumPage = bMoveToNewPage==true ? m_nRowsOnPage.Length + 1 : m_nRowsOnPage.Length;
                temp = new int[nNumPage];
                m_nRowsOnPage.CopyTo(temp,0);
                temp[nNumPage-1] = 0;
                m_nRowsOnPage = temp;

                temp = new int[nNumPage];
                m_nColsOnPage.CopyTo(temp,0);
                temp[nNumPage-1] = 0;
                m_nColsOnPage = temp;

                // Calculate how many rows fit on this page
                float fCurrentTop = pagenum==0 && !bMoveToNewPage ?  fMaxY : c.Settings.PaperSettings.AdjustedMargins.Top;
                // Rows are counted from the first row not yet placed, in the space below the
                // heading and any content already on the page.
                float fRemainingY = c.Settings.PaperSettings.AdjustedMargins.Height-m_fHeadingHeight- fCurrentTop;
                for( int row = totalrows; row < m_fHeights.Length; row++ )
                {
                    if ( fRemainingY < m_fHeights[row] ) 
                        break;
					
                    fRemainingY -= m_fHeights[row];
                    m_nRowsOnPage[pagenum]++;
                } 
                // A row taller than an empty page gets a page of its own
                if ( m_nRowsOnPage[pagenum] == 0 && fCurrentTop == c.Settings.PaperSettings.AdjustedMargins.Top )
                    m_nRowsOnPage[pagenum] = 1;
                // Kept because every column slice of this band is a separate page and gets the
                // same row count.
                int numberofrows = m_nRowsOnPage[pagenum];

                
                int colsleft = this.m_fWidths.Length;
                int totalcols = 0;
                while( colsleft > 0 )
                {
                    // Calculate how many columns fit on this page
                    float fLeft = c.Settings.PaperSettings.AdjustedMargins.Left;
                    // Only the first slice on the page the table started on sits below existing
                    // content and has the heading added to its extent; every other slice starts at
                    // the top margin.
                    fCurrentTop = pagenum==0 && !bMoveToNewPage ?  fMaxY : c.Settings.PaperSettings.AdjustedMargins.Top;
                    float fHeading = pagenum==0 && !bMoveToNewPage ? this.m_fHeadingHeight : 0;
                 
                    float fRemainingX = c.Settings.PaperSettings.AdjustedMargins.Width;
                    // Columns are packed from the first one not yet placed into the full printable
                    // width; for example, widths of 3, 3 and 3 in a width of 7.5 put two columns
                    // on this page and the third on the next.
                    for( int col = totalcols; col < this.m_fWidths.Length; col++ )
                    {
                        if ( fRemainingX < m_fWidths[col] ) 
                            break;
					
                        fRemainingX -= m_fWidths[col];
                        m_nColsOnPage[pagenum]++;
                    } 
                    // A column wider than the page still gets a slice of its own, so the loop
                    // always moves forward.
                    if(m_nColsOnPage[pagenum] == 0)
                        m_nColsOnPage[pagenum] = 1;
                    m_nRowsOnPage[pagenum] = numberofrows;

                    // The panel records which rows and columns it draws; the drawing itself
                    // happens in its Print.
                    PrintHelperComplexTablePage p = new PrintHelperComplexTablePage( this, totalrows, m_nRowsOnPage[pagenum], totalcols, m_nColsOnPage[pagenum] );

                    p.Location = new PointF( c.Settings.PaperSettings.AdjustedMargins.Left,  fCurrentTop );
                    p.Extent = new SizeF( c.Settings.PaperSettings.AdjustedMargins.Width, c.Settings.PaperSettings.AdjustedMargins.Height+fHeading );
                   
                    c.CurrentPage.Panels.Add(p);

					// In single-page preview, pagination ends once the page counter equals
					// TotalPages; for example, with TotalPages set to 0 and no move, only the
					// first slice is added.
					if( ( m_IsPreview && !m_IsAllPages ) && ( m_iTotalPages == pagenum ) )//Added to manage the preview page
					{
						return;
					}
                    colsleft -= m_nColsOnPage[pagenum];
                    totalcols += m_nColsOnPage[pagenum];
                    pagenum++;

                    // Grows both arrays so that the next page counter has a zeroed slot.
                    temp = new int[m_nRowsOnPage.Length + 1];
                    m_nRowsOnPage.CopyTo(temp,0);
                    temp[m_nRowsOnPage.Length] = 0;
                    m_nRowsOnPage = temp;

                    temp = new int[m_nColsOnPage.Length + 1];
                    m_nColsOnPage.CopyTo(temp,0);
                    temp[m_nColsOnPage.Length] = 0;
                    m_nColsOnPage = temp;
                    // The remaining columns of this band continue on a new page.
                    if(colsleft > 0)
                        c.CurrentSection.Pages.Add( new PrintPage(c.CurrentSection, c.CurrentSection.Orientation ) );
                }
                // The band's row count was copied into every slice, so the last slice's count
                // gives how far the band advanced.
                rowsleft -= m_nRowsOnPage[pagenum-1];
                totalrows += m_nRowsOnPage[pagenum-1];

                // The next band of rows starts on a fresh page.
                if ( rowsleft > 0 ) 
                    c.CurrentSection.Pages.Add( new PrintPage(c.CurrentSection, c.CurrentSection.Orientation ) );
            }
        }


		/// <summary>
		/// Prints the specified c.
		/// </summary>
		/// <param name="c">The c.</param>
		/// <param name="pg">The pg.</param>
		public override void Print(QuataTro.Util.IPrintManager c, PrintPage pg)
        {
        }
        #endregion
	}
}
