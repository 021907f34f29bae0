// Stand-in for the toolbox's automation API (AutomationInterfaces): the distributed I/O of a Mark VIe.
using System.Collections;

namespace QuataTro.Automation
{
	public enum IoRedundancy
	{
		Simplex,
		Both,
	}

	public enum Tristate
	{
		False,
		True,
	}

	public enum HardwareGroupType
	{
		LanModuleGroup,
	}

	/// <summary>Directions of I/O points.</summary>
	public enum IOTypeDirs
	{
		Unknown,
		Backplane_To_CPU,
		CPU_To_Backplane,
		CPU_To_Auxiliary,
		AI,
		AO,
		/// <summary>An output the controller drives (the coding-practice report looks for "output" in the name).</summary>
		Output,
	}

	/// <summary>The checkout state of a screw.</summary>
	public enum CheckoutStatus
	{
		Untested,
		Incomplete,
		Verified,
	}

	/// <summary>The distributed I/O of a controller.</summary>
	public interface IDistributedIO
	{
		IList LanModules { get; }
		IDictionary AvailableBaseLanModules(IoRedundancy redundancy);
		ILocatable Find(Locator locator, int startLevel);
		IEnumerable HardwareGroups(HardwareGroupType type);
		void AddLanModuleToGroup(ILanModule lanModule, string groupName);
	}

	/// <summary>A group of hardware.</summary>
	public interface IHardwareGroup
	{
		string Name { get; }
	}

	/// <summary>An I/O pack of a LAN module.</summary>
	public interface IIoPack
	{
		string HostName { get; }
		string GetIPAddress(string channel);
	}

	/// <summary>A port of a LAN module.</summary>
	public interface IPort
	{
		string Name { get; }
		object InsertedModule { get; }
		ILanModule IPortLanModule { get; }
	}

	/// <summary>A LAN module (an I/O module of the distributed I/O).</summary>
	public interface ILanModule : ILocatable
	{
		/// <summary>Where the module is mounted (its locator is ILocatable.Location).</summary>
		new string Location { get; }
		string Name { get; }
		string DisplayName { get; }
		string DisplayFullName { get; }
		string GroupName { get; }
		IoRedundancy IoRedundancy { get; }
		string[] BarCodes { get; set; }
		int NumberOfIoPacks { get; }
		IIoPack[] IoPacks { get; }
		IPort[] Ports { get; }
		ITerminalBoard SelectedTerminalBoard { get; }
		ITerminalBoard[] SelectedAuxTerminalBoards { get; }
		IParameterGroup ModuleParameterGroup { get; }
		IMonitor[] Monitors { get; }
		IRegulator[] Regulators { get; }
		IPoint[] InternalPoints { get; }
		Tristate ContainsHSSLIO { get; }
		uint ModuleId { get; }
		int IoCompatCode { get; }
		int ConfigCompatCode { get; }
		bool IsSubAssembly { get; }
		IPort PortThatThisLanModuleIsAttachedTo { get; }
		ITerminalBoard[] AvailableTerminalBoards(IoRedundancy redundancy);
		ITerminalBoard[] AvailableAuxTerminalBoards(string terminalBoardName, int auxPosition);
		void ResetHartPollingAddress();
	}

	/// <summary>A terminal board of a LAN module.</summary>
	public interface ITerminalBoard
	{
		string Name { get; }
		string HardwareForm { get; }
		int AuxPosition { get; }
		bool Connected { get; }
		string GroupName { get; set; }
		string[] PositionInGroup { get; set; }
		IPoint[] TerminalBoardPoints { get; }
		IExtraCircuit[] ExtraCircuits { get; }
		ILanModule TerminalBoardsLanModule { get; }
	}

	/// <summary>An I/O point.</summary>
	public interface IPoint : IVariable, ILocatable
	{
		new string Name { get; }
		new IControllerVariable ConnectedVariable { get; }
		string DeviceTag { get; set; }
		bool IsUsedInCode { get; }
		IOTypeDirs IOTypeDir { get; }
		IScrew[] Screws { get; }
		IJumper[] Jumpers { get; }
		ISense[] Senses { get; }
		IVariable RootVariable { get; }
		IParameterGroup ParameterGroup { get; }
		int ByteOffset { get; }
		int BitOffset { get; }
		ILanModule PointsLanModule { get; }
		ITerminalBoard PointsTerminalBoard { get; }
		bool Visible();
	}

	/// <summary>A point internal to a LAN module.</summary>
	public interface IInternalPoint : IPoint
	{
	}

	/// <summary>A screw of a terminal board.</summary>
	public interface IScrew
	{
		string Name { get; }
		string Number { get; }
		string CableNumber { get; set; }
		string WireNumber { get; set; }
		string InterposingTB { get; set; }
		string WireJumpers { get; set; }
		string Note { get; set; }
		CheckoutStatus CheckoutStatus { get; }
	}

	/// <summary>A jumper of a terminal board.</summary>
	public interface IJumper
	{
		string Name { get; }
		string SelectedValue { get; set; }
		string[] Values { get; }
	}

	/// <summary>A sense selection of a point.</summary>
	public interface ISense
	{
		string SelectedValue { get; set; }
		string[] Values { get; }
	}

	/// <summary>A circuit of a terminal board that is not a point.</summary>
	public interface IExtraCircuit : ILocatable
	{
		string Name { get; }
		string Note { get; }
		string DeviceTag { get; }
		IScrew[] Screws { get; }
		IJumper[] Jumpers { get; }
	}

	/// <summary>A group of configuration parameters.</summary>
	public interface IParameterGroup
	{
		string Category { get; }
		IParameter[] Parameters { get; }
	}

	/// <summary>A configuration parameter.</summary>
	public interface IParameter : ISymbol, ILocatable
	{
		new string Name { get; }
		new string Value { get; set; }
		string TypedefName { get; }
		DataType DataType { get; }
		bool HasEnumerations { get; }
		IEnumerationList Enumerations { get; }
		bool Hidden { get; }
		ILocatable SearchHeritage { get; }
		bool Visible();
	}

	/// <summary>Servo valve maintenance data.</summary>
	public interface IServoValveMaintenance
	{
		string Name { get; }
	}

	/// <summary>A monitor of a LAN module.</summary>
	public interface IMonitor : IServoValveMaintenance
	{
		new string Name { get; }
		IParameterGroup ParameterGroup { get; }
	}

	/// <summary>A regulator of a LAN module.</summary>
	public interface IRegulator : IServoValveMaintenance
	{
		int Number { get; }
		IParameterGroup ParameterGroup { get; }
	}
}
