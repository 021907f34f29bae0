namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVI_UnusedSignalListObjectType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
	/// </summary>
	public enum MarkVI_UnusedSignalListObjectType
	{
		/// <summary>
		/// This is the sole member, so it equals the enum's default value of zero.
		/// </summary>
		MARKVI_SIGNAL,
	}
	#endregion	//Enumeration MarkVI_UnusedSignalListObjectType
}
