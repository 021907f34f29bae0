#region Using directives
#endregion

namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVI_IOQnx4PointObjectType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
	/// </summary>
	public enum MarkVI_IOQnx4PointObjectType
	{
        /// <summary>
        /// Values follow declaration order: IO_QNX4_POINT is 0, IO_QNX4_POINT_CON_VAR is 1 and
        /// REPORT_EXTRA_FIELDS is 2.
        /// </summary>
        IO_QNX4_POINT,
        IO_QNX4_POINT_CON_VAR,
		REPORT_EXTRA_FIELDS
	}
	#endregion	//Enumeration MarkVI_IOQnx4PointObjectType
}
