// Stand-in for the toolbox's automation API (AutomationInterfaces): assembly attributes.
using System.Reflection;
using System.Runtime.CompilerServices;

// The auto-reconfiguration reports read the toolbox version from this attribute of ISystem's assembly (QuataTro.Util.Version: Vnn.nn.nnX).
[assembly: AssemblyInformationalVersion("V04.06.05C")]
// A ReportQuery column "IEnumeration.Name" is looked up in this assembly.
[assembly: TypeForwardedTo(typeof(QuataTro.Automation.IEnumeration))]
