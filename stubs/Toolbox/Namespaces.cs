// Stand-in for namespaces that the report code only names in a using directive: one internal placeholder type
// each, so that the namespace exists in the assembly.
namespace QuataTro.ComponentUI { internal class NamespacePlaceholder { } }
namespace QuataTro.DataDefinition { internal class NamespacePlaceholder { } }
namespace GlacialComponents.Controls.GlacialTreeList.GTLFileTreeView { internal class NamespacePlaceholder { } }
