using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Web;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// Writes the HTML page of a report table into a temporary folder. With ControlColumnVisibility each
	/// heading links to the page without that column, and the hidden columns link back; a linked page is
	/// named after the columns it shows ("cols_0-2-5.html") and written by OpenLink when it is followed.
	/// </summary>
	public class ReportHtmlGenerator : IDisposable
	{
		#region Private Fields
		private const string PagePrefix = "cols_";
		private const string PageExtension = ".html";
		private DataTable m_DataTable;
		private ArrayList m_Columns = new ArrayList();
		private bool m_bControlColumnVisibility = true;
		private string m_FileDirectory;
		#endregion

		#region Properties
		/// <summary>The report table; its columns are named by ColumnName (headings without spaces).</summary>
		public DataTable DataTable
		{
			set
			{
				m_DataTable = value;
				m_Columns.Clear();
				foreach (DataColumn column in value.Columns)
					m_Columns.Add(column.ColumnName);
			}
		}

		/// <summary>When true, the page has links that hide and show columns.</summary>
		public bool ControlColumnVisibility
		{
			set { m_bControlColumnVisibility = value; }
		}

		/// <summary>The folder the pages are written to (absolute, with a trailing separator).</summary>
		public string FileDirectory
		{
			get
			{
				if (m_FileDirectory == null)
				{
					m_FileDirectory = Path.Combine(Path.GetTempPath(), "WebReport" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
					Directory.CreateDirectory(m_FileDirectory);
				}
				return m_FileDirectory;
			}
		}
		#endregion

		/// <summary>True once a table has been given.</summary>
		public bool HasData()
		{
			return m_DataTable != null;
		}

		/// <summary>
		/// Chooses the columns shown and their order.
		/// </summary>
		/// <param name="columns">Comma separated headings (spaces are ignored) or column names.</param>
		public void SetColumns(string columns)
		{
			m_Columns.Clear();
			foreach (string heading in columns.Split(','))
			{
				string name = heading.Replace(" ", string.Empty);
				if (m_DataTable.Columns.Contains(name) && !m_Columns.Contains(name))
					m_Columns.Add(name);
			}
		}

		/// <summary>
		/// Leaves a column out of the page; a column that is not there is ignored.
		/// </summary>
		public void RemoveColumn(string column)
		{
			m_Columns.Remove(column.Replace(" ", string.Empty));
		}

		/// <summary>
		/// Writes the page of the chosen columns.
		/// </summary>
		/// <returns>The page's file name in FileDirectory; null when it could not be written.</returns>
		public string NewReport()
		{
			try
			{
				return WritePage(m_Columns);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Writes the page a followed link names, if it is one of this generator's pages.
		/// </summary>
		/// <param name="file">The page's file name in FileDirectory.</param>
		public void OpenLink(string file)
		{
			if (!file.StartsWith(PagePrefix) || !file.EndsWith(PageExtension))
				return;
			string indexes = file.Substring(PagePrefix.Length, file.Length - PagePrefix.Length - PageExtension.Length);
			ArrayList columns = new ArrayList();
			foreach (string index in indexes.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries))
				columns.Add(m_DataTable.Columns[int.Parse(index)].ColumnName);
			WritePage(columns);
		}

		/// <summary>Deletes the pages written.</summary>
		public void Dispose()
		{
			if (m_FileDirectory != null && Directory.Exists(m_FileDirectory))
				Directory.Delete(m_FileDirectory, true);
			m_FileDirectory = null;
		}

		#region Page Writing
		private string PageName(ArrayList columns)
		{
			string[] indexes = new string[columns.Count];
			for (int i = 0; i < columns.Count; i++)
				indexes[i] = m_DataTable.Columns.IndexOf((string)columns[i]).ToString();
			return PagePrefix + string.Join("-", indexes) + PageExtension;
		}

		private string ColumnLink(ArrayList columns, string text)
		{
			return string.Format("<A HREF=\"{0}\">{1}</A>", PageName(columns), HttpUtility.HtmlEncode(text));
		}

		private string WritePage(ArrayList columns)
		{
			HtmlReportUtility util = new HtmlReportUtility();
			HtmlReportTableInfo info = new HtmlReportTableInfo();
			info.HTMLPageTitle = m_DataTable.TableName;
			info.HTMLLabels.Add("Report Name:");
			info.HTMLInfos.Add(m_DataTable.TableName);
			info.HTMLLabels.Add("Run Time:");
			info.HTMLInfos.Add(DateTime.Now.ToString());
			info.HTMLLabels.Add("User:");
			info.HTMLInfos.Add(Environment.UserName);

			StringBuilder html = new StringBuilder(util.MakeNewHtmlFormTags(HttpUtility.HtmlEncode(info.HTMLPageTitle)));
			html.Append(util.GetHTMLElementTag("body", "") + util.AddRNToFormatTag());
			html.Append(util.GetHTMLElementTag("h3", "class=page_header") + HttpUtility.HtmlEncode(info.HTMLPageTitle) + "</H3>" + util.AddRNToFormatTag());
			html.Append(util.GetHTMLElementTag("table", "class=page_header border=0") + util.AddRNToFormatTag());
			for (int i = 0; i < info.HTMLLabels.Count; i++)
			{
				html.Append(util.GetHTMLElementTag("tr", "") + util.GetHTMLElementTag("th", "class=page_header align=left") + HttpUtility.HtmlEncode(info.HTMLLabels[i]) + "</TH>");
				html.Append(util.GetHTMLElementTag("td", "") + HttpUtility.HtmlEncode(info.HTMLInfos[i]) + "</TD></TR>" + util.AddRNToFormatTag());
			}
			html.Append("</TABLE>" + util.AddRNToFormatTag());

			if (m_bControlColumnVisibility)
			{
				// the hidden columns, each a link to the page that shows it again
				foreach (DataColumn column in m_DataTable.Columns)
				{
					if (!columns.Contains(column.ColumnName))
					{
						ArrayList shown = new ArrayList(columns);
						shown.Add(column.ColumnName);
						html.Append(ColumnLink(shown, "+" + column.ColumnName) + " " + util.AddRNToFormatTag());
					}
				}
			}

			html.Append(util.GetHTMLElementTag("table", "border=1 cellspacing=0 cellpadding=2") + util.AddRNToFormatTag());
			html.Append(util.GetHTMLElementTag("tr", ""));
			foreach (string column in columns)
			{
				string heading = HttpUtility.HtmlEncode(column);
				if (m_bControlColumnVisibility)
				{
					ArrayList shown = new ArrayList(columns);
					shown.Remove(column);
					heading = ColumnLink(shown, column);
				}
				html.Append(util.GetHTMLElementTag("th", "class=data_header") + heading + "</TH>");
			}
			html.Append("</TR>" + util.AddRNToFormatTag());
			foreach (DataRow row in m_DataTable.Rows)
			{
				html.Append(util.GetHTMLElementTag("tr", ""));
				foreach (string column in columns)
				{
					string value = row[column].ToString();
					html.Append(util.GetHTMLElementTag("td", "class=data") + (value.Length == 0 ? util.GetNonBlankSpace() : HttpUtility.HtmlEncode(value)) + "</TD>");
				}
				html.Append("</TR>" + util.AddRNToFormatTag());
			}
			html.Append("</TABLE>" + util.AddRNToFormatTag() + "</BODY>" + util.AddRNToFormatTag() + util.CloseHtml());

			string page = PageName(columns);
			File.WriteAllText(Path.Combine(FileDirectory, page), html.ToString(), Encoding.UTF8);
			return page;
		}
		#endregion
	}
}
