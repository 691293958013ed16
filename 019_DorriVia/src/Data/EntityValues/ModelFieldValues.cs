#region Using Directives &lt;auto-generated&gt;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

using EntityType = System.Int64;
#endregion

namespace DorriVia.Data.EntityValues
{
[System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class ModelFieldValues
	{
		#region Constants
		internal const string TableName = "ModelField";

		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_ModelField_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_ModelField_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";

		internal const int MaximumDefaultValueLength = 420;

		internal const string EstimateIdColumnName = "EstimateId";
		internal const string ModelFieldIdColumnName = "ModelFieldId";
		internal const string ModelIdColumnName = "ModelId";
		internal const string ModelLineIdColumnName = "ModelLineId";
		internal const string FieldTypeColumnName = "FieldType";
		internal const string IsDefaultAFormulaColumnName = "IsDefaultAFormula";
		internal const string DefaultValueColumnName = "DefaultValue";
		#endregion

		#region Fields
		internal long Id;
		internal int ModelId;
		internal int ModelLineId;
		internal int FieldType;
		internal bool IsDefaultAFormula;
		internal string DefaultValue = String.Empty;
		#endregion

		#region Database Methods
		internal static ModelFieldValues EstimateDBRead(System.Data.IDataRecord reader)
		{
			return new ModelFieldValues
			{
				// Column 0
				Id = reader.GetInt64(0),

				// Column 1
				ModelId = reader.GetInt32(1),

				// Column 2
				ModelLineId = reader.GetInt32(2),

				// Column 3
				FieldType = reader.GetInt32(3),

				// Column 4
				IsDefaultAFormula = reader.GetBoolean(4),

				// Column 5
				DefaultValue = reader.GetString(5).TrimEnd()
			};
		}

		internal static ModelFieldValues StandardDBRead(System.Data.IDataRecord reader)
		{
			return new ModelFieldValues
			{
				// Column 0
				Id = reader.GetInt64(0),

				// Column 1
				ModelId = reader.GetInt32(1),

				// Column 2
				ModelLineId = reader.GetInt32(2),

				// Column 3
				FieldType = reader.GetInt32(3),

				// Column 4
				IsDefaultAFormula = reader.GetBoolean(4),

				// Column 5
				DefaultValue = reader.GetString(5).TrimEnd()
			};
		}
		#endregion

		#region Database Methods
		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			List<DbParameter> parameters = new List<DbParameter>(8);

			if (isInsert == false)
				parameters.Add(ParameterHelper.CreateParameter(ModelFieldIdColumnName, Id));

			parameters.Add(ParameterHelper.CreateParameter(ModelIdColumnName, ModelId));
			parameters.Add(ParameterHelper.CreateParameter(ModelLineIdColumnName, ModelLineId));
			parameters.Add(ParameterHelper.CreateParameter(FieldTypeColumnName, FieldType));
			parameters.Add(ParameterHelper.CreateParameter(IsDefaultAFormulaColumnName, IsDefaultAFormula));
			parameters.Add(ParameterHelper.CreateParameter(DefaultValueColumnName, DefaultValue, MaximumDefaultValueLength));
			return parameters;
		}

		internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
		{
			List<DbParameter> parameters = new List<DbParameter>(8);

			if (isInsert == false)
				parameters.Add(ParameterHelper.CreateParameter(ModelFieldIdColumnName, Id));

			parameters.Add(ParameterHelper.CreateParameter(ModelIdColumnName, ModelId));
			parameters.Add(ParameterHelper.CreateParameter(ModelLineIdColumnName, ModelLineId));
			parameters.Add(ParameterHelper.CreateParameter(FieldTypeColumnName, FieldType));
			parameters.Add(ParameterHelper.CreateParameter(IsDefaultAFormulaColumnName, IsDefaultAFormula));
			parameters.Add(ParameterHelper.CreateParameter(DefaultValueColumnName, DefaultValue, MaximumDefaultValueLength));
			return parameters;
		}
		#endregion

		#region Helper Methods
		internal ModelFieldValues ShallowCopy()
		{
			return (ModelFieldValues)MemberwiseClone();
		}
		#endregion

		#region Database Methods
		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ModelFieldIdColumnName, typeof(long)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ModelIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ModelLineIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(FieldTypeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(IsDefaultAFormulaColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(DefaultValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDefaultValueLength }
			};
		}

		internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ModelFieldIdColumnName, typeof(long)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ModelIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ModelLineIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(FieldTypeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(IsDefaultAFormulaColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(DefaultValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDefaultValueLength }
			};
		}

		internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(new object[]
			{
				rowId,
				Id,
				ModelId,
				ModelLineId,
				FieldType,
				IsDefaultAFormula,
				DefaultValue
			});
		}

		internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(new object[]
			{
				rowId,
				Id,
				ModelId,
				ModelLineId,
				FieldType,
				IsDefaultAFormula,
				DefaultValue
			});
		}
		#endregion

		#region Equality Methods
		internal bool ValuesEqual(ModelFieldValues other)
		{
			return (ReferenceEquals(this, other) ||
				(other != null &&
				(Id == other.Id) &&
				(ModelId == other.ModelId) &&
				(ModelLineId == other.ModelLineId) &&
				(FieldType == other.FieldType) &&
				(IsDefaultAFormula == other.IsDefaultAFormula) &&
				(DefaultValue == other.DefaultValue)));
		}
		#endregion
	}
}
