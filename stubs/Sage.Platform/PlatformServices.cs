// Stand-in for Sage.PlatformServices' COM interop attributes, read by the maker's COM registration build step (not in the tree).
using System;

namespace Sage.PlatformServices
{
    public enum ComInteropServerBuild
    {
        Automatic,
        Manual
    }

    /// <summary>
    /// Marks a class served to COM clients, and how its registration is built.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ComInteropServerAttribute : Attribute
    {
        public ComInteropServerBuild BuildAction { get; set; }
    }

    /// <summary>
    /// How a class is exposed to COM: its ProgID and the interface COM clients use.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class CallableFromCOMAttribute : Attribute
    {
        public string ProgID { get; set; }

        public Type InterfaceType { get; set; }

        public bool ComVisible { get; set; }

        public bool DefaultInterface { get; set; }
    }
}
