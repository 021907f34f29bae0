/*
 * Provides a test window for importing a report file into a controller device. The constructor
 * stores the device and gives the event viewer an empty error context. Each import click opens a
 * CSV file dialog and maps the radio choice to a report type. It then passes the file, device,
 * type and a fresh error context to Report.ImportReport, with the event viewer bound to that
 * context.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;

using QuataTro.UI.Reports;
using QuataTro.Util;
using QuataTro.Automation;

namespace QuataTro.UI.Reports
{
	public class ImportTestForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Controller handed to every import; set once in the constructor.
        /// </summary>
        private QuataTro.Automation.IControllerDevice device;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button ImportReportbutton;
        private System.Windows.Forms.RadioButton variableButton;
        private System.Windows.Forms.RadioButton configButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private QuataTro.Util.EventViewer eventViewer1;

        public ImportTestForm(QuataTro.Automation.IControllerDevice dev)
		{
			InitializeComponent();
            device = dev;
            // Create error context for event viewer
            eventViewer1.ErrorContext = new ErrorContext();
            eventViewer1.Clear();
		}

        private void ImportReportbutton_Click(object sender, System.EventArgs e)
        {
            string fileName = null;
            DialogResult result = DialogResult.OK;
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.DefaultExt = "csv";
            openFileDialog1.FileName = "openFileDialog1";
            openFileDialog1.Filter = "Comma Separated Value Files (*.csv)|*.csv|All files (*.*)|*.*";
            openFileDialog1.Title = "Open Report...";
            openFileDialog1.RestoreDirectory = false;
            result = openFileDialog1.ShowDialog();
            IErrorContext errCtx = new ErrorContext();
            ReportImportResults reportStatus = ReportImportResults.IoRepImpSuccess;
            bool importCancelled = false;
            // The viewer is pointed at this click's new context before importing, so it is bound
            // to this import's errors rather than those of an earlier click.
            eventViewer1.ErrorContext = errCtx;

            if (fileName != null || (result == DialogResult.OK))
            {
                ReportType type = ReportType.FilterReport;

                // Variable selects SummaryReport; Configuration, checked by default, leaves
                // FilterReport in place.
                if (variableButton.Checked)
                {
                    type = ReportType.SummaryReport;
                }

                fileName = (fileName != null) ? fileName : openFileDialog1.FileName;
                Report.ImportReport(fileName, device, type, errCtx,
                    ref reportStatus, ref importCancelled);

                // Paints invalidated parts of the form right away, before the handler returns.
                this.Update();
            }
            openFileDialog1.Dispose();
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Designer-created components are released only on explicit disposal, not when
				// called from the finalizer.
				if (components != null) 
				{
					components.Dispose();
				}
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
            this.ImportReportbutton = new System.Windows.Forms.Button();
            this.variableButton = new System.Windows.Forms.RadioButton();
            this.configButton = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.eventViewer1 = new QuataTro.Util.EventViewer();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ImportReportbutton
            // 
            this.ImportReportbutton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ImportReportbutton.Location = new System.Drawing.Point(528, 309);
            this.ImportReportbutton.Name = "ImportReportbutton";
            this.ImportReportbutton.Size = new System.Drawing.Size(113, 23);
            this.ImportReportbutton.TabIndex = 0;
            this.ImportReportbutton.Text = "Import Report";
            this.ImportReportbutton.UseVisualStyleBackColor = true;
            this.ImportReportbutton.Click += new System.EventHandler(this.ImportReportbutton_Click);
            // 
            // variableButton
            // 
            this.variableButton.AutoSize = true;
            this.variableButton.Location = new System.Drawing.Point(39, 19);
            this.variableButton.Name = "variableButton";
            this.variableButton.Size = new System.Drawing.Size(63, 17);
            this.variableButton.TabIndex = 1;
            this.variableButton.Text = "Variable";
            this.variableButton.UseVisualStyleBackColor = true;
            // 
            // configButton
            // 
            this.configButton.AutoSize = true;
            this.configButton.Checked = true;
            this.configButton.Location = new System.Drawing.Point(145, 19);
            this.configButton.Name = "configButton";
            this.configButton.Size = new System.Drawing.Size(87, 17);
            this.configButton.TabIndex = 2;
            this.configButton.TabStop = true;
            this.configButton.Text = "Configuration";
            this.configButton.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.variableButton);
            this.groupBox1.Controls.Add(this.configButton);
            this.groupBox1.Location = new System.Drawing.Point(139, 290);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(256, 54);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Report Type";
            // 
            // eventViewer1
            // 
            this.eventViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eventViewer1.Component = null;
            this.eventViewer1.ComponentFrame = null;
            this.eventViewer1.ErrorContext = null;
            this.eventViewer1.Location = new System.Drawing.Point(8, 12);
            this.eventViewer1.LocationTextVisible = true;
            this.eventViewer1.Name = "eventViewer1";
            this.eventViewer1.Size = new System.Drawing.Size(800, 249);
            this.eventViewer1.TabIndex = 4;
            // 
            // ImportTestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 364);
            this.Controls.Add(this.eventViewer1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ImportReportbutton);
            this.Name = "ImportTestForm";
            this.Text = "ImportTestForm";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
    }
}
