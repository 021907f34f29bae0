// Stand-in for the toolbox's interface of a device's diagnostic message definitions (QuataTro.Interfaces).
namespace QuataTro.Interfaces
{
	/// <summary>The diagnostic message definitions of a device, written to a file through XmlDocWriterEx.</summary>
	public interface IDiagnosticMsgDefs
	{
	}
}
