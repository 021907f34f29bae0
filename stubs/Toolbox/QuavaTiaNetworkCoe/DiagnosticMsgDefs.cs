// Stand-in for the diagnostic-definitions library (QuavaTiaNetworkCoe.EgdConfig, BrabeLor*): records the diagnostic module and point definitions of a Mark VIe and keeps them in an XML file.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml;
using QuataTro.Interfaces;
using QuataTro.Util;

namespace QuavaTiaNetworkCoe.EgdConfig
{
	/// <summary>The symbol table of the library: it holds the diagnostic message definitions being built.</summary>
	public class BrabeLorSymbolTable
	{
		#region Private Fields
		private BrabeLorDiagnoticMsgDefs m_GeDiagnoticMsgDefs;
		#endregion

		public BrabeLorDiagnoticMsgDefs GeDiagnoticMsgDefs
		{
			get { return m_GeDiagnoticMsgDefs; }
			set { m_GeDiagnoticMsgDefs = value; }
		}
	}

	/// <summary>
	/// The diagnostic message definitions of a device: the module info of each LAN module and the point info of
	/// each base module type. Written as a DiagnosticMsgDefs element holding Module and ModulePointInfo elements.
	/// </summary>
	public class BrabeLorDiagnoticMsgDefs : IDiagnosticMsgDefs, IXmlAble
	{
		#region Private Fields
		/// <summary>The attributes of a Module element, in the order AddDiagnosticModuleInfo takes their values.</summary>
		private static readonly string[] s_ModuleAttributes = { "Name", "ModuleId", "DisplayFullName", "GroupName", "Location",
			"IPAddress", "IoPackHostNames", "PortNames", "IoPackCount", "Version", "NotHssl" };
		private readonly List<string[]> m_ModuleInfos = new List<string[]>();
		private readonly List<BrabeLorIoModulePointInfo> m_ModulePointInfos = new List<BrabeLorIoModulePointInfo>();
		#endregion

		/// <summary>Records the diagnostic info of a LAN module.</summary>
		/// <param name="ioPackHostNames">The host names of its I/O packs, comma separated.</param>
		/// <param name="portNames">The names of its ports, comma separated (empty when not listed).</param>
		/// <param name="notHssl">True when the module holds no HSSL I/O.</param>
		public void AddDiagnosticModuleInfo(string name, uint moduleId, string displayFullName, string groupName, string location,
			IPAddress ip, string ioPackHostNames, string portNames, int ioPackCount, string version, bool notHssl)
		{
			m_ModuleInfos.Add(new string[] { name, moduleId.ToString(CultureInfo.InvariantCulture), displayFullName, groupName, location,
				ip.ToString(), ioPackHostNames, portNames, ioPackCount.ToString(CultureInfo.InvariantCulture), version, XmlConvert.ToString(notHssl) });
		}

		/// <summary>
		/// True when point info of the module type was added for the compat code: the "IoCompat_ConfigCompat" code
		/// is the version the point info was created with.
		/// </summary>
		public bool ContainsPointInfoForModuleType(string modType, string compatCode)
		{
			return m_ModulePointInfos.Any(info => info.IsFor(modType, compatCode));
		}

		/// <summary>Records the point info of a base module type.</summary>
		public void AddModulePointInfo(BrabeLorIoModulePointInfo modulePointInfo)
		{
			m_ModulePointInfos.Add(modulePointInfo);
		}

		#region IXmlAble
		public void ExportXml(IXmlTextWriterEx writer)
		{
			writer.WriteStartElement("DiagnosticMsgDefs");
			foreach (string[] values in m_ModuleInfos)
			{
				writer.WriteStartElement("Module");
				for (int i = 0; i < values.Length; i++)
					writer.WriteAttributeString(s_ModuleAttributes[i], values[i]);
				writer.WriteEndElement();
			}
			foreach (BrabeLorIoModulePointInfo info in m_ModulePointInfos)
				info.ExportXml(writer);
			writer.WriteEndElement();
		}

		/// <summary>Adds the module and point info of a DiagnosticMsgDefs element.</summary>
		public object ImportXml(IXmlTextReaderEx reader)
		{
			for (string elementName = reader.FirstChild(); elementName != null; elementName = reader.NextChild())
			{
				if (elementName == "Module")
					m_ModuleInfos.Add(s_ModuleAttributes.Select(reader.AttrToString).ToArray());
				else if (elementName == "ModulePointInfo")
					m_ModulePointInfos.Add(BrabeLorIoModulePointInfo.Read(reader));
			}
			return this;
		}
		#endregion
	}

	/// <summary>The points of a base module type (with those of its sub-assemblies), for a version.</summary>
	public class BrabeLorIoModulePointInfo
	{
		#region Private Fields
		private readonly string m_ModType;
		private readonly string m_Version;
		private readonly List<BrabeLorIoPointInfo> m_Points = new List<BrabeLorIoPointInfo>();
		#endregion

		/// <param name="modType">The module type: the first four characters of the module's name.</param>
		/// <param name="version">The version, "IoCompat_ConfigCompat".</param>
		public BrabeLorIoModulePointInfo(string modType, string version)
		{
			m_ModType = modType;
			m_Version = version;
		}

		public void AddPointInfo(BrabeLorIoPointInfo pointInfo)
		{
			m_Points.Add(pointInfo);
		}

		internal bool IsFor(string modType, string version)
		{
			return m_ModType == modType && m_Version == version;
		}

		internal void ExportXml(IXmlTextWriterEx writer)
		{
			writer.WriteStartElement("ModulePointInfo");
			writer.WriteAttributeString("ModuleType", m_ModType);
			writer.WriteAttributeString("Version", m_Version);
			foreach (BrabeLorIoPointInfo point in m_Points)
				point.ExportXml(writer);
			writer.WriteEndElement();
		}

		/// <summary>The module point info of the ModulePointInfo element the reader is on.</summary>
		internal static BrabeLorIoModulePointInfo Read(IXmlTextReaderEx reader)
		{
			BrabeLorIoModulePointInfo info = new BrabeLorIoModulePointInfo(reader.AttrToString("ModuleType"), reader.AttrToString("Version"));
			for (string elementName = reader.FirstChild(); elementName != null; elementName = reader.NextChild())
			{
				if (elementName == "Point")
					info.AddPointInfo(new BrabeLorIoPointInfo(reader.AttrToString("Name"), XmlConvert.ToInt32(reader.AttrToString("ByteOffset")), XmlConvert.ToInt32(reader.AttrToString("BitOffset"))));
			}
			return info;
		}
	}

	/// <summary>A point of a module type: its name and where its value is in the module's data.</summary>
	public class BrabeLorIoPointInfo
	{
		#region Private Fields
		private readonly string m_PointName;
		private readonly int m_ByteOffset;
		private readonly int m_BitOffset;
		#endregion

		public BrabeLorIoPointInfo(string pointName, int byteOffset, int bitOffset)
		{
			m_PointName = pointName;
			m_ByteOffset = byteOffset;
			m_BitOffset = bitOffset;
		}

		internal void ExportXml(IXmlTextWriterEx writer)
		{
			writer.WriteStartElement("Point");
			writer.WriteAttributeString("Name", m_PointName);
			writer.WriteAttributeString("ByteOffset", XmlConvert.ToString(m_ByteOffset));
			writer.WriteAttributeString("BitOffset", XmlConvert.ToString(m_BitOffset));
			writer.WriteEndElement();
		}
	}
}
