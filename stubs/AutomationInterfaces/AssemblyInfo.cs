// Stand-in for the toolbox's automation API (AutomationInterfaces): assembly attributes.
using System.Reflection;
using System.Runtime.CompilerServices;

// The auto-reconfiguration reports read the toolbox version from this attribute of ISystem's assembly (QuataTro.Util.Version: Vmm.nn.rr).
[assembly: AssemblyInformationalVersion("V01.00.00")]
// A ReportQuery column "IEnumeration.Name" is looked up in this assembly.
[assembly: TypeForwardedTo(typeof(QuataTro.Automation.IEnumeration))]
