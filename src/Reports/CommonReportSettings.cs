namespace QuataTro.UI.Reports
{
    using System.Windows.Forms;
    using Microsoft.Win32;

    using QuataTro.Util;

	/// <summary>
	/// Represents the report common settings.
	/// </summary>
	public class CommonReportSettings : CurrentUserSettings
	{
		//local variables
		private bool StatusBarSetting;
		private bool ToolBarSetting;        
	
		/// <summary>
		/// Initializes a new instance of the <see cref="CommonReportSettings"/> class.
		/// </summary>
		public CommonReportSettings() : base( "Reports\\Common" )
		{
			// Both bars default to visible and are assigned before Load, so they are in place when
			// it runs.
			StatusBarSetting	= true;			
			ToolBarSetting		= true;			
			base.Load( true );
		}


		/// <summary>
		/// Updates the report obj.
		/// </summary>
		/// <param name="RFW">The RFW.</param>
		public void UpdateReportObj(ReportFrameWnd RFW)
		{			
			// Pushes the stored flags onto the window.
			RFW.StatusBarVisible = StatusBarSetting;			
			RFW.ToolBarVisible   = ToolBarSetting;			
		}

		/// <summary>
		/// Updates the setting obj.
		/// </summary>
		/// <param name="RFW">The RFW.</param>
		public void UpdateSettingObj(ReportFrameWnd RFW)
		{
			// Pulls the window's current flags back into these settings.
			StatusBarSetting	= RFW.StatusBarVisible;			
			ToolBarSetting		= RFW.ToolBarVisible;			
		}
	}
}
