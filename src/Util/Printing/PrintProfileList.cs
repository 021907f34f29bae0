using Microsoft.Win32;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// The names of the saved print profiles, kept in the registry.
	/// </summary>
	public class PrintProfileList
	{
		#region Fields
		private SettingsCategory m_Category;
		private string m_sKey;
		private string[] m_sProfiles;
		#endregion

		/// <summary>
		/// Initializes the list with the saved names; empty when none were saved.
		/// </summary>
		/// <param name="category">Whose list: the user's or the machine's.</param>
		/// <param name="sKey">The list's key below the product's key.</param>
		public PrintProfileList(SettingsCategory category, string sKey)
		{
			m_Category = category;
			m_sKey = sKey;
			using (RegistryKey key = SettingsStore.Open(m_Category, m_sKey, false))
			{
				m_sProfiles = key == null ? new string[0] : (string[])key.GetValue("Profiles", new string[0]);
			}
		}

		/// <summary>
		/// Gets or sets the names.
		/// </summary>
		public string[] Profiles
		{
			get { return m_sProfiles; }
			set { m_sProfiles = value; }
		}

		/// <summary>
		/// Saves the names under the list's key.
		/// </summary>
		public void Save()
		{
			using (RegistryKey key = SettingsStore.Open(m_Category, m_sKey, true))
			{
				key.SetValue("Profiles", m_sProfiles, RegistryValueKind.MultiString);
			}
		}
	}
}
