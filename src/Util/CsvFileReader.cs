using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Text;

namespace QuataTro.Util
{
	/// <summary>
	/// Reads a CSV file as CsvFileWriter writes it: lines starting with '#' are comments, blank lines are passed
	/// over, the first other line holds the column names and the rest are data. The delimiter is found in the
	/// heading line: the culture's list separator, else ',', ';' or a tab. Values in double quotes may hold the
	/// delimiter; a doubled quote inside them is one quote.
	/// </summary>
	public class CsvFileReader
	{
		#region Private Fields
		private const char CommentChar = '#';
		private readonly NameValueCollection m_CommentLines = new NameValueCollection();
		private StreamReader m_Reader;
		private string m_Delimiter;
		private string[] m_ColumnNames;
		private string[] m_LineValues;
		private int m_Linenumber;
		#endregion

		#region Properties
		/// <summary>true once the heading line has been read.</summary>
		public bool HasColumnsNames
		{
			get { return m_ColumnNames != null; }
		}

		/// <summary>The column names of the heading line.</summary>
		public string[] ColumnNames
		{
			get { return m_ColumnNames; }
		}

		/// <summary>The values of the data line last read.</summary>
		public string[] LineValues
		{
			get { return m_LineValues; }
		}

		/// <summary>The number (from 1) of the line last read.</summary>
		public int Linenumber
		{
			get { return m_Linenumber; }
		}

		/// <summary>The comment lines read so far, as they stand in the file, each under its line number ("1" ...).</summary>
		public NameValueCollection CommentLines
		{
			get { return m_CommentLines; }
		}
		#endregion

		/// <summary>Opens the file.</summary>
		public void Open(string path, Encoding encoding)
		{
			m_Reader = new StreamReader(path, encoding);
		}

		/// <summary>
		/// Reads the next data line into LineValues; the first call reads the heading line before it.
		/// </summary>
		/// <returns>false at the end of the file.</returns>
		public bool ReadNextLine()
		{
			string line = ReadDataLine();
			if (line != null && m_ColumnNames == null)
			{
				m_Delimiter = FindDelimiter(line);
				m_ColumnNames = Split(line);
				line = ReadDataLine();
			}
			if (line == null)
				return false;
			m_LineValues = Split(line);
			return true;
		}

		/// <summary>Closes the file, if it is open.</summary>
		public void Close()
		{
			if (m_Reader != null)
				m_Reader.Close();
			m_Reader = null;
		}

		#region Private Methods
		/// <summary>
		/// Reads on to the next line that is neither blank nor a comment, keeping the comments.
		/// </summary>
		/// <returns>The line; null at the end of the file.</returns>
		private string ReadDataLine()
		{
			string line;
			while ((line = m_Reader.ReadLine()) != null)
			{
				m_Linenumber++;
				if (line.Length > 0 && line[0] == CommentChar)
					m_CommentLines.Add(m_Linenumber.ToString(CultureInfo.InvariantCulture), line);
				else if (line.Trim().Length > 0)
					return line;
			}
			return null;
		}

		private static string FindDelimiter(string headingLine)
		{
			string listSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			foreach (string delimiter in new string[] { listSeparator, ",", ";", "\t" })
			{
				if (headingLine.Contains(delimiter))
					return delimiter;
			}
			return listSeparator;
		}

		private string[] Split(string line)
		{
			List<string> values = new List<string>();
			StringBuilder value = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				if (line[i] == '"')
				{
					if (quoted && i + 1 < line.Length && line[i + 1] == '"')
						value.Append(line[++i]);
					else
						quoted = !quoted;
				}
				else if (!quoted && string.CompareOrdinal(line, i, m_Delimiter, 0, m_Delimiter.Length) == 0)
				{
					values.Add(value.ToString());
					value.Length = 0;
					i += m_Delimiter.Length - 1;
				}
				else
					value.Append(line[i]);
			}
			values.Add(value.ToString());
			return values.ToArray();
		}
		#endregion
	}
}
