using System.Globalization;
using System.Text.RegularExpressions;

namespace QuataTro.Util
{
	/// <summary>
	/// A toolbox version, written "Vmm.nn.rrX": major, minor and revision numbers and an optional build letter.
	/// </summary>
	public class Version
	{
		#region Private Fields
		private static readonly Regex s_Format = new Regex(@"^V(\d+)\.(\d+)\.(\d+)([A-Z]?)$");
		private readonly int m_Major;
		private readonly int m_Minor;
		private readonly int m_Revision;
		private readonly string m_Letter;
		#endregion

		private Version(int major, int minor, int revision, string letter)
		{
			m_Major = major;
			m_Minor = minor;
			m_Revision = revision;
			m_Letter = letter;
		}

		/// <summary>
		/// Reads a version written "Vmm.nn.rrX" ("V04.06.05C").
		/// </summary>
		/// <exception cref="System.FormatException">The text is not a version.</exception>
		public static Version Parse(string text)
		{
			Match match = s_Format.Match(text);
			return new Version(int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture),
				int.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture), match.Groups[4].Value);
		}

		/// <summary>The version written "Vmm.nn.rrX".</summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "V{0:00}.{1:00}.{2:00}{3}", m_Major, m_Minor, m_Revision, m_Letter);
		}

		/// <summary>The version written "Vmm.nn.rrX".</summary>
		public static explicit operator string(Version version)
		{
			return version.ToString();
		}
	}
}
