/*
 * Enumerates four object kinds: program, user block, block and pin.
 */
namespace QuataTro.UI.Reports
{
	#region Enumeration PinListObjType
	public enum PinListObjType
	{
		PROGRAM,
		USERBLOCK,
		BLOCK,
		PIN,
	}
	#endregion	//Enumeration PinListObjType
}
