using System;
using System.Globalization;
using Microsoft.Win32;

namespace QuataTro.Util.Printing
{
	/// <summary>
	/// A named set of page options (orientation, margins in inches, paper), kept in the registry.
	/// </summary>
	public class PrintProfile
	{
		#region Fields
		private SettingsCategory m_Category;
		private string m_sKey;
		private bool m_bIsLandscape;
		private float m_fMarginLeft = 0.5f;
		private float m_fMarginRight = 0.5f;
		private float m_fMarginTop = 0.5f;
		private float m_fMarginBottom = 0.5f;
		private string m_sPaperSource = "";
		private string m_sPaperSize = "";
		#endregion

		/// <summary>
		/// Initializes the profile with its saved values, or the defaults when it was never saved.
		/// </summary>
		/// <param name="category">Whose profile: the user's or the machine's.</param>
		/// <param name="sKey">The profile's key below the product's key; null for the default profile.</param>
		public PrintProfile(SettingsCategory category, string sKey)
		{
			m_Category = category;
			m_sKey = sKey ?? @"PrintingProfiles\(Default)";
			using (RegistryKey key = SettingsStore.Open(m_Category, m_sKey, false))
			{
				if (key == null)
					return;
				m_bIsLandscape = Convert.ToBoolean(key.GetValue("IsLandscape", m_bIsLandscape), CultureInfo.InvariantCulture);
				m_fMarginLeft = Convert.ToSingle(key.GetValue("MarginLeft", m_fMarginLeft), CultureInfo.InvariantCulture);
				m_fMarginRight = Convert.ToSingle(key.GetValue("MarginRight", m_fMarginRight), CultureInfo.InvariantCulture);
				m_fMarginTop = Convert.ToSingle(key.GetValue("MarginTop", m_fMarginTop), CultureInfo.InvariantCulture);
				m_fMarginBottom = Convert.ToSingle(key.GetValue("MarginBottom", m_fMarginBottom), CultureInfo.InvariantCulture);
				m_sPaperSource = (string)key.GetValue("PaperSource", m_sPaperSource);
				m_sPaperSize = (string)key.GetValue("PaperSize", m_sPaperSize);
			}
		}

		#region Properties
		/// <summary>Gets or sets whether pages print in landscape.</summary>
		public bool IsLandscape
		{
			get { return m_bIsLandscape; }
			set { m_bIsLandscape = value; }
		}

		/// <summary>Gets or sets the left margin.</summary>
		public float MarginLeft
		{
			get { return m_fMarginLeft; }
			set { m_fMarginLeft = value; }
		}

		/// <summary>Gets or sets the right margin.</summary>
		public float MarginRight
		{
			get { return m_fMarginRight; }
			set { m_fMarginRight = value; }
		}

		/// <summary>Gets or sets the top margin.</summary>
		public float MarginTop
		{
			get { return m_fMarginTop; }
			set { m_fMarginTop = value; }
		}

		/// <summary>Gets or sets the bottom margin.</summary>
		public float MarginBottom
		{
			get { return m_fMarginBottom; }
			set { m_fMarginBottom = value; }
		}

		/// <summary>Gets or sets the name of the paper source; null is kept as empty.</summary>
		public string PaperSource
		{
			get { return m_sPaperSource; }
			set { m_sPaperSource = value ?? ""; }
		}

		/// <summary>Gets or sets the name of the paper size; null is kept as empty.</summary>
		public string PaperSize
		{
			get { return m_sPaperSize; }
			set { m_sPaperSize = value ?? ""; }
		}
		#endregion

		/// <summary>
		/// Saves the profile's values under its key.
		/// </summary>
		public void Save()
		{
			using (RegistryKey key = SettingsStore.Open(m_Category, m_sKey, true))
			{
				key.SetValue("IsLandscape", m_bIsLandscape.ToString(CultureInfo.InvariantCulture));
				key.SetValue("MarginLeft", m_fMarginLeft.ToString(CultureInfo.InvariantCulture));
				key.SetValue("MarginRight", m_fMarginRight.ToString(CultureInfo.InvariantCulture));
				key.SetValue("MarginTop", m_fMarginTop.ToString(CultureInfo.InvariantCulture));
				key.SetValue("MarginBottom", m_fMarginBottom.ToString(CultureInfo.InvariantCulture));
				key.SetValue("PaperSource", m_sPaperSource);
				key.SetValue("PaperSize", m_sPaperSize);
			}
		}
	}
}
