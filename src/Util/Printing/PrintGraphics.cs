using System.Drawing;
using System.Drawing.Drawing2D;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// A graphics that measures and draws in inches. Text is measured and laid out in pixels of 96 per
	/// inch and drawn as a path scaled to inches, because Mono's libgdiplus neither places nor measures text
	/// in any page unit but its device's own, and does not draw laid-out text on a printer page at all.
	/// </summary>
	public class PrintGraphics
	{
		#region Fields
		internal const float Dpi = 96f;
		private Graphics m_Graphics;
		#endregion

		/// <summary>
		/// Initializes the wrapper and sets the graphics to inches.
		/// </summary>
		/// <param name="graphics">The graphics of a page, or one to measure with (at 96 pixels per inch).</param>
		internal PrintGraphics(Graphics graphics)
		{
			m_Graphics = graphics;
			// From here on, every coordinate passed to the graphics is in inches; DrawString and
			// MeasureString convert to and from pixels themselves.
			m_Graphics.PageUnit = GraphicsUnit.Inch;
		}

		#region Drawing
		/// <summary>
		/// Fills a rectangle.
		/// </summary>
		public void FillRectangle(Brush brush, float x, float y, float fWidth, float fHeight)
		{
			m_Graphics.FillRectangle(brush, x, y, fWidth, fHeight);
		}

		/// <summary>
		/// Outlines a rectangle.
		/// </summary>
		public void DrawRectangle(Pen pen, float x, float y, float fWidth, float fHeight)
		{
			m_Graphics.DrawRectangle(pen, x, y, fWidth, fHeight);
		}

		/// <summary>
		/// Draws a line.
		/// </summary>
		public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
		{
			m_Graphics.DrawLine(pen, x1, y1, x2, y2);
		}

		/// <summary>
		/// Draws text laid out in a rectangle and clipped to it.
		/// </summary>
		public void DrawString(string s, Font font, Brush brush, RectangleF layout, StringFormat format)
		{
			using (GraphicsPath path = new GraphicsPath())
			using (Matrix toInches = new Matrix(1f / Dpi, 0, 0, 1f / Dpi, 0, 0))
			{
				// The em size goes from points to pixels: 12 pt * 96 / 72 = 16 px. The layout goes
				// from inches to pixels: 2 in becomes 192 px.
				path.AddString(s, font.FontFamily, (int)font.Style, font.SizeInPoints * Dpi / 72f,
					new RectangleF(layout.X * Dpi, layout.Y * Dpi, layout.Width * Dpi, layout.Height * Dpi), format);
				// Dividing by 96 brings the path back to inches, matching the page unit set in the
				// constructor.
				path.Transform(toInches);
				GraphicsState state = m_Graphics.Save();
				// The clip is set explicitly so that the filled path stays inside the layout. Save
				// and Restore undo both this clip and the smoothing change.
				m_Graphics.IntersectClip(layout);
				m_Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				m_Graphics.FillPath(brush, path);
				m_Graphics.Restore(state);
			}
		}
		#endregion

		#region Measuring
		/// <summary>
		/// Measures text on one line.
		/// </summary>
		public SizeF MeasureString(string s, Font font)
		{
			return MeasureString(s, font, SizeF.Empty, StringFormat.GenericDefault);
		}

		/// <summary>
		/// Measures text wrapped at a width.
		/// </summary>
		public SizeF MeasureString(string s, Font font, int nWidth, StringFormat format)
		{
			return MeasureString(s, font, new SizeF(nWidth, 0), format);
		}

		/// <summary>
		/// Measures text laid out in an area; a zero length does not limit.
		/// </summary>
		public SizeF MeasureString(string s, Font font, SizeF area, StringFormat format)
		{
			GraphicsState state = m_Graphics.Save();
			m_Graphics.PageUnit = GraphicsUnit.Pixel;
			// A zero width or height stays zero after scaling, so it still means no limit.
			SizeF size = m_Graphics.MeasureString(s, font, new SizeF(area.Width * Dpi, area.Height * Dpi), format);
			m_Graphics.Restore(state);
			// Example: 192 px by 32 px comes back as 2 in by 0.333 in.
			return new SizeF(size.Width / Dpi, size.Height / Dpi);
		}
		#endregion
	}
}
