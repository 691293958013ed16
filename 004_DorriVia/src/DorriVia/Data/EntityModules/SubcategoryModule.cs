/*
 * Maps entity value structs, reached through raw pointers, onto named SQL parameters, and supplies
 * the column sets used to build table-valued parameters for them. The pointer type picks the
 * AddSqlParameters overload. Each overload adds the row key only when isInsert is false, then adds
 * one parameter per field through CParameterHelper in a fixed order. Most overloads end by calling
 * DoAddSqlParameters on the same collection; the Construct, CoverPage, CrewCalc and
 * GeneralSettings overloads do not, and their column methods throw NotSupportedException. Each
 * other column method copies a prebuilt column array from EntityValues, choosing the estimate or
 * standard array by isEstimate where both exist.
 */
using System.Data;
using System.Data.SqlClient;

using ATL;

namespace DorriVia.Data.EntityModules
{
	internal unsafe partial class SubcategoryModule
	{
		/// <summary>
		/// Builds the Subcategory columns for a table-valued parameter. Estimate and standard
		/// databases get different column lists, so a DataTable built for one kind is not
		/// interchangeable with the other. AddRange appends columns in array order, which becomes
		/// the table's column order. Calling this twice on one collection repeats the names, and
		/// DataColumnCollection rejects a duplicate column name.
		/// </summary>
		internal static void AddSubcategorySqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			// True selects the estimate database's column array.
			if (isEstimate)
			{
				columns.AddRange(EntityValues.SubcategoryValues.EstimateDbCreateTableValuedParameterColumns());
			}
			else
			{
				// False, the standard case, selects the standard column array.
				columns.AddRange(EntityValues.SubcategoryValues.StandardDbCreateTableValuedParameterColumns());
			}
		}
		/// <summary>
		/// Fills parameters from a subcontractor bid struct. value must point to a live struct for
		/// the whole call, because strings, CompanyId and decimals-by-reference are handed to the
		/// helper as addresses into it. isEstimate is not read, so both database kinds receive the
		/// same parameter list.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CSubcontractorBidValues* value, bool isInsert, bool isEstimate)
		{
			// Only updates carry the key. On insert SubcontractorBidId is left out, so the
			// statement receives data columns only.
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "SubcontractorBidId", value->SubcontractorBidId);
			}
			CParameterHelper.Add(parameters, "BidGroupId", value->BidGroupId);
			// CompanyId is passed by address like the string fields, while numeric fields such as
			// Quantity and UnitCost are passed by value.
			CParameterHelper.Add(parameters, "CompanyId", &value->CompanyId);
			CParameterHelper.Add(parameters, "Quantity", value->Quantity);
			// UnitName may be absent and so goes through AddNullable. The trailing number travels
			// with each string field to the helper: 8 here, 3 for BidCurrencyAbbrev.
			CParameterHelper.AddNullable(parameters, "UnitName", &value->UnitName, 8);
			CParameterHelper.Add(parameters, "UnitCost", value->UnitCost);
			CParameterHelper.Add(parameters, "Amount", value->Amount);
			// The struct stores flags as integers, and any nonzero value becomes true. For
			// example, IsLump = 2 is sent as true and IsLump = 0 as false.
			CParameterHelper.Add(parameters, "IsLump", value->IsLump != 0);
			// -1 is passed for unbounded text such as Note; SqlClient uses this size for
			// max-length columns.
			CParameterHelper.Add(parameters, "Note", &value->Note, -1);
			CParameterHelper.AddNullable(parameters, "BidCurrencyAbbrev", &value->BidCurrencyAbbrev, 3);
			CParameterHelper.Add(parameters, "BidCurrencyUnitCost", value->BidCurrencyUnitCost);
			CParameterHelper.Add(parameters, "BidCurrencyAmount", value->BidCurrencyAmount);
			CParameterHelper.Add(parameters, "IsForeignCurrencyControl", value->IsForeignCurrencyControl != 0);
			CParameterHelper.Add(parameters, "BidCurrencyConversionFactor", value->BidCurrencyConversionFactor);

			// Called last, after every named field, with the same isInsert flag the key check
			// used.
			DoAddSqlParameters(parameters, value, isInsert);
		}
		/// <summary>
		/// Always uses the estimate column array; isEstimate is not read.
		/// </summary>
		internal static void AddSubcontractorBidSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			columns.AddRange(EntityValues.SubcontractorBidValues.EstimateDbCreateTableValuedParameterColumns());
		}
		/// <summary>
		/// Same pattern for an audit header. The key is added only on update, then type, detail
		/// level, date, and AuditName passed with 128.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CTakeoffAuditValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "TakeoffAuditId", value->TakeoffAuditId);
			}
			CParameterHelper.Add(parameters, "TakeoffType", value->TakeoffType);
			CParameterHelper.Add(parameters, "AuditTrailDetailLevel", value->AuditTrailDetailLevel);
			// AuditDate is passed by address, so the struct must stay valid until the helper call
			// returns.
			CParameterHelper.Add(parameters, "AuditDate", &value->AuditDate);
			CParameterHelper.Add(parameters, "AuditName", &value->AuditName, 128);

			DoAddSqlParameters(parameters, value, isInsert);
		}
		/// <summary>
		/// Estimate column array only, whatever isEstimate says.
		/// </summary>
		internal static void AddTakeoffAuditSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			columns.AddRange(EntityValues.TakeoffAuditValues.EstimateDbCreateTableValuedParameterColumns());
		}
		/// <summary>
		/// Maps one audit action. TakeoffAuditId is a data column here, so it is sent on insert as
		/// well; only TakeoffAuditActionId is skipped when isInsert is true.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CTakeoffAuditActionValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "TakeoffAuditActionId", value->TakeoffAuditActionId);
			}
			CParameterHelper.Add(parameters, "TakeoffAuditId", value->TakeoffAuditId);
			CParameterHelper.Add(parameters, "ActionType", value->ActionType);
			CParameterHelper.Add(parameters, "PassNumber", value->PassNumber);
			// AuditDate and AuditName use the same address-and-length form as the header mapping,
			// with 128 for the name.
			CParameterHelper.Add(parameters, "AuditDate", &value->AuditDate);
			CParameterHelper.Add(parameters, "AuditName", &value->AuditName, 128);
			CParameterHelper.Add(parameters, "Note", &value->Note, -1);
			CParameterHelper.Add(parameters, "SequenceNumber", value->SequenceNumber);

			DoAddSqlParameters(parameters, value, isInsert);
		}
		/// <summary>
		/// Estimate column array only; the flag has no effect.
		/// </summary>
		internal static void AddTakeoffAuditActionSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			columns.AddRange(EntityValues.TakeoffAuditActionValues.EstimateDbCreateTableValuedParameterColumns());
		}
		/// <summary>
		/// Maps an audit dimension. Both parent ids, TakeoffAuditId and TakeoffAuditActionId, are
		/// sent on insert and on update alike.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CTakeoffAuditDimensionValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "TakeoffAuditDimensionId", value->TakeoffAuditDimensionId);
			}
			CParameterHelper.Add(parameters, "TakeoffAuditId", value->TakeoffAuditId);
			CParameterHelper.Add(parameters, "TakeoffAuditActionId", value->TakeoffAuditActionId);
			CParameterHelper.Add(parameters, "DimensionType", value->DimensionType);
			CParameterHelper.Add(parameters, "Name", &value->Name, 70);
			CParameterHelper.Add(parameters, "Value", value->Value);
			// The image path is passed with 260. The three scale strings use 40 each and
			// ImageScaleUnit uses 15.
			CParameterHelper.Add(parameters, "FullPathDigitizerImage", &value->FullPathDigitizerImage, 260);
			CParameterHelper.Add(parameters, "ImageHorzScale", &value->ImageHorzScale, 40);
			CParameterHelper.Add(parameters, "ImageVertScale", &value->ImageVertScale, 40);
			CParameterHelper.Add(parameters, "ImageCountScale", &value->ImageCountScale, 40);
			CParameterHelper.Add(parameters, "ImageScaleUnit", &value->ImageScaleUnit, 15);
			// OstXml is unbounded and passed with -1, like Note.
			CParameterHelper.Add(parameters, "OstXml", &value->OstXml, -1);
			CParameterHelper.Add(parameters, "SequenceNumber", value->SequenceNumber);

			DoAddSqlParameters(parameters, value, isInsert);
		}
		/// <summary>
		/// Estimate column array only.
		/// </summary>
		internal static void AddTakeoffAuditDimensionSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			columns.AddRange(EntityValues.TakeoffAuditDimensionValues.EstimateDbCreateTableValuedParameterColumns());
		}
		/// <summary>
		/// Maps an audit item. ItemId and ParentDataSourceId go through the by-value AddNullable
		/// overload, unlike the string UnitName fields elsewhere, which are passed by address with
		/// a length.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CTakeoffAuditItemValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "TakeoffAuditItemId", value->TakeoffAuditItemId);
			}
			CParameterHelper.Add(parameters, "TakeoffAuditId", value->TakeoffAuditId);
			CParameterHelper.Add(parameters, "TakeoffAuditActionId", value->TakeoffAuditActionId);
			CParameterHelper.AddNullable(parameters, "ItemId", value->ItemId);
			CParameterHelper.Add(parameters, "PhaseCode", &value->PhaseCode, 20);
			CParameterHelper.Add(parameters, "ItemCode", &value->ItemCode, 15);
			// Each Previous* field uses the same length as its current counterpart: 20 for phase
			// codes and 15 for item codes.
			CParameterHelper.Add(parameters, "PreviousPhaseCode", &value->PreviousPhaseCode, 20);
			CParameterHelper.Add(parameters, "PreviousItemCode", &value->PreviousItemCode, 15);
			CParameterHelper.Add(parameters, "ItemQuantity", value->ItemQuantity);
			CParameterHelper.Add(parameters, "PreviousItemQuantity", value->PreviousItemQuantity);
			CParameterHelper.Add(parameters, "ItemSource", value->ItemSource);
			CParameterHelper.Add(parameters, "ItemSourceName", &value->ItemSourceName, 70);
			CParameterHelper.Add(parameters, "ItemRemovedAction", value->ItemRemovedAction);
			CParameterHelper.AddNullable(parameters, "ParentDataSourceId", value->ParentDataSourceId);
			CParameterHelper.Add(parameters, "SequenceNumber", value->SequenceNumber);

			DoAddSqlParameters(parameters, value, isInsert);
		}
		/// <summary>
		/// Estimate column array only.
		/// </summary>
		internal static void AddTakeoffAuditItemSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			columns.AddRange(EntityValues.TakeoffAuditItemValues.EstimateDbCreateTableValuedParameterColumns());
		}
		/// <summary>
		/// A template row has a single data field, Name, passed with 100, plus the key on update.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CTotalsPageTemplateValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "TotalsPageTemplateId", value->TotalsPageTemplateId);
			}
			CParameterHelper.Add(parameters, "Name", &value->Name, 100);

			DoAddSqlParameters(parameters, value, isInsert);
		}
		/// <summary>
		/// Standard column array only; isEstimate is not read.
		/// </summary>
		internal static void AddTotalsPageTemplateSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			columns.AddRange(EntityValues.TotalsPageTemplateValues.StandardDbCreateTableValuedParameterColumns());
		}
		/// <summary>
		/// Maps one template detail row. RowAddonNumber goes through AddNullable; every other field
		/// always gets a parameter.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CTotalsPageTemplateDetailValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "TotalsPageTemplateDetailId", value->TotalsPageTemplateDetailId);
			}
			CParameterHelper.Add(parameters, "TemplateId", value->TemplateId);
			CParameterHelper.Add(parameters, "TemplateRow", value->TemplateRow);
			CParameterHelper.Add(parameters, "TemplateRowType", value->TemplateRowType);
			CParameterHelper.AddNullable(parameters, "RowAddonNumber", value->RowAddonNumber);
			CParameterHelper.Add(parameters, "RowAddonDescription", &value->RowAddonDescription, 50);
			// RowCriteriaSelection is a short string passed with 5.
			CParameterHelper.Add(parameters, "RowCriteriaSelection", &value->RowCriteriaSelection, 5);

			DoAddSqlParameters(parameters, value, isInsert);
		}
		/// <summary>
		/// Standard column array only.
		/// </summary>
		internal static void AddTotalsPageTemplateDetailSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			columns.AddRange(EntityValues.TotalsPageTemplateDetailValues.StandardDbCreateTableValuedParameterColumns());
		}
		/// <summary>
		/// Maps a unit. Name is passed with 8, the same number that UnitName carries in the other
		/// mappings in this class.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CUnitValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "UnitId", value->UnitId);
			}
			CParameterHelper.Add(parameters, "Name", &value->Name, 8);
			CParameterHelper.Add(parameters, "UnitType", value->UnitType);
			CParameterHelper.Add(parameters, "Description", &value->Description, 260);

			DoAddSqlParameters(parameters, value, isInsert);
		}
		/// <summary>
		/// Unit is one of the entities whose column array depends on isEstimate.
		/// </summary>
		internal static void AddUnitSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			if (isEstimate)
			{
				columns.AddRange(EntityValues.UnitValues.EstimateDbCreateTableValuedParameterColumns());
			}
			else
			{
				columns.AddRange(EntityValues.UnitValues.StandardDbCreateTableValuedParameterColumns());
			}
		}
		/// <summary>
		/// Maps a variable. Each Use* flag is converted from an integer to a bool and sent next to
		/// its value, and the value is sent regardless of the flag. For example, UseMinimum = 0
		/// with MinimumValue = 5 still sends MinimumValue 5 beside UseMinimum false.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CVariableValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "VariableId", value->VariableId);
			}
			CParameterHelper.Add(parameters, "Name", &value->Name, 70);
			CParameterHelper.Add(parameters, "VariableHelp", &value->VariableHelp, 210);
			CParameterHelper.Add(parameters, "UseDefault", value->UseDefault != 0);
			CParameterHelper.Add(parameters, "DefaultValue", value->DefaultValue);
			CParameterHelper.Add(parameters, "UseMinimum", value->UseMinimum != 0);
			CParameterHelper.Add(parameters, "MinimumValue", value->MinimumValue);
			CParameterHelper.Add(parameters, "UseMaximum", value->UseMaximum != 0);
			CParameterHelper.Add(parameters, "MaximumValue", value->MaximumValue);
			// UnitName and AssemblyId may be absent and use AddNullable; UnitName is passed by
			// address with 8.
			CParameterHelper.AddNullable(parameters, "UnitName", &value->UnitName, 8);
			CParameterHelper.Add(parameters, "DigitizerMode", value->DigitizerMode);
			CParameterHelper.AddNullable(parameters, "AssemblyId", value->AssemblyId);

			DoAddSqlParameters(parameters, value, isInsert);
		}
		/// <summary>
		/// Standard column array only.
		/// </summary>
		internal static void AddVariableSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			columns.AddRange(EntityValues.VariableValues.StandardDbCreateTableValuedParameterColumns());
		}
		/// <summary>
		/// Maps a WBS definition. WbsType is a one-character field passed with 1, and Description
		/// is passed with 20.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CWbsDefinitionValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "WbsDefinitionId", value->WbsDefinitionId);
			}
			CParameterHelper.Add(parameters, "WbsIndex", value->WbsIndex);
			CParameterHelper.Add(parameters, "Description", &value->Description, 20);
			CParameterHelper.Add(parameters, "Size", value->Size);
			CParameterHelper.Add(parameters, "WbsType", &value->WbsType, 1);
			CParameterHelper.AddNullable(parameters, "UnitName", &value->UnitName, 8);

			DoAddSqlParameters(parameters, value, isInsert);
		}
		/// <summary>
		/// The column array follows isEstimate, as for Unit and XmlStorage.
		/// </summary>
		internal static void AddWbsDefinitionSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			if (isEstimate)
			{
				columns.AddRange(EntityValues.WbsDefinitionValues.EstimateDbCreateTableValuedParameterColumns());
			}
			else
			{
				columns.AddRange(EntityValues.WbsDefinitionValues.StandardDbCreateTableValuedParameterColumns());
			}
		}
		/// <summary>
		/// Maps a named XML blob. Name is passed with 150 and Data is unbounded with -1.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CXmlStorageValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "XmlStorageId", value->XmlStorageId);
			}
			CParameterHelper.Add(parameters, "Name", &value->Name, 150);
			CParameterHelper.Add(parameters, "Data", &value->Data, -1);

			DoAddSqlParameters(parameters, value, isInsert);
		}
		/// <summary>
		/// Estimate and standard column arrays differ here as well.
		/// </summary>
		internal static void AddXmlStorageSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			if (isEstimate)
			{
				columns.AddRange(EntityValues.XmlStorageValues.EstimateDbCreateTableValuedParameterColumns());
			}
			else
			{
				columns.AddRange(EntityValues.XmlStorageValues.StandardDbCreateTableValuedParameterColumns());
			}
		}
		/// <summary>
		/// Uses the generic key name Id. Unlike the overloads above, it ends at its last field
		/// without calling DoAddSqlParameters.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CConstructValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "Id", value->Id);
			}
			CParameterHelper.Add(parameters, "PrimaryData", &value->PrimaryData, 1024);
			CParameterHelper.Add(parameters, "SecondaryData", &value->SecondaryData, 1024);
			// Both dates go through AddNullable by address, whereas the audit mappings send
			// AuditDate with plain Add.
			CParameterHelper.AddNullable(parameters, "VersionDate", &value->VersionDate);
			CParameterHelper.AddNullable(parameters, "LastModifiedDate", &value->LastModifiedDate);
			CParameterHelper.Add(parameters, "PervasiveGlobalDataSourceId", &value->PervasiveGlobalDataSourceId);
			CParameterHelper.Add(parameters, "Note", &value->Note, -1);
			CParameterHelper.Add(parameters, "Developer", &value->Developer, 50);
			CParameterHelper.Add(parameters, "Description", &value->Description, 260);
		}
		/// <summary>
		/// Throws NotSupportedException for any argument because no column array is offered for
		/// this struct, so it cannot be shaped into a table-valued parameter here.
		/// </summary>
		internal static void AddConstructSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			throw new System.NotSupportedException();
		}
		/// <summary>
		/// The largest mapping in the class. Parameters are added in the order listed, with the key
		/// first on update and no DoAddSqlParameters call at the end.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CCoverPageValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "Id", value->Id);
			}
			CParameterHelper.Add(parameters, "Heading1", &value->Heading1, 70);
			CParameterHelper.Add(parameters, "Heading2", &value->Heading2, 70);
			CParameterHelper.Add(parameters, "Heading3", &value->Heading3, 70);
			CParameterHelper.Add(parameters, "DocumentTitle", &value->DocumentTitle, 25);
			CParameterHelper.Add(parameters, "ContractAmount", value->ContractAmount);
			CParameterHelper.Add(parameters, "Estimator", &value->Estimator, 30);
			CParameterHelper.Add(parameters, "JobSize", value->JobSize);
			// JobUnitName, DurationUnitName and BidDate may be absent and go through AddNullable;
			// both unit names are passed with 8.
			CParameterHelper.AddNullable(parameters, "JobUnitName", &value->JobUnitName, 8);
			CParameterHelper.Add(parameters, "ExpectedDuration", value->ExpectedDuration);
			CParameterHelper.AddNullable(parameters, "DurationUnitName", &value->DurationUnitName, 8);
			CParameterHelper.AddNullable(parameters, "BidDate", &value->BidDate);
			CParameterHelper.Add(parameters, "MinorityAmount", value->MinorityAmount);
			// Each percent-or-dollar marker is a one-character string passed with 1, placed right
			// after the amount it qualifies.
			CParameterHelper.Add(parameters, "MinorityPercentOrDollar", &value->MinorityPercentOrDollar, 1);
			CParameterHelper.Add(parameters, "WomenAmount", value->WomenAmount);
			CParameterHelper.Add(parameters, "WomenPercentOrDollar", &value->WomenPercentOrDollar, 1);
			CParameterHelper.Add(parameters, "JobCostJobNumber", &value->JobCostJobNumber, 20);
			CParameterHelper.Add(parameters, "WinningBidder", &value->WinningBidder, 25);
			CParameterHelper.Add(parameters, "WinningAmount", value->WinningAmount);
			CParameterHelper.Add(parameters, "BidWinnerNote", &value->BidWinnerNote, -1);
			// The four name and amount slots are each added unconditionally, names with 25.
			CParameterHelper.Add(parameters, "OtherBidName1", &value->OtherBidName1, 25);
			CParameterHelper.Add(parameters, "OtherBidAmount1", value->OtherBidAmount1);
			CParameterHelper.Add(parameters, "OtherBidName2", &value->OtherBidName2, 25);
			CParameterHelper.Add(parameters, "OtherBidAmount2", value->OtherBidAmount2);
			CParameterHelper.Add(parameters, "OtherBidName3", &value->OtherBidName3, 25);
			CParameterHelper.Add(parameters, "OtherBidAmount3", value->OtherBidAmount3);
			CParameterHelper.Add(parameters, "OtherBidName4", &value->OtherBidName4, 25);
			CParameterHelper.Add(parameters, "OtherBidAmount4", value->OtherBidAmount4);
			CParameterHelper.Add(parameters, "ProjectClass", &value->ProjectClass, 20);
			// The sixteen user class fields each carry 260.
			CParameterHelper.Add(parameters, "UserJobClass01", &value->UserJobClass01, 260);
			CParameterHelper.Add(parameters, "UserJobClass02", &value->UserJobClass02, 260);
			CParameterHelper.Add(parameters, "UserJobClass03", &value->UserJobClass03, 260);
			CParameterHelper.Add(parameters, "UserJobClass04", &value->UserJobClass04, 260);
			CParameterHelper.Add(parameters, "UserJobClass05", &value->UserJobClass05, 260);
			CParameterHelper.Add(parameters, "UserJobClass06", &value->UserJobClass06, 260);
			CParameterHelper.Add(parameters, "UserJobClass07", &value->UserJobClass07, 260);
			CParameterHelper.Add(parameters, "UserJobClass08", &value->UserJobClass08, 260);
			CParameterHelper.Add(parameters, "UserJobClass09", &value->UserJobClass09, 260);
			CParameterHelper.Add(parameters, "UserJobClass10", &value->UserJobClass10, 260);
			CParameterHelper.Add(parameters, "UserJobClass11", &value->UserJobClass11, 260);
			CParameterHelper.Add(parameters, "UserJobClass12", &value->UserJobClass12, 260);
			CParameterHelper.Add(parameters, "UserJobClass13", &value->UserJobClass13, 260);
			CParameterHelper.Add(parameters, "UserJobClass14", &value->UserJobClass14, 260);
			CParameterHelper.Add(parameters, "UserJobClass15", &value->UserJobClass15, 260);
			CParameterHelper.Add(parameters, "UserJobClass16", &value->UserJobClass16, 260);
			CParameterHelper.Add(parameters, "Note", &value->Note, -1);
			// Integer flags become bools, so any nonzero value sends true.
			CParameterHelper.Add(parameters, "ShowExcludedAlternates", value->ShowExcludedAlternates != 0);
			CParameterHelper.Add(parameters, "AutoCalculateOverlineQuantities", value->AutoCalculateOverlineQuantities != 0);
			CParameterHelper.Add(parameters, "UnitConversionEnabled", value->UnitConversionEnabled != 0);
			CParameterHelper.Add(parameters, "LastUnitConversionSystemName", &value->LastUnitConversionSystemName, 50);
		}
		/// <summary>
		/// Throws NotSupportedException for any argument; no column array is offered for this
		/// struct.
		/// </summary>
		internal static void AddCoverPageSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			throw new System.NotSupportedException();
		}
		/// <summary>
		/// Crew calculation settings. The key is named Id and no DoAddSqlParameters call follows
		/// the fields.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CCrewCalcValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "Id", value->Id);
			}
			CParameterHelper.Add(parameters, "HoursPerDay", value->HoursPerDay);
			CParameterHelper.Add(parameters, "HoursPerWeek", value->HoursPerWeek);
			CParameterHelper.Add(parameters, "HoursPerMonth", value->HoursPerMonth);
			// The two rate table ids may be absent and use the by-value AddNullable overload.
			CParameterHelper.AddNullable(parameters, "LabRateTableId", value->LabRateTableId);
			CParameterHelper.AddNullable(parameters, "EqpRateTableId", value->EqpRateTableId);
			// CrewPriceMethod and ReportHourType are one-character strings passed with 1.
			CParameterHelper.Add(parameters, "CrewPriceMethod", &value->CrewPriceMethod, 1);
			CParameterHelper.Add(parameters, "ReportHourType", &value->ReportHourType, 1);
		}
		/// <summary>
		/// Throws NotSupportedException for any argument.
		/// </summary>
		internal static void AddCrewCalcSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			throw new System.NotSupportedException();
		}
		/// <summary>
		/// General settings. CompanyId goes through AddNullable by address here, whereas the
		/// subcontractor bid mapping sends CompanyId with plain Add.
		/// </summary>
		internal static void AddSqlParameters(SqlParameterCollection parameters, CGeneralSettingsValues* value, bool isInsert, bool isEstimate)
		{
			if (!isInsert)
			{
				CParameterHelper.Add(parameters, "Id", value->Id);
			}
			CParameterHelper.AddNullable(parameters, "CompanyId", &value->CompanyId);
			CParameterHelper.Add(parameters, "PhaseSuffix", value->PhaseSuffix);
			CParameterHelper.AddNullable(parameters, "DefaultTotalsTemplateId", value->DefaultTotalsTemplateId);
			// IsMultiCurrencyEnabled is converted from an integer, and BaseCurrency, like
			// BidCurrencyAbbrev, is passed with 3.
			CParameterHelper.Add(parameters, "IsMultiCurrencyEnabled", value->IsMultiCurrencyEnabled != 0);
			CParameterHelper.Add(parameters, "MultiCurrencyPassword", &value->MultiCurrencyPassword, 10);
			CParameterHelper.AddNullable(parameters, "BaseCurrency", &value->BaseCurrency, 3);
			CParameterHelper.Add(parameters, "OstXml", &value->OstXml, -1);
			CParameterHelper.Add(parameters, "AncillaryFilesDirectory", &value->AncillaryFilesDirectory, 260);
			// JobCostXml is unbounded with -1, like OstXml just above.
			CParameterHelper.Add(parameters, "JobCostXml", &value->JobCostXml, -1);
			CParameterHelper.AddNullable(parameters, "LastSpreadsheetSequenceId", value->LastSpreadsheetSequenceId);
			CParameterHelper.Add(parameters, "TotalsTemplateNameOverride", &value->TotalsTemplateNameOverride, 100);
			// The mapping ends here without DoAddSqlParameters, like the other settings overloads
			// in this class.
			CParameterHelper.Add(parameters, "TotalsTemplateOverridden", value->TotalsTemplateOverridden != 0);
		}
		/// <summary>
		/// Throws NotSupportedException for any argument, so these settings cannot be batched
		/// through a table-valued parameter built by this class.
		/// </summary>
		internal static void AddGeneralSettingsSqlParameterColumnsForTableValuedParameters(DataColumnCollection columns, bool isEstimate)
		{
			throw new System.NotSupportedException();
		}
	}
}
