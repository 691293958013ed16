#nullable disable
namespace DorriVia.Data.EntityValues
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class _CrewCalcValues
    {
        internal const string TableName = "_CrewCalc";
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est__CrewCalc_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est__CrewCalc_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";
        internal const string IdColumnName = "Id";
        internal const string HoursPerDayColumnName = "HoursPerDay";
        internal const string HoursPerWeekColumnName = "HoursPerWeek";
        internal const string HoursPerMonthColumnName = "HoursPerMonth";
        internal const string LabRateTableIdColumnName = "LabRateTableId";
        internal const string EqpRateTableIdColumnName = "EqpRateTableId";
        internal const string CrewPriceMethodColumnName = "CrewPriceMethod";
        internal const string ReportHourTypeColumnName = "ReportHourType";
        internal const string EstimateIdColumnName = "EstimateId";
        
        internal int Id;
        
        internal double HoursPerDay = 8D;
        
        internal double HoursPerWeek = 40D;
        
        internal double HoursPerMonth = 173.33D;
        
        internal int LabRateTableId;
        
        internal int EqpRateTableId;
        
        internal string CrewPriceMethod = "T";
        
        internal string ReportHourType = "M";
        
        internal static _CrewCalcValues EstimateDBRead(IDataRecord reader)
        {
            _CrewCalcValues entityValue = new _CrewCalcValues();
            entityValue.Id = reader.GetInt32(0);
            entityValue.HoursPerDay = reader.GetDouble(1);
            entityValue.HoursPerWeek = reader.GetDouble(2);
            entityValue.HoursPerMonth = reader.GetDouble(3);
            if ((reader.IsDBNull(4) == false))
            {
                entityValue.LabRateTableId = reader.GetInt32(4);
            }
            if ((reader.IsDBNull(5) == false))
            {
                entityValue.EqpRateTableId = reader.GetInt32(5);
            }
            entityValue.CrewPriceMethod = reader.GetString(6).TrimEnd();
            entityValue.ReportHourType = reader.GetString(7).TrimEnd();
            return entityValue;
        }
        
        internal static _CrewCalcValues StandardDBRead(IDataRecord reader)
        {
            _CrewCalcValues entityValue = new _CrewCalcValues();
            entityValue.Id = reader.GetInt32(0);
            entityValue.HoursPerDay = reader.GetDouble(1);
            entityValue.HoursPerWeek = reader.GetDouble(2);
            entityValue.HoursPerMonth = reader.GetDouble(3);
            if ((reader.IsDBNull(4) == false))
            {
                entityValue.LabRateTableId = reader.GetInt32(4);
            }
            if ((reader.IsDBNull(5) == false))
            {
                entityValue.EqpRateTableId = reader.GetInt32(5);
            }
            entityValue.CrewPriceMethod = reader.GetString(6).TrimEnd();
            entityValue.ReportHourType = reader.GetString(7).TrimEnd();
            return entityValue;
        }
        
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            List<DbParameter> dbParameters = new List<DbParameter>(10);
            if ((isInsert == false))
            {
                dbParameters.Add(ParameterHelper.CreateParameter(_CrewCalcValues.IdColumnName, this.Id));
            }
            dbParameters.Add(ParameterHelper.CreateParameter(_CrewCalcValues.HoursPerDayColumnName, this.HoursPerDay));
            dbParameters.Add(ParameterHelper.CreateParameter(_CrewCalcValues.HoursPerWeekColumnName, this.HoursPerWeek));
            dbParameters.Add(ParameterHelper.CreateParameter(_CrewCalcValues.HoursPerMonthColumnName, this.HoursPerMonth));
            dbParameters.Add(ParameterHelper.CreateNullableParameter(_CrewCalcValues.LabRateTableIdColumnName, this.LabRateTableId));
            dbParameters.Add(ParameterHelper.CreateNullableParameter(_CrewCalcValues.EqpRateTableIdColumnName, this.EqpRateTableId));
            dbParameters.Add(ParameterHelper.CreateParameter(_CrewCalcValues.CrewPriceMethodColumnName, this.CrewPriceMethod, 1));
            dbParameters.Add(ParameterHelper.CreateParameter(_CrewCalcValues.ReportHourTypeColumnName, this.ReportHourType, 1));
            return dbParameters;
        }
        
        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            List<DbParameter> dbParameters = new List<DbParameter>(10);
            if ((isInsert == false))
            {
                dbParameters.Add(ParameterHelper.CreateParameter(_CrewCalcValues.IdColumnName, this.Id));
            }
            dbParameters.Add(ParameterHelper.CreateParameter(_CrewCalcValues.HoursPerDayColumnName, this.HoursPerDay));
            dbParameters.Add(ParameterHelper.CreateParameter(_CrewCalcValues.HoursPerWeekColumnName, this.HoursPerWeek));
            dbParameters.Add(ParameterHelper.CreateParameter(_CrewCalcValues.HoursPerMonthColumnName, this.HoursPerMonth));
            dbParameters.Add(ParameterHelper.CreateNullableParameter(_CrewCalcValues.LabRateTableIdColumnName, this.LabRateTableId));
            dbParameters.Add(ParameterHelper.CreateNullableParameter(_CrewCalcValues.EqpRateTableIdColumnName, this.EqpRateTableId));
            dbParameters.Add(ParameterHelper.CreateParameter(_CrewCalcValues.CrewPriceMethodColumnName, this.CrewPriceMethod, 1));
            dbParameters.Add(ParameterHelper.CreateParameter(_CrewCalcValues.ReportHourTypeColumnName, this.ReportHourType, 1));
            return dbParameters;
        }
        
        internal _CrewCalcValues ShallowCopy()
        {
            return ((_CrewCalcValues)(this.MemberwiseClone()));
        }
        
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[] {
                    new DataColumn("RowId", typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.IdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.HoursPerDayColumnName, typeof(double), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.HoursPerWeekColumnName, typeof(double), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.HoursPerMonthColumnName, typeof(double), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.LabRateTableIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.EqpRateTableIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.CrewPriceMethodColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 1},
                    new DataColumn(_CrewCalcValues.ReportHourTypeColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 1}};
        }
        
        internal static DataColumn[] MultiEstimateCreateTableValuedParameterColumns()
        {
            return new DataColumn[] {
                    new DataColumn("RowId", typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.EstimateIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.IdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.HoursPerDayColumnName, typeof(double), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.HoursPerWeekColumnName, typeof(double), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.HoursPerMonthColumnName, typeof(double), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.LabRateTableIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.EqpRateTableIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.CrewPriceMethodColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 1},
                    new DataColumn(_CrewCalcValues.ReportHourTypeColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 1}};
        }
        
        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[] {
                    new DataColumn("RowId", typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.IdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.HoursPerDayColumnName, typeof(double), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.HoursPerWeekColumnName, typeof(double), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.HoursPerMonthColumnName, typeof(double), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.LabRateTableIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.EqpRateTableIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_CrewCalcValues.CrewPriceMethodColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 1},
                    new DataColumn(_CrewCalcValues.ReportHourTypeColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 1}};
        }
        
        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(new object[] {
                        rowId,
                        this.Id,
                        this.HoursPerDay,
                        this.HoursPerWeek,
                        this.HoursPerMonth,
                        ParameterHelper.GetNullableRowParameter(this.LabRateTableId),
                        ParameterHelper.GetNullableRowParameter(this.EqpRateTableId),
                        this.CrewPriceMethod,
                        this.ReportHourType});
        }
        
        internal void MultiEstimateAddTableValuedParameterRow(int rowId, int estimateId, DataRowCollection rows)
        {
            rows.Add(new object[] {
                        rowId,
                        estimateId,
                        this.Id,
                        this.HoursPerDay,
                        this.HoursPerWeek,
                        this.HoursPerMonth,
                        ParameterHelper.GetNullableRowParameter(this.LabRateTableId),
                        ParameterHelper.GetNullableRowParameter(this.EqpRateTableId),
                        this.CrewPriceMethod,
                        this.ReportHourType});
        }
        
        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(new object[] {
                        rowId,
                        this.Id,
                        this.HoursPerDay,
                        this.HoursPerWeek,
                        this.HoursPerMonth,
                        ParameterHelper.GetNullableRowParameter(this.LabRateTableId),
                        ParameterHelper.GetNullableRowParameter(this.EqpRateTableId),
                        this.CrewPriceMethod,
                        this.ReportHourType});
        }
        
        internal bool ValuesEqual(_CrewCalcValues other)
        {
            return ((object.ReferenceEquals(this, other)
                        || ((other != null)
                            && (this.Id == other.Id)
                            && this.HoursPerDay.Equals(other.HoursPerDay)
                            && this.HoursPerWeek.Equals(other.HoursPerWeek)
                            && this.HoursPerMonth.Equals(other.HoursPerMonth)
                            && (this.LabRateTableId == other.LabRateTableId)
                            && (this.EqpRateTableId == other.EqpRateTableId)
                            && (this.CrewPriceMethod == other.CrewPriceMethod)
                            && (this.ReportHourType == other.ReportHourType))));
        }
    }
}
