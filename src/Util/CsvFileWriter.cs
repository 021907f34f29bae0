using System.IO;
using System.Text;

namespace QuataTro.Util
{
	/// <summary>
	/// Writes a CSV file: comment lines, a heading line and data lines. A value is put in double quotes (its
	/// quotes doubled) when it holds the delimiter or a quote, or starts with the comment character.
	/// </summary>
	public class CsvFileWriter
	{
		#region Private Fields
		private readonly string m_Delimiter;
		private readonly char m_CommentChar;
		private readonly bool m_QuoteAll;
		private StreamWriter m_Writer;
		#endregion

		/// <summary>
		/// A writer of comma-delimited files with '#' comments.
		/// </summary>
		public CsvFileWriter() : this(",", '#', false)
		{
		}

		/// <summary>
		/// A writer with its own delimiter and comment character.
		/// </summary>
		/// <param name="delimiter">What separates the values of a line.</param>
		/// <param name="commentChar">What starts a comment line.</param>
		/// <param name="quoteAll">true to put every value in quotes.</param>
		public CsvFileWriter(string delimiter, char commentChar, bool quoteAll)
		{
			m_Delimiter = delimiter;
			m_CommentChar = commentChar;
			m_QuoteAll = quoteAll;
		}

		/// <summary>Creates (or replaces) the file, in UTF-8.</summary>
		public void Open(string path)
		{
			// Encoding.UTF8 makes the StreamWriter write a UTF-8 byte-order mark at the start of
			// the file.
			Open(path, Encoding.UTF8);
		}

		/// <summary>Creates (or replaces) the file.</summary>
		public void Open(string path, Encoding encoding)
		{
			// false means overwrite: an existing file at the path is truncated, not appended to.
			m_Writer = new StreamWriter(path, false, encoding);
		}

		/// <summary>Writes a comment line: the comment character, then the text as it is.</summary>
		public void WriteCommentLine(string text)
		{
			// The text does not go through Field, so it is written as given and never quoted.
			m_Writer.WriteLine(m_CommentChar + text);
		}

		/// <summary>Writes the line of column headings.</summary>
		public void WriteColumnHeaderLine(string[] headings)
		{
			WriteLine(headings);
		}

		/// <summary>Writes a line of values.</summary>
		public void WriteLine(string[] values)
		{
			string[] fields = new string[values.Length];
			for (int i = 0; i < values.Length; i++)
				fields[i] = Field(values[i]);
			m_Writer.WriteLine(string.Join(m_Delimiter, fields));
		}

		/// <summary>A value as one field of a line, quoted where it has to be.</summary>
		public string Field(string value)
		{
			// The length test keeps value[0] from throwing on an empty value, which is left
			// unquoted unless quoteAll is set.
			bool quote = m_QuoteAll || value.Contains(m_Delimiter) || value.IndexOf('"') >= 0 || (value.Length > 0 && value[0] == m_CommentChar);
			// Example: a"b becomes "a""b", and 1,5 with a comma delimiter becomes "1,5".
			return quote ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
		}

		/// <summary>Closes the file, if it is open.</summary>
		public void Close()
		{
			if (m_Writer != null)
				m_Writer.Close();
			// Clearing the writer makes a second Close do nothing.
			m_Writer = null;
		}
	}
}
