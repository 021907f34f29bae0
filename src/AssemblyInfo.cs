using System.Reflection;

// The product version (Application.ProductVersion) is the version a saved CSV report carries, in the report
// versions' form Vnn.nn.nnX; the import reads the newer columns only from reports of V03.01.00A or later.
[assembly: AssemblyInformationalVersion("V03.01.00A")]
