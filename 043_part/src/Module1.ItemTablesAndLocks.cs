/*
 * Connects native estimate code to managed services and does the pointer-level bookkeeping for
 * native tables and temporary locks. Three extern declarations supply native sized delete, access
 * to native string buffers and native string comparison. A temporary lock is a one-pointer native
 * cell that points to a slot holding a GCHandle to a managed lock object: AllocLockHandle fills
 * that slot, and ReleaseTemporaryLock reads it back, disposes the target and zeroes the cell.
 * Other helpers check whether an estimate exists, write report data, look for another running
 * process, or show task dialogs, after turning native strings and window pointers into managed
 * values. The rest is container plumbing: bounded allocation, move-assign that nulls the source,
 * swaps, iterator copies, comparisons, and many identity or empty functions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;

unsafe partial class Module1
{
    #region //OUT-OF-LINE FUNCTION FORWARD DECLARATIONS
    /// <summary>
    /// Sized native delete. Callers in this file pass 8 for a one-pointer cell (a lock cell or an
    /// iterator slot) and 32 for a table node.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal extern static void delete(void* p0, ulong p1);
    #endregion

    #region //GetStringBuffer
    /// <summary>
    /// Returns the character buffer of a native string. Callers either copy it with new
    /// String(char*), which reads up to the first null character, or pass it straight to
    /// CompareNativeStrings.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal extern static char* GetStringBuffer(ATL.NativeStringData *p0);
    #endregion

    #region //delete
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal extern static void delete(void *p0);
    #endregion

    #region //CompareNativeStrings
    /// <summary>
    /// Only the sign of the result is used: the LessThan helpers treat a negative value as the
    /// first string sorting before the second.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal extern static int CompareNativeStrings(char *p0, char *p1);
    #endregion

    /// <summary>
    /// Puts the 8-byte value from *_New_val into *_Val and returns the value *_Val held before. The
    /// read and the write are two plain memory operations with nothing interlocked between them.
    /// </summary>
    internal static CCityCostIndexDetailValues* ExchangePointerValue(CCityCostIndexDetailValues** _Val, void** _New_val)
    {
        long _Old_val = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (CCityCostIndexDetailValues*)_Old_val;
    }

    internal static CAddonBondValues** IdentityAddonBondPtr(CAddonBondValues** _Arg)
    {
        return (_Arg);
    }

    internal static CCityCostIndexDetailValues** IdentityCityCostPtr(CCityCostIndexDetailValues** _Arg)
    {
        return (_Arg);
    }

    /// <summary>
    /// Turns the native data-source description into estimate connection info, then asks the
    /// estimate database service whether an estimate with that name exists. Exceptions the helper
    /// classifies as catchable also produce false, so false means either "not found" or "lookup
    /// failed". Other exceptions pass through to the caller.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EstimateExists2(CDataSourceInfo* Info)
    {
        try
        {
            var estimateInfo = DorriVia.SdkConnectionHelper.ConvertToEstimateConnectionInfo(Info);
            return new DorriVia.Data.EstimateDBService(estimateInfo.DBConnectionInfo).EstimateExists(estimateInfo.Name);
        }
        catch (Exception ex) when (Sage.Utility.ExceptionHelper.IsCatchableExceptionType(ex))
        {
            return false;
        }
    }

    /// <summary>
    /// Wraps the native estimate pointer in an IntPtr and has the estimate service write the staged
    /// report data. It returns true only after that call completes. Any exception is logged with a
    /// fixed message and becomes false, so no exception reaches the native caller.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool WriteStagedReportData(void* pEstimate, CDataSourceInfo* estimateDataSourceInfo)
    {
        try
        {
            var pEstimate_safe = new IntPtr(pEstimate);
            var estimateInfo = DorriVia.SdkConnectionHelper.ConvertToEstimateConnectionInfo(estimateDataSourceInfo);
            var estimateService = new DorriVia.Data.EstimateService(estimateInfo);
            estimateService.WriteStagedEstimateReportDataForAutoGenerateExternalReportDatabasesInternal(pEstimate_safe);
            return true;
        }
        catch (Exception ex)
        {
            DorriVia.Diagnostics.EstimatingEventLogger.WriteException(DorriVia.Diagnostics.EstimatingEventSource.Client, ex, "Unable to write staged estimate report data for auto-generate external report databases.");
            return false;
        }
    }

    /// <summary>
    /// Scans all processes for one, other than the current process, whose name matches the compared
    /// name ignoring case. The first match decides the result and no later one is checked: it is
    /// true if that process has not exited and has a nonzero main window handle. No match, or any
    /// exception (which is logged), gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEstimatingProcessRunning()
    {
        try
        {
            Process p = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcesses();
            for (int j = 0; j < processes.Length; j++)
            {
                Process iP = processes[j];
                if (iP.Id != p.Id && string.Compare(iP.ProcessName, "DorriVia", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Refresh drops the cached process data, so HasExited and MainWindowHandle
                    // reflect the process's state at this moment and not when it was enumerated.
                    iP.Refresh();
                    if (!iP.HasExited)
                    {
                        IntPtr MainWindowHandle = IntPtr.Zero;
                        var hWnd = iP.MainWindowHandle;
                        return hWnd != MainWindowHandle;
                    }
                    else
                        return false;
                }
            }
        }
        catch (Exception ex)
        {
            DorriVia.Diagnostics.EstimatingEventLogger.WriteException(DorriVia.Diagnostics.EstimatingEventSource.Client, ex);
        }
        return false;
    }

    /// <summary>
    /// The lock cell is a single pointer. This stores the native lock pointer in it and returns the
    /// cell so calls can be chained.
    /// </summary>
    internal static CEstimateTemporaryLock* SetTemporaryLockHandle(CEstimateTemporaryLock* c, void* estimateLock)
    {
        *(void**)c = estimateLock;
        return c;
    }

    /// <summary>
    /// Disposes the managed lock behind a lock cell and empties the cell. Because the cell is
    /// zeroed afterwards, a second call on the same cell finds zero and does nothing.
    /// </summary>
    internal static void ReleaseTemporaryLock(CEstimateTemporaryLock* c)
    {
        DorriVia.Data.EstimateTemporaryLock estimateLock;
        // The cell's value is the address of a slot that holds a GCHandle value, as written by
        // AllocLockHandle. Zero means no lock is attached.
        ulong estimateLockPtr = *(ulong*)c;
        if (estimateLockPtr != 0ul)
        {
            // The ?. skips Dispose when the handle's target is null. The cell is cleared only
            // inside this branch.
            estimateLock = GetTemporaryLockTarget((crq*)estimateLockPtr);
            ((IDisposable)estimateLock)?.Dispose();
            *(long*)c = 0L;
        }
    }

    /// <summary>
    /// Reads the first 8 bytes at c as the IntPtr form of a GCHandle, converts it back to a handle
    /// and casts the handle's target to the lock type.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static DorriVia.Data.EstimateTemporaryLock GetTemporaryLockTarget(crq* c)
    {
        var handle_safe = new IntPtr(*(long*)c);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handle_safe;
        return (DorriVia.Data.EstimateTemporaryLock)handle.Target;
    }

    /// <summary>
    /// GCHandle.Alloc with the default handle type keeps t reachable while the handle exists. The
    /// handle's value is written into the first 8 bytes of c, where GetTemporaryLockTarget later
    /// reads it.
    /// </summary>
    internal static crq* AllocLockHandle(crq* c, DorriVia.Data.EstimateTemporaryLock t)
    {
        IntPtr handle = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);

        *(void**)c = handle.ToPointer();
        return c;
    }

    /// <summary>
    /// The slot c holds a pointer to a lock cell. If that pointer is set, the managed lock is
    /// released first and then the 8-byte cell is freed. The release reads the cell, so it has to
    /// run before the delete.
    /// </summary>
    internal static void DestroyTemporaryLockPtr(NativeInterop.NarrowBlock30* c)
    {
        CEstimateTemporaryLock* _Ptr;

        if ((_Ptr = *(CEstimateTemporaryLock**)c) != null)
        {
            ReleaseTemporaryLock(_Ptr);
            delete(_Ptr, 8ul);
        }
    }

    internal static NativeInterop.TableCrs* CastToCrs(NativeInterop.LongRecord21* c)
    {
        return (NativeInterop.TableCrs*)c;
    }

    /// <summary>
    /// Same release-then-free sequence as DestroyTemporaryLockPtr, but the lock cell is passed in
    /// directly and c is not used.
    /// </summary>
    internal static void DestroyLockPointer(NativeInterop.TableCrs* c, CEstimateTemporaryLock* _Ptr)
    {
        if (_Ptr != null)
        {
            ReleaseTemporaryLock(_Ptr);
            delete(_Ptr, 8ul);
        }
    }

    /// <summary>
    /// Always releases the lock. Bit 0 of A_0 decides whether the cell's memory is freed as well:
    /// A_0 = 1 frees it, while A_0 = 0 or 2 only releases. Returns c in both cases.
    /// </summary>
    internal static void* ScalarDeletingLock(CEstimateTemporaryLock* c, uint A_0)
    {
        ReleaseTemporaryLock(c);
        if ((A_0 & 1) != 0)
            delete(c, 8ul);
        return c;
    }

    /// <summary>
    /// Sets the slot to null without touching any lock it pointed to before.
    /// </summary>
    internal static NativeInterop.NarrowBlock30* ResetLockPtr(NativeInterop.NarrowBlock30* c)
    {
        *(long*)c = 0L;
        return c;
    }

    /// <summary>
    /// Overwrites the slot with _Ptr. Any earlier lock pointer in the slot is not released here.
    /// </summary>
    internal static NativeInterop.NarrowBlock30* SetLockPtr(NativeInterop.NarrowBlock30* c, CEstimateTemporaryLock* _Ptr)
    {
        *(CEstimateTemporaryLock**)c = _Ptr;
        return c;
    }

    /// <summary>
    /// Zero-initializes the single pointer field. The tag argument only selects this overload.
    /// </summary>
    internal static NativeInterop.LongRecord21* ZeroInitLockRef(NativeInterop.LongRecord21* c, NativeInterop._Zero_then_variadic_args_t A_0)
    {
        *(long*)c = 0L;
        return c;
    }

    /// <summary>
    /// Copies the lock pointer from *_Right into c. _Right keeps its value, so both places now
    /// refer to the same lock cell.
    /// </summary>
    internal static NativeInterop.LongRecord21* InitLockRefFromPtr(NativeInterop.LongRecord21* c, NativeInterop._Zero_then_variadic_args_t __unnamed000, CEstimateTemporaryLock** _Right)
    {
        *(long*)c = *(long*)_Right;
        return c;
    }

    internal static CEstimateTemporaryLock** IdentityLockPtrPtr(CEstimateTemporaryLock** _Arg)
    {
        return (_Arg);
    }

    /// <summary>
    /// Copies both native strings into managed strings before the call, so the dialog receives
    /// managed copies and not the native buffers. The parent window pointer is passed on as an
    /// IntPtr.
    /// </summary>
    internal static void ShowDiscrepancyDialog(ATL.AtlStringBuffer* sEstimateName, ATL.AtlStringBuffer* sDiscrepancyList, WindowHandle* hParent)
    {
        string safe_sEstimateName = new String(GetStringBuffer((ATL.NativeStringData*)sEstimateName));
        string safe_sDiscrepancyList = new String(GetStringBuffer((ATL.NativeStringData*)sDiscrepancyList));
        var hParent_safe = new IntPtr(hParent);
        DorriVia.Messaging.EstimatingTaskDialog.ShowTotalDiscrepancies(safe_sEstimateName, safe_sDiscrepancyList, hParent_safe);
    }

    /// <summary>
    /// The same conversions as ShowDiscrepancyDialog; the dialog's result is returned to the native
    /// caller unchanged.
    /// </summary>
    internal static eTaskDialogResult ShowWbsOverflowDialog(ATL.AtlStringBuffer* sEstimateName, ATL.AtlStringBuffer* sWbsCodes, WindowHandle* hParent)
    {
        string safe_sEstimateName = new String(GetStringBuffer((ATL.NativeStringData*)sEstimateName));
        string safe_sWbsCodes = new String(GetStringBuffer((ATL.NativeStringData*)sWbsCodes));
        var hParent_safe = new IntPtr(hParent);
        return DorriVia.Messaging.EstimatingTaskDialog.ShowWbsOverflow(safe_sEstimateName, safe_sWbsCodes, hParent_safe);
    }

    /// <summary>
    /// Converts only the estimate name and the parent handle, then returns the dialog's result.
    /// </summary>
    internal static eTaskDialogResult ShowRecalcRequiredDialog(ATL.AtlStringBuffer* sEstimateName, WindowHandle* hParent)
    {
        string safe_sEstimateName = new String(GetStringBuffer((ATL.NativeStringData*)sEstimateName));
        var hParent_safe = new IntPtr(hParent);
        return DorriVia.Messaging.EstimatingTaskDialog.ShowRecalcRequired(safe_sEstimateName, hParent_safe);
    }

    /// <summary>
    /// Takes no arguments and passes no parent window.
    /// </summary>
    internal static void ShowForceCloseDialog()
    {
        DorriVia.Messaging.EstimatingTaskDialog.ShowForceCloseEstimating();
    }

    /// <summary>
    /// Only the parent window is converted; the dialog's result is returned.
    /// </summary>
    internal static eTaskDialogResult ShowNoDatabaseDialog(WindowHandle* hParent)
    {
        var hParent_safe = new IntPtr(hParent);
        return DorriVia.Messaging.EstimatingTaskDialog.ShowNoDatabaseOpen(hParent_safe);
    }

    /// <summary>
    /// Ignores A_0 and returns c.
    /// </summary>
    internal static CFormulaService* SelectFirstFormulaService(CFormulaService* c, CFormulaService* A_0)
    {
        return c;
    }

    /// <summary>
    /// Same as SelectFirstFormulaService: returns c and never reads A_0.
    /// </summary>
    internal static CFormulaService* SelectLeftFormulaService(CFormulaService* c, CFormulaService* A_0)
    {
        return c;
    }

    /// <summary>
    /// Returns whatever bcyx returns for the same arguments.
    /// </summary>
    internal static NativeInterop.NarrowBlock41* MoveTableIterator(NativeInterop.NativeRecord058* c, NativeInterop.NarrowBlock41* _Right)
    {
        return bcyx(c, _Right);
    }

    /// <summary>
    /// Reads the first 8 bytes of c as a pointer to the detail values.
    /// </summary>
    internal static CItemTableDetailValues* GetItemTableDetailValues(NativeInterop.NarrowBlock40* c)
    {
        return *(CItemTableDetailValues**)c;
    }

    /// <summary>
    /// Reads the pointer held in the first 8 bytes of the slot. GetItemTableInfoHead below does the
    /// same read.
    /// </summary>
    internal static CItemTableInfo* GetItemTableInfoPtr(NativeInterop.NarrowBlock41* c)
    {
        return *(CItemTableInfo**)c;
    }

    internal static CItemTableInfo* GetItemTableInfoHead(NativeInterop.NarrowBlock41* c)
    {
        return *(CItemTableInfo**)c;
    }

    /// <summary>
    /// Calls bcvr only when the slot holds a non-null pointer, passing the slot reinterpreted as a
    /// handle together with that pointer. The slot itself is not cleared here.
    /// </summary>
    internal static void ReleaseItemTableInfo(NativeInterop.NarrowBlock41* c)
    {
        CItemTableInfo* _Ptr;
        if ((_Ptr = *(CItemTableInfo**)c) != null)
        {
            bcvr((NativeInterop.TableItemHandle*)c, _Ptr);
        }
    }

    /// <summary>
    /// Forwards to bcvs with no other work.
    /// </summary>
    internal static void ClearTableStorage(NativeInterop.TableStorage* c)
    {
        bcvs(c);
    }

    internal static void ClearTableBuffer(NativeInterop.TableBuffer* c)
    {
        // Forwards to FreeTableBuffer.
        FreeTableBuffer(c);
    }

    internal static void ClearTableList(NativeInterop.NativeRecord058* c)
    {
        // Forwards to bcvy with no other work.
        bcvy(c);
    }

    internal static CFormulaTableValues* GetFormulaTableValues(NativeInterop.NarrowBlock32* c)
    {
        return *(CFormulaTableValues**)c;
    }

    internal static CItemTableValues* GetItemTableValues(NativeInterop.NarrowBlock42* c)
    {
        return *(CItemTableValues**)c;
    }

    internal static NativeInterop.TableItemHandle* CastToTableNode(NativeInterop.LongRecord32* c)
    {
        return (NativeInterop.TableItemHandle*)c;
    }

    /// <summary>
    /// The first 8 bytes of c hold a node pointer. bczf receives c, as an allocator, together with
    /// that node. Only afterwards is the node freed as a 32-byte block, so bczf is given a pointer
    /// that is still allocated.
    /// </summary>
    internal static void FreeTableBuffer(NativeInterop.TableBuffer* c)
    {
        bczf((NativeInterop.TableAllocator*)c, *(NativeInterop.TableNode**)c);
        delete(*(void**)c, 32ul);
    }

    internal static NativeInterop.TableCsu* IdentityTableRef(NativeInterop.TableCsu* c)
    {
        return (c);
    }

    /// <summary>
    /// Writes 0.0f into the first four bytes and nothing else.
    /// </summary>
    internal static NativeInterop.FloatContainer* ZeroFloatBuffer(NativeInterop.FloatContainer* c)
    {
        *((float*)c) = 0;
        return c;
    }

    internal static NativeInterop.TableRef* CastToTableRef(NativeInterop.NativeRecord058* c)
    {
        return (NativeInterop.TableRef*)c;
    }

    internal static NativeInterop.TablePointerAllocator* CastToTableIterator(NativeInterop.TableWrapper* c)
    {
        return (NativeInterop.TablePointerAllocator*)c;
    }

    internal static float* GetFloatPointer(NativeInterop.FloatPointerHolder* c)
    {
        return (float*)c;
    }

    internal static NativeInterop.TableAllocator* CastToFloatContainer(NativeInterop.TableBuffer* c)
    {
        return (NativeInterop.TableAllocator*)c;
    }

    /// <summary>
    /// The direction is from c to _Right: the 8-byte handle in c is copied into _Right, and _Right
    /// is returned.
    /// </summary>
    internal static NativeInterop.TableNodePtr* CopyTableHandle(NativeInterop.TableBuffer* c, NativeInterop.TableNodePtr* _Right)
    {
        *(long*)_Right = *(long*)c;
        return _Right;
    }

    internal static NativeInterop.TableRef* CastToTableRefAlt(NativeInterop.NativeBlock0832* c)
    {
        return (NativeInterop.TableRef*)c;
    }

    /// <summary>
    /// Stores the node pointer in the iterator. The list argument A_1 is ignored.
    /// </summary>
    internal static NativeInterop.TableNodePtr* InitTableIteratorFromNode(NativeInterop.TableNodePtr* c, NativeInterop.TableNode* A_0, NativeInterop.TableNodeList* A_1)
    {
        *(NativeInterop.TableNode**)c = A_0;
        return c;
    }

    /// <summary>
    /// Stores the node pointer. _Plist is not read.
    /// </summary>
    internal static NativeInterop.TableNodeIterator* InitNodeLink(NativeInterop.TableNodeIterator* c, NativeInterop.TableNode* _Pnode, NativeInterop.TableNodeList* _Plist)
    {
        *(NativeInterop.TableNode**)c = _Pnode;
        return c;
    }

    internal static NativeInterop.TableNodePtr* AllocateTablePointers(NativeInterop.TablePointerAllocator* c, ulong _Count)
    {
        if (_Count > 2305843009213693951)
        {
            atcj();
        }

        ulong _Block_size = _Count * 8;
        void* result;
        if (_Block_size == 0)
            result = null;
        else if (_Block_size >= 4096)
            result = arju(_Block_size);
        else
            result = @new(_Block_size);

        return (NativeInterop.TableNodePtr*)result;
    }

    internal static NativeInterop.TableAllocator* CastToTableSeq(NativeInterop.TableSeq* c)
    {
        return (NativeInterop.TableAllocator*)c;
    }

    internal static float* GetFloatPointerFromCst(NativeInterop.FloatContainer* c)
    {
        return (float*)c;
    }

    internal static NativeInterop.TableNode* AllocateTableNodes(NativeInterop.TableAllocator* c, ulong _Count)
    {
        if (_Count > 576460752303423487)
        {
            atcj();
        }

        ulong _Block_size = _Count * 32;
        void* result;
        if (_Block_size == 0)
            result = null;
        else if (_Block_size >= 4096)
            result = arju(_Block_size);
        else
            result = @new(_Block_size);

        return (NativeInterop.TableNode*)result;
    }

    /// <summary>
    /// Takes the pointer out of _Right and sets _Right to null before awql runs, so _Right is
    /// always empty on return. What c does with the value is decided by awql.
    /// </summary>
    internal static NativeInterop.NarrowBlock42* MoveAssignItemTable(NativeInterop.NarrowBlock42* c, NativeInterop.NarrowBlock42* _Right)
    {
        CItemTableValues* _X_ = *(CItemTableValues**)_Right;
        *(CItemTableValues**)_Right = null;
        awql(c, _X_);
        return c;
    }

    /// <summary>
    /// Copies the container's first 8-byte field, its leading pointer, into the iterator.
    /// </summary>
    internal static NativeInterop.SizedBlock8_48* InitIteratorFromContainer(NativeInterop.SizedBlock8_48* c, NativeInterop.NativeRecord098* _Cont)
    {
        *(long*)c = *(long*)_Cont;
        return c;
    }

    /// <summary>
    /// Reads the element pointer the iterator holds.
    /// </summary>
    internal static NativeInterop.NativeHandle18* GetIteratorTarget(NativeInterop.SizedBlock8_48* _It)
    {
        return *(NativeInterop.NativeHandle18**)_It;
    }

    /// <summary>
    /// Returns c. _Func is not read.
    /// </summary>
    internal static ka.__l2.LambdaRefA* IdentityLambdaRefA(ka.__l2.LambdaRefA* c, ka.__l2.LambdaRefA* _Func)
    {
        return c;
    }

    /// <summary>
    /// Copies the container's first pointer field into the iterator, the same as
    /// InitIteratorFromContainer.
    /// </summary>
    internal static NativeInterop.SizedBlock8_31* InitIteratorFromFormulaSource(NativeInterop.SizedBlock8_31* c, NativeInterop.NativeRecord051* _Cont)
    {
        *(long*)c = *(long*)_Cont;
        return c;
    }

    internal static NativeInterop.NarrowBlock32* GetFormulaIteratorTarget(NativeInterop.SizedBlock8_31* _It)
    {
        return *(NativeInterop.NarrowBlock32**)_It;
    }

    /// <summary>
    /// Sets the handle's pointer to null without acting on the previous value.
    /// </summary>
    internal static NativeInterop.NarrowBlock32* ResetFormulaHandle(NativeInterop.NarrowBlock32* c)
    {
        *(long*)c = 0L;
        return c;
    }

    internal static NativeInterop.SizedBlock8_32* InitFormulaIterator(NativeInterop.SizedBlock8_32* c, NativeInterop.NativeRecord052* _Cont)
    {
        *(long*)c = *(long*)_Cont;
        return c;
    }

    internal static NativeInterop.NarrowBlock33* GetFormulaHandleTarget(NativeInterop.SizedBlock8_32* _It)
    {
        return *(NativeInterop.NarrowBlock33**)_It;
    }

    internal static jl.__l2.LambdaRefB* IdentityLambdaRefB(jl.__l2.LambdaRefB* c, jl.__l2.LambdaRefB* _Func)
    {
        return c;
    }

    internal static NativeInterop.NarrowBlock41* IdentityTableIterator(NativeInterop.NarrowBlock41* _Arg)
    {
        return (_Arg);
    }

    internal static NativeInterop.NarrowBlock41* IdentityTableIteratorAlt(NativeInterop.NarrowBlock41* _Arg)
    {
        return (_Arg);
    }

    internal static NativeInterop.TableRef* IdentityTableRefAlt(NativeInterop.TableRef* _Arg)
    {
        return (_Arg);
    }

    /// <summary>
    /// Same plain exchange as ExchangePointerValue: the old 8-byte value is returned and the new
    /// one is stored.
    /// </summary>
    internal static NativeInterop.NarrowBlock41* ExchangeTableIterator(NativeInterop.NarrowBlock41** _Val, void** _New_val)
    {
        long _Old_val = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (NativeInterop.NarrowBlock41*)_Old_val;
    }

    /// <summary>
    /// Empty body, so destroying a range of node pointers does nothing.
    /// </summary>
    internal static void NoOpRangeDestroy(NativeInterop.TableNodePtr* _First, NativeInterop.TableNodePtr* _Last)
    {
    }

    /// <summary>
    /// Frees a single 32-byte node, the same size FreeTableBuffer frees. The allocator argument is
    /// unused.
    /// </summary>
    internal static void DeallocateTableNode(NativeInterop.TableAllocator* _Al, NativeInterop.TableNode* _Ptr)
    {
        delete(_Ptr, 32ul);
    }

    /// <summary>
    /// Copies one float from _Right into c. Both tag arguments are ignored.
    /// </summary>
    internal static NativeInterop.IntRecord08* InitFloatFromPointer(NativeInterop.IntRecord08* c, NativeInterop._Zero_then_variadic_args_t __unnamed000, NativeInterop._Zero_then_variadic_args_t* __unnamed001, float* _Right)
    {
        *((float*)c) = *((float*)_Right);
        return c;
    }

    /// <summary>
    /// Reads the pointer stored at _It.
    /// </summary>
    internal static NativeInterop.TableNodePtr* GetTableNodeTarget(NativeInterop.TableNodePtr** _It)
    {
        return *_It;
    }

    internal static void AssignNodeRef(NativeInterop.TableNode** _Obj, NativeInterop.TableNode** _Src)
    {
        *_Obj = *_Src;
    }

    /// <summary>
    /// Returns c without copying anything from A_0.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static ka.__l2.LambdaRefA* CopyLambdaRefA(ka.__l2.LambdaRefA* c, ka.__l2.LambdaRefA* A_0)
    {
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static jl.__l2.LambdaRefB* CopyLambdaRefB(jl.__l2.LambdaRefB* c, jl.__l2.LambdaRefB* A_0)
    {
        return c;
    }

    /// <summary>
    /// Returns c and leaves it unchanged; A_0 is never read.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static NativeInterop.TableRef* AssignTableRef(NativeInterop.TableRef* c, NativeInterop.TableRef* A_0)
    {
        return c;
    }

    internal static void NoOpCthDestroy(NativeInterop.NativeBlock16Bytes06* c)
    {
    }

    /// <summary>
    /// Passes c, reinterpreted as a node deallocator, to bdap.
    /// </summary>
    internal static void DestroyCtiNode(NativeInterop.TableCleaner* c)
    {
        bdap((NativeInterop.TableNodeDeallocator*)c);
    }

    internal static NativeInterop.TableRef* IdentityTableRefSingle(NativeInterop.TableRef* c)
    {
        return c;
    }

    internal static NativeInterop.NarrowBlock33* GetFormulaValueFromSource(NativeInterop.SizedBlock8_32* c)
    {
        return *(NativeInterop.NarrowBlock33**)c;
    }

    /// <summary>
    /// Copies the container's first pointer into _Right and returns _Right, so the destination is
    /// the second argument.
    /// </summary>
    internal static NativeInterop.SizedBlock8_32* CopyFormulaIterator(NativeInterop.NativeRecord052* c, NativeInterop.SizedBlock8_32* _Right)
    {
        *(long*)_Right = *(long*)c;
        return _Right;
    }

    internal static NativeInterop.NarrowBlock32* GetFormulaTableValue(NativeInterop.SizedBlock8_31* c)
    {
        return *(NativeInterop.NarrowBlock32**)c;
    }

    internal static NativeInterop.SizedBlock8_31* CopyFormulaTableIterator(NativeInterop.NativeRecord051* c, NativeInterop.SizedBlock8_31* _Right)
    {
        *(long*)_Right = *(long*)c;
        return _Right;
    }

    internal static NativeInterop.NativeHandle18* GetBigValue(NativeInterop.SizedBlock8_48* c)
    {
        return *(NativeInterop.NativeHandle18**)c;
    }

    internal static NativeInterop.SizedBlock8_48* CopyBigIterator(NativeInterop.NativeRecord098* c, NativeInterop.SizedBlock8_48* _Right)
    {
        *(long*)_Right = *(long*)c;
        return _Right;
    }

    /// <summary>
    /// Stores A_0 as the iterator's position. The vector argument A_1 is not recorded.
    /// </summary>
    internal static NativeInterop.SizedBlock8_32* InitFormulaFromBpn(NativeInterop.SizedBlock8_32* c, NativeInterop.NarrowBlock33* A_0, NativeInterop._Container_base0* A_1)
    {
        *(NativeInterop.NarrowBlock33**)c = A_0;
        return c;
    }

    internal static NativeInterop.SizedBlock8_31* InitFormulaTableFromBpp(NativeInterop.SizedBlock8_31* c, NativeInterop.NarrowBlock32* A_0, NativeInterop._Container_base0* A_1)
    {
        *(NativeInterop.NarrowBlock32**)c = A_0;
        return c;
    }

    internal static NativeInterop.SizedBlock8_48* InitBigFromBig(NativeInterop.SizedBlock8_48* c, NativeInterop.NativeHandle18* A_0, NativeInterop._Container_base0* A_1)
    {
        *(NativeInterop.NativeHandle18**)c = A_0;
        return c;
    }

    internal static float GetFloatValue(NativeInterop.FloatPointerHolder* c)
    {
        return *(float*)c;
    }

    /// <summary>
    /// Returns the same count limit that AllocateTableNodes enforces for 32-byte nodes. The
    /// argument is ignored.
    /// </summary>
    internal static ulong MaxTableSizeCsq(NativeInterop.TableBuffer* c)
    {
        return 576460752303423487ul;
    }

    internal static NativeInterop.SizedBlock8_07* InitCtmFromBpn(NativeInterop.SizedBlock8_07* c, NativeInterop.NarrowBlock33* _Parg, NativeInterop._Container_base0* _Pvector)
    {
        *(NativeInterop.NarrowBlock33**)c = _Parg;
        return c;
    }

    internal static NativeInterop.SizedBlock8_06* InitCtnFromBpp(NativeInterop.SizedBlock8_06* c, NativeInterop.NarrowBlock32* _Parg, NativeInterop._Container_base0* _Pvector)
    {
        *(NativeInterop.NarrowBlock32**)c = _Parg;
        return c;
    }

    internal static NativeInterop.SizedBlock8_23* InitCtoFromBig(NativeInterop.SizedBlock8_23* c, NativeInterop.NativeHandle18* _Parg, NativeInterop._Container_base0* _Pvector)
    {
        *(NativeInterop.NativeHandle18**)c = _Parg;
        return c;
    }

    /// <summary>
    /// Passes the guard's target to bdbq only while the target pointer is set. A guard whose slot
    /// is null does nothing.
    /// </summary>
    internal static void ReleaseClearGuard(NativeInterop.FloatPointerHolder._Clear_guard* c)
    {
        NativeInterop.FloatPointerHolder* target;
        if ((target = *(NativeInterop.FloatPointerHolder**)c) != null)
        {
            bdbq(target);
        }
    }

    /// <summary>
    /// Records the target pointer in the guard's only field.
    /// </summary>
    internal static NativeInterop.FloatPointerHolder._Clear_guard* InitClearGuard(NativeInterop.FloatPointerHolder._Clear_guard* c, NativeInterop.FloatPointerHolder* _Target_)
    {
        *(NativeInterop.FloatPointerHolder**)c = _Target_;
        return c;
    }

    /// <summary>
    /// Reads the node address held in c and returns the address 16 bytes into that node; for a node
    /// at 0x1000 the result is 0x1010. GetIntFromTableCtp reinterprets such an address as int*.
    /// </summary>
    internal static NativeInterop.TableCtp* GetEndSentinel(NativeInterop.TableNodePtr* c)
    {
        return (NativeInterop.TableCtp*)(*(long*)c + 16L);
    }

    /// <summary>
    /// Compares only the node addresses the two iterators hold; the list they came from plays no
    /// part.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NotEqualIterators(NativeInterop.TableNodeIterator* c, NativeInterop.TableNodeIterator* _Right)
    {
        return *(long*)c != *(long*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EqualIterators(NativeInterop.TableNodeIterator* c, NativeInterop.TableNodeIterator* _Right)
    {
        return *(long*)c == *(long*)_Right;
    }

    /// <summary>
    /// Same 16-byte offset as GetEndSentinel, applied to the node held by an iterator.
    /// </summary>
    internal static NativeInterop.TableCtp* GetEndSentinelAlt(NativeInterop.TableNodeIterator* c)
    {
        return (NativeInterop.TableCtp*)(*(long*)c + 16L);
    }

    /// <summary>
    /// Returns the 8-byte element limit that AllocateTablePointers enforces.
    /// </summary>
    internal static ulong MaxTableCountCsp(NativeInterop.TableStorage* A_0)
    {
        return 2305843009213693951ul;
    }

    internal static float* GetFloatFromCso(NativeInterop.FloatPointerHolder* c)
    {
        return (float*)c;
    }

    internal static NativeInterop.TableAllocator* CastToTableAllocator(NativeInterop.TableBuffer* c)
    {
        return (NativeInterop.TableAllocator*)c;
    }

    internal static ulong MaxBytesCsy(NativeInterop.TableAllocator* A_0)
    {
        return 576460752303423487ul;
    }

    internal static NativeInterop.TablePointerAllocator* CastToTableWrapperX(NativeInterop.TableWrapper* c)
    {
        return (NativeInterop.TablePointerAllocator*)c;
    }

    internal static ulong MaxCountCsx(NativeInterop.TablePointerAllocator* A_0)
    {
        return 2305843009213693951ul;
    }

    internal static NativeInterop.TableAllocator* CastToTableSeqFromCte(NativeInterop.TableSeq* c)
    {
        return (NativeInterop.TableAllocator*)c;
    }

    internal static float* GetFloatFromCst(NativeInterop.FloatContainer* c)
    {
        return (float*)c;
    }

    internal static void NoOpCtcDestroy(NativeInterop.TableNodeList* c)
    {
    }

    /// <summary>
    /// Sets the held value pointer to null without releasing it.
    /// </summary>
    internal static NativeInterop.NarrowBlock42* ResetBprHandle(NativeInterop.NarrowBlock42* c)
    {
        *(long*)c = 0L;
        return c;
    }

    /// <summary>
    /// Copies a single float from _Al_args into c.
    /// </summary>
    internal static NativeInterop.IntRecord03* InitFloatRange(NativeInterop.IntRecord03* c, NativeInterop._Zero_then_variadic_args_t __unnamed000, float* _Al_args)
    {
        *((float*)c) = *((float*)_Al_args);
        return c;
    }

    internal static NativeInterop.TableAllocator* IdentityTableAllocator(NativeInterop.TableAllocator* c, NativeInterop.TableCsu* __unnamed000)
    {
        return (c);
    }

    internal static NativeInterop.NativeHandle18* ZeroBigHandle(NativeInterop.NativeHandle18* c)
    {
        *(long*)c = 0L;
        return c;
    }

    internal static void NoOpBigRangeDestroy(NativeInterop.SizedBlock8_48* _First, NativeInterop.SizedBlock8_48* _Last)
    {
    }

    internal static void NoOpFormulaTableRangeDestroy(NativeInterop.SizedBlock8_31* _First, NativeInterop.SizedBlock8_31* _Last)
    {
    }

    internal static NativeInterop.LongRecord23* ZeroInitBuv(NativeInterop.LongRecord23* c, NativeInterop._Zero_then_variadic_args_t A_0)
    {
        *(long*)c = 0L;
        return c;
    }

    internal static void NoOpFormulaRangeDestroy(NativeInterop.SizedBlock8_32* _First, NativeInterop.SizedBlock8_32* _Last)
    {
    }

    internal static NativeInterop.NarrowBlock33* ResetFormulaValueHandle(NativeInterop.NarrowBlock33* c)
    {
        *(long*)c = 0L;
        return c;
    }

    /// <summary>
    /// Overwrites the stored item-table pointer with _Ptr and returns the slot.
    /// </summary>
    internal static NativeInterop.NarrowBlock41* AssignTableIteratorPtr(NativeInterop.NarrowBlock41* c, CItemTableInfo* _Ptr)
    {
        *(CItemTableInfo**)c = _Ptr;
        return c;
    }

    /// <summary>
    /// c is unused, and the hash is whatever bdfl returns for the key.
    /// </summary>
    internal static ulong HashIntKey(NativeInterop.FloatContainer* c, int* _Keyval)
    {
        return bdfl(_Keyval);
    }

    internal static NativeInterop.NarrowBlock02* InitTableIntFromPtr(NativeInterop.NarrowBlock02* c, int* A_0)
    {
        *(int**)c = A_0;
        return c;
    }

    internal static int* GetIntFromTableCtp(NativeInterop.TableCtp* _Val)
    {
        return (int*)_Val;
    }

    internal static NativeInterop.TableRef* IdentityTableRefThree(NativeInterop.TableRef* _Arg)
    {
        return (_Arg);
    }

    internal static NativeInterop.NarrowBlock41** IdentityTableIteratorPtrPtr(NativeInterop.NarrowBlock41** _Arg)
    {
        return (_Arg);
    }

    internal static NativeInterop.TableCsu* IdentityTableCsu(NativeInterop.TableCsu* A_0)
    {
        return A_0;
    }

    internal static void DeallocateCtbNode(NativeInterop.TableAllocator* _Al, NativeInterop.TableNode* _Ptr)
    {
        delete(_Ptr, 32ul);
    }

    internal static void NoOpDestroyCtbPtr(NativeInterop.TableNode** _Obj)
    {
    }

    internal static NativeInterop.NarrowBlock41* IdentityTableIteratorPtr(NativeInterop.NarrowBlock41* _Ptr)
    {
        return (_Ptr);
    }

    /// <summary>
    /// The same conditional bcvr call as ReleaseItemTableInfo. The first argument is unused, and
    /// the slot keeps its pointer afterwards.
    /// </summary>
    internal static void DestroyTableVector(NativeInterop.TableRef* __unnamed000, NativeInterop.NarrowBlock41* _Ptr)
    {
        CItemTableInfo* _Ptr0;
        if ((_Ptr0 = *(CItemTableInfo**)_Ptr) != null)
        {
            bcvr((NativeInterop.TableItemHandle*)_Ptr, _Ptr0);
        }
    }

    internal static void NoOpRangeTableNodePtr(NativeInterop.TableNodePtr** _First, NativeInterop.TableNodePtr** _Last)
    {
    }

    internal static NativeInterop.TableNode** IdentityCtbPtrPtr(NativeInterop.TableNode** _Val)
    {
        return (_Val);
    }

    internal static NativeInterop.TableNode** IdentityCtbPtrPtrAlt(NativeInterop.TableNode** _Arg)
    {
        return (_Arg);
    }

    internal static NativeInterop.TableCtp* IdentityCtp(NativeInterop.TableCtp* _Val)
    {
        return (_Val);
    }

    internal static void NoOpCsyCtp(NativeInterop.TableAllocator* __unnamed000, NativeInterop.TableCtp* _Ptr)
    {
    }

    /// <summary>
    /// Same plain exchange as ExchangePointerValue, applied to node pointers.
    /// </summary>
    internal static NativeInterop.TableNode* ExchangeCtbPointer(NativeInterop.TableNode** _Val, void** _New_val)
    {
        long _Old_val = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (NativeInterop.TableNode*)_Old_val;
    }

    internal static void AssignCtbPointer(NativeInterop.TableNode** _Obj, NativeInterop.TableNode** _Src)
    {
        *_Obj = *_Src;
    }

    internal static NativeInterop.NativeBlock098* IdentityBye(NativeInterop.NativeBlock098* _Val)
    {
        return (_Val);
    }

    internal static NativeInterop.NativeBlock097* IdentityByd(NativeInterop.NativeBlock097* _Val)
    {
        return (_Val);
    }

    internal static NativeInterop.TableBjk* IdentityBjk(NativeInterop.TableBjk* _Val)
    {
        return (_Val);
    }

    /// <summary>
    /// Returns true when the two ints differ: 3 and 3 give false, 3 and 4 give true. EqualInts
    /// further down returns true when they match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EqualIntKeys(NativeInterop.FloatContainer* c, int* _Left, int* _Right)
    {
        return *_Left != *_Right;
    }

    /// <summary>
    /// Releases the held item-table pointer through bcvr if one is set. Bit 0 of A_0 then decides
    /// whether the 8-byte slot itself is freed.
    /// </summary>
    internal static void* ScalarDeleteTableIterator(NativeInterop.NarrowBlock41* c, uint A_0)
    {
        CItemTableInfo* _Ptr;
        if ((_Ptr = *(CItemTableInfo**)c) != null)
        {
            bcvr((NativeInterop.TableItemHandle*)c, _Ptr);
        }

        if ((A_0 & 1) != 0)
            delete(c, 8ul);
        return c;
    }

    internal static NativeInterop.TableWrapperW* CastToTableWrapperW(NativeInterop.IntRecord08* c)
    {
        return (NativeInterop.TableWrapperW*)c;
    }

    internal static NativeInterop.TableWrapperX* CastToTableWrapperX2(NativeInterop.IntRecord03* c)
    {
        return (NativeInterop.TableWrapperX*)c;
    }

    /// <summary>
    /// Same as HashIntKey; the hasher argument is unused.
    /// </summary>
    internal static ulong HashIntKeyAlt(NativeInterop.TableIntHasher* c, int* _Keyval)
    {
        return bdfl(_Keyval);
    }

    /// <summary>
    /// True only when both ints hold the same value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EqualInts(NativeInterop.TableWrapperX* c, int* _Left, int* _Right)
    {
        return *_Left == *_Right;
    }

    internal static void NoOpTableList(NativeInterop.NativeRecord058* c, NativeInterop.NarrowBlock41* A_0, NativeInterop.NarrowBlock41* A_1)
    {
    }

    /// <summary>
    /// Returns the 8-byte element limit that AllocateTableIterators enforces.
    /// </summary>
    internal static ulong MaxCountCsl(NativeInterop.NativeRecord058* c)
    {
        return 2305843009213693951ul;
    }

    /// <summary>
    /// Delegates to bdfl with no other input.
    /// </summary>
    internal static ulong HashInt(int* _Keyval)
    {
        return bdfl(_Keyval);
    }

    internal static NativeInterop.TableRef* CastToTableRefFromList(NativeInterop.NativeRecord058* c)
    {
        return (NativeInterop.TableRef*)c;
    }

    internal static ulong MaxCountCsv(NativeInterop.TableRef* A_0)
    {
        return 2305843009213693951ul;
    }

    internal static NativeInterop.TableRef* CastToTableRefFromContainer(NativeInterop.NativeBlock0832* c)
    {
        return (NativeInterop.TableRef*)c;
    }

    internal static NativeInterop.TablePointerAllocator* IdentityTableWrapper(NativeInterop.TablePointerAllocator* c, NativeInterop.TableCsu* __unnamed000)
    {
        return (c);
    }

    internal static NativeInterop.LongRecord33* ZeroInitBut(NativeInterop.LongRecord33* c, NativeInterop._Zero_then_variadic_args_t A_0)
    {
        *(long*)c = 0L;
        return c;
    }

    internal static NativeInterop.LongRecord86* ZeroInitBjr(NativeInterop.LongRecord86* c, NativeInterop._Zero_then_variadic_args_t A_0)
    {
        *(long*)c = 0L;
        return c;
    }

    /// <summary>
    /// Each handle points to an object whose native string data sits 32 bytes in. value1 sorts
    /// before value2 when the comparison is negative, so equal names give false. The lambda
    /// argument c is not used.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool LessThanBigByName(ka.__l2.LambdaRefA* c, NativeInterop.NativeHandle18* value1, NativeInterop.NativeHandle18* value2)
    {
        char* safe_value2 = GetStringBuffer((ATL.NativeStringData*)(*(long*)value2 + 32L));
        char* safe_value1 = GetStringBuffer((ATL.NativeStringData*)(*(long*)value1 + 32L));
        return CompareNativeStrings(safe_value1, safe_value2) < 0;
    }

    /// <summary>
    /// Same ordering rule as LessThanBigByName, but here the name's string data sits 16 bytes into
    /// the pointed-to object.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool LessThanFormulaByName(jl.__l2.LambdaRefB* c, NativeInterop.NarrowBlock33* value1, NativeInterop.NarrowBlock33* value2)
    {
        char* safe_value2 = GetStringBuffer((ATL.NativeStringData*)(*(long*)value2 + 16L));
        char* safe_value1 = GetStringBuffer((ATL.NativeStringData*)(*(long*)value1 + 16L));
        return CompareNativeStrings(safe_value1, safe_value2) < 0;
    }

    internal static NativeInterop.LongRecord24* ZeroInitBux(NativeInterop.LongRecord24* c, NativeInterop._Zero_then_variadic_args_t A_0)
    {
        *(long*)c = 0L;
        return c;
    }

    internal static NativeInterop.LongRecord32* InitCsrFromItemTable(NativeInterop.LongRecord32* c, NativeInterop._Zero_then_variadic_args_t __unnamed000, CItemTableInfo** A_0)
    {
        *(long*)c = *(long*)A_0;
        return c;
    }

    /// <summary>
    /// Moves the pointer from _Src into _Obj and leaves _Src null.
    /// </summary>
    internal static void AssignTableIteratorFromIterator(NativeInterop.NarrowBlock41* _Obj, NativeInterop.NarrowBlock41* _Src)
    {
        MoveAssignTableIterator(_Obj, _Src);
    }

    /// <summary>
    /// Reads the count through the pointer as a long and casts it to ulong, which keeps the bit
    /// pattern, then uses the 8-byte allocation path.
    /// </summary>
    internal static NativeInterop.NarrowBlock41* AllocTableIteratorFromCount(NativeInterop.TableRef* _Al, ulong* _Count)
    {
        return AllocateTableIterators(_Al, (ulong)*(long*)_Count);
    }

    /// <summary>
    /// Same move as AssignTableIteratorFromIterator. The first argument is ignored.
    /// </summary>
    internal static void AssignTableIteratorAlt(NativeInterop.TableRef* __unnamed000, NativeInterop.NarrowBlock41* _Ptr, NativeInterop.NarrowBlock41* _Val)
    {
        MoveAssignTableIterator(_Ptr, _Val);
    }

    internal static NativeInterop.NarrowBlock41* GetTableIteratorTarget(NativeInterop.NarrowBlock41** _It)
    {
        return *_It;
    }

    internal static NativeInterop.NarrowBlock02* InitTableIntFromInt(NativeInterop.NarrowBlock02* c, int* _This_arg)
    {
        *(int**)c = _This_arg;
        return c;
    }

    internal static NativeInterop.NarrowBlock02* IdentityTableIntArg(NativeInterop.NarrowBlock02* _Arg)
    {
        return (_Arg);
    }

    internal static NativeInterop.TableNode** IdentityCtbPtrArg(NativeInterop.TableNode** _Arg)
    {
        return (_Arg);
    }

    internal static NativeInterop.TableNodePtr* IdentityCscArg(NativeInterop.TableNodePtr* _Arg)
    {
        return (_Arg);
    }

    internal static NativeInterop.TableNode** IdentityCtbPtrArgAlt(NativeInterop.TableNode** _Arg)
    {
        return (_Arg);
    }

    internal static NativeInterop.NarrowBlock41* AllocateTableIterators(NativeInterop.TableRef* c, ulong _Count)
    {
        if (_Count > 2305843009213693951)
        {
            atcj();
        }

        ulong _Block_size = _Count * 8;
        void* result;
        if (_Block_size == 0)
            result = null;
        else if (_Block_size >= 4096)
            result = arju(_Block_size);
        else
            result = @new(_Block_size);

        return (NativeInterop.NarrowBlock41*)result;
    }

    internal static CFormulaValues* GetFormulaValues(NativeInterop.NarrowBlock33* c)
    {
        return *(CFormulaValues**)c;
    }

    internal static CVariableValues* GetVariableValues(NativeInterop.NativeHandle18* c)
    {
        return *(CVariableValues**)c;
    }

    /// <summary>
    /// Takes the pointer out of _Right, nulls _Right and stores the pointer in c. Unlike the other
    /// move-assign helpers, which pass the value to a helper, this one writes it into c directly.
    /// </summary>
    internal static NativeInterop.NarrowBlock41* MoveAssignTableIterator(NativeInterop.NarrowBlock41* c, NativeInterop.NarrowBlock41* _Right)
    {
        CItemTableInfo* _X_ = *(CItemTableInfo**)_Right;
        *(CItemTableInfo**)_Right = null;
        *(CItemTableInfo**)c = _X_;
        return c;
    }

    /// <summary>
    /// Nulls _Right first, then passes the taken pointer to awrf together with c.
    /// </summary>
    internal static NativeInterop.NativeHandle18* MoveAssignBig(NativeInterop.NativeHandle18* c, NativeInterop.NativeHandle18* _Right)
    {
        CVariableValues* _X_ = *(CVariableValues**)_Right;
        *(CVariableValues**)_Right = null;
        awrf(c, _X_);
        return c;
    }

    internal static void SwapBig(NativeInterop.NativeHandle18* _Left, NativeInterop.NativeHandle18* _Right)
    {
        SwapVariableValues(_Left, _Right);
    }

    /// <summary>
    /// Same take-and-null step as MoveAssignBig, with awqn receiving the value.
    /// </summary>
    internal static NativeInterop.NarrowBlock32* MoveAssignFormulaTable(NativeInterop.NarrowBlock32* c, NativeInterop.NarrowBlock32* _Right)
    {
        CFormulaTableValues* _X_ = *(CFormulaTableValues**)_Right;
        *(CFormulaTableValues**)_Right = null;
        awqn(c, _X_);
        return c;
    }

    internal static void SwapFormulaTable(NativeInterop.NarrowBlock32* _Left, NativeInterop.NarrowBlock32* _Right)
    {
        SwapFormulaTableValues(_Left, _Right);
    }

    /// <summary>
    /// Same pattern again, with awqp receiving the taken pointer.
    /// </summary>
    internal static NativeInterop.NarrowBlock33* MoveAssignFormula(NativeInterop.NarrowBlock33* c, NativeInterop.NarrowBlock33* _Right)
    {
        CFormulaValues* _X_ = *(CFormulaValues**)_Right;
        *(CFormulaValues**)_Right = null;
        awqp(c, _X_);
        return c;
    }

    internal static void SwapFormula(NativeInterop.NarrowBlock33* _Left, NativeInterop.NarrowBlock33* _Right)
    {
        SwapFormulaValues(_Left, _Right);
    }

    internal static CItemTableInfo** IdentityItemTableInfoPtr(CItemTableInfo** _Arg)
    {
        return (_Arg);
    }

    internal static NativeInterop.NarrowBlock41* IdentityTableIteratorVal(NativeInterop.NarrowBlock41* _Val)
    {
        return (_Val);
    }

    /// <summary>
    /// Stores the int pointer. The tag argument only selects this overload.
    /// </summary>
    internal static NativeInterop.NarrowBlock02* InitTableIntExact(NativeInterop.NarrowBlock02* c, NativeInterop._Exact_args_t __unnamed000, int* _This_arg)
    {
        *(int**)c = _This_arg;
        return c;
    }

    internal static NativeInterop.TableNodePtr* IdentityCscVal(NativeInterop.TableNodePtr* _Val)
    {
        return (_Val);
    }

    /// <summary>
    /// Returns the held pointer and zeroes the slot, so the caller owns it. Later
    /// ReleaseItemTableInfo or DestroyTableVector calls on the slot then see null and skip bcvr.
    /// </summary>
    internal static CItemTableInfo* ReleaseTableIteratorValue(NativeInterop.NarrowBlock41* c)
    {
        long _X_ = *(long*)c;
        *(long*)c = 0;
        return (CItemTableInfo*)_X_;
    }

    internal static NativeInterop.TableItemHandle* CastToTableItemHandle(NativeInterop.NarrowBlock41* c)
    {
        return (NativeInterop.TableItemHandle*)c;
    }

    /// <summary>
    /// Swaps through a temporary. When c and _Right are the same slot, the value stays as it was.
    /// </summary>
    internal static void SwapFormulaValues(NativeInterop.NarrowBlock33* c, NativeInterop.NarrowBlock33* _Right)
    {
        CFormulaValues* _Tmp = *(CFormulaValues**)c;
        *(CFormulaValues**)c = *(CFormulaValues**)_Right;
        *(CFormulaValues**)_Right = _Tmp;
    }

    /// <summary>
    /// Same three-step swap for variable-value pointers.
    /// </summary>
    internal static void SwapVariableValues(NativeInterop.NativeHandle18* c, NativeInterop.NativeHandle18* _Right)
    {
        CVariableValues* _Tmp = *(CVariableValues**)c;
        *(CVariableValues**)c = *(CVariableValues**)_Right;
        *(CVariableValues**)_Right = _Tmp;
    }

    /// <summary>
    /// Same three-step swap for formula-table pointers.
    /// </summary>
    internal static void SwapFormulaTableValues(NativeInterop.NarrowBlock32* c, NativeInterop.NarrowBlock32* _Right)
    {
        CFormulaTableValues* _Tmp = *(CFormulaTableValues**)c;
        *(CFormulaTableValues**)c = *(CFormulaTableValues**)_Right;
        *(CFormulaTableValues**)_Right = _Tmp;
    }

    /// <summary>
    /// Empty body, so swapping these values changes nothing.
    /// </summary>
    internal static void NoOpSwapBjs(NativeInterop.TableBjs* _Left, NativeInterop.TableBjs* _Right)
    {
    }

    internal static void NoOpSwapBuw(NativeInterop.FormulaTableValuesIteratorBase* _Left, NativeInterop.FormulaTableValuesIteratorBase* _Right)
    {
    }

    internal static void NoOpSwapBuy(NativeInterop.FormulaValuesIteratorBase* _Left, NativeInterop.FormulaValuesIteratorBase* _Right)
    {
    }

    internal static NativeInterop.TableItemHandle* IdentityTableItemHandle(NativeInterop.TableItemHandle* _Arg)
    {
        return (_Arg);
    }

    /// <summary>
    /// Copies the item-table pointer from _Right. The handle argument and the tag are not used.
    /// </summary>
    internal static NativeInterop.LongRecord32* InitCsrFromTwoArgs(NativeInterop.LongRecord32* c, NativeInterop._One_then_variadic_args_t __unnamed000, NativeInterop.TableItemHandle* __unnamed001, CItemTableInfo** _Right)
    {
        *(long*)c = *(long*)_Right;
        return c;
    }

    internal static NativeInterop.NativeHandle18** IdentityBigPtrPtr(NativeInterop.NativeHandle18** _Arg)
    {
        return (_Arg);
    }

    internal static NativeInterop.NarrowBlock32** IdentityFormulaTablePtrPtr(NativeInterop.NarrowBlock32** _Arg)
    {
        return (_Arg);
    }

    internal static NativeInterop.NarrowBlock33** IdentityFormulaPtrPtr(NativeInterop.NarrowBlock33** _Arg)
    {
        return (_Arg);
    }

    /// <summary>
    /// Stores the int pointer in the argument's single field.
    /// </summary>
    internal static NativeInterop.TableIntArg* InitCudFromInt(NativeInterop.TableIntArg* c, int* _Arg)
    {
        *(int**)c = _Arg;
        return c;
    }

    /// <summary>
    /// Reads back the int pointer that InitTableIntFromPtr, InitTableIntFromInt or
    /// InitTableIntExact stored.
    /// </summary>
    internal static int* GetIntFromTableTuple(NativeInterop.NarrowBlock02* _Tuple)
    {
        return *(int**)_Tuple;
    }
}
