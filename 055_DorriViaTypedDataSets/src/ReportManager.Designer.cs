namespace DorriVia.TypedDataSets {
    using System;

    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.ToolboxItem(true)]
    [System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [System.Xml.Serialization.XmlRootAttribute("ReportManager")]
    [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class ReportManager : System.Data.DataSet {

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [Serializable()]
        [System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class PreparedEstimateItemDataTable : System.Data.TypedTableBase<PreparedEstimateItemRow> {
            
            private System.Data.DataColumn columnEstimateId;
            
            private System.Data.DataColumn columnItemId;
            
            private System.Data.DataColumn columnSequenceNumber;
            
            private System.Data.DataColumn columnSpreadsheetOrdinality;
            
            private System.Data.DataColumn columnUpdateDatabase;
            
            private System.Data.DataColumn columnPhaseCode;
            
            private System.Data.DataColumn columnItemCode;
            
            private System.Data.DataColumn columnDescription;
            
            private System.Data.DataColumn columnTakeoffQuantity;
            
            private System.Data.DataColumn columnTakeoffUnitName;
            
            private System.Data.DataColumn columnWastePercent;
            
            private System.Data.DataColumn columnCrewId;
            
            private System.Data.DataColumn columnIsOneTimeCrew;
            
            private System.Data.DataColumn columnCategoryCodes;
            
            private System.Data.DataColumn columnLabUseWaste;
            
            private System.Data.DataColumn columnLabOrderUnitName;
            
            private System.Data.DataColumn columnLabConversionFactor;
            
            private System.Data.DataColumn columnLabMultDiv;
            
            private System.Data.DataColumn columnLabRoundDirection;
            
            private System.Data.DataColumn columnLabRoundUnit;
            
            private System.Data.DataColumn columnLabPrice;
            
            private System.Data.DataColumn columnLabAmount;
            
            private System.Data.DataColumn columnLabSubcategoryId;
            
            private System.Data.DataColumn columnLabIsTaxable;
            
            private System.Data.DataColumn columnLabJcCostCode;
            
            private System.Data.DataColumn columnLabJcCategory;
            
            private System.Data.DataColumn columnLabUnitsToJc;
            
            private System.Data.DataColumn columnLabFactor;
            
            private System.Data.DataColumn columnLabPriceLink;
            
            private System.Data.DataColumn columnLabProductivityFactor;
            
            private System.Data.DataColumn columnLabRateTableId;
            
            private System.Data.DataColumn columnLabCrewTotalPrice;
            
            private System.Data.DataColumn columnLabCrewBasePrice;
            
            private System.Data.DataColumn columnLabManHours;
            
            private System.Data.DataColumn columnLabCount;
            
            private System.Data.DataColumn columnMatUseWaste;
            
            private System.Data.DataColumn columnMatOrderUnitName;
            
            private System.Data.DataColumn columnMatConversionFactor;
            
            private System.Data.DataColumn columnMatMultDiv;
            
            private System.Data.DataColumn columnMatRoundDirection;
            
            private System.Data.DataColumn columnMatRoundUnit;
            
            private System.Data.DataColumn columnMatPrice;
            
            private System.Data.DataColumn columnMatAmount;
            
            private System.Data.DataColumn columnMatSubcategoryId;
            
            private System.Data.DataColumn columnMatIsTaxable;
            
            private System.Data.DataColumn columnMatJcCostCode;
            
            private System.Data.DataColumn columnMatJcCategory;
            
            private System.Data.DataColumn columnMatUnitsToJc;
            
            private System.Data.DataColumn columnMatFactor;
            
            private System.Data.DataColumn columnMatPriceLink;
            
            private System.Data.DataColumn columnBomClass;
            
            private System.Data.DataColumn columnBomPosition;
            
            private System.Data.DataColumn columnBomDescription;
            
            private System.Data.DataColumn columnVendorCompanyId;
            
            private System.Data.DataColumn columnSubUseWaste;
            
            private System.Data.DataColumn columnSubOrderUnitName;
            
            private System.Data.DataColumn columnSubConversionFactor;
            
            private System.Data.DataColumn columnSubMultDiv;
            
            private System.Data.DataColumn columnSubRoundDirection;
            
            private System.Data.DataColumn columnSubRoundUnit;
            
            private System.Data.DataColumn columnSubPrice;
            
            private System.Data.DataColumn columnSubAmount;
            
            private System.Data.DataColumn columnSubSubcategoryId;
            
            private System.Data.DataColumn columnSubIsTaxable;
            
            private System.Data.DataColumn columnSubJcCostCode;
            
            private System.Data.DataColumn columnSubJcCategory;
            
            private System.Data.DataColumn columnSubUnitsToJc;
            
            private System.Data.DataColumn columnSubFactor;
            
            private System.Data.DataColumn columnSubcontractorCompanyId;
            
            private System.Data.DataColumn columnBidGroupId;
            
            private System.Data.DataColumn columnEqpUseWaste;
            
            private System.Data.DataColumn columnEqpOrderUnitName;
            
            private System.Data.DataColumn columnEqpConversionFactor;
            
            private System.Data.DataColumn columnEqpMultDiv;
            
            private System.Data.DataColumn columnEqpRoundDirection;
            
            private System.Data.DataColumn columnEqpRoundUnit;
            
            private System.Data.DataColumn columnEqpPrice;
            
            private System.Data.DataColumn columnEqpAmount;
            
            private System.Data.DataColumn columnEqpSubcategoryId;
            
            private System.Data.DataColumn columnEqpIsTaxable;
            
            private System.Data.DataColumn columnEqpJcCostCode;
            
            private System.Data.DataColumn columnEqpJcCategory;
            
            private System.Data.DataColumn columnEqpUnitsToJc;
            
            private System.Data.DataColumn columnEqpFactor;
            
            private System.Data.DataColumn columnEqpPriceLink;
            
            private System.Data.DataColumn columnEqpProductivityFactor;
            
            private System.Data.DataColumn columnEqpRateTableId;
            
            private System.Data.DataColumn columnEqpCrewTotalPrice;
            
            private System.Data.DataColumn columnEqpCrewBasePrice;
            
            private System.Data.DataColumn columnEqpManHours;
            
            private System.Data.DataColumn columnEqpCount;
            
            private System.Data.DataColumn columnOthUseWaste;
            
            private System.Data.DataColumn columnOthOrderUnitName;
            
            private System.Data.DataColumn columnOthConversionFactor;
            
            private System.Data.DataColumn columnOthMultDiv;
            
            private System.Data.DataColumn columnOthRoundDirection;
            
            private System.Data.DataColumn columnOthRoundUnit;
            
            private System.Data.DataColumn columnOthPrice;
            
            private System.Data.DataColumn columnOthAmount;
            
            private System.Data.DataColumn columnOthSubcategoryId;
            
            private System.Data.DataColumn columnOthIsTaxable;
            
            private System.Data.DataColumn columnOthJcCostCode;
            
            private System.Data.DataColumn columnOthJcCategory;
            
            private System.Data.DataColumn columnOthUnitsToJc;
            
            private System.Data.DataColumn columnOthFactor;
            
            private System.Data.DataColumn columnAuditDate;
            
            private System.Data.DataColumn columnLocation;
            
            private System.Data.DataColumn columnPriceUpdateCode;
            
            private System.Data.DataColumn columnWbs01;
            
            private System.Data.DataColumn columnWbs02;
            
            private System.Data.DataColumn columnWbs03;
            
            private System.Data.DataColumn columnWbs04;
            
            private System.Data.DataColumn columnWbs05;
            
            private System.Data.DataColumn columnWbs06;
            
            private System.Data.DataColumn columnWbs07;
            
            private System.Data.DataColumn columnWbs08;
            
            private System.Data.DataColumn columnWbs09;
            
            private System.Data.DataColumn columnWbs10;
            
            private System.Data.DataColumn columnWbs11;
            
            private System.Data.DataColumn columnWbs12;
            
            private System.Data.DataColumn columnWbs13;
            
            private System.Data.DataColumn columnWbs14;
            
            private System.Data.DataColumn columnWbs15;
            
            private System.Data.DataColumn columnWbs16;
            
            private System.Data.DataColumn columnWbs17;
            
            private System.Data.DataColumn columnWbs18;
            
            private System.Data.DataColumn columnWbs19;
            
            private System.Data.DataColumn columnWbs20;
            
            private System.Data.DataColumn columnWbs21;
            
            private System.Data.DataColumn columnWbs22;
            
            private System.Data.DataColumn columnWbs23;
            
            private System.Data.DataColumn columnWbs24;
            
            private System.Data.DataColumn columnWbs25;
            
            private System.Data.DataColumn columnWbs26;
            
            private System.Data.DataColumn columnWbs27;
            
            private System.Data.DataColumn columnWbs28;
            
            private System.Data.DataColumn columnWbs29;
            
            private System.Data.DataColumn columnWbs30;
            
            private System.Data.DataColumn columnWbs31;
            
            private System.Data.DataColumn columnWbs32;
            
            private System.Data.DataColumn columnWbs33;
            
            private System.Data.DataColumn columnWbs34;
            
            private System.Data.DataColumn columnWbs35;
            
            private System.Data.DataColumn columnWbs36;
            
            private System.Data.DataColumn columnWbs37;
            
            private System.Data.DataColumn columnWbs38;
            
            private System.Data.DataColumn columnWbs39;
            
            private System.Data.DataColumn columnWbs40;
            
            private System.Data.DataColumn columnNote;
            
            private System.Data.DataColumn columnFormula;
            
            private System.Data.DataColumn columnAssemblyDetailId;
            
            private System.Data.DataColumn columnLinkedUri;
            
            private System.Data.DataColumn columnModelId;
            
            private System.Data.DataColumn columnCombinedJcCostCode;
            
            private System.Data.DataColumn columnCombinedAssemblyId;
            
            private System.Data.DataColumn columnAssemblyId;
            
            private System.Data.DataColumn columnAlternateId;
            
            private System.Data.DataColumn columnAlternateName;
            
            private System.Data.DataColumn columnAlternateStatusId;
            
            private System.Data.DataColumn columnAlternateStatusName;
            
            private System.Data.DataColumn columnAlternateStatusIncluded;
            
            private System.Data.DataColumn columnLabAllocatedAmount;
            
            private System.Data.DataColumn columnMatAllocatedAmount;
            
            private System.Data.DataColumn columnSubAllocatedAmount;
            
            private System.Data.DataColumn columnEqpAllocatedAmount;
            
            private System.Data.DataColumn columnOthAllocatedAmount;
            
            private System.Data.DataColumn columnLabBaseProductivity;
            
            private System.Data.DataColumn columnEqpBaseProductivity;
            
            private System.Data.DataColumn columnLabBaseOrderQuantity;
            
            private System.Data.DataColumn columnEqpBaseOrderQuantity;
            
            private System.Data.DataColumn columnLabOrderQuantity;
            
            private System.Data.DataColumn columnMatOrderQuantity;
            
            private System.Data.DataColumn columnSubOrderQuantity;
            
            private System.Data.DataColumn columnEqpOrderQuantity;
            
            private System.Data.DataColumn columnOthOrderQuantity;
            
            private System.Data.DataColumn columnLabBasePrice;
            
            private System.Data.DataColumn columnMatBasePrice;
            
            private System.Data.DataColumn columnSubBasePrice;
            
            private System.Data.DataColumn columnEqpBasePrice;
            
            private System.Data.DataColumn columnOthBasePrice;
            
            private System.Data.DataColumn columnLabBaseAmount;
            
            private System.Data.DataColumn columnMatBaseAmount;
            
            private System.Data.DataColumn columnSubBaseAmount;
            
            private System.Data.DataColumn columnEqpBaseAmount;
            
            private System.Data.DataColumn columnOthBaseAmount;
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
            internal void InitVars() {
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnItemId = base.Columns["ItemId"];
                this.columnSequenceNumber = base.Columns["SequenceNumber"];
                this.columnSpreadsheetOrdinality = base.Columns["SpreadsheetOrdinality"];
                this.columnUpdateDatabase = base.Columns["UpdateDatabase"];
                this.columnPhaseCode = base.Columns["PhaseCode"];
                this.columnItemCode = base.Columns["ItemCode"];
                this.columnDescription = base.Columns["Description"];
                this.columnTakeoffQuantity = base.Columns["TakeoffQuantity"];
                this.columnTakeoffUnitName = base.Columns["TakeoffUnitName"];
                this.columnWastePercent = base.Columns["WastePercent"];
                this.columnCrewId = base.Columns["CrewId"];
                this.columnIsOneTimeCrew = base.Columns["IsOneTimeCrew"];
                this.columnCategoryCodes = base.Columns["CategoryCodes"];
                this.columnLabUseWaste = base.Columns["LabUseWaste"];
                this.columnLabOrderUnitName = base.Columns["LabOrderUnitName"];
                this.columnLabConversionFactor = base.Columns["LabConversionFactor"];
                this.columnLabMultDiv = base.Columns["LabMultDiv"];
                this.columnLabRoundDirection = base.Columns["LabRoundDirection"];
                this.columnLabRoundUnit = base.Columns["LabRoundUnit"];
                this.columnLabPrice = base.Columns["LabPrice"];
                this.columnLabAmount = base.Columns["LabAmount"];
                this.columnLabSubcategoryId = base.Columns["LabSubcategoryId"];
                this.columnLabIsTaxable = base.Columns["LabIsTaxable"];
                this.columnLabJcCostCode = base.Columns["LabJcCostCode"];
                this.columnLabJcCategory = base.Columns["LabJcCategory"];
                this.columnLabUnitsToJc = base.Columns["LabUnitsToJc"];
                this.columnLabFactor = base.Columns["LabFactor"];
                this.columnLabPriceLink = base.Columns["LabPriceLink"];
                this.columnLabProductivityFactor = base.Columns["LabProductivityFactor"];
                this.columnLabRateTableId = base.Columns["LabRateTableId"];
                this.columnLabCrewTotalPrice = base.Columns["LabCrewTotalPrice"];
                this.columnLabCrewBasePrice = base.Columns["LabCrewBasePrice"];
                this.columnLabManHours = base.Columns["LabManHours"];
                this.columnLabCount = base.Columns["LabCount"];
                this.columnMatUseWaste = base.Columns["MatUseWaste"];
                this.columnMatOrderUnitName = base.Columns["MatOrderUnitName"];
                this.columnMatConversionFactor = base.Columns["MatConversionFactor"];
                this.columnMatMultDiv = base.Columns["MatMultDiv"];
                this.columnMatRoundDirection = base.Columns["MatRoundDirection"];
                this.columnMatRoundUnit = base.Columns["MatRoundUnit"];
                this.columnMatPrice = base.Columns["MatPrice"];
                this.columnMatAmount = base.Columns["MatAmount"];
                this.columnMatSubcategoryId = base.Columns["MatSubcategoryId"];
                this.columnMatIsTaxable = base.Columns["MatIsTaxable"];
                this.columnMatJcCostCode = base.Columns["MatJcCostCode"];
                this.columnMatJcCategory = base.Columns["MatJcCategory"];
                this.columnMatUnitsToJc = base.Columns["MatUnitsToJc"];
                this.columnMatFactor = base.Columns["MatFactor"];
                this.columnMatPriceLink = base.Columns["MatPriceLink"];
                this.columnBomClass = base.Columns["BomClass"];
                this.columnBomPosition = base.Columns["BomPosition"];
                this.columnBomDescription = base.Columns["BomDescription"];
                this.columnVendorCompanyId = base.Columns["VendorCompanyId"];
                this.columnSubUseWaste = base.Columns["SubUseWaste"];
                this.columnSubOrderUnitName = base.Columns["SubOrderUnitName"];
                this.columnSubConversionFactor = base.Columns["SubConversionFactor"];
                this.columnSubMultDiv = base.Columns["SubMultDiv"];
                this.columnSubRoundDirection = base.Columns["SubRoundDirection"];
                this.columnSubRoundUnit = base.Columns["SubRoundUnit"];
                this.columnSubPrice = base.Columns["SubPrice"];
                this.columnSubAmount = base.Columns["SubAmount"];
                this.columnSubSubcategoryId = base.Columns["SubSubcategoryId"];
                this.columnSubIsTaxable = base.Columns["SubIsTaxable"];
                this.columnSubJcCostCode = base.Columns["SubJcCostCode"];
                this.columnSubJcCategory = base.Columns["SubJcCategory"];
                this.columnSubUnitsToJc = base.Columns["SubUnitsToJc"];
                this.columnSubFactor = base.Columns["SubFactor"];
                this.columnSubcontractorCompanyId = base.Columns["SubcontractorCompanyId"];
                this.columnBidGroupId = base.Columns["BidGroupId"];
                this.columnEqpUseWaste = base.Columns["EqpUseWaste"];
                this.columnEqpOrderUnitName = base.Columns["EqpOrderUnitName"];
                this.columnEqpConversionFactor = base.Columns["EqpConversionFactor"];
                this.columnEqpMultDiv = base.Columns["EqpMultDiv"];
                this.columnEqpRoundDirection = base.Columns["EqpRoundDirection"];
                this.columnEqpRoundUnit = base.Columns["EqpRoundUnit"];
                this.columnEqpPrice = base.Columns["EqpPrice"];
                this.columnEqpAmount = base.Columns["EqpAmount"];
                this.columnEqpSubcategoryId = base.Columns["EqpSubcategoryId"];
                this.columnEqpIsTaxable = base.Columns["EqpIsTaxable"];
                this.columnEqpJcCostCode = base.Columns["EqpJcCostCode"];
                this.columnEqpJcCategory = base.Columns["EqpJcCategory"];
                this.columnEqpUnitsToJc = base.Columns["EqpUnitsToJc"];
                this.columnEqpFactor = base.Columns["EqpFactor"];
                this.columnEqpPriceLink = base.Columns["EqpPriceLink"];
                this.columnEqpProductivityFactor = base.Columns["EqpProductivityFactor"];
                this.columnEqpRateTableId = base.Columns["EqpRateTableId"];
                this.columnEqpCrewTotalPrice = base.Columns["EqpCrewTotalPrice"];
                this.columnEqpCrewBasePrice = base.Columns["EqpCrewBasePrice"];
                this.columnEqpManHours = base.Columns["EqpManHours"];
                this.columnEqpCount = base.Columns["EqpCount"];
                this.columnOthUseWaste = base.Columns["OthUseWaste"];
                this.columnOthOrderUnitName = base.Columns["OthOrderUnitName"];
                this.columnOthConversionFactor = base.Columns["OthConversionFactor"];
                this.columnOthMultDiv = base.Columns["OthMultDiv"];
                this.columnOthRoundDirection = base.Columns["OthRoundDirection"];
                this.columnOthRoundUnit = base.Columns["OthRoundUnit"];
                this.columnOthPrice = base.Columns["OthPrice"];
                this.columnOthAmount = base.Columns["OthAmount"];
                this.columnOthSubcategoryId = base.Columns["OthSubcategoryId"];
                this.columnOthIsTaxable = base.Columns["OthIsTaxable"];
                this.columnOthJcCostCode = base.Columns["OthJcCostCode"];
                this.columnOthJcCategory = base.Columns["OthJcCategory"];
                this.columnOthUnitsToJc = base.Columns["OthUnitsToJc"];
                this.columnOthFactor = base.Columns["OthFactor"];
                this.columnAuditDate = base.Columns["AuditDate"];
                this.columnLocation = base.Columns["Location"];
                this.columnPriceUpdateCode = base.Columns["PriceUpdateCode"];
                this.columnWbs01 = base.Columns["Wbs01"];
                this.columnWbs02 = base.Columns["Wbs02"];
                this.columnWbs03 = base.Columns["Wbs03"];
                this.columnWbs04 = base.Columns["Wbs04"];
                this.columnWbs05 = base.Columns["Wbs05"];
                this.columnWbs06 = base.Columns["Wbs06"];
                this.columnWbs07 = base.Columns["Wbs07"];
                this.columnWbs08 = base.Columns["Wbs08"];
                this.columnWbs09 = base.Columns["Wbs09"];
                this.columnWbs10 = base.Columns["Wbs10"];
                this.columnWbs11 = base.Columns["Wbs11"];
                this.columnWbs12 = base.Columns["Wbs12"];
                this.columnWbs13 = base.Columns["Wbs13"];
                this.columnWbs14 = base.Columns["Wbs14"];
                this.columnWbs15 = base.Columns["Wbs15"];
                this.columnWbs16 = base.Columns["Wbs16"];
                this.columnWbs17 = base.Columns["Wbs17"];
                this.columnWbs18 = base.Columns["Wbs18"];
                this.columnWbs19 = base.Columns["Wbs19"];
                this.columnWbs20 = base.Columns["Wbs20"];
                this.columnWbs21 = base.Columns["Wbs21"];
                this.columnWbs22 = base.Columns["Wbs22"];
                this.columnWbs23 = base.Columns["Wbs23"];
                this.columnWbs24 = base.Columns["Wbs24"];
                this.columnWbs25 = base.Columns["Wbs25"];
                this.columnWbs26 = base.Columns["Wbs26"];
                this.columnWbs27 = base.Columns["Wbs27"];
                this.columnWbs28 = base.Columns["Wbs28"];
                this.columnWbs29 = base.Columns["Wbs29"];
                this.columnWbs30 = base.Columns["Wbs30"];
                this.columnWbs31 = base.Columns["Wbs31"];
                this.columnWbs32 = base.Columns["Wbs32"];
                this.columnWbs33 = base.Columns["Wbs33"];
                this.columnWbs34 = base.Columns["Wbs34"];
                this.columnWbs35 = base.Columns["Wbs35"];
                this.columnWbs36 = base.Columns["Wbs36"];
                this.columnWbs37 = base.Columns["Wbs37"];
                this.columnWbs38 = base.Columns["Wbs38"];
                this.columnWbs39 = base.Columns["Wbs39"];
                this.columnWbs40 = base.Columns["Wbs40"];
                this.columnNote = base.Columns["Note"];
                this.columnFormula = base.Columns["Formula"];
                this.columnAssemblyDetailId = base.Columns["AssemblyDetailId"];
                this.columnLinkedUri = base.Columns["LinkedUri"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnCombinedJcCostCode = base.Columns["CombinedJcCostCode"];
                this.columnCombinedAssemblyId = base.Columns["CombinedAssemblyId"];
                this.columnAssemblyId = base.Columns["AssemblyId"];
                this.columnAlternateId = base.Columns["AlternateId"];
                this.columnAlternateName = base.Columns["AlternateName"];
                this.columnAlternateStatusId = base.Columns["AlternateStatusId"];
                this.columnAlternateStatusName = base.Columns["AlternateStatusName"];
                this.columnAlternateStatusIncluded = base.Columns["AlternateStatusIncluded"];
                this.columnLabAllocatedAmount = base.Columns["LabAllocatedAmount"];
                this.columnMatAllocatedAmount = base.Columns["MatAllocatedAmount"];
                this.columnSubAllocatedAmount = base.Columns["SubAllocatedAmount"];
                this.columnEqpAllocatedAmount = base.Columns["EqpAllocatedAmount"];
                this.columnOthAllocatedAmount = base.Columns["OthAllocatedAmount"];
                this.columnLabBaseProductivity = base.Columns["LabBaseProductivity"];
                this.columnEqpBaseProductivity = base.Columns["EqpBaseProductivity"];
                this.columnLabBaseOrderQuantity = base.Columns["LabBaseOrderQuantity"];
                this.columnEqpBaseOrderQuantity = base.Columns["EqpBaseOrderQuantity"];
                this.columnLabOrderQuantity = base.Columns["LabOrderQuantity"];
                this.columnMatOrderQuantity = base.Columns["MatOrderQuantity"];
                this.columnSubOrderQuantity = base.Columns["SubOrderQuantity"];
                this.columnEqpOrderQuantity = base.Columns["EqpOrderQuantity"];
                this.columnOthOrderQuantity = base.Columns["OthOrderQuantity"];
                this.columnLabBasePrice = base.Columns["LabBasePrice"];
                this.columnMatBasePrice = base.Columns["MatBasePrice"];
                this.columnSubBasePrice = base.Columns["SubBasePrice"];
                this.columnEqpBasePrice = base.Columns["EqpBasePrice"];
                this.columnOthBasePrice = base.Columns["OthBasePrice"];
                this.columnLabBaseAmount = base.Columns["LabBaseAmount"];
                this.columnMatBaseAmount = base.Columns["MatBaseAmount"];
                this.columnSubBaseAmount = base.Columns["SubBaseAmount"];
                this.columnEqpBaseAmount = base.Columns["EqpBaseAmount"];
                this.columnOthBaseAmount = base.Columns["OthBaseAmount"];
            }
        }
    }
}
