using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

#nullable disable
namespace DorriVia.TypedDataSets.EstimateDBTableAdapters;

[DesignerCategory("code")]
[ToolboxItem(true)]
[DataObject(true)]
[Designer("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[HelpKeyword("vs.data.TableAdapter")]
public partial class ItemTableAdapter : Component
{
  [DebuggerNonUserCode]
  [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
  [HelpKeyword("vs.data.TableAdapter")]
  [DataObjectMethod(DataObjectMethodType.Delete, true)]
  public virtual int Delete(
    int Original_ItemId,
    string Original_PhaseCode,
    string Original_ItemCode,
    string Original_Description,
    string Original_TakeoffUnitName,
    string Original_Formula,
    int Original_WastePercent,
    string Original_CategoryCodes,
    string Original_BomClass,
    int Original_BomPosition,
    string Original_BomDescription,
    string Original_PriceUpdateCode,
    string Original_Wbs01,
    string Original_Wbs02,
    string Original_Wbs03,
    string Original_Wbs04,
    string Original_Wbs05,
    string Original_Wbs06,
    string Original_Wbs07,
    string Original_Wbs08,
    string Original_Wbs09,
    string Original_Wbs10,
    string Original_Wbs11,
    string Original_Wbs12,
    string Original_Wbs13,
    string Original_Wbs14,
    string Original_Wbs15,
    string Original_Wbs16,
    string Original_Wbs17,
    string Original_Wbs18,
    string Original_Wbs19,
    string Original_Wbs20,
    string Original_Wbs21,
    string Original_Wbs22,
    string Original_Wbs23,
    string Original_Wbs24,
    string Original_Wbs25,
    string Original_Wbs26,
    string Original_Wbs27,
    string Original_Wbs28,
    string Original_Wbs29,
    string Original_Wbs30,
    string Original_Wbs31,
    string Original_Wbs32,
    string Original_Wbs33,
    string Original_Wbs34,
    string Original_Wbs35,
    string Original_Wbs36,
    string Original_Wbs37,
    string Original_Wbs38,
    string Original_Wbs39,
    string Original_Wbs40,
    string Original_GroupPhase,
    int Original_LabPriceLink,
    int Original_MatPriceLink,
    int Original_EqpPriceLink,
    bool Original_LabUseWaste,
    string Original_LabOrderUnitName,
    double Original_LabConversionFactor,
    string Original_LabMultDiv,
    string Original_LabRoundDirection,
    double Original_LabRoundUnit,
    double Original_LabPrice,
    double Original_LabAmount,
    int Original_LabIncluded,
    bool Original_LabLump,
    int? Original_LabSubcategoryId,
    bool Original_LabIsTaxable,
    string Original_LabJcCostCode,
    string Original_LabJcCategory,
    string Original_LabUnitsToJc,
    string Original_LabAdjustmentType,
    double Original_LabOriginalPrice,
    double Original_LabOriginalAmount,
    double Original_LabOriginalConversion,
    double Original_LabUnroundedPrice,
    double Original_LabFactor,
    bool Original_MatUseWaste,
    string Original_MatOrderUnitName,
    double Original_MatConversionFactor,
    string Original_MatMultDiv,
    string Original_MatRoundDirection,
    double Original_MatRoundUnit,
    double Original_MatPrice,
    double Original_MatAmount,
    int Original_MatIncluded,
    bool Original_MatLump,
    int? Original_MatSubcategoryId,
    bool Original_MatIsTaxable,
    string Original_MatJcCostCode,
    string Original_MatJcCategory,
    string Original_MatUnitsToJc,
    string Original_MatAdjustmentType,
    double Original_MatOriginalPrice,
    double Original_MatOriginalAmount,
    double Original_MatOriginalConversion,
    double Original_MatUnroundedPrice,
    double Original_MatFactor,
    bool Original_SubUseWaste,
    string Original_SubOrderUnitName,
    double Original_SubConversionFactor,
    string Original_SubMultDiv,
    string Original_SubRoundDirection,
    double Original_SubRoundUnit,
    double Original_SubPrice,
    double Original_SubAmount,
    int Original_SubIncluded,
    bool Original_SubLump,
    int? Original_SubSubcategoryId,
    bool Original_SubIsTaxable,
    string Original_SubJcCostCode,
    string Original_SubJcCategory,
    string Original_SubUnitsToJc,
    string Original_SubAdjustmentType,
    double Original_SubOriginalPrice,
    double Original_SubOriginalAmount,
    double Original_SubOriginalConversion,
    double Original_SubUnroundedPrice,
    double Original_SubFactor,
    bool Original_EqpUseWaste,
    string Original_EqpOrderUnitName,
    double Original_EqpConversionFactor,
    string Original_EqpMultDiv,
    string Original_EqpRoundDirection,
    double Original_EqpRoundUnit,
    double Original_EqpPrice,
    double Original_EqpAmount,
    int Original_EqpIncluded,
    bool Original_EqpLump,
    int? Original_EqpSubcategoryId,
    bool Original_EqpIsTaxable,
    string Original_EqpJcCostCode,
    string Original_EqpJcCategory,
    string Original_EqpUnitsToJc,
    string Original_EqpAdjustmentType,
    double Original_EqpOriginalPrice,
    double Original_EqpOriginalAmount,
    double Original_EqpOriginalConversion,
    double Original_EqpUnroundedPrice,
    double Original_EqpFactor,
    bool Original_OthUseWaste,
    string Original_OthOrderUnitName,
    double Original_OthConversionFactor,
    string Original_OthMultDiv,
    string Original_OthRoundDirection,
    double Original_OthRoundUnit,
    double Original_OthPrice,
    double Original_OthAmount,
    int Original_OthIncluded,
    bool Original_OthLump,
    int? Original_OthSubcategoryId,
    bool Original_OthIsTaxable,
    string Original_OthJcCostCode,
    string Original_OthJcCategory,
    string Original_OthUnitsToJc,
    string Original_OthAdjustmentType,
    double Original_OthOriginalPrice,
    double Original_OthOriginalAmount,
    double Original_OthOriginalConversion,
    double Original_OthUnroundedPrice,
    double Original_OthFactor,
    double Original_LabProductivityFactor,
    double Original_EqpProductivityFactor,
    int? Original_CrewId,
    bool Original_IsOneTimeCrew,
    int? Original_LabRateTableId,
    int? Original_EqpRateTableId,
    double Original_LabCrewTotalPrice,
    double Original_LabCrewBasePrice,
    double Original_EqpCrewTotalPrice,
    double Original_EqpCrewBasePrice,
    int? Original_TakeoffAuditId,
    string Original_AssemblyName,
    int Original_AssemblyOrdinality,
    int? Original_BidGroupId,
    int? Original_ModelId,
    string Original_ModelName,
    int Original_CombinedAssemblyId,
    bool Original_UpdateDatabase,
    string Original_LabCurrencyAbbrev,
    double Original_LabForeignCurrencyPrice,
    double Original_LabForeignCurrencyAmount,
    bool Original_LabForeignCurrencyControlPrice,
    double Original_LabManHours,
    double Original_LabCount,
    string Original_MatCurrencyAbbrev,
    double Original_MatForeignCurrencyPrice,
    double Original_MatForeignCurrencyAmount,
    bool Original_MatForeignCurrencyControlPrice,
    string Original_SubCurrencyAbbrev,
    double Original_SubForeignCurrencyPrice,
    double Original_SubForeignCurrencyAmount,
    bool Original_SubForeignCurrencyControlPrice,
    string Original_EqpCurrencyAbbrev,
    double Original_EqpForeignCurrencyPrice,
    double Original_EqpForeignCurrencyAmount,
    bool Original_EqpForeignCurrencyControlPrice,
    double Original_EqpManHours,
    double Original_EqpCount,
    string Original_OthCurrencyAbbrev,
    double Original_OthForeignCurrencyPrice,
    double Original_OthForeignCurrencyAmount,
    bool Original_OthForeignCurrencyControlPrice,
    double Original_TakeoffQuantity,
    string Original_QuantityAdjustmentType,
    double Original_OriginalQuantity,
    int Original_QuantityIncluded,
    string Original_Location,
    DateTime Original_AuditDate,
    int? Original_AssemblyId,
    int? Original_AssemblyDetailId,
    string Original_LabConversionFactorAdjustmentType,
    double Original_LabOriginalConversionFactor,
    string Original_TotalAdjustmentType,
    double Original_TotalOriginalPrice,
    double Original_TotalOriginalAmt,
    Guid? Original_SubcontractorCompanyId,
    string Original_SubcontractorCompanySortAs,
    Guid? Original_VendorCompanyId,
    string Original_VendorCompanySortAs,
    int? Original_ParentDataSourceId,
    int Original_SequenceNumber,
    int Original_EstimateId,
    int? Original_AlternateId,
    double Original_LabCurrencyConversionFactor,
    double Original_MatCurrencyConversionFactor,
    double Original_SubCurrencyConversionFactor,
    double Original_EqpCurrencyConversionFactor,
    double Original_OthCurrencyConversionFactor,
    string Original_EqpConversionFactorAdjustmentType,
    double Original_LabOriginalFactor,
    double Original_MatOriginalFactor,
    double Original_SubOriginalFactor,
    double Original_EqpOriginalFactor,
    double Original_OthOriginalFactor,
    double Original_EqpOriginalConversionFactor,
    double Original_LabOriginalProductivityFactor,
    double Original_EqpOriginalProductivityFactor,
    DateTime? Original_LabPriceChangedDate,
    DateTime? Original_MatPriceChangedDate,
    DateTime? Original_SubPriceChangedDate,
    DateTime? Original_EqpPriceChangedDate,
    DateTime? Original_OthPriceChangedDate,
    int Original_SubPriceLink,
    int Original_OthPriceLink,
    Guid Original_RenlaVioDimensionProjectId,
    Guid Original_RenlaVioDimensionQuantityId,
    string Original_RenlaVioDimensionVariableName)
  {
    this.Adapter.DeleteCommand.Parameters[0].Value = (object) Original_ItemId;
    if (Original_PhaseCode == null)
      throw new ArgumentNullException("Original_PhaseCode");
    this.Adapter.DeleteCommand.Parameters[1].Value = (object) Original_PhaseCode;
    if (Original_ItemCode == null)
      throw new ArgumentNullException("Original_ItemCode");
    this.Adapter.DeleteCommand.Parameters[2].Value = (object) Original_ItemCode;
    if (Original_Description == null)
      throw new ArgumentNullException("Original_Description");
    this.Adapter.DeleteCommand.Parameters[3].Value = (object) Original_Description;
    if (Original_TakeoffUnitName == null)
      throw new ArgumentNullException("Original_TakeoffUnitName");
    this.Adapter.DeleteCommand.Parameters[4].Value = (object) Original_TakeoffUnitName;
    if (Original_Formula == null)
      throw new ArgumentNullException("Original_Formula");
    this.Adapter.DeleteCommand.Parameters[5].Value = (object) Original_Formula;
    this.Adapter.DeleteCommand.Parameters[6].Value = (object) Original_WastePercent;
    if (Original_CategoryCodes == null)
      throw new ArgumentNullException("Original_CategoryCodes");
    this.Adapter.DeleteCommand.Parameters[7].Value = (object) Original_CategoryCodes;
    if (Original_BomClass == null)
    {
      this.Adapter.DeleteCommand.Parameters[8].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[9].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[8].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[9].Value = (object) Original_BomClass;
    }
    this.Adapter.DeleteCommand.Parameters[10].Value = (object) Original_BomPosition;
    if (Original_BomDescription == null)
      throw new ArgumentNullException("Original_BomDescription");
    this.Adapter.DeleteCommand.Parameters[11].Value = (object) Original_BomDescription;
    if (Original_PriceUpdateCode == null)
      throw new ArgumentNullException("Original_PriceUpdateCode");
    this.Adapter.DeleteCommand.Parameters[12].Value = (object) Original_PriceUpdateCode;
    if (Original_Wbs01 == null)
      throw new ArgumentNullException("Original_Wbs01");
    this.Adapter.DeleteCommand.Parameters[13].Value = (object) Original_Wbs01;
    if (Original_Wbs02 == null)
      throw new ArgumentNullException("Original_Wbs02");
    this.Adapter.DeleteCommand.Parameters[14].Value = (object) Original_Wbs02;
    if (Original_Wbs03 == null)
      throw new ArgumentNullException("Original_Wbs03");
    this.Adapter.DeleteCommand.Parameters[15].Value = (object) Original_Wbs03;
    if (Original_Wbs04 == null)
      throw new ArgumentNullException("Original_Wbs04");
    this.Adapter.DeleteCommand.Parameters[16].Value = (object) Original_Wbs04;
    if (Original_Wbs05 == null)
      throw new ArgumentNullException("Original_Wbs05");
    this.Adapter.DeleteCommand.Parameters[17].Value = (object) Original_Wbs05;
    if (Original_Wbs06 == null)
      throw new ArgumentNullException("Original_Wbs06");
    this.Adapter.DeleteCommand.Parameters[18].Value = (object) Original_Wbs06;
    if (Original_Wbs07 == null)
      throw new ArgumentNullException("Original_Wbs07");
    this.Adapter.DeleteCommand.Parameters[19].Value = (object) Original_Wbs07;
    if (Original_Wbs08 == null)
      throw new ArgumentNullException("Original_Wbs08");
    this.Adapter.DeleteCommand.Parameters[20].Value = (object) Original_Wbs08;
    if (Original_Wbs09 == null)
      throw new ArgumentNullException("Original_Wbs09");
    this.Adapter.DeleteCommand.Parameters[21].Value = (object) Original_Wbs09;
    if (Original_Wbs10 == null)
      throw new ArgumentNullException("Original_Wbs10");
    this.Adapter.DeleteCommand.Parameters[22].Value = (object) Original_Wbs10;
    if (Original_Wbs11 == null)
      throw new ArgumentNullException("Original_Wbs11");
    this.Adapter.DeleteCommand.Parameters[23].Value = (object) Original_Wbs11;
    if (Original_Wbs12 == null)
      throw new ArgumentNullException("Original_Wbs12");
    this.Adapter.DeleteCommand.Parameters[24].Value = (object) Original_Wbs12;
    if (Original_Wbs13 == null)
      throw new ArgumentNullException("Original_Wbs13");
    this.Adapter.DeleteCommand.Parameters[25].Value = (object) Original_Wbs13;
    if (Original_Wbs14 == null)
      throw new ArgumentNullException("Original_Wbs14");
    this.Adapter.DeleteCommand.Parameters[26].Value = (object) Original_Wbs14;
    if (Original_Wbs15 == null)
      throw new ArgumentNullException("Original_Wbs15");
    this.Adapter.DeleteCommand.Parameters[27].Value = (object) Original_Wbs15;
    if (Original_Wbs16 == null)
      throw new ArgumentNullException("Original_Wbs16");
    this.Adapter.DeleteCommand.Parameters[28].Value = (object) Original_Wbs16;
    if (Original_Wbs17 == null)
      throw new ArgumentNullException("Original_Wbs17");
    this.Adapter.DeleteCommand.Parameters[29].Value = (object) Original_Wbs17;
    if (Original_Wbs18 == null)
      throw new ArgumentNullException("Original_Wbs18");
    this.Adapter.DeleteCommand.Parameters[30].Value = (object) Original_Wbs18;
    if (Original_Wbs19 == null)
      throw new ArgumentNullException("Original_Wbs19");
    this.Adapter.DeleteCommand.Parameters[31].Value = (object) Original_Wbs19;
    if (Original_Wbs20 == null)
      throw new ArgumentNullException("Original_Wbs20");
    this.Adapter.DeleteCommand.Parameters[32].Value = (object) Original_Wbs20;
    if (Original_Wbs21 == null)
      throw new ArgumentNullException("Original_Wbs21");
    this.Adapter.DeleteCommand.Parameters[33].Value = (object) Original_Wbs21;
    if (Original_Wbs22 == null)
      throw new ArgumentNullException("Original_Wbs22");
    this.Adapter.DeleteCommand.Parameters[34].Value = (object) Original_Wbs22;
    if (Original_Wbs23 == null)
      throw new ArgumentNullException("Original_Wbs23");
    this.Adapter.DeleteCommand.Parameters[35].Value = (object) Original_Wbs23;
    if (Original_Wbs24 == null)
      throw new ArgumentNullException("Original_Wbs24");
    this.Adapter.DeleteCommand.Parameters[36].Value = (object) Original_Wbs24;
    if (Original_Wbs25 == null)
      throw new ArgumentNullException("Original_Wbs25");
    this.Adapter.DeleteCommand.Parameters[37].Value = (object) Original_Wbs25;
    if (Original_Wbs26 == null)
      throw new ArgumentNullException("Original_Wbs26");
    this.Adapter.DeleteCommand.Parameters[38].Value = (object) Original_Wbs26;
    if (Original_Wbs27 == null)
      throw new ArgumentNullException("Original_Wbs27");
    this.Adapter.DeleteCommand.Parameters[39].Value = (object) Original_Wbs27;
    if (Original_Wbs28 == null)
      throw new ArgumentNullException("Original_Wbs28");
    this.Adapter.DeleteCommand.Parameters[40].Value = (object) Original_Wbs28;
    if (Original_Wbs29 == null)
      throw new ArgumentNullException("Original_Wbs29");
    this.Adapter.DeleteCommand.Parameters[41].Value = (object) Original_Wbs29;
    if (Original_Wbs30 == null)
      throw new ArgumentNullException("Original_Wbs30");
    this.Adapter.DeleteCommand.Parameters[42].Value = (object) Original_Wbs30;
    if (Original_Wbs31 == null)
      throw new ArgumentNullException("Original_Wbs31");
    this.Adapter.DeleteCommand.Parameters[43].Value = (object) Original_Wbs31;
    if (Original_Wbs32 == null)
      throw new ArgumentNullException("Original_Wbs32");
    this.Adapter.DeleteCommand.Parameters[44].Value = (object) Original_Wbs32;
    if (Original_Wbs33 == null)
      throw new ArgumentNullException("Original_Wbs33");
    this.Adapter.DeleteCommand.Parameters[45].Value = (object) Original_Wbs33;
    if (Original_Wbs34 == null)
      throw new ArgumentNullException("Original_Wbs34");
    this.Adapter.DeleteCommand.Parameters[46].Value = (object) Original_Wbs34;
    if (Original_Wbs35 == null)
      throw new ArgumentNullException("Original_Wbs35");
    this.Adapter.DeleteCommand.Parameters[47].Value = (object) Original_Wbs35;
    if (Original_Wbs36 == null)
      throw new ArgumentNullException("Original_Wbs36");
    this.Adapter.DeleteCommand.Parameters[48].Value = (object) Original_Wbs36;
    if (Original_Wbs37 == null)
      throw new ArgumentNullException("Original_Wbs37");
    this.Adapter.DeleteCommand.Parameters[49].Value = (object) Original_Wbs37;
    if (Original_Wbs38 == null)
      throw new ArgumentNullException("Original_Wbs38");
    this.Adapter.DeleteCommand.Parameters[50].Value = (object) Original_Wbs38;
    if (Original_Wbs39 == null)
      throw new ArgumentNullException("Original_Wbs39");
    this.Adapter.DeleteCommand.Parameters[51].Value = (object) Original_Wbs39;
    if (Original_Wbs40 == null)
      throw new ArgumentNullException("Original_Wbs40");
    this.Adapter.DeleteCommand.Parameters[52].Value = (object) Original_Wbs40;
    if (Original_GroupPhase == null)
    {
      this.Adapter.DeleteCommand.Parameters[53].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[54].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[53].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[54].Value = (object) Original_GroupPhase;
    }
    this.Adapter.DeleteCommand.Parameters[55].Value = (object) Original_LabPriceLink;
    this.Adapter.DeleteCommand.Parameters[56].Value = (object) Original_MatPriceLink;
    this.Adapter.DeleteCommand.Parameters[57].Value = (object) Original_EqpPriceLink;
    this.Adapter.DeleteCommand.Parameters[58].Value = (object) Original_LabUseWaste;
    if (Original_LabOrderUnitName == null)
    {
      this.Adapter.DeleteCommand.Parameters[59].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[60].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[59].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[60].Value = (object) Original_LabOrderUnitName;
    }
    this.Adapter.DeleteCommand.Parameters[61].Value = (object) Original_LabConversionFactor;
    if (Original_LabMultDiv == null)
      throw new ArgumentNullException("Original_LabMultDiv");
    this.Adapter.DeleteCommand.Parameters[62].Value = (object) Original_LabMultDiv;
    if (Original_LabRoundDirection == null)
      throw new ArgumentNullException("Original_LabRoundDirection");
    this.Adapter.DeleteCommand.Parameters[63].Value = (object) Original_LabRoundDirection;
    this.Adapter.DeleteCommand.Parameters[64].Value = (object) Original_LabRoundUnit;
    this.Adapter.DeleteCommand.Parameters[65].Value = (object) Original_LabPrice;
    this.Adapter.DeleteCommand.Parameters[66].Value = (object) Original_LabAmount;
    this.Adapter.DeleteCommand.Parameters[67].Value = (object) Original_LabIncluded;
    this.Adapter.DeleteCommand.Parameters[68].Value = (object) Original_LabLump;
    if (Original_LabSubcategoryId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[69].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[70].Value = (object) Original_LabSubcategoryId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[69].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[70].Value = (object) DBNull.Value;
    }
    this.Adapter.DeleteCommand.Parameters[71].Value = (object) Original_LabIsTaxable;
    if (Original_LabJcCostCode == null)
      throw new ArgumentNullException("Original_LabJcCostCode");
    this.Adapter.DeleteCommand.Parameters[72].Value = (object) Original_LabJcCostCode;
    if (Original_LabJcCategory == null)
      throw new ArgumentNullException("Original_LabJcCategory");
    this.Adapter.DeleteCommand.Parameters[73].Value = (object) Original_LabJcCategory;
    if (Original_LabUnitsToJc == null)
      throw new ArgumentNullException("Original_LabUnitsToJc");
    this.Adapter.DeleteCommand.Parameters[74].Value = (object) Original_LabUnitsToJc;
    if (Original_LabAdjustmentType == null)
      throw new ArgumentNullException("Original_LabAdjustmentType");
    this.Adapter.DeleteCommand.Parameters[75].Value = (object) Original_LabAdjustmentType;
    this.Adapter.DeleteCommand.Parameters[76].Value = (object) Original_LabOriginalPrice;
    this.Adapter.DeleteCommand.Parameters[77].Value = (object) Original_LabOriginalAmount;
    this.Adapter.DeleteCommand.Parameters[78].Value = (object) Original_LabOriginalConversion;
    this.Adapter.DeleteCommand.Parameters[79].Value = (object) Original_LabUnroundedPrice;
    this.Adapter.DeleteCommand.Parameters[80].Value = (object) Original_LabFactor;
    this.Adapter.DeleteCommand.Parameters[81].Value = (object) Original_MatUseWaste;
    if (Original_MatOrderUnitName == null)
    {
      this.Adapter.DeleteCommand.Parameters[82].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[83].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[82].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[83].Value = (object) Original_MatOrderUnitName;
    }
    this.Adapter.DeleteCommand.Parameters[84].Value = (object) Original_MatConversionFactor;
    if (Original_MatMultDiv == null)
      throw new ArgumentNullException("Original_MatMultDiv");
    this.Adapter.DeleteCommand.Parameters[85].Value = (object) Original_MatMultDiv;
    if (Original_MatRoundDirection == null)
      throw new ArgumentNullException("Original_MatRoundDirection");
    this.Adapter.DeleteCommand.Parameters[86].Value = (object) Original_MatRoundDirection;
    this.Adapter.DeleteCommand.Parameters[87].Value = (object) Original_MatRoundUnit;
    this.Adapter.DeleteCommand.Parameters[88].Value = (object) Original_MatPrice;
    this.Adapter.DeleteCommand.Parameters[89].Value = (object) Original_MatAmount;
    this.Adapter.DeleteCommand.Parameters[90].Value = (object) Original_MatIncluded;
    this.Adapter.DeleteCommand.Parameters[91].Value = (object) Original_MatLump;
    if (Original_MatSubcategoryId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[92].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[93].Value = (object) Original_MatSubcategoryId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[92].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[93].Value = (object) DBNull.Value;
    }
    this.Adapter.DeleteCommand.Parameters[94].Value = (object) Original_MatIsTaxable;
    if (Original_MatJcCostCode == null)
      throw new ArgumentNullException("Original_MatJcCostCode");
    this.Adapter.DeleteCommand.Parameters[95].Value = (object) Original_MatJcCostCode;
    if (Original_MatJcCategory == null)
      throw new ArgumentNullException("Original_MatJcCategory");
    this.Adapter.DeleteCommand.Parameters[96].Value = (object) Original_MatJcCategory;
    if (Original_MatUnitsToJc == null)
      throw new ArgumentNullException("Original_MatUnitsToJc");
    this.Adapter.DeleteCommand.Parameters[97].Value = (object) Original_MatUnitsToJc;
    if (Original_MatAdjustmentType == null)
      throw new ArgumentNullException("Original_MatAdjustmentType");
    this.Adapter.DeleteCommand.Parameters[98].Value = (object) Original_MatAdjustmentType;
    this.Adapter.DeleteCommand.Parameters[99].Value = (object) Original_MatOriginalPrice;
    this.Adapter.DeleteCommand.Parameters[100].Value = (object) Original_MatOriginalAmount;
    this.Adapter.DeleteCommand.Parameters[101].Value = (object) Original_MatOriginalConversion;
    this.Adapter.DeleteCommand.Parameters[102].Value = (object) Original_MatUnroundedPrice;
    this.Adapter.DeleteCommand.Parameters[103].Value = (object) Original_MatFactor;
    this.Adapter.DeleteCommand.Parameters[104].Value = (object) Original_SubUseWaste;
    if (Original_SubOrderUnitName == null)
    {
      this.Adapter.DeleteCommand.Parameters[105].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[106].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[105].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[106].Value = (object) Original_SubOrderUnitName;
    }
    this.Adapter.DeleteCommand.Parameters[107].Value = (object) Original_SubConversionFactor;
    if (Original_SubMultDiv == null)
      throw new ArgumentNullException("Original_SubMultDiv");
    this.Adapter.DeleteCommand.Parameters[108].Value = (object) Original_SubMultDiv;
    if (Original_SubRoundDirection == null)
      throw new ArgumentNullException("Original_SubRoundDirection");
    this.Adapter.DeleteCommand.Parameters[109].Value = (object) Original_SubRoundDirection;
    this.Adapter.DeleteCommand.Parameters[110].Value = (object) Original_SubRoundUnit;
    this.Adapter.DeleteCommand.Parameters[111].Value = (object) Original_SubPrice;
    this.Adapter.DeleteCommand.Parameters[112].Value = (object) Original_SubAmount;
    this.Adapter.DeleteCommand.Parameters[113].Value = (object) Original_SubIncluded;
    this.Adapter.DeleteCommand.Parameters[114].Value = (object) Original_SubLump;
    if (Original_SubSubcategoryId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[115].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[116].Value = (object) Original_SubSubcategoryId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[115].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[116].Value = (object) DBNull.Value;
    }
    this.Adapter.DeleteCommand.Parameters[117].Value = (object) Original_SubIsTaxable;
    if (Original_SubJcCostCode == null)
      throw new ArgumentNullException("Original_SubJcCostCode");
    this.Adapter.DeleteCommand.Parameters[118].Value = (object) Original_SubJcCostCode;
    if (Original_SubJcCategory == null)
      throw new ArgumentNullException("Original_SubJcCategory");
    this.Adapter.DeleteCommand.Parameters[119].Value = (object) Original_SubJcCategory;
    if (Original_SubUnitsToJc == null)
      throw new ArgumentNullException("Original_SubUnitsToJc");
    this.Adapter.DeleteCommand.Parameters[120].Value = (object) Original_SubUnitsToJc;
    if (Original_SubAdjustmentType == null)
      throw new ArgumentNullException("Original_SubAdjustmentType");
    this.Adapter.DeleteCommand.Parameters[121].Value = (object) Original_SubAdjustmentType;
    this.Adapter.DeleteCommand.Parameters[122].Value = (object) Original_SubOriginalPrice;
    this.Adapter.DeleteCommand.Parameters[123].Value = (object) Original_SubOriginalAmount;
    this.Adapter.DeleteCommand.Parameters[124].Value = (object) Original_SubOriginalConversion;
    this.Adapter.DeleteCommand.Parameters[125].Value = (object) Original_SubUnroundedPrice;
    this.Adapter.DeleteCommand.Parameters[126].Value = (object) Original_SubFactor;
    this.Adapter.DeleteCommand.Parameters[127].Value = (object) Original_EqpUseWaste;
    if (Original_EqpOrderUnitName == null)
    {
      this.Adapter.DeleteCommand.Parameters[128].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[129].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[128].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[129].Value = (object) Original_EqpOrderUnitName;
    }
    this.Adapter.DeleteCommand.Parameters[130].Value = (object) Original_EqpConversionFactor;
    if (Original_EqpMultDiv == null)
      throw new ArgumentNullException("Original_EqpMultDiv");
    this.Adapter.DeleteCommand.Parameters[131].Value = (object) Original_EqpMultDiv;
    if (Original_EqpRoundDirection == null)
      throw new ArgumentNullException("Original_EqpRoundDirection");
    this.Adapter.DeleteCommand.Parameters[132].Value = (object) Original_EqpRoundDirection;
    this.Adapter.DeleteCommand.Parameters[133].Value = (object) Original_EqpRoundUnit;
    this.Adapter.DeleteCommand.Parameters[134].Value = (object) Original_EqpPrice;
    this.Adapter.DeleteCommand.Parameters[135].Value = (object) Original_EqpAmount;
    this.Adapter.DeleteCommand.Parameters[136].Value = (object) Original_EqpIncluded;
    this.Adapter.DeleteCommand.Parameters[137].Value = (object) Original_EqpLump;
    if (Original_EqpSubcategoryId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[138].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[139].Value = (object) Original_EqpSubcategoryId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[138].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[139].Value = (object) DBNull.Value;
    }
    this.Adapter.DeleteCommand.Parameters[140].Value = (object) Original_EqpIsTaxable;
    if (Original_EqpJcCostCode == null)
      throw new ArgumentNullException("Original_EqpJcCostCode");
    this.Adapter.DeleteCommand.Parameters[141].Value = (object) Original_EqpJcCostCode;
    if (Original_EqpJcCategory == null)
      throw new ArgumentNullException("Original_EqpJcCategory");
    this.Adapter.DeleteCommand.Parameters[142].Value = (object) Original_EqpJcCategory;
    if (Original_EqpUnitsToJc == null)
      throw new ArgumentNullException("Original_EqpUnitsToJc");
    this.Adapter.DeleteCommand.Parameters[143].Value = (object) Original_EqpUnitsToJc;
    if (Original_EqpAdjustmentType == null)
      throw new ArgumentNullException("Original_EqpAdjustmentType");
    this.Adapter.DeleteCommand.Parameters[144].Value = (object) Original_EqpAdjustmentType;
    this.Adapter.DeleteCommand.Parameters[145].Value = (object) Original_EqpOriginalPrice;
    this.Adapter.DeleteCommand.Parameters[146].Value = (object) Original_EqpOriginalAmount;
    this.Adapter.DeleteCommand.Parameters[147].Value = (object) Original_EqpOriginalConversion;
    this.Adapter.DeleteCommand.Parameters[148].Value = (object) Original_EqpUnroundedPrice;
    this.Adapter.DeleteCommand.Parameters[149].Value = (object) Original_EqpFactor;
    this.Adapter.DeleteCommand.Parameters[150].Value = (object) Original_OthUseWaste;
    if (Original_OthOrderUnitName == null)
    {
      this.Adapter.DeleteCommand.Parameters[151].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[152].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[151].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[152].Value = (object) Original_OthOrderUnitName;
    }
    this.Adapter.DeleteCommand.Parameters[153].Value = (object) Original_OthConversionFactor;
    if (Original_OthMultDiv == null)
      throw new ArgumentNullException("Original_OthMultDiv");
    this.Adapter.DeleteCommand.Parameters[154].Value = (object) Original_OthMultDiv;
    if (Original_OthRoundDirection == null)
      throw new ArgumentNullException("Original_OthRoundDirection");
    this.Adapter.DeleteCommand.Parameters[155].Value = (object) Original_OthRoundDirection;
    this.Adapter.DeleteCommand.Parameters[156].Value = (object) Original_OthRoundUnit;
    this.Adapter.DeleteCommand.Parameters[157].Value = (object) Original_OthPrice;
    this.Adapter.DeleteCommand.Parameters[158].Value = (object) Original_OthAmount;
    this.Adapter.DeleteCommand.Parameters[159].Value = (object) Original_OthIncluded;
    this.Adapter.DeleteCommand.Parameters[160].Value = (object) Original_OthLump;
    if (Original_OthSubcategoryId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[161].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[162].Value = (object) Original_OthSubcategoryId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[161].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[162].Value = (object) DBNull.Value;
    }
    this.Adapter.DeleteCommand.Parameters[163].Value = (object) Original_OthIsTaxable;
    if (Original_OthJcCostCode == null)
      throw new ArgumentNullException("Original_OthJcCostCode");
    this.Adapter.DeleteCommand.Parameters[164].Value = (object) Original_OthJcCostCode;
    if (Original_OthJcCategory == null)
      throw new ArgumentNullException("Original_OthJcCategory");
    this.Adapter.DeleteCommand.Parameters[165].Value = (object) Original_OthJcCategory;
    if (Original_OthUnitsToJc == null)
      throw new ArgumentNullException("Original_OthUnitsToJc");
    this.Adapter.DeleteCommand.Parameters[166].Value = (object) Original_OthUnitsToJc;
    if (Original_OthAdjustmentType == null)
      throw new ArgumentNullException("Original_OthAdjustmentType");
    this.Adapter.DeleteCommand.Parameters[167].Value = (object) Original_OthAdjustmentType;
    this.Adapter.DeleteCommand.Parameters[168].Value = (object) Original_OthOriginalPrice;
    this.Adapter.DeleteCommand.Parameters[169].Value = (object) Original_OthOriginalAmount;
    this.Adapter.DeleteCommand.Parameters[170].Value = (object) Original_OthOriginalConversion;
    this.Adapter.DeleteCommand.Parameters[171].Value = (object) Original_OthUnroundedPrice;
    this.Adapter.DeleteCommand.Parameters[172].Value = (object) Original_OthFactor;
    this.Adapter.DeleteCommand.Parameters[173].Value = (object) Original_LabProductivityFactor;
    this.Adapter.DeleteCommand.Parameters[174].Value = (object) Original_EqpProductivityFactor;
    if (Original_CrewId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[175].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[176].Value = (object) Original_CrewId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[175].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[176].Value = (object) DBNull.Value;
    }
    this.Adapter.DeleteCommand.Parameters[177].Value = (object) Original_IsOneTimeCrew;
    if (Original_LabRateTableId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[178].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[179].Value = (object) Original_LabRateTableId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[178].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[179].Value = (object) DBNull.Value;
    }
    if (Original_EqpRateTableId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[180].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[181].Value = (object) Original_EqpRateTableId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[180].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[181].Value = (object) DBNull.Value;
    }
    this.Adapter.DeleteCommand.Parameters[182].Value = (object) Original_LabCrewTotalPrice;
    this.Adapter.DeleteCommand.Parameters[183].Value = (object) Original_LabCrewBasePrice;
    this.Adapter.DeleteCommand.Parameters[184].Value = (object) Original_EqpCrewTotalPrice;
    this.Adapter.DeleteCommand.Parameters[185].Value = (object) Original_EqpCrewBasePrice;
    if (Original_TakeoffAuditId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[186].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[187].Value = (object) Original_TakeoffAuditId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[186].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[187].Value = (object) DBNull.Value;
    }
    if (Original_AssemblyName == null)
      throw new ArgumentNullException("Original_AssemblyName");
    this.Adapter.DeleteCommand.Parameters[188].Value = (object) Original_AssemblyName;
    this.Adapter.DeleteCommand.Parameters[189].Value = (object) Original_AssemblyOrdinality;
    if (Original_BidGroupId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[190].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[191].Value = (object) Original_BidGroupId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[190].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[191].Value = (object) DBNull.Value;
    }
    if (Original_ModelId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[192].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[193].Value = (object) Original_ModelId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[192].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[193].Value = (object) DBNull.Value;
    }
    if (Original_ModelName == null)
    {
      this.Adapter.DeleteCommand.Parameters[194].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[195].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[194].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[195].Value = (object) Original_ModelName;
    }
    this.Adapter.DeleteCommand.Parameters[196].Value = (object) Original_CombinedAssemblyId;
    this.Adapter.DeleteCommand.Parameters[197].Value = (object) Original_UpdateDatabase;
    if (Original_LabCurrencyAbbrev == null)
    {
      this.Adapter.DeleteCommand.Parameters[198].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[199].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[198].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[199].Value = (object) Original_LabCurrencyAbbrev;
    }
    this.Adapter.DeleteCommand.Parameters[200].Value = (object) Original_LabForeignCurrencyPrice;
    this.Adapter.DeleteCommand.Parameters[201].Value = (object) Original_LabForeignCurrencyAmount;
    this.Adapter.DeleteCommand.Parameters[202].Value = (object) Original_LabForeignCurrencyControlPrice;
    this.Adapter.DeleteCommand.Parameters[203].Value = (object) Original_LabManHours;
    this.Adapter.DeleteCommand.Parameters[204].Value = (object) Original_LabCount;
    if (Original_MatCurrencyAbbrev == null)
    {
      this.Adapter.DeleteCommand.Parameters[205].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[206].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[205].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[206].Value = (object) Original_MatCurrencyAbbrev;
    }
    this.Adapter.DeleteCommand.Parameters[207].Value = (object) Original_MatForeignCurrencyPrice;
    this.Adapter.DeleteCommand.Parameters[208].Value = (object) Original_MatForeignCurrencyAmount;
    this.Adapter.DeleteCommand.Parameters[209].Value = (object) Original_MatForeignCurrencyControlPrice;
    if (Original_SubCurrencyAbbrev == null)
    {
      this.Adapter.DeleteCommand.Parameters[210].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[211].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[210].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[211].Value = (object) Original_SubCurrencyAbbrev;
    }
    this.Adapter.DeleteCommand.Parameters[212].Value = (object) Original_SubForeignCurrencyPrice;
    this.Adapter.DeleteCommand.Parameters[213].Value = (object) Original_SubForeignCurrencyAmount;
    this.Adapter.DeleteCommand.Parameters[214].Value = (object) Original_SubForeignCurrencyControlPrice;
    if (Original_EqpCurrencyAbbrev == null)
    {
      this.Adapter.DeleteCommand.Parameters[215].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[216].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[215].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[216].Value = (object) Original_EqpCurrencyAbbrev;
    }
    this.Adapter.DeleteCommand.Parameters[217].Value = (object) Original_EqpForeignCurrencyPrice;
    this.Adapter.DeleteCommand.Parameters[218].Value = (object) Original_EqpForeignCurrencyAmount;
    this.Adapter.DeleteCommand.Parameters[219].Value = (object) Original_EqpForeignCurrencyControlPrice;
    this.Adapter.DeleteCommand.Parameters[220].Value = (object) Original_EqpManHours;
    this.Adapter.DeleteCommand.Parameters[221].Value = (object) Original_EqpCount;
    if (Original_OthCurrencyAbbrev == null)
    {
      this.Adapter.DeleteCommand.Parameters[222].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[223].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[222].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[223].Value = (object) Original_OthCurrencyAbbrev;
    }
    this.Adapter.DeleteCommand.Parameters[224].Value = (object) Original_OthForeignCurrencyPrice;
    this.Adapter.DeleteCommand.Parameters[225].Value = (object) Original_OthForeignCurrencyAmount;
    this.Adapter.DeleteCommand.Parameters[226].Value = (object) Original_OthForeignCurrencyControlPrice;
    this.Adapter.DeleteCommand.Parameters[227].Value = (object) Original_TakeoffQuantity;
    if (Original_QuantityAdjustmentType == null)
      throw new ArgumentNullException("Original_QuantityAdjustmentType");
    this.Adapter.DeleteCommand.Parameters[228].Value = (object) Original_QuantityAdjustmentType;
    this.Adapter.DeleteCommand.Parameters[229].Value = (object) Original_OriginalQuantity;
    this.Adapter.DeleteCommand.Parameters[230].Value = (object) Original_QuantityIncluded;
    if (Original_Location == null)
    {
      this.Adapter.DeleteCommand.Parameters[231].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[232].Value = (object) DBNull.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[231].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[232].Value = (object) Original_Location;
    }
    this.Adapter.DeleteCommand.Parameters[233].Value = (object) Original_AuditDate;
    if (Original_AssemblyId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[234].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[235].Value = (object) Original_AssemblyId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[234].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[235].Value = (object) DBNull.Value;
    }
    if (Original_AssemblyDetailId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[236].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[237].Value = (object) Original_AssemblyDetailId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[236].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[237].Value = (object) DBNull.Value;
    }
    if (Original_LabConversionFactorAdjustmentType == null)
      throw new ArgumentNullException("Original_LabConversionFactorAdjustmentType");
    this.Adapter.DeleteCommand.Parameters[238].Value = (object) Original_LabConversionFactorAdjustmentType;
    this.Adapter.DeleteCommand.Parameters[239].Value = (object) Original_LabOriginalConversionFactor;
    if (Original_TotalAdjustmentType == null)
      throw new ArgumentNullException("Original_TotalAdjustmentType");
    this.Adapter.DeleteCommand.Parameters[240].Value = (object) Original_TotalAdjustmentType;
    this.Adapter.DeleteCommand.Parameters[241].Value = (object) Original_TotalOriginalPrice;
    this.Adapter.DeleteCommand.Parameters[242].Value = (object) Original_TotalOriginalAmt;
    if (Original_SubcontractorCompanyId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[243].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[244].Value = (object) Original_SubcontractorCompanyId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[243].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[244].Value = (object) DBNull.Value;
    }
    if (Original_SubcontractorCompanySortAs == null)
      throw new ArgumentNullException("Original_SubcontractorCompanySortAs");
    this.Adapter.DeleteCommand.Parameters[245].Value = (object) Original_SubcontractorCompanySortAs;
    if (Original_VendorCompanyId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[246].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[247].Value = (object) Original_VendorCompanyId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[246].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[247].Value = (object) DBNull.Value;
    }
    if (Original_VendorCompanySortAs == null)
      throw new ArgumentNullException("Original_VendorCompanySortAs");
    this.Adapter.DeleteCommand.Parameters[248].Value = (object) Original_VendorCompanySortAs;
    if (Original_ParentDataSourceId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[249].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[250].Value = (object) Original_ParentDataSourceId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[249].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[250].Value = (object) DBNull.Value;
    }
    this.Adapter.DeleteCommand.Parameters[251].Value = (object) Original_SequenceNumber;
    this.Adapter.DeleteCommand.Parameters[252].Value = (object) Original_EstimateId;
    if (Original_AlternateId.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[253].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[254].Value = (object) Original_AlternateId.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[253].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[254].Value = (object) DBNull.Value;
    }
    this.Adapter.DeleteCommand.Parameters[255].Value = (object) Original_LabCurrencyConversionFactor;
    this.Adapter.DeleteCommand.Parameters[256].Value = (object) Original_MatCurrencyConversionFactor;
    this.Adapter.DeleteCommand.Parameters[257].Value = (object) Original_SubCurrencyConversionFactor;
    this.Adapter.DeleteCommand.Parameters[258].Value = (object) Original_EqpCurrencyConversionFactor;
    this.Adapter.DeleteCommand.Parameters[259].Value = (object) Original_OthCurrencyConversionFactor;
    if (Original_EqpConversionFactorAdjustmentType == null)
      throw new ArgumentNullException("Original_EqpConversionFactorAdjustmentType");
    this.Adapter.DeleteCommand.Parameters[260].Value = (object) Original_EqpConversionFactorAdjustmentType;
    this.Adapter.DeleteCommand.Parameters[261].Value = (object) Original_LabOriginalFactor;
    this.Adapter.DeleteCommand.Parameters[262].Value = (object) Original_MatOriginalFactor;
    this.Adapter.DeleteCommand.Parameters[263].Value = (object) Original_SubOriginalFactor;
    this.Adapter.DeleteCommand.Parameters[264].Value = (object) Original_EqpOriginalFactor;
    this.Adapter.DeleteCommand.Parameters[265].Value = (object) Original_OthOriginalFactor;
    this.Adapter.DeleteCommand.Parameters[266].Value = (object) Original_EqpOriginalConversionFactor;
    this.Adapter.DeleteCommand.Parameters[267].Value = (object) Original_LabOriginalProductivityFactor;
    this.Adapter.DeleteCommand.Parameters[268].Value = (object) Original_EqpOriginalProductivityFactor;
    if (Original_LabPriceChangedDate.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[269].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[270].Value = (object) Original_LabPriceChangedDate.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[269].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[270].Value = (object) DBNull.Value;
    }
    if (Original_MatPriceChangedDate.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[271].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[272].Value = (object) Original_MatPriceChangedDate.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[271].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[272].Value = (object) DBNull.Value;
    }
    if (Original_SubPriceChangedDate.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[273].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[274].Value = (object) Original_SubPriceChangedDate.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[273].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[274].Value = (object) DBNull.Value;
    }
    if (Original_EqpPriceChangedDate.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[275].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[276].Value = (object) Original_EqpPriceChangedDate.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[275].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[276].Value = (object) DBNull.Value;
    }
    if (Original_OthPriceChangedDate.HasValue)
    {
      this.Adapter.DeleteCommand.Parameters[277].Value = (object) 0;
      this.Adapter.DeleteCommand.Parameters[278].Value = (object) Original_OthPriceChangedDate.Value;
    }
    else
    {
      this.Adapter.DeleteCommand.Parameters[277].Value = (object) 1;
      this.Adapter.DeleteCommand.Parameters[278].Value = (object) DBNull.Value;
    }
    this.Adapter.DeleteCommand.Parameters[279].Value = (object) Original_SubPriceLink;
    this.Adapter.DeleteCommand.Parameters[280].Value = (object) Original_OthPriceLink;
    this.Adapter.DeleteCommand.Parameters[281].Value = (object) Original_RenlaVioDimensionProjectId;
    this.Adapter.DeleteCommand.Parameters[282].Value = (object) Original_RenlaVioDimensionQuantityId;
    if (Original_RenlaVioDimensionVariableName == null)
      throw new ArgumentNullException("Original_RenlaVioDimensionVariableName");
    this.Adapter.DeleteCommand.Parameters[283].Value = (object) Original_RenlaVioDimensionVariableName;
    ConnectionState state = this.Adapter.DeleteCommand.Connection.State;
    if ((this.Adapter.DeleteCommand.Connection.State & ConnectionState.Open) != ConnectionState.Open)
      this.Adapter.DeleteCommand.Connection.Open();
    try
    {
      return this.Adapter.DeleteCommand.ExecuteNonQuery();
    }
    finally
    {
      if (state == ConnectionState.Closed)
        this.Adapter.DeleteCommand.Connection.Close();
    }
  }
}
