// Stand-in for the estimating program's pewin automation types (PE, the takeoff object IPRenlaVio) that 006 calls; kept in this assembly because IPEEstimate.Takeoff and IPRenlaVio name each other. GUIDs are this stand-in's own.
namespace pewin
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Interop.PEDataObj;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("59c38d8b-ddc4-42e7-a88b-8ab409c1b249")]
    public interface IPRenlaVio
    {
        string BuildingElementID { get; set; }
        string BuildingElementName { get; set; }
        string CADProjectID { get; set; }
        PEItemTakeoff ItemTakeoff { get; }
        PEAssemblyTakeoff AssemblyTakeoff { get; }
    }

    /// <summary>The estimating program's application object; `new PE()` asks COM for it, which fails where the program is not installed.</summary>
    [ComImport, Guid("86ec5908-bc29-4c48-8ac1-d34d45f00d80"), CoClass(typeof(PEClass))]
    public interface PE
    {
        void ShowApp();
        void OpenEstimateEX(string fileName, string password, int flags);
    }

    [ComImport, Guid("69ee866a-ab43-4086-aec9-29e4ec826624"), ClassInterface(ClassInterfaceType.None)]
    public class PEClass : PE
    {
        [MethodImpl(MethodImplOptions.InternalCall)] public virtual extern void ShowApp();
        [MethodImpl(MethodImplOptions.InternalCall)] public virtual extern void OpenEstimateEX(string fileName, string password, int flags);
    }
}
