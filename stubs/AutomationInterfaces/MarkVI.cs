// Stand-in for the toolbox's automation API (AutomationInterfaces): the I/O of a Mark VI.

namespace QuataTro.Automation
{
	/// <summary>The channels a Mark VI rack serves.</summary>
	public enum RackChannel
	{
		R,
		S,
		T,
		RST,
	}

	/// <summary>The I/O racks of a Mark VI.</summary>
	public interface IMarkVIIo
	{
		IMarkVIRack[] InstancedRacks { get; }
	}

	/// <summary>A Mark VI rack.</summary>
	public interface IMarkVIRack
	{
		string Name { get; }
		int RackNumber { get; }
		RackChannel RackChannel { get; }
		IMarkVIBoard[] InstancedBoards { get; }
	}

	/// <summary>A board in a Mark VI rack.</summary>
	public interface IMarkVIBoard
	{
		int Slot { get; }
		string ShortName { get; }
		IMarkVISwConfigGroup SwConfigGroup { get; }
		IMarkVITerminalBoard[] SelectedTerminalBoards { get; }
	}

	/// <summary>A terminal board of a Mark VI board.</summary>
	public interface IMarkVITerminalBoard
	{
		string Name { get; }
		string Connector { get; }
		IMarkVIIoPoint[] TerminalBoardPoints { get; }
		IExtraCircuit[] ExtraCircuits { get; }
	}

	/// <summary>An I/O point of a Mark VI.</summary>
	public interface IMarkVIIoPoint : IVariable
	{
		new string Name { get; }
		new IControllerVariable ConnectedVariable { get; }
		IScrew[] Screws { get; }
		IJumper[] Jumpers { get; }
		ISense[] Senses { get; }
		IMarkVISwConfigGroup SwConfigGroup { get; }
	}

	/// <summary>The software configuration of a Mark VI board or point.</summary>
	public interface IMarkVISwConfigGroup
	{
		IMarkVISwConfig[] SwConfigs { get; }
	}

	/// <summary>One software configuration item.</summary>
	public interface IMarkVISwConfig : ILocatable
	{
		string Name { get; }
		string Value { get; }
	}
}
