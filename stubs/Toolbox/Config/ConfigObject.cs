// Stand-in for the toolbox's configuration object model: the base of every object of a device file.
using System;
using System.Collections.Generic;
using System.Linq;
using QuataTro.Automation;

namespace QuataTro.Config
{
	/// <summary>
	/// An object of the configuration tree: it has a name, a parent and children, and computes its full name
	/// and its locator from its place in the tree. DeviceLoader fills the m_ fields from the device file.
	/// </summary>
	public abstract class ConfigObject : ILocatable, IModifiable
	{
		#region Private Fields
		private string m_Name;
		private string[] m_LockedProperties = new string[0];
		private ConfigObject m_Parent;
		private readonly List<ConfigObject> m_Children = new List<ConfigObject>();
		#endregion

		#region Properties
		public string Name
		{
			get { return m_Name; }
		}

		/// <summary>The full name: the name inside the scope of the parent ("Program.Block.Pin").</summary>
		public virtual string FullName
		{
			get
			{
				string scope = m_Parent == null ? string.Empty : m_Parent.ScopeName;
				if (scope.Length == 0)
					return m_Name;
				return string.IsNullOrEmpty(m_Name) ? scope : scope + "." + m_Name;
			}
		}

		/// <summary>The locator: the "Type:Name" levels of the named objects from the system down to this one.</summary>
		public Locator Location
		{
			get { return new Locator(LocationPath); }
		}

		/// <summary>The parent in the tree (null for the root).</summary>
		internal ConfigObject Parent
		{
			get { return m_Parent; }
		}

		/// <summary>The prefix this object gives the full names of its children.</summary>
		protected virtual string ScopeName
		{
			get { return FullName ?? string.Empty; }
		}

		/// <summary>The type name of this object's level in a locator.</summary>
		protected virtual string LocatorType
		{
			get { return GetType().Name; }
		}

		/// <summary>The locator as a string; an object without a name adds no level.</summary>
		private string LocationPath
		{
			get
			{
				string parentPath = m_Parent == null ? null : m_Parent.LocationPath;
				if (string.IsNullOrEmpty(m_Name))
					return parentPath;
				string level = LocatorType + ":" + m_Name;
				return parentPath == null ? level : parentPath + "|" + level;
			}
		}
		#endregion

		#region Tree
		/// <summary>Adds a child and makes this object its parent.</summary>
		internal void Add(ConfigObject child)
		{
			child.m_Parent = this;
			m_Children.Add(child);
		}

		/// <summary>The children of a type, in file order.</summary>
		protected T[] Children<T>()
		{
			return m_Children.OfType<T>().ToArray();
		}

		/// <summary>The first child of a type, or null.</summary>
		protected T Child<T>() where T : class
		{
			return m_Children.OfType<T>().FirstOrDefault();
		}

		/// <summary>The nearest ancestor of a type, or null.</summary>
		internal T Ancestor<T>() where T : class
		{
			for (ConfigObject obj = m_Parent; obj != null; obj = obj.m_Parent)
			{
				if (obj is T)
					return obj as T;
			}
			return null;
		}

		/// <summary>Every object below this one, parents before their children.</summary>
		internal IEnumerable<ConfigObject> Descendants()
		{
			foreach (ConfigObject child in m_Children)
			{
				yield return child;
				foreach (ConfigObject grandChild in child.Descendants())
					yield return grandChild;
			}
		}

		/// <summary>Resolves the references by name once the whole device is loaded.</summary>
		internal virtual void Resolve()
		{
		}
		#endregion

		/// <summary>True when the device file locks this property of this object against change.</summary>
		internal bool IsLocked(string property)
		{
			return Array.IndexOf(m_LockedProperties, property) >= 0;
		}

		public override string ToString()
		{
			return FullName;
		}
	}
}
