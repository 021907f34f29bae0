/*
 * Enumerates two object kinds: a signal and report extra fields.
 */
namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVISignalListObjType
	public enum MarkVISignalListObjType
	{
		MARKVI_SIGNAL,
		REPORT_EXTRA_FIELDS,
	}
	#endregion	//Enumeration MarkVISignalListObjType
}
