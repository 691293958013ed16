// Stand-in for DevExpress v14.1: namespaces the Bridge's files import without using any of their types; each holds one internal marker so the using directive resolves.
namespace DevExpress.Xpf.Core.DragDrop { internal static class NamespaceMarker { } }
namespace DevExpress.Xpf.Core.ServerMode { internal static class NamespaceMarker { } }
namespace DevExpress.Xpf.Core.ConditionalFormatting { internal static class NamespaceMarker { } }
namespace DevExpress.Xpf.Grid.ThemeKeys { internal static class NamespaceMarker { } }
namespace DevExpress.XtraPrinting { internal static class NamespaceMarker { } }
namespace DevExpress.Xpf.Data { internal static class NamespaceMarker { } }
namespace DevExpress.Data.Filtering { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.DataAnnotations { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.POCO { internal static class NamespaceMarker { } }
