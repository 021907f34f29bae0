/*
 * Implements a Windows Forms print dialog. It collects orientation, margins in inches, paper size
 * and source, a preview page range and named print profiles, then drives one PrintDocument for
 * printing or preview. A client constructs it with a device and report name and calls InitPrintout
 * before showing it. InitPrintout resets the margins, fills the controls from the document's
 * default page settings and then from the current-user profile, and lists the saved profile names.
 * The Print and Preview buttons copy the control values back into the document's default settings
 * and the active profile. BeginPrint then builds a PrintManager, lets BuildPrintoutContent
 * subscribers add content and generates the printout. PrintPage hands each page to that manager,
 * and the shared footer is refreshed from the device through its update event.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using QuataTro.Automation;
using QuataTro.Util;
using QuataTro.Util.Printing;

namespace QuataTro.UI.Reports
{
    public class PrintGenericDialogEx : System.Windows.Forms.Form
    {
        /// <summary>
        /// GDI GetDeviceCaps indices for the offset of the printable area from the physical paper
        /// edge, in device pixels.
        /// </summary>
        private const int PHYSICALOFFSETX = 112;
        private const int PHYSICALOFFSETY = 113;

        /// <summary>
        /// Called only from PrintPage, against the HDC of the page being printed, to read the
        /// physical offsets.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int capindex);

        //config device panel fields
        private IDevice m_Device;
        private string m_ReportName;

        //
        #region "Control Variables"
        //
        private System.Windows.Forms.Button m_PreviewButton;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.Button m_OKButton;
        private System.Windows.Forms.TabPage m_PageOptionsTab;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox m_PaperSource;
        private System.Windows.Forms.Label m_LabelSource;
        private System.Windows.Forms.ComboBox m_PaperSize;
        private System.Windows.Forms.Label m_LabelSize;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox m_MarginBottom;
        private System.Windows.Forms.Label m_LabelBottom;
        private System.Windows.Forms.TextBox m_MarginTop;
        private System.Windows.Forms.Label m_LabelTop;
        private System.Windows.Forms.TextBox m_MarginRight;
        private System.Windows.Forms.Label m_LabelRight;
        private System.Windows.Forms.TextBox m_MarginLeft;
        private System.Windows.Forms.Label m_LabelLeft;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.RadioButton m_OptLandscape;
        private System.Windows.Forms.RadioButton m_OptPortrait;
        private System.Windows.Forms.TabPage m_SettingsTab;
        private System.Windows.Forms.Button m_PrinterButton;
        private System.Windows.Forms.TabPage m_ProfileTab;
        private System.Windows.Forms.Button m_cmdRemoveProfile;
        private System.Windows.Forms.Button m_cmdLoadProfile;
        private System.Windows.Forms.Button m_cmdSaveProfile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox m_ProfileList;
        private System.Windows.Forms.TabControl m_PrintOptionsTabs;
        private System.Windows.Forms.PrintDialog m_PrintDialog;
        private System.Drawing.Printing.PrintDocument m_Printout;
        private System.Windows.Forms.PageSetupDialog m_PageSetup;
        private System.Windows.Forms.PrintPreviewDialog m_Preview;
        private System.Windows.Forms.TabPage m_PrevSettingsTab;
        private System.Windows.Forms.GroupBox m_grpBoxPrevRange;
        private System.Windows.Forms.RadioButton rdbPages;
        private System.Windows.Forms.RadioButton rdbBtnAll;
        private System.Windows.Forms.TextBox txtBoxPages;
        /// <summary>
        /// Set true by the Preview button and false by the Print and printer-settings buttons; read
        /// through IsPreview.
        /// </summary>
        private bool m_IsPreview;
        /// <summary>
        /// Written only by SetNumberOfPages when the page-count option holds a valid number;
        /// otherwise it keeps its earlier value, starting at zero.
        /// </summary>
        private int m_TotalPages;
        private bool m_AllPages;
        private System.ComponentModel.Container components = null;
        //
        #endregion
        //
        public bool IsPreview
        {
            get { return m_IsPreview; }
        }
        public bool IsAllPages
        {
            get { return m_AllPages; }
        }
        public int TotalPages
        {
            get { return m_TotalPages; }
        }

        //some variables for potential clients
        protected object m_PrintObject;
        /// <summary>
        /// Set by DoPreview around the preview dialog and cleared in BeginPrint, so only the print
        /// job that preview starts is marked as a preview.
        /// </summary>
        protected bool m_bPreview = false;
        /// <summary>
        /// Nothing in this class clears this flag, so the physical offset is read again on every
        /// page.
        /// </summary>
        private bool m_bPhysicalOffsetNeeded = true;
        /// <summary>
        /// Holds the negated physical offset divided by the DPI, which is inches. For example, 100
        /// pixels at 600 DPI gives -0.1667.
        /// </summary>
        private PointF m_ptPhysicalTranslate = System.Drawing.PointF.Empty;

        //the print manager, we may want to get access to this...
        protected PrintManager m_Manager;

        //a footer handler, the user should just be able to set these via props
        protected PrintStandardFooter m_Footer;

        /// <summary>
        /// Created in InitPrintout for the current user and passed to GeneratePrintout. The Print
        /// and Preview buttons overwrite it from the controls just before each job.
        /// </summary>
        protected PrintProfile m_ActiveProfile;
        //
        public PrintGenericDialogEx()
        {
        }

        /// <summary>
        /// This constructor builds the controls; the parameterless one does not. The device and
        /// report name stored here are read later by OnUpdateFooterContent.
        /// </summary>
        public PrintGenericDialogEx(IDevice Device, string ReportName)
        {
            m_Device = Device;
            m_ReportName = ReportName;
            InitializeComponent();
            m_Footer = new PrintStandardFooter(0.08f, 0.08f
                , System.Drawing.Color.Black, 0.5f);
            // The footer raises this event when its content needs refreshing, so the device fields
            // and page numbers are filled in at print time.
            m_Footer.UpdateFooterContent += new EventHandler(OnUpdateFooterContent);
        }

        //
        public void LoadProfile(PrintProfile prof)
        {
            // Margins are shown with two decimals in the current culture, so 0.5 becomes "0.50".
            // Paper source and size are selected only if the current printer lists that exact
            // name; otherwise the existing selection stays.
            m_OptLandscape.Checked = prof.IsLandscape;
            m_MarginLeft.Text = string.Format("{0:0.00}", prof.MarginLeft);
            m_MarginRight.Text = string.Format("{0:0.00}", prof.MarginRight);
            m_MarginTop.Text = string.Format("{0:0.00}", prof.MarginTop);
            m_MarginBottom.Text = string.Format("{0:0.00}", prof.MarginBottom);
            if (m_PaperSource.Items.Contains(prof.PaperSource)) m_PaperSource.SelectedItem = prof.PaperSource;
            if (m_PaperSize.Items.Contains(prof.PaperSize)) m_PaperSize.SelectedItem = prof.PaperSize;

        }
        //
        public void SaveProfile(PrintProfile prof)
        {
            prof.IsLandscape = m_OptLandscape.Checked;

            // Each margin is parsed in the current culture. Any text that fails to parse becomes
            // 0.5 inch, so "abc" saves as 0.5. SelectedItem is null when nothing is selected.
            double val;
            if (double.TryParse(m_MarginLeft.Text, NumberStyles.Float,
                NumberFormatInfo.CurrentInfo, out val)) { prof.MarginLeft = (float)val; }
            else { prof.MarginLeft = 0.5f; }

            if (double.TryParse(m_MarginRight.Text, NumberStyles.Float,
                NumberFormatInfo.CurrentInfo, out val)) { prof.MarginRight = (float)val; }
            else { prof.MarginRight = 0.5f; }

            if (double.TryParse(m_MarginTop.Text, NumberStyles.Float,
                NumberFormatInfo.CurrentInfo, out val)) { prof.MarginTop = (float)val; }
            else { prof.MarginTop = 0.5f; }

            if (double.TryParse(m_MarginBottom.Text, NumberStyles.Float,
                NumberFormatInfo.CurrentInfo, out val)) { prof.MarginBottom = (float)val; }
            else { prof.MarginBottom = 0.5f; }
            prof.PaperSource = (string)m_PaperSource.SelectedItem;
            prof.PaperSize = (string)m_PaperSize.SelectedItem;
        }

        //

        public void LoadPageSettings(PageSettings settings)
        {
            // The paper lists come from m_Printout's current printer, not from the settings
            // argument. If the printer is invalid, InvalidPrinterException is shown and the
            // controls are left partly filled.
            try
            {
                // BeginUpdate and EndUpdate stop the combo box from redrawing once per added item.
                m_PaperSource.BeginUpdate();
                m_PaperSource.Items.Clear();
                foreach (PaperSource s in m_Printout.PrinterSettings.PaperSources)
                {
                    m_PaperSource.Items.Add(s.SourceName);
                }
                m_PaperSource.EndUpdate();
                m_PaperSize.BeginUpdate();
                m_PaperSize.Items.Clear();
                foreach (PaperSize s in m_Printout.PrinterSettings.PaperSizes)
                {
                    m_PaperSize.Items.Add(s.PaperName); 
                }
                m_PaperSize.EndUpdate();
                if (settings.Landscape)
                {
                    m_OptLandscape.Checked=true;
                }
                else
                {
                    m_OptPortrait.Checked=true;
                }
                // PageSettings margins are in hundredths of an inch, so 50 becomes 0.50 inch in
                // the text boxes.
                float fLeft = settings.Margins.Left/100.0f, fRight=settings.Margins.Right/100.0f,
                    fTop = settings.Margins.Top / 100.0f, fBottom = settings.Margins.Bottom / 100.0f;
                m_MarginLeft.Text = string.Format("{0:0.00}", fLeft);
                m_MarginRight.Text = string.Format("{0:0.00}", fRight);
                m_MarginTop.Text = string.Format("{0:0.00}", fTop);
                m_MarginBottom.Text = string.Format("{0:0.00}", fBottom);
                m_PaperSource.SelectedItem=settings.PaperSource.SourceName;
                m_PaperSize.SelectedItem = settings.PaperSize.PaperName;
            }
            catch (InvalidPrinterException ex)
            {
                MessageBox.Show(this, ex.Message);
            }
		}
        //
        public void SavePageSettings(PageSettings settings)
        {
            // Inches are multiplied by 100 and truncated, so 0.755 becomes 75. Text that cannot be
            // parsed becomes 50, which is half an inch.
            settings.Landscape = m_OptLandscape.Checked;

            double dMargin;
            if (double.TryParse(m_MarginLeft.Text, NumberStyles.Float,
                NumberFormatInfo.CurrentInfo, out dMargin)) { settings.Margins.Left = (int)(dMargin * 100.0); }
            else { settings.Margins.Left = 50; }

            if (double.TryParse(m_MarginRight.Text, NumberStyles.Float,
                NumberFormatInfo.CurrentInfo, out dMargin)) { settings.Margins.Right = (int)(dMargin * 100.0); }
            else { settings.Margins.Right = 50; }

            if (double.TryParse(m_MarginTop.Text, NumberStyles.Float,
                NumberFormatInfo.CurrentInfo, out dMargin)) { settings.Margins.Top = (int)(dMargin * 100.0); }
            else { settings.Margins.Top = 50; }

            if (double.TryParse(m_MarginBottom.Text, NumberStyles.Float,
                NumberFormatInfo.CurrentInfo, out dMargin)) { settings.Margins.Bottom = (int)(dMargin * 100.0); }
            else { settings.Margins.Bottom = 50; }

            // Paper source and size are matched by name against the printer's current lists, and
            // the first match wins. If no name matches, the settings keep their previous value.
            foreach (PaperSource s in m_Printout.PrinterSettings.PaperSources)
            {
                if ((string)m_PaperSource.SelectedItem == s.SourceName)
                {
                    settings.PaperSource = s;
                    break;
                }
            }
            foreach (PaperSize s in m_Printout.PrinterSettings.PaperSizes)
            {
                if ((string)m_PaperSize.SelectedItem == s.PaperName)
                {
                    settings.PaperSize = s;
                    break;
                }
            }
        }

        /////////////////////////////////////////////////////////////////////
        //the methods a client must invoke
        public void InitPrintout(object target)
        {
            // Must run before the dialog is used, because both button handlers pass
            // m_ActiveProfile to SaveProfile.
            m_ActiveProfile = new PrintProfile(SettingsCategory.CurrentUser, null);
            //
            //from the client
            m_PrintObject = target;

            // The margins are reset to 50 hundredths, which is 0.5 inch, before the controls are
            // filled. LoadProfile runs after LoadPageSettings, so the profile's values override
            // the document's defaults in the controls.
            m_Printout.DefaultPageSettings.Margins.Left = 50;
            m_Printout.DefaultPageSettings.Margins.Right = 50;
            m_Printout.DefaultPageSettings.Margins.Top = 50;
            m_Printout.DefaultPageSettings.Margins.Bottom = 50;
            LoadPageSettings(m_Printout.DefaultPageSettings);
            LoadProfile(m_ActiveProfile);
            LoadProfileNames();
        }

        //
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The print, page setup and preview dialogs created here all share m_Printout, whose four
        /// print events are wired to this form. The page-count option starts checked with "10".
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintGenericDialogEx));
            this.m_PreviewButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_PageOptionsTab = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.m_PaperSource = new System.Windows.Forms.ComboBox();
            this.m_LabelSource = new System.Windows.Forms.Label();
            this.m_PaperSize = new System.Windows.Forms.ComboBox();
            this.m_LabelSize = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.m_MarginBottom = new System.Windows.Forms.TextBox();
            this.m_LabelBottom = new System.Windows.Forms.Label();
            this.m_MarginTop = new System.Windows.Forms.TextBox();
            this.m_LabelTop = new System.Windows.Forms.Label();
            this.m_MarginRight = new System.Windows.Forms.TextBox();
            this.m_LabelRight = new System.Windows.Forms.Label();
            this.m_MarginLeft = new System.Windows.Forms.TextBox();
            this.m_LabelLeft = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.m_OptLandscape = new System.Windows.Forms.RadioButton();
            this.m_OptPortrait = new System.Windows.Forms.RadioButton();
            this.m_SettingsTab = new System.Windows.Forms.TabPage();
            this.m_PrinterButton = new System.Windows.Forms.Button();
            this.m_ProfileTab = new System.Windows.Forms.TabPage();
            this.m_cmdRemoveProfile = new System.Windows.Forms.Button();
            this.m_cmdLoadProfile = new System.Windows.Forms.Button();
            this.m_cmdSaveProfile = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_ProfileList = new System.Windows.Forms.ListBox();
            this.m_PrintOptionsTabs = new System.Windows.Forms.TabControl();
            this.m_PrintDialog = new System.Windows.Forms.PrintDialog();
            this.m_Printout = new System.Drawing.Printing.PrintDocument();
            this.m_PageSetup = new System.Windows.Forms.PageSetupDialog();
            this.m_Preview = new System.Windows.Forms.PrintPreviewDialog();
            this.m_PrevSettingsTab = new System.Windows.Forms.TabPage();
            this.m_grpBoxPrevRange = new System.Windows.Forms.GroupBox();
            this.rdbBtnAll = new System.Windows.Forms.RadioButton();
            this.rdbPages = new System.Windows.Forms.RadioButton();
            this.txtBoxPages = new System.Windows.Forms.TextBox();
            this.m_PageOptionsTab.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.m_SettingsTab.SuspendLayout();
            this.m_ProfileTab.SuspendLayout();
            this.m_PrintOptionsTabs.SuspendLayout();
            this.m_PrevSettingsTab.SuspendLayout();
            this.m_grpBoxPrevRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PreviewButton
            // 
            this.m_PreviewButton.Location = new System.Drawing.Point(128, 208);
            this.m_PreviewButton.Name = "m_PreviewButton";
            this.m_PreviewButton.Size = new System.Drawing.Size(75, 23);
            this.m_PreviewButton.TabIndex = 6;
            this.m_PreviewButton.Text = "Preview";
            this.m_PreviewButton.Click += new System.EventHandler(this.m_PreviewButton_Click);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(288, 208);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 5;
            this.m_CancelButton.Text = "Cancel";
            // 
            // m_OKButton
            // 
            this.m_OKButton.Location = new System.Drawing.Point(208, 208);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size(75, 23);
            this.m_OKButton.TabIndex = 4;
            this.m_OKButton.Text = "Print";
            this.m_OKButton.Click += new System.EventHandler(this.m_OKButton_Click);
            // 
            // m_PageOptionsTab
            // 
            this.m_PageOptionsTab.Controls.Add(this.groupBox4);
            this.m_PageOptionsTab.Controls.Add(this.groupBox5);
            this.m_PageOptionsTab.Controls.Add(this.groupBox6);
            this.m_PageOptionsTab.Location = new System.Drawing.Point(4, 22);
            this.m_PageOptionsTab.Name = "m_PageOptionsTab";
            this.m_PageOptionsTab.Size = new System.Drawing.Size(384, 174);
            this.m_PageOptionsTab.TabIndex = 3;
            this.m_PageOptionsTab.Text = "Page Options";
            this.m_PageOptionsTab.UseVisualStyleBackColor = true;
            this.m_PageOptionsTab.Visible = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.m_PaperSource);
            this.groupBox4.Controls.Add(this.m_LabelSource);
            this.groupBox4.Controls.Add(this.m_PaperSize);
            this.groupBox4.Controls.Add(this.m_LabelSize);
            this.groupBox4.Location = new System.Drawing.Point(8, 8);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(368, 72);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Paper";
            // 
            // m_PaperSource
            // 
            this.m_PaperSource.ItemHeight = 13;
            this.m_PaperSource.Location = new System.Drawing.Point(72, 40);
            this.m_PaperSource.Name = "m_PaperSource";
            this.m_PaperSource.Size = new System.Drawing.Size(272, 21);
            this.m_PaperSource.TabIndex = 3;
            // 
            // m_LabelSource
            // 
            this.m_LabelSource.Location = new System.Drawing.Point(8, 40);
            this.m_LabelSource.Name = "m_LabelSource";
            this.m_LabelSource.Size = new System.Drawing.Size(64, 21);
            this.m_LabelSource.TabIndex = 2;
            this.m_LabelSource.Text = "&Source:";
            this.m_LabelSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_PaperSize
            // 
            this.m_PaperSize.ItemHeight = 13;
            this.m_PaperSize.Location = new System.Drawing.Point(72, 16);
            this.m_PaperSize.Name = "m_PaperSize";
            this.m_PaperSize.Size = new System.Drawing.Size(272, 21);
            this.m_PaperSize.TabIndex = 1;
            // 
            // m_LabelSize
            // 
            this.m_LabelSize.Location = new System.Drawing.Point(8, 16);
            this.m_LabelSize.Name = "m_LabelSize";
            this.m_LabelSize.Size = new System.Drawing.Size(64, 21);
            this.m_LabelSize.TabIndex = 0;
            this.m_LabelSize.Text = "S&ize:";
            this.m_LabelSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.m_MarginBottom);
            this.groupBox5.Controls.Add(this.m_LabelBottom);
            this.groupBox5.Controls.Add(this.m_MarginTop);
            this.groupBox5.Controls.Add(this.m_LabelTop);
            this.groupBox5.Controls.Add(this.m_MarginRight);
            this.groupBox5.Controls.Add(this.m_LabelRight);
            this.groupBox5.Controls.Add(this.m_MarginLeft);
            this.groupBox5.Controls.Add(this.m_LabelLeft);
            this.groupBox5.Location = new System.Drawing.Point(112, 83);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(264, 72);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Margins (inches)";
            // 
            // m_MarginBottom
            // 
            this.m_MarginBottom.Location = new System.Drawing.Point(184, 40);
            this.m_MarginBottom.Name = "m_MarginBottom";
            this.m_MarginBottom.Size = new System.Drawing.Size(72, 20);
            this.m_MarginBottom.TabIndex = 7;
            this.m_MarginBottom.Text = "0.5";
            // 
            // m_LabelBottom
            // 
            this.m_LabelBottom.Location = new System.Drawing.Point(136, 40);
            this.m_LabelBottom.Name = "m_LabelBottom";
            this.m_LabelBottom.Size = new System.Drawing.Size(48, 20);
            this.m_LabelBottom.TabIndex = 6;
            this.m_LabelBottom.Text = "&Bottom";
            this.m_LabelBottom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_MarginTop
            // 
            this.m_MarginTop.Location = new System.Drawing.Point(56, 40);
            this.m_MarginTop.Name = "m_MarginTop";
            this.m_MarginTop.Size = new System.Drawing.Size(72, 20);
            this.m_MarginTop.TabIndex = 5;
            this.m_MarginTop.Text = "0.5";
            // 
            // m_LabelTop
            // 
            this.m_LabelTop.Location = new System.Drawing.Point(8, 40);
            this.m_LabelTop.Name = "m_LabelTop";
            this.m_LabelTop.Size = new System.Drawing.Size(48, 20);
            this.m_LabelTop.TabIndex = 4;
            this.m_LabelTop.Text = "&Top";
            this.m_LabelTop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_MarginRight
            // 
            this.m_MarginRight.Location = new System.Drawing.Point(184, 16);
            this.m_MarginRight.Name = "m_MarginRight";
            this.m_MarginRight.Size = new System.Drawing.Size(72, 20);
            this.m_MarginRight.TabIndex = 3;
            this.m_MarginRight.Text = "0.5";
            // 
            // m_LabelRight
            // 
            this.m_LabelRight.Location = new System.Drawing.Point(136, 16);
            this.m_LabelRight.Name = "m_LabelRight";
            this.m_LabelRight.Size = new System.Drawing.Size(48, 20);
            this.m_LabelRight.TabIndex = 2;
            this.m_LabelRight.Text = "&Right";
            this.m_LabelRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_MarginLeft
            // 
            this.m_MarginLeft.Location = new System.Drawing.Point(56, 16);
            this.m_MarginLeft.Name = "m_MarginLeft";
            this.m_MarginLeft.Size = new System.Drawing.Size(72, 20);
            this.m_MarginLeft.TabIndex = 1;
            this.m_MarginLeft.Text = "0.5";
            // 
            // m_LabelLeft
            // 
            this.m_LabelLeft.Location = new System.Drawing.Point(8, 16);
            this.m_LabelLeft.Name = "m_LabelLeft";
            this.m_LabelLeft.Size = new System.Drawing.Size(48, 20);
            this.m_LabelLeft.TabIndex = 0;
            this.m_LabelLeft.Text = "&Left:";
            this.m_LabelLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.m_OptLandscape);
            this.groupBox6.Controls.Add(this.m_OptPortrait);
            this.groupBox6.Location = new System.Drawing.Point(8, 83);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(96, 72);
            this.groupBox6.TabIndex = 5;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Orientation";
            // 
            // m_OptLandscape
            // 
            this.m_OptLandscape.Location = new System.Drawing.Point(8, 40);
            this.m_OptLandscape.Name = "m_OptLandscape";
            this.m_OptLandscape.Size = new System.Drawing.Size(80, 24);
            this.m_OptLandscape.TabIndex = 1;
            this.m_OptLandscape.Text = "L&andscape";
            // 
            // m_OptPortrait
            // 
            this.m_OptPortrait.Location = new System.Drawing.Point(8, 16);
            this.m_OptPortrait.Name = "m_OptPortrait";
            this.m_OptPortrait.Size = new System.Drawing.Size(80, 24);
            this.m_OptPortrait.TabIndex = 0;
            this.m_OptPortrait.Text = "P&ortrait";
            // 
            // m_SettingsTab
            // 
            this.m_SettingsTab.Controls.Add(this.m_PrinterButton);
            this.m_SettingsTab.Location = new System.Drawing.Point(4, 22);
            this.m_SettingsTab.Name = "m_SettingsTab";
            this.m_SettingsTab.Size = new System.Drawing.Size(384, 174);
            this.m_SettingsTab.TabIndex = 1;
            this.m_SettingsTab.Text = "Print Settings";
            this.m_SettingsTab.UseVisualStyleBackColor = true;
            this.m_SettingsTab.Visible = false;
            // 
            // m_PrinterButton
            // 
            this.m_PrinterButton.Location = new System.Drawing.Point(200, 8);
            this.m_PrinterButton.Name = "m_PrinterButton";
            this.m_PrinterButton.Size = new System.Drawing.Size(152, 24);
            this.m_PrinterButton.TabIndex = 0;
            this.m_PrinterButton.Text = "Change Printer Settings";
            this.m_PrinterButton.Click += new System.EventHandler(this.m_PrinterButton_Click);
            // 
            // m_ProfileTab
            // 
            this.m_ProfileTab.Controls.Add(this.m_cmdRemoveProfile);
            this.m_ProfileTab.Controls.Add(this.m_cmdLoadProfile);
            this.m_ProfileTab.Controls.Add(this.m_cmdSaveProfile);
            this.m_ProfileTab.Controls.Add(this.label1);
            this.m_ProfileTab.Controls.Add(this.m_ProfileList);
            this.m_ProfileTab.Location = new System.Drawing.Point(4, 22);
            this.m_ProfileTab.Name = "m_ProfileTab";
            this.m_ProfileTab.Size = new System.Drawing.Size(384, 174);
            this.m_ProfileTab.TabIndex = 2;
            this.m_ProfileTab.Text = "Print Profile";
            this.m_ProfileTab.UseVisualStyleBackColor = true;
            this.m_ProfileTab.Visible = false;
            // 
            // m_cmdRemoveProfile
            // 
            this.m_cmdRemoveProfile.Location = new System.Drawing.Point(280, 128);
            this.m_cmdRemoveProfile.Name = "m_cmdRemoveProfile";
            this.m_cmdRemoveProfile.Size = new System.Drawing.Size(96, 24);
            this.m_cmdRemoveProfile.TabIndex = 4;
            this.m_cmdRemoveProfile.Text = "Remove";
            this.m_cmdRemoveProfile.Click += new System.EventHandler(this.m_cmdRemoveProfile_Click);
            // 
            // m_cmdLoadProfile
            // 
            this.m_cmdLoadProfile.Location = new System.Drawing.Point(280, 96);
            this.m_cmdLoadProfile.Name = "m_cmdLoadProfile";
            this.m_cmdLoadProfile.Size = new System.Drawing.Size(96, 24);
            this.m_cmdLoadProfile.TabIndex = 3;
            this.m_cmdLoadProfile.Text = "Load";
            this.m_cmdLoadProfile.Click += new System.EventHandler(this.m_cmdLoadProfile_Click);
            // 
            // m_cmdSaveProfile
            // 
            this.m_cmdSaveProfile.Location = new System.Drawing.Point(280, 64);
            this.m_cmdSaveProfile.Name = "m_cmdSaveProfile";
            this.m_cmdSaveProfile.Size = new System.Drawing.Size(96, 24);
            this.m_cmdSaveProfile.TabIndex = 2;
            this.m_cmdSaveProfile.Text = "Save";
            this.m_cmdSaveProfile.Click += new System.EventHandler(this.m_cmdSaveProfile_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(368, 48);
            this.label1.TabIndex = 1;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // m_ProfileList
            // 
            this.m_ProfileList.IntegralHeight = false;
            this.m_ProfileList.Location = new System.Drawing.Point(8, 64);
            this.m_ProfileList.Name = "m_ProfileList";
            this.m_ProfileList.Size = new System.Drawing.Size(264, 104);
            this.m_ProfileList.TabIndex = 0;
            // 
            // m_PrintOptionsTabs
            // 
            this.m_PrintOptionsTabs.Controls.Add(this.m_PageOptionsTab);
            this.m_PrintOptionsTabs.Controls.Add(this.m_PrevSettingsTab);
            this.m_PrintOptionsTabs.Controls.Add(this.m_SettingsTab);
            this.m_PrintOptionsTabs.Controls.Add(this.m_ProfileTab);
            this.m_PrintOptionsTabs.ItemSize = new System.Drawing.Size(48, 18);
            this.m_PrintOptionsTabs.Location = new System.Drawing.Point(0, 0);
            this.m_PrintOptionsTabs.Name = "m_PrintOptionsTabs";
            this.m_PrintOptionsTabs.SelectedIndex = 0;
            this.m_PrintOptionsTabs.Size = new System.Drawing.Size(392, 200);
            this.m_PrintOptionsTabs.TabIndex = 1;
            // 
            // m_PrintDialog
            // 
            this.m_PrintDialog.Document = this.m_Printout;
            // 
            // m_Printout
            // 
            this.m_Printout.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.m_Printout_PrintPage);
            this.m_Printout.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(this.m_Printout_QueryPageSettings);
            this.m_Printout.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.m_Printout_EndPrint);
            this.m_Printout.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.m_Printout_BeginPrint);
            // 
            // m_PageSetup
            // 
            this.m_PageSetup.Document = this.m_Printout;
            // 
            // m_Preview
            // 
            this.m_Preview.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.m_Preview.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.m_Preview.ClientSize = new System.Drawing.Size(400, 300);
            this.m_Preview.Document = this.m_Printout;
            this.m_Preview.Enabled = true;
            this.m_Preview.Icon = ((System.Drawing.Icon)(resources.GetObject("m_Preview.Icon")));
            this.m_Preview.Name = "m_Preview";
            this.m_Preview.Visible = false;
            // 
            // m_PrevSettingsTab
            // 
            this.m_PrevSettingsTab.Controls.Add(this.m_grpBoxPrevRange);
            this.m_PrevSettingsTab.Location = new System.Drawing.Point(4, 22);
            this.m_PrevSettingsTab.Name = "m_PrevSettingsTab";
            this.m_PrevSettingsTab.Size = new System.Drawing.Size(384, 174);
            this.m_PrevSettingsTab.TabIndex = 4;
            this.m_PrevSettingsTab.Text = "Preview Settings";
            this.m_PrevSettingsTab.UseVisualStyleBackColor = true;
            // 
            // m_grpBoxPrevRange
            // 
            this.m_grpBoxPrevRange.Controls.Add(txtBoxPages);
            this.m_grpBoxPrevRange.Controls.Add(rdbPages);
            this.m_grpBoxPrevRange.Controls.Add(rdbBtnAll);
            this.m_grpBoxPrevRange.Location = new System.Drawing.Point(3, 12);
            this.m_grpBoxPrevRange.Name = "m_grpBoxPrevRange";
            this.m_grpBoxPrevRange.Size = new System.Drawing.Size(378, 93);
            this.m_grpBoxPrevRange.TabIndex = 0;
            this.m_grpBoxPrevRange.TabStop = false;
            this.m_grpBoxPrevRange.Text = "Preview Page Range";
            // 
            // rdbBtnAll
            // 
            this.rdbBtnAll.AutoSize = true;
            this.rdbBtnAll.Location = new System.Drawing.Point(6, 19);
            this.rdbBtnAll.Name = "rdbBtnAll";
            this.rdbBtnAll.Size = new System.Drawing.Size(36, 17);
            this.rdbBtnAll.TabIndex = 0;
            this.rdbBtnAll.Text = "&All";
            this.rdbBtnAll.UseVisualStyleBackColor = true;
            this.rdbBtnAll.CheckedChanged += new System.EventHandler(this.rdbBtnAll_CheckedChanged);
            // 
            // rdbPages
            // 
            this.rdbPages.AutoSize = true;
            this.rdbPages.Checked = true;
            this.rdbPages.Location = new System.Drawing.Point(5, 42);
            this.rdbPages.Name = "rdbPages";
            this.rdbPages.Size = new System.Drawing.Size(107, 17);
            this.rdbPages.TabIndex = 1;
            this.rdbPages.TabStop = true;
            this.rdbPages.Text = "&Number of Pages";
            this.rdbPages.UseVisualStyleBackColor = true;
            this.rdbPages.CheckedChanged += new System.EventHandler(this.rdbPages_CheckedChanged);
            // 
            // txtBoxPages
            // 
            this.txtBoxPages.Location = new System.Drawing.Point(118, 42);
            this.txtBoxPages.Name = "txtBoxPages";
            this.txtBoxPages.Size = new System.Drawing.Size(69, 20);
            this.txtBoxPages.TabIndex = 2;
            this.txtBoxPages.Text = "10";
            // 
            // PrintGenericDialogEx
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(400, 237);
            this.Controls.Add(this.m_PreviewButton);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_PrintOptionsTabs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintGenericDialogEx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print";
            this.Closed += new System.EventHandler(this.PrintGenericDialog_Closed);
            this.m_PageOptionsTab.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.m_SettingsTab.ResumeLayout(false);
            this.m_ProfileTab.ResumeLayout(false);
            this.m_PrintOptionsTabs.ResumeLayout(false);
            this.m_PrevSettingsTab.ResumeLayout(false);
            this.m_grpBoxPrevRange.ResumeLayout(false);
            this.m_grpBoxPrevRange.PerformLayout();
            this.ResumeLayout(false);

        }

        //
        private void m_PreviewButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Disabling the button blocks a second click while the modal preview runs. It is
                // re-enabled on every exit path below.
                this.m_PreviewButton.Enabled = false;
                //
                m_IsPreview = true;
                // Validates the page range first. On failure, nothing is saved and the button is
                // re-enabled.
                if (!SetNumberOfPages())
                {
                    this.m_PreviewButton.Enabled = true;
                    return;
                }
                    // Settings and profile are saved before DoPreview, because BeginPrint reads
                    // m_ActiveProfile and the document's default page settings.
                    SavePageSettings(m_Printout.DefaultPageSettings);
                SaveProfile(m_ActiveProfile);
                DoPreview(m_Printout);
                this.m_PreviewButton.Enabled = true;
            }
            catch (Exception ex)
            {
                ExceptionMessageBox.Show(ex, "Print Preview Failed",
                    "An error occurred while attempting to print.  The problem may be a temporary communications or printer issue, so you could try again.");
                this.m_PreviewButton.Enabled = true;
            }
        }
        /////////////////////////////////////////////////////////////////////
        //the methods a client must override
        //
        public virtual string GetDocumentName()
        {
            //see if the client has a name property, they can use this
            //
            string sName = "unnamed document";
            
            // Uses reflection to find a public instance property called Name. A non-string value
            // becomes null through "as", and a null or empty value keeps "unnamed document".
            if (m_PrintObject!=null)
            {
                PropertyInfo pi = m_PrintObject.GetType().GetProperty("Name");
                if (pi != null)
                {
                    String sVal = pi.GetValue(m_PrintObject, null) as String;
                    if (sVal != null && sVal != "")
                    {
                        sName = sVal;
                    }
                }
            }
            return sName;
        }

        //
        public virtual void DoPreview(PrintDocument printout)
        {
            //are we missing anything
            //
            if (!printout.PrinterSettings.IsValid)
            {
                PrintErrorMessage.ShowMessage(GlobalResources.ErrorNoValidPrinter, this);
                return;
            }
            // Set before the preview dialog opens so that the BeginPrint it triggers marks the
            // manager as a preview. Cleared afterwards in case no BeginPrint ran.
            m_bPreview = true;
            string sDocName = GetDocumentName();
            PrintPreviewDialogEx ppd = new PrintPreviewDialogEx();
            ppd.PrintDocument = printout;
            ppd.DocumentTitle = sDocName;
            ppd.ShowDialog();
            ppd.Dispose();
            m_bPreview = false;
        }

        //
        private void m_PrinterButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                m_IsPreview = false; 
                // The result is not checked. Any printer chosen in the dialog is written straight
                // into m_Printout.PrinterSettings, which the dialog is bound to.
                m_PrintDialog.ShowDialog(this);
            }
            catch (Exception ex)
            {
                ExceptionMessageBox.Show(ex, "Print Failed",
                    "An error occurred while attempting to print.  The problem may be a temporary communications or printer issue, so you could try again.");
            }
        }

        //
        void m_OKButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                m_IsPreview = false;
                // Print() raises BeginPrint, then PrintPage for each page, then EndPrint. The
                // settings must be saved first because those handlers read them. The page range
                // from SetNumberOfPages is not checked on this path.
                SavePageSettings(m_Printout.DefaultPageSettings);
                SaveProfile(m_ActiveProfile);
                m_Printout.Print();
            }
            catch (Win32Exception win32Ex)
            {
				ExceptionMessageBox.Show(win32Ex, "Print Failed",
                    "An error occurred while attempting to print.  The problem may be a temporary communications or printer issue, so you could try again.");
			}
            catch (Exception ex)
            {
                ExceptionMessageBox.Show(ex, "Print Failed",
                    "An error occurred while attempting to print.  The problem may be a temporary communications or printer issue, so you could try again.");
			}
			// Runs after success and after a reported failure alike, so the dialog closes with OK
			// in both cases.
			DialogResult = DialogResult.OK;
		}
		
		public PrintProfile ActiveProfile
		{
			get
			{
				return m_ActiveProfile;
			}
		}
        //
        //this method updates the footer content
        //
        public virtual void OnUpdateFooterContent(object sender, EventArgs e)
        {
            IControllerDevice c = null;
            IDevice pDevice = null;
            //
            if (m_Device != null)
            {
                // The controller cast succeeds only for devices that also implement
                // IControllerDevice. LastModified is filled from MinorRevision too.
                c = m_Device as IControllerDevice;
                pDevice = m_Device;
                if (c != null)
                {
                    m_Footer.BuildMajorRevision = c.MajorRevision.ToString();
                    m_Footer.BuildMinorRevision = c.MinorRevision.ToString();
                    m_Footer.LastModified = c.MinorRevision.ToString();
                }
                // pDevice was just assigned from the non-null m_Device, so this block always runs
                // inside the outer check.
                if (pDevice != null)
                {
                    m_Footer.Customer = pDevice.TheSystem.CustomerName;
                    m_Footer.DMNumber = pDevice.ReqInfo.DMNumber;
                    m_Footer.DWG = pDevice.ReqInfo.DrawingNumber;
                    m_Footer.Engineer = pDevice.ReqInfo.Engineer;
                    m_Footer.ProcessApplication = pDevice.ReqInfo.ProcessApplication;
                    m_Footer.Requisition = pDevice.ReqInfo.RequisitionNumber;
                    m_Footer.SerialNumber = pDevice.ReqInfo.SerialNumber;
                    m_Footer.ShopOrderNumber = pDevice.ReqInfo.ShopOrderNo;
                    m_Footer.Site = pDevice.TheSystem.Site;
                    m_Footer.MachineSize = pDevice.ReqInfo.MachineSize;
                }
            }
            // For report "Wiring" and device "D1" this gives "Wiring   (Device D1)". With no
            // device, it ends in "(Device )".
            m_Footer.Title = String.Format("{0}   (Device {1})", m_ReportName,
                m_Device != null ? m_Device.Name : "");
            // Page numbers are padded to four digits. If the last printed page is 3, Sheet becomes
            // "0003" and Continued becomes "0004".
            m_Footer.Continued = String.Format("{0:0000}", (m_Footer.LastPagePrinted.PageNumber + 1));
            m_Footer.ModuleRevision = "";
            m_Footer.PrintDate = DateTime.Now.ToString();
            m_Footer.Sheet = String.Format("{0:0000}", m_Footer.LastPagePrinted.PageNumber);
            m_Footer.Software = "";
            m_Footer.ToolboxRevision = Application.ProductVersion;

        }
        //
        //the print manager events we need
        //

        private void m_Printout_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // A new manager is made for each print job. The preview flag is consumed here so a
            // later real print is not treated as a preview.
            PrintManager mgr = new PrintManager(m_Printout, null);
            mgr.Footer = m_Footer;
            if (m_bPreview)
            {
                mgr.Preview = true;
                m_bPreview = false;
            }
            //init
            BuildPrintout(mgr);
            //call this last
            mgr.GeneratePrintout(m_ActiveProfile);
            // Assigned only after generation completes. PrintPage uses m_Manager, so it depends on
            // BeginPrint having finished.
            m_Manager = mgr;
        }

        private void m_Printout_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Drops the manager so each job starts from a fresh one.
            m_Manager = null;
        }

        private void m_Printout_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (m_bPhysicalOffsetNeeded)
            {
                // The HDC must be released before the Graphics object is used again, so the
                // offsets are read and the handle freed first.
                System.IntPtr ptrDevice = e.Graphics.GetHdc();
                int nPhysOffsetX = GetDeviceCaps(ptrDevice, PHYSICALOFFSETX);
                int nPhysOffsetY = GetDeviceCaps(ptrDevice, PHYSICALOFFSETY);
                e.Graphics.ReleaseHdc(ptrDevice);
                m_ptPhysicalTranslate = new PointF(-nPhysOffsetX / e.Graphics.DpiX,
                    -nPhysOffsetY / e.Graphics.DpiY);
            }
            // On paper, the Graphics origin sits at the printable area. Translating by the
            // negative offset moves it back to the paper corner. Preview has no physical offset,
            // so it is left alone.
            if (!m_Manager.Preview)
            {
                e.Graphics.TranslateTransform(m_ptPhysicalTranslate.X, m_ptPhysicalTranslate.Y);
            }
            m_Manager.Print(e);
        }

        /// <summary>
        /// Page settings are not changed per page, so every page uses the document defaults.
        /// </summary>
        private void m_Printout_QueryPageSettings(object sender, System.Drawing.Printing.QueryPageSettingsEventArgs e)
        {
        }

        //
        protected virtual void BuildPrintout(PrintManager manager)
        {
            //let the subscribers build the printout
            if (m_BuildPrintoutEvent != null)
            {
                m_BuildPrintoutEvent(this, manager);
            }
        }

        //
        private BuildPrintoutHandler m_BuildPrintoutEvent;
        //

        public event BuildPrintoutHandler BuildPrintoutContent
        {
            // Explicit accessors expose the private delegate that BuildPrintout invokes.
            add
            {
                m_BuildPrintoutEvent += value;
            }

            remove
            {
                m_BuildPrintoutEvent -= value;
            }
        }
        //
        //the profile stuff
        //
        private void m_cmdSaveProfile_Click(object sender, System.EventArgs e)
        {
            string sNewProfile = "";
            // Loops until a name is accepted or the user cancels. Each prompt starts with the last
            // rejected name.
            while (true)
            {
                // prompt for profile name
                using (InputBox inpBox = new InputBox("Print profile name:",
                    "Save Print Profile", sNewProfile, this))
                {
                    DialogResult dRet = inpBox.ShowDialog(this);
                    if (dRet != DialogResult.OK)
                        return;
                    sNewProfile = inpBox.Input;
                }
                // check for valid characters
                string sBadChrs = ";'~{}";
                // Any of these characters is rejected, and the user is prompted again.
                if (sNewProfile.IndexOfAny(sBadChrs.ToCharArray()) >= 0)
                {
                    System.Windows.Forms.MessageBox.Show(this,
                        "Profile name cannot contain any of the following characters: " + sBadChrs,
                        "Save Print Profile");
                    continue;
                }
                // "ProfileList" is reserved because the name list is stored beside the profiles
                // under the same PrintingProfiles path. "(Default)" is also reserved.
                if (sNewProfile == "ProfileList" || 
                    sNewProfile == "(Default)")
                {
                    System.Windows.Forms.MessageBox.Show(this,
                        sNewProfile + " is a reserved word", "Save Print Profile");
                    continue;
                }
                // check if profile name exists, if so prompt for overwrite
                if (m_ProfileList.Items.Contains(sNewProfile))
                {
                    DialogResult dRetBox = System.Windows.Forms.MessageBox.Show(this,
                        "Overwrite the print profile '" + sNewProfile + "'?",
                        "Save Print Profile",
                        System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                    // Yes overwrites, No prompts for another name, and Cancel abandons the save.
                    if (dRetBox == DialogResult.No)
                        continue;
                    else if (dRetBox == DialogResult.Cancel)
                        return;
                }
                SaveProfileByName(sNewProfile);
                return;
            }
        }

        private void m_cmdLoadProfile_Click(object sender, System.EventArgs e)
        {
            // Both the selection index and the string cast must succeed; the list items are the
            // names added by LoadProfileNames.
            if (m_ProfileList.SelectedIndex < 0)
                return;
            string sProfileName = m_ProfileList.SelectedItem as string;
            if (sProfileName == null)
                return;
            LoadProfileByName(sProfileName);
        }

        private void m_cmdRemoveProfile_Click(object sender, System.EventArgs e)
        {
            if (m_ProfileList.SelectedIndex < 0)
                return;
            string sProfileName = m_ProfileList.SelectedItem as string;
            if (sProfileName == null)
                return;
            RemoveProfileByName(sProfileName);
        }
        //
        //
        protected virtual void LoadProfileByName(string sProfile)
        {
            // open specified page printing options profile
            PrintProfile prof = new PrintProfile(SettingsCategory.LocalMachine, 
                "PrintingProfiles\\" + sProfile);
            // Loads values into the controls only. m_ActiveProfile changes when the next Print or
            // Preview copies the controls into it.
            LoadProfile(prof);
        }
        //

        protected virtual void SaveProfileByName(string sProfile)
        {
            PrintProfile prof = new PrintProfile(SettingsCategory.LocalMachine, "PrintingProfiles\\" 
                + sProfile);
            this.SaveProfile(prof);
            // The profile is stored under its own name first. Its name is then added to the shared
            // list only if it is not already there.
            prof.Save();

            // update profile names
            PrintProfileList names = new PrintProfileList(SettingsCategory.LocalMachine, 
                "PrintingProfiles\\ProfileList");
            string[] arrList = names.Profiles;
            bool bFound = false;
            // Uses an exact, case-sensitive match, so "A" and "a" are separate entries.
            for (int cnt = 0; cnt < arrList.Length; ++cnt)
            {
                if (arrList[cnt] == sProfile)
                {
                    bFound = true;
                    break;
                }
            }
            if (!bFound)
            {
                // Appends at the end. For example, ["A"] plus "B" becomes ["A","B"].
                string[] arrProfiles = new string[arrList.Length + 1];
                arrList.CopyTo(arrProfiles, 0);
                arrProfiles[arrList.Length] = sProfile;
                names.Profiles = arrProfiles;
                names.Save();
            }
            LoadProfileNames();
        }
        //
        protected virtual void RemoveProfileByName(string sProfile)
        {
            // don't allow (Default) removal
            if (sProfile == "(Default)")
            {
                System.Windows.Forms.MessageBox.Show(this,
                    "Cannot remove the default print profile", "Remove Print Profile");
                return;
            }

            // Only the name list is changed here; the profile's stored values are not touched.
            PrintProfileList names = new PrintProfileList(SettingsCategory.LocalMachine,
                "PrintingProfiles\\ProfileList");
            string[] arrProfiles = names.Profiles;
            for (int cnt = 0; cnt < arrProfiles.Length; ++cnt)
            {
                if (arrProfiles[cnt] == sProfile)
                {
                    // Copies the entries around the first match. Removing "B" from ["A","B","C"]
                    // gives ["A","C"].
                    string[] arrNew = new string[arrProfiles.Length - 1];
                    for (int k = 0; k < cnt; ++k)
                        arrNew[k] = arrProfiles[k];
                    for (int k = cnt + 1; k < arrProfiles.Length; ++k)
                        arrNew[k - 1] = arrProfiles[k];
                    names.Profiles = arrNew;
                    names.Save();
                    LoadProfileNames();
                    return;
                }
            }
            // Reached only when no entry matched.
            System.Windows.Forms.MessageBox.Show(this, "Profile '" + sProfile + "' does not exist",
                "Remove Print Profile");
        }

        protected virtual void LoadProfileNames()
        {
            // Replaces the list box contents with the stored names in their saved order.
            PrintProfileList names = new PrintProfileList(SettingsCategory.LocalMachine,
                "PrintingProfiles\\ProfileList");
            string[] arrProf = names.Profiles;
            m_ProfileList.BeginUpdate();
            m_ProfileList.Items.Clear();
            foreach (string sProf in arrProf)
                m_ProfileList.Items.Add(sProf);
            m_ProfileList.EndUpdate();
        }

        private void PrintGenericDialog_Closed(object sender, EventArgs e)
        {
            // Removing a handler with a new delegate works because delegates compare by target and
            // method.
            this.Dispose();
            m_Printout.QueryPageSettings -= new QueryPageSettingsEventHandler(m_Printout_QueryPageSettings);
            m_Printout.PrintPage -= new PrintPageEventHandler(m_Printout_PrintPage);
            m_Printout.BeginPrint -= new PrintEventHandler(m_Printout_BeginPrint);
            m_Printout.EndPrint -= new PrintEventHandler(m_Printout_EndPrint);

        }

        private void rdbPages_CheckedChanged(object sender, EventArgs e)
        {
            // Choosing the page-count option unlocks the box and replaces its text with the
            // resource default each time.
            if (rdbPages.Checked)
            {
                txtBoxPages.ReadOnly = false;
                txtBoxPages.Text = ReportComponentUIResources.PreviewPageRange;
            }
        }

        private bool SetNumberOfPages()
        {
            try
            {
                try
                {
                    // The All option sets m_AllPages to true and leaves m_TotalPages unchanged.
                    if (rdbBtnAll.Checked)
                    {
                        m_AllPages = rdbBtnAll.Checked;
                    }
                    else if (rdbPages.Checked && !txtBoxPages.ReadOnly && txtBoxPages.Text != null && txtBoxPages.Text.Trim().Length > 0)
                    {
                        m_AllPages = rdbBtnAll.Checked;
                        if (IsNaturalNumber(txtBoxPages.Text))
                        {
                            // IsNaturalNumber does not limit the length. "99999999999" passes it,
                            // but Parse throws OverflowException, and the catch below reports an
                            // invalid range.
                            m_TotalPages = Int32.Parse(txtBoxPages.Text);
                        }
                        else
                        {
                            MessageBox.Show(this, ReportComponentUIResources.InvalidPositiveInteger,
                                ReportComponentUIResources.InvalidPageRange, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, ReportComponentUIResources.InvalidPositiveInteger,
                            ReportComponentUIResources.InvalidPageRange, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                catch
                {
                    MessageBox.Show(this, ReportComponentUIResources.InvalidPositiveInteger,
                        ReportComponentUIResources.InvalidPageRange, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool IsNaturalNumber(string strNumber)
        {
            // The first pattern rejects any non-digit, including spaces. The unanchored second
            // pattern requires at least one nonzero digit. So "007" passes, while "0", "", " 5"
            // and "12a" fail.
            Regex objNotNaturalPattern = new Regex("[^0-9]");
            Regex objNaturalPattern = new Regex("0*[1-9][0-9]*");
            return !objNotNaturalPattern.IsMatch(strNumber) &&
                    objNaturalPattern.IsMatch(strNumber);
        }

        private void rdbBtnAll_CheckedChanged(object sender, EventArgs e)
        {
            // Clears and locks the box, so SetNumberOfPages takes the All branch and ignores any
            // count.
            if (rdbBtnAll.Checked)
            {
                txtBoxPages.Text = "";
                txtBoxPages.ReadOnly = true;
            }
        }

    }
}
