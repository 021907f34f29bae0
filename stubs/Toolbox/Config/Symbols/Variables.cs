// Stand-in for the toolbox's controller variables: the variable base and the kinds of variables.
using System.Collections.Generic;
using System.Linq;
using QuataTro.Automation;
using QuataTro.Config.Parameters;
using QuataTro.Config.Protocols.Egd;

namespace QuataTro.Config.Symbols
{
	/// <summary>
	/// A controller variable. Its Connection names (by full name) the variable it is connected to; that variable
	/// keeps the connected ones as its child connections. The connections together form a net: a variable is
	/// written when a member of its net connects as an output.
	/// </summary>
	public abstract class Variable : ConfigObject, IControllerVariable
	{
		#region Private Fields
		private string m_Description = string.Empty;
		private string m_Value;
		private string m_Units = string.Empty;
		private string m_FormatSpecification;
		private string m_Connection = string.Empty;
		private ConnectionType2 m_ConnectionType2;
		private ControlConstant m_ControlConstant;
		private DataType m_DataType;
		private bool m_IsArray;
		private bool m_IsAlarm;
		private bool m_IsHold;
		private bool m_IsEvent;
		private bool m_IsSoe;
		private bool m_IsIntrinsic;
		private bool m_IsNovRam;
		private bool m_IsUndefined;
		private bool m_DownloadSymbolInfo;
		private string m_ControllerCollected = "NotLogged";
		private Access m_Access;
		private Scope m_Scope = Scope.Local;
		private VarDefUsage m_VarDefUsage;
		private bool m_HasEntryLowLimit;
		private double m_EntryLowLimit;
		private bool m_HasEntryHighLimit;
		private double m_EntryHighLimit;
		private bool m_HasDisplayHigh;
		private double m_DisplayHigh;
		private bool m_HasDisplayLow;
		private double m_DisplayLow;
		private double m_ShortTermDeadband = -1;
		private double m_LongTermDeadband = -1;
		private Variable m_ConnectedVariable;
		private readonly List<IVariable> m_ChildConnections = new List<IVariable>();
		#endregion

		#region Data
		/// <summary>The description; empty when the device file gives none.</summary>
		public string Description { get { return m_Description; } }
		public string Units { get { return m_Units; } }
		public string FormatSpecification { get { return m_FormatSpecification; } }
		public ControlConstant ControlConstant { get { return m_ControlConstant; } }
		public DataType DataType { get { return m_DataType; } }
		public bool IsArray { get { return m_IsArray; } }
		public bool IsAlarm { get { return m_IsAlarm; } }
		public bool IsHold { get { return m_IsHold; } }
		public bool IsEvent { get { return m_IsEvent; } }
		public bool IsSoe { get { return m_IsSoe; } }
		public bool IsIntrinsic { get { return m_IsIntrinsic; } }
		public bool IsNovRam { get { return m_IsNovRam; } }
		public bool IsUndefined { get { return m_IsUndefined; } }
		public bool DownloadSymbolInfo { get { return m_DownloadSymbolInfo; } }
		public string ControllerCollected { get { return m_ControllerCollected; } }
		public Access Access { get { return m_Access; } }
		public Scope Scope { get { return m_Scope; } }
		public VarDefUsage VarDefUsage { get { return m_VarDefUsage; } }
		public bool HasEntryLowLimit { get { return m_HasEntryLowLimit; } }
		public bool HasEntryHighLimit { get { return m_HasEntryHighLimit; } }
		public bool HasDisplayHigh { get { return m_HasDisplayHigh; } }
		public bool HasDisplayLow { get { return m_HasDisplayLow; } }
		public double ShortTermDeadband { get { return m_ShortTermDeadband; } }
		public double LongTermDeadband { get { return m_LongTermDeadband; } }
		public string Value { get { return m_Value; } }
		public double EntryLowLimit { get { return m_EntryLowLimit; } set { m_EntryLowLimit = value; } }
		public double EntryHighLimit { get { return m_EntryHighLimit; } set { m_EntryHighLimit = value; } }
		public double DisplayHigh { get { return m_DisplayHigh; } set { m_DisplayHigh = value; } }
		public double DisplayLow { get { return m_DisplayLow; } set { m_DisplayLow = value; } }
		#endregion

