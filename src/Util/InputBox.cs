using System.Drawing;
using System.Windows.Forms;

namespace QuataTro.Util
{
	/// <summary>
	/// A small dialog that asks the user for one line of text.
	/// </summary>
	public class InputBox : Form
	{
		#region Private Fields
		private readonly TextBox m_InputText;
		#endregion

		/// <summary>
		/// Builds the dialog.
		/// </summary>
		/// <param name="prompt">The question above the text box.</param>
		/// <param name="title">The caption.</param>
		/// <param name="defaultInput">The text the box starts with.</param>
		/// <param name="owner">The window the dialog is centred on and takes its font from.</param>
		public InputBox(string prompt, string title, string defaultInput, Form owner)
		{
			Text = title;
			Font = owner.Font;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new Size(320, 100);

			Label promptLabel = new Label();
			promptLabel.Text = prompt;
			promptLabel.SetBounds(10, 10, 300, 20);
			m_InputText = new TextBox();
			m_InputText.Text = defaultInput;
			m_InputText.SetBounds(10, 34, 300, 20);
			Button okButton = new Button();
			okButton.Text = GlobalResources.OK;
			okButton.DialogResult = DialogResult.OK;
			okButton.SetBounds(154, 66, 75, 23);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(235, 66, 75, 23);
			Controls.AddRange(new Control[] { promptLabel, m_InputText, okButton, cancelButton });
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		/// <summary>The text the user typed.</summary>
		public string Input
		{
			get { return m_InputText.Text; }
		}
	}
}
