using System.CodeDom.Compiler;

namespace DorriVia.Data.EntityValues
{
	[GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class DeletedEstimateAuditValues
	{
		internal const string TableName = "DeletedEstimateAudit";
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_DeletedEstimateAudit_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_DeletedEstimateAudit_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";
		internal const int MaximumNameWhenSoftDeletedLength = 100;
		internal const int MaximumEstimateCreatedByLength = 128;
		internal const int MaximumSoftDeletedByLength = 128;
		internal const int MaximumPermanentlyDeletedByLength = 128;
		internal const string IdColumnName = "Id";
		internal const string EstimateIdColumnName = "EstimateId";
		internal const string GlobalDataSourceIdColumnName = "GlobalDataSourceId";
		internal const string BranchPathWhenBranchDeletedColumnName = "BranchPathWhenBranchDeleted";
		internal const string NameWhenSoftDeletedColumnName = "NameWhenSoftDeleted";
		internal const string EstimateCreatedByColumnName = "EstimateCreatedBy";
		internal const string EstimateUtcDateCreatedColumnName = "EstimateUtcDateCreated";
		internal const string SoftDeletedByColumnName = "SoftDeletedBy";
		internal const string UtcDateTimeSoftDeletedColumnName = "UtcDateTimeSoftDeleted";
		internal const string PermanentlyDeletedByColumnName = "PermanentlyDeletedBy";
		internal const string UtcDateTimePermanentlyDeletedColumnName = "UtcDateTimePermanentlyDeleted";
		internal const string ItemCountColumnName = "ItemCount";

		internal int Id;
		internal int EstimateId;
		internal System.Guid GlobalDataSourceId;
		internal string BranchPathWhenBranchDeleted = string.Empty;
		internal string NameWhenSoftDeleted = string.Empty;
		internal string EstimateCreatedBy = string.Empty;
		internal System.DateTime EstimateUtcDateCreated;
		internal string SoftDeletedBy = string.Empty;
		internal System.DateTime UtcDateTimeSoftDeleted;
		internal string PermanentlyDeletedBy = string.Empty;
		internal System.DateTime UtcDateTimePermanentlyDeleted;
		internal int ItemCount;

		internal static DeletedEstimateAuditValues EstimateDBRead(System.Data.IDataRecord reader)
		{
			var output = new DeletedEstimateAuditValues
			{
				Id = reader.GetInt32(0),
				EstimateId = reader.GetInt32(1),
				GlobalDataSourceId = reader.GetGuid(2),
				BranchPathWhenBranchDeleted = reader.GetString(3).TrimEnd(),
				NameWhenSoftDeleted = reader.GetString(4).TrimEnd(),
				EstimateCreatedBy = reader.GetString(5).TrimEnd(),
			};

			if (!reader.IsDBNull(6))
			{
				output.EstimateUtcDateCreated = reader.GetDateTime(6);
			}

			output.SoftDeletedBy = reader.GetString(7).TrimEnd();
			if (!reader.IsDBNull(8))
			{
				output.UtcDateTimeSoftDeleted = reader.GetDateTime(8);
			}

			output.PermanentlyDeletedBy = reader.GetString(9).TrimEnd();
			if (!reader.IsDBNull(10))
			{
				output.UtcDateTimePermanentlyDeleted = reader.GetDateTime(10);
			}

			output.ItemCount = reader.GetInt32(11);

			return output;
		}

		internal System.Collections.Generic.List<System.Data.Common.DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			var parameters = new System.Collections.Generic.List<System.Data.Common.DbParameter>(14);

			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));
			}

			parameters.Add(ParameterHelper.CreateParameter(EstimateIdColumnName, EstimateId));
			parameters.Add(ParameterHelper.CreateParameter(GlobalDataSourceIdColumnName, GlobalDataSourceId));
			parameters.Add(ParameterHelper.CreateParameter(BranchPathWhenBranchDeletedColumnName, BranchPathWhenBranchDeleted, -1));
			parameters.Add(ParameterHelper.CreateParameter(NameWhenSoftDeletedColumnName, NameWhenSoftDeleted, MaximumNameWhenSoftDeletedLength));
			parameters.Add(ParameterHelper.CreateParameter(EstimateCreatedByColumnName, EstimateCreatedBy, MaximumEstimateCreatedByLength));
			parameters.Add(ParameterHelper.CreateNullableParameter(EstimateUtcDateCreatedColumnName, EstimateUtcDateCreated));
			parameters.Add(ParameterHelper.CreateParameter(SoftDeletedByColumnName, SoftDeletedBy, MaximumSoftDeletedByLength));
			parameters.Add(ParameterHelper.CreateNullableParameter(UtcDateTimeSoftDeletedColumnName, UtcDateTimeSoftDeleted));
			parameters.Add(ParameterHelper.CreateParameter(PermanentlyDeletedByColumnName, PermanentlyDeletedBy, MaximumPermanentlyDeletedByLength));
			parameters.Add(ParameterHelper.CreateNullableParameter(UtcDateTimePermanentlyDeletedColumnName, UtcDateTimePermanentlyDeleted));
			parameters.Add(ParameterHelper.CreateParameter(ItemCountColumnName, ItemCount));

			return parameters;
		}

		internal DeletedEstimateAuditValues ShallowCopy()
		{
			return (DeletedEstimateAuditValues)MemberwiseClone();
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
						new System.Data.DataColumn(GlobalDataSourceIdColumnName, typeof(System.Guid))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(BranchPathWhenBranchDeletedColumnName, typeof(string))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(NameWhenSoftDeletedColumnName, typeof(string))
						{
							AllowDBNull = false,
							MaxLength = MaximumNameWhenSoftDeletedLength,
						},
						new System.Data.DataColumn(EstimateCreatedByColumnName, typeof(string))
						{
							AllowDBNull = false,
							MaxLength = MaximumEstimateCreatedByLength,
						},
						new System.Data.DataColumn(EstimateUtcDateCreatedColumnName, typeof(System.DateTime))
						{
							AllowDBNull = true,
							MaxLength = -1,
						},
						new System.Data.DataColumn(SoftDeletedByColumnName, typeof(string))
						{
							AllowDBNull = false,
							MaxLength = MaximumSoftDeletedByLength,
						},
						new System.Data.DataColumn(UtcDateTimeSoftDeletedColumnName, typeof(System.DateTime))
						{
							AllowDBNull = true,
							MaxLength = -1,
						},
						new System.Data.DataColumn(PermanentlyDeletedByColumnName, typeof(string))
						{
							AllowDBNull = false,
							MaxLength = MaximumPermanentlyDeletedByLength,
						},
						new System.Data.DataColumn(UtcDateTimePermanentlyDeletedColumnName, typeof(System.DateTime))
						{
							AllowDBNull = true,
							MaxLength = -1,
						},
						new System.Data.DataColumn(ItemCountColumnName, typeof(int))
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
				GlobalDataSourceId,
				BranchPathWhenBranchDeleted,
				NameWhenSoftDeleted,
				EstimateCreatedBy,
				ParameterHelper.GetNullableRowParameter(EstimateUtcDateCreated),
				SoftDeletedBy,
				ParameterHelper.GetNullableRowParameter(UtcDateTimeSoftDeleted),
				PermanentlyDeletedBy,
				ParameterHelper.GetNullableRowParameter(UtcDateTimePermanentlyDeleted),
				ItemCount,
			});
		}

		internal bool ValuesEqual(DeletedEstimateAuditValues other)
		{
			return ReferenceEquals(this, other)
					|| (other != null
							&& Id == other.Id
							&& EstimateId == other.EstimateId
							&& GlobalDataSourceId == other.GlobalDataSourceId
							&& BranchPathWhenBranchDeleted == other.BranchPathWhenBranchDeleted
							&& NameWhenSoftDeleted == other.NameWhenSoftDeleted
							&& EstimateCreatedBy == other.EstimateCreatedBy
							&& EstimateUtcDateCreated == other.EstimateUtcDateCreated
							&& SoftDeletedBy == other.SoftDeletedBy
							&& UtcDateTimeSoftDeleted == other.UtcDateTimeSoftDeleted
							&& PermanentlyDeletedBy == other.PermanentlyDeletedBy
							&& UtcDateTimePermanentlyDeleted == other.UtcDateTimePermanentlyDeleted
							&& ItemCount == other.ItemCount)
					;
		}
	}
}
