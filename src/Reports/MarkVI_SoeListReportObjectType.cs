namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVI_SoeListReportObjectType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
	/// </summary>
	public enum MarkVI_SoeListReportObjectType
	{
		/// <summary>
		/// MARKVI_IO_POINT is 0 here, but 2 in MarkVI_IOReportObjectType.
		/// </summary>
		MARKVI_IO_POINT,
		MARKVI_SIGNAL,
	}
	#endregion	//Enumeration MarkVI_SoeListReportObjectType
}
