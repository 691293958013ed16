using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Data.Common;
using System.Data;
using System.CodeDom.Compiler;

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// The entity values for the FormulaTable entity.
    /// </summary>
    /// <remarks>
    /// This class is used internally by the domain repository and
    /// data access objects to bridge the gap between generic entity
    /// values objects and concrete entities.  We do not use
    /// FormulaTable entities directly in the domain repository because
    /// this would tie us to specific ORM concrete entity classes which
    /// would defeat the purpose of having a generic domain repository
    /// API.
    /// </remarks>
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class FormulaTableValues
    {
        #region Entity Columns Constants

        // Stored Procedures

        /// <summary>
        /// The table name.
        /// </summary>
        internal const string TableName = "FormulaTable";
        
        /// <summary>
        /// Name of "Update" Stored Procedure
        /// </summary>
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_FormulaTable_BulkUpdate]";

        /// <summary>
        /// Name of "Insert" Stored Procedure
        /// </summary>
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_FormulaTable_BulkInsert]";

        /// <summary>
        /// Name of the input table for the stored procedures
        /// </summary>
        internal const string BulkUpsertTableParameterName = "InputTable";

        /// <summary>
        /// The maximum allowed character length for the Name column.
        /// </summary>
        internal const int MaximumNameLength = 70;

        /// <summary>
        /// The maximum allowed character length for the RowVariable column.
        /// </summary>
        internal const int MaximumRowVariableLength = 71;

        /// <summary>
        /// The maximum allowed character length for the ColumnVariable column.
        /// </summary>
        internal const int MaximumColumnVariableLength = 71;

        /// <summary>
        /// The maximum allowed character length for the TableCell01 column.
        /// </summary>
        internal const int MaximumTableCell01Length = 71;

        /// <summary>
        /// The maximum allowed character length for the TableCell02 column.
        /// </summary>
        internal const int MaximumTableCell02Length = 71;

        /// <summary>
        /// The maximum allowed character length for the TableCell03 column.
        /// </summary>
        internal const int MaximumTableCell03Length = 71;

        /// <summary>
        /// The maximum allowed character length for the TableCell04 column.
        /// </summary>
        internal const int MaximumTableCell04Length = 71;

        /// <summary>
        /// The maximum allowed character length for the TableCell05 column.
        /// </summary>
        internal const int MaximumTableCell05Length = 71;

        /// <summary>
        /// The maximum allowed character length for the TableCell06 column.
        /// </summary>
        internal const int MaximumTableCell06Length = 71;

        /// <summary>
        /// The maximum allowed character length for the TableCell07 column.
        /// </summary>
        internal const int MaximumTableCell07Length = 71;

        /// <summary>
        /// The maximum allowed character length for the TableCell08 column.
        /// </summary>
        internal const int MaximumTableCell08Length = 71;

        /// <summary>
        /// The maximum allowed character length for the TableCell09 column.
        /// </summary>
        internal const int MaximumTableCell09Length = 71;

        /// <summary>
        /// The maximum allowed character length for the TableCell10 column.
        /// </summary>
        internal const int MaximumTableCell10Length = 71;

        /// <summary>
        /// The name of the FormulaTableId column.
        /// </summary>
        internal const string FormulaTableIdColumnName = "FormulaTableId";

        /// <summary>
        /// The name of the Name column.
        /// </summary>
        internal const string NameColumnName = "Name";

        /// <summary>
        /// The name of the RecordCode column.
        /// </summary>
        internal const string RecordCodeColumnName = "RecordCode";

        /// <summary>
        /// The name of the RowVariable column.
        /// </summary>
        internal const string RowVariableColumnName = "RowVariable";

        /// <summary>
        /// The name of the ColumnVariable column.
        /// </summary>
        internal const string ColumnVariableColumnName = "ColumnVariable";

        /// <summary>
        /// The name of the NumberOfRows column.
        /// </summary>
        internal const string NumberOfRowsColumnName = "NumberOfRows";

        /// <summary>
        /// The name of the NumberOfCols column.
        /// </summary>
        internal const string NumberOfColsColumnName = "NumberOfCols";

        /// <summary>
        /// The name of the TableLimit01 column.
        /// </summary>
        internal const string TableLimit01ColumnName = "TableLimit01";

        /// <summary>
        /// The name of the TableLimit02 column.
        /// </summary>
        internal const string TableLimit02ColumnName = "TableLimit02";

        /// <summary>
        /// The name of the TableLimit03 column.
        /// </summary>
        internal const string TableLimit03ColumnName = "TableLimit03";

        /// <summary>
        /// The name of the TableLimit04 column.
        /// </summary>
        internal const string TableLimit04ColumnName = "TableLimit04";

        /// <summary>
        /// The name of the TableLimit05 column.
        /// </summary>
        internal const string TableLimit05ColumnName = "TableLimit05";

        /// <summary>
        /// The name of the TableLimit06 column.
        /// </summary>
        internal const string TableLimit06ColumnName = "TableLimit06";

        /// <summary>
        /// The name of the TableLimit07 column.
        /// </summary>
        internal const string TableLimit07ColumnName = "TableLimit07";

        /// <summary>
        /// The name of the TableLimit08 column.
        /// </summary>
        internal const string TableLimit08ColumnName = "TableLimit08";

        /// <summary>
        /// The name of the TableLimit09 column.
        /// </summary>
        internal const string TableLimit09ColumnName = "TableLimit09";

        /// <summary>
        /// The name of the TableLimit10 column.
        /// </summary>
        internal const string TableLimit10ColumnName = "TableLimit10";

        /// <summary>
        /// The name of the TableCell01 column.
        /// </summary>
        internal const string TableCell01ColumnName = "TableCell01";

        /// <summary>
        /// The name of the TableCell02 column.
        /// </summary>
        internal const string TableCell02ColumnName = "TableCell02";

        /// <summary>
        /// The name of the TableCell03 column.
        /// </summary>
        internal const string TableCell03ColumnName = "TableCell03";

        /// <summary>
        /// The name of the TableCell04 column.
        /// </summary>
        internal const string TableCell04ColumnName = "TableCell04";

        /// <summary>
        /// The name of the TableCell05 column.
        /// </summary>
        internal const string TableCell05ColumnName = "TableCell05";

        /// <summary>
        /// The name of the TableCell06 column.
        /// </summary>
        internal const string TableCell06ColumnName = "TableCell06";

        /// <summary>
        /// The name of the TableCell07 column.
        /// </summary>
        internal const string TableCell07ColumnName = "TableCell07";

        /// <summary>
        /// The name of the TableCell08 column.
        /// </summary>
        internal const string TableCell08ColumnName = "TableCell08";

        /// <summary>
        /// The name of the TableCell09 column.
        /// </summary>
        internal const string TableCell09ColumnName = "TableCell09";

        /// <summary>
        /// The name of the TableCell10 column.
        /// </summary>
        internal const string TableCell10ColumnName = "TableCell10";

        #endregion
        #region Entity Values

        /// <summary>
        /// The FormulaTableId value.
        /// </summary>
        internal int Id;

        /// <summary>
        /// The Name value.
        /// </summary>
        internal string Name = string.Empty;

        /// <summary>
        /// The RecordCode value.
        /// </summary>
        internal int RecordCode;

        /// <summary>
        /// The RowVariable value.
        /// </summary>
        internal string RowVariable = string.Empty;

        /// <summary>
        /// The ColumnVariable value.
        /// </summary>
        internal string ColumnVariable = string.Empty;

        /// <summary>
        /// The NumberOfRows value.
        /// </summary>
        internal int NumberOfRows;

        /// <summary>
        /// The NumberOfCols value.
        /// </summary>
        internal int NumberOfCols;

        /// <summary>
        /// The TableLimit01 value.
        /// </summary>
        internal double TableLimit01;

        /// <summary>
        /// The TableLimit02 value.
        /// </summary>
        internal double TableLimit02;

        /// <summary>
        /// The TableLimit03 value.
        /// </summary>
        internal double TableLimit03;

        /// <summary>
        /// The TableLimit04 value.
        /// </summary>
        internal double TableLimit04;

        /// <summary>
        /// The TableLimit05 value.
        /// </summary>
        internal double TableLimit05;

        /// <summary>
        /// The TableLimit06 value.
        /// </summary>
        internal double TableLimit06;

        /// <summary>
        /// The TableLimit07 value.
        /// </summary>
        internal double TableLimit07;

        /// <summary>
        /// The TableLimit08 value.
        /// </summary>
        internal double TableLimit08;

        /// <summary>
        /// The TableLimit09 value.
        /// </summary>
        internal double TableLimit09;

        /// <summary>
        /// The TableLimit10 value.
        /// </summary>
        internal double TableLimit10;

        /// <summary>
        /// The TableCell01 value.
        /// </summary>
        internal string TableCell01 = string.Empty;

        /// <summary>
        /// The TableCell02 value.
        /// </summary>
        internal string TableCell02 = string.Empty;

        /// <summary>
        /// The TableCell03 value.
        /// </summary>
        internal string TableCell03 = string.Empty;

        /// <summary>
        /// The TableCell04 value.
        /// </summary>
        internal string TableCell04 = string.Empty;

        /// <summary>
        /// The TableCell05 value.
        /// </summary>
        internal string TableCell05 = string.Empty;

        /// <summary>
        /// The TableCell06 value.
        /// </summary>
        internal string TableCell06 = string.Empty;

        /// <summary>
        /// The TableCell07 value.
        /// </summary>
        internal string TableCell07 = string.Empty;

        /// <summary>
        /// The TableCell08 value.
        /// </summary>
        internal string TableCell08 = string.Empty;

        /// <summary>
        /// The TableCell09 value.
        /// </summary>
        internal string TableCell09 = string.Empty;

        /// <summary>
        /// The TableCell10 value.
        /// </summary>
        internal string TableCell10 = string.Empty;

        #endregion
        #region Standard CRUD Methods

        #region Selection SQL statements

        /// <summary>
        /// The standard SQL statement used for the standard DataAccess methods.
        /// </summary>
        internal const string StandardDBSelectStatement = @"
