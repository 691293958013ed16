/*
 * Static helpers for unmanaged callers in Module1. They fall into a few groups: pointer forwarders
 * that return their argument, handle initializers, copies and swaps that move a single 64-bit
 * address, overflow-checked size scaling with array allocation, and bridges to
 * AddressBookTaskDialog. The bridges turn native strings, data source records and window handles
 * into managed values. No static fields are declared, so each helper acts through its pointer
 * arguments or the call it forwards to. Handles are treated as an 8-byte slot holding an address,
 * so initializers, copies, swaps and comparisons read or write that first long. Allocators choose
 * between arju and @new by byte count; DeallocateBfmArray, DeallocateBfoArray and
 * ReleaseBeyStorage free memory through delete.
 */
using System;
using System.Runtime.InteropServices;
using NativeInterop;
using DorriVia;
using DorriVia.Messaging;

internal partial class Module1
{
    /// <summary>
    /// Identity forwarders: each one returns the pointer it receives, unchanged. A caller gets the
    /// same typed address back without any conversion or copy of the pointed-to data.
    /// </summary>
    internal static unsafe CDefaultSpreadsheetLayoutValues** ReturnDefaultSpreadsheetLayoutValuesPtr(CDefaultSpreadsheetLayoutValues** _Arg) => _Arg;
    internal static unsafe CFormulaTableValues** ReturnFormulaTableValuesPtr(CFormulaTableValues** _Arg) => _Arg;
    internal static unsafe CFormulaValues** ReturnFormulaValuesPtr(CFormulaValues** _Arg) => _Arg;
    internal static unsafe CGeneralSettingsValues** ReturnGeneralSettingsValuesPtr(CGeneralSettingsValues** _Arg) => _Arg;
    internal static unsafe CImageDataValues** ReturnImageDataValuesPtr(CImageDataValues** _Arg) => _Arg;
    internal static unsafe CItemAttachmentValues** ReturnItemAttachmentValuesPtr(CItemAttachmentValues** _Arg) => _Arg;
    internal static unsafe CItemCellFormatValues** ReturnItemCellFormatValuesPtr(CItemCellFormatValues** _Arg) => _Arg;
    internal static unsafe CItemTableDetailValues** ReturnItemTableDetailValuesPtr(CItemTableDetailValues** _Arg) => _Arg;
    internal static unsafe CLocationValues** ReturnLocationValuesPtr(CLocationValues** _Arg) => _Arg;
    internal static unsafe CMaterialClassValues** ReturnMaterialClassValuesPtr(CMaterialClassValues** _Arg) => _Arg;
    internal static unsafe CModelAttachmentValues** ReturnModelAttachmentValuesPtr(CModelAttachmentValues** _Arg) => _Arg;
    internal static unsafe CModelFieldValues** ReturnModelFieldValuesPtr(CModelFieldValues** _Arg) => _Arg;
    internal static unsafe CModelFieldValueValues** ReturnModelFieldValueValuesPtr(CModelFieldValueValues** _Arg) => _Arg;
    internal static unsafe CModelFormulaValues** ReturnModelFormulaValuesPtr(CModelFormulaValues** _Arg) => _Arg;
    internal static unsafe CModelListItemValues** ReturnModelListItemValuesPtr(CModelListItemValues** _Arg) => _Arg;
    internal static unsafe CModelVariableValues** ReturnModelVariableValuesPtr(CModelVariableValues** _Arg) => _Arg;
    internal static unsafe CModelVariableValueValues** ReturnModelVariableValueValuesPtr(CModelVariableValueValues** _Arg) => _Arg;
    internal static unsafe CMultiCurrencyConversionValues** ReturnMultiCurrencyConversionValuesPtr(CMultiCurrencyConversionValues** _Arg) => _Arg;
    internal static unsafe CNamedNoteValues** ReturnNamedNoteValuesPtr(CNamedNoteValues** _Arg) => _Arg;
    internal static unsafe COverlineValues** ReturnOverlineValuesPtr(COverlineValues** _Arg) => _Arg;
    internal static unsafe CPhaseValues** ReturnPhaseValuesPtr(CPhaseValues** _Arg) => _Arg;
    internal static unsafe CProjectInfoValues** ReturnProjectInfoValuesPtr(CProjectInfoValues** _Arg) => _Arg;
    internal static unsafe CRateTableColumnHeadingValues** ReturnRateTableColumnHeadingValuesPtr(CRateTableColumnHeadingValues** _Arg) => _Arg;
    internal static unsafe CRateTableDetailValues** ReturnRateTableDetailValuesPtr(CRateTableDetailValues** _Arg) => _Arg;
    internal static unsafe CReportLayoutDetailValues** ReturnReportLayoutDetailValuesPtr(CReportLayoutDetailValues** _Arg) => _Arg;
    internal static unsafe CSelfPerformValues** ReturnSelfPerformValuesPtr(CSelfPerformValues** _Arg) => _Arg;
    internal static unsafe CSpreadsheetFilterValues** ReturnSpreadsheetFilterValuesPtr(CSpreadsheetFilterValues** _Arg) => _Arg;
    internal static unsafe CSpreadsheetItemOrderValues** ReturnSpreadsheetItemOrderValuesPtr(CSpreadsheetItemOrderValues** _Arg) => _Arg;
    internal static unsafe CSpreadsheetLayoutDetailValues** ReturnSpreadsheetLayoutDetailValuesPtr(CSpreadsheetLayoutDetailValues** _Arg) => _Arg;
    internal static unsafe CStandardDBItemValues** ReturnStandardDBItemValuesPtr(CStandardDBItemValues** _Arg) => _Arg;
    internal static unsafe CStandardDBItemSequenceValues** ReturnStandardDBItemSequenceValuesPtr(CStandardDBItemSequenceValues** _Arg) => _Arg;
    internal static unsafe CTakeoffAuditDimensionValues** ReturnTakeoffAuditDimensionValuesPtr(CTakeoffAuditDimensionValues** _Arg) => _Arg;
    internal static unsafe CTakeoffAuditItemValues** ReturnTakeoffAuditItemValuesPtr(CTakeoffAuditItemValues** _Arg) => _Arg;
    internal static unsafe CTotalsPageTemplateDetailValues** ReturnTotalsPageTemplateDetailValuesPtr(CTotalsPageTemplateDetailValues** _Arg) => _Arg;
    internal static unsafe CTotalsValues** ReturnTotalsValuesPtr(CTotalsValues** _Arg) => _Arg;
    internal static unsafe CTotalsViewValues** ReturnTotalsViewValuesPtr(CTotalsViewValues** _Arg) => _Arg;
    internal static unsafe CUnitConversionValues** ReturnUnitConversionValuesPtr(CUnitConversionValues** _Arg) => _Arg;
    internal static unsafe CUnitValues** ReturnUnitValuesPtr(CUnitValues** _Arg) => _Arg;
    internal static unsafe CUserFieldNamesValues** ReturnUserFieldNamesValuesPtr(CUserFieldNamesValues** _Arg) => _Arg;
    internal static unsafe CVariableValues** ReturnVariableValuesPtr(CVariableValues** _Arg) => _Arg;
    internal static unsafe CWbsDefinitionValues** ReturnWbsDefinitionValuesPtr(CWbsDefinitionValues** _Arg) => _Arg;
    internal static unsafe CWbsValueValues** ReturnWbsValueValuesPtr(CWbsValueValues** _Arg) => _Arg;
    internal static unsafe CXmlStorageValues** ReturnXmlStorageValuesPtr(CXmlStorageValues** _Arg) => _Arg;
    internal static unsafe CPersonInfo** ReturnPersonInfoPtr(CPersonInfo** _Arg) => _Arg;
    internal static unsafe CCompanyInfo** ReturnCompanyInfoPtr(CCompanyInfo** _Arg) => _Arg;

