/*
 * Copies fields of native record structs into SQL parameters, and adds matching column sets for
 * table-valued parameters, with one pair of methods per record type. Each parameter method reads
 * its struct through a pointer and adds the row key only when isInsert is false. It then adds the
 * named fields in a fixed order, and all but gen and ger end by passing the same collection,
 * struct and insert flag to a per-type helper. Each column method appends a column set: some
 * choose the estimate or standard set by isEstimate, while others always use the estimate set.
 * Where isEstimate changes the parameters, only the estimate path adds ParentDataSourceId.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DorriVia.Data.EntityValues;

internal partial class Module1
{
	/// <summary>
	/// Fills parameters for a model variable. isEstimate is never read, so estimate and standard
	/// callers get identical parameters. Text fields are passed as addresses into the struct rather
	/// than as values, so the memory behind value must stay valid for the whole call.
	/// </summary>
	internal static unsafe void gdv(SqlParameterCollection parameters, CModelVariableValues* value, bool isInsert, bool isEstimate)
	{
		// On insert the key is left out, so the collection holds one parameter fewer; on update
		// ModelVariableId is added first, ahead of every field.
		if (!isInsert)
		{
			// Every method in this file takes its key from m_lId; only the parameter name differs
			// between types.
			CParameterHelper.Add<int>(parameters, "ModelVariableId", value->m_lId);
		}
		CParameterHelper.Add<int>(parameters, "ModelId", value->m_lModelId);
		CParameterHelper.Add<int>(parameters, "ModelLineId", value->m_lModelLineId);
		// The number after the field address is a length handed to CParameterHelper with it, here
		// 70 for Name and 420 for Default below; what is done with it happens inside the helper.
		CParameterHelper.Add(parameters, "Name", &value->m_sName, 70);
		// Flag fields are integers turned into bool with != 0, so 0 gives false while 1, -1 or any
		// other nonzero value gives true.
		CParameterHelper.Add(parameters, "IsQuantity", value->m_bQuantity != 0);
		CParameterHelper.Add(parameters, "ShowVariable", value->m_bShowVariable != 0);
		CParameterHelper.Add(parameters, "IsDefaultAFormula", value->m_bDefaultIsAFormula != 0);
		CParameterHelper.Add(parameters, "Default", &value->m_sDefault, 420);
		CParameterHelper.Add<int>(parameters, "EditSequence", value->m_lEditSequence);
		// Runs after all named fields, so anything it adds comes last; it receives isInsert but
		// not isEstimate.
		gil(parameters, value, isInsert);
	}

	/// <summary>
	/// Picks the estimate column set when isEstimate is true and the standard set otherwise;
	/// columns are appended to whatever the collection already holds.
	/// </summary>
	internal static void gdw(DataColumnCollection columns, bool isEstimate)
	{
		if (isEstimate)
		{
			columns.AddRange(ModelVariableValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			columns.AddRange(ModelVariableValues.StandardDbCreateTableValuedParameterColumns());
		}
	}

	/// <summary>
	/// Fills parameters for a variable pass, which points at a takeoff pass by id; like gdv it
	/// ignores isEstimate. Note gets length -1 rather than a positive limit, as every Note field in
	/// this file does.
	/// </summary>
	internal static unsafe void gdx(SqlParameterCollection parameters, CModelVariablePassValues* value, bool isInsert, bool isEstimate)
	{
		if (!isInsert)
		{
			CParameterHelper.Add<int>(parameters, "ModelVariablePassId", value->m_lId);
		}
		CParameterHelper.Add<int>(parameters, "ModelId", value->m_lModelId);
		CParameterHelper.Add<int>(parameters, "ModelLineId", value->m_lModelLineId);
		CParameterHelper.Add<int>(parameters, "ModelTakeoffPassId", value->m_lModelTakeoffPassId);
		CParameterHelper.Add(parameters, "Note", &value->m_sNote, -1);
		CParameterHelper.Add<int>(parameters, "Number", value->m_lNumber);
		gim(parameters, value, isInsert);
	}

	/// <summary>
	/// Always adds the estimate column set; isEstimate is not read, so a standard caller gets the
	/// estimate columns too.
	/// </summary>
	internal static void gdy(DataColumnCollection columns, bool isEstimate)
	{
		columns.AddRange(ModelVariablePassValues.EstimateDbCreateTableValuedParameterColumns());
	}

	/// <summary>
	/// Fills parameters for a variable value, which carries ids for both a takeoff pass and a
	/// variable pass. Name and Answer reuse the 70 and 420 lengths that gdv gives Name and Default.
	/// </summary>
	internal static unsafe void gdz(SqlParameterCollection parameters, CModelVariableValueValues* value, bool isInsert, bool isEstimate)
	{
		if (!isInsert)
		{
			CParameterHelper.Add<int>(parameters, "ModelVariableValueId", value->m_lId);
		}
		CParameterHelper.Add<int>(parameters, "ModelId", value->m_lModelId);
		CParameterHelper.Add<int>(parameters, "ModelLineId", value->m_lModelLineId);
		CParameterHelper.Add<int>(parameters, "ModelTakeoffPassId", value->m_lModelTakeoffPassId);
		CParameterHelper.Add<int>(parameters, "ModelVariablePassId", value->m_lModelVariablePassId);
		CParameterHelper.Add(parameters, "Name", &value->m_sName, 70);
		CParameterHelper.Add(parameters, "IsQuantity", value->m_bQuantity != 0);
		CParameterHelper.Add<int>(parameters, "DisplaySequence", value->m_lDisplaySequence);
		CParameterHelper.Add(parameters, "ShowVariable", value->m_bShowVariable != 0);
		CParameterHelper.Add(parameters, "HaveAnswer", value->m_bHaveAnswer != 0);
		CParameterHelper.Add(parameters, "Answer", &value->m_sAnswer, 420);
		// Called only after the eleven named fields, or ten on insert, have been added.
		gin(parameters, value, isInsert);
	}

	/// <summary>
	/// Uses the estimate column set regardless of isEstimate.
	/// </summary>
	internal static void gea(DataColumnCollection columns, bool isEstimate)
	{
		columns.AddRange(ModelVariableValueValues.EstimateDbCreateTableValuedParameterColumns());
	}

	/// <summary>
	/// Multi-currency conversion: ForeignCurrency gets a length of 3, and AuditDate is the one
	/// field here sent through AddNullable, by the address of the date field.
	/// </summary>
	internal static unsafe void geb(SqlParameterCollection parameters, CMultiCurrencyConversionValues* value, bool isInsert, bool isEstimate)
	{
		if (!isInsert)
		{
			CParameterHelper.Add<int>(parameters, "MultiCurrencyConversionId", value->m_lId);
		}
		CParameterHelper.Add(parameters, "Name", &value->m_sName, 50);
		CParameterHelper.Add(parameters, "ForeignCurrency", &value->m_sForeignCurrency, 3);
		CParameterHelper.AddNullable(parameters, "AuditDate", &value->m_dtAuditDate);
		CParameterHelper.Add(parameters, "Note", &value->m_sNote, -1);
		CParameterHelper.Add<double>(parameters, "ConversionFactor", value->m_dConversionFactor);
		gio(parameters, value, isInsert);
	}

	/// <summary>
	/// Ignores isEstimate and always uses the estimate columns.
	/// </summary>
	internal static void gec(DataColumnCollection columns, bool isEstimate)
	{
		columns.AddRange(MultiCurrencyConversionValues.EstimateDbCreateTableValuedParameterColumns());
	}

	/// <summary>
	/// Fills parameters for an overline: a level sequence of length 10, ten level values of length
	/// 50 each, a quantity, a unit, a note and several links. ModelId, AssemblyId, AlternateId and
	/// AlternateStatusId go through the nullable overload with the int value, and the two company
	/// ids go through it by address. CombinedAssemblyId and LevelQuantityFlag use plain Add.
	/// </summary>
	internal static unsafe void ged(SqlParameterCollection parameters, COverlineValues* value, bool isInsert, bool isEstimate)
	{
		if (!isInsert)
		{
			CParameterHelper.Add<int>(parameters, "OverlineId", value->m_lId);
		}
		CParameterHelper.Add(parameters, "LevelSequence", &value->m_sLevelSequence, 10);
		// The ten level parameters are added in order from 01 to 10, each with the same length of
		// 50.
		CParameterHelper.Add(parameters, "Level01Value", &value->m_sLevel01Value, 50);
		CParameterHelper.Add(parameters, "Level02Value", &value->m_sLevel02Value, 50);
		CParameterHelper.Add(parameters, "Level03Value", &value->m_sLevel03Value, 50);
		CParameterHelper.Add(parameters, "Level04Value", &value->m_sLevel04Value, 50);
		CParameterHelper.Add(parameters, "Level05Value", &value->m_sLevel05Value, 50);
		CParameterHelper.Add(parameters, "Level06Value", &value->m_sLevel06Value, 50);
		CParameterHelper.Add(parameters, "Level07Value", &value->m_sLevel07Value, 50);
		CParameterHelper.Add(parameters, "Level08Value", &value->m_sLevel08Value, 50);
		CParameterHelper.Add(parameters, "Level09Value", &value->m_sLevel09Value, 50);
		CParameterHelper.Add(parameters, "Level10Value", &value->m_sLevel10Value, 50);
		CParameterHelper.Add<double>(parameters, "LevelQuantity", value->m_dLevelQuantity);
		// UnitName goes through the nullable overload with length 8, as it does in gef, gew and
		// the self-perform units.
		CParameterHelper.AddNullable(parameters, "UnitName", &value->m_sUnitName, 8);
		CParameterHelper.Add(parameters, "Note", &value->m_sNote, -1);
		CParameterHelper.AddNullable<int>(parameters, "ModelId", value->m_lModelId);
		CParameterHelper.Add<int>(parameters, "CombinedAssemblyId", value->m_lCombinedAssemblyId);
		CParameterHelper.AddNullable<int>(parameters, "AssemblyId", value->m_lAssemblyId);
		CParameterHelper.AddNullable(parameters, "SubcontractorCompanyId", &value->m_oSubContractorCompanyId);
		CParameterHelper.AddNullable(parameters, "VendorCompanyId", &value->m_oVendorCompanyId);
		CParameterHelper.AddNullable<int>(parameters, "AlternateId", value->m_AlternateId);
		CParameterHelper.AddNullable<int>(parameters, "AlternateStatusId", value->m_AlternateStatusId);
		CParameterHelper.Add<int>(parameters, "LevelQuantityFlag", value->m_LevelQuantityFlag);
		gip(parameters, value, isInsert);
	}

	/// <summary>
	/// Ignores isEstimate and always uses the estimate columns.
	/// </summary>
	internal static void gee(DataColumnCollection columns, bool isEstimate)
	{
		columns.AddRange(OverlineValues.EstimateDbCreateTableValuedParameterColumns());
	}

	/// <summary>
	/// Fills parameters for a phase. Both branches add the same six fields in the same order, and
	/// only the estimate branch then adds ParentDataSourceId. A change to a shared field has to be
	/// made in both branches, or estimate and standard rows will start to differ.
	/// </summary>
	internal static unsafe void gef(SqlParameterCollection parameters, CPhaseValues* value, bool isInsert, bool isEstimate)
	{
		if (!isInsert)
		{
			CParameterHelper.Add<int>(parameters, "PhaseId", value->m_lId);
		}
		if (isEstimate)
		{
			CParameterHelper.Add(parameters, "PhaseCode", &value->m_sPhaseCode, 20);
			CParameterHelper.Add(parameters, "Description", &value->m_sDescription, 260);
			CParameterHelper.AddNullable(parameters, "UnitName", &value->m_sUnitName, 8);
			CParameterHelper.Add(parameters, "IsGroup", value->m_bIsGroup != 0);
			CParameterHelper.Add(parameters, "JcCostCode", &value->m_sJcCostCode, 20);
			CParameterHelper.Add(parameters, "Note", &value->m_sNote, -1);
			// Added last and only for estimates, so the shared fields hold the same positions in
			// both branches.
			CParameterHelper.AddNullable<int>(parameters, "ParentDataSourceId", value->m_oParentDataSourceId);
		}
		else
		{
			CParameterHelper.Add(parameters, "PhaseCode", &value->m_sPhaseCode, 20);
			CParameterHelper.Add(parameters, "Description", &value->m_sDescription, 260);
			CParameterHelper.AddNullable(parameters, "UnitName", &value->m_sUnitName, 8);
			CParameterHelper.Add(parameters, "IsGroup", value->m_bIsGroup != 0);
			CParameterHelper.Add(parameters, "JcCostCode", &value->m_sJcCostCode, 20);
			CParameterHelper.Add(parameters, "Note", &value->m_sNote, -1);
		}
		giq(parameters, value, isInsert);
	}

	/// <summary>
	/// Makes the same isEstimate choice as gef's branch, picking the estimate set when true and the
	/// standard set when false.
	/// </summary>
	internal static void geg(DataColumnCollection columns, bool isEstimate)
	{
		if (isEstimate)
		{
			columns.AddRange(PhaseValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			columns.AddRange(PhaseValues.StandardDbCreateTableValuedParameterColumns());
		}
	}

	/// <summary>
	/// Fills parameters for a rate table with the same split as gef: eight shared fields, then
	/// ParentDataSourceId on the estimate path only. DateChanged goes through plain Add by address,
	/// unlike the nullable dates in geb and gen.
	/// </summary>
	internal static unsafe void geh(SqlParameterCollection parameters, CRateTableValues* value, bool isInsert, bool isEstimate)
	{
		if (!isInsert)
		{
			CParameterHelper.Add<int>(parameters, "RateTableId", value->m_lId);
		}
		if (isEstimate)
		{
			CParameterHelper.Add(parameters, "Name", &value->m_sName, 20);
			CParameterHelper.Add<int>(parameters, "Category", value->m_lCategory);
			CParameterHelper.Add(parameters, "Description", &value->m_sDescription, 70);
			CParameterHelper.Add(parameters, "DateChanged", &value->m_dtDateChanged);
			CParameterHelper.Add<double>(parameters, "HoursPerDay", value->m_dHoursPerDay);
			CParameterHelper.Add<double>(parameters, "HoursPerWeek", value->m_dHoursPerWeek);
			CParameterHelper.Add<double>(parameters, "HoursPerMonth", value->m_dHoursPerMonth);
			CParameterHelper.Add(parameters, "Note", &value->m_sNote, -1);
			CParameterHelper.AddNullable<int>(parameters, "ParentDataSourceId", value->m_oParentDataSourceId);
		}
		else
		{
			CParameterHelper.Add(parameters, "Name", &value->m_sName, 20);
			CParameterHelper.Add<int>(parameters, "Category", value->m_lCategory);
			CParameterHelper.Add(parameters, "Description", &value->m_sDescription, 70);
			CParameterHelper.Add(parameters, "DateChanged", &value->m_dtDateChanged);
			CParameterHelper.Add<double>(parameters, "HoursPerDay", value->m_dHoursPerDay);
			CParameterHelper.Add<double>(parameters, "HoursPerWeek", value->m_dHoursPerWeek);
			CParameterHelper.Add<double>(parameters, "HoursPerMonth", value->m_dHoursPerMonth);
			CParameterHelper.Add(parameters, "Note", &value->m_sNote, -1);
		}
		gir(parameters, value, isInsert);
	}

	/// <summary>
	/// Estimate or standard column set by the flag, as in geg.
	/// </summary>
	internal static void gei(DataColumnCollection columns, bool isEstimate)
	{
		if (isEstimate)
		{
			columns.AddRange(RateTableValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			columns.AddRange(RateTableValues.StandardDbCreateTableValuedParameterColumns());
		}
	}

	/// <summary>
	/// Fills parameters for a rate table column heading; isEstimate is ignored here even though gek
	/// chooses by it. RateTableId goes through AddNullable here but through plain Add in gel.
	/// </summary>
	internal static unsafe void gej(SqlParameterCollection parameters, CRateTableColumnHeadingValues* value, bool isInsert, bool isEstimate)
	{
		if (!isInsert)
		{
			CParameterHelper.Add<int>(parameters, "RateTableColumnHeadingId", value->m_lId);
		}
		CParameterHelper.AddNullable<int>(parameters, "RateTableId", value->m_lRateTableId);
		CParameterHelper.Add<int>(parameters, "DisplayPosition", value->m_lDisplayPosition);
		CParameterHelper.Add(parameters, "Heading", &value->m_sHeading, 20);
		CParameterHelper.Add<int>(parameters, "BenefitNumber", value->m_lBenefitNumber);
		CParameterHelper.Add(parameters, "IsPercent", value->m_bIsPercent != 0);
		CParameterHelper.Add<int>(parameters, "DefaultHeadingCategory", value->m_DefaultHeadingCategory);
		gis(parameters, value, isInsert);
	}

	/// <summary>
	/// Estimate or standard column set by the flag.
	/// </summary>
	internal static void gek(DataColumnCollection columns, bool isEstimate)
	{
		if (isEstimate)
		{
			columns.AddRange(RateTableColumnHeadingValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			columns.AddRange(RateTableColumnHeadingValues.StandardDbCreateTableValuedParameterColumns());
		}
	}

	/// <summary>
	/// Fills parameters for a rate table detail. UnitName uses plain Add with length 8 here, while
	/// every other UnitName field in this file goes through AddNullable.
	/// </summary>
	internal static unsafe void gel(SqlParameterCollection parameters, CRateTableDetailValues* value, bool isInsert, bool isEstimate)
	{
		if (!isInsert)
		{
			CParameterHelper.Add<int>(parameters, "RateTableDetailId", value->m_lId);
		}
		CParameterHelper.Add<int>(parameters, "RateTableId", value->m_lRateTableId);
		CParameterHelper.Add(parameters, "Name", &value->m_sName, 20);
		CParameterHelper.Add<int>(parameters, "BenefitNumber", value->m_lBenefitNumber);
		CParameterHelper.Add(parameters, "UnitName", &value->m_sUnitName, 8);
		CParameterHelper.Add<double>(parameters, "Rate", value->m_dRate);
		CParameterHelper.Add<double>(parameters, "BenefitPercentage", value->m_dBenefitPercentage);
		git(parameters, value, isInsert);
	}

	/// <summary>
	/// Estimate or standard column set by the flag.
	/// </summary>
	internal static void gem(DataColumnCollection columns, bool isEstimate)
	{
		if (isEstimate)
		{
			columns.AddRange(RateTableDetailValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			columns.AddRange(RateTableDetailValues.StandardDbCreateTableValuedParameterColumns());
		}
	}

	/// <summary>
	/// Fills parameters for build info. The update key is named just Id, and no per-type helper
	/// runs at the end, so the fields below are the whole set. Paired with geo, which throws, so
	/// this type has no table-valued column set here.
	/// </summary>
	internal static unsafe void gen(SqlParameterCollection parameters, CBuildInfoValues* value, bool isInsert, bool isEstimate)
	{
		if (!isInsert)
		{
			CParameterHelper.Add<int>(parameters, "Id", value->m_lId);
		}
		// The data source id is passed by address with no length argument, unlike the text fields
		// that follow.
		CParameterHelper.Add(parameters, "GlobalDataSourceId", &value->m_GlobalDatasourceId);
		CParameterHelper.AddNullable(parameters, "BuildDate", &value->m_BuildDate);
		CParameterHelper.Add(parameters, "FullPathPvMigration", &value->m_FullPathPVMigratedData, 260);
		CParameterHelper.AddNullable(parameters, "LastModifiedDate", &value->m_LastModifiedDate);
		CParameterHelper.Add(parameters, "LastUser", &value->m_LastUser, 128);
		// Both status flags become true for any nonzero value.
		CParameterHelper.Add(parameters, "DatabaseInitialized", value->m_DatabaseInitialized != 0);
		CParameterHelper.Add(parameters, "Invalid", value->m_invalid != 0);
		CParameterHelper.Add<int>(parameters, "ReasonInvalid", value->m_ReasonInvalid);
		CParameterHelper.AddNullable(parameters, "LastOpenedDate", &value->m_LastOpenedDate);
		CParameterHelper.Add(parameters, "LastOpenedBy", &value->m_LastOpenedBy, 128);
		CParameterHelper.AddNullable(parameters, "LastClosedDate", &value->m_LastClosedDate);
		CParameterHelper.Add(parameters, "LastClosedBy", &value->m_LastClosedBy, 128);
		CParameterHelper.Add(parameters, "CreatedBy", &value->m_CreatedBy, 128);
	}

	internal static void geo(DataColumnCollection columns, bool isEstimate)
	{
		// Any request for build info columns throws NotSupportedException, whatever isEstimate
		// holds.
		throw new NotSupportedException();
	}

	/// <summary>
	/// Fills parameters for self-perform pricing. Five cost groups (Lab, Mat, Sub, Eqp, Oth) each
	/// add the same ten fields in the same order: productivity, price, amount, lump flag, MultDiv,
	/// unit, currency abbreviation, currency price, currency amount and foreign-currency-control
	/// flag. The five conversion factors come after all groups instead of inside each one.
	/// </summary>
	internal static unsafe void gep(SqlParameterCollection parameters, CSelfPerformValues* value, bool isInsert, bool isEstimate)
	{
		if (!isInsert)
		{
			CParameterHelper.Add<int>(parameters, "SelfPerformId", value->m_lId);
		}
		CParameterHelper.Add<int>(parameters, "ItemId", value->m_lItemId);
		CParameterHelper.Add(parameters, "SelfPerformCategories", &value->m_sSelfPerformCategories, 5);
		CParameterHelper.Add<double>(parameters, "LabProductivity", value->m_dLabProductivity);
		CParameterHelper.Add<double>(parameters, "LabPrice", value->m_dLabPrice);
		CParameterHelper.Add<double>(parameters, "LabAmount", value->m_dLabAmount);
		CParameterHelper.Add(parameters, "LabLump", value->m_bLabLump != 0);
		// Each MultDiv field gets length 1, while each currency abbreviation gets 3, the same as
		// ForeignCurrency in geb.
		CParameterHelper.Add(parameters, "LabMultDiv", &value->m_sLabMultDiv, 1);
		CParameterHelper.AddNullable(parameters, "LabUnit", &value->m_sLabUnit, 8);
		CParameterHelper.AddNullable(parameters, "LabCurrencyAbbrev", &value->m_sLabCurrencyAbbrev, 3);
		CParameterHelper.Add<double>(parameters, "LabCurrencyPrice", value->m_dLabCurrencyPrice);
		CParameterHelper.Add<double>(parameters, "LabCurrencyAmount", value->m_dLabCurrencyAmount);
		CParameterHelper.Add(parameters, "IsLabForeignCurrencyControl", value->m_bIsLabForeignCurrencyControl != 0);
		CParameterHelper.Add<double>(parameters, "MatProductivity", value->m_dMatProductivity);
		CParameterHelper.Add<double>(parameters, "MatPrice", value->m_dMatPrice);
		CParameterHelper.Add<double>(parameters, "MatAmount", value->m_dMatAmount);
		CParameterHelper.Add(parameters, "MatLump", value->m_bMatLump != 0);
		CParameterHelper.Add(parameters, "MatMultDiv", &value->m_sMatMultDiv, 1);
		CParameterHelper.AddNullable(parameters, "MatUnit", &value->m_sMatUnit, 8);
		CParameterHelper.AddNullable(parameters, "MatCurrencyAbbrev", &value->m_sMatCurrencyAbbrev, 3);
		CParameterHelper.Add<double>(parameters, "MatCurrencyPrice", value->m_dMatCurrencyPrice);
		CParameterHelper.Add<double>(parameters, "MatCurrencyAmount", value->m_dMatCurrencyAmount);
		CParameterHelper.Add(parameters, "IsMatForeignCurrencyControl", value->m_bIsMatForeignCurrencyControl != 0);
		CParameterHelper.Add<double>(parameters, "SubProductivity", value->m_dSubProductivity);
		CParameterHelper.Add<double>(parameters, "SubPrice", value->m_dSubPrice);
		CParameterHelper.Add<double>(parameters, "SubAmount", value->m_dSubAmount);
		CParameterHelper.Add(parameters, "SubLump", value->m_bSubLump != 0);
		CParameterHelper.Add(parameters, "SubMultDiv", &value->m_sSubMultDiv, 1);
		CParameterHelper.AddNullable(parameters, "SubUnit", &value->m_sSubUnit, 8);
		CParameterHelper.AddNullable(parameters, "SubCurrencyAbbrev", &value->m_sSubCurrencyAbbrev, 3);
		CParameterHelper.Add<double>(parameters, "SubCurrencyPrice", value->m_dSubCurrencyPrice);
		CParameterHelper.Add<double>(parameters, "SubCurrencyAmount", value->m_dSubCurrencyAmount);
		CParameterHelper.Add(parameters, "IsSubForeignCurrencyControl", value->m_bIsSubForeignCurrencyControl != 0);
		CParameterHelper.Add<double>(parameters, "EqpProductivity", value->m_dEqpProductivity);
		CParameterHelper.Add<double>(parameters, "EqpPrice", value->m_dEqpPrice);
		CParameterHelper.Add<double>(parameters, "EqpAmount", value->m_dEqpAmount);
		CParameterHelper.Add(parameters, "EqpLump", value->m_bEqpLump != 0);
		CParameterHelper.Add(parameters, "EqpMultDiv", &value->m_sEqpMultDiv, 1);
		CParameterHelper.AddNullable(parameters, "EqpUnit", &value->m_sEqpUnit, 8);
		CParameterHelper.AddNullable(parameters, "EqpCurrencyAbbrev", &value->m_sEqpCurrencyAbbrev, 3);
		CParameterHelper.Add<double>(parameters, "EqpCurrencyPrice", value->m_dEqpCurrencyPrice);
		CParameterHelper.Add<double>(parameters, "EqpCurrencyAmount", value->m_dEqpCurrencyAmount);
		CParameterHelper.Add(parameters, "IsEqpForeignCurrencyControl", value->m_bIsEqpForeignCurrencyControl != 0);
		CParameterHelper.Add<double>(parameters, "OthProductivity", value->m_dOthProductivity);
		CParameterHelper.Add<double>(parameters, "OthPrice", value->m_dOthPrice);
		CParameterHelper.Add<double>(parameters, "OthAmount", value->m_dOthAmount);
		CParameterHelper.Add(parameters, "OthLump", value->m_bOthLump != 0);
		CParameterHelper.Add(parameters, "OthMultDiv", &value->m_sOthMultDiv, 1);
		CParameterHelper.AddNullable(parameters, "OthUnit", &value->m_sOthUnit, 8);
		CParameterHelper.AddNullable(parameters, "OthCurrencyAbbrev", &value->m_sOthCurrencyAbbrev, 3);
		CParameterHelper.Add<double>(parameters, "OthCurrencyPrice", value->m_dOthCurrencyPrice);
		CParameterHelper.Add<double>(parameters, "OthCurrencyAmount", value->m_dOthCurrencyAmount);
		CParameterHelper.Add(parameters, "IsOthForeignCurrencyControl", value->m_bIsOthForeignCurrencyControl != 0);
		// Conversion factors follow the group order above: Lab, Mat, Sub, Eqp, Oth.
		CParameterHelper.Add<double>(parameters, "LabCurrencyConversionFactor", value->m_LabCurrencyConversionFactor);
		CParameterHelper.Add<double>(parameters, "MatCurrencyConversionFactor", value->m_MatCurrencyConversionFactor);
		CParameterHelper.Add<double>(parameters, "SubCurrencyConversionFactor", value->m_SubCurrencyConversionFactor);
		CParameterHelper.Add<double>(parameters, "EqpCurrencyConversionFactor", value->m_EqpCurrencyConversionFactor);
		CParameterHelper.Add<double>(parameters, "OthCurrencyConversionFactor", value->m_OthCurrencyConversionFactor);
		// Called only once all five groups and all five conversion factors are in the collection.
		giu(parameters, value, isInsert);
	}

	/// <summary>
	/// Takes its columns from SelfPerformValues2, while gep reads CSelfPerformValues; isEstimate is
	/// ignored.
	/// </summary>
	internal static void geq(DataColumnCollection columns, bool isEstimate)
	{
		columns.AddRange(SelfPerformValues2.EstimateDbCreateTableValuedParameterColumns());
	}

	/// <summary>
	/// Fills parameters for a spreadsheet item order. As in gen, the key is named Id and no helper
	/// follows, so these six parameters, or five on insert, are everything sent.
	/// </summary>
	internal static unsafe void ger(SqlParameterCollection parameters, CSpreadsheetItemOrderValues* value, bool isInsert, bool isEstimate)
	{
		if (!isInsert)
		{
			CParameterHelper.Add<int>(parameters, "Id", value->m_lId);
		}
		CParameterHelper.Add<int>(parameters, "SpreadsheetSequenceId", value->m_lSpreadsheetSequenceId);
		CParameterHelper.Add(parameters, "UserName", &value->m_sUserName, 128);
		CParameterHelper.Add<int>(parameters, "ColumnId", value->m_lColumnId);
		CParameterHelper.Add<int>(parameters, "DisplayOrder", value->m_lDisplayOrder);
		CParameterHelper.Add(parameters, "IsDescending", value->m_bIsDescending != 0);
	}

	/// <summary>
	/// Ignores isEstimate and always uses the estimate columns.
	/// </summary>
	internal static void ges(DataColumnCollection columns, bool isEstimate)
	{
		columns.AddRange(SpreadsheetItemOrderValues.EstimateDbCreateTableValuedParameterColumns());
	}

	/// <summary>
	/// Fills parameters for a spreadsheet sequence. GroupingHierarchy gets length 10, and
	/// TabBackgroundColor goes out as a plain int.
	/// </summary>
	internal static unsafe void geu(SqlParameterCollection parameters, CSpreadsheetSequenceValues* value, bool isInsert, bool isEstimate)
	{
		if (!isInsert)
		{
			CParameterHelper.Add<int>(parameters, "SpreadsheetSequenceId", value->m_lId);
		}
		CParameterHelper.Add(parameters, "Name", &value->m_sName, 100);
		CParameterHelper.Add(parameters, "GroupingHierarchy", &value->m_sGroupingHierarchy, 10);
		CParameterHelper.Add(parameters, "TabVisible", value->m_bTabVisible != 0);
		CParameterHelper.Add<int>(parameters, "TabBackgroundColor", value->m_lTabBackgroundColor);
		CParameterHelper.Add<int>(parameters, "DisplayOrder", value->m_lDisplayOrder);
		giv(parameters, value, isInsert);
	}

	/// <summary>
	/// Estimate or standard column set by the flag.
	/// </summary>
	internal static void gev(DataColumnCollection columns, bool isEstimate)
	{
		if (isEstimate)
		{
			columns.AddRange(SpreadsheetSequenceValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			columns.AddRange(SpreadsheetSequenceValues.StandardDbCreateTableValuedParameterColumns());
		}
	}

	/// <summary>
	/// Fills parameters for a subcategory in the gef pattern. Both branches add Description with
	/// length 20 and a nullable UnitName, only the estimate branch adds ParentDataSourceId, and giw
	/// runs after either branch.
	/// </summary>
	internal static unsafe void gew(SqlParameterCollection parameters, CSubcategoryValues* value, bool isInsert, bool isEstimate)
	{
		if (!isInsert)
		{
			CParameterHelper.Add<int>(parameters, "SubcategoryId", value->m_lId);
		}
		if (isEstimate)
		{
			CParameterHelper.Add(parameters, "Description", &value->m_sDescription, 20);
			CParameterHelper.AddNullable(parameters, "UnitName", &value->m_sUnitName, 8);
			CParameterHelper.AddNullable<int>(parameters, "ParentDataSourceId", value->m_oParentDataSourceId);
		}
		else
		{
			CParameterHelper.Add(parameters, "Description", &value->m_sDescription, 20);
			CParameterHelper.AddNullable(parameters, "UnitName", &value->m_sUnitName, 8);
		}
		giw(parameters, value, isInsert);
	}
}
