using System.Windows.Forms;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// Tells the user that printing cannot go on.
	/// </summary>
	public static class PrintErrorMessage
	{
		/// <summary>
		/// Shows a print error in a message box.
		/// </summary>
		/// <param name="sMessage">The error.</param>
		/// <param name="owner">The window the box belongs to.</param>
		public static void ShowMessage(string sMessage, IWin32Window owner)
		{
			MessageBox.Show(owner, sMessage, "Print", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
