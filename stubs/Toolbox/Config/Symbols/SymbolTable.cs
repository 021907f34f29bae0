// Stand-in for the toolbox's symbol table of a controller and its flattener.
using System;
using System.Collections;
using System.Linq;
using QuataTro.Automation;

namespace QuataTro.Config.Symbols
{
	/// <summary>The symbols of a controller: every object of the device's tree.</summary>
	public class SymbolTable : ISymbolTable
	{
		#region Private Fields
		private readonly ConfigObject m_Device;
		#endregion

		public SymbolTable(ConfigObject device)
		{
			m_Device = device;
		}

		/// <summary>The device whose tree is walked.</summary>
		internal ConfigObject Device
		{
			get { return m_Device; }
		}

		/// <summary>The controller variables of global scope.</summary>
		public IEnumerable GlobalList
		{
			get { return new SymbolListFlattener(this, typeof(IControllerVariable)).Cast<IControllerVariable>().Where(variable => variable.Scope == Scope.Global); }
		}

		public IEnumerable FlatList(Type type)
		{
			return new SymbolListFlattener(this, type);
		}

		/// <summary>The variable of a full name, or null.</summary>
		internal Variable Find(string fullName)
		{
			return new SymbolListFlattener(this, typeof(Variable)).Cast<Variable>().FirstOrDefault(variable => variable.FullName == fullName);
		}
	}

	/// <summary>Every symbol of a symbol table's tree that is of a type, parents before their children.</summary>
	public class SymbolListFlattener : IEnumerable
	{
		#region Private Fields
		private readonly SymbolTable m_Table;
		private readonly Type m_Type;
		#endregion

		/// <param name="table">The symbol table (a SymbolTable of this stand-in).</param>
		/// <param name="type">The class or interface the symbols must be assignable to.</param>
		public SymbolListFlattener(ISymbolTable table, Type type)
		{
			m_Table = (SymbolTable)table;
			m_Type = type;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Table.Device.Descendants().Where(obj => m_Type.IsInstanceOfType(obj)).GetEnumerator();
		}
	}
}
