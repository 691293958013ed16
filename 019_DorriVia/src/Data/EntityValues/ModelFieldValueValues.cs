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
	internal sealed class ModelFieldValueValues
	{
		#region Constants
		internal const string TableName = "ModelFieldValue";

		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_ModelFieldValue_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_ModelFieldValue_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";

		internal const int MaximumAnswerLength = 420;

		internal const string EstimateIdColumnName = "EstimateId";
		internal const string ModelFieldValueIdColumnName = "ModelFieldValueId";
		internal const string ModelIdColumnName = "ModelId";
		internal const string ModelLineIdColumnName = "ModelLineId";
		internal const string ModelTakeoffPassIdColumnName = "ModelTakeoffPassId";
		internal const string FieldTypeColumnName = "FieldType";
		internal const string HaveAnswerColumnName = "HaveAnswer";
		internal const string AnswerColumnName = "Answer";
		#endregion

		#region Fields
		internal long Id;
		internal int ModelId;
		internal int ModelLineId;
		internal int ModelTakeoffPassId;
		internal int FieldType;
		internal bool HaveAnswer;
		internal string Answer = String.Empty;
		#endregion

		#region Database Methods
		internal static ModelFieldValueValues EstimateDBRead(System.Data.IDataRecord reader)
		{
			return new ModelFieldValueValues
			{
				// Column 0
				Id = reader.GetInt64(0),

				// Column 1
				ModelId = reader.GetInt32(1),

				// Column 2
				ModelLineId = reader.GetInt32(2),

				// Column 3
				ModelTakeoffPassId = reader.GetInt32(3),

				// Column 4
				FieldType = reader.GetInt32(4),

				// Column 5
				HaveAnswer = reader.GetBoolean(5),

				// Column 6
				Answer = reader.GetString(6).TrimEnd()
			};
		}
		#endregion

		#region Database Methods
		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			List<DbParameter> parameters = new List<DbParameter>(9);

			if (isInsert == false)
				parameters.Add(ParameterHelper.CreateParameter(ModelFieldValueIdColumnName, Id));

			parameters.Add(ParameterHelper.CreateParameter(ModelIdColumnName, ModelId));
			parameters.Add(ParameterHelper.CreateParameter(ModelLineIdColumnName, ModelLineId));
			parameters.Add(ParameterHelper.CreateParameter(ModelTakeoffPassIdColumnName, ModelTakeoffPassId));
			parameters.Add(ParameterHelper.CreateParameter(FieldTypeColumnName, FieldType));
			parameters.Add(ParameterHelper.CreateParameter(HaveAnswerColumnName, HaveAnswer));
			parameters.Add(ParameterHelper.CreateParameter(AnswerColumnName, Answer, MaximumAnswerLength));
			return parameters;
		}
		#endregion

		#region Helper Methods
		internal ModelFieldValueValues ShallowCopy()
		{
			return (ModelFieldValueValues)MemberwiseClone();
		}
		#endregion

		#region Database Methods
		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ModelFieldValueIdColumnName, typeof(long)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ModelIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ModelLineIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ModelTakeoffPassIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(FieldTypeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(HaveAnswerColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(AnswerColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumAnswerLength }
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
				ModelTakeoffPassId,
				FieldType,
				HaveAnswer,
				Answer
			});
		}
		#endregion

		#region Equality Methods
		internal bool ValuesEqual(ModelFieldValueValues other)
		{
			return (ReferenceEquals(this, other) ||
				(other != null &&
				(Id == other.Id) &&
				(ModelId == other.ModelId) &&
				(ModelLineId == other.ModelLineId) &&
				(ModelTakeoffPassId == other.ModelTakeoffPassId) &&
				(FieldType == other.FieldType) &&
				(HaveAnswer == other.HaveAnswer) &&
				(Answer == other.Answer)));
		}
		#endregion
	}
}
