using System.Text;
using System.Xml;

namespace QuataTro.Util
{
	/// <summary>
	/// Writes IXmlSerializable objects as XML files; the writer handed to ExportXml.
	/// </summary>
	public class XmlDocWriterEx : XmlTextWriter, IXmlTextWriterEx
	{
		private XmlDocWriterEx(string path) : base(path, Encoding.UTF8)
		{
			Formatting = Formatting.Indented;
			Indentation = 1;
			IndentChar = '\t';
		}

		/// <summary>
		/// Writes an object as an XML file, replacing the file: the document's root element is what its ExportXml writes.
		/// </summary>
		/// <param name="obj">The object; must be IXmlSerializable.</param>
		/// <param name="path">The file.</param>
		public static void WriteToFile(object obj, string path)
		{
			using (XmlDocWriterEx writer = new XmlDocWriterEx(path))
			{
				writer.WriteStartDocument();
				((IXmlSerializable)obj).ExportXml(writer);
				writer.WriteEndDocument();
			}
		}
	}
}
