using System;

namespace QuataTro.Util
{
	/// <summary>
	/// An error of the toolbox that is told to the user: its message is meant to be shown as it is.
	/// </summary>
	public class GEException : Exception
	{
		/// <summary>
		/// Initializes the exception with the message for the user.
		/// </summary>
		public GEException(string message) : base(message)
		{
		}
	}
}
