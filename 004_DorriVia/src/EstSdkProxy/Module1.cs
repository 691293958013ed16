/*
 * Moves item data between native records and SQL Server stored procedures, and manages native
 * pointer containers that hold those records. ghc reads fields of a native item record at fixed
 * byte offsets and adds them as named parameters for a stored procedure. gkj, gkl, gkm, gkn and
 * gox each open a connection from a CDataSourceInfo, run one procedure, then dispose the command
 * before the connection. The std.* helpers work on three-word structures (start at offset 0, used
 * end at 4, storage end at 8) whose slots are 4-byte pointers. They move those structures, grow
 * and allocate their storage, and destroy the records the slots point to, so a container owns its
 * records.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using DorriVia;
using DorriVia.Core;
using DorriVia.Data.EntityValues;
using DorriVia.Licensing;
using DorriVia.Sdk.Extensions;
using Sage.Extensibility.Extensions;

namespace EstSdkProxy
{
	internal unsafe partial class Module1
	{
		/// <summary>
		/// Builds the full parameter set for saving one item by reading the native record at fixed
		/// offsets, since the record is only reachable as a raw pointer. Text fields are passed as
		/// ATL string pointers with the column length, ints and doubles are read directly, and
		/// flags are single bytes turned into bool with "&gt; 0". The parameter order does not
		/// follow memory order. The five cost blocks (Eqp, Lab, Mat, Oth, Sub) share one layout 104
		/// bytes apart, starting at 280, 384, 488, 592 and 696. Any change to the native record
		/// layout must be mirrored here.
		/// </summary>
		internal static unsafe void ghc(SqlParameterCollection parameters, CStandardDBItemValues* value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
		{
			// ItemId is only sent for an update; on insert the procedure is expected to produce
			// the id, so adding it would add a parameter the insert call does not take.
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "ItemId", *(int*)((IntPtr)((void*)value) + 12));
			}
			CParameterHelper.Add(parameters, "PhaseCode", (ATL.aw*)((IntPtr)((void*)value) + 16), 20);
			CParameterHelper.Add(parameters, "ItemCode", (ATL.aw*)((IntPtr)((void*)value) + 20), 15);
			CParameterHelper.Add(parameters, "Description", (ATL.aw*)((IntPtr)((void*)value) + 24), 260);
			CParameterHelper.Add(parameters, "TakeoffUnitName", (ATL.aw*)((IntPtr)((void*)value) + 28), 8);
			// AddNullable is used for the optional text columns (Formula, BomClass, GroupPhase,
			// order unit names) and Add for the rest, so changing which helper a field uses
			// changes how its empty value reaches the database.
			CParameterHelper.AddNullable(parameters, "Formula", (ATL.aw*)((IntPtr)((void*)value) + 32), 70);
			CParameterHelper.Add(parameters, "WastePercent", *(int*)((IntPtr)((void*)value) + 36));
			CParameterHelper.Add(parameters, "CategoryCodes", (ATL.aw*)((IntPtr)((void*)value) + 40), 5);
			CParameterHelper.AddNullable(parameters, "BomClass", (ATL.aw*)((IntPtr)((void*)value) + 44), 50);
			CParameterHelper.Add(parameters, "BomPosition", *(int*)((IntPtr)((void*)value) + 48));
			CParameterHelper.Add(parameters, "BomDescription", (ATL.aw*)((IntPtr)((void*)value) + 52), 260);
			CParameterHelper.Add(parameters, "PriceUpdateCode", (ATL.aw*)((IntPtr)((void*)value) + 56), 20);
			// The forty Wbs columns sit in consecutive 4-byte slots from offset 60 to 216, all
			// with length 50; for example Wbs10 is at 60 + 9 * 4 = 96.
			CParameterHelper.Add(parameters, "Wbs01", (ATL.aw*)((IntPtr)((void*)value) + 60), 50);
			CParameterHelper.Add(parameters, "Wbs02", (ATL.aw*)((IntPtr)((void*)value) + 64), 50);
			CParameterHelper.Add(parameters, "Wbs03", (ATL.aw*)((IntPtr)((void*)value) + 68), 50);
			CParameterHelper.Add(parameters, "Wbs04", (ATL.aw*)((IntPtr)((void*)value) + 72), 50);
			CParameterHelper.Add(parameters, "Wbs05", (ATL.aw*)((IntPtr)((void*)value) + 76), 50);
			CParameterHelper.Add(parameters, "Wbs06", (ATL.aw*)((IntPtr)((void*)value) + 80), 50);
			CParameterHelper.Add(parameters, "Wbs07", (ATL.aw*)((IntPtr)((void*)value) + 84), 50);
			CParameterHelper.Add(parameters, "Wbs08", (ATL.aw*)((IntPtr)((void*)value) + 88), 50);
			CParameterHelper.Add(parameters, "Wbs09", (ATL.aw*)((IntPtr)((void*)value) + 92), 50);
			CParameterHelper.Add(parameters, "Wbs10", (ATL.aw*)((IntPtr)((void*)value) + 96), 50);
			CParameterHelper.Add(parameters, "Wbs11", (ATL.aw*)((IntPtr)((void*)value) + 100), 50);
			CParameterHelper.Add(parameters, "Wbs12", (ATL.aw*)((IntPtr)((void*)value) + 104), 50);
			CParameterHelper.Add(parameters, "Wbs13", (ATL.aw*)((IntPtr)((void*)value) + 108), 50);
			CParameterHelper.Add(parameters, "Wbs14", (ATL.aw*)((IntPtr)((void*)value) + 112), 50);
			CParameterHelper.Add(parameters, "Wbs15", (ATL.aw*)((IntPtr)((void*)value) + 116), 50);
			CParameterHelper.Add(parameters, "Wbs16", (ATL.aw*)((IntPtr)((void*)value) + 120), 50);
			CParameterHelper.Add(parameters, "Wbs17", (ATL.aw*)((IntPtr)((void*)value) + 124), 50);
			CParameterHelper.Add(parameters, "Wbs18", (ATL.aw*)((IntPtr)((void*)value) + 128), 50);
			CParameterHelper.Add(parameters, "Wbs19", (ATL.aw*)((IntPtr)((void*)value) + 132), 50);
			CParameterHelper.Add(parameters, "Wbs20", (ATL.aw*)((IntPtr)((void*)value) + 136), 50);
			CParameterHelper.Add(parameters, "Wbs21", (ATL.aw*)((IntPtr)((void*)value) + 140), 50);
			CParameterHelper.Add(parameters, "Wbs22", (ATL.aw*)((IntPtr)((void*)value) + 144), 50);
			CParameterHelper.Add(parameters, "Wbs23", (ATL.aw*)((IntPtr)((void*)value) + 148), 50);
			CParameterHelper.Add(parameters, "Wbs24", (ATL.aw*)((IntPtr)((void*)value) + 152), 50);
			CParameterHelper.Add(parameters, "Wbs25", (ATL.aw*)((IntPtr)((void*)value) + 156), 50);
			CParameterHelper.Add(parameters, "Wbs26", (ATL.aw*)((IntPtr)((void*)value) + 160), 50);
			CParameterHelper.Add(parameters, "Wbs27", (ATL.aw*)((IntPtr)((void*)value) + 164), 50);
			CParameterHelper.Add(parameters, "Wbs28", (ATL.aw*)((IntPtr)((void*)value) + 168), 50);
			CParameterHelper.Add(parameters, "Wbs29", (ATL.aw*)((IntPtr)((void*)value) + 172), 50);
			CParameterHelper.Add(parameters, "Wbs30", (ATL.aw*)((IntPtr)((void*)value) + 176), 50);
			CParameterHelper.Add(parameters, "Wbs31", (ATL.aw*)((IntPtr)((void*)value) + 180), 50);
			CParameterHelper.Add(parameters, "Wbs32", (ATL.aw*)((IntPtr)((void*)value) + 184), 50);
			CParameterHelper.Add(parameters, "Wbs33", (ATL.aw*)((IntPtr)((void*)value) + 188), 50);
			CParameterHelper.Add(parameters, "Wbs34", (ATL.aw*)((IntPtr)((void*)value) + 192), 50);
			CParameterHelper.Add(parameters, "Wbs35", (ATL.aw*)((IntPtr)((void*)value) + 196), 50);
			CParameterHelper.Add(parameters, "Wbs36", (ATL.aw*)((IntPtr)((void*)value) + 200), 50);
			CParameterHelper.Add(parameters, "Wbs37", (ATL.aw*)((IntPtr)((void*)value) + 204), 50);
			CParameterHelper.Add(parameters, "Wbs38", (ATL.aw*)((IntPtr)((void*)value) + 208), 50);
			CParameterHelper.Add(parameters, "Wbs39", (ATL.aw*)((IntPtr)((void*)value) + 212), 50);
			CParameterHelper.Add(parameters, "Wbs40", (ATL.aw*)((IntPtr)((void*)value) + 216), 50);
			CParameterHelper.AddNullable(parameters, "GroupPhase", (ATL.aw*)((IntPtr)((void*)value) + 220), 20);
			CParameterHelper.Add(parameters, "CombinedJcCostCode", (ATL.aw*)((IntPtr)((void*)value) + 224), 20);
			// A length of -1 is the SqlClient size for a max-length column, so Note is sent
			// without truncation; LinkedUri below uses the same size.
			CParameterHelper.Add(parameters, "Note", (ATL.aw*)((IntPtr)((void*)value) + 228), -1);
			// Only the Lab, Mat and Eqp blocks pass a price link; each link is the int at the
			// block base (384, 488, 280), and the block's other fields follow at fixed offsets
			// from it.
			CParameterHelper.Add(parameters, "LabPriceLink", *(int*)((IntPtr)((void*)value) + 384));
			CParameterHelper.Add(parameters, "MatPriceLink", *(int*)((IntPtr)((void*)value) + 488));
			CParameterHelper.Add(parameters, "EqpPriceLink", *(int*)((IntPtr)((void*)value) + 280));
			// Lab block layout, offsets from its base of 384: UseWaste byte +4, OrderUnitName +8,
			// ConversionFactor double +16, MultDiv +24, RoundDirection +28, RoundUnit +32, Price
			// +40, SubcategoryId +48, IsTaxable byte +52, JcCostCode +56, JcCategory +60,
			// UnitsToJc +64, PriceChangedDate +72. So the date is at 384 + 72 = 456.
			CParameterHelper.Add(parameters, "LabUseWaste", *(byte*)((IntPtr)((void*)value) + 388) > 0);
			CParameterHelper.AddNullable(parameters, "LabOrderUnitName", (ATL.aw*)((IntPtr)((void*)value) + 392), 8);
			CParameterHelper.Add(parameters, "LabConversionFactor", *(double*)((IntPtr)((void*)value) + 400));
			CParameterHelper.Add(parameters, "LabMultDiv", (ATL.aw*)((IntPtr)((void*)value) + 408), 1);
			CParameterHelper.Add(parameters, "LabRoundDirection", (ATL.aw*)((IntPtr)((void*)value) + 412), 1);
			CParameterHelper.Add(parameters, "LabRoundUnit", *(double*)((IntPtr)((void*)value) + 416));
			CParameterHelper.Add(parameters, "LabPrice", *(double*)((IntPtr)((void*)value) + 424));
			// Price changed dates are passed as COleDateTime pointers through AddNullable, so the
			// helper decides when a date is sent as a value.
			CParameterHelper.AddNullable(parameters, "LabPriceChangedDate", (ATL.COleDateTime*)((IntPtr)((void*)value) + 456));
			// Subcategory ids go through the int overload of AddNullable rather than Add.
			CParameterHelper.AddNullable(parameters, "LabSubcategoryId", *(int*)((IntPtr)((void*)value) + 432));
			CParameterHelper.Add(parameters, "LabIsTaxable", *(byte*)((IntPtr)((void*)value) + 436) > 0);
			CParameterHelper.Add(parameters, "LabJcCostCode", (ATL.aw*)((IntPtr)((void*)value) + 440), 20);
			CParameterHelper.Add(parameters, "LabJcCategory", (ATL.aw*)((IntPtr)((void*)value) + 444), 3);
			CParameterHelper.Add(parameters, "LabUnitsToJc", (ATL.aw*)((IntPtr)((void*)value) + 448), 1);
			CParameterHelper.Add(parameters, "MatUseWaste", *(byte*)((IntPtr)((void*)value) + 492) > 0);
			CParameterHelper.AddNullable(parameters, "MatOrderUnitName", (ATL.aw*)((IntPtr)((void*)value) + 496), 8);
			CParameterHelper.Add(parameters, "MatConversionFactor", *(double*)((IntPtr)((void*)value) + 504));
			CParameterHelper.Add(parameters, "MatMultDiv", (ATL.aw*)((IntPtr)((void*)value) + 512), 1);
			CParameterHelper.Add(parameters, "MatRoundDirection", (ATL.aw*)((IntPtr)((void*)value) + 516), 1);
			CParameterHelper.Add(parameters, "MatRoundUnit", *(double*)((IntPtr)((void*)value) + 520));
			CParameterHelper.Add(parameters, "MatPrice", *(double*)((IntPtr)((void*)value) + 528));
			CParameterHelper.AddNullable(parameters, "MatPriceChangedDate", (ATL.COleDateTime*)((IntPtr)((void*)value) + 560));
			CParameterHelper.AddNullable(parameters, "MatSubcategoryId", *(int*)((IntPtr)((void*)value) + 536));
			CParameterHelper.Add(parameters, "MatIsTaxable", *(byte*)((IntPtr)((void*)value) + 540) > 0);
			CParameterHelper.Add(parameters, "MatJcCostCode", (ATL.aw*)((IntPtr)((void*)value) + 544), 20);
			CParameterHelper.Add(parameters, "MatJcCategory", (ATL.aw*)((IntPtr)((void*)value) + 548), 3);
			CParameterHelper.Add(parameters, "MatUnitsToJc", (ATL.aw*)((IntPtr)((void*)value) + 552), 1);
			// The Sub block starts at 696 (UseWaste at +4 = 700), and its date is at 696 + 72 =
			// 768, the same layout as the Lab block.
			CParameterHelper.Add(parameters, "SubUseWaste", *(byte*)((IntPtr)((void*)value) + 700) > 0);
			CParameterHelper.AddNullable(parameters, "SubOrderUnitName", (ATL.aw*)((IntPtr)((void*)value) + 704), 8);
			CParameterHelper.Add(parameters, "SubConversionFactor", *(double*)((IntPtr)((void*)value) + 712));
			CParameterHelper.Add(parameters, "SubMultDiv", (ATL.aw*)((IntPtr)((void*)value) + 720), 1);
			CParameterHelper.Add(parameters, "SubRoundDirection", (ATL.aw*)((IntPtr)((void*)value) + 724), 1);
			CParameterHelper.Add(parameters, "SubRoundUnit", *(double*)((IntPtr)((void*)value) + 728));
			CParameterHelper.Add(parameters, "SubPrice", *(double*)((IntPtr)((void*)value) + 736));
			CParameterHelper.AddNullable(parameters, "SubPriceChangedDate", (ATL.COleDateTime*)((IntPtr)((void*)value) + 768));
			CParameterHelper.AddNullable(parameters, "SubSubcategoryId", *(int*)((IntPtr)((void*)value) + 744));
			CParameterHelper.Add(parameters, "SubIsTaxable", *(byte*)((IntPtr)((void*)value) + 748) > 0);
			CParameterHelper.Add(parameters, "SubJcCostCode", (ATL.aw*)((IntPtr)((void*)value) + 752), 20);
			CParameterHelper.Add(parameters, "SubJcCategory", (ATL.aw*)((IntPtr)((void*)value) + 756), 3);
			CParameterHelper.Add(parameters, "SubUnitsToJc", (ATL.aw*)((IntPtr)((void*)value) + 760), 1);
			// The Eqp block starts at 280, so its UseWaste is at 284 and its date at 352; it comes
			// before the Lab block in memory even though it is added later.
			CParameterHelper.Add(parameters, "EqpUseWaste", *(byte*)((IntPtr)((void*)value) + 284) > 0);
			CParameterHelper.AddNullable(parameters, "EqpOrderUnitName", (ATL.aw*)((IntPtr)((void*)value) + 288), 8);
			CParameterHelper.Add(parameters, "EqpConversionFactor", *(double*)((IntPtr)((void*)value) + 296));
			CParameterHelper.Add(parameters, "EqpMultDiv", (ATL.aw*)((IntPtr)((void*)value) + 304), 1);
			CParameterHelper.Add(parameters, "EqpRoundDirection", (ATL.aw*)((IntPtr)((void*)value) + 308), 1);
			CParameterHelper.Add(parameters, "EqpRoundUnit", *(double*)((IntPtr)((void*)value) + 312));
			CParameterHelper.Add(parameters, "EqpPrice", *(double*)((IntPtr)((void*)value) + 320));
			CParameterHelper.AddNullable(parameters, "EqpPriceChangedDate", (ATL.COleDateTime*)((IntPtr)((void*)value) + 352));
			CParameterHelper.AddNullable(parameters, "EqpSubcategoryId", *(int*)((IntPtr)((void*)value) + 328));
			CParameterHelper.Add(parameters, "EqpIsTaxable", *(byte*)((IntPtr)((void*)value) + 332) > 0);
			CParameterHelper.Add(parameters, "EqpJcCostCode", (ATL.aw*)((IntPtr)((void*)value) + 336), 20);
			CParameterHelper.Add(parameters, "EqpJcCategory", (ATL.aw*)((IntPtr)((void*)value) + 340), 3);
			CParameterHelper.Add(parameters, "EqpUnitsToJc", (ATL.aw*)((IntPtr)((void*)value) + 344), 1);
			// The Oth block starts at 592, with UseWaste at 596 and the date at 592 + 72 = 664.
			CParameterHelper.Add(parameters, "OthUseWaste", *(byte*)((IntPtr)((void*)value) + 596) > 0);
			CParameterHelper.AddNullable(parameters, "OthOrderUnitName", (ATL.aw*)((IntPtr)((void*)value) + 600), 8);
			CParameterHelper.Add(parameters, "OthConversionFactor", *(double*)((IntPtr)((void*)value) + 608));
			CParameterHelper.Add(parameters, "OthMultDiv", (ATL.aw*)((IntPtr)((void*)value) + 616), 1);
			CParameterHelper.Add(parameters, "OthRoundDirection", (ATL.aw*)((IntPtr)((void*)value) + 620), 1);
			CParameterHelper.Add(parameters, "OthRoundUnit", *(double*)((IntPtr)((void*)value) + 624));
			CParameterHelper.Add(parameters, "OthPrice", *(double*)((IntPtr)((void*)value) + 632));
			CParameterHelper.AddNullable(parameters, "OthPriceChangedDate", (ATL.COleDateTime*)((IntPtr)((void*)value) + 664));
			CParameterHelper.AddNullable(parameters, "OthSubcategoryId", *(int*)((IntPtr)((void*)value) + 640));
			CParameterHelper.Add(parameters, "OthIsTaxable", *(byte*)((IntPtr)((void*)value) + 644) > 0);
			CParameterHelper.Add(parameters, "OthJcCostCode", (ATL.aw*)((IntPtr)((void*)value) + 648), 20);
			CParameterHelper.Add(parameters, "OthJcCategory", (ATL.aw*)((IntPtr)((void*)value) + 652), 3);
			CParameterHelper.Add(parameters, "OthUnitsToJc", (ATL.aw*)((IntPtr)((void*)value) + 656), 1);
			// CrewId at offset 232 is optional and goes through the int overload of AddNullable.
			CParameterHelper.AddNullable(parameters, "CrewId", *(int*)((IntPtr)((void*)value) + 232));
			CParameterHelper.Add(parameters, "LinkedUri", (ATL.aw*)((IntPtr)((void*)value) + 236), -1);
			// gjl adds the parameters that remain, using the same record and insert flag; it runs
			// last, so its parameters follow every one added above.
			Module1.gjl(parameters, value, isInsert);
		}

		/// <summary>
		/// The column set for a table-valued parameter comes entirely from
		/// StandardDBItemValues.CreateTableValuedParameterColumns, so the row values supplied for
		/// it must follow that column order.
		/// </summary>
		internal static void ghd(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
		{
			columns.AddRange(StandardDBItemValues.CreateTableValuedParameterColumns());
		}

		/// <summary>
		/// Converts a failing HRESULT into an MFC exception: the single code compared here is
		/// raised as a memory exception, and every other code is raised as an OLE exception that
		/// carries hr.
		/// </summary>
		internal static void gjv(int hr)
		{
			if (hr == -2147024882)
			{
				AfxThrowMemoryException();
			}
			AfxThrowOleException(hr);
		}

		/// <summary>
		/// Returns its first argument unchanged and does not read other; krn below behaves the same
		/// way.
		/// </summary>
		internal static CItemService* gjw(CItemService* p, CItemService* other)
		{
			return p;
		}

		internal static CItemService* krn(CItemService* p, CItemService* other)
		{
			return p;
		}

		/// <summary>
		/// Appends to a three-word container of record pointers. When the used end (offset 4)
		/// differs from the storage end (offset 8), space remains and gkc handles the append.
		/// Otherwise gmi receives the current end as the insert position, which lets it reallocate.
		/// </summary>
		internal static unsafe std.ua* gkb(std.tx* p, std.ua* r)
		{
			uint last = *(uint*)((IntPtr)((void*)p) + 4);
			int hasCapacity;
			if (*(uint*)((IntPtr)((void*)p) + 8) == last)
			{
				hasCapacity = 0;
			}
			else
			{
				hasCapacity = 1;
			}
			if (hasCapacity != 0)
			{
				return Module1.gkc(p, r);
			}
			int position = (int)last;
			return Module1.gmi(p, position, r);
		}

		/// <summary>
		/// Links a takeoff audit entry to an item through est_Item_TakeoffAudit_Update. The
		/// connection comes from dlt, and dlv builds the command from the procedure name. The done
		/// flags make each finally dispose only when its block fails, and the normal path disposes
		/// after the try. This way the command is always released before the connection.
		/// </summary>
		internal static unsafe void gkj(CDataSourceInfo* dataSourceInfo, int itemId, int takeoffAuditId)
		{
			msclr.av command = null;
			msclr.au connection = null;
			ConnectionInfo connectionInfo = SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
			Module1.dlt(ref connection, connectionInfo);
			bool connectionDone = false;
			try
			{
				string auditParameterName;
				SqlConnection sqlConnection;
				string procedureName = "[dbo].[est_Item_TakeoffAudit_Update]";
				sqlConnection = connection.@get();
				Module1.dlv(ref command, connectionInfo, sqlConnection, procedureName);
				bool commandDone = false;
				try
				{
					string name = "ItemId";
					CParameterHelper.Add(command.op_MemberSelection().Parameters, name, itemId);
					// The parameter name string is passed exactly as written here.
					auditParameterName = "AuditTrailId";
					// AuditTrailId receives takeoffAuditId; the procedure's parameter name differs
					// from the argument name.
					CParameterHelper.Add(command.op_MemberSelection().Parameters, auditParameterName, takeoffAuditId);
					// ExecuteNonQuery discards any result; a failure raises before commandDone is
					// set, so the finally disposes the command and the error propagates.
					command.op_MemberSelection().ExecuteNonQuery();
					commandDone = true;
				}
				finally
				{
					if (!commandDone)
					{
						command.Dispose();
					}
				}
				command.Dispose();
				connectionDone = true;
			}
			finally
			{
				if (!connectionDone)
				{
					connection.Dispose();
				}
			}
			connection.Dispose();
		}

		/// <summary>
		/// Runs est_Item_UpdateGroupPhase through exx with only the data source; no item-specific
		/// parameters are passed from here.
		/// </summary>
		internal static unsafe void gkk(CDataSourceInfo* dataSourceInfo)
		{
			Module1.exx(dataSourceInfo, "[dbo].[est_Item_UpdateGroupPhase]");
		}

		/// <summary>
		/// Renames a BOM class on items by passing the old and new names to
		/// est_Item_ReassignBomClass, using the same connection and command lifetime pattern as
		/// gkj.
		/// </summary>
		internal static unsafe void gkl(CDataSourceInfo* dataSourceInfo, ATL.aw* currentMaterialClassName, ATL.aw* newMaterialClassName)
		{
			msclr.av command = null;
			msclr.au connection = null;
			ConnectionInfo connectionInfo = SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
			Module1.dlt(ref connection, connectionInfo);
			bool connectionDone = false;
			try
			{
				string oldName;
				string oldValue;
				string newName;
				string newValue;
				SqlConnection sqlConnection;
				string procedureName = "[dbo].[est_Item_ReassignBomClass]";
				sqlConnection = connection.@get();
				Module1.dlv(ref command, connectionInfo, sqlConnection, procedureName);
				bool commandDone = false;
				try
				{
					// jty's result for the ATL string is copied into a managed string before being
					// added with length 50, which is the same width ghc uses for BomClass.
					oldValue = new string(Module1.jty((ATL.ti*)currentMaterialClassName));
					oldName = "OldBomClass";
					CParameterHelper.Add(command.op_MemberSelection().Parameters, oldName, oldValue, 50);
					newValue = new string(Module1.jty((ATL.ti*)newMaterialClassName));
					newName = "NewBomClass";
					CParameterHelper.Add(command.op_MemberSelection().Parameters, newName, newValue, 50);
					command.op_MemberSelection().ExecuteNonQuery();
					commandDone = true;
				}
				finally
				{
					if (!commandDone)
					{
						command.Dispose();
					}
				}
				command.Dispose();
				connectionDone = true;
			}
			finally
			{
				if (!connectionDone)
				{
					connection.Dispose();
				}
			}
			connection.Dispose();
		}

		/// <summary>
		/// Clears a BOM class from items through est_Item_UnassignBomClass, passing only the class
		/// name with length 50.
		/// </summary>
		internal static unsafe void gkm(CDataSourceInfo* dataSourceInfo, ATL.aw* materialClassName)
		{
			msclr.av command = null;
			msclr.au connection = null;
			ConnectionInfo connectionInfo = SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
			Module1.dlt(ref connection, connectionInfo);
			bool connectionDone = false;
			try
			{
				string name;
				string className;
				SqlConnection sqlConnection;
				string procedureName = "[dbo].[est_Item_UnassignBomClass]";
				sqlConnection = connection.@get();
				Module1.dlv(ref command, connectionInfo, sqlConnection, procedureName);
				bool commandDone = false;
				try
				{
					className = new string(Module1.jty((ATL.ti*)materialClassName));
					name = "BomClass";
					CParameterHelper.Add(command.op_MemberSelection().Parameters, name, className, 50);
					command.op_MemberSelection().ExecuteNonQuery();
					commandDone = true;
				}
				finally
				{
					if (!commandDone)
					{
						command.Dispose();
					}
				}
				command.Dispose();
				connectionDone = true;
			}
			finally
			{
				if (!connectionDone)
				{
					connection.Dispose();
				}
			}
			connection.Dispose();
		}

		internal static unsafe void gkn(CDataSourceInfo* dataSourceInfo, ATL.aw* materialClassName, bool* itemAssigned)
		{
			msclr.av command = null;
			msclr.au connection = null;
			ConnectionInfo connectionInfo = SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
			Module1.dlt(ref connection, connectionInfo);
			bool connectionDone = false;
			try
			{
				string className;
				string name;
				string resultName;
				SqlConnection sqlConnection;
				string procedureName = "[dbo].[est_Item_IsBomClassAssigned]";
				sqlConnection = connection.@get();
				Module1.dlv(ref command, connectionInfo, sqlConnection, procedureName);
				bool commandDone = false;
				try
				{
					className = new string(Module1.jty((ATL.ti*)materialClassName));
					name = "BomClass";
					CParameterHelper.Add(command.op_MemberSelection().Parameters, name, className, 50);
					SqlParameterCollection parameters = command.op_MemberSelection().Parameters;
					// The output parameter is seeded with a boxed false so that AddWithValue
					// infers a bit type; the procedure is expected to overwrite it.
					ValueType initialValue = false;
					resultName = "@Result";
					// This parameter is named with "@" and added with AddWithValue, unlike the
					// other parameters, which go through CParameterHelper.
					SqlParameter resultParameter = parameters.AddWithValue(resultName, initialValue);
					resultParameter.Direction = ParameterDirection.Output;
					// The output value is readable only after ExecuteNonQuery returns, and the
					// cast to bool requires the procedure to have set a non-null bit. itemAssigned
					// is written only on success, so the caller's value is left alone when the
					// call throws.
					command.op_MemberSelection().ExecuteNonQuery();
					*itemAssigned = (bool)resultParameter.Value;
					commandDone = true;
				}
				finally
				{
					if (!commandDone)
					{
						command.Dispose();
					}
				}
				command.Dispose();
				connectionDone = true;
			}
			finally
			{
				if (!connectionDone)
				{
					connection.Dispose();
				}
			}
			connection.Dispose();
		}

		/// <summary>
		/// Destroys the container through glr; gli and glk below do the same for their container
		/// types through glt and glv.
		/// </summary>
		internal static unsafe void glg(std.afz* p)
		{
			Module1.glr(p);
		}

		internal static unsafe void gli(std.afy* p)
		{
			Module1.glt(p);
		}

		internal static unsafe void glk(std.afx* p)
		{
			Module1.glv(p);
		}

		/// <summary>
		/// Releases the estimate record held in one slot by calling jxb with 1, but only when the
		/// slot is non-null. The slot itself is not cleared.
		/// </summary>
		internal static unsafe void glm(std.afw* p)
		{
			CEstimateItemValues* ptr = *(CEstimateItemValues**)p;
			if (ptr != null)
			{
				Module1.jxb(ptr, 1u);
			}
		}

		/// <summary>
		/// Move-assigns one owning slot to another. right is emptied first, then p takes the
		/// pointer, and the record p held before is released afterwards. The p != right check stops
		/// a self-move from releasing the record it is keeping.
		/// </summary>
		internal static unsafe std.afw* gln(std.afw* p, std.afw* right)
		{
			if (p != right)
			{
				CEstimateItemValues* ptr = *(CEstimateItemValues**)right;
				*(CEstimateItemValues**)right = null;
				CEstimateItemValues* ptr2 = *(CEstimateItemValues**)p;
				*(CEstimateItemValues**)p = ptr;
				if (ptr2 != null)
				{
					Module1.jxb(ptr2, 1u);
				}
			}
			return p;
		}

		internal static unsafe void glo(std.tx* p)
		{
			Module1.glx(p);
		}

		/// <summary>
		/// Does the same move-assign as gln for slots holding standard item records, releasing the
		/// displaced record through jtv.
		/// </summary>
		internal static unsafe std.ua* glq(std.ua* p, std.ua* right)
		{
			if (p != right)
			{
				CStandardDBItemValues* ptr = *(CStandardDBItemValues**)right;
				*(CStandardDBItemValues**)right = null;
				CStandardDBItemValues* ptr2 = *(CStandardDBItemValues**)p;
				*(CStandardDBItemValues**)p = ptr;
				if (ptr2 != null)
				{
					Module1.jtv(ptr2, 1u);
				}
			}
			return p;
		}

		/// <summary>
		/// Moves a three-word container: all three words (start, used end, storage end) are copied
		/// from right, then right's words are zeroed. After that right is empty and no longer
		/// refers to the storage, so its records are not destroyed twice. The third argument is not
		/// read.
		/// </summary>
		internal static unsafe void gls(std.afz* p, std.afz* right, std.al unused)
		{
			*(int*)p = *(int*)right;
			*(int*)((IntPtr)((void*)p) + 4) = *(int*)((IntPtr)((void*)right) + 4);
			*(int*)((IntPtr)((void*)p) + 8) = *(int*)((IntPtr)((void*)right) + 8);
			*(int*)right = 0;
			*(int*)((IntPtr)((void*)right) + 4) = 0;
			*(int*)((IntPtr)((void*)right) + 8) = 0;
		}

		internal static unsafe void glu(std.afy* p, std.afy* right, std.al unused)
		{
			*(int*)p = *(int*)right;
			*(int*)((IntPtr)((void*)p) + 4) = *(int*)((IntPtr)((void*)right) + 4);
			*(int*)((IntPtr)((void*)p) + 8) = *(int*)((IntPtr)((void*)right) + 8);
			*(int*)right = 0;
			*(int*)((IntPtr)((void*)right) + 4) = 0;
			*(int*)((IntPtr)((void*)right) + 8) = 0;
		}

		internal static unsafe void glw(std.afx* p, std.afx* right, std.al unused)
		{
			*(int*)p = *(int*)right;
			*(int*)((IntPtr)((void*)p) + 4) = *(int*)((IntPtr)((void*)right) + 4);
			*(int*)((IntPtr)((void*)p) + 8) = *(int*)((IntPtr)((void*)right) + 8);
			*(int*)right = 0;
			*(int*)((IntPtr)((void*)right) + 4) = 0;
			*(int*)((IntPtr)((void*)right) + 8) = 0;
		}

		internal static unsafe void gly(std.tx* p, std.tx* right, std.al unused)
		{
			*(int*)p = *(int*)right;
			*(int*)((IntPtr)((void*)p) + 4) = *(int*)((IntPtr)((void*)right) + 4);
			*(int*)((IntPtr)((void*)p) + 8) = *(int*)((IntPtr)((void*)right) + 8);
			*(int*)right = 0;
			*(int*)((IntPtr)((void*)right) + 4) = 0;
			*(int*)((IntPtr)((void*)right) + 8) = 0;
		}

		/// <summary>
		/// Builds an iterator by storing the node pointer in its first word; the list argument is
		/// not stored.
		/// </summary>
		internal static unsafe std.aga* glz(std.aga* p, std.agj* node, std.agk* list)
		{
			*(std.agj**)p = node;
			return p;
		}

		/// <summary>
		/// Destroys each record in the half-open range [first, last), stepping 4 bytes per slot.
		/// The storage that holds the slots is not freed here. An empty range (first == last) does
		/// nothing.
		/// </summary>
		internal static unsafe void gma(std.afz* p, std.agh* first, std.agh* last)
		{
			std.agh* ptr = first;
			if (first != last)
			{
				do
				{
					Module1.gno(ptr);
					ptr = (std.agh*)((IntPtr)((void*)ptr) + 4);
				}
				while (ptr != last);
			}
		}

		internal static unsafe void gmc(std.afy* p, std.agi* first, std.agi* last)
		{
			std.agi* ptr = first;
			if (first != last)
			{
				do
				{
					Module1.gnp(ptr);
					ptr = (std.agi*)((IntPtr)((void*)ptr) + 4);
				}
				while (ptr != last);
			}
		}

		internal static unsafe void gme(std.afx* p, std.afw* first, std.afw* last)
		{
			std.afw* ptr = first;
			if (first != last)
			{
				do
				{
					Module1.glm(ptr);
					ptr = (std.afw*)((IntPtr)((void*)ptr) + 4);
				}
				while (ptr != last);
			}
		}

		internal static unsafe std.afw* gng(std.afx* p, std.afw* r)
		{
			uint last = *(uint*)((IntPtr)((void*)p) + 4);
			int hasCapacity;
			if (*(uint*)((IntPtr)((void*)p) + 8) == last)
			{
				hasCapacity = 0;
			}
			else
			{
				hasCapacity = 1;
			}
			if (hasCapacity != 0)
			{
				return Module1.gnh(p, r);
			}
			int position = (int)last;
			return Module1.gnq(p, position, r);
		}

		internal static unsafe std.agi* gnj(std.afy* p, std.agi* r)
		{
			uint last = *(uint*)((IntPtr)((void*)p) + 4);
			int hasCapacity;
			if (*(uint*)((IntPtr)((void*)p) + 8) == last)
			{
				hasCapacity = 0;
			}
			else
			{
				hasCapacity = 1;
			}
			if (hasCapacity != 0)
			{
				return Module1.gnk(p, r);
			}
			int position = (int)last;
			return Module1.gnr(p, position, r);
		}

		internal static unsafe std.agh* gnm(std.afz* p, std.agh* r)
		{
			uint last = *(uint*)((IntPtr)((void*)p) + 4);
			int hasCapacity;
			if (*(uint*)((IntPtr)((void*)p) + 8) == last)
			{
				hasCapacity = 0;
			}
			else
			{
				hasCapacity = 1;
			}
			if (hasCapacity != 0)
			{
				return Module1.gnn(p, r);
			}
			int position = (int)last;
			return Module1.gns(p, position, r);
		}

		/// <summary>
		/// Destroys one cell format record: jxa runs its cleanup and then the 52-byte block is
		/// deleted. Null slots are skipped.
		/// </summary>
		internal static unsafe void gno(std.agh* p)
		{
			CItemCellFormatValues* ptr = *(CItemCellFormatValues**)p;
			if (ptr != null)
			{
				Module1.jxa(ptr);
				delete((void*)ptr, 52u);
			}
		}

		/// <summary>
		/// Same as gno for attachment records, whose blocks are 56 bytes.
		/// </summary>
		internal static unsafe void gnp(std.agi* p)
		{
			CItemAttachmentValues* ptr = *(CItemAttachmentValues**)p;
			if (ptr != null)
			{
				Module1.jwz(ptr);
				delete((void*)ptr, 56u);
			}
		}

		/// <summary>
		/// Picks the new capacity for a growing container. The current capacity is (storage end -
		/// start) / 4 slots, grown by half. For example, capacity 10 gives 10 + 5 = 15, and a
		/// request for 20 then returns 20. If growing by half would pass 1073741823 slots (the most
		/// whose byte size fits in a uint), newSize is returned as is.
		/// </summary>
		internal static unsafe uint gnv(std.afz* p, uint newSize)
		{
			uint capacity = (uint)(*(int*)((IntPtr)((void*)p) + 8) - *(int*)p >> 2);
			uint growth = capacity >> 1;
			if (capacity > 1073741823u - growth)
			{
				return newSize;
			}
			uint newCapacity = growth + capacity;
			if (newCapacity < newSize)
			{
				return newSize;
			}
			return newCapacity;
		}

		/// <summary>
		/// Allocates room for count 4-byte slots. Zero bytes returns null, and requests under 4096
		/// bytes come from the plain new operator, while larger ones go through dlm. When count
		/// exceeds 1073741823, the byte count would overflow, so uint.MaxValue is passed to dlm
		/// instead.
		/// </summary>
		internal static unsafe std.agh* gnw(std.agd* p, uint count)
		{
			uint byteCount = count << 2;
			void* memory;
			if (1073741823u < count)
			{
				byteCount = uint.MaxValue;
			}
			else if (byteCount < 4096u)
			{
				if (byteCount != 0u)
				{
					memory = @new(byteCount);
				}
				else
				{
					memory = null;
				}
				return (std.agh*)memory;
			}
			memory = dlm(byteCount);
			return (std.agh*)memory;
		}

		internal static unsafe uint gnz(std.afy* p, uint newSize)
		{
			uint capacity = (uint)(*(int*)((IntPtr)((void*)p) + 8) - *(int*)p >> 2);
			uint growth = capacity >> 1;
			if (capacity > 1073741823u - growth)
			{
				return newSize;
			}
			uint newCapacity = growth + capacity;
			if (newCapacity < newSize)
			{
				return newSize;
			}
			return newCapacity;
		}

		internal static unsafe std.agi* goa(std.age* p, uint count)
		{
			uint byteCount = count << 2;
			void* memory;
			if (1073741823u < count)
			{
				byteCount = uint.MaxValue;
			}
			else if (byteCount < 4096u)
			{
				if (byteCount != 0u)
				{
					memory = @new(byteCount);
				}
				else
				{
					memory = null;
				}
				return (std.agi*)memory;
			}
			memory = dlm(byteCount);
			return (std.agi*)memory;
		}

		internal static unsafe uint god(std.afx* p, uint newSize)
		{
			uint capacity = (uint)(*(int*)((IntPtr)((void*)p) + 8) - *(int*)p >> 2);
			uint growth = capacity >> 1;
			if (capacity > 1073741823u - growth)
			{
				return newSize;
			}
			uint newCapacity = growth + capacity;
			if (newCapacity < newSize)
			{
				return newSize;
			}
			return newCapacity;
		}

		internal static unsafe std.afw* goe(std.agf* p, uint count)
		{
			uint byteCount = count << 2;
			void* memory;
			if (1073741823u < count)
			{
				byteCount = uint.MaxValue;
			}
			else if (byteCount < 4096u)
			{
				if (byteCount != 0u)
				{
					memory = @new(byteCount);
				}
				else
				{
					memory = null;
				}
				return (std.afw*)memory;
			}
			memory = dlm(byteCount);
			return (std.afw*)memory;
		}

		/// <summary>
		/// Destroys every estimate record between the start (offset 0) and used end (offset 4) of
		/// p; goj and gok below do the same for attachment and cell format records.
		/// </summary>
		internal static unsafe void goi(std.agl* p)
		{
			std.afw* end = *(std.afw**)((IntPtr)((void*)p) + 4);
			std.afw* ptr = *(std.afw**)p;
			if (ptr != end)
			{
				do
				{
					Module1.glm(ptr);
					ptr = (std.afw*)((IntPtr)((void*)ptr) + 4);
				}
				while (ptr != end);
			}
		}

		internal static unsafe void goj(std.agm* p)
		{
			std.agi* end = *(std.agi**)((IntPtr)((void*)p) + 4);
			std.agi* ptr = *(std.agi**)p;
			if (ptr != end)
			{
				do
				{
					Module1.gnp(ptr);
					ptr = (std.agi*)((IntPtr)((void*)ptr) + 4);
				}
				while (ptr != end);
			}
		}

		internal static unsafe void gok(std.agn* p)
		{
			std.agh* end = *(std.agh**)((IntPtr)((void*)p) + 4);
			std.agh* ptr = *(std.agh**)p;
			if (ptr != end)
			{
				do
				{
					Module1.gno(ptr);
					ptr = (std.agh*)((IntPtr)((void*)ptr) + 4);
				}
				while (ptr != end);
			}
		}

		/// <summary>
		/// Returns p unchanged and ignores other; kro below is the same.
		/// </summary>
		internal static unsafe CModelService* goo(CModelService* p, CModelService* other)
		{
			return p;
		}

		internal static unsafe CModelService* kro(CModelService* p, CModelService* other)
		{
			return p;
		}

		/// <summary>
		/// Reads the first column of the current row as an int, so the reader must already be
		/// positioned on a row and that column must be a non-null int.
		/// </summary>
		internal static int goq(SqlDataReader reader)
		{
			return reader.GetInt32(0);
		}

		/// <summary>
		/// Counts the model lines for modelId through est_ModelLine_SelectCountByModelId and writes
		/// the count to result. The using blocks dispose the command before the connection, even
		/// when the call throws.
		/// </summary>
		internal static unsafe void gox(CDataSourceInfo* dataSourceInfo, int modelId, int* result)
		{
			ConnectionInfo connectionInfo = SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
			using (msclr.au connection = new msclr.au(connectionInfo.CreateOpenConnection()))
			{
				using (msclr.av command = new msclr.av(connectionInfo.CreateCommand(connection.@get())))
				{
					// AddEstimateId takes the estimate id from connectionInfo, so the count is
					// limited to the estimate the connection refers to.
					CParameterHelper.AddEstimateId(command.op_MemberSelection().Parameters, connectionInfo);
					string name = "ModelId";
					CParameterHelper.Add(command.op_MemberSelection().Parameters, name, modelId);
					// The command type is set before the text; both must be set before
					// ExecuteScalar runs.
					command.op_MemberSelection().CommandType = CommandType.StoredProcedure;
					SqlCommand sqlCommand = command.op_MemberSelection();
					string commandText = "[dbo].[est_ModelLine_SelectCountByModelId]";
					sqlCommand.CommandText = commandText;
					*result = (int)command.op_MemberSelection().ExecuteScalar();
				}
			}
		}
	}
}
