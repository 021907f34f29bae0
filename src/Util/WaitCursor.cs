using System;
using System.Windows.Forms;

namespace QuataTro.Util
{
	/// <summary>
	/// Shows the wait cursor over a control until disposed; use it in a using block around lengthy work.
	/// </summary>
	public class WaitCursor : IDisposable
	{
		#region Private Fields
		private readonly Control m_Control;
		private readonly Cursor m_OldCursor;
		#endregion

		/// <summary>
		/// Shows the wait cursor over a control.
		/// </summary>
		/// <param name="control">The window that is busy.</param>
		public WaitCursor(Control control)
		{
			m_Control = control;
			m_OldCursor = control.Cursor;
			control.Cursor = Cursors.WaitCursor;
			Cursor.Current = Cursors.WaitCursor;
		}

		/// <summary>
		/// Gives the control its cursor back.
		/// </summary>
		public void Dispose()
		{
			m_Control.Cursor = m_OldCursor;
			Cursor.Current = Cursors.Default;
		}
	}
}
