namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVI_ScaleListObjectType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
	/// </summary>
	public enum MarkVI_ScaleListObjectType
	{
		/// <summary>
		/// This is the only member, so MARKVI_SCALE equals the default value of zero.
		/// </summary>
		MARKVI_SCALE,
	}
	#endregion	//Enumeration MarkVI_ScaleListObjectType
}
