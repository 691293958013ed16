// Stand-in for Interop.PEDataObj, the type-library import of the estimating engine's PEDataObj COM server (not served; the server itself is not here).
namespace Interop.PEDataObj
{
    using System.Runtime.InteropServices;

    /// <summary>The engine's top-level COM object. Only a real PEDataObj server can supply it (037 creates it, 006 opens estimates through it); the IID is this stand-in's own.</summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("ae793aa9-4030-4349-94d4-276034698cbb")]
    public interface PECOMServer
    {
        PEAccess NewAccess();
        IPEEstimates Estimates { get; }
    }
}
