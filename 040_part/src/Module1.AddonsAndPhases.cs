/*
 * Manages raw owning pointer slots for native add-on, estimate, row map, phase and job-cost
 * objects held inside NativeLayout structures, treating each slot as one 64-bit address. Most slot
 * types get a matching set of helpers: a setter that installs a new pointer and then destroys the
 * old one, an extract that hands the pointer out and zeroes the slot, a null test, and a
 * move-assign that empties the source before installing into the target. Most paths that free an
 * object first run a per-type teardown call (iql, ikd, ixj, ixk, ivr, ixa and others) and then
 * delete, usually with one fixed second argument for that type. Flag-driven destroy helpers always
 * run the teardown but free memory only when bit 1 of the flags is set. Many remaining methods are
 * identity casts, or node and offset helpers that work on the stored address rather than on the
 * object it names.
 */
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;


internal partial class Module1
{
    /// <summary>
    /// Installs _Ptr in the slot first and only then tears down the previous CAddonValues with iql
    /// and frees it with delete(previous, 200), so the slot already holds the new pointer while the
    /// old object is destroyed. A null previous value skips the teardown, and a null _Ptr leaves
    /// the slot empty after the old object is freed.
    /// </summary>
    internal static unsafe void ReplaceAddonValues(NativeLayout.aoj* _Left, CAddonValues* _Ptr)
    {
        CAddonValues* previous = *(CAddonValues**)_Left;
        *(long*)_Left = (long)_Ptr;
        if (previous != null)
        {
            iql(previous);
            delete((void*)previous, 200ul);
        }
    }

    /// <summary>
    /// Hands the stored CAddonValues pointer to the caller and zeroes the slot without destroying
    /// anything, so the caller takes over the object. A later ReplaceAddonValues on this slot then
    /// sees null and frees nothing.
    /// </summary>
    internal static unsafe CAddonValues* ReleaseAddonValues(NativeLayout.aoj* _Left)
    {
        CAddonValues* previous = *(CAddonValues**)_Left;
        *(long*)_Left = 0L;
        return previous;
    }

