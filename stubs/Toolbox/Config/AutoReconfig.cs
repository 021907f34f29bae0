// Stand-in for the toolbox's auto-reconfiguration data of a device: the manifests of the tool and of the R, S and T
// controllers, and the files of the auto-configuration download.
using System.Linq;
using QuataTro.Automation;

namespace QuataTro.Config
{
	/// <summary>
	/// An auto-reconfiguration manifest: the tool's (Side "Tool", with the device revision it was built from) or a
	/// controller's (Side "R", "S" or "T"). Its items are its children.
	/// </summary>
	public class AutoReconfigManifest : ConfigObject
	{
		#region Private Fields
		private string m_Side;
		private int m_MajorRevision;
		private int m_MinorRevision;
		#endregion

		#region Properties
		/// <summary>The device revision the manifest was built from.</summary>
		internal int MajorRevision
		{
			get { return m_MajorRevision; }
		}

		internal int MinorRevision
		{
			get { return m_MinorRevision; }
		}

		internal ManifestItem[] Items
		{
			get { return Children<ManifestItem>(); }
		}
		#endregion

		/// <summary>The manifest of one side held by a device, or null.</summary>
		/// <param name="device">The device.</param>
		/// <param name="side">"Tool", "R", "S" or "T".</param>
		internal static AutoReconfigManifest Find(IControllerDevice device, string side)
		{
			return ((ConfigObject)device).Descendants().OfType<AutoReconfigManifest>().FirstOrDefault(manifest => manifest.m_Side == side);
		}
	}

	/// <summary>An item of a manifest: a value, or a group of items (its children).</summary>
	public class ManifestItem : ConfigObject
	{
		#region Private Fields
		private string m_Value;
		#endregion

		internal string Value
		{
			get { return m_Value ?? string.Empty; }
		}

		internal ManifestItem[] Items
		{
			get { return Children<ManifestItem>(); }
		}
	}

	/// <summary>
	/// A file of the auto-configuration download: the item it configures (an I/O pack, the controller), what it
	/// holds (Name), its file name and its size in bytes.
	/// </summary>
	public class AutoConfigFile : ConfigObject
	{
		#region Private Fields
		private string m_Item;
		private string m_FileName;
		private int m_Size;
		#endregion

		internal string Item
		{
			get { return m_Item; }
		}

		internal string FileName
		{
			get { return m_FileName; }
		}

		internal int Size
		{
			get { return m_Size; }
		}
	}
}
