#region Using directives
#endregion // Using directives

namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVI_EnumListObjectType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
	/// </summary>
	public enum MarkVI_EnumListObjectType
	{
		/// <summary>
		/// Values follow declaration order: MARKVI_SIGNAL is 0, ENUMS is 1 and SIGNAL_LOC is 2.
		/// </summary>
		MARKVI_SIGNAL,
		ENUMS,
		SIGNAL_LOC,
	}
	#endregion	//Enumeration MarkVI_EnumListObjectType
}
