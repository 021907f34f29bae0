/*
 * Collects a search string with case, whole-word and direction options, and leaves the search
 * itself to whoever handles FindNext. Handlers read the options back through the properties.
 * Cancel, the Escape key and CloseFindDialog all go through one click handler that raises CloseDlg
 * and then closes the form. Find Next is enabled only while the text box holds text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuataTro.Util;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// View for find text dialog
	/// </summary>
	public class FindDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelFind;
		private System.Windows.Forms.Button buttonFindNext;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox textboxFind;
		private System.Windows.Forms.GroupBox groupboxDirection;
		private System.Windows.Forms.RadioButton radiobuttonDown;
		private System.Windows.Forms.RadioButton radiobuttonUp;
		private System.Windows.Forms.CheckBox checkboxMatchCase;
		private System.Windows.Forms.CheckBox checkboxMatchWholeWord;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Raised on each Find Next click, including clicks made by PerformNext or the Enter key.
		/// </summary>
		public event System.EventHandler FindNext;
		/// <summary>
		/// Raised only from the Cancel click handler.
		/// </summary>
		public event System.EventHandler CloseDlg;

		public FindDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
                // Clean up menus associated with this dialog
                MenuItemEx.DisposeMenu( this.Menu );
                MenuItemEx.DisposeMenu( this.ContextMenu );
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.labelFind = new System.Windows.Forms.Label();
            this.buttonFindNext = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textboxFind = new System.Windows.Forms.TextBox();
            this.groupboxDirection = new System.Windows.Forms.GroupBox();
            this.radiobuttonDown = new System.Windows.Forms.RadioButton();
            this.radiobuttonUp = new System.Windows.Forms.RadioButton();
            this.checkboxMatchCase = new System.Windows.Forms.CheckBox();
            this.checkboxMatchWholeWord = new System.Windows.Forms.CheckBox();
            this.groupboxDirection.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFind
            // 
            this.labelFind.Location = new System.Drawing.Point(8, 16);
            this.labelFind.Name = "labelFind";
            this.labelFind.Size = new System.Drawing.Size(56, 16);
            this.labelFind.TabIndex = 1;
            this.labelFind.Text = "Find what:";
            this.labelFind.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonFindNext
            // 
            this.buttonFindNext.Location = new System.Drawing.Point(288, 16);
            this.buttonFindNext.Name = "buttonFindNext";
            this.buttonFindNext.Size = new System.Drawing.Size(75, 23);
            this.buttonFindNext.TabIndex = 2;
            this.buttonFindNext.Text = "&Find Next";
            this.buttonFindNext.Click += new System.EventHandler(this.ButtonFindNextOnClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(288, 48);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelOnClick);
            // 
            // textboxFind
            // 
            this.textboxFind.Location = new System.Drawing.Point(72, 16);
            this.textboxFind.Name = "textboxFind";
            this.textboxFind.Size = new System.Drawing.Size(200, 20);
            this.textboxFind.TabIndex = 0;
            this.textboxFind.TextChanged += new System.EventHandler(this.TextBoxFindOnTextChanged);
            // 
            // groupboxDirection
            // 
            this.groupboxDirection.Controls.Add(this.radiobuttonDown);
            this.groupboxDirection.Controls.Add(this.radiobuttonUp);
            this.groupboxDirection.Location = new System.Drawing.Point(144, 48);
            this.groupboxDirection.Name = "groupboxDirection";
            this.groupboxDirection.Size = new System.Drawing.Size(128, 56);
            this.groupboxDirection.TabIndex = 4;
            this.groupboxDirection.TabStop = false;
            this.groupboxDirection.Text = "Direction";
            // 
            // radiobuttonDown
            // 
            this.radiobuttonDown.Location = new System.Drawing.Point(64, 24);
            this.radiobuttonDown.Name = "radiobuttonDown";
            this.radiobuttonDown.Size = new System.Drawing.Size(56, 16);
            this.radiobuttonDown.TabIndex = 1;
            this.radiobuttonDown.Text = "Down";
            // 
            // radiobuttonUp
            // 
            this.radiobuttonUp.Location = new System.Drawing.Point(8, 24);
            this.radiobuttonUp.Name = "radiobuttonUp";
            this.radiobuttonUp.Size = new System.Drawing.Size(40, 16);
            this.radiobuttonUp.TabIndex = 0;
            this.radiobuttonUp.Text = "Up";
            // 
            // checkboxMatchCase
            // 
            this.checkboxMatchCase.Location = new System.Drawing.Point(8, 56);
            this.checkboxMatchCase.Name = "checkboxMatchCase";
            this.checkboxMatchCase.Size = new System.Drawing.Size(104, 24);
            this.checkboxMatchCase.TabIndex = 5;
            this.checkboxMatchCase.Text = "Match &Case";
            // 
            // checkboxMatchWholeWord
            // 
            this.checkboxMatchWholeWord.Location = new System.Drawing.Point(8, 80);
            this.checkboxMatchWholeWord.Name = "checkboxMatchWholeWord";
            this.checkboxMatchWholeWord.Size = new System.Drawing.Size(128, 24);
            this.checkboxMatchWholeWord.TabIndex = 6;
            this.checkboxMatchWholeWord.Text = "Match &Whole Word";
            // 
            // FindDialog
            // 
            this.AcceptButton = this.buttonFindNext;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(370, 119);
            this.ControlBox = false;
            this.Controls.Add(this.checkboxMatchWholeWord);
            this.Controls.Add(this.checkboxMatchCase);
            this.Controls.Add(this.groupboxDirection);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonFindNext);
            this.Controls.Add(this.labelFind);
            this.Controls.Add(this.textboxFind);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find";
            this.groupboxDirection.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		#region Properties
		public string FindText
		{
			get { return textboxFind.Text; }
			set { textboxFind.Text = value; }
		}
		/// <summary>
		/// The text box handler sets this too, so a value written here lasts only until the text
		/// next changes.
		/// </summary>
		public bool FindTextButtonEnabled
		{
			get { return buttonFindNext.Enabled; }
			set { buttonFindNext.Enabled = value; }
		}
		public bool MatchCase
		{
			get { return checkboxMatchCase.Checked; }
			set { checkboxMatchCase.Checked = value; }
		}
		public bool MatchWholeWord
		{
			get { return checkboxMatchWholeWord.Checked; }
			set { checkboxMatchWholeWord.Checked = value; }
		}
		/// <summary>
		/// Before either radio button is set, this reads false.
		/// </summary>
		public bool FindDown
		{
			get { return radiobuttonDown.Checked; }
			// Both buttons share one group box, so checking one clears the other.
			set { if (value) radiobuttonDown.Checked = true; else radiobuttonUp.Checked = true; }
		}
		#endregion

		public void CloseFindDialog()
		{
			// Goes through ButtonCancelOnClick, so CloseDlg fires just as for a user click.
			buttonCancel.PerformClick();
		}
		public void PerformNext()
		{
			buttonFindNext.PerformClick();
		}
		private void TextBoxFindOnTextChanged( object sender, System.EventArgs e )
		{
			// Assigning FindText also lands here, so setting it to "" disables Find Next.
			buttonFindNext.Enabled = (textboxFind.Text.Length > 0);
		}
		private void ButtonFindNextOnClick( object sender, System.EventArgs e )
		{
			FindNext?.Invoke( this, EventArgs.Empty );
		}
		private void ButtonCancelOnClick( object sender, System.EventArgs e )
		{
			CloseDlg?.Invoke( this, EventArgs.Empty );
			Close();
		}
	}
}
