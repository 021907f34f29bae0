using System;
using System.Windows.Forms;

namespace QuataTro.Util
{
	/// <summary>
	/// Tells the user of an exception in an error message box.
	/// </summary>
	public static class ExceptionMessageBox
	{
		/// <summary>
		/// Shows the exception's message, with no owner window.
		/// </summary>
		/// <param name="ex">The exception.</param>
		/// <param name="caption">The caption; null gives the product name.</param>
		/// <param name="message">What was being done, shown above the exception's message; null for none.</param>
		public static void Show(Exception ex, string caption = null, string message = null)
		{
			Show(null, ex, caption, message);
		}

		/// <summary>
		/// Shows the exception's message in front of a window.
		/// </summary>
		/// <param name="owner">The window the message box belongs to; null for none.</param>
		/// <param name="ex">The exception.</param>
		/// <param name="caption">The caption; null gives the product name.</param>
		/// <param name="message">What was being done, shown above the exception's message; null for none.</param>
		public static void Show(IWin32Window owner, Exception ex, string caption = null, string message = null)
		{
			string text = message == null ? ex.Message : message + Environment.NewLine + Environment.NewLine + ex.Message;
			MessageBox.Show(owner, text, caption ?? Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