    /// <summary>
    /// Turns an element count into a byte count at 16 bytes per element; for example, a count of
    /// 1000 gives 16000.
    /// </summary>
    internal static ulong ScaleByteCountBy16(ulong _Count)
    {
        // 1152921504606846975 is 2^60 - 1. Sixteen times it is 2^64 - 16, the largest multiple of
        // 16 a ulong holds, so larger counts are sent to atcj before the multiply.
        if (1152921504606846975uL < _Count) atcj();
        return 16uL * _Count;
    }

    /// <summary>
    /// Passes the count through as given, in contrast to ScaleByteCountBy16, which multiplies it.
    /// </summary>
    internal static ulong ReturnCount(ulong _Count) => _Count;

    /// <summary>
    /// Reinterprets the bcz pointer as BaseAzn and hands it to arvv; the address stays the same and
    /// only the static type changes.
    /// </summary>
    internal static unsafe void ConvertToBaseAzn(bcz* vector) => arvv((BaseAzn*)vector);

    internal static unsafe int* ReturnIntPtr(int* _Val) => _Val;

    /// <summary>
    /// Same pattern as ConvertToBaseAzn, for bdb, BaseAzo and arvy.
    /// </summary>
    internal static unsafe void ConvertToBaseAzo(bdb* vector) => arvy((BaseAzo*)vector);

    internal static unsafe long* ReturnLongPtr(long* _Val) => _Val;

    /// <summary>
    /// Writes the address of _Where into the first 8 bytes of result and returns result, so the
    /// handle then holds that node address. The stored value comes from _Where alone.
    /// </summary>
    internal static unsafe BddHandle* InitializeBddFromApq(XmHandle* list, BddHandle* result, ApqHandle* _Where)
    {
        *((long*)result) = (long)_Where;
        return result;
    }

    /// <summary>
    /// Same as InitializeBddFromApq, for the Yw list, the Bde handle and the Aps node.
    /// </summary>
    internal static unsafe BdeHandle* InitializeBdeFromAps(YwHandle* list, BdeHandle* result, ApsHandle* _Where)
    {
        *((long*)result) = (long)_Where;
        return result;
    }

    /// <summary>
    /// Points self at node by storing the node address as a long in self's first slot; owner does
    /// not affect the stored value. AssignApsToBde, AssignApqToBdf and AssignApsToBdg below follow
    /// the same pattern for their handle types.
    /// </summary>
    internal static unsafe BddHandle* AssignApqToBdd(BddHandle* self, ApqHandle* node, AprHandle* owner)
    {
        *((long*)self) = (long)node;
        return self;
    }

    internal static unsafe BdeHandle* AssignApsToBde(BdeHandle* self, ApsHandle* node, AptHandle* owner)
    {
        *((long*)self) = (long)node;
        return self;
    }

    internal static unsafe BdfHandle* AssignApqToBdf(BdfHandle* self, ApqHandle* node, AprHandle* owner)
    {
        *((long*)self) = (long)node;
        return self;
    }

    internal static unsafe BdgHandle* AssignApsToBdg(BdgHandle* self, ApsHandle* node, AptHandle* owner)
    {
        *((long*)self) = (long)node;
        return self;
    }

    /// <summary>
    /// Returns a fixed bound for any list. 768614336404564650 is the largest count whose product
    /// with 24 fits in a ulong (24 times it is 2^64 - 16). AllocateBfoArray and GetBeyMaxSize use
    /// the same limit.
    /// </summary>
    internal static unsafe ulong GetXmMaxSize(XmHandle* list) => 768614336404564650uL;

    internal static unsafe ulong GetYwMaxSize(YwHandle* list) => 768614336404564650uL;

    internal static unsafe ulong GetAetMaxSize(AetHandle* list) => 768614336404564650uL;

    internal static unsafe ulong GetAivMaxSize(AivHandle* list) => 768614336404564650uL;

    /// <summary>
    /// The result is the iterator pointer as passed; ReturnApeFromAiv below behaves the same way.
    /// </summary>
    internal static unsafe AmuHandle* ReturnAmuFromAet(AmuHandle* iterator, AetHandle* list) => iterator;

