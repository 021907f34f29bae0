namespace QuataTro.Util
{
	/// <summary>
	/// Texts shared by the toolbox's windows.
	/// </summary>
	public static class GlobalResources
	{
		/// <summary>The text of an OK button.</summary>
		public const string OK = "OK";

		/// <summary>The message shown when no valid printer is installed.</summary>
		public const string ErrorNoValidPrinter = "No valid printer is installed. Install a printer, or choose another one, and try again.";

		/// <summary>The message for a file name with illegal characters: {0} the name, {1} the characters.</summary>
		public const string ErrorIllegalFileName = "The file name '{0}' contains characters that are not allowed in a file name: {1}";
	}
}
