// Stand-in for the toolbox's automation API (CommonInterfaces): declarations of the members the report code calls.
using System.Collections;

namespace QuataTro.Automation
{
	/// <summary>A named symbol of a controller.</summary>
	public interface ISymbol
	{
		string Name { get; }
		string FullName { get; }
		string Description { get; }
		string Value { get; }
	}

	/// <summary>An object that has a place in the system tree.</summary>
	public interface ILocatable
	{
		Locator Location { get; }
	}

	/// <summary>How a variable is connected.</summary>
	public enum ConnectionType2
	{
		Input,
		Output,
		BiDirectional,
	}

	/// <summary>Kinds of constants a variable may be.</summary>
	public enum ControlConstant
	{
		/// <summary>Not a constant: an ordinary variable.</summary>
		None,
		Constant,
		ControlConstant,
		EgdConstant,
		Global,
	}

	/// <summary>A variable: a symbol that holds a value and may be connected.</summary>
	public interface IVariable : ISymbol
	{
		new string Name { get; }
		new string FullName { get; }
		string Units { get; }
		string FormatSpecification { get; }
		string Connection { get; set; }
		ConnectionType2 ConnectionType2 { get; }
		ControlConstant ControlConstant { get; }
		string EgdPage { get; }
		bool IsAlarm { get; }
		bool IsHold { get; }
		bool IsEvent { get; }
		bool IsSoe { get; }
		IVariable[] AllConnections { get; }
		IVariable[] ChildConnections { get; }
		IVariable ConnectedVariable { get; }
	}

	/// <summary>One named value of an enumerated data type.</summary>
	public interface IEnumeration
	{
		string Name { get; }
	}

	/// <summary>The enumerations of a symbol.</summary>
	public interface IEnumerationList : IEnumerable
	{
		bool Contains(string name);
	}

	/// <summary>A symbol whose type and limits can be configured.</summary>
	public interface IConfigurableSymbol : ISymbol
	{
		DataType DataType { get; }
		bool IsArray { get; }
		bool HasEntryLowLimit { get; }
		double EntryLowLimit { get; set; }
		bool HasEntryHighLimit { get; }
		double EntryHighLimit { get; set; }
		bool HasEnumerations { get; }
		IEnumerationList Enumerations { get; }
	}
}
