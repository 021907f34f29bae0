/*
 * Enumerates seven object kinds, board through locator, taking implicit values zero to six.
 */
namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVI_IOConfigObjectType
	public enum MarkVI_IOConfigObjectType
	{
		MARKVI_BOARD,
		MARKVI_TB,
		MARKVI_IO_POINT,
		MARKVI_SIGNAL,
		MARKVI_SW_CONFIG,
		REPORT_EXTRA_FIELDS,
		LOCATOR
	}
	#endregion	//Enumeration MarkVI_IOConfigObjectType
}