    /// <summary>
    /// This and the other As…Pointer and As…PointerPointer helpers with matching parameter and
    /// return types return their argument unchanged. They perform no check and no conversion.
    /// </summary>
    internal static unsafe NativeLayout.asd* AsAsdPointer(NativeLayout.asd* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeLayout.arz* AsArzPointer(NativeLayout.arz* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CEstTotals** AsEstTotalsPointerPointer(CEstTotals** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CAllocateAddonsIterator** AsAllocateAddonsIteratorPointerPointer(CAllocateAddonsIterator** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CEstUniqueItemIterator** AsEstUniqueItemIteratorPointerPointer(CEstUniqueItemIterator** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CFilteredIterator** AsFilteredIteratorPointerPointer(CFilteredIterator** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CCombineRptEstItemsAgent** AsCombineRptEstItemsAgentPointerPointer(CCombineRptEstItemsAgent** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CCombinedIterator** AsCombinedIteratorPointerPointer(CCombinedIterator** _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeLayout.anq* AsAnqPointer(NativeLayout.anq* _Val)
    {
        return _Val;
    }

    internal static unsafe NativeLayout.fk* AsFkPointer(NativeLayout.fk* _Val)
    {
        return _Val;
    }

    internal static unsafe CAddonBasisValues** AsAddonBasisValuesPointerPointer(CAddonBasisValues** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CAddonValues** AsAddonValuesPointerPointer(CAddonValues** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Writes the pointer read from _New_val into *_Val and returns the old value. _New_val keeps
    /// its value and nothing is destroyed, so the caller becomes responsible for the returned
    /// pointer. The Raw variant below does the same but reads _New_val through a void**.
    /// </summary>
    internal static unsafe CAddonBasisValues* ExchangeAddonBasisValues(CAddonBasisValues** _Val, CAddonBasisValues** _New_val)
    {
        var previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }

    internal static unsafe CAddonBasisValues* ExchangeAddonBasisValuesRaw(CAddonBasisValues** _Val, void** _New_val)
    {
        var previous = *_Val;
        *_Val = *(CAddonBasisValues**)_New_val;
        return previous;
    }

    internal static unsafe CAddonValues* ExchangeAddonValues(CAddonValues** _Val, CAddonValues** _New_val)
    {
        var previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }

    internal static unsafe CAddonValues* ExchangeAddonValuesRaw(CAddonValues** _Val, void** _New_val)
    {
        var previous = *_Val;
        *_Val = *(CAddonValues**)_New_val;
        return previous;
    }

    /// <summary>
    /// Returns iqm(_Value - 1) plus one. Under unchecked arithmetic, _Value 0 wraps to
    /// ulong.MaxValue before iqm sees it, while _Value 1 passes 0.
    /// </summary>
    internal static uint CeilLog2(ulong _Value)
    {
        return iqm(_Value - 1ul) + 1u;
    }

    /// <summary>
    /// Does nothing. AdoptProxyPointer returns _Left without touching the allocator or the
    /// container, and ResetIteratorBase is also empty, so these proxy and iterator-base hooks keep
    /// no state here.
    /// </summary>
    internal static unsafe void ResetProxyPointer(NativeLayout._Fake_proxy_ptr_impl* _Left)
    {
        return;
    }

    internal static unsafe NativeLayout._Fake_proxy_ptr_impl* AdoptProxyPointer(NativeLayout._Fake_proxy_ptr_impl* _Left, NativeLayout._Fake_allocator* _Allocator, NativeLayout._Container_base0* _Container)
    {
        return _Left;
    }

    internal static unsafe void ResetIteratorBase(NativeLayout._Iterator_base0* _Left, void* _Owner)
    {
        return;
    }

    /// <summary>
    /// Reads the first eight bytes of _Left as a CSqlColumnSpec** and returns that value; the
    /// returned pointer itself is not dereferenced.
    /// </summary>
    internal static unsafe CSqlColumnSpec** GetColumnSpecPointer(NativeLayout.asz* _Left)
    {
        return *(CSqlColumnSpec***)_Left;
    }

    /// <summary>
    /// Compares the 64-bit addresses stored at the start of both iterators, not the objects they
    /// point to, so iterators over equal but distinct nodes still count as different. The U1
    /// marshalling returns the bool as a single byte, and ArePointersSame below is the exact
    /// negation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ArePointersDifferent(NativeLayout.ata* _Left, NativeLayout.ata* _Right)
    {
        return *(long*)_Left != *(long*)_Right;
    }

    /// <summary>
    /// Loads the node address stored in _Left and steps 16 bytes past it to reach the node's
    /// payload; for a node at 0x2000 the result is 0x2010. A zero slot yields address 16 rather
    /// than null, so the slot must hold a real node before this is called.
    /// </summary>
    internal static unsafe NativeLayout.atb* GetDataOffset(NativeLayout.ata* _Left)
    {
        return (NativeLayout.atb*)(*(long*)_Left + 16L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ArePointersSame(NativeLayout.ata* _Left, NativeLayout.ata* _Right)
    {
        return *(long*)_Left == *(long*)_Right;
    }

    /// <summary>
    /// Copies only the first eight bytes of _Left into _Dest and returns _Dest, so both slots then
    /// name the same node.
    /// </summary>
    internal static unsafe NativeLayout.ata* CopyPointerTo(NativeLayout.atj* _Left, NativeLayout.ata* _Dest)
    {
        *(long*)_Dest = *(long*)_Left;
        return _Dest;
    }

    /// <summary>
    /// Stores _Pnode in _Left and ignores _Plist, so only the node address is kept.
    /// SetBarNodeAndList, SetBalNodeAndList, SetBbqNodeAndList and the bai, bak and bdj variants
    /// further down follow the same rule.
    /// </summary>
    internal static unsafe NativeLayout.ata* SetNodeAndList(NativeLayout.ata* _Left, NativeLayout.atk* _Pnode, NativeLayout.atl* _Plist)
    {
        *(long*)_Left = (long)_Pnode;
        return _Left;
    }

    internal static unsafe CSqlColumnSpec** AsColumnSpecPointerPointer(CSqlColumnSpec** _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Returns _Left and ignores _Right entirely.
    /// </summary>
    [SpecialName]
    internal static unsafe NativeLayout.anj* GetIteratorBase(NativeLayout.anj* _Left, NativeLayout.anj* _Right)
    {
        return _Left;
    }

    /// <summary>
    /// Always runs iul on the object. Memory is freed only when bit 1 of _Flags is set, and bit 4
    /// then selects delete(ptr, 1000) over plain delete. For _Flags 5, 5 &amp; 1 is 1 and 5 &amp; 4
    /// is 4, so the two-argument call runs; for 1 the plain call runs; for 0 or 4 nothing is freed.
    /// The same pointer is returned in every case, including after delete.
    /// </summary>
    internal static unsafe void* DestroyStandardDB(CStandardDB* _Ptr, uint _Flags)
    {
        iul(_Ptr);
        if ((_Flags & 1U) != 0U)
        {
            if ((_Flags & 4U) == 0U)
            {
                delete((void*)_Ptr);
            }
            else
            {
                delete((void*)_Ptr, 1000ul);
            }
        }
        return (void*)_Ptr;
    }

    /// <summary>
    /// Does nothing for the o.__clr_placement_new_t overload, matching PlacementNew below, which
    /// allocates nothing.
    /// </summary>
    internal static unsafe void delete(void* __unnamed000, void* __unnamed001, o.__clr_placement_new_t __unnamed002)
    {
        return;
    }

    /// <summary>
    /// Returns _Where unchanged and ignores the size argument, so the memory at _Where must already
    /// exist.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, o.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// Reinterprets the interop object as a CWinApp* and passes it to ivd.
    /// </summary>
    internal static unsafe void ReleaseWinAppInterop(Sage.EstBusinessObjects.CInteropWinApp* _Ptr)
    {
        ivd((CWinApp*)_Ptr);
    }

    /// <summary>
    /// Returns the constant 5000 without reading _Ptr, so any pointer, including null, gives the
    /// same result.
    /// </summary>
    internal static unsafe uint GetWinAppTimeout(CWinApp* _Ptr)
    {
        return 5000U;
    }

    /// <summary>
    /// Always returns null without reading _Ptr; GetWinAppFlags below likewise always returns 0.
    /// </summary>
    internal static unsafe void* GetWinAppHandle(CWinApp* _Ptr)
    {
        return (void*)null;
    }

    internal static unsafe uint GetWinAppFlags(CWinApp* _Ptr)
    {
        return 0U;
    }

    /// <summary>
    /// Reinterprets the annex as NativeLayout.hb* and hands it to hde, the same call
    /// ReleaseHandleBlock makes.
    /// </summary>
    internal static unsafe void ReleaseAnnex(NativeLayout.ann* _Left)
    {
        hde((NativeLayout.hb*)_Left);
    }

    /// <summary>
    /// Uses the same flag rule as DestroyStandardDB: iwb always runs, bit 1 frees the memory, and
    /// bit 4 selects delete(ptr, 3648) over plain delete.
    /// </summary>
    internal static unsafe void* DestroyEstimate(CEstimate* _Ptr, uint _Flags)
    {
        iwb(_Ptr);
        if ((_Flags & 1U) != 0U)
        {
            if ((_Flags & 4U) == 0U)
            {
                delete((void*)_Ptr);
            }
            else
            {
                delete((void*)_Ptr, 3648ul);
            }
        }
        return (void*)_Ptr;
    }

    /// <summary>
    /// Forwards both arguments unchanged to hdl and returns its result.
    /// </summary>
    internal static unsafe NativeLayout.ee* CopyEntryIterator(NativeLayout.Block47* _Al, NativeLayout.ee* _Arg)
    {
        return hdl(_Al, _Arg);
    }

    internal static unsafe CRowMap* GetRowMapPointer(NativeLayout.azr* _Left)
    {
        return *(CRowMap**)_Left;
    }

    /// <summary>
    /// When the slot is non-null, tears the row map down with ivr and frees it with delete(…, 312),
    /// but leaves the freed address in the slot. Nothing may read or release through this slot
    /// afterwards.
    /// </summary>
    internal static unsafe void ReleaseRowMap(NativeLayout.azr* _Left)
    {
        CRowMap* rowMap = *(CRowMap**)_Left;
        if (rowMap != null)
        {
            ivr(rowMap);
            delete((void*)rowMap, 312ul);
        }
        return;
    }

    internal static unsafe void ReleaseHandleBlock(NativeLayout.hb* _Result)
    {
        hde(_Result);
    }

    internal static unsafe NativeLayout.azt* AsAztPointer(NativeLayout.NativeBlock8N34* _Left)
    {
        return (NativeLayout.azt*)_Left;
    }

    /// <summary>
    /// _Left is not used. The row map is destroyed only through _Ptr, with the same ivr and 312
    /// pair that ReleaseRowMap uses.
    /// </summary>
    internal static unsafe void DestroyRowMap(NativeLayout.azt* _Left, CRowMap* _Ptr)
    {
        if (_Ptr != null)
        {
            ivr(_Ptr);
            delete((void*)_Ptr, 312ul);
        }
        return;
    }

    /// <summary>
    /// Unlike the other flag-driven destroys, this one ignores bit 4. ivr always runs, and bit 1
    /// alone decides whether delete(…, 312) frees the memory.
    /// </summary>
    internal static unsafe void* DestroyRowMapOptional(CRowMap* _Ptr, uint _Flags)
    {
        ivr(_Ptr);
        if ((_Flags & 1U) != 0U)
        {
            delete((void*)_Ptr, 312ul);
        }
        return (void*)_Ptr;
    }

    internal static unsafe ATL.co* AsAtlStringPointer(ATL.co* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeLayout.Block47* AsGbPointer(NativeLayout.Block47* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Overwrites the slot with _Ptr and destroys nothing, so any row map previously held there is
    /// no longer reachable through this slot.
    /// </summary>
    internal static unsafe NativeLayout.azr* SetRowMapPointer(NativeLayout.azr* _Left, CRowMap* _Ptr)
    {
        *(long*)_Left = (long)_Ptr;
        return _Left;
    }

    /// <summary>
    /// Treats _Value as a CKey* and forwards it to SetKey with _Obj as the target.
    /// </summary>
    internal static unsafe void AssignEntry(NativeLayout.ee* _Obj, NativeLayout.ee* _Value)
    {
        SetKey(_Obj, (CKey*)_Value);
    }

    /// <summary>
    /// Copies the row map pointer from *_Source into _Left. _Source keeps its value, so both now
    /// refer to the same row map.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8N34* SetRowMapFromPointer(NativeLayout.NativeBlock8N34* _Left, NativeLayout._Zero_then_variadic_args_t __unnamed000, CRowMap** _Source)
    {
        *(long*)_Left = *(long*)_Source;
        return _Left;
    }

    internal static unsafe CRowMap** AsRowMapPointerPointer(CRowMap** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Does nothing, like the o overloads above, here for r.__clr_placement_new_t.
    /// </summary>
    internal static unsafe void delete(void* __unnamed000, void* __unnamed001, r.__clr_placement_new_t __unnamed002)
    {
        return;
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, r.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// ixa always runs. Bit 1 frees the memory, using delete(ptr, 144) when bit 4 is set and plain
    /// delete otherwise; DestroySortIteratorNode frees the same type with plain delete only.
    /// </summary>
    internal static unsafe void* DestroySortByJobCostIterator(CSortByJobCostPhaseIterator* _Ptr, uint _Flags)
    {
        ixa(_Ptr);
        if ((_Flags & 1U) != 0U)
        {
            if ((_Flags & 4U) == 0U)
            {
                delete((void*)_Ptr);
            }
            else
            {
                delete((void*)_Ptr, 144ul);
            }
        }
        return (void*)_Ptr;
    }

    /// <summary>
    /// Both hep calls run before the results are combined, phase 0 and then phase 1, so the second
    /// query is made even when the first returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasBothTransactionPhases(CJobCostExporter* _Exporter, CJobCostTransactionKey* TransactionKey)
    {
        bool hasFirstPhase = hep(_Exporter, TransactionKey, 0);
        bool hasSecondPhase = hep(_Exporter, TransactionKey, 1);
        return hasFirstPhase && hasSecondPhase;
    }

    /// <summary>
    /// Asks hep about phase 0 only.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasFirstTransactionPhase(CJobCostExporter* _Exporter, CJobCostTransactionKey* TransactionKey)
    {
        return hep(_Exporter, TransactionKey, 0);
    }

    /// <summary>
    /// Applies the same 16-byte step as GetDataOffset to a bai node; GetBajPointer below computes
    /// the identical address.
    /// </summary>
    internal static unsafe NativeLayout.baj* GetPayloadOffset(NativeLayout.bai* _Left)
    {
        return (NativeLayout.baj*)(*(long*)_Left + 16L);
    }

    /// <summary>
    /// Compares the stored node addresses only, never the node contents.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreSameBakNode(NativeLayout.bak* _Left, NativeLayout.bak* _Right)
    {
        return *(long*)_Left == *(long*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreDifferentBalNode(NativeLayout.bal* _Left, NativeLayout.bal* _Right)
    {
        return *(long*)_Left != *(long*)_Right;
    }

    internal static unsafe NativeLayout.bam* GetBalDataOffset(NativeLayout.bal* _Left)
    {
        return (NativeLayout.bam*)(*(long*)_Left + 16L);
    }

    /// <summary>
    /// Returns the pointer held in the slot; ownership stays with the slot.
    /// </summary>
    internal static unsafe CEstimateItemValues* GetEstimateItemValues(NativeLayout.ban* _Left)
    {
        return *(CEstimateItemValues**)_Left;
    }

    internal static unsafe NativeLayout.ban* GetBanPointer(NativeLayout.Block46* _Left)
    {
        return *(NativeLayout.ban**)_Left;
    }

    /// <summary>
    /// Passes the whole Block46 to hgs. ReleaseBas (hgx), ReleaseBau (hgy) and ReleaseBav (hgz)
    /// follow the same one-call pattern.
    /// </summary>
    internal static unsafe void ReleaseBao(NativeLayout.Block46* _Left)
    {
        hgs(_Left);
    }

    /// <summary>
    /// GetPhaseQuantity and GetPhaseQuantityPointer both return the raw pointer in the slot without
    /// transferring ownership.
    /// </summary>
    internal static unsafe CPhaseQuantity* GetPhaseQuantity(NativeLayout.bap* _Left)
    {
        return *(CPhaseQuantity**)_Left;
    }

    internal static unsafe CPhaseQuantity* GetPhaseQuantityPointer(NativeLayout.bap* _Left)
    {
        return *(CPhaseQuantity**)_Left;
    }

    /// <summary>
    /// Runs ikd on the quantity, viewed as an ATL.co*, and then delete(…, 24), but does not clear
    /// the slot. Every CPhaseQuantity free in this class uses the same ikd and 24 pair.
    /// </summary>
    internal static unsafe void ReleasePhaseQuantity(NativeLayout.bap* _Left)
    {
        CPhaseQuantity* quantity = *(CPhaseQuantity**)_Left;
        if (quantity != null)
        {
            ikd((ATL.co*)quantity);
            delete((void*)quantity, 24ul);
        }
    }

    internal static unsafe NativeLayout.bat* GetBatPointer(NativeLayout.Block48* _Left)
    {
        return *(NativeLayout.bat**)_Left;
    }

    internal static unsafe void ReleaseBas(NativeLayout.Block48* _Left)
    {
        hgx(_Left);
    }

    internal static unsafe void ReleaseBau(NativeLayout.Block45* _Left)
    {
        hgy(_Left);
    }

    internal static unsafe COverlineValues* GetOverlineValues(NativeLayout.bat* _Left)
    {
        return *(COverlineValues**)_Left;
    }

    internal static unsafe NativeLayout.mk* GetMkPointer(NativeLayout.Block49* _Left)
    {
        return *(NativeLayout.mk**)_Left;
    }

    internal static unsafe void ReleaseBav(NativeLayout.Block49* _Left)
    {
        hgz(_Left);
    }

    /// <summary>
    /// GetPhaseValues and GetPhaseValuesPointer read the same slot and leave ownership with it.
    /// </summary>
    internal static unsafe CPhaseValues* GetPhaseValues(NativeLayout.mk* _Left)
    {
        return *(CPhaseValues**)_Left;
    }

    internal static unsafe CPhaseValues* GetPhaseValuesPointer(NativeLayout.mk* _Left)
    {
        return *(CPhaseValues**)_Left;
    }

    /// <summary>
    /// Stores the new iterator first and then destroys the old one through DestroySortIteratorNode,
    /// which runs ixa and plain delete. Passing null just empties the slot after the old iterator
    /// is destroyed.
    /// </summary>
    internal static unsafe void SetSortIterator(NativeLayout.baw* _Left, CSortByJobCostPhaseIterator* _Ptr)
    {
        CSortByJobCostPhaseIterator* previous = *(CSortByJobCostPhaseIterator**)_Left;
        *(long*)_Left = (long)_Ptr;
        if (previous != null)
        {
            DestroySortIteratorNode((NativeLayout.bbf*)_Left, previous);
        }
    }

    /// <summary>
    /// Hands out the iterator and zeroes the slot, so the caller must later destroy it, for example
    /// with DestroySortByJobCostIterator and bit 1 set.
    /// </summary>
    internal static unsafe CSortByJobCostPhaseIterator* ExtractSortIterator(NativeLayout.baw* _Left)
    {
        CSortByJobCostPhaseIterator* previous = *(CSortByJobCostPhaseIterator**)_Left;
        *(long*)_Left = 0L;
        return previous;
    }

    internal static unsafe CSortByJobCostPhaseIterator* GetSortIterator(NativeLayout.baw* _Left)
    {
        return *(CSortByJobCostPhaseIterator**)_Left;
    }

    /// <summary>
    /// Destroys the held iterator but leaves its address in the slot.
    /// </summary>
    internal static unsafe void DestroySortIteratorPointer(NativeLayout.baw* _Left)
    {
        CSortByJobCostPhaseIterator* iterator = *(CSortByJobCostPhaseIterator**)_Left;
        if (iterator != null)
        {
            DestroySortIteratorNode((NativeLayout.bbf*)_Left, iterator);
        }
    }

    /// <summary>
    /// True when the slot holds any non-zero address; HasBahNode and HasBafNode below test their
    /// slots the same way.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasBagNode(NativeLayout.bax* _Left)
    {
        return *(long*)_Left != 0L;
    }

    internal static unsafe NativeLayout.bag* GetBagPointer(NativeLayout.bax* _Left)
    {
        return *(NativeLayout.bag**)_Left;
    }

    /// <summary>
    /// Destroys the bag node through hhd, passing the slot viewed as bbh, and leaves the slot
    /// unchanged. DestroyBah (hhf) and DestroyBaf (hhh) have the same shape.
    /// </summary>
    internal static unsafe void DestroyBag(NativeLayout.bax* _Left)
    {
        NativeLayout.bag* node = *(NativeLayout.bag**)_Left;
        if (node != null)
        {
            hhd((NativeLayout.bbh*)_Left, node);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasBahNode(NativeLayout.bay* _Left)
    {
        return *(long*)_Left != 0L;
    }

    internal static unsafe NativeLayout.bah* GetBahPointer(NativeLayout.bay* _Left)
    {
        return *(NativeLayout.bah**)_Left;
    }

    internal static unsafe void DestroyBah(NativeLayout.bay* _Left)
    {
        NativeLayout.bah* node = *(NativeLayout.bah**)_Left;
        if (node != null)
        {
            hhf((NativeLayout.bbj*)_Left, node);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasBafNode(NativeLayout.baz* _Left)
    {
        return *(long*)_Left != 0L;
    }

    internal static unsafe NativeLayout.baf* GetBafPointer(NativeLayout.baz* _Left)
    {
        return *(NativeLayout.baf**)_Left;
    }

    internal static unsafe void DestroyBaf(NativeLayout.baz* _Left)
    {
        NativeLayout.baf* node = *(NativeLayout.baf**)_Left;
        if (node != null)
        {
            hhh((NativeLayout.bbl*)_Left, node);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AtlStringEquals(ATL.co* str1, ATL.co* str2)
    {
        // The strings count as equal when ijv returns zero; str2 is passed through ika first.
        return ijv(str1, ika((ATL.cs*)str2)) == 0;
    }

    /// <summary>
    /// The &amp;&amp; short-circuit means ixf reads index 0 only after ijx has returned exactly 1;
    /// any other result returns false without calling ixf.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSingleCharString(ATL.co* str1, [MarshalAs(UnmanagedType.U2)] char ch2)
    {
        return ijx((ATL.cs*)str1) == 1 && ixf((ATL.cs*)str1, 0) == ch2;
    }

    internal static unsafe NativeLayout.baj* AsBajPointer(NativeLayout.baj* _Val)
    {
        return _Val;
    }

    internal static unsafe NativeLayout.baj* GetBajPointer(NativeLayout.bai* _Left)
    {
        return (NativeLayout.baj*)(*(long*)_Left + 16L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreSameBalNode(NativeLayout.bal* _Left, NativeLayout.bal* _Right)
    {
        return *(long*)_Left == *(long*)_Right;
    }

    /// <summary>
    /// Reinterprets the block as bbc with no adjustment of the address.
    /// </summary>
    internal static unsafe NativeLayout.bbc* AsBbcPointer(NativeLayout.NativeBlock8N30* _Left)
    {
        return (NativeLayout.bbc*)_Left;
    }

    /// <summary>
    /// _Al is unused. A non-null quantity is freed with ikd and then delete(…, 24).
    /// </summary>
    internal static unsafe void DestroyPhaseQuantity(NativeLayout.bbc* _Al, CPhaseQuantity* _Ptr)
    {
        if (_Ptr != null)
        {
            ikd((ATL.co*)_Ptr);
            delete((void*)_Ptr, 24ul);
        }
    }

    /// <summary>
    /// Copies the stored node address from _Left into _Dest and returns _Dest.
    /// </summary>
    internal static unsafe NativeLayout.bar* CopyBbdValue(NativeLayout.bbd* _Left, NativeLayout.bar* _Dest)
    {
        *(long*)_Dest = *(long*)_Left;
        return _Dest;
    }

    internal static unsafe NativeLayout.bbf* AsBbfPointer(NativeLayout.NativeBlock8N36* _Left)
    {
        return (NativeLayout.bbf*)_Left;
    }

    /// <summary>
    /// Uses plain delete, not the 144 call that DestroySortByJobCostIterator makes under bit 4; _Al
    /// is unused.
    /// </summary>
    internal static unsafe void DestroySortIteratorNode(NativeLayout.bbf* _Al, CSortByJobCostPhaseIterator* _Ptr)
    {
        if (_Ptr != null)
        {
            ixa(_Ptr);
            delete((void*)_Ptr);
        }
    }

    internal static unsafe NativeLayout.bbh* AsBbhPointer(NativeLayout.NativeBlock8N45* _Left)
    {
        return (NativeLayout.bbh*)_Left;
    }

    internal static unsafe NativeLayout.bbj* AsBbjPointer(NativeLayout.NativeBlock8N46* _Left)
    {
        return (NativeLayout.bbj*)_Left;
    }

    internal static unsafe NativeLayout.bbl* AsBblPointer(NativeLayout.NativeBlock8N47* _Left)
    {
        return (NativeLayout.bbl*)_Left;
    }

    /// <summary>
    /// ikd always runs, and memory is freed with delete(…, 24) only when bit 1 of _Flags is set.
    /// With _Flags 0 the quantity is torn down in place and the same pointer is returned.
    /// </summary>
    internal static unsafe void* DestroyPhaseQuantityOptional(CPhaseQuantity* _Ptr, uint _Flags)
    {
        ikd((ATL.co*)_Ptr);
        if ((_Flags & 1U) != 0U)
        {
            delete((void*)_Ptr, 24ul);
        }
        return (void*)_Ptr;
    }

    internal static unsafe NativeLayout.bar* SetBarNodeAndList(NativeLayout.bar* _Left, NativeLayout.bbm* _Pnode, NativeLayout.bbn* _Plist)
    {
        *(long*)_Left = (long)_Pnode;
        return _Left;
    }

    /// <summary>
    /// Runs ikd only; the memory is not released.
    /// </summary>
    internal static unsafe void ClearPhaseQuantity(CPhaseQuantity* _Ptr)
    {
        ikd((ATL.co*)_Ptr);
    }

    internal static unsafe NativeLayout.bal* SetBalNodeAndList(NativeLayout.bal* _Left, NativeLayout.bbm* _Pnode, NativeLayout.bbn* _Plist)
    {
        *(long*)_Left = (long)_Pnode;
        return _Left;
    }

    internal static unsafe NativeLayout.baj* GetBakDataOffset(NativeLayout.bak* _Left)
    {
        return (NativeLayout.baj*)(*(long*)_Left + 16L);
    }

    internal static unsafe NativeLayout.bbq* SetBbqNodeAndList(NativeLayout.bbq* _Left, NativeLayout.bbm* _Pnode, NativeLayout.bbn* _Plist)
    {
        *(long*)_Left = (long)_Pnode;
        return _Left;
    }

    internal static unsafe NativeLayout.bbr* AsBbrPointer(NativeLayout.Block46* _Left)
    {
        return (NativeLayout.bbr*)_Left;
    }

    /// <summary>
    /// ReleaseBbs, ReleaseBbd, ReleaseBbw, ReleaseBbx, ReleaseBbz and ReleaseBca each forward their
    /// argument to a single call (him, hin, hiq, hir, hit, hiu) and do nothing else.
    /// </summary>
    internal static unsafe void ReleaseBbs(NativeLayout.bbs* _Left)
    {
        him(_Left);
    }

    internal static unsafe void ReleaseBbd(NativeLayout.bbd* _Left)
    {
        hin(_Left);
    }

    internal static unsafe NativeLayout.bbt* AsBbtPointer(NativeLayout.Block48* _Left)
    {
        return (NativeLayout.bbt*)_Left;
    }

    internal static unsafe NativeLayout.bbu* AsBbuPointer(NativeLayout.Block45* _Left)
    {
        return (NativeLayout.bbu*)_Left;
    }

    internal static unsafe void ReleaseBbw(NativeLayout.bbw* _Left)
    {
        hiq(_Left);
    }

    internal static unsafe void ReleaseBbx(NativeLayout.bbx* _Left)
    {
        hir(_Left);
    }

    internal static unsafe NativeLayout.bby* AsBbyPointer(NativeLayout.Block49* _Left)
    {
        return (NativeLayout.bby*)_Left;
    }

    internal static unsafe void ReleaseBbz(NativeLayout.bbz* _Left)
    {
        hit(_Left);
    }

    internal static unsafe void ReleaseBca(NativeLayout.bca* _Left)
    {
        hiu(_Left);
    }

    /// <summary>
    /// These Alt casts reinterpret a 24-byte native block as the same target types that the
    /// Block-based casts above produce.
    /// </summary>
    internal static unsafe NativeLayout.bbr* AsBbrPointerAlt(NativeLayout.NativeBlock24N81* _Left)
    {
        return (NativeLayout.bbr*)_Left;
    }

    internal static unsafe NativeLayout.bbt* AsBbtPointerAlt(NativeLayout.NativeBlock24N83* _Left)
    {
        return (NativeLayout.bbt*)_Left;
    }

    internal static unsafe NativeLayout.bbu* AsBbuPointerAlt(NativeLayout.NativeBlock24N80* _Left)
    {
        return (NativeLayout.bbu*)_Left;
    }

    internal static unsafe NativeLayout.bby* AsBbyPointerAlt(NativeLayout.NativeBlock24N84* _Left)
    {
        return (NativeLayout.bby*)_Left;
    }

    internal static unsafe NativeLayout.bcg* AsBcgPointer(NativeLayout.bcf* _Left)
    {
        return (NativeLayout.bcg*)_Left;
    }

    internal static unsafe NativeLayout.bch* AsBchPointer(NativeLayout.bbd* _Left)
    {
        return (NativeLayout.bch*)_Left;
    }

    internal static unsafe NativeLayout.bcj* AsBcjPointer(NativeLayout.bci* _Left)
    {
        return (NativeLayout.bcj*)_Left;
    }

    internal static unsafe NativeLayout.bck* AsBckPointer(NativeLayout.bbx* _Left)
    {
        return (NativeLayout.bck*)_Left;
    }

    internal static unsafe NativeLayout.bcm* AsBcmPointer(NativeLayout.bcl* _Left)
    {
        return (NativeLayout.bcm*)_Left;
    }

    internal static unsafe NativeLayout.bcn* AsBcnPointer(NativeLayout.bca* _Left)
    {
        return (NativeLayout.bcn*)_Left;
    }

    internal static unsafe NativeLayout.bch* AsBchPointerAlt(NativeLayout.bco* _Left)
    {
        return (NativeLayout.bch*)_Left;
    }

    internal static unsafe NativeLayout.bck* AsBckPointerAlt(NativeLayout.bcp* _Left)
    {
        return (NativeLayout.bck*)_Left;
    }

    internal static unsafe NativeLayout.bcn* AsBcnPointerAlt(NativeLayout.bcq* _Left)
    {
        return (NativeLayout.bcn*)_Left;
    }

    /// <summary>
    /// Zeroes the slot without destroying what it held. SetBafPointer(_Left, null), by contrast,
    /// would run hhh on the old node; ResetBah and ResetBag below behave like this method.
    /// </summary>
    internal static unsafe NativeLayout.baz* ResetBaf(NativeLayout.baz* _Left)
    {
        *(long*)_Left = 0L;
        return _Left;
    }

    internal static unsafe NativeLayout.bay* ResetBah(NativeLayout.bay* _Left)
    {
        *(long*)_Left = 0L;
        return _Left;
    }

    internal static unsafe NativeLayout.bax* ResetBag(NativeLayout.bax* _Left)
    {
        *(long*)_Left = 0L;
        return _Left;
    }

    internal static unsafe NativeLayout.gk* AsGkPointer(NativeLayout.gk* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reinterprets the pointer with no type check, so the record must already be a CAddon;
    /// AsEstItem below does the same for CEstItem.
    /// </summary>
    internal static unsafe CAddon* AsAddon(CRecord* p)
    {
        return (CAddon*)p;
    }

    internal static unsafe CEstItem* AsEstItem(CRecord* p)
    {
        return (CEstItem*)p;
    }

    /// <summary>
    /// Takes the incoming node from _Right and zeroes _Right before touching _Left, then destroys
    /// any previous node of _Left with hhh. On a self-move, zeroing _Right also zeroes _Left, so
    /// previous reads as null and incoming is stored back, leaving the value intact.
    /// </summary>
    internal static unsafe NativeLayout.baz* MoveAssignBaf(NativeLayout.baz* _Left, NativeLayout.baz* _Right)
    {
        NativeLayout.baf* incoming = *(NativeLayout.baf**)_Right;
        *(long*)_Right = 0L;
        NativeLayout.baf* previous = *(NativeLayout.baf**)_Left;
        *(long*)_Left = (long)incoming;
        if (previous != null)
        {
            hhh((NativeLayout.bbl*)_Left, previous);
        }
        return _Left;
    }

    internal static unsafe NativeLayout.mk* AsMkPointer(NativeLayout.mk* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Empties _Right first and then lets SetPhaseValues install the pointer and destroy the old
    /// one with ixk and delete(…, 64). A self-move therefore keeps its value, because
    /// SetPhaseValues finds an empty slot.
    /// </summary>
    internal static unsafe NativeLayout.mk* MoveAssignPhaseValues(NativeLayout.mk* _Left, NativeLayout.mk* _Right)
    {
        CPhaseValues* incoming = *(CPhaseValues**)_Right;
        *(long*)_Right = 0L;
        SetPhaseValues(_Left, incoming);
        return _Left;
    }

    /// <summary>
    /// Same order as MoveAssignBaf, destroying any previous bag node through hhd.
    /// </summary>
    internal static unsafe NativeLayout.bax* MoveAssignBag(NativeLayout.bax* _Left, NativeLayout.bax* _Right)
    {
        NativeLayout.bag* incoming = *(NativeLayout.bag**)_Right;
        *(long*)_Right = 0L;
        NativeLayout.bag* previous = *(NativeLayout.bag**)_Left;
        *(long*)_Left = (long)incoming;
        if (previous != null)
        {
            hhd((NativeLayout.bbh*)_Left, previous);
        }
        return _Left;
    }

    internal static unsafe NativeLayout.bat* AsBatPointer(NativeLayout.bat* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same order again; SetOverlineValues destroys the previous values with ixj and delete(…,
    /// 288).
    /// </summary>
    internal static unsafe NativeLayout.bat* MoveAssignOverline(NativeLayout.bat* _Left, NativeLayout.bat* _Right)
    {
        COverlineValues* incoming = *(COverlineValues**)_Right;
        *(long*)_Right = 0L;
        SetOverlineValues(_Left, incoming);
        return _Left;
    }

    /// <summary>
    /// Same order, destroying any previous bah node through hhf.
    /// </summary>
    internal static unsafe NativeLayout.bay* MoveAssignBah(NativeLayout.bay* _Left, NativeLayout.bay* _Right)
    {
        NativeLayout.bah* incoming = *(NativeLayout.bah**)_Right;
        *(long*)_Right = 0L;
        NativeLayout.bah* previous = *(NativeLayout.bah**)_Left;
        *(long*)_Left = (long)incoming;
        if (previous != null)
        {
            hhf((NativeLayout.bbj*)_Left, previous);
        }
        return _Left;
    }

    /// <summary>
    /// The second parameter is never read; only a zero slot counts as null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsPhaseQuantityNull(NativeLayout.bap* _Left, void* __unnamed001)
    {
        return *(long*)_Left == 0L;
    }

    /// <summary>
    /// Moves the quantity through SetPhaseQuantity after zeroing _Right, so the old target quantity
    /// is freed with ikd and delete(…, 24).
    /// </summary>
    internal static unsafe NativeLayout.bap* MoveAssignPhaseQuantity(NativeLayout.bap* _Left, NativeLayout.bap* _Right)
    {
        CPhaseQuantity* incoming = *(CPhaseQuantity**)_Right;
        *(long*)_Right = 0L;
        SetPhaseQuantity(_Left, incoming);
        return _Left;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsPhaseValuesNotNull(NativeLayout.mk* _Left, void* __unnamed001)
    {
        return *(long*)_Left != 0L;
    }

    internal static unsafe NativeLayout.ban* AsBanPointer(NativeLayout.ban* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe NativeLayout.bat* AsOverlineStorage(NativeLayout.bat* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe NativeLayout.mk* AsMkStorage(NativeLayout.mk* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Swaps without destroying anything; the returned iterator now belongs to the caller.
    /// </summary>
    internal static unsafe CSortByJobCostPhaseIterator* ExchangeSortIterator(CSortByJobCostPhaseIterator** _Val, CSortByJobCostPhaseIterator** _New_val)
    {
        var previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }

    internal static unsafe CSortByJobCostPhaseIterator* ExchangeSortIteratorRaw(CSortByJobCostPhaseIterator** _Val, void** _New_val)
    {
        var previous = *_Val;
        *_Val = *(CSortByJobCostPhaseIterator**)_New_val;
        return previous;
    }

    internal static unsafe NativeLayout.baj* AsBajStorage(NativeLayout.baj* _Val)
    {
        return _Val;
    }

    internal static unsafe NativeLayout.bbn* AsBbnStorage(NativeLayout.bbn* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Empty, so the range is not touched; ClearAzxRange and ClearAzyRange below are also empty.
    /// </summary>
    internal static unsafe void ClearAzwRange(NativeLayout.azw* _First, NativeLayout.azw* _Last)
    {
        return;
    }

    /// <summary>
    /// Frees the node with delete(…, 32) and no teardown call; _Al is unused. DeallocateBcu and
    /// DeallocateBcv do the same with the same figure.
    /// </summary>
    internal static unsafe void DeallocateBbm(NativeLayout.bch* _Al, NativeLayout.bbm* _Ptr)
    {
        delete((void*)_Ptr, 32ul);
    }

    internal static unsafe void ClearAzxRange(NativeLayout.azx* _First, NativeLayout.azx* _Last)
    {
        return;
    }

    internal static unsafe void DeallocateBcu(NativeLayout.bck* _Al, NativeLayout.bcu* _Ptr)
    {
        delete((void*)_Ptr, 32ul);
    }

    internal static unsafe void ClearAzyRange(NativeLayout.azy* _First, NativeLayout.azy* _Last)
    {
        return;
    }

    internal static unsafe void DeallocateBcv(NativeLayout.bcn* _Al, NativeLayout.bcv* _Ptr)
    {
        delete((void*)_Ptr, 32ul);
    }

    /// <summary>
    /// Installs _Ptr before destroying the previous quantity with ikd and delete(…, 24); a null
    /// previous value frees nothing.
    /// </summary>
    internal static unsafe void SetPhaseQuantity(NativeLayout.bap* _Left, CPhaseQuantity* _Ptr)
    {
        CPhaseQuantity* previous = *(CPhaseQuantity**)_Left;
        *(long*)_Left = (long)_Ptr;
        if (previous != null)
        {
            ikd((ATL.co*)previous);
            delete((void*)previous, 24ul);
        }
    }

    /// <summary>
    /// Zeroes the slot and returns the quantity, so the caller becomes its owner.
    /// </summary>
    internal static unsafe CPhaseQuantity* ExtractPhaseQuantity(NativeLayout.bap* _Left)
    {
        CPhaseQuantity* previous = *(CPhaseQuantity**)_Left;
        *(long*)_Left = 0L;
        return previous;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasPhaseQuantity(NativeLayout.bap* _Left)
    {
        return *(long*)_Left != 0L;
    }

    internal static unsafe NativeLayout.bbu* AsBbuStorage(NativeLayout.bbu* _Left)
    {
        return _Left;
    }

    internal static unsafe NativeLayout.bdf* AsBdfPointer(NativeLayout.NativeBlock8N27* _Left)
    {
        return (NativeLayout.bdf*)_Left;
    }

    /// <summary>
    /// Installs _Ptr before destroying the previous values with ixj and delete(…, 288); every
    /// COverlineValues free here uses that pair.
    /// </summary>
    internal static unsafe void SetOverlineValues(NativeLayout.bat* _Left, COverlineValues* _Ptr)
    {
        COverlineValues* previous = *(COverlineValues**)_Left;
        *(long*)_Left = (long)_Ptr;
        if (previous != null)
        {
            ixj(previous);
            delete((void*)previous, 288ul);
        }
    }

    internal static unsafe COverlineValues* ExtractOverlineValues(NativeLayout.bat* _Left)
    {
        COverlineValues* previous = *(COverlineValues**)_Left;
        *(long*)_Left = 0L;
        return previous;
    }

    /// <summary>
    /// _Left is unused. _Where is written into _Result, and _Result is returned.
    /// </summary>
    internal static unsafe NativeLayout.bai* SetBaiNode(NativeLayout.bbx* _Left, NativeLayout.bai* _Result, NativeLayout.bcu* _Where)
    {
        *(long*)_Result = (long)_Where;
        return _Result;
    }

    internal static unsafe NativeLayout.fo* AsFoPointer(NativeLayout.NativeBlock8N31* _Left)
    {
        return (NativeLayout.fo*)_Left;
    }

    /// <summary>
    /// Installs _Ptr before destroying the previous values with ixk and delete(…, 64); every
    /// CPhaseValues free here uses that pair.
    /// </summary>
    internal static unsafe void SetPhaseValues(NativeLayout.mk* _Left, CPhaseValues* _Ptr)
    {
        CPhaseValues* previous = *(CPhaseValues**)_Left;
        *(long*)_Left = (long)_Ptr;
        if (previous != null)
        {
            ixk(previous);
            delete((void*)previous, 64ul);
        }
    }

    internal static unsafe CPhaseValues* ExtractPhaseValues(NativeLayout.mk* _Left)
    {
        CPhaseValues* previous = *(CPhaseValues**)_Left;
        *(long*)_Left = 0L;
        return previous;
    }

    /// <summary>
    /// Frees a non-null CPhaseValues but leaves its address in the slot.
    /// </summary>
    internal static unsafe void DestroyPhaseValuesPointer(NativeLayout.mk* _Left)
    {
        CPhaseValues* values = *(CPhaseValues**)_Left;
        if (values != null)
        {
            ixk(values);
            delete((void*)values, 64ul);
        }
    }

    /// <summary>
    /// Installs the new bag node first and then destroys the old one through hhd. SetBahPointer
    /// (hhf) and SetBafPointer (hhh) below follow the same order, and each Extract method beside
    /// them zeroes its slot and returns the node without destroying it.
    /// </summary>
    internal static unsafe void SetBagPointer(NativeLayout.bax* _Left, NativeLayout.bag* _Ptr)
    {
        NativeLayout.bag* previous = *(NativeLayout.bag**)_Left;
        *(long*)_Left = (long)_Ptr;
        if (previous != null)
        {
            hhd((NativeLayout.bbh*)_Left, previous);
        }
    }

    internal static unsafe NativeLayout.bag* ExtractBag(NativeLayout.bax* _Left)
    {
        NativeLayout.bag* previous = *(NativeLayout.bag**)_Left;
        *(long*)_Left = 0L;
        return previous;
    }

    internal static unsafe void SetBahPointer(NativeLayout.bay* _Left, NativeLayout.bah* _Ptr)
    {
        NativeLayout.bah* previous = *(NativeLayout.bah**)_Left;
        *(long*)_Left = (long)_Ptr;
        if (previous != null)
        {
            hhf((NativeLayout.bbj*)_Left, previous);
        }
    }

    internal static unsafe NativeLayout.bah* ExtractBah(NativeLayout.bay* _Left)
    {
        NativeLayout.bah* previous = *(NativeLayout.bah**)_Left;
        *(long*)_Left = 0L;
        return previous;
    }

    internal static unsafe void SetBafPointer(NativeLayout.baz* _Left, NativeLayout.baf* _Ptr)
    {
        NativeLayout.baf* previous = *(NativeLayout.baf**)_Left;
        *(long*)_Left = (long)_Ptr;
        if (previous != null)
        {
            hhh((NativeLayout.bbl*)_Left, previous);
        }
    }

    internal static unsafe NativeLayout.baf* ExtractBaf(NativeLayout.baz* _Left)
    {
        NativeLayout.baf* previous = *(NativeLayout.baf**)_Left;
        *(long*)_Left = 0L;
        return previous;
    }

    internal static unsafe NativeLayout.bai* SetBaiNodeAndList(NativeLayout.bai* _Left, NativeLayout.bcu* _Pnode, NativeLayout.bdi* _Plist)
    {
        *(long*)_Left = (long)_Pnode;
        return _Left;
    }

    internal static unsafe NativeLayout.bak* SetBakNodeAndList(NativeLayout.bak* _Left, NativeLayout.bcu* _Pnode, NativeLayout.bdi* _Plist)
    {
        *(long*)_Left = (long)_Pnode;
        return _Left;
    }

    internal static unsafe NativeLayout.bdj* SetBdjNodeAndList(NativeLayout.bdj* _Left, NativeLayout.bcu* _Pnode, NativeLayout.bdi* _Plist)
    {
        *(long*)_Left = (long)_Pnode;
        return _Left;
    }

    /// <summary>
    /// Reads the first four bytes of the object as a float; GetBboFloat and GetBbpFloat do the same
    /// on their own types.
    /// </summary>
    internal static unsafe float GetBaqFloat(NativeLayout.baq* _Left)
    {
        return *(float*)_Left;
    }

    /// <summary>
    /// Returns a fixed constant without reading _Left; GetBbxMaxSize and GetBcaMaxSize return the
    /// same value.
    /// </summary>
    internal static unsafe ulong GetBbdMaxSize(NativeLayout.bbd* _Left)
    {
        return 576460752303423487ul;
    }

    internal static unsafe NativeLayout.bdk* AsBdkStorage(NativeLayout.bdk* _Left)
    {
        return _Left;
    }

    /// <summary>
    /// _Al is unused. A non-null pointer is freed with ixj and delete(…, 288).
    /// </summary>
    internal static unsafe void DestroyOverlineValues(NativeLayout.bdf* _Al, COverlineValues* _Ptr)
    {
        if (_Ptr != null)
        {
            ixj(_Ptr);
            delete((void*)_Ptr, 288ul);
        }
    }

    internal static unsafe float GetBboFloat(NativeLayout.bbo* _Left)
    {
        return *(float*)_Left;
    }

    internal static unsafe ulong GetBbxMaxSize(NativeLayout.bbx* _Left)
    {
        return 576460752303423487ul;
    }

    /// <summary>
    /// Copies the stored node address into _Dest and returns _Dest.
    /// </summary>
    internal static unsafe NativeLayout.bai* CopyBbxValue(NativeLayout.bbx* _Left, NativeLayout.bai* _Dest)
    {
        *(long*)_Dest = *(long*)_Left;
        return _Dest;
    }

    internal static unsafe NativeLayout.bdl* AsBdlStorage(NativeLayout.bdl* _Left)
    {
        return _Left;
    }

    /// <summary>
    /// _Al is unused. A non-null pointer is freed with ixk and delete(…, 64).
    /// </summary>
    internal static unsafe void DestroyPhaseValues(NativeLayout.fo* _Al, CPhaseValues* _Ptr)
    {
        if (_Ptr != null)
        {
            ixk(_Ptr);
            delete((void*)_Ptr, 64ul);
        }
    }

    internal static unsafe float GetBbpFloat(NativeLayout.bbp* _Left)
    {
        return *(float*)_Left;
    }

    internal static unsafe ulong GetBcaMaxSize(NativeLayout.bca* _Left)
    {
        return 576460752303423487ul;
    }

    internal static unsafe NativeLayout.bdm* AsBdmStorage(NativeLayout.bdm* _Left)
    {
        return _Left;
    }

    /// <summary>
    /// Writes 0f into the first four bytes and returns the same pointer.
    /// </summary>
    internal static unsafe NativeLayout.Record4Sequential114* ResetAvnFloat(NativeLayout.Record4Sequential114* _Left)
    {
        *(float*)_Left = 0f;
        return _Left;
    }

    /// <summary>
    /// ixj always runs, and bit 1 of _Flags alone decides whether delete(…, 288) frees the memory;
    /// bit 4 is ignored.
    /// </summary>
    internal static unsafe void* DestroyOverlineValuesOptional(COverlineValues* _Ptr, uint _Flags)
    {
        ixj(_Ptr);
        if ((_Flags & 1U) != 0U)
        {
            delete((void*)_Ptr, 288ul);
        }
        return (void*)_Ptr;
    }

    /// <summary>
    /// ixk always runs, and bit 1 of _Flags alone decides whether delete(…, 64) frees the memory.
    /// </summary>
    internal static unsafe void* DestroyPhaseValuesOptional(CPhaseValues* _Ptr, uint _Flags)
    {
        ixk(_Ptr);
        if ((_Flags & 1U) != 0U)
        {
            delete((void*)_Ptr, 64ul);
        }
        return (void*)_Ptr;
    }

    /// <summary>
    /// Calls hrn on the target recorded by SetBbpClearGuardTarget, but only when that target is
    /// non-null, so storing null in the guard skips the call. The bbo and baq guards below pair hrh
    /// and hrb with their setters the same way.
    /// </summary>
    internal static unsafe void ReleaseBbpClearGuard(NativeLayout.bbp._Clear_guard* _Left)
    {
        NativeLayout.bbp* target = *(NativeLayout.bbp**)_Left;
        if (target != null)
        {
            hrn(target);
        }
    }

    internal static unsafe NativeLayout.bbp._Clear_guard* SetBbpClearGuardTarget(NativeLayout.bbp._Clear_guard* _Left, NativeLayout.bbp* _Target_)
    {
        *(long*)_Left = (long)_Target_;
        return _Left;
    }

    internal static unsafe void ReleaseBboClearGuard(NativeLayout.bbo._Clear_guard* _Left)
    {
        NativeLayout.bbo* target = *(NativeLayout.bbo**)_Left;
        if (target != null)
        {
            hrh(target);
        }
    }

    internal static unsafe NativeLayout.bbo._Clear_guard* SetBboClearGuardTarget(NativeLayout.bbo._Clear_guard* _Left, NativeLayout.bbo* _Target_)
    {
        *(long*)_Left = (long)_Target_;
        return _Left;
    }

    internal static unsafe void ReleaseBaqClearGuard(NativeLayout.baq._Clear_guard* _Left)
    {
        NativeLayout.baq* target = *(NativeLayout.baq**)_Left;
        if (target != null)
        {
            hrb(target);
        }
    }

    internal static unsafe NativeLayout.baq._Clear_guard* SetBaqClearGuardTarget(NativeLayout.baq._Clear_guard* _Left, NativeLayout.baq* _Target_)
    {
        *(long*)_Left = (long)_Target_;
        return _Left;
    }

    /// <summary>
    /// Steps 16 bytes past the node address stored in _Left; a zero slot yields address 16, not
    /// null.
    /// </summary>
    internal static unsafe NativeLayout.bdn* GetAzyDataOffset(NativeLayout.azy* _Left)
    {
        return (NativeLayout.bdn*)(*(long*)_Left + 16L);
    }

    /// <summary>
    /// Compares the stored node addresses and returns true when they differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreDifferentBdoNode(NativeLayout.bdo* _Left, NativeLayout.bdo* _Right)
    {
        return *(long*)_Left != *(long*)_Right;
    }
}
