/*
 * Helpers for native objects kept in pointer-sized holders, where most holders keep a raw object
 * pointer in their first 8 bytes. The Init, Move, Release, Exchange and Destroy helpers read,
 * transfer, clear or replace that pointer. Move and Release zero the source so only one holder
 * keeps the pointer, Exchange returns the prior pointer, and the Init pair helpers copy without
 * clearing. The allocation helpers size arrays at 8 or 24 bytes per element, send counts past the
 * overflow limit to gcb, return null for zero bytes and split requests between gaw and @new at
 * 4096 bytes. Two report helpers copy totals and add-on allocations from native estimate objects
 * into a managed ReportTotals and a typed ReportManager data set.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
  /// <summary>
  /// Writes _Ptr into the holder's first 8 bytes and returns the same holder so calls can chain;
  /// whatever the holder held before is not read.
  /// </summary>
  internal static unsafe NativeLayout.gk* InitRangeFilterHolder(NativeLayout.gk* self, CRangeFilter* _Ptr)
  {
    *(long*) self = (long) _Ptr;
    return self;
  }

  internal static unsafe NativeLayout.hm* ForwardRangeFilterDeleter(NativeLayout.hm* _Arg) => _Arg;

  /// <summary>
  /// Copies the pointer read from *value into the pair's first 8 bytes. The tag and _Val1 only pick
  /// this overload and are never read, and *value is not cleared, so both places hold the same
  /// pointer afterwards.
  /// </summary>
  internal static unsafe NativeLayout.NativeBlock8N33* InitRangeFilterPair(
    NativeLayout.NativeBlock8N33* self,
    NativeLayout._One_then_variadic_args_t tag,
    NativeLayout.hm* _Val1,
    CRangeFilter** value)
  {
    *(long*) self = *(long*) value;
    return self;
  }

  /// <summary>
  /// Same copy as InitRangeFilterPair but with no deleter argument; the source pointer stays in
  /// place.
  /// </summary>
  internal static unsafe NativeLayout.NativeBlock8N33* InitRecordFilterPair(
    NativeLayout.NativeBlock8N33* self,
    NativeLayout._Zero_then_variadic_args_t tag,
    CRecordFilter** value)
  {
    *(long*) self = *(long*) value;
    return self;
  }

  /// <summary>
  /// Fills the key pair's first 8 bytes from *value and leaves the source as it was.
  /// </summary>
  internal static unsafe NativeLayout.NativeBlock8N22* InitKeyPair(NativeLayout.NativeBlock8N22* self, NativeLayout._Zero_then_variadic_args_t tag, CKey** value)
  {
    *(long*) self = *(long*) value;
    return self;
  }

  internal static unsafe NativeLayout.ee* AddressOf(NativeLayout.ee* _Ptr) => _Ptr;

  /// <summary>
  /// Passes the holder to fun; the allocator argument is not used.
  /// </summary>
  internal static unsafe void DestroyKeyHolder(NativeLayout.iz* allocator, NativeLayout.ee* _Ptr) => fun(_Ptr);

  /// <summary>
  /// Saves the current pointer, overwrites *_Val with the 8 bytes at *_New_val, and returns the
  /// saved value. If _Val held A and _New_val held B, then afterwards _Val holds B, A is returned,
  /// and _New_val still holds B.
  /// </summary>
  internal static unsafe CRangeFilter* ExchangeRangeFilter(CRangeFilter** _Val, void** _New_val)
  {
    long num = *(long*) _Val;
    *(long*) _Val = *(long*) _New_val;
    return (CRangeFilter*) num;
  }

  /// <summary>
  /// Same read, replace and return exchange as ExchangeRangeFilter, typed for the job cost export
  /// agent.
  /// </summary>
  internal static unsafe CCombineJobCostExportAgent* ExchangeJobCostExportAgent(
    CCombineJobCostExportAgent** _Val,
    void** _New_val)
  {
    long num = *(long*) _Val;
    *(long*) _Val = *(long*) _New_val;
    return (CCombineJobCostExportAgent*) num;
  }

  /// <summary>
  /// Same exchange, typed for the included-items-only filter.
  /// </summary>
  internal static unsafe CIncludedItemsOnlyFilter* ExchangeIncludedItemsOnlyFilter(
    CIncludedItemsOnlyFilter** _Val,
    void** _New_val)
  {
    long num = *(long*) _Val;
    *(long*) _Val = *(long*) _New_val;
    return (CIncludedItemsOnlyFilter*) num;
  }

  /// <summary>
  /// Same exchange, typed for the phase key.
  /// </summary>
  internal static unsafe CPhaseKey* ExchangePhaseKey(CPhaseKey** _Val, void** _New_val)
  {
    long num = *(long*) _Val;
    *(long*) _Val = *(long*) _New_val;
    return (CPhaseKey*) num;
  }

  /// <summary>
  /// Same exchange, typed for the group phase key.
  /// </summary>
  internal static unsafe CGroupPhaseKey* ExchangeGroupPhaseKey(CGroupPhaseKey** _Val, void** _New_val)
  {
    long num = *(long*) _Val;
    *(long*) _Val = *(long*) _New_val;
    return (CGroupPhaseKey*) num;
  }

  /// <summary>
  /// Same exchange, typed for the base key.
  /// </summary>
  internal static unsafe CKey* ExchangeKey(CKey** _Val, void** _New_val)
  {
    long num = *(long*) _Val;
    *(long*) _Val = *(long*) _New_val;
    return (CKey*) num;
  }

  /// <summary>
  /// Byte size of an array of 8-byte pointers. The limit is 2^61 - 1, the largest count whose
  /// product with 8 fits in a ulong ((2^61 - 1) * 8 = 2^64 - 8), so larger counts go to gcb before
  /// the multiply. A count of 5 gives 40.
  /// </summary>
  internal static ulong GetPointerArrayByteSize(ulong _Count)
  {
    if (_Count > 2305843009213693951UL /*0x1FFFFFFFFFFFFFFF*/)
      gcb();
    return _Count * 8UL;
  }

  internal static unsafe void* AllocateStorage(ulong _Bytes)
  {
    if (_Bytes == 0UL)
      return (void*) null;
    return _Bytes >= 4096UL ? gaw(_Bytes) : @new(_Bytes);
  }

  /// <summary>
  /// Runs fun on the holder first. Only when bit 0 of flags is set does it pass the holder's
  /// storage to delete with its 8-byte size. The holder address is returned either way: flags 0
  /// leaves the storage alone, and flags 1 hands it to delete.
  /// </summary>
  internal static unsafe void* DeleteKeyHolder(NativeLayout.ee* self, uint flags)
  {
    fun(self);
    if (((int) flags & 1) != 0)
      delete((void*) self, 8UL);
    return (void*) self;
  }

  /// <summary>
  /// The range is not walked, so no per-holder work happens here.
  /// </summary>
  internal static unsafe void DestroyKeyHolderRange(NativeLayout.Block47* self, NativeLayout.ee* first, NativeLayout.ee* last)
  {
  }

  /// <summary>
  /// The same 2^61 - 1 element limit that AllocateKeyHolderArray checks before multiplying by 8.
  /// </summary>
  internal static unsafe ulong GetKeyHolderMaxSize(NativeLayout.Block47* self) => 2305843009213693951UL /*0x1FFFFFFFFFFFFFFF*/;

  /// <summary>
  /// The allocator lives at offset zero of the container, so the container's own address is
  /// reinterpreted as the allocator.
  /// </summary>
  internal static unsafe NativeLayout.iz* GetKeyHolderAllocator(NativeLayout.Block47* self) => (NativeLayout.iz*) self;

  internal static unsafe ulong GetAllocatorMaxSize(NativeLayout.iz* allocator) => 2305843009213693951UL /*0x1FFFFFFFFFFFFFFF*/;

  internal static unsafe NativeLayout.iz* GetKeyHolderAllocatorFromPair(NativeLayout.NativeBlock24N82* self) => (NativeLayout.iz*) self;

  /// <summary>
  /// Returns self unchanged; the other deleter is never read.
  /// </summary>
  internal static unsafe NativeLayout.iq* ConvertKeyDeleter(NativeLayout.iq* self, NativeLayout.hx* other) => self;

  internal static unsafe NativeLayout.iq* ConvertKeyDeleter(NativeLayout.iq* self, NativeLayout.hv* other) => self;

  internal static unsafe NativeLayout.ih* ConvertFilterDeleter(NativeLayout.ih* self, NativeLayout.hq* other) => self;

  internal static unsafe NativeLayout.id* ConvertIteratorDeleter(NativeLayout.id* self, NativeLayout.ho* other) => self;

  internal static unsafe NativeLayout.ih* ConvertFilterDeleter(NativeLayout.ih* self, NativeLayout.hm* other) => self;

  internal static unsafe NativeLayout.ee* ForwardKeyHolder(NativeLayout.ee* _Arg) => _Arg;

  internal static unsafe NativeLayout.NativeBlock8N20* InitGroupPhaseKeyPair(
    NativeLayout.NativeBlock8N20* self,
    NativeLayout._Zero_then_variadic_args_t tag,
    CGroupPhaseKey** value)
  {
    *(long*) self = *(long*) value;
    return self;
  }

  internal static unsafe NativeLayout.NativeBlock8N29* InitPhaseKeyPair(NativeLayout.NativeBlock8N29* self, NativeLayout._Zero_then_variadic_args_t tag, CPhaseKey** value)
  {
    *(long*) self = *(long*) value;
    return self;
  }

  internal static unsafe NativeLayout.NativeBlock8N13* InitCompoundKeyPair(NativeLayout.NativeBlock8N13* self, NativeLayout._Zero_then_variadic_args_t tag, CCompoundKey** value)
  {
    *(long*) self = *(long*) value;
    return self;
  }

  internal static unsafe CGroupPhaseKey** ForwardGroupPhaseKey(CGroupPhaseKey** _Arg) => _Arg;

  internal static unsafe CPhaseKey** ForwardPhaseKey(CPhaseKey** _Arg) => _Arg;

  /// <summary>
  /// Delegates to MoveGroupPhaseKeyIntoKey to place the group phase key into the key holder.
  /// </summary>
  internal static unsafe void ConstructKeyFromGroupPhaseKey(NativeLayout.ee* _Obj, NativeLayout.gc* groupPhaseKey) => MoveGroupPhaseKeyIntoKey(_Obj, groupPhaseKey);

  /// <summary>
  /// Reads the count through _Count and forwards it to AllocateKeyHolderArray, so that method's
  /// overflow check and size split apply.
  /// </summary>
  internal static unsafe NativeLayout.ee* AllocateKeyHolders(NativeLayout.iz* _Al, ulong* _Count) => AllocateKeyHolderArray(_Al, (ulong) *(long*) _Count);

  /// <summary>
  /// Same as the two-argument overload; the allocator is not used.
  /// </summary>
  internal static unsafe void ConstructKeyFromGroupPhaseKey(NativeLayout.iz* allocator, NativeLayout.ee* _Ptr, NativeLayout.gc* groupPhaseKey) => MoveGroupPhaseKeyIntoKey(_Ptr, groupPhaseKey);

  /// <summary>
  /// Loads the holder pointer that the iterator at _It stores.
  /// </summary>
  internal static unsafe NativeLayout.ee* DereferenceIterator(NativeLayout.ee** _It) => (NativeLayout.ee*) *(long*) _It;

  /// <summary>
  /// Delegates to MoveCompoundKeyIntoKey, which zeroes the compound key's source holder.
  /// </summary>
  internal static unsafe void ConstructKeyFromCompoundKey(NativeLayout.ee* _Obj, NativeLayout.gd* compoundKey) => MoveCompoundKeyIntoKey(_Obj, compoundKey);

  internal static unsafe void ConstructKeyFromCompoundKey(NativeLayout.iz* allocator, NativeLayout.ee* _Ptr, NativeLayout.gd* compoundKey) => MoveCompoundKeyIntoKey(_Ptr, compoundKey);

  internal static unsafe CBaseIterator** ForwardBaseIterator(CBaseIterator** _Arg) => _Arg;

  internal static unsafe NativeLayout.NativeBlock8N21* InitIncludedItemsOnlyFilterPair(
    NativeLayout.NativeBlock8N21* self,
    NativeLayout._Zero_then_variadic_args_t tag,
    CIncludedItemsOnlyFilter** value)
  {
    *(long*) self = *(long*) value;
    return self;
  }

  internal static unsafe CIncludedItemsOnlyFilter** ForwardIncludedItemsOnlyFilter(CIncludedItemsOnlyFilter** _Arg) => _Arg;

  internal static unsafe NativeLayout.NativeBlock8N10* InitJobCostExportAgentPair(
    NativeLayout.NativeBlock8N10* self,
    NativeLayout._Zero_then_variadic_args_t tag,
    CCombineJobCostExportAgent** value)
  {
    *(long*) self = *(long*) value;
    return self;
  }

  internal static unsafe CCombineJobCostExportAgent** ForwardJobCostExportAgent(CCombineJobCostExportAgent** _Arg) => _Arg;

  internal static unsafe NativeLayout.NativeBlock8N32* InitRangeFilterHolderPair(NativeLayout.NativeBlock8N32* self, NativeLayout._Zero_then_variadic_args_t tag, CRangeFilter** value)
  {
    *(long*) self = *(long*) value;
    return self;
  }

  internal static unsafe CRangeFilter** ForwardRangeFilter(CRangeFilter** _Arg) => _Arg;

  internal static unsafe CRecordFilter** ForwardRecordFilter(CRecordFilter** _Arg) => _Arg;

  internal static unsafe CKey** ForwardKey(CKey** _Arg) => _Arg;

  internal static long MaxLongValue() => long.MaxValue;

  /// <summary>
  /// Returns _Left when *_Right is at least *_Left, otherwise _Right, with both compared as
  /// unsigned. The result is therefore the pointer to the smaller value, and ties go to _Left:
  /// values 5 and 9 give the pointer to 5.
  /// </summary>
  internal static unsafe ulong* LargerUlongPointer(ulong* _Left, ulong* _Right) => (ulong) *(long*) _Right >= (ulong) *(long*) _Left ? _Left : _Right;

  internal static unsafe NativeLayout.ee* AllocateKeyHolderArray(NativeLayout.iz* allocator, ulong _Count)
  {
    if (_Count > 2305843009213693951UL /*0x1FFFFFFFFFFFFFFF*/)
      gcb();
    ulong bytes = _Count * 8UL;
    return bytes == 0UL ? (NativeLayout.ee*) null : (bytes >= 4096UL ? (NativeLayout.ee*) gaw(bytes) : (NativeLayout.ee*) @new(bytes));
  }

  /// <summary>
  /// Takes the pointer out of _Right and zeroes _Right before storing it in self, so afterwards
  /// only self holds the compound key. The previous contents of self are overwritten without being
  /// read.
  /// </summary>
  internal static unsafe NativeLayout.ee* MoveCompoundKeyIntoKey(NativeLayout.ee* self, NativeLayout.gd* _Right)
  {
    CCompoundKey* cCompoundKey = (CCompoundKey*) *(long*) _Right;
    *(long*) _Right = 0L;
    *(long*) self = (long) cCompoundKey;
    return self;
  }

  internal static unsafe CGroupPhaseKey** PassGroupPhaseKey(CGroupPhaseKey** _Arg) => _Arg;

  internal static unsafe CPhaseKey** PassPhaseKey(CPhaseKey** _Arg) => _Arg;

  internal static unsafe CCompoundKey** ForwardCompoundKey(CCompoundKey** _Arg) => _Arg;

  internal static unsafe NativeLayout.ee* MoveKeyHolder(NativeLayout.ee* _Val) => _Val;

  internal static unsafe CIncludedItemsOnlyFilter** PassIncludedItemsOnlyFilter(CIncludedItemsOnlyFilter** _Arg) => _Arg;

  internal static unsafe CCombineJobCostExportAgent** PassJobCostExportAgent(CCombineJobCostExportAgent** _Arg) => _Arg;

  internal static unsafe CRangeFilter** PassRangeFilter(CRangeFilter** _Arg) => _Arg;

  /// <summary>
  /// Returns the stored compound key and leaves the holder at zero; the caller takes over the
  /// returned pointer.
  /// </summary>
  internal static unsafe CCompoundKey* ReleaseCompoundKey(NativeLayout.gd* self)
  {
    long num = *(long*) self;
    *(long*) self = 0L;
    return (CCompoundKey*) num;
  }

  /// <summary>
  /// The deleter sits at offset zero of the holder, so the holder's address doubles as the
  /// deleter's.
  /// </summary>
  internal static unsafe NativeLayout.ht* GetCompoundKeyDeleter(NativeLayout.gd* self) => (NativeLayout.ht*) self;

  internal static unsafe NativeLayout.ht* ForwardCompoundKeyDeleter(NativeLayout.ht* _Arg) => _Arg;

  /// <summary>
  /// Copies the compound key pointer into the key pair's first 8 bytes; the tag and _Val1 are
  /// unused and *value is not cleared.
  /// </summary>
  internal static unsafe NativeLayout.NativeBlock8N22* InitKeyPairFromCompoundKey(
    NativeLayout.NativeBlock8N22* self,
    NativeLayout._One_then_variadic_args_t tag,
    NativeLayout.ht* _Val1,
    CCompoundKey** value)
  {
    *(long*) self = *(long*) value;
    return self;
  }

  /// <summary>
  /// Delegates to MoveKey, so source ends up empty and _Ptr takes the key.
  /// </summary>
  internal static unsafe void ConstructKeyFromKeyHolder(NativeLayout.iz* allocator, NativeLayout.ee* _Ptr, NativeLayout.ee* source) => MoveKey(_Ptr, source);

  /// <summary>
  /// Same exchange pattern as ExchangeRangeFilter, typed for the compound key.
  /// </summary>
  internal static unsafe CCompoundKey* ExchangeCompoundKey(CCompoundKey** _Val, void** _New_val)
  {
    long num = *(long*) _Val;
    *(long*) _Val = *(long*) _New_val;
    return (CCompoundKey*) num;
  }

  /// <summary>
  /// Moves a key pointer between holders. If the source holds P, afterwards self holds P and the
  /// source holds 0. When self and _Right are the same holder, the read happens first, then 0 is
  /// written, then P is written back, so the holder keeps P.
  /// </summary>
  internal static unsafe NativeLayout.ee* MoveKey(NativeLayout.ee* self, NativeLayout.ee* _Right)
  {
    CKey* cKey = (CKey*) *(long*) _Right;
    *(long*) _Right = 0L;
    *(long*) self = (long) cKey;
    return self;
  }

  internal static unsafe NativeLayout.iq* ConvertKeyDeleter(NativeLayout.iq* self, NativeLayout.ht* other) => self;

  internal static unsafe CCompoundKey** PassCompoundKey(CCompoundKey** _Arg) => _Arg;

  /// <summary>
  /// The key deleter sits at offset zero of the key holder.
  /// </summary>
  internal static unsafe NativeLayout.iq* GetKeyDeleter(NativeLayout.ee* self) => (NativeLayout.iq*) self;

  /// <summary>
  /// Copies the key pointer from *value; _Val1 and the tag are unused and the source is not
  /// cleared.
  /// </summary>
  internal static unsafe NativeLayout.NativeBlock8N22* InitKeyPairFromDeleter(
    NativeLayout.NativeBlock8N22* self,
    NativeLayout._One_then_variadic_args_t tag,
    NativeLayout.iq* _Val1,
    CKey** value)
  {
    *(long*) self = *(long*) value;
    return self;
  }

  internal static unsafe CKey** PassKey(CKey** _Arg) => _Arg;

  /// <summary>
  /// Writes nothing to dc.
  /// </summary>
  internal static unsafe void DumpObjectState(CObject* self, CDumpContext* dc)
  {
  }

  internal static unsafe void ResetObjectState(CObject* self)
  {
  }

  /// <summary>
  /// Reads nothing from and writes nothing to the archive.
  /// </summary>
  internal static unsafe void SerializeObject(CObject* self, CArchive* ar)
  {
  }

  /// <summary>
  /// Returns _Where unchanged; _Size is ignored and no storage is reserved.
  /// </summary>
  internal static unsafe void* PlacementNew(ulong _Size, void* _Where) => (void*) _Where;

  internal static unsafe void* AllocateRawBytes(ulong _Bytes) => @new(_Bytes);

  internal static unsafe void OrphanAllIterators(NativeLayout._Container_base0* self)
  {
  }

  internal static unsafe void AllocateContainerProxy(NativeLayout._Container_base0* self, NativeLayout._Fake_allocator* allocator)
  {
  }

  internal static double AbsoluteValue(double _Xx) => Math.Abs(_Xx);

  internal static unsafe void* AllocateBytes(ulong nSize) => @new(nSize);

  /// <summary>
  /// Uses the unsized form of delete, unlike the list-node helpers, which pass a byte size.
  /// </summary>
  internal static unsafe void FreeBytes(void* p) => delete(p);

  /// <summary>
  /// Adds one ItemAddonAllocation row for each add-on of item that passes the ion check.
  /// </summary>
  internal static unsafe void AllocateAddonsToItems(
    DorriVia.TypedDataSets.ReportManager reportManagerDataSet,
    CEstItem* item,
    DorriVia.TypedDataSets.ReportManager.PreparedEstimateItemRow itemRow)
  {
    // iqa gives the add-on count. A count of zero or below returns before the do-while, which
    // would otherwise run its body once with index 0.
    int num = iqa(item);
    int index = 0;
    if (0 >= num)
      return;
    do
    {
      CAddon* addon = irh(item, index);
      // Only add-ons for which ion(addon, false) returns true produce a row. The row takes the
      // estimate and item ids from itemRow, plus irg(addon) and the amount from ink, rounded by
      // RoundAmountValue. Three add-ons of which two pass the check yield two rows.
      if (ion(addon, false))
        reportManagerDataSet.ItemAddonAllocation.AddItemAddonAllocationRow(itemRow.EstimateId, itemRow.ItemId, irg(addon), DorriVia.Data.NativeItemAdapter.RoundAmountValue(ink(addon)));
      ++index;
    }
    while (index < num);
  }

  /// <summary>
  /// Builds a managed totals snapshot from the native estimate totals.
  /// </summary>
  internal static unsafe DorriVia.ReportTotals BuildReportTotals(CEstTotals* estimateTotals)
  {
    DorriVia.ReportTotals reportTotals = new DorriVia.ReportTotals();
    // GrandTotal comes from the add-on totals object; every other field comes from the CTotals
    // returned by iqd.
    CAddonTotals* addonTotals = ino(estimateTotals);
    reportTotals.GrandTotal = irb(addonTotals);
    CTotals* cTotals = iqd(estimateTotals);
    reportTotals.LabTotal = ira(cTotals);
    reportTotals.MatTotal = iqz(cTotals);
    reportTotals.SubTotal = iqy(cTotals);
    reportTotals.EqpTotal = iqx(cTotals);
    reportTotals.OthTotal = iqw(cTotals);
    // The four hour fields are read from the same CTotals as the cost totals above them.
    reportTotals.LabManHours = iqv(cTotals);
    reportTotals.EqpManHours = iqu(cTotals);
    reportTotals.LabCrewHours = iqt(cTotals);
    reportTotals.EqpCrewHours = iqs(cTotals);
    return reportTotals;
  }

  /// <summary>
  /// The holder's first 8 bytes are the values pointer; the Get and Access forms return the same
  /// value.
  /// </summary>
  internal static unsafe CAddonBasisValues* GetAddonBasisValuesFromHolder(NativeLayout.aoc* self) => (CAddonBasisValues*) *(long*) self;

  internal static unsafe CAddonBasisValues* AccessAddonBasisValuesFromHolder(NativeLayout.aoc* self) => (CAddonBasisValues*) *(long*) self;

  /// <summary>
  /// The vector's first 8 bytes store the address of its first element holder.
  /// </summary>
  internal static unsafe NativeLayout.aoc* GetFirstAddonBasisHolder(NativeLayout.Block42* self) => (NativeLayout.aoc*) *(long*) self;

  /// <summary>
  /// Delegates vector teardown to gen.
  /// </summary>
  internal static unsafe void DestroyAddonBasisVector(NativeLayout.Block42* self) => gen(self);

  internal static unsafe CAddonBondValues* GetAddonBondValuesFromHolder(NativeLayout.aoe* self) => (CAddonBondValues*) *(long*) self;

  internal static unsafe CAddonBondValues* AccessAddonBondValuesFromHolder(NativeLayout.aoe* self) => (CAddonBondValues*) *(long*) self;

  internal static unsafe NativeLayout.aoe* GetFirstAddonBondHolder(NativeLayout.Block43* self) => (NativeLayout.aoe*) *(long*) self;

  /// <summary>
  /// Delegates vector teardown to geo.
  /// </summary>
  internal static unsafe void DestroyAddonBondVector(NativeLayout.Block43* self) => geo(self);

  /// <summary>
  /// Returns true when the two iterators store different node pointers; the U1 attribute marshals
  /// the bool as one byte.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool NodeIteratorsDiffer(NativeLayout.aog* self, NativeLayout.aog* _Right) => (int) (sbyte) ((*(long*) self == *(long*) _Right ? 1 : 0) == 0 ? 1 : 0) != 0;

  internal static unsafe void DestroyNodeList(NativeLayout.aoh* self) => geq(self);

  internal static unsafe void DestroyAddonList(NativeLayout.aoi* self) => FreeAddonListNodes(self);

  /// <summary>
  /// Returns true when both iterators store the same pointer.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ElementIteratorsEqual(NativeLayout.aik* self, NativeLayout.aik* _Right) => (int) (sbyte) (*(long*) self == *(long*) _Right ? 1 : 0) != 0;

  internal static unsafe CAddonValues* GetAddonValues(NativeLayout.aoj* self) => (CAddonValues*) *(long*) self;

  internal static unsafe CAddonValues* AccessAddonValues(NativeLayout.aoj* self) => (CAddonValues*) *(long*) self;

  internal static unsafe NativeLayout.aoj* GetFirstAddonValuesHolder(NativeLayout.Block44* self) => (NativeLayout.aoj*) *(long*) self;

  /// <summary>
  /// Delegates vector teardown to gev.
  /// </summary>
  internal static unsafe void DestroyAddonValuesVector(NativeLayout.Block44* self) => gev(self);

  /// <summary>
  /// An empty holder is left untouched, so DeleteCombinedIterator runs only for a stored pointer.
  /// The holder's own address serves as the deleter, and the holder is not zeroed afterwards.
  /// </summary>
  internal static unsafe void DestroyCombinedIteratorHolder(NativeLayout.aol* self)
  {
    ulong num = (ulong) *(long*) self;
    if (num == 0UL)
      return;
    DeleteCombinedIterator((NativeLayout.aow*) self, (CCombinedIterator*) num);
  }

  /// <summary>
  /// Same null-guarded teardown as DestroyCombinedIteratorHolder, routed to
  /// DeleteUniqueItemIterator.
  /// </summary>
  internal static unsafe void DestroyUniqueItemIteratorHolder(NativeLayout.aoo* self)
  {
    ulong num = (ulong) *(long*) self;
    if (num == 0UL)
      return;
    DeleteUniqueItemIterator((NativeLayout.apc*) self, (CEstUniqueItemIterator*) num);
  }

  internal static unsafe CAllocateAddonsIterator* GetAllocateAddonsIterator(NativeLayout.aop* self) => (CAllocateAddonsIterator*) *(long*) self;

  internal static unsafe CEstTotals* GetEstTotals(NativeLayout.anz* self) => (CEstTotals*) *(long*) self;

  internal static unsafe CEstTotals* AccessEstTotals(NativeLayout.anz* self) => (CEstTotals*) *(long*) self;

  /// <summary>
  /// Same null-guarded teardown, routed to DeleteEstTotals.
  /// </summary>
  internal static unsafe void DestroyEstTotalsHolder(NativeLayout.anz* self)
  {
    ulong num = (ulong) *(long*) self;
    if (num == 0UL)
      return;
    DeleteEstTotals((NativeLayout.apg*) self, (CEstTotals*) num);
  }

  internal static unsafe NativeLayout.ww* GetAddonValuesWrapper(NativeLayout.pz* self) => (NativeLayout.ww*) *(long*) self;

  internal static unsafe NativeLayout.wy* GetAddonBondWrapper(NativeLayout.qa* self) => (NativeLayout.wy*) *(long*) self;

  internal static unsafe void DestroyWrapperVector(NativeLayout.qb* self) => gfi(self);

  internal static unsafe void DestroyWrapperList(NativeLayout.qc* self) => FreeWrapperListNodes(self);

  internal static unsafe NativeLayout.xf* GetAddonBasisWrapper(NativeLayout.qd* self) => (NativeLayout.xf*) *(long*) self;

  internal static unsafe CBaseIterator* GetBaseIterator(NativeLayout.ed* self) => (CBaseIterator*) *(long*) self;

  internal static unsafe CBaseIterator* AccessBaseIterator(NativeLayout.ed* self) => (CBaseIterator*) *(long*) self;

  internal static unsafe CKey* GetKey(NativeLayout.ee* self) => (CKey*) *(long*) self;

  internal static unsafe CKey* AccessKey(NativeLayout.ee* self) => (CKey*) *(long*) self;

  /// <summary>
  /// Same comparison as ElementIteratorsEqual, for list node iterators.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool NodeIteratorsEqual(NativeLayout.aog* self, NativeLayout.aog* _Right) => (int) (sbyte) (*(long*) self == *(long*) _Right ? 1 : 0) != 0;

  /// <summary>
  /// Hands the list's head node pointer to gjc first, and only afterwards passes the head node to
  /// delete with 24 bytes. That size matches what AllocateAddonListNodes reserves per node, and the
  /// order means gjc still receives a live head.
  /// </summary>
  internal static unsafe void FreeAddonListNodes(NativeLayout.aoi* self)
  {
    gjc((NativeLayout.app*) self, (NativeLayout.apv*) *(long*) self);
    delete((void*) *(long*) self, 24UL);
  }

  internal static unsafe NativeLayout.aou* InitAddonNodeAllocator(NativeLayout.aou* self) => self;

  internal static unsafe NativeLayout.aow* GetCombinedIteratorDeleter(NativeLayout.NativeBlock8N12* self) => (NativeLayout.aow*) self;

  /// <summary>
  /// A null pointer returns at once. Otherwise iqh runs on the object while its memory is still
  /// allocated, and then the memory goes to unsized delete.
  /// </summary>
  internal static unsafe void DeleteCombinedIterator(NativeLayout.aow* self, CCombinedIterator* _Ptr)
  {
    if (_Ptr == null)
      return;
    iqh(_Ptr);
    delete((void*) _Ptr);
  }

  internal static unsafe NativeLayout.aoy* GetCombineAgentDeleter(NativeLayout.NativeBlock8N11* self) => (NativeLayout.aoy*) self;

  internal static unsafe NativeLayout.apa* GetFilteredIteratorDeleter(NativeLayout.NativeBlock8N19* self) => (NativeLayout.apa*) self;

  internal static unsafe NativeLayout.apc* GetUniqueItemIteratorDeleter(NativeLayout.NativeBlock8N17* self) => (NativeLayout.apc*) self;

  /// <summary>
  /// Same order as DeleteCombinedIterator, with iqi run before delete.
  /// </summary>
  internal static unsafe void DeleteUniqueItemIterator(NativeLayout.apc* self, CEstUniqueItemIterator* _Ptr)
  {
    if (_Ptr == null)
      return;
    iqi(_Ptr);
    delete((void*) _Ptr);
  }

  internal static unsafe NativeLayout.ape* GetAllocateAddonsIteratorDeleter(NativeLayout.NativeBlock8N05* self) => (NativeLayout.ape*) self;

  internal static unsafe NativeLayout.apg* GetEstTotalsDeleter(NativeLayout.NativeBlock8N16* self) => (NativeLayout.apg*) self;

  /// <summary>
  /// Same null guard, then inr before delete.
  /// </summary>
  internal static unsafe void DeleteEstTotals(NativeLayout.apg* self, CEstTotals* _Ptr)
  {
    if (_Ptr == null)
      return;
    inr(_Ptr);
    delete((void*) _Ptr);
  }

  /// <summary>
  /// Same order as FreeAddonListNodes: gjh receives the head, and then the 24-byte head node goes
  /// to delete.
  /// </summary>
  internal static unsafe void FreeWrapperListNodes(NativeLayout.qc* self)
  {
    gjh((NativeLayout.xb*) self, (NativeLayout.xi*) *(long*) self);
    delete((void*) *(long*) self, 24UL);
  }

  internal static unsafe NativeLayout.qq* InitWrapperNodeAllocator(NativeLayout.qq* self) => self;

  /// <summary>
  /// Writes 0 into the first 4 bytes as a float and returns self.
  /// </summary>
  internal static unsafe NativeLayout.Record4Sequential116* ZeroFloatValue(NativeLayout.Record4Sequential116* self)
  {
    *(float*) self = 0f;
    return self;
  }

  internal static unsafe NativeLayout.Record4Sequential117* ZeroFloatValue(NativeLayout.Record4Sequential117* self)
  {
    *(float*) self = 0f;
    return self;
  }

  /// <summary>
  /// Always runs iqh. Bit 0 of flags decides whether the memory is handed to delete at all, and bit
  /// 2 (value 4) chooses the sized form with 64 bytes over the unsized one. Flags 1 gives unsized
  /// delete, 5 gives sized delete, and 0 or 4 leave the memory in place.
  /// </summary>
  internal static unsafe void* DeleteCombinedIteratorObject(CCombinedIterator* self, uint flags)
  {
    iqh(self);
    if (((int) flags & 1) != 0)
    {
      if (((int) flags & 4) == 0)
        delete((void*) self);
      else
        delete((void*) self, 64UL);
    }
    return (void*) self;
  }

  /// <summary>
  /// Same flag handling as DeleteCombinedIteratorObject, with iqi and a sized delete of 3208 bytes
  /// when bit 2 is set.
  /// </summary>
  internal static unsafe void* DeleteUniqueItemIteratorObject(CEstUniqueItemIterator* self, uint flags)
  {
    iqi(self);
    if (((int) flags & 1) != 0)
    {
      if (((int) flags & 4) == 0)
        delete((void*) self);
      else
        delete((void*) self, 3208UL);
    }
    return (void*) self;
  }

  internal static unsafe NativeLayout.apl* GetAddonBasisAllocator(NativeLayout.Block42* self) => (NativeLayout.apl*) self;

  /// <summary>
  /// Returns _Left when *_Left is at least *_Right, so the pointer to the larger unsigned value
  /// comes back, with ties going to _Left: 9 and 5 give the pointer to 9.
  /// </summary>
  internal static unsafe ulong* GreaterUlongPointer(ulong* _Left, ulong* _Right) => (ulong) *(long*) _Left >= (ulong) *(long*) _Right ? _Left : _Right;

  internal static unsafe NativeLayout.apm* GetAddonBondAllocator(NativeLayout.Block43* self) => (NativeLayout.apm*) self;

  internal static unsafe NativeLayout.apo* GetNodePointerAllocator(NativeLayout.apn* self) => (NativeLayout.apo*) self;

  internal static unsafe float* GetFloatField(NativeLayout.aob* self) => (float*) self;

  internal static unsafe NativeLayout.app* GetAddonListAllocator(NativeLayout.aoi* self) => (NativeLayout.app*) self;

  /// <summary>
  /// Copies the list's head node pointer into result and returns result.
  /// </summary>
  internal static unsafe NativeLayout.apq* GetAddonListHead(NativeLayout.aoi* self, NativeLayout.apq* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  internal static unsafe NativeLayout.aps* GetAddonValuesAllocator(NativeLayout.Block44* self) => (NativeLayout.aps*) self;

  internal static unsafe NativeLayout.wv* GetWrapperAllocator(NativeLayout.pz* self) => (NativeLayout.wv*) self;

  internal static unsafe NativeLayout.xa* GetWrapperNodePointerAllocator(NativeLayout.wz* self) => (NativeLayout.xa*) self;

  internal static unsafe float* GetFloatField(NativeLayout.mp* self) => (float*) self;

  internal static unsafe NativeLayout.xb* GetWrapperListAllocator(NativeLayout.qc* self) => (NativeLayout.xb*) self;

  internal static unsafe NativeLayout.xc* GetWrapperListHead(NativeLayout.qc* self, NativeLayout.xc* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  internal static unsafe NativeLayout.xe* GetBasisWrapperAllocator(NativeLayout.qd* self) => (NativeLayout.xe*) self;

  /// <summary>
  /// Stores the node pointer only; the list argument is not kept.
  /// </summary>
  internal static unsafe NativeLayout.apq* InitAddonListIterator(NativeLayout.apq* self, NativeLayout.apv* node, NativeLayout.apw* list)
  {
    *(long*) self = (long) node;
    return self;
  }

  internal static unsafe NativeLayout.xc* InitWrapperListIterator(NativeLayout.xc* self, NativeLayout.xi* node, NativeLayout.xj* list)
  {
    *(long*) self = (long) node;
    return self;
  }

  internal static unsafe NativeLayout.apl* GetAllocatorFromPair(NativeLayout.NativeBlock24N77* self) => (NativeLayout.apl*) self;

  internal static unsafe NativeLayout.apm* GetAllocatorFromPair(NativeLayout.NativeBlock24N78* self) => (NativeLayout.apm*) self;

  internal static unsafe NativeLayout.anq* InitAddonNodeIterator(NativeLayout.anq* self, NativeLayout.apv* _Pnode, NativeLayout.apw* _Plist)
  {
    *(long*) self = (long) _Pnode;
    return self;
  }

  internal static unsafe NativeLayout.anq* AllocateNodePointers(NativeLayout.apo* self, ulong _Count)
  {
    if (_Count > 2305843009213693951UL /*0x1FFFFFFFFFFFFFFF*/)
      gcb();
    ulong bytes = _Count * 8UL;
    return bytes == 0UL ? (NativeLayout.anq*) null : (bytes >= 4096UL ? (NativeLayout.anq*) gaw(bytes) : (NativeLayout.anq*) @new(bytes));
  }

  internal static unsafe NativeLayout.app* GetAllocatorFromPair(NativeLayout.apz* self) => (NativeLayout.app*) self;

  internal static unsafe NativeLayout.fk* InitWrapperNodeIterator(NativeLayout.fk* self, NativeLayout.xi* _Pnode, NativeLayout.xj* _Plist)
  {
    *(long*) self = (long) _Pnode;
    return self;
  }

  internal static unsafe NativeLayout.aps* GetAllocatorFromPair(NativeLayout.NativeBlock24N79* self) => (NativeLayout.aps*) self;

  internal static unsafe NativeLayout.wv* GetAllocatorFromPair(NativeLayout.aan* self) => (NativeLayout.wv*) self;

  /// <summary>
  /// Same 8-byte sizing and split as AllocateNodePointers, typed for wrapper node pointers.
  /// </summary>
  internal static unsafe NativeLayout.fk* AllocateWrapperNodePointers(NativeLayout.xa* self, ulong _Count)
  {
    if (_Count > 2305843009213693951UL /*0x1FFFFFFFFFFFFFFF*/)
      gcb();
    ulong bytes = _Count * 8UL;
    return bytes == 0UL ? (NativeLayout.fk*) null : (bytes >= 4096UL ? (NativeLayout.fk*) gaw(bytes) : (NativeLayout.fk*) @new(bytes));
  }

  internal static unsafe NativeLayout.xb* GetAllocatorFromPair(NativeLayout.aap* self) => (NativeLayout.xb*) self;

  internal static unsafe NativeLayout.xe* GetAllocatorFromPair(NativeLayout.aaq* self) => (NativeLayout.xe*) self;

  internal static unsafe float* GetFloatField(NativeLayout.Record4Sequential116* self) => (float*) self;

  internal static unsafe float* GetFloatField(NativeLayout.Record4Sequential117* self) => (float*) self;

  internal static unsafe NativeLayout.apv* AllocateAddonListNodes(NativeLayout.app* self, ulong _Count)
  {
    if (_Count > 768614336404564650UL)
      gcb();
    ulong bytes = _Count * 24UL;
    return bytes == 0UL ? (NativeLayout.apv*) null : (bytes >= 4096UL ? (NativeLayout.apv*) gaw(bytes) : (NativeLayout.apv*) @new(bytes));
  }

  /// <summary>
  /// Same 24-byte node sizing and split as AllocateAddonListNodes.
  /// </summary>
  internal static unsafe NativeLayout.xi* AllocateWrapperListNodes(NativeLayout.xb* self, ulong _Count)
  {
    if (_Count > 768614336404564650UL)
      gcb();
    ulong bytes = _Count * 24UL;
    return bytes == 0UL ? (NativeLayout.xi*) null : (bytes >= 4096UL ? (NativeLayout.xi*) gaw(bytes) : (NativeLayout.xi*) @new(bytes));
  }

  /// <summary>
  /// Zeroes the holder so it reads as empty and null-guarded teardown skips it.
  /// </summary>
  internal static unsafe NativeLayout.eu* InitEmptyRecordFilter(NativeLayout.eu* self)
  {
    *(long*) self = 0L;
    return self;
  }

  internal static unsafe NativeLayout.ee* InitEmptyKey(NativeLayout.ee* self)
  {
    *(long*) self = 0L;
    return self;
  }

  internal static unsafe NativeLayout.ed* InitEmptyBaseIterator(NativeLayout.ed* self)
  {
    *(long*) self = 0L;
    return self;
  }

  /// <summary>
  /// Takes the totals pointer from _Right and zeroes _Right, so only self passes it to
  /// DeleteEstTotals later.
  /// </summary>
  internal static unsafe NativeLayout.anz* InitEstTotalsFromPtr(NativeLayout.anz* self, NativeLayout.anz* _Right)
  {
    CEstTotals* cEstTotals = (CEstTotals*) *(long*) _Right;
    *(long*) _Right = 0L;
    *(long*) self = (long) cEstTotals;
    return self;
  }

  internal static unsafe NativeLayout.ed* ReturnIteratorArg(NativeLayout.ed* _Arg) => _Arg;

  /// <summary>
  /// Reads the pointer and zeroes _Right before calling gma, so _Right no longer holds the iterator
  /// by the time gma stores it in self.
  /// </summary>
  internal static unsafe NativeLayout.ed* AssignBaseIterator(NativeLayout.ed* self, NativeLayout.ed* _Right)
  {
    CBaseIterator* _Ptr = (CBaseIterator*) *(long*) _Right;
    *(long*) _Right = 0L;
    gma(self, _Ptr);
    return self;
  }

  internal static unsafe NativeLayout.aop* ForwardAllocateAddonsIterator(NativeLayout.aop* _Arg) => _Arg;

  /// <summary>
  /// Plain move: self receives the pointer and _Right is zeroed, with no gma call; self's old
  /// pointer is overwritten without being read.
  /// </summary>
  internal static unsafe NativeLayout.ed* MoveAllocateAddonsIterator(NativeLayout.ed* self, NativeLayout.aop* _Right)
  {
    CAllocateAddonsIterator* allocateAddonsIterator = (CAllocateAddonsIterator*) *(long*) _Right;
    *(long*) _Right = 0L;
    *(long*) self = (long) allocateAddonsIterator;
    return self;
  }

  internal static unsafe NativeLayout.ed* MoveBaseIterator(NativeLayout.ed* self, NativeLayout.ed* _Right)
  {
    CBaseIterator* cBaseIterator = (CBaseIterator*) *(long*) _Right;
    *(long*) _Right = 0L;
    *(long*) self = (long) cBaseIterator;
    return self;
  }

  /// <summary>
  /// Same plain move, for the unique item iterator holder.
  /// </summary>
  internal static unsafe NativeLayout.ed* MoveUniqueItemIterator(NativeLayout.ed* self, NativeLayout.aoo* _Right)
  {
    CEstUniqueItemIterator* uniqueItemIterator = (CEstUniqueItemIterator*) *(long*) _Right;
    *(long*) _Right = 0L;
    *(long*) self = (long) uniqueItemIterator;
    return self;
  }

  /// <summary>
  /// Like AssignBaseIterator, it empties _Right first and then passes the pointer to gma as a base
  /// iterator.
  /// </summary>
  internal static unsafe NativeLayout.ed* AssignFilteredIterator(NativeLayout.ed* self, NativeLayout.aon* _Right)
  {
    CFilteredIterator* _Ptr = (CFilteredIterator*) *(long*) _Right;
    *(long*) _Right = 0L;
    gma(self, (CBaseIterator*) _Ptr);
    return self;
  }

  /// <summary>
  /// Empties _Right and then hands the agent to glz as a combine agent.
  /// </summary>
  internal static unsafe NativeLayout.gi* AssignCombineAgent(NativeLayout.gi* self, NativeLayout.aom* _Right)
  {
    CCombineRptEstItemsAgent* _Ptr = (CCombineRptEstItemsAgent*) *(long*) _Right;
    *(long*) _Right = 0L;
    glz(self, (CCombineAgent*) _Ptr);
    return self;
  }

  internal static unsafe NativeLayout.ed* AssignCombinedIterator(NativeLayout.ed* self, NativeLayout.aol* _Right)
  {
    CCombinedIterator* _Ptr = (CCombinedIterator*) *(long*) _Right;
    *(long*) _Right = 0L;
    gma(self, (CBaseIterator*) _Ptr);
    return self;
  }

  /// <summary>
  /// Signed int version of LargerUlongPointer: returns the pointer to the smaller value, with ties
  /// going to _Left.
  /// </summary>
  internal static unsafe int* LargerIntPointer(int* _Left, int* _Right) => *_Right >= *_Left ? _Left : _Right;

  internal static unsafe CAddonValues* GetAddonValuesFromWrapper(NativeLayout.ww* self) => (CAddonValues*) *(long*) self;

  internal static unsafe CAddonValues* AccessAddonValuesFromWrapper(NativeLayout.ww* self) => (CAddonValues*) *(long*) self;

  internal static unsafe CAddonBondValues* GetAddonBondValuesFromWrapper(NativeLayout.wy* self) => (CAddonBondValues*) *(long*) self;

  internal static unsafe CAddonBondValues* AccessAddonBondValuesFromWrapper(NativeLayout.wy* self) => (CAddonBondValues*) *(long*) self;

  internal static unsafe CAddonBasisValues* GetAddonBasisValuesFromWrapper(NativeLayout.xf* self) => (CAddonBasisValues*) *(long*) self;

  internal static unsafe CAddonBasisValues* AccessAddonBasisValuesFromWrapper(NativeLayout.xf* self) => (CAddonBasisValues*) *(long*) self;

  internal static unsafe NativeLayout.aoc* AddressOf(NativeLayout.aoc* _Ptr) => _Ptr;

  internal static unsafe NativeLayout.aoe* AddressOf(NativeLayout.aoe* _Ptr) => _Ptr;

  internal static unsafe NativeLayout.aoj* AddressOf(NativeLayout.aoj* _Ptr) => _Ptr;

  internal static unsafe NativeLayout.ww* AddressOf(NativeLayout.ww* _Ptr) => _Ptr;

  internal static unsafe NativeLayout.wy* AddressOf(NativeLayout.wy* _Ptr) => _Ptr;

  internal static unsafe NativeLayout.xf* AddressOf(NativeLayout.xf* _Ptr) => _Ptr;

  internal static unsafe void DestroyNodePointerRange(NativeLayout.anq* _First, NativeLayout.anq* _Last)
  {
  }

  /// <summary>
  /// Passes a single node to delete with the 24-byte node size; the allocator argument is unused.
  /// </summary>
  internal static unsafe void FreeAddonListNode(NativeLayout.app* _Al, NativeLayout.apv* _Ptr)
  {
    delete((void*) _Ptr, 24UL);
  }

  internal static unsafe void DestroyNodePointerRange(NativeLayout.fk* _First, NativeLayout.fk* _Last)
  {
  }

  internal static unsafe void FreeWrapperListNode(NativeLayout.xb* _Al, NativeLayout.xi* _Ptr)
  {
    delete((void*) _Ptr, 24UL);
  }

  /// <summary>
  /// Copies the float at value into the pair's first 4 bytes; the tags are not read.
  /// </summary>
  internal static unsafe NativeLayout.aqh* InitFloatPair(
    NativeLayout.aqh* self,
    NativeLayout._Zero_then_variadic_args_t tag,
    NativeLayout._Zero_then_variadic_args_t* firstArgs,
    float* value)
  {
    float num = *value;
    *(float*) self = num;
    return self;
  }

  internal static unsafe NativeLayout.aaz* InitFloatPair(
    NativeLayout.aaz* self,
    NativeLayout._Zero_then_variadic_args_t tag,
    NativeLayout._Zero_then_variadic_args_t* firstArgs,
    float* value)
  {
    float num = *value;
    *(float*) self = num;
    return self;
  }

  internal static unsafe NativeLayout.anq* DereferenceIterator(NativeLayout.anq** _It) => (NativeLayout.anq*) *(long*) _It;

  internal static unsafe NativeLayout.fk* DereferenceIterator(NativeLayout.fk** _It) => (NativeLayout.fk*) *(long*) _It;

  /// <summary>
  /// Swaps the two stored pointers through a temporary: if _Left held A and _Right held B,
  /// afterwards _Left holds B and _Right holds A.
  /// </summary>
  internal static unsafe void SwapRefCounts(NativeLayout._Ref_count_base** _Left, NativeLayout._Ref_count_base** _Right)
  {
    NativeLayout._Ref_count_base* refCountBase = (NativeLayout._Ref_count_base*) *(long*) _Left;
    *(long*) _Left = *(long*) _Right;
    *(long*) _Right = (long) refCountBase;
  }

  /// <summary>
  /// Copies the node pointer; the source is not cleared.
  /// </summary>
  internal static unsafe void CopyNodePointer(NativeLayout.apv** _Obj, NativeLayout.apv** source) => *(long*) _Obj = *(long*) source;

  internal static unsafe void CopyNodePointer(NativeLayout.xi** _Obj, NativeLayout.xi** source) => *(long*) _Obj = *(long*) source;

  /// <summary>
  /// Byte size for 24-byte list nodes, guarded by the same limit as AllocateAddonListNodes.
  /// </summary>
  internal static ulong GetListNodeByteSize(ulong _Count)
  {
    if (_Count > 768614336404564650UL)
      gcb();
    return _Count * 24UL;
  }

  internal static unsafe void DestroyRecord(NativeLayout.Record16Sequential126* self)
  {
  }

  internal static unsafe void DestroyRecord(NativeLayout.Record16Sequential125* self)
  {
  }

  internal static unsafe void DestroyWrappedHolder(NativeLayout.aql* self) => gmq((NativeLayout.aqm*) self);

  internal static unsafe int* ForwardIntArg(int* _Val) => _Val;

  internal static unsafe void DestroyWrappedHolder(NativeLayout.ahz* self) => gmr((NativeLayout.aia*) self);

  internal static unsafe int* MoveIntArg(int* _Val) => _Val;

  internal static unsafe CAddonBasisValues* GetAddonBasisValues(NativeLayout.ail* self) => (CAddonBasisValues*) *(long*) self;

  /// <summary>
  /// Element address is the vector's first-element pointer plus _Pos * 8, so _Pos 2 yields base +
  /// 16. No bound is applied here, and the caller keeps _Pos within the vector.
  /// </summary>
  internal static unsafe NativeLayout.aoc* GetAddonBasisHolderAt(NativeLayout.Block42* self, ulong _Pos) => (NativeLayout.aoc*) ((long) (_Pos * 8UL) + *(long*) self);

  internal static unsafe CAddonBondValues* GetAddonBondValues(NativeLayout.aim* self) => (CAddonBondValues*) *(long*) self;

  internal static unsafe NativeLayout.aqr* MakeAddonListIterator(NativeLayout.aoi* self, NativeLayout.aqr* result, NativeLayout.apv* _Where)
  {
    *(long*) result = (long) _Where;
    return result;
  }

  internal static unsafe int* PassIntArg(int* _Val) => _Val;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ElementIteratorsDiffer(NativeLayout.aik* self, NativeLayout.aik* _Right) => (int) (sbyte) ((*(long*) self == *(long*) _Right ? 1 : 0) == 0 ? 1 : 0) != 0;

  /// <summary>
  /// Same offset arithmetic as GetAddonBasisHolderAt, for the add-on values vector.
  /// </summary>
  internal static unsafe NativeLayout.aoj* GetAddonValuesHolderAt(NativeLayout.Block44* self, ulong _Pos) => (NativeLayout.aoj*) ((long) (_Pos * 8UL) + *(long*) self);

  /// <summary>
  /// Returns the stored iterator and zeroes the holder, so DestroyCombinedIteratorHolder will then
  /// skip it.
  /// </summary>
  internal static unsafe CCombinedIterator* ReleaseCombinedIterator(NativeLayout.aol* self)
  {
    long num = *(long*) self;
    *(long*) self = 0L;
    return (CCombinedIterator*) num;
  }

  /// <summary>
  /// Same release, for the combine agent holder.
  /// </summary>
  internal static unsafe CCombineRptEstItemsAgent* ReleaseCombineAgent(NativeLayout.aom* self)
  {
    long num = *(long*) self;
    *(long*) self = 0L;
    return (CCombineRptEstItemsAgent*) num;
  }

  /// <summary>
  /// Same release, for the filtered iterator holder.
  /// </summary>
  internal static unsafe CFilteredIterator* ReleaseFilteredIterator(NativeLayout.aon* self)
  {
    long num = *(long*) self;
    *(long*) self = 0L;
    return (CFilteredIterator*) num;
  }
}
