/*
 * Connects a managed plugin object to native memory and supplies the element-level operations for
 * native containers of owned pointers, int arrays and a hash table built from a node list and a
 * bucket array. A native root holds a GCHandle value in its first 8 bytes: AllocateNullHandle
 * creates the handle with no target, SetPluginTarget fills it in, and the two read methods return
 * it. Each 8-byte slot owns one pointer. Moves copy that pointer and null the source, and the
 * release and Delete methods destroy the object and then free it at a fixed size. The buffer
 * allocators check the count against an overflow limit, then pick an allocation route by byte
 * size.
 */
using ATL;
using EstCoreProxy;
using NativeInterop;
using DorriVia.Extensions;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

static partial class Module1
{
	/// <summary>
	/// Reads the first 8 bytes of root as the handle's IntPtr value and converts it back to a
	/// GCHandle, so root must already have been filled by AllocateNullHandle. The target is then
	/// cast to the plugin type, and a target of any other type throws InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe EstimatingJobCostPlugin GetPluginFromHandle(PluginHandleRoot* root)
	{
		IntPtr handlePtr = new IntPtr(*(long*)root);
		GCHandle handle = (GCHandle)handlePtr;

		return (EstimatingJobCostPlugin)handle.Target;
	}

	/// <summary>
	/// Forwards the container and the slot unchanged to CopyPointerSlotCore.
	/// </summary>
	internal static unsafe NarrowBlock20* CopyPointerSlot(NativeRecord043* allocator, NarrowBlock20* slot)
	{
		return CopyPointerSlotCore(allocator, slot);
	}

	/// <summary>
	/// Treats the slot's first 8 bytes as the address of a cost code list and deletes that list
	/// with flag 1 only when the address is non-zero, so an empty slot is left alone. The slot
	/// itself is neither cleared nor freed here.
	/// </summary>
	internal static unsafe void ReleaseHandleSlot(NarrowBlock20* slot)
	{
		ulong address = (ulong)*(long*)slot;

		if (address != 0ul)
		{
			DeleteCostCodeList((CCostCodeListData*)address, 1u);
		}
	}

	/// <summary>
	/// Follows the same read path as GetPluginFromHandle: the handle value stored in root is turned
	/// back into a GCHandle, and its target is cast to the plugin type.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe EstimatingJobCostPlugin ReadPluginFromHandle(PluginHandleRoot* root)
	{
		IntPtr handlePtr = new IntPtr(*(long*)root);
		GCHandle handle = (GCHandle)handlePtr;

		return (EstimatingJobCostPlugin)handle.Target;
	}

	/// <summary>
	/// Replaces the target of the handle already stored in root without allocating a new handle,
	/// and returns root for chaining. Root must already hold a handle from AllocateNullHandle,
	/// because converting a zero value to a GCHandle throws.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe PluginHandleRoot* SetPluginTarget(PluginHandleRoot* root, EstimatingJobCostPlugin plugin)
	{
		IntPtr handlePtr = new IntPtr(*(long*)root);
		GCHandle handle = (GCHandle)handlePtr;

		handle.Target = plugin;

		return root;
	}

	/// <summary>
	/// Allocates a normal GCHandle whose target starts as null and writes its pointer value into
	/// root's first 8 bytes. This is the first step for a root: SetPluginTarget then attaches the
	/// plugin, and the read methods fetch it.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe PluginHandleRoot* AllocateNullHandle(PluginHandleRoot* root)
	{
		IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);

		*(void**)root = handlePtr.ToPointer();

