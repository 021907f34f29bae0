#region Using directives
using System.Windows.Forms;
#endregion // Using directives
namespace QuataTro.UI.Reports
{
	#region Enumerations IOPointListObjType
	/// <summary>
	/// this enumeration contains types of objects that can be added to 2DReportDoc's 
	/// object collection
    /// </summary>
    public enum IOPointListObjType
    {
        /// <summary>
        /// Values run from zero in declaration order, so LANMODULE is 0 and REPORT_EXTRA_FIELDS is
        /// 10.
        /// </summary>
        LANMODULE,
        TERMINALBOARD,
        POINT,
        SCREW,
        JUMPER,
        SENSE,
        VARIABLE,
        PARAMETER,
        PORT,
        SUBASSEMBLY,
        REPORT_EXTRA_FIELDS
    }
    #endregion
}
