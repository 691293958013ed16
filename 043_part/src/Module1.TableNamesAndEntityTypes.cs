/*
 * Supplies fixed table and key-column names for entity tables, each paired with a check of whether
 * the current connection's entity database type fits a fixed bit mask. Every check calls
 * Entity.GetEntityDBType and passes only when all of the type's bits lie inside the mask, so a
 * mask of 6 accepts types built from bits 2 and 4, and a mask of 8 accepts only bit 8 or no bits.
 * BuildStoredProcedureName turns a table name, an operation and a write mode into a dbo procedure
 * name. CreateStoredProcedureCommand wraps a procedure name in a command bound to a transaction,
 * and the reader helpers check the values such a procedure returns. CreateInvariantLocaleTable and
 * CreateStoredProcedureCommand hand their result out through a ref parameter and dispose it if
 * setup fails after it was assigned.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using NativeInterop;
using msclr;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Security.Principal;
using System.ComponentModel.Design;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Globalization;
using System.Data.Common;
using Sage.Platform.Core;
using Sage.Platform.Core.UserInteraction;
using DorriVia;
using DorriVia.Core;
using DorriVia.Data;
using DorriVia.Extensions;
using DorriVia.JobCostIntegration;
using DorriVia.Sdk.Extensions;
using DorriVia.DataMessages;

internal partial class Module1
{
	/// <summary>
	/// Returns the characters of a native string record as a char pointer;
	/// CreateStoredProcedureCommand copies them into a managed string for the command text.
	/// </summary>
	[DllImportAttribute("", EntryPoint="", CallingConvention=CallingConvention.Cdecl, SetLastError=true), PreserveSig, SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal extern unsafe static char* GetStringCharacters(ATL.NativeStringData* p0);
	internal static string GetSubcategoryIdColumnName()
	{
		return "SubcategoryId";
	}

	internal static bool HasSubcategoryStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		// Passes only when the entity type uses no bit other than 4. A type of 4 gives 4 & 4 = 4
		// and passes. A type of 2 gives 2 & 4 = 0, which differs from 2, so it fails. A type of 0
		// passes, since 0 & 4 = 0.
		return ((int)entityDBType & 4) == (int)entityDBType;
	}

	internal static string GetSubcontractorBidTableName()
	{
		return "SubcontractorBid";
	}

	internal static string GetSubcontractorBidIdColumnName()
	{
		return "SubcontractorBidId";
	}

	internal static bool HasSubcontractorBidStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 4) == (int)entityDBType;
	}

	internal static string GetTakeoffAuditTableName()
	{
		return "TakeoffAudit";
	}

	internal static string GetTakeoffAuditIdColumnName()
	{
		return "TakeoffAuditId";
	}

	internal static bool HasTakeoffAuditStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 4) == (int)entityDBType;
	}

	internal static string GetTakeoffAuditActionTableName()
	{
		return "TakeoffAuditAction";
	}

	internal static string GetTakeoffAuditActionIdColumnName()
	{
		return "TakeoffAuditActionId";
	}

	internal static bool HasTakeoffAuditActionStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 4) == (int)entityDBType;
	}

	internal static string GetTakeoffAuditDimensionTableName()
	{
		return "TakeoffAuditDimension";
	}

	internal static string GetTakeoffAuditDimensionIdColumnName()
	{
		return "TakeoffAuditDimensionId";
	}

	internal static bool HasTakeoffAuditDimensionStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 4) == (int)entityDBType;
	}

	internal static string GetTakeoffAuditItemTableName()
	{
		return "TakeoffAuditItem";
	}

	internal static string GetTakeoffAuditItemIdColumnName()
	{
		return "TakeoffAuditItemId";
	}

	internal static bool HasTakeoffAuditItemStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		// Uses mask 2 instead of 4, so a type of 2 passes here and a type of 4 fails (4 & 2 = 0).
		return ((int)entityDBType & 2) == (int)entityDBType;
	}

	internal static string GetTotalsPageTemplateTableName()
	{
		return "TotalsPageTemplate";
	}

	internal static string GetTotalsPageTemplateIdColumnName()
	{
		return "TotalsPageTemplateId";
	}

	internal static bool HasTotalsPageTemplateStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 2) == (int)entityDBType;
	}

	internal static string GetTotalsPageTemplateDetailTableName()
	{
		return "TotalsPageTemplateDetail";
	}

	internal static string GetTotalsPageTemplateDetailIdColumnName()
	{
		return "TotalsPageTemplateDetailId";
	}

	internal static bool HasTotalsPageTemplateDetailStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		// Mask 6 accepts either bit 2 or bit 4 or both. A type of 6 gives 6 & 6 = 6 and passes,
		// while a type of 8 gives 0 and fails.
		return ((int)entityDBType & 6) == (int)entityDBType;
	}

	internal static string GetUnitTableName()
	{
		return "Unit";
	}

	internal static string GetUnitIdColumnName()
	{
		return "UnitId";
	}

	internal static bool HasUnitStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 2) == (int)entityDBType;
	}

	internal static string GetVariableTableName()
	{
		return "Variable";
	}

	internal static string GetVariableIdColumnName()
	{
		return "VariableId";
	}

	internal static bool HasVariableStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		// Same mask 6 test as HasTotalsPageTemplateDetailStorage. The mask is written inline in
		// each method, so changing the rule for one entity does not change it for the others.
		return ((int)entityDBType & 6) == (int)entityDBType;
	}

	internal static string GetWbsDefinitionTableName()
	{
		return "WbsDefinition";
	}

	internal static string GetWbsDefinitionIdColumnName()
	{
		return "WbsDefinitionId";
	}

	internal static bool HasWbsDefinitionStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 6) == (int)entityDBType;
	}

	internal static string GetXmlStorageTableName()
	{
		return "XmlStorage";
	}

	internal static string GetXmlStorageIdColumnName()
	{
		return "XmlStorageId";
	}

	internal static bool HasXmlStorageStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 2) == (int)entityDBType;
	}

	/// <summary>
	/// These key-column getters all return the plain name "Id", not a table-prefixed name. Each is
	/// paired with the storage check that follows it.
	/// </summary>
	internal static string GetKeyColumnOne()
	{
		return "Id";
	}

	/// <summary>
	/// Mask 4 check, the same test as HasSubcategoryStorage.
	/// </summary>
	internal static bool HasStorageFlagOne(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 4) == (int)entityDBType;
	}

	internal static string GetKeyColumnTwo()
	{
		return "Id";
	}

	internal static bool HasStorageFlagTwo(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 6) == (int)entityDBType;
	}

	internal static string GetKeyColumnThree()
	{
		return "Id";
	}

	internal static bool HasStorageFlagThree(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 6) == (int)entityDBType;
	}

	internal static string GetKeyColumnFour()
	{
		return "Id";
	}

	internal static bool HasStorageFlagFour(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 4) == (int)entityDBType;
	}

	internal static string GetKeyColumnFive()
	{
		return "Id";
	}

	internal static bool HasStorageFlagFive(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 2) == (int)entityDBType;
	}

	internal static string GetStandardDBItemSequenceTableName()
	{
		return "StandardDBItemSequence";
	}

	internal static string GetStandardDBItemSequenceIdColumnName()
	{
		return "StandardDBItemSequenceId";
	}

	/// <summary>
	/// Mask 4 check. A type that also carries bit 2 or bit 8 fails.
	/// </summary>
	internal static bool HasStandardDBItemSequenceStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 4) == (int)entityDBType;
	}

	internal static string GetKeyColumnSix()
	{
		return "Id";
	}

	internal static bool HasStorageFlagSix(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 6) == (int)entityDBType;
	}

	internal static string GetKeyColumnSeven()
	{
		return "Id";
	}

	internal static bool HasStorageFlagSeven(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 6) == (int)entityDBType;
	}

	internal static string GetWbsValueColumnName()
	{
		return "WbsValue";
	}

	internal static string GetWbsIdColumnName()
	{
		return "WbsId";
	}

	internal static bool HasWbsStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		// Mask 8 is the only one that accepts bit 8. Types made of bits 2 or 4 fail here, for
		// example 2 & 8 = 0, which differs from 2.
		return ((int)entityDBType & 8) == (int)entityDBType;
	}

	internal static string GetReportLayoutTableName()
	{
		return "ReportLayout";
	}

	/// <summary>
	/// From here on the layout and unit-conversion tables use the plain key "Id" rather than the
	/// table name plus "Id", so callers must take the key from this getter rather than build it
	/// from the table name.
	/// </summary>
	internal static string GetReportLayoutIdColumnName()
	{
		return "Id";
	}

	internal static bool HasReportLayoutStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		// Mask 8 check, shared by the layout and unit-conversion tables below.
		return ((int)entityDBType & 8) == (int)entityDBType;
	}

	internal static string GetReportLayoutDetailTableName()
	{
		return "ReportLayoutDetail";
	}

	internal static string GetReportLayoutDetailIdColumnName()
	{
		return "Id";
	}

	internal static bool HasReportLayoutDetailStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 8) == (int)entityDBType;
	}

	internal static string GetSpreadsheetLayoutTableName()
	{
		return "SpreadsheetLayout";
	}

	internal static string GetSpreadsheetLayoutIdColumnName()
	{
		return "Id";
	}

	internal static bool HasSpreadsheetLayoutStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 8) == (int)entityDBType;
	}

	internal static string GetSpreadsheetLayoutDetailTableName()
	{
		return "SpreadsheetLayoutDetail";
	}

	internal static string GetSpreadsheetLayoutDetailIdColumnName()
	{
		return "Id";
	}

	internal static bool HasSpreadsheetLayoutDetailStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 8) == (int)entityDBType;
	}

	internal static string GetUnitConversionSystemTableName()
	{
		return "UnitConversionSystem";
	}

	internal static string GetUnitConversionSystemIdColumnName()
	{
		return "Id";
	}

	internal static bool HasUnitConversionSystemStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 8) == (int)entityDBType;
	}

	internal static string GetUnitConversionTableName()
	{
		return "UnitConversion";
	}

	internal static string GetUnitConversionIdColumnName()
	{
		return "Id";
	}

	internal static bool HasUnitConversionStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 8) == (int)entityDBType;
	}

	internal static string GetDefaultSpreadsheetLayoutTableName()
	{
		return "DefaultSpreadsheetLayout";
	}

	internal static string GetDefaultSpreadsheetLayoutIdColumnName()
	{
		return "Id";
	}

	internal static bool HasDefaultSpreadsheetLayoutStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		// Unlike the other layout tables, this one uses mask 4, not 8.
		return ((int)entityDBType & 4) == (int)entityDBType;
	}

	internal static string GetItemTableName()
	{
		return "Item";
	}

	internal static string GetItemIdColumnName()
	{
		return "ItemId";
	}

	/// <summary>
	/// Mask 2 check for the Item table.
	/// </summary>
	internal static bool HasItemStorage(ConnectionInfo connectionInfo)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return ((int)entityDBType & 2) == (int)entityDBType;
	}

	/// <summary>
	/// Returns the same table and key as GetItemTableName and GetItemIdColumnName, so both pairs
	/// lead to "Item" and "ItemId".
	/// </summary>
	internal static string GetItemNameTableName()
	{
		return "Item";
	}

	internal static string GetItemNameIdColumnName()
	{
		return "ItemId";
	}

	/// <summary>
	/// Maps the three known operations to the verb used in procedure names. Any other value gives
	/// an empty string, so BuildStoredProcedureName would then end the name with no verb, for
	/// example "[dbo].[est_Unit_]".
	/// </summary>
	internal static string GetOperationName(InsertUpdateDeleteOperation operation)
	{
		switch (operation)
		{
			case InsertUpdateDeleteOperation.Insert:
				return "Insert";
			case InsertUpdateDeleteOperation.Update:
				return "Update";
			case InsertUpdateDeleteOperation.Delete:
				return "Delete";
		}
		return string.Empty;
	}

	/// <summary>
	/// Places the optional "Bulk" prefix before the verb. ("Unit", Update, non-bulk) gives
	/// "[dbo].[est_Unit_Update]", and ("Unit", Insert, Bulk) gives "[dbo].[est_Unit_BulkInsert]".
	/// Invariant culture keeps the name the same under any user locale. The table name is inserted
	/// as given, inside the brackets that enclose the whole procedure part.
	/// </summary>
	internal static string BuildStoredProcedureName(string tableName, InsertUpdateDeleteOperation operation, hm.WriteMode mode)
	{
		string text = GetOperationName(operation);
		string text2 = (mode != hm.WriteMode.Bulk) ? string.Empty : "Bulk";
		string format = "[dbo].[est_{0}_{1}{2}]";
		return string.Format(CultureInfo.InvariantCulture, format, tableName, text2, text);
	}

	/// <summary>
	/// Builds the exception but does not throw it, so the caller chooses where to throw. The
	/// message is formatted with the current culture, unlike the procedure name, which is built
	/// with the invariant one.
	/// </summary>
	internal static Exception CreateRowsNotUpdatedException(string storedProcedureName)
	{
		string format = "One or more rows could not be updated by the {0} stored procedure. The rows may have been deleted or are now, for security reasons, inaccessible.";
		return new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, format, storedProcedureName));
	}

	/// <summary>
	/// Creates a DataTable whose Locale is the invariant culture, so its string comparisons,
	/// sorting and filtering do not vary with the user's culture. The inner block sets the locale
	/// and copies the working wrapper into result. If that block throws, the working wrapper is
	/// disposed. After success the working wrapper is disposed and the caller keeps the copy in
	/// result.
	/// </summary>
	internal static void CreateInvariantLocaleTable(ref bef result)
	{
		bef click = null;
		uint num = 0u;
		bef created = new bef(new DataTable());
		bool completed = false;
		try
		{
			bool flag = false;
			try
			{
				click = created;
				// op_MemberSelection exposes the wrapped DataTable. The locale is set before
				// anything is handed out, so the table in result always carries it.
				click.op_MemberSelection().Locale = CultureInfo.InvariantCulture;
				bef copy = new bef(click);
				// Bit 1 of num records that result now holds the copy. The outer finally relies on
				// this bit to dispose result only if it was actually assigned.
				num = 1u;
				result = copy;
				flag = true;
			}
			finally
			{
				// Runs only when the inner block threw before completing. The working wrapper is
				// then disposed so the failure does not leave it undisposed.
				if (!flag)
				{
					((IDisposable)click).Dispose();
				}
			}
			((IDisposable)click).Dispose();
			// Once completed is true, the outer finally leaves result alone and ownership passes
			// to the caller.
			completed = true;
		}
		finally
		{
			if (!completed && (num & 1u) != 0u)
			{
				((IDisposable)result).Dispose();
			}
		}
	}

	/// <summary>
	/// Follows the same ownership pattern as CreateInvariantLocaleTable, applied to a command that
	/// connectionInfo creates on the transaction's own connection. SqlClient requires a command on
	/// a connection with a pending local transaction to carry that transaction, so it is assigned
	/// here. With CommandType.StoredProcedure, CommandText is read as a procedure name rather than
	/// SQL text.
	/// </summary>
	internal unsafe static void CreateStoredProcedureCommand(ref beh result, ConnectionInfo connectionInfo, SqlTransaction transaction, ATL.AtlStringBuffer* storedProcedureName)
	{
		beh click = null;
		uint num = 0u;
		beh created = new beh(connectionInfo.CreateCommand(transaction.Connection));
		bool completed = false;
		try
		{
			bool flag = false;
			try
			{
				click = created;
				click.op_MemberSelection().Transaction = transaction;
				click.op_MemberSelection().CommandType = CommandType.StoredProcedure;
				// The name's characters are read through GetStringCharacters and copied into a new
				// managed string. The command therefore does not keep using the native buffer
				// after this line.
				click.op_MemberSelection().CommandText = new string(Module1.GetStringCharacters((ATL.NativeStringData*)storedProcedureName));
				beh copy = new beh(click);
				num = 1u;
				result = copy;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					((IDisposable)click).Dispose();
				}
			}
			((IDisposable)click).Dispose();
			completed = true;
		}
		finally
		{
			if (!completed && (num & 1u) != 0u)
			{
				((IDisposable)result).Dispose();
			}
		}
	}

	/// <summary>
	/// The typeTag argument only selects this overload over the int one; its value is ignored.
	/// GetInt64 does not convert, so the column must hold a 64-bit integer, or SqlDataReader throws
	/// InvalidCastException.
	/// </summary>
	internal static long ReadInteger(SqlDataReader reader, int columnOffset, long typeTag)
	{
		return reader.GetInt64(columnOffset);
	}

	/// <summary>
	/// Int overload: the column at columnOffset must hold a 32-bit integer.
	/// </summary>
	internal static int ReadInteger(SqlDataReader reader, int columnOffset, int typeTag)
	{
		return reader.GetInt32(columnOffset);
	}

	/// <summary>
	/// Reads the first column as a row index and accepts it only within 0 to maximumCount - 1. With
	/// maximumCount 5, values 0 to 4 are returned, while 5 or -1 throws with "out of range of 0 -
	/// 4". With maximumCount 0, every value is rejected.
	/// </summary>
	internal static int ReadRowIdentifier(string storedProcedureName, SqlDataReader reader, int maximumCount)
	{
		int rowId = reader.GetInt32(0);
		if (rowId >= 0 && rowId < maximumCount)
		{
			return rowId;
		}
		string format = "The row identifier, {0}, returned by the {1} stored procedure is out of range of 0 - {2}.";
		throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, format, rowId, storedProcedureName, maximumCount - 1));
	}

	internal static string StripFirstCharacter(string parameterName)
	{
		return parameterName.Substring(1);
	}

	/// <summary>
	/// The tag only selects the overload, as with ReadInteger; the int and long versions return the
	/// matching CLR type.
	/// </summary>
	internal static Type GetIntType(int typeTag)
	{
		return typeof(int);
	}

	internal static Type GetLongType(long typeTag)
	{
		return typeof(long);
	}

	/// <summary>
	/// Reads the first pointer-sized field at record and returns it as a PointerSlot002 pointer.
	/// record must point to readable memory laid out with that pointer first.
	/// </summary>
	internal static unsafe PointerSlot002* ReadPointer(NativeRecord39* record)
	{
		return *(PointerSlot002**)record;
	}

	internal static bool IsEntityTypeSupported(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		// The general form of the Has*Storage checks, taking the caller's mask. For an entity type
		// of 6, supportedTypes 4 gives 4, which differs from 6, so the check fails. supportedTypes
		// 6 or 14 gives 6, so it passes.
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeAllowed(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		// Same subset test as IsEntityTypeSupported. The result depends only on the entity type
		// and the mask passed in, not on which of these methods is called.
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypePermitted(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeAccepted(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeEnabled(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeAvailable(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeCompatible(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeQualified(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeEligible(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeCovered(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeIncluded(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeApplicable(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeValid(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		// Same subset test. A connection whose entity type is 0 passes for any mask.
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeUsable(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeRecognized(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeAdmitted(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeListed(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeMatched(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeQualifies(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeAccessible(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeSanctioned(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeRegistered(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeConfigured(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		return (entityDBType & supportedTypes) == entityDBType;
	}

	internal static bool IsEntityTypeLicensed(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		// Same subset test as the methods above. Each method holds its own copy of the test, so a
		// change to the rule has to be made in every method that callers use.
		return (entityDBType & supportedTypes) == entityDBType;
	}
}
