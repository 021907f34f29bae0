namespace QuataTro.Util.Printing
{
	/// <summary>
	/// A named set of page options (orientation, margins in inches, paper), kept like the other settings.
	/// </summary>
	public class PrintProfile : CurrentUserSettings
	{
		#region Fields
		private bool m_bIsLandscape;
		private float m_fMarginLeft = 0.5f;
		private float m_fMarginRight = 0.5f;
		private float m_fMarginTop = 0.5f;
		private float m_fMarginBottom = 0.5f;
		private string m_sPaperSource = "";
		private string m_sPaperSize = "";
		#endregion

		/// <summary>
		/// Initializes the profile with its saved values, or the defaults when it was never saved.
		/// </summary>
		/// <param name="category">Whose profile: the user's or the machine's.</param>
		/// <param name="sKey">The profile's key below the product's key; null for the default profile.</param>
		public PrintProfile(SettingsCategory category, string sKey)
			: base(category, sKey ?? @"PrintingProfiles\(Default)")
		{
			Load(true);
		}

		#region Properties
		/// <summary>Gets or sets whether pages print in landscape.</summary>
		public bool IsLandscape
		{
			get { return m_bIsLandscape; }
			set { m_bIsLandscape = value; }
		}

		/// <summary>Gets or sets the left margin.</summary>
		public float MarginLeft
		{
			get { return m_fMarginLeft; }
			set { m_fMarginLeft = value; }
		}

		/// <summary>Gets or sets the right margin.</summary>
		public float MarginRight
		{
			get { return m_fMarginRight; }
			set { m_fMarginRight = value; }
		}

		/// <summary>Gets or sets the top margin.</summary>
		public float MarginTop
		{
			get { return m_fMarginTop; }
			set { m_fMarginTop = value; }
		}

		/// <summary>Gets or sets the bottom margin.</summary>
		public float MarginBottom
		{
			get { return m_fMarginBottom; }
			set { m_fMarginBottom = value; }
		}

		/// <summary>Gets or sets the name of the paper source.</summary>
		public string PaperSource
		{
			get { return m_sPaperSource; }
			set { m_sPaperSource = value; }
		}

		/// <summary>Gets or sets the name of the paper size.</summary>
		public string PaperSize
		{
			get { return m_sPaperSize; }
			set { m_sPaperSize = value; }
		}
		#endregion

		/// <summary>
		/// Saves the profile's values under its key.
		/// </summary>
		public void Save()
		{
			Save(true);
		}
	}
}
