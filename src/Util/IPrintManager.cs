using QuataTro.Util.Printing;

namespace QuataTro.Util
{
	/// <summary>
	/// What a printable object and its panels see of the print manager. Lengths are in inches.
	/// </summary>
	public interface IPrintManager
	{
		/// <summary>
		/// Gets the paper layout, fonts and pens of the printout.
		/// </summary>
		PrintSettings Settings { get; }

		/// <summary>
		/// Gets the section being built or printed.
		/// </summary>
		PrintSection CurrentSection { get; }

		/// <summary>
		/// Gets the last page of the current section, the one panels are placed on.
		/// </summary>
		PrintPage CurrentPage { get; }

		/// <summary>
		/// Gets a graphics, in inches, for measuring text before printing starts.
		/// </summary>
		PrintGraphics InformationContext { get; }

		/// <summary>
		/// Gets the graphics, in inches, of the page being printed.
		/// </summary>
		PrintGraphics PrintContext { get; }
	}
}
