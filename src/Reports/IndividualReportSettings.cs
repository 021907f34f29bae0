namespace QuataTro.UI.Reports
{
	using System.Windows.Forms;
	using Microsoft.Win32;

    using QuataTro.Util;
    /// <summary>
    /// Summary description for ReportIndividualSettings.
    /// </summary>
    public class IndividualReportSettings : CurrentUserSettings
	{
		//---Local variables definition.---
		private string Selectable;
		private string Viewable;
		private string Filter;
		private string Zoom;


		/// <summary>
		/// Initializes a new instance of the <see cref="IndividualReportSettings"/> class.
		/// </summary>
		/// <param name="sReportName">Name of the report.</param>
		public IndividualReportSettings( string sReportName ) : base( "Reports\\" + sReportName )
		{
			// Defaults are assigned before Load so they are in place when it runs. Zoom starts at
			// "100", matching the getter's fallback.
			Selectable	= string.Empty;			
			Viewable	= string.Empty;			
			Filter		= string.Empty;			
			Zoom        = "100";
			base.Load( true );
		}


		/// <summary>
		/// Gets or sets the selectable setting.
		/// </summary>
		/// <value>The selectable setting.</value>
		public string SelectableSetting
		{
			get{ return Selectable; }
			set{ Selectable = value; }
		}


		/// <summary>
		/// Gets or sets the viewable setting.
		/// </summary>
		/// <value>The viewable setting.</value>
		public string ViewableSetting
		{
			get{ return Viewable; }
			set{ Viewable = value; }
		}

		/// <summary>
		/// Gets or sets the filter setting.
		/// </summary>
		/// <value>The filter setting.</value>
		public string FilterSetting
		{
			get{ return Filter; }
			set{ Filter = value; }
		}

		/// <summary>
		/// Gets or sets the zoom setting.
		/// </summary>
		/// <value>The zoom setting.</value>
		public string ZoomSetting
		{
			get            
			{                
				// Only the listed zoom levels pass through. Any other stored value, null included,
				// reads back as "100", so setting "125" and then reading gives "100".
				switch (Zoom)
				{
					case "400": return "400";
					case "200": return "200";
					case "150": return "150";
					case "100": return "100";
					case "90":  return "90";
					case "75":  return "75";
					case "50":  return "50";
					default:    return "100";
				}            
			}
			set            
			{               
				// Stored unchecked, so the held value can differ from what the getter returns.
				Zoom = value;               
			}
		}
	}
}
