using System.Collections;
using System.Drawing;

namespace QuataTro.Util
{
	/// <summary>
	/// Values shared by the whole toolbox, named by a path ("Application\System\MainFont": the font of its windows).
	/// </summary>
	public static class ToolboxGlobal
	{
		/// <summary>The values by name; the main font starts as the system's message-box font.</summary>
		public static readonly Hashtable Values = new Hashtable
		{
			{ "Application\\System\\MainFont", SystemFonts.MessageBoxFont }
		};
	}
}
