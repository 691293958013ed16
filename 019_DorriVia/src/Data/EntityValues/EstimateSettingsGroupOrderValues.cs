using System.CodeDom.Compiler;

namespace DorriVia.Data.EntityValues
{
	[GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class EstimateSettingsGroupOrderValues
	{
		internal const string TableName = "EstimateSettingsGroupOrder";
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_EstimateSettingsGroupOrder_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_EstimateSettingsGroupOrder_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";
		internal const string IdColumnName = "Id";
		internal const string DisplayOrderColumnName = "DisplayOrder";

		internal int Id;
		internal int DisplayOrder;

		internal static EstimateSettingsGroupOrderValues EstimateDBRead(System.Data.IDataRecord reader)
		{
			return new EstimateSettingsGroupOrderValues
			{
				Id = reader.GetInt32(0),
				DisplayOrder = reader.GetInt32(1),
			};
		}

		internal System.Collections.Generic.List<System.Data.Common.DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			return new System.Collections.Generic.List<System.Data.Common.DbParameter>(4)
			{
				ParameterHelper.CreateParameter(IdColumnName, Id),
				ParameterHelper.CreateParameter(DisplayOrderColumnName, DisplayOrder),
			};
		}

		internal EstimateSettingsGroupOrderValues ShallowCopy()
		{
			return (EstimateSettingsGroupOrderValues)MemberwiseClone();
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
						new System.Data.DataColumn(DisplayOrderColumnName, typeof(int))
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
				DisplayOrder,
			});
		}

		internal bool ValuesEqual(EstimateSettingsGroupOrderValues other)
		{
			return ReferenceEquals(this, other)
					|| (other != null
							&& Id == other.Id
							&& DisplayOrder == other.DisplayOrder)
					;
		}
	}
}
