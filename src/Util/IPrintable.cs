namespace QuataTro.Util
{
	/// <summary>
	/// An object that can put itself on paper: the print manager asks it to measure itself and add its panels.
	/// </summary>
	public interface IPrintable
	{
		/// <summary>
		/// Measures the object and adds its panels to the print manager's current section.
		/// </summary>
		/// <param name="c">The print manager building the printout.</param>
		void PrePrint(IPrintManager c);
	}
}
