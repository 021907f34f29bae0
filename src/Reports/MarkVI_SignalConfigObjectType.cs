#region Using directives
#endregion // Using directives
namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVI_SignalConfigObjectType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
	/// </summary>
	public enum MarkVI_SignalConfigObjectType
	{
		/// <summary>
		/// Same order as GlobalListObjType: GLOBALVARIABLE is 0 and REPORT_EXTRA_FIELDS is 1.
		/// </summary>
		GLOBALVARIABLE,
		REPORT_EXTRA_FIELDS
	}
	#endregion	//Enumeration MarkVI_SignalConfigObjectType
}