		#region Names
		/// <summary>A global variable is known by its name alone.</summary>
		public override string FullName
		{
			get { return m_Scope == Scope.Global ? Name : base.FullName; }
		}

		/// <summary>The local definition of the variable: the variable itself.</summary>
		public object LocalVariable
		{
			get { return this; }
		}

		public bool HasEnumerations
		{
			get { return Child<EnumerationList>() != null; }
		}

		public IEnumerationList Enumerations
		{
			get { return Child<EnumerationList>(); }
		}
		#endregion

		#region Connections
		/// <summary>The full name of the variable this one is connected to; setting it connects anew.</summary>
		public string Connection
		{
			get { return m_Connection; }
			set
			{
				if (m_ConnectedVariable != null)
					m_ConnectedVariable.m_ChildConnections.Remove(this);
				m_Connection = value;
				Resolve();
			}
		}

		/// <summary>How this variable connects to its net: as an Output it writes the net.</summary>
		public virtual ConnectionType2 ConnectionType2
		{
			get { return m_ConnectionType2; }
		}

		/// <summary>The variable this one is connected to, or null.</summary>
		public IVariable ConnectedVariable
		{
			get { return m_ConnectedVariable; }
		}

		/// <summary>The variables connected to this one.</summary>
		public IVariable[] ChildConnections
		{
			get { return m_ChildConnections.ToArray(); }
		}

		/// <summary>The net: this variable first, then the variable it is connected to and that one's other connections.</summary>
		public IVariable[] AllConnections
		{
			get
			{
				Variable root = m_ConnectedVariable ?? this;
				List<IVariable> all = new List<IVariable> { this };
				if (root != this)
					all.Add(root);
				all.AddRange(root.m_ChildConnections.Where(child => child != this));
				return all.ToArray();
			}
		}

		/// <summary>The members of the net that write it (connected as outputs).</summary>
		public IControllerVariable[] WhereWritten
		{
			get { return AllConnections.Where(member => member.ConnectionType2 != ConnectionType2.Input).Cast<IControllerVariable>().ToArray(); }
		}

		public bool IsWritten
		{
			get { return WhereWritten.Length > 0; }
		}

		public bool IsWrittenMultiple
		{
			get { return WhereWritten.Length > 1; }
		}

		/// <summary>True when a block pin is among the other members of the net.</summary>
		public bool IsAnyConnectionUsedInCode
		{
			get { return AllConnections.Skip(1).Any(member => member is IPinVariable); }
		}

		/// <summary>The page of the EGD exchange that carries the net, or null.</summary>
		public string EgdPage
		{
			get
			{
				EgdVariable egd = AllConnections.OfType<EgdVariable>().FirstOrDefault();
				return egd == null ? null : egd.Page;
			}
		}

		/// <summary>Finds the variable named by Connection and joins its child connections.</summary>
		internal override void Resolve()
		{
			ControllerDevice device = Ancestor<ControllerDevice>();
			m_ConnectedVariable = string.IsNullOrEmpty(m_Connection) || device == null ? null : ((SymbolTable)device.Symbols).Find(m_Connection);
			if (m_ConnectedVariable != null)
				m_ConnectedVariable.m_ChildConnections.Add(this);
		}
		#endregion
	}

	/// <summary>A variable defined in a program (its Scope says whether it is global).</summary>
	public class ProgramVariable : Variable, IProgramVariable
	{
	}

	/// <summary>A sub-variable of an alarm variable (a child of it).</summary>
	public class AlarmSubVariable : Variable, IAlarmSubVariable
	{
	}

	/// <summary>A variable of the VME I/O of a Mark VI.</summary>
	public class VmeIoVariable : Variable, IVmeIoVariable
	{
	}
}
