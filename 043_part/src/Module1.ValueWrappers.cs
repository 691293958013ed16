/*
 * Connects native object layouts to managed SQL Server client objects and message dialogs, using
 * raw pointer-sized slots as the shared state between the two sides. Each slot holds one of three
 * things: a native pointer (CSqlCommand, CSqlDataReader or one of the C*Values collections), a
 * GCHandle value that keeps a managed SqlCommand, SqlConnection or SqlDataReader reachable, or
 * zero for empty. Construct, move, swap and release helpers follow one ownership rule: whoever
 * holds the nonzero slot destroys and deletes it, and moving or releasing ownership zeroes the
 * source slot. A GCHandle slot must be filled by an Allocate helper before any Get or Has call,
 * and must be freed exactly once. The remaining members copy bytes in native buffers, read
 * connection settings, and turn native data source info and string buffers into managed values for
 * dialogs.
 */
#pragma warning disable 1699
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    #region Native imports

    /// <summary>
    /// Sized native delete. In this file callers pass 8 bytes for data reader objects and for
    /// single-slot handle wrappers, and 16 bytes for CSqlCommand objects, so the size must match
    /// the object being freed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, ulong p1);

    /// <summary>
    /// Returns the character array behind a native string buffer. The dialog methods below pass it
    /// to new string(char*), which copies characters up to the first null character into a managed
    /// string.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* GetNativeStringChars(ATL.NativeStringData* p0);

    /// <summary>
    /// Native string comparison. AreAnsiStringsEqual treats a return of zero as a match.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CompareNativeString(ATL.AtlStringBuffer* p0, char* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);

    #endregion

    #region Value collection pointer helpers

