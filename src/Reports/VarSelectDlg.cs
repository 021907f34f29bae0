/*
 * A modal dialog that asks which kinds of variables a report should include, starting with named
 * variables checked and automatic variables unchecked. When it loads, it sets those defaults.
 * Clicking OK copies both check box states into fields, sets the result to OK and closes the form.
 * Callers read the two read-only properties after the dialog returns OK; if it closes any other
 * way, both stay false.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuataTro.UI.Reports {
    public class VarSelectDlg : System.Windows.Forms.Form {
        #region Declarations

        private System.Windows.Forms.GroupBox grpBxVarSelect;
        private System.Windows.Forms.CheckBox chkboxNamedVars;
        private System.Windows.Forms.CheckBox chkboxAutoVars;
        private System.Windows.Forms.Button btnOk;

        /// <summary>
        /// These fields are written only in btnOk_Click, so they stay false until OK is clicked.
        /// </summary>
        private bool m_bChkboxNamedVar;
        private bool m_bChkboxAutomaticVar;
 		private System.ComponentModel.Container components = null;

        // Properties which will be used to track the state of the check boxes.
        public bool ChkboxNamedVarState { get { return m_bChkboxNamedVar; } }
        public bool ChkboxAutomaticVarState { get { return m_bChkboxAutomaticVar; } }

        #endregion

        #region Constructor/Destructor
        public VarSelectDlg() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing )  {
                if (components != null)  {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.grpBxVarSelect = new System.Windows.Forms.GroupBox();
			this.chkboxAutoVars = new System.Windows.Forms.CheckBox();
			this.chkboxNamedVars = new System.Windows.Forms.CheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.grpBxVarSelect.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpBxVarSelect
			// 
			this.grpBxVarSelect.BackColor = System.Drawing.SystemColors.Window;
			this.grpBxVarSelect.Controls.Add(this.chkboxAutoVars);
			this.grpBxVarSelect.Controls.Add(this.chkboxNamedVars);
			this.grpBxVarSelect.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpBxVarSelect.Location = new System.Drawing.Point(54, 32);
			this.grpBxVarSelect.Name = "grpBxVarSelect";
			this.grpBxVarSelect.Size = new System.Drawing.Size(154, 88);
			this.grpBxVarSelect.TabIndex = 0;
			this.grpBxVarSelect.TabStop = false;
			// 
			// chkboxAutoVars
			// 
			this.chkboxAutoVars.Location = new System.Drawing.Point(8, 56);
			this.chkboxAutoVars.Name = "chkboxAutoVars";
			this.chkboxAutoVars.Size = new System.Drawing.Size(128, 24);
			this.chkboxAutoVars.TabIndex = 1;
			this.chkboxAutoVars.Text = "Automatic  Variables";
			// 
			// chkboxNamedVars
			// 
			this.chkboxNamedVars.Location = new System.Drawing.Point(8, 24);
			this.chkboxNamedVars.Name = "chkboxNamedVars";
			this.chkboxNamedVars.Size = new System.Drawing.Size(128, 24);
			this.chkboxNamedVars.TabIndex = 0;
			this.chkboxNamedVars.Text = "Named  Variables";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(94, 144);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// VarSelectDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(262, 180);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.grpBxVarSelect);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VarSelectDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Options For Variable Report";
			this.Load += new System.EventHandler(this.VarSelectDlg_Load);
			this.grpBxVarSelect.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
        #region Event Handling
        /// <summary>
        /// Runs before the first display and overrides the designer's unchecked state, so named
        /// variables start selected.
        /// </summary>
        private void VarSelectDlg_Load(object sender, System.EventArgs e) {
            chkboxNamedVars.Checked = true;
            chkboxAutoVars.Checked = false;
        }

        private void btnOk_Click(object sender, System.EventArgs e) {
            m_bChkboxNamedVar = chkboxNamedVars.Checked;
            m_bChkboxAutomaticVar = chkboxAutoVars.Checked;

            // The check box states are copied first, so a caller that sees OK also sees the chosen
            // states.
            DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion
    }
}