    internal static unsafe ApeHandle* ReturnApeFromAiv(ApeHandle* iterator, AivHandle* list) => iterator;

    internal static unsafe CAddressBookDBInfo** ReturnAddressBookDBInfoPtr(CAddressBookDBInfo** _Arg) => _Arg;

    internal static unsafe VfHandle* ReturnVfPtr(VfHandle* _Val) => _Val;

    internal static unsafe WideBlock23* ReturnVgPtr(WideBlock23* _Val) => _Val;

    /// <summary>
    /// Each WideBlock forwarder in this run returns its argument unchanged. The letters in the
    /// method names and the WideBlock numbers do not run in the same order, so match a forwarder by
    /// its signature rather than by its position.
    /// </summary>
    internal static unsafe WideBlock56* ReturnAjvPtr(WideBlock56* _Arg) => _Arg;

    internal static unsafe WideBlock55* ReturnAjxPtr(WideBlock55* _Arg) => _Arg;

    internal static unsafe WideBlock54* ReturnAjzPtr(WideBlock54* _Arg) => _Arg;

    internal static unsafe WideBlock53* ReturnAkbPtr(WideBlock53* _Arg) => _Arg;

    internal static unsafe WideBlock52* ReturnAkdPtr(WideBlock52* _Arg) => _Arg;

    internal static unsafe WideBlock51* ReturnAkfPtr(WideBlock51* _Arg) => _Arg;

    internal static unsafe WideBlock50* ReturnAkhPtr(WideBlock50* _Arg) => _Arg;

    internal static unsafe WideBlock49* ReturnRlPtr(WideBlock49* _Arg) => _Arg;

    internal static unsafe WideBlock48* ReturnAkkPtr(WideBlock48* _Arg) => _Arg;

    internal static unsafe WideBlock47* ReturnAkmPtr(WideBlock47* _Arg) => _Arg;

    internal static unsafe WideBlock46* ReturnQnPtr(WideBlock46* _Arg) => _Arg;

    internal static unsafe WideBlock45* ReturnAkpPtr(WideBlock45* _Arg) => _Arg;

    internal static unsafe WideBlock44* ReturnPuPtr(WideBlock44* _Arg) => _Arg;

    internal static unsafe WideBlock43* ReturnAksPtr(WideBlock43* _Arg) => _Arg;

    internal static unsafe WideBlock42* ReturnAkuPtr(WideBlock42* _Arg) => _Arg;

    internal static unsafe WideBlock41* ReturnRjPtr(WideBlock41* _Arg) => _Arg;

    internal static unsafe WideBlock40* ReturnPyPtr(WideBlock40* _Arg) => _Arg;

    internal static unsafe WideBlock39* ReturnPoPtr(WideBlock39* _Arg) => _Arg;

    internal static unsafe WideBlock37* ReturnAkzPtr(WideBlock37* _Arg) => _Arg;

    internal static unsafe WideBlock38* ReturnAlbPtr(WideBlock38* _Arg) => _Arg;

    internal static unsafe WideBlock36* ReturnQpPtr(WideBlock36* _Arg) => _Arg;

    internal static unsafe WideBlock34* ReturnAlePtr(WideBlock34* _Arg) => _Arg;

    internal static unsafe WideBlock35* ReturnQkPtr(WideBlock35* _Arg) => _Arg;

    internal static unsafe WideBlock33* ReturnAlhPtr(WideBlock33* _Arg) => _Arg;

    internal static unsafe WideBlock32* ReturnAljPtr(WideBlock32* _Arg) => _Arg;

    internal static unsafe WideBlock31* ReturnAllPtr(WideBlock31* _Arg) => _Arg;

    internal static unsafe WideBlock29* ReturnAlnPtr(WideBlock29* _Arg) => _Arg;

    internal static unsafe WideBlock30* ReturnRhPtr(WideBlock30* _Arg) => _Arg;

    internal static unsafe WideBlock28* ReturnQePtr(WideBlock28* _Arg) => _Arg;

    internal static unsafe WideBlock27* ReturnAlrPtr(WideBlock27* _Arg) => _Arg;

    internal static unsafe WideBlock26* ReturnAltPtr(WideBlock26* _Arg) => _Arg;

    internal static unsafe WideBlock25* ReturnAlvPtr(WideBlock25* _Arg) => _Arg;

    internal static unsafe WideBlock24* ReturnAlxPtr(WideBlock24* _Arg) => _Arg;

    internal static unsafe WideBlock22* ReturnAlzPtr(WideBlock22* _Arg) => _Arg;

    internal static unsafe WideBlock21* ReturnAmbPtr(WideBlock21* _Arg) => _Arg;

    internal static unsafe WideBlock20* ReturnAmdPtr(WideBlock20* _Arg) => _Arg;

    internal static unsafe WideBlock18* ReturnAmfPtr(WideBlock18* _Arg) => _Arg;

    internal static unsafe WideBlock19* ReturnAmhPtr(WideBlock19* _Arg) => _Arg;

    internal static unsafe WideBlock17* ReturnRdPtr(WideBlock17* _Arg) => _Arg;

    internal static unsafe WideBlock16* ReturnQvPtr(WideBlock16* _Arg) => _Arg;

    internal static unsafe WideBlock15* ReturnQzPtr(WideBlock15* _Arg) => _Arg;

    internal static unsafe WideBlock14* ReturnAmmPtr(WideBlock14* _Arg) => _Arg;

    internal static unsafe WideBlock13* ReturnQxPtr(WideBlock13* _Arg) => _Arg;

    internal static unsafe WideBlock12* ReturnRbPtr(WideBlock12* _Arg) => _Arg;

    internal static unsafe WideBlock11* ReturnAmqPtr(WideBlock11* _Arg) => _Arg;

    internal static unsafe WideBlock09* ReturnAmsPtr(WideBlock09* _Arg) => _Arg;

    /// <summary>
    /// A second long* forwarder alongside ReturnLongPtr; both return the pointer as given.
    /// </summary>
    internal static unsafe long* ReturnLongArgPtr(long* _Arg) => _Arg;

