// Stand-in for the toolbox's Mark VI I/O: racks, boards, terminal boards, I/O points, software configurations
// and the QNX4 I/O points.
using QuataTro.Automation;
using QuataTro.Config.Symbols;

namespace QuataTro.Config.IO.MarkVI
{
	/// <summary>The VME I/O of a Mark VI: its racks are its children.</summary>
	public class MarkVIIo : ConfigObject, IMarkVIIo
	{
		public IMarkVIRack[] InstancedRacks
		{
			get { return Children<MarkVIRack>(); }
		}
	}

	/// <summary>A Mark VI rack: its boards are its children.</summary>
	public class MarkVIRack : ConfigObject, IMarkVIRack
	{
		#region Private Fields
		private int m_RackNumber;
		private RackChannel m_RackChannel;
		#endregion

		public int RackNumber { get { return m_RackNumber; } }
		public RackChannel RackChannel { get { return m_RackChannel; } }

		public IMarkVIBoard[] InstancedBoards
		{
			get { return Children<MarkVIBoard>(); }
		}
	}

	/// <summary>A board of a rack: its software configuration and terminal boards are its children.</summary>
	public class MarkVIBoard : ConfigObject, IMarkVIBoard
	{
		#region Private Fields
		private int m_Slot;
		private string m_ShortName;
		#endregion

		public int Slot { get { return m_Slot; } }
		public string ShortName { get { return m_ShortName; } }
		public IMarkVISwConfigGroup SwConfigGroup { get { return Child<MarkVISwConfigGroup>(); } }

		public IMarkVITerminalBoard[] SelectedTerminalBoards
		{
			get { return Children<MarkVITerminalBoard>(); }
		}
	}

	/// <summary>A terminal board of a board: its I/O points and extra circuits are its children.</summary>
	public class MarkVITerminalBoard : ConfigObject, IMarkVITerminalBoard
	{
		#region Private Fields
		private string m_Connector;
		#endregion

		public string Connector { get { return m_Connector; } }
		public IMarkVIIoPoint[] TerminalBoardPoints { get { return Children<MarkVIIoPoint>(); } }
		public IExtraCircuit[] ExtraCircuits { get { return Children<ExtraCircuit>(); } }
	}

	/// <summary>
	/// An I/O point of a Mark VI terminal board, connected to a controller variable. Its screws, jumpers, senses
	/// and software configuration are its children.
	/// </summary>
	public class MarkVIIoPoint : Variable, IMarkVIIoPoint
	{
		public IScrew[] Screws { get { return Children<Screw>(); } }
		public IJumper[] Jumpers { get { return Children<Jumper>(); } }
		public ISense[] Senses { get { return Children<Sense>(); } }
		public IMarkVISwConfigGroup SwConfigGroup { get { return Child<MarkVISwConfigGroup>(); } }

		IControllerVariable IMarkVIIoPoint.ConnectedVariable
		{
			get { return ConnectedVariable as IControllerVariable; }
		}
	}

	/// <summary>The software configuration of a board or point: its items are its children.</summary>
	public class MarkVISwConfigGroup : ConfigObject, IMarkVISwConfigGroup
	{
		public IMarkVISwConfig[] SwConfigs
		{
			get { return Children<MarkVISwConfig>(); }
		}
	}

	/// <summary>One software configuration item ("InputType", "SeqOfEvents" ...) and its value.</summary>
	public class MarkVISwConfig : ConfigObject, IMarkVISwConfig
	{
		#region Private Fields
		private string m_Value;
		#endregion

		public string Value
		{
			get { return m_Value; }
		}
	}

	/// <summary>A QNX4 I/O point: a variable at a 32 bit address ("PPPPTTTT", token prefix and token).</summary>
	public class Qnx4PinVariable : Variable, IQnx4Point
	{
		#region Private Fields
		private string m_Address;
		#endregion

		public string Address
		{
			get { return m_Address; }
		}
	}
}
