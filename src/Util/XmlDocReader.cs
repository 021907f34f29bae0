using System.IO;
using System.Xml;

namespace QuataTro.Util
{
	/// <summary>
	/// Reads an XML document into an IXmlAble object: the object's ImportXml gets the reader on the root element.
	/// </summary>
	public class XmlDocReader : IXmlTextReaderEx
	{
		#region Private Fields
		private readonly XmlReader m_Reader;
		private string m_AttributeName;
		#endregion

		/// <summary>
		/// Wraps a reader that is at the start of a document.
		/// </summary>
		protected XmlDocReader(XmlReader reader)
		{
			m_Reader = reader;
		}

		/// <summary>
		/// Reads a document held in a string.
		/// </summary>
		/// <param name="xml">The document.</param>
		/// <param name="rootName">The name of the root element; not checked (the callers give null).</param>
		/// <param name="target">The object that reads the root element.</param>
		/// <returns>What the target's ImportXml returns.</returns>
		/// <exception cref="XmlException">The document is not well formed.</exception>
		public static object ReadString(string xml, string rootName, IXmlAble target)
		{
			using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
				return new XmlDocReader(reader).Read(target);
		}

		/// <summary>
		/// Moves to the root element and has the target read it.
		/// </summary>
		protected object Read(IXmlAble target)
		{
			m_Reader.MoveToContent();
			return target.ImportXml(this);
		}

		#region IXmlTextReaderEx
		public bool HasAttribute(string name)
		{
			m_AttributeName = name;
			return m_Reader.GetAttribute(name) != null;
		}

		public string AttrToString()
		{
			return AttrToString(m_AttributeName);
		}

		public string AttrToString(string name)
		{
			m_AttributeName = name;
			string value = m_Reader.GetAttribute(name);
			if (value == null)
				throw new XmlException("<" + m_Reader.Name + "> has no attribute " + name + ".");
			return value;
		}

		public bool AttrToBoolean(string name)
		{
			return XmlConvert.ToBoolean(AttrToString(name).ToLowerInvariant());
		}

		public string FirstChild()
		{
			return m_Reader.IsEmptyElement ? null : MoveToChild();
		}

		public string NextChild()
		{
			SkipUnrecognizedElement();
			return MoveToChild();
		}

		public void SkipUnrecognizedElement()
		{
			if (m_Reader.NodeType != XmlNodeType.Element || m_Reader.IsEmptyElement)
				return;
			int depth = m_Reader.Depth;
			while (m_Reader.Read() && !(m_Reader.NodeType == XmlNodeType.EndElement && m_Reader.Depth == depth))
			{
			}
		}

		/// <summary>
		/// Reads on to the next element start or end tag.
		/// </summary>
		/// <returns>The name of the element started; null at an end tag.</returns>
		private string MoveToChild()
		{
			while (m_Reader.Read() && m_Reader.NodeType != XmlNodeType.Element && m_Reader.NodeType != XmlNodeType.EndElement)
			{
			}
			return m_Reader.NodeType == XmlNodeType.Element ? m_Reader.Name : null;
		}
		#endregion
	}

	/// <summary>
	/// Reads XML files into IXmlAble objects.
	/// </summary>
	public class XmlDocReaderEx : XmlDocReader
	{
		private XmlDocReaderEx(XmlReader reader) : base(reader)
		{
		}

		/// <summary>
		/// Reads a file.
		/// </summary>
		/// <param name="path">The file.</param>
		/// <param name="rootName">The name of the root element; not checked (the callers give null).</param>
		/// <param name="target">The object that reads the root element.</param>
		/// <param name="errorContext">Where failures would be reported; not used (the callers give null): a failure is thrown.</param>
		/// <returns>What the target's ImportXml returns.</returns>
		public static object ReadFile(string path, string rootName, IXmlAble target, IErrorContext errorContext)
		{
			using (XmlReader reader = XmlReader.Create(path))
				return new XmlDocReaderEx(reader).Read(target);
		}
	}
}
