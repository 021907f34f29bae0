#region Using directives
#endregion // Using directives

namespace QuataTro.UI.Reports
{
	#region Enumeration VariableListObjType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
	/// </summary>
	public enum VariableListObjType 
	{
		/// <summary>
		/// VARIABLE is 0 and REPORT_EXTRA_FIELDS is 1, by declaration order.
		/// </summary>
		VARIABLE,
		REPORT_EXTRA_FIELDS,
	}
	#endregion	//Enumeration VariableListObjType
}
