namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVI_2ndLanguageObjectType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
	/// </summary>
	public enum MarkVI_2ndLanguageObjectType
	{
		/// <summary>
		/// MARKVI_SIGNAL is 0 and REPORT_EXTRA_FIELDS is 1, by declaration order.
		/// </summary>
		MARKVI_SIGNAL,
		REPORT_EXTRA_FIELDS,
	}
	#endregion	//Enumeration MarkVI_2ndLanguageObjectType
}
