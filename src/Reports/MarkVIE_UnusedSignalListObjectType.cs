namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVIe_UnusedSignalListObjectType
	/// <summary>
	/// this enumeration contains types of objects that can be added to _2DReportDoc's 
	/// object collection
	/// </summary>
	public enum MarkVIE_UnusedSignalListObjectType
	{
		/// <summary>
		/// This is the sole member, so it equals the enum's default value of zero.
		/// </summary>
		MARKVIE_SIGNAL,
	}
	#endregion	//Enumeration MarkVIe_UnusedSignalListObjectType
}
