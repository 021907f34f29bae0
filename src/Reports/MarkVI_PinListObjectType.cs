namespace QuataTro.UI.Reports
{
	#region Enumeration MarkVI_PinListObjectType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
    /// </summary>
    public enum MarkVI_PinListObjectType
    {
        /// <summary>
        /// PROGRAMGROUP comes first, so PROGRAM is 1 here but 0 in PinListObjType.
        /// </summary>
        PROGRAMGROUP,
        PROGRAM,
        USERBLOCK,
        BLOCK,
        PIN,
    }
    #endregion
}
