namespace QuataTro.Util.Printing
{
	/// <summary>
	/// The names of the saved print profiles, kept like the other settings as one ';'-separated value (the
	/// print dialog does not let a name hold a ';').
	/// </summary>
	public class PrintProfileList : CurrentUserSettings
	{
		private string m_sProfiles = "";

		/// <summary>
		/// Initializes the list with the saved names; empty when none were saved.
		/// </summary>
		/// <param name="category">Whose list: the user's or the machine's.</param>
		/// <param name="sKey">The list's key below the product's key.</param>
		public PrintProfileList(SettingsCategory category, string sKey) : base(category, sKey)
		{
			Load(true);
		}

		/// <summary>
		/// Gets or sets the names.
		/// </summary>
		public string[] Profiles
		{
			get { return m_sProfiles.Length == 0 ? new string[0] : m_sProfiles.Split(';'); }
			set { m_sProfiles = string.Join(";", value); }
		}

		/// <summary>
		/// Saves the names under the list's key.
		/// </summary>
		public void Save()
		{
			Save(true);
		}
	}
}
