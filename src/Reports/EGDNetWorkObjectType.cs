#region Using directives
using System.Windows.Forms;
#endregion // Using directives
namespace QuataTro.UI.Reports
{
    #region Enumeration MarkVI_EGDNetWorkObjectType
    /// <summary>
    /// this enumeration contains types of objects that can be added to 2DReportDoc's 
    /// object collection
    /// </summary>
    public enum MarkVI_EGDNetWorkObjectType
    {
        /// <summary>
        /// Members take implicit values from zero in declaration order, so inserting one shifts
        /// every later value.
        /// </summary>
        EGD_PAGE,
        EGD_EXCHANGE,
        EGD_VAR,
        EGD_CONNECTED_VAR,
        REPORT_EXTRA_FIELDS
    }
    #endregion

    #region Enumeration EGDNetWorkObjectType
    public enum EGDNetWorkObjectType
    {
        /// <summary>
        /// Same names and order as MarkVI_EGDNetWorkObjectType, so matching members share numeric
        /// values.
        /// </summary>
        EGD_PAGE,
        EGD_EXCHANGE,
        EGD_VAR,
        EGD_CONNECTED_VAR,
        REPORT_EXTRA_FIELDS
    }
    #endregion
}