    internal static unsafe WideBlock10* ReturnAmzPtr(WideBlock10* _Arg) => _Arg;

    internal static unsafe WideBlock08* ReturnAnbPtr(WideBlock08* _Arg) => _Arg;

    internal static unsafe WideBlock07* ReturnAnePtr(WideBlock07* _Arg) => _Arg;

    internal static unsafe WideBlock06* ReturnAngPtr(WideBlock06* _Arg) => _Arg;

    internal static unsafe WideBlock04* ReturnQtPtr(WideBlock04* _Arg) => _Arg;

    internal static unsafe WideBlock03* ReturnAnjPtr(WideBlock03* _Arg) => _Arg;

    internal static unsafe WideBlock02* ReturnAnlPtr(WideBlock02* _Arg) => _Arg;

    internal static unsafe WideBlock01* ReturnAnnPtr(WideBlock01* _Arg) => _Arg;

    internal static unsafe AnpHandle* ReturnAnpPtr(AnpHandle* _Arg) => _Arg;

    internal static unsafe AnrHandle* ReturnAnrPtr(AnrHandle* _Arg) => _Arg;

    internal static unsafe AntHandle* ReturnAntPtr(AntHandle* _Arg) => _Arg;

    internal static unsafe AnvHandle* ReturnAnvPtr(AnvHandle* _Arg) => _Arg;

    internal static unsafe PointerSlot002* ReturnQaPtr(PointerSlot002* _Arg) => _Arg;

    internal static unsafe AnyHandle* ReturnAnyPtr(AnyHandle* _Arg) => _Arg;

    internal static unsafe PkHandle* ReturnPkPtr(PkHandle* _Arg) => _Arg;

    internal static unsafe PointerSlot120* ReturnQgPtr(PointerSlot120* _Arg) => _Arg;

    internal static unsafe PointerSlot122* ReturnQiPtr(PointerSlot122* _Arg) => _Arg;

    internal static unsafe AodHandle* ReturnAodPtr(AodHandle* _Arg) => _Arg;

    internal static unsafe AofHandle* ReturnAofPtr(AofHandle* _Arg) => _Arg;

    internal static unsafe AohHandle* ReturnAohPtr(AohHandle* _Arg) => _Arg;

    internal static unsafe AojHandle* ReturnAojPtr(AojHandle* _Arg) => _Arg;

    internal static unsafe PointerSlot132* ReturnQcPtr(PointerSlot132* _Arg) => _Arg;

    internal static unsafe AomHandle* ReturnAomPtr(AomHandle* _Arg) => _Arg;

    internal static unsafe AooHandle* ReturnAooPtr(AooHandle* _Arg) => _Arg;

    internal static unsafe AoqHandle* ReturnAoqPtr(AoqHandle* _Arg) => _Arg;

    internal static unsafe PointerSlot140* ReturnPwPtr(PointerSlot140* _Arg) => _Arg;

    internal static unsafe PointerSlot142* ReturnPsPtr(PointerSlot142* _Arg) => _Arg;

    internal static unsafe PointerSlot144* ReturnRoPtr(PointerSlot144* _Arg) => _Arg;

    internal static unsafe AovHandle* ReturnAovPtr(AovHandle* _Arg) => _Arg;

    internal static unsafe PointerSlot148* ReturnPqPtr(PointerSlot148* _Arg) => _Arg;

    internal static unsafe PointerSlot150* ReturnRfPtr(PointerSlot150* _Arg) => _Arg;

    internal static unsafe AozHandle* ReturnAozPtr(AozHandle* _Arg) => _Arg;

    internal static unsafe PmHandle* ReturnPmPtr(PmHandle* _Arg) => _Arg;

    internal static unsafe ApcHandle* ReturnApcPtr(ApcHandle* _Arg) => _Arg;

    /// <summary>
    /// A second int* forwarder alongside ReturnIntPtr, with the same identity behavior.
    /// </summary>
    internal static unsafe int* ReturnIntArgPtr(int* _Arg) => _Arg;

    internal static unsafe ApjHandle* ReturnApjPtr(ApjHandle* _Arg) => _Arg;

    internal static unsafe byte* ReturnBytePtr(byte* _Arg) => _Arg;

    /// <summary>
    /// Copies exactly one byte from source to _Ptr; the allocator pointer takes no part in the
    /// copy.
    /// </summary>
    internal static unsafe void CopyByteThroughPtr(AjcHandle* allocator, byte* _Ptr, byte* source) => *_Ptr = *source;

    internal static unsafe ATL.AtlStringBuffer* ReturnAtlOzPtr(ATL.AtlStringBuffer* _Arg) => _Arg;

    /// <summary>
    /// Unlike CopyByteThroughPtr, the string buffer is not copied byte by byte; the copy from
    /// source into _Ptr is delegated to bmgu.
    /// </summary>
    internal static unsafe void CopyAtlOzThroughPtr(AjfHandle* allocator, ATL.AtlStringBuffer* _Ptr, ATL.AtlStringBuffer* source) => bmgu(_Ptr, source);

    internal static unsafe WideBlock23* ReturnVgPtrAlt(WideBlock23* _Arg) => _Arg;

    internal static unsafe VfHandle* ReturnVfPtrAlt(VfHandle* _Arg) => _Arg;

    /// <summary>
    /// Copies the 8-byte pointer value stored at source into _Obj. Both slots are read as long, so
    /// the address moves bit for bit; CopyApsPtrValue does the same for Aps slots.
    /// </summary>
    internal static unsafe void CopyApqPtrValue(ApqHandle** _Obj, ApqHandle** source) => *((long*)_Obj) = *((long*)source);

    internal static unsafe void CopyApsPtrValue(ApsHandle** _Obj, ApsHandle** source) => *((long*)_Obj) = *((long*)source);

    internal static unsafe PcHandle* ReturnPcPtr(PcHandle* _Val) => _Val;

    internal static unsafe PdHandle* ReturnPdPtr(PdHandle* _Val) => _Val;

    internal static unsafe PeHandle* ReturnPePtr(PeHandle* _Val) => _Val;

