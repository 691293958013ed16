using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 1591
namespace DorriVia.Data.EntityValues
{
	[GeneratedCode("Entity Values Generator", "1.0.0.0"), SuppressMessage("Style", "IDE0049: Use built-in type alias", Justification = "Legacy generated code")]
	internal sealed class BranchValues
	{
		internal const string TableName = "Branch";
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Branch_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_Branch_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";
		internal const int MaximumNameLength = 400;
		internal const string IDColumnName = "ID";
		internal const string RowVersionColumnName = "RowVersion";
		internal const string NameColumnName = "Name";
		internal const string ParentBranchIDColumnName = "ParentBranchID";
		internal const string BranchTypeColumnName = "BranchType";
		internal const string IsExpandedColumnName = "IsExpanded";


		internal Guid ID;
		internal byte[] RowVersion;
		internal string Name = String.Empty;
		internal Guid ParentBranchID;
		internal Int32 BranchType;
		internal bool IsExpanded;

		internal static BranchValues EstimateDBRead(IDataRecord reader)
		{
			var values = new BranchValues();
			values.ID = reader.GetGuid(0);
			if (!reader.IsDBNull(1))
			{
				var b = ((SqlDataReader)reader).GetSqlBinary(1);
				values.RowVersion = b.IsNull ? null : b.Value;
			}
			values.Name = reader.GetString(2).TrimEnd();
			if (!reader.IsDBNull(3))
			{
				values.ParentBranchID = reader.GetGuid(3);
			}
			values.BranchType = reader.GetInt32(4);
			values.IsExpanded = reader.GetBoolean(5);
			return values;
		}

		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			var parameters = new List<DbParameter>(7);

			parameters.Add(ParameterHelper.CreateParameter(IDColumnName, ID));
			parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
			parameters.Add(ParameterHelper.CreateNullableParameter(ParentBranchIDColumnName, ParentBranchID));
			parameters.Add(ParameterHelper.CreateParameter(BranchTypeColumnName, BranchType));
			parameters.Add(ParameterHelper.CreateParameter(IsExpandedColumnName, IsExpanded));
			return parameters;
		}


		internal BranchValues ShallowCopy()
		{
			return (BranchValues)MemberwiseClone();
		}

		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(IDColumnName, typeof(Guid)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(NameColumnName, typeof(String)) { AllowDBNull = false, MaxLength = MaximumNameLength },
				new DataColumn(ParentBranchIDColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1 },
				new DataColumn(BranchTypeColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(IsExpandedColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 }
			};
		}

		internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(
				rowId,
				ID,
				Name,
				ParameterHelper.GetNullableRowParameter(ParentBranchID),
				BranchType,
				IsExpanded);
		}

		internal bool ValuesEqual(BranchValues other)
		{
			return ReferenceEquals(this, other) || ((object)other != null
				&& ID == other.ID
				&& (RowVersion ?? Array.Empty<byte>()).SequenceEqual(other.RowVersion ?? Array.Empty<byte>())
				&& Name == other.Name
				&& ParentBranchID == other.ParentBranchID
				&& BranchType == other.BranchType
				&& IsExpanded == other.IsExpanded);
		}

	}

}
#pragma warning restore 1591
