/*
 * Provides the unmanaged plumbing for several kinds of owning pointer holders and their buffers,
 * along with a few managed helpers. Most holders here are handled as a single pointer slot. The
 * methods move, swap, exchange, release or destroy whatever that slot points to, and most moves
 * clear the source slot. Buffer allocators size arrays at 8 bytes per slot, reject counts whose
 * byte size would overflow, and take memory from the aligned allocator or from @new depending on
 * size. The managed part supplies fixed table names and a string column factory, and merges
 * estimates by building connection info from the merge options and running the merge through a
 * service strategy whose factory is disposed afterwards.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Windows.Forms;
using DorriVia.Core;
using DorriVia.JobCostIntegration.Queries;
using Sage.Platform.Core;
using Sage.Platform.Core.UserInteraction;
using DorriVia.Sdk;
using DorriVia.Sdk.Extensions.Data;
using DorriVia.Sdk.Extensions.Units;
using DorriVia.Sdk.EstimateDataConnector.Args;
using DorriVia.Sdk.EstimateDataConnector.Extensions;
using DorriVia.Data;
using DorriVia.DataMessages;
using NativeInterop;

internal partial class Module1
{
    /// <summary>
    /// Identity helper: returns its argument unchanged with no check, so a null pointer comes back
    /// as null. The other PassThrough methods below follow the same pattern.
    /// </summary>
    internal static unsafe NarrowBlock72** PassThroughLayoutSpreadsheetPtr(NarrowBlock72** _Arg)
    {
        return _Arg;
    }
    internal static unsafe StdCdrHolder* PassThroughReportLayoutIter(StdCdrHolder* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NarrowBlock67** PassThroughReportLayoutPtr(NarrowBlock67** _Arg)
    {
        return _Arg;
    }
    internal static unsafe StdCdsHolder* PassThroughReportLayoutIterAlt(StdCdsHolder* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeHandle15** PassThroughUnitConversionPtr(NativeHandle15** _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// The body is empty, so first and last are never read and no element is created or moved by
    /// this call.
    /// </summary>
    internal static unsafe void ConstructDefaultSpreadsheetRange(NativeRecord049* @this, NarrowBlock28* first, NarrowBlock28* last)
    {
    }
    /// <summary>
    /// 2305843009213693951 equals ulong.MaxValue / 8. It is the largest count whose byte size at 8
    /// bytes per slot still fits in a ulong, which matches the overflow guard in
    /// AllocateDefaultSpreadsheetBuffer: a count of 2305843009213693951 passes that guard, and one
    /// more throws.
    /// </summary>
    internal static unsafe ulong MaxSizeDefaultSpreadsheet(NativeRecord049* @this)
    {
        return 2305843009213693951UL;
    }
    /// <summary>
    /// Another empty range constructor; like the others it returns without touching the range.
    /// </summary>
    internal static unsafe void ConstructSpreadsheetFilterRange(NativeRecord081* @this, NarrowBlock69* first, NarrowBlock69* last)
    {
    }
    internal static unsafe ulong MaxSizeSpreadsheetFilter(NativeRecord081* @this)
    {
        return 2305843009213693951UL;
    }
    internal static unsafe void ConstructSpreadsheetLayoutRange(NativeRecord083* @this, NarrowBlock72* first, NarrowBlock72* last)
    {
    }
    internal static unsafe ulong MaxSizeSpreadsheetLayout(NativeRecord083* @this)
    {
        return 2305843009213693951UL;
    }
    internal static unsafe void ConstructReportLayoutRange(NativeRecord080* @this, NarrowBlock67* first, NarrowBlock67* last)
    {
    }
    internal static unsafe ulong MaxSizeReportLayout(NativeRecord080* @this)
    {
        return 2305843009213693951UL;
    }
    internal static unsafe void ConstructUnitConversionRange(NativeRecord096* @this, NativeHandle15* first, NativeHandle15* last)
    {
    }
    internal static unsafe ulong MaxSizeUnitConversion(NativeRecord096* @this)
    {
        return 2305843009213693951UL;
    }
    /// <summary>
    /// Reads the pointer stored at the start of the holder without clearing it, so ownership stays
    /// with the holder. ReleaseSystemValues is the variant that takes ownership away.
    /// </summary>
    internal static unsafe CUnitConversionSystemValues* ReadSystemValuesPtr(NativeHandle14* @this)
    {
        return *(CUnitConversionSystemValues**)@this;
    }
    internal static unsafe StdCduHolder* PassThroughTakeoffRangeIter(StdCduHolder* @this)
    {
        return @this;
    }
    /// <summary>
    /// A pure reinterpretation: the same address is returned under another pointer type, with no
    /// conversion or check.
    /// </summary>
    internal static unsafe StdCdnHolder* CastToDefaultSpreadsheetIter(NativeRecord049* @this)
    {
        return (StdCdnHolder*)@this;
    }
    /// <summary>
    /// The allocator argument is never read; the bound is the same 8-bytes-per-slot limit as above.
    /// </summary>
    internal static unsafe ulong MaxSizeDefaultSpreadsheetIter(StdCdnHolder* allocator)
    {
        return 2305843009213693951UL;
    }
    internal static unsafe StdCdpHolder* CastToSpreadsheetFilterIter(NativeRecord081* @this)
    {
        return (StdCdpHolder*)@this;
    }
    internal static unsafe ulong MaxSizeSpreadsheetFilterIter(StdCdpHolder* allocator)
    {
        return 2305843009213693951UL;
    }
    internal static unsafe StdCdqHolder* CastToSpreadsheetLayoutIter(NativeRecord083* @this)
    {
        return (StdCdqHolder*)@this;
    }
    internal static unsafe ulong MaxSizeSpreadsheetLayoutIter(StdCdqHolder* allocator)
    {
        return 2305843009213693951UL;
    }
    internal static unsafe StdCdrHolder* CastToReportLayoutIter(NativeRecord080* @this)
    {
        return (StdCdrHolder*)@this;
    }
    internal static unsafe ulong MaxSizeReportLayoutIter(StdCdrHolder* allocator)
    {
        return 2305843009213693951UL;
    }
    internal static unsafe StdCdsHolder* CastToUnitConversionIter(NativeRecord096* @this)
    {
        return (StdCdsHolder*)@this;
    }
    internal static unsafe ulong MaxSizeUnitConversionIter(StdCdsHolder* allocator)
    {
        return 2305843009213693951UL;
    }
    /// <summary>
    /// The Node casts below reinterpret the given address just as the record casts above do.
    /// </summary>
    internal static unsafe StdCdnHolder* CastToDefaultSpreadsheetNode(NativeBlock074* @this)
    {
        return (StdCdnHolder*)@this;
    }
    internal static unsafe StdCdpHolder* CastToSpreadsheetFilterNode(NativeBlock106* @this)
    {
        return (StdCdpHolder*)@this;
    }
    internal static unsafe StdCdqHolder* CastToSpreadsheetLayoutNode(NativeBlock1082* @this)
    {
        return (StdCdqHolder*)@this;
    }
    internal static unsafe StdCdrHolder* CastToReportLayoutNode(NativeBlock1052* @this)
    {
        return (StdCdrHolder*)@this;
    }
    internal static unsafe StdCdsHolder* CastToUnitConversionNode(NativeBlock1212* @this)
    {
        return (StdCdsHolder*)@this;
    }
    internal static unsafe NativeHandle14* PassThroughSystemValuesHolder(NativeHandle14* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeHandle14* MoveAssignSystemValues(NativeHandle14* @this, NativeHandle14* _Right)
    {
        CUnitConversionSystemValues* CObject = *(CUnitConversionSystemValues**)_Right;
        *(CUnitConversionSystemValues**)_Right = null;
        *(CUnitConversionSystemValues**)@this = CObject;
        return @this;
    }
    /// <summary>
    /// Clears the source before handing the pointer to ReplaceSystemValuesFreeOld, which destroys
    /// the destination's previous object. In a self-move the slot is already null when Replace
    /// reads it, so nothing is destroyed and the object stays in place.
    /// </summary>
    internal static unsafe NativeHandle14* MoveAssignAndFreeSystemValues(NativeHandle14* @this, NativeHandle14* _Right)
    {
        CUnitConversionSystemValues* CObject = *(CUnitConversionSystemValues**)_Right;
        *(CUnitConversionSystemValues**)_Right = null;
        ReplaceSystemValuesFreeOld(@this, CObject);
        return @this;
    }
    /// <summary>
    /// Only the two stored pointers trade places; no object is destroyed or freed.
    /// </summary>
    internal static unsafe void SwapSystemValuesHolders(NativeHandle14* _Left, NativeHandle14* _Right)
    {
        SwapSystemValuesPointers(_Left, _Right);
    }
    internal static unsafe void CopyUnitConversionNode(NativeHandle15* _Obj, NativeHandle15* @this)
    {
        MoveAssignUnitConversionValues(_Obj, @this);
    }
    /// <summary>
    /// Dereferences the count and forwards it. A count of zero yields null, and an oversized count
    /// throws inside AllocateUnitConversionBuffer.
    /// </summary>
    internal static unsafe NativeHandle15* AllocateUnitConversionArray(StdCdsHolder* _Al, ulong* _Count)
    {
        return AllocateUnitConversionBuffer(_Al, *_Count);
    }
    internal static unsafe void ConstructUnitConversionElement(StdCdsHolder* allocator, NativeHandle15* _Ptr, NativeHandle15* @this)
    {
        MoveAssignUnitConversionValues(_Ptr, @this);
    }
    /// <summary>
    /// Returns the element pointer held by the iterator; the iterator itself is unchanged.
    /// </summary>
    internal static unsafe NativeHandle15* DereferenceUnitConversionIter(NativeHandle15** _It)
    {
        return *_It;
    }
    internal static unsafe void CopyReportLayoutNode(NarrowBlock67* _Obj, NarrowBlock67* @this)
    {
        MoveAssignReportLayoutValues(_Obj, @this);
    }
    internal static unsafe NarrowBlock67* AllocateReportLayoutArray(StdCdrHolder* _Al, ulong* _Count)
    {
        return AllocateReportLayoutBuffer(_Al, *_Count);
    }
    internal static unsafe void ConstructReportLayoutElement(StdCdrHolder* allocator, NarrowBlock67* _Ptr, NarrowBlock67* @this)
    {
        MoveAssignReportLayoutValues(_Ptr, @this);
    }
    internal static unsafe NarrowBlock67* DereferenceReportLayoutIter(NarrowBlock67** _It)
    {
        return *_It;
    }
    internal static unsafe void CopySpreadsheetLayoutNode(NarrowBlock72* _Obj, NarrowBlock72* @this)
    {
        MoveAssignSpreadsheetLayoutValues(_Obj, @this);
    }
    internal static unsafe NarrowBlock72* AllocateSpreadsheetLayoutArray(StdCdqHolder* _Al, ulong* _Count)
    {
        return AllocateSpreadsheetLayoutBuffer(_Al, *_Count);
    }
    internal static unsafe void ConstructSpreadsheetLayoutElement(StdCdqHolder* allocator, NarrowBlock72* _Ptr, NarrowBlock72* @this)
    {
        MoveAssignSpreadsheetLayoutValues(_Ptr, @this);
    }
    internal static unsafe NarrowBlock72* DereferenceSpreadsheetLayoutIter(NarrowBlock72** _It)
    {
        return *_It;
    }
    internal static unsafe void CopySpreadsheetFilterNode(NarrowBlock69* _Obj, NarrowBlock69* @this)
    {
        MoveAssignSpreadsheetFilterValues(_Obj, @this);
    }
    internal static unsafe NarrowBlock69* AllocateSpreadsheetFilterArray(StdCdpHolder* _Al, ulong* _Count)
    {
        return AllocateSpreadsheetFilterBuffer(_Al, *_Count);
    }
    internal static unsafe void ConstructSpreadsheetFilterElement(StdCdpHolder* allocator, NarrowBlock69* _Ptr, NarrowBlock69* @this)
    {
        MoveAssignSpreadsheetFilterValues(_Ptr, @this);
    }
    internal static unsafe NarrowBlock69* DereferenceSpreadsheetFilterIter(NarrowBlock69** _It)
    {
        return *_It;
    }
    internal static unsafe void CopyDefaultSpreadsheetNode(NarrowBlock28* _Obj, NarrowBlock28* @this)
    {
        MoveAssignDefaultSpreadsheetLayoutValues(_Obj, @this);
    }
    internal static unsafe NarrowBlock28* AllocateDefaultSpreadsheetArray(StdCdnHolder* _Al, ulong* _Count)
    {
        return AllocateDefaultSpreadsheetBuffer(_Al, *_Count);
    }
    internal static unsafe void ConstructDefaultSpreadsheetElement(StdCdnHolder* allocator, NarrowBlock28* _Ptr, NarrowBlock28* @this)
    {
        MoveAssignDefaultSpreadsheetLayoutValues(_Ptr, @this);
    }
    internal static unsafe NarrowBlock28* DereferenceDefaultSpreadsheetIter(NarrowBlock28** _It)
    {
        return *_It;
    }
    internal static unsafe CExternalReportDBConfigurationInfo* PassThroughExternalReportDBConfig(CExternalReportDBConfigurationInfo* _Arg)
    {
        return _Arg;
    }
    internal static unsafe void ConstructExternalReportDBConfigElement(ExternalConfigAllocator* allocator, CExternalReportDBConfigurationInfo* _Ptr, CExternalReportDBConfigurationInfo* @this)
    {
        CopyConstructExternalReportDBConfig(_Ptr, @this);
    }
    internal static unsafe CExternalReportDBConfigurationInfo* PassThroughExternalReportDBConfigAlt(CExternalReportDBConfigurationInfo* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Identical to ConstructExternalReportDBConfigElement except that it calls the move-construct
    /// routine instead of the copy routine.
    /// </summary>
    internal static unsafe void ConstructExternalReportDBConfigElementAlt(ExternalConfigAllocator* allocator, CExternalReportDBConfigurationInfo* _Ptr, CExternalReportDBConfigurationInfo* @this)
    {
        MoveConstructExternalReportDBConfig(_Ptr, @this);
    }
    /// <summary>
    /// Counts above ulong.MaxValue / 8 are rejected before multiplying. Without this check, a count
    /// of 2^61 would give 2^61 * 8 = 2^64, which wraps to 0 and would be taken for an empty buffer.
    /// </summary>
    internal static unsafe NarrowBlock28* AllocateDefaultSpreadsheetBuffer(StdCdnHolder* @this, ulong _Count)
    {
        if (ulong.MaxValue / 8UL < _Count)
        {
            ThrowBadArrayNewLength();
        }
        // Each slot is 8 bytes, so a count of 10 gives 80 bytes.
        ulong _Size = _Count * 8UL;
        void* _Ptr;
        // An empty request returns null without calling any allocator.
        if (_Size == 0UL)
        {
            _Ptr = null;
        }
        else if (_Size >= 4096UL)
        {
            // Requests of 4096 bytes or more go to the aligned allocator. For example, 512 slots
            // need 4096 bytes and take this branch, while 511 slots need 4088 bytes and use @new
            // below.
            _Ptr = AllocateAlignedBlock(_Size);
        }
        else
        {
            _Ptr = @new(_Size);
        }
        // The raw block is returned uninitialised; callers construct elements into it afterwards.
        return (NarrowBlock28*)_Ptr;
    }
    /// <summary>
    /// Same overflow check, zero case and 4096-byte split as AllocateDefaultSpreadsheetBuffer, for
    /// filter slots.
    /// </summary>
    internal static unsafe NarrowBlock69* AllocateSpreadsheetFilterBuffer(StdCdpHolder* @this, ulong _Count)
    {
        if (ulong.MaxValue / 8UL < _Count)
        {
            ThrowBadArrayNewLength();
        }
        ulong _Size = _Count * 8UL;
        void* _Ptr;
        if (_Size == 0UL)
        {
            _Ptr = null;
        }
        else if (_Size >= 4096UL)
        {
            _Ptr = AllocateAlignedBlock(_Size);
        }
        else
        {
            _Ptr = @new(_Size);
        }
        return (NarrowBlock69*)_Ptr;
    }
    /// <summary>
    /// Same sizing rules again, for spreadsheet layout slots.
    /// </summary>
    internal static unsafe NarrowBlock72* AllocateSpreadsheetLayoutBuffer(StdCdqHolder* @this, ulong _Count)
    {
        if (ulong.MaxValue / 8UL < _Count)
        {
            ThrowBadArrayNewLength();
        }
        ulong _Size = _Count * 8UL;
        void* _Ptr;
        if (_Size == 0UL)
        {
            _Ptr = null;
        }
        else if (_Size >= 4096UL)
        {
            _Ptr = AllocateAlignedBlock(_Size);
        }
        else
        {
            _Ptr = @new(_Size);
        }
        return (NarrowBlock72*)_Ptr;
    }
    /// <summary>
    /// Same sizing rules, for report layout slots.
    /// </summary>
    internal static unsafe NarrowBlock67* AllocateReportLayoutBuffer(StdCdrHolder* @this, ulong _Count)
    {
        if (ulong.MaxValue / 8UL < _Count)
        {
            ThrowBadArrayNewLength();
        }
        ulong _Size = _Count * 8UL;
        void* _Ptr;
        if (_Size == 0UL)
        {
            _Ptr = null;
        }
        else if (_Size >= 4096UL)
        {
            _Ptr = AllocateAlignedBlock(_Size);
        }
        else
        {
            _Ptr = @new(_Size);
        }
        return (NarrowBlock67*)_Ptr;
    }
    /// <summary>
    /// Same sizing rules, for unit conversion slots; AllocateUnitConversionArray reaches this
    /// method.
    /// </summary>
    internal static unsafe NativeHandle15* AllocateUnitConversionBuffer(StdCdsHolder* @this, ulong _Count)
    {
        if (ulong.MaxValue / 8UL < _Count)
        {
            ThrowBadArrayNewLength();
        }
        ulong _Size = _Count * 8UL;
        void* _Ptr;
        if (_Size == 0UL)
        {
            _Ptr = null;
        }
        else if (_Size >= 4096UL)
        {
            _Ptr = AllocateAlignedBlock(_Size);
        }
        else
        {
            _Ptr = @new(_Size);
        }
        return (NativeHandle15*)_Ptr;
    }
    /// <summary>
    /// Stores the new pointer before destroying the old one, so the holder never refers to an
    /// object while it is being torn down. If _Ptr is the very pointer already held, that object is
    /// destroyed while it is still stored.
    /// </summary>
    internal static unsafe void ReplaceSystemValuesFreeOld(NativeHandle14* @this, CUnitConversionSystemValues* _Ptr)
    {
        CUnitConversionSystemValues* CObject = *(CUnitConversionSystemValues**)@this;
        *(CUnitConversionSystemValues**)@this = _Ptr;
        if (CObject != null)
        {
            DestroyUnitConversionSystemValues(CObject);
            // Runs the destroy routine first, then frees the memory, passing 24 as the size
            // argument to delete.
            delete((void*)CObject, 24UL);
        }
    }
    /// <summary>
    /// Hands ownership to the caller: the stored pointer is returned and the slot is nulled, so the
    /// holder will no longer destroy it.
    /// </summary>
    internal static unsafe CUnitConversionSystemValues* ReleaseSystemValues(NativeHandle14* @this)
    {
        CUnitConversionSystemValues* _Tmp = *(CUnitConversionSystemValues**)@this;
        *(CUnitConversionSystemValues**)@this = null;
        return _Tmp;
    }
    internal static unsafe UnitConversionHolder* CastToSystemValuesBase(NativeHandle14* @this)
    {
        return (UnitConversionHolder*)@this;
    }
    /// <summary>
    /// A three-step swap through a temporary; swapping a holder with itself leaves it unchanged,
    /// and nothing is freed.
    /// </summary>
    internal static unsafe void SwapSystemValuesPointers(NativeHandle14* @this, NativeHandle14* _Right)
    {
        CUnitConversionSystemValues* _Tmp = *(CUnitConversionSystemValues**)@this;
        *(CUnitConversionSystemValues**)@this = *(CUnitConversionSystemValues**)_Right;
        *(CUnitConversionSystemValues**)_Right = _Tmp;
    }
    /// <summary>
    /// Empty range constructor for system-value holders; first and last are ignored.
    /// </summary>
    internal static unsafe void ConstructSystemValuesRange(NativeRecord095* @this, NativeHandle14* first, NativeHandle14* last)
    {
    }
    internal static unsafe ulong MaxSizeSystemValuesRange(NativeRecord095* @this)
    {
        return 2305843009213693951UL;
    }
    internal static unsafe StdCduHolder* CastToTakeoffRangeNode(NativeRecord095* @this)
    {
        return (StdCduHolder*)@this;
    }
    /// <summary>
    /// The allocator is ignored; the same constant bound as the other MaxSize methods is returned.
    /// </summary>
    internal static unsafe ulong MaxSizrenlaVioRangeNode(StdCduHolder* allocator)
    {
        return 2305843009213693951UL;
    }
    internal static unsafe StdCduHolder* CastToTakeoffRangeIter(NativeBlock120* @this)
    {
        return (StdCduHolder*)@this;
    }
    /// <summary>
    /// Has no body, so calling it has no effect on either argument.
    /// </summary>
    internal static unsafe void DestroyNoOpBase(UnitConversionHolder* _Left, UnitConversionHolder* _Right)
    {
    }
    /// <summary>
    /// Same read, clear, store order as MoveAssignSystemValues, applied to unit conversion values.
    /// The previous destination pointer is overwritten without being destroyed.
    /// </summary>
    internal static unsafe NativeHandle15* MoveAssignUnitConversionValues(NativeHandle15* @this, NativeHandle15* _Right)
    {
        CUnitConversionValues* CObject = *(CUnitConversionValues**)_Right;
        *(CUnitConversionValues**)_Right = null;
        *(CUnitConversionValues**)@this = CObject;
        return @this;
    }
    /// <summary>
    /// The same move pattern for report layout values.
    /// </summary>
    internal static unsafe NarrowBlock67* MoveAssignReportLayoutValues(NarrowBlock67* @this, NarrowBlock67* _Right)
    {
        CReportLayoutValues* CObject = *(CReportLayoutValues**)_Right;
        *(CReportLayoutValues**)_Right = null;
        *(CReportLayoutValues**)@this = CObject;
        return @this;
    }
    /// <summary>
    /// The same move pattern for spreadsheet layout values.
    /// </summary>
    internal static unsafe NarrowBlock72* MoveAssignSpreadsheetLayoutValues(NarrowBlock72* @this, NarrowBlock72* _Right)
    {
        CSpreadsheetLayoutValues* CObject = *(CSpreadsheetLayoutValues**)_Right;
        *(CSpreadsheetLayoutValues**)_Right = null;
        *(CSpreadsheetLayoutValues**)@this = CObject;
        return @this;
    }
    /// <summary>
    /// The same move pattern for spreadsheet filter values.
    /// </summary>
    internal static unsafe NarrowBlock69* MoveAssignSpreadsheetFilterValues(NarrowBlock69* @this, NarrowBlock69* _Right)
    {
        CSpreadsheetFilterValues* CObject = *(CSpreadsheetFilterValues**)_Right;
        *(CSpreadsheetFilterValues**)_Right = null;
        *(CSpreadsheetFilterValues**)@this = CObject;
        return @this;
    }
    /// <summary>
    /// The same move pattern for default spreadsheet layout values.
    /// </summary>
    internal static unsafe NarrowBlock28* MoveAssignDefaultSpreadsheetLayoutValues(NarrowBlock28* @this, NarrowBlock28* _Right)
    {
        CDefaultSpreadsheetLayoutValues* CObject = *(CDefaultSpreadsheetLayoutValues**)_Right;
        *(CDefaultSpreadsheetLayoutValues**)_Right = null;
        *(CDefaultSpreadsheetLayoutValues**)@this = CObject;
        return @this;
    }
    internal static unsafe void CopySystemValuesHolder(NativeHandle14* _Obj, NativeHandle14* @this)
    {
        MoveAssignSystemValues(_Obj, @this);
    }
    /// <summary>
    /// Forwards the dereferenced count to AllocateSystemValuesBuffer, so the same overflow, zero
    /// and size rules apply.
    /// </summary>
    internal static unsafe NativeHandle14* AllocatrenlaVioRangeArray(StdCduHolder* _Al, ulong* _Count)
    {
        return AllocateSystemValuesBuffer(_Al, *_Count);
    }
    internal static unsafe void ConstructSystemValuesElement(StdCduHolder* allocator, NativeHandle14* _Ptr, NativeHandle14* @this)
    {
        MoveAssignSystemValues(_Ptr, @this);
    }
    internal static unsafe NativeHandle14* DereferenceSystemValuesIter(NativeHandle14** _It)
    {
        return *_It;
    }
    internal static unsafe UnitConversionHolder* PassThroughNoOpBase(UnitConversionHolder* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// The tag and _Val1 are not read. The pointer in *_V1 is copied into the new holder but not
    /// cleared, so the source variable and the holder both refer to the same object afterwards.
    /// </summary>
    internal static unsafe LongRecord82* ConstructSystemValuesPairFromPtr(LongRecord82* @this, _One_then_variadic_args_t tag, UnitConversionHolder* _Val1, CUnitConversionSystemValues** _V1)
    {
        *(CUnitConversionSystemValues**)@this = *_V1;
        return @this;
    }
    internal static unsafe NativeHandle14** PassThroughSystemValuesIter(NativeHandle14** _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeHandle15* PassThroughUnitConversionValue(NativeHandle15* _Val)
    {
        return _Val;
    }
    internal static unsafe NativeHandle15* PassThroughUnitConversionArg(NativeHandle15* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NarrowBlock67* PassThroughReportLayoutValue(NarrowBlock67* _Val)
    {
        return _Val;
    }
    internal static unsafe NarrowBlock67* PassThroughReportLayoutArg(NarrowBlock67* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NarrowBlock72* PassThroughSpreadsheetLayoutValue(NarrowBlock72* _Val)
    {
        return _Val;
    }
    internal static unsafe NarrowBlock72* PassThroughSpreadsheetLayoutArg(NarrowBlock72* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NarrowBlock69* PassThroughSpreadsheetFilterValue(NarrowBlock69* _Val)
    {
        return _Val;
    }
    internal static unsafe NarrowBlock69* PassThroughSpreadsheetFilterArg(NarrowBlock69* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NarrowBlock28* PassThroughDefaultSpreadsheetValue(NarrowBlock28* _Val)
    {
        return _Val;
    }
    internal static unsafe NarrowBlock28* PassThroughDefaultSpreadsheetArg(NarrowBlock28* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Returns the old pointer and stores the new one. *_New_val is read but left as it is, and the
    /// old object is not destroyed.
    /// </summary>
    internal static unsafe CUnitConversionSystemValues* ExchangeUnitConversionSystemValues(CUnitConversionSystemValues** _Val, CUnitConversionSystemValues** _New_val)
    {
        CUnitConversionSystemValues* _Result = *_Val;
        *_Val = *_New_val;
        return _Result;
    }
    /// <summary>
    /// Same exchange, with the new value taken from an untyped slot and cast before it is stored.
    /// </summary>
    internal static unsafe CUnitConversionSystemValues* ExchangeUnitConversionSystemValuesRaw(CUnitConversionSystemValues** _Val, void** _New_val)
    {
        CUnitConversionSystemValues* _Result = *_Val;
        *_Val = (CUnitConversionSystemValues*)*_New_val;
        return _Result;
    }
    /// <summary>
    /// Gives up ownership of the unit conversion values: returns the pointer and nulls the slot.
    /// </summary>
    internal static unsafe CUnitConversionValues* ReleaseUnitConversionValues(NativeHandle15* @this)
    {
        CUnitConversionValues* _Tmp = *(CUnitConversionValues**)@this;
        *(CUnitConversionValues**)@this = null;
        return _Tmp;
    }
    internal static unsafe UnitConversionValuesHolder* CastToUnitConversionHolder(NativeHandle15* @this)
    {
        return (UnitConversionValuesHolder*)@this;
    }
    /// <summary>
    /// Gives up ownership of the default layout values in the same way.
    /// </summary>
    internal static unsafe CDefaultSpreadsheetLayoutValues* ReleaseDefaultSpreadsheetLayoutValues(NarrowBlock28* @this)
    {
        CDefaultSpreadsheetLayoutValues* _Tmp = *(CDefaultSpreadsheetLayoutValues**)@this;
        *(CDefaultSpreadsheetLayoutValues**)@this = null;
        return _Tmp;
    }
    internal static unsafe DefaultLayoutValuesHolder* CastToDefaultSpreadsheetLayoutHolder(NarrowBlock28* @this)
    {
        return (DefaultLayoutValuesHolder*)@this;
    }
    /// <summary>
    /// Gives up ownership of the spreadsheet layout values in the same way.
    /// </summary>
    internal static unsafe CSpreadsheetLayoutValues* ReleaseSpreadsheetLayoutValues(NarrowBlock72* @this)
    {
        CSpreadsheetLayoutValues* _Tmp = *(CSpreadsheetLayoutValues**)@this;
        *(CSpreadsheetLayoutValues**)@this = null;
        return _Tmp;
    }
    internal static unsafe LayoutValuesHolder* CastToSpreadsheetLayoutHolder(NarrowBlock72* @this)
    {
        return (LayoutValuesHolder*)@this;
    }
    /// <summary>
    /// Gives up ownership of the filter values in the same way.
    /// </summary>
    internal static unsafe CSpreadsheetFilterValues* ReleaseSpreadsheetFilterValues(NarrowBlock69* @this)
    {
        CSpreadsheetFilterValues* _Tmp = *(CSpreadsheetFilterValues**)@this;
        *(CSpreadsheetFilterValues**)@this = null;
        return _Tmp;
    }
    internal static unsafe FilterHolder* CastToSpreadsheetFilterHolder(NarrowBlock69* @this)
    {
        return (FilterHolder*)@this;
    }
    /// <summary>
    /// Gives up ownership of the report layout values in the same way.
    /// </summary>
    internal static unsafe CReportLayoutValues* ReleaseReportLayoutValues(NarrowBlock67* @this)
    {
        CReportLayoutValues* _Tmp = *(CReportLayoutValues**)@this;
        *(CReportLayoutValues**)@this = null;
        return _Tmp;
    }
    internal static unsafe ReportLayoutHolder* CastToReportLayoutHolder(NarrowBlock67* @this)
    {
        return (ReportLayoutHolder*)@this;
    }
    /// <summary>
    /// Same allocator rules again, for system-value slots: over-limit counts throw, zero gives
    /// null, and 4096 bytes or more use the aligned allocator.
    /// </summary>
    internal static unsafe NativeHandle14* AllocateSystemValuesBuffer(StdCduHolder* @this, ulong _Count)
    {
        if (ulong.MaxValue / 8UL < _Count)
        {
            ThrowBadArrayNewLength();
        }
        ulong _Size = _Count * 8UL;
        void* _Ptr;
        if (_Size == 0UL)
        {
            _Ptr = null;
        }
        else if (_Size >= 4096UL)
        {
            _Ptr = AllocateAlignedBlock(_Size);
        }
        else
        {
            _Ptr = @new(_Size);
        }
        return (NativeHandle14*)_Ptr;
    }
    internal static unsafe UnitConversionHolder* PassThroughNoOpBaseAlt(UnitConversionHolder* _Arg)
    {
        return _Arg;
    }
    internal static unsafe UnitConversionValuesHolder* PassThroughUnitConversionHolder(UnitConversionValuesHolder* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// As in ConstructSystemValuesPairFromPtr, only *_V1 is copied into the holder, and the source
    /// pointer keeps its value.
    /// </summary>
    internal static unsafe LongRecord83* ConstructUnitConversionHolderFromPtr(LongRecord83* @this, _One_then_variadic_args_t tag, UnitConversionValuesHolder* _Val1, CUnitConversionValues** _V1)
    {
        *(CUnitConversionValues**)@this = *_V1;
        return @this;
    }
    internal static unsafe ReportLayoutHolder* PassThroughReportLayoutHolder(ReportLayoutHolder* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Copies *_V1 into the report layout holder without clearing the source.
    /// </summary>
    internal static unsafe LongRecord58* ConstructReportLayoutHolderFromPtr(LongRecord58* @this, _One_then_variadic_args_t tag, ReportLayoutHolder* _Val1, CReportLayoutValues** _V1)
    {
        *(CReportLayoutValues**)@this = *_V1;
        return @this;
    }
    internal static unsafe LayoutValuesHolder* PassThroughSpreadsheetLayoutHolder(LayoutValuesHolder* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Copies *_V1 into the spreadsheet layout holder without clearing the source.
    /// </summary>
    internal static unsafe LongRecord63* ConstructSpreadsheetLayoutHolderFromPtr(LongRecord63* @this, _One_then_variadic_args_t tag, LayoutValuesHolder* _Val1, CSpreadsheetLayoutValues** _V1)
    {
        *(CSpreadsheetLayoutValues**)@this = *_V1;
        return @this;
    }
    internal static unsafe FilterHolder* PassThroughSpreadsheetFilterHolder(FilterHolder* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Copies *_V1 into the filter holder without clearing the source.
    /// </summary>
    internal static unsafe LongRecord60* ConstructSpreadsheetFilterHolderFromPtr(LongRecord60* @this, _One_then_variadic_args_t tag, FilterHolder* _Val1, CSpreadsheetFilterValues** _V1)
    {
        *(CSpreadsheetFilterValues**)@this = *_V1;
        return @this;
    }
    internal static unsafe DefaultLayoutValuesHolder* PassThroughDefaultSpreadsheetHolder(DefaultLayoutValuesHolder* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Copies *_V1 into the default layout holder without clearing the source.
    /// </summary>
    internal static unsafe LongRecord19* ConstructDefaultSpreadsheetHolderFromPtr(LongRecord19* @this, _One_then_variadic_args_t tag, DefaultLayoutValuesHolder* _Val1, CDefaultSpreadsheetLayoutValues** _V1)
    {
        *(CDefaultSpreadsheetLayoutValues**)@this = *_V1;
        return @this;
    }
    internal static unsafe NativeHandle14* PassThroughSystemValuesValue(NativeHandle14* _Val)
    {
        return _Val;
    }
    internal static unsafe CUnitConversionSystemValues** PassThroughUnitConversionSystemValuesPtr(CUnitConversionSystemValues** _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Untyped-source exchanges follow for each value type: each returns the old pointer and stores
    /// the cast new one, and nothing is destroyed.
    /// </summary>
    internal static unsafe CUnitConversionValues* ExchangeUnitConversionValuesRaw(CUnitConversionValues** _Val, void** _New_val)
    {
        CUnitConversionValues* _Result = *_Val;
        *_Val = (CUnitConversionValues*)*_New_val;
        return _Result;
    }
    internal static unsafe CDefaultSpreadsheetLayoutValues* ExchangeDefaultSpreadsheetLayoutValuesRaw(CDefaultSpreadsheetLayoutValues** _Val, void** _New_val)
    {
        CDefaultSpreadsheetLayoutValues* _Result = *_Val;
        *_Val = (CDefaultSpreadsheetLayoutValues*)*_New_val;
        return _Result;
    }
    internal static unsafe CSpreadsheetLayoutValues* ExchangeSpreadsheetLayoutValuesRaw(CSpreadsheetLayoutValues** _Val, void** _New_val)
    {
        CSpreadsheetLayoutValues* _Result = *_Val;
        *_Val = (CSpreadsheetLayoutValues*)*_New_val;
        return _Result;
    }
    internal static unsafe CSpreadsheetFilterValues* ExchangeSpreadsheetFilterValuesRaw(CSpreadsheetFilterValues** _Val, void** _New_val)
    {
        CSpreadsheetFilterValues* _Result = *_Val;
        *_Val = (CSpreadsheetFilterValues*)*_New_val;
        return _Result;
    }
    internal static unsafe CReportLayoutValues* ExchangeReportLayoutValuesRaw(CReportLayoutValues** _Val, void** _New_val)
    {
        CReportLayoutValues* _Result = *_Val;
        *_Val = (CReportLayoutValues*)*_New_val;
        return _Result;
    }
    internal static unsafe CUnitConversionValues** PassThroughUnitConversionValuesPtr(CUnitConversionValues** _Arg)
    {
        return _Arg;
    }
    internal static unsafe CReportLayoutValues** PassThroughReportLayoutValuesPtr(CReportLayoutValues** _Arg)
    {
        return _Arg;
    }
    internal static unsafe CSpreadsheetLayoutValues** PassThroughSpreadsheetLayoutValuesPtr(CSpreadsheetLayoutValues** _Arg)
    {
        return _Arg;
    }
    internal static unsafe CSpreadsheetFilterValues** PassThroughSpreadsheetFilterValuesPtr(CSpreadsheetFilterValues** _Arg)
    {
        return _Arg;
    }
    internal static unsafe CDefaultSpreadsheetLayoutValues** PassThroughDefaultSpreadsheetLayoutValuesPtr(CDefaultSpreadsheetLayoutValues** _Arg)
    {
        return _Arg;
    }
    internal static unsafe CEstimateStandardDBService* AssignEstimateStandardDBService(CEstimateStandardDBService* @this, CEstimateStandardDBService* other)
    {
        return @this;
    }
    internal static unsafe CEstimateStandardDBService* AssignEstimateStandardDBServiceAlt(CEstimateStandardDBService* @this, CEstimateStandardDBService* other)
    {
        return @this;
    }
    /// <summary>
    /// Like the estimate DB service assignments, this returns the destination untouched.
    /// </summary>
    internal static unsafe CEstimateService* AssignEstimateService(CEstimateService* @this, CEstimateService* other)
    {
        return @this;
    }
    internal static unsafe CEstimateService* AssignEstimateServiceAlt(CEstimateService* @this, CEstimateService* other)
    {
        return @this;
    }
    /// <summary>
    /// Returns a constant table name; the next three getters do the same for the other fixed names.
    /// </summary>
    internal static string GetCoverPageTableName()
    {
        return "_CoverPage";
    }
    internal static string GetProjectInfoTableName()
    {
        return "_ProjectInfo";
    }
    internal static string GetTotalsTableName()
    {
        return "_Totals";
    }
    internal static string GetTotalsViewTableName()
    {
        return "_TotalsView";
    }
    /// <summary>
    /// Builds a string column that accepts at most maximumLength characters and no nulls.
    /// </summary>
    internal static System.Data.DataColumn CreateMaxLengthStringColumn(string name, int maximumLength)
    {
        var column = new System.Data.DataColumn(name, typeof (string));
        // With a MaxLength set, assigning a longer string to this column in a row throws an
        // ArgumentException.
        column.MaxLength = maximumLength;
        // Rows must then supply a value for this column; storing DBNull throws a
        // NoNullAllowedException.
        column.AllowDBNull = false;
        return column;
    }
    internal static unsafe void AddEstimateConnectionFromDataSource(CDataSourceInfo* estimateDataSourceInfo, DorriVia.Data.MergeEstimatesInfo info)
    {
        // The estimate id decides whether the data source is recorded at all.
        int estimateId = GetSdkEstimateId(estimateDataSourceInfo);
        // Ids of zero or below are skipped, so such a data source adds no connection entry.
        if (estimateId > 0)
        {
            // The connection info is built from the same native data source and stored under its
            // id.
            info.EstimateConnections[estimateId] =
                (DorriVia.EstimateConnectionInfo)
                DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(estimateDataSourceInfo);
        }
    }
    internal static unsafe NativeHandle05* ResolvrenlaVioAuditActionRange(NativeRecord089* @this, NativeHandle05* _Right)
    {
        return TransferTakeoffAuditActionRange(@this, _Right);
    }
    internal static unsafe NativeHandle06* ResolvrenlaVioAuditDimensionRange(NativeRecord090* @this, NativeHandle06* _Right)
    {
        return TransferTakeoffAuditDimensionRange(@this, _Right);
    }
    internal static unsafe NativeHandle08* ResolvrenlaVioAuditItemRange(NativeRecord091* @this, NativeHandle08* _Right)
    {
        return TransferTakeoffAuditItemRange(@this, _Right);
    }
    /// <summary>
    /// Runs a merge described by the native options. Connection info is built first, then a
    /// service-strategy factory, then a strategy for that connection, and the strategy merges the
    /// info built from the options.
    /// </summary>
    internal static unsafe void MergeEstimatesWithServiceStrategy(MergeInterop.MergeEstimatesArgs* _Args)
    {
        // The args hold the options pointer in their first slot, as stored by
        // ConstructMergeEstimateOptions, so the args must be set up that way before this call.
        CMergeEstimateOptionValues* options = *(CMergeEstimateOptionValues**)_Args;
        // The data source is read at byte offset 272 inside the options and converted to
        // connection info; only its DBConnectionInfo part is kept.
        var connectionInfo = ((DorriVia.EstimateConnectionInfo)DorriVia.SdkConnectionHelper.ConvertToConnectionInfo((CDataSourceInfo*)((byte*)options + 272))).DBConnectionInfo;
        // The factory is wrapped in a disposable handle so that the finally block can release it.
        var strategyFactory = new msclr.AutoServiceStrategyFactoryHandle(((DorriVia.DBConnectionInfo)connectionInfo).CreateServiceStrategyFactory());
        // The factory is disposed whether strategy creation, info building or the merge itself
        // throws.
        try
        {
            DorriVia.Data.IEstimateDBServiceStrategy strategy = strategyFactory.op_MemberSelection().CreateEstimateDBServiceStrategy(connectionInfo);
            DorriVia.Data.MergeEstimatesInfo mergeInfo = BuildMergeEstimatesInfo(options);
            // Any exception from the merge propagates to the caller after the factory has been
            // disposed.
            strategy.MergeEstimates(mergeInfo);
        }
        finally
        {
            ((System.IDisposable)strategyFactory).Dispose();
        }
    }
    /// <summary>
    /// Stores the options pointer in the first slot of the args; the options object is neither
    /// copied nor owned.
    /// </summary>
    internal static unsafe MergeInterop.MergeEstimatesArgs* ConstructMergeEstimateOptions(MergeInterop.MergeEstimatesArgs* @this, CMergeEstimateOptionValues* options)
    {
        *(CMergeEstimateOptionValues**)@this = options;
        return @this;
    }
    /// <summary>
    /// Stores the data source pointer in the first slot of the holder; nothing is copied.
    /// </summary>
    internal static unsafe DataSourceInterop.DataSourceArgs* ConstructDataSourceHolder(DataSourceInterop.DataSourceArgs* @this, CDataSourceInfo* dataSource)
    {
        *(CDataSourceInfo**)@this = dataSource;
        return @this;
    }
    /// <summary>
    /// Destroys and frees the held audit item when the slot is non-null; a null slot is a no-op.
    /// The slot is not cleared, so this runs once per holder.
    /// </summary>
    internal static unsafe void ReleasrenlaVioAuditItemRange(NativeHandle08* @this)
    {
        CTakeoffAuditItemValues* _Ptr = *(CTakeoffAuditItemValues**)@this;
        if (_Ptr != null)
        {
            DestroyTakeoffAuditItemValues(_Ptr);
            // Passes 136 as the size argument to delete after the destroy routine has run.
            delete((void*)_Ptr, 136UL);
        }
    }
    /// <summary>
    /// Same destroy-then-free pattern for audit dimension values, with 120 as the size argument;
    /// the slot is not cleared.
    /// </summary>
    internal static unsafe void ReleasrenlaVioAuditDimensionRange(NativeHandle06* @this)
    {
        CTakeoffAuditDimensionValues* _Ptr = *(CTakeoffAuditDimensionValues**)@this;
        if (_Ptr != null)
        {
            DestroyTakeoffAuditDimensionValues(_Ptr);
            delete((void*)_Ptr, 120UL);
        }
    }
    /// <summary>
    /// Same destroy-then-free pattern for audit action values, with 80 as the size argument.
    /// </summary>
    internal static unsafe void ReleasrenlaVioAuditActionRange(NativeHandle05* @this)
    {
        CTakeoffAuditActionValues* _Ptr = *(CTakeoffAuditActionValues**)@this;
        if (_Ptr != null)
        {
            DestroyTakeoffAuditActionValues(_Ptr);
            delete((void*)_Ptr, 80UL);
        }
    }
    /// <summary>
    /// Returns the held audit info pointer without changing ownership.
    /// </summary>
    internal static unsafe CTakeoffAuditInfo* DereferencrenlaVioAuditInfo(NativeHandle07* @this)
    {
        return *(CTakeoffAuditInfo**)@this;
    }
    /// <summary>
    /// Destroys and frees the held audit info when present, passing 80 as the size; the slot keeps
    /// its value.
    /// </summary>
    internal static unsafe void ReleasrenlaVioAuditInfoRange(NativeHandle07* @this)
    {
        CTakeoffAuditInfo* _Ptr = *(CTakeoffAuditInfo**)@this;
        if (_Ptr != null)
        {
            DestroyTakeoffAuditInfo(_Ptr);
            delete((void*)_Ptr, 80UL);
        }
    }
    /// <summary>
    /// Forwards straight to the matching Destroy routine; the other Release...Base methods below do
    /// the same for their own record types.
    /// </summary>
    internal static unsafe void ReleasrenlaVioAuditBaseRange(NativeRecord092* @this)
    {
        DestroyTakeoffAuditBase(@this);
    }
    internal static unsafe void ReleaseSubcontractorBaseRange(NativeRecord082* @this)
    {
        DestroySubcontractorBase(@this);
    }
    /// <summary>
    /// Destroy-then-free for subcontractor bid values with size 144; null slots are skipped.
    /// </summary>
    internal static unsafe void ReleaseSubcontractorBidRange(NativeHandle04* @this)
    {
        CSubcontractorBidValues* _Ptr = *(CSubcontractorBidValues**)@this;
        if (_Ptr != null)
        {
            DestroySubcontractorBidValues(_Ptr);
            delete((void*)_Ptr, 144UL);
        }
    }
    internal static unsafe void ReleaseSelfPerformBaseRange(NativeRecord088* @this)
    {
        DestroySelfPerformBase(@this);
    }
    /// <summary>
    /// Destroy-then-free for self-perform values with size 480; null slots are skipped.
    /// </summary>
    internal static unsafe void ReleaseSelfPerformRange(NarrowBlock68* @this)
    {
        CSelfPerformValues* _Ptr = *(CSelfPerformValues**)@this;
        if (_Ptr != null)
        {
            DestroySelfPerformValues(_Ptr);
            delete((void*)_Ptr, 480UL);
        }
    }
    internal static unsafe void ReleaseLocationBaseRange(NativeRecord074* @this)
    {
        DestroyLocationBase(@this);
    }
    internal static unsafe void ReleaseLocationBaseRangeAlt(NativeRecord034* @this)
    {
        DestroyLocationBaseAlt(@this);
    }
    internal static unsafe void ReleaseAddressBookBaseRange(NativeRecord035* @this)
    {
        DestroyAddressBookBase(@this);
    }
    internal static unsafe void ReleaseAddressBookBaseRangeAlt(NativeRecord039* @this)
    {
        DestroyAddressBookBaseAlt(@this);
    }
    internal static unsafe void ReleaseAddressBookRangeAlt(NativeRecord040* @this)
    {
        DestroyAddressBookAlt(@this);
    }
    /// <summary>
    /// Destroy-then-free for location values with size 24; null slots are skipped.
    /// </summary>
    internal static unsafe void ReleaseLocationRange(NarrowBlock44* @this)
    {
        CLocationValues* _Ptr = *(CLocationValues**)@this;
        if (_Ptr != null)
        {
            DestroyLocationValues(_Ptr);
            delete((void*)_Ptr, 24UL);
        }
    }
    internal static unsafe void ReleaseAddressBookRangeBase(NativeRecord061* @this)
    {
        DestroyAddressBookRangeBase(@this);
    }
    /// <summary>
    /// Destroy-then-free for address book company values with size 48.
    /// </summary>
    internal static unsafe void ReleaseAddressBookCompanyRange(NarrowBlock07* @this)
    {
        CAddressBookCompanyValues* _Ptr = *(CAddressBookCompanyValues**)@this;
        if (_Ptr != null)
        {
            DestroyAddressBookCompanyValues(_Ptr);
            delete((void*)_Ptr, 48UL);
        }
    }
    internal static unsafe void ReleaseCompanyBaseRange(NativeRecord033* @this)
    {
        DestroyCompanyBase(@this);
    }
    internal static unsafe void ReleaseCompanyBaseRangeAlt(NativeRecord073* @this)
    {
        DestroyCompanyBaseAlt(@this);
    }
    internal static unsafe void ReleaseCompanyBaseRangeSecond(NativeRecord048* @this)
    {
        DestroyCompanyBaseSecond(@this);
    }
    /// <summary>
    /// Destroy-then-free for totals view values with size 144.
    /// </summary>
    internal static unsafe void ReleaseTotalsViewRange(NativeHandle13* @this)
    {
        CTotalsViewValues* _Ptr = *(CTotalsViewValues**)@this;
        if (_Ptr != null)
        {
            DestroyTotalsViewValues(_Ptr);
            delete((void*)_Ptr, 144UL);
        }
    }
    /// <summary>
    /// Destroy-then-free for totals values with size 56.
    /// </summary>
    internal static unsafe void ReleaseTotalsRange(NativeHandle12* @this)
    {
        CTotalsValues* _Ptr = *(CTotalsValues**)@this;
        if (_Ptr != null)
        {
            DestroyTotalsValues(_Ptr);
            delete((void*)_Ptr, 56UL);
        }
    }
    /// <summary>
    /// Destroy-then-free for project info values with size 232.
    /// </summary>
    internal static unsafe void ReleaseProjectInfoRange(NarrowBlock62* @this)
    {
        CProjectInfoValues* _Ptr = *(CProjectInfoValues**)@this;
        if (_Ptr != null)
        {
            DestroyProjectInfoValues(_Ptr);
            delete((void*)_Ptr, 232UL);
        }
    }
    /// <summary>
    /// Destroy-then-free for cover page values with size 400.
    /// </summary>
    internal static unsafe void ReleaseCoverPageRange(NarrowBlock21* @this)
    {
        CCoverPageValues* _Ptr = *(CCoverPageValues**)@this;
        if (_Ptr != null)
        {
            DestroyCoverPageValues(_Ptr);
            delete((void*)_Ptr, 400UL);
        }
    }
    /// <summary>
    /// The result is marshaled as a single byte. Two iterators are equal exactly when the pointers
    /// stored at their start are the same address.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AreEqualBmx(ItemOrderIterator* @this, ItemOrderIterator* _Right)
    {
        return *(void**)@this == *(void**)_Right;
    }
    /// <summary>
    /// Returns the address 16 bytes past the pointer held by the iterator, reinterpreted as a
    /// string buffer; the iterator itself is not moved.
    /// </summary>
    internal static unsafe ATL.AtlStringBuffer* GetBmxDataPointer(ItemOrderIterator* @this)
    {
        return (ATL.AtlStringBuffer*)(*(byte**)@this + 16);
    }
    internal static unsafe CSpreadsheetItemOrderValues* DereferenceSpreadsheetItemOrder(NarrowBlock70* @this)
    {
        return *(CSpreadsheetItemOrderValues**)@this;
    }
    /// <summary>
    /// Same single-byte pointer-equality test as AreEqualBmx, for the shared service iterator.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AreEqualCij(SharedServiceIterator* @this, SharedServiceIterator* _Right)
    {
        return *(void**)@this == *(void**)_Right;
    }
    /// <summary>
    /// Returns the address 16 bytes past the stored pointer, reinterpreted as a BggHandle.
    /// </summary>
    internal static unsafe BggHandle* GetCijDataPointer(SharedServiceIterator* @this)
    {
        return (BggHandle*)(*(byte**)@this + 16);
    }
    /// <summary>
    /// Reads the stored cost code list pointer without changing ownership.
    /// </summary>
    internal static unsafe CCostCodeListData* DereferenceCostCodeListData(NarrowBlock20* @this)
    {
        return *(CCostCodeListData**)@this;
    }
    /// <summary>
    /// Reads the first pointer field of the record and returns it as a block pointer.
    /// </summary>
    internal static unsafe NarrowBlock20* DereferenceChfToCik(NativeRecord043* @this)
    {
        return *(NarrowBlock20**)@this;
    }
    internal static unsafe void ReleasrenlaVioAuditItemBase(NativeRecord091* @this)
    {
        DestroyTakeoffAuditItemBase(@this);
    }
    internal static unsafe void ReleasrenlaVioAuditDimensionBase(NativeRecord090* @this)
    {
        DestroyTakeoffAuditDimensionBase(@this);
    }
    internal static unsafe void ReleasrenlaVioAuditActionBase(NativeRecord089* @this)
    {
        DestroyTakeoffAuditActionBase(@this);
    }
    /// <summary>
    /// Destroy-then-free for audit values with size 48; the slot is not cleared.
    /// </summary>
    internal static unsafe void ReleasrenlaVioAuditValues(NativeHandle09* @this)
    {
        CTakeoffAuditValues* _Ptr = *(CTakeoffAuditValues**)@this;
        if (_Ptr != null)
        {
            DestroyTakeoffAuditValues(_Ptr);
            delete((void*)_Ptr, 48UL);
        }
    }
    /// <summary>
    /// Returns the data source pointer stored at the start of the record.
    /// </summary>
    internal static unsafe CDataSourceInfo* DereferenceDataSourceInfo(NativeRecord07* @this)
    {
        return *(CDataSourceInfo**)@this;
    }
    internal static unsafe BggHandle* PassThroughBggValue(BggHandle* _Val)
    {
        return _Val;
    }
    internal static unsafe TakeoffAuditItemDeleter* CastToTakeoffAuditItemHolder(LongRecord76* @this)
    {
        return (TakeoffAuditItemDeleter*)@this;
    }
    internal static unsafe void ReplacrenlaVioAuditItemValues(TakeoffAuditItemDeleter* @this, CTakeoffAuditItemValues* _Ptr)
    {
        if (_Ptr != null)
        {
            DestroyTakeoffAuditItemValues(_Ptr);
            delete((void*)_Ptr, 136UL);
        }
    }
    internal static unsafe TakeoffAuditDimensionDeleter* CastToTakeoffAuditDimensionHolder(LongRecord74* @this)
    {
        return (TakeoffAuditDimensionDeleter*)@this;
    }
    /// <summary>
    /// Destroys and frees the given dimension values with size 120; the deleter is ignored.
    /// </summary>
    internal static unsafe void ReplacrenlaVioAuditDimensionValues(TakeoffAuditDimensionDeleter* @this, CTakeoffAuditDimensionValues* _Ptr)
    {
        if (_Ptr != null)
        {
            DestroyTakeoffAuditDimensionValues(_Ptr);
            delete((void*)_Ptr, 120UL);
        }
    }
    internal static unsafe TakeoffAuditActionDeleter* CastToTakeoffAuditActionHolder(LongRecord73* @this)
    {
        return (TakeoffAuditActionDeleter*)@this;
    }
    /// <summary>
    /// Destroys and frees the given action values with size 80; the deleter is ignored.
    /// </summary>
    internal static unsafe void ReplacrenlaVioAuditActionValues(TakeoffAuditActionDeleter* @this, CTakeoffAuditActionValues* _Ptr)
    {
        if (_Ptr != null)
        {
            DestroyTakeoffAuditActionValues(_Ptr);
            delete((void*)_Ptr, 80UL);
        }
    }
    internal static unsafe TakeoffAuditInfoDeleter* CastToTakeoffAuditInfoHolder(LongRecord75* @this)
    {
        return (TakeoffAuditInfoDeleter*)@this;
    }
    /// <summary>
    /// Destroys and frees the given audit info with size 80; null is ignored.
    /// </summary>
    internal static unsafe void ReplacrenlaVioAuditInfoValues(TakeoffAuditInfoDeleter* @this, CTakeoffAuditInfo* _Ptr)
    {
        if (_Ptr != null)
        {
            DestroyTakeoffAuditInfo(_Ptr);
            delete((void*)_Ptr, 80UL);
        }
    }
    internal static unsafe SubcontractorBidDeleter* CastToSubcontractorBidHolder(LongRecord72* @this)
    {
        return (SubcontractorBidDeleter*)@this;
    }
    /// <summary>
    /// Destroys and frees the given bid values with size 144; the wrapper is ignored.
    /// </summary>
    internal static unsafe void ReplaceSubcontractorBidValues(SubcontractorBidDeleter* @this, CSubcontractorBidValues* _Ptr)
    {
        if (_Ptr != null)
        {
            DestroySubcontractorBidValues(_Ptr);
            delete((void*)_Ptr, 144UL);
        }
    }
    internal static unsafe SelfPerformArgWrapper* CastToSelfPerformHolder(LongRecord59* @this)
    {
        return (SelfPerformArgWrapper*)@this;
    }
    /// <summary>
    /// Destroys and frees the given self-perform values with size 480; null is ignored.
    /// </summary>
    internal static unsafe void ReplaceSelfPerformValues(SelfPerformArgWrapper* @this, CSelfPerformValues* _Ptr)
    {
        if (_Ptr != null)
        {
            DestroySelfPerformValues(_Ptr);
            delete((void*)_Ptr, 480UL);
        }
    }
    internal static unsafe LocationDeleter* CastToLocationHolder(LongRecord35* @this)
    {
        return (LocationDeleter*)@this;
    }
    /// <summary>
    /// Destroys and frees the given location values with size 24; null is ignored.
    /// </summary>
    internal static unsafe void ReplaceLocationValues(LocationDeleter* @this, CLocationValues* _Ptr)
    {
        if (_Ptr != null)
        {
            DestroyLocationValues(_Ptr);
            delete((void*)_Ptr, 24UL);
        }
    }
    internal static unsafe AddressBookCompanyDeleter* CastToAddressBookCompanyHolder(SmallNativeBlock4* @this)
    {
        return (AddressBookCompanyDeleter*)@this;
    }
    /// <summary>
    /// Destroys and frees the given company values with size 48; null is ignored.
    /// </summary>
    internal static unsafe void ReplaceAddressBookCompanyValues(AddressBookCompanyDeleter* @this, CAddressBookCompanyValues* _Ptr)
    {
        if (_Ptr != null)
        {
            DestroyAddressBookCompanyValues(_Ptr);
            delete((void*)_Ptr, 48UL);
        }
    }
    /// <summary>
    /// Reinterprets the record address as an address book deleter, without conversion.
    /// </summary>
    internal static unsafe AddressBookDeleter* CastToAddressBookHolder(LongRecord81* @this)
    {
        return (AddressBookDeleter*)@this;
    }
}
