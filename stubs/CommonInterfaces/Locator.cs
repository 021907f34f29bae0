// Stand-in for the toolbox's automation API (CommonInterfaces): the locator of an object in the system tree.
using System;

namespace QuataTro.Automation
{
	/// <summary>
	/// The path of an object in the system tree, written "Type:Instance|Type:Instance|...".
	/// Two locators are equal when their paths are.
	/// </summary>
	public class Locator
	{
		#region Private Fields
		private const char LevelSeparator = '|';
		private const char TypeSeparator = ':';
		private readonly string[] m_TypeNames;
		private readonly string[] m_InstanceNames;
		#endregion

		/// <summary>
		/// Parses a locator string.
		/// </summary>
		/// <param name="location">"Type:Instance" levels separated by '|'; a level without ':' is an instance.</param>
		public Locator(string location)
		{
			string[] levels = location.Trim().Length == 0 ? new string[0] : location.Split(LevelSeparator);
			m_TypeNames = new string[levels.Length];
			m_InstanceNames = new string[levels.Length];
			for (int i = 0; i < levels.Length; i++)
			{
				int colon = levels[i].IndexOf(TypeSeparator);
				m_TypeNames[i] = colon < 0 ? string.Empty : levels[i].Substring(0, colon);
				m_InstanceNames[i] = colon < 0 ? levels[i] : levels[i].Substring(colon + 1);
			}
		}

		#region Properties
		/// <summary>The location of the object: the locator itself, to be written with ToString.</summary>
		public Locator Location
		{
			get { return this; }
		}

		/// <summary>The number of levels.</summary>
		public int Count
		{
			get { return m_TypeNames.Length; }
		}
		#endregion

		/// <summary>The type name of a level ("LanModule", "Port" ...).</summary>
		public string IDTypeName(int level)
		{
			return m_TypeNames[level];
		}

		/// <summary>The instance name of a level.</summary>
		public string IDInstanceName(int level)
		{
			return m_InstanceNames[level];
		}

		/// <summary>The whole path.</summary>
		public override string ToString()
		{
			return ToString(0);
		}

		/// <summary>The path without its first levels.</summary>
		/// <param name="skipLevels">How many levels to leave out from the top.</param>
		public string ToString(int skipLevels)
		{
			string[] levels = new string[Math.Max(0, Count - skipLevels)];
			for (int i = 0; i < levels.Length; i++)
			{
				int level = i + skipLevels;
				levels[i] = m_TypeNames[level].Length == 0 ? m_InstanceNames[level] : m_TypeNames[level] + TypeSeparator + m_InstanceNames[level];
			}
			return string.Join(LevelSeparator.ToString(), levels);
		}

		#region Equality
		public override bool Equals(object obj)
		{
			Locator other = obj as Locator;
			return other != null && other.ToString() == ToString();
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

		public static bool operator ==(Locator a, Locator b)
		{
			return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
		}

		public static bool operator !=(Locator a, Locator b)
		{
			return !(a == b);
		}
		#endregion
	}
}
