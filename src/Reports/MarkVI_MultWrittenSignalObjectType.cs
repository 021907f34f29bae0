namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVI_MultWrittenSignalObjectType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
	/// </summary>
	public enum MarkVI_MultWrittenSignalObjectType
	{
		/// <summary>
		/// WRITTEN_SIGNAL is 0, BLOCK_PIN is 1 and REPORT_EXTRA_FIELDS is 2, by declaration order.
		/// </summary>
		WRITTEN_SIGNAL,
		BLOCK_PIN,
		REPORT_EXTRA_FIELDS,
	}
	#endregion	//Enumeration MarkVI_MultWrittenSignalObjectType
}
