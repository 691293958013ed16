/*
 * Two kinds of helpers share this partial class. The first works on arrays of four-byte slots that
 * hold pointers: a heap sift-up that moves pointers between slots, walks over a begin/end pair
 * that call a per-element routine, and pointer swaps. The second copies fields from native value
 * structs into a SqlParameterCollection, reading each field at a fixed byte offset. These builders
 * add the row Id only for updates and extra fields only for estimates, then make an
 * entity-specific call that gets the same collection, struct and insert flag. Matching column
 * methods add either the estimate or the standard table-valued-parameter column set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DorriVia.Sdk;
using DorriVia.Sdk.Extensions;
using System.ComponentModel.Composition;

internal partial class Module1
{
	/// <summary>
	/// Sifts a pointer up a binary heap stored in four-byte slots starting at _First. Starting from
	/// index _Hole, each parent is moved down into the hole while fvz(parent, value) returns true
	/// and the hole stays above _Top. The pointer in _Val is then stored in the final hole. Slots
	/// are read and written through int, which matches a 32-bit pointer layout.
	/// </summary>
	internal static unsafe void PushHeapDetailValues(std.afn* _First, int _Hole, int _Top, std.afn* _Val, ad.af.__l2.afe _Pred)
	{
		// The parent index is (_Hole - 1) / 2, because subtraction binds tighter than the shift;
		// for _Hole = 5 this gives 2.
		int p = _Hole - 1 >> 1;
		std.afn* r, t, hole;
		CTotalsPageTemplateDetailValues* _Tmp1;
		// When _Hole is already at or below _Top, nothing is compared and the value goes straight
		// into the slot at _Hole.
		if (_Top < _Hole)
		{
			CTotalsPageTemplateDetailValues* moved;
			do
			{
				// This is re-read from _Val on each pass. _Val is only cleared after the loop, so
				// it still holds the pointer being placed.
				int valuePtr = *(int*)_Val;
				// The first parent for which fvz returns false stops the climb, leaving the hole
				// just below that parent.
				if (fvz(*(int*)((byte*)_First + p * 4), valuePtr) == false)
				{
					break;
				}
				r = (std.afn*)((byte*)_First + p * 4);
				hole = (std.afn*)((byte*)_First + _Hole * 4);
				// The move is skipped when the hole and the parent are the same slot.
				if (hole != r)
				{
					// The parent slot is zeroed before fzq gets its pointer, so the pointer is not
					// left in two slots. The emptied parent slot becomes the new hole.
					moved = (CTotalsPageTemplateDetailValues*)*(int*)r;
					*(int*)r = 0;
					fzq(hole, moved);
				}
				// This climbs one level. With _Hole = 5 and _Top = 0, the hole goes 5, 2, 0, and
				// the loop ends once _Hole is no longer above _Top.
				_Hole = p;
				p = p - 1 >> 1;
			} while (!(_Top >= _Hole));
		}
		// t is the final hole, where the pending value belongs.
		t = (std.afn*)((byte*)_First + _Hole * 4);
		// If _Val already points at that slot, the value is in place and is left alone. Otherwise
		// _Val is zeroed and its pointer is handed to fzq for the hole, the same move the loop
		// makes.
		if (t != _Val)
		{
			_Tmp1 = (CTotalsPageTemplateDetailValues*)*(int*)_Val;
			*(int*)_Val = 0;
			fzq(t, _Tmp1);
		}
	}

	/// <summary>
	/// Walks a begin/end pair of slot pointers stored at offsets 0 and 4 of the structure. It calls
	/// fyl on each four-byte element from begin up to, but not including, end. When begin equals
	/// end, no call is made. Only the elements are visited; the begin and end words are not
	/// changed.
	/// </summary>
	internal static unsafe void DestroyVectorElements(std.afs* p)
	{
		// The end pointer at offset 4 is read once before the loop, so the walk covers the range
		// as it stood on entry.
		std.afo* r, t = *(std.afo**)((byte*)p + 4);
		r = *(std.afo**)p;
		if (r != t)
		{
			// r advances by one four-byte slot per pass. The earlier check keeps this do-while
			// from running on an empty range.
			do
			{
				fyl(r);
				r = (std.afo*)((byte*)r + 4);
			} while (!(r == t));
		}
	}

	/// <summary>
	/// This is the same walk as DestroyVectorElements over a begin/end pair at offsets 0 and 4,
	/// calling fwn on each element. An empty range makes no calls.
	/// </summary>
	internal static unsafe void DestroyTemplateValueElements(std.aft* p)
	{
		std.afi* r, t = *(std.afi**)((byte*)p + 4);
		r = *(std.afi**)p;
		if (r != t)
		{
			do
			{
				fwn(r);
				r = (std.afi*)((byte*)r + 4);
			} while (!(r == t));
		}
	}

	/// <summary>
	/// This is the same walk again, calling fyk on each slot. These slots have the element type
	/// that PushHeapDetailValues and SwapTemplateDetailValues move.
	/// </summary>
	internal static unsafe void DestroyTemplateDetailValueElements(std.afu* p)
	{
		std.afn* r, t = *(std.afn**)((byte*)p + 4);
		r = *(std.afn**)p;
		if (r != t)
		{
			do
			{
				fyk(r);
				r = (std.afn*)((byte*)r + 4);
			} while (!(r == t));
		}
	}

	/// <summary>
	/// Exchanges the pointers held in two detail-values slots. Unlike the heap moves, no slot is
	/// zeroed and no routine is called, so neither pointed-to object is touched. Passing the same
	/// slot twice leaves it unchanged.
	/// </summary>
	internal static unsafe void SwapTemplateDetailValues(std.afn* p, std.afn* _Right)
	{
		CTotalsPageTemplateDetailValues* _Tmp = (CTotalsPageTemplateDetailValues*)*(int*)p;
		*(int*)p = *(int*)_Right;
		*(int*)_Right = (int)_Tmp;
	}

	/// <summary>
	/// This is the same exchange for slots that hold template-values pointers, the element kind
	/// that DestroyTemplateValueElements walks.
	/// </summary>
	internal static unsafe void SwapTemplateValues(std.afi* p, std.afi* _Right)
	{
		CTotalsPageTemplateValues* _Tmp = (CTotalsPageTemplateValues*)*(int*)p;
		*(int*)p = *(int*)_Right;
		*(int*)_Right = (int)_Tmp;
	}

	/// <summary>
	/// Adds one parameter per field of a CAddonValues struct, reading each field at a fixed byte
	/// offset, so the offsets must stay in step with the struct's native layout. The Id at offset
	/// 20 is sent only when isInsert is false. Both branches send the same 27 fields, AddonNumber
	/// through IsBaseRateOnly; the estimate branch adds eight more. The last step passes the
	/// collection, the struct and isInsert, but not isEstimate, to ghe.
	/// </summary>
	internal static unsafe void AddAddonParameters(System.Data.SqlClient.SqlParameterCollection parameters, CAddonValues * value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (! isInsert)
		{
			CParameterHelper.Add(parameters, "AddonId", *(int*)((byte*)value + 20));
		}
		if (isEstimate)
		{
			CParameterHelper.Add(parameters, "AddonNumber", *(int*)((byte*)value + 24));
			// Text fields go through the overload that takes the member's address and a length
			// limit, such as 50 here and 3 for JcCat.
			CParameterHelper.Add(parameters, "Description", (ATL.aw*)((byte*)value + 28), 50);
			// Flags are single bytes read with Marshal.ReadByte, so any nonzero byte becomes true.
			CParameterHelper.Add(parameters, "Allocate", Marshal.ReadByte((IntPtr)value + 32) != 0);
			CParameterHelper.Add(parameters, "JcCostCode", (ATL.aw*)((byte*)value + 36), 20);
			CParameterHelper.Add(parameters, "JcCat", (ATL.aw*)((byte*)value + 40), 3);
			CParameterHelper.Add(parameters, "CriteriaBasis", (ATL.aw*)((byte*)value + 44), 1);
			CParameterHelper.Add(parameters, "CriteriaSelection", (ATL.aw*)((byte*)value + 48), 5);
			// SubcategoryId goes through AddNullable, so the helper, not this method, decides
			// whether it is sent as a value or as null.
			CParameterHelper.AddNullable(parameters, "SubcategoryId", *(int*)((byte*)value + 52));
			CParameterHelper.Add(parameters, "IsTaxableOnly", Marshal.ReadByte((IntPtr)value + 56) != 0);
			// Doubles sit on eight-byte boundaries. After the one-byte flag at 56, Rate starts at
			// 64, leaving bytes 57 to 63 unread.
			CParameterHelper.Add(parameters, "Rate", *(double*)((byte*)value + 64));
			CParameterHelper.Add(parameters, "PercentOrDollar", (ATL.aw*)((byte*)value + 72), 1);
			CParameterHelper.Add(parameters, "BreakAmount", *(double*)((byte*)value + 80));
			CParameterHelper.Add(parameters, "RangeChoice", (ATL.aw*)((byte*)value + 88), 1);
			CParameterHelper.Add(parameters, "RangeWbsName", (ATL.aw*)((byte*)value + 92), 20);
			CParameterHelper.Add(parameters, "RangeMinValue", (ATL.aw*)((byte*)value + 96), 50);
			CParameterHelper.Add(parameters, "RangeMaxValue", (ATL.aw*)((byte*)value + 100), 50);
			CParameterHelper.Add(parameters, "BondPercent1", *(double*)((byte*)value + 104));
			CParameterHelper.Add(parameters, "BondAmount1", *(double*)((byte*)value + 112));
			CParameterHelper.Add(parameters, "BondPercent2", *(double*)((byte*)value + 120));
			CParameterHelper.Add(parameters, "BondAmount2", *(double*)((byte*)value + 128));
			CParameterHelper.Add(parameters, "BondPercent3", *(double*)((byte*)value + 136));
			CParameterHelper.Add(parameters, "BondAmount3", *(double*)((byte*)value + 144));
			CParameterHelper.Add(parameters, "BondPercent4", *(double*)((byte*)value + 152));
			CParameterHelper.Add(parameters, "BondAmount4", *(double*)((byte*)value + 160));
			CParameterHelper.Add(parameters, "BondPercent5", *(double*)((byte*)value + 168));
			CParameterHelper.Add(parameters, "BondAmount5", *(double*)((byte*)value + 176));
			// IsBaseRateOnly and IsRecalcNeeded are adjacent bytes at 184 and 185. The next
			// double, SpreadSheetBaseAmount, is aligned at 192.
			CParameterHelper.Add(parameters, "IsBaseRateOnly", Marshal.ReadByte((IntPtr)value + 184) != 0);
			// From here to the end of the branch are the estimate-only fields; the standard branch
			// stops at IsBaseRateOnly.
			CParameterHelper.Add(parameters, "IsRecalcNeeded", Marshal.ReadByte((IntPtr)value + 185) != 0);
			CParameterHelper.Add(parameters, "SpreadSheetBaseAmount", *(double*)((byte*)value + 192));
			CParameterHelper.Add(parameters, "AddonAmount", *(double*)((byte*)value + 200));
			CParameterHelper.Add(parameters, "AddonType", *(int*)((byte*)value + 208));
			CParameterHelper.Add(parameters, "IsBasisOnly", Marshal.ReadByte((IntPtr)value + 212) != 0);
			CParameterHelper.Add(parameters, "Ordinality", *(int*)((byte*)value + 216));
			CParameterHelper.Add(parameters, "RangeAmount", *(double*)((byte*)value + 224));
			// ParentDataSourceId, like SubcategoryId, goes through AddNullable.
			CParameterHelper.AddNullable(parameters, "ParentDataSourceId", *(int*)((byte*)value + 232));
		}
		else
		{
			// The standard path makes the same reads as the estimate branch up to offset 184,
			// field for field. Any offset change in the shared part must be made in both branches.
			CParameterHelper.Add(parameters, "AddonNumber", *(int*)((byte*)value + 24));
			CParameterHelper.Add(parameters, "Description", (ATL.aw*)((byte*)value + 28), 50);
			CParameterHelper.Add(parameters, "Allocate", Marshal.ReadByte((IntPtr)value + 32) != 0);
			CParameterHelper.Add(parameters, "JcCostCode", (ATL.aw*)((byte*)value + 36), 20);
			CParameterHelper.Add(parameters, "JcCat", (ATL.aw*)((byte*)value + 40), 3);
			CParameterHelper.Add(parameters, "CriteriaBasis", (ATL.aw*)((byte*)value + 44), 1);
			CParameterHelper.Add(parameters, "CriteriaSelection", (ATL.aw*)((byte*)value + 48), 5);
			CParameterHelper.AddNullable(parameters, "SubcategoryId", *(int*)((byte*)value + 52));
			CParameterHelper.Add(parameters, "IsTaxableOnly", Marshal.ReadByte((IntPtr)value + 56) != 0);
			CParameterHelper.Add(parameters, "Rate", *(double*)((byte*)value + 64));
			CParameterHelper.Add(parameters, "PercentOrDollar", (ATL.aw*)((byte*)value + 72), 1);
			CParameterHelper.Add(parameters, "BreakAmount", *(double*)((byte*)value + 80));
			CParameterHelper.Add(parameters, "RangeChoice", (ATL.aw*)((byte*)value + 88), 1);
			CParameterHelper.Add(parameters, "RangeWbsName", (ATL.aw*)((byte*)value + 92), 20);
			CParameterHelper.Add(parameters, "RangeMinValue", (ATL.aw*)((byte*)value + 96), 50);
			CParameterHelper.Add(parameters, "RangeMaxValue", (ATL.aw*)((byte*)value + 100), 50);
			CParameterHelper.Add(parameters, "BondPercent1", *(double*)((byte*)value + 104));
			CParameterHelper.Add(parameters, "BondAmount1", *(double*)((byte*)value + 112));
			CParameterHelper.Add(parameters, "BondPercent2", *(double*)((byte*)value + 120));
			CParameterHelper.Add(parameters, "BondAmount2", *(double*)((byte*)value + 128));
			CParameterHelper.Add(parameters, "BondPercent3", *(double*)((byte*)value + 136));
			CParameterHelper.Add(parameters, "BondAmount3", *(double*)((byte*)value + 144));
			CParameterHelper.Add(parameters, "BondPercent4", *(double*)((byte*)value + 152));
			CParameterHelper.Add(parameters, "BondAmount4", *(double*)((byte*)value + 160));
			CParameterHelper.Add(parameters, "BondPercent5", *(double*)((byte*)value + 168));
			CParameterHelper.Add(parameters, "BondAmount5", *(double*)((byte*)value + 176));
			CParameterHelper.Add(parameters, "IsBaseRateOnly", Marshal.ReadByte((IntPtr)value + 184) != 0);
		}
		// This runs after every field parameter has been added, for inserts and updates and in
		// both modes.
		ghe(parameters, value, isInsert);
	}

	/// <summary>
	/// Picks the table-valued-parameter column set from either the estimate or the standard addon
	/// type. This mirrors the estimate/standard choice made in AddAddonParameters.
	/// </summary>
	internal static void AddAddonColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (isEstimate)
		{
			columns.AddRange(DorriVia.Data.EntityValues.EstimateAddonValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			columns.AddRange(DorriVia.Data.EntityValues.StandardDBAddonValues.StandardDbCreateTableValuedParameterColumns());
		}
	}

	/// <summary>
	/// Both modes send the same fields: the Id at offset 4 on updates, then ParentAddonNumber and
	/// ChildAddonNumber, followed by ghf.
	/// </summary>
	internal static unsafe void AddAddonBasisParameters(System.Data.SqlClient.SqlParameterCollection parameters, CAddonBasisValues * value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (! isInsert)
		{
			CParameterHelper.Add(parameters, "AddonBasisId", *(int*)((byte*)value + 4));
		}
		CParameterHelper.Add(parameters, "ParentAddonNumber", *(int*)((byte*)value + 8));
		CParameterHelper.Add(parameters, "ChildAddonNumber", *(int*)((byte*)value + 12));
		ghf(parameters, value, isInsert);
	}

	/// <summary>
	/// Both column sets come from AddonBasisValues, through its estimate or its standard factory.
	/// </summary>
	internal static void AddAddonBasisColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (isEstimate)
		{
			columns.AddRange(DorriVia.Data.EntityValues.AddonBasisValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			columns.AddRange(DorriVia.Data.EntityValues.AddonBasisValues.StandardDbCreateTableValuedParameterColumns());
		}
	}

	/// <summary>
	/// CompanyId is passed as the address of a CGuid member at offset 8 rather than as a read
	/// value. Note is sent with length -1 instead of a fixed bound.
	/// </summary>
	internal static unsafe void AddAddressBookCompanyParameters(System.Data.SqlClient.SqlParameterCollection parameters, CAddressBookCompanyValues * value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (! isInsert)
		{
			CParameterHelper.Add(parameters, "AddressBookCompanyId", *(int*)((byte*)value + 4));
		}
		CParameterHelper.Add(parameters, "CompanyId", (CGuid*)((byte*)value + 8));
		CParameterHelper.Add(parameters, "Note", (ATL.aw*)((byte*)value + 28), -1);
		ghg(parameters, value, isInsert);
	}

	/// <summary>
	/// The estimate column set is added in both modes.
	/// </summary>
	internal static void AddAddressBookCompanyColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		columns.AddRange(DorriVia.Data.EntityValues.AddressBookCompanyValues.EstimateDbCreateTableValuedParameterColumns());
	}

	/// <summary>
	/// Alternate rows have one field list. UnitName is a nullable string bounded at 8 characters
	/// and AlternateStatusId is a nullable int; both go through AddNullable.
	/// </summary>
	internal static unsafe void AddAlternateParameters(System.Data.SqlClient.SqlParameterCollection parameters, CAlternateValues * value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (! isInsert)
		{
			CParameterHelper.Add(parameters, "AlternateId", *(int*)((byte*)value + 12));
		}
		CParameterHelper.Add(parameters, "Name", (ATL.aw*)((byte*)value + 16), 50);
		CParameterHelper.Add(parameters, "Description", (ATL.aw*)((byte*)value + 20), 260);
		CParameterHelper.AddNullable(parameters, "UnitName", (ATL.aw*)((byte*)value + 24), 8);
		CParameterHelper.AddNullable(parameters, "AlternateStatusId", *(int*)((byte*)value + 28));
		CParameterHelper.Add(parameters, "Note", (ATL.aw*)((byte*)value + 32), -1);
		ghh(parameters, value, isInsert);
	}

	/// <summary>
	/// The estimate column set is added in both modes.
	/// </summary>
	internal static void AddAlternateColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		columns.AddRange(DorriVia.Data.EntityValues.AlternateValues.EstimateDbCreateTableValuedParameterColumns());
	}

	/// <summary>
	/// Included is a one-byte flag at 12 and Order a four-byte int at 16. Note at 20 is sent with
	/// length -1.
	/// </summary>
	internal static unsafe void AddAlternateStatusParameters(System.Data.SqlClient.SqlParameterCollection parameters, CAlternateStatusValues * value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (! isInsert)
		{
			CParameterHelper.Add(parameters, "AlternateStatusId", *(int*)((byte*)value + 4));
		}
		CParameterHelper.Add(parameters, "Name", (ATL.aw*)((byte*)value + 8), 50);
		CParameterHelper.Add(parameters, "Included", Marshal.ReadByte((IntPtr)value + 12) != 0);
		CParameterHelper.Add(parameters, "Order", *(int*)((byte*)value + 16));
		CParameterHelper.Add(parameters, "Note", (ATL.aw*)((byte*)value + 20), -1);
		ghi(parameters, value, isInsert);
	}

	internal static void AddAlternateStatusColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		columns.AddRange(DorriVia.Data.EntityValues.AlternateStatusValues.EstimateDbCreateTableValuedParameterColumns());
	}

	/// <summary>
	/// Assembly rows share twelve fields, Name through AuditDate, in both modes. The estimate
	/// branch adds six more after AuditDate, then ghj runs in either case.
	/// </summary>
	internal static unsafe void AddAssemblyParameters(System.Data.SqlClient.SqlParameterCollection parameters, CAssemblyValues * value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (! isInsert)
		{
			CParameterHelper.Add(parameters, "AssemblyId", *(int*)((byte*)value + 20));
		}
		if (isEstimate)
		{
			CParameterHelper.Add(parameters, "Name", (ATL.aw*)((byte*)value + 24), 20);
			CParameterHelper.Add(parameters, "Description", (ATL.aw*)((byte*)value + 28), 260);
			CParameterHelper.Add(parameters, "IsGroup", Marshal.ReadByte((IntPtr)value + 32) != 0);
			CParameterHelper.AddNullable(parameters, "UnitName", (ATL.aw*)((byte*)value + 36), 8);
			CParameterHelper.Add(parameters, "Note", (ATL.aw*)((byte*)value + 40), -1);
			CParameterHelper.Add(parameters, "Calculation", (ATL.aw*)((byte*)value + 44), 200);
			CParameterHelper.Add(parameters, "ProdRate", *(double*)((byte*)value + 48));
			CParameterHelper.AddNullable(parameters, "ProdRateUnitName", (ATL.aw*)((byte*)value + 56), 8);
			CParameterHelper.Add(parameters, "AttachNotesToItems", Marshal.ReadByte((IntPtr)value + 60) != 0);
			CParameterHelper.Add(parameters, "HelpTypeCode", *(int*)((byte*)value + 64));
			CParameterHelper.Add(parameters, "HelpAttachment", (ATL.aw*)((byte*)value + 68), -1);
			// AuditDate passes the address of the COleDateTime member at 72. The next field read
			// is the flag at 84.
			CParameterHelper.Add(parameters, "AuditDate", (ATL.COleDateTime*)((byte*)value + 72));
			// Estimate-only fields start here: two adjacent flag bytes at 84 and 85, then
			// AssemblyQuantity aligned at 88.
			CParameterHelper.Add(parameters, "IsTakenOff", Marshal.ReadByte((IntPtr)value + 84) != 0);
			CParameterHelper.Add(parameters, "IsFromDatabase", Marshal.ReadByte((IntPtr)value + 85) != 0);
			CParameterHelper.Add(parameters, "AssemblyQuantity", *(double*)((byte*)value + 88));
			// TakeoffAuditId and ParentDataSourceId go through AddNullable, while
			// CombinedAssemblyId uses the plain int overload.
			CParameterHelper.AddNullable(parameters, "TakeoffAuditId", *(int*)((byte*)value + 96));
			CParameterHelper.Add(parameters, "CombinedAssemblyId", *(int*)((byte*)value + 100));
			CParameterHelper.AddNullable(parameters, "ParentDataSourceId", *(int*)((byte*)value + 104));
		}
		else
		{
			// The standard path repeats the shared twelve reads at the same offsets.
			CParameterHelper.Add(parameters, "Name", (ATL.aw*)((byte*)value + 24), 20);
			CParameterHelper.Add(parameters, "Description", (ATL.aw*)((byte*)value + 28), 260);
			CParameterHelper.Add(parameters, "IsGroup", Marshal.ReadByte((IntPtr)value + 32) != 0);
			CParameterHelper.AddNullable(parameters, "UnitName", (ATL.aw*)((byte*)value + 36), 8);
			CParameterHelper.Add(parameters, "Note", (ATL.aw*)((byte*)value + 40), -1);
			CParameterHelper.Add(parameters, "Calculation", (ATL.aw*)((byte*)value + 44), 200);
			CParameterHelper.Add(parameters, "ProdRate", *(double*)((byte*)value + 48));
			CParameterHelper.AddNullable(parameters, "ProdRateUnitName", (ATL.aw*)((byte*)value + 56), 8);
			CParameterHelper.Add(parameters, "AttachNotesToItems", Marshal.ReadByte((IntPtr)value + 60) != 0);
			CParameterHelper.Add(parameters, "HelpTypeCode", *(int*)((byte*)value + 64));
			CParameterHelper.Add(parameters, "HelpAttachment", (ATL.aw*)((byte*)value + 68), -1);
			CParameterHelper.Add(parameters, "AuditDate", (ATL.COleDateTime*)((byte*)value + 72));
		}
		ghj(parameters, value, isInsert);
	}

	/// <summary>
	/// Estimate and standard columns come from two different assembly value types.
	/// </summary>
	internal static void AddAssemblyColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (isEstimate)
		{
			columns.AddRange(DorriVia.Data.EntityValues.EstimateAssemblyValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			columns.AddRange(DorriVia.Data.EntityValues.StandardDBAssemblyValues.StandardDbCreateTableValuedParameterColumns());
		}
	}

	/// <summary>
	/// The modes differ only in ParentDataSourceId at offset 32, which is sent for estimates. Data
	/// is sent with length -1.
	/// </summary>
	internal static unsafe void AddAssemblyAttachmentParameters(System.Data.SqlClient.SqlParameterCollection parameters, CAssemblyAttachmentValues * value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (! isInsert)
		{
			CParameterHelper.Add(parameters, "AssemblyAttachmentId", *(int*)((byte*)value + 16));
		}
		if (isEstimate)
		{
			CParameterHelper.Add(parameters, "AssemblyId", *(int*)((byte*)value + 20));
			CParameterHelper.Add(parameters, "Name", (ATL.aw*)((byte*)value + 24), 100);
			CParameterHelper.Add(parameters, "Data", (ATL.aw*)((byte*)value + 28), -1);
			CParameterHelper.AddNullable(parameters, "ParentDataSourceId", *(int*)((byte*)value + 32));
		}
		else
		{
			CParameterHelper.Add(parameters, "AssemblyId", *(int*)((byte*)value + 20));
			CParameterHelper.Add(parameters, "Name", (ATL.aw*)((byte*)value + 24), 100);
			CParameterHelper.Add(parameters, "Data", (ATL.aw*)((byte*)value + 28), -1);
		}
		ghk(parameters, value, isInsert);
	}

	internal static void AddAssemblyAttachmentColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (isEstimate)
		{
			columns.AddRange(DorriVia.Data.EntityValues.AssemblyAttachmentValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			columns.AddRange(DorriVia.Data.EntityValues.AssemblyAttachmentValues.StandardDbCreateTableValuedParameterColumns());
		}
	}

	/// <summary>
	/// One field list serves both modes. PhaseCode, ItemCode, Formula, ItemTableName and
	/// SelectAtTakeoffUnitOfMeasure go through AddNullable, while Calculation and
	/// SelectAtTakeoffDescription use the plain string overload.
	/// </summary>
	internal static unsafe void AddAssemblyDetailParameters(System.Data.SqlClient.SqlParameterCollection parameters, CAssemblyDetailValues * value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (! isInsert)
		{
			CParameterHelper.Add(parameters, "AssemblyDetailId", *(int*)((byte*)value + 12));
		}
		CParameterHelper.Add(parameters, "AssemblyId", *(int*)((byte*)value + 16));
		CParameterHelper.AddNullable(parameters, "PhaseCode", (ATL.aw*)((byte*)value + 20), 20);
		CParameterHelper.AddNullable(parameters, "ItemCode", (ATL.aw*)((byte*)value + 24), 15);
		CParameterHelper.Add(parameters, "Ordinality", *(int*)((byte*)value + 28));
		// Factor is a double at 32, right after the int Ordinality at 28, so no padding falls
		// between them.
		CParameterHelper.Add(parameters, "Factor", *(double*)((byte*)value + 32));
		CParameterHelper.Add(parameters, "CalculationCode", *(int*)((byte*)value + 40));
		CParameterHelper.AddNullable(parameters, "Formula", (ATL.aw*)((byte*)value + 44), 70);
		CParameterHelper.Add(parameters, "Calculation", (ATL.aw*)((byte*)value + 48), 200);
		CParameterHelper.Add(parameters, "DetailType", *(int*)((byte*)value + 52));
		CParameterHelper.AddNullable(parameters, "ItemTableName", (ATL.aw*)((byte*)value + 56), 70);
		CParameterHelper.Add(parameters, "SelectAtTakeoffDescription", (ATL.aw*)((byte*)value + 60), 260);
		CParameterHelper.AddNullable(parameters, "SelectAtTakeoffUnitOfMeasure", (ATL.aw*)((byte*)value + 64), 8);
		ghl(parameters, value, isInsert);
	}

	internal static void AddAssemblyDetailColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (isEstimate)
		{
			columns.AddRange(DorriVia.Data.EntityValues.AssemblyDetailValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			columns.AddRange(DorriVia.Data.EntityValues.AssemblyDetailValues.StandardDbCreateTableValuedParameterColumns());
		}
	}

	/// <summary>
	/// This is the smallest builder: the Id at offset 4 on updates and a Name bounded at 30, then
	/// ghm.
	/// </summary>
	internal static unsafe void AddBidGroupParameters(System.Data.SqlClient.SqlParameterCollection parameters, CBidGroupValues * value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (! isInsert)
		{
			CParameterHelper.Add(parameters, "BidGroupId", *(int*)((byte*)value + 4));
		}
		CParameterHelper.Add(parameters, "Name", (ATL.aw*)((byte*)value + 8), 30);
		ghm(parameters, value, isInsert);
	}

	internal static void AddBidGroupColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		columns.AddRange(DorriVia.Data.EntityValues.BidGroupValues.EstimateDbCreateTableValuedParameterColumns());
	}

	/// <summary>
	/// The Id sits at offset 28 here. SelectedSubcontractorBidId and SelectedItemId are both
	/// nullable ints handed to AddNullable.
	/// </summary>
	internal static unsafe void AddBidGroupSelectionParameters(System.Data.SqlClient.SqlParameterCollection parameters, CBidGroupSelectionValues * value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (! isInsert)
		{
			CParameterHelper.Add(parameters, "BidGroupSelectionId", *(int*)((byte*)value + 28));
		}
		CParameterHelper.Add(parameters, "BidGroupId", *(int*)((byte*)value + 32));
		CParameterHelper.AddNullable(parameters, "SelectedSubcontractorBidId", *(int*)((byte*)value + 36));
		CParameterHelper.AddNullable(parameters, "SelectedItemId", *(int*)((byte*)value + 40));
		ghn(parameters, value, isInsert);
	}

	internal static void AddBidGroupSelectionColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		columns.AddRange(DorriVia.Data.EntityValues.BidGroupSelectionValues.EstimateDbCreateTableValuedParameterColumns());
	}

	/// <summary>
	/// Status, City, Note and Description are sent in both modes, and estimates also send
	/// ParentDataSourceId at offset 32.
	/// </summary>
	internal static unsafe void AddCityCostIndexParameters(System.Data.SqlClient.SqlParameterCollection parameters, CCityCostIndexValues * value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (! isInsert)
		{
			CParameterHelper.Add(parameters, "CityCostIndexId", *(int*)((byte*)value + 12));
		}
		if (isEstimate)
		{
			CParameterHelper.Add(parameters, "Status", *(int*)((byte*)value + 16));
			CParameterHelper.Add(parameters, "City", (ATL.aw*)((byte*)value + 20), 60);
			CParameterHelper.Add(parameters, "Note", (ATL.aw*)((byte*)value + 24), -1);
			CParameterHelper.Add(parameters, "Description", (ATL.aw*)((byte*)value + 28), 70);
			CParameterHelper.AddNullable(parameters, "ParentDataSourceId", *(int*)((byte*)value + 32));
		}
		else
		{
			CParameterHelper.Add(parameters, "Status", *(int*)((byte*)value + 16));
			CParameterHelper.Add(parameters, "City", (ATL.aw*)((byte*)value + 20), 60);
			CParameterHelper.Add(parameters, "Note", (ATL.aw*)((byte*)value + 24), -1);
			CParameterHelper.Add(parameters, "Description", (ATL.aw*)((byte*)value + 28), 70);
		}
		gho(parameters, value, isInsert);
	}

	internal static void AddCityCostIndexColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (isEstimate)
		{
			columns.AddRange(DorriVia.Data.EntityValues.CityCostIndexValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			columns.AddRange(DorriVia.Data.EntityValues.CityCostIndexValues.StandardDbCreateTableValuedParameterColumns());
		}
	}

	/// <summary>
	/// One field list: StartPhaseCode and EndPhaseCode, each bounded at 20 characters, then seven
	/// double factors at eight-byte steps from 32 to 80. Bytes 28 to 31 are skipped so the first
	/// double is aligned.
	/// </summary>
	internal static unsafe void AddCityCostIndexDetailParameters(System.Data.SqlClient.SqlParameterCollection parameters, CCityCostIndexDetailValues * value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (! isInsert)
		{
			CParameterHelper.Add(parameters, "CityCostIndexDetailId", *(int*)((byte*)value + 12));
		}
		CParameterHelper.Add(parameters, "CityCostIndexId", *(int*)((byte*)value + 16));
		CParameterHelper.Add(parameters, "StartPhaseCode", (ATL.aw*)((byte*)value + 20), 20);
		CParameterHelper.Add(parameters, "EndPhaseCode", (ATL.aw*)((byte*)value + 24), 20);
		CParameterHelper.Add(parameters, "MatFactor", *(double*)((byte*)value + 32));
		CParameterHelper.Add(parameters, "LabFactor", *(double*)((byte*)value + 40));
		CParameterHelper.Add(parameters, "SubFactor", *(double*)((byte*)value + 48));
		CParameterHelper.Add(parameters, "EqpFactor", *(double*)((byte*)value + 56));
		CParameterHelper.Add(parameters, "OthFactor", *(double*)((byte*)value + 64));
		CParameterHelper.Add(parameters, "EqpProductivityFactor", *(double*)((byte*)value + 72));
		CParameterHelper.Add(parameters, "LabProductivityFactor", *(double*)((byte*)value + 80));
		ghp(parameters, value, isInsert);
	}

	internal static void AddCityCostIndexDetailColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (isEstimate)
		{
			columns.AddRange(DorriVia.Data.EntityValues.CityCostIndexDetailValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			columns.AddRange(DorriVia.Data.EntityValues.CityCostIndexDetailValues.StandardDbCreateTableValuedParameterColumns());
		}
	}

	/// <summary>
	/// Crew follows the CityCostIndex pattern: the same four fields in both modes, with
	/// ParentDataSourceId at offset 32 added for estimates, then ghq.
	/// </summary>
	internal static unsafe void AddCrewParameters(System.Data.SqlClient.SqlParameterCollection parameters, CCrewValues * value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		if (! isInsert)
		{
			CParameterHelper.Add(parameters, "CrewId", *(int*)((byte*)value + 12));
		}
		if (isEstimate)
		{
			CParameterHelper.Add(parameters, "Name", (ATL.aw*)((byte*)value + 16), 20);
			CParameterHelper.Add(parameters, "Description", (ATL.aw*)((byte*)value + 20), 70);
			CParameterHelper.Add(parameters, "IsGroup", Marshal.ReadByte((IntPtr)value + 24) != 0);
			CParameterHelper.Add(parameters, "Note", (ATL.aw*)((byte*)value + 28), -1);
			CParameterHelper.AddNullable(parameters, "ParentDataSourceId", *(int*)((byte*)value + 32));
		}
		else
		{
			CParameterHelper.Add(parameters, "Name", (ATL.aw*)((byte*)value + 16), 20);
			CParameterHelper.Add(parameters, "Description", (ATL.aw*)((byte*)value + 20), 70);
			CParameterHelper.Add(parameters, "IsGroup", Marshal.ReadByte((IntPtr)value + 24) != 0);
			CParameterHelper.Add(parameters, "Note", (ATL.aw*)((byte*)value + 28), -1);
		}
		ghq(parameters, value, isInsert);
	}
}
