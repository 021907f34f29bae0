namespace QuataTro.UI.Reports
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
    using System.Windows.Forms;
	using System.IO;

    using QuataTro.Util;


	/// <summary>
	/// Options dialog for the coding practice report. Callers read the Is* properties after
	/// ShowDialog returns DialogResult.OK.
	/// </summary>
	public class HTMLCodingPracticeDlg : System.Windows.Forms.Form
	{
		#region Local Variables Definition

		private System.Windows.Forms.Button btnViewReport;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.CheckBox chkBoxUnwrittenVars;
		private System.Windows.Forms.CheckBox ChkBoxMultipleWritVars;
		private System.Windows.Forms.CheckBox chkBoxUnusedIO;
		private System.Windows.Forms.CheckBox chckBoxShowSpares;
		private System.Windows.Forms.HelpProvider helpProvider;

		/// <summary>
		/// These are copied from the check boxes only when View Report is accepted. After Cancel
		/// they keep their last accepted values, which is false if the dialog was never accepted.
		/// </summary>
		private bool m_bUnwrittenVars;
		private bool m_bMultipleWritVars;
		private bool m_bUnusedIO;
		private bool m_bShowSpares;

        private string m_DeviceType;
        private System.Windows.Forms.CheckBox chkBoxMultiOutAssignedVars;
		private bool m_bMultipleOutAssignedVars;
		private System.ComponentModel.Container components;
		#endregion
		
		#region public Methods
		/// <summary>
		/// Gets a value indicating whether this instance is unwritten vars selected.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is unwritten vars selected; otherwise, <c>false</c>.
		/// </value>
		public bool IsUnwrittenVarsSelected
		{
			get
			{
				return  m_bUnwrittenVars;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is multiple writ vars selected.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is multiple writ vars selected; otherwise, <c>false</c>.
		/// </value>
		public bool IsMultipleWritVarsSelected
		{
			get
			{
				return  m_bMultipleWritVars;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is unused I/O selected.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is unused I/O selected; otherwise, <c>false</c>.
		/// </value>
		public bool ISUnusedIOSelected
		{
			get
			{
                return  m_bUnusedIO;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is show spares selected.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is show spares selected; otherwise, <c>false</c>.
		/// </value>
		public bool IsShowSparesSelected
		{
			get
			{
                return  m_bShowSpares;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is multi out assigned var selected.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is multi out assigned var selected; otherwise, <c>false</c>.
		/// </value>
		public bool IsMultiOutAssignedVarSelected
		{
			get
			{
                return  m_bMultipleOutAssignedVars;
			}
		}
		/// <summary>
		/// Gets or sets the type of the device.
		/// </summary>
		/// <value>The type of the device.</value>
        public string DeviceType
        {
            get
            {
                return m_DeviceType;
            }
            set
            {
                m_DeviceType = value;
            }

        }

	
		/// <summary>
		/// Initializes a new instance of the <see cref="HTMLCodingPracticeDlg"/> class.
		/// </summary>
		public HTMLCodingPracticeDlg()
		{
			InitializeComponent();
		}
    
        /// <summary>
        /// Initializes a new instance of the <see cref="HTMLCodingPracticeDlg"/> class for a device type.
        /// </summary>
        /// <param name="deviceType">The type of the device.</param>
		public HTMLCodingPracticeDlg( string deviceType ): this()
        {  
            // DeviceType picks the help file name in OnHelp.
            this.DeviceType = deviceType;  
        }

		#endregion

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form"></see> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Initializes this instance.
		/// </summary>
        private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HTMLCodingPracticeDlg));
            this.btnViewReport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkBoxUnwrittenVars = new System.Windows.Forms.CheckBox();
            this.ChkBoxMultipleWritVars = new System.Windows.Forms.CheckBox();
            this.chkBoxUnusedIO = new System.Windows.Forms.CheckBox();
            this.chckBoxShowSpares = new System.Windows.Forms.CheckBox();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.chkBoxMultiOutAssignedVars = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnViewReport
            // 
            this.btnViewReport.Location = new System.Drawing.Point(45, 181);
            this.btnViewReport.Name = "btnViewReport";
            this.btnViewReport.Size = new System.Drawing.Size(75, 23);
            this.btnViewReport.TabIndex = 4;
            this.btnViewReport.Text = "&View Report";
            this.btnViewReport.Click += new System.EventHandler(this.btnViewReport_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(136, 181);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkBoxUnwrittenVars
            // 
            this.chkBoxUnwrittenVars.Location = new System.Drawing.Point(45, 35);
            this.chkBoxUnwrittenVars.Name = "chkBoxUnwrittenVars";
            this.chkBoxUnwrittenVars.Size = new System.Drawing.Size(128, 24);
            this.chkBoxUnwrittenVars.TabIndex = 0;
            this.chkBoxUnwrittenVars.Text = "Un&written Variables";
            // 
            // ChkBoxMultipleWritVars
            // 
            this.ChkBoxMultipleWritVars.Location = new System.Drawing.Point(45, 65);
            this.ChkBoxMultipleWritVars.Name = "ChkBoxMultipleWritVars";
            this.ChkBoxMultipleWritVars.Size = new System.Drawing.Size(128, 24);
            this.ChkBoxMultipleWritVars.TabIndex = 1;
            this.ChkBoxMultipleWritVars.Text = "&Multiple Writes";
            // 
            // chkBoxUnusedIO
            // 
            this.chkBoxUnusedIO.Location = new System.Drawing.Point(45, 116);
            this.chkBoxUnusedIO.Name = "chkBoxUnusedIO";
            this.chkBoxUnusedIO.Size = new System.Drawing.Size(128, 24);
            this.chkBoxUnusedIO.TabIndex = 2;
            this.chkBoxUnusedIO.Text = "Unused &I/O";
            this.chkBoxUnusedIO.CheckedChanged += new System.EventHandler(this.chkBoxUnusedIO_CheckedChanged);
            // 
            // chckBoxShowSpares
            // 
            this.chckBoxShowSpares.Location = new System.Drawing.Point(83, 140);
            this.chckBoxShowSpares.Name = "chckBoxShowSpares";
            this.chckBoxShowSpares.Size = new System.Drawing.Size(128, 24);
            this.chckBoxShowSpares.TabIndex = 3;
            this.chckBoxShowSpares.Text = "Show &Spares";
            this.chckBoxShowSpares.CheckedChanged += new System.EventHandler(this.chckBoxShowSpares_CheckedChanged);
            // 
            // chkBoxMultiOutAssignedVars
            // 
            this.chkBoxMultiOutAssignedVars.AutoSize = true;
            this.chkBoxMultiOutAssignedVars.Location = new System.Drawing.Point(45, 93);
            this.chkBoxMultiOutAssignedVars.Name = "chkBoxMultiOutAssignedVars";
            this.chkBoxMultiOutAssignedVars.Size = new System.Drawing.Size(189, 17);
            this.chkBoxMultiOutAssignedVars.TabIndex = 6;
            this.chkBoxMultiOutAssignedVars.Text = "Multiple &Output Assigned Variables";
            this.chkBoxMultiOutAssignedVars.UseVisualStyleBackColor = true;
            // 
            // HTMLCodingPracticeDlg
            // 
            this.AcceptButton = this.btnViewReport;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(291, 225);
            this.Controls.Add(this.chkBoxMultiOutAssignedVars);
            this.Controls.Add(this.chckBoxShowSpares);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.chkBoxUnusedIO);
            this.Controls.Add(this.btnViewReport);
            this.Controls.Add(this.ChkBoxMultipleWritVars);
            this.Controls.Add(this.chkBoxUnwrittenVars);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.helpProvider.SetHelpString(this, "");
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HTMLCodingPracticeDlg";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Coding Practice Report Options";
            this.Load += new System.EventHandler(this.HTMLCodingPracticeDlg_Load);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.HTMLCodingPracticeDlg_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HTMLCodingPracticeDlg_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        /// <summary>
        /// Handles the Load event of the HTMLCodingPracticeDlg control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void HTMLCodingPracticeDlg_Load(object sender, System.EventArgs e)
        {
            // All options start checked on every load. Checking Show Spares fires its handler, but
            // Unused I/O is already checked, so nothing else changes.
            this.chkBoxUnwrittenVars.Checked = true;
            this.ChkBoxMultipleWritVars.Checked = true;
            this.chkBoxUnusedIO.Checked  = true;
            this.chckBoxShowSpares.Checked  = true;
            this.chkBoxMultiOutAssignedVars.Checked = true;
        }

        /// <summary>
        /// Handles the Click event of the btnViewReport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnViewReport_Click(object sender, System.EventArgs e)
        {
            // Show Spares alone is not enough to produce a report; at least one of the other four
            // options must be checked.
            if ( this.chkBoxUnwrittenVars.Checked || this.ChkBoxMultipleWritVars.Checked 
				|| this.chkBoxMultiOutAssignedVars.Checked || this.chkBoxUnusedIO.Checked)
            {
                this.m_bUnwrittenVars = chkBoxUnwrittenVars.Checked;
                this.m_bMultipleWritVars = ChkBoxMultipleWritVars.Checked; 
				this.m_bMultipleOutAssignedVars = chkBoxMultiOutAssignedVars.Checked;
                this.m_bUnusedIO  = chkBoxUnusedIO.Checked;
                this.m_bShowSpares = chckBoxShowSpares.Checked;

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show(this,ReportComponentUIResources.OptionsCodingPracticeReport
                    ,ReportComponentUIResources.CodingPracticeReportCaption);
                // DialogResult.None keeps the dialog open so the user can change the selection.
                this.DialogResult = DialogResult.None;
                
            }


        }
        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the chkBoxUnusedIO control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chkBoxUnusedIO_CheckedChanged(object sender, System.EventArgs e)
        {
            // Show Spares depends on Unused I/O, so clearing Unused I/O also clears Show Spares.
            // This cannot loop, because the Show Spares handler acts only when it becomes checked.
            if (chkBoxUnusedIO.Checked == false)
            {
                this.chckBoxShowSpares.Checked = false;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the chckBoxShowSpares control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chckBoxShowSpares_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checking Show Spares forces Unused I/O on. The Unused I/O handler acts only when it
            // is cleared, so the two handlers never trigger each other repeatedly.
            if (chckBoxShowSpares.Checked == true)
            {
                this.chkBoxUnusedIO.Checked = true;
            }

        }

        /// <summary>
        /// Handles the HelpButtonClicked event of the HTMLCodingPracticeDlg control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void HTMLCodingPracticeDlg_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Both the title-bar help button and F1 open the same help topic.
            this.OnHelp();       
        }
        /// <summary>
        /// Handles the HelpRequested event of the HTMLCodingPracticeDlg control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="hlpevent">The <see cref="System.Windows.Forms.HelpEventArgs"/> instance containing the event data.</param>
        private void HTMLCodingPracticeDlg_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            this.OnHelp();            
        }

        /// <summary>
        /// Called when [help].
        /// </summary>
        private void OnHelp()
        {
            // With the parameterless constructor, DeviceType is null. Concatenating null gives
            // "_Editor.chm", so the help file name is missing its device prefix.
            string deviceType = m_DeviceType;
            InstallInfo.Versions( "ToolBoxST" );
            string path = System.IO.Path.Combine( InstallInfo.ToolboxST, Application.ProductVersion );
            string chmFileName =  deviceType+"_Editor.chm";
            // For example, deviceType "X" gives <ToolboxST>\<ProductVersion>\X_Editor.chm, opened
            // at the CodingPracticesReport.htm topic.
            string helpFilePath = System.IO.Path.Combine( path, chmFileName );
            string htmlfile = "CodingPracticesReport.htm";
            Help.ShowHelp( this, helpFilePath, htmlfile);
            return;  

        }
	}
}
