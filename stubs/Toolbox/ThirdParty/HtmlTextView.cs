// Stand-in for the Internet Explorer engine (SHDocVw) behind AxSHDocVw.AxWebBrowser and
// System.Windows.Forms.WebBrowser, which Mono does not have: it shows a page's text, tags stripped, table cells in
// aligned columns, and links that can be clicked.
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SHDocVw
{
	/// <summary>
	/// A piece of a page's text; a link when it has an href.
	/// </summary>
	public class HtmlTextElement
	{
		#region Private Fields
		private readonly string m_InnerText;
		private readonly string m_Href;
		private readonly int m_Column;
		#endregion

		internal HtmlTextElement(string innerText, string href, int column)
		{
			m_InnerText = innerText;
			m_Href = href;
			m_Column = column;
		}

		/// <summary>The text.</summary>
		public string InnerText
		{
			get { return m_InnerText; }
		}

		/// <summary>The link's target as the page writes it; null for plain text.</summary>
		public string Href
		{
			get { return m_Href; }
		}

		/// <summary>The character column where the text starts on its line.</summary>
		internal int Column
		{
			get { return m_Column; }
		}
	}

	/// <summary>
	/// Shows the text of an HTML page in a fixed-width font: block tags break lines, the cells of a table are set
	/// in aligned columns, links are blue and underlined. A click reports the link under the mouse.
	/// </summary>
	public abstract class HtmlTextView : ScrollableControl
	{
		#region Private Fields
		private const int ColumnGap = 2;
		private static readonly Regex s_Tokens = new Regex(@"<!--.*?-->|<!.*?>|<(/?)(\w+)([^>]*)>|([^<]+)", RegexOptions.Singleline);
		private static readonly Regex s_BlockTags = new Regex("^(br|p|div|h[1-6]|li|hr|table)$");
		private readonly List<List<HtmlTextElement>> m_Lines = new List<List<HtmlTextElement>>();
		private string m_Title = string.Empty;
		private Font m_LinkFont;
		private SizeF m_CharSize;
		#endregion

		protected HtmlTextView()
		{
			AutoScroll = true;
			DoubleBuffered = true;
			BackColor = Color.White;
			Font = new Font(FontFamily.GenericMonospace, 9f);
		}

		#region Properties
		/// <summary>The page's title; empty when it has none.</summary>
		protected string Title
		{
			get { return m_Title; }
		}

		/// <summary>The page's text, one string per line.</summary>
		protected List<string> TextLines
		{
			get
			{
				List<string> lines = new List<string>();
				foreach (List<HtmlTextElement> line in m_Lines)
				{
					StringBuilder text = new StringBuilder();
					foreach (HtmlTextElement element in line)
						text.Append(' ', element.Column - text.Length).Append(element.InnerText);
					lines.Add(text.ToString());
				}
				return lines;
			}
		}
		#endregion

		/// <summary>
		/// Shows a page.
		/// </summary>
		protected void ShowHtml(string html)
		{
			m_Title = string.Empty;
			m_Lines.Clear();
			new PageBuilder(this).Build(html);
			AutoScrollPosition = Point.Empty;
			SizeScrollArea();
		}

		/// <summary>
		/// Called on a click into the page, with the link clicked or null.
		/// </summary>
		protected abstract void OnElementClick(HtmlTextElement link);

		#region Drawing and Mouse
		protected override void OnFontChanged(System.EventArgs e)
		{
			base.OnFontChanged(e);
			m_LinkFont = new Font(Font, FontStyle.Underline);
			m_CharSize = new SizeF(TextRenderer.MeasureText("MMMMMMMMMM", Font, Size.Empty, TextFormatFlags.NoPadding).Width / 10f, Font.Height);
			SizeScrollArea();
		}

		private void SizeScrollArea()
		{
			int columns = 0;
			foreach (string line in TextLines)
				columns = System.Math.Max(columns, line.Length);
			AutoScrollMinSize = new Size((int)(columns * m_CharSize.Width) + 8, (int)(m_Lines.Count * m_CharSize.Height) + 8);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			for (int i = 0; i < m_Lines.Count; i++)
			{
				int top = (int)(i * m_CharSize.Height) + AutoScrollPosition.Y + 4;
				if (top + m_CharSize.Height < 0 || top > ClientSize.Height)
					continue;
				foreach (HtmlTextElement element in m_Lines[i])
				{
					Point at = new Point((int)(element.Column * m_CharSize.Width) + AutoScrollPosition.X + 4, top);
					bool link = element.Href != null;
					TextRenderer.DrawText(e.Graphics, element.InnerText, link ? m_LinkFont : Font, at, link ? Color.Blue : ForeColor, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
				}
			}
		}

		/// <summary>The link at a point of the control; null if there is none.</summary>
		private HtmlTextElement LinkAt(Point point)
		{
			int line = (int)((point.Y - AutoScrollPosition.Y - 4) / m_CharSize.Height);
			int column = (int)((point.X - AutoScrollPosition.X - 4) / m_CharSize.Width);
			if (point.Y - AutoScrollPosition.Y < 4 || line >= m_Lines.Count)
				return null;
			foreach (HtmlTextElement element in m_Lines[line])
			{
				if (element.Href != null && column >= element.Column && column < element.Column + element.InnerText.Length)
					return element;
			}
			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Cursor = LinkAt(e.Location) != null ? Cursors.Hand : Cursors.Default;
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			OnElementClick(LinkAt(e.Location));
		}
		#endregion

		/// <summary>
		/// Reads a page into lines of text pieces.
		/// </summary>
		private class PageBuilder
		{
			private readonly HtmlTextView m_View;
			private List<HtmlTextElement> m_Line = new List<HtmlTextElement>();
			private List<List<TableCell>> m_Table;
			private TableCell m_Cell;
			private string m_Href;
			private string m_SkippedTag;

			internal PageBuilder(HtmlTextView view)
			{
				m_View = view;
			}

			internal void Build(string html)
			{
				foreach (Match token in s_Tokens.Matches(html))
				{
					if (token.Groups[4].Success)
						AddText(token.Value);
					else if (token.Groups[2].Success)
						Tag(token.Groups[2].Value.ToLowerInvariant(), token.Groups[1].Length > 0, token.Groups[3].Value);
				}
				EndTable();
				EndLine();
			}

			private void Tag(string name, bool closing, string attributes)
			{
				if (name == "head" || name == "style" || name == "script" || name == "title")
				{
					m_SkippedTag = closing ? null : name;
					return;
				}
				if (name == "a")
				{
					Match href = Regex.Match(attributes, @"href\s*=\s*(""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
					m_Href = closing || !href.Success ? null : href.Groups[2].Value + href.Groups[3].Value + href.Groups[4].Value;
				}
				else if (name == "table")
				{
					EndTable();
					EndLine();
					if (!closing)
						m_Table = new List<List<TableCell>>();
				}
				else if (name == "tr" && !closing && m_Table != null)
				{
					m_Table.Add(new List<TableCell>());
					m_Cell = null;
				}
				else if ((name == "td" || name == "th") && !closing && m_Table != null && m_Table.Count > 0)
				{
					Match span = Regex.Match(attributes, @"colspan\s*=\s*[""']?(\d+)", RegexOptions.IgnoreCase);
					m_Cell = new TableCell(span.Success ? int.Parse(span.Groups[1].Value) : 1);
					m_Table[m_Table.Count - 1].Add(m_Cell);
				}
				else if (s_BlockTags.IsMatch(name) && m_Table == null)
				{
					EndLine();
				}
			}

			private void AddText(string raw)
			{
				string text = WebUtility.HtmlDecode(Regex.Replace(raw, "&nbsp(?!;)", "&nbsp;", RegexOptions.IgnoreCase));
				text = Regex.Replace(text, @"\s+", " ").Replace('\u00A0', ' ');
				if (m_SkippedTag == "title")
					m_View.m_Title += text.Trim();
				if (m_SkippedTag != null || text.Trim().Length == 0)
					return;
				List<HtmlTextElement> target = m_Table != null ? m_Cell : m_Line;
				if (target == null)
					return;
				int column = TextLength(target);
				if (column == 0)
					text = text.TrimStart();
				target.Add(new HtmlTextElement(text, m_Href, column));
			}

			private void EndLine()
			{
				if (m_Line.Count == 0)
					return;
				m_View.m_Lines.Add(m_Line);
				m_Line = new List<HtmlTextElement>();
			}

			/// <summary>
			/// Sets the rows of the table as lines. A column is as wide as its widest cell that spans no other
			/// column; a cell starts at its column, or after the cell before it when that one reaches further.
			/// </summary>
			private void EndTable()
			{
				if (m_Table == null)
					return;
				List<int> starts = new List<int> { 0 };
				foreach (List<TableCell> row in m_Table)
				{
					int column = 0;
					foreach (TableCell cell in row)
					{
						while (starts.Count < column + cell.Span + 1)
							starts.Add(starts[starts.Count - 1]);
						if (cell.Span == 1)
							Widen(starts, column + 1, starts[column] + TextLength(cell) + ColumnGap);
						column += cell.Span;
					}
				}
				foreach (List<TableCell> row in m_Table)
				{
					int column = 0;
					int cursor = 0;
					foreach (TableCell cell in row)
					{
						int start = System.Math.Max(starts[column], cursor);
						foreach (HtmlTextElement element in cell)
							m_Line.Add(new HtmlTextElement(element.InnerText, element.Href, start + element.Column));
						cursor = start + TextLength(cell) + ColumnGap;
						column += cell.Span;
					}
					EndLine();
				}
				m_Table = null;
			}

			/// <summary>Moves the start of a column, and of those after it, to at least a position.</summary>
			private static void Widen(List<int> starts, int column, int position)
			{
				int shift = position - starts[column];
				for (int i = column; shift > 0 && i < starts.Count; i++)
					starts[i] += shift;
			}

			private static int TextLength(List<HtmlTextElement> pieces)
			{
				return pieces.Count == 0 ? 0 : pieces[pieces.Count - 1].Column + pieces[pieces.Count - 1].InnerText.Length;
			}
		}

		/// <summary>The text pieces of a table cell, and how many columns it spans.</summary>
		private class TableCell : List<HtmlTextElement>
		{
			private readonly int m_Span;

			internal TableCell(int span)
			{
				m_Span = span;
			}

			internal int Span
			{
				get { return m_Span; }
			}
		}
	}
}
