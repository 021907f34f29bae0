// Stand-in for the toolbox's Modbus configuration: the slave points that read and write controller variables.
using QuataTro.Config.Symbols;

namespace QuataTro.Config.Protocols.Modbus
{
	/// <summary>A Modbus slave point, connected to a controller variable.</summary>
	public class ModbusSlavePoint : Variable
	{
	}
}
