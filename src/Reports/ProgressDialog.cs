using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// What a progress dialog shows beside its bar.
	/// </summary>
	[Flags]
	public enum ProgressDialogFlags
	{
		/// <summary>Shows the step reached and the number of steps.</summary>
		PROG_STEPS = 1,
		/// <summary>Shows the percentage done.</summary>
		PROG_PERCENTAGE = 2,
	}

	/// <summary>
	/// A modeless window with a progress bar and a Cancel button, for long report operations.
	/// </summary>
	public class ProgressDialog : Form
	{
		#region Private Fields
		private ProgressDialogFlags m_Flags;
		private bool m_bCancel;
		private Label m_MainText = new Label();
		private Label m_ProgressText = new Label();
		private ProgressBar m_ProgressBar = new ProgressBar();
		private Button m_CancelButton = new Button();
		#endregion

		/// <summary>
		/// Creates the dialog.
		/// </summary>
		/// <param name="owner">The owner window; null for none.</param>
		/// <param name="title">The caption.</param>
		/// <param name="flags">What is shown beside the bar.</param>
		public ProgressDialog(Form owner, string title, ProgressDialogFlags flags)
		{
			m_Flags = flags;
			Owner = owner;
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(360, 110);
			m_MainText.SetBounds(10, 8, 340, 18);
			m_ProgressBar.SetBounds(10, 30, 340, 20);
			m_ProgressText.SetBounds(10, 54, 200, 18);
			m_CancelButton.SetBounds(275, 78, 75, 24);
			m_CancelButton.Text = "Cancel";
			// The click only sets a flag; the work is stopped by whoever polls Cancel.
			m_CancelButton.Click += delegate { m_bCancel = true; };
			Controls.AddRange(new Control[] { m_MainText, m_ProgressBar, m_ProgressText, m_CancelButton });
		}

		#region Properties
		/// <summary>True once the user has pressed Cancel.</summary>
		public bool Cancel
		{
			get
			{
				// let a click on Cancel through while the caller keeps the UI thread busy
				Application.DoEvents();
				return m_bCancel;
			}
		}

		/// <summary>The position of the bar.</summary>
		public int MainProgressBarValue
		{
			set
			{
				// Value must lie within the range set by SetMinMaxStepValues, or the ProgressBar
				// throws.
				m_ProgressBar.Value = value;
				ShowProgressText();
			}
		}
		#endregion

		/// <summary>
		/// Sets the range of the bar and its step.
		/// </summary>
		public void SetMinMaxStepValues(int min, int max, int step)
		{
			m_ProgressBar.Minimum = min;
			m_ProgressBar.Maximum = max;
			m_ProgressBar.Step = step;
			// Resetting to Minimum restarts the bar and keeps Value inside the new range.
			m_ProgressBar.Value = m_ProgressBar.Minimum;
			ShowProgressText();
		}

		/// <summary>
		/// Sets the text above the bar.
		/// </summary>
		public void SetMainText(string text)
		{
			m_MainText.Text = text;
		}

		private void ShowProgressText()
		{
			// Integer maths: range 0..40 at value 10 with both flags gives "10 / 40  25%"; 1 of 3
			// shows 33%. An empty range shows 100% instead of dividing by zero.
			int range = m_ProgressBar.Maximum - m_ProgressBar.Minimum;
			int done = m_ProgressBar.Value - m_ProgressBar.Minimum;
			string text = string.Empty;
			if ((m_Flags & ProgressDialogFlags.PROG_STEPS) != 0)
				text = string.Format("{0} / {1}", done, range);
			if ((m_Flags & ProgressDialogFlags.PROG_PERCENTAGE) != 0)
				text += string.Format("  {0}%", range == 0 ? 100 : 100 * done / range);
			// Trim drops the leading spaces when only the percentage is shown.
			m_ProgressText.Text = text.Trim();
		}
	}
}
