namespace QuataTro.Util.Printing
{
	/// <summary>
	/// Whose settings: the user's own, or the machine's, shared by all its users.
	/// </summary>
	public enum SettingsCategory
	{
		/// <summary>The current user's settings.</summary>
		CurrentUser,
		/// <summary>The machine's settings.</summary>
		LocalMachine
	}
}
