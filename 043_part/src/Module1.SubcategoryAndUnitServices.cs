/*
 * Provides small native-memory helpers for subcategory and unit containers. These include checked
 * integer additions and a multiplication that write through a result pointer, alignment rounding,
 * and a block allocator sized in 8-byte slots. Subcategory node handles own a CSubcategoryValues
 * pointer in their first field. Their move, swap, replace and release helpers pass that pointer
 * between handles, and any record they drop is torn down with bmnd and then freed as 32 bytes. The
 * plugin helpers copy a native connection string into a managed string and publish a new state
 * object through the shared ThirdPartyEventInvoker.Invoker. Most remaining members either return
 * their first argument or read a pointer from offset zero.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using NativeInterop;
using DorriVia.Extensions;

internal partial class Module1
{
    /// <summary>
    /// Calls bhhh for its side effect and returns the same pointer, so it can be chained in an
    /// expression; c itself is neither read nor written.
    /// </summary>
    internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* EnsureStringManagerInitialized(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* c)
    {
        bhhh();
        return c;
    }

    /// <summary>
    /// Only the static type changes; the address comes back as is.
    /// </summary>
    internal static unsafe void* AsVoidPointer(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* c)
    {
        return c;
    }

    /// <summary>
    /// Makes the same bhhh call as EnsureStringManagerInitialized, but has no pointer to return.
    /// </summary>
    internal static unsafe void InitializeStringManager()
    {
        bhhh();
    }

    /// <summary>
    /// Stores the sum and returns 0 only when it fits. Testing ulong.MaxValue - tLeft &gt;= tRight
    /// means a wrapped sum is never computed. Example: tLeft = ulong.MaxValue - 5 and tRight = 6
    /// gives 5 &lt; 6, so -2147024362 is returned and *ptResult is left untouched.
    /// </summary>
    internal static unsafe int TryAddUInt64(ulong* ptResult, ulong tLeft, ulong tRight)
    {
        if (ulong.MaxValue - tLeft >= tRight)
        {
            *ptResult = tLeft + tRight;
            return 0;
        }
        return -2147024362;
    }

    /// <summary>
    /// Checks overflow by division: the product fits when tRight &lt;= ulong.MaxValue / tLeft. A
    /// zero tLeft is handled first, because dividing by it would throw, and zero times any tRight
    /// is 0.
    /// </summary>
    internal static unsafe int TryMultiplyUInt64(ulong* ptResult, ulong tLeft, ulong tRight)
    {
        if (tLeft != 0)
        {
            // Example: tLeft = 2^33 and tRight = 2^31 give a truncated quotient of 2^31 - 1. That
            // is below tRight, so the 2^64 product is rejected and the result pointer is not
            // written.
            if (ulong.MaxValue / tLeft < tRight)
            {
                return -2147024362;
            }
            *ptResult = tLeft * tRight;
            return 0;
        }
        *ptResult = 0uL;
        return 0;
    }

    /// <summary>
    /// Uses the same headroom test for int. Example: tLeft = 2147483000 leaves 647 below
    /// int.MaxValue, so tRight = 700 fails and *ptResult keeps its old value.
    /// </summary>
    internal static unsafe int TryAddInt32(int* ptResult, int tLeft, int tRight)
    {
        if (int.MaxValue - tLeft >= tRight)
        {
            *ptResult = tLeft + tRight;
            return 0;
        }
        return -2147024362;
    }

    internal static unsafe void ReleaseNativeDisposable(ATL.NativeDisposable* c)
    {
        bhij(c);
    }

    /// <summary>
    /// Rounds n up to a multiple of nAlign by adding nAlign - 1 and clearing the low bits; the mask
    /// only works when nAlign is a power of two. Example: n = 13 with nAlign = 8 gives (13 + 7)
    /// &amp; ~7 = 16, while an already aligned 16 stays 16.
    /// </summary>
    internal static int AlignUp(int n, uint nAlign)
    {
        return n + (int)nAlign - 1 & (int)(~(nAlign - 1u));
    }

    /// <summary>
    /// Unsigned 32-bit form of the headroom test: when uint.MaxValue - tLeft &gt;= tRight the sum
    /// is stored and 0 is returned, otherwise -2147024362 is returned with nothing stored.
    /// </summary>
    internal static unsafe int TryAddUInt32(uint* ptResult, uint tLeft, uint tRight)
    {
        if (uint.MaxValue - tLeft >= tRight)
        {
            *ptResult = tLeft + tRight;
            return 0;
        }
        return -2147024362;
    }

    /// <summary>
    /// This assignment copies nothing: the source is ignored and c is returned with its own
    /// contents.
    /// </summary>
    internal static unsafe CSubcategoryService* AssignSubcategoryService(CSubcategoryService* c, CSubcategoryService* __unnamed001)
    {
        return c;
    }

    internal static unsafe CSubcategoryService* AssignSubcategoryServiceAlt(CSubcategoryService* c, CSubcategoryService* __unnamed001)
    {
        return c;
    }

    internal static unsafe void ReleaseContainerBase(NativeRecord087* c)
    {
        bhjf(c);
    }

    /// <summary>
    /// Reinterprets the container as an allocator at the same address, with no offset applied.
    /// </summary>
    internal static unsafe NativeAllocator* ContainerBaseAsAllocator(NativeRecord087* c)
    {
        return (NativeAllocator*)c;
    }

    internal static unsafe NativeAllocator* ToAllocator(NativeBlock1122* c)
    {
        return (NativeAllocator*)c;
    }

    [SpecialName]
    internal static unsafe kn.__l2.NativeFunctor* AssignFunctor(kn.__l2.NativeFunctor* c, kn.__l2.NativeFunctor* __unnamed001)
    {
        return c;
    }

    /// <summary>
    /// Copies the container's first pointer-sized field into the iterator, so iteration starts at
    /// the node pointer the container stores first.
    /// </summary>
    internal static unsafe SizedBlock8_40* AssignIteratorFromContainer(SizedBlock8_40* c, NativeRecord087* _Cont)
    {
        *(void**)c = *(void**)_Cont;
        return c;
    }

    /// <summary>
    /// Reads the node pointer held in the iterator's first field.
    /// </summary>
    internal static unsafe NativeHandle03* GetIteratorNode(SizedBlock8_40* _It)
    {
        return *(NativeHandle03**)_It;
    }

    internal static unsafe kn.__l2.NativeFunctor* AssignFunctorAlt(kn.__l2.NativeFunctor* c, kn.__l2.NativeFunctor* _Func)
    {
        return c;
    }

    internal static unsafe NativeHandle03* FindNode(NativeRecord087* c, NativeHandle03* h)
    {
        return bhlb(c, h);
    }

    internal static unsafe NativeHandle03* NodeIdentity(NativeHandle03* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// The allocator is not used. Only the values record owned by the node is released; the node's
    /// own storage is not freed here.
    /// </summary>
    internal static unsafe void DeallocateNode(NativeAllocator* __unnamed000, NativeHandle03* _Ptr)
    {
        ReleaseNodeValues(_Ptr);
    }

    internal static unsafe NativeAllocator* AllocatorIdentity(NativeAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns the previous node pointer after storing the new one. The old value is read first;
    /// otherwise the overwrite would lose it.
    /// </summary>
    internal static unsafe NativeHandle03* ExchangeNodePointer(NativeHandle03** _Val, void** _New_val)
    {
        NativeHandle03* hsz;
        hsz = *_Val;
        *_Val = (NativeHandle03*)*_New_val;
        return hsz;
    }

    /// <summary>
    /// Releases the node's owned values, then frees the 8-byte node only when bit 1 of A_0 is set.
    /// Example: A_0 = 0 leaves the memory to the caller, while A_0 = 1 also deletes it.
    /// </summary>
    internal static unsafe void* DestroyNode(NativeHandle03* c, uint A_0)
    {
        ReleaseNodeValues(c);
        if ((A_0 & 1u) != 0)
        {
            @delete(c, 8uL);
        }
        return c;
    }

    [SpecialName]
    internal static unsafe NativeAllocator* AssignAllocator(NativeAllocator* c, NativeAllocator* __unnamed001)
    {
        return c;
    }

    internal static unsafe NativeHandle03* GetNodePointer(SizedBlock8_40* c)
    {
        return *(NativeHandle03**)c;
    }

    /// <summary>
    /// When the first field is non-null, the CSubcategoryValues record it points to goes through
    /// bmnd and then its 32 bytes are freed; a null field does nothing. The field is not cleared
    /// afterward, so the handle must not be released again.
    /// </summary>
    internal static unsafe void ReleaseNodeValues(NativeHandle03* c)
    {
        CSubcategoryValues* values = *(CSubcategoryValues**)c;
        if (values != null)
        {
            bmnd(values);
            @delete(values, 32uL);
        }
    }

    /// <summary>
    /// Does the same copy as AssignIteratorFromContainer with the target as the second argument; h
    /// is returned.
    /// </summary>
    internal static unsafe SizedBlock8_40* CopyContainerHead(NativeRecord087* c, SizedBlock8_40* h)
    {
        *(void**)h = *(void**)c;
        return h;
    }

    internal static unsafe NativeAllocator* AllocatorSelf(NativeAllocator* c)
    {
        return c;
    }

    /// <summary>
    /// Only the node pointer is stored; the container argument is not read, so no container link is
    /// recorded.
    /// </summary>
    internal static unsafe SizedBlock8_40* InitIteratorFromNode(SizedBlock8_40* c, NativeHandle03* __unnamed001, _Container_base0* __unnamed002)
    {
        *(NativeHandle03**)c = __unnamed001;
        return c;
    }

    /// <summary>
    /// Stores _Parg in the first field; _Contptr is not read.
    /// </summary>
    internal static unsafe SizedBlock8_15* InitPointerFromNode(SizedBlock8_15* c, NativeHandle03* _Parg, _Container_base0* _Contptr)
    {
        *(NativeHandle03**)c = _Parg;
        return c;
    }

    internal static unsafe dwg* AsNodeHolder(LongRecord71* c)
    {
        return (dwg*)c;
    }

    /// <summary>
    /// Applies the same teardown as ReleaseNodeValues to a record pointer passed directly; the dwg
    /// argument is unused.
    /// </summary>
    internal static unsafe void ReleaseSubcategoryValues(dwg* c, CSubcategoryValues* _Ptr)
    {
        if (_Ptr != null)
        {
            bmnd(_Ptr);
            @delete(_Ptr, 32uL);
        }
    }

    /// <summary>
    /// Runs bmnd on the record in every case, but frees its 32 bytes only when bit 1 of A_0 is set.
    /// </summary>
    internal static unsafe void* DestroySubcategoryValues(CSubcategoryValues* c, uint A_0)
    {
        bmnd(c);
        if ((A_0 & 1u) != 0)
        {
            @delete(c, 32uL);
        }
        return c;
    }

    /// <summary>
    /// Has no body, so any range, including null pointers, has no effect.
    /// </summary>
    internal static unsafe void NoOpIteratorRange(SizedBlock8_40* _First, SizedBlock8_40* _Last)
    {
    }

    internal static unsafe NativeHandle03* NodePointerIdentity(NativeHandle03* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeAllocator* AllocatorIdentityAlt(NativeAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeHandle03** NodePointerRefIdentity(NativeHandle03** _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeHandle03* NodePointerIdentityAlt(NativeHandle03* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe NativeBlock133* ValueIdentity(NativeBlock133* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Each node's first field points to a record whose string data sits 16 bytes in. bmgy yields a
    /// char pointer for each node, bmkk receives value1's pointer then value2's, and the result is
    /// true only when bmkk returns a negative number. The bool is marshaled as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareNodeStrings(kn.__l2.NativeFunctor* c, NativeHandle03* value1, NativeHandle03* value2)
    {
        // value2's pointer is fetched first, but it is still passed as bmkk's second argument.
        char* ptr = bmgy((ATL.NativeStringData*)(*(byte**)value2 + 16));
        int num = bmkk(bmgy((ATL.NativeStringData*)(*(byte**)value1 + 16)), ptr);
        return num < 0;
    }

    /// <summary>
    /// Reads the owned pointer without clearing it, unlike ReleaseOwnership.
    /// </summary>
    internal static unsafe CSubcategoryValues* GetSubcategoryValues(NativeHandle03* c)
    {
        return *(CSubcategoryValues**)c;
    }

    /// <summary>
    /// Has no body; both node arguments are ignored.
    /// </summary>
    internal static unsafe void NoOpInsert(NativeRecord087* c, NativeHandle03* __unnamed001, NativeHandle03* __unnamed002)
    {
    }

    /// <summary>
    /// Fixed at 2305843009213693951, which is ulong.MaxValue / 8 rounded down. Any count up to it
    /// can be multiplied by 8 in AllocateBlock without wrapping.
    /// </summary>
    internal static unsafe ulong GetMaxSize(NativeRecord087* c)
    {
        return 2305843009213693951uL;
    }

    internal static unsafe NativeAllocator* ContainerAsAllocator(NativeRecord087* c)
    {
        return (NativeAllocator*)c;
    }

    /// <summary>
    /// Returns the same limit as GetMaxSize, whatever allocator is passed.
    /// </summary>
    internal static unsafe ulong GetMaxAllocatorSize(NativeAllocator* __unnamed000)
    {
        return 2305843009213693951uL;
    }

    internal static unsafe NativeAllocator* ToAllocatorAlt(NativeBlock1122* c)
    {
        return (NativeAllocator*)c;
    }

    internal static unsafe NativeHandle03* NodePointerIdentityThird(NativeHandle03* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Move construction: takes _Right's record pointer, clears _Right so it no longer releases
    /// that record, and stores the pointer in c. Anything c held before is overwritten without
    /// being released, so c is expected to be empty.
    /// </summary>
    internal static unsafe NativeHandle03* MoveNodePointer(NativeHandle03* c, NativeHandle03* _Right)
    {
        CSubcategoryValues* values = *(CSubcategoryValues**)_Right;
        *(CSubcategoryValues**)_Right = null;
        *(CSubcategoryValues**)c = values;
        return c;
    }

    /// <summary>
    /// Move assignment: unlike MoveNodePointer, a record already owned by c is destroyed through
    /// ReplaceSubcategoryValues. _Right is cleared first, so afterwards only c holds the moved
    /// record.
    /// </summary>
    internal static unsafe NativeHandle03* MoveAssignNodePointer(NativeHandle03* c, NativeHandle03* _Right)
    {
        CSubcategoryValues* values = *(CSubcategoryValues**)_Right;
        *(CSubcategoryValues**)_Right = null;
        ReplaceSubcategoryValues(c, values);
        return c;
    }

    /// <summary>
    /// Delegates to SwapNodeContents; no record is freed.
    /// </summary>
    internal static unsafe void SwapNodePointers(NativeHandle03* _Left, NativeHandle03* _Right)
    {
        SwapNodeContents(_Left, _Right);
    }

    /// <summary>
    /// The destination _Obj comes first and c is the source, which ends up empty.
    /// </summary>
    internal static unsafe void MoveIntoNode(NativeHandle03* _Obj, NativeHandle03* c)
    {
        MoveNodePointer(_Obj, c);
    }

    /// <summary>
    /// Dereferences the count and asks AllocateBlock for that many 8-byte slots.
    /// </summary>
    internal static unsafe NativeHandle03* AllocateNodes(NativeAllocator* _Al, ulong* _Count)
    {
        return AllocateBlock(_Al, *_Count);
    }

    /// <summary>
    /// The allocator is ignored; c's record moves into _Ptr as in MoveNodePointer, leaving c empty.
    /// </summary>
    internal static unsafe void MoveIntoAllocatedNode(NativeAllocator* __unnamed000, NativeHandle03* _Ptr, NativeHandle03* c)
    {
        MoveNodePointer(_Ptr, c);
    }

    internal static unsafe NativeHandle03* GetNodeFromRef(NativeHandle03** _It)
    {
        return *_It;
    }

    /// <summary>
    /// Stores the new pointer before tearing down the old record, so the handle never points at
    /// memory being freed. A non-null old record goes through bmnd and a 32-byte delete, and
    /// passing null empties the handle.
    /// </summary>
    internal static unsafe void ReplaceSubcategoryValues(NativeHandle03* c, CSubcategoryValues* _Ptr)
    {
        CSubcategoryValues* old = *(CSubcategoryValues**)c;
        *(CSubcategoryValues**)c = _Ptr;
        if (old != null)
        {
            bmnd(old);
            @delete(old, 32uL);
        }
    }

    /// <summary>
    /// Hands the record to the caller and clears the handle, so a later ReleaseNodeValues on it
    /// does nothing. The returned record is not freed here.
    /// </summary>
    internal static unsafe CSubcategoryValues* ReleaseOwnership(NativeHandle03* c)
    {
        CSubcategoryValues* values = *(CSubcategoryValues**)c;
        *(CSubcategoryValues**)c = null;
        return values;
    }

    internal static unsafe dwg* AsNodeGroup(NativeHandle03* c)
    {
        return (dwg*)c;
    }

    /// <summary>
    /// Exchanges the two owned pointers through a temporary; no record is copied or destroyed.
    /// </summary>
    internal static unsafe void SwapNodeContents(NativeHandle03* c, NativeHandle03* _Right)
    {
        CSubcategoryValues* values = *(CSubcategoryValues**)c;
        *(CSubcategoryValues**)c = *(CSubcategoryValues**)_Right;
        *(CSubcategoryValues**)_Right = values;
    }

    /// <summary>
    /// Reserves room for _Count 8-byte entries. Counts above the GetMaxSize limit first call atcj,
    /// because that limit is what keeps _Count * 8 from wrapping.
    /// </summary>
    internal static unsafe NativeHandle03* AllocateBlock(NativeAllocator* c, ulong _Count)
    {
        if (_Count > 2305843009213693951uL)
        {
            atcj();
        }
        ulong num = _Count * 8;
        void* result;
        // A zero count gives null without allocating. Requests of 4096 bytes or more go to arju
        // and smaller ones to @new. Example: 600 entries need 4800 bytes and take the arju path,
        // while 10 entries need 80 bytes and take @new.
        if (num == 0)
        {
            result = null;
        }
        else if (num >= 4096)
        {
            result = arju(num);
        }
        else
        {
            result = @new(num);
        }
        return (NativeHandle03*)result;
    }

    internal static unsafe void NoOpGroupSwap(dwg* _Left, dwg* _Right)
    {
    }

    internal static unsafe dwg* GroupIdentity(dwg* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the values pointer from *h into c's first field; the tag and _Val1 are not read. *h
    /// is not cleared, so both slots hold the same record afterward.
    /// </summary>
    internal static unsafe LongRecord71* InitGroupFromValues(LongRecord71* c, _One_then_variadic_args_t __unnamed000, dwg* _Val1, CSubcategoryValues** h)
    {
        *(CSubcategoryValues**)c = *h;
        return c;
    }

    internal static unsafe NativeHandle03** NodePointerRefIdentityAlt(NativeHandle03** _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeHandle03* NodePointerValueIdentity(NativeHandle03* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Stores the new pointer and returns the previous one; neither record is freed here.
    /// </summary>
    internal static unsafe CSubcategoryValues* ExchangeSubcategoryValues(CSubcategoryValues** _Val, CSubcategoryValues** _New_val)
    {
        CSubcategoryValues* old = *_Val;
        *_Val = *_New_val;
        return old;
    }

    /// <summary>
    /// Same exchange, except the source slot is untyped and is reinterpreted as a values pointer.
    /// </summary>
    internal static unsafe CSubcategoryValues* ExchangeSubcategoryValuesAlt(CSubcategoryValues** _Val, void** _New_val)
    {
        CSubcategoryValues* old = *_Val;
        *_Val = (CSubcategoryValues*)*_New_val;
        return old;
    }

    internal static unsafe dwg* GroupIdentityAlt(dwg* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CSubcategoryValues** SubcategoryValuesRefIdentity(CSubcategoryValues** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns c and ignores the source, as the service assignments above do.
    /// </summary>
    internal static unsafe CThirdPartyPluginProxy* AssignPluginProxy(CThirdPartyPluginProxy* c, CThirdPartyPluginProxy* __unnamed001)
    {
        return c;
    }

    internal static unsafe CThirdPartyPluginProxy* AssignPluginProxyAlt(CThirdPartyPluginProxy* c, CThirdPartyPluginProxy* __unnamed001)
    {
        return c;
    }

    /// <summary>
    /// Builds a new Activated state object on each call and passes it to the shared static
    /// ThirdPartyEventInvoker.Invoker.
    /// </summary>
    internal static void RaiseApplicationPluginActivated()
    {
        ThirdPartyEventInvoker invoker = ThirdPartyEventInvoker.Invoker;
        ApplicationPluginStateObj state = new ApplicationPluginStateObj(ApplicationPluginState.Activated);
        invoker.InvokeApplicationPluginStateChanged(state);
    }

    /// <summary>
    /// Same as the activation helper, but reports Deactivated.
    /// </summary>
    internal static void RaiseApplicationPluginDeactivated()
    {
        ThirdPartyEventInvoker invoker = ThirdPartyEventInvoker.Invoker;
        ApplicationPluginStateObj state = new ApplicationPluginStateObj(ApplicationPluginState.Deactivated);
        invoker.InvokeApplicationPluginStateChanged(state);
    }

    /// <summary>
    /// bmgy supplies a char pointer, and new string(char*) copies characters up to the first null.
    /// Later changes to the native buffer therefore do not affect the published state.
    /// </summary>
    internal static unsafe void RaiseDatabasePluginActivated(ATL.AtlStringBuffer* sConnectionString)
    {
        ThirdPartyEventInvoker invoker = ThirdPartyEventInvoker.Invoker;
        DatabasePluginStateObj state = new DatabasePluginStateObj(DatabasePluginState.Activated, new string(bmgy((ATL.NativeStringData*)sConnectionString)));
        invoker.InvokeDatabasePluginStateChanged(state);
    }

    /// <summary>
    /// This and the following database helpers, through RaiseDatabasePluginStateEight, repeat the
    /// activation pattern; only the DatabasePluginState value passed to DatabasePluginStateObj
    /// differs.
    /// </summary>
    internal static unsafe void RaiseDatabasePluginDeactivated(ATL.AtlStringBuffer* sConnectionString)
    {
        ThirdPartyEventInvoker invoker = ThirdPartyEventInvoker.Invoker;
        DatabasePluginStateObj state = new DatabasePluginStateObj(DatabasePluginState.Deactivated, new string(bmgy((ATL.NativeStringData*)sConnectionString)));
        invoker.InvokeDatabasePluginStateChanged(state);
    }

    internal static unsafe void RaiseDatabasePluginFaulted(ATL.AtlStringBuffer* sConnectionString)
    {
        ThirdPartyEventInvoker invoker = ThirdPartyEventInvoker.Invoker;
        DatabasePluginStateObj state = new DatabasePluginStateObj(DatabasePluginState.Faulted, new string(bmgy((ATL.NativeStringData*)sConnectionString)));
        invoker.InvokeDatabasePluginStateChanged(state);
    }

    internal static unsafe void RaiseDatabasePluginStateFour(ATL.AtlStringBuffer* sConnectionString)
    {
        ThirdPartyEventInvoker invoker = ThirdPartyEventInvoker.Invoker;
        DatabasePluginStateObj state = new DatabasePluginStateObj(DatabasePluginState.StateFour, new string(bmgy((ATL.NativeStringData*)sConnectionString)));
        invoker.InvokeDatabasePluginStateChanged(state);
    }

    internal static unsafe void RaiseDatabasePluginStateFive(ATL.AtlStringBuffer* sConnectionString)
    {
        ThirdPartyEventInvoker invoker = ThirdPartyEventInvoker.Invoker;
        DatabasePluginStateObj state = new DatabasePluginStateObj(DatabasePluginState.StateFive, new string(bmgy((ATL.NativeStringData*)sConnectionString)));
        invoker.InvokeDatabasePluginStateChanged(state);
    }

    internal static unsafe void RaiseDatabasePluginStateSix(ATL.AtlStringBuffer* sConnectionString)
    {
        ThirdPartyEventInvoker invoker = ThirdPartyEventInvoker.Invoker;
        DatabasePluginStateObj state = new DatabasePluginStateObj(DatabasePluginState.StateSix, new string(bmgy((ATL.NativeStringData*)sConnectionString)));
        invoker.InvokeDatabasePluginStateChanged(state);
    }

    internal static unsafe void RaiseDatabasePluginStateSeven(ATL.AtlStringBuffer* sConnectionString)
    {
        ThirdPartyEventInvoker invoker = ThirdPartyEventInvoker.Invoker;
        DatabasePluginStateObj state = new DatabasePluginStateObj(DatabasePluginState.StateSeven, new string(bmgy((ATL.NativeStringData*)sConnectionString)));
        invoker.InvokeDatabasePluginStateChanged(state);
    }

    internal static unsafe void RaiseDatabasePluginStateEight(ATL.AtlStringBuffer* sConnectionString)
    {
        ThirdPartyEventInvoker invoker = ThirdPartyEventInvoker.Invoker;
        DatabasePluginStateObj state = new DatabasePluginStateObj(DatabasePluginState.StateEight, new string(bmgy((ATL.NativeStringData*)sConnectionString)));
        invoker.InvokeDatabasePluginStateChanged(state);
    }

    /// <summary>
    /// Has no body, so no cleanup is done on the exception object.
    /// </summary>
    internal static unsafe void NoOpItemLimitException(CItemLimitExceededException* c)
    {
    }

    internal static unsafe void* DestroyItemLimitException(CItemLimitExceededException* c, uint A_0)
    {
        if ((A_0 & 1u) != 0)
        {
            if ((A_0 & 4u) == 0)
            {
                @delete(c);
            }
            else
            {
                @delete(c, 16uL);
            }
        }
        return c;
    }

    /// <summary>
    /// Returns c and ignores the source.
    /// </summary>
    internal static unsafe CUnitService* AssignUnitService(CUnitService* c, CUnitService* __unnamed001)
    {
        return c;
    }

    internal static unsafe CUnitService* AssignUnitServiceAlt(CUnitService* c, CUnitService* __unnamed001)
    {
        return c;
    }

    [SpecialName]
    internal static unsafe ku.__l2.dwk* AssignBoxFunctor(ku.__l2.dwk* c, ku.__l2.dwk* __unnamed001)
    {
        return c;
    }

    /// <summary>
    /// Mirrors AssignIteratorFromContainer for NativeRecord097 and SizedBlock8_47: the container's
    /// first pointer seeds the iterator.
    /// </summary>
    internal static unsafe SizedBlock8_47* AssignBoxIteratorFromContainer(SizedBlock8_47* c, NativeRecord097* _Cont)
    {
        *(void**)c = *(void**)_Cont;
        return c;
    }

    internal static unsafe NativeHandle16* GetBoxNode(SizedBlock8_47* _It)
    {
        return *(NativeHandle16**)_It;
    }

    internal static unsafe ku.__l2.dwk* AssignBoxFunctorAlt(ku.__l2.dwk* c, ku.__l2.dwk* _Func)
    {
        return c;
    }

    /// <summary>
    /// Sets only the first pointer field to null; the rest of the handle is untouched.
    /// </summary>
    internal static unsafe NativeHandle16* ZeroBoxPointer(NativeHandle16* c)
    {
        *(void**)c = null;
        return c;
    }

    internal static unsafe NativeHandle16* GetBoxNodeAlt(SizedBlock8_47* c)
    {
        return *(NativeHandle16**)c;
    }

    internal static unsafe SizedBlock8_47* CopyBoxContainerHead(NativeRecord097* c, SizedBlock8_47* h)
    {
        *(void**)h = *(void**)c;
        return h;
    }

    /// <summary>
    /// Only the node pointer is stored; the container argument is not read.
    /// </summary>
    internal static unsafe SizedBlock8_47* InitBoxIteratorFromNode(SizedBlock8_47* c, NativeHandle16* __unnamed001, _Container_base0* __unnamed002)
    {
        *(NativeHandle16**)c = __unnamed001;
        return c;
    }

    internal static unsafe SizedBlock8_22* InitBoxPointerFromNode(SizedBlock8_22* c, NativeHandle16* _Parg, _Container_base0* _Pvector)
    {
        *(NativeHandle16**)c = _Parg;
        return c;
    }

    internal static unsafe void NoOpBoxRange(SizedBlock8_47* _First, SizedBlock8_47* _Last)
    {
    }

    /// <summary>
    /// Nulls the first pointer of c; the tag argument is not read.
    /// </summary>
    internal static unsafe LongRecord84* ZeroInitPointer(LongRecord84* c, _Zero_then_variadic_args_t __unnamed001)
    {
        *(void**)c = null;
        return c;
    }

    internal static unsafe bym* PointerIdentity(bym* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Same ordering test as CompareNodeStrings, applied to NativeHandle16 nodes: string data 16
    /// bytes into each pointed record, true only for a negative bmkk result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareBoxStrings(ku.__l2.dwk* c, NativeHandle16* value1, NativeHandle16* value2)
    {
        char* ptr = bmgy((ATL.NativeStringData*)(*(byte**)value2 + 16));
        int num = bmkk(bmgy((ATL.NativeStringData*)(*(byte**)value1 + 16)), ptr);
        return num < 0;
    }

    internal static unsafe CUnitValues* GetUnitValues(NativeHandle16* c)
    {
        return *(CUnitValues**)c;
    }

    /// <summary>
    /// Takes _Right's CUnitValues pointer and clears _Right before handing that pointer and c to
    /// awrh, so _Right no longer holds it while awrh runs.
    /// </summary>
    internal static unsafe NativeHandle16* MoveAssignUnitValues(NativeHandle16* c, NativeHandle16* _Right)
    {
        CUnitValues* result;
        result = *(CUnitValues**)_Right;
        *(CUnitValues**)_Right = null;
        awrh(c, result);
        return c;
    }

    internal static unsafe void SwapUnitValues(NativeHandle16* _Left, NativeHandle16* _Right)
    {
        SwapUnitValuesAlt(_Left, _Right);
    }

    /// <summary>
    /// Exchanges the CUnitValues pointers through a temporary; neither record is freed.
    /// </summary>
    internal static unsafe void SwapUnitValuesAlt(NativeHandle16* c, NativeHandle16* _Right)
    {
        CUnitValues* values = *(CUnitValues**)c;
        *(CUnitValues**)c = *(CUnitValues**)_Right;
        *(CUnitValues**)_Right = values;
    }

    internal static unsafe void NoOpPointerRange(UnitValuesIteratorBase* _Left, UnitValuesIteratorBase* _Right)
    {
    }

    internal static unsafe NativeHandle16** UnitValuesRefIdentity(NativeHandle16** _Arg)
    {
        return _Arg;
    }

    internal static unsafe UnitValuesIteratorBase* PointerIdentityAlt(UnitValuesIteratorBase* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Adds _Pos bytes to the buffer pointer in c's first field. _Pos is not checked against any
    /// length, so the caller must keep it in range. Example: a base of 1000 with _Pos 24 yields
    /// 1024.
    /// </summary>
    internal static unsafe byte* OffsetBytePointer(NativeRecord102* c, ulong _Pos)
    {
        return *(byte**)c + _Pos;
    }

    /// <summary>
    /// Returns 40 whatever container is passed.
    /// </summary>
    internal static unsafe ulong GetFixedSize40(rn* _Cont)
    {
        return 40uL;
    }

    internal static unsafe ulong GetFixedSize40Alt(rn* c)
    {
        return 40uL;
    }

    /// <summary>
    /// Reinterprets the pointer at the same address with no conversion or check.
    /// </summary>
    internal static unsafe CStandardDBItemCategoryValues* AsStandardDBItemCategoryValues(rr* c)
    {
        return (CStandardDBItemCategoryValues*)c;
    }

    internal static unsafe CEstimateItemCategoryValues* AsEstimateItemCategoryValues(rq* c)
    {
        return (CEstimateItemCategoryValues*)c;
    }

    /// <summary>
    /// True when the first pointer-sized field is non-null, marshaled as a one-byte bool. Every
    /// HasValue variant below applies this same test to a different wrapper type.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValue(PointerSlot144* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueAlt(WideBlock49* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueThird(WideBlock41* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueFourth(WideBlock30* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueFifth(PointerSlot150* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueSixth(WideBlock17* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueSeventh(WideBlock12* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueEighth(WideBlock15* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueNinth(WideBlock13* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueTenth(WideBlock16* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueEleventh(WideBlock04* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueTwelfth(WideBlock05* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueThirteenth(WideBlock36* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueFourteenth(WideBlock46* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueFifteenth(WideBlock35* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueSixteenth(PointerSlot122* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueSeventeenth(PointerSlot120* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueEighteenth(WideBlock28* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueNineteenth(PointerSlot132* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueTwentieth(PointerSlot002* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueTwentyFirst(WideBlock40* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueTwentySecond(PointerSlot140* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueTwentyThird(WideBlock44* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueTwentyFourth(PointerSlot142* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueTwentyFifth(PointerSlot148* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueTwentySixth(WideBlock39* c)
    {
        return *(void**)c != null;
    }

    /// <summary>
    /// Same null test applied to a PmHandle.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueTwentySeventh(PmHandle* c)
    {
        return *(void**)c != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValueTwentyEighth(PkHandle* c)
    {
        return *(void**)c != null;
    }

    /// <summary>
    /// Reads the pointer stored at offset zero without clearing it. Each getter that follows, down
    /// to GetAssemblyValues, does the same for its values type.
    /// </summary>
    internal static unsafe CAssemblyDetailValues* GetAssemblyDetailValues(rp* c)
    {
        return *(CAssemblyDetailValues**)c;
    }

    internal static unsafe CUnitConversionSystemValues* GetUnitConversionSystemValues(rm* c)
    {
        return *(CUnitConversionSystemValues**)c;
    }

    internal static unsafe CTakeoffAuditActionValues* GetTakeoffAuditActionValues(rk* c)
    {
        return *(CTakeoffAuditActionValues**)c;
    }

    internal static unsafe CReportLayoutValues* GetReportLayoutValues(ri* c)
    {
        return *(CReportLayoutValues**)c;
    }

    internal static unsafe CAlternateValues* GetAlternateValues(rg* c)
    {
        return *(CAlternateValues**)c;
    }

    internal static unsafe CModelVariablePassValues* GetModelVariablePassValues(re* c)
    {
        return *(CModelVariablePassValues**)c;
    }

    internal static unsafe CModelTakeoffPassValues* GetModelTakeoffPassValues(ra* c)
    {
        return *(CModelTakeoffPassValues**)c;
    }

    internal static unsafe CModelLineValues* GetModelLineValues(qy* c)
    {
        return *(CModelLineValues**)c;
    }

    internal static unsafe CModelValues* GetModelValues(qw* c)
    {
        return *(CModelValues**)c;
    }

    internal static unsafe CItemTableValues* GetItemTableValues(qu* c)
    {
        return *(CItemTableValues**)c;
    }

    internal static unsafe CItemValues* GetItemValues(qs* c)
    {
        return *(CItemValues**)c;
    }

    /// <summary>
    /// Reads a CSpreadsheetSequenceValues pointer from offset zero, as the neighbouring getters do.
    /// </summary>
    internal static unsafe CSpreadsheetSequenceValues* GetSpreadsheetSequenceValues(qq* c)
    {
        return *(CSpreadsheetSequenceValues**)c;
    }

    internal static unsafe CTotalsPageTemplateValues* GetTotalsPageTemplateValues(qo* c)
    {
        return *(CTotalsPageTemplateValues**)c;
    }

    internal static unsafe CSpreadsheetLayoutValues* GetSpreadsheetLayoutValues(ql* c)
    {
        return *(CSpreadsheetLayoutValues**)c;
    }

    internal static unsafe CCrewResourceValues* GetCrewResourceValues(qj* c)
    {
        return *(CCrewResourceValues**)c;
    }

    internal static unsafe CCrewValues* GetCrewValues(qh* c)
    {
        return *(CCrewValues**)c;
    }

    internal static unsafe CRateTableValues* GetRateTableValues(qf* c)
    {
        return *(CRateTableValues**)c;
    }

    internal static unsafe CCityCostIndexValues* GetCityCostIndexValues(qd* c)
    {
        return *(CCityCostIndexValues**)c;
    }

    internal static unsafe CEstimateItemValues* GetEstimateItemValues(qb* c)
    {
        return *(CEstimateItemValues**)c;
    }

    internal static unsafe CSubcontractorBidValues* GetSubcontractorBidValues(pz* c)
    {
        return *(CSubcontractorBidValues**)c;
    }

    internal static unsafe CBidGroupValues* GetBidGroupValues(px* c)
    {
        return *(CBidGroupValues**)c;
    }

    internal static unsafe CTakeoffAuditValues* GetTakeoffAuditValues(pv* c)
    {
        return *(CTakeoffAuditValues**)c;
    }

    /// <summary>
    /// Returns the CAssemblyValues pointer at offset zero; a null field comes back as null.
    /// </summary>
    internal static unsafe CAssemblyValues* GetAssemblyValues(pt* c)
    {
        return *(CAssemblyValues**)c;
    }
}
