using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Win32;
using QuataTro.Util.Printing;

namespace QuataTro.Util
{
	/// <summary>
	/// Settings of the current user, kept in the registry under HKCU\Software\QuataTro\ToolboxST\&lt;subKey&gt;
	/// (a derived class may ask for the machine's hive, HKLM, instead).
	/// A derived class keeps its values in its own fields: Load and Save store each field as a registry value
	/// named as the field, written as invariant text.
	/// </summary>
	public class CurrentUserSettings
	{
		#region Private Fields
		private const string ProductKey = "Software\\QuataTro\\ToolboxST\\";
		private readonly RegistryKey m_Root;
		private readonly string m_KeyPath;
		#endregion

		/// <summary>
		/// Initializes the settings kept under a sub-key of the product's key.
		/// </summary>
		/// <param name="subKey">The sub-key, levels separated by '\'.</param>
		public CurrentUserSettings(string subKey) : this(SettingsCategory.CurrentUser, subKey)
		{
		}

		/// <summary>
		/// Initializes settings kept under a sub-key of the product's key in the user's or the machine's hive.
		/// </summary>
		/// <param name="category">Whose settings: the user's (HKCU) or the machine's (HKLM).</param>
		/// <param name="subKey">The sub-key, levels separated by '\'.</param>
		protected CurrentUserSettings(SettingsCategory category, string subKey)
		{
			m_Root = category == SettingsCategory.LocalMachine ? Registry.LocalMachine : Registry.CurrentUser;
			m_KeyPath = ProductKey + subKey;
		}

		#region Load and Save
		/// <summary>
		/// Reads the fields from the registry; a field with no stored value keeps its value.
		/// </summary>
		/// <param name="includePrivateFields">true to read the non-public fields as well as the public ones.</param>
		public void Load(bool includePrivateFields)
		{
			using (RegistryKey key = m_Root.OpenSubKey(m_KeyPath))
			{
				if (key == null)
					return;
				foreach (FieldInfo field in Fields(includePrivateFields))
				{
					string value = key.GetValue(field.Name) as string;
					if (value != null)
						field.SetValue(this, TypeDescriptor.GetConverter(field.FieldType).ConvertFromInvariantString(value));
				}
			}
		}

		/// <summary>
		/// Writes the fields to the registry.
		/// </summary>
		/// <param name="includePrivateFields">true to write the non-public fields as well as the public ones.</param>
		public void Save(bool includePrivateFields)
		{
			using (RegistryKey key = m_Root.CreateSubKey(m_KeyPath))
			{
				foreach (FieldInfo field in Fields(includePrivateFields))
					key.SetValue(field.Name, TypeDescriptor.GetConverter(field.FieldType).ConvertToInvariantString(field.GetValue(this)));
			}
		}

		/// <summary>
		/// The instance fields declared by the derived classes, from the most derived up.
		/// </summary>
		private IEnumerable<FieldInfo> Fields(bool includePrivateFields)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
			if (includePrivateFields)
				flags |= BindingFlags.NonPublic;
			for (Type type = GetType(); type != typeof(CurrentUserSettings); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(flags))
					yield return field;
			}
		}
		#endregion
	}
}
