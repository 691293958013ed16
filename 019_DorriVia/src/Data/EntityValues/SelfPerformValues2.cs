using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
	[GeneratedCode("Human Values Generator", "1.0.0.0")]
	internal sealed class SelfPerformValues2
	{
		internal const string TableName = "SelfPerform";
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_SelfPerform_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_SelfPerform_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";
		internal const string SelfPerformIdColumnName = "SelfPerformId";

		internal int Id;
		internal int ItemId;
		internal string SelfPerformCategories = string.Empty;
		internal SelfPerformCategoryValues Eqp = new SelfPerformCategoryValues();
		internal SelfPerformCategoryValues Lab = new SelfPerformCategoryValues();
		internal SelfPerformCategoryValues Mat = new SelfPerformCategoryValues();
		internal SelfPerformCategoryValues Oth = new SelfPerformCategoryValues();
		internal SelfPerformCategoryValues Sub = new SelfPerformCategoryValues();

		internal static SelfPerformValues2 EstimateDBRead(IDataRecord reader)
		{
			var entity = new SelfPerformValues2();
			entity.Id = reader.GetInt32(0);
			entity.ItemId = reader.GetInt32(1);
			entity.SelfPerformCategories = reader.GetString(2).TrimEnd();
			entity.Lab.Productivity = reader.GetDouble(3);
			entity.Lab.Price = reader.GetDouble(4);
			entity.Lab.Amount = reader.GetDouble(5);
			entity.Lab.Lump = reader.GetBoolean(6);
			entity.Lab.MultDiv = reader.GetString(7).TrimEnd();
			if (!reader.IsDBNull(8)) entity.Lab.Unit = reader.GetString(8).TrimEnd();
			if (!reader.IsDBNull(9)) entity.Lab.CurrencyAbbrev = reader.GetString(9).TrimEnd();
			entity.Lab.CurrencyPrice = reader.GetDouble(10);
			entity.Lab.CurrencyAmount = reader.GetDouble(11);
			entity.Lab.IsForeignCurrencyControl = reader.GetBoolean(12);
			entity.Mat.Productivity = reader.GetDouble(13);
			entity.Mat.Price = reader.GetDouble(14);
			entity.Mat.Amount = reader.GetDouble(15);
			entity.Mat.Lump = reader.GetBoolean(16);
			entity.Mat.MultDiv = reader.GetString(17).TrimEnd();
			if (!reader.IsDBNull(18)) entity.Mat.Unit = reader.GetString(18).TrimEnd();
			if (!reader.IsDBNull(19)) entity.Mat.CurrencyAbbrev = reader.GetString(19).TrimEnd();
			entity.Mat.CurrencyPrice = reader.GetDouble(20);
			entity.Mat.CurrencyAmount = reader.GetDouble(21);
			entity.Mat.IsForeignCurrencyControl = reader.GetBoolean(22);
			entity.Sub.Productivity = reader.GetDouble(23);
			entity.Sub.Price = reader.GetDouble(24);
			entity.Sub.Amount = reader.GetDouble(25);
			entity.Sub.Lump = reader.GetBoolean(26);
			entity.Sub.MultDiv = reader.GetString(27).TrimEnd();
			if (!reader.IsDBNull(28)) entity.Sub.Unit = reader.GetString(28).TrimEnd();
			if (!reader.IsDBNull(29)) entity.Sub.CurrencyAbbrev = reader.GetString(29).TrimEnd();
			entity.Sub.CurrencyPrice = reader.GetDouble(30);
			entity.Sub.CurrencyAmount = reader.GetDouble(31);
			entity.Sub.IsForeignCurrencyControl = reader.GetBoolean(32);
			entity.Eqp.Productivity = reader.GetDouble(33);
			entity.Eqp.Price = reader.GetDouble(34);
			entity.Eqp.Amount = reader.GetDouble(35);
			entity.Eqp.Lump = reader.GetBoolean(36);
			entity.Eqp.MultDiv = reader.GetString(37).TrimEnd();
			if (!reader.IsDBNull(38)) entity.Eqp.Unit = reader.GetString(38).TrimEnd();
			if (!reader.IsDBNull(39)) entity.Eqp.CurrencyAbbrev = reader.GetString(39).TrimEnd();
			entity.Eqp.CurrencyPrice = reader.GetDouble(40);
			entity.Eqp.CurrencyAmount = reader.GetDouble(41);
			entity.Eqp.IsForeignCurrencyControl = reader.GetBoolean(42);
			entity.Oth.Productivity = reader.GetDouble(43);
			entity.Oth.Price = reader.GetDouble(44);
			entity.Oth.Amount = reader.GetDouble(45);
			entity.Oth.Lump = reader.GetBoolean(46);
			entity.Oth.MultDiv = reader.GetString(47).TrimEnd();
			if (!reader.IsDBNull(48)) entity.Oth.Unit = reader.GetString(48).TrimEnd();
			if (!reader.IsDBNull(49)) entity.Oth.CurrencyAbbrev = reader.GetString(49).TrimEnd();
			entity.Oth.CurrencyPrice = reader.GetDouble(50);
			entity.Oth.CurrencyAmount = reader.GetDouble(51);
			entity.Oth.IsForeignCurrencyControl = reader.GetBoolean(52);
			entity.Lab.CurrencyConversionFactor = reader.GetDouble(53);
			entity.Mat.CurrencyConversionFactor = reader.GetDouble(54);
			entity.Sub.CurrencyConversionFactor = reader.GetDouble(55);
			entity.Eqp.CurrencyConversionFactor = reader.GetDouble(56);
			entity.Oth.CurrencyConversionFactor = reader.GetDouble(57);
			return entity;
		}

		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			var parameters = new List<DbParameter>(60);
			if (!isInsert) parameters.Add(ParameterHelper.CreateParameter(SelfPerformIdColumnName, Id));
			parameters.Add(ParameterHelper.CreateParameter("ItemId", ItemId));
			parameters.Add(ParameterHelper.CreateParameter("SelfPerformCategories", SelfPerformCategories, 5));
			parameters.Add(ParameterHelper.CreateParameter("LabProductivity", Lab.Productivity));
			parameters.Add(ParameterHelper.CreateParameter("LabPrice", Lab.Price));
			parameters.Add(ParameterHelper.CreateParameter("LabAmount", Lab.Amount));
			parameters.Add(ParameterHelper.CreateParameter("LabLump", Lab.Lump));
			parameters.Add(ParameterHelper.CreateParameter("LabMultDiv", Lab.MultDiv, 1));
			parameters.Add(ParameterHelper.CreateNullableParameter("LabUnit", Lab.Unit, 8));
			parameters.Add(ParameterHelper.CreateNullableParameter("LabCurrencyAbbrev", Lab.CurrencyAbbrev, 3));
			parameters.Add(ParameterHelper.CreateParameter("LabCurrencyPrice", Lab.CurrencyPrice));
			parameters.Add(ParameterHelper.CreateParameter("LabCurrencyAmount", Lab.CurrencyAmount));
			parameters.Add(ParameterHelper.CreateParameter("IsLabForeignCurrencyControl", Lab.IsForeignCurrencyControl));
			parameters.Add(ParameterHelper.CreateParameter("MatProductivity", Mat.Productivity));
			parameters.Add(ParameterHelper.CreateParameter("MatPrice", Mat.Price));
			parameters.Add(ParameterHelper.CreateParameter("MatAmount", Mat.Amount));
			parameters.Add(ParameterHelper.CreateParameter("MatLump", Mat.Lump));
			parameters.Add(ParameterHelper.CreateParameter("MatMultDiv", Mat.MultDiv, 1));
			parameters.Add(ParameterHelper.CreateNullableParameter("MatUnit", Mat.Unit, 8));
			parameters.Add(ParameterHelper.CreateNullableParameter("MatCurrencyAbbrev", Mat.CurrencyAbbrev, 3));
			parameters.Add(ParameterHelper.CreateParameter("MatCurrencyPrice", Mat.CurrencyPrice));
			parameters.Add(ParameterHelper.CreateParameter("MatCurrencyAmount", Mat.CurrencyAmount));
			parameters.Add(ParameterHelper.CreateParameter("IsMatForeignCurrencyControl", Mat.IsForeignCurrencyControl));
			parameters.Add(ParameterHelper.CreateParameter("SubProductivity", Sub.Productivity));
			parameters.Add(ParameterHelper.CreateParameter("SubPrice", Sub.Price));
			parameters.Add(ParameterHelper.CreateParameter("SubAmount", Sub.Amount));
			parameters.Add(ParameterHelper.CreateParameter("SubLump", Sub.Lump));
			parameters.Add(ParameterHelper.CreateParameter("SubMultDiv", Sub.MultDiv, 1));
			parameters.Add(ParameterHelper.CreateNullableParameter("SubUnit", Sub.Unit, 8));
			parameters.Add(ParameterHelper.CreateNullableParameter("SubCurrencyAbbrev", Sub.CurrencyAbbrev, 3));
			parameters.Add(ParameterHelper.CreateParameter("SubCurrencyPrice", Sub.CurrencyPrice));
			parameters.Add(ParameterHelper.CreateParameter("SubCurrencyAmount", Sub.CurrencyAmount));
			parameters.Add(ParameterHelper.CreateParameter("IsSubForeignCurrencyControl", Sub.IsForeignCurrencyControl));
			parameters.Add(ParameterHelper.CreateParameter("EqpProductivity", Eqp.Productivity));
			parameters.Add(ParameterHelper.CreateParameter("EqpPrice", Eqp.Price));
			parameters.Add(ParameterHelper.CreateParameter("EqpAmount", Eqp.Amount));
			parameters.Add(ParameterHelper.CreateParameter("EqpLump", Eqp.Lump));
			parameters.Add(ParameterHelper.CreateParameter("EqpMultDiv", Eqp.MultDiv, 1));
			parameters.Add(ParameterHelper.CreateNullableParameter("EqpUnit", Eqp.Unit, 8));
			parameters.Add(ParameterHelper.CreateNullableParameter("EqpCurrencyAbbrev", Eqp.CurrencyAbbrev, 3));
			parameters.Add(ParameterHelper.CreateParameter("EqpCurrencyPrice", Eqp.CurrencyPrice));
			parameters.Add(ParameterHelper.CreateParameter("EqpCurrencyAmount", Eqp.CurrencyAmount));
			parameters.Add(ParameterHelper.CreateParameter("IsEqpForeignCurrencyControl", Eqp.IsForeignCurrencyControl));
			parameters.Add(ParameterHelper.CreateParameter("OthProductivity", Oth.Productivity));
			parameters.Add(ParameterHelper.CreateParameter("OthPrice", Oth.Price));
			parameters.Add(ParameterHelper.CreateParameter("OthAmount", Oth.Amount));
			parameters.Add(ParameterHelper.CreateParameter("OthLump", Oth.Lump));
			parameters.Add(ParameterHelper.CreateParameter("OthMultDiv", Oth.MultDiv, 1));
			parameters.Add(ParameterHelper.CreateNullableParameter("OthUnit", Oth.Unit, 8));
			parameters.Add(ParameterHelper.CreateNullableParameter("OthCurrencyAbbrev", Oth.CurrencyAbbrev, 3));
			parameters.Add(ParameterHelper.CreateParameter("OthCurrencyPrice", Oth.CurrencyPrice));
			parameters.Add(ParameterHelper.CreateParameter("OthCurrencyAmount", Oth.CurrencyAmount));
			parameters.Add(ParameterHelper.CreateParameter("IsOthForeignCurrencyControl", Oth.IsForeignCurrencyControl));
			parameters.Add(ParameterHelper.CreateParameter("LabCurrencyConversionFactor", Lab.CurrencyConversionFactor));
			parameters.Add(ParameterHelper.CreateParameter("MatCurrencyConversionFactor", Mat.CurrencyConversionFactor));
			parameters.Add(ParameterHelper.CreateParameter("SubCurrencyConversionFactor", Sub.CurrencyConversionFactor));
			parameters.Add(ParameterHelper.CreateParameter("EqpCurrencyConversionFactor", Eqp.CurrencyConversionFactor));
			parameters.Add(ParameterHelper.CreateParameter("OthCurrencyConversionFactor", Oth.CurrencyConversionFactor));
			return parameters;
		}

		internal SelfPerformValues2 ShallowCopy()
		{
			return (SelfPerformValues2) MemberwiseClone();
		}

		internal SelfPerformValues2 DeepCopyToEstimate()
		{
			var copy = (SelfPerformValues2) MemberwiseClone();
			copy.Eqp = Eqp.ShallowCopy();
			copy.Lab = Lab.ShallowCopy();
			copy.Mat = Mat.ShallowCopy();
			copy.Oth = Oth.ShallowCopy();
			copy.Sub = Sub.ShallowCopy();
			return copy;
		}

		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[] {new DataColumn("RowId", typeof(int)) {AllowDBNull = false, MaxLength = -1}, new DataColumn(SelfPerformIdColumnName, typeof(int)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("ItemId", typeof(int)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("SelfPerformCategories", typeof(string)) {AllowDBNull = false, MaxLength = 5}, new DataColumn("LabProductivity", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("LabPrice", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("LabAmount", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("LabLump", typeof(bool)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("LabMultDiv", typeof(string)) {AllowDBNull = false, MaxLength = 1}, new DataColumn("LabUnit", typeof(string)) {AllowDBNull = true, MaxLength = 8}, new DataColumn("LabCurrencyAbbrev", typeof(string)) {AllowDBNull = true, MaxLength = 3}, new DataColumn("LabCurrencyPrice", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("LabCurrencyAmount", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("IsLabForeignCurrencyControl", typeof(bool)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("MatProductivity", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("MatPrice", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("MatAmount", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("MatLump", typeof(bool)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("MatMultDiv", typeof(string)) {AllowDBNull = false, MaxLength = 1}, new DataColumn("MatUnit", typeof(string)) {AllowDBNull = true, MaxLength = 8}, new DataColumn("MatCurrencyAbbrev", typeof(string)) {AllowDBNull = true, MaxLength = 3}, new DataColumn("MatCurrencyPrice", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("MatCurrencyAmount", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("IsMatForeignCurrencyControl", typeof(bool)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("SubProductivity", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("SubPrice", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("SubAmount", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("SubLump", typeof(bool)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("SubMultDiv", typeof(string)) {AllowDBNull = false, MaxLength = 1}, new DataColumn("SubUnit", typeof(string)) {AllowDBNull = true, MaxLength = 8}, new DataColumn("SubCurrencyAbbrev", typeof(string)) {AllowDBNull = true, MaxLength = 3}, new DataColumn("SubCurrencyPrice", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("SubCurrencyAmount", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("IsSubForeignCurrencyControl", typeof(bool)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("EqpProductivity", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("EqpPrice", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("EqpAmount", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("EqpLump", typeof(bool)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("EqpMultDiv", typeof(string)) {AllowDBNull = false, MaxLength = 1}, new DataColumn("EqpUnit", typeof(string)) {AllowDBNull = true, MaxLength = 8}, new DataColumn("EqpCurrencyAbbrev", typeof(string)) {AllowDBNull = true, MaxLength = 3}, new DataColumn("EqpCurrencyPrice", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("EqpCurrencyAmount", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("IsEqpForeignCurrencyControl", typeof(bool)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("OthProductivity", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("OthPrice", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("OthAmount", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("OthLump", typeof(bool)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("OthMultDiv", typeof(string)) {AllowDBNull = false, MaxLength = 1}, new DataColumn("OthUnit", typeof(string)) {AllowDBNull = true, MaxLength = 8}, new DataColumn("OthCurrencyAbbrev", typeof(string)) {AllowDBNull = true, MaxLength = 3}, new DataColumn("OthCurrencyPrice", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("OthCurrencyAmount", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("IsOthForeignCurrencyControl", typeof(bool)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("LabCurrencyConversionFactor", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("MatCurrencyConversionFactor", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("SubCurrencyConversionFactor", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("EqpCurrencyConversionFactor", typeof(double)) {AllowDBNull = false, MaxLength = -1}, new DataColumn("OthCurrencyConversionFactor", typeof(double)) {AllowDBNull = false, MaxLength = -1}};
		}

		internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(rowId, Id, ItemId, SelfPerformCategories, Lab.Productivity, Lab.Price, Lab.Amount, Lab.Lump, Lab.MultDiv, ParameterHelper.GetNullableRowParameter(Lab.Unit), ParameterHelper.GetNullableRowParameter(Lab.CurrencyAbbrev), Lab.CurrencyPrice, Lab.CurrencyAmount, Lab.IsForeignCurrencyControl, Mat.Productivity, Mat.Price, Mat.Amount, Mat.Lump, Mat.MultDiv, ParameterHelper.GetNullableRowParameter(Mat.Unit), ParameterHelper.GetNullableRowParameter(Mat.CurrencyAbbrev), Mat.CurrencyPrice, Mat.CurrencyAmount, Mat.IsForeignCurrencyControl, Sub.Productivity, Sub.Price, Sub.Amount, Sub.Lump, Sub.MultDiv, ParameterHelper.GetNullableRowParameter(Sub.Unit), ParameterHelper.GetNullableRowParameter(Sub.CurrencyAbbrev), Sub.CurrencyPrice, Sub.CurrencyAmount, Sub.IsForeignCurrencyControl, Eqp.Productivity, Eqp.Price, Eqp.Amount, Eqp.Lump, Eqp.MultDiv, ParameterHelper.GetNullableRowParameter(Eqp.Unit), ParameterHelper.GetNullableRowParameter(Eqp.CurrencyAbbrev), Eqp.CurrencyPrice, Eqp.CurrencyAmount, Eqp.IsForeignCurrencyControl, Oth.Productivity, Oth.Price, Oth.Amount, Oth.Lump, Oth.MultDiv, ParameterHelper.GetNullableRowParameter(Oth.Unit), ParameterHelper.GetNullableRowParameter(Oth.CurrencyAbbrev), Oth.CurrencyPrice, Oth.CurrencyAmount, Oth.IsForeignCurrencyControl, Lab.CurrencyConversionFactor, Mat.CurrencyConversionFactor, Sub.CurrencyConversionFactor, Eqp.CurrencyConversionFactor, Oth.CurrencyConversionFactor);
		}

		internal bool ValuesEqual(SelfPerformValues2 other)
		{
			return ReferenceEquals(this, other) || other != null && Id == other.Id && ItemId == other.ItemId && SelfPerformCategories == other.SelfPerformCategories && Lab.Equals(other.Lab) && Mat.Equals(other.Mat) && Sub.Equals(other.Sub) && Eqp.Equals(other.Eqp) && Oth.Equals(other.Oth);
		}
	}
}
