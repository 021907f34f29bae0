#region Using directives
#endregion // Using directives

namespace QuataTro.UI.Reports
{
	#region Enumeration ParameterListObjType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
	/// </summary>
	public enum ParameterListObjType 
	{
		LANMODULE,
		TERMINALBOARD,
		POINT,
		/// <summary>
		/// The first three members match IOPointListObjType, but VARIABLE is 3 here and 6 there.
		/// </summary>
		VARIABLE,
		PARAMETERGROUP,
		PARAMETERATTRIB,
		SERVOVALVEMAINTENANCE,
		PORT,
		SUBASSEMBLY,
		REPORT_EXTRA_FIELDS
	}
	#endregion	//Enumeration ParameterListObjType
}
