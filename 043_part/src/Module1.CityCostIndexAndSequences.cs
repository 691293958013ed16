/*
 * Manages 8-byte pointer slots, each holding the address of one native value object such as a city
 * cost index detail, a spreadsheet sequence, an add-on bond, an XML storage record or a settings
 * record. Every operation reads or writes that single long through unsafe casts. Ownership moves
 * by reading the source slot, zeroing it and writing the target. Replace and release helpers pass
 * the old object to a per-type routine (bmlp, bmls, bmln or bmlu) before deleting it with its byte
 * size. Four allocators size slot arrays as count × 8 bytes, and many helpers return their
 * argument or do nothing, so every slot type can go through the same call pattern.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Frees the detail object whose address is in self's first 8 bytes. A null slot is skipped;
	/// otherwise bmlp runs on the object and then delete releases its 104 bytes. The slot is not
	/// zeroed, so it still holds the old address afterward and must not be used again.
	/// </summary>
	internal static unsafe void ReleaseCityCostIndexDetails(NativeInterop.NarrowBlock17* self)
	{
		CCityCostIndexDetailValues* ptr = (CCityCostIndexDetailValues*)*(long*)self;
		if (ptr != null)
		{
			bmlp((void*)ptr);
			delete(ptr, 104uL);
		}
	}

	/// <summary>
	/// Same release sequence for a spreadsheet sequence slot: null is skipped, otherwise bmls runs
	/// and then delete frees 48 bytes. The slot keeps the old address, so callers must not read it
	/// again.
	/// </summary>
	internal static unsafe void ReleaseSpreadsheetSequences(NativeInterop.NarrowBlock73* self)
	{
		CSpreadsheetSequenceValues* ptr = (CSpreadsheetSequenceValues*)*(long*)self;
		if (ptr != null)
		{
			bmls((void*)ptr);
			delete(ptr, 48uL);
		}
	}

	/// <summary>
	/// Copying this iterator means copying the 8-byte pointer at the head of self into target; no
	/// other bytes of either record are touched. Returns target so calls can be chained.
	/// </summary>
	internal static unsafe NativeInterop.SizedBlock8_50* CopyCityCostIndexDetailIterator(NativeInterop.NativeRecord101* self, NativeInterop.SizedBlock8_50* target)
	{
		*(long*)target = *(long*)self;
		return target;
	}

	/// <summary>
	/// Same 8-byte pointer copy as CopyCityCostIndexDetailIterator, for the spreadsheet sequence
	/// iterator record.
	/// </summary>
	internal static unsafe NativeInterop.SizedBlock8_38* CopySpreadsheetSequenceIterator(NativeInterop.NativeRecord084* self, NativeInterop.SizedBlock8_38* target)
	{
		*(long*)target = *(long*)self;
		return target;
	}

	/// <summary>
	/// Returns self unchanged, with no field read or written, so getting the allocator from itself
	/// yields the same address.
	/// </summary>
	internal static unsafe NativeInterop.CityCostIndexDetailAllocator* AllocatorSelf(NativeInterop.CityCostIndexDetailAllocator* self)
	{
		return self;
	}

	/// <summary>
	/// Copies the 8-byte pointer from self into target and returns target; the iterator is nothing
	/// more than that pointer.
	/// </summary>
	internal static unsafe NativeInterop.SizedBlock8_30* CopyCityCostIndexIterator(NativeInterop.NativeRecord042* self, NativeInterop.SizedBlock8_30* target)
	{
		*(long*)target = *(long*)self;
		return target;
	}

	internal static unsafe NativeInterop.SizedBlock8_26* CopyAddonBasisIterator(NativeInterop.NativeRecord030* self, NativeInterop.SizedBlock8_26* target)
	{
		*(long*)target = *(long*)self;
		return target;
	}

	internal static unsafe NativeInterop.AddonBondAllocator* AllocatorSelfAddon(NativeInterop.AddonBondAllocator* self)
	{
		return self;
	}

	/// <summary>
	/// Moves ownership out of the slot: the stored address is read as a CUserFieldNamesValues
	/// pointer, the slot is set to zero, and the pointer is returned. The caller now owns the
	/// object, HasGeneralSettingsPointer on the same slot reports false, and an empty slot simply
	/// yields null.
	/// </summary>
	internal static unsafe CUserFieldNamesValues* TakeGeneralSettingsPointer(NativeInterop.NativeHandle17* self)
	{
		CUserFieldNamesValues* ptr = (CUserFieldNamesValues*)*(long*)self;
		*(long*)self = 0L;
		return ptr;
	}

	/// <summary>
	/// True when the slot's 8 bytes are non-zero. The int result only feeds the bool, and the
	/// return is tagged for one-byte (U1) marshalling.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasGeneralSettingsPointer(NativeInterop.NativeHandle17* self)
	{
		int result;
		if (*(long*)self != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// Reinterprets the slot's address as an iterator without copying, so the iterator and the slot
	/// share the same 8 bytes and a write through either is seen by the other.
	/// </summary>
	internal static unsafe NativeInterop.GeneralSettingsIterator* GeneralSettingsAsIterator(NativeInterop.NativeHandle17* self)
	{
		return (NativeInterop.GeneralSettingsIterator*)self;
	}

	/// <summary>
	/// Take-and-zero on a NarrowBlock34 slot whose address is read as CGeneralSettingsValues. The
	/// caller receives ownership, and the slot reads as empty afterward.
	/// </summary>
	internal static unsafe CGeneralSettingsValues* TakeCrewCalcPointer(NativeInterop.NarrowBlock34* self)
	{
		CGeneralSettingsValues* ptr = (CGeneralSettingsValues*)*(long*)self;
		*(long*)self = 0L;
		return ptr;
	}

	/// <summary>
	/// Non-null test for the NarrowBlock34 slot. It reports true until TakeCrewCalcPointer or
	/// ResetCrewCalcPointer zeroes the slot.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasCrewCalcPointer(NativeInterop.NarrowBlock34* self)
	{
		int result;
		if (*(long*)self != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	internal static unsafe NativeInterop.CrewCalcIterator* CrewCalcAsIterator(NativeInterop.NarrowBlock34* self)
	{
		return (NativeInterop.CrewCalcIterator*)self;
	}

	/// <summary>
	/// Take-and-zero on a NarrowBlock22 slot whose address is read as CCrewCalcValues. A null slot
	/// returns null and stays null.
	/// </summary>
	internal static unsafe CCrewCalcValues* TakeBuildInfoPointer(NativeInterop.NarrowBlock22* self)
	{
		CCrewCalcValues* ptr = (CCrewCalcValues*)*(long*)self;
		*(long*)self = 0L;
		return ptr;
	}

	/// <summary>
	/// Non-null test for the NarrowBlock22 slot that TakeBuildInfoPointer empties.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasBuildInfoPointer(NativeInterop.NarrowBlock22* self)
	{
		int result;
		if (*(long*)self != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	internal static unsafe NativeInterop.BuildInfoIterator* BuildInfoAsIterator(NativeInterop.NarrowBlock22* self)
	{
		return (NativeInterop.BuildInfoIterator*)self;
	}

	/// <summary>
	/// Take-and-zero on a NarrowBlock16 slot whose address is read as CBuildInfoValues. After the
	/// call the slot is empty and the caller owns the object.
	/// </summary>
	internal static unsafe CBuildInfoValues* TakeUserFieldNamesPointer(NativeInterop.NarrowBlock16* self)
	{
		CBuildInfoValues* ptr = (CBuildInfoValues*)*(long*)self;
		*(long*)self = 0L;
		return ptr;
	}

	/// <summary>
	/// Non-null test for the NarrowBlock16 slot that TakeUserFieldNamesPointer empties.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasUserFieldNamesPointer(NativeInterop.NarrowBlock16* self)
	{
		int result;
		if (*(long*)self != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// Views the NarrowBlock16 slot as a BuildInfoWrapper at the same address, with no copy.
	/// </summary>
	internal static unsafe NativeInterop.BuildInfoWrapper* UserFieldNamesAsIterator(NativeInterop.NarrowBlock16* self)
	{
		return (NativeInterop.BuildInfoWrapper*)self;
	}

	/// <summary>
	/// Builds an iterator by writing the element address itself into the iterator's 8 bytes. The
	/// container argument is not read, so the iterator carries no link back to its container and
	/// nothing checks that the element belongs to it.
	/// </summary>
	internal static unsafe NativeInterop.SizedBlock8_50* InitCityDetailIteratorFromPointer(NativeInterop.SizedBlock8_50* self, NativeInterop.NativeHandle21* pointer, NativeInterop._Container_base0* container)
	{
		*(long*)self = (long)pointer;
		return self;
	}

	/// <summary>
	/// Same construction as InitCityDetailIteratorFromPointer: the element address becomes the
	/// iterator value, and the container is ignored.
	/// </summary>
	internal static unsafe NativeInterop.SizedBlock8_38* InitSpreadsheetIteratorFromPointer(NativeInterop.SizedBlock8_38* self, NativeInterop.NarrowBlock73* pointer, NativeInterop._Container_base0* container)
	{
		*(long*)self = (long)pointer;
		return self;
	}

	/// <summary>
	/// The element address is stored as the iterator value; the container argument is unused.
	/// </summary>
	internal static unsafe NativeInterop.SizedBlock8_30* InitCityCostIteratorFromPointer(NativeInterop.SizedBlock8_30* self, NativeInterop.NarrowBlock18* pointer, NativeInterop._Container_base0* container)
	{
		*(long*)self = (long)pointer;
		return self;
	}

	/// <summary>
	/// The element address is stored as the iterator value; the container argument is unused.
	/// </summary>
	internal static unsafe NativeInterop.SizedBlock8_26* InitAddonBasisIteratorFromPointer(NativeInterop.SizedBlock8_26* self, NativeInterop.NarrowBlock04* pointer, NativeInterop._Container_base0* container)
	{
		*(long*)self = (long)pointer;
		return self;
	}

	/// <summary>
	/// Stores _Parg in the node's first 8 bytes and returns self; _Pvector is not read.
	/// </summary>
	internal static unsafe NativeInterop.SizedBlock8_25* InitXmlMapNodeFromPointer(NativeInterop.SizedBlock8_25* self, NativeInterop.NativeHandle21* _Parg, NativeInterop._Container_base0* _Pvector)
	{
		*(long*)self = (long)_Parg;
		return self;
	}

	internal static unsafe NativeInterop.SizedBlock8_13* InitSpreadsheetMapNodeFromPointer(NativeInterop.SizedBlock8_13* self, NativeInterop.NarrowBlock73* _Parg, NativeInterop._Container_base0* _Pvector)
	{
		*(long*)self = (long)_Parg;
		return self;
	}

	internal static unsafe NativeInterop.SizedBlock8_05* InitAddonBasisMapNodeFromPointer(NativeInterop.SizedBlock8_05* self, NativeInterop.NarrowBlock18* _Parg, NativeInterop._Container_base0* _Pvector)
	{
		*(long*)self = (long)_Parg;
		return self;
	}

	internal static unsafe NativeInterop.SizedBlock8_01* InitCityCostMapNodeFromPointer(NativeInterop.SizedBlock8_01* self, NativeInterop.NarrowBlock04* _Parg, NativeInterop._Container_base0* _Pvector)
	{
		*(long*)self = (long)_Parg;
		return self;
	}

	/// <summary>
	/// The holder and the pair share the same first 8 bytes, so this cast lets
	/// DestroyAddonBondHolder act on the pair's storage without copying.
	/// </summary>
	internal static unsafe NativeInterop.AddonBondPointerHolder* AddonBondPairAsHolder(NativeInterop.SmallNativeBlock2* self)
	{
		return (NativeInterop.AddonBondPointerHolder*)self;
	}

	/// <summary>
	/// Destroys the object given in _Ptr, not whatever self holds. Null is skipped; otherwise bmln
	/// runs and then delete frees 56 bytes. Self is neither read nor cleared, so the caller must
	/// clear its own copy of the pointer.
	/// </summary>
	internal static unsafe void DestroyAddonBondHolder(NativeInterop.AddonBondPointerHolder* self, CAddonBondValues* _Ptr)
	{
		if (_Ptr != null)
		{
			bmln((void*)_Ptr);
			delete(_Ptr, 56uL);
		}
	}

	/// <summary>
	/// Casts the pair's storage to its pointer holder at the same address.
	/// </summary>
	internal static unsafe NativeInterop.CityCostIndexDetailPointerHolder* CityCostDetailPairAsHolder(NativeInterop.LongRecord08* self)
	{
		return (NativeInterop.CityCostIndexDetailPointerHolder*)self;
	}

	/// <summary>
	/// Destroys the detail object in _Ptr: null is skipped, otherwise bmlp runs and then delete
	/// frees 104 bytes. The holder in self is not touched.
	/// </summary>
	internal static unsafe void DestroyCityCostDetailHolder(NativeInterop.CityCostIndexDetailPointerHolder* self, CCityCostIndexDetailValues* _Ptr)
	{
		if (_Ptr != null)
		{
			bmlp((void*)_Ptr);
			delete(_Ptr, 104uL);
		}
	}

	/// <summary>
	/// Casts the pair's storage to the spreadsheet sequence holder at the same address.
	/// </summary>
	internal static unsafe NativeInterop.SpreadsheetSequencePointerHolder* SpreadsheetPairAsHolder(NativeInterop.LongRecord64* self)
	{
		return (NativeInterop.SpreadsheetSequencePointerHolder*)self;
	}

	/// <summary>
	/// Destroys the sequence in _Ptr: null is skipped, otherwise bmls runs and then delete frees 48
	/// bytes. Self is left as it was.
	/// </summary>
	internal static unsafe void DestroySpreadsheetHolder(NativeInterop.SpreadsheetSequencePointerHolder* self, CSpreadsheetSequenceValues* _Ptr)
	{
		if (_Ptr != null)
		{
			bmls((void*)_Ptr);
			delete(_Ptr, 48uL);
		}
	}

	/// <summary>
	/// Tears down the object and frees memory only on request. bmln always runs on self. Only when
	/// bit 0 of flags is set is the 56-byte block deleted. For example, flags 1 or 3 free the
	/// block, while flags 0 or 2 leave the memory for the caller. Self is returned in every case;
	/// after a free it no longer points at live memory.
	/// </summary>
	internal static unsafe void* FreeAddonBond(CAddonBondValues* self, uint flags)
	{
		bmln((void*)self);
		if ((flags & 1) != 0)
		{
			delete(self, 56uL);
		}
		return self;
	}

	/// <summary>
	/// Same pattern for city cost index detail objects: bmlp always runs, and delete of 104 bytes
	/// happens only when flags has bit 0 set. The returned self must not be dereferenced after a
	/// free.
	/// </summary>
	internal static unsafe void* FreeCityCostIndexDetail(CCityCostIndexDetailValues* self, uint flags)
	{
		bmlp((void*)self);
		if ((flags & 1) != 0)
		{
			delete(self, 104uL);
		}
		return self;
	}

	/// <summary>
	/// Same pattern for spreadsheet sequences: bmls always runs, and delete of 48 bytes happens
	/// only when bit 0 of flags is set. Self is returned either way.
	/// </summary>
	internal static unsafe void* FreeSpreadsheetSequence(CSpreadsheetSequenceValues* self, uint flags)
	{
		bmls((void*)self);
		if ((flags & 1) != 0)
		{
			delete(self, 48uL);
		}
		return self;
	}

	internal static unsafe NativeInterop.BuildInfoWrapper* IdentityUserFieldIterator(NativeInterop.BuildInfoWrapper* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Initialises the pair by copying the address in *pointerRef into its first 8 bytes. Neither
	/// tag nor _Val1 is read. *pointerRef is not cleared, so both the pair and the source refer to
	/// the same object until the caller empties one of them.
	/// </summary>
	internal static unsafe NativeInterop.LongRecord07* ConstructBuildInfoPair(NativeInterop.LongRecord07* self, NativeInterop._One_then_variadic_args_t tag, NativeInterop.BuildInfoWrapper* _Val1, CBuildInfoValues** pointerRef)
	{
		*(long*)self = *(long*)pointerRef;
		return self;
	}

	internal static unsafe NativeInterop.BuildInfoIterator* IdentityBuildInfoIterator(NativeInterop.BuildInfoIterator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies *pointerRef into the pair's 8 bytes without clearing the source; tag and _Val1 are
	/// unused.
	/// </summary>
	internal static unsafe NativeInterop.LongRecord13* ConstructCrewCalcPair(NativeInterop.LongRecord13* self, NativeInterop._One_then_variadic_args_t tag, NativeInterop.BuildInfoIterator* _Val1, CCrewCalcValues** pointerRef)
	{
		*(long*)self = *(long*)pointerRef;
		return self;
	}

	internal static unsafe NativeInterop.CrewCalcIterator* IdentityCrewCalcIterator(NativeInterop.CrewCalcIterator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies *pointerRef into the pair's 8 bytes without clearing the source; tag and _Val1 are
	/// unused.
	/// </summary>
	internal static unsafe NativeInterop.LongRecord25* ConstructGeneralSettingsPair(NativeInterop.LongRecord25* self, NativeInterop._One_then_variadic_args_t tag, NativeInterop.CrewCalcIterator* _Val1, CGeneralSettingsValues** pointerRef)
	{
		*(long*)self = *(long*)pointerRef;
		return self;
	}

	internal static unsafe NativeInterop.GeneralSettingsIterator* IdentityGeneralSettingsIterator(NativeInterop.GeneralSettingsIterator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies *pointerRef into the pair's 8 bytes without clearing the source; tag and _Val1 are
	/// unused.
	/// </summary>
	internal static unsafe NativeInterop.LongRecord85* ConstructUserFieldNamesPair(NativeInterop.LongRecord85* self, NativeInterop._One_then_variadic_args_t tag, NativeInterop.GeneralSettingsIterator* _Val1, CUserFieldNamesValues** pointerRef)
	{
		*(long*)self = *(long*)pointerRef;
		return self;
	}

	internal static unsafe NativeInterop.NarrowBlock05* IdentityAddonBondIterator(NativeInterop.NarrowBlock05* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Does nothing with the range; calling it changes neither pointer nor any element between
	/// them.
	/// </summary>
	internal static unsafe void NoOpAddonBasisRange(NativeInterop.SizedBlock8_26* _First, NativeInterop.SizedBlock8_26* _Last)
	{
	}

	/// <summary>
	/// Sets the first 8 bytes to zero, giving an empty pointer slot; the tag argument is not read.
	/// </summary>
	internal static unsafe NativeInterop.LongRecord09* ZeroInitBwd(NativeInterop.LongRecord09* self, NativeInterop._Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe void NoOpCityCostRange(NativeInterop.SizedBlock8_30* _First, NativeInterop.SizedBlock8_30* _Last)
	{
	}

	internal static unsafe NativeInterop.NarrowBlock17* IdentityCityCostDetailPointer(NativeInterop.NarrowBlock17* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.LongRecord36* ZeroInitBvz(NativeInterop.LongRecord36* self, NativeInterop._Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	/// <summary>
	/// Hands the list record and target to bckr and returns its result unchanged; this method adds
	/// no work of its own.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock73* MoveSpreadsheetListNode(NativeInterop.NativeRecord084* self, NativeInterop.NarrowBlock73* target)
	{
		return bckr(self, target);
	}

	internal static unsafe void NoOpSpreadsheetRange(NativeInterop.SizedBlock8_38* _First, NativeInterop.SizedBlock8_38* _Last)
	{
	}

	/// <summary>
	/// Hands the list record and target to bcky and returns its result unchanged.
	/// </summary>
	internal static unsafe NativeInterop.NativeHandle21* MoveXmlListNode(NativeInterop.NativeRecord101* self, NativeInterop.NativeHandle21* target)
	{
		return bcky(self, target);
	}

	internal static unsafe void NoOpCityDetailRange(NativeInterop.SizedBlock8_50* _First, NativeInterop.SizedBlock8_50* _Last)
	{
	}

	/// <summary>
	/// Starts the XML storage record as an empty slot by zeroing its first 8 bytes.
	/// </summary>
	internal static unsafe NativeInterop.LongRecord89* ZeroInitXmlStorage(NativeInterop.LongRecord89* self, NativeInterop._Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe NativeInterop.XmlStorageAllocator* IdentityXmlAllocator(NativeInterop.XmlStorageAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.NativeHandle21** IdentityXmlPointerRef(NativeInterop.NativeHandle21** _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.SpreadsheetSequenceAllocator* IdentitySpreadsheetAllocator(NativeInterop.SpreadsheetSequenceAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.NarrowBlock73** IdentitySpreadsheetPointerRef(NativeInterop.NarrowBlock73** _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.NativeHandle21* IdentityXmlPointer(NativeInterop.NativeHandle21* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe NativeInterop.NarrowBlock73* IdentitySpreadsheetPointer(NativeInterop.NarrowBlock73* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe NativeInterop.ElementValueRef* IdentityElementValueRef(NativeInterop.ElementValueRef* _Val)
	{
		return _Val;
	}

	internal static unsafe NativeInterop.NativeBlock130* IdentityElementValueHolder(NativeInterop.NativeBlock130* _Val)
	{
		return _Val;
	}

	internal static unsafe NativeInterop.CityCostIndexDetailAllocator* IdentityCityCostAllocator(NativeInterop.CityCostIndexDetailAllocator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange-style update: returns the address previously at *_Val and stores *_New_val in its
	/// place. *_New_val is not cleared. For example, with *_Val = A and *_New_val = B, the call
	/// returns A and leaves both locations holding B, so the caller must decide which one owns B.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock17* SwapCityCostIteratorPointer(NativeInterop.NarrowBlock17** _Val, void** _New_val)
	{
		NativeInterop.NarrowBlock17* ptr = (NativeInterop.NarrowBlock17*)*(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return ptr;
	}

	internal static unsafe NativeInterop.NativeBlock0882* IdentityValueRefWrapper(NativeInterop.NativeBlock0882* _Val)
	{
		return _Val;
	}

	internal static unsafe NativeInterop.NativeBlock0762* IdentityValueHolderWrapper(NativeInterop.NativeBlock0762* _Val)
	{
		return _Val;
	}

	internal static unsafe NativeInterop.AddonBondAllocator* IdentityAddonAllocator(NativeInterop.AddonBondAllocator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same exchange for add-on bond slot pointers: the old value is returned, the new one is
	/// copied in, and the source is left unchanged.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock05* SwapAddonBondPointer(NativeInterop.NarrowBlock05** _Val, void** _New_val)
	{
		NativeInterop.NarrowBlock05* ptr = (NativeInterop.NarrowBlock05*)*(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return ptr;
	}

	/// <summary>
	/// Returns the old CUserFieldNamesValues address and copies the new one in; *_New_val keeps its
	/// value.
	/// </summary>
	internal static unsafe CUserFieldNamesValues* SwapUserFieldNamesPointer(CUserFieldNamesValues** _Val, void** _New_val)
	{
		CUserFieldNamesValues* ptr = (CUserFieldNamesValues*)*(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return ptr;
	}

	/// <summary>
	/// Returns the old CGeneralSettingsValues address and copies the new one in; *_New_val keeps
	/// its value.
	/// </summary>
	internal static unsafe CGeneralSettingsValues* SwapGeneralSettingsPointer(CGeneralSettingsValues** _Val, void** _New_val)
	{
		CGeneralSettingsValues* ptr = (CGeneralSettingsValues*)*(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return ptr;
	}

	/// <summary>
	/// Returns the old CCrewCalcValues address and copies the new one in; *_New_val keeps its
	/// value.
	/// </summary>
	internal static unsafe CCrewCalcValues* SwapCrewCalcPointer(CCrewCalcValues** _Val, void** _New_val)
	{
		CCrewCalcValues* ptr = (CCrewCalcValues*)*(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return ptr;
	}

	/// <summary>
	/// Returns the old CBuildInfoValues address and copies the new one in; *_New_val keeps its
	/// value.
	/// </summary>
	internal static unsafe CBuildInfoValues* SwapBuildInfoPointer(CBuildInfoValues** _Val, void** _New_val)
	{
		CBuildInfoValues* ptr = (CBuildInfoValues*)*(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return ptr;
	}

	/// <summary>
	/// Assignment copies nothing from other and returns self, so assigning one of these allocators
	/// to another has no effect.
	/// </summary>
	[SpecialName]
	internal static unsafe NativeInterop.CityCostIndexDetailAllocator* AssignCityCostAllocator(NativeInterop.CityCostIndexDetailAllocator* self, NativeInterop.CityCostIndexDetailAllocator* other)
	{
		return self;
	}

	/// <summary>
	/// Same no-op assignment for the add-on bond allocator: other is ignored and self is returned.
	/// </summary>
	[SpecialName]
	internal static unsafe NativeInterop.AddonBondAllocator* AssignAddonAllocator(NativeInterop.AddonBondAllocator* self, NativeInterop.AddonBondAllocator* other)
	{
		return self;
	}

	/// <summary>
	/// Reads the stored CAddonValues address without changing the slot, so ownership stays with the
	/// slot.
	/// </summary>
	internal static unsafe CAddonValues* GetAddonValues(NativeInterop.NarrowBlock06* self)
	{
		return (CAddonValues*)*(long*)self;
	}

	/// <summary>
	/// Zeroes the slot without freeing its object. Call it only once the pointer has been taken or
	/// freed elsewhere; otherwise the object is no longer reachable through this slot.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock16* ResetUserFieldNamesPointer(NativeInterop.NarrowBlock16* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe CBuildInfoValues** IdentityBuildInfoPointerRef(CBuildInfoValues** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Zeroes the slot without freeing its object. The previous pointer must already be owned or
	/// freed elsewhere.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock22* ResetBuildInfoPointer(NativeInterop.NarrowBlock22* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe CCrewCalcValues** IdentityCrewCalcPointerRef(CCrewCalcValues** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Zeroes the slot without freeing its object. The previous pointer must already be owned or
	/// freed elsewhere.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock34* ResetCrewCalcPointer(NativeInterop.NarrowBlock34* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe CGeneralSettingsValues** IdentityGeneralSettingsPointerRef(CGeneralSettingsValues** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Zeroes the slot without freeing its object. The previous pointer must already be owned or
	/// freed elsewhere.
	/// </summary>
	internal static unsafe NativeInterop.NativeHandle17* ResetGeneralSettingsPointer(NativeInterop.NativeHandle17* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe CUserFieldNamesValues** IdentityUserFieldNamesPointerRef(CUserFieldNamesValues** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Move-assignment: the address is taken from _Right, and _Right is zeroed before awsq receives
	/// self and that address. Because the zeroing comes first, _Right ends empty whatever awsq does
	/// with the value.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock06* MoveAssignAddon(NativeInterop.NarrowBlock06* self, NativeInterop.NarrowBlock06* _Right)
	{
		CAddonValues* _Val = (CAddonValues*)*(long*)_Right;
		*(long*)_Right = 0L;
		awsq(self, _Val);
		return self;
	}

	/// <summary>
	/// Delegates to SwapAddonValues, which exchanges the two stored addresses so ownership swaps
	/// with them.
	/// </summary>
	internal static unsafe void SwapAddon(NativeInterop.NarrowBlock06* _Left, NativeInterop.NarrowBlock06* _Right)
	{
		SwapAddonValues(_Left, _Right);
	}

	internal static unsafe NativeInterop.NarrowBlock73* IdentitySpreadsheetIterator(NativeInterop.NarrowBlock73* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.NativeHandle21* IdentityXmlIterator(NativeInterop.NativeHandle21* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Less-than ordering of two XML storage slots. Each slot is dereferenced, and the value at
	/// byte offset 16 of the pointed-to object goes through bmgy. The two results are compared by
	/// bmkk, and a negative answer means value1 sorts first. The predicate argument is not read,
	/// and both slots must hold non-null addresses because both are dereferenced.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool LessXmlStorageByName(PredicateB* predicate, NativeInterop.NativeHandle21* value1, NativeInterop.NativeHandle21* value2)
	{
		return bmkk(bmgy(*(long*)value1 + 16), bmgy(*(long*)value2 + 16)) < 0;
	}

	internal static unsafe NativeInterop.CityCostIndexDetailAllocator* IdentityCityCostAllocatorRef(NativeInterop.CityCostIndexDetailAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.NarrowBlock17** IdentityCityCostPointerRef(NativeInterop.NarrowBlock17** _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.AddonBondAllocator* IdentityAddonAllocatorRef(NativeInterop.AddonBondAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.NarrowBlock05** IdentityAddonBondPointerRef(NativeInterop.NarrowBlock05** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Unlike the Take…Pointer helpers above, this only reads the address; the slot keeps it and
	/// keeps ownership.
	/// </summary>
	internal static unsafe CSpreadsheetSequenceValues* TakeSpreadsheetSequencePointer(NativeInterop.NarrowBlock73* self)
	{
		return (CSpreadsheetSequenceValues*)*(long*)self;
	}

	/// <summary>
	/// Reads the stored CXmlStorageValues address without zeroing the slot, so the slot still owns
	/// the object.
	/// </summary>
	internal static unsafe CXmlStorageValues* TakeXmlStoragePointer(NativeInterop.NativeHandle21* self)
	{
		return (CXmlStorageValues*)*(long*)self;
	}

	internal static unsafe NativeInterop.XmlStorageAllocator* IdentityXmlAllocatorRef(NativeInterop.XmlStorageAllocator* self)
	{
		return self;
	}

	internal static unsafe NativeInterop.SpreadsheetSequenceAllocator* IdentitySpreadsheetAllocatorRef(NativeInterop.SpreadsheetSequenceAllocator* self)
	{
		return self;
	}

	/// <summary>
	/// No per-element work is done for this range; the call has no effect.
	/// </summary>
	internal static unsafe void NoOpCityCostTraitsRange(NativeInterop.NativeRecord041* self, NativeInterop.NarrowBlock17* first, NativeInterop.NarrowBlock17* last)
	{
	}

	/// <summary>
	/// Largest element count for 8-byte slots. 2305843009213693951 is 2^61 − 1, so count × 8 is at
	/// most 2^64 − 8 and still fits in a ulong.
	/// </summary>
	internal static unsafe ulong MaxCityCostTraitsSize(NativeInterop.NativeRecord041* self)
	{
		return 2305843009213693951uL;
	}

	internal static unsafe void NoOpAddonBondTraitsRange(NativeInterop.NativeRecord031* self, NativeInterop.NarrowBlock05* first, NativeInterop.NarrowBlock05* last)
	{
	}

	internal static unsafe ulong MaxAddonBondTraitsSize(NativeInterop.NativeRecord031* self)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Exchanges the two stored CAddonValues addresses through a local. Nothing is freed, and
	/// ownership follows the addresses. Passing the same slot twice leaves it unchanged.
	/// </summary>
	internal static unsafe void SwapAddonValues(NativeInterop.NarrowBlock06* self, NativeInterop.NarrowBlock06* _Right)
	{
		CAddonValues* result = (CAddonValues*)*(long*)self;
		*(long*)self = *(long*)_Right;
		*(long*)_Right = (long)result;
	}

	/// <summary>
	/// The traits record is used directly as the allocator at the same address.
	/// </summary>
	internal static unsafe NativeInterop.CityCostIndexDetailAllocator* CityCostTraitsAsAllocator(NativeInterop.NativeRecord041* self)
	{
		return (NativeInterop.CityCostIndexDetailAllocator*)self;
	}

	/// <summary>
	/// Same 2^61 − 1 count limit as the traits, which keeps the byte size of count × 8 within a
	/// ulong.
	/// </summary>
	internal static unsafe ulong MaxCityCostAllocatorSize(NativeInterop.CityCostIndexDetailAllocator* allocator)
	{
		return 2305843009213693951uL;
	}

	internal static unsafe NativeInterop.AddonBondAllocator* AddonBondTraitsAsAllocator(NativeInterop.NativeRecord031* self)
	{
		return (NativeInterop.AddonBondAllocator*)self;
	}

	internal static unsafe ulong MaxAddonAllocatorSize(NativeInterop.AddonBondAllocator* allocator)
	{
		return 2305843009213693951uL;
	}

	internal static unsafe NativeInterop.CityCostIndexDetailAllocator* CityCostRebindAsAllocator(NativeInterop.NativeBlock0662* self)
	{
		return (NativeInterop.CityCostIndexDetailAllocator*)self;
	}

	internal static unsafe NativeInterop.AddonBondAllocator* AddonBondRebindAsAllocator(NativeInterop.NativeBlock0562* self)
	{
		return (NativeInterop.AddonBondAllocator*)self;
	}

	internal static unsafe void NoOpEmptyIteratorRange(NativeInterop.EmptyIteratorTag* _Left, NativeInterop.EmptyIteratorTag* _Right)
	{
	}

	internal static unsafe NativeInterop.LongRecord07* ZeroInitBuildInfoPair(NativeInterop.LongRecord07* self, NativeInterop._Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe NativeInterop.LongRecord13* ZeroInitCrewCalcPair(NativeInterop.LongRecord13* self, NativeInterop._Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe NativeInterop.LongRecord25* ZeroInitGeneralSettingsPair(NativeInterop.LongRecord25* self, NativeInterop._Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe NativeInterop.LongRecord85* ZeroInitUserFieldNamesPair(NativeInterop.LongRecord85* self, NativeInterop._Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe NativeInterop.NarrowBlock06** IdentityAddonPointerRef(NativeInterop.NarrowBlock06** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Constructs the slot at _Obj by moving from source: the address is copied in and source is
	/// zeroed, so _Obj becomes the only holder.
	/// </summary>
	internal static unsafe void ConstructAddonBondAt(NativeInterop.NarrowBlock05* _Obj, NativeInterop.NarrowBlock05* source)
	{
		MoveAssignAddonBondAt(_Obj, source);
	}

	/// <summary>
	/// Reads the count through the pointer and forwards it to AllocateAddonBonds. That call returns
	/// storage for count slots, or null when the count is zero.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock05* AllocateAddonBondStorage(NativeInterop.AddonBondAllocator* _Al, ulong* _Count)
	{
		return AllocateAddonBonds(_Al, (ulong)*(long*)_Count);
	}

	/// <summary>
	/// Same move construction as ConstructAddonBondAt; the allocator argument is not used.
	/// </summary>
	internal static unsafe void ConstructAddonBondAtPointer(NativeInterop.AddonBondAllocator* allocator, NativeInterop.NarrowBlock05* _Ptr, NativeInterop.NarrowBlock05* source)
	{
		MoveAssignAddonBondAt(_Ptr, source);
	}

	/// <summary>
	/// One dereference: returns the slot address stored at *_It.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock05* DereferenceAddonBondIterator(NativeInterop.NarrowBlock05** _It)
	{
		return (NativeInterop.NarrowBlock05*)*(long*)_It;
	}

	/// <summary>
	/// Moves _Right's CAddonBasisValues address into self and zeroes _Right, then deletes the
	/// object self held before (24 bytes) with no cleanup call ahead of the delete. The new address
	/// is stored before the old one is freed. On a self-move, the slot is zeroed, reread as null
	/// and rewritten with the original address, so nothing is freed.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock04* MoveAssignAddonBasis(NativeInterop.NarrowBlock04* self, NativeInterop.NarrowBlock04* _Right)
	{
		CAddonBasisValues* ptr;
		CAddonBasisValues* ptr2 = (CAddonBasisValues*)*(long*)_Right;
		*(long*)_Right = 0L;
		ptr = (CAddonBasisValues*)*(long*)self;
		*(long*)self = (long)ptr2;
		if (ptr != null)
		{
			delete(ptr, 24uL);
		}
		return self;
	}

	/// <summary>
	/// Delegates to SwapAddonBasisValues; only the two addresses change places.
	/// </summary>
	internal static unsafe void SwapAddonBasis(NativeInterop.NarrowBlock04* _Left, NativeInterop.NarrowBlock04* _Right)
	{
		SwapAddonBasisValues(_Left, _Right);
	}

	/// <summary>
	/// Takes the address out of _Right, zeroes _Right, and hands self plus that address to awsj.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock18* MoveAssignCityCostIndex(NativeInterop.NarrowBlock18* self, NativeInterop.NarrowBlock18* _Right)
	{
		CCityCostIndexValues* _Val = (CCityCostIndexValues*)*(long*)_Right;
		*(long*)_Right = 0L;
		awsj(self, _Val);
		return self;
	}

	internal static unsafe void SwapCityCostIndex(NativeInterop.NarrowBlock18* _Left, NativeInterop.NarrowBlock18* _Right)
	{
		SwapCityCostIndexValues(_Left, _Right);
	}

	/// <summary>
	/// Move-constructs a detail slot: the address is copied from source into _Obj and source is
	/// zeroed.
	/// </summary>
	internal static unsafe void ConstructCityCostDetailAt(NativeInterop.NarrowBlock17* _Obj, NativeInterop.NarrowBlock17* source)
	{
		MoveAssignCityCostDetailAt(_Obj, source);
	}

	/// <summary>
	/// Dereferences the count and forwards it to AllocateCityCostDetails.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock17* AllocateCityCostDetailStorage(NativeInterop.CityCostIndexDetailAllocator* _Al, ulong* _Count)
	{
		return AllocateCityCostDetails(_Al, (ulong)*(long*)_Count);
	}

	/// <summary>
	/// Move-constructs at _Ptr like ConstructCityCostDetailAt; the allocator is unused.
	/// </summary>
	internal static unsafe void ConstructCityCostDetailAtPointer(NativeInterop.CityCostIndexDetailAllocator* allocator, NativeInterop.NarrowBlock17* _Ptr, NativeInterop.NarrowBlock17* source)
	{
		MoveAssignCityCostDetailAt(_Ptr, source);
	}

	internal static unsafe NativeInterop.NarrowBlock17* DereferenceCityCostDetailIterator(NativeInterop.NarrowBlock17** _It)
	{
		return (NativeInterop.NarrowBlock17*)*(long*)_It;
	}

	internal static unsafe NativeInterop.NarrowBlock73* IdentitySpreadsheetSequenceRef(NativeInterop.NarrowBlock73* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Plain move: copies _Right's address into self and zeroes _Right, without destroying whatever
	/// self held. Use it only when self is empty or its old object is owned elsewhere;
	/// MoveAssignSpreadsheetSequenceOwned frees the old object instead.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock73* MoveAssignSpreadsheetSequence(NativeInterop.NarrowBlock73* self, NativeInterop.NarrowBlock73* _Right)
	{
		CSpreadsheetSequenceValues* _Val = (CSpreadsheetSequenceValues*)*(long*)_Right;
		*(long*)_Right = 0L;
		*(long*)self = (long)_Val;
		return self;
	}

	/// <summary>
	/// Owning move: _Right is zeroed, then ReplaceSpreadsheetSequence installs the address and
	/// frees self's previous object. On a self-move, the slot reads null by the time Replace runs,
	/// so nothing is freed and the original address is written back.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock73* MoveAssignSpreadsheetSequenceOwned(NativeInterop.NarrowBlock73* self, NativeInterop.NarrowBlock73* _Right)
	{
		CSpreadsheetSequenceValues* _Val = (CSpreadsheetSequenceValues*)*(long*)_Right;
		*(long*)_Right = 0L;
		ReplaceSpreadsheetSequence(self, _Val);
		return self;
	}

	internal static unsafe void SwapSpreadsheetSequence(NativeInterop.NarrowBlock73* _Left, NativeInterop.NarrowBlock73* _Right)
	{
		SwapSpreadsheetSequenceValues(_Left, _Right);
	}

	internal static unsafe NativeInterop.NativeHandle21* IdentityXmlStorageRef(NativeInterop.NativeHandle21* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Plain move for XML storage: the address goes into self and _Right is zeroed, but self's
	/// previous object is not freed.
	/// </summary>
	internal static unsafe NativeInterop.NativeHandle21* MoveAssignXmlStorage(NativeInterop.NativeHandle21* self, NativeInterop.NativeHandle21* _Right)
	{
		CXmlStorageValues* _Val = (CXmlStorageValues*)*(long*)_Right;
		*(long*)_Right = 0L;
		*(long*)self = (long)_Val;
		return self;
	}

	/// <summary>
	/// Owning move: after _Right is zeroed, ReplaceXmlStorage stores the address and frees self's
	/// previous object. A self-move keeps the object, because the slot is null when the old value
	/// is read.
	/// </summary>
	internal static unsafe NativeInterop.NativeHandle21* MoveAssignXmlStorageOwned(NativeInterop.NativeHandle21* self, NativeInterop.NativeHandle21* _Right)
	{
		CXmlStorageValues* _Val = (CXmlStorageValues*)*(long*)_Right;
		*(long*)_Right = 0L;
		ReplaceXmlStorage(self, _Val);
		return self;
	}

	internal static unsafe void SwapXmlStorage(NativeInterop.NativeHandle21* _Left, NativeInterop.NativeHandle21* _Right)
	{
		SwapXmlStorageValues(_Left, _Right);
	}

	/// <summary>
	/// Stores _Ptr first and only then destroys the previous object, running bmls and then delete
	/// of 48 bytes. With this order, self never holds a freed address while bmls runs. Passing the
	/// address already in the slot would free the object the slot now refers to.
	/// </summary>
	internal static unsafe void ReplaceSpreadsheetSequence(NativeInterop.NarrowBlock73* self, CSpreadsheetSequenceValues* _Ptr)
	{
		CSpreadsheetSequenceValues* ptr = (CSpreadsheetSequenceValues*)*(long*)self;
		*(long*)self = (long)_Ptr;
		if (ptr != null)
		{
			bmls((void*)ptr);
			delete(ptr, 48uL);
		}
	}

	/// <summary>
	/// Release: returns the stored address and zeroes the slot, so the caller takes ownership and
	/// nothing is freed.
	/// </summary>
	internal static unsafe CSpreadsheetSequenceValues* ReleaseSpreadsheetSequenceOwnership(NativeInterop.NarrowBlock73* self)
	{
		CSpreadsheetSequenceValues* ptr = (CSpreadsheetSequenceValues*)*(long*)self;
		*(long*)self = 0L;
		return ptr;
	}

	/// <summary>
	/// Views the slot as its pointer holder at the same address.
	/// </summary>
	internal static unsafe NativeInterop.SpreadsheetSequencePointerHolder* SpreadsheetSequenceAsHolder(NativeInterop.NarrowBlock73* self)
	{
		return (NativeInterop.SpreadsheetSequencePointerHolder*)self;
	}

	/// <summary>
	/// Swaps the two sequence addresses through a local; nothing is freed.
	/// </summary>
	internal static unsafe void SwapSpreadsheetSequenceValues(NativeInterop.NarrowBlock73* self, NativeInterop.NarrowBlock73* _Right)
	{
		CSpreadsheetSequenceValues* result = (CSpreadsheetSequenceValues*)*(long*)self;
		*(long*)self = *(long*)_Right;
		*(long*)_Right = (long)result;
	}

	/// <summary>
	/// Same store-then-destroy order as ReplaceSpreadsheetSequence, using bmlu and a 32-byte delete
	/// for the old XML storage object. A null old value is skipped.
	/// </summary>
	internal static unsafe void ReplaceXmlStorage(NativeInterop.NativeHandle21* self, CXmlStorageValues* _Ptr)
	{
		CXmlStorageValues* ptr = (CXmlStorageValues*)*(long*)self;
		*(long*)self = (long)_Ptr;
		if (ptr != null)
		{
			bmlu((void*)ptr);
			delete(ptr, 32uL);
		}
	}

	/// <summary>
	/// Release: returns the XML storage address and zeroes the slot, transferring ownership to the
	/// caller.
	/// </summary>
	internal static unsafe CXmlStorageValues* ReleaseXmlStorageOwnership(NativeInterop.NativeHandle21* self)
	{
		CXmlStorageValues* ptr = (CXmlStorageValues*)*(long*)self;
		*(long*)self = 0L;
		return ptr;
	}

	internal static unsafe NativeInterop.XmlStoragePointerHolder* XmlStorageAsHolder(NativeInterop.NativeHandle21* self)
	{
		return (NativeInterop.XmlStoragePointerHolder*)self;
	}

	/// <summary>
	/// Swaps the two XML storage addresses through a local; ownership moves with them.
	/// </summary>
	internal static unsafe void SwapXmlStorageValues(NativeInterop.NativeHandle21* self, NativeInterop.NativeHandle21* _Right)
	{
		CXmlStorageValues* result = (CXmlStorageValues*)*(long*)self;
		*(long*)self = *(long*)_Right;
		*(long*)_Right = (long)result;
	}

	internal static unsafe void NoOpCityDetailListRange(NativeInterop.NativeRecord101* self, NativeInterop.NativeHandle21* first, NativeInterop.NativeHandle21* last)
	{
	}

	/// <summary>
	/// 2^61 − 1 is the largest slot count whose byte size, count × 8, still fits in a ulong.
	/// </summary>
	internal static unsafe ulong MaxCityDetailListSize(NativeInterop.NativeRecord101* self)
	{
		return 2305843009213693951uL;
	}

	internal static unsafe void NoOpSpreadsheetListRange(NativeInterop.NativeRecord084* self, NativeInterop.NarrowBlock73* first, NativeInterop.NarrowBlock73* last)
	{
	}

	internal static unsafe ulong MaxSpreadsheetListSize(NativeInterop.NativeRecord084* self)
	{
		return 2305843009213693951uL;
	}

	internal static unsafe NativeInterop.NarrowBlock17* AllocateCityCostDetails(NativeInterop.CityCostIndexDetailAllocator* self, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			atcj();
		}
		ulong num = _Count * 8;
		void* result;
		if (num == 0L)
		{
			result = null;
		}
		else if (num >= 4096L)
		{
			result = arju(num);
		}
		else
		{
			result = @new(num);
		}
		return (NativeInterop.NarrowBlock17*)result;
	}

	/// <summary>
	/// Same count limit and the same 0, below-4096 and 4096-or-more split as
	/// AllocateCityCostDetails, typed for add-on bond slots.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock05* AllocateAddonBonds(NativeInterop.AddonBondAllocator* self, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			atcj();
		}
		ulong num = _Count * 8;
		void* result;
		if (num == 0L)
		{
			result = null;
		}
		else if (num >= 4096L)
		{
			result = arju(num);
		}
		else
		{
			result = @new(num);
		}
		return (NativeInterop.NarrowBlock05*)result;
	}

	/// <summary>
	/// Swaps the two CCityCostIndexValues addresses through a local; nothing is freed.
	/// </summary>
	internal static unsafe void SwapCityCostIndexValues(NativeInterop.NarrowBlock18* self, NativeInterop.NarrowBlock18* _Right)
	{
		CCityCostIndexValues* result = (CCityCostIndexValues*)*(long*)self;
		*(long*)self = *(long*)_Right;
		*(long*)_Right = (long)result;
	}

	/// <summary>
	/// Swaps the two CAddonBasisValues addresses through a local; nothing is freed.
	/// </summary>
	internal static unsafe void SwapAddonBasisValues(NativeInterop.NarrowBlock04* self, NativeInterop.NarrowBlock04* _Right)
	{
		CAddonBasisValues* result = (CAddonBasisValues*)*(long*)self;
		*(long*)self = *(long*)_Right;
		*(long*)_Right = (long)result;
	}

	/// <summary>
	/// The list record serves directly as the XML storage allocator at the same address.
	/// </summary>
	internal static unsafe NativeInterop.XmlStorageAllocator* CityDetailListAsAllocator(NativeInterop.NativeRecord101* self)
	{
		return (NativeInterop.XmlStorageAllocator*)self;
	}

	internal static unsafe ulong MaxXmlAllocatorSize(NativeInterop.XmlStorageAllocator* allocator)
	{
		return 2305843009213693951uL;
	}

	internal static unsafe NativeInterop.SpreadsheetSequenceAllocator* SpreadsheetListAsAllocator(NativeInterop.NativeRecord084* self)
	{
		return (NativeInterop.SpreadsheetSequenceAllocator*)self;
	}

	internal static unsafe ulong MaxSpreadsheetAllocatorSize(NativeInterop.SpreadsheetSequenceAllocator* allocator)
	{
		return 2305843009213693951uL;
	}

	internal static unsafe NativeInterop.XmlStorageAllocator* CityCostAdapterAsAllocator(NativeInterop.NativeBlock1262* self)
	{
		return (NativeInterop.XmlStorageAllocator*)self;
	}

	internal static unsafe NativeInterop.SpreadsheetSequenceAllocator* SpreadsheetAdapterAsAllocator(NativeInterop.NativeBlock1092* self)
	{
		return (NativeInterop.SpreadsheetSequenceAllocator*)self;
	}

	/// <summary>
	/// Move without destroy: the add-on bond address is copied into self and _Right is zeroed. An
	/// object self held before is not freed, so self must be empty or its object owned elsewhere.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock05* MoveAssignAddonBondAt(NativeInterop.NarrowBlock05* self, NativeInterop.NarrowBlock05* _Right)
	{
		CAddonBondValues* _Val = (CAddonBondValues*)*(long*)_Right;
		*(long*)_Right = 0L;
		*(long*)self = (long)_Val;
		return self;
	}

	internal static unsafe void NoOpPairTraitsARange(NativeInterop.PairTraitsA* _Left, NativeInterop.PairTraitsA* _Right)
	{
	}

	internal static unsafe void NoOpPairTraitsBRange(NativeInterop.PairTraitsB* _Left, NativeInterop.PairTraitsB* _Right)
	{
	}

	/// <summary>
	/// Move without destroy for detail slots: self takes _Right's address, _Right becomes null, and
	/// self's old object is left alone.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock17* MoveAssignCityCostDetailAt(NativeInterop.NarrowBlock17* self, NativeInterop.NarrowBlock17* _Right)
	{
		CCityCostIndexDetailValues* _Val = (CCityCostIndexDetailValues*)*(long*)_Right;
		*(long*)_Right = 0L;
		*(long*)self = (long)_Val;
		return self;
	}

	internal static unsafe void NoOpSpreadsheetHolderRange(NativeInterop.SpreadsheetSequencePointerHolder* _Left, NativeInterop.SpreadsheetSequencePointerHolder* _Right)
	{
	}

	internal static unsafe void NoOpXmlHolderRange(NativeInterop.XmlStoragePointerHolder* _Left, NativeInterop.XmlStoragePointerHolder* _Right)
	{
	}

	internal static unsafe NativeInterop.EmptyIteratorTag* IdentityEmptyIteratorTag(NativeInterop.EmptyIteratorTag* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.NarrowBlock05* IdentityAddonBondValue(NativeInterop.NarrowBlock05* _Val)
	{
		return _Val;
	}

	internal static unsafe NativeInterop.NarrowBlock05* IdentityAddonBondRef(NativeInterop.NarrowBlock05* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.NarrowBlock04** IdentityAddonBasisPointerRef(NativeInterop.NarrowBlock04** _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.NarrowBlock18** IdentityCityCostPointerRef2(NativeInterop.NarrowBlock18** _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.NarrowBlock17* IdentityCityCostValue(NativeInterop.NarrowBlock17* _Val)
	{
		return _Val;
	}

	internal static unsafe NativeInterop.NarrowBlock17* IdentityCityCostRef(NativeInterop.NarrowBlock17* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Move-constructs a sequence slot through MoveAssignSpreadsheetSequence, so source ends up
	/// zeroed.
	/// </summary>
	internal static unsafe void ConstructSpreadsheetSequenceAt(NativeInterop.NarrowBlock73* _Obj, NativeInterop.NarrowBlock73* source)
	{
		MoveAssignSpreadsheetSequence(_Obj, source);
	}

	/// <summary>
	/// Dereferences the count and forwards it to AllocateSpreadsheetSequenceBlock.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock73* AllocateSpreadsheetSequences(NativeInterop.SpreadsheetSequenceAllocator* _Al, ulong* _Count)
	{
		return AllocateSpreadsheetSequenceBlock(_Al, (ulong)*(long*)_Count);
	}

	/// <summary>
	/// Same move construction as ConstructSpreadsheetSequenceAt; the allocator is not used.
	/// </summary>
	internal static unsafe void ConstructSpreadsheetSequenceAtPointer(NativeInterop.SpreadsheetSequenceAllocator* allocator, NativeInterop.NarrowBlock73* _Ptr, NativeInterop.NarrowBlock73* source)
	{
		MoveAssignSpreadsheetSequence(_Ptr, source);
	}

	/// <summary>
	/// One dereference of the iterator, returning the slot address stored at *_It.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock73* DereferenceSpreadsheetIterator(NativeInterop.NarrowBlock73** _It)
	{
		return (NativeInterop.NarrowBlock73*)*(long*)_It;
	}

	internal static unsafe NativeInterop.SpreadsheetSequencePointerHolder* IdentitySpreadsheetHolderRef(NativeInterop.SpreadsheetSequencePointerHolder* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies *pointerRef into the pair's first 8 bytes. The source is left set, and tag and _Val1
	/// are unused.
	/// </summary>
	internal static unsafe NativeInterop.LongRecord64* ConstructSpreadsheetPair(NativeInterop.LongRecord64* self, NativeInterop._One_then_variadic_args_t tag, NativeInterop.SpreadsheetSequencePointerHolder* _Val1, CSpreadsheetSequenceValues** pointerRef)
	{
		*(long*)self = *(long*)pointerRef;
		return self;
	}

	internal static unsafe NativeInterop.NarrowBlock73** IdentitySpreadsheetPointerRef2(NativeInterop.NarrowBlock73** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Move-constructs an XML storage slot, zeroing source.
	/// </summary>
	internal static unsafe void ConstructXmlStorageAt(NativeInterop.NativeHandle21* _Obj, NativeInterop.NativeHandle21* source)
	{
		MoveAssignXmlStorage(_Obj, source);
	}

	/// <summary>
	/// Dereferences the count and forwards it to AllocateXmlStorageBlock.
	/// </summary>
	internal static unsafe NativeInterop.NativeHandle21* AllocateXmlStorages(NativeInterop.XmlStorageAllocator* _Al, ulong* _Count)
	{
		return AllocateXmlStorageBlock(_Al, (ulong)*(long*)_Count);
	}

	internal static unsafe void ConstructXmlStorageAtPointer(NativeInterop.XmlStorageAllocator* allocator, NativeInterop.NativeHandle21* _Ptr, NativeInterop.NativeHandle21* source)
	{
		MoveAssignXmlStorage(_Ptr, source);
	}

	internal static unsafe NativeInterop.NativeHandle21* DereferenceXmlStorageIterator(NativeInterop.NativeHandle21** _It)
	{
		return (NativeInterop.NativeHandle21*)*(long*)_It;
	}

	internal static unsafe NativeInterop.XmlStoragePointerHolder* IdentityXmlHolderRef(NativeInterop.XmlStoragePointerHolder* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies *pointerRef into the pair without clearing it; tag and _Val1 are not read.
	/// </summary>
	internal static unsafe NativeInterop.LongRecord89* ConstructXmlStoragePair(NativeInterop.LongRecord89* self, NativeInterop._One_then_variadic_args_t tag, NativeInterop.XmlStoragePointerHolder* _Val1, CXmlStorageValues** pointerRef)
	{
		*(long*)self = *(long*)pointerRef;
		return self;
	}

	internal static unsafe NativeInterop.NativeHandle21** IdentityXmlPointerRef2(NativeInterop.NativeHandle21** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns the old sequence address and stores *_New_val in its place. The new-value location
	/// keeps its address, so both locations then hold it.
	/// </summary>
	internal static unsafe CSpreadsheetSequenceValues* ExchangeSpreadsheetSequencePointer(CSpreadsheetSequenceValues** _Val, CSpreadsheetSequenceValues** _New_val)
	{
		CSpreadsheetSequenceValues* ptr = (CSpreadsheetSequenceValues*)*(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return ptr;
	}

	internal static unsafe CSpreadsheetSequenceValues* SwapSpreadsheetSequencePointer(CSpreadsheetSequenceValues** _Val, void** _New_val)
	{
		CSpreadsheetSequenceValues* ptr = (CSpreadsheetSequenceValues*)*(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return ptr;
	}

	/// <summary>
	/// Returns the old XML storage address and copies in *_New_val, which is left unchanged.
	/// </summary>
	internal static unsafe CXmlStorageValues* ExchangeXmlStoragePointer(CXmlStorageValues** _Val, CXmlStorageValues** _New_val)
	{
		CXmlStorageValues* ptr = (CXmlStorageValues*)*(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return ptr;
	}

	internal static unsafe CXmlStorageValues* SwapXmlStoragePointer(CXmlStorageValues** _Val, void** _New_val)
	{
		CXmlStorageValues* ptr = (CXmlStorageValues*)*(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return ptr;
	}

	/// <summary>
	/// Release: the add-on bond address is returned and the slot is zeroed, so the caller becomes
	/// the owner.
	/// </summary>
	internal static unsafe CAddonBondValues* ReleaseAddonBondOwnership(NativeInterop.NarrowBlock05* self)
	{
		CAddonBondValues* ptr = (CAddonBondValues*)*(long*)self;
		*(long*)self = 0L;
		return ptr;
	}

	internal static unsafe NativeInterop.AddonBondPointerHolder* AddonBondAsHolder(NativeInterop.NarrowBlock05* self)
	{
		return (NativeInterop.AddonBondPointerHolder*)self;
	}

	/// <summary>
	/// Release: the detail address is returned and the slot is zeroed; nothing is freed.
	/// </summary>
	internal static unsafe CCityCostIndexDetailValues* ReleaseCityCostDetailOwnership(NativeInterop.NarrowBlock17* self)
	{
		CCityCostIndexDetailValues* ptr = (CCityCostIndexDetailValues*)*(long*)self;
		*(long*)self = 0L;
		return ptr;
	}

	internal static unsafe NativeInterop.CityCostIndexDetailPointerHolder* CityCostDetailAsHolder(NativeInterop.NarrowBlock17* self)
	{
		return (NativeInterop.CityCostIndexDetailPointerHolder*)self;
	}

	/// <summary>
	/// Same count check and byte-size split as AllocateCityCostDetails. For example, zero slots
	/// return null, and 600 slots give 4800 bytes, which go to arju.
	/// </summary>
	internal static unsafe NativeInterop.NativeHandle21* AllocateXmlStorageBlock(NativeInterop.XmlStorageAllocator* self, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			atcj();
		}
		ulong num = _Count * 8;
		void* result;
		if (num == 0L)
		{
			result = null;
		}
		else if (num >= 4096L)
		{
			result = arju(num);
		}
		else
		{
			result = @new(num);
		}
		return (NativeInterop.NativeHandle21*)result;
	}

	/// <summary>
	/// Same count check and byte-size split as AllocateCityCostDetails, typed for spreadsheet
	/// sequence slots.
	/// </summary>
	internal static unsafe NativeInterop.NarrowBlock73* AllocateSpreadsheetSequenceBlock(NativeInterop.SpreadsheetSequenceAllocator* self, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			atcj();
		}
		ulong num = _Count * 8;
		void* result;
		if (num == 0L)
		{
			result = null;
		}
		else if (num >= 4096L)
		{
			result = arju(num);
		}
		else
		{
			result = @new(num);
		}
		return (NativeInterop.NarrowBlock73*)result;
	}

	internal static unsafe NativeInterop.AddonBondPointerHolder* IdentityAddonBondHolderRef(NativeInterop.AddonBondPointerHolder* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies *pointerRef into the pair's 8 bytes. The source is not cleared, and tag and _Val1 are
	/// unused.
	/// </summary>
	internal static unsafe NativeInterop.SmallNativeBlock2* ConstructAddonBondPair(NativeInterop.SmallNativeBlock2* self, NativeInterop._One_then_variadic_args_t tag, NativeInterop.AddonBondPointerHolder* _Val1, CAddonBondValues** pointerRef)
	{
		*(long*)self = *(long*)pointerRef;
		return self;
	}

	internal static unsafe NativeInterop.PairTraitsA* IdentityPairTraitsA(NativeInterop.PairTraitsA* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.PairTraitsB* IdentityPairTraitsB(NativeInterop.PairTraitsB* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.CityCostIndexDetailPointerHolder* IdentityCityCostDetailHolderRef(NativeInterop.CityCostIndexDetailPointerHolder* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies *pointerRef into the pair's 8 bytes. The source is not cleared, and tag and _Val1 are
	/// unused.
	/// </summary>
	internal static unsafe NativeInterop.LongRecord08* ConstructCityCostDetailPair(NativeInterop.LongRecord08* self, NativeInterop._One_then_variadic_args_t tag, NativeInterop.CityCostIndexDetailPointerHolder* _Val1, CCityCostIndexDetailValues** pointerRef)
	{
		*(long*)self = *(long*)pointerRef;
		return self;
	}

	internal static unsafe NativeInterop.SpreadsheetSequencePointerHolder* IdentitySpreadsheetHolder(NativeInterop.SpreadsheetSequencePointerHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.XmlStoragePointerHolder* IdentityXmlHolder(NativeInterop.XmlStoragePointerHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.NarrowBlock73* IdentitySpreadsheetValue(NativeInterop.NarrowBlock73* _Val)
	{
		return _Val;
	}

	internal static unsafe CSpreadsheetSequenceValues** IdentitySpreadsheetValuePointerRef(CSpreadsheetSequenceValues** _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.NativeHandle21* IdentityXmlValue(NativeInterop.NativeHandle21* _Val)
	{
		return _Val;
	}

	internal static unsafe CXmlStorageValues** IdentityXmlValuePointerRef(CXmlStorageValues** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns the old add-on bond address and stores *_New_val in its place, leaving *_New_val
	/// unchanged.
	/// </summary>
	internal static unsafe CAddonBondValues* SwapAddonBondPointer(CAddonBondValues** _Val, void** _New_val)
	{
		CAddonBondValues* ptr = (CAddonBondValues*)*(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return ptr;
	}
}
