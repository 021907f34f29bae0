// Stand-in for the toolbox's property lock check.
using QuataTro.Automation;
using QuataTro.Config;

namespace QuataTro.Util
{
	/// <summary>Tells whether a property of an object may be changed (the device file may lock it).</summary>
	public static class PropertyModifiableInfo
	{
		/// <summary>Throws a GEException when the device locks the property of the object; null is never locked.</summary>
		/// <param name="property">The property name, e.g. "DeviceTag".</param>
		/// <param name="obj">The object that would change.</param>
		public static void CheckModify(string property, IModifiable obj)
		{
			ConfigObject configObject = obj as ConfigObject;
			if (configObject != null && configObject.IsLocked(property))
				throw new GEException(string.Format("{0} of {1} is locked and may not be changed.", property, configObject.FullName));
		}
	}
}
