/*
 * Enumerates six object kinds, rack through report extra fields, valued zero to five.
 */
namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVI_UnusedIOPointObjectType
	public enum MarkVI_UnusedIOPointObjectType
	{
		MARKVI_RACK,
		MARKVI_BOARD,
		MARKVI_TB,
		MARKVI_IO_POINT,
		MARKVI_SIGNAL,
		REPORT_EXTRA_FIELDS
	}
	#endregion	//Enumeration MarkVI_UnusedIOPointObjectType
}
