/*
 * Builds the SQL parameters that carry one estimate item, reading each value straight from an
 * unmanaged CEstimateItemValues record through a pointer, and supplies the column layout for a
 * table-valued parameter. gha appends one named parameter per field in a fixed order. String
 * fields go in by address with a size, and other fields go in by value. Two flags reshape the set:
 * isInsert decides whether ItemId is sent, and isEstimate swaps between estimate-only fields and
 * the price-link fields. After the fixed list, gha hands the same collection, record and insert
 * flag to gjk, so anything gjk adds lands after everything here. ghb fills a DataColumnCollection
 * from EstimateItemValues.CreateTableValuedParameterColumns.
 */
using DorriVia.Data.EntityValues;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// The record behind value is read field by field for the whole call, so the caller must keep
	/// it valid and unmoved until gha returns. The two flags are marshalled as one-byte booleans
	/// for interop. For example, with isInsert true and isEstimate false, the set omits ItemId,
	/// CategoryCodes, Note and the trailing estimate block, and it includes LabPriceLink,
	/// MatPriceLink and EqpPriceLink.
	/// </summary>
	internal static unsafe void gha(SqlParameterCollection parameters, CEstimateItemValues* value, [MarshalAs(UnmanagedType.U1)] bool isInsert, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		// ItemId is added only when isInsert is false. A statement run with an insert-built set
		// must therefore not expect an ItemId parameter, while an update-built set always has one,
		// and it comes first.
		if (!isInsert)
		{
			CParameterHelper.Add(parameters, "ItemId", value->muItemId);
		}
		// For string fields, the third argument is the size handed to the helper for that
		// parameter, for example 20 for PhaseCode, 15 for ItemCode and 260 for Description. A size
		// here and the matching field in the record have to be changed together.
		CParameterHelper.Add(parameters, "PhaseCode", &value->msPhaseCode, 20);
		CParameterHelper.Add(parameters, "ItemCode", &value->msItemCode, 15);
		CParameterHelper.Add(parameters, "Description", &value->msDescription, 260);
		CParameterHelper.Add(parameters, "TakeoffUnitName", &value->msTakeoffUnitName, 8);
		CParameterHelper.Add(parameters, "Formula", &value->msFormula, 70);
		// Numeric fields such as WastePercent go by value, so their current value at this moment
		// is what gets sent.
		CParameterHelper.Add(parameters, "WastePercent", value->miWastePercent);
		// CategoryCodes, with size 5, exists only in estimate mode. Non-estimate statements get no
		// parameter of that name.
		if (isEstimate)
		{
			CParameterHelper.Add(parameters, "CategoryCodes", &value->msCategoryCodes, 5);
		}
		// BomClass goes through AddNullable rather than Add. Which of the two helpers a field uses
		// is fixed per field here, so changing it changes how that field reaches the statement.
		CParameterHelper.AddNullable(parameters, "BomClass", &value->msBomClass, 50);
		CParameterHelper.Add(parameters, "BomPosition", value->miBomPosition);
		CParameterHelper.Add(parameters, "BomDescription", &value->msBomDescription, 260);
		CParameterHelper.Add(parameters, "PriceUpdateCode", &value->msPriceUpdateCode, 20);
		// Wbs01 through Wbs40 are forty fields sent in numeric order, each with size 50 and each
		// read from the record field with the same number. Adding a forty-first means extending
		// both the record and this run.
		CParameterHelper.Add(parameters, "Wbs01", &value->msWbs01, 50);
		CParameterHelper.Add(parameters, "Wbs02", &value->msWbs02, 50);
		CParameterHelper.Add(parameters, "Wbs03", &value->msWbs03, 50);
		CParameterHelper.Add(parameters, "Wbs04", &value->msWbs04, 50);
		CParameterHelper.Add(parameters, "Wbs05", &value->msWbs05, 50);
		CParameterHelper.Add(parameters, "Wbs06", &value->msWbs06, 50);
		CParameterHelper.Add(parameters, "Wbs07", &value->msWbs07, 50);
		CParameterHelper.Add(parameters, "Wbs08", &value->msWbs08, 50);
		CParameterHelper.Add(parameters, "Wbs09", &value->msWbs09, 50);
		CParameterHelper.Add(parameters, "Wbs10", &value->msWbs10, 50);
		CParameterHelper.Add(parameters, "Wbs11", &value->msWbs11, 50);
		CParameterHelper.Add(parameters, "Wbs12", &value->msWbs12, 50);
		CParameterHelper.Add(parameters, "Wbs13", &value->msWbs13, 50);
		CParameterHelper.Add(parameters, "Wbs14", &value->msWbs14, 50);
		CParameterHelper.Add(parameters, "Wbs15", &value->msWbs15, 50);
		CParameterHelper.Add(parameters, "Wbs16", &value->msWbs16, 50);
		CParameterHelper.Add(parameters, "Wbs17", &value->msWbs17, 50);
		CParameterHelper.Add(parameters, "Wbs18", &value->msWbs18, 50);
		CParameterHelper.Add(parameters, "Wbs19", &value->msWbs19, 50);
		CParameterHelper.Add(parameters, "Wbs20", &value->msWbs20, 50);
		CParameterHelper.Add(parameters, "Wbs21", &value->msWbs21, 50);
		CParameterHelper.Add(parameters, "Wbs22", &value->msWbs22, 50);
		CParameterHelper.Add(parameters, "Wbs23", &value->msWbs23, 50);
		CParameterHelper.Add(parameters, "Wbs24", &value->msWbs24, 50);
		CParameterHelper.Add(parameters, "Wbs25", &value->msWbs25, 50);
		CParameterHelper.Add(parameters, "Wbs26", &value->msWbs26, 50);
		CParameterHelper.Add(parameters, "Wbs27", &value->msWbs27, 50);
		CParameterHelper.Add(parameters, "Wbs28", &value->msWbs28, 50);
		CParameterHelper.Add(parameters, "Wbs29", &value->msWbs29, 50);
		CParameterHelper.Add(parameters, "Wbs30", &value->msWbs30, 50);
		CParameterHelper.Add(parameters, "Wbs31", &value->msWbs31, 50);
		CParameterHelper.Add(parameters, "Wbs32", &value->msWbs32, 50);
		CParameterHelper.Add(parameters, "Wbs33", &value->msWbs33, 50);
		CParameterHelper.Add(parameters, "Wbs34", &value->msWbs34, 50);
		CParameterHelper.Add(parameters, "Wbs35", &value->msWbs35, 50);
		CParameterHelper.Add(parameters, "Wbs36", &value->msWbs36, 50);
		CParameterHelper.Add(parameters, "Wbs37", &value->msWbs37, 50);
		CParameterHelper.Add(parameters, "Wbs38", &value->msWbs38, 50);
		CParameterHelper.Add(parameters, "Wbs39", &value->msWbs39, 50);
		CParameterHelper.Add(parameters, "Wbs40", &value->msWbs40, 50);
		// GroupPhase is a nullable string of size 20. CombinedJcCostCode, just after it, uses
		// plain Add with the same size.
		CParameterHelper.AddNullable(parameters, "GroupPhase", &value->msGroupPhase, 20);
		CParameterHelper.Add(parameters, "CombinedJcCostCode", &value->msCombinedJcCostCode, 20);
		// Note is the one field in this stretch with size -1, which sets it apart from the fixed
		// sizes used elsewhere. LinkedUri later uses the same value.
		if (isEstimate)
		{
			CParameterHelper.Add(parameters, "Note", &value->msNote, -1);
		}
		// This branch is the exact complement of the one above. Estimate mode sends Note, and
		// non-estimate mode sends the three price links instead, so no set ever contains both.
		if (!isEstimate)
		{
			// The price links are read from mEstimatePriceLinkLabor, mEstimatePriceLinkMaterial
			// and mEstimatePriceLinkEquipment, and no link is sent for subcontract or other costs.
			CParameterHelper.Add(parameters, "LabPriceLink", value->mEstimatePriceLinkLabor);
			CParameterHelper.Add(parameters, "MatPriceLink", value->mEstimatePriceLinkMaterial);
			CParameterHelper.Add(parameters, "EqpPriceLink", value->mEstimatePriceLinkEquipment);
		}
		// Flag fields are held as integers in the record and turned into booleans with != 0. Any
		// non-zero value, for example 2 or 255, is sent as true, and only 0 is sent as false.
		CParameterHelper.Add(parameters, "LabUseWaste", value->mbLabUseWaste != 0);
		// The Lab, Mat, Sub, Eqp and Oth groups each send the same 21 fields in the same order.
		// Each group starts with UseWaste and an order unit name of size 8, has one-character
		// MultDiv, RoundDirection, UnitsToJc and AdjustmentType, a JcCostCode of size 20 and a
		// JcCategory of size 3, and ends with Factor. A change to one group usually needs the same
		// change in the other four.
		CParameterHelper.AddNullable(parameters, "LabOrderUnitName", &value->msLabOrderUnitName, 8);
		CParameterHelper.Add(parameters, "LabConversionFactor", value->mdLabConversionFactor);
		CParameterHelper.Add(parameters, "LabMultDiv", &value->msLabMultDiv, 1);
		CParameterHelper.Add(parameters, "LabRoundDirection", &value->msLabRoundDirection, 1);
		CParameterHelper.Add(parameters, "LabRoundUnit", value->mdLabRoundUnit);
		CParameterHelper.Add(parameters, "LabPrice", value->mdLabPrice);
		CParameterHelper.Add(parameters, "LabAmount", value->mdLabAmount);
		CParameterHelper.Add(parameters, "LabIncluded", value->miLabIncluded);
		CParameterHelper.Add(parameters, "LabLump", value->mbLabLump != 0);
		// The subcategory id goes by value through AddNullable, as do the other nullable id fields
		// such as CrewId and BidGroupId.
		CParameterHelper.AddNullable(parameters, "LabSubcategoryId", value->mLabSubcategoryId);
		CParameterHelper.Add(parameters, "LabIsTaxable", value->mbLabIsTaxable != 0);
		CParameterHelper.Add(parameters, "LabJcCostCode", &value->msLabJcCostCode, 20);
		CParameterHelper.Add(parameters, "LabJcCategory", &value->msLabJcCategory, 3);
		CParameterHelper.Add(parameters, "LabUnitsToJc", &value->msLabUnitsToJc, 1);
		CParameterHelper.Add(parameters, "LabAdjustmentType", &value->msLabAdjustmentType, 1);
		CParameterHelper.Add(parameters, "LabOriginalPrice", value->mdLabOriginalPrice);
		CParameterHelper.Add(parameters, "LabOriginalAmount", value->mdLabOriginalAmount);
		CParameterHelper.Add(parameters, "LabOriginalConversion", value->mdLabOriginalConversion);
		CParameterHelper.Add(parameters, "LabUnroundedPrice", value->mdLabUnroundedPrice);
		CParameterHelper.Add(parameters, "LabFactor", value->mdLabFactor);
		// The parameter names follow the Mat prefix, but the waste flag is read from
		// mbUseMatWaste, not mbMatUseWaste. Sub, Eqp and Oth follow the same mbUse…Waste pattern,
		// so copying the Lab block by text substitution would name record fields that do not
		// match.
		CParameterHelper.Add(parameters, "MatUseWaste", value->mbUseMatWaste != 0);
		CParameterHelper.AddNullable(parameters, "MatOrderUnitName", &value->msMatOrderUnitName, 8);
		CParameterHelper.Add(parameters, "MatConversionFactor", value->mdMatConversionFactor);
		CParameterHelper.Add(parameters, "MatMultDiv", &value->msMatMultDiv, 1);
		CParameterHelper.Add(parameters, "MatRoundDirection", &value->msMatRoundDirection, 1);
		CParameterHelper.Add(parameters, "MatRoundUnit", value->mdMatRoundUnit);
		CParameterHelper.Add(parameters, "MatPrice", value->mdMatPrice);
		CParameterHelper.Add(parameters, "MatAmount", value->mdMatAmount);
		CParameterHelper.Add(parameters, "MatIncluded", value->miMatIncluded);
		CParameterHelper.Add(parameters, "MatLump", value->mbMatLump != 0);
		CParameterHelper.AddNullable(parameters, "MatSubcategoryId", value->mMatSubcategoryId);
		CParameterHelper.Add(parameters, "MatIsTaxable", value->mbMatIsTaxable != 0);
		CParameterHelper.Add(parameters, "MatJcCostCode", &value->msMatJcCostCode, 20);
		CParameterHelper.Add(parameters, "MatJcCategory", &value->msMatJcCategory, 3);
		CParameterHelper.Add(parameters, "MatUnitsToJc", &value->msMatUnitsToJc, 1);
		CParameterHelper.Add(parameters, "MatAdjustmentType", &value->msMatAdjustmentType, 1);
		CParameterHelper.Add(parameters, "MatOriginalPrice", value->mdMatOriginalPrice);
		CParameterHelper.Add(parameters, "MatOriginalAmount", value->mdMatOriginalAmount);
		CParameterHelper.Add(parameters, "MatOriginalConversion", value->mdMatOriginalConversion);
		CParameterHelper.Add(parameters, "MatUnroundedPrice", value->mdMatUnroundedPrice);
		CParameterHelper.Add(parameters, "MatFactor", value->mdMatFactor);
		CParameterHelper.Add(parameters, "SubUseWaste", value->mbUseSubWaste != 0);
		CParameterHelper.AddNullable(parameters, "SubOrderUnitName", &value->msSubOrderUnitName, 8);
		CParameterHelper.Add(parameters, "SubConversionFactor", value->mdSubConversionFactor);
		CParameterHelper.Add(parameters, "SubMultDiv", &value->msSubMultDiv, 1);
		CParameterHelper.Add(parameters, "SubRoundDirection", &value->msSubRoundDirection, 1);
		CParameterHelper.Add(parameters, "SubRoundUnit", value->mdSubRoundUnit);
		CParameterHelper.Add(parameters, "SubPrice", value->mdSubPrice);
		CParameterHelper.Add(parameters, "SubAmount", value->mdSubAmount);
		CParameterHelper.Add(parameters, "SubIncluded", value->miSubIncluded);
		CParameterHelper.Add(parameters, "SubLump", value->mbSubLump != 0);
		CParameterHelper.AddNullable(parameters, "SubSubcategoryId", value->mSubSubcategoryId);
		CParameterHelper.Add(parameters, "SubIsTaxable", value->mbSubIsTaxable != 0);
		CParameterHelper.Add(parameters, "SubJcCostCode", &value->msSubJcCostCode, 20);
		CParameterHelper.Add(parameters, "SubJcCategory", &value->msSubJcCategory, 3);
		CParameterHelper.Add(parameters, "SubUnitsToJc", &value->msSubUnitsToJc, 1);
		CParameterHelper.Add(parameters, "SubAdjustmentType", &value->msSubAdjustmentType, 1);
		CParameterHelper.Add(parameters, "SubOriginalPrice", value->mdSubOriginalPrice);
		CParameterHelper.Add(parameters, "SubOriginalAmount", value->mdSubOriginalAmount);
		CParameterHelper.Add(parameters, "SubOriginalConversion", value->mdSubOriginalConversion);
		CParameterHelper.Add(parameters, "SubUnroundedPrice", value->mdSubUnroundedPrice);
		CParameterHelper.Add(parameters, "SubFactor", value->mdSubFactor);
		CParameterHelper.Add(parameters, "EqpUseWaste", value->mbUseEqpWaste != 0);
		CParameterHelper.AddNullable(parameters, "EqpOrderUnitName", &value->msEqpOrderUnitName, 8);
		CParameterHelper.Add(parameters, "EqpConversionFactor", value->mdEqpConversionFactor);
		CParameterHelper.Add(parameters, "EqpMultDiv", &value->msEqpMultDiv, 1);
		CParameterHelper.Add(parameters, "EqpRoundDirection", &value->msEqpRoundDirection, 1);
		CParameterHelper.Add(parameters, "EqpRoundUnit", value->mdEqpRoundUnit);
		CParameterHelper.Add(parameters, "EqpPrice", value->mdEqpPrice);
		CParameterHelper.Add(parameters, "EqpAmount", value->mdEqpAmount);
		CParameterHelper.Add(parameters, "EqpIncluded", value->miEqpIncluded);
		CParameterHelper.Add(parameters, "EqpLump", value->mbEqpLump != 0);
		CParameterHelper.AddNullable(parameters, "EqpSubcategoryId", value->mEqpSubcategoryId);
		CParameterHelper.Add(parameters, "EqpIsTaxable", value->mbEqpIsTaxable != 0);
		CParameterHelper.Add(parameters, "EqpJcCostCode", &value->msEqpJcCostCode, 20);
		CParameterHelper.Add(parameters, "EqpJcCategory", &value->msEqpJcCategory, 3);
		CParameterHelper.Add(parameters, "EqpUnitsToJc", &value->msEqpUnitsToJc, 1);
		CParameterHelper.Add(parameters, "EqpAdjustmentType", &value->msEqpAdjustmentType, 1);
		CParameterHelper.Add(parameters, "EqpOriginalPrice", value->mdEqpOriginalPrice);
		CParameterHelper.Add(parameters, "EqpOriginalAmount", value->mdEqpOriginalAmount);
		CParameterHelper.Add(parameters, "EqpOriginalConversion", value->mdEqpOriginalConversion);
		CParameterHelper.Add(parameters, "EqpUnroundedPrice", value->mdEqpUnroundedPrice);
		CParameterHelper.Add(parameters, "EqpFactor", value->mdEqpFactor);
		CParameterHelper.Add(parameters, "OthUseWaste", value->mbUseOthWaste != 0);
		CParameterHelper.AddNullable(parameters, "OthOrderUnitName", &value->msOthOrderUnitName, 8);
		CParameterHelper.Add(parameters, "OthConversionFactor", value->mdOthConversionFactor);
		CParameterHelper.Add(parameters, "OthMultDiv", &value->msOthMultDiv, 1);
		CParameterHelper.Add(parameters, "OthRoundDirection", &value->msOthRoundDirection, 1);
		CParameterHelper.Add(parameters, "OthRoundUnit", value->mdOthRoundUnit);
		CParameterHelper.Add(parameters, "OthPrice", value->mdOthPrice);
		CParameterHelper.Add(parameters, "OthAmount", value->mdOthAmount);
		CParameterHelper.Add(parameters, "OthIncluded", value->miOthIncluded);
		CParameterHelper.Add(parameters, "OthLump", value->mbOthLump != 0);
		CParameterHelper.AddNullable(parameters, "OthSubcategoryId", value->mOthSubcategoryId);
		CParameterHelper.Add(parameters, "OthIsTaxable", value->mbOthIsTaxable != 0);
		CParameterHelper.Add(parameters, "OthJcCostCode", &value->msOthJcCostCode, 20);
		CParameterHelper.Add(parameters, "OthJcCategory", &value->msOthJcCategory, 3);
		CParameterHelper.Add(parameters, "OthUnitsToJc", &value->msOthUnitsToJc, 1);
		CParameterHelper.Add(parameters, "OthAdjustmentType", &value->msOthAdjustmentType, 1);
		CParameterHelper.Add(parameters, "OthOriginalPrice", value->mdOthOriginalPrice);
		CParameterHelper.Add(parameters, "OthOriginalAmount", value->mdOthOriginalAmount);
		CParameterHelper.Add(parameters, "OthOriginalConversion", value->mdOthOriginalConversion);
		CParameterHelper.Add(parameters, "OthUnroundedPrice", value->mdOthUnroundedPrice);
		CParameterHelper.Add(parameters, "OthFactor", value->mdOthFactor);
		// Productivity factors are sent only for labour and equipment, and none for the other
		// three groups.
		CParameterHelper.Add(parameters, "LabProductivityFactor", value->mdLabProductivityFactor);
		CParameterHelper.Add(parameters, "EqpProductivityFactor", value->mdEqpProductivityFactor);
		// Parameter names and record names part ways here. CrewId reads mLabCrewId, LabRateTableId
		// reads mLaborRateTableItemId and EqpRateTableId reads mEquipmentRateTableItemId, so a
		// search by parameter name will not find the record field.
		CParameterHelper.AddNullable(parameters, "CrewId", value->mLabCrewId);
		CParameterHelper.Add(parameters, "IsOneTimeCrew", value->mbOneTimeCrew != 0);
		CParameterHelper.AddNullable(parameters, "LabRateTableId", value->mLaborRateTableItemId);
		CParameterHelper.AddNullable(parameters, "EqpRateTableId", value->mEquipmentRateTableItemId);
		// Crew total and base prices are likewise only for labour and equipment, and they follow
		// the crew and rate-table ids.
		CParameterHelper.Add(parameters, "LabCrewTotalPrice", value->mdLabCrewTotalPrice);
		CParameterHelper.Add(parameters, "LabCrewBasePrice", value->mdLabCrewBasePrice);
		CParameterHelper.Add(parameters, "EqpCrewTotalPrice", value->mdEqpCrewTotalPrice);
		CParameterHelper.Add(parameters, "EqpCrewBasePrice", value->mdEqpCrewBasePrice);
		CParameterHelper.AddNullable(parameters, "TakeoffAuditId", value->mTakeoffAuditId);
		CParameterHelper.Add(parameters, "AssemblyName", &value->msAssemblyName, 20);
		CParameterHelper.Add(parameters, "AssemblyOrdinality", value->miAssemblyOrdinality);
		CParameterHelper.AddNullable(parameters, "BidGroupId", value->mBidGroupId);
		CParameterHelper.AddNullable(parameters, "ModelId", value->mModelId);
		// ModelName is a nullable string of size 20, sent alongside the nullable ModelId that
		// comes before it.
		CParameterHelper.AddNullable(parameters, "ModelName", &value->msModelName, 20);
		CParameterHelper.Add(parameters, "CombinedAssemblyId", value->miCombinedAssemblyId);
		CParameterHelper.Add(parameters, "UpdateDatabase", value->mbUpdateDatabase != 0);
		// Each group gets a nullable currency abbreviation of size 3, a foreign-currency price and
		// amount, and a control-price flag converted from an integer with != 0. Labour and
		// equipment also send ManHours and Count straight after their currency fields, which
		// breaks the otherwise even pattern across the five groups.
		CParameterHelper.AddNullable(parameters, "LabCurrencyAbbrev", &value->msLabCurrencyAbbrev, 3);
		CParameterHelper.Add(parameters, "LabForeignCurrencyPrice", value->mdLabForeignCurrencyPrice);
		CParameterHelper.Add(parameters, "LabForeignCurrencyAmount", value->mdLabForeignCurrencyAmount);
		CParameterHelper.Add(parameters, "LabForeignCurrencyControlPrice", value->mbLabForeignCurrencyControlPrice != 0);
		CParameterHelper.Add(parameters, "LabManHours", value->mdLabManHours);
		CParameterHelper.Add(parameters, "LabCount", value->mdLabCount);
		CParameterHelper.AddNullable(parameters, "MatCurrencyAbbrev", &value->msMatCurrencyAbbrev, 3);
		CParameterHelper.Add(parameters, "MatForeignCurrencyPrice", value->mdMatForeignCurrencyPrice);
		CParameterHelper.Add(parameters, "MatForeignCurrencyAmount", value->mdMatForeignCurrencyAmount);
		CParameterHelper.Add(parameters, "MatForeignCurrencyControlPrice", value->mbMatForeignCurrencyControlPrice != 0);
		CParameterHelper.AddNullable(parameters, "SubCurrencyAbbrev", &value->msSubCurrencyAbbrev, 3);
		CParameterHelper.Add(parameters, "SubForeignCurrencyPrice", value->mdSubForeignCurrencyPrice);
		CParameterHelper.Add(parameters, "SubForeignCurrencyAmount", value->mdSubForeignCurrencyAmount);
		CParameterHelper.Add(parameters, "SubForeignCurrencyControlPrice", value->mbSubForeignCurrencyControlPrice != 0);
		CParameterHelper.AddNullable(parameters, "EqpCurrencyAbbrev", &value->msEqpCurrencyAbbrev, 3);
		CParameterHelper.Add(parameters, "EqpForeignCurrencyPrice", value->mdEqpForeignCurrencyPrice);
		CParameterHelper.Add(parameters, "EqpForeignCurrencyAmount", value->mdEqpForeignCurrencyAmount);
		CParameterHelper.Add(parameters, "EqpForeignCurrencyControlPrice", value->mbEqpForeignCurrencyControlPrice != 0);
		CParameterHelper.Add(parameters, "EqpManHours", value->mdEqpManHours);
		CParameterHelper.Add(parameters, "EqpCount", value->mdEqpCount);
		CParameterHelper.AddNullable(parameters, "OthCurrencyAbbrev", &value->msOthCurrencyAbbrev, 3);
		CParameterHelper.Add(parameters, "OthForeignCurrencyPrice", value->mdOthForeignCurrencyPrice);
		CParameterHelper.Add(parameters, "OthForeignCurrencyAmount", value->mdOthForeignCurrencyAmount);
		CParameterHelper.Add(parameters, "OthForeignCurrencyControlPrice", value->mbOthForeignCurrencyControlPrice != 0);
		// TakeoffQuantity is the last field that both modes share. Everything after it up to gjk
		// is estimate-only.
		CParameterHelper.Add(parameters, "TakeoffQuantity", value->mdTakeoffQuantity);
		// The estimate-only tail holds quantity adjustment, location, audit date, assembly links,
		// total adjustment, company links, sequence, linked URI, alternate id, per-group currency
		// conversion factors and the original factors used for adjustments.
		if (isEstimate)
		{
			CParameterHelper.Add(parameters, "QuantityAdjustmentType", &value->msQuantityAdjustmentType, 1);
			CParameterHelper.Add(parameters, "OriginalQuantity", value->mdOriginalQuantity);
			CParameterHelper.Add(parameters, "QuantityIncluded", value->miQuantityIncluded);
			CParameterHelper.AddNullable(parameters, "Location", &value->msLocation, 50);
			// AuditDate is passed by address with no size, unlike the other non-string fields,
			// which go by value.
			CParameterHelper.Add(parameters, "AuditDate", &value->mdAuditDate);
			CParameterHelper.AddNullable(parameters, "AssemblyId", value->mAssemblyId);
			CParameterHelper.AddNullable(parameters, "AssemblyDetailId", value->mAssemblyDetailId);
			CParameterHelper.Add(parameters, "LabConversionFactorAdjustmentType", &value->msLabConversionFactorAdjustmentType, 1);
			CParameterHelper.Add(parameters, "LabOriginalConversionFactor", value->mdLabOriginalConversionFactor);
			CParameterHelper.Add(parameters, "TotalAdjustmentType", &value->msTotalAdjustmentType, 1);
			CParameterHelper.Add(parameters, "TotalOriginalPrice", value->mdTotalOriginalPrice);
			CParameterHelper.Add(parameters, "TotalOriginalAmt", value->mdTotalOriginalAmt);
			// SubcontractorCompanyId and VendorCompanyId are passed by address to AddNullable and
			// are record fields without the m prefix. The other nullable ids in this method go by
			// value.
			CParameterHelper.AddNullable(parameters, "SubcontractorCompanyId", &value->SubcontractorCompanyId);
			CParameterHelper.Add(parameters, "SubcontractorCompanySortAs", &value->msSubcontractorCompanySortAs, 50);
			CParameterHelper.AddNullable(parameters, "VendorCompanyId", &value->VendorCompanyId);
			CParameterHelper.Add(parameters, "VendorCompanySortAs", &value->msVendorCompanySortAs, 50);
			CParameterHelper.AddNullable(parameters, "ParentDataSourceId", value->mParentDataSourceId);
			CParameterHelper.Add(parameters, "SequenceNumber", value->miSequenceNumber);
			// LinkedUri uses size -1, the same as Note, and both are sent only in estimate mode.
			CParameterHelper.Add(parameters, "LinkedUri", &value->msLinkedUri, -1);
			CParameterHelper.AddNullable(parameters, "AlternateId", value->mAlternateId);
			// The currency conversion factors come from the mCurrentConvFactor fields, and their
			// parameter names use the short group prefixes Lab, Mat, Sub, Eqp and Oth.
			CParameterHelper.Add(parameters, "LabCurrencyConversionFactor", value->mCurrentConvFactorLabor);
			CParameterHelper.Add(parameters, "MatCurrencyConversionFactor", value->mCurrentConvFactorMaterial);
			CParameterHelper.Add(parameters, "SubCurrencyConversionFactor", value->mCurrentConvFactorSubcontract);
			CParameterHelper.Add(parameters, "EqpCurrencyConversionFactor", value->mCurrentConvFactorEquipment);
			CParameterHelper.Add(parameters, "OthCurrencyConversionFactor", value->mCurrentConvFactorOther);
			// EqpConversionFactorAdjustmentType reads msEquipConvFactorAdjustmentType, and the
			// equipment originals below read mdEquipOriginal… fields, another place where
			// parameter and record names differ.
			CParameterHelper.Add(parameters, "EqpConversionFactorAdjustmentType", &value->msEquipConvFactorAdjustmentType, 1);
			CParameterHelper.Add(parameters, "LabOriginalFactor", value->mdLabOriginalFactor);
			CParameterHelper.Add(parameters, "MatOriginalFactor", value->mdMatOriginalFactor);
			CParameterHelper.Add(parameters, "SubOriginalFactor", value->mdSubOriginalFactor);
			CParameterHelper.Add(parameters, "EqpOriginalFactor", value->mdEqpOriginalFactor);
			CParameterHelper.Add(parameters, "OthOriginalFactor", value->mdOthOriginalFactor);
			CParameterHelper.Add(parameters, "EqpOriginalConversionFactor", value->mdEquipOriginalConversionFactor);
			CParameterHelper.Add(parameters, "LabOriginalProductivityFactor", value->mdLaborOriginalProductivityFactor);
			CParameterHelper.Add(parameters, "EqpOriginalProductivityFactor", value->mdEquipOriginalProductivityFactor);
		}
		// gjk is called last, after both flag branches, so its additions follow the fixed list in
		// every mode. It receives isInsert but not isEstimate.
		gjk(parameters, value, isInsert);
	}

	/// <summary>
	/// ghb produces the table-valued parameter's column layout with one AddRange call over the
	/// columns from CreateTableValuedParameterColumns. DataColumnCollection rejects duplicate
	/// column names, so calling it twice on the same collection, or on one that already holds a
	/// column of the same name, throws.
	/// </summary>
	internal static void ghb(DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)] bool isEstimate)
	{
		columns.AddRange(EstimateItemValues.CreateTableValuedParameterColumns());
	}
}
