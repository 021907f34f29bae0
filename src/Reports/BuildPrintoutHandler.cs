/*
 * Declares a callback signature that passes the raising object and a PrintManager.
 */
using QuataTro.Util.Printing;

namespace QuataTro.UI.Reports
{
	public delegate void BuildPrintoutHandler(object sender, PrintManager manager);
}
