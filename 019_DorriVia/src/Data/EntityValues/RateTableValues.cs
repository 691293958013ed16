using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
	[System.CodeDom.Compiler.GeneratedCode(@"Entity Values Generator", @"1.0.0.0")]
	internal sealed class RateTableValues
	{

		#region Constants

		internal const string TableName = "RateTable";
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_RateTable_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_RateTable_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";
		internal const int MaximumNameLength = 20;
		internal const int MaximumDescriptionLength = 70;
		internal const string RateTableIdColumnName = "RateTableId";
		internal const string NameColumnName = "Name";
		internal const string CategoryColumnName = "Category";
		internal const string DescriptionColumnName = "Description";
		internal const string DateChangedColumnName = "DateChanged";
		internal const string HoursPerDayColumnName = "HoursPerDay";
		internal const string HoursPerWeekColumnName = "HoursPerWeek";
		internal const string HoursPerMonthColumnName = "HoursPerMonth";
		internal const string NoteColumnName = "Note";
		internal const string EstimateIdColumnName = "EstimateId";
		internal const string EstimateDBSelectEstimateIdStatement = @"
SELECT
    [RateTableId],
    [Name],
    [Category],
    [Description],
    [DateChanged],
    [HoursPerDay],
    [HoursPerWeek],
    [HoursPerMonth],
    [Note]
FROM
    [dbo].[RateTable]
WHERE
    [EstimateId] = @EstimateId ";
		internal const string EstimateDBSelectEstimateIdRateTableIdStatement = @"
SELECT
    [RateTableId],
    [Name],
    [Category],
    [Description],
    [DateChanged],
    [HoursPerDay],
    [HoursPerWeek],
    [HoursPerMonth],
    [Note]
FROM
    [dbo].[RateTable]
WHERE
    [EstimateId] = @EstimateId
    AND [RateTableId] = @RateTableId ";
		internal const string EstimateDBSelectEstimateIdNameCategoryStatement = @"
SELECT
    [RateTableId],
    [Name],
    [Category],
    [Description],
    [DateChanged],
    [HoursPerDay],
    [HoursPerWeek],
    [HoursPerMonth],
    [Note]
FROM
    [dbo].[RateTable]
WHERE
    [EstimateId] = @EstimateId
    AND [Name] = @Name
    AND [Category] = @Category ";
		internal const string EstimateDBSelectEstimateIdCategoryStatement = @"
SELECT
    [RateTableId],
    [Name],
    [Category],
    [Description],
    [DateChanged],
    [HoursPerDay],
    [HoursPerWeek],
    [HoursPerMonth],
    [Note]
FROM
    [dbo].[RateTable]
WHERE
    [EstimateId] = @EstimateId
    AND [Category] = @Category ";
		internal const string EstimateDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[RateTable] WHERE [EstimateId] = @EstimateId";
		internal const string StandardDBSelectStatement = @"
SELECT
    [RateTableId],
    [Name],
    [Category],
    [Description],
    [DateChanged],
    [HoursPerDay],
    [HoursPerWeek],
    [HoursPerMonth],
    [Note]
FROM
    [dbo].[RateTable] ";
		internal const string StandardDBSelectRateTableIdStatement = @"
SELECT
    [RateTableId],
    [Name],
    [Category],
    [Description],
    [DateChanged],
    [HoursPerDay],
    [HoursPerWeek],
    [HoursPerMonth],
    [Note]
FROM
    [dbo].[RateTable]
WHERE
    [RateTableId] = @RateTableId ";
		internal const string StandardDBSelectNameCategoryStatement = @"
SELECT
    [RateTableId],
    [Name],
    [Category],
    [Description],
    [DateChanged],
    [HoursPerDay],
    [HoursPerWeek],
    [HoursPerMonth],
    [Note]
FROM
    [dbo].[RateTable]
WHERE
    [Name] = @Name
    AND [Category] = @Category ";
		internal const string StandardDBSelectCategoryStatement = @"
SELECT
    [RateTableId],
    [Name],
    [Category],
    [Description],
    [DateChanged],
    [HoursPerDay],
    [HoursPerWeek],
    [HoursPerMonth],
    [Note]
FROM
    [dbo].[RateTable]
WHERE
    [Category] = @Category ";
		internal const string StandardDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[RateTable]";

		#endregion Constants

		#region Constructors

		public RateTableValues()
		{

		}

		#endregion Constructors

		#region Fields

		internal int Id = 0;
		internal string Name = string.Empty;
		internal int Category = 0;
		internal string Description = string.Empty;
		internal DateTime DateChanged = new DateTime(0);
		internal double HoursPerDay = 8;
		internal double HoursPerWeek = 40;
		internal double HoursPerMonth = 173.33;
		internal string Note = string.Empty;

		#endregion Fields

		#region Methods

		internal static RateTableValues EstimateDBRead(IDataRecord reader)
		{
			return new RateTableValues{ Id = reader.GetInt32(0), Name = reader.GetString(1).TrimEnd(), Category = reader.GetInt32(2), Description = reader.GetString(3).TrimEnd(), DateChanged = reader.GetDateTime(4), HoursPerDay = reader.GetDouble(5), HoursPerWeek = reader.GetDouble(6), HoursPerMonth = reader.GetDouble(7), Note = reader.GetString(8).TrimEnd() };
		}

		internal static RateTableValues StandardDBRead(IDataRecord reader)
		{
			return new RateTableValues{ Id = reader.GetInt32(0), Name = reader.GetString(1).TrimEnd(), Category = reader.GetInt32(2), Description = reader.GetString(3).TrimEnd(), DateChanged = reader.GetDateTime(4), HoursPerDay = reader.GetDouble(5), HoursPerWeek = reader.GetDouble(6), HoursPerMonth = reader.GetDouble(7), Note = reader.GetString(8).TrimEnd() };
		}

		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			DateChanged = (DateChanged == DateTime.MinValue) ? DateTime.Now : DateChanged;

			List<DbParameter> parameters = new List<DbParameter>(11); 

			if (!isInsert)
			{

				parameters.Add(ParameterHelper.CreateParameter(RateTableIdColumnName, Id));
			}

			parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength)); 
			parameters.Add(ParameterHelper.CreateParameter(CategoryColumnName, Category)); 
			parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength)); 
			parameters.Add(ParameterHelper.CreateParameter(DateChangedColumnName, DateChanged)); 
			parameters.Add(ParameterHelper.CreateParameter(HoursPerDayColumnName, HoursPerDay)); 
			parameters.Add(ParameterHelper.CreateParameter(HoursPerWeekColumnName, HoursPerWeek)); 
			parameters.Add(ParameterHelper.CreateParameter(HoursPerMonthColumnName, HoursPerMonth)); 
			parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1)); 

			return parameters;
		}

		internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
		{
			DateChanged = (DateChanged == DateTime.MinValue) ? DateTime.Now : DateChanged;

			List<DbParameter> parameters = new List<DbParameter>(11); 

			if (!isInsert)
			{

				parameters.Add(ParameterHelper.CreateParameter(RateTableIdColumnName, Id));
			}

			parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength)); 
			parameters.Add(ParameterHelper.CreateParameter(CategoryColumnName, Category)); 
			parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength)); 
			parameters.Add(ParameterHelper.CreateParameter(DateChangedColumnName, DateChanged)); 
			parameters.Add(ParameterHelper.CreateParameter(HoursPerDayColumnName, HoursPerDay)); 
			parameters.Add(ParameterHelper.CreateParameter(HoursPerWeekColumnName, HoursPerWeek)); 
			parameters.Add(ParameterHelper.CreateParameter(HoursPerMonthColumnName, HoursPerMonth)); 
			parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1)); 

			return parameters;
		}

		internal RateTableValues ShallowCopy() 
		{ 
			return (RateTableValues)MemberwiseClone(); 
		}

		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[] 
			{
				new DataColumn("RowId", typeof (int)) {AllowDBNull = false, MaxLength = -1}, 
				new DataColumn(RateTableIdColumnName, typeof (int)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(NameColumnName, typeof (string)) { AllowDBNull = false, MaxLength = MaximumNameLength }, 
				new DataColumn(CategoryColumnName, typeof (int)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(DescriptionColumnName, typeof (string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength }, 
				new DataColumn(DateChangedColumnName, typeof (DateTime)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(HoursPerDayColumnName, typeof (double)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(HoursPerWeekColumnName, typeof (double)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(HoursPerMonthColumnName, typeof (double)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(NoteColumnName, typeof (string)) { AllowDBNull = false, MaxLength = -1 }
			};
		}

		internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[] 
			{
				new DataColumn("RowId", typeof (int)) {AllowDBNull = false, MaxLength = -1}, 
				new DataColumn(RateTableIdColumnName, typeof (int)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(NameColumnName, typeof (string)) { AllowDBNull = false, MaxLength = MaximumNameLength }, 
				new DataColumn(CategoryColumnName, typeof (int)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(DescriptionColumnName, typeof (string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength }, 
				new DataColumn(DateChangedColumnName, typeof (DateTime)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(HoursPerDayColumnName, typeof (double)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(HoursPerWeekColumnName, typeof (double)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(HoursPerMonthColumnName, typeof (double)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(NoteColumnName, typeof (string)) { AllowDBNull = false, MaxLength = -1 }
			};
		}

		internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(
				rowId, 
				Id, 
				Name, 
				Category, 
				Description, 
				DateChanged, 
				HoursPerDay, 
				HoursPerWeek, 
				HoursPerMonth, 
				Note
			);
		}

		internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(
				rowId, 
				Id, 
				Name, 
				Category, 
				Description, 
				DateChanged, 
				HoursPerDay, 
				HoursPerWeek, 
				HoursPerMonth, 
				Note
			);
		}

		internal bool ValuesEqual(RateTableValues other)
		{
			return
			(
				ReferenceEquals(this, other) || 
				(
					other != null &&
					(Id == other.Id) &&
					(Name == other.Name) &&
					(Category == other.Category) &&
					(Description == other.Description) &&
					(DateChanged == other.DateChanged) &&
					HoursPerDay.Equals(other.HoursPerDay) &&
					HoursPerWeek.Equals(other.HoursPerWeek) &&
					HoursPerMonth.Equals(other.HoursPerMonth) &&
					(Note == other.Note)
				)
			);
		}

		#endregion Methods
	}
}