		return root;
	}

	/// <summary>
	/// Returns the same address retyped, so the deleter is viewed at the start of the pair with no
	/// offset.
	/// </summary>
	internal static unsafe CostCodeListDeleter* CastCxhToCxi(LongRecord11* pair)
	{
		return (CostCodeListDeleter*)pair;
	}

	/// <summary>
	/// Deletes the cost code list with flag 1 unless _Ptr is null. The deleter argument is never
	/// read.
	/// </summary>
	internal static unsafe void FreeCostCodeList(CostCodeListDeleter* deleter, CCostCodeListData* _Ptr)
	{
		if (_Ptr != null)
		{
			DeleteCostCodeList(_Ptr, 1u);
		}
	}

	/// <summary>
	/// Returns the container address retyped as its allocator, with no offset added. The other Cast
	/// methods in this class work the same way for their own types.
	/// </summary>
	internal static unsafe CostCodeListPtrAllocator* CastChfToCxj(NativeRecord043* vector)
	{
		return (CostCodeListPtrAllocator*)vector;
	}

	internal static unsafe CostCodeListPtrAllocator* CastCxkToCxj(NativeBlock0682* vector)
	{
		return (CostCodeListPtrAllocator*)vector;
	}

	/// <summary>
	/// Identity step: returns _Arg as given, as every PassThrough method in this class does with
	/// its first argument.
	/// </summary>
	internal static unsafe NarrowBlock20* PassThroughCikArg(NarrowBlock20* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Overwrites the slot's pointer without releasing the previous one. If the slot may still own
	/// a list, call ReleaseHandleSlot or TakeCostCodeList on it first.
	/// </summary>
	internal static unsafe NarrowBlock20* StoreCostCodeListPtr(NarrowBlock20* slot, CCostCodeListData* _Ptr)
	{
		*(CCostCodeListData**)slot = _Ptr;

		return slot;
	}

	internal static unsafe NarrowBlock20* PassThroughCikPtr(NarrowBlock20* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Releases the list held by the slot through ReleaseHandleSlot. The allocator is not used, and
	/// the slot's own memory stays allocated.
	/// </summary>
	internal static unsafe void DestroyCikSlot(CostCodeListPtrAllocator* allocator, NarrowBlock20* _Ptr)
	{
		ReleaseHandleSlot(_Ptr);
	}

	/// <summary>
	/// Releases the slot's list, then frees the 8-byte slot itself only when bit 0 of flags is set.
	/// With flags 0 the slot is cleaned in place and its storage is kept. The slot address is
	/// returned either way.
	/// </summary>
	internal static unsafe void* DeleteCikBlock(NarrowBlock20* slot, uint flags)
	{
		ReleaseHandleSlot(slot);

		if ((flags & 1u) != 0u)
		{
			delete(slot, 8ul);
		}

		return slot;
	}

	/// <summary>
	/// Does no per-element work for the range, so the caller gets no destruction from this call.
	/// </summary>
	internal static unsafe void NoOpCikRange(NativeRecord043* vector, NarrowBlock20* first, NarrowBlock20* last)
	{

	}

	/// <summary>
	/// This limit is the largest count whose byte size, count × 8, still fits in a ulong:
	/// 2305843009213693951 × 8 = 18446744073709551608. AllocateCikBuffer checks against the same
	/// value.
	/// </summary>
	internal static unsafe ulong MaxSizeChf(NativeRecord043* vector)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe CostCodeListPtrAllocator* CastChfToCxjAlt(NativeRecord043* vector)
	{
		return (CostCodeListPtrAllocator*)vector;
	}

	internal static unsafe ulong MaxCountCxj(CostCodeListPtrAllocator* allocator)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe CostCodeListPtrAllocator* CastCxkToCxjAlt(NativeBlock0682* vector)
	{
		return (CostCodeListPtrAllocator*)vector;
	}

	/// <summary>
	/// Stores the pointer read through value into the first 8 bytes of the pair. The tag only
	/// selects this overload and is not read.
	/// </summary>
	internal static unsafe LongRecord11* InitCxhFromPtr(LongRecord11* pair, _Zero_then_variadic_args_t tag, CCostCodeListData** value)
	{
		*(CCostCodeListData**)pair = *value;

		return pair;
	}

	/// <summary>
	/// Moves the source slot's pointer into _Obj and nulls the source, using MoveCikSlot.
	/// </summary>
	internal static unsafe void AssignCikSlot(NarrowBlock20* _Obj, NarrowBlock20* source)
	{
		MoveCikSlot(_Obj, source);
	}

	/// <summary>
	/// Reads the count through the pointer and forwards it to AllocateCikBuffer, which applies the
	/// size limit.
	/// </summary>
	internal static unsafe NarrowBlock20* AllocateCikArray(CostCodeListPtrAllocator* _Al, ulong* _Count)
	{
		return AllocateCikBuffer(_Al, (ulong)*(long*)_Count);
	}

	internal static unsafe void AssignCikAt(CostCodeListPtrAllocator* allocator, NarrowBlock20* _Ptr, NarrowBlock20* source)
	{
		MoveCikSlot(_Ptr, source);
	}

	internal static unsafe NarrowBlock20* DerefCikIterator(NarrowBlock20** _It)
	{
		return *_It;
	}

	internal static unsafe NarrowBlock20* AllocateCikBuffer(CostCodeListPtrAllocator* allocator, ulong _Count)
	{
		if (_Count > 2305843009213693951ul)
		{
			ThrowBadArrayNewLength();
		}

		ulong size = _Count * 8ul;
		void* memory;

		if (size == 0ul)
		{
			memory = null;
		}
		else if (size >= 4096ul)
		{
			memory = AllocateAligned(size);
		}
		else
		{
			memory = @new(size);
		}

		return (NarrowBlock20*)memory;
	}

	/// <summary>
	/// Transfers ownership: reads the list pointer from _Right, nulls _Right, then writes the
	/// pointer into slot. Whatever slot held before is overwritten without being released. Because
	/// the value is read before _Right is cleared, a self-move where slot equals _Right keeps its
	/// pointer.
	/// </summary>
	internal static unsafe NarrowBlock20* MoveCikSlot(NarrowBlock20* slot, NarrowBlock20* _Right)
	{
		CCostCodeListData* value = *(CCostCodeListData**)_Right;

		*(CCostCodeListData**)_Right = null;
		*(CCostCodeListData**)slot = value;

		return slot;
	}

	internal static unsafe CCostCodeListData** PassThroughCostCodePtr(CCostCodeListData** _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock20* PassThroughCikVal(NarrowBlock20* _Val)
	{
		return _Val;
	}

	internal static unsafe NarrowBlock20* PassThroughCikRef(NarrowBlock20* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Hands the list pointer out of the slot and leaves the slot null, so a later
	/// ReleaseHandleSlot on that slot does nothing. The caller now owns the returned list.
	/// </summary>
	internal static unsafe CCostCodeListData* TakeCostCodeList(NarrowBlock20* slot)
	{
		CCostCodeListData* value = *(CCostCodeListData**)slot;

		*(CCostCodeListData**)slot = null;

		return value;
	}

	internal static unsafe CostCodeListDeleter* CastCikToCxi(NarrowBlock20* slot)
	{
		return (CostCodeListDeleter*)slot;
	}

	internal static unsafe CostCodeListDeleter* PassThroughCxi(CostCodeListDeleter* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Has the same effect as InitCxhFromPtr: copies the pointed-to list pointer into the start of
	/// the pair. Neither the tag nor _Val1 is read.
	/// </summary>
	internal static unsafe LongRecord11* InitCxiFromPtr(LongRecord11* pair, _One_then_variadic_args_t tag, CostCodeListDeleter* _Val1, CCostCodeListData** value)
	{
		*(CCostCodeListData**)pair = *value;

		return pair;
	}

	/// <summary>
	/// Stores the pointer held at _New_val into *_Val and returns the value it replaced. Nothing is
	/// freed, so the returned pointer still needs an owner.
	/// </summary>
	internal static unsafe CCostCodeListData* ExchangeCostCodePtr(CCostCodeListData** _Val, void** _New_val)
	{
		CCostCodeListData* previous = *_Val;

		*_Val = (CCostCodeListData*)*_New_val;

		return previous;
	}

	internal static unsafe CCostCodeListData** PassThroughCostCodePtrRef(CCostCodeListData** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Forwards to JobCostExtensionLoader.Terminate and performs no checks of its own.
	/// </summary>
	internal static void TerminateJobCostExtension()
	{
		JobCostExtensionLoader.Terminate();
	}

	/// <summary>
	/// Passes info, viewed as a string buffer at its start, together with sFormattedCode to
	/// AssignString. This method does no formatting itself.
	/// </summary>
	internal static unsafe void FormatJobCostCode(CJobCostValidationInfo* info, AtlStringBuffer* sFormattedCode)
	{
		AssignString((AtlStringBuffer*)info, sFormattedCode);
	}

	/// <summary>
	/// Returns service unchanged and does not read other. ReturnListItemServiceAlt behaves the same
	/// way.
	/// </summary>
	internal static unsafe CListItemService* ReturnListItemService(CListItemService* service, CListItemService* other)
	{
		return service;
	}

	internal static unsafe CListItemService* ReturnListItemServiceAlt(CListItemService* service, CListItemService* other)
	{
		return service;
	}

	/// <summary>
	/// Tears down the list item values container through DestroyListItemValuesVector.
	/// </summary>
	internal static unsafe void DestroyCxsBlock(NativeRecord060* vector)
	{
		DestroyListItemValuesVector(vector);
	}

	/// <summary>
	/// Retypes the container as its allocator at the same address.
	/// </summary>
	internal static unsafe ListItemValuesPtrAllocator* CastCxsToCxt(NativeRecord060* vector)
	{
		return (ListItemValuesPtrAllocator*)vector;
	}

	internal static unsafe ListItemValuesPtrAllocator* CastCxvToCxt(NativeBlock0852* vector)
	{
		return (ListItemValuesPtrAllocator*)vector;
	}

	internal static unsafe NarrowBlock43* AllocateCxuFromCxs(NativeRecord060* vector, NarrowBlock43* slot)
	{
		return AllocateListItemValuesPtr(vector, slot);
	}

	/// <summary>
	/// Destroys the list item values object the slot points to and frees its 120 bytes, skipping a
	/// slot whose address is zero. The slot is not cleared here, so call this at most once for each
	/// filled slot.
	/// </summary>
	internal static unsafe void FreeListItemValues(NarrowBlock43* slot)
	{
		CListItemValues* values;
		ulong address = (ulong)*(long*)slot;

		if (address != 0ul)
		{
			values = (CListItemValues*)address;

			DestroyListItemValuesObject(values);

			delete(values, 120ul);
		}
	}

	internal static unsafe ListItemValuesPtrAllocator* PassThroughCxt(ListItemValuesPtrAllocator* allocator)
	{
		return allocator;
	}

	internal static unsafe ListItemValuesDeleter* CastCxxToCxy(LongRecord34* pair)
	{
		return (ListItemValuesDeleter*)pair;
	}

	/// <summary>
	/// Works like FreeListItemValues but takes a raw pointer, and a null pointer is skipped. The
	/// deleter argument is not read.
	/// </summary>
	internal static unsafe void FreeListItemValuesSlot(ListItemValuesDeleter* deleter, CListItemValues* _Ptr)
	{
		if (_Ptr != null)
		{
			DestroyListItemValuesObject(_Ptr);
			delete(_Ptr, 120ul);
		}
	}

	/// <summary>
	/// Always destroys the object, but frees its 120 bytes only when bit 0 of flags is set. With
	/// flags 0 the memory stays allocated and still belongs to the caller.
	/// </summary>
	internal static unsafe void* DeleteListItemValues(CListItemValues* values, uint flags)
	{
		DestroyListItemValuesObject(values);

		if ((flags & 1u) != 0u)
		{
			delete(values, 120ul);
		}

		return values;
	}

	internal static unsafe NarrowBlock43* PassThroughCxuArg(NarrowBlock43* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock43* PassThroughCxuPtr(NarrowBlock43* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Ignores the allocator, then destroys and frees the slot's object through FreeListItemValues.
	/// </summary>
	internal static unsafe void DestroyCxuSlot(ListItemValuesPtrAllocator* allocator, NarrowBlock43* _Ptr)
	{
		FreeListItemValues(_Ptr);
	}

	internal static unsafe ListItemValuesPtrAllocator* PassThroughCxtArg(ListItemValuesPtrAllocator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Puts the slot pointer from _New_val into *_Val and returns the pointer it replaced.
	/// </summary>
	internal static unsafe NarrowBlock43* ExchangeCxuPtr(NarrowBlock43** _Val, void** _New_val)
	{
		NarrowBlock43* previous = *_Val;

		*_Val = (NarrowBlock43*)*_New_val;

		return previous;
	}

	/// <summary>
	/// Releases the slot's object first, then frees the 8-byte slot only if bit 0 of flags is set.
	/// </summary>
	internal static unsafe void* DeleteCxuBlock(NarrowBlock43* slot, uint flags)
	{
		FreeListItemValues(slot);

		if ((flags & 1u) != 0u)
		{
			delete(slot, 8ul);
		}

		return slot;
	}

	/// <summary>
	/// Copies nothing between the allocators: the left operand is returned and other is not read.
	/// </summary>
	[SpecialName]
	internal static unsafe ListItemValuesPtrAllocator* AssignCxt(ListItemValuesPtrAllocator* allocator, ListItemValuesPtrAllocator* other)
	{
		return allocator;
	}

	internal static unsafe ListItemValuesPtrAllocator* PassThroughCxtVal(ListItemValuesPtrAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock43** PassThroughCxuPtrArg(NarrowBlock43** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void NoOpCxuRange(NativeRecord060* vector, NarrowBlock43* first, NarrowBlock43* last)
	{

	}

	/// <summary>
	/// Uses the same 8-byte slot limit as MaxSizeChf, matching the check in AllocateCxuBuffer.
	/// </summary>
	internal static unsafe ulong MaxSizeCxs(NativeRecord060* vector)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe ListItemValuesPtrAllocator* CastCxsToCxtAlt(NativeRecord060* vector)
	{
		return (ListItemValuesPtrAllocator*)vector;
	}

	internal static unsafe ulong MaxSizeCxt(ListItemValuesPtrAllocator* allocator)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe ListItemValuesPtrAllocator* CastCxvToCxtAlt(NativeBlock0852* vector)
	{
		return (ListItemValuesPtrAllocator*)vector;
	}

	internal static unsafe void AssignCxuSlot(NarrowBlock43* _Obj, NarrowBlock43* source)
	{
		MoveCxuSlot(_Obj, source);
	}

	internal static unsafe NarrowBlock43* AllocateCxuArray(ListItemValuesPtrAllocator* _Al, ulong* _Count)
	{
		return AllocateCxuBuffer(_Al, (ulong)*(long*)_Count);
	}

	internal static unsafe void AssignCxuAt(ListItemValuesPtrAllocator* allocator, NarrowBlock43* _Ptr, NarrowBlock43* source)
	{
		MoveCxuSlot(_Ptr, source);
	}

	internal static unsafe NarrowBlock43* DerefCxuIterator(NarrowBlock43** _It)
	{
		return *_It;
	}

	internal static unsafe NarrowBlock43* AllocateCxuBuffer(ListItemValuesPtrAllocator* allocator, ulong _Count)
	{
		if (_Count > 2305843009213693951ul)
		{
			ThrowBadArrayNewLength();
		}

		ulong size = _Count * 8ul;
		void* memory;

		if (size == 0ul)
		{
			memory = null;
		}
		else if (size >= 4096ul)
		{
			memory = AllocateAligned(size);
		}
		else
		{
			memory = @new(size);
		}

		return (NarrowBlock43*)memory;
	}

	/// <summary>
	/// Moves the list item values pointer from _Right into slot and nulls _Right. Whatever slot
	/// held before is overwritten, not destroyed.
	/// </summary>
	internal static unsafe NarrowBlock43* MoveCxuSlot(NarrowBlock43* slot, NarrowBlock43* _Right)
	{
		CListItemValues* value = *(CListItemValues**)_Right;

		*(CListItemValues**)_Right = null;
		*(CListItemValues**)slot = value;

		return slot;
	}

	internal static unsafe NarrowBlock43* PassThroughCxuVal(NarrowBlock43* _Val)
	{
		return _Val;
	}

	internal static unsafe NarrowBlock43* PassThroughCxuRef(NarrowBlock43* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns the owned pointer and nulls the slot, which makes the caller the new owner.
	/// </summary>
	internal static unsafe CListItemValues* TakeListItemValues(NarrowBlock43* slot)
	{
		CListItemValues* value = *(CListItemValues**)slot;

		*(CListItemValues**)slot = null;

		return value;
	}

	internal static unsafe ListItemValuesDeleter* CastCxuToCxy(NarrowBlock43* slot)
	{
		return (ListItemValuesDeleter*)slot;
	}

	internal static unsafe ListItemValuesDeleter* PassThroughCxy(ListItemValuesDeleter* _Arg)
	{
		return _Arg;
	}

	internal static unsafe LongRecord34* InitCxxFromPtr(LongRecord34* pair, _One_then_variadic_args_t tag, ListItemValuesDeleter* _Val1, CListItemValues** value)
	{
		*(CListItemValues**)pair = *value;

		return pair;
	}

	internal static unsafe CListItemValues* ExchangeListItemValuesPtr(CListItemValues** _Val, void** _New_val)
	{
		CListItemValues* previous = *_Val;

		*_Val = (CListItemValues*)*_New_val;

		return previous;
	}

	internal static unsafe CListItemValues** PassThroughListItemValuesPtr(CListItemValues** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Moves the whole hash table from _Right into target through MoveHashTable, viewing both as
	/// HashTableCore at their start.
	/// </summary>
	internal static unsafe NativeBuffer05* MoveCydSlot(NativeBuffer05* target, NativeBuffer05* _Right)
	{
		MoveHashTable((HashTableCore*)target, (HashTableCore*)_Right);

		return target;
	}

	internal static unsafe void DestroyCyf(BucketVector* buckets)
	{
		DestroyBucketVector(buckets);
	}

	internal static unsafe void DestroyCyg(NodeList* list)
	{
		DestroyNodeList(list);
	}

	internal static unsafe NodeAllocatorSource* PassThroughCyh(NodeAllocatorSource* source)
	{
		return source;
	}

	internal static unsafe BucketAllocator* CastCyiToCyj(BucketVectorStorage* storage)
	{
		return (BucketAllocator*)storage;
	}

	/// <summary>
	/// Views the table's first field as a float. ReadFloatValue reads that same value, and
	/// CastCyeToFloatPtrAlt returns the same address.
	/// </summary>
	internal static unsafe float* CastCyeToFloatPtr(HashTableCore* table)
	{
		return (float*)table;
	}

	internal static unsafe NodeAllocator* CastCygToCyl(NodeList* list)
	{
		return (NodeAllocator*)list;
	}

	/// <summary>
	/// Copies the list's first 8 bytes into the iterator, so the iterator starts at the node
	/// pointer stored there.
	/// </summary>
	internal static unsafe ListIterator* CopyCygToCyc(NodeList* list, ListIterator* result)
	{
		*(long*)result = *(long*)list;

		return result;
	}

	/// <summary>
	/// Points the iterator at node. The container is not stored, and the const form below does the
	/// same.
	/// </summary>
	internal static unsafe ListIterator* InitCycFromNode(ListIterator* iterator, ListNode* node, ListContainer* container)
	{
		*(ListNode**)iterator = node;

		return iterator;
	}

	internal static unsafe ListConstIterator* InitCypFromNode(ListConstIterator* iterator, ListNode* _Pnode, ListContainer* _Plist)
	{
		*(ListNode**)iterator = _Pnode;

		return iterator;
	}

	/// <summary>
	/// Allocates the bucket array at 8 bytes per entry, with the same limit and size routes as
	/// AllocateCikBuffer.
	/// </summary>
	internal static unsafe ListIterator* AllocateCycBuffer(BucketAllocator* allocator, ulong _Count)
	{
		if (_Count > 2305843009213693951ul)
		{
			ThrowBadArrayNewLength();
		}

		ulong size = _Count * 8ul;
		void* memory;

		if (size == 0ul)
		{
			memory = null;
		}
		else if (size >= 4096ul)
		{
			memory = AllocateAligned(size);
		}
		else
		{
			memory = @new(size);
		}

		return (ListIterator*)memory;
	}

	internal static unsafe NodeAllocator* CastCyqToCyl(NodeListStorage* storage)
	{
		return (NodeAllocator*)storage;
	}

	internal static unsafe ListNode* AllocateCynBuffer(NodeAllocator* allocator, ulong _Count)
	{
		if (_Count > 461168601842738790ul)
		{
			ThrowBadArrayNewLength();
		}

		ulong size = _Count * 40ul;
		void* memory;

		if (size == 0ul)
		{
			memory = null;
		}
		else if (size >= 4096ul)
		{
			memory = AllocateAligned(size);
		}
		else
		{
			memory = @new(size);
		}

		return (ListNode*)memory;
	}

	/// <summary>
	/// Reads the image values pointer stored in the holder's first 8 bytes.
	/// </summary>
	internal static unsafe CModelLineImageValues* ReadModelLineImageValues(WideBlock12* holder)
	{
		return *(CModelLineImageValues**)holder;
	}

	internal static unsafe int* PassThroughIntPtr(int* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeBuffer05* PassThroughCydArg(NativeBuffer05* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void NoOpCycRange(ListIterator* _First, ListIterator* _Last)
	{

	}

	internal static unsafe BucketAllocator* PassThroughCyj(BucketAllocator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Frees one 40-byte node without running anything on the value inside it, so destroying the
	/// value is left to the caller.
	/// </summary>
	internal static unsafe void FreeCynNode(NodeAllocator* _Al, ListNode* _Ptr)
	{
		delete(_Ptr, 40ul);
	}

	/// <summary>
	/// Swaps the two pointers through a temporary; SwapCynPtr does the same for node pointers.
	/// </summary>
	internal static unsafe void SwapCycPtr(ListIterator** _Left, ListIterator** _Right)
	{
		ListIterator* temp = *_Left;

		*_Left = *_Right;
		*_Right = temp;
	}

	internal static unsafe ListIterator* DerefCycIterator(ListIterator** _It)
	{
		return *_It;
	}

	internal static unsafe void SwapCynPtr(ListNode** _Left, ListNode** _Right)
	{
		ListNode* temp = *_Left;

		*_Left = *_Right;
		*_Right = temp;
	}

	internal static unsafe void AssignCynPtr(ListNode** _Obj, ListNode** source)
	{
		*_Obj = *source;
	}

	internal static unsafe void NoOpCys(NativeBlock16Bytes07* block)
	{

	}

	internal static unsafe CModelLineImageValues* ReadModelLineImageValuesAlt(ModelLineImageHolder* holder)
	{
		return *(CModelLineImageValues**)holder;
	}

	internal static unsafe float ReadFloatValue(HashTableCore* table)
	{
		return *(float*)table;
	}

	internal static unsafe ulong MaxSizeCyg(NodeList* list)
	{
		return 461168601842738790ul;
	}

	/// <summary>
	/// Clears the hash table the guard points to when the guard is released. A guard whose stored
	/// pointer is zero does nothing, so a guard reset to zero leaves the table as it is.
	/// </summary>
	internal static unsafe void ReleaseClearGuard3(HashTableCore._Clear_guard* guard)
	{
		ulong target = (ulong)*(long*)guard;

		if (target != 0ul)
		{
			ClearHashTable((HashTableCore*)target);
		}
	}

	/// <summary>
	/// Arms the guard by storing the table pointer in it, which ReleaseClearGuard3 later acts on.
	/// </summary>
	internal static unsafe HashTableCore._Clear_guard* InitClearGuard(HashTableCore._Clear_guard* guard, HashTableCore* _Target_)
	{
		*(HashTableCore**)guard = _Target_;

		return guard;
	}

	/// <summary>
	/// The node's value begins 16 bytes past the node address the iterator holds, which leaves at
	/// most 24 bytes of a 40-byte node for the value. NodeValueAddressAlt computes the same address
	/// for a const iterator.
	/// </summary>
	internal static unsafe NodeValue* NodeValueAddress(ListIterator* iterator)
	{
		return (NodeValue*)(*(long*)iterator + 16L);
	}

	/// <summary>
	/// Two iterators are equal only when they hold the same node address. This method returns the
	/// negation of that test, and IsEqualCyp returns the test itself.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsNotEqualCyp(ListConstIterator* iterator, ListConstIterator* _Right)
	{
		return (byte)(*(long*)iterator == *(long*)_Right ? 1 : 0) == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsEqualCyp(ListConstIterator* iterator, ListConstIterator* _Right)
	{
		return (byte)(*(long*)iterator == *(long*)_Right ? 1 : 0) != 0;
	}

	internal static unsafe NodeValue* NodeValueAddressAlt(ListConstIterator* iterator)
	{
		return (NodeValue*)(*(long*)iterator + 16L);
	}

	/// <summary>
	/// Uses the same 8-byte limit as AllocateCycBuffer, which sizes the bucket array.
	/// </summary>
	internal static unsafe ulong MaxSizeCyf(BucketVector* buckets)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe float* CastCyeToFloatPtrAlt(HashTableCore* table)
	{
		return (float*)table;
	}

	internal static unsafe NodeAllocator* CastCygToClAlt(NodeList* list)
	{
		return (NodeAllocator*)list;
	}

	/// <summary>
	/// Node count limit, equal to the check in AllocateCynBuffer.
	/// </summary>
	internal static unsafe ulong MaxSizeCyl(NodeAllocator* allocator)
	{
		return 461168601842738790ul;
	}

	internal static unsafe BucketAllocator* CastCyiToCyjAlt(BucketVectorStorage* storage)
	{
		return (BucketAllocator*)storage;
	}

	internal static unsafe ulong MaxSizeCyj(BucketAllocator* allocator)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe NodeAllocator* CastCyqToClAlt(NodeListStorage* storage)
	{
		return (NodeAllocator*)storage;
	}

	internal static unsafe void NoOpCyo(ListContainer* container)
	{

	}

	internal static unsafe NodeAllocator* PassThroughCylWithCyh(NodeAllocator* allocator, NodeAllocatorSource* source)
	{
		return allocator;
	}

	internal static unsafe CModelLineImageValues* PassThroughModelLineImageValues(CModelLineImageValues* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Views the first bytes of the node value as an int, at the same address.
	/// </summary>
	internal static unsafe int* CastCyyToIntPtr(NodeValue* _Val)
	{
		return (int*)_Val;
	}

	internal static unsafe AjcHandle* PassThroughAjc(AjcHandle* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NodeAllocator* PassThroughCyl(NodeAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BucketAllocator* PassThroughCyjArg(BucketAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NodeAllocatorSource* PassThroughCyhArg(NodeAllocatorSource* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void NoOpCynPtr(ListNode** _Obj)
	{

	}

	internal static unsafe ListIterator** PassThroughCycPtr(ListIterator** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void NoOpCycPtrRange(ListIterator** _First, ListIterator** _Last)
	{

	}

	internal static unsafe ListNode** PassThroughCynPtrArg(ListNode** _Arg)
	{
		return _Arg;
	}

	internal static unsafe ListNode** PassThroughCynPtrVal(ListNode** _Val)
	{
		return _Val;
	}

	internal static unsafe ListNode** PassThroughCynPtrRef(ListNode** _Arg)
	{
		return _Arg;
	}

	internal static unsafe NodeValue* PassThroughCyy(NodeValue* _Val)
	{
		return _Val;
	}

	internal static unsafe ListNode* ExchangeCynPtr(ListNode** _Val, void** _New_val)
	{
		ListNode* previous = *_Val;

		*_Val = (ListNode*)*_New_val;

		return previous;
	}

	/// <summary>
	/// Destroys the image values object in place without freeing its memory.
	/// DeleteModelLineImageValues adds a 64-byte free when bit 0 of flags is set.
	/// </summary>
	internal static unsafe void DestroyModelLineImageValues(CModelLineImageValues* _Obj)
	{
		DestroyModelLineImageValuesObject(_Obj);
	}

	internal static unsafe void AssignCynPtrAlt(ListNode** _Obj, ListNode** source)
	{
		*_Obj = *source;
	}

	[SpecialName]
	internal static unsafe NodeAllocator* AssignCyl(NodeAllocator* allocator, NodeAllocator* other)
	{
		return allocator;
	}

	[SpecialName]
	internal static unsafe BucketAllocator* AssignCyj(BucketAllocator* allocator, BucketAllocator* other)
	{
		return allocator;
	}

	/// <summary>
	/// Always destroys the object, but frees its 64 bytes only when bit 0 of flags is set.
	/// </summary>
	internal static unsafe void* DeleteModelLineImageValues(CModelLineImageValues* values, uint flags)
	{
		DestroyModelLineImageValuesObject(values);

		if ((flags & 1u) != 0u)
		{
			delete(values, 64ul);
		}

		return values;
	}

	internal static unsafe BucketAllocator* PassThroughCyjWithCyh(BucketAllocator* allocator, NodeAllocatorSource* source)
	{
		return allocator;
	}

	internal static unsafe ListNode** PassThroughCynPtrArgAlt(ListNode** _Arg)
	{
		return _Arg;
	}

	internal static unsafe NodeAllocator* PassThroughClArg(NodeAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ListIterator* PassThroughCycArg(ListIterator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ListNode** PassThroughCynPtrRefAlt(ListNode** _Arg)
	{
		return _Arg;
	}

	internal static unsafe ListIterator* PassThroughCycVal(ListIterator* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Ignores size and tag and returns _Where, so construction happens in memory the caller
	/// already holds.
	/// </summary>
	internal static unsafe void* PlacementNew(ulong size, void* _Where, __clr_placement_new_t tag)
	{
		return _Where;
	}

	internal static unsafe CModelService* ReturnModelService(CModelService* service, CModelService* other)
	{
		return service;
	}

	internal static unsafe CModelService* ReturnModelServiceAlt(CModelService* service, CModelService* other)
	{
		return service;
	}

	/// <summary>
	/// Reads column ordinal 0 as an int. A NULL in that column, or a column that is not an int,
	/// makes GetInt32 throw.
	/// </summary>
	internal static int ReadInt32Column(SqlDataReader reader) => reader.GetInt32(0);

	/// <summary>
	/// Stores the data source pointer in the capture's first 8 bytes and returns the capture.
	/// </summary>
	internal static unsafe DataSourceInfoCapture* InitCzgFromDataSource(DataSourceInfoCapture* capture, CDataSourceInfo* dataSource)
	{
		*(CDataSourceInfo**)capture = dataSource;

		return capture;
	}

	/// <summary>
	/// Each of these three methods tears down one native container: ints here, then model variable
	/// values, then model line values.
	/// </summary>
	internal static unsafe void DestroyDajBlock(NativeRecord15* vector)
	{
		DestroyIntVector(vector);
	}

	internal static unsafe void DestroyDaiBlock(NativeRecord072* vector)
	{
		DestroyModelVariableValuesVector(vector);
	}

	internal static unsafe void DestroyDahBlock(NativeRecord066* vector)
	{
		DestroyModelLineValuesVector(vector);
	}

	internal static unsafe NativeHandle132* CastDajToAiw(NativeRecord15* vector)
	{
		return (NativeHandle132*)vector;
	}

	/// <summary>
	/// Retypes the container as its allocator; the casts that follow do the same for their own
	/// storage types.
	/// </summary>
	internal static unsafe ModelVariableValuesPtrAllocator* CastDaiToDak(NativeRecord072* vector)
	{
		return (ModelVariableValuesPtrAllocator*)vector;
	}

	internal static unsafe ModelLineValuesPtrAllocator* CastDahToDam(NativeRecord066* vector)
	{
		return (ModelLineValuesPtrAllocator*)vector;
	}

	internal static unsafe NativeHandle132* CastDaoToAiw(IntVectorStorage* storage)
	{
		return (NativeHandle132*)storage;
	}

	internal static unsafe ModelVariableValuesPtrAllocator* CastDapToDak(NativeBlock0972* storage)
	{
		return (ModelVariableValuesPtrAllocator*)storage;
	}

	internal static unsafe ModelLineValuesPtrAllocator* CastDaqToDam(NativeBlock0912* storage)
	{
		return (ModelLineValuesPtrAllocator*)storage;
	}

	/// <summary>
	/// Starts the iterator at the pointer held in the container's first 8 bytes; CopyBooToCzd
	/// copies the same value.
	/// </summary>
	internal static unsafe SizedBlock8_33* InitCzdFromBoo(SizedBlock8_33* iterator, NativeRecord069* _Cont)
	{
		*(long*)iterator = *(long*)_Cont;

		return iterator;
	}

	/// <summary>
	/// Returns the element pointer the iterator holds; ReadBonPtr does the same.
	/// </summary>
	internal static unsafe NarrowBlock54* DerefCzdIterator(SizedBlock8_33* _It)
	{
		return *(NarrowBlock54**)_It;
	}

	internal static unsafe ModelNameComparer* PassThroughCzc(ModelNameComparer* comparer, ModelNameComparer* _Func)
	{
		return comparer;
	}

	/// <summary>
	/// Empties the slot by zeroing its pointer without releasing anything it held; ClearBon does
	/// the same.
	/// </summary>
	internal static unsafe NarrowBlock53* ClearBpf(NarrowBlock53* slot)
	{
		*(long*)slot = 0L;

		return slot;
	}

	/// <summary>
	/// Forwards the container and the start pointer unchanged to AllocateIntRangeCore.
	/// </summary>
	internal static unsafe int* AllocateIntRange(NativeRecord15* vector, int* first)
	{
		return AllocateIntRangeCore(vector, first);
	}

	internal static unsafe void NoOpIntRangeAiw(int* _First, int* _Last, NativeHandle132* _Al)
	{

	}

	[SpecialName]
	internal static unsafe ModelNameComparer* AssignCzc(ModelNameComparer* comparer, ModelNameComparer* other)
	{
		return comparer;
	}

	internal static unsafe NarrowBlock54* ReadBonPtr(SizedBlock8_33* iterator)
	{
		return *(NarrowBlock54**)iterator;
	}

	internal static unsafe SizedBlock8_33* CopyBooToCzd(NativeRecord069* container, SizedBlock8_33* result)
	{
		*(long*)result = *(long*)container;

		return result;
	}

	internal static unsafe SizedBlock8_33* InitCzdFromBon(SizedBlock8_33* iterator, NarrowBlock54* element, _Container_base0* container)
	{
		*(NarrowBlock54**)iterator = element;

		return iterator;
	}

	internal static unsafe SizedBlock8_08* InitDarFromBon(SizedBlock8_08* iterator, NarrowBlock54* _Parg, _Container_base0* _Pvector)
	{
		*(NarrowBlock54**)iterator = _Parg;

		return iterator;
	}

	internal static unsafe NarrowBlock54* ClearBon(NarrowBlock54* slot)
	{
		*(long*)slot = 0L;

		return slot;
	}

	internal static unsafe void NoOpCzdRange(SizedBlock8_33* _First, SizedBlock8_33* _Last)
	{

	}

	/// <summary>
	/// Forwards to AllocateModelLineValuesPtr; the next allocation helper does the same for model
	/// variable values.
	/// </summary>
	internal static unsafe NarrowBlock51* AllocateDanFromDah(NativeRecord066* vector, NarrowBlock51* slot)
	{
		return AllocateModelLineValuesPtr(vector, slot);
	}

	/// <summary>
	/// Zeroes the pair's pointer field. The tag only selects this overload.
	/// </summary>
	internal static unsafe LongRecord44* InitBvf(LongRecord44* pair, _Zero_then_variadic_args_t tag)
	{
		*(long*)pair = 0L;

		return pair;
	}

	internal static unsafe NarrowBlock57* AllocateDalFromDai(NativeRecord072* vector, NarrowBlock57* slot)
	{
		return AllocateModelVariableValuesPtr(vector, slot);
	}

	internal static unsafe int* PassThroughIntArg(int* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock57* PassThroughDal(NarrowBlock57* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void DestroyDakDal(ModelVariableValuesPtrAllocator* allocator, NarrowBlock57* _Ptr)
	{
		DestroyDalBuffer(_Ptr);
	}

	internal static unsafe NarrowBlock51* PassThroughDan(NarrowBlock51* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void DestroyDamDan(ModelLineValuesPtrAllocator* allocator, NarrowBlock51* _Ptr)
	{
		DestroyDanBuffer(_Ptr);
	}

	internal static unsafe NativeHandle132* PassThroughAiw(NativeHandle132* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Puts the int pointer from _New_val into *_Val and returns the pointer it replaced. Nothing
	/// is freed.
	/// </summary>
	internal static unsafe int* ExchangeIntPtr(int** _Val, void** _New_val)
	{
		int* previous = *_Val;

		*_Val = (int*)*_New_val;

		return previous;
	}

	internal static unsafe NativeBlock115* PassThroughByr(NativeBlock115* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Releases the model variable values the slot holds, then frees the 8-byte slot only if bit 0
	/// of flags is set. DeleteDanBlock follows the same order for model line values.
	/// </summary>
	internal static unsafe void* DeleteDalBlock(NarrowBlock57* slot, uint flags)
	{
		DestroyDalBuffer(slot);

		if ((flags & 1u) != 0u)
		{
			delete(slot, 8ul);
		}

		return slot;
	}

	internal static unsafe void* DeleteDanBlock(NarrowBlock51* slot, uint flags)
	{
		DestroyDanBuffer(slot);

		if ((flags & 1u) != 0u)
		{
			delete(slot, 8ul);
		}

		return slot;
	}

	[SpecialName]
	internal static unsafe NativeHandle132* AssignAiw(NativeHandle132* allocator, NativeHandle132* other)
	{
		return allocator;
	}

	/// <summary>
	/// Destroys and frees a model line values object at 272 bytes when the slot address is
	/// non-zero. The slot keeps its old address afterwards.
	/// </summary>
	internal static unsafe void DestroyDanBuffer(NarrowBlock51* slot)
	{
		CModelLineValues* values;
		ulong address = (ulong)*(long*)slot;

		if (address != 0ul)
		{
			values = (CModelLineValues*)address;

			DestroyModelLineValuesObject(values);
			delete(values, 272ul);
		}
	}

	/// <summary>
	/// Follows the same pattern for model variable values, freeing them at 72 bytes.
	/// </summary>
	internal static unsafe void DestroyDalBuffer(NarrowBlock57* slot)
	{
		CModelVariableValues* values;
		ulong address = (ulong)*(long*)slot;

		if (address != 0ul)
		{
			values = (CModelVariableValues*)address;

			DestroyModelVariableValuesObject(values);
			delete(values, 72ul);
		}
	}

	internal static unsafe ModelVariableValuesPtrAllocator* PassThroughDak(ModelVariableValuesPtrAllocator* allocator)
	{
		return allocator;
	}

	internal static unsafe ModelLineValuesPtrAllocator* PassThroughDam(ModelLineValuesPtrAllocator* allocator)
	{
		return allocator;
	}

	internal static unsafe ModelLineValuesDeleter* CastDaxToDay(LongRecord42* pair)
	{
		return (ModelLineValuesDeleter*)pair;
	}

	/// <summary>
	/// Null pointers are skipped and the deleter is not read; FreeModelVariableValuesSlot does the
	/// same with 72 bytes.
	/// </summary>
	internal static unsafe void FreeModelLineValuesSlot(ModelLineValuesDeleter* deleter, CModelLineValues* _Ptr)
	{
		if (_Ptr != null)
		{
			DestroyModelLineValuesObject(_Ptr);
			delete(_Ptr, 272ul);
		}
	}

	internal static unsafe ModelVariableValuesDeleter* CastDazToDba(LongRecord48* pair)
	{
		return (ModelVariableValuesDeleter*)pair;
	}

	internal static unsafe void FreeModelVariableValuesSlot(ModelVariableValuesDeleter* deleter, CModelVariableValues* _Ptr)
	{
		if (_Ptr != null)
		{
			DestroyModelVariableValuesObject(_Ptr);
			delete(_Ptr, 72ul);
		}
	}

	/// <summary>
	/// Always destroys the object, but frees its 272 bytes only when bit 0 of flags is set.
	/// </summary>
	internal static unsafe void* DeleteModelLineValues(CModelLineValues* values, uint flags)
	{
		DestroyModelLineValuesObject(values);

		if ((flags & 1u) != 0u)
		{
			delete(values, 272ul);
		}

		return values;
	}

	/// <summary>
	/// Always destroys the object, but frees its 72 bytes only when bit 0 of flags is set.
	/// </summary>
	internal static unsafe void* DeleteModelVariableValues(CModelVariableValues* values, uint flags)
	{
		DestroyModelVariableValuesObject(values);

		if ((flags & 1u) != 0u)
		{
			delete(values, 72ul);
		}

		return values;
	}

	internal static unsafe LongRecord45* ClearBvx(LongRecord45* pair, _Zero_then_variadic_args_t tag)
	{
		*(long*)pair = 0L;

		return pair;
	}

	/// <summary>
	/// Orders two model slots by name. Each slot holds an object pointer, and the name's string
	/// buffer sits 32 bytes into that object. The result is true only when CompareStrings reports a
	/// negative value, so two equal names compare false in both directions. Both slots must hold
	/// valid pointers, because neither is checked before it is read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLessBon(ModelNameComparer* comparer, NarrowBlock54* value1, NarrowBlock54* value2)
	{
		char* secondName = GetStringBuffer((AtlStringBuffer*)(*(long*)value2 + 32L));

		return (byte)(CompareStrings(GetStringBuffer((AtlStringBuffer*)(*(long*)value1 + 32L)), secondName) < 0 ? 1 : 0) != 0;
	}

	internal static unsafe NarrowBlock51* PassThroughDanArg(NarrowBlock51* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock57* PassThroughDalArg(NarrowBlock57* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeHandle132* PassThroughAiwArg(NativeHandle132* _Arg)
	{
		return _Arg;
	}

	internal static unsafe int** PassThroughIntPtrArg(int** _Arg)
	{
		return _Arg;
	}

	internal static unsafe ModelVariableValuesPtrAllocator* PassThroughDakArg(ModelVariableValuesPtrAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock57* ExchangeDalPtr(NarrowBlock57** _Val, void** _New_val)
	{
		NarrowBlock57* previous = *_Val;

		*_Val = (NarrowBlock57*)*_New_val;

		return previous;
	}

	internal static unsafe ModelLineValuesPtrAllocator* PassThroughDamArg(ModelLineValuesPtrAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock51* ExchangeDanPtr(NarrowBlock51** _Val, void** _New_val)
	{
		NarrowBlock51* previous = *_Val;

		*_Val = (NarrowBlock51*)*_New_val;

		return previous;
	}

	[SpecialName]
	internal static unsafe ModelVariableValuesPtrAllocator* AssignDak(ModelVariableValuesPtrAllocator* allocator, ModelVariableValuesPtrAllocator* other)
	{
		return allocator;
	}

	[SpecialName]
	internal static unsafe ModelLineValuesPtrAllocator* AssignDam(ModelLineValuesPtrAllocator* allocator, ModelLineValuesPtrAllocator* other)
	{
		return allocator;
	}

	internal static unsafe void NoOpIntRange(NativeRecord15* vector, int* first, int* last)
	{

	}

	/// <summary>
	/// Limits int counts so the byte size fits: 4611686018427387903 × 4 = 18446744073709551612.
	/// AllocateIntBuffer and MaxSizeAiw use the same value.
	/// </summary>
	internal static unsafe ulong MaxSizeDaj(NativeRecord15* vector)
	{
		return 4611686018427387903ul;
	}

	internal static unsafe CModelValues* ReadModelValues(NarrowBlock54* slot)
	{
		return *(CModelValues**)slot;
	}

	internal static unsafe NativeHandle132* CastDajToAiwAlt(NativeRecord15* vector)
	{
		return (NativeHandle132*)vector;
	}

	internal static unsafe ulong MaxSizeAiw(NativeHandle132* allocator)
	{
		return 4611686018427387903ul;
	}

	internal static unsafe NativeHandle132* CastDaoToAiwAlt(IntVectorStorage* storage)
	{
		return (NativeHandle132*)storage;
	}

	/// <summary>
	/// Takes the pointer out of _Right, nulls _Right, then passes the pointer to ResetModelValues
	/// together with slot.
	/// </summary>
	internal static unsafe NarrowBlock54* MoveBonSlot(NarrowBlock54* slot, NarrowBlock54* _Right)
	{
		CModelValues* value = *(CModelValues**)_Right;

		*(CModelValues**)_Right = null;

		ResetModelValues(slot, value);

		return slot;
	}

	/// <summary>
	/// Swaps the two slots' pointers through SwapBonPtr, so ownership moves along with the
	/// pointers.
	/// </summary>
	internal static unsafe void SwapBon(NarrowBlock54* _Left, NarrowBlock54* _Right)
	{
		SwapBonPtr(_Left, _Right);
	}

	internal static unsafe void AssignInt(int* _Obj, int* source)
	{
		*_Obj = *source;
	}

	/// <summary>
	/// Reads the count through the pointer and forwards it to AllocateIntBuffer, which applies the
	/// limit.
	/// </summary>
	internal static unsafe int* AllocateIntArray(NativeHandle132* _Al, ulong* _Count)
	{
		return AllocateIntBuffer(_Al, (ulong)*(long*)_Count);
	}

	internal static unsafe int* PassThroughIntPtrVal(int* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Copies the int value; the allocator is not used.
	/// </summary>
	internal static unsafe void AssignIntAt(NativeHandle132* allocator, int* _Ptr, int* source)
	{
		*_Ptr = *source;
	}

	internal static unsafe int* DerefIntIterator(int** _It)
	{
		return *_It;
	}

	internal static unsafe ModelVariableValuesPtrAllocator* PassThroughDakRef(ModelVariableValuesPtrAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock57** PassThroughDalPtrArg(NarrowBlock57** _Arg)
	{
		return _Arg;
	}

	internal static unsafe ModelLineValuesPtrAllocator* PassThroughDamRef(ModelLineValuesPtrAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock51** PassThroughDanPtrArg(NarrowBlock51** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void NoOpDbd(NativeBlock24Bytes014* block)
	{

	}

	/// <summary>
	/// Does nothing for either range, so neither container gets per-element work from this call.
	/// </summary>
	internal static unsafe void NoOpDal(NativeRecord072* vector, NarrowBlock57* first, NarrowBlock57* last)
	{

	}

	internal static unsafe ulong MaxSizeDai(NativeRecord072* vector)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe void NoOpDan(NativeRecord066* vector, NarrowBlock51* first, NarrowBlock51* last)
	{

	}

	internal static unsafe ulong MaxSizeDah(NativeRecord066* vector)
	{
		return 2305843009213693951ul;
	}

	/// <summary>
	/// Exchanges the two model values pointers without destroying anything.
	/// </summary>
	internal static unsafe void SwapBonPtr(NarrowBlock54* slot, NarrowBlock54* _Right)
	{
		CModelValues* temp = *(CModelValues**)slot;

		*(CModelValues**)slot = *(CModelValues**)_Right;
		*(CModelValues**)_Right = temp;
	}

	internal static unsafe int* AllocateIntBuffer(NativeHandle132* allocator, ulong _Count)
	{
		if (_Count > 4611686018427387903ul)
		{
			ThrowBadArrayNewLength();
		}

		ulong size = _Count * 4ul;
		void* memory;

		if (size == 0ul)
		{
			memory = null;
		}
		else if (size >= 4096ul)
		{
			memory = AllocateAligned(size);
		}
		else
		{
			memory = @new(size);
		}

		return (int*)memory;
	}

	/// <summary>
	/// Retypes the model variable values container as its allocator, the same as CastDaiToDak.
	/// </summary>
	internal static unsafe ModelVariableValuesPtrAllocator* CastDaiToDakAlt(NativeRecord072* vector)
	{
		return (ModelVariableValuesPtrAllocator*)vector;
	}
}