SELECT
    [FormulaTableId],
    [Name],
    [RecordCode],
    [RowVariable],
    [ColumnVariable],
    [NumberOfRows],
    [NumberOfCols],
    [TableLimit01],
    [TableLimit02],
    [TableLimit03],
    [TableLimit04],
    [TableLimit05],
    [TableLimit06],
    [TableLimit07],
    [TableLimit08],
    [TableLimit09],
    [TableLimit10],
    [TableCell01],
    [TableCell02],
    [TableCell03],
    [TableCell04],
    [TableCell05],
    [TableCell06],
    [TableCell07],
    [TableCell08],
    [TableCell09],
    [TableCell10]
FROM
    [dbo].[FormulaTable] ";

        /// <summary>
        /// The standard SQL statement used for accessing View alternate cardinality.
        /// </summary>
        internal const string StandardDBSelectFormulaTableIdStatement = @"
SELECT
    [FormulaTableId],
    [Name],
    [RecordCode],
    [RowVariable],
    [ColumnVariable],
    [NumberOfRows],
    [NumberOfCols],
    [TableLimit01],
    [TableLimit02],
    [TableLimit03],
    [TableLimit04],
    [TableLimit05],
    [TableLimit06],
    [TableLimit07],
    [TableLimit08],
    [TableLimit09],
    [TableLimit10],
    [TableCell01],
    [TableCell02],
    [TableCell03],
    [TableCell04],
    [TableCell05],
    [TableCell06],
    [TableCell07],
    [TableCell08],
    [TableCell09],
    [TableCell10]
