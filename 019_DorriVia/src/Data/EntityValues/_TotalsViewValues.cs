using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
	[System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
		internal sealed class _TotalsViewValues
		{	
			internal int Id;
			internal bool RequiresRecalculation;
			internal double Labor;
			internal double Material;
			internal double Sub;
			internal double Equipment;
			internal double Other;
			internal double LaborManHours;
			internal double LaborCrewHours;
			internal double EquipManHours;
			internal double EquipCrewHours;
			internal int ItemCount;
			internal string Note = string.Empty;
			internal string TemplateName = string.Empty;
			internal int TemplateParentDataSourceId;
			internal int TotalUpdateDbCount;
			
		
			internal const string TableName = "_TotalsView";
			internal const string BulkUpdateStoredProcedureName = "[dbo].[est__TotalsView_BulkUpdate]";
			internal const string BulkInsertStoredProcedureName = "[dbo].[est__TotalsView_BulkInsert]";
			internal const string BulkUpsertTableParameterName = "InputTable";
			internal const string IdColumnName = "Id";
			internal const string RequiresRecalculationColumnName = "RequiresRecalculation";
			internal const string LaborColumnName = "Labor";
			internal const string MaterialColumnName = "Material";
			internal const string SubColumnName = "Sub";
			internal const string EquipmentColumnName = "Equipment";
			internal const string OtherColumnName = "Other";
			internal const string LaborManHoursColumnName = "LaborManHours";
			internal const string LaborCrewHoursColumnName = "LaborCrewHours";
			internal const string EquipManHoursColumnName = "EquipManHours";
			internal const string EquipCrewHoursColumnName = "EquipCrewHours";
			internal const string ItemCountColumnName = "ItemCount";
			internal const string NoteColumnName = "Note";
			internal const string TemplateNameColumnName = "TemplateName";
			internal const string TemplateParentDataSourceIdColumnName = "TemplateParentDataSourceId";
			internal const string TotalUpdateDbCountColumnName = "TotalUpdateDbCount";
			internal const string EstimateIdColumnName = "EstimateId";
			
			#region EstimateDBRead

			internal static _TotalsViewValues EstimateDBRead(IDataRecord reader)
			{
				_TotalsViewValues values = new _TotalsViewValues();
				values.Id = reader.GetInt32(0);
				values.RequiresRecalculation = reader.GetBoolean(1);
				if (!reader.IsDBNull(2))
				{
					values.Labor = reader.GetDouble(2);
				}
				if (!reader.IsDBNull(3))
				{
					values.Material = reader.GetDouble(3);
				}
				if (!reader.IsDBNull(4))
				{
					values.Sub = reader.GetDouble(4);
				}
				if (!reader.IsDBNull(5))
				{
					values.Equipment = reader.GetDouble(5);
				}
				if (!reader.IsDBNull(6))
				{
					values.Other = reader.GetDouble(6);
				}
				if (!reader.IsDBNull(7))
				{
					values.LaborManHours = reader.GetDouble(7);
				}
				if (!reader.IsDBNull(8))
				{
					values.LaborCrewHours = reader.GetDouble(8);
				}
				if (!reader.IsDBNull(9))
				{
					values.EquipManHours = reader.GetDouble(9);
				}
				if (!reader.IsDBNull(10))
				{
					values.EquipCrewHours = reader.GetDouble(10);
				}
				if (!reader.IsDBNull(11))
				{
					values.ItemCount = reader.GetInt32(11);
				}
				values.Note = (reader.GetString(12)).TrimEnd();
				values.TemplateName = (reader.GetString(13)).TrimEnd();
				if (!reader.IsDBNull(14))
				{
					values.TemplateParentDataSourceId = reader.GetInt32(14);
				}
				if (!reader.IsDBNull(15))
				{
					values.TotalUpdateDbCount = reader.GetInt32(15);
				}
				return values;
			}
			
			#endregion

			#region EstimateDBCreateInsertUpdateParameters

			internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
			{
				return new List<DbParameter>(7)
				{
					ParameterHelper.CreateParameter(IdColumnName, Id),
					ParameterHelper.CreateParameter(RequiresRecalculationColumnName, RequiresRecalculation),
					ParameterHelper.CreateParameter(NoteColumnName, Note, -1),
					ParameterHelper.CreateParameter(TemplateNameColumnName, TemplateName, 100),
					ParameterHelper.CreateNullableParameter(TemplateParentDataSourceIdColumnName, TemplateParentDataSourceId)
				};
			}

			#endregion

			#region ShallowCopy

			/// <summary>
			/// Creates a shallow copy of the values. No deep copies are made.
			/// </summary>
			internal _TotalsViewValues ShallowCopy()
			{
				return (_TotalsViewValues)MemberwiseClone();
			}

			#endregion
			
			#region EstimateDBCreateTableValuedParameterColumns
			
			internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
			{
				DataColumn[] valueColumns = new DataColumn[]
				{
					new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(IdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(RequiresRecalculationColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(TemplateNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100},
					new DataColumn(TemplateParentDataSourceIdColumnName, typeof(Int32)) { AllowDBNull = true, MaxLength = -1},
				};
				
				return valueColumns;
			}
			
			#endregion

			#region MultiEstimateCreateTableValuedParameterColumns
			
			internal static DataColumn[] MultiEstimateCreateTableValuedParameterColumns()
			{
				DataColumn[] valueColumns = new DataColumn[]
				{
					new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(EstimateIdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(IdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(RequiresRecalculationColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(TemplateNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100},
					new DataColumn(TemplateParentDataSourceIdColumnName, typeof(Int32)) { AllowDBNull = true, MaxLength = -1},
				};
				
				return valueColumns;
			}
			
			#endregion

			#region EstimateDBAddTableValuedParameterRow

			internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
			{
				rows.Add(new object[] { rowId, Id, RequiresRecalculation, Note, TemplateName, ParameterHelper.GetNullableRowParameter(TemplateParentDataSourceId) });
			}

			#endregion

			#region MultiEstimateAddTableValuedParameterRow
			
			internal void MultiEstimateAddTableValuedParameterRow(int rowId, int estimateId, DataRowCollection rows)
			{
				rows.Add(new object[] { rowId, estimateId, Id, RequiresRecalculation, Note, TemplateName, ParameterHelper.GetNullableRowParameter(TemplateParentDataSourceId) });
			}

			#endregion

			#region ValuesEqual

			internal bool ValuesEqual(_TotalsViewValues other)
			{
				return (this == other
					|| (other != null
						&& Id == other.Id
						&& RequiresRecalculation == other.RequiresRecalculation
						&& Labor.Equals(other.Labor)
						&& Material.Equals(other.Material)
						&& Sub.Equals(other.Sub)
						&& Equipment.Equals(other.Equipment)
						&& Other.Equals(other.Other)
						&& LaborManHours.Equals(other.LaborManHours)
						&& LaborCrewHours.Equals(other.LaborCrewHours)
						&& EquipManHours.Equals(other.EquipManHours)
						&& EquipCrewHours.Equals(other.EquipCrewHours)
						&& ItemCount == other.ItemCount
						&& Note == other.Note
						&& TemplateName == other.TemplateName
						&& TemplateParentDataSourceId == other.TemplateParentDataSourceId
						&& TotalUpdateDbCount == other.TotalUpdateDbCount
					));
			}
			
			#endregion
		}
}
