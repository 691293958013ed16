/*
 * Applies pending primary-key changes to database tables, one method per table, all inside a
 * SqlTransaction supplied by the caller. Each Process method first tests the database's entity
 * type against a mask of allowed types, either Template alone or Client together with Template. If
 * the type has a bit outside that mask, the method returns without touching anything. Otherwise it
 * reads the recordStatus of that table's entry in the shared CValueOperations struct. A status of
 * 5 or more sends the table to the common RebuildPrimaryKey, 1 to 4 goes to a table-specific Alter
 * method, and 0 does nothing. No Process method calls another, so the caller chooses their order.
 */
using System.Data.SqlClient;
using DorriVia;
using DorriVia.Data;

internal partial class Module1
{
	/// <summary>
	/// Returns the end pointer held by the range. The range is dereferenced with no check, so the
	/// caller must pass a pointer to a live CItemRange. The result points at the same CItemDef the
	/// range refers to.
	/// </summary>
	internal static unsafe CItemDef* GetRangeEnd(CItemRange* range)
	{
		return range->end;
	}

	/// <summary>
	/// Counterpart of GetRangeEnd that returns the begin pointer. It has the same precondition:
	/// range must point at a valid CItemRange.
	/// </summary>
	internal static unsafe CItemDef* GetRangeBegin(CItemRange* range)
	{
		return range->begin;
	}

