/*
 * Extends the Windows Forms DataGrid so a user can drag a column header onto another header to
 * rearrange report columns, and shows per-cell tooltips supplied by a delegate. A press on a
 * header records the hit cell. Later left-button moves count up to a threshold and then start a
 * blocking DoDragDrop that carries the column index as an int. A 100 ms timer scrolls the grid
 * sideways while the cursor is past its edges. DragOver draws a blue insertion marker straight
 * onto the window and erases it by invalidating. DragDrop passes the source and target columns to
 * the parent viewer's report.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace QuataTro.UI.Reports
{
	public class RDataGrid : DataGrid
	{
		/// <summary>
		/// Row and column of the last header press or hovered cell, with -2 meaning no hit;
		/// mouse-up, drag-leave and a finished drag reset them so that no new drag starts.
		/// </summary>
		private int		m_hitRow = -2; 
		private int		m_hitCol = -2;
		private int		m_DragCol = -2;
		/// <summary>
		/// Number of left-button moves after a press before a drag may start, so that a plain click
		/// on a header does not start one.
		/// </summary>
		private const int WAIT_TIMER_LIMIT = 5;
		/// <summary>
		/// Counts mouse moves while m_bIncrementWaitTimer is set, which is from mouse-down until
		/// mouse-up.
		/// </summary>
		private int		m_nWaitTimer;
		private bool	m_bIncrementWaitTimer;

		/// <summary>
		/// Insertion marker currently drawn on screen, or Empty when none is drawn; it is kept so
		/// the marker can be erased by invalidating this area.
		/// </summary>
		private Rectangle	m_rec = Rectangle.Empty;
		/// <summary>
		/// Set while a column border is being dragged to resize, which blocks drag-and-drop until
		/// mouse-up.
		/// </summary>
		private bool		m_bResizing = false;

		/// <summary>
		/// Supplies tooltip text for a row, column and hit type; when no handler is set, an empty
		/// tip is shown.
		/// </summary>
		public delegate string delegateGetToolTip(int irow,int icol,HitTestType htype);
		public delegateGetToolTip GetToolTip;

		private ToolTip		toolTipx;

		public RDataGrid()
		{
			toolTipx = new ToolTip();
			toolTipx.AutoPopDelay = 3000;
			this.AllowDrop = true;
		}

		#region Scroll Positions
		public int HorizScrollPos
		{
			//
			// Horizontal scroll position
			//
			get
			{
				return(HorizScrollBar.Value);
			}
		}

		public int VertScrollPos
		{
			//
			// Vertical Scroll position
			//
			get
			{
				return(VertScrollBar.Value);
			}
		}

		public int VertScrollWidth
		{
			//
			// Vertical scroll bar width
			//
			get
			{
				return(VertScrollBar.Width);
			}
		}

		public bool VertScrollBarVisible
		{
			//
			// Check if scroll bar is visible - if the width of the datagrid
			// only allows only reason for this is because the scrollbar exists.
			//
			get
			{
				Size vscrollSize = VertScrollBar.ClientSize;
				// The 21 pixels are a fixed allowance added to the scroll bar's height before
				// comparing it with the grid's client height.
				return((vscrollSize.Height + 21) >= (ClientSize.Height));
			}
		}
		#endregion

		#region Scroll Functions
		/// <summary>
		/// LargeIncrement with a target value lets the base DataGrid scroll handler jump straight
		/// to the given row; it does nothing with no data source or a negative row.
		/// </summary>
		public void ScrollToRow(int theRow)
		{
			if(DataSource != null && theRow >= 0)
				GridVScrolled(this, new ScrollEventArgs(ScrollEventType.LargeIncrement, theRow));
		}

		public void ScrollToColumn(int theColumn)
		{
			if(DataSource != null && theColumn >= 0)
				GridHScrolled(this, new ScrollEventArgs(ScrollEventType.LargeIncrement, theColumn));
		}
		public void ScrollToVertPos(int thePosition)
		{
			if(DataSource != null && thePosition >= 0)
				GridVScrolled(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, thePosition));
		}

		public void ScrollToHorizPos(int thePosition)
		{
			if(DataSource != null && thePosition >= 0)
				GridHScrolled(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, thePosition));
		}

		/// <summary>
		/// CurrentRowIndex is set first, and Select runs only if the grid accepted that index.
		/// </summary>
		public void RowSelect(int iRow)
		{
			if(iRow >=0)
			{
				CurrentRowIndex = iRow;
				if(this.CurrentRowIndex!=-1)
				{
					this.Select(iRow);
				}
			}
		}

		public void ScrollToCell(int theRow, int theColumn)
		{
			if(DataSource != null && theRow >= 0 && theColumn >= 0)
			{
				GridVScrolled(this, new ScrollEventArgs(ScrollEventType.LargeIncrement, theRow));
				GridHScrolled(this, new ScrollEventArgs(ScrollEventType.LargeIncrement, theColumn));
			}
		}
		#endregion

		#region Overridden Event Handlers
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			Timer				itimer = null;
			DataGrid.HitTestInfo hitInfo = HitTest(new Point(e.X,e.Y));
			m_rec = Rectangle.Empty;

			if(e.Button == MouseButtons.Left )
			{
				if(hitInfo.Type == DataGrid.HitTestType.ColumnHeader)
				{
					// Drag starts once the count has reached the limit. For example, a press
					// resets the count to 0, moves one to five raise it to 5, and the sixth move
					// starts the drag.
					if(m_hitRow != -2 && m_hitCol != -2 && !m_bResizing && m_nWaitTimer >= WAIT_TIMER_LIMIT)
					{
						int colno = hitInfo.Column;
						try
						{
							// The timer ticks during DoDragDrop, which blocks until the drop ends,
							// and auto-scrolls while the cursor is outside the grid.
							itimer = new Timer();
							itimer.Interval = 100;
							itimer.Tick += new EventHandler(OnScrollIncrementTimer);
							itimer.Enabled = true;
							m_DragCol = hitInfo.Column;

							Rectangle headRect = GetColumnRectangle(hitInfo.Column);
							DrawRectangle(headRect.X,headRect.Y,headRect.Width,headRect.Height,Color.Blue);
							// The dragged column index is boxed as an int; OnDragEnter and
							// OnDragDrop accept data only when an int is present.
							DoDragDrop(colno,DragDropEffects.Copy);
						}
						catch {} //ignore and continue
						finally
						{
							// Runs even if the drag throws, so the timer handler is detached and
							// the timer is disposed.
							if(itimer!=null)
							{
								UpdateStyles();
								itimer.Stop();
								itimer.Tick -= new System.EventHandler(this.OnScrollIncrementTimer);
								itimer.Dispose();
							}
						}

						// do not mess with mousemove until the next mouse down call
						m_hitRow = -2; m_hitCol = -2; 
					}

					// at this pt we do not want timed drag to be called unless someone
					// or something moves the mouse button
					if(m_bIncrementWaitTimer)
						m_nWaitTimer++;
					// After a drag the count passes the limit and wraps to 0, so another drag
					// needs a further five moves.
					if(m_nWaitTimer > WAIT_TIMER_LIMIT)
						m_nWaitTimer = 0;
				}
			}

			if(hitInfo.Type == DataGrid.HitTestType.ColumnResize)
			{
				// do not mess with drag drop until the mouse is pressed down.
				m_hitRow = -2; m_hitCol = -2; 
			}

			// dispay the tool tip 
			if(hitInfo.Type == DataGrid.HitTestType.ColumnHeader ||
				hitInfo.Type == DataGrid.HitTestType.Cell)
			{
				// The tooltip text is changed only when the pointer reaches a new cell or header.
				// This also refreshes m_hitRow and m_hitCol.
				if(hitInfo.Row != m_hitRow || hitInfo.Column != m_hitCol)
				{
					m_hitRow = hitInfo.Row; 
					m_hitCol = hitInfo.Column;
					if(toolTipx!=null)
					{
						toolTipx.Active = true;
						string strTip = "";
						if(GetToolTip !=null)
							strTip = GetToolTip(hitInfo.Row,hitInfo.Column,hitInfo.Type);
						toolTipx.SetToolTip(this, strTip);
					}
				}
			}
		}

		/// <summary>
		/// Clears all drag and resize state so the next gesture starts from a fresh mouse-down.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			DataGrid.HitTestInfo hitInfo = HitTest(new Point(e.X,e.Y));

			m_hitRow = -2; m_hitCol = -2;	// so drag drop doesnt open
			m_rec = Rectangle.Empty;

			m_bResizing = false;
			m_bIncrementWaitTimer = false;
			m_nWaitTimer = 0;
		}

		protected override void OnDragLeave(EventArgs e)
		{
			base.OnDragLeave(e);

			//reset
			m_hitRow = -2; m_hitCol = -2;	// so drag drop doesnt open

			this.SuspendLayout();
			if(m_rec != Rectangle.Empty)
			{
				InvalidateRect(m_rec);	// erase 
				m_rec = Rectangle.Empty;
			}
			// draw back the blue border for the drag columnheader
			Rectangle headRect = GetColumnRectangle(m_DragCol);
			DrawRectangle(headRect.X,headRect.Y,headRect.Width,headRect.Height,Color.Blue);
			this.ResumeLayout();

			if(TopLevelControl != null)
				TopLevelControl.BringToFront();

		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);

			m_bIncrementWaitTimer = true;
	
			DataGrid.HitTestInfo hitInfo = HitTest(new Point(e.X,e.Y));
			
			if(hitInfo.Type == DataGrid.HitTestType.ColumnHeader)
			{
				// set the column Prop now on dragdrop
				m_hitRow = hitInfo.Row; m_hitCol = hitInfo.Column;	
				m_rec = Rectangle.Empty;
			}
			if(hitInfo.Type == DataGrid.HitTestType.ColumnResize)
			{
				// set the column width flag to true
				m_bResizing = true;
			}
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);

			Point pt = PointToClient(new Point(e.X,e.Y));
			DataGrid.HitTestInfo hitInfo = HitTest(pt);
			// Dropping is refused over the original cell, when the data has no int, or outside a
			// column header.
			if ( ( hitInfo.Row == m_hitRow && hitInfo.Column == m_hitCol ) ||
				(!e.Data.GetDataPresent(hitInfo.Column.GetType()) || hitInfo.Type != DataGrid.HitTestType.ColumnHeader) )
			{
				e.Effect = DragDropEffects.None;
			}
			else
			{
				e.Effect = DragDropEffects.Copy;
			}
			Rectangle inspRect = Rectangle.Empty;
			if(hitInfo.Type == DataGrid.HitTestType.ColumnHeader || hitInfo.Type == DataGrid.HitTestType.ColumnResize)
			{
				Rectangle headRect = GetColumnRectangle(hitInfo.Column);

				// The marker is one pixel wide. It goes on the left edge when the target is left
				// of the dragged column, and otherwise on the right edge.
				if(hitInfo.Column < m_DragCol)
				{
					// highlight left of column
					inspRect = new Rectangle(headRect.X, headRect.Y, 1, headRect.Height);
				}
				else
				{
					// highlight to the the right of column
					inspRect = new Rectangle(headRect.X + headRect.Width, headRect.Y, 1, headRect.Height);
				}
			}

			// The screen is redrawn only when the marker moves. The old marker is erased, and a
			// new one is drawn unless the pointer is over the dragged column itself. The dragged
			// header's border is then drawn again, because invalidating may paint over it.
			if(m_rec != inspRect)
			{
				this.SuspendLayout();
				InvalidateRect(m_rec);	// erase 
				m_rec = Rectangle.Empty;

				if(hitInfo.Type == DataGrid.HitTestType.ColumnHeader || hitInfo.Type == DataGrid.HitTestType.ColumnResize)
				{
					if(hitInfo.Column != m_DragCol)
					{
						m_rec = inspRect;	// draw new rectangle for drop location only if diff from
						// the current column
						DrawRectangle(inspRect.X,inspRect.Y,inspRect.Width,inspRect.Height,Color.Blue);
					}
				}
				// draw back the blue border for the drag columnheader
				Rectangle headRect = GetColumnRectangle(m_DragCol);
				DrawRectangle(headRect.X,headRect.Y,headRect.Width,headRect.Height,Color.Blue);
				this.ResumeLayout();
			}

		}

		protected override void OnDragEnter(DragEventArgs e)
		{
			base.OnDragEnter(e);

			DataGrid.HitTestInfo hitInfo = HitTest(PointToClient(new Point(e.X,e.Y)));
			Type ttype;
			int ival=-2;

			ttype = ival.GetType();
			if ( e.Data.GetDataPresent(ttype) && hitInfo.Type == DataGrid.HitTestType.ColumnHeader) 
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}

			m_rec = Rectangle.Empty;
		}

		protected override void OnDragDrop(DragEventArgs e)
		{	
			base.OnDragDrop(e);

			int iValue=-2;
			Type ttype = iValue.GetType();
			if ( e.Data.GetDataPresent(ttype) )
			{
				DataGrid.HitTestInfo tInfo = HitTest(PointToClient(new Point(e.X,e.Y)));
				// A hit of -2 here is taken as not being on a usable cell or header, so the drop
				// is ignored.
				if(tInfo.Row == -2 || tInfo.Column == -2)
					return;	// cannot use headers

				iValue = (int)e.Data.GetData(ttype);

				ReportViewerControl rptview = Parent as ReportViewerControl;
				if(rptview != null && rptview.XReport != null)
				{
					rptview.GetDataGrid.SuspendLayout();
					// ChangeColumns gets the dragged and target column indexes. The grid is
					// rebound only when it reports a change.
					if(rptview.XReport.ChangeColumns(iValue,tInfo.Column))
					{
						// if column have been changed, need to redrak datagrid
						rptview.BindReport(false);
					}
					rptview.GetDataGrid.ResumeLayout();
				}
				m_hitRow = -2;
				m_hitCol = -2;
				m_rec = Rectangle.Empty;
			}
			if(TopLevelControl != null)
				TopLevelControl.BringToFront();

		}

		#endregion

		#region OnScrollIncrementTimer
		/// <summary>
		/// Horizontal scroll speed grows with how far the cursor is past the edge. For example, 20
		/// px to the left gives Value + (int)(1.5 * -20), which is Value - 30, clamped to Minimum.
		/// </summary>
		private void OnScrollIncrementTimer(object sender, EventArgs e)
		{
			int iVert = 0;
			if(VertScrollBar.Visible)
				iVert = VertScrollBar.Width;

			int iHScroll;
			Point powner = PointToScreen(new Point(this.Bounds.X, this.Bounds.Y));
			Rectangle zRec;

			// The left limit is a screen point taken from Bounds. The right limit is that point
			// plus the width, minus the vertical scroll bar's width when that bar is visible.
			if(Cursor.Position.X < powner.X )
			{
				// left
				iHScroll = HorizScrollBar.Value + (int)(1.5 * ( Cursor.Position.X - powner.X ) );
				if(iHScroll < HorizScrollBar.Minimum)
					iHScroll = HorizScrollBar.Minimum;
				
				GridHScrolled(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, iHScroll));
				zRec = GetColumnRectangle(m_DragCol);
				DrawRectangle(zRec.X,zRec.Y,zRec.Width,zRec.Height,Color.Blue);
			}
			else 
				if(Cursor.Position.X > powner.X + this.Bounds.Width - iVert )
				{
					// right
					iHScroll = HorizScrollBar.Value + (int)(1.5 * ( Cursor.Position.X - (powner.X + this.Bounds.Width - iVert) ) );

					if(iHScroll > HorizScrollBar.Maximum)
						iHScroll = HorizScrollBar.Maximum;
				
					GridHScrolled(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, iHScroll));
					zRec = GetColumnRectangle(m_DragCol);
					DrawRectangle(zRec.X,zRec.Y,zRec.Width,zRec.Height,Color.Blue);
				}
		}
		#endregion

		#region DrawRectangle
		public void DrawRectangle(int x, int y, int width, int height, Color color)
		{
			DrawRectangle(x,y,width,height,color,2);
		}

		/// <summary>
		/// Draws straight onto the window handle, so the rectangle is not kept and the next repaint
		/// of that area erases it.
		/// </summary>
		public void DrawRectangle(int x, int y, int width, int height, Color color, int penWidth)
		{
			Graphics gr = Graphics.FromHwnd(Handle);
			Pen pen = new Pen(color, penWidth);
			gr.DrawRectangle(pen, x, y, width, height);
			pen.Dispose();
			gr.Dispose();
		}

		/// <summary>
		/// Inflating by 2 covers the default 2-pixel pen, so the invalidated area includes the
		/// whole drawn border.
		/// </summary>
		private void InvalidateRect(Rectangle rect)
		{
			rect.Inflate(2,2);
			Invalidate(rect);
		}
		#endregion

		#region GetColumnRectangle
		/// <summary>
		/// Returns Empty for a column index outside the first table style's columns, for example
		/// -2.
		/// </summary>
		private Rectangle GetColumnRectangle(int columnNumber)
		{
			// only used for column 
			if (TableStyles[0] != null && columnNumber >= 0 && columnNumber < TableStyles[0].GridColumnStyles.Count)
			{
				// Get the x and y location depending on the different column numbers
				int xLoc, i;
				Rectangle r = ClientRectangle;

				// The start is shifted left by column 0's width. For example, with widths 80, 100
				// and 60 and no scroll, column 2 gives -80 + 2 + 80 + 100 = 102.
				xLoc = r.X - TableStyles[0].GridColumnStyles[0].Width + 2;

				for(i=0; i<TableStyles[0].GridColumnStyles.Count; i++)
				{
					if(i == columnNumber)
					{
						break;
					}

					xLoc = xLoc + TableStyles[0].GridColumnStyles[i].Width;
				}
				// Subtracting the horizontal scroll offset turns the content position into a
				// client position.
				xLoc = xLoc - HorizScrollBar.Value;
				return (new Rectangle(xLoc, (ClientRectangle.Y + 3),TableStyles[0].GridColumnStyles[columnNumber].Width,HeaderFont.Height +4));
			}
			return (Rectangle.Empty);
		}
		#endregion
	}
}
