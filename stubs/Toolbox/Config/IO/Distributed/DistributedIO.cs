// Stand-in for the toolbox's distributed I/O of a Mark VIe: the LAN modules and the hardware groups.
using System.Collections;
using System.Linq;
using QuataTro.Automation;

namespace QuataTro.Config.IO.Distributed
{
	/// <summary>The distributed I/O of a controller: its LAN modules and hardware groups are its children.</summary>
	public class DistributedIO : ConfigObject, IDistributedIO
	{
		public IList LanModules
		{
			get { return Children<LanModule>(); }
		}

		/// <summary>The full names of the I/O points begin with "DistributedIO.".</summary>
		protected override string ScopeName
		{
			get { return "DistributedIO"; }
		}

		/// <summary>
		/// The module types (the first four letters of the names) of the LAN modules of a redundancy (Both: of any),
		/// as the keys of a dictionary that is the key of the result, the redundancy its value.
		/// </summary>
		public IDictionary AvailableBaseLanModules(IoRedundancy redundancy)
		{
			Hashtable types = new Hashtable();
			foreach (LanModule module in Children<LanModule>().Where(module => redundancy == IoRedundancy.Both || module.IoRedundancy == redundancy))
				types[module.Name.Substring(0, 4)] = module.DisplayName;
			return new Hashtable { { types, redundancy } };
		}

		/// <summary>The object below the distributed I/O whose locator equals the given one from a level on.</summary>
		/// <param name="locator">The locator to find.</param>
		/// <param name="startLevel">The first level compared (the levels above name the system and device).</param>
		public ILocatable Find(Locator locator, int startLevel)
		{
			string wanted = locator.ToString(startLevel);
			return Descendants().FirstOrDefault(obj => obj.Location.ToString(startLevel) == wanted);
		}

		public IEnumerable HardwareGroups(HardwareGroupType type)
		{
			return Children<HardwareGroup>().Where(group => group.Type == type);
		}

		/// <summary>Moves a LAN module into a group.</summary>
		public void AddLanModuleToGroup(ILanModule lanModule, string groupName)
		{
			((LanModule)lanModule).GroupName = groupName;
		}
	}

	/// <summary>A group of hardware, e.g. a cabinet the LAN modules are mounted in.</summary>
	public class HardwareGroup : ConfigObject, IHardwareGroup
	{
		#region Private Fields
		private HardwareGroupType m_Type;
		#endregion

		public HardwareGroupType Type
		{
			get { return m_Type; }
		}
	}
}