	/// <summary>
	/// Handles the Unit table, which may change in Client and Template databases. The transaction
	/// is only passed on to whichever callee runs; nothing here commits or rolls it back. With no
	/// try/catch, any exception from a callee reaches the caller, which owns the transaction.
	/// </summary>
	internal static unsafe void ProcessUnitPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		// Each Process method makes this lookup itself, so a caller running all of them asks for
		// the type once per table.
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		// This is a subset test. Masking keeps only the allowed bits, so the result differs from
		// the original only when the type has a bit outside Client|Template. For example, a Client
		// database gives Client & (Client|Template) == Client and goes on. A type carrying any
		// other bit returns here. A type of zero also passes, since 0 & mask is 0.
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		// The same string goes to both RebuildPrimaryKey and the Alter method, so it must name the
		// table those callees act on.
		string tableName = "Unit";
		// Takes the address of the entry inside the caller's CValueOperations rather than copying
		// it. Anything a callee writes through ptr is therefore visible to the caller afterwards.
		CItemDefOperations* ptr = &valueOperations->unit;
		uint recordStatus;
		// recordStatus is read once into a local, so both tests below judge the same value. Any
		// value from 5 upward, such as 5 or 9, selects the full rebuild.
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			// This return is needed. Without it, a status of 5 or more would also pass the next
			// test, and the Alter method would run after the rebuild.
			return;
		}
		// Statuses 1 to 4 get the table-specific alteration. A status of 0 falls through with no
		// database work.
		if (recordStatus > 0U)
		{
			Module1.AlterUnitPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// Same flow for TakeoffAudit, but the mask is Template alone. The database passes only when
	/// every bit of its type is also a Template bit. Status 2 reaches AlterTakeoffAuditPrimaryKey,
	/// and status 6 goes to the rebuild.
	/// </summary>
	internal static unsafe void ProcessTakeoffAuditPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "TakeoffAudit";
		CItemDefOperations* ptr = &valueOperations->takeoffAudit;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterTakeoffAuditPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// Template-only handling of MultiCurrencyConversion through the multiCurrencyConversion entry.
	/// The threshold works out as follows: 4 is the largest status that picks
	/// AlterMultiCurrencyConversionPrimaryKey, and 5 is the smallest that picks RebuildPrimaryKey.
	/// </summary>
	internal static unsafe void ProcessMultiCurrencyConversionPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "MultiCurrencyConversion";
		CItemDefOperations* ptr = &valueOperations->multiCurrencyConversion;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterMultiCurrencyConversionPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// ModelLineImage uses the Client|Template mask, like Unit. When its entry shows status 0,
	/// neither callee runs, and this method issues nothing on the transaction.
	/// </summary>
	internal static unsafe void ProcessModelLineImagePrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "ModelLineImage";
		CItemDefOperations* ptr = &valueOperations->modelLineImage;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterModelLineImagePrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// Template-only handling of Location. Because recordStatus is unsigned, there are no negative
	/// values, and every status falls in exactly one band: 0, 1 to 4, or 5 and above.
	/// </summary>
	internal static unsafe void ProcessLocationPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "Location";
		CItemDefOperations* ptr = &valueOperations->location;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterLocationPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// AlternateStatus passes only for Template-type databases. Status 1, the lowest pending value,
	/// already calls AlterAlternateStatusPrimaryKey.
	/// </summary>
	internal static unsafe void ProcessAlternateStatusPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "AlternateStatus";
		CItemDefOperations* ptr = &valueOperations->alternateStatus;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterAlternateStatusPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// Alternate has its own alternate entry, separate from alternateStatus. The two tables are
	/// decided independently even when both run in the same transaction.
	/// </summary>
	internal static unsafe void ProcessAlternatePrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "Alternate";
		CItemDefOperations* ptr = &valueOperations->alternate;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterAlternatePrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// Template-only handling of ImageData. Even uint.MaxValue counts as 5 or more, so very large
	/// statuses always take the rebuild path.
	/// </summary>
	internal static unsafe void ProcessImageDataPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "ImageData";
		CItemDefOperations* ptr = &valueOperations->imageData;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterImageDataPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// DataSource, Template-only. The type gate returns before valueOperations is read, so a
	/// skipped database never reads the dataSource entry.
	/// </summary>
	internal static unsafe void ProcessDataSourcePrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "DataSource";
		CItemDefOperations* ptr = &valueOperations->dataSource;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterDataSourcePrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// CrewResource is allowed in Client and Template databases. With status 3, the sequence is:
	/// the gate passes, the first test fails, and AlterCrewResourcePrimaryKey runs.
	/// </summary>
	internal static unsafe void ProcessCrewResourcePrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "CrewResource";
		CItemDefOperations* ptr = &valueOperations->crewResource;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterCrewResourcePrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// Crew, under the Client|Template mask. Its crew entry is distinct from crewResource,
	/// crewDetail and _CrewCalc, and each of those is checked by its own method.
	/// </summary>
	internal static unsafe void ProcessCrewPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "Crew";
		CItemDefOperations* ptr = &valueOperations->crew;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterCrewPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// CityCostIndex is allowed for Client and Template databases. Only the header table is handled
	/// here; CityCostIndexDetail has its own entry and method further on.
	/// </summary>
	internal static unsafe void ProcessCityCostIndexPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "CityCostIndex";
		CItemDefOperations* ptr = &valueOperations->cityCostIndex;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterCityCostIndexPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// BidGroup is limited to Template-type databases. Status 8 reaches RebuildPrimaryKey with
	/// "BidGroup" and returns immediately.
	/// </summary>
	internal static unsafe void ProcessBidGroupPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "BidGroup";
		CItemDefOperations* ptr = &valueOperations->bidGroup;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterBidGroupPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// Assembly, under the Client|Template mask. AssemblyDetail has its own entry and method, so a
	/// rebuild here says nothing about the detail table.
	/// </summary>
	internal static unsafe void ProcessAssemblyPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "Assembly";
		CItemDefOperations* ptr = &valueOperations->assembly;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterAssemblyPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// AddressBookCompany is handled only in Template-type databases. A database whose type has
	/// bits beyond Template returns before the status is read.
	/// </summary>
	internal static unsafe void ProcessAddressBookCompanyPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "AddressBookCompany";
		CItemDefOperations* ptr = &valueOperations->addressBookCompany;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterAddressBookCompanyPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// AddonBasis is allowed for Client and Template databases. Its addonBasis entry is separate
	/// from the addon entry used by ProcessAddonPrimaryKey.
	/// </summary>
	internal static unsafe void ProcessAddonBasisPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "AddonBasis";
		CItemDefOperations* ptr = &valueOperations->addonBasis;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterAddonBasisPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// The table string carries a leading underscore, "_UserFieldNames", while the Alter method
	/// name does not. The string is what the callees receive. The Client|Template mask applies.
	/// </summary>
	internal static unsafe void ProcessUserFieldNamesPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "_UserFieldNames";
		CItemDefOperations* ptr = &valueOperations->_UserFieldNames;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterUserFieldNamesPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// Template-only handling of "_Totals". As with the other underscore tables, the field is
	/// valueOperations-&gt;_Totals and the string passed on keeps the underscore.
	/// </summary>
	internal static unsafe void ProcessTotalsPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "_Totals";
		CItemDefOperations* ptr = &valueOperations->_Totals;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterTotalsPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// SpreadsheetSequence is allowed in Client and Template databases. Status 4 is the highest
	/// value that still goes to AlterSpreadsheetSequencePrimaryKey instead of the rebuild.
	/// </summary>
	internal static unsafe void ProcessSpreadsheetSequencePrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "SpreadsheetSequence";
		CItemDefOperations* ptr = &valueOperations->spreadsheetSequence;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterSpreadsheetSequencePrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// SpreadsheetItemOrder is limited to Template-type databases, unlike SpreadsheetSequence
	/// above, which also admits Client.
	/// </summary>
	internal static unsafe void ProcessSpreadsheetItemOrderPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "SpreadsheetItemOrder";
		CItemDefOperations* ptr = &valueOperations->spreadsheetItemOrder;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterSpreadsheetItemOrderPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// "_ProjectInfo" is processed only for Template-type databases. Statuses from 1 to 4 are
	/// handed to AlterProjectInfoPrimaryKey.
	/// </summary>
	internal static unsafe void ProcessProjectInfoPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "_ProjectInfo";
		CItemDefOperations* ptr = &valueOperations->_ProjectInfo;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterProjectInfoPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// "_GeneralSettings" uses the wider Client|Template mask. A Client database therefore reaches
	/// the status check here, since Client &amp; (Client|Template) equals Client.
	/// </summary>
	internal static unsafe void ProcessGeneralSettingsPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "_GeneralSettings";
		CItemDefOperations* ptr = &valueOperations->_GeneralSettings;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterGeneralSettingsPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// Template-only handling of "_CoverPage". Status 0 leaves the table alone; status 5 rebuilds
	/// it.
	/// </summary>
	internal static unsafe void ProcessCoverPagePrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "_CoverPage";
		CItemDefOperations* ptr = &valueOperations->_CoverPage;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterCoverPagePrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// XmlStorage reads the field spelled XmlStorage with a capital X, and passes the table name
	/// without an underscore. The Client|Template mask applies.
	/// </summary>
	internal static unsafe void ProcessXmlStoragePrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "XmlStorage";
		CItemDefOperations* ptr = &valueOperations->XmlStorage;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterXmlStoragePrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// "_BuildInfo" is handled only in Template-type databases. A status of 7 goes to
	/// RebuildPrimaryKey, and the return stops AlterBuildInfoPrimaryKey from running too.
	/// </summary>
	internal static unsafe void ProcessBuildInfoPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "_BuildInfo";
		CItemDefOperations* ptr = &valueOperations->_BuildInfo;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterBuildInfoPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// WbsValue, allowed for Client and Template databases. Its wbsValue entry is independent of
	/// wbsDefinition, which the next method handles.
	/// </summary>
	internal static unsafe void ProcessWbsValuePrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "WbsValue";
		CItemDefOperations* ptr = &valueOperations->wbsValue;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterWbsValuePrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// WbsDefinition, under the Client|Template mask. With status 2, AlterWbsDefinitionPrimaryKey
	/// receives "WbsDefinition" and a pointer into the caller's struct.
	/// </summary>
	internal static unsafe void ProcessWbsDefinitionPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "WbsDefinition";
		CItemDefOperations* ptr = &valueOperations->wbsDefinition;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterWbsDefinitionPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// TakeoffAuditAction is Template-only, matching TakeoffAudit. Each of the two is still gated
	/// and dispatched on its own.
	/// </summary>
	internal static unsafe void ProcessTakeoffAuditActionPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "TakeoffAuditAction";
		CItemDefOperations* ptr = &valueOperations->takeoffAuditAction;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterTakeoffAuditActionPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// SubcontractorBid is processed only for Template-type databases. A zero status means no call
	/// at all.
	/// </summary>
	internal static unsafe void ProcessSubcontractorBidPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "SubcontractorBid";
		CItemDefOperations* ptr = &valueOperations->subcontractorBid;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterSubcontractorBidPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// Subcategory is allowed for Client and Template databases. The subcategory entry decides
	/// between the shared rebuild (status 5 or above) and AlterSubcategoryPrimaryKey (1 to 4).
	/// </summary>
	internal static unsafe void ProcessSubcategoryPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "Subcategory";
		CItemDefOperations* ptr = &valueOperations->subcategory;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterSubcategoryPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// RateTable, under the Client|Template mask. Status 6 passes the table name "RateTable" to
	/// RebuildPrimaryKey.
	/// </summary>
	internal static unsafe void ProcessRateTablePrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "RateTable";
		CItemDefOperations* ptr = &valueOperations->rateTable;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterRateTablePrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// Phase is allowed in Client and Template databases. Its entry is read through the phase field
	/// of the shared struct.
	/// </summary>
	internal static unsafe void ProcessPhasePrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "Phase";
		CItemDefOperations* ptr = &valueOperations->phase;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterPhasePrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// Model is processed for Client and Template databases. ModelLineImage is decided separately
	/// from its own entry, so the two may take different paths.
	/// </summary>
	internal static unsafe void ProcessModelPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "Model";
		CItemDefOperations* ptr = &valueOperations->model;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterModelPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// MaterialClass, under the Client|Template mask. A status of 1 gives the alteration path, and
	/// anything from 5 up gives the rebuild.
	/// </summary>
	internal static unsafe void ProcessMaterialClassPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "MaterialClass";
		CItemDefOperations* ptr = &valueOperations->materialClass;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterMaterialClassPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// CrewDetail is allowed for Client and Template databases. It is handled apart from Crew,
	/// CrewResource and _CrewCalc, each with its own status.
	/// </summary>
	internal static unsafe void ProcessCrewDetailPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "CrewDetail";
		CItemDefOperations* ptr = &valueOperations->crewDetail;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterCrewDetailPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// CityCostIndexDetail, under the Client|Template mask. Its status can differ from the
	/// CityCostIndex header's, so one table may be rebuilt while the other is altered.
	/// </summary>
	internal static unsafe void ProcessCityCostIndexDetailPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "CityCostIndexDetail";
		CItemDefOperations* ptr = &valueOperations->cityCostIndexDetail;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterCityCostIndexDetailPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// AssemblyDetail is allowed in Client and Template databases. Status 3 here calls
	/// AlterAssemblyDetailPrimaryKey, whatever the Assembly entry holds.
	/// </summary>
	internal static unsafe void ProcessAssemblyDetailPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "AssemblyDetail";
		CItemDefOperations* ptr = &valueOperations->assemblyDetail;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterAssemblyDetailPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// Addon, under the Client|Template mask. It reads the addon entry, which is distinct from
	/// addonBasis.
	/// </summary>
	internal static unsafe void ProcessAddonPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "Addon";
		CItemDefOperations* ptr = &valueOperations->addon;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterAddonPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// "_CrewCalc" keeps its underscore in the string given to the callees, while the Alter method
	/// name drops it. The Client|Template mask applies.
	/// </summary>
	internal static unsafe void ProcessCrewCalcPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & (EntityDBTypes.Client | EntityDBTypes.Template)) != entityDBType)
		{
			return;
		}
		string tableName = "_CrewCalc";
		CItemDefOperations* ptr = &valueOperations->_CrewCalc;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterCrewCalcPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}

	/// <summary>
	/// TakeoffAuditDimension is Template-only, like the other TakeoffAudit tables. Status 5 or more
	/// rebuilds it, and 1 to 4 goes to AlterTakeoffAuditDimensionPrimaryKey.
	/// </summary>
	internal static unsafe void ProcessTakeoffAuditDimensionPrimaryKey(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueOperations* valueOperations)
	{
		EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
		if ((entityDBType & EntityDBTypes.Template) != entityDBType)
		{
			return;
		}
		string tableName = "TakeoffAuditDimension";
		CItemDefOperations* ptr = &valueOperations->takeoffAuditDimension;
		uint recordStatus;
		if ((recordStatus = ptr->recordStatus) >= 5U)
		{
			Module1.RebuildPrimaryKey(connectionInfo, transaction, tableName, ptr);
			return;
		}
		if (recordStatus > 0U)
		{
			Module1.AlterTakeoffAuditDimensionPrimaryKey(connectionInfo, transaction, tableName, ptr);
		}
	}
}