    /// <summary>
    /// Reads the old address before overwriting, since the write would otherwise destroy it.
    /// Example: if _Val holds A and _New_val holds B, _Val ends up holding B and A is returned.
    /// </summary>
    internal static unsafe ApsHandle* ExchangeApsPointer(ApsHandle** _Val, void** _New_val)
    {
        long previous = *((long*)_Val);
        *((long*)_Val) = *((long*)_New_val);
        return (ApsHandle*)previous;
    }

    /// <summary>
    /// Same read-then-overwrite exchange as ExchangeApsPointer, for an Apq pointer slot.
    /// </summary>
    internal static unsafe ApqHandle* ExchangeApqPointer(ApqHandle** _Val, void** _New_val)
    {
        long previous = *((long*)_Val);
        *((long*)_Val) = *((long*)_New_val);
        return (ApqHandle*)previous;
    }

    internal static unsafe AprHandle* ReturnAprPtr(AprHandle* _Val) => _Val;

    internal static unsafe AptHandle* ReturnAptPtr(AptHandle* _Val) => _Val;

    internal static unsafe ATL.COleDateTime* ReturnOleDateTimePtr(ATL.COleDateTime* _Val) => _Val;

    internal static unsafe BddHandle* ReturnBddPtr(BddHandle* _Arg) => _Arg;

    internal static unsafe BdeHandle* ReturnBdePtr(BdeHandle* _Arg) => _Arg;

    internal static unsafe ApqHandle** ReturnApqPtrPtr(ApqHandle** _Arg) => _Arg;

    internal static unsafe ApsHandle** ReturnApsPtrPtr(ApsHandle** _Arg) => _Arg;

    /// <summary>
    /// Returns null for any type information asked for, so no pointer comes back from the ref-count
    /// object through this path.
    /// </summary>
    internal static unsafe void* ReturnNullRefCountPtr(_Ref_count_base* self, type_info* typeInfo) => null;

    /// <summary>
    /// Leaves the ref-count object exactly as it was.
    /// </summary>
    internal static unsafe void DoNothingRefCount(_Ref_count_base* self)
    {

    }

    /// <summary>
    /// No memory is obtained here: the caller's _Where is returned as the storage whatever _Size
    /// asks for. The caller must therefore already hold at least _Size bytes at that address.
    /// </summary>
    internal static unsafe void* PlacementAllocate(ulong _Size
                         , void* _Where) => _Where;

    internal static unsafe void* AllocateBytes(ulong _Bytes) => @new(_Bytes);

    /// <summary>
    /// Calls bmgq on _Value minus one and adds one to its result. For a _Value of 1, bmgq receives
    /// 0; a _Value of 0 wraps to ulong.MaxValue before the call in an unchecked context.
    /// </summary>
    internal static uint CeilingLog2Plus1(ulong _Value) => bmgq(_Value - 1) + 1;

    /// <summary>
    /// The empty bodies in this group leave self, the container and the allocator untouched.
    /// ReturnFakeProxy and ReturnNontrivialDummy likewise only return self.
    /// </summary>
    internal static unsafe void DoNothingFakeProxy(_Fake_proxy_ptr_impl* self)
    {

    }

    internal static unsafe _Fake_proxy_ptr_impl* ReturnFakeProxy(_Fake_proxy_ptr_impl* self
                                  , _Fake_allocator* allocator
                                  , _Container_base0* container) => self;

    internal static unsafe void DoNothingIteratorBase(_Iterator_base0* self, void* container)
    {

    }

    internal static unsafe _Nontrivial_dummy_type* ReturnNontrivialDummy(_Nontrivial_dummy_type* self) => self;

    internal static unsafe void DoNothingContainerBase(_Container_base0* self)
    {

    }

    internal static unsafe void DoNothingContainerSwap(_Container_base0* self
                      , _Container_base0* other)
    {

    }

    internal static unsafe void DoNothingContainerAlloc(_Container_base0* self, _Fake_allocator* allocator)
    {

    }

    /// <summary>
    /// Fetches the string manager through AfxGetStringManager on every call; nothing is cached
    /// here.
    /// </summary>
    internal static unsafe ATL.IAtlStringMgr* GetAtlStringManager() => AfxGetStringManager();

    /// <summary>
    /// Wraps the native window pointer in an IntPtr and builds a managed string from the ATL
    /// buffer, read through bmgy after the buffer is reinterpreted as NativeStringData. Both are
    /// then passed to the company-not-found dialog.
    /// </summary>
    internal static unsafe void ShowCompanyNotFoundDialog(ATL.AtlStringBuffer* sCompanyName, WindowHandle* hParent)
    {
        var nativeHandle = new IntPtr(hParent);
        AddressBookTaskDialog.ShowCompanyNotFound(new string(bmgy((ATL.NativeStringData*)sCompanyName)), nativeHandle);
    }

    /// <summary>
    /// The native data source record is converted with SdkConnectionHelper first, so the dialog
    /// receives managed connection details together with the parent handle.
    /// </summary>
    internal static unsafe void ShowAddressBookNotFoundDialog(CDataSourceInfo* abConnection, WindowHandle* hParent)
    {
        var connection = SdkConnectionHelper.ConvertToConnectionInfo(abConnection);
        var nativeHandle = new IntPtr(hParent);
        AddressBookTaskDialog.ShowAddressBookNotFound(connection, nativeHandle);
    }

    /// <summary>
    /// Takes only the parent window; the dialog is shown without any connection or name details.
    /// </summary>
    internal static unsafe void ShowAddressBookNotSpecifiedDialog(WindowHandle* parent)
    {
        var nativeHandle = new IntPtr(parent);
        AddressBookTaskDialog.ShowAddressBookNotSpecified(nativeHandle);
    }

