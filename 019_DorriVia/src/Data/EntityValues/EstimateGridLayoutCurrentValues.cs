using System.CodeDom.Compiler;

namespace DorriVia.Data.EntityValues
{
	[GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class EstimateGridLayoutCurrentValues
	{
		internal const string TableName = "EstimateGridLayoutCurrent";
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_EstimateGridLayoutCurrent_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_EstimateGridLayoutCurrent_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";
		internal const int MaximumUserNameLength = 128;
		internal const string IdColumnName = "Id";
		internal const string UserNameColumnName = "UserName";
		internal const string EstimateGridLayoutIdColumnName = "EstimateGridLayoutId";

		internal int Id;
		internal string UserName = string.Empty;
		internal int EstimateGridLayoutId;

		internal static EstimateGridLayoutCurrentValues EstimateDBRead(System.Data.IDataRecord reader)
		{
			return new EstimateGridLayoutCurrentValues
			{
				Id = reader.GetInt32(0),
				UserName = reader.GetString(1).TrimEnd(),
				EstimateGridLayoutId = reader.GetInt32(2),
			};
		}

		internal System.Collections.Generic.List<System.Data.Common.DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			var parameters = new System.Collections.Generic.List<System.Data.Common.DbParameter>(5);

			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));
			}

			parameters.Add(ParameterHelper.CreateParameter(UserNameColumnName, UserName, MaximumUserNameLength));
			parameters.Add(ParameterHelper.CreateParameter(EstimateGridLayoutIdColumnName, EstimateGridLayoutId));

			return parameters;
		}

		internal EstimateGridLayoutCurrentValues ShallowCopy()
		{
			return (EstimateGridLayoutCurrentValues)MemberwiseClone();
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
						new System.Data.DataColumn(UserNameColumnName, typeof(string))
						{
							AllowDBNull = false,
							MaxLength = MaximumUserNameLength,
						},
						new System.Data.DataColumn(EstimateGridLayoutIdColumnName, typeof(int))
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
				UserName,
				EstimateGridLayoutId,
			});
		}

		internal bool ValuesEqual(EstimateGridLayoutCurrentValues other)
		{
			return ReferenceEquals(this, other)
					|| (other != null
							&& Id == other.Id
							&& UserName == other.UserName
							&& EstimateGridLayoutId == other.EstimateGridLayoutId)
					;
		}
	}
}
