using System.IO;

namespace QuataTro.Util
{
	/// <summary>
	/// File helpers.
	/// </summary>
	public static class FileUtils
	{
		/// <summary>The characters Windows does not allow in a file name.</summary>
		private const string IllegalCharacters = "\\/:*?\"<>|";

		/// <summary>
		/// Creates an empty file with a unique name in the user's temporary folder.
		/// </summary>
		/// <returns>The full path of the file.</returns>
		public static string GetTempFileName()
		{
			return Path.GetTempFileName();
		}

		/// <summary>
		/// Tells whether a file name (without its folder) has only characters a file name may have.
		/// </summary>
		/// <param name="fileName">The name to check.</param>
		/// <param name="warningMessage">Set to the message for the user when the name is not legal.</param>
		/// <param name="illegalCharacters">Set to the illegal characters found in the name.</param>
		/// <returns>true if the name is legal.</returns>
		public static bool IsLegalFileName(string fileName, ref string warningMessage, ref string illegalCharacters)
		{
			illegalCharacters = string.Empty;
			foreach (char c in fileName)
			{
				if ((IllegalCharacters.IndexOf(c) >= 0 || char.IsControl(c)) && illegalCharacters.IndexOf(c) < 0)
					illegalCharacters += c;
			}
			if (illegalCharacters.Length == 0)
				return true;
			warningMessage = string.Format(GlobalResources.ErrorIllegalFileName, fileName, illegalCharacters);
			return false;
		}
	}
}