    /// <summary>
    /// The bool is marshaled back to native callers as a single byte. It carries whatever
    /// ShowCompanyNotFoundAndReplace returns for the company name, database kind and parent.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ShowCompanyNotFoundAndReplaceDialog(ATL.AtlStringBuffer* sCompanyName, eEstimatingDBKind dbType, WindowHandle* parent)
    {
        var nativeHandle = new IntPtr(parent);
        return DorriVia.Messaging.AddressBookTaskDialog.ShowCompanyNotFoundAndReplace(new String(bmgy((ATL.NativeStringData*)sCompanyName)), dbType, nativeHandle);
    }

    /// <summary>
    /// Casting hParent to IntPtr gives the same value as new IntPtr does in the sibling methods.
    /// The message buffer is converted to a managed string the same way as the company name in
    /// ShowCompanyNotFoundDialog.
    /// </summary>
    internal static unsafe void ShowAddressBookRefreshFailureDialog(CDataSourceInfo* dataSourceInfo, ATL.AtlStringBuffer* message, WindowHandle* hParent)
    {
        var connection = SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
        var nativeHandle = (IntPtr)hParent;
        AddressBookTaskDialog.ShowAddressBookRefreshFailure(connection, new string(bmgy((ATL.NativeStringData*)message)), nativeHandle);
    }

    /// <summary>
    /// Same conversions as ShowAddressBookRefreshFailureDialog, passed to the connection-failed
    /// dialog instead.
    /// </summary>
    internal static unsafe void ShowAddressBookConnectionFailedDialog(CDataSourceInfo* dataSourceInfo, ATL.AtlStringBuffer* message, WindowHandle* hParent)
    {
        var connection = SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
        var nativeHandle = new IntPtr(hParent);
        AddressBookTaskDialog.ShowAddressBookConnectionFailed(connection, new string(bmgy((ATL.NativeStringData*)message)), nativeHandle);
    }

    /// <summary>
    /// Stores the data source address in the handle's first 8 bytes. The handle keeps a pointer to
    /// the record, not a copy, so the record has to stay alive while the handle is used.
    /// </summary>
    internal static unsafe ji.__l2.BekHandle* InitializeBekFromDataSource(ji.__l2.BekHandle* self, CDataSourceInfo* dataSource)
    {
        *((long*)self) = (long)dataSource;
        return self;
    }

    /// <summary>
    /// Same as InitializeBekFromDataSource, for the Bel handle in the other nested scope.
    /// </summary>
    internal static unsafe jh.__l2.BelHandle* InitializeBelFromDataSource(jh.__l2.BelHandle* self, CDataSourceInfo* dataSource)
    {
        *((long*)self) = (long)dataSource;
        return self;
    }

    /// <summary>
    /// Delegates the assignment to atec, with both sides reinterpreted as BeuHandle, then returns
    /// self so the assignment can be chained.
    /// </summary>
    internal static unsafe NativeBuffer02* CopyAssignBet(NativeBuffer02* self
                              , NativeBuffer02* _Right)
    {
        atec((BeuHandle*)self, (BeuHandle*)_Right);
        return self;
    }

    /// <summary>
    /// DestroyBev, DestroyBew and DestroyBex each forward to a single function for their type.
    /// DestroyBey goes through ReleaseBeyStorage in this class.
    /// </summary>
    internal static unsafe void DestroyBev(BevHandle* self) => ateb(self);

    internal static unsafe void DestroyBew(BewHandle* self) => ated(self);

    /// <summary>
    /// Same shape as CopyAssignBet, using ateg and BesHandle.
    /// </summary>
    internal static unsafe NativeBuffer06* CopyAssignBer(NativeBuffer06* self
                              , NativeBuffer06* _Right)
    {
        ateg((BesHandle*)self, (BesHandle*)_Right);
        return self;
    }

    internal static unsafe void DestroyBex(BexHandle* self) => atef(self);

    internal static unsafe void DestroyBey(BeyHandle* self) => ReleaseBeyStorage(self);

    internal static unsafe BfaHandle* ReturnBfaPtr(BfaHandle* self) => self;

    /// <summary>
    /// Reads the block address held in self's first slot and passes it to atgq, with self viewed as
    /// BfkHandle. The same block is then freed through delete with a size of 24. atgq gets the
    /// block before delete releases it; swapping the two steps would hand freed memory to atgq.
    /// </summary>
    internal static unsafe void ReleaseBeyStorage(BeyHandle* self)
    {
        atgq((BfkHandle*)self, (BfoHandle*)*((long*)self));
        delete((void*)*((long*)self), 24uL);
    }

    internal static unsafe BfbHandle* ReturnBfbPtr(BfbHandle* self) => self;

    /// <summary>
    /// Writes 0 as a float into the first 4 bytes of self and returns self; any further bytes keep
    /// their old contents.
    /// </summary>
    internal static unsafe BezHandle* ZeroBezFloat(BezHandle* self)
    {
        *((float*)self) = 0f;
        return self;
    }

    /// <summary>
    /// The Cast helpers are pure reinterpretations: each returns the same address under another
    /// pointer type, with no conversion of the data.
    /// </summary>
    internal static unsafe BfdHandle* CastBfcToBfd(BfcHandle* self) => (BfdHandle*)self;

    internal static unsafe float* CastBeuToFloatPtr(BeuHandle* self) => (float*)self;

    internal static unsafe BffHandle* CastBewToBff(BewHandle* self) => (BffHandle*)self;

    /// <summary>
    /// Copies the 8-byte value at self into target, so target ends up holding the same address as
    /// self; self is not changed. CopyBeyToBen does the same for Bey and Ben.
    /// </summary>
    internal static unsafe BemHandle* CopyBewToBem(BewHandle* self, BemHandle* target)
    {
        *((long*)target) = *((long*)self);
        return target;
    }

    internal static unsafe BfiHandle* CastBfhToBfi(BfhHandle* self) => (BfiHandle*)self;

    internal static unsafe float* CastBesToFloatPtr(BesHandle* self) => (float*)self;

    internal static unsafe BfkHandle* CastBeyToBfk(BeyHandle* self) => (BfkHandle*)self;

    internal static unsafe BenHandle* CopyBeyToBen(BeyHandle* self, BenHandle* target)
    {
        *((long*)target) = *((long*)self);
        return target;
    }