FROM
    [dbo].[FormulaTable]
WHERE
    [FormulaTableId] = @FormulaTableId ";

        /// <summary>
        /// The standard SQL statement used for accessing Name alternate cardinality.
        /// </summary>
        internal const string StandardDBSelectNameRecordCodeStatement = @"
SELECT
    [FormulaTableId],
    [Name],
    [RecordCode],
    [RowVariable],
    [ColumnVariable],
    [NumberOfRows],
    [NumberOfCols],
    [TableLimit01],
    [TableLimit02],
    [TableLimit03],
    [TableLimit04],
    [TableLimit05],
    [TableLimit06],
    [TableLimit07],
    [TableLimit08],
    [TableLimit09],
    [TableLimit10],
    [TableCell01],
    [TableCell02],
    [TableCell03],
    [TableCell04],
    [TableCell05],
    [TableCell06],
    [TableCell07],
    [TableCell08],
    [TableCell09],
    [TableCell10]
FROM
    [dbo].[FormulaTable]
WHERE
    [Name] = @Name
    AND [RecordCode] = @RecordCode ";

        /// <summary>
        /// The standard SQL statement used for determining the record count in the backing 
        /// table for the entity family.
        /// </summary>
        internal const string StandardDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[FormulaTable]";

        #endregion
        #region Data Retrieval Methods

        /// <summary>
        /// Retrieves the entity values using standard SQL.
        /// </summary>
        /// <param name="reader">The DbDataReader supplying the stored values.</param>
        /// <returns>The entity values.</returns>
        internal static FormulaTableValues StandardDBRead(IDataRecord reader)
        {
            FormulaTableValues values = new FormulaTableValues()
            {
                Id = reader.GetInt32(0),
                Name = reader.GetString(1).TrimEnd(),
                RecordCode = reader.GetInt32(2),
                RowVariable = reader.GetString(3).TrimEnd(),
                ColumnVariable = reader.GetString(4).TrimEnd(),
                NumberOfRows = reader.GetInt32(5),
                NumberOfCols = reader.GetInt32(6),
                TableLimit01 = reader.GetDouble(7),
                TableLimit02 = reader.GetDouble(8),
                TableLimit03 = reader.GetDouble(9),
                TableLimit04 = reader.GetDouble(10),
                TableLimit05 = reader.GetDouble(11),
                TableLimit06 = reader.GetDouble(12),
                TableLimit07 = reader.GetDouble(13),
                TableLimit08 = reader.GetDouble(14),
                TableLimit09 = reader.GetDouble(15),
                TableLimit10 = reader.GetDouble(16),
                TableCell01 = reader.GetString(17).TrimEnd(),
                TableCell02 = reader.GetString(18).TrimEnd(),
                TableCell03 = reader.GetString(19).TrimEnd(),
                TableCell04 = reader.GetString(20).TrimEnd(),
                TableCell05 = reader.GetString(21).TrimEnd(),
                TableCell06 = reader.GetString(22).TrimEnd(),
                TableCell07 = reader.GetString(23).TrimEnd(),
                TableCell08 = reader.GetString(24).TrimEnd(),
                TableCell09 = reader.GetString(25).TrimEnd(),
                TableCell10 = reader.GetString(26).TrimEnd(),
            };

            return values;
        }

        #endregion
        #region Data Modification Helpers

        /// <summary>
        /// Creates a series of parameters for use in insert/update statements.
        /// </summary>
        /// <param name="isInsert">True when the parameters are for an insert, which leaves out the identifier.</param>
        /// <returns>A list of parameters.</returns>
        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            List<DbParameter> parameters = new List<DbParameter>(29);

            if (!isInsert) { parameters.Add(ParameterHelper.CreateParameter("FormulaTableId", Id)); }
            parameters.Add(ParameterHelper.CreateParameter("Name", Name, FormulaTableValues.MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter("RecordCode", RecordCode));
            parameters.Add(ParameterHelper.CreateParameter("RowVariable", RowVariable, FormulaTableValues.MaximumRowVariableLength));
            parameters.Add(ParameterHelper.CreateParameter("ColumnVariable", ColumnVariable, FormulaTableValues.MaximumColumnVariableLength));
            parameters.Add(ParameterHelper.CreateParameter("NumberOfRows", NumberOfRows));
            parameters.Add(ParameterHelper.CreateParameter("NumberOfCols", NumberOfCols));
            parameters.Add(ParameterHelper.CreateParameter("TableLimit01", TableLimit01));
            parameters.Add(ParameterHelper.CreateParameter("TableLimit02", TableLimit02));
            parameters.Add(ParameterHelper.CreateParameter("TableLimit03", TableLimit03));
            parameters.Add(ParameterHelper.CreateParameter("TableLimit04", TableLimit04));
            parameters.Add(ParameterHelper.CreateParameter("TableLimit05", TableLimit05));
            parameters.Add(ParameterHelper.CreateParameter("TableLimit06", TableLimit06));
            parameters.Add(ParameterHelper.CreateParameter("TableLimit07", TableLimit07));
            parameters.Add(ParameterHelper.CreateParameter("TableLimit08", TableLimit08));
            parameters.Add(ParameterHelper.CreateParameter("TableLimit09", TableLimit09));
            parameters.Add(ParameterHelper.CreateParameter("TableLimit10", TableLimit10));
            parameters.Add(ParameterHelper.CreateParameter("TableCell01", TableCell01, FormulaTableValues.MaximumTableCell01Length));
            parameters.Add(ParameterHelper.CreateParameter("TableCell02", TableCell02, FormulaTableValues.MaximumTableCell02Length));
            parameters.Add(ParameterHelper.CreateParameter("TableCell03", TableCell03, FormulaTableValues.MaximumTableCell03Length));
            parameters.Add(ParameterHelper.CreateParameter("TableCell04", TableCell04, FormulaTableValues.MaximumTableCell04Length));
            parameters.Add(ParameterHelper.CreateParameter("TableCell05", TableCell05, FormulaTableValues.MaximumTableCell05Length));
            parameters.Add(ParameterHelper.CreateParameter("TableCell06", TableCell06, FormulaTableValues.MaximumTableCell06Length));
            parameters.Add(ParameterHelper.CreateParameter("TableCell07", TableCell07, FormulaTableValues.MaximumTableCell07Length));
            parameters.Add(ParameterHelper.CreateParameter("TableCell08", TableCell08, FormulaTableValues.MaximumTableCell08Length));
            parameters.Add(ParameterHelper.CreateParameter("TableCell09", TableCell09, FormulaTableValues.MaximumTableCell09Length));
            parameters.Add(ParameterHelper.CreateParameter("TableCell10", TableCell10, FormulaTableValues.MaximumTableCell10Length));
            return parameters;
        }
        
        #endregion
        /// <summary>
        /// Creates a shallow copy of the values instance.
        /// </summary>
        /// <returns>A copy of the instance.</returns>
        internal FormulaTableValues ShallowCopy()
        {
            return (FormulaTableValues)MemberwiseClone();
        }
        #endregion
        #region Data TVP Methods

        /// <summary>
        /// Prepares the Table Valued Parameter structure for the parameter.
        /// Static (once per type)
        /// </summary>
        /// <returns>Array of DataColumn entries which describe the structure of the TVP</returns>
        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return
                new DataColumn[]
                {
                    new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("FormulaTableId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("Name", typeof(string)) { AllowDBNull = false, MaxLength = FormulaTableValues.MaximumNameLength },
                    new DataColumn("RecordCode", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("RowVariable", typeof(string)) { AllowDBNull = false, MaxLength = FormulaTableValues.MaximumRowVariableLength },
                    new DataColumn("ColumnVariable", typeof(string)) { AllowDBNull = false, MaxLength = FormulaTableValues.MaximumColumnVariableLength },
                    new DataColumn("NumberOfRows", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("NumberOfCols", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("TableLimit01", typeof(double)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("TableLimit02", typeof(double)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("TableLimit03", typeof(double)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("TableLimit04", typeof(double)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("TableLimit05", typeof(double)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("TableLimit06", typeof(double)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("TableLimit07", typeof(double)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("TableLimit08", typeof(double)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("TableLimit09", typeof(double)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("TableLimit10", typeof(double)) { AllowDBNull = false, MaxLength = -1 },
                    new DataColumn("TableCell01", typeof(string)) { AllowDBNull = false, MaxLength = FormulaTableValues.MaximumTableCell01Length },
                    new DataColumn("TableCell02", typeof(string)) { AllowDBNull = false, MaxLength = FormulaTableValues.MaximumTableCell02Length },
                    new DataColumn("TableCell03", typeof(string)) { AllowDBNull = false, MaxLength = FormulaTableValues.MaximumTableCell03Length },
                    new DataColumn("TableCell04", typeof(string)) { AllowDBNull = false, MaxLength = FormulaTableValues.MaximumTableCell04Length },
                    new DataColumn("TableCell05", typeof(string)) { AllowDBNull = false, MaxLength = FormulaTableValues.MaximumTableCell05Length },
                    new DataColumn("TableCell06", typeof(string)) { AllowDBNull = false, MaxLength = FormulaTableValues.MaximumTableCell06Length },
                    new DataColumn("TableCell07", typeof(string)) { AllowDBNull = false, MaxLength = FormulaTableValues.MaximumTableCell07Length },
                    new DataColumn("TableCell08", typeof(string)) { AllowDBNull = false, MaxLength = FormulaTableValues.MaximumTableCell08Length },
                    new DataColumn("TableCell09", typeof(string)) { AllowDBNull = false, MaxLength = FormulaTableValues.MaximumTableCell09Length },
                    new DataColumn("TableCell10", typeof(string)) { AllowDBNull = false, MaxLength = FormulaTableValues.MaximumTableCell10Length },
                };
        }

        /// <summary>
        /// Adds a Table Valued Parameter upsert row
        /// </summary>
        /// <param name="rowId">Indicates the ID for the row under consideration</param>
        /// <param name="rows">The row collection into which the values will be added</param>
        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(
                rowId,
                this.Id,
                this.Name,
                this.RecordCode,
                this.RowVariable,
                this.ColumnVariable,
                this.NumberOfRows,
                this.NumberOfCols,
                this.TableLimit01,
                this.TableLimit02,
                this.TableLimit03,
                this.TableLimit04,
                this.TableLimit05,
                this.TableLimit06,
                this.TableLimit07,
                this.TableLimit08,
                this.TableLimit09,
                this.TableLimit10,
                this.TableCell01,
                this.TableCell02,
                this.TableCell03,
                this.TableCell04,
                this.TableCell05,
                this.TableCell06,
                this.TableCell07,
                this.TableCell08,
                this.TableCell09,
                this.TableCell10);
        }
        #endregion
        #region Rules Support
        /// <summary>
        /// Determines whether or not the other object (if it can be cast to a FormulaTableValues instance) has the same values as 'this' one.
        /// </summary>
        /// <param name="other">Another <see cref="FormulaTableValues"/> instance.</param>
        /// <returns>True if the values are equal, False otherwise.</returns>
        internal bool ValuesEqual(FormulaTableValues other)
        {
            if (object.ReferenceEquals(this, other)) return true;

            if (other == null) { return false; }
            if (this.Id != other.Id) { return false; }
            if (this.Name != other.Name) { return false; }
            if (this.RecordCode != other.RecordCode) { return false; }
            if (this.RowVariable != other.RowVariable) { return false; }
            if (this.ColumnVariable != other.ColumnVariable) { return false; }
            if (this.NumberOfRows != other.NumberOfRows) { return false; }
            if (this.NumberOfCols != other.NumberOfCols) { return false; }
            if (!this.TableLimit01.Equals(other.TableLimit01)) { return false; }
            if (!this.TableLimit02.Equals(other.TableLimit02)) { return false; }
            if (!this.TableLimit03.Equals(other.TableLimit03)) { return false; }
            if (!this.TableLimit04.Equals(other.TableLimit04)) { return false; }
            if (!this.TableLimit05.Equals(other.TableLimit05)) { return false; }
            if (!this.TableLimit06.Equals(other.TableLimit06)) { return false; }
            if (!this.TableLimit07.Equals(other.TableLimit07)) { return false; }
            if (!this.TableLimit08.Equals(other.TableLimit08)) { return false; }
            if (!this.TableLimit09.Equals(other.TableLimit09)) { return false; }
            if (!this.TableLimit10.Equals(other.TableLimit10)) { return false; }
            if (this.TableCell01 != other.TableCell01) { return false; }
            if (this.TableCell02 != other.TableCell02) { return false; }
            if (this.TableCell03 != other.TableCell03) { return false; }
            if (this.TableCell04 != other.TableCell04) { return false; }
            if (this.TableCell05 != other.TableCell05) { return false; }
            if (this.TableCell06 != other.TableCell06) { return false; }
            if (this.TableCell07 != other.TableCell07) { return false; }
            if (this.TableCell08 != other.TableCell08) { return false; }
            if (this.TableCell09 != other.TableCell09) { return false; }
            if (this.TableCell10 != other.TableCell10) { return false; }

            return true;
        }
        #endregion
    }
}
