#region Using Directives &lt;auto-generated&gt;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

using BitFieldType = System.Int64;

#endregion

namespace DorriVia.Data.EntityValues
{
[System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class Estimate_User_TasksValues
	{
		#region Constants
		internal const string TableName = "Estimate_User_Tasks";

		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Estimate_User_Tasks_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_Estimate_User_Tasks_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";

		internal const int MaximumUserNameLength = 128;

		internal const string IdColumnName = "Id";
		internal const string EstimateIdColumnName = "EstimateId";
		internal const string UserNameColumnName = "UserName";
		internal const string ViewAllowedColumnName = "ViewAllowed";
		internal const string EditAllowedColumnName = "EditAllowed";
		#endregion

		#region Fields
		internal int Id;
		internal int EstimateId;
		internal string UserName = String.Empty;
		internal bool ViewAllowed;
		internal bool EditAllowed;
		#endregion

		#region Database Methods
		internal static Estimate_User_TasksValues EstimateDBRead(System.Data.IDataRecord reader)
		{
			return new Estimate_User_TasksValues
			{
				// Column 0
				Id = reader.GetInt32(0),

				// Column 1
				EstimateId = reader.GetInt32(1),

				// Column 2
				UserName = reader.GetString(2).TrimEnd(),

				// Column 3
				ViewAllowed = reader.GetBoolean(3),

				// Column 4
				EditAllowed = reader.GetBoolean(4)
			};
		}
		#endregion

		#region Database Methods
		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			List<DbParameter> parameters = new List<DbParameter>(7);

			if (isInsert == false)
				parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));

			parameters.Add(ParameterHelper.CreateParameter(EstimateIdColumnName, EstimateId));
			parameters.Add(ParameterHelper.CreateParameter(UserNameColumnName, UserName, MaximumUserNameLength));
			parameters.Add(ParameterHelper.CreateParameter(ViewAllowedColumnName, ViewAllowed));
			parameters.Add(ParameterHelper.CreateParameter(EditAllowedColumnName, EditAllowed));
			return parameters;
		}
		#endregion

		#region Helper Methods
		internal Estimate_User_TasksValues ShallowCopy()
		{
			return (Estimate_User_TasksValues)MemberwiseClone();
		}
		#endregion

		#region Database Methods
		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(IdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(EstimateIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(UserNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumUserNameLength },
				new DataColumn(ViewAllowedColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(EditAllowedColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 }
			};
		}

		internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(new object[]
			{
				rowId,
				Id,
				EstimateId,
				UserName,
				ViewAllowed,
				EditAllowed
			});
		}
		#endregion

		#region Equality Methods
		internal bool ValuesEqual(Estimate_User_TasksValues other)
		{
			return (ReferenceEquals(this, other) ||
				(other != null &&
				(Id == other.Id) &&
				(EstimateId == other.EstimateId) &&
				(UserName == other.UserName) &&
				(ViewAllowed == other.ViewAllowed) &&
				(EditAllowed == other.EditAllowed)));
		}
		#endregion
	}
}
