#region Using directives
#endregion // Using directives

namespace QuataTro.UI.Reports
{
	#region Enumeration GlobalListObjType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
	/// </summary>
	public enum GlobalListObjType 
	{
		/// <summary>
		/// Values follow declaration order: GLOBALVARIABLE is 0 and REPORT_EXTRA_FIELDS is 1.
		/// </summary>
		GLOBALVARIABLE,
		REPORT_EXTRA_FIELDS,
	}
	#endregion	//Enumeration GlobalListObjType
}
