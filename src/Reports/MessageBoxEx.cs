using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// A message box whose buttons and icon the caller chooses; each button closes it.
	/// </summary>
	public class MessageBoxEx : Form
	{
		#region Private Fields
		private PictureBox m_Icon = new PictureBox();
		private Label m_Message = new Label();
		private FlowLayoutPanel m_Buttons = new FlowLayoutPanel();
		#endregion

		/// <summary>
		/// Builds an empty box: the caller sets the text and icon and adds the buttons.
		/// </summary>
		public MessageBoxEx()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(400, 130);
			m_Icon.SetBounds(12, 12, 32, 32);
			m_Message.SetBounds(56, 12, 332, 72);
			m_Buttons.Dock = DockStyle.Bottom;
			m_Buttons.Height = 36;
			m_Buttons.FlowDirection = FlowDirection.RightToLeft;
			Controls.AddRange(new Control[] { m_Icon, m_Message, m_Buttons });
		}

		#region Properties
		/// <summary>The message shown.</summary>
		public string MessageText
		{
			set { m_Message.Text = value; }
		}

		/// <summary>The icon shown beside the message.</summary>
		public MessageBoxIcon UserIcon
		{
			set
			{
				Icon icon = SystemIcons.Information;
				switch (value)
				{
					case MessageBoxIcon.Error: icon = SystemIcons.Error; break;
					case MessageBoxIcon.Warning: icon = SystemIcons.Warning; break;
					case MessageBoxIcon.Question: icon = SystemIcons.Question; break;
				}
				m_Icon.Image = value == MessageBoxIcon.None ? null : icon.ToBitmap();
			}
		}
		#endregion

		/// <summary>
		/// Adds a button that closes the box.
		/// </summary>
		/// <param name="text">The button's text.</param>
		/// <returns>The button, for the caller to make it the default.</returns>
		public Button AddButton(string text)
		{
			Button button = new Button();
			button.Text = text;
			button.DialogResult = DialogResult.OK;
			m_Buttons.Controls.Add(button);
			return button;
		}
	}
}
