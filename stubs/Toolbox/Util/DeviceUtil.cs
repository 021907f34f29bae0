// Stand-in for the toolbox's device utilities: the kinds of terminal boards.
using QuataTro.Automation;

namespace QuataTro.Util
{
	/// <summary>Tells the kinds of terminal boards apart.</summary>
	public static class DeviceUtil
	{
		/// <summary>True for a TBS terminal board (name beginning with "TBS"): one bar code and location per I/O pack.</summary>
		public static bool isTBSType(ITerminalBoard terminalBoard)
		{
			return terminalBoard != null && terminalBoard.Name.ToUpper().StartsWith("TBS");
		}

		/// <summary>True for a terminal board on a high speed serial link (name holding "HSSL").</summary>
		public static bool isTBHSSLType(ITerminalBoard terminalBoard)
		{
			return terminalBoard != null && terminalBoard.Name.ToUpper().Contains("HSSL");
		}
	}
}
