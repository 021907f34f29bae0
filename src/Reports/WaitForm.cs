using System.Drawing;
using System.Windows.Forms;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// A small window that asks the user to wait while its owner works; disposing it closes it.
	/// </summary>
	public class WaitForm : Form
	{
		/// <summary>
		/// Shows the window over its owner.
		/// </summary>
		/// <param name="owner">The window that is busy.</param>
		/// <param name="message">What the user waits for.</param>
		public WaitForm(Form owner, string message)
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = owner.Text;
			ClientSize = new Size(320, 60);
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Text = message;
			Controls.Add(label);
			Cursor = Cursors.WaitCursor;
			Show(owner);
			Refresh();
		}
	}
}
