// Stand-in for the toolbox's device persistence: loads a device from a plain device XML file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using QuataTro.Automation;

namespace QuataTro.Config
{
	/// <summary>
	/// Loads a device file. Each element names a ConfigObject class and becomes a child of its parent element's
	/// object; each attribute X is stored in the object's field m_X; references by name are resolved once the
	/// whole tree is loaded. Lists are written "a;b;c".
	/// </summary>
	public static class DeviceLoader
	{
		#region Private Fields
		private static readonly Dictionary<string, Type> s_Classes = typeof(ConfigObject).Assembly.GetTypes()
			.Where(type => typeof(ConfigObject).IsAssignableFrom(type) && !type.IsAbstract)
			.ToDictionary(type => type.Name);
		#endregion

		/// <summary>
		/// Loads a device file and gives its controller device.
		/// </summary>
		/// <param name="path">The device file: a ControlSystem element holding one controller device.</param>
		public static IControllerDevice Load(string path)
		{
			XmlDocument document = new XmlDocument();
			document.Load(path);
			ConfigObject root = Create(document.DocumentElement);
			foreach (ConfigObject obj in root.Descendants())
				obj.Resolve();
			return root.Descendants().OfType<IControllerDevice>().First();
		}

		/// <summary>Creates the object of an element, its fields from the attributes and its children.</summary>
		private static ConfigObject Create(XmlElement element)
		{
			Type type = s_Classes[element.Name];
			ConfigObject obj = (ConfigObject)Activator.CreateInstance(type, true);
			foreach (XmlAttribute attribute in element.Attributes)
			{
				FieldInfo field = FindField(type, "m_" + attribute.Name);
				field.SetValue(obj, Convert(attribute.Value, field.FieldType));
			}
			foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
				obj.Add(Create(child));
			return obj;
		}

		/// <summary>The field of a class or of one of its bases.</summary>
		private static FieldInfo FindField(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (field != null)
					return field;
			}
			return null;
		}

		/// <summary>Converts an attribute value to the type of its field.</summary>
		private static object Convert(string value, Type type)
		{
			if (type == typeof(string))
				return value;
			if (type == typeof(string[]))
				return value.Split(';');
			if (type.IsEnum)
				return Enum.Parse(type, value);
			if (type == typeof(DataType))
				return DataType.Parse(value);
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
