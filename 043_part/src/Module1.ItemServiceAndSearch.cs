/*
 * Manages native memory through static helpers. Single-pointer slots own
 * CItemDescriptionSearchValues, CItemAttachmentValues or CItemCellFormatValues objects, and the
 * helpers move, exchange, release and allocate those slots in arrays. A list of 32-byte nodes is
 * allocated and freed the same way. Ownership passes between slots by copying the pointer and
 * clearing the source. Each release helper checks for null, runs the matching destructor, then
 * frees a fixed byte size. The file also picks an item service for a data source, tears down
 * job-cost objects, and keeps managed plugin objects reachable from native memory through GCHandle
 * values stored as 64-bit integers.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using DorriVia;
using DorriVia.DataMessages;
using DorriVia.JobCostIntegration;

// ReSharper disable CheckNamespace

internal unsafe partial class Module1
{
    /// <summary>
    /// Stores the new pointer in *_Val and returns the one that was there before. The caller can
    /// then install a replacement table info and still deal with the old one.
    /// </summary>
    internal static CItemTableInfo* ExchangeTableInfoPointer(CItemTableInfo** _Val, void** _New_val)
    {
        var _Old_val = (long)*_Val;
        *_Val = (CItemTableInfo*)*_New_val;
        return (CItemTableInfo*)_Old_val;
    }
    /// <summary>
    /// Returns its argument untouched. The many Pass* methods below do nothing but hand a pointer
    /// back with the same type.
    /// </summary>
    internal static NativeInterop.TableBjs* PassBjs(NativeInterop.TableBjs* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.FormulaTableValuesIteratorBase* PassBuw(NativeInterop.FormulaTableValuesIteratorBase* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.FormulaValuesIteratorBase* PassBuy(NativeInterop.FormulaValuesIteratorBase* _Arg)
    {
        return _Arg;
    }
    internal static CItemTableInfo** PassTableInfoPointer(CItemTableInfo** _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.NarrowBlock02* PassCtt(NativeInterop.NarrowBlock02* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Allocates nothing. The size and tag are ignored and the caller's address is returned, so the
    /// object is built in memory the caller already owns.
    /// </summary>
    internal static void* PlacementNew(ulong size, void* _Where, hp.__clr_placement_new_t tag)
    {
        return _Where;
    }
    /// <summary>
    /// Writes the data source pointer into the proxy's first pointer-sized field. Only the pointer
    /// is stored, so Info must outlive every use of the proxy.
    /// </summary>
    internal static CItemAttachmentProxy* InitAttachmentProxy(CItemAttachmentProxy* self, CDataSourceInfo* Info)
    {
        *(void**)self = Info;
        return self;
    }
    /// <summary>
    /// Returns an EstimateItemService when the converted connection is an EstimateConnectionInfo,
    /// and a StandardDBItemService otherwise.
    /// </summary>
    internal static DorriVia.Data.ItemService CreateItemService(CDataSourceInfo* Info)
    {
        var connection = SdkConnectionHelper.ConvertToConnectionInfo(Info);
        var connectionInfo = connection as EstimateConnectionInfo;
        // Right now we only have estimate and standard db items so loose with the rules here.
        if (connectionInfo != null)
            return new DorriVia.Data.EstimateItemService(connectionInfo);
        // The explicit cast throws InvalidCastException if the connection is any other type. A
        // null connection passes the cast, trips the assert in debug builds, and reaches the
        // StandardDBItemService constructor as null.
        var standardDBConnection = (StandardDBConnectionInfo)connection;
        System.Diagnostics.Debug.Assert(standardDBConnection != null);
        return new DorriVia.Data.StandardDBItemService(standardDBConnection);
    }
    /// <summary>
    /// The result is marshalled as a one-byte bool. It is true exactly when CollateNativeString
    /// gives a nonzero result for str1 against the raw character data of str2.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CompareNativeStrings(ATL.AtlStringBuffer* str1, ATL.AtlStringBuffer* str2)
    {
        return CollateNativeString(str1, GetNativeStringData((ATL.NativeStringData*)str2)) != 0;
    }

    /// <summary>
    /// Both this method and SelectItemService ignore the second argument and return self.
    /// </summary>
    internal static CItemService* PassItemService(CItemService* self, CItemService* other)
    {
        return self;
    }
    internal static CItemService* SelectItemService(CItemService* self, CItemService* other)
    {
        return self;
    }
    /// <summary>
    /// Like InitAttachmentProxy, stores only the data source pointer in the handle's first field.
    /// </summary>
    internal static kl.__l2.CuhHandle* InitCuhFromDataSource(kl.__l2.CuhHandle* self, CDataSourceInfo* info)
    {
        *(void**)self = info;
        return self;
    }
    /// <summary>
    /// Forwards to ResetCvd on the same memory viewed as the node base.
    /// </summary>
    internal static void ResetCuy(NativeInterop.CuyAllocator* self)
    {
        ResetCvd((NativeInterop.CvdNodeBase*)self);
    }

    /// <summary>
    /// Forwards to ConstructCvaCore and returns its result unchanged.
    /// </summary>
    internal static NativeInterop.NarrowBlock39* ConstructCvaFromCuz(NativeInterop.NativeRecord056* self, NativeInterop.NarrowBlock39* value)
    {
        return ConstructCvaCore(self, value);
    }

    internal static jq.__l2.CuiHandle* InitCuiFromDataSource(jq.__l2.CuiHandle* self, CDataSourceInfo* info)
    {
        *(void**)self = info;
        return self;
    }
    internal static void DestroyCvc(NativeInterop.NativeRecord055* self)
    {
        TidyCvc(self);
    }
    internal static void DestroyCvb(NativeInterop.NativeRecord053* self)
    {
        TidyCvb(self);
    }
    /// <summary>
    /// Reads the owned search-values pointer without clearing the slot, so the slot still owns the
    /// object afterwards.
    /// </summary>
    internal static CItemDescriptionSearchValues* GetSearchValuesPointer(NativeInterop.NarrowBlock39* self)
    {
        return (CItemDescriptionSearchValues*)(*(void**)self);
    }
    /// <summary>
    /// A null slot does nothing. Otherwise the destructor runs and the 32-byte block is freed. The
    /// slot keeps the old pointer, so it must be cleared or discarded before any second release.
    /// </summary>
    internal static void FreeSearchValues(NativeInterop.NarrowBlock39* self)
    {
        var _Ptr0 = (CItemDescriptionSearchValues*)(*(void**)self);
        if (_Ptr0 != null)
        {
            DestructSearchValues(_Ptr0);
            delete((void*)_Ptr0, 32ul);
        }
    }
    internal static void DestroyCuz(NativeInterop.NativeRecord056* self)
    {
        TidyCuz(self);
    }
    /// <summary>
    /// Copies by delegating to AssignCvd on the node-base view of both objects, then returns self
    /// for chaining.
    /// </summary>
    internal static NativeInterop.CuyAllocator* AssignCuy(NativeInterop.CuyAllocator* self, NativeInterop.CuyAllocator* _Right)
    {
        AssignCvd((NativeInterop.CvdNodeBase*)self, (NativeInterop.CvdNodeBase*)_Right);
        return self;
    }
    /// <summary>
    /// Passes self twice, once as list data and once as allocator, because both views start at the
    /// same address.
    /// </summary>
    internal static void ResetCvd(NativeInterop.CvdNodeBase* self)
    {
        TidyCvdNodes((NativeInterop.CvmListData*)self, (NativeInterop.CvnAllocator*)self);
    }
    /// <summary>
    /// Reads the node pointer held by the iterator and returns the address 16 bytes into that node.
    /// For example, a node starting at byte 1000 yields byte 1016.
    /// </summary>
    internal static NativeInterop.CvfIterator* GetCvfFromCve(NativeInterop.CveIterator* self)
    {
        return (NativeInterop.CvfIterator*)((byte*)(*(void**)self) + 16L);
    }
    /// <summary>
    /// Two iterators differ only when the node pointers in their first field differ; nothing else
    /// is compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NotEqualCvg(NativeInterop.CvgIterator* self, NativeInterop.CvgIterator* _Right)
    {
        return *(void**)self != (void*)(*(void**)_Right);
    }
    internal static NativeInterop.CvfIterator* GetCvfFromCvg(NativeInterop.CvgIterator* self)
    {
        return (NativeInterop.CvfIterator*)((byte*)(*(void**)self) + 16L);
    }
    internal static NativeInterop.CvfIterator* PassCvf(NativeInterop.CvfIterator* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Reinterprets the record as a CvkDeleter in place. Both pointers name the same bytes and
    /// nothing is converted.
    /// </summary>
    internal static NativeInterop.CvkDeleter* CastCvjToCvk(NativeInterop.LongRecord30* self)
    {
        return (NativeInterop.CvkDeleter*)self;
    }
    /// <summary>
    /// The deleter argument is unused. A null pointer is ignored; otherwise the search values are
    /// destroyed and their 32 bytes freed, the same as FreeSearchValues.
    /// </summary>
    internal static void FreeCvkPointer(NativeInterop.CvkDeleter* self, CItemDescriptionSearchValues* _Ptr)
    {
        if (_Ptr != null)
        {
            DestructSearchValues(_Ptr);
            delete((void*)_Ptr, 32ul);
        }
    }

    internal static NativeInterop.CvlAllocator* CastCuzToCvl(NativeInterop.NativeRecord056* self)
    {
        return (NativeInterop.CvlAllocator*)self;
    }
    internal static NativeInterop.CvmListData* CastCvdToCvm(NativeInterop.CvdNodeBase* self)
    {
        return (NativeInterop.CvmListData*)self;
    }
    internal static NativeInterop.CvnAllocator* CastCvdToCvn(NativeInterop.CvdNodeBase* self)
    {
        return (NativeInterop.CvnAllocator*)self;
    }
    internal static NativeInterop.CvfIterator* GetCvfOffsetCve(NativeInterop.CveIterator* self)
    {
        return (NativeInterop.CvfIterator*)((byte*)(*(void**)self) + 16L);
    }
    /// <summary>
    /// The same pointer comparison as NotEqualCvg, with the result inverted.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EqualCvg(NativeInterop.CvgIterator* self, NativeInterop.CvgIterator* _Right)
    {
        return *(void**)self == (void*)(*(void**)_Right);
    }
    /// <summary>
    /// Copies the single node pointer from the source iterator into result and returns result.
    /// </summary>
    internal static NativeInterop.CvgIterator* CopyCvgFromCvp(NativeInterop.CvpIterator* self, NativeInterop.CvgIterator* result)
    {
        *(void**)result = *(void**)self;
        return result;
    }
    /// <summary>
    /// The destructor always runs; the 32-byte block is freed only when bit 0 of flags is set.
    /// Flags 1 destroys and frees. Flags 0 destroys only, leaving the memory to its caller.
    /// </summary>
    internal static void* DeleteSearchValues(CItemDescriptionSearchValues* self, uint flags)
    {
        DestructSearchValues(self);
        if ((flags & 1) != 0)
            delete((void*)self, 32ul);
        return self;
    }
    internal static NativeInterop.CvqAllocator* CastCvcToCvq(NativeInterop.NativeRecord055* self)
    {
        return (NativeInterop.CvqAllocator*)self;
    }
    internal static NativeInterop.CvsAllocator* CastCvbToCvs(NativeInterop.NativeRecord053* self)
    {
        return (NativeInterop.CvsAllocator*)self;
    }
    internal static NativeInterop.CvlAllocator* CastCvuToCvl(NativeInterop.NativeBlock0812* self)
    {
        return (NativeInterop.CvlAllocator*)self;
    }
    internal static NativeInterop.CvnAllocator* CastCvvToCvn(NativeInterop.CvvBlock* self)
    {
        return (NativeInterop.CvnAllocator*)self;
    }
    /// <summary>
    /// Stores a new head node from AllocateHeadNode in the first field. Any earlier pointer there
    /// is overwritten without release, so call this only while the field holds no node.
    /// </summary>
    internal static void SetCvdFromCvn(NativeInterop.CvdNodeBase* self)
    {
        *(void**)self = AllocateHeadNode((NativeInterop.CvnAllocator*)self);
    }
    /// <summary>
    /// Returns the comparer passed in; self is not read.
    /// </summary>
    internal static NativeInterop.CvoLess* PassCvo(NativeInterop.CvdNodeBase* self, NativeInterop.CvoLess* comparer)
    {
        return comparer;
    }
    /// <summary>
    /// Records only the node. The list pointer is accepted and ignored, so the iterator holds no
    /// link to its list.
    /// </summary>
    internal static NativeInterop.CvgIterator* InitCvgFromNodes(NativeInterop.CvgIterator* self, NativeInterop.CvwNode* _Pnode, NativeInterop.CvxList* _Plist)
    {
        *(void**)self = _Pnode;
        return self;
    }
    internal static NativeInterop.CvqAllocator* CastCvyToCvq(NativeInterop.NativeBlock0802* self)
    {
        return (NativeInterop.CvqAllocator*)self;
    }
    internal static NativeInterop.CvsAllocator* CastCvzToCvs(NativeInterop.NativeBlock0782* self)
    {
        return (NativeInterop.CvsAllocator*)self;
    }
    internal static NativeInterop.CvoLess* CastCvdToCvo(NativeInterop.CvdNodeBase* self)
    {
        return (NativeInterop.CvoLess*)self;
    }
    internal static NativeInterop.CvoLess* CastCwaToCvo(NativeInterop.WideRecord01* self)
    {
        return (NativeInterop.CvoLess*)self;
    }
    /// <summary>
    /// Writes eight zero bytes at the start, clearing the first 64-bit field.
    /// </summary>
    internal static NativeInterop.NativeHandle02* ZeroBho(NativeInterop.NativeHandle02* self)
    {
        *(ulong*)self = 0;
        return self;
    }

    internal static NativeInterop.NarrowBlock39* PassCva(NativeInterop.NarrowBlock39* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.NarrowBlock39* PassCvaValue(NativeInterop.NarrowBlock39* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.CvlAllocator* PassCvl(NativeInterop.CvlAllocator* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Uses the same store-new, return-old pattern as ExchangeTableInfoPointer, here for
    /// NarrowBlock39 pointers.
    /// </summary>
    internal static NativeInterop.NarrowBlock39* ExchangeCvaPointer(NativeInterop.NarrowBlock39** _Val, void** _New_val)
    {
        var _Old_val = (long)*_Val;
        *_Val = (NativeInterop.NarrowBlock39*)*_New_val;
        return (NativeInterop.NarrowBlock39*)_Old_val;
    }
    internal static NativeInterop.CuyAllocator* PassCuy(NativeInterop.CuyAllocator* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.CvfIterator* PassCvfValue(NativeInterop.CvfIterator* _Val)
    {
        return _Val;
    }
    internal static NativeInterop.CvmListData* PassCvm(NativeInterop.CvmListData* _Val)
    {
        return _Val;
    }
    internal static NativeInterop.CvnAllocator* PassCvn(NativeInterop.CvnAllocator* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Swaps the two node pointers through a temporary. Passing the same location twice leaves it
    /// unchanged.
    /// </summary>
    internal static void SwapCwcPointers(NativeInterop.CwcNode** _Left, NativeInterop.CwcNode** _Right)
    {
        var _Tmp = *_Left;
        *_Left = *_Right;
        *_Right = _Tmp;
    }
    /// <summary>
    /// Like InitCvgFromNodes, stores the node and ignores the list pointer.
    /// </summary>
    internal static NativeInterop.CwdIterator* InitCwdFromNode(NativeInterop.CwdIterator* self, NativeInterop.CwcNode* node, NativeInterop.CvmListData* list)
    {
        *(void**)self = node;
        return self;
    }
    /// <summary>
    /// Allocator assignment changes nothing; both AssignCvl and CopyCvl just return self.
    /// </summary>
    internal static NativeInterop.CvlAllocator* AssignCvl(NativeInterop.CvlAllocator* self, NativeInterop.CvlAllocator* other)
    {
        return self;
    }
    internal static NativeInterop.CvlAllocator* CopyCvl(NativeInterop.CvlAllocator* self)
    {
        return self;
    }
    internal static NativeInterop.CwfIterator* InitCwfFromNode(NativeInterop.CwfIterator* self, NativeInterop.CwcNode* _Pnode, NativeInterop.CvmListData* _Plist)
    {
        *(void**)self = _Pnode;
        return self;
    }

    /// <summary>
    /// Allocates room for _Count nodes of 32 bytes each and returns the raw block; no node is
    /// constructed.
    /// </summary>
    internal static NativeInterop.CwcNode* AllocateCwcNodes(NativeInterop.CvnAllocator* self, ulong _Count)
    {
        // 576460752303423487 is 2^59 - 1, the largest count whose size times 32 still fits in a
        // ulong, giving 2^64 - 32. Larger counts call ThrowBadArrayLength before the multiply.
        if (_Count > 576460752303423487ul)
            ThrowBadArrayLength();
        var _Size = _Count * 32ul;
        void* _Ptr = default;
        // Zero bytes gives null, 4096 bytes or more use AllocateAlignedBlock, and smaller sizes
        // use @new. For example, 128 nodes make exactly 4096 bytes and take the aligned path,
        // while 3 nodes make 96 bytes and go to @new.
        if (_Size == default)
            _Ptr = default;
        else if (_Size >= 4096ul)
            _Ptr = AllocateAlignedBlock(_Size);
        else
            _Ptr = @new(_Size);

        return (NativeInterop.CwcNode*)_Ptr;
    }
    internal static NativeInterop.CveIterator* InitCveFromNodes(NativeInterop.CveIterator* self, NativeInterop.CvwNode* node, NativeInterop.CvxList* list)
    {
        *(void**)self = node;
        return self;
    }
    /// <summary>
    /// Zeroes the first 64-bit field. The tag only selects this overload and is never read.
    /// </summary>
    internal static NativeInterop.LongRecord70* ZeroBhw(NativeInterop.LongRecord70* self, NativeInterop._Zero_then_variadic_args_t tag)
    {
        *(ulong*)self = 0;
        return self;
    }
    internal static NativeInterop.NarrowBlock29* ZeroBoj(NativeInterop.NarrowBlock29* self)
    {
        *(ulong*)self = 0;
        return self;
    }
    internal static char* PassChar(char* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Places a raw search-values pointer in the slot. From then on the slot's release helpers will
    /// destroy and free it.
    /// </summary>
    internal static NativeInterop.NarrowBlock39* InitCvaFromPointer(NativeInterop.NarrowBlock39* self, CItemDescriptionSearchValues* _Ptr)
    {
        *(void**)self = _Ptr;
        return self;
    }
    /// <summary>
    /// Forwards to ResolveCvtFromCvb and returns its result unchanged; ConvertCvcToCvr does the
    /// same through ResolveCvrFromCvc.
    /// </summary>
    internal static NativeInterop.NarrowBlock36* ConvertCvbToCvt(NativeInterop.NativeRecord053* self, NativeInterop.NarrowBlock36* value)
    {
        return ResolveCvtFromCvb(self, value);
    }
    internal static NativeInterop.NarrowBlock38* ConvertCvcToCvr(NativeInterop.NativeRecord055* self, NativeInterop.NarrowBlock38* value)
    {
        return ResolveCvrFromCvc(self, value);
    }
    internal static NativeInterop.CvlAllocator* PassCvlValue(NativeInterop.CvlAllocator* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.NarrowBlock39** PassCvaPointerPointer(NativeInterop.NarrowBlock39** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The allocator is unused. The node is freed with a 32-byte sized delete, matching the
    /// per-node size in AllocateCwcNodes.
    /// </summary>
    internal static void FreeCwcNode(NativeInterop.CvnAllocator* _Al, NativeInterop.CwcNode* _Ptr)
    {
        delete((void*)_Ptr, 32ul);
    }
    internal static NativeInterop.NarrowBlock38* PassCvr(NativeInterop.NarrowBlock38* _Ptr)
    {
        return _Ptr;
    }
    /// <summary>
    /// Destroys the cell-format values held in the slot through ReleaseCvrValues; the allocator is
    /// not consulted.
    /// </summary>
    internal static void DestroyCvrNode(NativeInterop.CvqAllocator* allocator, NativeInterop.NarrowBlock38* _Ptr)
    {
        ReleaseCvrValues(_Ptr);
    }
    internal static NativeInterop.NarrowBlock36* PassCvt(NativeInterop.NarrowBlock36* _Ptr)
    {
        return _Ptr;
    }
    /// <summary>
    /// Destroys the attachment values held in the slot through ReleaseCvtValues; the allocator is
    /// unused.
    /// </summary>
    internal static void DestroyCvtNode(NativeInterop.CvsAllocator* allocator, NativeInterop.NarrowBlock36* _Ptr)
    {
        ReleaseCvtValues(_Ptr);
    }
    internal static NativeInterop.NarrowBlock39* PassCvaAlias(NativeInterop.NarrowBlock39* _Ptr)
    {
        return _Ptr;
    }
    /// <summary>
    /// Destroys the search values held in the slot through FreeSearchValues; the allocator is
    /// unused.
    /// </summary>
    internal static void DestroyCvaNode(NativeInterop.CvlAllocator* allocator, NativeInterop.NarrowBlock39* _Ptr)
    {
        FreeSearchValues(_Ptr);
    }
    internal static NativeInterop.CvoLess* PassCvo2(NativeInterop.CvoLess* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop._One_then_variadic_args_t* PassOneThenVariadic(NativeInterop._One_then_variadic_args_t* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.CvnAllocator* PassCvn2(NativeInterop.CvnAllocator* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.CvoLess* PassCvo3(NativeInterop.CvoLess* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Copies the node pointer into _Obj. Unlike the move helpers, the source keeps its value.
    /// </summary>
    internal static void CopyCwcPointer(NativeInterop.CwcNode** _Obj, NativeInterop.CwcNode** source)
    {
        *_Obj = *source;
    }
    internal static NativeInterop.CwcNode** PassCwcPointerPointer(NativeInterop.CwcNode** _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.CvxList* PassCvx(NativeInterop.CvxList* _Val)
    {
        return _Val;
    }
    internal static NativeInterop.CvnAllocator* AssignCvn(NativeInterop.CvnAllocator* self, NativeInterop.CvnAllocator* other)
    {
        return self;
    }
    /// <summary>
    /// Releases the slot's owned object first. Then, only when bit 0 of flags is set, it frees the
    /// 8-byte slot itself. DeleteCvtNode and DeleteCvaNode keep the same order for their slot
    /// types.
    /// </summary>
    internal static void* DeleteCvrNode(NativeInterop.NarrowBlock38* self, uint flags)
    {
        ReleaseCvrValues(self);
        if ((flags & 1u) != 0u)
            delete((void*)self, 8ul);
        return (void*)self;
    }
    internal static void* DeleteCvtNode(NativeInterop.NarrowBlock36* self, uint flags)
    {
        ReleaseCvtValues(self);
        if ((flags & 1u) != 0u)
            delete((void*)self, 8ul);
        return (void*)self;
    }
    internal static void* DeleteCvaNode(NativeInterop.NarrowBlock39* self, uint flags)
    {
        FreeSearchValues(self);
        if ((flags & 1u) != 0u)
            delete((void*)self, 8ul);
        return (void*)self;
    }
    /// <summary>
    /// DestroyCwk and DestroyCwp both clean up through TidyCwl on the shared vector-base view.
    /// </summary>
    internal static void DestroyCwk(NativeInterop.CwkVector* self)
    {
        TidyCwl((NativeInterop.CwlVectorBase*)self);
    }
    internal static char* PassCharValue(char* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Skips a null slot. Otherwise it destroys the attachment values and frees 64 bytes, leaving
    /// the stale pointer in the slot.
    /// </summary>
    internal static void ReleaseCvtValues(NativeInterop.NarrowBlock36* self)
    {
        var _Ptr0 = (CItemAttachmentValues*)(*(void**)self);
        if (_Ptr0 != null)
        {
            DestructAttachmentValues(_Ptr0);
            delete((void*)_Ptr0, 64ul);
        }
    }
    /// <summary>
    /// Follows the same null-check, destroy, free pattern for cell-format values, freeing 48 bytes.
    /// </summary>
    internal static void ReleaseCvrValues(NativeInterop.NarrowBlock38* self)
    {
        var _Ptr0 = (CItemCellFormatValues*)(*(void**)self);
        if (_Ptr0 != null)
        {
            DestructCellFormatValues(_Ptr0);
            delete((void*)_Ptr0, 48ul);
        }
    }
    internal static NativeInterop.CvsAllocator* PassCvs(NativeInterop.CvsAllocator* self)
    {
        return self;
    }
    /// <summary>
    /// Leaves the range untouched: no element between first and last is destroyed by this call.
    /// </summary>
    internal static void NoOpCuzCva(NativeInterop.NativeRecord056* self, NativeInterop.NarrowBlock39* first, NativeInterop.NarrowBlock39* last)
    {
    }
    /// <summary>
    /// 2305843009213693951 is 2^61 - 1. It is the largest count of 8-byte slots whose byte size
    /// fits in a ulong, the same limit AllocateCvaNodes checks.
    /// </summary>
    internal static ulong MaxSizeCuz(NativeInterop.NativeRecord056* self)
    {
        return 2305843009213693951ul;
    }
    internal static NativeInterop.CvnAllocator* ReturnCvn(NativeInterop.CvnAllocator* self)
    {
        return self;
    }
    internal static void DestroyCwp(NativeInterop.CwpVector* self)
    {
        TidyCwl((NativeInterop.CwlVectorBase*)self);
    }
    internal static NativeInterop.CwrDeleter* CastCwqToCwr(NativeInterop.LongRecord27* self)
    {
        return (NativeInterop.CwrDeleter*)self;
    }
    /// <summary>
    /// The deleter is unused. A null pointer is ignored; otherwise the attachment values are
    /// destroyed and freed with the same 64-byte size as ReleaseCvtValues.
    /// </summary>
    internal static void FreeCwrValues(NativeInterop.CwrDeleter* self, CItemAttachmentValues* _Ptr)
    {
        if (_Ptr != null)
        {
            DestructAttachmentValues(_Ptr);
            delete((void*)_Ptr, 64ul);
        }
    }
    internal static NativeInterop.CwtDeleter* CastCwsToCwt(NativeInterop.LongRecord29* self)
    {
        return (NativeInterop.CwtDeleter*)self;
    }
    /// <summary>
    /// Same as FreeCwrValues for cell-format values, using the 48-byte size of ReleaseCvrValues.
    /// </summary>
    internal static void FreeCwtValues(NativeInterop.CwtDeleter* self, CItemCellFormatValues* _Ptr)
    {
        if (_Ptr != null)
        {
            DestructCellFormatValues(_Ptr);
            delete((void*)_Ptr, 48ul);
        }
    }
    internal static NativeInterop.CvlAllocator* CastCuzToCvlAlt(NativeInterop.NativeRecord056* self)
    {
        return (NativeInterop.CvlAllocator*)self;
    }
    internal static ulong MaxSizeCvl(NativeInterop.CvlAllocator* allocator)
    {
        return 2305843009213693951ul;
    }
    /// <summary>
    /// 576460752303423487 is 2^59 - 1, matching the 32-byte node limit in AllocateCwcNodes;
    /// MaxSizeCvn returns the same value.
    /// </summary>
    internal static ulong MaxSizeCvd(NativeInterop.CvdNodeBase* self)
    {
        return 576460752303423487ul;
    }
    /// <summary>
    /// The destructor always runs; bit 0 of flags decides whether the 64 bytes are freed as well.
    /// </summary>
    internal static void* DeleteAttachmentValues(CItemAttachmentValues* self, uint flags)
    {
        DestructAttachmentValues(self);
        if ((flags & 1) != 0)
            delete((void*)self, 64ul);
        return self;
    }
    /// <summary>
    /// The destructor always runs; bit 0 of flags decides whether the 48 bytes are freed as well.
    /// </summary>
    internal static void* DeleteCellFormatValues(CItemCellFormatValues* self, uint flags)
    {
        DestructCellFormatValues(self);
        if ((flags & 1) != 0)
            delete((void*)self, 48ul);
        return self;
    }
    internal static NativeInterop.CvlAllocator* CastCvuToCvlAlt(NativeInterop.NativeBlock0812* self)
    {
        return (NativeInterop.CvlAllocator*)self;
    }
    internal static NativeInterop.CvnAllocator* CastCvdToCvnAlt(NativeInterop.CvdNodeBase* self)
    {
        return (NativeInterop.CvnAllocator*)self;
    }
    internal static ulong MaxSizeCvn(NativeInterop.CvnAllocator* allocator)
    {
        return 576460752303423487ul;
    }
    internal static NativeInterop.CvnAllocator* CastCvvToCvnAlt(NativeInterop.CvvBlock* self)
    {
        return (NativeInterop.CvnAllocator*)self;
    }
    /// <summary>
    /// Zeroes the first 64-bit field; the tag is not read.
    /// </summary>
    internal static NativeInterop.LongRecord20* ZeroBwb(NativeInterop.LongRecord20* self, NativeInterop._Zero_then_variadic_args_t tag)
    {
        *(ulong*)self = 0;
        return self;
    }
    internal static NativeInterop.CwdIterator* PassCwd(NativeInterop.CwdIterator* _Arg)
    {
        return _Arg;
    }
    internal static bool* PassBool(bool* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Copies the pointer found at *pointer into the record. The source is not cleared, so both
    /// hold the same object until one is reset.
    /// </summary>
    internal static NativeInterop.LongRecord30* InitCvjFromPointer(NativeInterop.LongRecord30* self, NativeInterop._Zero_then_variadic_args_t tag, CItemDescriptionSearchValues** pointer)
    {
        *(void**)self = *pointer;
        return self;
    }
    /// <summary>
    /// Moves through MoveInitCva, so the source slot is null afterwards and only _Obj owns the
    /// search values.
    /// </summary>
    internal static void InitCvaFromCva(NativeInterop.NarrowBlock39* _Obj, NativeInterop.NarrowBlock39* source)
    {
        MoveInitCva(_Obj, source);
    }
    /// <summary>
    /// Reads the count through the pointer and forwards to AllocateCvaNodes, so _Count must point
    /// at a valid value.
    /// </summary>
    internal static NativeInterop.NarrowBlock39* AllocateCvaFromCount(NativeInterop.CvlAllocator* _Al, ulong* _Count)
    {
        return AllocateCvaNodes(_Al, (ulong)(*_Count));
    }
    /// <summary>
    /// Performs the same move as InitCvaFromCva, into memory already allocated at _Ptr; the
    /// allocator is unused.
    /// </summary>
    internal static void InitCvaAt(NativeInterop.CvlAllocator* allocator, NativeInterop.NarrowBlock39* _Ptr, NativeInterop.NarrowBlock39* source)
    {
        MoveInitCva(_Ptr, source);
    }
    /// <summary>
    /// Dereferences the iterator location to get the slot pointer it holds.
    /// </summary>
    internal static NativeInterop.NarrowBlock39* GetCvaIterator(NativeInterop.NarrowBlock39** _It)
    {
        return (NativeInterop.NarrowBlock39*)(*(void**)_It);
    }
    internal static NativeInterop.NarrowBlock36* PassCvtValue(NativeInterop.NarrowBlock36* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.NarrowBlock38* PassCvrValue(NativeInterop.NarrowBlock38* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Stores *_New_val into *_Val and returns the previous node pointer.
    /// </summary>
    internal static NativeInterop.CwcNode* ExchangeCwcPointer(NativeInterop.CwcNode** _Val, NativeInterop.CwcNode** _New_val)
    {
        var _Old_val = (long)*_Val;
        *_Val = (NativeInterop.CwcNode*)*_New_val;
        return (NativeInterop.CwcNode*)_Old_val;
    }
    /// <summary>
    /// Uses the same 32-byte sized free as FreeCwcNode; the allocator is unused.
    /// </summary>
    internal static void FreeCwcNodeStorage(NativeInterop.CvnAllocator* _Al, NativeInterop.CwcNode* _Ptr)
    {
        delete((void*)_Ptr, 32ul);
    }
    /// <summary>
    /// Destroying a raw node pointer needs no work, so the body is empty.
    /// </summary>
    internal static void NoOpCwcPointer(NativeInterop.CwcNode** _Obj)
    {
    }
    internal static NativeInterop.CwcNode** PassCwcPointerAlt(NativeInterop.CwcNode** _Val)
    {
        return _Val;
    }
    internal static NativeInterop.CwcNode** PassCwcPointerThird(NativeInterop.CwcNode** _Arg)
    {
        return _Arg;
    }
    internal static char* PassCharAlt(char* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Destroying a single char needs no work either.
    /// </summary>
    internal static void NoOpCvnChar(NativeInterop.CvnAllocator* allocator, char* _Ptr)
    {
    }
    /// <summary>
    /// Performs the same exchange as ExchangeCwcPointer, with the new value given through an
    /// untyped pointer.
    /// </summary>
    internal static NativeInterop.CwcNode* ExchangeCwcVoid(NativeInterop.CwcNode** _Val, void** _New_val)
    {
        var _Old_val = (long)*_Val;
        *_Val = (NativeInterop.CwcNode*)*_New_val;
        return (NativeInterop.CwcNode*)_Old_val;
    }
    internal static NativeInterop.CvqAllocator* PassCvq(NativeInterop.CvqAllocator* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.NarrowBlock38* ExchangeCvrPointer(NativeInterop.NarrowBlock38** _Val, void** _New_val)
    {
        var _Old_val = (long)*_Val;
        *_Val = (NativeInterop.NarrowBlock38*)*_New_val;
        return (NativeInterop.NarrowBlock38*)_Old_val;
    }
    internal static NativeInterop.CvsAllocator* PassCvsValue(NativeInterop.CvsAllocator* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.NarrowBlock36* ExchangeCvtPointer(NativeInterop.NarrowBlock36** _Val, void** _New_val)
    {
        var _Old_val = (long)*_Val;
        *_Val = (NativeInterop.NarrowBlock36*)*_New_val;
        return (NativeInterop.NarrowBlock36*)_Old_val;
    }
    /// <summary>
    /// Allocator assignment returns self without reading other; AssignCvs and CopyCvq behave the
    /// same.
    /// </summary>
    internal static NativeInterop.CvqAllocator* AssignCvq(NativeInterop.CvqAllocator* self, NativeInterop.CvqAllocator* other)
    {
        return self;
    }
    internal static NativeInterop.CvsAllocator* AssignCvs(NativeInterop.CvsAllocator* self, NativeInterop.CvsAllocator* other)
    {
        return self;
    }
    internal static NativeInterop.CvqAllocator* CopyCvq(NativeInterop.CvqAllocator* self)
    {
        return self;
    }
    internal static NativeInterop.NarrowBlock39* AllocateCvaNodes(NativeInterop.CvlAllocator* self, ulong _Count)
    {
        if (_Count > 2305843009213693951ul)
            ThrowBadArrayLength();
        var _Size = _Count * 8ul;
        void* _Ptr = default;
        if (_Size == default)
            _Ptr = default;
        else if (_Size >= 4096ul)
            _Ptr = AllocateAlignedBlock(_Size);
        else
            _Ptr = @new(_Size);

        return (NativeInterop.NarrowBlock39*)_Ptr;
    }
    /// <summary>
    /// Compares only the first character at each pointer by numeric code unit. Self is unused, so
    /// the comparer holds no state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool LessChar(NativeInterop.CvoLess* self, char* _Left, char* _Right)
    {
        return *_Left < *_Right;
    }
    internal static NativeInterop.CvmListData* CastCvdToCvmAlt(NativeInterop.CvdNodeBase* self)
    {
        return (NativeInterop.CvmListData*)self;
    }
    internal static char* PassCharOther(char* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Reads the pointer from _Right, clears _Right, then stores the pointer in self. Clearing the
    /// source keeps the object from being released once through each slot. If both arguments are
    /// the same slot, the value survives because it is read before the clear and written back
    /// after.
    /// </summary>
    internal static NativeInterop.NarrowBlock39* MoveInitCva(NativeInterop.NarrowBlock39* self, NativeInterop.NarrowBlock39* _Right)
    {
        var _Tmp = (long)(*(void**)_Right);
        *(void**)_Right = default;
        *(void**)self = (void*)_Tmp;
        return self;
    }
    internal static NativeInterop.CwcNode** PassCwcPointerFourth(NativeInterop.CwcNode** _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Copies one character from source to _Ptr; the allocator is unused.
    /// </summary>
    internal static void CopyChar(NativeInterop.CvnAllocator* allocator, char* _Ptr, char* source)
    {
        *_Ptr = *source;
    }

    internal static void AssignCwcPointer(NativeInterop.CwcNode** _Obj, NativeInterop.CwcNode** source)
    {
        *_Obj = *source;
    }
    internal static NativeInterop.CwcNode** PassCwcPointerFifth(NativeInterop.CwcNode** _Arg)
    {
        return _Arg;
    }
    internal static CItemDescriptionSearchValues** PassSearchValuesPointers(CItemDescriptionSearchValues** _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.NarrowBlock39* PassCvaValueAlt(NativeInterop.NarrowBlock39* _Val)
    {
        return _Val;
    }
    internal static NativeInterop.CvqAllocator* PassCvqValue(NativeInterop.CvqAllocator* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.NarrowBlock38** PassCvrPointers(NativeInterop.NarrowBlock38** _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.CvsAllocator* PassCvsValueAlt(NativeInterop.CvsAllocator* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.NarrowBlock36** PassCvtPointers(NativeInterop.NarrowBlock36** _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.CvmListData* PassCvmValue(NativeInterop.CvmListData* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Destroys nothing in the NarrowBlock38 range; NoOpCvb does the same for NarrowBlock36 slots.
    /// </summary>
    internal static void NoOpCvc(NativeInterop.NativeRecord055* self, NativeInterop.NarrowBlock38* first, NativeInterop.NarrowBlock38* last)
    {
    }
    internal static ulong MaxSizeCvc(NativeInterop.NativeRecord055* self)
    {
        return 2305843009213693951ul;
    }
    internal static void NoOpCvb(NativeInterop.NativeRecord053* self, NativeInterop.NarrowBlock36* first, NativeInterop.NarrowBlock36* last)
    {
    }
    internal static ulong MaxSizeCvb(NativeInterop.NativeRecord053* self)
    {
        return 2305843009213693951ul;
    }
    /// <summary>
    /// Hands ownership to the caller by returning the stored pointer and leaving the slot null. The
    /// slot's release helpers then will not free the object.
    /// </summary>
    internal static CItemDescriptionSearchValues* MoveOutSearchValues(NativeInterop.NarrowBlock39* self)
    {
        var _Tmp = (long)(*(void**)self);
        *(void**)self = default;
        return (CItemDescriptionSearchValues*)_Tmp;
    }
    internal static NativeInterop.CvkDeleter* CastCvaToCvk(NativeInterop.NarrowBlock39* self)
    {
        return (NativeInterop.CvkDeleter*)self;
    }
    internal static NativeInterop.CvqAllocator* CastCvcToCvqAlt(NativeInterop.NativeRecord055* self)
    {
        return (NativeInterop.CvqAllocator*)self;
    }
    internal static ulong MaxSizeCvq(NativeInterop.CvqAllocator* allocator)
    {
        return 2305843009213693951ul;
    }
    internal static NativeInterop.CvsAllocator* CastCvbToCvsAlt(NativeInterop.NativeRecord053* self)
    {
        return (NativeInterop.CvsAllocator*)self;
    }
    internal static ulong MaxSizeCvs(NativeInterop.CvsAllocator* allocator)
    {
        return 2305843009213693951ul;
    }
    internal static NativeInterop.CvqAllocator* CastCvyToCvqAlt(NativeInterop.NativeBlock0802* self)
    {
        return (NativeInterop.CvqAllocator*)self;
    }
    internal static NativeInterop.CvsAllocator* CastCvzToCvsAlt(NativeInterop.NativeBlock0782* self)
    {
        return (NativeInterop.CvsAllocator*)self;
    }
    internal static NativeInterop.CvkDeleter* PassCvk(NativeInterop.CvkDeleter* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Stores the pointer found at *pointer. The tag and deleter are unused, and the source keeps
    /// its value.
    /// </summary>
    internal static NativeInterop.LongRecord30* InitCvjFromCvk(NativeInterop.LongRecord30* self, NativeInterop._One_then_variadic_args_t tag,
        NativeInterop.CvkDeleter* _Val1, CItemDescriptionSearchValues** pointer)
    {
        *(void**)self = *pointer;
        return self;
    }
    /// <summary>
    /// Assigns by moving through MoveAssignCvt, so source ends up null.
    /// </summary>
    internal static void AssignCvt(NativeInterop.NarrowBlock36* _Obj, NativeInterop.NarrowBlock36* source)
    {
        MoveAssignCvt(_Obj, source);
    }
    /// <summary>
    /// Reads the count through the pointer and forwards to AllocateCvtNodes.
    /// </summary>
    internal static NativeInterop.NarrowBlock36* AllocateCvtFromCount(NativeInterop.CvsAllocator* _Al, ulong* _Count)
    {
        return AllocateCvtNodes(_Al, (ulong)(*_Count));
    }
    internal static void ConstructCvtAt(NativeInterop.CvsAllocator* allocator, NativeInterop.NarrowBlock36* _Ptr, NativeInterop.NarrowBlock36* source)
    {
        MoveAssignCvt(_Ptr, source);
    }
    internal static NativeInterop.NarrowBlock36* GetCvtIterator(NativeInterop.NarrowBlock36** _It)
    {
        return (NativeInterop.NarrowBlock36*)(*(void**)_It);
    }
    /// <summary>
    /// Assigns by moving through MoveAssignCvr, so source ends up null.
    /// </summary>
    internal static void AssignCvr(NativeInterop.NarrowBlock38* _Obj, NativeInterop.NarrowBlock38* source)
    {
        MoveAssignCvr(_Obj, source);
    }
    /// <summary>
    /// Reads the count through the pointer and forwards to AllocateCvrNodes.
    /// </summary>
    internal static NativeInterop.NarrowBlock38* AllocateCvrFromCount(NativeInterop.CvqAllocator* _Al, ulong* _Count)
    {
        return AllocateCvrNodes(_Al, (ulong)(*_Count));
    }
    internal static void ConstructCvrAt(NativeInterop.CvqAllocator* allocator, NativeInterop.NarrowBlock38* _Ptr, NativeInterop.NarrowBlock38* source)
    {
        MoveAssignCvr(_Ptr, source);
    }
    internal static NativeInterop.NarrowBlock38* GetCvrIterator(NativeInterop.NarrowBlock38** _It)
    {
        return (NativeInterop.NarrowBlock38*)(*(void**)_It);
    }
    /// <summary>
    /// Stores the new search-values pointer and returns the old one without destroying it.
    /// </summary>
    internal static CItemDescriptionSearchValues* ExchangeSearchValuesPointer(CItemDescriptionSearchValues** _Val, void** _New_val)
    {
        var _Old_val = (long)*_Val;
        *_Val = (CItemDescriptionSearchValues*)*_New_val;
        return (CItemDescriptionSearchValues*)_Old_val;
    }
    /// <summary>
    /// Applies the same limit, size and allocation thresholds as AllocateCvaNodes, here for
    /// NarrowBlock38 slots.
    /// </summary>
    internal static NativeInterop.NarrowBlock38* AllocateCvrNodes(NativeInterop.CvqAllocator* self, ulong _Count)
    {
        if (_Count > 2305843009213693951ul)
            ThrowBadArrayLength();
        var _Size = _Count * 8ul;
        void* _Ptr = default;
        if (_Size == default)
            _Ptr = default;
        else if (_Size >= 4096ul)
            _Ptr = AllocateAlignedBlock(_Size);
        else
            _Ptr = @new(_Size);

        return (NativeInterop.NarrowBlock38*)_Ptr;
    }
    /// <summary>
    /// Applies the same limit, size and allocation thresholds as AllocateCvaNodes, here for
    /// NarrowBlock36 slots.
    /// </summary>
    internal static NativeInterop.NarrowBlock36* AllocateCvtNodes(NativeInterop.CvsAllocator* self, ulong _Count)
    {
        if (_Count > 2305843009213693951ul)
            ThrowBadArrayLength();
        var _Size = _Count * 8ul;
        void* _Ptr = default;
        if (_Size == default)
            _Ptr = default;
        else if (_Size >= 4096ul)
            _Ptr = AllocateAlignedBlock(_Size);
        else
            _Ptr = @new(_Size);

        return (NativeInterop.NarrowBlock36*)_Ptr;
    }
    /// <summary>
    /// Uses the same read, clear, store order as MoveInitCva. Any pointer already in self is
    /// overwritten without release, so self must hold no owned object beforehand; MoveAssignCvr
    /// follows the same rule.
    /// </summary>
    internal static NativeInterop.NarrowBlock36* MoveAssignCvt(NativeInterop.NarrowBlock36* self, NativeInterop.NarrowBlock36* _Right)
    {
        var _Tmp = (long)(*(void**)_Right);
        *(void**)_Right = default;
        *(void**)self = (void*)_Tmp;
        return self;
    }
    internal static NativeInterop.NarrowBlock38* MoveAssignCvr(NativeInterop.NarrowBlock38* self, NativeInterop.NarrowBlock38* _Right)
    {
        var _Tmp = (long)(*(void**)_Right);
        *(void**)_Right = default;
        *(void**)self = (void*)_Tmp;
        return self;
    }
    internal static CItemDescriptionSearchValues** PassSearchValuesPointers2(CItemDescriptionSearchValues** _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.NarrowBlock36* PassCvtValueAlt(NativeInterop.NarrowBlock36* _Val)
    {
        return _Val;
    }
    internal static NativeInterop.NarrowBlock36* PassCvtValueThird(NativeInterop.NarrowBlock36* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.NarrowBlock38* PassCvrValueAlt(NativeInterop.NarrowBlock38* _Val)
    {
        return _Val;
    }
    internal static NativeInterop.NarrowBlock38* PassCvrValueThird(NativeInterop.NarrowBlock38* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Returns the attachment values and nulls the slot. The caller becomes responsible for
    /// destroying and freeing the 64-byte object.
    /// </summary>
    internal static CItemAttachmentValues* TakeAttachmentValues(NativeInterop.NarrowBlock36* self)
    {
        var _Tmp = (long)(*(void**)self);
        *(void**)self = default;
        return (CItemAttachmentValues*)_Tmp;
    }
    internal static NativeInterop.CwrDeleter* CastCvtToCwr(NativeInterop.NarrowBlock36* self)
    {
        return (NativeInterop.CwrDeleter*)self;
    }
    /// <summary>
    /// Returns the cell-format values and nulls the slot. The caller must destroy and free the
    /// 48-byte object.
    /// </summary>
    internal static CItemCellFormatValues* TakeCellFormatValues(NativeInterop.NarrowBlock38* self)
    {
        var _Tmp = (long)(*(void**)self);
        *(void**)self = default;
        return (CItemCellFormatValues*)_Tmp;
    }
    internal static NativeInterop.CwtDeleter* CastCvrToCwt(NativeInterop.NarrowBlock38* self)
    {
        return (NativeInterop.CwtDeleter*)self;
    }
    internal static NativeInterop.CwrDeleter* PassCwr(NativeInterop.CwrDeleter* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Stores the pointer found at *pointer; the tag and deleter are unused. InitCwsFromCwt does
    /// the same for cell-format values.
    /// </summary>
    internal static NativeInterop.LongRecord27* InitCwqFromCwr(NativeInterop.LongRecord27* self, NativeInterop._One_then_variadic_args_t tag,
        NativeInterop.CwrDeleter* _Val1, CItemAttachmentValues** pointer)
    {
        *(void**)self = *pointer;
        return self;
    }
    internal static NativeInterop.CwtDeleter* PassCwt(NativeInterop.CwtDeleter* _Arg)
    {
        return _Arg;
    }
    internal static NativeInterop.LongRecord29* InitCwsFromCwt(NativeInterop.LongRecord29* self, NativeInterop._One_then_variadic_args_t tag,
        NativeInterop.CwtDeleter* _Val1, CItemCellFormatValues** pointer)
    {
        *(void**)self = *pointer;
        return self;
    }
    /// <summary>
    /// Stores the new pointer and returns the old one without releasing it;
    /// ExchangeCellFormatValuesPointer does the same for its type.
    /// </summary>
    internal static CItemAttachmentValues* ExchangeAttachmentValuesPointer(CItemAttachmentValues** _Val, void** _New_val)
    {
        var _Old_val = (long)*_Val;
        *_Val = (CItemAttachmentValues*)*_New_val;
        return (CItemAttachmentValues*)_Old_val;
    }
    internal static CItemCellFormatValues* ExchangeCellFormatValuesPointer(CItemCellFormatValues** _Val, void** _New_val)
    {
        var _Old_val = (long)*_Val;
        *_Val = (CItemCellFormatValues*)*_New_val;
        return (CItemCellFormatValues*)_Old_val;
    }
    internal static CItemAttachmentValues** PassAttachmentValuesPointers(CItemAttachmentValues** _Arg)
    {
        return _Arg;
    }
    internal static CItemCellFormatValues** PassCellFormatValuesPointers(CItemCellFormatValues** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Tears the exception down by running the CDotNetException destructor on the same memory.
    /// </summary>
    internal static void ReleaseJobCostException(CJobCostInterfaceException* self)
    {
        DestructDotNetException((CDotNetException*)self);
    }
    /// <summary>
    /// The destructor always runs. With bit 0 clear nothing is freed. With bit 0 set, bit 2 picks
    /// the 56-byte sized delete, otherwise the unsized delete is used. For example, flags 1 calls
    /// delete(self), flags 5 calls delete(self, 56), and flags 4 frees nothing.
    /// </summary>
    internal static void* DeleteJobCostException(CJobCostInterfaceException* self, uint flags)
    {
        ReleaseJobCostException(self);
        if ((flags & 1u) != 0u)
        {
            if ((flags & 4u) == 0u)
                delete((void*)self);
            else
                delete((void*)self, 56ul);
        }

        return (void*)self;
    }

    /// <summary>
    /// Returns whatever GetBaseRuntimeClass returns.
    /// </summary>
    internal static CRuntimeClass* GetJobCostRuntimeClass()
    {
        return GetBaseRuntimeClass();
    }
    /// <summary>
    /// ParseListData fills self from the string, and self is returned for chaining.
    /// </summary>
    internal static CJobCostListData* CopyJobCostListData(CJobCostListData* self, ATL.AtlStringBuffer* sListData)
    {
        ParseListData(sListData, self);
        return self;
    }
    /// <summary>
    /// Parses cost-code list data through the same routine by viewing its memory as
    /// CJobCostListData, and returns it with that type.
    /// </summary>
    internal static CJobCostListData* CopyCostCodeListData(CCostCodeListData* self, ATL.AtlStringBuffer* sListData)
    {
        ParseListData(sListData, (CJobCostListData*)self);
        return (CJobCostListData*)self;
    }
    internal static IJobCostSystem* PassJobCostSystem(IJobCostSystem* self, IJobCostSystem* other)
    {
        return self;
    }
    /// <summary>
    /// The destructor always runs; the 88 bytes are freed only when bit 0 of flags is set.
    /// </summary>
    internal static void* DeleteJobCostSystem(CJobCostSystem* self, uint flags)
    {
        DestructJobCostSystem(self);
        if ((flags & 1u) != 0u)
            delete((void*)self, 88ul);
        return (void*)self;
    }

    internal static void NoOpJobCostSystem(IJobCostSystem* self)
    {
    }
    /// <summary>
    /// True exactly when JobCostSessionEquals reports the two sessions unequal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool JobCostSessionDiffers(CJobCostSession* self, CJobCostSession* Session)
    {
        return !JobCostSessionEquals(self, Session);
    }
    /// <summary>
    /// Reinterprets the session's leading bytes as a CGuid without copying.
    /// </summary>
    internal static CGuid* CastJobCostSessionToGuid(CJobCostSession* self)
    {
        return (CGuid*)self;
    }

    /// <summary>
    /// Self must already hold a live GCHandle stored as a 64-bit integer. This retargets that
    /// handle at the plugin obtained from other rather than allocating a new one. Converting a zero
    /// value to a GCHandle throws InvalidOperationException.
    /// </summary>
    internal static PluginGcRoot* InitJobCostPluginHandle(PluginGcRoot* self, PluginGcRoot* other)
    {
        var pluginCopy = GetPluginFromHandle(other);
        var handle = (GCHandle)new IntPtr(*(long*)self);
        handle.Target = (object)pluginCopy;
        return self;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeGcHandle(PluginGcRoot* self)
    {
        // Frees the handle, then zeroes the stored integer so later code sees zero rather than a
        // freed handle value.
        var handle = (GCHandle)new IntPtr(*(long*)self);
        handle.Free();
        *(long*)self = default;
    }

    /// <summary>
    /// Allocates a new normal handle to the same target as other's handle, so each root owns its
    /// own handle and can free it separately. Whatever self held before is overwritten, not freed.
    /// </summary>
    internal static PluginGcRoot* CopyGcHandle(PluginGcRoot* self, PluginGcRoot* other)
    {
        var source = (GCHandle)new IntPtr(*(long*)other);
        var gcHandle = System.Runtime.InteropServices.GCHandle.Alloc(source.Target);
        *(long*)self = (long)(void*)System.Runtime.InteropServices.GCHandle.ToIntPtr(gcHandle);
        return self;
    }
}
