// Stand-in for ETkoInfc.ETkoObject, the takeoff program's COM object interface (its type library is not in the tree): the members 014 calls.
using System.Runtime.InteropServices;

namespace ETkoInfc
{
    /// <summary>
    /// Without the type library the real IID and vtable order are unknown, so the object is reached
    /// through IDispatch (IID_IDispatch), which every automation object answers: each call is bound
    /// by member name (GetIDsOfNames) and made by Invoke. The COM server does the work.
    /// </summary>
    [ComImport]
    [Guid("00020400-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ETkoObject
    {
        string GetVersion();
        string GuidProjGet();
        string GuidQtyGet();
        string DescProjGet();
        string DescGet();
        string TraceDescGet();
        string DwgDescGet();
        string BidCodeGet();
        string CreatedByGet();
        short IsValid(out string pbstrError);
        int CountGet();
        double LengthGet();
        double PerimeterGet();
        double AreaGet();
        string UomNameGet();
        string UomNameAreaGet();
        short ExtValCount();
        short ExtValTypeGet(short index);
        string ExtValNameGet(short index);
        string ExtValDescGet(short index);
        string ExtValUomGet(short index);
        double ExtValQtyGet(short index);
        string ExtValQtyTextGet(short index);
        short BrkdnValCount();
        string BrkdnValNameGet(short index);
        string BrkdnValValGet(short index);
        short DfltDimGet();
        double DfltQtyGet();
        void LoadFromStrm(ref string stream);
        short LoadFromGuid(ref string guid);
        void TkoEstAsnCntClear(ref string projectGuid);
        void TkoEstAsnCntSet(ref string guid, short count, short absolute);
        void ProjectRefresh(ref string projectGuid);
        void DrillDown(ref string guid);
        string ProjGuidDescGet();
        int UnusedTkoScan(ref string projectGuid, ref string excludeGuidCsv, ref string typeGuidCsv);
        void UnusedTkoLoad(short index);
        string ClipFormatNameGet();
        string ClipFormatMultiNameGet();
        short MultiDropScan(ref string stream);
        void MultiDropLoad(short index);
        short IsAssignmentExisting(ref string projectGuid);
        void SnapshotCreate(ref string projectGuid, ref string filePath, out string pbstrError);
        void ProjDirGet(out string pbstrFolder);
        short SnapshotRestore(ref string lpFilePath, ref string lpProjIdParent, out string lpMapping, out string pbstrResult);
        void ProjLoad(ref string projectGuid);
        void GrabQtyInit(int windowHandle, int objectId, ref string projectGuid);
        void DimensionSync(bool enable);
    }
}