    /// <summary>
    /// Same node-storing pattern as AssignApqToBdd, here for Bem over Bfm nodes and, in
    /// AssignBfoToBen, for Ben over Bfo nodes.
    /// </summary>
    internal static unsafe BemHandle* AssignBfmToBem(BemHandle* self, BfmHandle* node, BfnHandle* owner)
    {
        *((long*)self) = (long)node;
        return self;
    }

    internal static unsafe BenHandle* AssignBfoToBen(BenHandle* self, BfoHandle* node, BfpHandle* owner)
    {
        *((long*)self) = (long)node;
        return self;
    }

    /// <summary>
    /// Stores _Pnode as the handle's address; EqualBfq and NotEqualBfq later compare exactly this
    /// stored value.
    /// </summary>
    internal static unsafe BfqHandle* InitializeBfqFromBfo(BfqHandle* self, BfoHandle* _Pnode, BfpHandle* _Plist)
    {
        *((long*)self) = (long)_Pnode;
        return self;
    }

    internal static unsafe BfrHandle* InitializeBfrFromBfm(BfrHandle* self, BfmHandle* _Pnode, BfnHandle* _Plist)
    {
        *((long*)self) = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Allocates room for _Count 8-byte elements. Counts above 2305843009213693951 (2^61 - 1) are
    /// sent to atcj first, since 8 times that limit is the largest multiple of 8 a ulong holds.
    /// </summary>
    internal static unsafe BemHandle* AllocateBemArray(BfdHandle* allocator, ulong _Count)
    {
        if (2305843009213693951uL < _Count) atcj();
        var byteCount = 8uL * _Count;
        void* memory;
        // A size of zero gives null without allocating; 4096 bytes or more go to arju, and smaller
        // sizes go to @new. For example, 512 elements make 4096 bytes and take arju, while 511
        // make 4088 and take @new.
        if (byteCount == 0)
            memory = null;
        else if (byteCount >= 4096)
            memory = arju(byteCount);
        else
            memory = @new(byteCount);
        return (BemHandle*)memory;
    }

    internal static unsafe BffHandle* CastBfsToBff(BfsHandle* self) => (BffHandle*)self;

    /// <summary>
    /// Same limit, sizing and allocation path as AllocateBemArray, returning Ben elements.
    /// </summary>
    internal static unsafe BenHandle* AllocateBenArray(BfiHandle* allocator, ulong _Count)
    {
        if (2305843009213693951uL < _Count) atcj();
        var byteCount = 8uL * _Count;
        void* memory;
        if (byteCount == 0)
            memory = null;
        else if (byteCount >= 4096)
            memory = arju(byteCount);
        else
            memory = @new(byteCount);
        return (BenHandle*)memory;
    }

    internal static unsafe BfkHandle* CastBftToBfk(BftHandle* self) => (BfkHandle*)self;

    internal static unsafe float* CastBezToFloatPtr(BezHandle* self) => (float*)self;

    internal static unsafe BfmHandle* AllocateBfmArray(BffHandle* allocator, ulong _Count)
    {
        if (576460752303423487uL < _Count) atcj();
        var byteCount = 32uL * _Count;
        void* memory;
        if (byteCount == 0)
            memory = null;
        else if (byteCount >= 4096)
            memory = arju(byteCount);
        else
            memory = @new(byteCount);
        return (BfmHandle*)memory;
    }

    internal static unsafe BfoHandle* AllocateBfoArray(BfkHandle* allocator, ulong _Count)
    {
        if (768614336404564650uL < _Count) atcj();
        var byteCount = 24uL * _Count;
        void* memory;
        if (byteCount == 0)
            memory = null;
        else if (byteCount >= 4096)
            memory = arju(byteCount);
        else
            memory = @new(byteCount);
        return (BfoHandle*)memory;
    }

    internal static unsafe NativeBuffer02* ReturnBetPtr(NativeBuffer02* _Arg) => _Arg;

    internal static unsafe NativeBuffer06* ReturnBerPtr(NativeBuffer06* _Arg) => _Arg;

    /// <summary>
    /// The empty range operation leaves the elements between _First and _Last as they are;
    /// DoNothingBenRange does the same for Ben.
    /// </summary>
    internal static unsafe void DoNothingBemRange(BemHandle* _First
                      , BemHandle* _Last)
    {

    }

    internal static unsafe BfdHandle* ReturnBfdPtr(BfdHandle* _Arg) => _Arg;

    internal static unsafe void DeallocateBfmArray(BffHandle* _Al
                      , BfmHandle* _Ptr)
    {
        delete((void*)(_Ptr), 32uL);
    }

    internal static unsafe void DoNothingBenRange(BenHandle* _First
                      , BenHandle* _Last)
    {

    }

    internal static unsafe BfiHandle* ReturnBfiPtr(BfiHandle* _Arg) => _Arg;

    internal static unsafe void DeallocateBfoArray(BfkHandle* _Al
                      , BfoHandle* _Ptr)
    {
        delete((void*)(_Ptr), 24uL);
    }

    /// <summary>
    /// Copies the float that value points to into self's first 4 bytes; tag and args carry nothing
    /// into the stored value.
    /// </summary>
    internal static unsafe IntRecord06* InitializeBfxFromFloat(IntRecord06* self
                     , _Zero_then_variadic_args_t tag
                     , _Zero_then_variadic_args_t* args
                     , float* value)
    {
        *((float*)self) = *value;
        return self;
    }

    /// <summary>
    /// Swaps two pointer slots by saving _Left in a temporary first, so neither value is lost. The
    /// same three-step swap repeats for Bfm, Ben and Bfo below.
    /// </summary>
    internal static unsafe void SwapBemPointers(BemHandle** _Left
                      , BemHandle** _Right)
    {
        BemHandle* _Temp = (BemHandle*)*((long*)_Left);
        *((long*)_Left) = *((long*)_Right);
        *((long*)_Right) = (long)_Temp;
    }

    /// <summary>
    /// Reads the pointer stored at _It and returns it as a BemHandle; DereferenceBenPointer does
    /// the same for Ben.
    /// </summary>
    internal static unsafe BemHandle* DereferenceBemPointer(BemHandle** _It) => (BemHandle*)*((long*)_It);

    internal static unsafe void SwapBfmPointers(BfmHandle** _Left
                      , BfmHandle** _Right)
    {
        BfmHandle* _Temp = (BfmHandle*)*((long*)_Left);
        *((long*)_Left) = *((long*)_Right);
        *((long*)_Right) = (long)_Temp;
    }

    internal static unsafe void SwapBenPointers(BenHandle** _Left
                      , BenHandle** _Right)
    {
        BenHandle* _Temp = (BenHandle*)*((long*)_Left);
        *((long*)_Left) = *((long*)_Right);
        *((long*)_Right) = (long)_Temp;
    }

    internal static unsafe BenHandle* DereferenceBenPointer(BenHandle** _It) => (BenHandle*)*((long*)_It);

    internal static unsafe void SwapBfoPointers(BfoHandle** _Left
                      , BfoHandle** _Right)
    {
        BfoHandle* _Temp = (BfoHandle*)*((long*)_Left);
        *((long*)_Left) = *((long*)_Right);
        *((long*)_Right) = (long)_Temp;
    }

    /// <summary>
    /// Copies one 8-byte pointer slot into another, leaving source as it was; CopyBfoPointerValue
    /// is the same for Bfo.
    /// </summary>
    internal static unsafe void CopyBfmPointerValue(BfmHandle** _Obj, BfmHandle** source) => *((long*)_Obj) = *((long*)source);

    internal static unsafe void CopyBfoPointerValue(BfoHandle** _Obj, BfoHandle** source) => *((long*)_Obj) = *((long*)source);

    /// <summary>
    /// Byte count for 32-byte elements, guarded by the same 2^59 - 1 limit as AllocateBfmArray; for
    /// example, a count of 10 gives 320.
    /// </summary>
    internal static ulong ScaleCountBy32(ulong _Count)
    {
        if (576460752303423487uL < _Count) atcj();
        return 32uL * _Count;
    }

    /// <summary>
    /// Leaves the 16-byte block untouched; DoNothingBfz does the same.
    /// </summary>
    internal static unsafe void DoNothingBfy(NativeBlock16Bytes08* self)
    {

    }

    internal static unsafe void DoNothingBfz(NativeBlock16Bytes05* self)
    {

    }

    /// <summary>
    /// Views self as BgbHandle and hands it to atie.
    /// </summary>
    internal static unsafe void DestroyBgaStorage(BgaHandle* self) => atie((BgbHandle*)self);

    /// <summary>
    /// Reads the float at offset 0; ReadBesFloat does the same for Bes.
    /// </summary>
    internal static unsafe float ReadBeuFloat(BeuHandle* self) => *((float*)self);

    /// <summary>
    /// The bound reported for Bew matches the 32-byte limit in AllocateBfmArray, while
    /// GetBeyMaxSize matches the 24-byte limit in AllocateBfoArray.
    /// </summary>
    internal static unsafe ulong GetBewMaxSize(BewHandle* self) => 576460752303423487uL;

    internal static unsafe float ReadBesFloat(BesHandle* self) => *((float*)self);

    internal static unsafe ulong GetBeyMaxSize(BeyHandle* self) => 768614336404564650uL;

    /// <summary>
    /// The guard holds a target address in its first slot. On release, atka is called with that
    /// address only when it is non-zero, so a guard whose slot was cleared to 0 does nothing.
    /// </summary>
    internal static unsafe void ReleaseBesClearGuard(BesHandle._Clear_guard* self)
    {
        var target = (ulong)*((long*)self);
        if (target != 0) atka(target);
    }

    /// <summary>
    /// Arms the guard by storing the target address; ReleaseBesClearGuard acts on it later unless
    /// the slot has been zeroed first.
    /// </summary>
    internal static unsafe BesHandle._Clear_guard* InitializeBesClearGuard(BesHandle._Clear_guard* self, BesHandle* _Target_)
    {
        *((long*)self) = (long)_Target_;
        return self;
    }

    /// <summary>
    /// Same guard behavior for Beu, calling atjx instead of atka.
    /// </summary>
    internal static unsafe void ReleaseBeuClearGuard(BeuHandle._Clear_guard* self)
    {
        var target = (ulong)*((long*)self);
        if (target != 0) atjx(target);
    }

    internal static unsafe BeuHandle._Clear_guard* InitializeBeuClearGuard(BeuHandle._Clear_guard* self, BeuHandle* _Target_)
    {
        *((long*)self) = (long)_Target_;
        return self;
    }

    /// <summary>
    /// Reads the address stored in self and adds 16 bytes to it, so a stored 0x1000 yields 0x1010.
    /// A null stored address yields 16, not null.
    /// </summary>
    internal static unsafe BggHandle* GetBenDataAddress(BenHandle* self) => (BggHandle*)(*((long*)self) + 16L);

    /// <summary>
    /// Compares only the stored 64-bit addresses, so two handles differ exactly when they hold
    /// different node pointers; EqualBfq is the exact negation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqualBfq(BfqHandle* self, BfqHandle* _Right) => *((long*)self) != *((long*)_Right);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualBfq(BfqHandle* self, BfqHandle* _Right) => *((long*)self) == *((long*)_Right);

    /// <summary>
    /// Same offset-16 computation as GetBenDataAddress, starting from the node address a Bfq handle
    /// holds.
    /// </summary>
    internal static unsafe BggHandle* GetBfqDataAddress(BfqHandle* self) => (BggHandle*)(*((long*)self) + 16L);

    /// <summary>
    /// Offset-16 access again, for the address held in a Bem handle; here the result is typed
    /// BghHandle rather than BggHandle.
    /// </summary>
    internal static unsafe BghHandle* GetBemDataAddress(BemHandle* self) => (BghHandle*)(*((long*)self) + 16L);
}
