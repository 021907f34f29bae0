// Stand-in for the toolbox's LAN modules of the distributed I/O, with their I/O packs, ports and terminal boards.
using System;
using System.Linq;
using QuataTro.Automation;
using QuataTro.Config.Parameters;

namespace QuataTro.Config.IO.Distributed
{
	/// <summary>
	/// A LAN module (an I/O module). Its children: I/O packs, ports (holding sub-assemblies), terminal boards
	/// (the first is the selected one; aux terminal boards are children of it), internal points, the module's
	/// parameter group, monitors and regulators.
	/// </summary>
	public class LanModule : ConfigObject, ILanModule
	{
		#region Private Fields
		private string m_Location;
		private string m_DisplayName;
		private string m_GroupName;
		private IoRedundancy m_IoRedundancy;
		private string[] m_BarCodes = new string[0];
		private Tristate m_ContainsHSSLIO;
		private uint m_ModuleId;
		private int m_IoCompatCode;
		private int m_ConfigCompatCode;
		#endregion

		#region Data
		/// <summary>Where the module is mounted.</summary>
		public new string Location { get { return m_Location; } }
		public string DisplayName { get { return m_DisplayName; } }
		public IoRedundancy IoRedundancy { get { return m_IoRedundancy; } }
		public Tristate ContainsHSSLIO { get { return m_ContainsHSSLIO; } }
		public uint ModuleId { get { return m_ModuleId; } }
		public int IoCompatCode { get { return m_IoCompatCode; } }
		public int ConfigCompatCode { get { return m_ConfigCompatCode; } }

		public string GroupName { get { return m_GroupName; } internal set { m_GroupName = value; } }

		/// <summary>The bar codes of the module's I/O packs (three: R, S, T).</summary>
		public string[] BarCodes { get { return m_BarCodes; } set { m_BarCodes = value; } }
		#endregion

		#region Parts
		public IIoPack[] IoPacks { get { return Children<IoPack>(); } }
		public IPort[] Ports { get { return Children<Port>(); } }
		public IPoint[] InternalPoints { get { return Children<InternalPoint>(); } }
		public IMonitor[] Monitors { get { return Children<Monitor>(); } }
		public IRegulator[] Regulators { get { return Children<Regulator>(); } }
		public IParameterGroup ModuleParameterGroup { get { return Child<ParameterGroup>(); } }
		public ITerminalBoard SelectedTerminalBoard { get { return Child<TerminalBoard>(); } }

		public int NumberOfIoPacks
		{
			get { return IoPacks.Length; }
		}

		public ITerminalBoard[] SelectedAuxTerminalBoards
		{
			get
			{
				TerminalBoard main = Child<TerminalBoard>();
				return main == null ? new ITerminalBoard[0] : main.AuxBoards;
			}
		}

		/// <summary>The main terminal boards the module takes, if it is of the redundancy (or Both).</summary>
		public ITerminalBoard[] AvailableTerminalBoards(IoRedundancy redundancy)
		{
			return redundancy == IoRedundancy.Both || redundancy == m_IoRedundancy ? Children<TerminalBoard>() : new ITerminalBoard[0];
		}

		/// <summary>The aux terminal boards of a main terminal board, at a position (-1: at any).</summary>
		public ITerminalBoard[] AvailableAuxTerminalBoards(string terminalBoardName, int auxPosition)
		{
			return Children<TerminalBoard>().Where(main => main.Name == terminalBoardName)
				.SelectMany(main => main.AuxBoards).Where(aux => auxPosition < 0 || aux.AuxPosition == auxPosition).ToArray();
		}
		#endregion

		#region Sub-assembly
		/// <summary>True when the module is plugged into a port of another module.</summary>
		public bool IsSubAssembly
		{
			get { return Parent is Port; }
		}

		public IPort PortThatThisLanModuleIsAttachedTo
		{
			get { return Parent as Port; }
		}

		/// <summary>The display name, behind the module and port it is plugged into for a sub-assembly.</summary>
		public string DisplayFullName
		{
			get
			{
				Port port = Parent as Port;
				return port == null ? m_DisplayName : port.IPortLanModule.DisplayFullName + "." + port.Name + "." + m_DisplayName;
			}
		}
		#endregion

		/// <summary>Sets the HART polling addresses of the module's points back to 0.</summary>
		public void ResetHartPollingAddress()
		{
			foreach (Parameter parameter in Descendants().OfType<Parameter>().Where(parameter => parameter.TypedefName == "HartPollingAddress"))
				parameter.Value = "0";
		}
	}

	/// <summary>An I/O pack of a LAN module: its host name and its IP address on each network channel.</summary>
	public class IoPack : ConfigObject, IIoPack
	{
		#region Private Fields
		private string m_HostName;
		private string[] m_Channels = new string[0];
		private string[] m_IPAddresses = new string[0];
		#endregion

		public string HostName
		{
			get { return m_HostName; }
		}

		/// <summary>The IP address on a channel ("A", "B" ...), or null.</summary>
		public string GetIPAddress(string channel)
		{
			int index = Array.IndexOf(m_Channels, channel);
			return index < 0 ? null : m_IPAddresses[index];
		}
	}

	/// <summary>A port of a LAN module; a sub-assembly LAN module may be plugged into it (its child).</summary>
	public class Port : ConfigObject, IPort
	{
		public object InsertedModule
		{
			get { return Child<LanModule>(); }
		}

		public ILanModule IPortLanModule
		{
			get { return Parent as ILanModule; }
		}
	}

	/// <summary>A terminal board: its points, extra circuits and aux terminal boards are its children.</summary>
	public class TerminalBoard : ConfigObject, ITerminalBoard
	{
		#region Private Fields
		private string m_HardwareForm;
		private int m_AuxPosition;
		private bool m_Connected;
		private string m_GroupName;
		private string[] m_PositionInGroup = new string[0];
		#endregion

		public string HardwareForm { get { return m_HardwareForm; } }
		public int AuxPosition { get { return m_AuxPosition; } }
		public bool Connected { get { return m_Connected; } }
		public IPoint[] TerminalBoardPoints { get { return Children<Point>(); } }
		public IExtraCircuit[] ExtraCircuits { get { return Children<ExtraCircuit>(); } }

		public ILanModule TerminalBoardsLanModule
		{
			get { return Ancestor<LanModule>(); }
		}

		public string GroupName { get { return m_GroupName; } set { m_GroupName = value; } }

		/// <summary>The position of the board in its group, per I/O pack (three: R, S, T).</summary>
		public string[] PositionInGroup { get { return m_PositionInGroup; } set { m_PositionInGroup = value; } }

		/// <summary>The aux terminal boards of this (main) terminal board.</summary>
		internal ITerminalBoard[] AuxBoards
		{
			get { return Children<TerminalBoard>(); }
		}
	}
}
