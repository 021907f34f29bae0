// Stand-in for the toolbox's automation API (CommonInterfaces): the data types of controller symbols.
using System;
using System.Collections;
using System.Globalization;

namespace QuataTro.Automation
{
	/// <summary>
	/// A data type of a controller symbol. There is one instance per type name, so types compare with ==.
	/// </summary>
	public class DataType
	{
		#region Private Fields
		private static readonly Hashtable s_Types = new Hashtable();
		private readonly string m_Name;
		private readonly bool m_IsNumeric;
		#endregion

		public static readonly DataType BOOL = new DataType("BOOL", false);
		public static readonly DataType INT = new DataType("INT", true);
		public static readonly DataType REAL = new DataType("REAL", true);
		public static readonly DataType STRING = new DataType("STRING", false);
		public static readonly DataType IPADDR = new DataType("IPADDR", false);

		private DataType(string name, bool isNumeric)
		{
			m_Name = name;
			m_IsNumeric = isNumeric;
			s_Types[name] = this;
		}

		/// <summary>The type of a name, e.g. "REAL".</summary>
		public static DataType Parse(string name)
		{
			return (DataType)s_Types[name];
		}

		/// <summary>True for the integer and floating point types.</summary>
		public bool IsNumeric
		{
			get { return m_IsNumeric; }
		}

		/// <summary>
		/// Checks a value written in the current culture and gives it in the invariant culture.
		/// A value that is not of this type throws a FormatException.
		/// </summary>
		public string ValueStringToInvariantString(string value)
		{
			if (this == BOOL)
			{
				string text = value.Trim().ToUpper();
				if (text == "TRUE" || text == "1")
					return "True";
				if (text == "FALSE" || text == "0")
					return "False";
				throw new FormatException(string.Format("'{0}' is not a {1} value.", value, m_Name));
			}
			if (m_IsNumeric)
			{
				double number;
				NumberStyles style = this == REAL ? NumberStyles.Float : NumberStyles.Integer;
				if (!double.TryParse(value, style, CultureInfo.CurrentCulture, out number))
					throw new FormatException(string.Format("'{0}' is not a {1} value.", value, m_Name));
				return number.ToString(CultureInfo.InvariantCulture);
			}
			return value;
		}

		public override string ToString()
		{
			return m_Name;
		}

		public static explicit operator string(DataType type)
		{
			return type == null ? null : type.m_Name;
		}
	}
}
