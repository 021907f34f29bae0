using System.Reflection;

// The toolbox's version in its own format (Vnn.nn.nnX), as Application.ProductVersion gives it: a saved CSV
// report's header, the version checks of a CSV import and the help file's version folder read it.
[assembly: AssemblyInformationalVersion("V04.06.05C")]
