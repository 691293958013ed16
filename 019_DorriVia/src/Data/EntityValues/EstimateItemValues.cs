using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
	[System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class EstimateItemValues : ItemValues
	{
		public const int                               MaximumAssemblyNameLength = 20;
		public const int                               MaximumModelNameLength = 20;
		public const int                               MaximumLocationLength = 50;
		public const int                               MaximumSubcontractorCompanySortAsLength = 50;
		public const int                               MaximumVendorCompanySortAsLength = 50;
		public const int                               MaximumRenlaVioDimensionVariableNameLength = 70;

		internal const string							SelectStatement = @"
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
    [LabAmount],
    [LabIncluded],
    [LabLump],
    [LabSubcategoryId],
    [LabIsTaxable],
    [LabJcCostCode],
    [LabJcCategory],
    [LabUnitsToJc],
    [LabAdjustmentType],
    [LabOriginalPrice],
    [LabOriginalAmount],
    [LabOriginalConversion],
    [LabUnroundedPrice],
    [LabFactor],
    [MatUseWaste],
    [MatOrderUnitName],
    [MatConversionFactor],
    [MatMultDiv],
    [MatRoundDirection],
    [MatRoundUnit],
    [MatPrice],
    [MatAmount],
    [MatIncluded],
    [MatLump],
    [MatSubcategoryId],
    [MatIsTaxable],
    [MatJcCostCode],
    [MatJcCategory],
    [MatUnitsToJc],
    [MatAdjustmentType],
    [MatOriginalPrice],
    [MatOriginalAmount],
    [MatOriginalConversion],
    [MatUnroundedPrice],
    [MatFactor],
    [SubUseWaste],
    [SubOrderUnitName],
    [SubConversionFactor],
    [SubMultDiv],
    [SubRoundDirection],
    [SubRoundUnit],
    [SubPrice],
    [SubAmount],
    [SubIncluded],
    [SubLump],
    [SubSubcategoryId],
    [SubIsTaxable],
    [SubJcCostCode],
    [SubJcCategory],
    [SubUnitsToJc],
    [SubAdjustmentType],
    [SubOriginalPrice],
    [SubOriginalAmount],
    [SubOriginalConversion],
    [SubUnroundedPrice],
    [SubFactor],
    [EqpUseWaste],
    [EqpOrderUnitName],
    [EqpConversionFactor],
    [EqpMultDiv],
    [EqpRoundDirection],
    [EqpRoundUnit],
    [EqpPrice],
    [EqpAmount],
    [EqpIncluded],
    [EqpLump],
    [EqpSubcategoryId],
    [EqpIsTaxable],
    [EqpJcCostCode],
    [EqpJcCategory],
    [EqpUnitsToJc],
    [EqpAdjustmentType],
    [EqpOriginalPrice],
    [EqpOriginalAmount],
    [EqpOriginalConversion],
    [EqpUnroundedPrice],
    [EqpFactor],
    [OthUseWaste],
    [OthOrderUnitName],
    [OthConversionFactor],
    [OthMultDiv],
    [OthRoundDirection],
    [OthRoundUnit],
    [OthPrice],
    [OthAmount],
    [OthIncluded],
    [OthLump],
    [OthSubcategoryId],
    [OthIsTaxable],
    [OthJcCostCode],
    [OthJcCategory],
    [OthUnitsToJc],
    [OthAdjustmentType],
    [OthOriginalPrice],
    [OthOriginalAmount],
    [OthOriginalConversion],
    [OthUnroundedPrice],
    [OthFactor],
    [LabProductivityFactor],
    [EqpProductivityFactor],
    [CrewId],
    [IsOneTimeCrew],
    [LabRateTableId],
    [EqpRateTableId],
    [LabCrewTotalPrice],
    [LabCrewBasePrice],
    [EqpCrewTotalPrice],
    [EqpCrewBasePrice],
    [TakeoffAuditId],
    [AssemblyName],
    [AssemblyOrdinality],
    [BidGroupId],
    [ModelId],
    [ModelName],
    [CombinedAssemblyId],
    [UpdateDatabase],
    [LabCurrencyAbbrev],
    [LabForeignCurrencyPrice],
    [LabForeignCurrencyAmount],
    [LabForeignCurrencyControlPrice],
    [LabManHours],
    [LabCount],
    [MatCurrencyAbbrev],
    [MatForeignCurrencyPrice],
    [MatForeignCurrencyAmount],
    [MatForeignCurrencyControlPrice],
    [SubCurrencyAbbrev],
    [SubForeignCurrencyPrice],
    [SubForeignCurrencyAmount],
    [SubForeignCurrencyControlPrice],
    [EqpCurrencyAbbrev],
    [EqpForeignCurrencyPrice],
    [EqpForeignCurrencyAmount],
    [EqpForeignCurrencyControlPrice],
    [EqpManHours],
    [EqpCount],
    [OthCurrencyAbbrev],
    [OthForeignCurrencyPrice],
    [OthForeignCurrencyAmount],
    [OthForeignCurrencyControlPrice],
    [TakeoffQuantity],
    [QuantityAdjustmentType],
    [OriginalQuantity],
    [QuantityIncluded],
    [Location],
    [AuditDate],
    [AssemblyId],
    [AssemblyDetailId],
    [LabConversionFactorAdjustmentType],
    [LabOriginalConversionFactor],
    [TotalAdjustmentType],
    [TotalOriginalPrice],
    [TotalOriginalAmt],
    [SubcontractorCompanyId],
    [SubcontractorCompanySortAs],
    [VendorCompanyId],
    [VendorCompanySortAs],
    [ParentDataSourceId],
    [SequenceNumber],
    [LinkedUri],
    [AlternateId],
    [LabCurrencyConversionFactor],
    [MatCurrencyConversionFactor],
    [SubCurrencyConversionFactor],
    [EqpCurrencyConversionFactor],
    [OthCurrencyConversionFactor],
    [EqpConversionFactorAdjustmentType],
    [LabOriginalFactor],
    [MatOriginalFactor],
    [SubOriginalFactor],
    [EqpOriginalFactor],
    [OthOriginalFactor],
    [EqpOriginalConversionFactor],
    [LabOriginalProductivityFactor],
    [EqpOriginalProductivityFactor],
    [LabPriceChangedDate],
    [MatPriceChangedDate],
    [SubPriceChangedDate],
    [EqpPriceChangedDate],
    [OthPriceChangedDate],
    [SubPriceLink],
    [OthPriceLink],
    [RenlaVioDimensionProjectId],
    [RenlaVioDimensionQuantityId],
    [RenlaVioDimensionVariableName]
FROM
    [dbo].[Item]
WHERE [EstimateId] = @EstimateId";

		internal const string							SelectTableCountStatement =
			"SELECT COUNT(*) FROM [dbo].[Item] WHERE [EstimateId] = @EstimateId";

		internal const string							InsertStoredProcedureName =
			"[dbo]" + "." + "[est_Item_Insert]";

		internal const string							UpdateStoredProcedureName =
			"[dbo]" + "." + "[est_Item_Update]";

		internal const string							BulkUpdateStoredProcedureName =
			"[dbo]" + "." + "[est_Item_BulkUpdate]";

		internal const string							BulkInsertStoredProcedureName =
			"[dbo]" + "." + "[est_Item_BulkInsert]";

		internal const string							BulkUpsertTableParameterName =
			"InputTable";


		public                                         int                                     TakeoffAuditId;
		public                                         int                                     AssemblyOrdinality;
		public                                         int                                     BidGroupId;
		public                                         int                                     ModelId;
		public                                         int                                     CombinedAssemblyId;
		public                                         bool                                    UpdateDatabase;
		public                                         double                                  TakeoffQuantity;
		public                                         double                                  OriginalQuantity;
		public                                         int                                     QuantityIncluded;
		public                                         DateTime                                AuditDate;
		public                                         int                                     AssemblyId;
		public                                         int                                     AssemblyDetailId;
		public                                         double                                  TotalOriginalPrice;
		public                                         double                                  TotalOriginalAmt;
		public                                         Guid                                    SubcontractorCompanyId;
		public                                         Guid                                    VendorCompanyId;
		public                                         int                                     ParentDataSourceId;
		public                                         int                                     SequenceNumber;
		public                                         int                                     AlternateId;
		public                                         Guid                                    RenlaVioDimensionProjectId;
		public                                         Guid                                    RenlaVioDimensionQuantityId;

		public                                         EstimateItemCategoryValues              Eqp = new EstimateItemCategoryValues();
		public                                         EstimateItemCategoryValues              Lab = new EstimateItemCategoryValues();
		public                                         EstimateItemCategoryValues              Mat = new EstimateItemCategoryValues();
		public                                         EstimateItemCategoryValues              Oth = new EstimateItemCategoryValues();
		public                                         EstimateItemCategoryValues              Sub = new EstimateItemCategoryValues();
		public                                         bool                                    IsOneTimeCrew = true;
		public                                         string                                  AssemblyName = string.Empty;
		public                                         string                                  ModelName = string.Empty;
		public                                         string                                  QuantityAdjustmentType = string.Empty;
		public                                         string                                  Location = string.Empty;
		public                                         string                                  TotalAdjustmentType = string.Empty;
		public                                         string                                  SubcontractorCompanySortAs = string.Empty;
		public                                         string                                  VendorCompanySortAs = string.Empty;
		public                                         string                                  RenlaVioDimensionVariableName = string.Empty;

		internal static EstimateItemValues Read(IDataRecord reader)
		{
			EstimateItemValues                                details = new EstimateItemValues();

			details.Id = reader.GetInt32(0);
			details.PhaseCode = reader.GetString(1).TrimEnd();
			details.ItemCode = reader.GetString(2).TrimEnd();
			details.Description = reader.GetString(3).TrimEnd();
			details.TakeoffUnitName = reader.GetString(4).TrimEnd();
			details.Formula = reader.GetString(5).TrimEnd();
			details.WastePercent = reader.GetInt32(6);
			details.CategoryCodes = reader.GetString(7).TrimEnd();
			if (!(reader.IsDBNull(8)))
			{
				details.BomClass = reader.GetString(8).TrimEnd();
			}
			details.BomPosition = reader.GetInt32(9);
			details.BomDescription = reader.GetString(10).TrimEnd();
			details.PriceUpdateCode = reader.GetString(11).TrimEnd();
			details.Wbs[0] = reader.GetString(12).TrimEnd();
			details.Wbs[1] = reader.GetString(13).TrimEnd();
			details.Wbs[2] = reader.GetString(14).TrimEnd();
			details.Wbs[3] = reader.GetString(15).TrimEnd();
			details.Wbs[4] = reader.GetString(16).TrimEnd();
			details.Wbs[5] = reader.GetString(17).TrimEnd();
			details.Wbs[6] = reader.GetString(18).TrimEnd();
			details.Wbs[7] = reader.GetString(19).TrimEnd();
			details.Wbs[8] = reader.GetString(20).TrimEnd();
			details.Wbs[9] = reader.GetString(21).TrimEnd();
			details.Wbs[10] = reader.GetString(22).TrimEnd();
			details.Wbs[11] = reader.GetString(23).TrimEnd();
			details.Wbs[12] = reader.GetString(24).TrimEnd();
			details.Wbs[13] = reader.GetString(25).TrimEnd();
			details.Wbs[14] = reader.GetString(26).TrimEnd();
			details.Wbs[15] = reader.GetString(27).TrimEnd();
			details.Wbs[16] = reader.GetString(28).TrimEnd();
			details.Wbs[17] = reader.GetString(29).TrimEnd();
			details.Wbs[18] = reader.GetString(30).TrimEnd();
			details.Wbs[19] = reader.GetString(31).TrimEnd();
			details.Wbs[20] = reader.GetString(32).TrimEnd();
			details.Wbs[21] = reader.GetString(33).TrimEnd();
			details.Wbs[22] = reader.GetString(34).TrimEnd();
			details.Wbs[23] = reader.GetString(35).TrimEnd();
			details.Wbs[24] = reader.GetString(36).TrimEnd();
			details.Wbs[25] = reader.GetString(37).TrimEnd();
			details.Wbs[26] = reader.GetString(38).TrimEnd();
			details.Wbs[27] = reader.GetString(39).TrimEnd();
			details.Wbs[28] = reader.GetString(40).TrimEnd();
			details.Wbs[29] = reader.GetString(41).TrimEnd();
			details.Wbs[30] = reader.GetString(42).TrimEnd();
			details.Wbs[31] = reader.GetString(43).TrimEnd();
			details.Wbs[32] = reader.GetString(44).TrimEnd();
			details.Wbs[33] = reader.GetString(45).TrimEnd();
			details.Wbs[34] = reader.GetString(46).TrimEnd();
			details.Wbs[35] = reader.GetString(47).TrimEnd();
			details.Wbs[36] = reader.GetString(48).TrimEnd();
			details.Wbs[37] = reader.GetString(49).TrimEnd();
			details.Wbs[38] = reader.GetString(50).TrimEnd();
			details.Wbs[39] = reader.GetString(51).TrimEnd();
			if (!(reader.IsDBNull(52)))
			{
				details.GroupPhase = reader.GetString(52).TrimEnd();
			}
			details.Note = reader.GetString(53).TrimEnd();
			details.Lab.PriceLink = reader.GetInt32(54);
			details.Mat.PriceLink = reader.GetInt32(55);
			details.Eqp.PriceLink = reader.GetInt32(56);
			details.Lab.UseWaste = reader.GetBoolean(57);
			if (!(reader.IsDBNull(58)))
			{
				details.Lab.OrderUnitName = reader.GetString(58).TrimEnd();
			}
			details.Lab.ConversionFactor = reader.GetDouble(59);
			details.Lab.MultDiv = reader.GetString(60).TrimEnd();
			details.Lab.RoundDirection = reader.GetString(61).TrimEnd();
			details.Lab.RoundUnit = reader.GetDouble(62);
			details.Lab.Price = reader.GetDouble(63);
			details.Lab.Amount = reader.GetDouble(64);
			details.Lab.Included = reader.GetInt32(65);
			details.Lab.Lump = reader.GetBoolean(66);
			if (!(reader.IsDBNull(67)))
			{
				details.Lab.SubcategoryId = reader.GetInt32(67);
			}
			details.Lab.IsTaxable = reader.GetBoolean(68);
			details.Lab.JcCostCode = reader.GetString(69).TrimEnd();
			details.Lab.JcCategory = reader.GetString(70).TrimEnd();
			details.Lab.UnitsToJc = reader.GetString(71).TrimEnd();
			details.Lab.AdjustmentType = reader.GetString(72).TrimEnd();
			details.Lab.OriginalPrice = reader.GetDouble(73);
			details.Lab.OriginalAmount = reader.GetDouble(74);
			details.Lab.OriginalConversion = reader.GetDouble(75);
			details.Lab.UnroundedPrice = reader.GetDouble(76);
			details.Lab.Factor = reader.GetDouble(77);
			details.Mat.UseWaste = reader.GetBoolean(78);
			if (!(reader.IsDBNull(79)))
			{
				details.Mat.OrderUnitName = reader.GetString(79).TrimEnd();
			}
			details.Mat.ConversionFactor = reader.GetDouble(80);
			details.Mat.MultDiv = reader.GetString(81).TrimEnd();
			details.Mat.RoundDirection = reader.GetString(82).TrimEnd();
			details.Mat.RoundUnit = reader.GetDouble(83);
			details.Mat.Price = reader.GetDouble(84);
			details.Mat.Amount = reader.GetDouble(85);
			details.Mat.Included = reader.GetInt32(86);
			details.Mat.Lump = reader.GetBoolean(87);
			if (!(reader.IsDBNull(88)))
			{
				details.Mat.SubcategoryId = reader.GetInt32(88);
			}
			details.Mat.IsTaxable = reader.GetBoolean(89);
			details.Mat.JcCostCode = reader.GetString(90).TrimEnd();
			details.Mat.JcCategory = reader.GetString(91).TrimEnd();
			details.Mat.UnitsToJc = reader.GetString(92).TrimEnd();
			details.Mat.AdjustmentType = reader.GetString(93).TrimEnd();
			details.Mat.OriginalPrice = reader.GetDouble(94);
			details.Mat.OriginalAmount = reader.GetDouble(95);
			details.Mat.OriginalConversion = reader.GetDouble(96);
			details.Mat.UnroundedPrice = reader.GetDouble(97);
			details.Mat.Factor = reader.GetDouble(98);
			details.Sub.UseWaste = reader.GetBoolean(99);
			if (!(reader.IsDBNull(100)))
			{
				details.Sub.OrderUnitName = reader.GetString(100).TrimEnd();
			}
			details.Sub.ConversionFactor = reader.GetDouble(101);
			details.Sub.MultDiv = reader.GetString(102).TrimEnd();
			details.Sub.RoundDirection = reader.GetString(103).TrimEnd();
			details.Sub.RoundUnit = reader.GetDouble(104);
			details.Sub.Price = reader.GetDouble(105);
			details.Sub.Amount = reader.GetDouble(106);
			details.Sub.Included = reader.GetInt32(107);
			details.Sub.Lump = reader.GetBoolean(108);
			if (!(reader.IsDBNull(109)))
			{
				details.Sub.SubcategoryId = reader.GetInt32(109);
			}
			details.Sub.IsTaxable = reader.GetBoolean(110);
			details.Sub.JcCostCode = reader.GetString(111).TrimEnd();
			details.Sub.JcCategory = reader.GetString(112).TrimEnd();
			details.Sub.UnitsToJc = reader.GetString(113).TrimEnd();
			details.Sub.AdjustmentType = reader.GetString(114).TrimEnd();
			details.Sub.OriginalPrice = reader.GetDouble(115);
			details.Sub.OriginalAmount = reader.GetDouble(116);
			details.Sub.OriginalConversion = reader.GetDouble(117);
			details.Sub.UnroundedPrice = reader.GetDouble(118);
			details.Sub.Factor = reader.GetDouble(119);
			details.Eqp.UseWaste = reader.GetBoolean(120);
			if (!(reader.IsDBNull(121)))
			{
				details.Eqp.OrderUnitName = reader.GetString(121).TrimEnd();
			}
			details.Eqp.ConversionFactor = reader.GetDouble(122);
			details.Eqp.MultDiv = reader.GetString(123).TrimEnd();
			details.Eqp.RoundDirection = reader.GetString(124).TrimEnd();
			details.Eqp.RoundUnit = reader.GetDouble(125);
			details.Eqp.Price = reader.GetDouble(126);
			details.Eqp.Amount = reader.GetDouble(127);
			details.Eqp.Included = reader.GetInt32(128);
			details.Eqp.Lump = reader.GetBoolean(129);
			if (!(reader.IsDBNull(130)))
			{
				details.Eqp.SubcategoryId = reader.GetInt32(130);
			}
			details.Eqp.IsTaxable = reader.GetBoolean(131);
			details.Eqp.JcCostCode = reader.GetString(132).TrimEnd();
			details.Eqp.JcCategory = reader.GetString(133).TrimEnd();
			details.Eqp.UnitsToJc = reader.GetString(134).TrimEnd();
			details.Eqp.AdjustmentType = reader.GetString(135).TrimEnd();
			details.Eqp.OriginalPrice = reader.GetDouble(136);
			details.Eqp.OriginalAmount = reader.GetDouble(137);
			details.Eqp.OriginalConversion = reader.GetDouble(138);
			details.Eqp.UnroundedPrice = reader.GetDouble(139);
			details.Eqp.Factor = reader.GetDouble(140);
			details.Oth.UseWaste = reader.GetBoolean(141);
			if (!(reader.IsDBNull(142)))
			{
				details.Oth.OrderUnitName = reader.GetString(142).TrimEnd();
			}
			details.Oth.ConversionFactor = reader.GetDouble(143);
			details.Oth.MultDiv = reader.GetString(144).TrimEnd();
			details.Oth.RoundDirection = reader.GetString(145).TrimEnd();
			details.Oth.RoundUnit = reader.GetDouble(146);
			details.Oth.Price = reader.GetDouble(147);
			details.Oth.Amount = reader.GetDouble(148);
			details.Oth.Included = reader.GetInt32(149);
			details.Oth.Lump = reader.GetBoolean(150);
			if (!(reader.IsDBNull(151)))
			{
				details.Oth.SubcategoryId = reader.GetInt32(151);
			}
			details.Oth.IsTaxable = reader.GetBoolean(152);
			details.Oth.JcCostCode = reader.GetString(153).TrimEnd();
			details.Oth.JcCategory = reader.GetString(154).TrimEnd();
			details.Oth.UnitsToJc = reader.GetString(155).TrimEnd();
			details.Oth.AdjustmentType = reader.GetString(156).TrimEnd();
			details.Oth.OriginalPrice = reader.GetDouble(157);
			details.Oth.OriginalAmount = reader.GetDouble(158);
			details.Oth.OriginalConversion = reader.GetDouble(159);
			details.Oth.UnroundedPrice = reader.GetDouble(160);
			details.Oth.Factor = reader.GetDouble(161);
			details.Lab.ProductivityFactor = reader.GetDouble(162);
			details.Eqp.ProductivityFactor = reader.GetDouble(163);
			if (!(reader.IsDBNull(164)))
			{
				details.CrewId = reader.GetInt32(164);
			}
			details.IsOneTimeCrew = reader.GetBoolean(165);
			if (!(reader.IsDBNull(166)))
			{
				details.Lab.RateTableId = reader.GetInt32(166);
			}
			if (!(reader.IsDBNull(167)))
			{
				details.Eqp.RateTableId = reader.GetInt32(167);
			}
			details.Lab.CrewTotalPrice = reader.GetDouble(168);
			details.Lab.CrewBasePrice = reader.GetDouble(169);
			details.Eqp.CrewTotalPrice = reader.GetDouble(170);
			details.Eqp.CrewBasePrice = reader.GetDouble(171);
			if (!(reader.IsDBNull(172)))
			{
				details.TakeoffAuditId = reader.GetInt32(172);
			}
			details.AssemblyName = reader.GetString(173).TrimEnd();
			details.AssemblyOrdinality = reader.GetInt32(174);
			if (!(reader.IsDBNull(175)))
			{
				details.BidGroupId = reader.GetInt32(175);
			}
			if (!(reader.IsDBNull(176)))
			{
				details.ModelId = reader.GetInt32(176);
			}
			if (!(reader.IsDBNull(177)))
			{
				details.ModelName = reader.GetString(177).TrimEnd();
			}
			details.CombinedAssemblyId = reader.GetInt32(178);
			details.UpdateDatabase = reader.GetBoolean(179);
			if (!(reader.IsDBNull(180)))
			{
				details.Lab.CurrencyAbbrev = reader.GetString(180).TrimEnd();
			}
			details.Lab.ForeignCurrencyPrice = reader.GetDouble(181);
			details.Lab.ForeignCurrencyAmount = reader.GetDouble(182);
			details.Lab.ForeignCurrencyControlPrice = reader.GetBoolean(183);
			details.Lab.ManHours = reader.GetDouble(184);
			details.Lab.Count = reader.GetDouble(185);
			if (!(reader.IsDBNull(186)))
			{
				details.Mat.CurrencyAbbrev = reader.GetString(186).TrimEnd();
			}
			details.Mat.ForeignCurrencyPrice = reader.GetDouble(187);
			details.Mat.ForeignCurrencyAmount = reader.GetDouble(188);
			details.Mat.ForeignCurrencyControlPrice = reader.GetBoolean(189);
			if (!(reader.IsDBNull(190)))
			{
				details.Sub.CurrencyAbbrev = reader.GetString(190).TrimEnd();
			}
			details.Sub.ForeignCurrencyPrice = reader.GetDouble(191);
			details.Sub.ForeignCurrencyAmount = reader.GetDouble(192);
			details.Sub.ForeignCurrencyControlPrice = reader.GetBoolean(193);
			if (!(reader.IsDBNull(194)))
			{
				details.Eqp.CurrencyAbbrev = reader.GetString(194).TrimEnd();
			}
			details.Eqp.ForeignCurrencyPrice = reader.GetDouble(195);
			details.Eqp.ForeignCurrencyAmount = reader.GetDouble(196);
			details.Eqp.ForeignCurrencyControlPrice = reader.GetBoolean(197);
			details.Eqp.ManHours = reader.GetDouble(198);
			details.Eqp.Count = reader.GetDouble(199);
			if (!(reader.IsDBNull(200)))
			{
				details.Oth.CurrencyAbbrev = reader.GetString(200).TrimEnd();
			}
			details.Oth.ForeignCurrencyPrice = reader.GetDouble(201);
			details.Oth.ForeignCurrencyAmount = reader.GetDouble(202);
			details.Oth.ForeignCurrencyControlPrice = reader.GetBoolean(203);
			details.TakeoffQuantity = reader.GetDouble(204);
			details.QuantityAdjustmentType = reader.GetString(205).TrimEnd();
			details.OriginalQuantity = reader.GetDouble(206);
			details.QuantityIncluded = reader.GetInt32(207);
			if (!(reader.IsDBNull(208)))
			{
				details.Location = reader.GetString(208).TrimEnd();
			}
			details.AuditDate = reader.GetDateTime(209);
			if (!(reader.IsDBNull(210)))
			{
				details.AssemblyId = reader.GetInt32(210);
			}
			if (!(reader.IsDBNull(211)))
			{
				details.AssemblyDetailId = reader.GetInt32(211);
			}
			details.Lab.ConversionFactorAdjustmentType = reader.GetString(212).TrimEnd();
			details.Lab.OriginalConversionFactor = reader.GetDouble(213);
			details.TotalAdjustmentType = reader.GetString(214).TrimEnd();
			details.TotalOriginalPrice = reader.GetDouble(215);
			details.TotalOriginalAmt = reader.GetDouble(216);
			if (!(reader.IsDBNull(217)))
			{
				details.SubcontractorCompanyId = reader.GetGuid(217);
			}
			details.SubcontractorCompanySortAs = reader.GetString(218).TrimEnd();
			if (!(reader.IsDBNull(219)))
			{
				details.VendorCompanyId = reader.GetGuid(219);
			}
			details.VendorCompanySortAs = reader.GetString(220).TrimEnd();
			if (!(reader.IsDBNull(221)))
			{
				details.ParentDataSourceId = reader.GetInt32(221);
			}
			details.SequenceNumber = reader.GetInt32(222);
			details.LinkedUri = reader.GetString(223).TrimEnd();
			if (!(reader.IsDBNull(224)))
			{
				details.AlternateId = reader.GetInt32(224);
			}
			details.Lab.CurrencyConversionFactor = reader.GetDouble(225);
			details.Mat.CurrencyConversionFactor = reader.GetDouble(226);
			details.Sub.CurrencyConversionFactor = reader.GetDouble(227);
			details.Eqp.CurrencyConversionFactor = reader.GetDouble(228);
			details.Oth.CurrencyConversionFactor = reader.GetDouble(229);
			details.Eqp.ConversionFactorAdjustmentType = reader.GetString(230).TrimEnd();
			details.Lab.OriginalFactor = reader.GetDouble(231);
			details.Mat.OriginalFactor = reader.GetDouble(232);
			details.Sub.OriginalFactor = reader.GetDouble(233);
			details.Eqp.OriginalFactor = reader.GetDouble(234);
			details.Oth.OriginalFactor = reader.GetDouble(235);
			details.Eqp.OriginalConversionFactor = reader.GetDouble(236);
			details.Lab.OriginalProductivityFactor = reader.GetDouble(237);
			details.Eqp.OriginalProductivityFactor = reader.GetDouble(238);
			if (!(reader.IsDBNull(239)))
			{
				details.Lab.PriceChangedDate = reader.GetDateTime(239);
			}
			if (!(reader.IsDBNull(240)))
			{
				details.Mat.PriceChangedDate = reader.GetDateTime(240);
			}
			if (!(reader.IsDBNull(241)))
			{
				details.Sub.PriceChangedDate = reader.GetDateTime(241);
			}
			if (!(reader.IsDBNull(242)))
			{
				details.Eqp.PriceChangedDate = reader.GetDateTime(242);
			}
			if (!(reader.IsDBNull(243)))
			{
				details.Oth.PriceChangedDate = reader.GetDateTime(243);
			}
			details.Sub.PriceLink = reader.GetInt32(244);
			details.Oth.PriceLink = reader.GetInt32(245);
			details.RenlaVioDimensionProjectId = reader.GetGuid(246);
			details.RenlaVioDimensionQuantityId = reader.GetGuid(247);
			details.RenlaVioDimensionVariableName = reader.GetString(248).TrimEnd();

			return details;
		}

		internal static DataColumn[] CreateTableValuedParameterColumns()
		{
			var                                             result = new DataColumn[250];
			result[0] = new DataColumn("RowId", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[1] = new DataColumn("ItemId", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[2] = new DataColumn("PhaseCode", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 20
				};
			result[3] = new DataColumn("ItemCode", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 15
				};
			result[4] = new DataColumn("Description", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 260
				};
			result[5] = new DataColumn("TakeoffUnitName", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 8
				};
			result[6] = new DataColumn("Formula", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 70
				};
			result[7] = new DataColumn("WastePercent", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[8] = new DataColumn("CategoryCodes", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 5
				};
			result[9] = new DataColumn("BomClass", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 50
				};
			result[10] = new DataColumn("BomPosition", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[11] = new DataColumn("BomDescription", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 260
				};
			result[12] = new DataColumn("PriceUpdateCode", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 20
				};
			result[13] = new DataColumn("Wbs01", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[14] = new DataColumn("Wbs02", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[15] = new DataColumn("Wbs03", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[16] = new DataColumn("Wbs04", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[17] = new DataColumn("Wbs05", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[18] = new DataColumn("Wbs06", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[19] = new DataColumn("Wbs07", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[20] = new DataColumn("Wbs08", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[21] = new DataColumn("Wbs09", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[22] = new DataColumn("Wbs10", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[23] = new DataColumn("Wbs11", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[24] = new DataColumn("Wbs12", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[25] = new DataColumn("Wbs13", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[26] = new DataColumn("Wbs14", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[27] = new DataColumn("Wbs15", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[28] = new DataColumn("Wbs16", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[29] = new DataColumn("Wbs17", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[30] = new DataColumn("Wbs18", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[31] = new DataColumn("Wbs19", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[32] = new DataColumn("Wbs20", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[33] = new DataColumn("Wbs21", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[34] = new DataColumn("Wbs22", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[35] = new DataColumn("Wbs23", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[36] = new DataColumn("Wbs24", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[37] = new DataColumn("Wbs25", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[38] = new DataColumn("Wbs26", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[39] = new DataColumn("Wbs27", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[40] = new DataColumn("Wbs28", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[41] = new DataColumn("Wbs29", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[42] = new DataColumn("Wbs30", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[43] = new DataColumn("Wbs31", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[44] = new DataColumn("Wbs32", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[45] = new DataColumn("Wbs33", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[46] = new DataColumn("Wbs34", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[47] = new DataColumn("Wbs35", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[48] = new DataColumn("Wbs36", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[49] = new DataColumn("Wbs37", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[50] = new DataColumn("Wbs38", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[51] = new DataColumn("Wbs39", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[52] = new DataColumn("Wbs40", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[53] = new DataColumn("GroupPhase", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 20
				};
			result[54] = new DataColumn("Note", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[55] = new DataColumn("LabPriceLink", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[56] = new DataColumn("MatPriceLink", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[57] = new DataColumn("EqpPriceLink", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[58] = new DataColumn("LabUseWaste", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[59] = new DataColumn("LabOrderUnitName", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 8
				};
			result[60] = new DataColumn("LabConversionFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[61] = new DataColumn("LabMultDiv", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[62] = new DataColumn("LabRoundDirection", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[63] = new DataColumn("LabRoundUnit", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[64] = new DataColumn("LabPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[65] = new DataColumn("LabAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[66] = new DataColumn("LabIncluded", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[67] = new DataColumn("LabLump", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[68] = new DataColumn("LabSubcategoryId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[69] = new DataColumn("LabIsTaxable", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[70] = new DataColumn("LabJcCostCode", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 20
				};
			result[71] = new DataColumn("LabJcCategory", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 12
				};
			result[72] = new DataColumn("LabUnitsToJc", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[73] = new DataColumn("LabAdjustmentType", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[74] = new DataColumn("LabOriginalPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[75] = new DataColumn("LabOriginalAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[76] = new DataColumn("LabOriginalConversion", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[77] = new DataColumn("LabUnroundedPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[78] = new DataColumn("LabFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[79] = new DataColumn("MatUseWaste", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[80] = new DataColumn("MatOrderUnitName", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 8
				};
			result[81] = new DataColumn("MatConversionFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[82] = new DataColumn("MatMultDiv", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[83] = new DataColumn("MatRoundDirection", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[84] = new DataColumn("MatRoundUnit", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[85] = new DataColumn("MatPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[86] = new DataColumn("MatAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[87] = new DataColumn("MatIncluded", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[88] = new DataColumn("MatLump", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[89] = new DataColumn("MatSubcategoryId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[90] = new DataColumn("MatIsTaxable", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[91] = new DataColumn("MatJcCostCode", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 20
				};
			result[92] = new DataColumn("MatJcCategory", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 12
				};
			result[93] = new DataColumn("MatUnitsToJc", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[94] = new DataColumn("MatAdjustmentType", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[95] = new DataColumn("MatOriginalPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[96] = new DataColumn("MatOriginalAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[97] = new DataColumn("MatOriginalConversion", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[98] = new DataColumn("MatUnroundedPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[99] = new DataColumn("MatFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[100] = new DataColumn("SubUseWaste", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[101] = new DataColumn("SubOrderUnitName", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 8
				};
			result[102] = new DataColumn("SubConversionFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[103] = new DataColumn("SubMultDiv", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[104] = new DataColumn("SubRoundDirection", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[105] = new DataColumn("SubRoundUnit", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[106] = new DataColumn("SubPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[107] = new DataColumn("SubAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[108] = new DataColumn("SubIncluded", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[109] = new DataColumn("SubLump", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[110] = new DataColumn("SubSubcategoryId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[111] = new DataColumn("SubIsTaxable", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[112] = new DataColumn("SubJcCostCode", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 20
				};
			result[113] = new DataColumn("SubJcCategory", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 12
				};
			result[114] = new DataColumn("SubUnitsToJc", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[115] = new DataColumn("SubAdjustmentType", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[116] = new DataColumn("SubOriginalPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[117] = new DataColumn("SubOriginalAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[118] = new DataColumn("SubOriginalConversion", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[119] = new DataColumn("SubUnroundedPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[120] = new DataColumn("SubFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[121] = new DataColumn("EqpUseWaste", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[122] = new DataColumn("EqpOrderUnitName", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 8
				};
			result[123] = new DataColumn("EqpConversionFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[124] = new DataColumn("EqpMultDiv", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[125] = new DataColumn("EqpRoundDirection", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[126] = new DataColumn("EqpRoundUnit", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[127] = new DataColumn("EqpPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[128] = new DataColumn("EqpAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[129] = new DataColumn("EqpIncluded", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[130] = new DataColumn("EqpLump", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[131] = new DataColumn("EqpSubcategoryId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[132] = new DataColumn("EqpIsTaxable", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[133] = new DataColumn("EqpJcCostCode", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 20
				};
			result[134] = new DataColumn("EqpJcCategory", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 12
				};
			result[135] = new DataColumn("EqpUnitsToJc", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[136] = new DataColumn("EqpAdjustmentType", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[137] = new DataColumn("EqpOriginalPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[138] = new DataColumn("EqpOriginalAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[139] = new DataColumn("EqpOriginalConversion", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[140] = new DataColumn("EqpUnroundedPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[141] = new DataColumn("EqpFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[142] = new DataColumn("OthUseWaste", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[143] = new DataColumn("OthOrderUnitName", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 8
				};
			result[144] = new DataColumn("OthConversionFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[145] = new DataColumn("OthMultDiv", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[146] = new DataColumn("OthRoundDirection", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[147] = new DataColumn("OthRoundUnit", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[148] = new DataColumn("OthPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[149] = new DataColumn("OthAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[150] = new DataColumn("OthIncluded", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[151] = new DataColumn("OthLump", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[152] = new DataColumn("OthSubcategoryId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[153] = new DataColumn("OthIsTaxable", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[154] = new DataColumn("OthJcCostCode", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 20
				};
			result[155] = new DataColumn("OthJcCategory", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 12
				};
			result[156] = new DataColumn("OthUnitsToJc", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[157] = new DataColumn("OthAdjustmentType", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[158] = new DataColumn("OthOriginalPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[159] = new DataColumn("OthOriginalAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[160] = new DataColumn("OthOriginalConversion", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[161] = new DataColumn("OthUnroundedPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[162] = new DataColumn("OthFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[163] = new DataColumn("LabProductivityFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[164] = new DataColumn("EqpProductivityFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[165] = new DataColumn("CrewId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[166] = new DataColumn("IsOneTimeCrew", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[167] = new DataColumn("LabRateTableId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[168] = new DataColumn("EqpRateTableId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[169] = new DataColumn("LabCrewTotalPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[170] = new DataColumn("LabCrewBasePrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[171] = new DataColumn("EqpCrewTotalPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[172] = new DataColumn("EqpCrewBasePrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[173] = new DataColumn("TakeoffAuditId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[174] = new DataColumn("AssemblyName", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 20
				};
			result[175] = new DataColumn("AssemblyOrdinality", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[176] = new DataColumn("BidGroupId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[177] = new DataColumn("ModelId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[178] = new DataColumn("ModelName", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 20
				};
			result[179] = new DataColumn("CombinedAssemblyId", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[180] = new DataColumn("UpdateDatabase", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[181] = new DataColumn("LabCurrencyAbbrev", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 3
				};
			result[182] = new DataColumn("LabForeignCurrencyPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[183] = new DataColumn("LabForeignCurrencyAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[184] = new DataColumn("LabForeignCurrencyControlPrice", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[185] = new DataColumn("LabManHours", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[186] = new DataColumn("LabCount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[187] = new DataColumn("MatCurrencyAbbrev", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 3
				};
			result[188] = new DataColumn("MatForeignCurrencyPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[189] = new DataColumn("MatForeignCurrencyAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[190] = new DataColumn("MatForeignCurrencyControlPrice", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[191] = new DataColumn("SubCurrencyAbbrev", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 3
				};
			result[192] = new DataColumn("SubForeignCurrencyPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[193] = new DataColumn("SubForeignCurrencyAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[194] = new DataColumn("SubForeignCurrencyControlPrice", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[195] = new DataColumn("EqpCurrencyAbbrev", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 3
				};
			result[196] = new DataColumn("EqpForeignCurrencyPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[197] = new DataColumn("EqpForeignCurrencyAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[198] = new DataColumn("EqpForeignCurrencyControlPrice", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[199] = new DataColumn("EqpManHours", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[200] = new DataColumn("EqpCount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[201] = new DataColumn("OthCurrencyAbbrev", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 3
				};
			result[202] = new DataColumn("OthForeignCurrencyPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[203] = new DataColumn("OthForeignCurrencyAmount", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[204] = new DataColumn("OthForeignCurrencyControlPrice", typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[205] = new DataColumn("TakeoffQuantity", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[206] = new DataColumn("QuantityAdjustmentType", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[207] = new DataColumn("OriginalQuantity", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[208] = new DataColumn("QuantityIncluded", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[209] = new DataColumn("Location", typeof(string))
				{
					AllowDBNull = true,
					MaxLength = 50
				};
			result[210] = new DataColumn("AuditDate", typeof(DateTime))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[211] = new DataColumn("AssemblyId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[212] = new DataColumn("AssemblyDetailId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[213] = new DataColumn("LabConversionFactorAdjustmentType", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[214] = new DataColumn("LabOriginalConversionFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[215] = new DataColumn("TotalAdjustmentType", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[216] = new DataColumn("TotalOriginalPrice", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[217] = new DataColumn("TotalOriginalAmt", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[218] = new DataColumn("SubcontractorCompanyId", typeof(Guid))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[219] = new DataColumn("SubcontractorCompanySortAs", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[220] = new DataColumn("VendorCompanyId", typeof(Guid))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[221] = new DataColumn("VendorCompanySortAs", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 50
				};
			result[222] = new DataColumn("ParentDataSourceId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[223] = new DataColumn("SequenceNumber", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[224] = new DataColumn("LinkedUri", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[225] = new DataColumn("AlternateId", typeof(int))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[226] = new DataColumn("LabCurrencyConversionFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[227] = new DataColumn("MatCurrencyConversionFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[228] = new DataColumn("SubCurrencyConversionFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[229] = new DataColumn("EqpCurrencyConversionFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[230] = new DataColumn("OthCurrencyConversionFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[231] = new DataColumn("EqpConversionFactorAdjustmentType", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 1
				};
			result[232] = new DataColumn("LabOriginalFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[233] = new DataColumn("MatOriginalFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[234] = new DataColumn("SubOriginalFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[235] = new DataColumn("EqpOriginalFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[236] = new DataColumn("OthOriginalFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[237] = new DataColumn("EqpOriginalConversionFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[238] = new DataColumn("LabOriginalProductivityFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[239] = new DataColumn("EqpOriginalProductivityFactor", typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[240] = new DataColumn("LabPriceChangedDate", typeof(DateTime))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[241] = new DataColumn("MatPriceChangedDate", typeof(DateTime))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[242] = new DataColumn("SubPriceChangedDate", typeof(DateTime))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[243] = new DataColumn("EqpPriceChangedDate", typeof(DateTime))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[244] = new DataColumn("OthPriceChangedDate", typeof(DateTime))
				{
					AllowDBNull = true,
					MaxLength = -1
				};
			result[245] = new DataColumn("SubPriceLink", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[246] = new DataColumn("OthPriceLink", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[247] = new DataColumn("RenlaVioDimensionProjectId", typeof(Guid))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[248] = new DataColumn("RenlaVioDimensionQuantityId", typeof(Guid))
				{
					AllowDBNull = false,
					MaxLength = -1
				};
			result[249] = new DataColumn("RenlaVioDimensionVariableName", typeof(string))
				{
					AllowDBNull = false,
					MaxLength = 70
				};

			return result;
		}

		internal void AddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(rowId,
				this.Id,
				this.PhaseCode,
				this.ItemCode,
				this.Description,
				this.TakeoffUnitName,
				this.Formula,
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
				this.Lab.Amount,
				this.Lab.Included,
				this.Lab.Lump,
				ParameterHelper.GetNullableRowParameter(this.Lab.SubcategoryId),
				this.Lab.IsTaxable,
				this.Lab.JcCostCode,
				this.Lab.JcCategory,
				this.Lab.UnitsToJc,
				this.Lab.AdjustmentType,
				this.Lab.OriginalPrice,
				this.Lab.OriginalAmount,
				this.Lab.OriginalConversion,
				this.Lab.UnroundedPrice,
				this.Lab.Factor,
				this.Mat.UseWaste,
				ParameterHelper.GetNullableRowParameter(this.Mat.OrderUnitName),
				this.Mat.ConversionFactor,
				this.Mat.MultDiv,
				this.Mat.RoundDirection,
				this.Mat.RoundUnit,
				this.Mat.Price,
				this.Mat.Amount,
				this.Mat.Included,
				this.Mat.Lump,
				ParameterHelper.GetNullableRowParameter(this.Mat.SubcategoryId),
				this.Mat.IsTaxable,
				this.Mat.JcCostCode,
				this.Mat.JcCategory,
				this.Mat.UnitsToJc,
				this.Mat.AdjustmentType,
				this.Mat.OriginalPrice,
				this.Mat.OriginalAmount,
				this.Mat.OriginalConversion,
				this.Mat.UnroundedPrice,
				this.Mat.Factor,
				this.Sub.UseWaste,
				ParameterHelper.GetNullableRowParameter(this.Sub.OrderUnitName),
				this.Sub.ConversionFactor,
				this.Sub.MultDiv,
				this.Sub.RoundDirection,
				this.Sub.RoundUnit,
				this.Sub.Price,
				this.Sub.Amount,
				this.Sub.Included,
				this.Sub.Lump,
				ParameterHelper.GetNullableRowParameter(this.Sub.SubcategoryId),
				this.Sub.IsTaxable,
				this.Sub.JcCostCode,
				this.Sub.JcCategory,
				this.Sub.UnitsToJc,
				this.Sub.AdjustmentType,
				this.Sub.OriginalPrice,
				this.Sub.OriginalAmount,
				this.Sub.OriginalConversion,
				this.Sub.UnroundedPrice,
				this.Sub.Factor,
				this.Eqp.UseWaste,
				ParameterHelper.GetNullableRowParameter(this.Eqp.OrderUnitName),
				this.Eqp.ConversionFactor,
				this.Eqp.MultDiv,
				this.Eqp.RoundDirection,
				this.Eqp.RoundUnit,
				this.Eqp.Price,
				this.Eqp.Amount,
				this.Eqp.Included,
				this.Eqp.Lump,
				ParameterHelper.GetNullableRowParameter(this.Eqp.SubcategoryId),
				this.Eqp.IsTaxable,
				this.Eqp.JcCostCode,
				this.Eqp.JcCategory,
				this.Eqp.UnitsToJc,
				this.Eqp.AdjustmentType,
				this.Eqp.OriginalPrice,
				this.Eqp.OriginalAmount,
				this.Eqp.OriginalConversion,
				this.Eqp.UnroundedPrice,
				this.Eqp.Factor,
				this.Oth.UseWaste,
				ParameterHelper.GetNullableRowParameter(this.Oth.OrderUnitName),
				this.Oth.ConversionFactor,
				this.Oth.MultDiv,
				this.Oth.RoundDirection,
				this.Oth.RoundUnit,
				this.Oth.Price,
				this.Oth.Amount,
				this.Oth.Included,
				this.Oth.Lump,
				ParameterHelper.GetNullableRowParameter(this.Oth.SubcategoryId),
				this.Oth.IsTaxable,
				this.Oth.JcCostCode,
				this.Oth.JcCategory,
				this.Oth.UnitsToJc,
				this.Oth.AdjustmentType,
				this.Oth.OriginalPrice,
				this.Oth.OriginalAmount,
				this.Oth.OriginalConversion,
				this.Oth.UnroundedPrice,
				this.Oth.Factor,
				this.Lab.ProductivityFactor,
				this.Eqp.ProductivityFactor,
				ParameterHelper.GetNullableRowParameter(this.CrewId),
				this.IsOneTimeCrew,
				ParameterHelper.GetNullableRowParameter(this.Lab.RateTableId),
				ParameterHelper.GetNullableRowParameter(this.Eqp.RateTableId),
				this.Lab.CrewTotalPrice,
				this.Lab.CrewBasePrice,
				this.Eqp.CrewTotalPrice,
				this.Eqp.CrewBasePrice,
				ParameterHelper.GetNullableRowParameter(this.TakeoffAuditId),
				this.AssemblyName,
				this.AssemblyOrdinality,
				ParameterHelper.GetNullableRowParameter(this.BidGroupId),
				ParameterHelper.GetNullableRowParameter(this.ModelId),
				ParameterHelper.GetNullableRowParameter(this.ModelName),
				this.CombinedAssemblyId,
				this.UpdateDatabase,
				ParameterHelper.GetNullableRowParameter(this.Lab.CurrencyAbbrev),
				this.Lab.ForeignCurrencyPrice,
				this.Lab.ForeignCurrencyAmount,
				this.Lab.ForeignCurrencyControlPrice,
				this.Lab.ManHours,
				this.Lab.Count,
				ParameterHelper.GetNullableRowParameter(this.Mat.CurrencyAbbrev),
				this.Mat.ForeignCurrencyPrice,
				this.Mat.ForeignCurrencyAmount,
				this.Mat.ForeignCurrencyControlPrice,
				ParameterHelper.GetNullableRowParameter(this.Sub.CurrencyAbbrev),
				this.Sub.ForeignCurrencyPrice,
				this.Sub.ForeignCurrencyAmount,
				this.Sub.ForeignCurrencyControlPrice,
				ParameterHelper.GetNullableRowParameter(this.Eqp.CurrencyAbbrev),
				this.Eqp.ForeignCurrencyPrice,
				this.Eqp.ForeignCurrencyAmount,
				this.Eqp.ForeignCurrencyControlPrice,
				this.Eqp.ManHours,
				this.Eqp.Count,
				ParameterHelper.GetNullableRowParameter(this.Oth.CurrencyAbbrev),
				this.Oth.ForeignCurrencyPrice,
				this.Oth.ForeignCurrencyAmount,
				this.Oth.ForeignCurrencyControlPrice,
				this.TakeoffQuantity,
				this.QuantityAdjustmentType,
				this.OriginalQuantity,
				this.QuantityIncluded,
				ParameterHelper.GetNullableRowParameter(this.Location),
				this.AuditDate,
				ParameterHelper.GetNullableRowParameter(this.AssemblyId),
				ParameterHelper.GetNullableRowParameter(this.AssemblyDetailId),
				this.Lab.ConversionFactorAdjustmentType,
				this.Lab.OriginalConversionFactor,
				this.TotalAdjustmentType,
				this.TotalOriginalPrice,
				this.TotalOriginalAmt,
				ParameterHelper.GetNullableRowParameter(this.SubcontractorCompanyId),
				this.SubcontractorCompanySortAs,
				ParameterHelper.GetNullableRowParameter(this.VendorCompanyId),
				this.VendorCompanySortAs,
				ParameterHelper.GetNullableRowParameter(this.ParentDataSourceId),
				this.SequenceNumber,
				this.LinkedUri,
				ParameterHelper.GetNullableRowParameter(this.AlternateId),
				this.Lab.CurrencyConversionFactor,
				this.Mat.CurrencyConversionFactor,
				this.Sub.CurrencyConversionFactor,
				this.Eqp.CurrencyConversionFactor,
				this.Oth.CurrencyConversionFactor,
				this.Eqp.ConversionFactorAdjustmentType,
				this.Lab.OriginalFactor,
				this.Mat.OriginalFactor,
				this.Sub.OriginalFactor,
				this.Eqp.OriginalFactor,
				this.Oth.OriginalFactor,
				this.Eqp.OriginalConversionFactor,
				this.Lab.OriginalProductivityFactor,
				this.Eqp.OriginalProductivityFactor,
				ParameterHelper.GetNullableRowParameter(this.Lab.PriceChangedDate),
				ParameterHelper.GetNullableRowParameter(this.Mat.PriceChangedDate),
				ParameterHelper.GetNullableRowParameter(this.Sub.PriceChangedDate),
				ParameterHelper.GetNullableRowParameter(this.Eqp.PriceChangedDate),
				ParameterHelper.GetNullableRowParameter(this.Oth.PriceChangedDate),
				this.Sub.PriceLink,
				this.Oth.PriceLink,
				this.RenlaVioDimensionProjectId,
				this.RenlaVioDimensionQuantityId,
				this.RenlaVioDimensionVariableName);
		}

		internal List<DbParameter>                      CreateInsertUpdateParameters(bool isInsert)
		{
			var                                         result = new List<DbParameter>(251);

			if (!isInsert)
			{
				result.Add(ParameterHelper.CreateParameter("ItemId", (object)this.Id));
			}

			result.Add(ParameterHelper.CreateParameter("PhaseCode", (object)this.PhaseCode, 20));
			result.Add(ParameterHelper.CreateParameter("ItemCode", (object)this.ItemCode, 15));
			result.Add(ParameterHelper.CreateParameter("Description", (object)this.Description, 260));
			result.Add(ParameterHelper.CreateParameter("TakeoffUnitName", (object)this.TakeoffUnitName, 8));
			result.Add(ParameterHelper.CreateParameter("Formula", (object)this.Formula, 70));
			result.Add(ParameterHelper.CreateParameter("WastePercent", (object)this.WastePercent));
			result.Add(ParameterHelper.CreateParameter("CategoryCodes", (object)this.CategoryCodes, 5));
			result.Add(ParameterHelper.CreateNullableParameter("BomClass", this.BomClass, 50));
			result.Add(ParameterHelper.CreateParameter("BomPosition", (object)this.BomPosition));
			result.Add(ParameterHelper.CreateParameter("BomDescription", (object)this.BomDescription, 260));
			result.Add(ParameterHelper.CreateParameter("PriceUpdateCode", (object)this.PriceUpdateCode, 20));
			result.Add(ParameterHelper.CreateParameter("Wbs01", (object)this.Wbs[0], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs02", (object)this.Wbs[1], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs03", (object)this.Wbs[2], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs04", (object)this.Wbs[3], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs05", (object)this.Wbs[4], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs06", (object)this.Wbs[5], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs07", (object)this.Wbs[6], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs08", (object)this.Wbs[7], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs09", (object)this.Wbs[8], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs10", (object)this.Wbs[9], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs11", (object)this.Wbs[10], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs12", (object)this.Wbs[11], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs13", (object)this.Wbs[12], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs14", (object)this.Wbs[13], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs15", (object)this.Wbs[14], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs16", (object)this.Wbs[15], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs17", (object)this.Wbs[16], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs18", (object)this.Wbs[17], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs19", (object)this.Wbs[18], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs20", (object)this.Wbs[19], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs21", (object)this.Wbs[20], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs22", (object)this.Wbs[21], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs23", (object)this.Wbs[22], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs24", (object)this.Wbs[23], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs25", (object)this.Wbs[24], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs26", (object)this.Wbs[25], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs27", (object)this.Wbs[26], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs28", (object)this.Wbs[27], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs29", (object)this.Wbs[28], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs30", (object)this.Wbs[29], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs31", (object)this.Wbs[30], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs32", (object)this.Wbs[31], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs33", (object)this.Wbs[32], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs34", (object)this.Wbs[33], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs35", (object)this.Wbs[34], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs36", (object)this.Wbs[35], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs37", (object)this.Wbs[36], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs38", (object)this.Wbs[37], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs39", (object)this.Wbs[38], 50));
			result.Add(ParameterHelper.CreateParameter("Wbs40", (object)this.Wbs[39], 50));
			result.Add(ParameterHelper.CreateNullableParameter("GroupPhase", this.GroupPhase, 20));
			result.Add(ParameterHelper.CreateParameter("Note", (object)this.Note, -1));
			result.Add(ParameterHelper.CreateParameter("LabPriceLink", (object)this.Lab.PriceLink));
			result.Add(ParameterHelper.CreateParameter("MatPriceLink", (object)this.Mat.PriceLink));
			result.Add(ParameterHelper.CreateParameter("EqpPriceLink", (object)this.Eqp.PriceLink));
			result.Add(ParameterHelper.CreateParameter("LabUseWaste", (object)this.Lab.UseWaste));
			result.Add(ParameterHelper.CreateNullableParameter("LabOrderUnitName", this.Lab.OrderUnitName, 8));
			result.Add(ParameterHelper.CreateParameter("LabConversionFactor", (object)this.Lab.ConversionFactor));
			result.Add(ParameterHelper.CreateParameter("LabMultDiv", (object)this.Lab.MultDiv, 1));
			result.Add(ParameterHelper.CreateParameter("LabRoundDirection", (object)this.Lab.RoundDirection, 1));
			result.Add(ParameterHelper.CreateParameter("LabRoundUnit", (object)this.Lab.RoundUnit));
			result.Add(ParameterHelper.CreateParameter("LabPrice", (object)this.Lab.Price));
			result.Add(ParameterHelper.CreateParameter("LabAmount", (object)this.Lab.Amount));
			result.Add(ParameterHelper.CreateParameter("LabIncluded", (object)this.Lab.Included));
			result.Add(ParameterHelper.CreateParameter("LabLump", (object)this.Lab.Lump));
			result.Add(ParameterHelper.CreateNullableParameter("LabSubcategoryId", this.Lab.SubcategoryId));
			result.Add(ParameterHelper.CreateParameter("LabIsTaxable", (object)this.Lab.IsTaxable));
			result.Add(ParameterHelper.CreateParameter("LabJcCostCode", (object)this.Lab.JcCostCode, 20));
			result.Add(ParameterHelper.CreateParameter("LabJcCategory", (object)this.Lab.JcCategory, 12));
			result.Add(ParameterHelper.CreateParameter("LabUnitsToJc", (object)this.Lab.UnitsToJc, 1));
			result.Add(ParameterHelper.CreateParameter("LabAdjustmentType", (object)this.Lab.AdjustmentType, 1));
			result.Add(ParameterHelper.CreateParameter("LabOriginalPrice", (object)this.Lab.OriginalPrice));
			result.Add(ParameterHelper.CreateParameter("LabOriginalAmount", (object)this.Lab.OriginalAmount));
			result.Add(ParameterHelper.CreateParameter("LabOriginalConversion", (object)this.Lab.OriginalConversion));
			result.Add(ParameterHelper.CreateParameter("LabUnroundedPrice", (object)this.Lab.UnroundedPrice));
			result.Add(ParameterHelper.CreateParameter("LabFactor", (object)this.Lab.Factor));
			result.Add(ParameterHelper.CreateParameter("MatUseWaste", (object)this.Mat.UseWaste));
			result.Add(ParameterHelper.CreateNullableParameter("MatOrderUnitName", this.Mat.OrderUnitName, 8));
			result.Add(ParameterHelper.CreateParameter("MatConversionFactor", (object)this.Mat.ConversionFactor));
			result.Add(ParameterHelper.CreateParameter("MatMultDiv", (object)this.Mat.MultDiv, 1));
			result.Add(ParameterHelper.CreateParameter("MatRoundDirection", (object)this.Mat.RoundDirection, 1));
			result.Add(ParameterHelper.CreateParameter("MatRoundUnit", (object)this.Mat.RoundUnit));
			result.Add(ParameterHelper.CreateParameter("MatPrice", (object)this.Mat.Price));
			result.Add(ParameterHelper.CreateParameter("MatAmount", (object)this.Mat.Amount));
			result.Add(ParameterHelper.CreateParameter("MatIncluded", (object)this.Mat.Included));
			result.Add(ParameterHelper.CreateParameter("MatLump", (object)this.Mat.Lump));
			result.Add(ParameterHelper.CreateNullableParameter("MatSubcategoryId", this.Mat.SubcategoryId));
			result.Add(ParameterHelper.CreateParameter("MatIsTaxable", (object)this.Mat.IsTaxable));
			result.Add(ParameterHelper.CreateParameter("MatJcCostCode", (object)this.Mat.JcCostCode, 20));
			result.Add(ParameterHelper.CreateParameter("MatJcCategory", (object)this.Mat.JcCategory, 12));
			result.Add(ParameterHelper.CreateParameter("MatUnitsToJc", (object)this.Mat.UnitsToJc, 1));
			result.Add(ParameterHelper.CreateParameter("MatAdjustmentType", (object)this.Mat.AdjustmentType, 1));
			result.Add(ParameterHelper.CreateParameter("MatOriginalPrice", (object)this.Mat.OriginalPrice));
			result.Add(ParameterHelper.CreateParameter("MatOriginalAmount", (object)this.Mat.OriginalAmount));
			result.Add(ParameterHelper.CreateParameter("MatOriginalConversion", (object)this.Mat.OriginalConversion));
			result.Add(ParameterHelper.CreateParameter("MatUnroundedPrice", (object)this.Mat.UnroundedPrice));
			result.Add(ParameterHelper.CreateParameter("MatFactor", (object)this.Mat.Factor));
			result.Add(ParameterHelper.CreateParameter("SubUseWaste", (object)this.Sub.UseWaste));
			result.Add(ParameterHelper.CreateNullableParameter("SubOrderUnitName", this.Sub.OrderUnitName, 8));
			result.Add(ParameterHelper.CreateParameter("SubConversionFactor", (object)this.Sub.ConversionFactor));
			result.Add(ParameterHelper.CreateParameter("SubMultDiv", (object)this.Sub.MultDiv, 1));
			result.Add(ParameterHelper.CreateParameter("SubRoundDirection", (object)this.Sub.RoundDirection, 1));
			result.Add(ParameterHelper.CreateParameter("SubRoundUnit", (object)this.Sub.RoundUnit));
			result.Add(ParameterHelper.CreateParameter("SubPrice", (object)this.Sub.Price));
			result.Add(ParameterHelper.CreateParameter("SubAmount", (object)this.Sub.Amount));
			result.Add(ParameterHelper.CreateParameter("SubIncluded", (object)this.Sub.Included));
			result.Add(ParameterHelper.CreateParameter("SubLump", (object)this.Sub.Lump));
			result.Add(ParameterHelper.CreateNullableParameter("SubSubcategoryId", this.Sub.SubcategoryId));
			result.Add(ParameterHelper.CreateParameter("SubIsTaxable", (object)this.Sub.IsTaxable));
			result.Add(ParameterHelper.CreateParameter("SubJcCostCode", (object)this.Sub.JcCostCode, 20));
			result.Add(ParameterHelper.CreateParameter("SubJcCategory", (object)this.Sub.JcCategory, 12));
			result.Add(ParameterHelper.CreateParameter("SubUnitsToJc", (object)this.Sub.UnitsToJc, 1));
			result.Add(ParameterHelper.CreateParameter("SubAdjustmentType", (object)this.Sub.AdjustmentType, 1));
			result.Add(ParameterHelper.CreateParameter("SubOriginalPrice", (object)this.Sub.OriginalPrice));
			result.Add(ParameterHelper.CreateParameter("SubOriginalAmount", (object)this.Sub.OriginalAmount));
			result.Add(ParameterHelper.CreateParameter("SubOriginalConversion", (object)this.Sub.OriginalConversion));
			result.Add(ParameterHelper.CreateParameter("SubUnroundedPrice", (object)this.Sub.UnroundedPrice));
			result.Add(ParameterHelper.CreateParameter("SubFactor", (object)this.Sub.Factor));
			result.Add(ParameterHelper.CreateParameter("EqpUseWaste", (object)this.Eqp.UseWaste));
			result.Add(ParameterHelper.CreateNullableParameter("EqpOrderUnitName", this.Eqp.OrderUnitName, 8));
			result.Add(ParameterHelper.CreateParameter("EqpConversionFactor", (object)this.Eqp.ConversionFactor));
			result.Add(ParameterHelper.CreateParameter("EqpMultDiv", (object)this.Eqp.MultDiv, 1));
			result.Add(ParameterHelper.CreateParameter("EqpRoundDirection", (object)this.Eqp.RoundDirection, 1));
			result.Add(ParameterHelper.CreateParameter("EqpRoundUnit", (object)this.Eqp.RoundUnit));
			result.Add(ParameterHelper.CreateParameter("EqpPrice", (object)this.Eqp.Price));
			result.Add(ParameterHelper.CreateParameter("EqpAmount", (object)this.Eqp.Amount));
			result.Add(ParameterHelper.CreateParameter("EqpIncluded", (object)this.Eqp.Included));
			result.Add(ParameterHelper.CreateParameter("EqpLump", (object)this.Eqp.Lump));
			result.Add(ParameterHelper.CreateNullableParameter("EqpSubcategoryId", this.Eqp.SubcategoryId));
			result.Add(ParameterHelper.CreateParameter("EqpIsTaxable", (object)this.Eqp.IsTaxable));
			result.Add(ParameterHelper.CreateParameter("EqpJcCostCode", (object)this.Eqp.JcCostCode, 20));
			result.Add(ParameterHelper.CreateParameter("EqpJcCategory", (object)this.Eqp.JcCategory, 12));
			result.Add(ParameterHelper.CreateParameter("EqpUnitsToJc", (object)this.Eqp.UnitsToJc, 1));
			result.Add(ParameterHelper.CreateParameter("EqpAdjustmentType", (object)this.Eqp.AdjustmentType, 1));
			result.Add(ParameterHelper.CreateParameter("EqpOriginalPrice", (object)this.Eqp.OriginalPrice));
			result.Add(ParameterHelper.CreateParameter("EqpOriginalAmount", (object)this.Eqp.OriginalAmount));
			result.Add(ParameterHelper.CreateParameter("EqpOriginalConversion", (object)this.Eqp.OriginalConversion));
			result.Add(ParameterHelper.CreateParameter("EqpUnroundedPrice", (object)this.Eqp.UnroundedPrice));
			result.Add(ParameterHelper.CreateParameter("EqpFactor", (object)this.Eqp.Factor));
			result.Add(ParameterHelper.CreateParameter("OthUseWaste", (object)this.Oth.UseWaste));
			result.Add(ParameterHelper.CreateNullableParameter("OthOrderUnitName", this.Oth.OrderUnitName, 8));
			result.Add(ParameterHelper.CreateParameter("OthConversionFactor", (object)this.Oth.ConversionFactor));
			result.Add(ParameterHelper.CreateParameter("OthMultDiv", (object)this.Oth.MultDiv, 1));
			result.Add(ParameterHelper.CreateParameter("OthRoundDirection", (object)this.Oth.RoundDirection, 1));
			result.Add(ParameterHelper.CreateParameter("OthRoundUnit", (object)this.Oth.RoundUnit));
			result.Add(ParameterHelper.CreateParameter("OthPrice", (object)this.Oth.Price));
			result.Add(ParameterHelper.CreateParameter("OthAmount", (object)this.Oth.Amount));
			result.Add(ParameterHelper.CreateParameter("OthIncluded", (object)this.Oth.Included));
			result.Add(ParameterHelper.CreateParameter("OthLump", (object)this.Oth.Lump));
			result.Add(ParameterHelper.CreateNullableParameter("OthSubcategoryId", this.Oth.SubcategoryId));
			result.Add(ParameterHelper.CreateParameter("OthIsTaxable", (object)this.Oth.IsTaxable));
			result.Add(ParameterHelper.CreateParameter("OthJcCostCode", (object)this.Oth.JcCostCode, 20));
			result.Add(ParameterHelper.CreateParameter("OthJcCategory", (object)this.Oth.JcCategory, 12));
			result.Add(ParameterHelper.CreateParameter("OthUnitsToJc", (object)this.Oth.UnitsToJc, 1));
			result.Add(ParameterHelper.CreateParameter("OthAdjustmentType", (object)this.Oth.AdjustmentType, 1));
			result.Add(ParameterHelper.CreateParameter("OthOriginalPrice", (object)this.Oth.OriginalPrice));
			result.Add(ParameterHelper.CreateParameter("OthOriginalAmount", (object)this.Oth.OriginalAmount));
			result.Add(ParameterHelper.CreateParameter("OthOriginalConversion", (object)this.Oth.OriginalConversion));
			result.Add(ParameterHelper.CreateParameter("OthUnroundedPrice", (object)this.Oth.UnroundedPrice));
			result.Add(ParameterHelper.CreateParameter("OthFactor", (object)this.Oth.Factor));
			result.Add(ParameterHelper.CreateParameter("LabProductivityFactor", (object)this.Lab.ProductivityFactor));
			result.Add(ParameterHelper.CreateParameter("EqpProductivityFactor", (object)this.Eqp.ProductivityFactor));
			result.Add(ParameterHelper.CreateNullableParameter("CrewId", this.CrewId));
			result.Add(ParameterHelper.CreateParameter("IsOneTimeCrew", (object)this.IsOneTimeCrew));
			result.Add(ParameterHelper.CreateNullableParameter("LabRateTableId", this.Lab.RateTableId));
			result.Add(ParameterHelper.CreateNullableParameter("EqpRateTableId", this.Eqp.RateTableId));
			result.Add(ParameterHelper.CreateParameter("LabCrewTotalPrice", (object)this.Lab.CrewTotalPrice));
			result.Add(ParameterHelper.CreateParameter("LabCrewBasePrice", (object)this.Lab.CrewBasePrice));
			result.Add(ParameterHelper.CreateParameter("EqpCrewTotalPrice", (object)this.Eqp.CrewTotalPrice));
			result.Add(ParameterHelper.CreateParameter("EqpCrewBasePrice", (object)this.Eqp.CrewBasePrice));
			result.Add(ParameterHelper.CreateNullableParameter("TakeoffAuditId", this.TakeoffAuditId));
			result.Add(ParameterHelper.CreateParameter("AssemblyName", (object)this.AssemblyName, 20));
			result.Add(ParameterHelper.CreateParameter("AssemblyOrdinality", (object)this.AssemblyOrdinality));
			result.Add(ParameterHelper.CreateNullableParameter("BidGroupId", this.BidGroupId));
			result.Add(ParameterHelper.CreateNullableParameter("ModelId", this.ModelId));
			result.Add(ParameterHelper.CreateNullableParameter("ModelName", this.ModelName, 20));
			result.Add(ParameterHelper.CreateParameter("CombinedAssemblyId", (object)this.CombinedAssemblyId));
			result.Add(ParameterHelper.CreateParameter("UpdateDatabase", (object)this.UpdateDatabase));
			result.Add(ParameterHelper.CreateNullableParameter("LabCurrencyAbbrev", this.Lab.CurrencyAbbrev, 3));
			result.Add(ParameterHelper.CreateParameter("LabForeignCurrencyPrice", (object)this.Lab.ForeignCurrencyPrice));
			result.Add(ParameterHelper.CreateParameter("LabForeignCurrencyAmount", (object)this.Lab.ForeignCurrencyAmount));
			result.Add(ParameterHelper.CreateParameter("LabForeignCurrencyControlPrice", (object)this.Lab.ForeignCurrencyControlPrice));
			result.Add(ParameterHelper.CreateParameter("LabManHours", (object)this.Lab.ManHours));
			result.Add(ParameterHelper.CreateParameter("LabCount", (object)this.Lab.Count));
			result.Add(ParameterHelper.CreateNullableParameter("MatCurrencyAbbrev", this.Mat.CurrencyAbbrev, 3));
			result.Add(ParameterHelper.CreateParameter("MatForeignCurrencyPrice", (object)this.Mat.ForeignCurrencyPrice));
			result.Add(ParameterHelper.CreateParameter("MatForeignCurrencyAmount", (object)this.Mat.ForeignCurrencyAmount));
			result.Add(ParameterHelper.CreateParameter("MatForeignCurrencyControlPrice", (object)this.Mat.ForeignCurrencyControlPrice));
			result.Add(ParameterHelper.CreateNullableParameter("SubCurrencyAbbrev", this.Sub.CurrencyAbbrev, 3));
			result.Add(ParameterHelper.CreateParameter("SubForeignCurrencyPrice", (object)this.Sub.ForeignCurrencyPrice));
			result.Add(ParameterHelper.CreateParameter("SubForeignCurrencyAmount", (object)this.Sub.ForeignCurrencyAmount));
			result.Add(ParameterHelper.CreateParameter("SubForeignCurrencyControlPrice", (object)this.Sub.ForeignCurrencyControlPrice));
			result.Add(ParameterHelper.CreateNullableParameter("EqpCurrencyAbbrev", this.Eqp.CurrencyAbbrev, 3));
			result.Add(ParameterHelper.CreateParameter("EqpForeignCurrencyPrice", (object)this.Eqp.ForeignCurrencyPrice));
			result.Add(ParameterHelper.CreateParameter("EqpForeignCurrencyAmount", (object)this.Eqp.ForeignCurrencyAmount));
			result.Add(ParameterHelper.CreateParameter("EqpForeignCurrencyControlPrice", (object)this.Eqp.ForeignCurrencyControlPrice));
			result.Add(ParameterHelper.CreateParameter("EqpManHours", (object)this.Eqp.ManHours));
			result.Add(ParameterHelper.CreateParameter("EqpCount", (object)this.Eqp.Count));
			result.Add(ParameterHelper.CreateNullableParameter("OthCurrencyAbbrev", this.Oth.CurrencyAbbrev, 3));
			result.Add(ParameterHelper.CreateParameter("OthForeignCurrencyPrice", (object)this.Oth.ForeignCurrencyPrice));
			result.Add(ParameterHelper.CreateParameter("OthForeignCurrencyAmount", (object)this.Oth.ForeignCurrencyAmount));
			result.Add(ParameterHelper.CreateParameter("OthForeignCurrencyControlPrice", (object)this.Oth.ForeignCurrencyControlPrice));
			result.Add(ParameterHelper.CreateParameter("TakeoffQuantity", (object)this.TakeoffQuantity));
			result.Add(ParameterHelper.CreateParameter("QuantityAdjustmentType", (object)this.QuantityAdjustmentType, 1));
			result.Add(ParameterHelper.CreateParameter("OriginalQuantity", (object)this.OriginalQuantity));
			result.Add(ParameterHelper.CreateParameter("QuantityIncluded", (object)this.QuantityIncluded));
			result.Add(ParameterHelper.CreateNullableParameter("Location", this.Location, 50));
			result.Add(ParameterHelper.CreateParameter("AuditDate", (object)this.AuditDate));
			result.Add(ParameterHelper.CreateNullableParameter("AssemblyId", this.AssemblyId));
			result.Add(ParameterHelper.CreateNullableParameter("AssemblyDetailId", this.AssemblyDetailId));
			result.Add(ParameterHelper.CreateParameter("LabConversionFactorAdjustmentType", (object)this.Lab.ConversionFactorAdjustmentType, 1));
			result.Add(ParameterHelper.CreateParameter("LabOriginalConversionFactor", (object)this.Lab.OriginalConversionFactor));
			result.Add(ParameterHelper.CreateParameter("TotalAdjustmentType", (object)this.TotalAdjustmentType, 1));
			result.Add(ParameterHelper.CreateParameter("TotalOriginalPrice", (object)this.TotalOriginalPrice));
			result.Add(ParameterHelper.CreateParameter("TotalOriginalAmt", (object)this.TotalOriginalAmt));
			result.Add(ParameterHelper.CreateNullableParameter("SubcontractorCompanyId", this.SubcontractorCompanyId));
			result.Add(ParameterHelper.CreateParameter("SubcontractorCompanySortAs", (object)this.SubcontractorCompanySortAs, 50));
			result.Add(ParameterHelper.CreateNullableParameter("VendorCompanyId", this.VendorCompanyId));
			result.Add(ParameterHelper.CreateParameter("VendorCompanySortAs", (object)this.VendorCompanySortAs, 50));
			result.Add(ParameterHelper.CreateNullableParameter("ParentDataSourceId", this.ParentDataSourceId));
			result.Add(ParameterHelper.CreateParameter("SequenceNumber", (object)this.SequenceNumber));
			result.Add(ParameterHelper.CreateParameter("LinkedUri", (object)this.LinkedUri, -1));
			result.Add(ParameterHelper.CreateNullableParameter("AlternateId", this.AlternateId));
			result.Add(ParameterHelper.CreateParameter("LabCurrencyConversionFactor", (object)this.Lab.CurrencyConversionFactor));
			result.Add(ParameterHelper.CreateParameter("MatCurrencyConversionFactor", (object)this.Mat.CurrencyConversionFactor));
			result.Add(ParameterHelper.CreateParameter("SubCurrencyConversionFactor", (object)this.Sub.CurrencyConversionFactor));
			result.Add(ParameterHelper.CreateParameter("EqpCurrencyConversionFactor", (object)this.Eqp.CurrencyConversionFactor));
			result.Add(ParameterHelper.CreateParameter("OthCurrencyConversionFactor", (object)this.Oth.CurrencyConversionFactor));
			result.Add(ParameterHelper.CreateParameter("EqpConversionFactorAdjustmentType", (object)this.Eqp.ConversionFactorAdjustmentType, 1));
			result.Add(ParameterHelper.CreateParameter("LabOriginalFactor", (object)this.Lab.OriginalFactor));
			result.Add(ParameterHelper.CreateParameter("MatOriginalFactor", (object)this.Mat.OriginalFactor));
			result.Add(ParameterHelper.CreateParameter("SubOriginalFactor", (object)this.Sub.OriginalFactor));
			result.Add(ParameterHelper.CreateParameter("EqpOriginalFactor", (object)this.Eqp.OriginalFactor));
			result.Add(ParameterHelper.CreateParameter("OthOriginalFactor", (object)this.Oth.OriginalFactor));
			result.Add(ParameterHelper.CreateParameter("EqpOriginalConversionFactor", (object)this.Eqp.OriginalConversionFactor));
			result.Add(ParameterHelper.CreateParameter("LabOriginalProductivityFactor", (object)this.Lab.OriginalProductivityFactor));
			result.Add(ParameterHelper.CreateParameter("EqpOriginalProductivityFactor", (object)this.Eqp.OriginalProductivityFactor));
			result.Add(ParameterHelper.CreateNullableParameter("LabPriceChangedDate", this.Lab.PriceChangedDate));
			result.Add(ParameterHelper.CreateNullableParameter("MatPriceChangedDate", this.Mat.PriceChangedDate));
			result.Add(ParameterHelper.CreateNullableParameter("SubPriceChangedDate", this.Sub.PriceChangedDate));
			result.Add(ParameterHelper.CreateNullableParameter("EqpPriceChangedDate", this.Eqp.PriceChangedDate));
			result.Add(ParameterHelper.CreateNullableParameter("OthPriceChangedDate", this.Oth.PriceChangedDate));
			result.Add(ParameterHelper.CreateParameter("SubPriceLink", (object)this.Sub.PriceLink));
			result.Add(ParameterHelper.CreateParameter("OthPriceLink", (object)this.Oth.PriceLink));
			result.Add(ParameterHelper.CreateParameter("RenlaVioDimensionProjectId", (object)this.RenlaVioDimensionProjectId));
			result.Add(ParameterHelper.CreateParameter("RenlaVioDimensionQuantityId", (object)this.RenlaVioDimensionQuantityId));
			result.Add(ParameterHelper.CreateParameter("RenlaVioDimensionVariableName", (object)this.RenlaVioDimensionVariableName, 70));

			return result;
		}

		internal StandardDBItemValues                   DeepCopyToStandardDB()
		{
			var                                         details = new StandardDBItemValues();
			this.Wbs.CopyTo(details.Wbs, 0);

			details.Id = this.Id;
			details.PhaseCode = this.PhaseCode;
			details.ItemCode = this.ItemCode;
			details.Description = this.Description;
			details.TakeoffUnitName = this.TakeoffUnitName;
			details.Formula = this.Formula;
			details.WastePercent = this.WastePercent;
			details.CategoryCodes = this.CategoryCodes;
			details.BomClass = this.BomClass;
			details.BomPosition = this.BomPosition;
			details.BomDescription = this.BomDescription;
			details.PriceUpdateCode = this.PriceUpdateCode;
			details.GroupPhase = this.GroupPhase;
			details.Note = this.Note;
			details.Lab.PriceLink = this.Lab.PriceLink;
			details.Mat.PriceLink = this.Mat.PriceLink;
			details.Eqp.PriceLink = this.Eqp.PriceLink;
			details.Lab.UseWaste = this.Lab.UseWaste;
			details.Lab.OrderUnitName = this.Lab.OrderUnitName;
			details.Lab.ConversionFactor = this.Lab.ConversionFactor;
			details.Lab.MultDiv = this.Lab.MultDiv;
			details.Lab.RoundDirection = this.Lab.RoundDirection;
			details.Lab.RoundUnit = this.Lab.RoundUnit;
			details.Lab.Price = this.Lab.Price;
			details.Lab.SubcategoryId = this.Lab.SubcategoryId;
			details.Lab.IsTaxable = this.Lab.IsTaxable;
			details.Lab.JcCostCode = this.Lab.JcCostCode;
			details.Lab.JcCategory = this.Lab.JcCategory;
			details.Lab.UnitsToJc = this.Lab.UnitsToJc;
			details.Mat.UseWaste = this.Mat.UseWaste;
			details.Mat.OrderUnitName = this.Mat.OrderUnitName;
			details.Mat.ConversionFactor = this.Mat.ConversionFactor;
			details.Mat.MultDiv = this.Mat.MultDiv;
			details.Mat.RoundDirection = this.Mat.RoundDirection;
			details.Mat.RoundUnit = this.Mat.RoundUnit;
			details.Mat.Price = this.Mat.Price;
			details.Mat.SubcategoryId = this.Mat.SubcategoryId;
			details.Mat.IsTaxable = this.Mat.IsTaxable;
			details.Mat.JcCostCode = this.Mat.JcCostCode;
			details.Mat.JcCategory = this.Mat.JcCategory;
			details.Mat.UnitsToJc = this.Mat.UnitsToJc;
			details.Sub.UseWaste = this.Sub.UseWaste;
			details.Sub.OrderUnitName = this.Sub.OrderUnitName;
			details.Sub.ConversionFactor = this.Sub.ConversionFactor;
			details.Sub.MultDiv = this.Sub.MultDiv;
			details.Sub.RoundDirection = this.Sub.RoundDirection;
			details.Sub.RoundUnit = this.Sub.RoundUnit;
			details.Sub.Price = this.Sub.Price;
			details.Sub.SubcategoryId = this.Sub.SubcategoryId;
			details.Sub.IsTaxable = this.Sub.IsTaxable;
			details.Sub.JcCostCode = this.Sub.JcCostCode;
			details.Sub.JcCategory = this.Sub.JcCategory;
			details.Sub.UnitsToJc = this.Sub.UnitsToJc;
			details.Eqp.UseWaste = this.Eqp.UseWaste;
			details.Eqp.OrderUnitName = this.Eqp.OrderUnitName;
			details.Eqp.ConversionFactor = this.Eqp.ConversionFactor;
			details.Eqp.MultDiv = this.Eqp.MultDiv;
			details.Eqp.RoundDirection = this.Eqp.RoundDirection;
			details.Eqp.RoundUnit = this.Eqp.RoundUnit;
			details.Eqp.Price = this.Eqp.Price;
			details.Eqp.SubcategoryId = this.Eqp.SubcategoryId;
			details.Eqp.IsTaxable = this.Eqp.IsTaxable;
			details.Eqp.JcCostCode = this.Eqp.JcCostCode;
			details.Eqp.JcCategory = this.Eqp.JcCategory;
			details.Eqp.UnitsToJc = this.Eqp.UnitsToJc;
			details.Oth.UseWaste = this.Oth.UseWaste;
			details.Oth.OrderUnitName = this.Oth.OrderUnitName;
			details.Oth.ConversionFactor = this.Oth.ConversionFactor;
			details.Oth.MultDiv = this.Oth.MultDiv;
			details.Oth.RoundDirection = this.Oth.RoundDirection;
			details.Oth.RoundUnit = this.Oth.RoundUnit;
			details.Oth.Price = this.Oth.Price;
			details.Oth.SubcategoryId = this.Oth.SubcategoryId;
			details.Oth.IsTaxable = this.Oth.IsTaxable;
			details.Oth.JcCostCode = this.Oth.JcCostCode;
			details.Oth.JcCategory = this.Oth.JcCategory;
			details.Oth.UnitsToJc = this.Oth.UnitsToJc;
			details.CrewId = this.CrewId;
			details.LinkedUri = this.LinkedUri;
			details.Lab.PriceChangedDate = this.Lab.PriceChangedDate;
			details.Mat.PriceChangedDate = this.Mat.PriceChangedDate;
			details.Sub.PriceChangedDate = this.Sub.PriceChangedDate;
			details.Eqp.PriceChangedDate = this.Eqp.PriceChangedDate;
			details.Oth.PriceChangedDate = this.Oth.PriceChangedDate;
			details.Sub.PriceLink = this.Sub.PriceLink;
			details.Oth.PriceLink = this.Oth.PriceLink;

			return details;
		}

		internal EstimateItemValues                     DeepCopyToEstimate()
		{
			var                                         details = new EstimateItemValues();

			this.Wbs.CopyTo(details.Wbs, 0);

			details.Id = this.Id;
			details.PhaseCode = this.PhaseCode;
			details.ItemCode = this.ItemCode;
			details.Description = this.Description;
			details.TakeoffUnitName = this.TakeoffUnitName;
			details.Formula = this.Formula;
			details.WastePercent = this.WastePercent;
			details.CategoryCodes = this.CategoryCodes;
			details.BomClass = this.BomClass;
			details.BomPosition = this.BomPosition;
			details.BomDescription = this.BomDescription;
			details.PriceUpdateCode = this.PriceUpdateCode;
			details.GroupPhase = this.GroupPhase;
			details.Note = this.Note;
			details.Lab.PriceLink = this.Lab.PriceLink;
			details.Mat.PriceLink = this.Mat.PriceLink;
			details.Eqp.PriceLink = this.Eqp.PriceLink;
			details.Lab.UseWaste = this.Lab.UseWaste;
			details.Lab.OrderUnitName = this.Lab.OrderUnitName;
			details.Lab.ConversionFactor = this.Lab.ConversionFactor;
			details.Lab.MultDiv = this.Lab.MultDiv;
			details.Lab.RoundDirection = this.Lab.RoundDirection;
			details.Lab.RoundUnit = this.Lab.RoundUnit;
			details.Lab.Price = this.Lab.Price;
			details.Lab.Amount = this.Lab.Amount;
			details.Lab.Included = this.Lab.Included;
			details.Lab.Lump = this.Lab.Lump;
			details.Lab.SubcategoryId = this.Lab.SubcategoryId;
			details.Lab.IsTaxable = this.Lab.IsTaxable;
			details.Lab.JcCostCode = this.Lab.JcCostCode;
			details.Lab.JcCategory = this.Lab.JcCategory;
			details.Lab.UnitsToJc = this.Lab.UnitsToJc;
			details.Lab.AdjustmentType = this.Lab.AdjustmentType;
			details.Lab.OriginalPrice = this.Lab.OriginalPrice;
			details.Lab.OriginalAmount = this.Lab.OriginalAmount;
			details.Lab.OriginalConversion = this.Lab.OriginalConversion;
			details.Lab.UnroundedPrice = this.Lab.UnroundedPrice;
			details.Lab.Factor = this.Lab.Factor;
			details.Mat.UseWaste = this.Mat.UseWaste;
			details.Mat.OrderUnitName = this.Mat.OrderUnitName;
			details.Mat.ConversionFactor = this.Mat.ConversionFactor;
			details.Mat.MultDiv = this.Mat.MultDiv;
			details.Mat.RoundDirection = this.Mat.RoundDirection;
			details.Mat.RoundUnit = this.Mat.RoundUnit;
			details.Mat.Price = this.Mat.Price;
			details.Mat.Amount = this.Mat.Amount;
			details.Mat.Included = this.Mat.Included;
			details.Mat.Lump = this.Mat.Lump;
			details.Mat.SubcategoryId = this.Mat.SubcategoryId;
			details.Mat.IsTaxable = this.Mat.IsTaxable;
			details.Mat.JcCostCode = this.Mat.JcCostCode;
			details.Mat.JcCategory = this.Mat.JcCategory;
			details.Mat.UnitsToJc = this.Mat.UnitsToJc;
			details.Mat.AdjustmentType = this.Mat.AdjustmentType;
			details.Mat.OriginalPrice = this.Mat.OriginalPrice;
			details.Mat.OriginalAmount = this.Mat.OriginalAmount;
			details.Mat.OriginalConversion = this.Mat.OriginalConversion;
			details.Mat.UnroundedPrice = this.Mat.UnroundedPrice;
			details.Mat.Factor = this.Mat.Factor;
			details.Sub.UseWaste = this.Sub.UseWaste;
			details.Sub.OrderUnitName = this.Sub.OrderUnitName;
			details.Sub.ConversionFactor = this.Sub.ConversionFactor;
			details.Sub.MultDiv = this.Sub.MultDiv;
			details.Sub.RoundDirection = this.Sub.RoundDirection;
			details.Sub.RoundUnit = this.Sub.RoundUnit;
			details.Sub.Price = this.Sub.Price;
			details.Sub.Amount = this.Sub.Amount;
			details.Sub.Included = this.Sub.Included;
			details.Sub.Lump = this.Sub.Lump;
			details.Sub.SubcategoryId = this.Sub.SubcategoryId;
			details.Sub.IsTaxable = this.Sub.IsTaxable;
			details.Sub.JcCostCode = this.Sub.JcCostCode;
			details.Sub.JcCategory = this.Sub.JcCategory;
			details.Sub.UnitsToJc = this.Sub.UnitsToJc;
			details.Sub.AdjustmentType = this.Sub.AdjustmentType;
			details.Sub.OriginalPrice = this.Sub.OriginalPrice;
			details.Sub.OriginalAmount = this.Sub.OriginalAmount;
			details.Sub.OriginalConversion = this.Sub.OriginalConversion;
			details.Sub.UnroundedPrice = this.Sub.UnroundedPrice;
			details.Sub.Factor = this.Sub.Factor;
			details.Eqp.UseWaste = this.Eqp.UseWaste;
			details.Eqp.OrderUnitName = this.Eqp.OrderUnitName;
			details.Eqp.ConversionFactor = this.Eqp.ConversionFactor;
			details.Eqp.MultDiv = this.Eqp.MultDiv;
			details.Eqp.RoundDirection = this.Eqp.RoundDirection;
			details.Eqp.RoundUnit = this.Eqp.RoundUnit;
			details.Eqp.Price = this.Eqp.Price;
			details.Eqp.Amount = this.Eqp.Amount;
			details.Eqp.Included = this.Eqp.Included;
			details.Eqp.Lump = this.Eqp.Lump;
			details.Eqp.SubcategoryId = this.Eqp.SubcategoryId;
			details.Eqp.IsTaxable = this.Eqp.IsTaxable;
			details.Eqp.JcCostCode = this.Eqp.JcCostCode;
			details.Eqp.JcCategory = this.Eqp.JcCategory;
			details.Eqp.UnitsToJc = this.Eqp.UnitsToJc;
			details.Eqp.AdjustmentType = this.Eqp.AdjustmentType;
			details.Eqp.OriginalPrice = this.Eqp.OriginalPrice;
			details.Eqp.OriginalAmount = this.Eqp.OriginalAmount;
			details.Eqp.OriginalConversion = this.Eqp.OriginalConversion;
			details.Eqp.UnroundedPrice = this.Eqp.UnroundedPrice;
			details.Eqp.Factor = this.Eqp.Factor;
			details.Oth.UseWaste = this.Oth.UseWaste;
			details.Oth.OrderUnitName = this.Oth.OrderUnitName;
			details.Oth.ConversionFactor = this.Oth.ConversionFactor;
			details.Oth.MultDiv = this.Oth.MultDiv;
			details.Oth.RoundDirection = this.Oth.RoundDirection;
			details.Oth.RoundUnit = this.Oth.RoundUnit;
			details.Oth.Price = this.Oth.Price;
			details.Oth.Amount = this.Oth.Amount;
			details.Oth.Included = this.Oth.Included;
			details.Oth.Lump = this.Oth.Lump;
			details.Oth.SubcategoryId = this.Oth.SubcategoryId;
			details.Oth.IsTaxable = this.Oth.IsTaxable;
			details.Oth.JcCostCode = this.Oth.JcCostCode;
			details.Oth.JcCategory = this.Oth.JcCategory;
			details.Oth.UnitsToJc = this.Oth.UnitsToJc;
			details.Oth.AdjustmentType = this.Oth.AdjustmentType;
			details.Oth.OriginalPrice = this.Oth.OriginalPrice;
			details.Oth.OriginalAmount = this.Oth.OriginalAmount;
			details.Oth.OriginalConversion = this.Oth.OriginalConversion;
			details.Oth.UnroundedPrice = this.Oth.UnroundedPrice;
			details.Oth.Factor = this.Oth.Factor;
			details.Lab.ProductivityFactor = this.Lab.ProductivityFactor;
			details.Eqp.ProductivityFactor = this.Eqp.ProductivityFactor;
			details.CrewId = this.CrewId;
			details.IsOneTimeCrew = this.IsOneTimeCrew;
			details.Lab.RateTableId = this.Lab.RateTableId;
			details.Eqp.RateTableId = this.Eqp.RateTableId;
			details.Lab.CrewTotalPrice = this.Lab.CrewTotalPrice;
			details.Lab.CrewBasePrice = this.Lab.CrewBasePrice;
			details.Eqp.CrewTotalPrice = this.Eqp.CrewTotalPrice;
			details.Eqp.CrewBasePrice = this.Eqp.CrewBasePrice;
			details.TakeoffAuditId = this.TakeoffAuditId;
			details.AssemblyName = this.AssemblyName;
			details.AssemblyOrdinality = this.AssemblyOrdinality;
			details.BidGroupId = this.BidGroupId;
			details.ModelId = this.ModelId;
			details.ModelName = this.ModelName;
			details.CombinedAssemblyId = this.CombinedAssemblyId;
			details.UpdateDatabase = this.UpdateDatabase;
			details.Lab.CurrencyAbbrev = this.Lab.CurrencyAbbrev;
			details.Lab.ForeignCurrencyPrice = this.Lab.ForeignCurrencyPrice;
			details.Lab.ForeignCurrencyAmount = this.Lab.ForeignCurrencyAmount;
			details.Lab.ForeignCurrencyControlPrice = this.Lab.ForeignCurrencyControlPrice;
			details.Lab.ManHours = this.Lab.ManHours;
			details.Lab.Count = this.Lab.Count;
			details.Mat.CurrencyAbbrev = this.Mat.CurrencyAbbrev;
			details.Mat.ForeignCurrencyPrice = this.Mat.ForeignCurrencyPrice;
			details.Mat.ForeignCurrencyAmount = this.Mat.ForeignCurrencyAmount;
			details.Mat.ForeignCurrencyControlPrice = this.Mat.ForeignCurrencyControlPrice;
			details.Sub.CurrencyAbbrev = this.Sub.CurrencyAbbrev;
			details.Sub.ForeignCurrencyPrice = this.Sub.ForeignCurrencyPrice;
			details.Sub.ForeignCurrencyAmount = this.Sub.ForeignCurrencyAmount;
			details.Sub.ForeignCurrencyControlPrice = this.Sub.ForeignCurrencyControlPrice;
			details.Eqp.CurrencyAbbrev = this.Eqp.CurrencyAbbrev;
			details.Eqp.ForeignCurrencyPrice = this.Eqp.ForeignCurrencyPrice;
			details.Eqp.ForeignCurrencyAmount = this.Eqp.ForeignCurrencyAmount;
			details.Eqp.ForeignCurrencyControlPrice = this.Eqp.ForeignCurrencyControlPrice;
			details.Eqp.ManHours = this.Eqp.ManHours;
			details.Eqp.Count = this.Eqp.Count;
			details.Oth.CurrencyAbbrev = this.Oth.CurrencyAbbrev;
			details.Oth.ForeignCurrencyPrice = this.Oth.ForeignCurrencyPrice;
			details.Oth.ForeignCurrencyAmount = this.Oth.ForeignCurrencyAmount;
			details.Oth.ForeignCurrencyControlPrice = this.Oth.ForeignCurrencyControlPrice;
			details.TakeoffQuantity = this.TakeoffQuantity;
			details.QuantityAdjustmentType = this.QuantityAdjustmentType;
			details.OriginalQuantity = this.OriginalQuantity;
			details.QuantityIncluded = this.QuantityIncluded;
			details.Location = this.Location;
			details.AuditDate = this.AuditDate;
			details.AssemblyId = this.AssemblyId;
			details.AssemblyDetailId = this.AssemblyDetailId;
			details.Lab.ConversionFactorAdjustmentType = this.Lab.ConversionFactorAdjustmentType;
			details.Lab.OriginalConversionFactor = this.Lab.OriginalConversionFactor;
			details.TotalAdjustmentType = this.TotalAdjustmentType;
			details.TotalOriginalPrice = this.TotalOriginalPrice;
			details.TotalOriginalAmt = this.TotalOriginalAmt;
			details.SubcontractorCompanyId = this.SubcontractorCompanyId;
			details.SubcontractorCompanySortAs = this.SubcontractorCompanySortAs;
			details.VendorCompanyId = this.VendorCompanyId;
			details.VendorCompanySortAs = this.VendorCompanySortAs;
			details.ParentDataSourceId = this.ParentDataSourceId;
			details.SequenceNumber = this.SequenceNumber;
			details.LinkedUri = this.LinkedUri;
			details.AlternateId = this.AlternateId;
			details.Lab.CurrencyConversionFactor = this.Lab.CurrencyConversionFactor;
			details.Mat.CurrencyConversionFactor = this.Mat.CurrencyConversionFactor;
			details.Sub.CurrencyConversionFactor = this.Sub.CurrencyConversionFactor;
			details.Eqp.CurrencyConversionFactor = this.Eqp.CurrencyConversionFactor;
			details.Oth.CurrencyConversionFactor = this.Oth.CurrencyConversionFactor;
			details.Eqp.ConversionFactorAdjustmentType = this.Eqp.ConversionFactorAdjustmentType;
			details.Lab.OriginalFactor = this.Lab.OriginalFactor;
			details.Mat.OriginalFactor = this.Mat.OriginalFactor;
			details.Sub.OriginalFactor = this.Sub.OriginalFactor;
			details.Eqp.OriginalFactor = this.Eqp.OriginalFactor;
			details.Oth.OriginalFactor = this.Oth.OriginalFactor;
			details.Eqp.OriginalConversionFactor = this.Eqp.OriginalConversionFactor;
			details.Lab.OriginalProductivityFactor = this.Lab.OriginalProductivityFactor;
			details.Eqp.OriginalProductivityFactor = this.Eqp.OriginalProductivityFactor;
			details.Lab.PriceChangedDate = this.Lab.PriceChangedDate;
			details.Mat.PriceChangedDate = this.Mat.PriceChangedDate;
			details.Sub.PriceChangedDate = this.Sub.PriceChangedDate;
			details.Eqp.PriceChangedDate = this.Eqp.PriceChangedDate;
			details.Oth.PriceChangedDate = this.Oth.PriceChangedDate;
			details.Sub.PriceLink = this.Sub.PriceLink;
			details.Oth.PriceLink = this.Oth.PriceLink;
			details.RenlaVioDimensionProjectId = this.RenlaVioDimensionProjectId;
			details.RenlaVioDimensionQuantityId = this.RenlaVioDimensionQuantityId;
			details.RenlaVioDimensionVariableName = this.RenlaVioDimensionVariableName;

			return details;
		}

		internal bool                                   ValuesEqual(EstimateItemValues other)
		{
			return ReferenceEquals(this, other)
				||
				(
				other != null
				&&
				this.Id == other.Id
				&&
				this.PhaseCode == other.PhaseCode
				&&
				this.ItemCode == other.ItemCode
				&&
				this.Description == other.Description
				&&
				this.TakeoffUnitName == other.TakeoffUnitName
				&&
				this.Formula == other.Formula
				&&
				this.WastePercent == other.WastePercent
				&&
				this.CategoryCodes == other.CategoryCodes
				&&
				this.BomClass == other.BomClass
				&&
				this.BomPosition == other.BomPosition
				&&
				this.BomDescription == other.BomDescription
				&&
				this.PriceUpdateCode == other.PriceUpdateCode
				&&
				this.Wbs[0] == other.Wbs[0]
				&&
				this.Wbs[1] == other.Wbs[1]
				&&
				this.Wbs[2] == other.Wbs[2]
				&&
				this.Wbs[3] == other.Wbs[3]
				&&
				this.Wbs[4] == other.Wbs[4]
				&&
				this.Wbs[5] == other.Wbs[5]
				&&
				this.Wbs[6] == other.Wbs[6]
				&&
				this.Wbs[7] == other.Wbs[7]
				&&
				this.Wbs[8] == other.Wbs[8]
				&&
				this.Wbs[9] == other.Wbs[9]
				&&
				this.Wbs[10] == other.Wbs[10]
				&&
				this.Wbs[11] == other.Wbs[11]
				&&
				this.Wbs[12] == other.Wbs[12]
				&&
				this.Wbs[13] == other.Wbs[13]
				&&
				this.Wbs[14] == other.Wbs[14]
				&&
				this.Wbs[15] == other.Wbs[15]
				&&
				this.Wbs[16] == other.Wbs[16]
				&&
				this.Wbs[17] == other.Wbs[17]
				&&
				this.Wbs[18] == other.Wbs[18]
				&&
				this.Wbs[19] == other.Wbs[19]
				&&
				this.Wbs[20] == other.Wbs[20]
				&&
				this.Wbs[21] == other.Wbs[21]
				&&
				this.Wbs[22] == other.Wbs[22]
				&&
				this.Wbs[23] == other.Wbs[23]
				&&
				this.Wbs[24] == other.Wbs[24]
				&&
				this.Wbs[25] == other.Wbs[25]
				&&
				this.Wbs[26] == other.Wbs[26]
				&&
				this.Wbs[27] == other.Wbs[27]
				&&
				this.Wbs[28] == other.Wbs[28]
				&&
				this.Wbs[29] == other.Wbs[29]
				&&
				this.Wbs[30] == other.Wbs[30]
				&&
				this.Wbs[31] == other.Wbs[31]
				&&
				this.Wbs[32] == other.Wbs[32]
				&&
				this.Wbs[33] == other.Wbs[33]
				&&
				this.Wbs[34] == other.Wbs[34]
				&&
				this.Wbs[35] == other.Wbs[35]
				&&
				this.Wbs[36] == other.Wbs[36]
				&&
				this.Wbs[37] == other.Wbs[37]
				&&
				this.Wbs[38] == other.Wbs[38]
				&&
				this.Wbs[39] == other.Wbs[39]
				&&
				this.GroupPhase == other.GroupPhase
				&&
				this.Note == other.Note
				&&
				this.Lab.PriceLink == other.Lab.PriceLink
				&&
				this.Mat.PriceLink == other.Mat.PriceLink
				&&
				this.Eqp.PriceLink == other.Eqp.PriceLink
				&&
				this.Lab.UseWaste == other.Lab.UseWaste
				&&
				this.Lab.OrderUnitName == other.Lab.OrderUnitName
				&&
				this.Lab.ConversionFactor.Equals(other.Lab.ConversionFactor)
				&&
				this.Lab.MultDiv == other.Lab.MultDiv
				&&
				this.Lab.RoundDirection == other.Lab.RoundDirection
				&&
				this.Lab.RoundUnit.Equals(other.Lab.RoundUnit)
				&&
				this.Lab.Price.Equals(other.Lab.Price)
				&&
				this.Lab.Amount.Equals(other.Lab.Amount)
				&&
				this.Lab.Included == other.Lab.Included
				&&
				this.Lab.Lump == other.Lab.Lump
				&&
				this.Lab.SubcategoryId == other.Lab.SubcategoryId
				&&
				this.Lab.IsTaxable == other.Lab.IsTaxable
				&&
				this.Lab.JcCostCode == other.Lab.JcCostCode
				&&
				this.Lab.JcCategory == other.Lab.JcCategory
				&&
				this.Lab.UnitsToJc == other.Lab.UnitsToJc
				&&
				this.Lab.AdjustmentType == other.Lab.AdjustmentType
				&&
				this.Lab.OriginalPrice.Equals(other.Lab.OriginalPrice)
				&&
				this.Lab.OriginalAmount.Equals(other.Lab.OriginalAmount)
				&&
				this.Lab.OriginalConversion.Equals(other.Lab.OriginalConversion)
				&&
				this.Lab.UnroundedPrice.Equals(other.Lab.UnroundedPrice)
				&&
				this.Lab.Factor.Equals(other.Lab.Factor)
				&&
				this.Mat.UseWaste == other.Mat.UseWaste
				&&
				this.Mat.OrderUnitName == other.Mat.OrderUnitName
				&&
				this.Mat.ConversionFactor.Equals(other.Mat.ConversionFactor)
				&&
				this.Mat.MultDiv == other.Mat.MultDiv
				&&
				this.Mat.RoundDirection == other.Mat.RoundDirection
				&&
				this.Mat.RoundUnit.Equals(other.Mat.RoundUnit)
				&&
				this.Mat.Price.Equals(other.Mat.Price)
				&&
				this.Mat.Amount.Equals(other.Mat.Amount)
				&&
				this.Mat.Included == other.Mat.Included
				&&
				this.Mat.Lump == other.Mat.Lump
				&&
				this.Mat.SubcategoryId == other.Mat.SubcategoryId
				&&
				this.Mat.IsTaxable == other.Mat.IsTaxable
				&&
				this.Mat.JcCostCode == other.Mat.JcCostCode
				&&
				this.Mat.JcCategory == other.Mat.JcCategory
				&&
				this.Mat.UnitsToJc == other.Mat.UnitsToJc
				&&
				this.Mat.AdjustmentType == other.Mat.AdjustmentType
				&&
				this.Mat.OriginalPrice.Equals(other.Mat.OriginalPrice)
				&&
				this.Mat.OriginalAmount.Equals(other.Mat.OriginalAmount)
				&&
				this.Mat.OriginalConversion.Equals(other.Mat.OriginalConversion)
				&&
				this.Mat.UnroundedPrice.Equals(other.Mat.UnroundedPrice)
				&&
				this.Mat.Factor.Equals(other.Mat.Factor)
				&&
				this.Sub.UseWaste == other.Sub.UseWaste
				&&
				this.Sub.OrderUnitName == other.Sub.OrderUnitName
				&&
				this.Sub.ConversionFactor.Equals(other.Sub.ConversionFactor)
				&&
				this.Sub.MultDiv == other.Sub.MultDiv
				&&
				this.Sub.RoundDirection == other.Sub.RoundDirection
				&&
				this.Sub.RoundUnit.Equals(other.Sub.RoundUnit)
				&&
				this.Sub.Price.Equals(other.Sub.Price)
				&&
				this.Sub.Amount.Equals(other.Sub.Amount)
				&&
				this.Sub.Included == other.Sub.Included
				&&
				this.Sub.Lump == other.Sub.Lump
				&&
				this.Sub.SubcategoryId == other.Sub.SubcategoryId
				&&
				this.Sub.IsTaxable == other.Sub.IsTaxable
				&&
				this.Sub.JcCostCode == other.Sub.JcCostCode
				&&
				this.Sub.JcCategory == other.Sub.JcCategory
				&&
				this.Sub.UnitsToJc == other.Sub.UnitsToJc
				&&
				this.Sub.AdjustmentType == other.Sub.AdjustmentType
				&&
				this.Sub.OriginalPrice.Equals(other.Sub.OriginalPrice)
				&&
				this.Sub.OriginalAmount.Equals(other.Sub.OriginalAmount)
				&&
				this.Sub.OriginalConversion.Equals(other.Sub.OriginalConversion)
				&&
				this.Sub.UnroundedPrice.Equals(other.Sub.UnroundedPrice)
				&&
				this.Sub.Factor.Equals(other.Sub.Factor)
				&&
				this.Eqp.UseWaste == other.Eqp.UseWaste
				&&
				this.Eqp.OrderUnitName == other.Eqp.OrderUnitName
				&&
				this.Eqp.ConversionFactor.Equals(other.Eqp.ConversionFactor)
				&&
				this.Eqp.MultDiv == other.Eqp.MultDiv
				&&
				this.Eqp.RoundDirection == other.Eqp.RoundDirection
				&&
				this.Eqp.RoundUnit.Equals(other.Eqp.RoundUnit)
				&&
				this.Eqp.Price.Equals(other.Eqp.Price)
				&&
				this.Eqp.Amount.Equals(other.Eqp.Amount)
				&&
				this.Eqp.Included == other.Eqp.Included
				&&
				this.Eqp.Lump == other.Eqp.Lump
				&&
				this.Eqp.SubcategoryId == other.Eqp.SubcategoryId
				&&
				this.Eqp.IsTaxable == other.Eqp.IsTaxable
				&&
				this.Eqp.JcCostCode == other.Eqp.JcCostCode
				&&
				this.Eqp.JcCategory == other.Eqp.JcCategory
				&&
				this.Eqp.UnitsToJc == other.Eqp.UnitsToJc
				&&
				this.Eqp.AdjustmentType == other.Eqp.AdjustmentType
				&&
				this.Eqp.OriginalPrice.Equals(other.Eqp.OriginalPrice)
				&&
				this.Eqp.OriginalAmount.Equals(other.Eqp.OriginalAmount)
				&&
				this.Eqp.OriginalConversion.Equals(other.Eqp.OriginalConversion)
				&&
				this.Eqp.UnroundedPrice.Equals(other.Eqp.UnroundedPrice)
				&&
				this.Eqp.Factor.Equals(other.Eqp.Factor)
				&&
				this.Oth.UseWaste == other.Oth.UseWaste
				&&
				this.Oth.OrderUnitName == other.Oth.OrderUnitName
				&&
				this.Oth.ConversionFactor.Equals(other.Oth.ConversionFactor)
				&&
				this.Oth.MultDiv == other.Oth.MultDiv
				&&
				this.Oth.RoundDirection == other.Oth.RoundDirection
				&&
				this.Oth.RoundUnit.Equals(other.Oth.RoundUnit)
				&&
				this.Oth.Price.Equals(other.Oth.Price)
				&&
				this.Oth.Amount.Equals(other.Oth.Amount)
				&&
				this.Oth.Included == other.Oth.Included
				&&
				this.Oth.Lump == other.Oth.Lump
				&&
				this.Oth.SubcategoryId == other.Oth.SubcategoryId
				&&
				this.Oth.IsTaxable == other.Oth.IsTaxable
				&&
				this.Oth.JcCostCode == other.Oth.JcCostCode
				&&
				this.Oth.JcCategory == other.Oth.JcCategory
				&&
				this.Oth.UnitsToJc == other.Oth.UnitsToJc
				&&
				this.Oth.AdjustmentType == other.Oth.AdjustmentType
				&&
				this.Oth.OriginalPrice.Equals(other.Oth.OriginalPrice)
				&&
				this.Oth.OriginalAmount.Equals(other.Oth.OriginalAmount)
				&&
				this.Oth.OriginalConversion.Equals(other.Oth.OriginalConversion)
				&&
				this.Oth.UnroundedPrice.Equals(other.Oth.UnroundedPrice)
				&&
				this.Oth.Factor.Equals(other.Oth.Factor)
				&&
				this.Lab.ProductivityFactor.Equals(other.Lab.ProductivityFactor)
				&&
				this.Eqp.ProductivityFactor.Equals(other.Eqp.ProductivityFactor)
				&&
				this.CrewId == other.CrewId
				&&
				this.IsOneTimeCrew == other.IsOneTimeCrew
				&&
				this.Lab.RateTableId == other.Lab.RateTableId
				&&
				this.Eqp.RateTableId == other.Eqp.RateTableId
				&&
				this.Lab.CrewTotalPrice.Equals(other.Lab.CrewTotalPrice)
				&&
				this.Lab.CrewBasePrice.Equals(other.Lab.CrewBasePrice)
				&&
				this.Eqp.CrewTotalPrice.Equals(other.Eqp.CrewTotalPrice)
				&&
				this.Eqp.CrewBasePrice.Equals(other.Eqp.CrewBasePrice)
				&&
				this.TakeoffAuditId == other.TakeoffAuditId
				&&
				this.AssemblyName == other.AssemblyName
				&&
				this.AssemblyOrdinality == other.AssemblyOrdinality
				&&
				this.BidGroupId == other.BidGroupId
				&&
				this.ModelId == other.ModelId
				&&
				this.ModelName == other.ModelName
				&&
				this.CombinedAssemblyId == other.CombinedAssemblyId
				&&
				this.UpdateDatabase == other.UpdateDatabase
				&&
				this.Lab.CurrencyAbbrev == other.Lab.CurrencyAbbrev
				&&
				this.Lab.ForeignCurrencyPrice.Equals(other.Lab.ForeignCurrencyPrice)
				&&
				this.Lab.ForeignCurrencyAmount.Equals(other.Lab.ForeignCurrencyAmount)
				&&
				this.Lab.ForeignCurrencyControlPrice == other.Lab.ForeignCurrencyControlPrice
				&&
				this.Lab.ManHours.Equals(other.Lab.ManHours)
				&&
				this.Lab.Count.Equals(other.Lab.Count)
				&&
				this.Mat.CurrencyAbbrev == other.Mat.CurrencyAbbrev
				&&
				this.Mat.ForeignCurrencyPrice.Equals(other.Mat.ForeignCurrencyPrice)
				&&
				this.Mat.ForeignCurrencyAmount.Equals(other.Mat.ForeignCurrencyAmount)
				&&
				this.Mat.ForeignCurrencyControlPrice == other.Mat.ForeignCurrencyControlPrice
				&&
				this.Sub.CurrencyAbbrev == other.Sub.CurrencyAbbrev
				&&
				this.Sub.ForeignCurrencyPrice.Equals(other.Sub.ForeignCurrencyPrice)
				&&
				this.Sub.ForeignCurrencyAmount.Equals(other.Sub.ForeignCurrencyAmount)
				&&
				this.Sub.ForeignCurrencyControlPrice == other.Sub.ForeignCurrencyControlPrice
				&&
				this.Eqp.CurrencyAbbrev == other.Eqp.CurrencyAbbrev
				&&
				this.Eqp.ForeignCurrencyPrice.Equals(other.Eqp.ForeignCurrencyPrice)
				&&
				this.Eqp.ForeignCurrencyAmount.Equals(other.Eqp.ForeignCurrencyAmount)
				&&
				this.Eqp.ForeignCurrencyControlPrice == other.Eqp.ForeignCurrencyControlPrice
				&&
				this.Eqp.ManHours.Equals(other.Eqp.ManHours)
				&&
				this.Eqp.Count.Equals(other.Eqp.Count)
				&&
				this.Oth.CurrencyAbbrev == other.Oth.CurrencyAbbrev
				&&
				this.Oth.ForeignCurrencyPrice.Equals(other.Oth.ForeignCurrencyPrice)
				&&
				this.Oth.ForeignCurrencyAmount.Equals(other.Oth.ForeignCurrencyAmount)
				&&
				this.Oth.ForeignCurrencyControlPrice == other.Oth.ForeignCurrencyControlPrice
				&&
				this.TakeoffQuantity.Equals(other.TakeoffQuantity)
				&&
				this.QuantityAdjustmentType == other.QuantityAdjustmentType
				&&
				this.OriginalQuantity.Equals(other.OriginalQuantity)
				&&
				this.QuantityIncluded == other.QuantityIncluded
				&&
				this.Location == other.Location
				&&
				this.AuditDate == other.AuditDate
				&&
				this.AssemblyId == other.AssemblyId
				&&
				this.AssemblyDetailId == other.AssemblyDetailId
				&&
				this.Lab.ConversionFactorAdjustmentType == other.Lab.ConversionFactorAdjustmentType
				&&
				this.Lab.OriginalConversionFactor.Equals(other.Lab.OriginalConversionFactor)
				&&
				this.TotalAdjustmentType == other.TotalAdjustmentType
				&&
				this.TotalOriginalPrice.Equals(other.TotalOriginalPrice)
				&&
				this.TotalOriginalAmt.Equals(other.TotalOriginalAmt)
				&&
				this.SubcontractorCompanyId == other.SubcontractorCompanyId
				&&
				this.SubcontractorCompanySortAs == other.SubcontractorCompanySortAs
				&&
				this.VendorCompanyId == other.VendorCompanyId
				&&
				this.VendorCompanySortAs == other.VendorCompanySortAs
				&&
				this.ParentDataSourceId == other.ParentDataSourceId
				&&
				this.SequenceNumber == other.SequenceNumber
				&&
				this.LinkedUri == other.LinkedUri
				&&
				this.AlternateId == other.AlternateId
				&&
				this.Lab.CurrencyConversionFactor.Equals(other.Lab.CurrencyConversionFactor)
				&&
				this.Mat.CurrencyConversionFactor.Equals(other.Mat.CurrencyConversionFactor)
				&&
				this.Sub.CurrencyConversionFactor.Equals(other.Sub.CurrencyConversionFactor)
				&&
				this.Eqp.CurrencyConversionFactor.Equals(other.Eqp.CurrencyConversionFactor)
				&&
				this.Oth.CurrencyConversionFactor.Equals(other.Oth.CurrencyConversionFactor)
				&&
				this.Eqp.ConversionFactorAdjustmentType == other.Eqp.ConversionFactorAdjustmentType
				&&
				this.Lab.OriginalFactor.Equals(other.Lab.OriginalFactor)
				&&
				this.Mat.OriginalFactor.Equals(other.Mat.OriginalFactor)
				&&
				this.Sub.OriginalFactor.Equals(other.Sub.OriginalFactor)
				&&
				this.Eqp.OriginalFactor.Equals(other.Eqp.OriginalFactor)
				&&
				this.Oth.OriginalFactor.Equals(other.Oth.OriginalFactor)
				&&
				this.Eqp.OriginalConversionFactor.Equals(other.Eqp.OriginalConversionFactor)
				&&
				this.Lab.OriginalProductivityFactor.Equals(other.Lab.OriginalProductivityFactor)
				&&
				this.Eqp.OriginalProductivityFactor.Equals(other.Eqp.OriginalProductivityFactor)
				&&
				this.Lab.PriceChangedDate == other.Lab.PriceChangedDate
				&&
				this.Mat.PriceChangedDate == other.Mat.PriceChangedDate
				&&
				this.Sub.PriceChangedDate == other.Sub.PriceChangedDate
				&&
				this.Eqp.PriceChangedDate == other.Eqp.PriceChangedDate
				&&
				this.Oth.PriceChangedDate == other.Oth.PriceChangedDate
				&&
				this.Sub.PriceLink == other.Sub.PriceLink
				&&
				this.Oth.PriceLink == other.Oth.PriceLink
				&&
				this.RenlaVioDimensionProjectId == other.RenlaVioDimensionProjectId
				&&
				this.RenlaVioDimensionQuantityId == other.RenlaVioDimensionQuantityId
				&&
				this.RenlaVioDimensionVariableName == other.RenlaVioDimensionVariableName
				);
		}
	}
}
