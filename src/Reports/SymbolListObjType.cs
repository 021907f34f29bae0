/*
 * Enumerates a single object kind, symbol, whose implicit value is zero.
 */
namespace QuataTro.UI.Reports
{
	#region Enumeration SymbolListObjType
	public enum SymbolListObjType
	{
		SYMBOL,
	}
	#endregion	//Enumeration SymbolListObjType
}
