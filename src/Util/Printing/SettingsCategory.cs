using Microsoft.Win32;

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

	/// <summary>
	/// Opens the product's registry keys of a settings category.
	/// </summary>
	internal static class SettingsStore
	{
		private const string ProductKey = @"Software\QuataTro\";

		/// <summary>
		/// Opens a key of the product.
		/// </summary>
		/// <param name="category">The hive: the user's or the machine's.</param>
		/// <param name="sKey">The key below the product's key.</param>
		/// <param name="bWrite">true to open it for writing, creating it when missing.</param>
		/// <returns>The key; null when reading a key that does not exist.</returns>
		internal static RegistryKey Open(SettingsCategory category, string sKey, bool bWrite)
		{
			RegistryKey root = category == SettingsCategory.CurrentUser ? Registry.CurrentUser : Registry.LocalMachine;
			return bWrite ? root.CreateSubKey(ProductKey + sKey) : root.OpenSubKey(ProductKey + sKey);
		}
	}
}