#pragma warning disable 1591
    /// <summary>
    /// Writes the collection pointer held in *h into the first pointer-sized slot of c and returns
    /// c so the call can be chained. The tag and _Val1 arguments only pick this overload and are
    /// not read, so the record takes over whatever pointer *h held, including null.
    /// </summary>
    internal static unsafe NativeInterop.LongRecord36* CreateMaterialClassValuesWrapper(NativeInterop.LongRecord36* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.MaterialClassIteratorBase* _Val1, CMaterialClassValues** h)
    {
        *(CMaterialClassValues**)c = *h;
        return c;
    }

    /// <summary>
    /// Identity helper that returns the same address without dereferencing it, so a null argument
    /// comes back as null.
    /// </summary>
    internal static unsafe NativeInterop.ModelValuesIteratorBase* ForwardModelValuesWrapper(NativeInterop.ModelValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same pattern as the material class wrapper: the LongRecord45 slot receives the CModelValues
    /// pointer read from *h.
    /// </summary>
    internal static unsafe NativeInterop.LongRecord45* CreateModelValuesWrapper(NativeInterop.LongRecord45* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.ModelValuesIteratorBase* _Val1, CModelValues** h)
    {
        *(CModelValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.ModelFieldValuesIteratorBase* ForwardModelFieldValuesWrapper(NativeInterop.ModelFieldValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the CModelFieldValues pointer from *h into the record's first slot. The record does
    /// not copy the collection; it shares the pointer that *h holds.
    /// </summary>
    internal static unsafe NativeInterop.LongRecord39* CreateModelFieldValuesWrapper(NativeInterop.LongRecord39* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.ModelFieldValuesIteratorBase* _Val1, CModelFieldValues** h)
    {
        *(CModelFieldValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.ModelFormulaValuesIteratorBase* ForwardModelFormulaValuesWrapper(NativeInterop.ModelFormulaValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.LongRecord40* CreateModelFormulaValuesWrapper(NativeInterop.LongRecord40* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.ModelFormulaValuesIteratorBase* _Val1, CModelFormulaValues** h)
    {
        *(CModelFormulaValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.ModelListItemValuesIteratorBase* ForwardModelListItemValuesWrapper(NativeInterop.ModelListItemValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.LongRecord43* CreateModelListItemValuesWrapper(NativeInterop.LongRecord43* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.ModelListItemValuesIteratorBase* _Val1, CModelListItemValues** h)
    {
        *(CModelListItemValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.PhaseValuesIteratorBase* ForwardPhaseValuesWrapper(NativeInterop.PhaseValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the phase collection pointer into the LongRecord52 slot. *h itself is left unchanged,
    /// so two places now hold the same pointer until one of them is cleared.
    /// </summary>
    internal static unsafe NativeInterop.LongRecord52* CreatePhaseValuesWrapper(NativeInterop.LongRecord52* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.PhaseValuesIteratorBase* _Val1, CPhaseValues** h)
    {
        *(CPhaseValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.UnitValuesIteratorBase* ForwardUnitValuesWrapper(NativeInterop.UnitValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.LongRecord84* CreateUnitValuesWrapper(NativeInterop.LongRecord84* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.UnitValuesIteratorBase* _Val1, CUnitValues** h)
    {
        *(CUnitValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.WbsValueValuesIteratorBase* ForwardWbsValueValuesWrapper(NativeInterop.WbsValueValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.LongRecord88* CreateWbsValueValuesWrapper(NativeInterop.LongRecord88* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.WbsValueValuesIteratorBase* _Val1, CWbsValueValues** h)
    {
        *(CWbsValueValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.ItemBomValuesIteratorBase* ForwardItemBomValuesWrapper(NativeInterop.ItemBomValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the bill-of-materials collection pointer into the record. Like the other Create
    /// helpers, it writes only the first eight bytes of the record on a 64-bit layout.
    /// </summary>
    internal static unsafe NativeInterop.LongRecord28* CreateItemBomValuesWrapper(NativeInterop.LongRecord28* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.ItemBomValuesIteratorBase* _Val1, CItemBomValues** h)
    {
        *(CItemBomValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.ModelFieldValueValuesIteratorBase* ForwardModelFieldValueValuesWrapper(NativeInterop.ModelFieldValueValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.LongRecord38* CreateModelFieldValueValuesWrapper(NativeInterop.LongRecord38* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.ModelFieldValueValuesIteratorBase* _Val1, CModelFieldValueValues** h)
    {
        *(CModelFieldValueValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.ModelTakeoffPassValuesIteratorBase* ForwardModelTakeoffPassValuesWrapper(NativeInterop.ModelTakeoffPassValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.LongRecord44* CreateModelTakeoffPassValuesWrapper(NativeInterop.LongRecord44* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.ModelTakeoffPassValuesIteratorBase* _Val1, CModelTakeoffPassValues** h)
    {
        *(CModelTakeoffPassValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.ModelVariablePassValuesIteratorBase* ForwardModelVariablePassValuesWrapper(NativeInterop.ModelVariablePassValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.LongRecord46* CreateModelVariablePassValuesWrapper(NativeInterop.LongRecord46* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.ModelVariablePassValuesIteratorBase* _Val1, CModelVariablePassValues** h)
    {
        *(CModelVariablePassValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.ModelVariableValueValuesIteratorBase* ForwardModelVariableValueValuesWrapper(NativeInterop.ModelVariableValueValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.LongRecord47* CreateModelVariableValueValuesWrapper(NativeInterop.LongRecord47* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.ModelVariableValueValuesIteratorBase* _Val1, CModelVariableValueValues** h)
    {
        *(CModelVariableValueValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.OverlineValuesIteratorBase* ForwardOverlineValuesWrapper(NativeInterop.OverlineValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.LongRecord51* CreateOverlineValuesWrapper(NativeInterop.LongRecord51* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.OverlineValuesIteratorBase* _Val1, COverlineValues** h)
    {
        *(COverlineValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.FormulaValuesIteratorBase* ForwardFormulaValuesWrapper(NativeInterop.FormulaValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the formula collection pointer from *h into the LongRecord24 slot and returns the
    /// record address.
    /// </summary>
    internal static unsafe NativeInterop.LongRecord24* CreateFormulaValuesWrapper(NativeInterop.LongRecord24* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.FormulaValuesIteratorBase* _Val1, CFormulaValues** h)
    {
        *(CFormulaValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.FormulaTableValuesIteratorBase* ForwardFormulaTableValuesWrapper(NativeInterop.FormulaTableValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.LongRecord23* CreateFormulaTableValuesWrapper(NativeInterop.LongRecord23* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.FormulaTableValuesIteratorBase* _Val1, CFormulaTableValues** h)
    {
        *(CFormulaTableValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.ItemTableValuesIteratorBase* ForwardItemTableValuesWrapper(NativeInterop.ItemTableValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.LongRecord33* CreateItemTableValuesWrapper(NativeInterop.LongRecord33* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.ItemTableValuesIteratorBase* _Val1, CItemTableValues** h)
    {
        *(CItemTableValues**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.ItemTableDetailValuesIteratorBase* ForwardItemTableDetailValuesWrapper(NativeInterop.ItemTableDetailValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.LongRecord31* CreateItemTableDetailValuesWrapper(NativeInterop.LongRecord31* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.ItemTableDetailValuesIteratorBase* _Val1, CItemTableDetailValues** h)
    {
        *(CItemTableDetailValues**)c = *h;
        return c;
    }

    /// <summary>
    /// Exchange step: saves the current pointer, stores the pointer read from *_New_val into *_Val,
    /// and returns the old one. For example, if the slot holds A and *_New_val holds B, the slot
    /// ends with B and A is returned. *_New_val is not cleared and the old pointer is not deleted,
    /// so the caller now owns A.
    /// </summary>
    internal static unsafe CItemTableDetailValues* SwapItemTableDetailValuesPointer(CItemTableDetailValues** _Val, void** _New_val)
    {
        CItemTableDetailValues* _Old_val = (*_Val);
        (*_Val) = ((CItemTableDetailValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CItemTableValues* SwapItemTableValuesPointer(CItemTableValues** _Val, void** _New_val)
    {
        CItemTableValues* _Old_val = (*_Val);
        (*_Val) = ((CItemTableValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CFormulaTableValues* SwapFormulaTableValuesPointer(CFormulaTableValues** _Val, void** _New_val)
    {
        CFormulaTableValues* _Old_val = (*_Val);
        (*_Val) = ((CFormulaTableValues*)(*_New_val));
        return _Old_val;
    }

    /// <summary>
    /// Same exchange for formula collections. The cast from void* is unchecked, so *_New_val must
    /// really point to a CFormulaValues.
    /// </summary>
    internal static unsafe CFormulaValues* SwapFormulaValuesPointer(CFormulaValues** _Val, void** _New_val)
    {
        CFormulaValues* _Old_val = (*_Val);
        (*_Val) = ((CFormulaValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe COverlineValues* SwapOverlineValuesPointer(COverlineValues** _Val, void** _New_val)
    {
        COverlineValues* _Old_val = (*_Val);
        (*_Val) = ((COverlineValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CModelVariableValueValues* SwapModelVariableValueValuesPointer(CModelVariableValueValues** _Val, void** _New_val)
    {
        CModelVariableValueValues* _Old_val = (*_Val);
        (*_Val) = ((CModelVariableValueValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CModelVariablePassValues* SwapModelVariablePassValuesPointer(CModelVariablePassValues** _Val, void** _New_val)
    {
        CModelVariablePassValues* _Old_val = (*_Val);
        (*_Val) = ((CModelVariablePassValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CModelTakeoffPassValues* SwapModelTakeoffPassValuesPointer(CModelTakeoffPassValues** _Val, void** _New_val)
    {
        CModelTakeoffPassValues* _Old_val = (*_Val);
        (*_Val) = ((CModelTakeoffPassValues*)(*_New_val));
        return _Old_val;
    }

    /// <summary>
    /// Exchanges a CModelFieldValueValues pointer. It reads and writes *_Val exactly as the other
    /// Swap helpers do.
    /// </summary>
    internal static unsafe CModelFieldValueValues* SwapModelFieldValueValuesPointer(CModelFieldValueValues** _Val, void** _New_val)
    {
        CModelFieldValueValues* _Old_val = *_Val;
        (*_Val) = ((CModelFieldValueValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CItemBomValues* SwapItemBomValuesPointer(CItemBomValues** _Val, void** _New_val)
    {
        CItemBomValues* _Old_val = (*_Val);
        (*_Val) = ((CItemBomValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CWbsValueValues* SwapWbsValueValuesPointer(CWbsValueValues** _Val, void** _New_val)
    {
        CWbsValueValues* _Old_val = (*_Val);
        (*_Val) = ((CWbsValueValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CUnitValues* SwapUnitValuesPointer(CUnitValues** _Val, void** _New_val)
    {
        CUnitValues* _Old_val = (*_Val);
        (*_Val) = ((CUnitValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CPhaseValues* SwapPhaseValuesPointer(CPhaseValues** _Val, void** _New_val)
    {
        CPhaseValues* _Old_val = (*_Val);
        (*_Val) = ((CPhaseValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CModelListItemValues* SwapModelListItemValuesPointer(CModelListItemValues** _Val, void** _New_val)
    {
        CModelListItemValues* _Old_val = (*_Val);
        (*_Val) = ((CModelListItemValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CModelFormulaValues* SwapModelFormulaValuesPointer(CModelFormulaValues** _Val, void** _New_val)
    {
        CModelFormulaValues* _Old_val = (*_Val);
        (*_Val) = ((CModelFormulaValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CModelFieldValues* SwapModelFieldValuesPointer(CModelFieldValues** _Val, void** _New_val)
    {
        CModelFieldValues* _Old_val = (*_Val);
        (*_Val) = ((CModelFieldValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CModelValues* SwapModelValuesPointer(CModelValues** _Val, void** _New_val)
    {
        CModelValues* _Old_val = (*_Val);
        (*_Val) = ((CModelValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CMaterialClassValues* SwapMaterialClassValuesPointer(CMaterialClassValues** _Val, void** _New_val)
    {
        CMaterialClassValues* _Old_val = (*_Val);
        (*_Val) = ((CMaterialClassValues*)(*_New_val));
        return _Old_val;
    }

    /// <summary>
    /// Estimate item, city cost index and addon collections have a Swap helper here but no Create
    /// helper in this group.
    /// </summary>
    internal static unsafe CEstimateItemValues* SwapEstimateItemValuesPointer(CEstimateItemValues** _Val, void** _New_val)
    {
        CEstimateItemValues* _Old_val = (*_Val);
        (*_Val) = ((CEstimateItemValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CCityCostIndexValues* SwapCityCostIndexValuesPointer(CCityCostIndexValues** _Val, void** _New_val)
    {
        CCityCostIndexValues* _Old_val = (*_Val);
        (*_Val) = ((CCityCostIndexValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CAddonBasisValues* SwapAddonBasisValuesPointer(CAddonBasisValues** _Val, void** _New_val)
    {
        CAddonBasisValues* _Old_val = (*_Val);
        (*_Val) = ((CAddonBasisValues*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CAddonValues* SwapAddonValuesPointer(CAddonValues** _Val, void** _New_val)
    {
        CAddonValues* _Old_val = (*_Val);
        (*_Val) = ((CAddonValues*)(*_New_val));
        return _Old_val;
    }

    /// <summary>
    /// Returns the pointer-to-pointer unchanged. The Forward*Pointer helpers that follow all do the
    /// same for their own collection types.
    /// </summary>
    internal static unsafe CAddonValues** ForwardAddonValuesPointer(CAddonValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CAddonBasisValues** ForwardAddonBasisValuesPointer(CAddonBasisValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CCityCostIndexValues** ForwardCityCostIndexValuesPointer(CCityCostIndexValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CEstimateItemValues** ForwardEstimateItemValuesPointer(CEstimateItemValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CMaterialClassValues** ForwardMaterialClassValuesPointer(CMaterialClassValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CModelValues** ForwardModelValuesPointer(CModelValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CModelFieldValues** ForwardModelFieldValuesPointer(CModelFieldValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CModelFormulaValues** ForwardModelFormulaValuesPointer(CModelFormulaValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CModelListItemValues** ForwardModelListItemValuesPointer(CModelListItemValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CPhaseValues** ForwardPhaseValuesPointer(CPhaseValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CUnitValues** ForwardUnitValuesPointer(CUnitValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CWbsValueValues** ForwardWbsValueValuesPointer(CWbsValueValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CItemBomValues** ForwardItemBomValuesPointer(CItemBomValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CModelFieldValueValues** ForwardModelFieldValueValuesPointer(CModelFieldValueValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CModelTakeoffPassValues** ForwardModelTakeoffPassValuesPointer(CModelTakeoffPassValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CModelVariablePassValues** ForwardModelVariablePassValuesPointer(CModelVariablePassValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CModelVariableValueValues** ForwardModelVariableValueValuesPointer(CModelVariableValueValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe COverlineValues** ForwardOverlineValuesPointer(COverlineValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CFormulaValues** ForwardFormulaValuesPointer(CFormulaValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CFormulaTableValues** ForwardFormulaTableValuesPointer(CFormulaTableValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CItemTableValues** ForwardItemTableValuesPointer(CItemTableValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CItemTableDetailValues** ForwardItemTableDetailValuesPointer(CItemTableDetailValues** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The U1 marshaling returns the bool as a single byte to native callers. Any nonzero
    /// comparison result, negative or positive, gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreAnsiStringsEqual(ATL.AtlStringBuffer* str1, char* psz2)
    {
        return CompareNativeString(str1, psz2) == 0;
    }
#pragma warning restore 1591

    #endregion

    #region CSqlConnection Native struct definitions and methods

#pragma warning disable 1591
    /// <summary>
    /// Reinterprets the same address with no offset. Code that reads it as CDataSourceInfo
    /// therefore sees the bytes at the start of the connection object.
    /// </summary>
    internal static unsafe CDataSourceInfo* ToDataSourceInfo(CSqlConnection* c) => ((CDataSourceInfo*)(c));

    internal static unsafe CDataSourceInfo* CastToDataSourceInfo(CSqlConnection* c) => ((CDataSourceInfo*)(c));

    /// <summary>
    /// Tears down the handle wrapper first. Then, only when bit 0 of flags is set, it frees the
    /// 8-byte slot. For example, flags 1 destroys and frees, flags 0 or 2 only destroys. The
    /// returned address must not be dereferenced after a freeing call.
    /// </summary>
    internal static unsafe void* DisposeSqlCommandWrapper(msclr.SqlCommandManagedHandle* c, uint flags)
    {
        DestroySqlCommandManagedHandle(c);
        if ((flags & 1u) != 0u)
        {
            delete((void*)c, 8ul);
        }
        return (void*)c;
    }

    /// <summary>
    /// GCHandle.Alloc creates a normal handle, which keeps the reader reachable by the garbage
    /// collector until the handle is freed. The handle's integer value goes into the wrapper's
    /// first slot, and a matching free call is required or the reader stays alive.
    /// </summary>
    internal static unsafe msclr.DataReaderManagedHandle* AllocateDataReaderHandle(msclr.DataReaderManagedHandle* c, System.Data.SqlClient.SqlDataReader _ptr)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(_ptr);
        *(void**)c = handle.ToPointer();
        return c;
    }

    /// <summary>
    /// Treats the holder's slot as a 64-bit integer. Zero means empty and nothing happens.
    /// Otherwise the CSqlDataReader is destroyed and its 8 bytes are returned to the native heap.
    /// </summary>
    internal static unsafe void ReleaseDataReaderPointer(NativeInterop.NarrowBlock76* c)
    {
        ulong i = *(ulong*)c;
        if (i != 0)
        {
            CSqlDataReader* p = ((CSqlDataReader*)(i));
            DestroySqlDataReader(p);
            delete((void*)p, 8ul);
        }
    }

    /// <summary>
    /// Rebuilds the GCHandle from the stored 64-bit value, frees it, and then zeroes the slot. The
    /// slot must hold a live handle: a zero value makes the IntPtr-to-GCHandle conversion throw
    /// InvalidOperationException.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeDataReaderGCHandle(DataReaderGCHandle* c)
    {
        IntPtr p = new IntPtr(*(long*)c);
        GCHandle gch = (GCHandle)p;
        gch.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Same allocation as AllocateDataReaderHandle, but it writes into a DataReaderGCHandle slot.
    /// FreeDataReaderGCHandle is the matching release.
    /// </summary>
    internal static unsafe DataReaderGCHandle* AllocateDataReaderGCHandle(DataReaderGCHandle* c, System.Data.SqlClient.SqlDataReader t)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(t);
        *(void**)c = handle.ToPointer();
        return c;
    }

    /// <summary>
    /// Pointer reinterpretation at the same address. The iterator base view shares the first slot
    /// with the LongRecord67 wrapper.
    /// </summary>
    internal static unsafe NativeInterop.DataReaderIteratorBase* CastToDataReaderIteratorBase(NativeInterop.LongRecord67* c)
    {
        return ((NativeInterop.DataReaderIteratorBase*)(c));
    }

    /// <summary>
    /// Null-checked destroy and free of a data reader. The c argument is not read, so this works
    /// for any holder.
    /// </summary>
    internal static unsafe void ReleaseDataReaderRef(NativeInterop.DataReaderIteratorBase* c, CSqlDataReader* _Ptr)
    {
        if (_Ptr != null)
        {
            DestroySqlDataReader(_Ptr);
            delete((void*)_Ptr, 8ul);
        }
    }

    /// <summary>
    /// Resolves the stored handle to its target and casts it to SqlCommand. A handle whose target
    /// is null returns null, and a handle that has already been freed makes Target throw
    /// InvalidOperationException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Data.SqlClient.SqlCommand GetSqlCommandFromHandle(SqlCommandGCHandle* c)
    {
        IntPtr p = new IntPtr(*(long*)c);
        GCHandle gch = (GCHandle)p;
        return (System.Data.SqlClient.SqlCommand)gch.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeSqlCommandGCHandle(SqlCommandGCHandle* c)
    {
        IntPtr p = new IntPtr(*(long*)c);
        GCHandle gch = (GCHandle)p;
        gch.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Reads the managed-handle wrapper as a SqlCommandGCHandle, because both keep the GCHandle
    /// value in their first slot. Returns true only while the handle's target is a non-null
    /// SqlCommand.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasSqlCommandTarget(msclr.SqlCommandManagedHandle* c)
    {
        return GetSqlCommandFromHandle((SqlCommandGCHandle*)c) != null;
    }

    /// <summary>
    /// Same bit-0 rule as DisposeSqlCommandWrapper: the reader is always destroyed, and its 8 bytes
    /// are freed only when flags has bit 0 set.
    /// </summary>
    internal static unsafe void* DeleteSqlDataReaderWithFlag(CSqlDataReader* c, uint flags)
    {
        DestroySqlDataReader(c);
        if ((flags & 1u) != 0u)
        {
            delete((void*)c, 8ul);
        }
        return (void*)c;
    }

    /// <summary>
    /// Takes ownership of _Ptr by storing it in the holder. Whatever the slot held before is
    /// overwritten without being released.
    /// </summary>
    internal static unsafe NativeInterop.NarrowBlock76* ConstructDataReaderRef(NativeInterop.NarrowBlock76* c, CSqlDataReader* _Ptr)
    {
        *(CSqlDataReader**)c = _Ptr;
        return c;
    }

    internal static unsafe System.Data.SqlClient.SqlCommand GetSqlCommandFromManagedHandle(msclr.SqlCommandManagedHandle* c)
    {
        return GetSqlCommandFromHandle((SqlCommandGCHandle*)c);
    }

    /// <summary>
    /// Zeroes the slot so that ReleaseDataReaderPointer and ReleaseDataReaderOwnership see the
    /// holder as empty.
    /// </summary>
    internal static unsafe NativeInterop.NarrowBlock76* ConstructEmptyDataReaderRef(NativeInterop.NarrowBlock76* c)
    {
        *(long*)c = 0L;
        return c;
    }

    /// <summary>
    /// Copies the pointer from *h into the wrapper. This overload is selected by the zero-argument
    /// tag, and no iterator base is passed.
    /// </summary>
    internal static unsafe NativeInterop.LongRecord67* ConstructDataReaderNullWrapper(NativeInterop.LongRecord67* c, NativeInterop._Zero_then_variadic_args_t tag, CSqlDataReader** h)
    {
        *(CSqlDataReader**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.NarrowBlock76* ForwardDataReaderHolder(NativeInterop.NarrowBlock76* _Arg)
    {
        return _Arg;
    }

    internal static unsafe int* ForwardIntPointer(int* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Move construction. It reads the source pointer, zeroes the source, and then stores the
    /// pointer in c, so only c will release the reader. If c and _Right are the same address, the
    /// pointer is read, the slot is zeroed, and the pointer is written back, leaving the value
    /// intact.
    /// </summary>
    internal static unsafe NativeInterop.NarrowBlock76* MoveConstructDataReaderRef(NativeInterop.NarrowBlock76* c, NativeInterop.NarrowBlock76* _Right)
    {
        CSqlDataReader* _Ptr = *(CSqlDataReader**)_Right;
        *(long*)_Right = 0L;
        *(CSqlDataReader**)c = _Ptr;
        return c;
    }

    /// <summary>
    /// Creates an empty data reader wrapper by writing zero to its slot.
    /// </summary>
    internal static unsafe NativeInterop.LongRecord67* ConstructEmptyDataReaderWrapper(NativeInterop.LongRecord67* c, NativeInterop._Zero_then_variadic_args_t tag)
    {
        *(long*)c = 0L;
        return c;
    }

    internal static unsafe CSqlDataReader** ForwardDataReaderPointer(CSqlDataReader** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Hands the pointer to the caller and zeroes the slot, so a later release on this holder does
    /// nothing. The caller must then destroy and delete the returned reader.
    /// </summary>
    internal static unsafe CSqlDataReader* ReleaseDataReaderOwnership(NativeInterop.NarrowBlock76* c)
    {
        CSqlDataReader* p = *(CSqlDataReader**)c;
        *(long*)c = 0L;
        return p;
    }

    internal static unsafe NativeInterop.DataReaderIteratorBase* CastToDataReaderIteratorRef(NativeInterop.NarrowBlock76* c)
    {
        return ((NativeInterop.DataReaderIteratorBase*)(c));
    }

    internal static unsafe NativeInterop.DataReaderIteratorBase* ForwardDataReaderIteratorBase(NativeInterop.DataReaderIteratorBase* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores *h into the wrapper. The iterator base argument only selects the overload.
    /// </summary>
    internal static unsafe NativeInterop.LongRecord67* CreateDataReaderWrapper(NativeInterop.LongRecord67* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.DataReaderIteratorBase* _Val1, CSqlDataReader** h)
    {
        *(CSqlDataReader**)c = *h;
        return c;
    }

    /// <summary>
    /// Exchanges data reader pointers without freeing the old one. The caller receives the previous
    /// pointer and takes over its ownership.
    /// </summary>
    internal static unsafe CSqlDataReader* SwapDataReaderPointer(CSqlDataReader** _Val, void** _New_val)
    {
        CSqlDataReader* _Old_val = (*_Val);
        (*_Val) = ((CSqlDataReader*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CSqlDataReader** ForwardDataReaderPointerRef(CSqlDataReader** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Destroys the SqlConnection handle wrapper, then frees its 8 bytes only if bit 0 of flags is
    /// set, and returns the original address.
    /// </summary>
    internal static unsafe void* DisposeSqlConnectionWrapper(msclr.SqlConnectionManagedHandle* c, uint flags)
    {
        DestroySqlConnectionManagedHandle(c);
        if ((flags & 1u) != 0u)
        {
            delete((void*)c, 8ul);
        }
        return (void*)c;
    }
#pragma warning restore 1591

    #endregion

    #region CSqlCommand Native struct definitions and methods

#pragma warning disable 1591
    /// <summary>
    /// Identical result to GetSqlCommandFromManagedHandle: both reinterpret the wrapper and resolve
    /// the same GCHandle.
    /// </summary>
    internal static unsafe System.Data.SqlClient.SqlCommand GetSqlCommandFromHandleWrapper(msclr.SqlCommandManagedHandle* c)
    {
        return GetSqlCommandFromHandle((SqlCommandGCHandle*)c);
    }

    /// <summary>
    /// Allocates a normal GCHandle for the command and stores its value in the wrapper's first
    /// slot. It must be paired with a free, or the SqlCommand stays reachable.
    /// </summary>
    internal static unsafe msclr.SqlCommandManagedHandle* AllocateSqlCommandWrapper(msclr.SqlCommandManagedHandle* c, System.Data.SqlClient.SqlCommand _ptr)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(_ptr);
        *(void**)c = handle.ToPointer();
        return c;
    }

    /// <summary>
    /// Same zero-check release as for data readers, but a CSqlCommand occupies 16 bytes, so the
    /// sized delete passes 16.
    /// </summary>
    internal static unsafe void ReleaseSqlCommandPointer(NativeInterop.NarrowBlock74* c)
    {
        ulong i = *(ulong*)c;
        if (i != 0)
        {
            CSqlCommand* p = ((CSqlCommand*)(i));
            DestroySqlCommand(p);
            delete((void*)p, 16ul);
        }
    }

    /// <summary>
    /// Keeps the SqlConnection reachable through a GCHandle stored in the wrapper's slot.
    /// </summary>
    internal static unsafe msclr.SqlConnectionManagedHandle* AllocateSqlConnectionWrapper(msclr.SqlConnectionManagedHandle* c, System.Data.SqlClient.SqlConnection _ptr)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(_ptr);
        *(void**)c = handle.ToPointer();
        return c;
    }

    /// <summary>
    /// Typed variant of AllocateSqlCommandWrapper. FreeSqlCommandGCHandle is the matching release.
    /// </summary>
    internal static unsafe SqlCommandGCHandle* AllocateSqlCommandHandle(SqlCommandGCHandle* c, System.Data.SqlClient.SqlCommand t)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(t);
        *(void**)c = handle.ToPointer();
        return c;
    }

    internal static unsafe NativeInterop.SqlCommandIteratorBase* CastToSqlCommandIteratorRef(NativeInterop.LongRecord65* c)
    {
        return ((NativeInterop.SqlCommandIteratorBase*)(c));
    }

    /// <summary>
    /// Null-checked destroy and free of a CSqlCommand with the 16-byte size. The holder argument is
    /// not read.
    /// </summary>
    internal static unsafe void ReleaseSqlCommandRef(NativeInterop.SqlCommandIteratorBase* c, CSqlCommand* _Ptr)
    {
        if (_Ptr != null)
        {
            DestroySqlCommand(_Ptr);
            delete((void*)_Ptr, 16ul);
        }
    }

    /// <summary>
    /// Resolves the handle and casts its target to SqlConnection. This throws InvalidCastException
    /// if the handle refers to another type, and InvalidOperationException if the handle was
    /// already freed.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Data.SqlClient.SqlConnection GetSqlConnectionFromHandle(SqlConnectionGCHandle* c)
    {
        IntPtr p = new IntPtr(*(long*)c);
        GCHandle gch = (GCHandle)p;
        return (System.Data.SqlClient.SqlConnection)gch.Target;
    }

    /// <summary>
    /// Frees the connection's GCHandle and zeroes the slot. It must not be called on a slot that is
    /// already zero.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeSqlConnectionGCHandle(SqlConnectionGCHandle* c)
    {
        IntPtr p = new IntPtr(*(long*)c);
        GCHandle gch = (GCHandle)p;
        gch.Free();
        *(long*)c = 0L;
    }

    internal static unsafe SqlConnectionGCHandle* AllocateSqlConnectionHandle(SqlConnectionGCHandle* c, System.Data.SqlClient.SqlConnection t)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(t);
        *(void**)c = handle.ToPointer();
        return c;
    }

    /// <summary>
    /// True only while the stored handle's target is a non-null SqlConnection.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasSqlConnectionTarget(msclr.SqlConnectionManagedHandle* c)
    {
        return GetSqlConnectionFromHandle((SqlConnectionGCHandle*)c) != null;
    }

    /// <summary>
    /// The command is always destroyed; its 16 bytes are freed only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeleteSqlCommandWithFlag(CSqlCommand* c, uint flags)
    {
        DestroySqlCommand(c);
        if ((flags & 1u) != 0u)
        {
            delete((void*)c, 16ul);
        }
        return (void*)c;
    }

    /// <summary>
    /// Stores the command pointer, taking ownership. A previous value in the slot is overwritten
    /// without being released.
    /// </summary>
    internal static unsafe NativeInterop.NarrowBlock74* ConstructSqlCommandRef(NativeInterop.NarrowBlock74* c, CSqlCommand* _Ptr)
    {
        *(CSqlCommand**)c = _Ptr;
        return c;
    }

    internal static unsafe System.Data.SqlClient.SqlConnection GetSqlConnectionFromManagedHandle(msclr.SqlConnectionManagedHandle* c)
    {
        return GetSqlConnectionFromHandle((SqlConnectionGCHandle*)c);
    }

    internal static unsafe NativeInterop.NarrowBlock74* ConstructEmptySqlCommandRef(NativeInterop.NarrowBlock74* c)
    {
        *(long*)c = 0L;
        return c;
    }

    /// <summary>
    /// Copies the command pointer from *h into the wrapper under the zero-argument tag.
    /// </summary>
    internal static unsafe NativeInterop.LongRecord65* ConstructSqlCommandNullWrapper(NativeInterop.LongRecord65* c, NativeInterop._Zero_then_variadic_args_t tag, CSqlCommand** h)
    {
        *(CSqlCommand**)c = *h;
        return c;
    }

    internal static unsafe NativeInterop.NarrowBlock74* ForwardSqlCommandHolder(NativeInterop.NarrowBlock74* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Move construction for command holders. The source slot ends at zero and the destination
    /// takes the pointer, and a self-move keeps the pointer because it is read before the zeroing.
    /// </summary>
    internal static unsafe NativeInterop.NarrowBlock74* MoveConstructSqlCommandRef(NativeInterop.NarrowBlock74* c, NativeInterop.NarrowBlock74* _Right)
    {
        CSqlCommand* _Ptr = *(CSqlCommand**)_Right;
        *(long*)_Right = 0L;
        *(CSqlCommand**)c = _Ptr;
        return c;
    }

    internal static unsafe NativeInterop.LongRecord65* ConstructEmptySqlCommandWrapper(NativeInterop.LongRecord65* c, NativeInterop._Zero_then_variadic_args_t tag)
    {
        *(long*)c = 0L;
        return c;
    }

    internal static unsafe CSqlCommand** ForwardSqlCommandPointer(CSqlCommand** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns the owned command and empties the holder. From then on the caller is responsible for
    /// DestroySqlCommand and the 16-byte delete.
    /// </summary>
    internal static unsafe CSqlCommand* ReleaseSqlCommandOwnership(NativeInterop.NarrowBlock74* c)
    {
        CSqlCommand* p = *(CSqlCommand**)c;
        *(long*)c = 0L;
        return p;
    }

    internal static unsafe NativeInterop.SqlCommandIteratorBase* CastToSqlCommandIteratorBase(NativeInterop.NarrowBlock74* c)
    {
        return ((NativeInterop.SqlCommandIteratorBase*)(c));
    }

    internal static unsafe NativeInterop.SqlCommandIteratorBase* ForwardSqlCommandIteratorBase(NativeInterop.SqlCommandIteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.LongRecord65* CreateSqlCommandWrapper(NativeInterop.LongRecord65* c, NativeInterop._One_then_variadic_args_t tag, NativeInterop.SqlCommandIteratorBase* _Val1, CSqlCommand** h)
    {
        *(CSqlCommand**)c = *h;
        return c;
    }

    /// <summary>
    /// Exchanges command pointers. *_New_val is not cleared, and the old pointer is returned
    /// without being deleted.
    /// </summary>
    internal static unsafe CSqlCommand* SwapSqlCommandPointer(CSqlCommand** _Val, void** _New_val)
    {
        CSqlCommand* _Old_val = (*_Val);
        (*_Val) = ((CSqlCommand*)(*_New_val));
        return _Old_val;
    }

    internal static unsafe CSqlCommand** ForwardSqlCommandPointerRef(CSqlCommand** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Destroys the data reader handle wrapper, then frees 8 bytes only when flags has bit 0 set.
    /// </summary>
    internal static unsafe void* DisposeDataReaderWrapper(msclr.DataReaderManagedHandle* c, uint flags)
    {
        DestroyDataReaderManagedHandle(c);
        if ((flags & 1u) != 0u)
        {
            delete((void*)c, 8ul);
        }
        return (void*)c;
    }

    /// <summary>
    /// True when ResolveManagedDataReader returns a non-null reader for the reinterpreted slot.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasDataReaderTarget(msclr.DataReaderManagedHandle* c)
    {
        return ResolveManagedDataReader((DataReaderGCHandle*)c) != null;
    }
#pragma warning restore 1591

    #endregion

    #region Byte buffer helpers

#pragma warning disable 1591
    /// <summary>
    /// The record's first slot holds the buffer's base pointer, and the position is added to it
    /// with no bounds check. For example, a base of 0x1000 with _Pos 5 gives 0x1005, so callers
    /// must keep _Pos within the buffer.
    /// </summary>
    internal static unsafe byte* GetBufferPositionPointer(NativeInterop.NativeRecord102* c, ulong _Pos)
    {
        return *(byte**)c + _Pos;
    }

    internal static unsafe void ValidateBufferRange(NativeInterop.NativeRecord102* c, byte* first, byte* last)
    {
    }

    /// <summary>
    /// Copies the half-open range [_First, _Last) to _Dest and returns the address just past the
    /// written bytes. For example, a 10-byte range returns _Dest + 10. The allocator argument is
    /// not read.
    /// </summary>
    internal static unsafe byte* CopyBytesRange(byte* _First, byte* _Last, byte* _Dest, NativeInterop.AjcHandle* _Al)
    {
        MoveBytes(_First, _Last, _Dest);
        return _Dest + (_Last - _First);
    }

    /// <summary>
    /// Dereferences the iterator slot and returns the byte pointer stored there.
    /// </summary>
    internal static unsafe byte* GetBytePointerValue(byte** _It)
    {
        return *_It;
    }

    internal static unsafe byte* ForwardBytePointer(byte* _Arg)
    {
        return _Arg;
    }

    internal static unsafe byte* ForwardByteBufferPointer(byte* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies a single byte from *c to *_Ptr. The allocator argument plays no part in the copy.
    /// </summary>
    internal static unsafe void AssignByteValue(NativeInterop.AjcHandle* allocator, byte* _Ptr, byte* c)
    {
        *_Ptr = *c;
    }
#pragma warning restore 1591

    #endregion

    #region Connection settings

    /// <summary>
    /// Reads the setting each time it is called, so a changed default applies to the next caller.
    /// </summary>
    internal static int GetDefaultConnectionTimeout() => DorriVia.InstanceConnectionInfo.SettingsDefaultConnectionTimeout;

    internal static int GetDefaultCommandTimeout() => DorriVia.InstanceConnectionInfo.SettingsDefaultCommandTimeout;

    /// <summary>
    /// Converts both native structures to ConnectionInfo objects and compares them with
    /// Equals(object). Equality therefore follows ConnectionInfo's own definition, and two
    /// structures at different addresses can still compare equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreDataSourcesEqual(CDataSourceInfo* c, CDataSourceInfo* other)
    {
        DorriVia.ConnectionInfo info = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(c);
        DorriVia.ConnectionInfo otherInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(other);
        bool result = info.Equals((object)otherInfo);
        return result;
    }

    /// <summary>
    /// SqlConnection.ClearAllPools empties every SqlClient connection pool in the process.
    /// Connections that are in use are discarded when they are returned, instead of going back to a
    /// pool.
    /// </summary>
    internal static void ClearAllConnectionPools() => System.Data.SqlClient.SqlConnection.ClearAllPools();

    #endregion

    #region  Standard Messages          
    /// <summary>
    /// Converts the native data source info, wraps the parent window pointer in an IntPtr, and
    /// copies the native message into a managed string before showing the dialog.
    /// </summary>
    internal static unsafe void ShowOpenDBNotAvailableDialog(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMessage, WindowHandle* hParent)
    {
        DorriVia.ConnectionInfo dataSourceInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
        IntPtr handle = new IntPtr((void*)hParent);
        DorriVia.Messaging.DataSourceTaskDialog.ShowOpenDBNotAvailable(dataSourceInfo, new string(GetNativeStringChars((ATL.NativeStringData*)sMessage)), handle);
    }
    /// <summary>
    /// Same conversions as ShowOpenDBNotAvailableDialog, but it shows the server-not-available
    /// dialog.
    /// </summary>
    internal static unsafe void ShowOpenDBServerNotAvailableDialog(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMessage, WindowHandle* hParent)
    {
        DorriVia.ConnectionInfo dataSourceInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
        IntPtr handle = new IntPtr((void*)hParent);
        DorriVia.Messaging.DataSourceTaskDialog.ShowOpenDBServerNotAvailable(dataSourceInfo, new string(GetNativeStringChars((ATL.NativeStringData*)sMessage)), handle);
    }
    /// <summary>
    /// The converted info is cast to EstimateConnectionInfo, which throws InvalidCastException if
    /// the conversion returns another type. sMessage is not read here.
    /// </summary>
    internal static unsafe void ShowEstimateInUseDialog(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMessage, WindowHandle* hParent)
    {
        DorriVia.EstimateConnectionInfo estimateInfo = (DorriVia.EstimateConnectionInfo)(object)DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
        IntPtr handle = new IntPtr((void*)hParent);
        DorriVia.Messaging.DataSourceTaskDialog.ShowEstimateInUseVerifyLock(estimateInfo, handle);
    }
    /// <summary>
    /// Only the data source and the parent window reach this dialog; the sMessage buffer is not
    /// read.
    /// </summary>
    internal static unsafe void ShowEstimateDoesNotExistDialog(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMessage, WindowHandle* hParent)
    {
        DorriVia.ConnectionInfo dataSourceInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
        IntPtr handle = new IntPtr((void*)hParent);
        DorriVia.Messaging.DataSourceTaskDialog.ShowEstimateDoesNotExist(dataSourceInfo, handle);
    }
    /// <summary>
    /// Passes the copied native message and the parent window handle to the not-supported dialog
    /// for opening a database.
    /// </summary>
    internal static unsafe void ShowOpenDBNotSupportedDialog(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMessage, WindowHandle* hParent)
    {
        DorriVia.ConnectionInfo dataSourceInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
        IntPtr handle = new IntPtr((void*)hParent);
        DorriVia.Messaging.DataSourceTaskDialog.ShowOpenDBNotSupported(dataSourceInfo, new string(GetNativeStringChars((ATL.NativeStringData*)sMessage)), handle);
    }
    /// <summary>
    /// Same argument conversions, leading to the upgrade-required dialog.
    /// </summary>
    internal static unsafe void ShowOpenDBUpgradeRequiredDialog(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMessage, WindowHandle* hParent)
    {
        DorriVia.ConnectionInfo dataSourceInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
        IntPtr handle = new IntPtr((void*)hParent);
        DorriVia.Messaging.DataSourceTaskDialog.ShowOpenDBUpgradeRequired(dataSourceInfo, new string(GetNativeStringChars((ATL.NativeStringData*)sMessage)), handle);
    }
    /// <summary>
    /// Forwards the activation error value unchanged, together with the converted info, the copied
    /// message and the parent window handle.
    /// </summary>
    internal static unsafe void ShowDBActivationFailedDialog(CDataSourceInfo* Info, eDBActivationError Error, ATL.AtlStringBuffer* sMessage, WindowHandle* hParent)
    {
        DorriVia.ConnectionInfo dataSourceInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
        IntPtr handle = new IntPtr((void*)hParent);
        DorriVia.Messaging.DataSourceTaskDialog.ShowDBActivationFailed(dataSourceInfo, Error, new string(GetNativeStringChars((ATL.NativeStringData*)sMessage)), handle);
    }
    /// <summary>
    /// Returns the dialog's result directly to the native caller; no message is passed.
    /// </summary>
    internal static unsafe eTaskDialogResult ShowAssociatedDatabaseNotFoundDialog(CDataSourceInfo* Info, WindowHandle* hParent)
    {
        DorriVia.ConnectionInfo dataSourceInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
        IntPtr handle = new IntPtr((void*)hParent);
        return DorriVia.Messaging.DataSourceTaskDialog.ShowAssociatedDatabaseNotFound(dataSourceInfo, handle);
    }

    /// <summary>
    /// Copies all three native strings into managed strings before calling the dialog. The result
    /// goes back to native code as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ShowForceShutdownDataSourceDialog(CDataSourceInfo* Info, ATL.AtlStringBuffer* sApplicationName, eApplicationShutdownOption ShutdownOption, [MarshalAs(UnmanagedType.U1)] bool bCloseAllOpenDataSources, ATL.AtlStringBuffer* sErrorMessage, ATL.AtlStringBuffer* sDetailedErrorMessage, WindowHandle* hParent)
    {
        DorriVia.ConnectionInfo dataSourceInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
        IntPtr handle = new IntPtr((void*)hParent);
        string detailedErrorMessage = new string(GetNativeStringChars((ATL.NativeStringData*)sDetailedErrorMessage));
        string errorMessage = new string(GetNativeStringChars((ATL.NativeStringData*)sErrorMessage));
        string applicationName = new string(GetNativeStringChars((ATL.NativeStringData*)sApplicationName));
        return DorriVia.Messaging.DataSourceTaskDialog.ShowForceShutdownDataSource(dataSourceInfo, applicationName, ShutdownOption, bCloseAllOpenDataSources, errorMessage, detailedErrorMessage, handle);
    }

    /// <summary>
    /// Same conversions as the other message helpers, ending in the database-not-supported dialog.
    /// </summary>
    internal static unsafe void ShowDBNotSupportedDialog(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMessage, WindowHandle* hParent)
    {
        DorriVia.ConnectionInfo dataSourceInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
        IntPtr handle = new IntPtr((void*)hParent);
        DorriVia.Messaging.DataSourceTaskDialog.ShowDBNotSupported(dataSourceInfo, new string(GetNativeStringChars((ATL.NativeStringData*)sMessage)), handle);
    }

    #endregion
}
