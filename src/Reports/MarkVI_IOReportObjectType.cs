#region Using directives
#endregion // Using directives

namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVI_IOReportObjectType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
	/// </summary>
	public enum MarkVI_IOReportObjectType
	{
		/// <summary>
		/// Member order matches MarkVI_IOCheckOutObjectType. Reordering only one of them breaks
		/// their equal numeric values.
		/// </summary>
		MARKVI_BOARD,
		MARKVI_TB,
		MARKVI_IO_POINT,
		MARKVI_SIGNAL,
		MARKVI_SW_CONFIG_IO_CHECK_OUT,
		MARKVI_SCREWS,
		JUMPERS,
		SENSE,
		MARKVI_SCALE,
		REPORT_EXTRA_FIELDS
	}
	#endregion	//Enumeration MarkVI_IOReportObjectType
}
