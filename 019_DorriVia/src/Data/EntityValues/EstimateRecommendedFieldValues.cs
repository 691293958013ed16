using System.CodeDom.Compiler;

namespace DorriVia.Data.EntityValues
{
	[GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class EstimateRecommendedFieldValues
	{
		internal const string TableName = "EstimateRecommendedField";
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_EstimateRecommendedField_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_EstimateRecommendedField_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";
		internal const string IdColumnName = "Id";
		internal const string RecommendedColumnName = "Recommended";

		internal int Id;
		internal bool Recommended;

		internal static EstimateRecommendedFieldValues EstimateDBRead(System.Data.IDataRecord reader)
		{
			return new EstimateRecommendedFieldValues
			{
				Id = reader.GetInt32(0),
				Recommended = reader.GetBoolean(1),
			};
		}

		internal System.Collections.Generic.List<System.Data.Common.DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			return new System.Collections.Generic.List<System.Data.Common.DbParameter>(4)
			{
				ParameterHelper.CreateParameter(IdColumnName, Id),
				ParameterHelper.CreateParameter(RecommendedColumnName, Recommended),
			};
		}

		internal EstimateRecommendedFieldValues ShallowCopy()
		{
			return (EstimateRecommendedFieldValues)MemberwiseClone();
		}

		internal static System.Data.DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new[]
					{
						new System.Data.DataColumn("RowId", typeof(int))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(IdColumnName, typeof(int))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(RecommendedColumnName, typeof(bool))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
					};
		}

		internal void EstimateDBAddTableValuedParameterRow(int rowId, System.Data.DataRowCollection rows)
		{
			rows.Add(new object[]
			{
				rowId,
				Id,
				Recommended,
			});
		}

		internal bool ValuesEqual(EstimateRecommendedFieldValues other)
		{
			return ReferenceEquals(this, other)
					|| (other != null
							&& Id == other.Id
							&& Recommended == other.Recommended)
					;
		}
	}
}
