namespace QuataTro.Util.Printing
{
	/// <summary>
	/// The orientation of a section's pages.
	/// </summary>
	public enum PrintOrientation
	{
		/// <summary>Taller than wide.</summary>
		Portrait,
		/// <summary>Wider than tall.</summary>
		Landscape
	}
}
