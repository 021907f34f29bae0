// Stand-in placeholder for the toolbox's QuataTro.ComponentUI namespace: DeviceDiagnosticMsgDefs has a using of it and uses none of its types.
namespace QuataTro.ComponentUI
{
	/// <summary>Makes the namespace exist for the using directive.</summary>
	internal static class NamespacePlaceholder
	{
	}
}
