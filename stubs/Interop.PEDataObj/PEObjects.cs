// Stand-in for Interop.PEDataObj: the estimate, database, iterator and takeoff interfaces that 006 (renlaVio.Bridge.DorriVia) calls. Declarations only: the objects come from the real COM server, which is not here. IIDs are this stand-in's own.
namespace Interop.PEDataObj
{
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("a9e470e7-2d89-4d83-9215-4ef172c55680")]
    public interface IPEList
    {
        IPEIterator NewIterator(int mode);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("b316f33e-e78c-4551-93f5-51f8e3821cde")]
    public interface IPEIterator
    {
        object Buffer { get; }
        eITERATOR_CONDITION EQ(object key);
        eITERATOR_CONDITION Current();
        eITERATOR_CONDITION First();
        eITERATOR_CONDITION Next();
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("10572388-4940-4119-b8f6-2a7a7fdc5556")]
    public interface IPEArray
    {
        int Count { get; }
        object this[int index] { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("15a190ed-afe5-4bb8-abe9-0845fa2094fa")]
    public interface IPEDatabase
    {
        IPEList DBAssemblies { get; }
        IPEList DBItems { get; }
        IPEList DBGroupPhases { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("abbe14f0-4146-48ac-9f90-0c570b8dcea4")]
    public interface IPEAssembly
    {
        string Code { get; set; }
        string Description { get; }
        string Notes { get; }
        object GroupAssembly { get; }
        IPEArray VariableDefinitions { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("31de2896-21df-4d7f-a960-9ca1338833cb")]
    public interface IPEGroupAssembly
    {
        string Code { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("e013e65b-20be-4ed0-841b-ec15fe612b53")]
    public interface IPEGroupPhase
    {
        string Code { get; set; }
        string Description { get; }
        IPEList Phases { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("727d42e6-517c-4dd0-96e6-9103c7f4e879")]
    public interface IPEPhase
    {
        string Code { get; }
        string Description { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("a9616566-f2c0-4ad8-8976-12818d66219e")]
    public interface IPEItem
    {
        string Code { get; set; }
        string PhaseCode { get; set; }
        string GroupPhaseCode { get; }
        string Description { get; }
        string TakeoffUnit { get; }
        IPEArray VariableDefinitions { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("4c6ad44c-560a-4951-b4fb-d3b22be66238")]
    public interface IPEVariableDefinition
    {
        string Name { get; }
        string VariableHelp { get; }
        string Unit { get; }
        object AssemblyOnly { get; }
        object DefaultValue { get; }
        object Min { get; }
        object Max { get; }
        bool IsYesNoType { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("4d53f6a6-31a9-4c94-8d6e-af406e6708a5")]
    public interface IPEVariableValue
    {
        int DisplayOrder { get; }
        IPEVariableDefinition VariableDefinition { get; }
        double Value { get; set; }
        bool IsAssignOK(object value, IPEVariableDefinition definition, out string error);
        bool AffectsDisplayOrder { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("e8faee5c-4d49-4cec-8154-b5e4e2162598")]
    public interface PEAssemblyTakeoff
    {
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("3448cda9-ab3f-418c-a844-54726f0de441")]
    public interface IPEAssemblyTakeoffEx
    {
        string Description { get; set; }
        string Notes { get; set; }
        double Quantity { get; set; }
        int PassCount { get; }
        IPEArray TakeoffItemArray { get; }
        void LoadVariablePassValues(int pass);
        void UndoPass();
        IPEArray VariableValues { get; }
        double TotalAmount { get; }
        double TotalAssemblyQuantity { get; }
        string AssemblyUnit { get; }
        void LoadAssemblyByRecNum(int recordNumber);
        void AddPass();
        void AddOneTime(string phase, string categories, string description, double quantity, string unit, string notes);
        int TakeoffEx();
        void Add(string phase, string item, double quantity, string notes);
        void LoadAssembly(string assemblyCode);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("996db462-d4f7-497e-9e4e-ad5c8c58dda4")]
    public interface PEItemTakeoff
    {
        IPEArray TakeoffItemArray { get; }
        IPEArray VariableValues { get; }
        void Add(string phase, string item, double quantity, string notes);
        void AddOneTime(string phase, string categories, string description, double quantity, string unit, string notes);
        void AddPass(double quantity);
        void Clear();
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("5c7c9a10-ee92-4e4b-9162-31a10ba2190f")]
    public interface IPEItemTakeoffEx
    {
        double Quantity { get; set; }
        bool QuantityAffectsDisplayOrder { get; }
        void AddPassEx();
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("13b89d19-ea51-48aa-a59b-74333c3c007e")]
    public interface IPRenlaVioItem
    {
        string PhaseCode { get; }
        string ItemCode { get; }
        string Description { get; set; }
        double TakeoffQuantity { get; set; }
        string TakeoffUnit { get; set; }
        string Location { get; set; }
        eLINE_TYPE LineType { get; }
        eCATEGORY_TYPE Category { get; }
        bool IsOneTime { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("8ae46e2c-3ebd-4ce9-9657-5d8437d47948")]
    public interface IPRenlaVioItemEx
    {
        int WbsCount { get; }
        string get_WbsName(int index);
        int get_WbsMaxLength(int index);
        string get_WbsValue(int index);
        void set_WbsValue(int index, string value);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("227ccfb7-4275-44f9-a58d-837f5c6bbb4d")]
    public interface IPEProject
    {
        string Name { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("75cbec50-4e8b-4b99-90d4-6c54a297c9f3")]
    public interface IPEEstInformation
    {
        IPEProject Project { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0bad6020-8d03-49f7-9d0d-f1ecfbde3b7d")]
    public interface IPEEstimate
    {
        string GUID { get; }
        string Path { get; }
        string DatabasePath { get; }
        IPEEstInformation EstInformation { get; }
        IPEDatabase Database { get; }
        pewin.IPRenlaVio Takeoff { get; }
        int WbsCount { get; }
        string get_WbsName(int index);
        int get_WbsMaxLength(int index);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("32168cb3-cb2c-4a05-a4c8-d1cca98a625b")]
    public interface IPEEstimates
    {
        IPEEstimate Connect(string fileName, PEAccess access);
        void Close(string fileName);
        void QuickCreate(string fileName, string password, string databasePath);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("6679d768-f452-4972-907d-23613385ecca")]
    public interface PEAccess
    {
        eOPEN_FLAGS OpenFlags { get; set; }
        string EstimatePassword { get; set; }
        void Add(eOPEN_EST_DB_FLAGS flag);
    }

    // 006 names the "found" status three ways, each time after EQ/Current or First/Next; all are one value.
    public enum eITERATOR_CONDITION
    {
        eIC_OK,
        CONDITION_MET = eIC_OK,
        ITERATOR_RESULT_OK = eIC_OK,
    }

    public enum eOPEN_FLAGS
    {
        eOF_DIRECT,
        eOPENEST_CLOSED,
    }

    public enum eOPEN_EST_DB_FLAGS
    {
        eOED_READ_ONLY,
        eOPENFILE_READ,
    }

    public enum eLINE_TYPE
    {
        LT_ITEM,
        LT_SPECIAL,
    }

    public enum eCATEGORY_TYPE
    {
        CatTypeNone,
        CatTypeMatCostOnly,
        CatTypeMatCostLabHrs,
        CatTypeMatCostAvgLabCost,
        CatTypeMatCostLabAvgCost,
        CatTypeMatLabAvgCost,
    }
}
