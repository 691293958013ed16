/*
 * Provides native-handle plumbing for the data proxy. Most handles and wrappers here are read and
 * written only through their first pointer-sized slot, and the methods move, swap, release, clear
 * or destroy the object that slot points to. Allocators size buffers at 8 bytes per element and
 * choose a small or a large allocation path. Destroyers run a Destruct routine and then free the
 * object with a fixed byte size per type. Pass-through, cast and dereference helpers hand pointers
 * on unchanged between these steps. One path leaves native memory: a closure built by
 * ConstructCityCostIndexServiceHandle gives its stored data source info to a managed service,
 * which reads a count.
 */
using NativeInterop;

/// <summary>
/// Native helper routines used by the data proxy.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// Returns the pointer it receives. Like every PassThrough helper in this class, it does no
    /// null check and no copy, so the result is the same address as the argument.
    /// </summary>
    internal static unsafe NarrowBlock58** PassThroughPtrPtrCkf(NarrowBlock58** argument)
    {
        return argument;
    }

    internal static unsafe NarrowBlock07* PassThroughHandleA(NarrowBlock07* value)
    {
        return value;
    }

    internal static unsafe NarrowBlock07* PassThroughHandleB(NarrowBlock07* argument)
    {
        return argument;
    }

    internal static unsafe NarrowBlock44* PassThroughHandleC(NarrowBlock44* value)
    {
        return value;
    }

    internal static unsafe NarrowBlock44* PassThroughHandleD(NarrowBlock44* argument)
    {
        return argument;
    }

    /// <summary>
    /// Hands the pair straight to MoveConstructBidGroup, target first and source second, in the
    /// order that routine takes them.
    /// </summary>
    internal static unsafe void CopyElementHandleA(NarrowBlock15* target, NarrowBlock15* source)
    {
        MoveConstructBidGroup(target, source);
    }

    /// <summary>
    /// Reads the count through the pointer and delegates to AllocateElementBuffer. A count of 5
    /// asks for 40 bytes, and a count of 0 yields null.
    /// </summary>
    internal static unsafe NarrowBlock15* AllocateElementArrayA(ElementAllocator* allocator, ulong* count)
    {
        return AllocateElementBuffer(allocator, *count);
    }

    /// <summary>
    /// Forwards the same way as CopyElementHandleA. Only target and source reach
    /// MoveConstructBidGroup.
    /// </summary>
    internal static unsafe void CopyElementHandleB(ElementAllocator* allocator, NarrowBlock15* target, NarrowBlock15* source)
    {
        MoveConstructBidGroup(target, source);
    }

    /// <summary>
    /// Reads the element pointer held in the iterator slot. An empty slot yields null, and the
    /// iterator is not advanced.
    /// </summary>
    internal static unsafe NarrowBlock15* DereferenceElementHandle(NarrowBlock15** iterator)
    {
        return *iterator;
    }

    internal static unsafe LocationValueWrapper* PassThroughWrapperA(LocationValueWrapper* argument)
    {
        return argument;
    }

    /// <summary>
    /// Copies the values pointer read from pointer into the wrapper's first pointer-sized slot and
    /// returns the wrapper; tag and value are not read. The source slot is left unchanged, so
    /// afterwards both it and the wrapper refer to the same CBidGroupValues object.
    /// </summary>
    internal static unsafe LongRecord06* ConstructLocationValuesWrapper(LongRecord06* wrapper, _One_then_variadic_args_t tag, LocationValueWrapper* value, CBidGroupValues** pointer)
    {
        *(CBidGroupValues**)wrapper = *pointer;
        return wrapper;
    }

    internal static unsafe NarrowBlock15** PassThroughElementPtrPtr(NarrowBlock15** argument)
    {
        return argument;
    }

    internal static unsafe NarrowBlock14* PassThroughHandleE(NarrowBlock14* value)
    {
        return value;
    }

    internal static unsafe NarrowBlock14* PassThroughHandleF(NarrowBlock14* argument)
    {
        return argument;
    }

    internal static unsafe NarrowBlock10* PassThroughHandleG(NarrowBlock10* value)
    {
        return value;
    }

    internal static unsafe NarrowBlock10* PassThroughHandleH(NarrowBlock10* argument)
    {
        return argument;
    }

    internal static unsafe NarrowBlock09* PassThroughHandleI(NarrowBlock09* value)
    {
        return value;
    }

    internal static unsafe NarrowBlock09* PassThroughHandleJ(NarrowBlock09* argument)
    {
        return argument;
    }

    /// <summary>
    /// Forwards to MoveConstructNamedNote, target first and source second.
    /// </summary>
    internal static unsafe void CopyTakeoffAuditHandle(NarrowBlock59* target, NarrowBlock59* source)
    {
        MoveConstructNamedNote(target, source);
    }

    /// <summary>
    /// Dereferences count exactly once, so count must point to readable memory. For a count of 10
    /// the buffer requested is 80 bytes.
    /// </summary>
    internal static unsafe NarrowBlock59* AllocatrenlaVioAuditArray(TakeoffAuditAllocator* allocator, ulong* count)
    {
        // Zero returns null, and an oversized count is rejected by AllocatrenlaVioAuditBuffer.
        return AllocatrenlaVioAuditBuffer(allocator, *count);
    }

    /// <summary>
    /// Same forwarding as CopyTakeoffAuditHandle. Only target and source are passed on.
    /// </summary>
    internal static unsafe void CopyTakeoffAuditHandleB(TakeoffAuditAllocator* allocator, NarrowBlock59* target, NarrowBlock59* source)
    {
        MoveConstructNamedNote(target, source);
    }

    internal static unsafe NarrowBlock59* DereferencrenlaVioAuditHandle(NarrowBlock59** iterator)
    {
        return *iterator;
    }

    internal static unsafe NamedNoteWrapper* PassThroughWrapperB(NamedNoteWrapper* argument)
    {
        return argument;
    }

    /// <summary>
    /// Performs the same slot copy as ConstructLocationValuesWrapper, this time for
    /// CNamedNoteValues. The source slot keeps its pointer as well.
    /// </summary>
    internal static unsafe LongRecord50* ConstructNamedNoteValuesWrapper(LongRecord50* wrapper, _One_then_variadic_args_t tag, NamedNoteWrapper* value, CNamedNoteValues** pointer)
    {
        *(CNamedNoteValues**)wrapper = *pointer;
        return wrapper;
    }

    internal static unsafe NarrowBlock59** PassThroughTakeoffAuditPtrPtr(NarrowBlock59** argument)
    {
        return argument;
    }

    internal static unsafe NativeHandle04* PassThroughHandleK(NativeHandle04* value)
    {
        return value;
    }

    internal static unsafe NativeHandle04* PassThroughHandleL(NativeHandle04* argument)
    {
        return argument;
    }

    /// <summary>
    /// Forwards to MoveConstructSpreadsheetItemOrder with target first.
    /// </summary>
    internal static unsafe void CopyChgHandle(NarrowBlock70* target, NarrowBlock70* source)
    {
        MoveConstructSpreadsheetItemOrder(target, source);
    }

    /// <summary>
    /// Reads the count through the pointer and delegates to AllocateChgBuffer, which applies the
    /// size checks.
    /// </summary>
    internal static unsafe NarrowBlock70* AllocateChgArray(SpreadsheetItemOrderAllocator* allocator, ulong* count)
    {
        return AllocateChgBuffer(allocator, *count);
    }

    internal static unsafe void CopyChgHandleB(SpreadsheetItemOrderAllocator* allocator, NarrowBlock70* target, NarrowBlock70* source)
    {
        MoveConstructSpreadsheetItemOrder(target, source);
    }

    internal static unsafe NarrowBlock70* DereferenceChgHandle(NarrowBlock70** iterator)
    {
        return *iterator;
    }

    internal static unsafe SpreadsheetItemOrderWrapper* PassThroughWrapperC(SpreadsheetItemOrderWrapper* argument)
    {
        return argument;
    }

    /// <summary>
    /// Stores the CSpreadsheetItemOrderValues pointer read from pointer into the wrapper's first
    /// slot. Nothing is cleared in the source.
    /// </summary>
    internal static unsafe LongRecord61* ConstructSpreadsheetItemOrderWrapper(LongRecord61* wrapper, _One_then_variadic_args_t tag, SpreadsheetItemOrderWrapper* value, CSpreadsheetItemOrderValues** pointer)
    {
        *(CSpreadsheetItemOrderValues**)wrapper = *pointer;
        return wrapper;
    }

    internal static unsafe NarrowBlock70** PassThroughChgPtrPtr(NarrowBlock70** argument)
    {
        return argument;
    }

    internal static unsafe NativeHandle09* PassThroughHandleM(NativeHandle09* value)
    {
        return value;
    }

    internal static unsafe NativeHandle09* PassThroughHandleN(NativeHandle09* argument)
    {
        return argument;
    }

    internal static unsafe NativeHandle05** PassThroughCidPtrPtr(NativeHandle05** argument)
    {
        return argument;
    }

    /// <summary>
    /// Puts the new pointer in the slot and returns the old one. The old object is neither
    /// destructed nor freed here, so disposing of it is left to whoever receives the return value.
    /// If value and newValue are the same slot, the slot keeps its pointer and that same pointer is
    /// returned.
    /// </summary>
    internal static unsafe CMultiCurrencyConversionValues* ExchangeMultiCurrencyConversionValues(CMultiCurrencyConversionValues** value, CMultiCurrencyConversionValues** newValue)
    {
        CMultiCurrencyConversionValues* oldValue = *value;
        *value = *newValue;
        return oldValue;
    }

    /// <summary>
    /// Performs the same exchange, but the new value comes from an untyped slot and is cast.
    /// Nothing checks that it really points to a CMultiCurrencyConversionValues.
    /// </summary>
    internal static unsafe CMultiCurrencyConversionValues* ExchangeMultiCurrencyConversionValuesRaw(CMultiCurrencyConversionValues** value, void** newValue)
    {
        CMultiCurrencyConversionValues* oldValue = *value;
        *value = (CMultiCurrencyConversionValues*)*newValue;
        return oldValue;
    }

    /// <summary>
    /// Performs a typed exchange for CBidGroupValues. The returned old pointer is not freed.
    /// </summary>
    internal static unsafe CBidGroupValues* ExchangeBidGroupValues(CBidGroupValues** value, CBidGroupValues** newValue)
    {
        CBidGroupValues* oldValue = *value;
        *value = *newValue;
        return oldValue;
    }

    internal static unsafe CBidGroupValues* ExchangeBidGroupValuesRaw(CBidGroupValues** value, void** newValue)
    {
        CBidGroupValues* oldValue = *value;
        *value = (CBidGroupValues*)*newValue;
        return oldValue;
    }

    internal static unsafe CNamedNoteValues* ExchangeNamedNoteValues(CNamedNoteValues** value, CNamedNoteValues** newValue)
    {
        CNamedNoteValues* oldValue = *value;
        *value = *newValue;
        return oldValue;
    }

    internal static unsafe CNamedNoteValues* ExchangeNamedNoteValuesRaw(CNamedNoteValues** value, void** newValue)
    {
        CNamedNoteValues* oldValue = *value;
        *value = (CNamedNoteValues*)*newValue;
        return oldValue;
    }

    /// <summary>
    /// Offers only the typed exchange form for CTakeoffAuditActionValues; this class has no raw
    /// variant for it.
    /// </summary>
    internal static unsafe CTakeoffAuditActionValues* ExchangrenlaVioAuditActionValues(CTakeoffAuditActionValues** value, CTakeoffAuditActionValues** newValue)
    {
        CTakeoffAuditActionValues* oldValue = *value;
        *value = *newValue;
        return oldValue;
    }

    internal static unsafe CSpreadsheetItemOrderValues* ExchangeSpreadsheetItemOrderValues(CSpreadsheetItemOrderValues** value, CSpreadsheetItemOrderValues** newValue)
    {
        CSpreadsheetItemOrderValues* oldValue = *value;
        *value = *newValue;
        return oldValue;
    }

    internal static unsafe CSpreadsheetItemOrderValues* ExchangeSpreadsheetItemOrderValuesRaw(CSpreadsheetItemOrderValues** value, void** newValue)
    {
        CSpreadsheetItemOrderValues* oldValue = *value;
        *value = (CSpreadsheetItemOrderValues*)*newValue;
        return oldValue;
    }

    /// <summary>
    /// Takes the pointer out of the handle's first slot and nulls that slot, so the handle no
    /// longer refers to the object and the caller holds the only copy. On an already empty handle
    /// it returns null and leaves the slot null.
    /// </summary>
    internal static unsafe CDataSourceValues* ReleaseDataSourceHandle(NarrowBlock27* handle)
    {
        CDataSourceValues* values = *(CDataSourceValues**)handle;
        *(CDataSourceValues**)handle = null;
        return values;
    }

    /// <summary>
    /// Returns the same address typed as DataSourceWrapper; no memory is read or written.
    /// </summary>
    internal static unsafe DataSourceWrapper* CastToDataSourceWrapper(NarrowBlock27* handle)
    {
        return (DataSourceWrapper*)handle;
    }

    /// <summary>
    /// Releases ownership the same way as ReleaseDataSourceHandle: it reads the slot, nulls it, and
    /// returns the former pointer.
    /// </summary>
    internal static unsafe CBidGroupSelectionValues* ReleaseBidGroupSelectionHandle(NarrowBlock14* handle)
    {
        CBidGroupSelectionValues* values = *(CBidGroupSelectionValues**)handle;
        *(CBidGroupSelectionValues**)handle = null;
        return values;
    }

    internal static unsafe BidGroupSelectionWrapper* CastToBidGroupSelectionWrapper(NarrowBlock14* handle)
    {
        return (BidGroupSelectionWrapper*)handle;
    }

    internal static unsafe CAlternateValues* ReleaseAlternateHandle(NarrowBlock10* handle)
    {
        CAlternateValues* values = *(CAlternateValues**)handle;
        *(CAlternateValues**)handle = null;
        return values;
    }

    internal static unsafe AlternateWrapper* CastToAlternateWrapper(NarrowBlock10* handle)
    {
        return (AlternateWrapper*)handle;
    }

    internal static unsafe CAlternateStatusValues* ReleaseAlternateStatusHandle(NarrowBlock09* handle)
    {
        CAlternateStatusValues* values = *(CAlternateStatusValues**)handle;
        *(CAlternateStatusValues**)handle = null;
        return values;
    }

    internal static unsafe AlternateStatusWrapper* CastToAlternateStatusWrapper(NarrowBlock09* handle)
    {
        return (AlternateStatusWrapper*)handle;
    }

    /// <summary>
    /// Turns an element count into a byte size of 8 per element and picks the allocation routine by
    /// size.
    /// </summary>
    internal static unsafe NarrowBlock70* AllocateChgBuffer(SpreadsheetItemOrderAllocator* allocator, ulong count)
    {
        // Any count above ulong.MaxValue / 8 would wrap count * 8, so ThrowLengthError is called
        // before size is formed.
        if (count > ulong.MaxValue / 8ul)
        {
            ThrowLengthError();
        }
        ulong size = count * 8ul;
        void* block;
        // Worked values: count 0 gives size 0 and null; count 100 gives 800 bytes from @new; count
        // 512 gives exactly 4096 and goes to AllocateLargeBlock, as does every larger size.
        if (size == 0ul)
        {
            block = null;
        }
        else if (size >= 4096ul)
        {
            block = AllocateLargeBlock(size);
        }
        else
        {
            block = @new(size);
        }
        return (NarrowBlock70*)block;
    }

    /// <summary>
    /// Clears the slot and returns the CSubcontractorBidValues pointer it held, so the handle ends
    /// up empty.
    /// </summary>
    internal static unsafe CSubcontractorBidValues* ReleaseSubcontractorBidHandle(NativeHandle04* handle)
    {
        CSubcontractorBidValues* values = *(CSubcontractorBidValues**)handle;
        *(CSubcontractorBidValues**)handle = null;
        return values;
    }

    internal static unsafe SubcontractorBidIterator* CastToSubcontractorBidIterator(NativeHandle04* handle)
    {
        return (SubcontractorBidIterator*)handle;
    }

    /// <summary>
    /// Uses the same overflow guard, the same 8-byte element size and the same 4096-byte threshold
    /// as AllocateChgBuffer; only the result type differs.
    /// </summary>
    internal static unsafe NarrowBlock59* AllocatrenlaVioAuditBuffer(TakeoffAuditAllocator* allocator, ulong count)
    {
        if (count > ulong.MaxValue / 8ul)
        {
            ThrowLengthError();
        }
        ulong size = count * 8ul;
        void* block;
        if (size == 0ul)
        {
            block = null;
        }
        else if (size >= 4096ul)
        {
            block = AllocateLargeBlock(size);
        }
        else
        {
            block = @new(size);
        }
        return (NarrowBlock59*)block;
    }

    /// <summary>
    /// Uses the same sizing as AllocateChgBuffer. For example, 600 elements come to 4800 bytes,
    /// which takes the AllocateLargeBlock branch.
    /// </summary>
    internal static unsafe NarrowBlock15* AllocateElementBuffer(ElementAllocator* allocator, ulong count)
    {
        if (count > ulong.MaxValue / 8ul)
        {
            ThrowLengthError();
        }
        ulong size = count * 8ul;
        void* block;
        if (size == 0ul)
        {
            block = null;
        }
        else if (size >= 4096ul)
        {
            block = AllocateLargeBlock(size);
        }
        else
        {
            block = @new(size);
        }
        return (NarrowBlock15*)block;
    }

    /// <summary>
    /// Empties the handle and returns the CLocationValues pointer it held.
    /// </summary>
    internal static unsafe CLocationValues* ReleaseLocationHandle(NarrowBlock44* handle)
    {
        CLocationValues* values = *(CLocationValues**)handle;
        *(CLocationValues**)handle = null;
        return values;
    }

    internal static unsafe LocationIterator* CastToLocationIterator(NarrowBlock44* handle)
    {
        return (LocationIterator*)handle;
    }

    /// <summary>
    /// Empties the handle and returns the CAddressBookCompanyValues pointer it held. A null result
    /// means the handle was already empty.
    /// </summary>
    internal static unsafe CAddressBookCompanyValues* ReleaseAddressBookCompanyHandle(NarrowBlock07* handle)
    {
        CAddressBookCompanyValues* values = *(CAddressBookCompanyValues**)handle;
        *(CAddressBookCompanyValues**)handle = null;
        return values;
    }

    internal static unsafe AddressBookCompanyIterator* CastToAddressBookCompanyIterator(NarrowBlock07* handle)
    {
        return (AddressBookCompanyIterator*)handle;
    }

    internal static unsafe NarrowBlock58* AllocatePointerBuffer(ElementBlockAllocator* allocator, ulong count)
    {
        if (count > ulong.MaxValue / 8ul)
        {
            ThrowLengthError();
        }
        ulong size = count * 8ul;
        void* block;
        if (size == 0ul)
        {
            block = null;
        }
        else if (size >= 4096ul)
        {
            block = AllocateLargeBlock(size);
        }
        else
        {
            block = @new(size);
        }
        return (NarrowBlock58*)block;
    }

    internal static unsafe TakeoffAuditHandleIterator* CastToTakeoffAuditHandleIterator(NativeHandle09* handle)
    {
        return (TakeoffAuditHandleIterator*)handle;
    }

    /// <summary>
    /// Copies the CTakeoffAuditValues pointer into the wrapper's first slot. Only the pointer
    /// argument is read.
    /// </summary>
    internal static unsafe LongRecord77* ConstructTakeoffAuditIterator(LongRecord77* wrapper, _One_then_variadic_args_t tag, TakeoffAuditHandleIterator* value, CTakeoffAuditValues** pointer)
    {
        *(CTakeoffAuditValues**)wrapper = *pointer;
        return wrapper;
    }

    internal static unsafe DataSourceWrapper* PassThroughDataSourceWrapper(DataSourceWrapper* argument)
    {
        return argument;
    }

    /// <summary>
    /// Copies the CDataSourceValues pointer into the wrapper. The source slot is not cleared,
    /// unlike in ReleaseDataSourceHandle.
    /// </summary>
    internal static unsafe LongRecord18* ConstructDataSourceWrapper(LongRecord18* wrapper, _One_then_variadic_args_t tag, DataSourceWrapper* value, CDataSourceValues** pointer)
    {
        *(CDataSourceValues**)wrapper = *pointer;
        return wrapper;
    }

    internal static unsafe AddressBookCompanyWrapper* PassThroughWrapperD(AddressBookCompanyWrapper* argument)
    {
        return argument;
    }

    internal static unsafe AddressBookCompanyIterator* PassThroughAddressBookHandle(AddressBookCompanyIterator* argument)
    {
        return argument;
    }

    /// <summary>
    /// Copies the CAddressBookCompanyValues pointer into the first slot of the small block and
    /// returns that block.
    /// </summary>
    internal static unsafe SmallNativeBlock4* ConstructAddressBookCompanyWrapper(SmallNativeBlock4* wrapper, _One_then_variadic_args_t tag, AddressBookCompanyIterator* value, CAddressBookCompanyValues** pointer)
    {
        *(CAddressBookCompanyValues**)wrapper = *pointer;
        return wrapper;
    }

    internal static unsafe LocationIterator* PassThroughLocationIterator(LocationIterator* argument)
    {
        return argument;
    }

    /// <summary>
    /// Copies the CLocationValues pointer into the wrapper's first slot.
    /// </summary>
    internal static unsafe LongRecord35* ConstructLocationIterator(LongRecord35* wrapper, _One_then_variadic_args_t tag, LocationIterator* value, CLocationValues** pointer)
    {
        *(CLocationValues**)wrapper = *pointer;
        return wrapper;
    }

    internal static unsafe LocationValueWrapper* PassThroughWrapperE(LocationValueWrapper* argument)
    {
        return argument;
    }

    internal static unsafe BidGroupSelectionWrapper* PassThroughWrapperF(BidGroupSelectionWrapper* argument)
    {
        return argument;
    }

    /// <summary>
    /// Copies the CBidGroupSelectionValues pointer into the wrapper's first slot.
    /// </summary>
    internal static unsafe LongRecord05* ConstructBidGroupSelectionWrapper(LongRecord05* wrapper, _One_then_variadic_args_t tag, BidGroupSelectionWrapper* value, CBidGroupSelectionValues** pointer)
    {
        *(CBidGroupSelectionValues**)wrapper = *pointer;
        return wrapper;
    }

    internal static unsafe AlternateWrapper* PassThroughAlternateWrapper(AlternateWrapper* argument)
    {
        return argument;
    }

    /// <summary>
    /// Copies the CAlternateValues pointer into the wrapper's first slot.
    /// </summary>
    internal static unsafe LongRecord01* ConstructAlternateWrapper(LongRecord01* wrapper, _One_then_variadic_args_t tag, AlternateWrapper* value, CAlternateValues** pointer)
    {
        *(CAlternateValues**)wrapper = *pointer;
        return wrapper;
    }

    internal static unsafe AlternateStatusWrapper* PassThroughAlternateStatusWrapper(AlternateStatusWrapper* argument)
    {
        return argument;
    }

    /// <summary>
    /// Copies the CAlternateStatusValues pointer into the first slot of the small block.
    /// </summary>
    internal static unsafe SmallNativeBlock6* ConstructAlternateStatusWrapper(SmallNativeBlock6* wrapper, _One_then_variadic_args_t tag, AlternateStatusWrapper* value, CAlternateStatusValues** pointer)
    {
        *(CAlternateStatusValues**)wrapper = *pointer;
        return wrapper;
    }

    internal static unsafe NamedNoteWrapper* PassThroughWrapperG(NamedNoteWrapper* argument)
    {
        return argument;
    }

    internal static unsafe SubcontractorBidIterator* PassThroughSubcontractorBidIterator(SubcontractorBidIterator* argument)
    {
        return argument;
    }

    /// <summary>
    /// Copies the CSubcontractorBidValues pointer into the wrapper's first slot.
    /// </summary>
    internal static unsafe LongRecord72* ConstructSubcontractorBidWrapper(LongRecord72* wrapper, _One_then_variadic_args_t tag, SubcontractorBidIterator* value, CSubcontractorBidValues** pointer)
    {
        *(CSubcontractorBidValues**)wrapper = *pointer;
        return wrapper;
    }

    internal static unsafe SpreadsheetItemOrderWrapper* PassThroughWrapperH(SpreadsheetItemOrderWrapper* argument)
    {
        return argument;
    }

    internal static unsafe SubcontractorBidPtrWrapper* PassThroughWrapperI(SubcontractorBidPtrWrapper* argument)
    {
        return argument;
    }

    internal static unsafe NarrowBlock58* PassThroughHandleO(NarrowBlock58* value)
    {
        return value;
    }

    internal static unsafe CMultiCurrencyConversionValues** PassThroughMultiCurrencyPtr(CMultiCurrencyConversionValues** argument)
    {
        return argument;
    }

    internal static unsafe NarrowBlock15* PassThroughHandleP(NarrowBlock15* value)
    {
        return value;
    }

    internal static unsafe CBidGroupValues** PassThroughBidGroupPtr(CBidGroupValues** argument)
    {
        return argument;
    }

    internal static unsafe NarrowBlock59* PassThroughHandleQ(NarrowBlock59* value)
    {
        return value;
    }

    internal static unsafe CNamedNoteValues** PassThroughNamedNotePtr(CNamedNoteValues** argument)
    {
        return argument;
    }

    internal static unsafe NarrowBlock70* PassThroughChgHandle(NarrowBlock70* value)
    {
        return value;
    }

    internal static unsafe CSpreadsheetItemOrderValues** PassThroughSpreadsheetItemOrderPtr(CSpreadsheetItemOrderValues** argument)
    {
        return argument;
    }

    /// <summary>
    /// Performs an untyped-source exchange: the new pointer is cast from void* and the old
    /// CDataSourceValues pointer is returned without being freed.
    /// </summary>
    internal static unsafe CDataSourceValues* ExchangeDataSourceValues(CDataSourceValues** value, void** newValue)
    {
        CDataSourceValues* oldValue = *value;
        *value = (CDataSourceValues*)*newValue;
        return oldValue;
    }

    internal static unsafe CBidGroupSelectionValues* ExchangeBidGroupSelectionValues(CBidGroupSelectionValues** value, void** newValue)
    {
        CBidGroupSelectionValues* oldValue = *value;
        *value = (CBidGroupSelectionValues*)*newValue;
        return oldValue;
    }

    internal static unsafe CAlternateValues* ExchangeAlternateValues(CAlternateValues** value, void** newValue)
    {
        CAlternateValues* oldValue = *value;
        *value = (CAlternateValues*)*newValue;
        return oldValue;
    }

    internal static unsafe CAlternateStatusValues* ExchangeAlternateStatusValues(CAlternateStatusValues** value, void** newValue)
    {
        CAlternateStatusValues* oldValue = *value;
        *value = (CAlternateStatusValues*)*newValue;
        return oldValue;
    }

    /// <summary>
    /// Follows the same exchange pattern. Passing a slot that holds null as newValue empties the
    /// target and returns what it held.
    /// </summary>
    internal static unsafe CSubcontractorBidValues* ExchangeSubcontractorBidValues(CSubcontractorBidValues** value, void** newValue)
    {
        CSubcontractorBidValues* oldValue = *value;
        *value = (CSubcontractorBidValues*)*newValue;
        return oldValue;
    }

    internal static unsafe CLocationValues* ExchangeLocationValues(CLocationValues** value, void** newValue)
    {
        CLocationValues* oldValue = *value;
        *value = (CLocationValues*)*newValue;
        return oldValue;
    }

    internal static unsafe CAddressBookCompanyValues* ExchangeAddressBookCompanyValues(CAddressBookCompanyValues** value, void** newValue)
    {
        CAddressBookCompanyValues* oldValue = *value;
        *value = (CAddressBookCompanyValues*)*newValue;
        return oldValue;
    }

    internal static unsafe CTakeoffAuditValues** PassThroughTakeoffAuditPtr(CTakeoffAuditValues** argument)
    {
        return argument;
    }

    internal static unsafe CDataSourceValues** PassThroughDataSourcePtr(CDataSourceValues** argument)
    {
        return argument;
    }

    internal static unsafe CAddressBookCompanyValues** PassThroughAddressBookPtr(CAddressBookCompanyValues** argument)
    {
        return argument;
    }

    internal static unsafe CLocationValues** PassThroughLocationPtr(CLocationValues** argument)
    {
        return argument;
    }

    internal static unsafe CBidGroupSelectionValues** PassThroughBidGroupSelectionPtr(CBidGroupSelectionValues** argument)
    {
        return argument;
    }

    internal static unsafe CAlternateValues** PassThroughAlternatePtr(CAlternateValues** argument)
    {
        return argument;
    }

    internal static unsafe CAlternateStatusValues** PassThroughAlternateStatusPtr(CAlternateStatusValues** argument)
    {
        return argument;
    }

    internal static unsafe CSubcontractorBidValues** PassThroughSubcontractorBidPtr(CSubcontractorBidValues** argument)
    {
        return argument;
    }

    internal static unsafe CObject* PassThroughCObject(CObject* value)
    {
        return value;
    }

    /// <summary>
    /// Returns a fixed key string. The four key-name methods return different constants, and any
    /// lookup by these keys depends on the exact spelling, including the leading underscore.
    /// </summary>
    internal static string GetBuildInfoKeyName()
    {
        return "_BuildInfo";
    }

    internal static string GetCrewCalcKeyName()
    {
        return "_CrewCalc";
    }

    internal static string GetGeneralSettingsKeyName()
    {
        return "_GeneralSettings";
    }

    internal static string GetUserFieldNamesKeyName()
    {
        return "_UserFieldNames";
    }

    /// <summary>
    /// Reads the CDataSourceInfo pointer that ConstructCityCostIndexServiceHandle stored in the
    /// closure's first slot and converts it with SdkConnectionHelper.ConvertToConnectionInfo. It
    /// then builds a new CityCostIndexService and returns its ReadCityCostIndexCount result. A
    /// fresh service is made on each call, so nothing is cached between calls. The closure must
    /// have been constructed first, because the slot is read without a check.
    /// </summary>
    internal static unsafe int ReadCityCostIndexCount2(CityCostIndexServiceHandle* closure)
    {
        return new DorriVia.Data.CityCostIndexService(DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(*(CDataSourceInfo**)closure)).ReadCityCostIndexCount();
    }

    /// <summary>
    /// Stores only the address of info. Nothing in this class frees info through the closure, so
    /// info must stay valid for as long as ReadCityCostIndexCount2 may run on this closure.
    /// </summary>
    internal static unsafe CityCostIndexServiceHandle* ConstructCityCostIndexServiceHandle(CityCostIndexServiceHandle* closure, CDataSourceInfo* info)
    {
        *(CDataSourceInfo**)closure = info;
        return closure;
    }

    /// <summary>
    /// Destroys the owned object in two steps: DestructXmlStorageValues, then delete with 32 bytes,
    /// the same size used in DeleteXmlStorageValues and ReleaseXmlStorageValues. An empty handle is
    /// skipped. The slot itself is not nulled, so to mark the handle empty it has to be zeroed
    /// separately, for example with ZeroXmlStorageHandle.
    /// </summary>
    internal static unsafe void DestroyXmlStorageHandle(NativeHandle21* handle)
    {
        CXmlStorageValues* values = *(CXmlStorageValues**)handle;
        if (values != null)
        {
            DestructXmlStorageValues(values);
            delete((void*)values, 32ul);
        }
    }

    /// <summary>
    /// Forwards the container to TidyXmlStorageVector and does nothing else.
    /// </summary>
    internal static unsafe void DestroyXmlStorageIteratorA(NativeRecord101* container)
    {
        TidyXmlStorageVector(container);
    }

    /// <summary>
    /// Forwards to TidyBondVector; the container type decides which tidy routine applies.
    /// </summary>
    internal static unsafe void DestroyXmlStorageIteratorB(NativeRecord084* container)
    {
        TidyBondVector(container);
    }

    internal static unsafe void DestroyUserFieldNamesIteratorA(NativeRecord041* container)
    {
        TidyUserFieldNamesVector(container);
    }

    internal static unsafe void DestroyGeneralSettingsIteratorA(NativeRecord031* container)
    {
        TidyGeneralSettingsVector(container);
    }

    /// <summary>
    /// Destructs and frees the object with 144 bytes. The CUserFieldNamesValues size appears in
    /// three places in this class, and all three must stay in step.
    /// </summary>
    internal static unsafe void DestroyUserFieldNamesHandle(NativeHandle17* handle)
    {
        CUserFieldNamesValues* values = *(CUserFieldNamesValues**)handle;
        if (values != null)
        {
            DestructUserFieldNamesValues(values);
            delete((void*)values, 144ul);
        }
    }

    /// <summary>
    /// Uses 152 bytes for CGeneralSettingsValues. The same figure appears in
    /// DeleteGeneralSettingsValues and ReleaseGeneralSettingsValues.
    /// </summary>
    internal static unsafe void DestroyGeneralSettingsHandle(NarrowBlock34* handle)
    {
        CGeneralSettingsValues* values = *(CGeneralSettingsValues**)handle;
        if (values != null)
        {
            DestructGeneralSettingsValues(values);
            delete((void*)values, 152ul);
        }
    }

    /// <summary>
    /// Uses 96 bytes for CCrewCalcValues, matching DeleteCrewCalcValues and ReleaseCrewCalcValues.
    /// </summary>
    internal static unsafe void DestroyCrewCalcHandle(NarrowBlock22* handle)
    {
        CCrewCalcValues* values = *(CCrewCalcValues**)handle;
        if (values != null)
        {
            DestructCrewCalcValues(values);
            delete((void*)values, 96ul);
        }
    }

    /// <summary>
    /// Uses 152 bytes for CBuildInfoValues. The figure equals the general settings size but is kept
    /// separately for each type.
    /// </summary>
    internal static unsafe void DestroyBuildInfoHandle(NarrowBlock16* handle)
    {
        CBuildInfoValues* values = *(CBuildInfoValues**)handle;
        if (values != null)
        {
            DestructBuildInfoValues(values);
            delete((void*)values, 152ul);
        }
    }

    /// <summary>
    /// Reads the slot without clearing it, unlike the Release helpers, so the handle keeps its
    /// pointer.
    /// </summary>
    internal static unsafe CCityCostIndexValues* GetCityCostIndexValues(NarrowBlock18* handle)
    {
        return *(CCityCostIndexValues**)handle;
    }

    /// <summary>
    /// Makes a non-clearing read of the CAddonBasisValues pointer.
    /// </summary>
    internal static unsafe CAddonBasisValues* GetAddonBasisValues(NarrowBlock04* handle)
    {
        return *(CAddonBasisValues**)handle;
    }

    /// <summary>
    /// Gives the wrapper address the XmlStoragePointerHolder type that DeleteXmlStorageValues takes
    /// as its deleter.
    /// </summary>
    internal static unsafe XmlStoragePointerHolder* CastToXmlStorageWrapper(LongRecord89* wrapper)
    {
        return (XmlStoragePointerHolder*)wrapper;
    }

    /// <summary>
    /// Works as a deleter callback: the deleter argument is not read, and null values are ignored,
    /// so calling it for an empty holder does nothing.
    /// </summary>
    internal static unsafe void DeleteXmlStorageValues(XmlStoragePointerHolder* deleter, CXmlStorageValues* values)
    {
        if (values != null)
        {
            DestructXmlStorageValues(values);
            delete((void*)values, 32ul);
        }
    }

    /// <summary>
    /// Reinterprets the record as GeneralSettingsIterator, which is the deleter type
    /// DeleteUserFieldNamesValues receives. The pairing holds by type, not by the method names.
    /// </summary>
    internal static unsafe GeneralSettingsIterator* CastToUserFieldNamesWrapper(LongRecord85* wrapper)
    {
        return (GeneralSettingsIterator*)wrapper;
    }

    internal static unsafe void DeleteUserFieldNamesValues(GeneralSettingsIterator* deleter, CUserFieldNamesValues* values)
    {
        if (values != null)
        {
            DestructUserFieldNamesValues(values);
            delete((void*)values, 144ul);
        }
    }

    /// <summary>
    /// Returns CrewCalcIterator, the deleter type DeleteGeneralSettingsValues takes.
    /// </summary>
    internal static unsafe CrewCalcIterator* CastToGeneralSettingsWrapper(LongRecord25* wrapper)
    {
        return (CrewCalcIterator*)wrapper;
    }

    internal static unsafe void DeleteGeneralSettingsValues(CrewCalcIterator* deleter, CGeneralSettingsValues* values)
    {
        if (values != null)
        {
            DestructGeneralSettingsValues(values);
            delete((void*)values, 152ul);
        }
    }

    /// <summary>
    /// Returns BuildInfoIterator, the deleter type DeleteCrewCalcValues takes.
    /// </summary>
    internal static unsafe BuildInfoIterator* CastToCrewCalcWrapper(LongRecord13* wrapper)
    {
        return (BuildInfoIterator*)wrapper;
    }

    internal static unsafe void DeleteCrewCalcValues(BuildInfoIterator* deleter, CCrewCalcValues* values)
    {
        if (values != null)
        {
            DestructCrewCalcValues(values);
            delete((void*)values, 96ul);
        }
    }

    internal static unsafe BuildInfoWrapper* CastToBuildInfoWrapper(LongRecord07* wrapper)
    {
        return (BuildInfoWrapper*)wrapper;
    }

    /// <summary>
    /// Deletes with a null check, 152 bytes, and the same two steps as DestroyBuildInfoHandle.
    /// </summary>
    internal static unsafe void DeleteBuildInfoValues(BuildInfoWrapper* deleter, CBuildInfoValues* values)
    {
        if (values != null)
        {
            DestructBuildInfoValues(values);
            delete((void*)values, 152ul);
        }
    }

    /// <summary>
    /// Always runs the destruct step. Only bit 0 of flags decides whether the 32-byte block is also
    /// freed: flags 1 or 3 destruct and free, while flags 0 or 2 destruct and leave the memory to
    /// the caller. The returned address equals the input in both cases and points to freed memory
    /// after a freeing call. Unlike DeleteXmlStorageValues, this method has no null check, so
    /// values must be non-null.
    /// </summary>
    internal static unsafe void* ReleaseXmlStorageValues(CXmlStorageValues* values, uint flags)
    {
        DestructXmlStorageValues(values);
        if ((flags & 1u) != 0u)
        {
            delete((void*)values, 32ul);
        }
        return (void*)values;
    }

    /// <summary>
    /// Follows the same flag rule, with a 144-byte free when bit 0 is set.
    /// </summary>
    internal static unsafe void* ReleaseUserFieldNamesValues(CUserFieldNamesValues* values, uint flags)
    {
        DestructUserFieldNamesValues(values);
        if ((flags & 1u) != 0u)
        {
            delete((void*)values, 144ul);
        }
        return (void*)values;
    }

    internal static unsafe void* ReleaseGeneralSettingsValues(CGeneralSettingsValues* values, uint flags)
    {
        DestructGeneralSettingsValues(values);
        if ((flags & 1u) != 0u)
        {
            delete((void*)values, 152ul);
        }
        return (void*)values;
    }

    /// <summary>
    /// Follows the same flag rule with a 96-byte free. For flags 0 the object is destructed but its
    /// memory stays allocated.
    /// </summary>
    internal static unsafe void* ReleaseCrewCalcValues(CCrewCalcValues* values, uint flags)
    {
        DestructCrewCalcValues(values);
        if ((flags & 1u) != 0u)
        {
            delete((void*)values, 96ul);
        }
        return (void*)values;
    }

    internal static unsafe void* ReleaseBuildInfoValues(CBuildInfoValues* values, uint flags)
    {
        DestructBuildInfoValues(values);
        if ((flags & 1u) != 0u)
        {
            delete((void*)values, 152ul);
        }
        return (void*)values;
    }

    /// <summary>
    /// Returns the container address typed as the XmlStorageAllocator; nothing is read or written.
    /// </summary>
    internal static unsafe XmlStorageAllocator* CastToXmlStorageProxyA(NativeRecord101* container)
    {
        return (XmlStorageAllocator*)container;
    }

    internal static unsafe SpreadsheetSequenceAllocator* CastToXmlStorageProxyB(NativeRecord084* container)
    {
        return (SpreadsheetSequenceAllocator*)container;
    }

    internal static unsafe CityCostIndexDetailAllocator* CastToUserFieldNamesProxyA(NativeRecord041* container)
    {
        return (CityCostIndexDetailAllocator*)container;
    }

    internal static unsafe AddonBondAllocator* CastToGeneralSettingsProxyA(NativeRecord031* container)
    {
        return (AddonBondAllocator*)container;
    }

    /// <summary>
    /// Performs the same reinterpretation from a different block type. XmlStorageAllocator is
    /// reached from both NativeRecord101 and NativeBlock1262.
    /// </summary>
    internal static unsafe XmlStorageAllocator* CastToXmlStorageProxyC(NativeBlock1262* block)
    {
        return (XmlStorageAllocator*)block;
    }

    internal static unsafe SpreadsheetSequenceAllocator* CastToXmlStorageProxyD(NativeBlock1092* block)
    {
        return (SpreadsheetSequenceAllocator*)block;
    }

    internal static unsafe CityCostIndexDetailAllocator* CastToUserFieldNamesProxyB(NativeBlock0662* block)
    {
        return (CityCostIndexDetailAllocator*)block;
    }

    internal static unsafe AddonBondAllocator* CastToGeneralSettingsProxyB(NativeBlock0562* block)
    {
        return (AddonBondAllocator*)block;
    }

    /// <summary>
    /// Copies the container's first pointer-sized field into the iterator, so the iterator starts
    /// at whatever node that field holds. The pointer is not validated.
    /// </summary>
    internal static unsafe SizedBlock8_27* CopyBuildingIteratorFrom(SizedBlock8_27* iterator, NativeRecord032* container)
    {
        *(void**)iterator = *(void**)container;
        return iterator;
    }

    /// <summary>
    /// Returns the node pointer the iterator holds, unchanged.
    /// </summary>
    internal static unsafe NarrowBlock06* DereferenceBuildingIterator(SizedBlock8_27* iterator)
    {
        return *(NarrowBlock06**)iterator;
    }

    /// <summary>
    /// Returns comparator; function is not read.
    /// </summary>
    internal static unsafe ComparatorA* PassThroughComparatorA(ComparatorA* comparator, ComparatorA* function)
    {
        return comparator;
    }

    internal static unsafe ComparatorB* PassThroughComparatorB(ComparatorB* comparator, ComparatorB* function)
    {
        return comparator;
    }

    /// <summary>
    /// Returns comparator without reading other, so no state passes between the two objects.
    /// </summary>
    internal static unsafe ComparatorA* SetComparatorA(ComparatorA* comparator, ComparatorA* other)
    {
        return comparator;
    }

    internal static unsafe ComparatorB* SetComparatorB(ComparatorB* comparator, ComparatorB* other)
    {
        return comparator;
    }

    /// <summary>
    /// Returns predicate unchanged; other is not read.
    /// </summary>
    internal static unsafe PredicateA* SetPredicateA(PredicateA* predicate, PredicateA* other)
    {
        return predicate;
    }

    internal static unsafe PredicateB* SetPredicateB(PredicateB* predicate, PredicateB* other)
    {
        return predicate;
    }

    internal static unsafe NarrowBlock06* GetBuildingNode(SizedBlock8_27* iterator)
    {
        return *(NarrowBlock06**)iterator;
    }

    /// <summary>
    /// Does the same copy as CopyBuildingIteratorFrom with the parameters in the opposite order;
    /// the container's first field ends up in the iterator either way.
    /// </summary>
    internal static unsafe SizedBlock8_27* CopyBuildingContainerTo(NativeRecord032* container, SizedBlock8_27* iterator)
    {
        *(void**)iterator = *(void**)container;
        return iterator;
    }

    /// <summary>
    /// Stores node in the iterator. The container argument is not recorded, so the iterator carries
    /// only the node pointer.
    /// </summary>
    internal static unsafe SizedBlock8_27* InitBuildingIterator(SizedBlock8_27* iterator, NarrowBlock06* node, _Container_base0* container)
    {
        *(NarrowBlock06**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// Does the same node store for the SizedBlock8_02 iterator type; the vector argument is not
    /// kept.
    /// </summary>
    internal static unsafe SizedBlock8_02* InitBuildingIteratorFromVector(SizedBlock8_02* iterator, NarrowBlock06* node, _Container_base0* vector)
    {
        *(NarrowBlock06**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// Stores the info address in the closure's first slot, as ConstructCityCostIndexServiceHandle
    /// does.
    /// </summary>
    internal static unsafe DataSourceInfoHandle* ConstructDataSourceInfoWrapperA(DataSourceInfoHandle* closure, CDataSourceInfo* info)
    {
        *(CDataSourceInfo**)closure = info;
        return closure;
    }

    /// <summary>
    /// Moves the owned pointer by reading source, nulling source, and then writing target. Because
    /// the write comes last, a call with target equal to source keeps the pointer. Target's
    /// previous pointer is overwritten without being destroyed, so target must hold nothing that
    /// still needs freeing.
    /// </summary>
    internal static unsafe NarrowBlock16* MoveBuildInfoHandle(NarrowBlock16* target, NarrowBlock16* source)
    {
        CBuildInfoValues* values = *(CBuildInfoValues**)source;
        *(CBuildInfoValues**)source = null;
        *(CBuildInfoValues**)target = values;
        return target;
    }

    internal static unsafe DataSourceInfoWrapper* ConstructDataSourceInfoWrapperB(DataSourceInfoWrapper* closure, CDataSourceInfo* info)
    {
        *(CDataSourceInfo**)closure = info;
        return closure;
    }

    /// <summary>
    /// Moves the pointer in the same read, null, write order as MoveBuildInfoHandle, for
    /// CCrewCalcValues.
    /// </summary>
    internal static unsafe NarrowBlock22* MoveCrewCalcHandle(NarrowBlock22* target, NarrowBlock22* source)
    {
        CCrewCalcValues* values = *(CCrewCalcValues**)source;
        *(CCrewCalcValues**)source = null;
        *(CCrewCalcValues**)target = values;
        return target;
    }

    internal static unsafe DataSourceInfoAdapter* ConstructDataSourceInfoAdapter(DataSourceInfoAdapter* closure, CDataSourceInfo* info)
    {
        *(CDataSourceInfo**)closure = info;
        return closure;
    }

    /// <summary>
    /// Transfers the CGeneralSettingsValues pointer and leaves source empty.
    /// </summary>
    internal static unsafe NarrowBlock34* MoveGeneralSettingsHandle(NarrowBlock34* target, NarrowBlock34* source)
    {
        CGeneralSettingsValues* values = *(CGeneralSettingsValues**)source;
        *(CGeneralSettingsValues**)source = null;
        *(CGeneralSettingsValues**)target = values;
        return target;
    }

    internal static unsafe DataSourceInfoProxy* ConstructDataSourceInfoProxy(DataSourceInfoProxy* closure, CDataSourceInfo* info)
    {
        *(CDataSourceInfo**)closure = info;
        return closure;
    }

    /// <summary>
    /// Transfers the CUserFieldNamesValues pointer and leaves source empty. Target's old contents
    /// are overwritten.
    /// </summary>
    internal static unsafe NativeHandle17* MoveUserFieldNamesHandle(NativeHandle17* target, NativeHandle17* source)
    {
        CUserFieldNamesValues* values = *(CUserFieldNamesValues**)source;
        *(CUserFieldNamesValues**)source = null;
        *(CUserFieldNamesValues**)target = values;
        return target;
    }

    internal static unsafe void ClearBuildingRange(SizedBlock8_27* first, SizedBlock8_27* last)
    {
    }

    /// <summary>
    /// Hands container and node to ConstructGeneralSettingsNode and returns its result.
    /// </summary>
    internal static unsafe NarrowBlock05* ConstructXmlProxyFromNode(NativeRecord031* container, NarrowBlock05* node)
    {
        return ConstructGeneralSettingsNode(container, node);
    }

    /// <summary>
    /// Copies the container's first field into the iterator.
    /// </summary>
    internal static unsafe SizedBlock8_26* CopyAddonBasisIterator(SizedBlock8_26* iterator, NativeRecord030* container)
    {
        *(void**)iterator = *(void**)container;
        return iterator;
    }

    internal static unsafe NarrowBlock04* DereferenceAddonBasisIterator(SizedBlock8_26* iterator)
    {
        return *(NarrowBlock04**)iterator;
    }

    /// <summary>
    /// Only nulls the slot. Any object it held is not destructed or freed.
    /// </summary>
    internal static unsafe NarrowBlock18* ZeroCityCostIndexHandle(NarrowBlock18* handle)
    {
        *(void**)handle = null;
        return handle;
    }

    /// <summary>
    /// Seeds the iterator from the container's first pointer-sized field.
    /// </summary>
    internal static unsafe SizedBlock8_30* CopyCityCostIndexIterator(SizedBlock8_30* iterator, NativeRecord042* container)
    {
        *(void**)iterator = *(void**)container;
        return iterator;
    }

    internal static unsafe NarrowBlock18* DereferenceCityCostIndexIterator(SizedBlock8_30* iterator)
    {
        return *(NarrowBlock18**)iterator;
    }

    /// <summary>
    /// Forwards to ConstructUserFieldNode and returns its result.
    /// </summary>
    internal static unsafe NarrowBlock17* ConstructBondProxyFromNode(NativeRecord041* container, NarrowBlock17* node)
    {
        return ConstructUserFieldNode(container, node);
    }

    /// <summary>
    /// Nulls the slot without any release of the object it pointed to.
    /// </summary>
    internal static unsafe NarrowBlock45* ZeroAddonBasisHandle(NarrowBlock45* handle)
    {
        *(void**)handle = null;
        return handle;
    }

    internal static unsafe SizedBlock8_38* CopyBondIterator(SizedBlock8_38* iterator, NativeRecord084* container)
    {
        *(void**)iterator = *(void**)container;
        return iterator;
    }

    internal static unsafe NarrowBlock73* DereferenceBondIterator(SizedBlock8_38* iterator)
    {
        return *(NarrowBlock73**)iterator;
    }

    internal static unsafe PredicateA* PassThroughPredicateA(PredicateA* predicate, PredicateA* function)
    {
        return predicate;
    }

    /// <summary>
    /// Copies the container's first field into the iterator; DereferenceXmlStorageIterator later
    /// reads it back.
    /// </summary>
    internal static unsafe SizedBlock8_50* CopyXmlStorageIterator(SizedBlock8_50* iterator, NativeRecord101* container)
    {
        *(void**)iterator = *(void**)container;
        return iterator;
    }

    internal static unsafe NativeHandle21* DereferenceXmlStorageIterator(SizedBlock8_50* iterator)
    {
        return *(NativeHandle21**)iterator;
    }

    internal static unsafe PredicateB* PassThroughPredicateB(PredicateB* predicate, PredicateB* function)
    {
        return predicate;
    }

    /// <summary>
    /// Marks the handle empty, so a later DestroyXmlStorageHandle call on it skips the destruct and
    /// free.
    /// </summary>
    internal static unsafe NativeHandle21* ZeroXmlStorageHandle(NativeHandle21* handle)
    {
        *(void**)handle = null;
        return handle;
    }

    internal static unsafe NativeHandle21* PassThroughXmlStorageHandle(NativeHandle21* pointer)
    {
        return pointer;
    }

    /// <summary>
    /// Forwards to DestroyXmlStorageHandle; allocator is not consulted.
    /// </summary>
    internal static unsafe void DestroyXmlStorageProxy(XmlStorageAllocator* allocator, NativeHandle21* pointer)
    {
        DestroyXmlStorageHandle(pointer);
    }

    internal static unsafe NarrowBlock73* PassThroughBondHandle(NarrowBlock73* pointer)
    {
        return pointer;
    }

    /// <summary>
    /// Passes the pointer to ReleaseSpreadsheetSequences; allocator is not consulted.
    /// </summary>
    internal static unsafe void DestroyBondProxy(SpreadsheetSequenceAllocator* allocator, NarrowBlock73* pointer)
    {
        ReleaseSpreadsheetSequences(pointer);
    }

    internal static unsafe NarrowBlock17* PassThroughUserFieldHandle(NarrowBlock17* pointer)
    {
        return pointer;
    }

    /// <summary>
    /// Passes the pointer to ReleaseCityCostIndexDetails.
    /// </summary>
    internal static unsafe void DestroyUserFieldProxy(CityCostIndexDetailAllocator* allocator, NarrowBlock17* pointer)
    {
        ReleaseCityCostIndexDetails(pointer);
    }

    internal static unsafe NarrowBlock05* PassThroughGeneralSettingsHandle(NarrowBlock05* pointer)
    {
        return pointer;
    }

    /// <summary>
    /// Passes the pointer to DestroyAddonBondHandle, which frees a 56-byte CAddonBondValues if one
    /// is present.
    /// </summary>
    internal static unsafe void DestroyGeneralSettingsProxy(AddonBondAllocator* allocator, NarrowBlock05* pointer)
    {
        DestroyAddonBondHandle(pointer);
    }

    internal static unsafe XmlStorageAllocator* PassThroughXmlProxy(XmlStorageAllocator* argument)
    {
        return argument;
    }

    /// <summary>
    /// Puts the new handle pointer in the slot and returns the old one. The old handle is not
    /// destroyed here.
    /// </summary>
    internal static unsafe NativeHandle21* ExchangeXmlStorageHandle(NativeHandle21** value, void** newValue)
    {
        NativeHandle21* oldValue = *value;
        *value = (NativeHandle21*)*newValue;
        return oldValue;
    }

    internal static unsafe SpreadsheetSequenceAllocator* PassThroughBondProxy(SpreadsheetSequenceAllocator* argument)
    {
        return argument;
    }

    /// <summary>
    /// Performs the same exchange for bond handle pointers, with the new value cast from void*.
    /// </summary>
    internal static unsafe NarrowBlock73* ExchangeBondHandle(NarrowBlock73** value, void** newValue)
    {
        NarrowBlock73* oldValue = *value;
        *value = (NarrowBlock73*)*newValue;
        return oldValue;
    }

    internal static unsafe NativeBlock078* PassThroughValueWrapper(NativeBlock078* value)
    {
        return value;
    }

    /// <summary>
    /// Destroys what the handle points to through DestroyXmlStorageHandle. Then, only when bit 0 is
    /// set, it frees the 8-byte handle itself. These are two different blocks: the 32-byte values
    /// object and the handle slot.
    /// </summary>
    internal static unsafe void* ReleaseXmlStorageHandle(NativeHandle21* handle, uint flags)
    {
        DestroyXmlStorageHandle(handle);
        if ((flags & 1u) != 0u)
        {
            delete((void*)handle, 8ul);
        }
        return (void*)handle;
    }

    /// <summary>
    /// Releases contents through ReleaseSpreadsheetSequences. With bit 0 set it then frees the
    /// 8-byte handle; with flags 0 the handle memory remains.
    /// </summary>
    internal static unsafe void* ReleaseBondHandle(NarrowBlock73* handle, uint flags)
    {
        ReleaseSpreadsheetSequences(handle);
        if ((flags & 1u) != 0u)
        {
            delete((void*)handle, 8ul);
        }
        return (void*)handle;
    }

    /// <summary>
    /// Releases contents through ReleaseCityCostIndexDetails and frees the 8-byte handle only when
    /// bit 0 is set.
    /// </summary>
    internal static unsafe void* ReleaseUserFieldHandle(NarrowBlock17* handle, uint flags)
    {
        ReleaseCityCostIndexDetails(handle);
        if ((flags & 1u) != 0u)
        {
            delete((void*)handle, 8ul);
        }
        return (void*)handle;
    }

    /// <summary>
    /// Destroys the add-on bond contents, then frees the 8-byte handle only for odd flags.
    /// </summary>
    internal static unsafe void* ReleaseGeneralSettingsHandle(NarrowBlock05* handle, uint flags)
    {
        DestroyAddonBondHandle(handle);
        if ((flags & 1u) != 0u)
        {
            delete((void*)handle, 8ul);
        }
        return (void*)handle;
    }

    /// <summary>
    /// Returns allocator unchanged; other is not read.
    /// </summary>
    internal static unsafe XmlStorageAllocator* SetXmlProxyA(XmlStorageAllocator* allocator, XmlStorageAllocator* other)
    {
        return allocator;
    }

    internal static unsafe SpreadsheetSequenceAllocator* SetBondProxyA(SpreadsheetSequenceAllocator* allocator, SpreadsheetSequenceAllocator* other)
    {
        return allocator;
    }

    /// <summary>
    /// Performs the same read as DereferenceXmlStorageIterator and returns the stored handle
    /// pointer.
    /// </summary>
    internal static unsafe NativeHandle21* DereferenceXmlStorageBase(SizedBlock8_50* iterator)
    {
        return *(NativeHandle21**)iterator;
    }

    /// <summary>
    /// Returns the bond node pointer held in the iterator.
    /// </summary>
    internal static unsafe NarrowBlock73* DereferenceBondBase(SizedBlock8_38* iterator)
    {
        return *(NarrowBlock73**)iterator;
    }

    internal static unsafe NarrowBlock18* DereferenceCityCostIndexBase(SizedBlock8_30* iterator)
    {
        return *(NarrowBlock18**)iterator;
    }

    internal static unsafe NarrowBlock04* DereferenceAddonBasisBase(SizedBlock8_26* iterator)
    {
        return *(NarrowBlock04**)iterator;
    }

    /// <summary>
    /// Frees the pointed-to CAddonBondValues with 56 bytes after destructing it. An empty handle is
    /// skipped, and the slot is left as it was.
    /// </summary>
    internal static unsafe void DestroyAddonBondHandle(NarrowBlock05* handle)
    {
        CAddonBondValues* values = *(CAddonBondValues**)handle;
        if (values != null)
        {
            DestructAddonBondValues(values);
            delete((void*)values, 56ul);
        }
    }
}
