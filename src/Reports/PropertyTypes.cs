/*
 * Enumerates three property kinds: value, entry number and report key.
 */
#region Using directives
using System.Windows.Forms;
#endregion // Using directives
namespace QuataTro.UI.Reports
{
	public enum PropertyTypes
	{
		Value,
		EntryNumber,
		ReportKey,
	}
}
