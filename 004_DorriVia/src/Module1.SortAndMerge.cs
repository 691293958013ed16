/*
 * Provides the pieces behind sorting and storing arrays of object pointers: pivot selection,
 * three-way partitioning, heap sift steps, backward moves, growth and allocation sizing, and range
 * teardown, repeated for several element types. Each element is one pointer-sized word, compared
 * through elw or a per-type helper. A move takes the pointer out of its source slot, nulls that
 * slot, and hands the pointer to a per-type assign routine. PartitionCityCostIndexes relies on
 * GuessMedian and MedianOfThree, and PopHeapHole finishes through PushHeap. The rest runs SQL
 * stored procedures through wrapped connection and command objects released in finally blocks,
 * builds a required string DataColumn, and passes merge options to an estimate service strategy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
	/// <summary>
	/// Three-way partitions [_First, _Last) around the pivot GuessMedian leaves at mid, writes the
	/// bounds of the run of pivot-equivalent elements into p[0] and p[1], and returns p. An element
	/// x is equivalent when neither elw(x, pivot) nor elw(pivot, x) holds. Afterwards elements
	/// ordering before the pivot lie left of the run and those ordering after lie right of it.
	/// Every comparison here calls elw on each slot's int word; _Pred is only passed on to
	/// GuessMedian. The range must hold at least one element, because mid is dereferenced.
	/// </summary>
	internal static unsafe std.zj* PartitionCityCostIndexes(std.zj* p, std.yp* _First, std.yp* _Last, j.n.__l2.yf _Pred)
	{
		// Halves the element distance: for 7 elements mid is _First + 3, and for 8 it is _First +
		// 4.
		std.yp* mid = _First + ((_Last - _First) >> 1);
		// GuessMedian treats its third argument as the last element itself, not one past it, hence
		// _Last - 1.
		GuessMedian(_First, mid, _Last - 1, _Pred);
		std.yp* pivotFirst = mid;
		std.yp* pivotLast = mid + 1;
		// Grows the equivalent run leftward while the slot before pivotFirst orders neither before
		// nor after the pivot. It stops at the first ordered neighbour or at _First.
		while (_First < pivotFirst) {
			int pivot = *(int*)pivotFirst;
			if (elw(*(int*)(pivotFirst - 1), pivot)) {
				break;
			}
			int previous = *(int*)(pivotFirst - 1);
			if (elw(*(int*)pivotFirst, previous)) {
				break;
			}
			pivotFirst = pivotFirst - 1;
		}
		// Does the same on the right; pivotLast stays one past the run.
		while (pivotLast < _Last) {
			int pivot = *(int*)pivotFirst;
			if (elw(*(int*)pivotLast, pivot)) {
				break;
			}
			int next = *(int*)pivotLast;
			if (elw(*(int*)pivotFirst, next)) {
				break;
			}
			pivotLast = pivotLast + 1;
		}
		// greaterFirst scans rightward from the run and greaterLast scans leftward toward _First.
		// The outer loop ends only when both scans have run out.
		std.yp* greaterFirst = pivotLast;
		std.yp* greaterLast = pivotFirst;
		while (true) {
			// Skips elements that order after the pivot and stops on one that orders before it,
			// since that one belongs on the left. Equivalent elements are swapped onto the end of
			// the run, which grows pivotLast.
			for (; greaterFirst < _Last; greaterFirst = greaterFirst + 1) {
				int value = *(int*)greaterFirst;
				if (elw(*(int*)pivotFirst, value)) {
					continue;
				}
				int pivot = *(int*)pivotFirst;
				if (elw(*(int*)greaterFirst, pivot)) {
					break;
				}
				if (pivotLast != greaterFirst) {
					Swap(pivotLast, greaterFirst);
				}
				pivotLast = pivotLast + 1;
			}
			// Mirror scan on the slot just left of greaterLast. Elements before the pivot are
			// skipped, one after it stops the scan, and equivalent ones are swapped into the slot
			// just below the run, so the run grows downward.
			for (; _First < greaterLast; greaterLast = greaterLast - 1) {
				std.yp* candidate = greaterLast - 1;
				int pivot = *(int*)pivotFirst;
				if (elw(*(int*)candidate, pivot)) {
					continue;
				}
				int value = *(int*)candidate;
				if (elw(*(int*)pivotFirst, value)) {
					break;
				}
				pivotFirst = pivotFirst - 1;
				if (pivotFirst != candidate) {
					int swapped = *(int*)pivotFirst;
					*(int*)pivotFirst = *(int*)candidate;
					*(int*)candidate = swapped;
				}
			}
			// The left scan is exhausted while the right scan stopped on a smaller element at
			// greaterFirst, so that element has to cross the run. Two swaps rotate it. Example:
			// with the run in slots 3 and 4 (pivotFirst 3, pivotLast 5) and the smaller element at
			// 6, slot 3 ends up holding it, the run becomes slots 4 and 5, and the element that
			// was at 5 moves to 6.
			if (greaterLast == _First) {
				if (greaterFirst == _Last) {
					break;
				}
				if (pivotLast != greaterFirst) {
					int swapped = *(int*)pivotFirst;
					*(int*)pivotFirst = *(int*)pivotLast;
					*(int*)pivotLast = swapped;
				}
				pivotLast = pivotLast + 1;
				int moved = *(int*)pivotFirst;
				*(int*)pivotFirst = *(int*)greaterFirst;
				*(int*)greaterFirst = moved;
				pivotFirst = pivotFirst + 1;
				greaterFirst = greaterFirst + 1;
			} else if (greaterFirst == _Last) {
				// The right scan is exhausted while the left scan stopped on a larger element at
				// greaterLast - 1. A mirrored pair of swaps moves that element to just past the
				// run and shifts the run left by one slot.
				greaterLast = greaterLast - 1;
				pivotFirst = pivotFirst - 1;
				if (greaterLast != pivotFirst) {
					int swapped = *(int*)greaterLast;
					*(int*)greaterLast = *(int*)pivotFirst;
					*(int*)pivotFirst = swapped;
				}
				pivotLast = pivotLast - 1;
				int moved = *(int*)pivotFirst;
				*(int*)pivotFirst = *(int*)pivotLast;
				*(int*)pivotLast = moved;
			} else {
				// Both scans stopped on misplaced elements, a smaller one at greaterFirst and a
				// larger one at greaterLast - 1. One swap fixes both, and each cursor steps past
				// its slot.
				greaterLast = greaterLast - 1;
				int swapped = *(int*)greaterFirst;
				*(int*)greaterFirst = *(int*)greaterLast;
				*(int*)greaterLast = swapped;
				greaterFirst = greaterFirst + 1;
			}
		}
		((std.yp**)p)[0] = pivotFirst;
		((std.yp**)p)[1] = pivotLast;
		return p;
	}

	/// <summary>
	/// Orders two slots by text. Each slot's int word is used as an address, the ATL.ti 8 bytes
	/// past it goes to jty for a character pointer, and the result is true when jus on the two
	/// pointers returns a negative value. p is not read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsXmlStorageNameLess(j.q.__l2.yh* p, std.yx* value1, std.yx* value2)
	{
		char* secondName = jty((ATL.ti*)(*(int*)value2 + 8));
		return jus(jty((ATL.ti*)(*(int*)value1 + 8)), secondName) < 0;
	}

	/// <summary>
	/// Calls eoa on each slot from p[0] up to, but not including, p[1]. An empty range does
	/// nothing, and no storage is released here.
	/// </summary>
	internal static unsafe void DestroyElements(std.zm* p)
	{
		std.yt* last = ((std.yt**)p)[1];
		std.yt* current = ((std.yt**)p)[0];
		while (current != last) {
			eoa(current);
			current = current + 1;
		}
	}

	/// <summary>
	/// Picks a new capacity. The current capacity is the byte distance between the words at int
	/// offsets 0 and 2, divided by 4. It grows by half again, or goes to _Newsize when that is
	/// larger. 1073741823 is uint.MaxValue / 4, the largest count of 4-byte elements whose byte
	/// size fits in a uint; when adding half would exceed it, _Newsize is returned unchanged.
	/// Example: capacity 10 gives half 5 and 15, so _Newsize 12 yields 15 and _Newsize 20 yields
	/// 20.
	/// </summary>
	internal static unsafe uint CalculateGrowth(std.yw* p, uint _Newsize)
	{
		// Subtraction binds tighter than >>, so this is (end - start) >> 2.
		uint capacity = (uint)(*((int*)p + 2) - *(int*)p >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half) {
			return _Newsize;
		}
		uint geometric = half + capacity;
		uint @as;
		if (geometric >= _Newsize) {
			@as = geometric;
		} else {
			@as = _Newsize;
		}
		return @as;
	}

	internal static unsafe std.yx* Allocate(std.yz* p, uint _Count)
	{
		uint _Bytes = _Count << 2;
		void* block;
		if (1073741823u < _Count) {
			_Bytes = uint.MaxValue;
			block = dlm(_Bytes);
		} else if (_Bytes < 4096u) {
			if (_Bytes != 0u) {
				block = @new(_Bytes);
			} else {
				block = null;
			}
		} else {
			block = dlm(_Bytes);
		}
		return (std.yx*)block;
	}

	/// <summary>
	/// Same capacity rule as the CalculateGrowth for std.yw, reading the same two words.
	/// </summary>
	internal static unsafe uint CalculateGrowth(std.yu* p, uint _Newsize)
	{
		uint capacity = (uint)(*((int*)p + 2) - *(int*)p >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half) {
			return _Newsize;
		}
		uint geometric = half + capacity;
		uint @as;
		if (geometric >= _Newsize) {
			@as = geometric;
		} else {
			@as = _Newsize;
		}
		return @as;
	}

	/// <summary>
	/// Same size routing as the Allocate for std.yz, returning std.yv.
	/// </summary>
	internal static unsafe std.yv* Allocate(std.za* p, uint _Count)
	{
		uint _Bytes = _Count << 2;
		void* block;
		if (1073741823u < _Count) {
			_Bytes = uint.MaxValue;
			block = dlm(_Bytes);
		} else if (_Bytes < 4096u) {
			if (_Bytes != 0u) {
				block = @new(_Bytes);
			} else {
				block = null;
			}
		} else {
			block = dlm(_Bytes);
		}
		return (std.yv*)block;
	}

	/// <summary>
	/// Same capacity rule, with the same overflow fallback to _Newsize.
	/// </summary>
	internal static unsafe uint CalculateGrowth(std.yr* p, uint _Newsize)
	{
		uint capacity = (uint)(*((int*)p + 2) - *(int*)p >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half) {
			return _Newsize;
		}
		uint geometric = half + capacity;
		uint @as;
		if (geometric >= _Newsize) {
			@as = geometric;
		} else {
			@as = _Newsize;
		}
		return @as;
	}

	/// <summary>
	/// Same size routing; zero elements returns null.
	/// </summary>
	internal static unsafe std.zf* Allocate(std.zb* p, uint _Count)
	{
		uint _Bytes = _Count << 2;
		void* block;
		if (1073741823u < _Count) {
			_Bytes = uint.MaxValue;
			block = dlm(_Bytes);
		} else if (_Bytes < 4096u) {
			if (_Bytes != 0u) {
				block = @new(_Bytes);
			} else {
				block = null;
			}
		} else {
			block = dlm(_Bytes);
		}
		return (std.zf*)block;
	}

	/// <summary>
	/// Same capacity rule as above.
	/// </summary>
	internal static unsafe uint CalculateGrowth(std.yq* p, uint _Newsize)
	{
		uint capacity = (uint)(*((int*)p + 2) - *(int*)p >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half) {
			return _Newsize;
		}
		uint geometric = half + capacity;
		uint @as;
		if (geometric >= _Newsize) {
			@as = geometric;
		} else {
			@as = _Newsize;
		}
		return @as;
	}

	/// <summary>
	/// Same size routing; this is the allocation for the std.yp slots that PartitionCityCostIndexes
	/// and the heap routines work on.
	/// </summary>
	internal static unsafe std.yp* Allocate(std.zc* p, uint _Count)
	{
		uint _Bytes = _Count << 2;
		void* block;
		if (1073741823u < _Count) {
			_Bytes = uint.MaxValue;
			block = dlm(_Bytes);
		} else if (_Bytes < 4096u) {
			if (_Bytes != 0u) {
				block = @new(_Bytes);
			} else {
				block = null;
			}
		} else {
			block = dlm(_Bytes);
		}
		return (std.yp*)block;
	}

	/// <summary>
	/// Same capacity rule as above.
	/// </summary>
	internal static unsafe uint CalculateGrowth(std.yo* p, uint _Newsize)
	{
		uint capacity = (uint)(*((int*)p + 2) - *(int*)p >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half) {
			return _Newsize;
		}
		uint geometric = half + capacity;
		uint @as;
		if (geometric >= _Newsize) {
			@as = geometric;
		} else {
			@as = _Newsize;
		}
		return @as;
	}

	/// <summary>
	/// Same size routing, returning std.zg slots, which hold CAddonBasisValues pointers.
	/// </summary>
	internal static unsafe std.zg* Allocate(std.zd* p, uint _Count)
	{
		uint _Bytes = _Count << 2;
		void* block;
		if (1073741823u < _Count) {
			_Bytes = uint.MaxValue;
			block = dlm(_Bytes);
		} else if (_Bytes < 4096u) {
			if (_Bytes != 0u) {
				block = @new(_Bytes);
			} else {
				block = null;
			}
		} else {
			block = dlm(_Bytes);
		}
		return (std.zg*)block;
	}

	/// <summary>
	/// Takes the pointer held by _Right and nulls _Right, so the object has a single holder. Reset
	/// then stores the pointer in p and tears down whatever p held before. When p and _Right are
	/// the same slot, nothing changes.
	/// </summary>
	internal static unsafe std.zg* MoveAssign(std.zg* p, std.zg* _Right)
	{
		if (p != _Right) {
			CAddonBasisValues* value = *(CAddonBasisValues**)_Right;
			*(CAddonBasisValues**)_Right = null;
			Reset(p, value);
		}
		return p;
	}

	/// <summary>
	/// Same capacity rule as above.
	/// </summary>
	internal static unsafe uint CalculateGrowth(std.ym* p, uint _Newsize)
	{
		uint capacity = (uint)(*((int*)p + 2) - *(int*)p >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half) {
			return _Newsize;
		}
		uint geometric = half + capacity;
		uint @as;
		if (geometric >= _Newsize) {
			@as = geometric;
		} else {
			@as = _Newsize;
		}
		return @as;
	}

	/// <summary>
	/// Same size routing, returning std.yn slots.
	/// </summary>
	internal static unsafe std.yn* Allocate(std.ze* p, uint _Count)
	{
		uint _Bytes = _Count << 2;
		void* block;
		if (1073741823u < _Count) {
			_Bytes = uint.MaxValue;
			block = dlm(_Bytes);
		} else if (_Bytes < 4096u) {
			if (_Bytes != 0u) {
				block = @new(_Bytes);
			} else {
				block = null;
			}
		} else {
			block = dlm(_Bytes);
		}
		return (std.yn*)block;
	}

	/// <summary>
	/// Stores the new pointer before tearing down the old object, so p never refers to an object
	/// while it is being destroyed. juz runs on the old object and delete releases it; a null old
	/// pointer skips both calls.
	/// </summary>
	internal static unsafe void Reset(std.zg* p, CAddonBasisValues* _Ptr)
	{
		CAddonBasisValues* previous = *(CAddonBasisValues**)p;
		*(CAddonBasisValues**)p = _Ptr;
		if (previous != null) {
			juz(previous);
			delete(previous, 36u);
		}
	}

	/// <summary>
	/// Samples the range with ewu, treating _Last as the last element, so _Count is one less than
	/// the element count. Above 40 it takes a median of medians: step = (_Count + 1) / 8, three
	/// triples near the start, middle and end, then one more triple of their middle slots. Example:
	/// _Count 48 gives step 6 and triples at offsets 0/6/12, mid-6/mid/mid+6 and 36/42/48, then
	/// 6/mid/42. At 40 or fewer it uses the single triple first/mid/last.
	/// </summary>
	internal static unsafe void GuessMedian(std.yn* _First, std.yn* _Mid, std.yn* _Last, j.m.__l5.xz _Pred)
	{
		int _Count = (int)(_Last - _First);
		if (40 < _Count) {
			int _Step = _Count + 1 >> 3;
			int _TwoSteps = _Step << 1;
			std.yn* _Second = _First + _Step;
			ewu(_First, _Second, _First + _TwoSteps, _Pred);
			ewu(_Mid - _Step, _Mid, _Mid + _Step, _Pred);
			std.yn* _BeforeLast = _Last - _Step;
			ewu(_Last - _TwoSteps, _BeforeLast, _Last, _Pred);
			ewu(_Second, _Mid, _BeforeLast, _Pred);
		} else {
			ewu(_First, _Mid, _Last, _Pred);
		}
	}

	/// <summary>
	/// Moves [_First, _Last) so that it ends at _Dest, working from the back. This means a
	/// destination overlapping the source to the right is not overwritten before it is read. Each
	/// source slot is nulled once its pointer is taken, epl assigns the pointer to the target, and
	/// slots that coincide are left alone. Returns the new start, or _Dest for an empty range.
	/// </summary>
	internal static unsafe std.yn* MoveBackward(std.yn* _First, std.yn* _Last, std.yn* _Dest)
	{
		std.yn* source = _Last;
		std.yn* target = _Dest;
		if (_First != _Last) {
			do {
				source = source - 1;
				target = target - 1;
				if (target != source) {
					CAddonValues* value = *(CAddonValues**)source;
					*(CAddonValues**)source = null;
					epl(target, value);
				}
			} while (source != _First);
		}
		return target;
	}

	/// <summary>
	/// Same sampling as the GuessMedian above, with eww applied to each triple.
	/// </summary>
	internal static unsafe void GuessMedian(std.yn* _First, std.yn* _Mid, std.yn* _Last, j.m.__l7.yb _Pred)
	{
		int _Count = (int)(_Last - _First);
		if (40 < _Count) {
			int _Step = _Count + 1 >> 3;
			int _TwoSteps = _Step << 1;
			std.yn* _Second = _First + _Step;
			eww(_First, _Second, _First + _TwoSteps, _Pred);
			eww(_Mid - _Step, _Mid, _Mid + _Step, _Pred);
			std.yn* _BeforeLast = _Last - _Step;
			eww(_Last - _TwoSteps, _BeforeLast, _Last, _Pred);
			eww(_Second, _Mid, _BeforeLast, _Pred);
		} else {
			eww(_First, _Mid, _Last, _Pred);
		}
	}

	/// <summary>
	/// Same sampling, with ewy applied to each triple.
	/// </summary>
	internal static unsafe void GuessMedian(std.zg* _First, std.zg* _Mid, std.zg* _Last, j.l.__l2.yc _Pred)
	{
		int _Count = (int)(_Last - _First);
		if (40 < _Count) {
			int _Step = _Count + 1 >> 3;
			int _TwoSteps = _Step << 1;
			std.zg* _Second = _First + _Step;
			ewy(_First, _Second, _First + _TwoSteps, _Pred);
			ewy(_Mid - _Step, _Mid, _Mid + _Step, _Pred);
			std.zg* _BeforeLast = _Last - _Step;
			ewy(_Last - _TwoSteps, _BeforeLast, _Last, _Pred);
			ewy(_Second, _Mid, _BeforeLast, _Pred);
		} else {
			ewy(_First, _Mid, _Last, _Pred);
		}
	}

	/// <summary>
	/// Same backward move, handing each pointer to Reset, which tears down whatever the target slot
	/// held.
	/// </summary>
	internal static unsafe std.zg* MoveBackward(std.zg* _First, std.zg* _Last, std.zg* _Dest)
	{
		std.zg* source = _Last;
		std.zg* target = _Dest;
		if (_First != _Last) {
			do {
				source = source - 1;
				target = target - 1;
				if (target != source) {
					CAddonBasisValues* value = *(CAddonBasisValues**)source;
					*(CAddonBasisValues**)source = null;
					Reset(target, value);
				}
			} while (source != _First);
		}
		return target;
	}

	/// <summary>
	/// Same sampling, with exa applied to each triple.
	/// </summary>
	internal static unsafe void GuessMedian(std.zg* _First, std.zg* _Mid, std.zg* _Last, j.k.__l2.ye _Pred)
	{
		int _Count = (int)(_Last - _First);
		if (40 < _Count) {
			int _Step = _Count + 1 >> 3;
			int _TwoSteps = _Step << 1;
			std.zg* _Second = _First + _Step;
			exa(_First, _Second, _First + _TwoSteps, _Pred);
			exa(_Mid - _Step, _Mid, _Mid + _Step, _Pred);
			std.zg* _BeforeLast = _Last - _Step;
			exa(_Last - _TwoSteps, _BeforeLast, _Last, _Pred);
			exa(_Second, _Mid, _BeforeLast, _Pred);
		} else {
			exa(_First, _Mid, _Last, _Pred);
		}
	}

	/// <summary>
	/// Same sampling, with MedianOfThree putting each triple in order.
	/// </summary>
	internal static unsafe void GuessMedian(std.yp* _First, std.yp* _Mid, std.yp* _Last, j.n.__l2.yf _Pred)
	{
		int _Count = (int)(_Last - _First);
		if (40 < _Count) {
			int _Step = _Count + 1 >> 3;
			int _TwoSteps = _Step << 1;
			std.yp* _Second = _First + _Step;
			MedianOfThree(_First, _Second, _First + _TwoSteps, _Pred);
			MedianOfThree(_Mid - _Step, _Mid, _Mid + _Step, _Pred);
			std.yp* _BeforeLast = _Last - _Step;
			MedianOfThree(_Last - _TwoSteps, _BeforeLast, _Last, _Pred);
			MedianOfThree(_Second, _Mid, _BeforeLast, _Pred);
		} else {
			MedianOfThree(_First, _Mid, _Last, _Pred);
		}
	}

	/// <summary>
	/// Fills the hole at _Hole in a heap of _Bottom elements. At each level the child chosen by elw
	/// moves up into the hole, until the hole reaches a leaf. *_Val is then placed through
	/// PushHeap, which sifts it back up no higher than _Top. The left child (_Idx - 1) is taken
	/// when elw(right, left) holds.
	/// </summary>
	internal static unsafe void PopHeapHole(std.yp* _First, int _Hole, int _Bottom, std.yp* _Val, j.n.__l2.yf _Pred)
	{
		int _Top = _Hole;
		int _Idx = _Hole;
		// The loop descends only while the hole is below this index, where both children exist.
		// Example: _Bottom 6 gives 2; from hole 0 the loop compares slots 1 and 2, and if it takes
		// 2 it stops there.
		int _MaxNonLeaf = _Bottom - 1 >> 1;
		if (_Hole < _MaxNonLeaf) {
			do {
				_Idx = _Idx * 2 + 2;
				int leftValue = *(int*)(_First + _Idx - 1);
				if (elw(*(int*)(_First + _Idx), leftValue)) {
					_Idx = _Idx - 1;
				}
				std.yp* source = _First + _Idx;
				std.yp* hole = _First + _Hole;
				if (hole != source) {
					CCityCostIndexValues* value = *(CCityCostIndexValues**)source;
					*(CCityCostIndexValues**)source = null;
					epg(hole, value);
				}
				_Hole = _Idx;
			} while (_Idx < _MaxNonLeaf);
		}
		// With an even _Bottom, the node at _MaxNonLeaf has only one child, at _Bottom - 1, which
		// the loop never reaches. In the example above, slot 5 moves into hole 2 and the hole
		// becomes 5.
		if (_Idx == _MaxNonLeaf && _Bottom % 2 == 0) {
			std.yp* source = _First + _Bottom - 1;
			std.yp* hole = _First + _Hole;
			if (hole != source) {
				CCityCostIndexValues* value = *(CCityCostIndexValues**)source;
				*(CCityCostIndexValues**)source = null;
				epg(hole, value);
			}
			_Hole = _Bottom - 1;
		}
		PushHeap(_First, _Hole, _Top, _Val, _Pred);
	}

	/// <summary>
	/// Same backward move for CCityCostIndexValues slots, using epg for each assignment.
	/// </summary>
	internal static unsafe std.yp* MoveBackward(std.yp* _First, std.yp* _Last, std.yp* _Dest)
	{
		std.yp* source = _Last;
		std.yp* target = _Dest;
		if (_First != _Last) {
			do {
				source = source - 1;
				target = target - 1;
				if (target != source) {
					CCityCostIndexValues* value = *(CCityCostIndexValues**)source;
					*(CCityCostIndexValues**)source = null;
					epg(target, value);
				}
			} while (source != _First);
		}
		return target;
	}

	/// <summary>
	/// Same sampling, with exe applied to each triple.
	/// </summary>
	internal static unsafe void GuessMedian(std.yv* _First, std.yv* _Mid, std.yv* _Last, j.o.__l2.yg _Pred)
	{
		int _Count = (int)(_Last - _First);
		if (40 < _Count) {
			int _Step = _Count + 1 >> 3;
			int _TwoSteps = _Step << 1;
			std.yv* _Second = _First + _Step;
			exe(_First, _Second, _First + _TwoSteps, _Pred);
			exe(_Mid - _Step, _Mid, _Mid + _Step, _Pred);
			std.yv* _BeforeLast = _Last - _Step;
			exe(_Last - _TwoSteps, _BeforeLast, _Last, _Pred);
			exe(_Second, _Mid, _BeforeLast, _Pred);
		} else {
			exe(_First, _Mid, _Last, _Pred);
		}
	}

	/// <summary>
	/// Same backward move for CSpreadsheetSequenceValues slots, using eox.
	/// </summary>
	internal static unsafe std.yv* MoveBackward(std.yv* _First, std.yv* _Last, std.yv* _Dest)
	{
		std.yv* source = _Last;
		std.yv* target = _Dest;
		if (_First != _Last) {
			do {
				source = source - 1;
				target = target - 1;
				if (target != source) {
					CSpreadsheetSequenceValues* value = *(CSpreadsheetSequenceValues**)source;
					*(CSpreadsheetSequenceValues**)source = null;
					eox(target, value);
				}
			} while (source != _First);
		}
		return target;
	}

	/// <summary>
	/// Same sampling, with exg applied to each triple.
	/// </summary>
	internal static unsafe void GuessMedian(std.yx* _First, std.yx* _Mid, std.yx* _Last, j.q.__l2.yh _Pred)
	{
		int _Count = (int)(_Last - _First);
		if (40 < _Count) {
			int _Step = _Count + 1 >> 3;
			int _TwoSteps = _Step << 1;
			std.yx* _Second = _First + _Step;
			exg(_First, _Second, _First + _TwoSteps, _Pred);
			exg(_Mid - _Step, _Mid, _Mid + _Step, _Pred);
			std.yx* _BeforeLast = _Last - _Step;
			exg(_Last - _TwoSteps, _BeforeLast, _Last, _Pred);
			exg(_Second, _Mid, _BeforeLast, _Pred);
		} else {
			exg(_First, _Mid, _Last, _Pred);
		}
	}

	/// <summary>
	/// Same backward move for CXmlStorageValues slots, using eou.
	/// </summary>
	internal static unsafe std.yx* MoveBackward(std.yx* _First, std.yx* _Last, std.yx* _Dest)
	{
		std.yx* source = _Last;
		std.yx* target = _Dest;
		if (_First != _Last) {
			do {
				source = source - 1;
				target = target - 1;
				if (target != source) {
					CXmlStorageValues* value = *(CXmlStorageValues**)source;
					*(CXmlStorageValues**)source = null;
					eou(target, value);
				}
			} while (source != _First);
		}
		return target;
	}

	/// <summary>
	/// Puts the three slots in order under elw with at most three swaps. It orders _First and _Mid,
	/// then _Mid and _Last, and rechecks _First against the new _Mid only when that second swap
	/// happened. Example: slots a, b, c where c orders before b and b before a become b, a, c, then
	/// b, c, a, then c, b, a. Swaps exchange raw words.
	/// </summary>
	internal static unsafe void MedianOfThree(std.yp* _First, std.yp* _Mid, std.yp* _Last, j.n.__l2.yf _Pred)
	{
		int firstValue = *(int*)_First;
		if (elw(*(int*)_Mid, firstValue)) {
			int swapped = *(int*)_Mid;
			*(int*)_Mid = *(int*)_First;
			*(int*)_First = swapped;
		}
		int midValue = *(int*)_Mid;
		if (elw(*(int*)_Last, midValue)) {
			int lastValue = *(int*)_Last;
			*(int*)_Last = *(int*)_Mid;
			*(int*)_Mid = lastValue;
			firstValue = *(int*)_First;
			if (elw(lastValue, firstValue)) {
				int swapped = *(int*)_Mid;
				*(int*)_Mid = *(int*)_First;
				*(int*)_First = swapped;
			}
		}
	}

	/// <summary>
	/// Sifts *_Val up from _Hole toward _Top. While the parent at (_Hole - 1) / 2 satisfies
	/// elw(parent, *_Val), the parent moves down into the hole. Example: _Hole 5 with _Top 0 checks
	/// parent 2 and then parent 0.
	/// </summary>
	internal static unsafe void PushHeap(std.yp* _First, int _Hole, int _Top, std.yp* _Val, j.n.__l2.yf _Pred)
	{
		int _Idx = _Hole - 1 >> 1;
		if (_Top < _Hole) {
			do {
				int value = *(int*)_Val;
				if (!elw(*(int*)(_First + _Idx), value)) {
					break;
				}
				std.yp* source = _First + _Idx;
				std.yp* hole = _First + _Hole;
				if (hole != source) {
					CCityCostIndexValues* moved = *(CCityCostIndexValues**)source;
					*(CCityCostIndexValues**)source = null;
					epg(hole, moved);
				}
				_Hole = _Idx;
				_Idx = _Idx - 1 >> 1;
			} while (_Top < _Hole);
		}
		std.yp* target = _First + _Hole;
		// Places the value in the final hole, nulling _Val first, unless the hole is _Val's own
		// slot.
		if (target != _Val) {
			CCityCostIndexValues* moved = *(CCityCostIndexValues**)_Val;
			*(CCityCostIndexValues**)_Val = null;
			epg(target, moved);
		}
	}

	/// <summary>
	/// Same range walk as the DestroyElements above, calling eol on each std.yn slot.
	/// </summary>
	internal static unsafe void DestroyElements(std.zn* p)
	{
		std.yn* last = ((std.yn**)p)[1];
		std.yn* current = ((std.yn**)p)[0];
		while (current != last) {
			eol(current);
			current = current + 1;
		}
	}

	/// <summary>
	/// Same range walk, calling eth on each std.zg slot.
	/// </summary>
	internal static unsafe void DestroyElements(std.zo* p)
	{
		std.zg* last = ((std.zg**)p)[1];
		std.zg* current = ((std.zg**)p)[0];
		while (current != last) {
			eth(current);
			current = current + 1;
		}
	}

	/// <summary>
	/// Same range walk, calling eof on each std.yp slot.
	/// </summary>
	internal static unsafe void DestroyElements(std.zp* p)
	{
		std.yp* last = ((std.yp**)p)[1];
		std.yp* current = ((std.yp**)p)[0];
		while (current != last) {
			eof(current);
			current = current + 1;
		}
	}

	/// <summary>
	/// Same range walk, calling etg on each std.zf slot.
	/// </summary>
	internal static unsafe void DestroyElements(std.zq* p)
	{
		std.zf* last = ((std.zf**)p)[1];
		std.zf* current = ((std.zf**)p)[0];
		while (current != last) {
			etg(current);
			current = current + 1;
		}
	}

	/// <summary>
	/// Same range walk, calling env on each std.yv slot.
	/// </summary>
	internal static unsafe void DestroyElements(std.zr* p)
	{
		std.yv* last = ((std.yv**)p)[1];
		std.yv* current = ((std.yv**)p)[0];
		while (current != last) {
			env(current);
			current = current + 1;
		}
	}

	/// <summary>
	/// Same range walk, calling enr on each std.yx slot.
	/// </summary>
	internal static unsafe void DestroyElements(std.zs* p)
	{
		std.yx* last = ((std.yx**)p)[1];
		std.yx* current = ((std.yx**)p)[0];
		while (current != last) {
			enr(current);
			current = current + 1;
		}
	}

	/// <summary>
	/// Exchanges the two stored pointers; ownership moves with them and nothing is destroyed.
	/// </summary>
	internal static unsafe void Swap(std.yx* p, std.yx* _Right)
	{
		CXmlStorageValues* r = *(CXmlStorageValues**)p;
		*(CXmlStorageValues**)p = *(CXmlStorageValues**)_Right;
		*(CXmlStorageValues**)_Right = r;
	}

	/// <summary>
	/// Same exchange, for CCityCostIndexValues slots.
	/// </summary>
	internal static unsafe void Swap(std.yp* p, std.yp* _Right)
	{
		CCityCostIndexValues* r = *(CCityCostIndexValues**)p;
		*(CCityCostIndexValues**)p = *(CCityCostIndexValues**)_Right;
		*(CCityCostIndexValues**)_Right = r;
	}

	/// <summary>
	/// Returns p unchanged; other is not read.
	/// </summary>
	internal static unsafe CEstimateService* ReturnEstimateService(CEstimateService* p, CEstimateService* other)
	{
		return p;
	}

	/// <summary>
	/// Also returns p unchanged without reading other.
	/// </summary>
	internal static unsafe CEstimateService* ReturnSharedEstimateService(CEstimateService* p, CEstimateService* other)
	{
		return p;
	}

	/// <summary>
	/// Runs the named stored procedure for a data source and discards its result. The command is
	/// disposed in an inner finally, before the connection's outer finally runs.
	/// </summary>
	internal static unsafe void ExecuteStoredProcedure(CDataSourceInfo* dataSourceInfo, string storedProcedureName)
	{
		msclr.au connection = null;
		msclr.av command = null;
		DorriVia.ConnectionInfo connectionInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
		// dlt fills connection from connectionInfo. If it throws, the try below is never entered
		// and nothing here needs disposing.
		dlt(ref connection, connectionInfo);
		try {
			// dlv builds command for storedProcedureName on the SqlConnection that connection
			// holds.
			dlv(ref command, connectionInfo, connection.@get(), storedProcedureName);
			try {
				// The affected-row count returned by ExecuteNonQuery is ignored.
				command.op_MemberSelection().ExecuteNonQuery();
			} finally {
				command.Dispose();
			}
		} finally {
			connection.Dispose();
		}
	}

	/// <summary>
	/// Creates a string DataColumn that rejects DBNull and any value longer than maximumLength
	/// characters. Passing -1 leaves the length unchecked.
	/// </summary>
	internal static System.Data.DataColumn CreateRequiredStringColumn(string name, int maximumLength)
	{
		System.Data.DataColumn column;
		column = new System.Data.DataColumn(name, typeof(string));
		column.MaxLength = maximumLength;
		column.AllowDBNull = false;
		return column;
	}

	/// <summary>
	/// Reads only column 0 of the current row. DBNull, zero and negative values all give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasPositiveValue(System.Data.SqlClient.SqlDataReader reader)
	{
		if (reader.IsDBNull(0)) {
			return false;
		}
		return reader.GetInt32(0) > 0;
	}

	/// <summary>
	/// Runs the takeoff-audit cleanup procedure through ExecuteStoredProcedure.
	/// </summary>
	internal static unsafe void DeleteUnreferencedTakeoffAudits(CDataSourceInfo* dataSourceInfo)
	{
		ExecuteStoredProcedure(dataSourceInfo, "[dbo].[est_TakeoffAudit_DeleteUnreferenced]");
	}

	/// <summary>
	/// Runs the overline cleanup procedure through ExecuteStoredProcedure.
	/// </summary>
	internal static unsafe void DeleteUnusedOverlines(CDataSourceInfo* dataSourceInfo)
	{
		ExecuteStoredProcedure(dataSourceInfo, "[dbo].[est_Overline_DeleteUnused]");
	}

	/// <summary>
	/// Adds the estimate's connection to info, keyed by the id juy returns; ids of zero or below
	/// add nothing. The indexer replaces any entry already stored under that id.
	/// </summary>
	internal static unsafe void AddEstimateConnection(CDataSourceInfo* estimateDataSourceInfo, DorriVia.Data.MergeEstimatesInfo info)
	{
		int estimateId = juy(estimateDataSourceInfo);
		if (estimateId > 0) {
			IDictionary<int, DorriVia.EstimateConnectionInfo> connections = info.EstimateConnections;
			// The cast through object throws InvalidCastException if the converted info is not an
			// EstimateConnectionInfo.
			DorriVia.EstimateConnectionInfo connectionInfo = (DorriVia.EstimateConnectionInfo)(object)DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(estimateDataSourceInfo);
			connections[estimateId] = connectionInfo;
		}
	}

	/// <summary>
	/// Compares the words at int offsets 1 and 2 of p. When they differ, ezn takes r; when they are
	/// equal, fgq is called with the offset-1 word as well.
	/// </summary>
	internal static unsafe std.aaz* EmplaceBack(std.aay* p, std.aaz* r)
	{
		int last = *((int*)p + 1);
		if (*((int*)p + 2) != last) {
			return ezn(p, r);
		}
		return fgq(p, last, r);
	}

	/// <summary>
	/// Same branch on offsets 1 and 2, calling ezp or fgr.
	/// </summary>
	internal static unsafe std.abb* EmplaceBack(std.aba* p, std.abb* r)
	{
		int last = *((int*)p + 1);
		if (*((int*)p + 2) != last) {
			return ezp(p, r);
		}
		return fgr(p, last, r);
	}

	/// <summary>
	/// Same branch on offsets 1 and 2, calling ezr or fgs.
	/// </summary>
	internal static unsafe std.abd* EmplaceBack(std.abc* p, std.abd* r)
	{
		int last = *((int*)p + 1);
		if (*((int*)p + 2) != last) {
			return ezr(p, r);
		}
		return fgs(p, last, r);
	}

	/// <summary>
	/// Merges estimates described by options through a database strategy.
	/// </summary>
	internal static unsafe void MergeEstimates(CMergeEstimateOptionValues* options)
	{
		// The data source description sits 140 bytes into options. Its DBConnectionInfo builds
		// both the factory and the strategy.
		DorriVia.EstimateDBConnectionInfo connectionInfo = ((DorriVia.EstimateConnectionInfo)(object)DorriVia.SdkConnectionHelper.ConvertToConnectionInfo((CDataSourceInfo*)((byte*)options + 140))).DBConnectionInfo;
		msclr.zt factory = new msclr.zt(((DorriVia.DBConnectionInfo)connectionInfo).CreateServiceStrategyFactory());
		// Creating the strategy, building info with ezs and merging all happen inside the try, so
		// the factory wrapper is disposed even if any of them throws.
		try {
			DorriVia.Data.IEstimateDBServiceStrategy strategy = factory.op_MemberSelection().CreateEstimateDBServiceStrategy(connectionInfo);
			DorriVia.Data.MergeEstimatesInfo info = ezs(options);
			strategy.MergeEstimates(info);
		} finally {
			((IDisposable)factory).Dispose();
		}
	}

	/// <summary>
	/// Writes the next item sequence number returned by the stored procedure into *result.
	/// </summary>
	internal static unsafe void SelectNextItemSequenceNumber(CDataSourceInfo* dataSourceInfo, int* result)
	{
		msclr.au connection = null;
		msclr.av command = null;
		*result = -1;
		DorriVia.ConnectionInfo connectionInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
		dlt(ref connection, connectionInfo);
		try {
			string storedProcedureName = "[dbo].[est_Estimate_SelectNextItemSequenceNumber]";
			System.Data.SqlClient.SqlConnection sqlConnection = connection.@get();
			dlv(ref command, connectionInfo, sqlConnection, storedProcedureName);
			// ExecuteScalar's object is unboxed to int, so a null or DBNull scalar, or a value of
			// another type, throws and leaves -1.
			try {
				*result = (int)command.op_MemberSelection().ExecuteScalar();
			} finally {
				command.Dispose();
			}
		} finally {
			connection.Dispose();
		}
	}
}
