// Namespaces the callers import (using directives) but from which they call no type. A namespace
// only exists with a type in it, so each holds this one internal marker.
namespace CommonCustomControlLib.CustomControls.EventControl.ListView { internal static class NamespaceMarker { } }
namespace CommonCustomControlLib.PrintManager { internal static class NamespaceMarker { } }
namespace CommonCustomControlLib.CustomDrawing.Colorable3DPie { internal static class NamespaceMarker { } }
namespace CommonCustomControlLib.UserControls { internal static class NamespaceMarker { } }
namespace CommonCustomControlLib.InputText { internal static class NamespaceMarker { } }
namespace CommonCustomControlLib.Tree { internal static class NamespaceMarker { } }
namespace CommonCustomControl { internal static class NamespaceMarker { } }
namespace CommonCustomControl.LedControl { internal static class NamespaceMarker { } }
namespace CommonCustomControlLib.UCPager { internal static class NamespaceMarker { } }
namespace CommonCustomControlLib.Controls { internal static class NamespaceMarker { } }
