using System;

namespace QuataTro.Util
{
	/// <summary>
	/// An object that writes itself as an XML element.
	/// </summary>
	public interface IXmlSerializable
	{
		/// <summary>
		/// Writes the object as one element (its own start and end tags included).
		/// </summary>
		void ExportXml(IXmlTextWriterEx writer);
	}

	/// <summary>
	/// An object that also reads itself back from the element it wrote.
	/// </summary>
	public interface IXmlAble : IXmlSerializable
	{
		/// <summary>
		/// Reads the object from the element the reader is on.
		/// </summary>
		/// <returns>The object read (usually the object itself).</returns>
		object ImportXml(IXmlTextReaderEx reader);
	}

	/// <summary>
	/// The reader handed to ImportXml, positioned on an element.
	/// </summary>
	public interface IXmlTextReaderEx
	{
		/// <summary>Tells whether the element has an attribute, and remembers the name for AttrToString().</summary>
		bool HasAttribute(string name);

		/// <summary>The value of the attribute last asked about with HasAttribute or AttrToString(name).</summary>
		string AttrToString();

		/// <summary>The value of an attribute the element must have.</summary>
		string AttrToString(string name);

		/// <summary>The value of a boolean attribute the element must have ("true", "false", "1", "0").</summary>
		bool AttrToBoolean(string name);

		/// <summary>Moves to the element's first child element.</summary>
		/// <returns>The child's name; null if the element has none.</returns>
		string FirstChild();

		/// <summary>Moves past the current child element, whatever of it was read, to the next one.</summary>
		/// <returns>The next child's name; null after the last one.</returns>
		string NextChild();

		/// <summary>Passes over the content of the current element, which was not read.</summary>
		void SkipUnrecognizedElement();
	}

	/// <summary>
	/// The writer handed to ExportXml.
	/// </summary>
	public interface IXmlTextWriterEx
	{
		/// <summary>Starts an element.</summary>
		void WriteStartElement(string localName);

		/// <summary>Writes an attribute of the element just started.</summary>
		void WriteAttributeString(string localName, string value);

		/// <summary>Ends the innermost open element.</summary>
		void WriteEndElement();
	}

	/// <summary>
	/// Marks a class whose objects are kept in XML files through IXmlAble.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class XmlFileAbleAttribute : Attribute
	{
	}
}
