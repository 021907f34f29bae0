// Stand-in for the toolbox's configuration parameters and enumerations.
using System.Collections;
using System.Linq;
using QuataTro.Automation;

namespace QuataTro.Config.Parameters
{
	/// <summary>A group of parameters of a LAN module, point, monitor or regulator (its parent).</summary>
	public class ParameterGroup : ConfigObject, IParameterGroup
	{
		#region Private Fields
		private string m_Category;
		#endregion

		public string Category
		{
			get { return m_Category; }
		}

		public IParameter[] Parameters
		{
			get { return Children<Parameter>(); }
		}
	}

	/// <summary>A configuration parameter; its EnumerationList child holds the values it may take.</summary>
	public class Parameter : ConfigObject, IParameter
	{
		#region Private Fields
		private string m_Value;
		private string m_Description;
		private string m_TypedefName;
		private DataType m_DataType;
		private bool m_Hidden;
		#endregion

		#region Properties
		public string Description { get { return m_Description; } }
		public string TypedefName { get { return m_TypedefName; } }
		public DataType DataType { get { return m_DataType; } }
		public bool Hidden { get { return m_Hidden; } }

		public string Value { get { return m_Value; } set { m_Value = value; } }

		public bool HasEnumerations
		{
			get { return Child<EnumerationList>() != null; }
		}

		public IEnumerationList Enumerations
		{
			get { return Child<EnumerationList>(); }
		}

		/// <summary>The object the parameter's group belongs to.</summary>
		public ILocatable SearchHeritage
		{
			get { return Parent.Parent; }
		}
		#endregion

		public bool Visible()
		{
			return !m_Hidden;
		}

		/// <summary>The value, as the report writes a parameter.</summary>
		public override string ToString()
		{
			return m_Value;
		}
	}

	/// <summary>One named value of an enumeration.</summary>
	public class Enumeration : ConfigObject, IEnumeration
	{
	}

	/// <summary>The enumerations of a parameter or a variable (its children).</summary>
	public class EnumerationList : ConfigObject, IEnumerationList
	{
		public bool Contains(string name)
		{
			return Children<Enumeration>().Any(enumeration => enumeration.Name == name);
		}

		public IEnumerator GetEnumerator()
		{
			return Children<Enumeration>().GetEnumerator();
		}
	}
}
