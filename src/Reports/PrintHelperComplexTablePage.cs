/*
 * Draws one page-sized slice of a PrintHelperComplexTable: a run of rows and a run of columns,
 * chosen by the table's Paginate, at the Location that Paginate assigned. It reads all widths,
 * heights, headings and cell text from the table, so the table must have gone through PrePrint
 * first. Each slice repeats the heading for its columns, shades alternate rows and draws the grid
 * lines.
 */
namespace QuataTro.UI.Reports
{
    using QuataTro.Util.Printing;

    /// <summary>
    /// Summary description for PrintHelperComplexTablePage.
    /// </summary>
    public class PrintHelperComplexTablePage : PrintPanel
    {
        /// <summary>
        /// Shared source of measurements and cell text; this panel keeps no copy of the data.
        /// </summary>
        private PrintHelperComplexTable m_Table;

        /// <summary>
        /// Absolute start indexes and counts into the table's rows and columns; first index plus
        /// count must stay within the table's arrays.
        /// </summary>
        private int m_nFirstRow;
        private int m_nNumberOfRows;
        private int m_nFirstCol;
        private int m_nNumberOfCols;

		/// <summary>
		/// Initializes a new instance of the <see cref="PrintHelperComplexTablePage"/> class.
		/// </summary>
		/// <param name="table">The table.</param>
		/// <param name="nFirstRow">The first row.</param>
		/// <param name="nNumberOfRows">The number of rows.</param>
		/// <param name="nFirstCol">The first col.</param>
		/// <param name="nNumberOfCols">The number of cols.</param>
        public PrintHelperComplexTablePage( PrintHelperComplexTable table, int nFirstRow, int nNumberOfRows, int nFirstCol, int nNumberOfCols )
        {
            m_Table = table;
            m_nFirstRow = nFirstRow;
            m_nNumberOfRows = nNumberOfRows;
            m_nFirstCol = nFirstCol;
            m_nNumberOfCols = nNumberOfCols;
        }

		/// <summary>
		/// Prints the specified c.
		/// </summary>
		/// <param name="c">The c.</param>
		/// <param name="pg">The pg.</param>
        public override void Print(QuataTro.Util.IPrintManager c, PrintPage pg)
        {
            float fMaxX = c.Settings.PaperSettings.AdjustedMargins.Width;
            if ( c.CurrentSection.Orientation == PrintOrientation.Landscape )
                fMaxX = c.Settings.PaperSettings.AdjustedMargins.Height;
            fMaxX -= c.Settings.TextMarginX * 2;

            // Location is the top-left corner set by Paginate.
            float top  = this.Location.Y;
            float left = this.Location.X;

            // Heading width
            float sumWidth = 0;
            int n;
            // Only this slice's columns are summed, so the heading fill and the row shading span
            // just the columns printed on this page.
            for( n = 0; n < m_nNumberOfCols; n++ )
            {
                sumWidth += m_Table.Widths[n+m_nFirstCol];
            }

            float x = left;
            float y = top;
            c.PrintContext.FillRectangle( System.Drawing.Brushes.LightGray, x, y, sumWidth, m_Table.HeadingHeight );
            for( n = 0; n < m_nNumberOfCols; n++ )
            {
                // Text is inset by half the padding from the cell's top-left corner.
                c.PrintContext.DrawString( m_Table.Columns[n+m_nFirstCol], c.Settings.TableFont, System.Drawing.Brushes.Black, 
                    new System.Drawing.RectangleF( (x + m_Table.Padding/2), (y + m_Table.Padding/2), m_Table.Widths[n+m_nFirstCol], m_Table.HeadingHeight),
                    m_Table.TableStringFormat);
                x += m_Table.Widths[n+m_nFirstCol];
            }
            y += m_Table.HeadingHeight;
            // The line under the heading runs from the left edge to x, which now marks the right
            // edge of the last column.
            c.PrintContext.DrawLine( c.Settings.GrayLinePen, left, y, x, y );

            // Draw each row
            for( int nRow = 0; nRow < m_nNumberOfRows; nRow++ )
            {
                x = left;
                // Shading follows the absolute row index, so the alternation continues unbroken
                // across pages: with rows 0 to 9, rows 1, 3, 5, 7 and 9 are shaded, and a page
                // starting at row 5 shades its first row.
                if ( (nRow+m_nFirstRow) % 2 != 0 ) //I have changed for(odd to even for the background shading)
                {
                    c.PrintContext.FillRectangle( System.Drawing.Brushes.WhiteSmoke, x, y, sumWidth, m_Table.Heights[nRow+m_nFirstRow] );
                }

                for( n = 0; n < m_nNumberOfCols; n++ )
                {
                    c.PrintContext.DrawString( m_Table.Data[n+m_nFirstCol][nRow+m_nFirstRow], c.Settings.TableFont, System.Drawing.Brushes.Black,
                        new System.Drawing.RectangleF( (x + m_Table.Padding/2), (y + m_Table.Padding/2), m_Table.Widths[n+m_nFirstCol], m_Table.Heights[nRow+m_nFirstRow]),
                        m_Table.TableStringFormat);
                    x += m_Table.Widths[n+m_nFirstCol];
                }
                y += m_Table.Heights[nRow+m_nFirstRow];
                // A horizontal rule under each row, spanning the same width as the heading line.
                c.PrintContext.DrawLine( c.Settings.GrayLinePen, left, y, x, y );
            }

            // Draw the column lines
            c.PrintContext.DrawRectangle( c.Settings.GrayLinePen, left, top, x-left, y-top );
            // Vertical lines at each column's right edge; the last one lies on the outer
            // rectangle's right side.
            x = left;
            for( n = 0; n < m_nNumberOfCols; n++ )
            {
                x += m_Table.Widths[n+m_nFirstCol];
                c.PrintContext.DrawLine( c.Settings.GrayLinePen, x, top, x, y );
            }
        }
    }
}
