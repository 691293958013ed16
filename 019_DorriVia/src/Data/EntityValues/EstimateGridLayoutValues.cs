using System.CodeDom.Compiler;

namespace DorriVia.Data.EntityValues
{
	[GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class EstimateGridLayoutValues
	{
		internal const string TableName = "EstimateGridLayout";
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_EstimateGridLayout_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_EstimateGridLayout_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";
		internal const int MaximumUserNameLength = 128;
		internal const int MaximumNameLength = 128;
		internal const string IdColumnName = "Id";
		internal const string UserNameColumnName = "UserName";
		internal const string NameColumnName = "Name";
		internal const string DescriptionColumnName = "Description";
		internal const string ContentsColumnName = "Contents";

		internal int Id;
		internal string UserName = string.Empty;
		internal string Name = string.Empty;
		internal string Description = string.Empty;
		internal string Contents = string.Empty;

		internal static EstimateGridLayoutValues EstimateDBRead(System.Data.IDataRecord reader)
		{
			return new EstimateGridLayoutValues
			{
				Id = reader.GetInt32(0),
				UserName = reader.GetString(1).TrimEnd(),
				Name = reader.GetString(2).TrimEnd(),
				Description = reader.GetString(3).TrimEnd(),
				Contents = reader.GetString(4).TrimEnd(),
			};
		}

		internal System.Collections.Generic.List<System.Data.Common.DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			var parameters = new System.Collections.Generic.List<System.Data.Common.DbParameter>(7);

			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));
			}

			parameters.Add(ParameterHelper.CreateParameter(UserNameColumnName, UserName, MaximumUserNameLength));
			parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
			parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, -1));
			parameters.Add(ParameterHelper.CreateParameter(ContentsColumnName, Contents, -1));

			return parameters;
		}

		internal EstimateGridLayoutValues ShallowCopy()
		{
			return (EstimateGridLayoutValues)MemberwiseClone();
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
						new System.Data.DataColumn(NameColumnName, typeof(string))
						{
							AllowDBNull = false,
							MaxLength = MaximumNameLength,
						},
						new System.Data.DataColumn(DescriptionColumnName, typeof(string))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(ContentsColumnName, typeof(string))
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
				Name,
				Description,
				Contents,
			});
		}

		internal bool ValuesEqual(EstimateGridLayoutValues other)
		{
			return ReferenceEquals(this, other)
					|| (other != null
							&& Id == other.Id
							&& UserName == other.UserName
							&& Name == other.Name
							&& Description == other.Description
							&& Contents == other.Contents)
					;
		}
	}
}
