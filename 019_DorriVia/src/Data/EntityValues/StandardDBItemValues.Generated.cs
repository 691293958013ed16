namespace DorriVia.Data.EntityValues
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Entity values class used to pass data between layers or tiers for the StandardDbItem entity class.
    /// </summary>
    /// <remarks>This class has been generated.</remarks>
    [System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class StandardDBItemValues : ItemValues
    {
        #region constants

        internal const string SelectStatement = @"
SELECT
    [ItemId],
    [PhaseCode],
    [ItemCode],
    [Description],
    [TakeoffUnitName],
    [Formula],
    [WastePercent],
    [CategoryCodes],
    [BomClass],
    [BomPosition],
    [BomDescription],
    [PriceUpdateCode],
    [Wbs01],
    [Wbs02],
    [Wbs03],
    [Wbs04],
    [Wbs05],
    [Wbs06],
    [Wbs07],
    [Wbs08],
    [Wbs09],
    [Wbs10],
    [Wbs11],
    [Wbs12],
    [Wbs13],
    [Wbs14],
    [Wbs15],
    [Wbs16],
    [Wbs17],
    [Wbs18],
    [Wbs19],
    [Wbs20],
    [Wbs21],
    [Wbs22],
    [Wbs23],
    [Wbs24],
    [Wbs25],
    [Wbs26],
    [Wbs27],
    [Wbs28],
    [Wbs29],
    [Wbs30],
    [Wbs31],
    [Wbs32],
    [Wbs33],
    [Wbs34],
    [Wbs35],
    [Wbs36],
    [Wbs37],
    [Wbs38],
    [Wbs39],
    [Wbs40],
    [GroupPhase],
    [Note],
    [LabPriceLink],
    [MatPriceLink],
    [EqpPriceLink],
    [LabUseWaste],
    [LabOrderUnitName],
    [LabConversionFactor],
    [LabMultDiv],
    [LabRoundDirection],
    [LabRoundUnit],
    [LabPrice],
    [LabPriceChangedDate],
    [LabSubcategoryId],
    [LabIsTaxable],
    [LabJcCostCode],
    [LabJcCategory],
    [LabUnitsToJc],
    [MatUseWaste],
    [MatOrderUnitName],
    [MatConversionFactor],
    [MatMultDiv],
    [MatRoundDirection],
    [MatRoundUnit],
    [MatPrice],
    [MatPriceChangedDate],
    [MatSubcategoryId],
    [MatIsTaxable],
    [MatJcCostCode],
    [MatJcCategory],
    [MatUnitsToJc],
    [SubUseWaste],
    [SubOrderUnitName],
    [SubConversionFactor],
    [SubMultDiv],
    [SubRoundDirection],
    [SubRoundUnit],
    [SubPrice],
    [SubPriceChangedDate],
    [SubSubcategoryId],
    [SubIsTaxable],
    [SubJcCostCode],
    [SubJcCategory],
    [SubUnitsToJc],
    [EqpUseWaste],
    [EqpOrderUnitName],
    [EqpConversionFactor],
    [EqpMultDiv],
    [EqpRoundDirection],
    [EqpRoundUnit],
    [EqpPrice],
    [EqpPriceChangedDate],
    [EqpSubcategoryId],
    [EqpIsTaxable],
    [EqpJcCostCode],
    [EqpJcCategory],
    [EqpUnitsToJc],
    [OthUseWaste],
    [OthOrderUnitName],
    [OthConversionFactor],
    [OthMultDiv],
    [OthRoundDirection],
    [OthRoundUnit],
    [OthPrice],
    [OthPriceChangedDate],
    [OthSubcategoryId],
    [OthIsTaxable],
    [OthJcCostCode],
    [OthJcCategory],
    [OthUnitsToJc],
    [CrewId],
    [LinkedUri],
    [SubPriceLink],
    [OthPriceLink]
FROM
    [dbo].[Item]";

        internal const string SelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[Item]";

        internal const string InsertStoredProcedureName = @"[dbo].[est_Item_Insert]";
        internal const string UpdateStoredProcedureName = @"[dbo].[est_Item_Update]";
        internal const string BulkUpdateStoredProcedureName = @"[dbo].[est_Item_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = @"[dbo].[est_Item_BulkInsert]";

        internal const string BulkUpsertTableParameterName = "InputTable";

        #endregion constants

        #region properties

        public StandardDBItemCategoryValues Lab = new StandardDBItemCategoryValues();
        public StandardDBItemCategoryValues Mat = new StandardDBItemCategoryValues();
        public StandardDBItemCategoryValues Eqp = new StandardDBItemCategoryValues();
        public StandardDBItemCategoryValues Sub = new StandardDBItemCategoryValues();
        public StandardDBItemCategoryValues Oth = new StandardDBItemCategoryValues();

        #endregion properties

        #region methods

        internal static StandardDBItemValues Read(IDataRecord reader)
        {
            var values = new StandardDBItemValues();
            values.Id = reader.GetInt32(0);
            values.PhaseCode = reader.GetString(1).TrimEnd();
            values.ItemCode = reader.GetString(2).TrimEnd();
            values.Description = reader.GetString(3).TrimEnd();
            values.TakeoffUnitName = reader.GetString(4).TrimEnd();
            if (!reader.IsDBNull(5)) { values.Formula = reader.GetString(5).TrimEnd(); }
            values.WastePercent = reader.GetInt32(6);
            values.CategoryCodes = reader.GetString(7).TrimEnd();
            if (!reader.IsDBNull(8)) { values.BomClass = reader.GetString(8).TrimEnd(); }
            values.BomPosition = reader.GetInt32(9);
            values.BomDescription = reader.GetString(10).TrimEnd();
            values.PriceUpdateCode = reader.GetString(11).TrimEnd();
            values.Wbs[0] = reader.GetString(12).TrimEnd();
            values.Wbs[1] = reader.GetString(13).TrimEnd();
            values.Wbs[2] = reader.GetString(14).TrimEnd();
            values.Wbs[3] = reader.GetString(15).TrimEnd();
            values.Wbs[4] = reader.GetString(16).TrimEnd();
            values.Wbs[5] = reader.GetString(17).TrimEnd();
            values.Wbs[6] = reader.GetString(18).TrimEnd();
            values.Wbs[7] = reader.GetString(19).TrimEnd();
            values.Wbs[8] = reader.GetString(20).TrimEnd();
            values.Wbs[9] = reader.GetString(21).TrimEnd();
            values.Wbs[10] = reader.GetString(22).TrimEnd();
            values.Wbs[11] = reader.GetString(23).TrimEnd();
            values.Wbs[12] = reader.GetString(24).TrimEnd();
            values.Wbs[13] = reader.GetString(25).TrimEnd();
            values.Wbs[14] = reader.GetString(26).TrimEnd();
            values.Wbs[15] = reader.GetString(27).TrimEnd();
            values.Wbs[16] = reader.GetString(28).TrimEnd();
            values.Wbs[17] = reader.GetString(29).TrimEnd();
            values.Wbs[18] = reader.GetString(30).TrimEnd();
            values.Wbs[19] = reader.GetString(31).TrimEnd();
            values.Wbs[20] = reader.GetString(32).TrimEnd();
            values.Wbs[21] = reader.GetString(33).TrimEnd();
            values.Wbs[22] = reader.GetString(34).TrimEnd();
            values.Wbs[23] = reader.GetString(35).TrimEnd();
            values.Wbs[24] = reader.GetString(36).TrimEnd();
            values.Wbs[25] = reader.GetString(37).TrimEnd();
            values.Wbs[26] = reader.GetString(38).TrimEnd();
            values.Wbs[27] = reader.GetString(39).TrimEnd();
            values.Wbs[28] = reader.GetString(40).TrimEnd();
            values.Wbs[29] = reader.GetString(41).TrimEnd();
            values.Wbs[30] = reader.GetString(42).TrimEnd();
            values.Wbs[31] = reader.GetString(43).TrimEnd();
            values.Wbs[32] = reader.GetString(44).TrimEnd();
            values.Wbs[33] = reader.GetString(45).TrimEnd();
            values.Wbs[34] = reader.GetString(46).TrimEnd();
            values.Wbs[35] = reader.GetString(47).TrimEnd();
            values.Wbs[36] = reader.GetString(48).TrimEnd();
            values.Wbs[37] = reader.GetString(49).TrimEnd();
            values.Wbs[38] = reader.GetString(50).TrimEnd();
            values.Wbs[39] = reader.GetString(51).TrimEnd();
            if (!reader.IsDBNull(52)) { values.GroupPhase = reader.GetString(52).TrimEnd(); }
            values.Note = reader.GetString(53).TrimEnd();
            values.Lab.PriceLink = reader.GetInt32(54);
            values.Mat.PriceLink = reader.GetInt32(55);
            values.Eqp.PriceLink = reader.GetInt32(56);
            values.Lab.UseWaste = reader.GetBoolean(57);
            if (!reader.IsDBNull(58)) { values.Lab.OrderUnitName = reader.GetString(58).TrimEnd(); }
            values.Lab.ConversionFactor = reader.GetDouble(59);
            values.Lab.MultDiv = reader.GetString(60).TrimEnd();
            values.Lab.RoundDirection = reader.GetString(61).TrimEnd();
            values.Lab.RoundUnit = reader.GetDouble(62);
            values.Lab.Price = reader.GetDouble(63);
            if (!reader.IsDBNull(64)) { values.Lab.PriceChangedDate = reader.GetDateTime(64); }
            if (!reader.IsDBNull(65)) { values.Lab.SubcategoryId = reader.GetInt32(65); }
            values.Lab.IsTaxable = reader.GetBoolean(66);
            values.Lab.JcCostCode = reader.GetString(67).TrimEnd();
            values.Lab.JcCategory = reader.GetString(68).TrimEnd();
            values.Lab.UnitsToJc = reader.GetString(69).TrimEnd();
            values.Mat.UseWaste = reader.GetBoolean(70);
            if (!reader.IsDBNull(71)) { values.Mat.OrderUnitName = reader.GetString(71).TrimEnd(); }
            values.Mat.ConversionFactor = reader.GetDouble(72);
            values.Mat.MultDiv = reader.GetString(73).TrimEnd();
            values.Mat.RoundDirection = reader.GetString(74).TrimEnd();
            values.Mat.RoundUnit = reader.GetDouble(75);
            values.Mat.Price = reader.GetDouble(76);
            if (!reader.IsDBNull(77)) { values.Mat.PriceChangedDate = reader.GetDateTime(77); }
            if (!reader.IsDBNull(78)) { values.Mat.SubcategoryId = reader.GetInt32(78); }
            values.Mat.IsTaxable = reader.GetBoolean(79);
            values.Mat.JcCostCode = reader.GetString(80).TrimEnd();
            values.Mat.JcCategory = reader.GetString(81).TrimEnd();
            values.Mat.UnitsToJc = reader.GetString(82).TrimEnd();
            values.Sub.UseWaste = reader.GetBoolean(83);
            if (!reader.IsDBNull(84)) { values.Sub.OrderUnitName = reader.GetString(84).TrimEnd(); }
            values.Sub.ConversionFactor = reader.GetDouble(85);
            values.Sub.MultDiv = reader.GetString(86).TrimEnd();
            values.Sub.RoundDirection = reader.GetString(87).TrimEnd();
            values.Sub.RoundUnit = reader.GetDouble(88);
            values.Sub.Price = reader.GetDouble(89);
            if (!reader.IsDBNull(90)) { values.Sub.PriceChangedDate = reader.GetDateTime(90); }
            if (!reader.IsDBNull(91)) { values.Sub.SubcategoryId = reader.GetInt32(91); }
            values.Sub.IsTaxable = reader.GetBoolean(92);
            values.Sub.JcCostCode = reader.GetString(93).TrimEnd();
            values.Sub.JcCategory = reader.GetString(94).TrimEnd();
            values.Sub.UnitsToJc = reader.GetString(95).TrimEnd();
            values.Eqp.UseWaste = reader.GetBoolean(96);
            if (!reader.IsDBNull(97)) { values.Eqp.OrderUnitName = reader.GetString(97).TrimEnd(); }
            values.Eqp.ConversionFactor = reader.GetDouble(98);
            values.Eqp.MultDiv = reader.GetString(99).TrimEnd();
            values.Eqp.RoundDirection = reader.GetString(100).TrimEnd();
            values.Eqp.RoundUnit = reader.GetDouble(101);
            values.Eqp.Price = reader.GetDouble(102);
            if (!reader.IsDBNull(103)) { values.Eqp.PriceChangedDate = reader.GetDateTime(103); }
            if (!reader.IsDBNull(104)) { values.Eqp.SubcategoryId = reader.GetInt32(104); }
            values.Eqp.IsTaxable = reader.GetBoolean(105);
            values.Eqp.JcCostCode = reader.GetString(106).TrimEnd();
            values.Eqp.JcCategory = reader.GetString(107).TrimEnd();
            values.Eqp.UnitsToJc = reader.GetString(108).TrimEnd();
            values.Oth.UseWaste = reader.GetBoolean(109);
            if (!reader.IsDBNull(110)) { values.Oth.OrderUnitName = reader.GetString(110).TrimEnd(); }
            values.Oth.ConversionFactor = reader.GetDouble(111);
            values.Oth.MultDiv = reader.GetString(112).TrimEnd();
            values.Oth.RoundDirection = reader.GetString(113).TrimEnd();
            values.Oth.RoundUnit = reader.GetDouble(114);
            values.Oth.Price = reader.GetDouble(115);
            if (!reader.IsDBNull(116)) { values.Oth.PriceChangedDate = reader.GetDateTime(116); }
            if (!reader.IsDBNull(117)) { values.Oth.SubcategoryId = reader.GetInt32(117); }
            values.Oth.IsTaxable = reader.GetBoolean(118);
            values.Oth.JcCostCode = reader.GetString(119).TrimEnd();
            values.Oth.JcCategory = reader.GetString(120).TrimEnd();
            values.Oth.UnitsToJc = reader.GetString(121).TrimEnd();
            if (!reader.IsDBNull(122)) { values.CrewId = reader.GetInt32(122); }
            values.LinkedUri = reader.GetString(123).TrimEnd();
            values.Sub.PriceLink = reader.GetInt32(124);
            values.Oth.PriceLink = reader.GetInt32(125);
            return values;
        }

        internal static DataColumn[] CreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("ItemId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("PhaseCode", typeof(String)) { AllowDBNull = false, MaxLength = 20 },
                new DataColumn("ItemCode", typeof(String)) { AllowDBNull = false, MaxLength = 15 },
                new DataColumn("Description", typeof(String)) { AllowDBNull = false, MaxLength = 260 },
                new DataColumn("TakeoffUnitName", typeof(String)) { AllowDBNull = false, MaxLength = 8 },
                new DataColumn("Formula", typeof(String)) { AllowDBNull = true, MaxLength = 70 },
                new DataColumn("WastePercent", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("CategoryCodes", typeof(String)) { AllowDBNull = false, MaxLength = 5 },
                new DataColumn("BomClass", typeof(String)) { AllowDBNull = true, MaxLength = 50 },
                new DataColumn("BomPosition", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("BomDescription", typeof(String)) { AllowDBNull = false, MaxLength = 260 },
                new DataColumn("PriceUpdateCode", typeof(String)) { AllowDBNull = false, MaxLength = 20 },
                new DataColumn("Wbs01", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs02", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs03", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs04", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs05", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs06", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs07", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs08", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs09", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs10", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs11", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs12", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs13", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs14", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs15", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs16", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs17", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs18", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs19", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs20", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs21", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs22", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs23", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs24", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs25", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs26", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs27", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs28", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs29", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs30", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs31", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs32", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs33", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs34", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs35", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs36", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs37", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs38", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs39", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("Wbs40", typeof(String)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("GroupPhase", typeof(String)) { AllowDBNull = true, MaxLength = 20 },
                new DataColumn("Note", typeof(String)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("LabPriceLink", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("MatPriceLink", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("EqpPriceLink", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("LabUseWaste", typeof(Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("LabOrderUnitName", typeof(String)) { AllowDBNull = true, MaxLength = 8 },
                new DataColumn("LabConversionFactor", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("LabMultDiv", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("LabRoundDirection", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("LabRoundUnit", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("LabPrice", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("LabPriceChangedDate", typeof(DateTime)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn("LabSubcategoryId", typeof(Int32)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn("LabIsTaxable", typeof(Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("LabJcCostCode", typeof(String)) { AllowDBNull = false, MaxLength = 20 },
                new DataColumn("LabJcCategory", typeof(String)) { AllowDBNull = false, MaxLength = 12 },
                new DataColumn("LabUnitsToJc", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("MatUseWaste", typeof(Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("MatOrderUnitName", typeof(String)) { AllowDBNull = true, MaxLength = 8 },
                new DataColumn("MatConversionFactor", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("MatMultDiv", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("MatRoundDirection", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("MatRoundUnit", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("MatPrice", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("MatPriceChangedDate", typeof(DateTime)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn("MatSubcategoryId", typeof(Int32)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn("MatIsTaxable", typeof(Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("MatJcCostCode", typeof(String)) { AllowDBNull = false, MaxLength = 20 },
                new DataColumn("MatJcCategory", typeof(String)) { AllowDBNull = false, MaxLength = 12 },
                new DataColumn("MatUnitsToJc", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("SubUseWaste", typeof(Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("SubOrderUnitName", typeof(String)) { AllowDBNull = true, MaxLength = 8 },
                new DataColumn("SubConversionFactor", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("SubMultDiv", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("SubRoundDirection", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("SubRoundUnit", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("SubPrice", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("SubPriceChangedDate", typeof(DateTime)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn("SubSubcategoryId", typeof(Int32)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn("SubIsTaxable", typeof(Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("SubJcCostCode", typeof(String)) { AllowDBNull = false, MaxLength = 20 },
                new DataColumn("SubJcCategory", typeof(String)) { AllowDBNull = false, MaxLength = 12 },
                new DataColumn("SubUnitsToJc", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("EqpUseWaste", typeof(Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("EqpOrderUnitName", typeof(String)) { AllowDBNull = true, MaxLength = 8 },
                new DataColumn("EqpConversionFactor", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("EqpMultDiv", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("EqpRoundDirection", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("EqpRoundUnit", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("EqpPrice", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("EqpPriceChangedDate", typeof(DateTime)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn("EqpSubcategoryId", typeof(Int32)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn("EqpIsTaxable", typeof(Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("EqpJcCostCode", typeof(String)) { AllowDBNull = false, MaxLength = 20 },
                new DataColumn("EqpJcCategory", typeof(String)) { AllowDBNull = false, MaxLength = 12 },
                new DataColumn("EqpUnitsToJc", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("OthUseWaste", typeof(Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("OthOrderUnitName", typeof(String)) { AllowDBNull = true, MaxLength = 8 },
                new DataColumn("OthConversionFactor", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("OthMultDiv", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("OthRoundDirection", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("OthRoundUnit", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("OthPrice", typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("OthPriceChangedDate", typeof(DateTime)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn("OthSubcategoryId", typeof(Int32)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn("OthIsTaxable", typeof(Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("OthJcCostCode", typeof(String)) { AllowDBNull = false, MaxLength = 20 },
                new DataColumn("OthJcCategory", typeof(String)) { AllowDBNull = false, MaxLength = 12 },
                new DataColumn("OthUnitsToJc", typeof(String)) { AllowDBNull = false, MaxLength = 1 },
                new DataColumn("CrewId", typeof(Int32)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn("LinkedUri", typeof(String)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("SubPriceLink", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("OthPriceLink", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 }
            };
        }

        internal void AddTableValuedParameterRow(Int32 rowId, DataRowCollection rows)
        {
            rows.Add(new object[]
            {
                rowId,
                this.Id,
                this.PhaseCode,
                this.ItemCode,
                this.Description,
                this.TakeoffUnitName,
                ParameterHelper.GetNullableRowParameter(this.Formula),
                this.WastePercent,
                this.CategoryCodes,
                ParameterHelper.GetNullableRowParameter(this.BomClass),
                this.BomPosition,
                this.BomDescription,
                this.PriceUpdateCode,
                this.Wbs[0],
                this.Wbs[1],
                this.Wbs[2],
                this.Wbs[3],
                this.Wbs[4],
                this.Wbs[5],
                this.Wbs[6],
                this.Wbs[7],
                this.Wbs[8],
                this.Wbs[9],
                this.Wbs[10],
                this.Wbs[11],
                this.Wbs[12],
                this.Wbs[13],
                this.Wbs[14],
                this.Wbs[15],
                this.Wbs[16],
                this.Wbs[17],
                this.Wbs[18],
                this.Wbs[19],
                this.Wbs[20],
                this.Wbs[21],
                this.Wbs[22],
                this.Wbs[23],
                this.Wbs[24],
                this.Wbs[25],
                this.Wbs[26],
                this.Wbs[27],
                this.Wbs[28],
                this.Wbs[29],
                this.Wbs[30],
                this.Wbs[31],
                this.Wbs[32],
                this.Wbs[33],
                this.Wbs[34],
                this.Wbs[35],
                this.Wbs[36],
                this.Wbs[37],
                this.Wbs[38],
                this.Wbs[39],
                ParameterHelper.GetNullableRowParameter(this.GroupPhase),
                this.Note,
                this.Lab.PriceLink,
                this.Mat.PriceLink,
                this.Eqp.PriceLink,
                this.Lab.UseWaste,
                ParameterHelper.GetNullableRowParameter(this.Lab.OrderUnitName),
                this.Lab.ConversionFactor,
                this.Lab.MultDiv,
                this.Lab.RoundDirection,
                this.Lab.RoundUnit,
                this.Lab.Price,
                ParameterHelper.GetNullableRowParameter(this.Lab.PriceChangedDate),
                ParameterHelper.GetNullableRowParameter(this.Lab.SubcategoryId),
                this.Lab.IsTaxable,
                this.Lab.JcCostCode,
                this.Lab.JcCategory,
                this.Lab.UnitsToJc,
                this.Mat.UseWaste,
                ParameterHelper.GetNullableRowParameter(this.Mat.OrderUnitName),
                this.Mat.ConversionFactor,
                this.Mat.MultDiv,
                this.Mat.RoundDirection,
                this.Mat.RoundUnit,
                this.Mat.Price,
                ParameterHelper.GetNullableRowParameter(this.Mat.PriceChangedDate),
                ParameterHelper.GetNullableRowParameter(this.Mat.SubcategoryId),
                this.Mat.IsTaxable,
                this.Mat.JcCostCode,
                this.Mat.JcCategory,
                this.Mat.UnitsToJc,
                this.Sub.UseWaste,
                ParameterHelper.GetNullableRowParameter(this.Sub.OrderUnitName),
                this.Sub.ConversionFactor,
                this.Sub.MultDiv,
                this.Sub.RoundDirection,
                this.Sub.RoundUnit,
                this.Sub.Price,
                ParameterHelper.GetNullableRowParameter(this.Sub.PriceChangedDate),
                ParameterHelper.GetNullableRowParameter(this.Sub.SubcategoryId),
                this.Sub.IsTaxable,
                this.Sub.JcCostCode,
                this.Sub.JcCategory,
                this.Sub.UnitsToJc,
                this.Eqp.UseWaste,
                ParameterHelper.GetNullableRowParameter(this.Eqp.OrderUnitName),
                this.Eqp.ConversionFactor,
                this.Eqp.MultDiv,
                this.Eqp.RoundDirection,
                this.Eqp.RoundUnit,
                this.Eqp.Price,
                ParameterHelper.GetNullableRowParameter(this.Eqp.PriceChangedDate),
                ParameterHelper.GetNullableRowParameter(this.Eqp.SubcategoryId),
                this.Eqp.IsTaxable,
                this.Eqp.JcCostCode,
                this.Eqp.JcCategory,
                this.Eqp.UnitsToJc,
                this.Oth.UseWaste,
                ParameterHelper.GetNullableRowParameter(this.Oth.OrderUnitName),
                this.Oth.ConversionFactor,
                this.Oth.MultDiv,
                this.Oth.RoundDirection,
                this.Oth.RoundUnit,
                this.Oth.Price,
                ParameterHelper.GetNullableRowParameter(this.Oth.PriceChangedDate),
                ParameterHelper.GetNullableRowParameter(this.Oth.SubcategoryId),
                this.Oth.IsTaxable,
                this.Oth.JcCostCode,
                this.Oth.JcCategory,
                this.Oth.UnitsToJc,
                ParameterHelper.GetNullableRowParameter(this.CrewId),
                this.LinkedUri,
                this.Sub.PriceLink,
                this.Oth.PriceLink
            });
        }

        internal List<DbParameter> CreateInsertUpdateParameters(Boolean isInsert)
        {
            var parameters = new List<DbParameter>(128);
            if (!isInsert) { parameters.Add(ParameterHelper.CreateParameter("ItemId", this.Id)); }
            parameters.Add(ParameterHelper.CreateParameter("PhaseCode", this.PhaseCode, 20));
            parameters.Add(ParameterHelper.CreateParameter("ItemCode", this.ItemCode, 15));
            parameters.Add(ParameterHelper.CreateParameter("Description", this.Description, 260));
            parameters.Add(ParameterHelper.CreateParameter("TakeoffUnitName", this.TakeoffUnitName, 8));
            parameters.Add(ParameterHelper.CreateNullableParameter("Formula", this.Formula, 70));
            parameters.Add(ParameterHelper.CreateParameter("WastePercent", this.WastePercent));
            parameters.Add(ParameterHelper.CreateParameter("CategoryCodes", this.CategoryCodes, 5));
            parameters.Add(ParameterHelper.CreateNullableParameter("BomClass", this.BomClass, 50));
            parameters.Add(ParameterHelper.CreateParameter("BomPosition", this.BomPosition));
            parameters.Add(ParameterHelper.CreateParameter("BomDescription", this.BomDescription, 260));
            parameters.Add(ParameterHelper.CreateParameter("PriceUpdateCode", this.PriceUpdateCode, 20));
            parameters.Add(ParameterHelper.CreateParameter("Wbs01", this.Wbs[0], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs02", this.Wbs[1], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs03", this.Wbs[2], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs04", this.Wbs[3], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs05", this.Wbs[4], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs06", this.Wbs[5], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs07", this.Wbs[6], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs08", this.Wbs[7], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs09", this.Wbs[8], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs10", this.Wbs[9], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs11", this.Wbs[10], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs12", this.Wbs[11], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs13", this.Wbs[12], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs14", this.Wbs[13], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs15", this.Wbs[14], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs16", this.Wbs[15], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs17", this.Wbs[16], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs18", this.Wbs[17], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs19", this.Wbs[18], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs20", this.Wbs[19], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs21", this.Wbs[20], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs22", this.Wbs[21], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs23", this.Wbs[22], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs24", this.Wbs[23], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs25", this.Wbs[24], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs26", this.Wbs[25], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs27", this.Wbs[26], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs28", this.Wbs[27], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs29", this.Wbs[28], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs30", this.Wbs[29], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs31", this.Wbs[30], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs32", this.Wbs[31], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs33", this.Wbs[32], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs34", this.Wbs[33], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs35", this.Wbs[34], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs36", this.Wbs[35], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs37", this.Wbs[36], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs38", this.Wbs[37], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs39", this.Wbs[38], 50));
            parameters.Add(ParameterHelper.CreateParameter("Wbs40", this.Wbs[39], 50));
            parameters.Add(ParameterHelper.CreateNullableParameter("GroupPhase", this.GroupPhase, 20));
            parameters.Add(ParameterHelper.CreateParameter("Note", this.Note, -1));
            parameters.Add(ParameterHelper.CreateParameter("LabPriceLink", this.Lab.PriceLink));
            parameters.Add(ParameterHelper.CreateParameter("MatPriceLink", this.Mat.PriceLink));
            parameters.Add(ParameterHelper.CreateParameter("EqpPriceLink", this.Eqp.PriceLink));
            parameters.Add(ParameterHelper.CreateParameter("LabUseWaste", this.Lab.UseWaste));
            parameters.Add(ParameterHelper.CreateNullableParameter("LabOrderUnitName", this.Lab.OrderUnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter("LabConversionFactor", this.Lab.ConversionFactor));
            parameters.Add(ParameterHelper.CreateParameter("LabMultDiv", this.Lab.MultDiv, 1));
            parameters.Add(ParameterHelper.CreateParameter("LabRoundDirection", this.Lab.RoundDirection, 1));
            parameters.Add(ParameterHelper.CreateParameter("LabRoundUnit", this.Lab.RoundUnit));
            parameters.Add(ParameterHelper.CreateParameter("LabPrice", this.Lab.Price));
            parameters.Add(ParameterHelper.CreateNullableParameter("LabPriceChangedDate", this.Lab.PriceChangedDate));
            parameters.Add(ParameterHelper.CreateNullableParameter("LabSubcategoryId", this.Lab.SubcategoryId));
            parameters.Add(ParameterHelper.CreateParameter("LabIsTaxable", this.Lab.IsTaxable));
            parameters.Add(ParameterHelper.CreateParameter("LabJcCostCode", this.Lab.JcCostCode, 20));
            parameters.Add(ParameterHelper.CreateParameter("LabJcCategory", this.Lab.JcCategory, 12));
            parameters.Add(ParameterHelper.CreateParameter("LabUnitsToJc", this.Lab.UnitsToJc, 1));
            parameters.Add(ParameterHelper.CreateParameter("MatUseWaste", this.Mat.UseWaste));
            parameters.Add(ParameterHelper.CreateNullableParameter("MatOrderUnitName", this.Mat.OrderUnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter("MatConversionFactor", this.Mat.ConversionFactor));
            parameters.Add(ParameterHelper.CreateParameter("MatMultDiv", this.Mat.MultDiv, 1));
            parameters.Add(ParameterHelper.CreateParameter("MatRoundDirection", this.Mat.RoundDirection, 1));
            parameters.Add(ParameterHelper.CreateParameter("MatRoundUnit", this.Mat.RoundUnit));
            parameters.Add(ParameterHelper.CreateParameter("MatPrice", this.Mat.Price));
            parameters.Add(ParameterHelper.CreateNullableParameter("MatPriceChangedDate", this.Mat.PriceChangedDate));
            parameters.Add(ParameterHelper.CreateNullableParameter("MatSubcategoryId", this.Mat.SubcategoryId));
            parameters.Add(ParameterHelper.CreateParameter("MatIsTaxable", this.Mat.IsTaxable));
            parameters.Add(ParameterHelper.CreateParameter("MatJcCostCode", this.Mat.JcCostCode, 20));
            parameters.Add(ParameterHelper.CreateParameter("MatJcCategory", this.Mat.JcCategory, 12));
            parameters.Add(ParameterHelper.CreateParameter("MatUnitsToJc", this.Mat.UnitsToJc, 1));
            parameters.Add(ParameterHelper.CreateParameter("SubUseWaste", this.Sub.UseWaste));
            parameters.Add(ParameterHelper.CreateNullableParameter("SubOrderUnitName", this.Sub.OrderUnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter("SubConversionFactor", this.Sub.ConversionFactor));
            parameters.Add(ParameterHelper.CreateParameter("SubMultDiv", this.Sub.MultDiv, 1));
            parameters.Add(ParameterHelper.CreateParameter("SubRoundDirection", this.Sub.RoundDirection, 1));
            parameters.Add(ParameterHelper.CreateParameter("SubRoundUnit", this.Sub.RoundUnit));
            parameters.Add(ParameterHelper.CreateParameter("SubPrice", this.Sub.Price));
            parameters.Add(ParameterHelper.CreateNullableParameter("SubPriceChangedDate", this.Sub.PriceChangedDate));
            parameters.Add(ParameterHelper.CreateNullableParameter("SubSubcategoryId", this.Sub.SubcategoryId));
            parameters.Add(ParameterHelper.CreateParameter("SubIsTaxable", this.Sub.IsTaxable));
            parameters.Add(ParameterHelper.CreateParameter("SubJcCostCode", this.Sub.JcCostCode, 20));
            parameters.Add(ParameterHelper.CreateParameter("SubJcCategory", this.Sub.JcCategory, 12));
            parameters.Add(ParameterHelper.CreateParameter("SubUnitsToJc", this.Sub.UnitsToJc, 1));
            parameters.Add(ParameterHelper.CreateParameter("EqpUseWaste", this.Eqp.UseWaste));
            parameters.Add(ParameterHelper.CreateNullableParameter("EqpOrderUnitName", this.Eqp.OrderUnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter("EqpConversionFactor", this.Eqp.ConversionFactor));
            parameters.Add(ParameterHelper.CreateParameter("EqpMultDiv", this.Eqp.MultDiv, 1));
            parameters.Add(ParameterHelper.CreateParameter("EqpRoundDirection", this.Eqp.RoundDirection, 1));
            parameters.Add(ParameterHelper.CreateParameter("EqpRoundUnit", this.Eqp.RoundUnit));
            parameters.Add(ParameterHelper.CreateParameter("EqpPrice", this.Eqp.Price));
            parameters.Add(ParameterHelper.CreateNullableParameter("EqpPriceChangedDate", this.Eqp.PriceChangedDate));
            parameters.Add(ParameterHelper.CreateNullableParameter("EqpSubcategoryId", this.Eqp.SubcategoryId));
            parameters.Add(ParameterHelper.CreateParameter("EqpIsTaxable", this.Eqp.IsTaxable));
            parameters.Add(ParameterHelper.CreateParameter("EqpJcCostCode", this.Eqp.JcCostCode, 20));
            parameters.Add(ParameterHelper.CreateParameter("EqpJcCategory", this.Eqp.JcCategory, 12));
            parameters.Add(ParameterHelper.CreateParameter("EqpUnitsToJc", this.Eqp.UnitsToJc, 1));
            parameters.Add(ParameterHelper.CreateParameter("OthUseWaste", this.Oth.UseWaste));
            parameters.Add(ParameterHelper.CreateNullableParameter("OthOrderUnitName", this.Oth.OrderUnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter("OthConversionFactor", this.Oth.ConversionFactor));
            parameters.Add(ParameterHelper.CreateParameter("OthMultDiv", this.Oth.MultDiv, 1));
            parameters.Add(ParameterHelper.CreateParameter("OthRoundDirection", this.Oth.RoundDirection, 1));
            parameters.Add(ParameterHelper.CreateParameter("OthRoundUnit", this.Oth.RoundUnit));
            parameters.Add(ParameterHelper.CreateParameter("OthPrice", this.Oth.Price));
            parameters.Add(ParameterHelper.CreateNullableParameter("OthPriceChangedDate", this.Oth.PriceChangedDate));
            parameters.Add(ParameterHelper.CreateNullableParameter("OthSubcategoryId", this.Oth.SubcategoryId));
            parameters.Add(ParameterHelper.CreateParameter("OthIsTaxable", this.Oth.IsTaxable));
            parameters.Add(ParameterHelper.CreateParameter("OthJcCostCode", this.Oth.JcCostCode, 20));
            parameters.Add(ParameterHelper.CreateParameter("OthJcCategory", this.Oth.JcCategory, 12));
            parameters.Add(ParameterHelper.CreateParameter("OthUnitsToJc", this.Oth.UnitsToJc, 1));
            parameters.Add(ParameterHelper.CreateNullableParameter("CrewId", this.CrewId));
            parameters.Add(ParameterHelper.CreateParameter("LinkedUri", this.LinkedUri, -1));
            parameters.Add(ParameterHelper.CreateParameter("SubPriceLink", this.Sub.PriceLink));
            parameters.Add(ParameterHelper.CreateParameter("OthPriceLink", this.Oth.PriceLink));
            return parameters;
        }

        internal EstimateItemValues DeepCopyToEstimate()
        {
            var values = new EstimateItemValues();
            this.Wbs.CopyTo(values.Wbs, 0);
            values.Id = this.Id;
            values.PhaseCode = this.PhaseCode;
            values.ItemCode = this.ItemCode;
            values.Description = this.Description;
            values.TakeoffUnitName = this.TakeoffUnitName;
            values.Formula = this.Formula;
            values.WastePercent = this.WastePercent;
            values.CategoryCodes = this.CategoryCodes;
            values.BomClass = this.BomClass;
            values.BomPosition = this.BomPosition;
            values.BomDescription = this.BomDescription;
            values.PriceUpdateCode = this.PriceUpdateCode;
            values.GroupPhase = this.GroupPhase;
            values.Note = this.Note;
            values.Lab.PriceLink = this.Lab.PriceLink;
            values.Mat.PriceLink = this.Mat.PriceLink;
            values.Eqp.PriceLink = this.Eqp.PriceLink;
            values.Lab.UseWaste = this.Lab.UseWaste;
            values.Lab.OrderUnitName = this.Lab.OrderUnitName;
            values.Lab.ConversionFactor = this.Lab.ConversionFactor;
            values.Lab.MultDiv = this.Lab.MultDiv;
            values.Lab.RoundDirection = this.Lab.RoundDirection;
            values.Lab.RoundUnit = this.Lab.RoundUnit;
            values.Lab.Price = this.Lab.Price;
            values.Lab.PriceChangedDate = this.Lab.PriceChangedDate;
            values.Lab.SubcategoryId = this.Lab.SubcategoryId;
            values.Lab.IsTaxable = this.Lab.IsTaxable;
            values.Lab.JcCostCode = this.Lab.JcCostCode;
            values.Lab.JcCategory = this.Lab.JcCategory;
            values.Lab.UnitsToJc = this.Lab.UnitsToJc;
            values.Mat.UseWaste = this.Mat.UseWaste;
            values.Mat.OrderUnitName = this.Mat.OrderUnitName;
            values.Mat.ConversionFactor = this.Mat.ConversionFactor;
            values.Mat.MultDiv = this.Mat.MultDiv;
            values.Mat.RoundDirection = this.Mat.RoundDirection;
            values.Mat.RoundUnit = this.Mat.RoundUnit;
            values.Mat.Price = this.Mat.Price;
            values.Mat.PriceChangedDate = this.Mat.PriceChangedDate;
            values.Mat.SubcategoryId = this.Mat.SubcategoryId;
            values.Mat.IsTaxable = this.Mat.IsTaxable;
            values.Mat.JcCostCode = this.Mat.JcCostCode;
            values.Mat.JcCategory = this.Mat.JcCategory;
            values.Mat.UnitsToJc = this.Mat.UnitsToJc;
            values.Sub.UseWaste = this.Sub.UseWaste;
            values.Sub.OrderUnitName = this.Sub.OrderUnitName;
            values.Sub.ConversionFactor = this.Sub.ConversionFactor;
            values.Sub.MultDiv = this.Sub.MultDiv;
            values.Sub.RoundDirection = this.Sub.RoundDirection;
            values.Sub.RoundUnit = this.Sub.RoundUnit;
            values.Sub.Price = this.Sub.Price;
            values.Sub.PriceChangedDate = this.Sub.PriceChangedDate;
            values.Sub.SubcategoryId = this.Sub.SubcategoryId;
            values.Sub.IsTaxable = this.Sub.IsTaxable;
            values.Sub.JcCostCode = this.Sub.JcCostCode;
            values.Sub.JcCategory = this.Sub.JcCategory;
            values.Sub.UnitsToJc = this.Sub.UnitsToJc;
            values.Eqp.UseWaste = this.Eqp.UseWaste;
            values.Eqp.OrderUnitName = this.Eqp.OrderUnitName;
            values.Eqp.ConversionFactor = this.Eqp.ConversionFactor;
            values.Eqp.MultDiv = this.Eqp.MultDiv;
            values.Eqp.RoundDirection = this.Eqp.RoundDirection;
            values.Eqp.RoundUnit = this.Eqp.RoundUnit;
            values.Eqp.Price = this.Eqp.Price;
            values.Eqp.PriceChangedDate = this.Eqp.PriceChangedDate;
            values.Eqp.SubcategoryId = this.Eqp.SubcategoryId;
            values.Eqp.IsTaxable = this.Eqp.IsTaxable;
            values.Eqp.JcCostCode = this.Eqp.JcCostCode;
            values.Eqp.JcCategory = this.Eqp.JcCategory;
            values.Eqp.UnitsToJc = this.Eqp.UnitsToJc;
            values.Oth.UseWaste = this.Oth.UseWaste;
            values.Oth.OrderUnitName = this.Oth.OrderUnitName;
            values.Oth.ConversionFactor = this.Oth.ConversionFactor;
            values.Oth.MultDiv = this.Oth.MultDiv;
            values.Oth.RoundDirection = this.Oth.RoundDirection;
            values.Oth.RoundUnit = this.Oth.RoundUnit;
            values.Oth.Price = this.Oth.Price;
            values.Oth.PriceChangedDate = this.Oth.PriceChangedDate;
            values.Oth.SubcategoryId = this.Oth.SubcategoryId;
            values.Oth.IsTaxable = this.Oth.IsTaxable;
            values.Oth.JcCostCode = this.Oth.JcCostCode;
            values.Oth.JcCategory = this.Oth.JcCategory;
            values.Oth.UnitsToJc = this.Oth.UnitsToJc;
            values.CrewId = this.CrewId;
            values.LinkedUri = this.LinkedUri;
            values.Sub.PriceLink = this.Sub.PriceLink;
            values.Oth.PriceLink = this.Oth.PriceLink;
            return values;
        }

        internal StandardDBItemValues DeepCopyToStandardDB()
        {
            var values = new StandardDBItemValues();
            this.Wbs.CopyTo(values.Wbs, 0);
            values.Id = this.Id;
            values.PhaseCode = this.PhaseCode;
            values.ItemCode = this.ItemCode;
            values.Description = this.Description;
            values.TakeoffUnitName = this.TakeoffUnitName;
            values.Formula = this.Formula;
            values.WastePercent = this.WastePercent;
            values.CategoryCodes = this.CategoryCodes;
            values.BomClass = this.BomClass;
            values.BomPosition = this.BomPosition;
            values.BomDescription = this.BomDescription;
            values.PriceUpdateCode = this.PriceUpdateCode;
            values.GroupPhase = this.GroupPhase;
            values.Note = this.Note;
            values.Lab.PriceLink = this.Lab.PriceLink;
            values.Mat.PriceLink = this.Mat.PriceLink;
            values.Eqp.PriceLink = this.Eqp.PriceLink;
            values.Lab.UseWaste = this.Lab.UseWaste;
            values.Lab.OrderUnitName = this.Lab.OrderUnitName;
            values.Lab.ConversionFactor = this.Lab.ConversionFactor;
            values.Lab.MultDiv = this.Lab.MultDiv;
            values.Lab.RoundDirection = this.Lab.RoundDirection;
            values.Lab.RoundUnit = this.Lab.RoundUnit;
            values.Lab.Price = this.Lab.Price;
            values.Lab.PriceChangedDate = this.Lab.PriceChangedDate;
            values.Lab.SubcategoryId = this.Lab.SubcategoryId;
            values.Lab.IsTaxable = this.Lab.IsTaxable;
            values.Lab.JcCostCode = this.Lab.JcCostCode;
            values.Lab.JcCategory = this.Lab.JcCategory;
            values.Lab.UnitsToJc = this.Lab.UnitsToJc;
            values.Mat.UseWaste = this.Mat.UseWaste;
            values.Mat.OrderUnitName = this.Mat.OrderUnitName;
            values.Mat.ConversionFactor = this.Mat.ConversionFactor;
            values.Mat.MultDiv = this.Mat.MultDiv;
            values.Mat.RoundDirection = this.Mat.RoundDirection;
            values.Mat.RoundUnit = this.Mat.RoundUnit;
            values.Mat.Price = this.Mat.Price;
            values.Mat.PriceChangedDate = this.Mat.PriceChangedDate;
            values.Mat.SubcategoryId = this.Mat.SubcategoryId;
            values.Mat.IsTaxable = this.Mat.IsTaxable;
            values.Mat.JcCostCode = this.Mat.JcCostCode;
            values.Mat.JcCategory = this.Mat.JcCategory;
            values.Mat.UnitsToJc = this.Mat.UnitsToJc;
            values.Sub.UseWaste = this.Sub.UseWaste;
            values.Sub.OrderUnitName = this.Sub.OrderUnitName;
            values.Sub.ConversionFactor = this.Sub.ConversionFactor;
            values.Sub.MultDiv = this.Sub.MultDiv;
            values.Sub.RoundDirection = this.Sub.RoundDirection;
            values.Sub.RoundUnit = this.Sub.RoundUnit;
            values.Sub.Price = this.Sub.Price;
            values.Sub.PriceChangedDate = this.Sub.PriceChangedDate;
            values.Sub.SubcategoryId = this.Sub.SubcategoryId;
            values.Sub.IsTaxable = this.Sub.IsTaxable;
            values.Sub.JcCostCode = this.Sub.JcCostCode;
            values.Sub.JcCategory = this.Sub.JcCategory;
            values.Sub.UnitsToJc = this.Sub.UnitsToJc;
            values.Eqp.UseWaste = this.Eqp.UseWaste;
            values.Eqp.OrderUnitName = this.Eqp.OrderUnitName;
            values.Eqp.ConversionFactor = this.Eqp.ConversionFactor;
            values.Eqp.MultDiv = this.Eqp.MultDiv;
            values.Eqp.RoundDirection = this.Eqp.RoundDirection;
            values.Eqp.RoundUnit = this.Eqp.RoundUnit;
            values.Eqp.Price = this.Eqp.Price;
            values.Eqp.PriceChangedDate = this.Eqp.PriceChangedDate;
            values.Eqp.SubcategoryId = this.Eqp.SubcategoryId;
            values.Eqp.IsTaxable = this.Eqp.IsTaxable;
            values.Eqp.JcCostCode = this.Eqp.JcCostCode;
            values.Eqp.JcCategory = this.Eqp.JcCategory;
            values.Eqp.UnitsToJc = this.Eqp.UnitsToJc;
            values.Oth.UseWaste = this.Oth.UseWaste;
            values.Oth.OrderUnitName = this.Oth.OrderUnitName;
            values.Oth.ConversionFactor = this.Oth.ConversionFactor;
            values.Oth.MultDiv = this.Oth.MultDiv;
            values.Oth.RoundDirection = this.Oth.RoundDirection;
            values.Oth.RoundUnit = this.Oth.RoundUnit;
            values.Oth.Price = this.Oth.Price;
            values.Oth.PriceChangedDate = this.Oth.PriceChangedDate;
            values.Oth.SubcategoryId = this.Oth.SubcategoryId;
            values.Oth.IsTaxable = this.Oth.IsTaxable;
            values.Oth.JcCostCode = this.Oth.JcCostCode;
            values.Oth.JcCategory = this.Oth.JcCategory;
            values.Oth.UnitsToJc = this.Oth.UnitsToJc;
            values.CrewId = this.CrewId;
            values.LinkedUri = this.LinkedUri;
            values.Sub.PriceLink = this.Sub.PriceLink;
            values.Oth.PriceLink = this.Oth.PriceLink;
            return values;
        }

        internal Boolean ValuesEqual(StandardDBItemValues other)
        {
            if (Object.ReferenceEquals(this, other))
                return true;
            return other != null &&
                 this.Id == other.Id &&
                 this.PhaseCode == other.PhaseCode &&
                 this.ItemCode == other.ItemCode &&
                 this.Description == other.Description &&
                 this.TakeoffUnitName == other.TakeoffUnitName &&
                 this.Formula == other.Formula &&
                 this.WastePercent == other.WastePercent &&
                 this.CategoryCodes == other.CategoryCodes &&
                 this.BomClass == other.BomClass &&
                 this.BomPosition == other.BomPosition &&
                 this.BomDescription == other.BomDescription &&
                 this.PriceUpdateCode == other.PriceUpdateCode &&
                 this.Wbs[0] == other.Wbs[0] &&
                 this.Wbs[1] == other.Wbs[1] &&
                 this.Wbs[2] == other.Wbs[2] &&
                 this.Wbs[3] == other.Wbs[3] &&
                 this.Wbs[4] == other.Wbs[4] &&
                 this.Wbs[5] == other.Wbs[5] &&
                 this.Wbs[6] == other.Wbs[6] &&
                 this.Wbs[7] == other.Wbs[7] &&
                 this.Wbs[8] == other.Wbs[8] &&
                 this.Wbs[9] == other.Wbs[9] &&
                 this.Wbs[10] == other.Wbs[10] &&
                 this.Wbs[11] == other.Wbs[11] &&
                 this.Wbs[12] == other.Wbs[12] &&
                 this.Wbs[13] == other.Wbs[13] &&
                 this.Wbs[14] == other.Wbs[14] &&
                 this.Wbs[15] == other.Wbs[15] &&
                 this.Wbs[16] == other.Wbs[16] &&
                 this.Wbs[17] == other.Wbs[17] &&
                 this.Wbs[18] == other.Wbs[18] &&
                 this.Wbs[19] == other.Wbs[19] &&
                 this.Wbs[20] == other.Wbs[20] &&
                 this.Wbs[21] == other.Wbs[21] &&
                 this.Wbs[22] == other.Wbs[22] &&
                 this.Wbs[23] == other.Wbs[23] &&
                 this.Wbs[24] == other.Wbs[24] &&
                 this.Wbs[25] == other.Wbs[25] &&
                 this.Wbs[26] == other.Wbs[26] &&
                 this.Wbs[27] == other.Wbs[27] &&
                 this.Wbs[28] == other.Wbs[28] &&
                 this.Wbs[29] == other.Wbs[29] &&
                 this.Wbs[30] == other.Wbs[30] &&
                 this.Wbs[31] == other.Wbs[31] &&
                 this.Wbs[32] == other.Wbs[32] &&
                 this.Wbs[33] == other.Wbs[33] &&
                 this.Wbs[34] == other.Wbs[34] &&
                 this.Wbs[35] == other.Wbs[35] &&
                 this.Wbs[36] == other.Wbs[36] &&
                 this.Wbs[37] == other.Wbs[37] &&
                 this.Wbs[38] == other.Wbs[38] &&
                 this.Wbs[39] == other.Wbs[39] &&
                 this.GroupPhase == other.GroupPhase &&
                 this.Note == other.Note &&
                 this.Lab.PriceLink == other.Lab.PriceLink &&
                 this.Mat.PriceLink == other.Mat.PriceLink &&
                 this.Eqp.PriceLink == other.Eqp.PriceLink &&
                 this.Lab.UseWaste == other.Lab.UseWaste &&
                 this.Lab.OrderUnitName == other.Lab.OrderUnitName &&
                 this.Lab.ConversionFactor.Equals(other.Lab.ConversionFactor) &&
                 this.Lab.MultDiv == other.Lab.MultDiv &&
                 this.Lab.RoundDirection == other.Lab.RoundDirection &&
                 this.Lab.RoundUnit.Equals(other.Lab.RoundUnit) &&
                 this.Lab.Price.Equals(other.Lab.Price) &&
                 this.Lab.PriceChangedDate == other.Lab.PriceChangedDate &&
                 this.Lab.SubcategoryId == other.Lab.SubcategoryId &&
                 this.Lab.IsTaxable == other.Lab.IsTaxable &&
                 this.Lab.JcCostCode == other.Lab.JcCostCode &&
                 this.Lab.JcCategory == other.Lab.JcCategory &&
                 this.Lab.UnitsToJc == other.Lab.UnitsToJc &&
                 this.Mat.UseWaste == other.Mat.UseWaste &&
                 this.Mat.OrderUnitName == other.Mat.OrderUnitName &&
                 this.Mat.ConversionFactor.Equals(other.Mat.ConversionFactor) &&
                 this.Mat.MultDiv == other.Mat.MultDiv &&
                 this.Mat.RoundDirection == other.Mat.RoundDirection &&
                 this.Mat.RoundUnit.Equals(other.Mat.RoundUnit) &&
                 this.Mat.Price.Equals(other.Mat.Price) &&
                 this.Mat.PriceChangedDate == other.Mat.PriceChangedDate &&
                 this.Mat.SubcategoryId == other.Mat.SubcategoryId &&
                 this.Mat.IsTaxable == other.Mat.IsTaxable &&
                 this.Mat.JcCostCode == other.Mat.JcCostCode &&
                 this.Mat.JcCategory == other.Mat.JcCategory &&
                 this.Mat.UnitsToJc == other.Mat.UnitsToJc &&
                 this.Sub.UseWaste == other.Sub.UseWaste &&
                 this.Sub.OrderUnitName == other.Sub.OrderUnitName &&
                 this.Sub.ConversionFactor.Equals(other.Sub.ConversionFactor) &&
                 this.Sub.MultDiv == other.Sub.MultDiv &&
                 this.Sub.RoundDirection == other.Sub.RoundDirection &&
                 this.Sub.RoundUnit.Equals(other.Sub.RoundUnit) &&
                 this.Sub.Price.Equals(other.Sub.Price) &&
                 this.Sub.PriceChangedDate == other.Sub.PriceChangedDate &&
                 this.Sub.SubcategoryId == other.Sub.SubcategoryId &&
                 this.Sub.IsTaxable == other.Sub.IsTaxable &&
                 this.Sub.JcCostCode == other.Sub.JcCostCode &&
                 this.Sub.JcCategory == other.Sub.JcCategory &&
                 this.Sub.UnitsToJc == other.Sub.UnitsToJc &&
                 this.Eqp.UseWaste == other.Eqp.UseWaste &&
                 this.Eqp.OrderUnitName == other.Eqp.OrderUnitName &&
                 this.Eqp.ConversionFactor.Equals(other.Eqp.ConversionFactor) &&
                 this.Eqp.MultDiv == other.Eqp.MultDiv &&
                 this.Eqp.RoundDirection == other.Eqp.RoundDirection &&
                 this.Eqp.RoundUnit.Equals(other.Eqp.RoundUnit) &&
                 this.Eqp.Price.Equals(other.Eqp.Price) &&
                 this.Eqp.PriceChangedDate == other.Eqp.PriceChangedDate &&
                 this.Eqp.SubcategoryId == other.Eqp.SubcategoryId &&
                 this.Eqp.IsTaxable == other.Eqp.IsTaxable &&
                 this.Eqp.JcCostCode == other.Eqp.JcCostCode &&
                 this.Eqp.JcCategory == other.Eqp.JcCategory &&
                 this.Eqp.UnitsToJc == other.Eqp.UnitsToJc &&
                 this.Oth.UseWaste == other.Oth.UseWaste &&
                 this.Oth.OrderUnitName == other.Oth.OrderUnitName &&
                 this.Oth.ConversionFactor.Equals(other.Oth.ConversionFactor) &&
                 this.Oth.MultDiv == other.Oth.MultDiv &&
                 this.Oth.RoundDirection == other.Oth.RoundDirection &&
                 this.Oth.RoundUnit.Equals(other.Oth.RoundUnit) &&
                 this.Oth.Price.Equals(other.Oth.Price) &&
                 this.Oth.PriceChangedDate == other.Oth.PriceChangedDate &&
                 this.Oth.SubcategoryId == other.Oth.SubcategoryId &&
                 this.Oth.IsTaxable == other.Oth.IsTaxable &&
                 this.Oth.JcCostCode == other.Oth.JcCostCode &&
                 this.Oth.JcCategory == other.Oth.JcCategory &&
                 this.Oth.UnitsToJc == other.Oth.UnitsToJc &&
                 this.CrewId == other.CrewId &&
                 this.LinkedUri == other.LinkedUri &&
                 this.Sub.PriceLink == other.Sub.PriceLink &&
                 this.Oth.PriceLink == other.Oth.PriceLink;
        }

        #endregion methods
    }
}
