// Stand-in for the toolbox's I/O points of the distributed I/O, and the monitors and regulators of a LAN module.
using QuataTro.Automation;
using QuataTro.Config.Parameters;
using QuataTro.Config.Symbols;

namespace QuataTro.Config.IO.Distributed
{
	/// <summary>
	/// An I/O point of a terminal board: a variable connected to a controller variable. Its screws, jumpers,
	/// senses and parameter group are its children.
	/// </summary>
	public class Point : Variable, IPoint
	{
		#region Private Fields
		private string m_DeviceTag = string.Empty;
		private IOTypeDirs m_IOTypeDir;
		private int m_ByteOffset;
		private int m_BitOffset;
		private bool m_Hidden;
		#endregion

		#region Data
		public IOTypeDirs IOTypeDir { get { return m_IOTypeDir; } }
		public int ByteOffset { get { return m_ByteOffset; } }
		public int BitOffset { get { return m_BitOffset; } }

		public string DeviceTag { get { return m_DeviceTag; } set { m_DeviceTag = value; } }
		#endregion

		#region Parts
		public IScrew[] Screws { get { return Children<Screw>(); } }
		public IJumper[] Jumpers { get { return Children<Jumper>(); } }
		public ISense[] Senses { get { return Children<Sense>(); } }
		public IParameterGroup ParameterGroup { get { return Child<ParameterGroup>(); } }
		public ILanModule PointsLanModule { get { return Ancestor<LanModule>(); } }
		public ITerminalBoard PointsTerminalBoard { get { return Parent as TerminalBoard; } }
		#endregion

		#region Connection
		IControllerVariable IPoint.ConnectedVariable
		{
			get { return ConnectedVariable as IControllerVariable; }
		}

		/// <summary>The variable the point is connected to.</summary>
		public IVariable RootVariable
		{
			get { return ConnectedVariable; }
		}

		/// <summary>True when a block pin uses the point's value.</summary>
		public bool IsUsedInCode
		{
			get { return IsAnyConnectionUsedInCode; }
		}
		#endregion

		public bool Visible()
		{
			return !m_Hidden;
		}
	}

	/// <summary>A point internal to a LAN module (a child of the module, not of a terminal board).</summary>
	public class InternalPoint : Point, IInternalPoint
	{
	}

	/// <summary>A monitor of a LAN module and its parameter group.</summary>
	public class Monitor : ConfigObject, IMonitor
	{
		public IParameterGroup ParameterGroup
		{
			get { return Child<ParameterGroup>(); }
		}
	}

	/// <summary>A regulator of a LAN module and its parameter group.</summary>
	public class Regulator : ConfigObject, IRegulator
	{
		#region Private Fields
		private int m_Number;
		#endregion

		public int Number
		{
			get { return m_Number; }
		}

		public IParameterGroup ParameterGroup
		{
			get { return Child<ParameterGroup>(); }
		}
	}
}
