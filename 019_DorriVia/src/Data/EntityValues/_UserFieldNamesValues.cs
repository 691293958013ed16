using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace DorriVia.Data.EntityValues {
    /// <summary>
    /// This class is used to pass entity values to the DB and read entity values from the DB.
    /// </summary>
    [GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class _UserFieldNamesValues {
        internal const string TableName = "_UserFieldNames";
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est__UserFieldNames_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est__UserFieldNames_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";
        internal const int MaximumUserDefField01Length = 100;
        internal const int MaximumUserDefField02Length = 100;
        internal const int MaximumUserDefField03Length = 100;
        internal const int MaximumUserDefField04Length = 100;
        internal const int MaximumUserDefField05Length = 100;
        internal const int MaximumUserDefField06Length = 100;
        internal const int MaximumUserDefField07Length = 100;
        internal const int MaximumUserDefField08Length = 100;
        internal const int MaximumUserDefField09Length = 100;
        internal const int MaximumUserDefField10Length = 100;
        internal const int MaximumUserDefField11Length = 100;
        internal const int MaximumUserDefField12Length = 100;
        internal const int MaximumUserDefField13Length = 100;
        internal const int MaximumUserDefField14Length = 100;
        internal const int MaximumUserDefField15Length = 100;
        internal const int MaximumUserDefField16Length = 100;
        internal const string IdColumnName = "Id";
        internal const string UserDefField01ColumnName = "UserDefField01";
        internal const string UserDefField02ColumnName = "UserDefField02";
        internal const string UserDefField03ColumnName = "UserDefField03";
        internal const string UserDefField04ColumnName = "UserDefField04";
        internal const string UserDefField05ColumnName = "UserDefField05";
        internal const string UserDefField06ColumnName = "UserDefField06";
        internal const string UserDefField07ColumnName = "UserDefField07";
        internal const string UserDefField08ColumnName = "UserDefField08";
        internal const string UserDefField09ColumnName = "UserDefField09";
        internal const string UserDefField10ColumnName = "UserDefField10";
        internal const string UserDefField11ColumnName = "UserDefField11";
        internal const string UserDefField12ColumnName = "UserDefField12";
        internal const string UserDefField13ColumnName = "UserDefField13";
        internal const string UserDefField14ColumnName = "UserDefField14";
        internal const string UserDefField15ColumnName = "UserDefField15";
        internal const string UserDefField16ColumnName = "UserDefField16";
        #region Multi Estimate Specific
        internal const string EstimateIdColumnName = "EstimateId";
        #endregion
        internal int Id;
        internal string UserDefField01 = string.Empty;
        internal string UserDefField02 = string.Empty;
        internal string UserDefField03 = string.Empty;
        internal string UserDefField04 = string.Empty;
        internal string UserDefField05 = string.Empty;
        internal string UserDefField06 = string.Empty;
        internal string UserDefField07 = string.Empty;
        internal string UserDefField08 = string.Empty;
        internal string UserDefField09 = string.Empty;
        internal string UserDefField10 = string.Empty;
        internal string UserDefField11 = string.Empty;
        internal string UserDefField12 = string.Empty;
        internal string UserDefField13 = string.Empty;
        internal string UserDefField14 = string.Empty;
        internal string UserDefField15 = string.Empty;
        internal string UserDefField16 = string.Empty;
        internal static _UserFieldNamesValues EstimateDBRead(IDataRecord reader) {
            return new _UserFieldNamesValues {
                Id = reader.GetInt32(0),
                UserDefField01 = reader.GetString(1).TrimEnd(),
                UserDefField02 = reader.GetString(2).TrimEnd(),
                UserDefField03 = reader.GetString(3).TrimEnd(),
                UserDefField04 = reader.GetString(4).TrimEnd(),
                UserDefField05 = reader.GetString(5).TrimEnd(),
                UserDefField06 = reader.GetString(6).TrimEnd(),
                UserDefField07 = reader.GetString(7).TrimEnd(),
                UserDefField08 = reader.GetString(8).TrimEnd(),
                UserDefField09 = reader.GetString(9).TrimEnd(),
                UserDefField10 = reader.GetString(10).TrimEnd(),
                UserDefField11 = reader.GetString(11).TrimEnd(),
                UserDefField12 = reader.GetString(12).TrimEnd(),
                UserDefField13 = reader.GetString(13).TrimEnd(),
                UserDefField14 = reader.GetString(14).TrimEnd(),
                UserDefField15 = reader.GetString(15).TrimEnd(),
                UserDefField16 = reader.GetString(16).TrimEnd()
            };
        }
        internal static _UserFieldNamesValues StandardDBRead(IDataRecord reader) {
            return new _UserFieldNamesValues {
                Id = reader.GetInt32(0),
                UserDefField01 = reader.GetString(1).TrimEnd(),
                UserDefField02 = reader.GetString(2).TrimEnd(),
                UserDefField03 = reader.GetString(3).TrimEnd(),
                UserDefField04 = reader.GetString(4).TrimEnd(),
                UserDefField05 = reader.GetString(5).TrimEnd(),
                UserDefField06 = reader.GetString(6).TrimEnd(),
                UserDefField07 = reader.GetString(7).TrimEnd(),
                UserDefField08 = reader.GetString(8).TrimEnd(),
                UserDefField09 = reader.GetString(9).TrimEnd(),
                UserDefField10 = reader.GetString(10).TrimEnd(),
                UserDefField11 = reader.GetString(11).TrimEnd(),
                UserDefField12 = reader.GetString(12).TrimEnd(),
                UserDefField13 = reader.GetString(13).TrimEnd(),
                UserDefField14 = reader.GetString(14).TrimEnd(),
                UserDefField15 = reader.GetString(15).TrimEnd(),
                UserDefField16 = reader.GetString(16).TrimEnd()
            };
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert) {
            List<DbParameter> parameters = new List<DbParameter>(19);
            if (!isInsert) {
                parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(UserDefField01ColumnName, UserDefField01, MaximumUserDefField01Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField02ColumnName, UserDefField02, MaximumUserDefField02Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField03ColumnName, UserDefField03, MaximumUserDefField03Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField04ColumnName, UserDefField04, MaximumUserDefField04Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField05ColumnName, UserDefField05, MaximumUserDefField05Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField06ColumnName, UserDefField06, MaximumUserDefField06Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField07ColumnName, UserDefField07, MaximumUserDefField07Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField08ColumnName, UserDefField08, MaximumUserDefField08Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField09ColumnName, UserDefField09, MaximumUserDefField09Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField10ColumnName, UserDefField10, MaximumUserDefField10Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField11ColumnName, UserDefField11, MaximumUserDefField11Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField12ColumnName, UserDefField12, MaximumUserDefField12Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField13ColumnName, UserDefField13, MaximumUserDefField13Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField14ColumnName, UserDefField14, MaximumUserDefField14Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField15ColumnName, UserDefField15, MaximumUserDefField15Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField16ColumnName, UserDefField16, MaximumUserDefField16Length));
            return parameters;
        }

        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert) {
            List<DbParameter> parameters = new List<DbParameter>(19);
            if (!isInsert) {
                parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(UserDefField01ColumnName, UserDefField01, MaximumUserDefField01Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField02ColumnName, UserDefField02, MaximumUserDefField02Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField03ColumnName, UserDefField03, MaximumUserDefField03Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField04ColumnName, UserDefField04, MaximumUserDefField04Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField05ColumnName, UserDefField05, MaximumUserDefField05Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField06ColumnName, UserDefField06, MaximumUserDefField06Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField07ColumnName, UserDefField07, MaximumUserDefField07Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField08ColumnName, UserDefField08, MaximumUserDefField08Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField09ColumnName, UserDefField09, MaximumUserDefField09Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField10ColumnName, UserDefField10, MaximumUserDefField10Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField11ColumnName, UserDefField11, MaximumUserDefField11Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField12ColumnName, UserDefField12, MaximumUserDefField12Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField13ColumnName, UserDefField13, MaximumUserDefField13Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField14ColumnName, UserDefField14, MaximumUserDefField14Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField15ColumnName, UserDefField15, MaximumUserDefField15Length));
            parameters.Add(ParameterHelper.CreateParameter(UserDefField16ColumnName, UserDefField16, MaximumUserDefField16Length));
            return parameters;
        }

        internal _UserFieldNamesValues ShallowCopy() {
            return (_UserFieldNamesValues)MemberwiseClone();
        }
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(Int32)) {AllowDBNull = false,  MaxLength = -1 },
                new DataColumn(IdColumnName, typeof(Int32)) {AllowDBNull = false,  MaxLength = -1 },
                new DataColumn(UserDefField01ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField02ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField03ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField04ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField05ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField06ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField07ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField08ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField09ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField10ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField11ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField12ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField13ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField14ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField15ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField16ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 }
            };
        }

        internal static DataColumn[] MultiEstimateCreateTableValuedParameterColumns() {
            return new DataColumn[] {
                new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(EstimateIdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(IdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(UserDefField01ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField02ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField03ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField04ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField05ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField06ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField07ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField08ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField09ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField10ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField11ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField12ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField13ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField14ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField15ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField16ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 }
            };
        }

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns() {
            return new DataColumn[] {
                new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 }, 
                new DataColumn(IdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(UserDefField01ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField02ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField03ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField04ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField05ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField06ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField07ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField08ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField09ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField10ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField11ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField12ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField13ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField14ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField15ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn(UserDefField16ColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 100 }
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows) {
            rows.Add(new object[] {
                rowId,
                Id,
                UserDefField01,
                UserDefField02,
                UserDefField03,
                UserDefField04,
                UserDefField05,
                UserDefField06,
                UserDefField07,
                UserDefField08,
                UserDefField09,
                UserDefField10,
                UserDefField11,
                UserDefField12,
                UserDefField13,
                UserDefField14,
                UserDefField15,
                UserDefField16
            });
        }

        internal void MultiEstimateAddTableValuedParameterRow(int rowId, int estimateId, DataRowCollection rows) {
            rows.Add(new object[] {
                rowId,
                estimateId,
                Id,
                UserDefField01,
                UserDefField02,
                UserDefField03,
                UserDefField04,
                UserDefField05,
                UserDefField06,
                UserDefField07,
                UserDefField08,
                UserDefField09,
                UserDefField10,
                UserDefField11,
                UserDefField12,
                UserDefField13,
                UserDefField14,
                UserDefField15,
                UserDefField16
            });
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows) {
            rows.Add(new object[] {
                rowId,
                Id,
                UserDefField01,
                UserDefField02,
                UserDefField03,
                UserDefField04,
                UserDefField05,
                UserDefField06,
                UserDefField07,
                UserDefField08,
                UserDefField09,
                UserDefField10,
                UserDefField11,
                UserDefField12,
                UserDefField13,
                UserDefField14,
                UserDefField15,
                UserDefField16
            });
        }
  
        internal bool ValuesEqual(_UserFieldNamesValues other) {
            return ReferenceEquals(this, other) ||
                (other != null && 
                Id == other.Id &&
                UserDefField01 == other.UserDefField01 &&
                UserDefField02 == other.UserDefField02 &&
                UserDefField03 == other.UserDefField03 &&
                UserDefField04 == other.UserDefField04 &&
                UserDefField05 == other.UserDefField05 &&
                UserDefField06 == other.UserDefField06 &&
                UserDefField07 == other.UserDefField07 &&
                UserDefField08 == other.UserDefField08 &&
                UserDefField09 == other.UserDefField09 &&
                UserDefField10 == other.UserDefField10 &&
                UserDefField11 == other.UserDefField11 &&
                UserDefField12 == other.UserDefField12 &&
                UserDefField13 == other.UserDefField13 &&
                UserDefField14 == other.UserDefField14 &&
                UserDefField15 == other.UserDefField15 &&
                UserDefField16 == other.UserDefField16);
        }
    }
}
