/*
 * Holds static helpers for two jobs: building the column sets of table-valued parameters, and
 * working on native containers of WBS definition handles. Each AddXColumns method appends one
 * column set to a DataColumnCollection. Depending on the builder, it picks the estimate or
 * standard set by the flag, ignores the flag, or throws NotSupportedException. The pointer helpers
 * treat each iterator, node handle and owner handle as one 64-bit slot at its start, and copy,
 * compare, swap or exchange that slot. Storage is allocated after a count check and a size split,
 * and owned WBS definition values are freed through ReleaseWbsDefinitionValues followed by a sized
 * delete.
 */
using ATL;
using b;
using kv.__l2;
using NativeInterop;
using DorriVia;
using DorriVia.Data;
using DorriVia.Data.EntityValues;
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Sized delete: the second argument is the block's byte count. Callers here pass 8, 32 or 48
    /// to match the object they free.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [DllImport("ucrtbased.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, ulong p1);

    /// <summary>
    /// Unsized overload, chosen by overload resolution whenever only a pointer is passed.
    /// </summary>
    [DllImport("vccorlib140d.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void delete(void* p0);

    /// <summary>
    /// Frees what a CWbsDefinitionValues holds but not the object itself. ResetWbsDefinitionOwner
    /// calls it first and then frees the 48-byte object, so the two steps must stay in that order.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [DllImport("DorriVia.DataAccess12d.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ReleaseWbsDefinitionValues(CWbsDefinitionValues* p0);

    /// <summary>
    /// Chooses the estimate or standard column set by isEstimate. AddRange adds each column, so
    /// calling this twice on one collection repeats the names and DataColumnCollection throws
    /// DuplicateNameException.
    /// </summary>
    internal static void AddRateTableDetailColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(RateTableDetailValues.EstimateDBCreateTableValuedParameterColumns());
        }
        else
        {
            columns.AddRange(RateTableDetailValues.StandardDBCreateTableValuedParameterColumns());
        }
    }

    /// <summary>
    /// Throws for any input, and neither argument is read. A caller routed here gets the exception
    /// rather than an empty column set.
    /// </summary>
    internal static void AddUnsupportedRateColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// isEstimate is not read: the estimate set is added for both values.
    /// </summary>
    internal static void AddSelfPerformColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(SelfPerformValues2.EstimateDBCreateTableValuedParameterColumns());
    }

    internal static void AddSpreadsheetFilterColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(SpreadsheetFilterValues.EstimateDBCreateTableValuedParameterColumns());
    }

    internal static void AddSpreadsheetItemOrderColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(SpreadsheetItemOrderValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Same estimate/standard choice as AddRateTableDetailColumns.
    /// </summary>
    internal static void AddSpreadsheetSequenceColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(SpreadsheetSequenceValues.EstimateDBCreateTableValuedParameterColumns());
        }
        else
        {
            columns.AddRange(SpreadsheetSequenceValues.StandardDBCreateTableValuedParameterColumns());
        }
    }

    internal static void AddSubcategoryColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(SubcategoryValues.EstimateDBCreateTableValuedParameterColumns());
        }
        else
        {
            columns.AddRange(SubcategoryValues.StandardDBCreateTableValuedParameterColumns());
        }
    }

    internal static void AddSubcontractorBidColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(SubcontractorBidValues.EstimateDBCreateTableValuedParameterColumns());
    }

    internal static void AddTakeoffAuditColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(TakeoffAuditValues.EstimateDBCreateTableValuedParameterColumns());
    }

    internal static void AddTakeoffAuditActionColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(TakeoffAuditActionValues.EstimateDBCreateTableValuedParameterColumns());
    }

    internal static void AddTakeoffAuditDimensionColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(TakeoffAuditDimensionValues.EstimateDBCreateTableValuedParameterColumns());
    }

    internal static void AddTakeoffAuditItemColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(TakeoffAuditItemValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// The flag is ignored here too, but the standard set is used for both values.
    /// </summary>
    internal static void AddTotalsPageTemplateColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(TotalsPageTemplateValues.StandardDBCreateTableValuedParameterColumns());
    }

    internal static void AddTotalsPageTemplateDetailColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(TotalsPageTemplateDetailValues.StandardDBCreateTableValuedParameterColumns());
    }

    internal static void AddUnitColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(UnitValues.EstimateDBCreateTableValuedParameterColumns());
        }
        else
        {
            columns.AddRange(UnitValues.StandardDBCreateTableValuedParameterColumns());
        }
    }

    /// <summary>
    /// Standard set only, whatever isEstimate holds.
    /// </summary>
    internal static void AddVariableColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(VariableValues.StandardDBCreateTableValuedParameterColumns());
    }

    internal static void AddWbsDefinitionColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(WbsDefinitionValues.EstimateDBCreateTableValuedParameterColumns());
        }
        else
        {
            columns.AddRange(WbsDefinitionValues.StandardDBCreateTableValuedParameterColumns());
        }
    }

    internal static void AddXmlStorageColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(XmlStorageValues.EstimateDBCreateTableValuedParameterColumns());
        }
        else
        {
            columns.AddRange(XmlStorageValues.StandardDBCreateTableValuedParameterColumns());
        }
    }

    /// <summary>
    /// Throws NotSupportedException for any input, like the other AddUnsupported builders.
    /// </summary>
    internal static void AddUnsupportedSpreadsheetColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        throw new NotSupportedException();
    }

    internal static void AddUnsupportedTakeoffColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        throw new NotSupportedException();
    }

    internal static void AddUnsupportedVariableColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        throw new NotSupportedException();
    }

    internal static void AddUnsupportedReportColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        throw new NotSupportedException();
    }

    internal static void AddUnsupportedSubtotalColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Standard set only, whatever isEstimate holds.
    /// </summary>
    internal static void AddStandardDBItemSequenceColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(StandardDBItemSequenceValues.StandardDBCreateTableValuedParameterColumns());
    }

    internal static void AddUnsupportedUnitColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        throw new NotSupportedException();
    }

    internal static void AddUnsupportedWbsColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        throw new NotSupportedException();
    }

    internal static void AddUnsupportedWorkColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        throw new NotSupportedException();
    }

    internal static void AddWbsValueColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(WbsValueValues.EstimateDBCreateTableValuedParameterColumns());
        }
        else
        {
            columns.AddRange(WbsValueValues.StandardDBCreateTableValuedParameterColumns());
        }
    }

    /// <summary>
    /// Estimate set only; the flag has no effect.
    /// </summary>
    internal static void AddReportLayoutColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(ReportLayoutValues.EstimateDBCreateTableValuedParameterColumns());
    }

    internal static void AddReportLayoutDetailColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(ReportLayoutDetailValues.EstimateDBCreateTableValuedParameterColumns());
    }

    internal static void AddSpreadsheetLayoutColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(SpreadsheetLayoutValues.EstimateDBCreateTableValuedParameterColumns());
    }

    internal static void AddSpreadsheetLayoutDetailColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(SpreadsheetLayoutDetailValues.EstimateDBCreateTableValuedParameterColumns());
    }

    internal static void AddUnitConversionSystemColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(UnitConversionSystemValues.EstimateDBCreateTableValuedParameterColumns());
    }

    internal static void AddUnitConversionColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(UnitConversionValues.EstimateDBCreateTableValuedParameterColumns());
    }

    internal static void AddDefaultSpreadsheetLayoutColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DefaultSpreadsheetLayoutValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Uses the single CreateTableValuedParameterColumns set, which has no estimate or standard
    /// variant, so the flag has no effect.
    /// </summary>
    internal static void AddEstimateItemColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(EstimateItemValues.CreateTableValuedParameterColumns());
    }

    internal static void AddStandardDBItemColumns(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(StandardDBItemValues.CreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Builds the whole chain on each call. It converts the native data source info to connection
    /// info, narrows that to the instance's connection info, wraps it in a new InstanceService and
    /// reads the login name. Nothing is cached between calls.
    /// </summary>
    internal static unsafe string ReadInstanceLoginName(CDataSourceInfo* dataSourceInfo)
    {
        return new InstanceService(ConnectionInfoNavigator.GetInstanceConnectionInfo(SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo))).ReadLoginName();
    }

    /// <summary>
    /// Writes the 64-bit time into the first eight bytes of the CTime and returns the same pointer,
    /// so calls can chain.
    /// </summary>
    internal static unsafe CTime* SetTimeValue(CTime* self, long time)
    {
        *(long*)self = time;
        return self;
    }

    /// <summary>
    /// Hands the OLE date's storage to bltb as a double pointer and returns bltb's int result
    /// unchanged.
    /// </summary>
    internal static unsafe int ConvertSystemTimeToOleDate(COleDateTime* self, _SYSTEMTIME* systimeSrc)
    {
        return bltb(systimeSrc, (double*)self);
    }

    internal static unsafe CWbsService* AssignWbsService(CWbsService* self, CWbsService* other)
    {
        return self;
    }

    internal static unsafe CWbsService* ReturnWbsService(CWbsService* self, CWbsService* other)
    {
        return self;
    }

    /// <summary>
    /// Reads the node address from the first eight bytes of self and returns the address 16 bytes
    /// past it; for example, a node at 0x1000 gives 0x1010. GetIteratorTarget, GetFirstNodePointer
    /// and GetHeadNodePointer use the same offset.
    /// </summary>
    internal static unsafe edm* GetNodeValuePointer(edl* self)
    {
        return (edm*)(*(long*)self + 16L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqualsIterator(edn* self, edn* _Right)
    {
        return *(long*)self != *(long*)_Right;
    }

    internal static unsafe edm* GetIteratorTarget(edn* self)
    {
        return (edm*)(*(long*)self + 16L);
    }

    /// <summary>
    /// Forwards the container unchanged to blur.
    /// </summary>
    internal static unsafe void ClearContainer(NativeRecord099* self)
    {
        blur(self);
    }

    /// <summary>
    /// Same test as NotEqualsIterator, applied to the other iterator type.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualIterator(edd* self, edd* _Right)
    {
        return *(long*)self != *(long*)_Right;
    }

    internal static unsafe edp* GetFirstNodePointer(edd* self)
    {
        return (edp*)(*(long*)self + 16L);
    }

    /// <summary>
    /// Forwards to blut with no check of self.
    /// </summary>
    internal static unsafe void ClearMapStorage(edq* self)
    {
        blut(self);
    }

    /// <summary>
    /// Forwards to blux with no check of self.
    /// </summary>
    internal static unsafe void ClearListStorage(edr* self)
    {
        blux(self);
    }

    /// <summary>
    /// Identity helpers like this one return their argument unchanged and read nothing through it.
    /// </summary>
    internal static unsafe edm* ReturnSelfPointer(edm* _Val)
    {
        return _Val;
    }

    internal static unsafe edm* GetHeadNodePointer(edl* self)
    {
        return (edm*)(*(long*)self + 16L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualsIterator(edn* self, edn* _Right)
    {
        // The exact negation of NotEqualsIterator on the same 64-bit slot.
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// Copies only the first eight bytes of self into target; any other bytes of target stay as
    /// they were.
    /// </summary>
    internal static unsafe edn* CopyIteratorState(edt* self, edn* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualsNodeIterator(edd* self, edd* _Right)
    {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// The iterator starts at whatever node address the list keeps in its first slot.
    /// </summary>
    internal static unsafe edd* CopyListToIterator(edr* self, edd* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    internal static unsafe edv* ReturnAllocator(edv* self)
    {
        return self;
    }

    /// <summary>
    /// Writes 0.0f into the first four bytes only.
    /// </summary>
    internal static unsafe edu* ResetFloatValue(edu* self)
    {
        *(float*)self = 0f;
        return self;
    }

    /// <summary>
    /// Stores the node address. _Plist is accepted but not kept, so the iterator carries no link
    /// back to its list.
    /// </summary>
    internal static unsafe edn* SetIteratorNode(edn* self, edw* _Pnode, edx* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Reinterprets the pointer; no bytes are read or written.
    /// </summary>
    internal static unsafe edy* AsNodeHandle(NativeRecord099* self)
    {
        return (edy*)self;
    }

    internal static unsafe edd* SetNodeHandle(edd* self, edz* _Pnode, eea* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe eec* AsEecHandle(eeb* self)
    {
        return (eec*)self;
    }

    internal static unsafe float* AsFloatPointer(edk* self)
    {
        return (float*)self;
    }

    /// <summary>
    /// Reads the first four bytes of self as a float; AsFloatPointer returns the address of those
    /// same bytes.
    /// </summary>
    internal static unsafe float ReadFloatValue(edk* self)
    {
        return *(float*)self;
    }

    internal static unsafe eed* AsEedHandle(edr* self)
    {
        return (eed*)self;
    }

    /// <summary>
    /// Same slot copy as CopyListToIterator, into an eee.
    /// </summary>
    internal static unsafe eee* CopyListToNode(edr* self, eee* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    /// <summary>
    /// Same pattern as SetIteratorNode: list is not kept.
    /// </summary>
    internal static unsafe eee* SetEeeNodeHandle(eee* self, edz* node, eea* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// The guard holds one 64-bit target. Zero means there is nothing to pass to blwg, so a guard
    /// that was never given a target does nothing here.
    /// </summary>
    internal static unsafe void ReleaseClearGuard4(edk._Clear_guard* self)
    {
        ulong guarded = (ulong)(*(long*)self);
        if (guarded != 0ul)
        {
            blwg(guarded);
        }
    }

    /// <summary>
    /// Gives the guard the target that ReleaseClearGuard4 later tests and passes on.
    /// </summary>
    internal static unsafe edk._Clear_guard* SetClearGuardTarget(edk._Clear_guard* self, edk* _Target_)
    {
        *(long*)self = (long)_Target_;
        return self;
    }

    internal static unsafe edy* AsEdyHandle(NativeBlock1242* self)
    {
        return (edy*)self;
    }

    /// <summary>
    /// The count limit that AllocateNodeArray checks. 2305843009213693951 times 8 is
    /// 18446744073709551608, the largest multiple of 8 that fits in a ulong.
    /// </summary>
    internal static unsafe ulong GetMaxSizeQ(edq* self)
    {
        return 2305843009213693951ul;
    }

    /// <summary>
    /// Checks the count before multiplying, so the byte size of 8-byte elements cannot wrap.
    /// </summary>
    internal static unsafe edd* AllocateNodeArray(eec* self, ulong _Count)
    {
        if (_Count > 2305843009213693951ul)
        {
            // Reached only when _Count is above the limit.
            atcj();
        }
        ulong size = _Count * 8ul;
        void* storage;
        // A zero count allocates nothing and returns null.
        if (size == 0ul)
        {
            storage = null;
        }
        else if (size >= 4096ul)
        {
            // Blocks of 4096 bytes or more go to arju and smaller ones to @new. For example, 512
            // elements need 4096 bytes and take this branch, while 511 need 4088 and take @new.
            storage = arju(size);
        }
        else
        {
            storage = @new(size);
        }
        return (edd*)storage;
    }

    internal static unsafe float* AsFloatPointerK(edk* self)
    {
        return (float*)self;
    }

    internal static unsafe eed* AsEedFromEeh(eeh* self)
    {
        return (eed*)self;
    }

    internal static unsafe edp* ReturnKeyValue(edp* _Val)
    {
        return _Val;
    }

    internal static unsafe float* AsFloatPointerU(edu* self)
    {
        return (float*)self;
    }

    internal static unsafe eec* AsEecFromEeb(eeb* self)
    {
        return (eec*)self;
    }

    /// <summary>
    /// Same 8-byte-element limit as GetMaxSizeQ.
    /// </summary>
    internal static unsafe ulong GetMaxSizeEec(eec* other)
    {
        return 2305843009213693951ul;
    }

    /// <summary>
    /// Same scheme for 32-byte elements. 576460752303423487 times 32 is 18446744073709551584, the
    /// largest multiple of 32 that fits in a ulong.
    /// </summary>
    internal static unsafe edz* AllocateEdzArray(eed* self, ulong _Count)
    {
        if (_Count > 576460752303423487ul)
        {
            atcj();
        }
        ulong size = _Count * 32ul;
        void* storage;
        if (size == 0ul)
        {
            storage = null;
        }
        else if (size >= 4096ul)
        {
            // Here 128 elements need 4096 bytes and take arju, while 127 need 4064 and take @new.
            storage = arju(size);
        }
        else
        {
            storage = @new(size);
        }
        return (edz*)storage;
    }

    internal static unsafe float* GetFloatPointerFromEdu(edu* self)
    {
        return (float*)self;
    }

    /// <summary>
    /// Empty: nothing is released for an eea.
    /// </summary>
    internal static unsafe void NoOpDestroyEea(eea* self)
    {
    }

    /// <summary>
    /// Zeroes the first eight bytes and returns self.
    /// </summary>
    internal static unsafe NativeHandle20* ZeroLongValue(NativeHandle20* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe edm* ReturnIdentityEdm(edm* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Empty: no element in the range is touched.
    /// </summary>
    internal static unsafe void NoOpRangeRelease(edd* _First, edd* _Last)
    {
    }

    /// <summary>
    /// Frees with a size of 32, the element size AllocateEdzArray uses; _Al is not read.
    /// </summary>
    internal static unsafe void FreeNodeStorage(eed* _Al, edz* _Ptr)
    {
        delete((void*)_Ptr, 32ul);
    }

    /// <summary>
    /// Copies the float at value into the first four bytes of self; tag and args are not read.
    /// </summary>
    internal static unsafe IntRecord10* SetFloatFromEek(IntRecord10* self, _Zero_then_variadic_args_t tag, _Zero_then_variadic_args_t* args, float* value)
    {
        *(float*)self = *value;
        return self;
    }

    /// <summary>
    /// Returns the node address stored at _It.
    /// </summary>
    internal static unsafe edd* DereferenceIterator(edd** _It)
    {
        return (edd*)(*(long*)_It);
    }

    /// <summary>
    /// Casts self to eeq and returns blyk's result for the key unchanged.
    /// </summary>
    internal static unsafe ulong FindKeyIndex(edu* self, edp* _Keyval)
    {
        return blyk((eeq*)self, _Keyval);
    }

    /// <summary>
    /// The opposite of CompareKeysLess for the same pair: when blyy(a, b) is true, this returns
    /// false. self is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsKeyNotLess(edu* self, edp* _Keyval1, edp* _Keyval2)
    {
        return !blyy(_Keyval1, _Keyval2);
    }

    /// <summary>
    /// Moves one 8-byte pointer; nothing is released.
    /// </summary>
    internal static unsafe void CopyNodePointer(edz** _Obj, edz** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    [SpecialName]
    internal static unsafe ecz* AssignFunctionObject(ecz* self, ecz* other)
    {
        return self;
    }

    internal static unsafe void NoOpDisposeEel(NativeBlock16Bytes03* self)
    {
    }

    /// <summary>
    /// Stores _Where as the iterator's node address; the list in self is not read.
    /// </summary>
    internal static unsafe eeo* SetListIteratorNode(edr* self, eeo* target, edz* _Where)
    {
        *(long*)target = (long)_Where;
        return target;
    }

    internal static unsafe eeq* AsEeqHandle(IntRecord10* self)
    {
        return (eeq*)self;
    }

    internal static unsafe ees* AsEesHandle(IntRecord05* self)
    {
        return (ees*)self;
    }

    /// <summary>
    /// Returns blyy's ordering of the two keys; self is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareKeysLess(ees* self, edp* _Left, edp* _Right)
    {
        return blyy(_Left, _Right);
    }

    /// <summary>
    /// Same store as SetIteratorNode; the list is dropped.
    /// </summary>
    internal static unsafe eeo* SetEeoNodeHandle(eeo* self, edz* node, eea* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe eet* SetEetNodeHandle(eet* self, edz* node, eea* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Matches the 32-byte-element limit in AllocateEdzArray.
    /// </summary>
    internal static unsafe ulong GetMaxSizeEdr(edr* self)
    {
        return 576460752303423487ul;
    }

    internal static unsafe edl* SetEdlNodeHandle(edl* self, edw* node, edx* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe eed* AsEedFromEdr(edr* self)
    {
        return (eed*)self;
    }

    /// <summary>
    /// Same 32-byte-element limit.
    /// </summary>
    internal static unsafe ulong GetMaxSizeEed(eed* other)
    {
        return 576460752303423487ul;
    }

    internal static unsafe eed* AsEedFromEeh2(eeh* self)
    {
        return (eed*)self;
    }

    /// <summary>
    /// Copies the float into the first four bytes of self; tag is not read.
    /// </summary>
    internal static unsafe IntRecord05* SetEerFloat(IntRecord05* self, _Zero_then_variadic_args_t tag, float* value)
    {
        *(float*)self = *value;
        return self;
    }

    internal static unsafe eed* ReturnEedSelf(eed* self, edv* other)
    {
        return self;
    }

    /// <summary>
    /// Copies the container's first slot into the iterator, so the iterator starts at the node
    /// address stored there.
    /// </summary>
    internal static unsafe SizedBlock8_49* CopyEdeFromEdi(SizedBlock8_49* self, NativeRecord099* _Cont)
    {
        *(long*)self = *(long*)_Cont;
        return self;
    }

    /// <summary>
    /// Reads the handle address held in the iterator's first slot.
    /// </summary>
    internal static unsafe NativeHandle19* DereferenceEdeHandle(SizedBlock8_49* _It)
    {
        return (NativeHandle19*)(*(long*)_It);
    }

    internal static unsafe ecz* ReturnFunctionObject(ecz* self, ecz* _Func)
    {
        return self;
    }

    /// <summary>
    /// Zeroes the first eight bytes; tag is not read.
    /// </summary>
    internal static unsafe LongRecord88* ZeroBvlValue(LongRecord88* self, _Zero_then_variadic_args_t tag)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe NativeHandle19* ReturnDwvPointer(NativeHandle19* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// The allocator is not read; the handle is destroyed through DeleteWbsDefinition.
    /// </summary>
    internal static unsafe void DestroyDwvNode(edy* allocator, NativeHandle19* _Ptr)
    {
        DeleteWbsDefinition(_Ptr);
    }

    internal static unsafe edv* ReturnEdvArg(edv* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void NoOpReleaseEdz(edz** _Obj)
    {
    }

    internal static unsafe void NoOpRangeEdd(edd** _First, edd** _Last)
    {
    }

    internal static unsafe edz** ReturnEdzPointerPtr(edz** _Val)
    {
        return _Val;
    }

    internal static unsafe edz** ReturnEdzArg(edz** _Arg)
    {
        return _Arg;
    }

    internal static unsafe edp* ReturnEdpValue(edp* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Reads the old value before writing the new one, so the caller gets back what _Val held. For
    /// example, _Val holding A and _New_val holding B leaves _Val at B and returns A; _New_val
    /// keeps B.
    /// </summary>
    internal static unsafe edz* ExchangeNodePointer(edz** _Val, void** _New_val)
    {
        long result = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (edz*)result;
    }

    internal static unsafe edy* ReturnEdyArg(edy* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same exchange for a NativeHandle19 slot.
    /// </summary>
    internal static unsafe NativeHandle19* ExchangeDwvPointer(NativeHandle19** _Val, void** _New_val)
    {
        long result = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (NativeHandle19*)result;
    }

    internal static unsafe void CopyEdzPointer(edz** _Obj, edz** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    internal static unsafe eea* ReturnEeaArg(eea* _Val)
    {
        return _Val;
    }

    internal static unsafe edx* ReturnEdxArg(edx* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Destroys first, then frees the 8-byte handle only when bit 0 of flags is set: flags 1 or 3
    /// free it, while 0 or 2 leave the storage to the caller. self is returned either way.
    /// </summary>
    internal static unsafe void* ReleaseDwvStorage(NativeHandle19* self, uint flags)
    {
        DeleteWbsDefinition(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 8ul);
        }
        return (void*)self;
    }

    [SpecialName]
    internal static unsafe edy* AssignEdyValue(edy* self, edy* other)
    {
        return self;
    }

    /// <summary>
    /// Same read as DereferenceEdeHandle.
    /// </summary>
    internal static unsafe NativeHandle19* DereferenceEdeNode(SizedBlock8_49* self)
    {
        return (NativeHandle19*)(*(long*)self);
    }

    internal static unsafe SizedBlock8_49* CopyEdiToEde(NativeRecord099* self, SizedBlock8_49* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    /// <summary>
    /// Stores the node address; container is not kept.
    /// </summary>
    internal static unsafe SizedBlock8_49* SetEdeNodeWithBase(SizedBlock8_49* self, NativeHandle19* node, _Container_base0* container)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Stores _Parg as the element address; _Pvector is not kept.
    /// </summary>
    internal static unsafe SizedBlock8_24* SetEeyVectorPointer(SizedBlock8_24* self, NativeHandle19* _Parg, _Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        return self;
    }

    internal static unsafe eec* ReturnEecHandle(eec* self, edv* other)
    {
        return self;
    }

    /// <summary>
    /// Forwards both pointers to bmbh and returns its result.
    /// </summary>
    internal static unsafe NativeHandle19* GetDwvFromEdi(NativeRecord099* self, NativeHandle19* target)
    {
        return bmbh(self, target);
    }

    internal static unsafe void NoOpRangeEde(SizedBlock8_49* _First, SizedBlock8_49* _Last)
    {
    }

    internal static unsafe eeo* ReturnEeoArg(eeo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe edd* ReturnEddArg(edd* _Arg)
    {
        return _Arg;
    }

    internal static unsafe edy* ReturnEdyPointer(edy* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeHandle19** ReturnDwvPointerPtr(NativeHandle19** _Arg)
    {
        return _Arg;
    }

    internal static unsafe edz** ReturnEdzPointerArg(edz** _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeHandle19* ReturnDwvPtr(NativeHandle19* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe eew* ReturnEewArg(eew* _Val)
    {
        return _Val;
    }

    internal static unsafe NativeHandle19* ReturnDwvArg(NativeHandle19* _Arg)
    {
        return _Arg;
    }

    internal static unsafe edd* ReturnEddValue(edd* _Val)
    {
        return _Val;
    }

    internal static unsafe edy* ReturnEdyHandle(edy* self)
    {
        return self;
    }

    internal static unsafe NativeHandle19* ReturnDwvObject(NativeHandle19* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Takes the pointer out of _Right and zeroes _Right before resetting self, so only self holds
    /// it afterwards. If both arguments are the same handle, the zero write clears self,
    /// ResetWbsDefinitionOwner then sees a null previous, stores the pointer back and releases
    /// nothing.
    /// </summary>
    internal static unsafe NativeHandle19* MoveAssignDwvOwner(NativeHandle19* self, NativeHandle19* _Right)
    {
        CWbsDefinitionValues* owned = (CWbsDefinitionValues*)(*(long*)_Right);
        *(long*)_Right = 0L;
        ResetWbsDefinitionOwner(self, owned);
        return self;
    }

    /// <summary>
    /// Delegates to SwapDwvOwners; nothing is released.
    /// </summary>
    internal static unsafe void SwapDwvPointers(NativeHandle19* _Left, NativeHandle19* _Right)
    {
        SwapDwvOwners(_Left, _Right);
    }

    /// <summary>
    /// Stores the new pointer first, then frees the old one: ReleaseWbsDefinitionValues frees what
    /// it holds, and the sized delete frees the 48-byte object. A null previous skips both calls,
    /// so a zeroed handle can be reset without any release.
    /// </summary>
    internal static unsafe void ResetWbsDefinitionOwner(NativeHandle19* self, CWbsDefinitionValues* _Ptr)
    {
        CWbsDefinitionValues* previous = (CWbsDefinitionValues*)(*(long*)self);
        *(long*)self = (long)_Ptr;
        if (previous != null)
        {
            ReleaseWbsDefinitionValues(previous);
            delete((void*)previous, 48ul);
        }
    }

    /// <summary>
    /// A three-step swap through a temporary. Neither pointer is released or tested for null.
    /// </summary>
    internal static unsafe void SwapDwvOwners(NativeHandle19* self, NativeHandle19* _Right)
    {
        CWbsDefinitionValues* previous = (CWbsDefinitionValues*)(*(long*)self);
        *(long*)self = *(long*)_Right;
        *(long*)_Right = (long)previous;
    }

    internal static unsafe void NoOpRangeDwv(NativeRecord099* self, NativeHandle19* first, NativeHandle19* last)
    {
    }

    /// <summary>
    /// Same 8-byte-element limit as AllocateDwvArray checks.
    /// </summary>
    internal static unsafe ulong GetMaxSizeEdi(NativeRecord099* self)
    {
        return 2305843009213693951ul;
    }

    internal static unsafe edy* AsEdyFromEdi(NativeRecord099* self)
    {
        return (edy*)self;
    }

    internal static unsafe ulong GetMaxSizeEdy(edy* other)
    {
        return 2305843009213693951ul;
    }

    internal static unsafe edy* AsEdyFromEeg(NativeBlock1242* self)
    {
        return (edy*)self;
    }

    internal static unsafe void NoOpSwapDwx(WbsDefinitionArgWrapper* _Left, WbsDefinitionArgWrapper* _Right)
    {
    }

    /// <summary>
    /// Forwards to AssignWbsDefinition.
    /// </summary>
    internal static unsafe void ConstructDwvFrom(NativeHandle19* _Obj, NativeHandle19* source)
    {
        AssignWbsDefinition(_Obj, source);
    }

    /// <summary>
    /// Dereferences the count and forwards it to AllocateDwvArray, which applies the limit check.
    /// </summary>
    internal static unsafe NativeHandle19* AllocateDwvFromCount(edy* _Al, ulong* _Count)
    {
        return AllocateDwvArray(_Al, *_Count);
    }

    /// <summary>
    /// The allocator is not read; construction is AssignWbsDefinition from source.
    /// </summary>
    internal static unsafe void ConstructDwvAt(edy* allocator, NativeHandle19* _Ptr, NativeHandle19* source)
    {
        AssignWbsDefinition(_Ptr, source);
    }

    internal static unsafe NativeHandle19* DereferenceDwvIterator(NativeHandle19** _It)
    {
        return (NativeHandle19*)(*(long*)_It);
    }

    internal static unsafe NativeHandle19** ReturnDwvIteratorArg(NativeHandle19** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same read-then-write exchange as ExchangeNodePointer, returning the previous
    /// CWbsDefinitionValues pointer.
    /// </summary>
    internal static unsafe CWbsDefinitionValues* ExchangeWbsDefinitionPointer(CWbsDefinitionValues** _Val, CWbsDefinitionValues** _New_val)
    {
        long result = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (CWbsDefinitionValues*)result;
    }

    internal static unsafe NativeHandle19* AllocateDwvArray(edy* self, ulong _Count)
    {
        if (_Count > 2305843009213693951ul)
        {
            atcj();
        }
        ulong size = _Count * 8ul;
        void* storage;
        if (size == 0ul)
        {
            storage = null;
        }
        else if (size >= 4096ul)
        {
            storage = arju(size);
        }
        else
        {
            storage = @new(size);
        }
        return (NativeHandle19*)storage;
    }

    internal static unsafe WbsDefinitionArgWrapper* ReturnDwxArg(WbsDefinitionArgWrapper* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeHandle19* ReturnDwvValue(NativeHandle19* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Always throws. The new exception carries both the one that failed the load and the one
    /// raised afterwards.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Always throws, so control never returns to the caller.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    /// <summary>
    /// Like ThrowModuleLoadException, but keeps innerException as the cause.
    /// </summary>
    internal static void ThrowModuleLoadExceptionWithInner(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Only registers the handler; it runs when ModuleUninitializer raises its event.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        // Returns false when __scrt_native_dllmain_reason is 0 or 1, and true for any other value.
        return __scrt_native_dllmain_reason switch
        {
            0u => false, 
            1u => false, 
            _ => true, 
        };
    }

    [SecuritySafeCritical]
    internal static unsafe int KeepManagedAlive(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }
}
