namespace DorriVia.Data.EntityValues
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    [GeneratedCode( "Entity Values Generator", "1.0.0.0" )]
    internal sealed class FormulaValues
    {
        internal const string TableName = "Formula";

        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Formula_BulkUpdate]";

        internal const string BulkInsertStoredProcedureName = "[dbo].[est_Formula_BulkInsert]";

        internal const string BulkUpsertTableParameterName = "InputTable";

        internal const int MaximumNameLength = 70;

        internal const int MaximumFormulaTextLength = 1470;

        internal const int MaximumNamePointersLength = 160;

        internal const string FormulaIdColumnName = "FormulaId";

        internal const string NameColumnName = "Name";

        internal const string FormulaTextColumnName = "FormulaText";

        internal const string NamePointersColumnName = "NamePointers";

        internal const string UnitNameColumnName = "UnitName";

        internal const string NoteColumnName = "Note";

        internal const string StandardDBSelectStatement =
@"
SELECT
    [FormulaId],
    [Name],
    [FormulaText],
    [NamePointers],
    [UnitName],
    [Note]
FROM
    [dbo].[Formula] ";

        internal const string StandardDBSelectFormulaIdStatement =
@"
SELECT
    [FormulaId],
    [Name],
    [FormulaText],
    [NamePointers],
    [UnitName],
    [Note]
FROM
    [dbo].[Formula]
WHERE
    [FormulaId] = @FormulaId ";

        internal const string StandardDBSelectNameStatement =
@"
SELECT
    [FormulaId],
    [Name],
    [FormulaText],
    [NamePointers],
    [UnitName],
    [Note]
FROM
    [dbo].[Formula]
WHERE
    [Name] = @Name ";

        internal const string StandardDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[Formula]";

        internal int Id;

        internal string Name = string.Empty;

        internal string FormulaText = string.Empty;

        internal string NamePointers = string.Empty;

        internal string UnitName = string.Empty;

        internal string Note = string.Empty;

        internal static FormulaValues StandardDBRead( System.Data.IDataRecord reader )
        {
            var values = new FormulaValues
            {
                Id = reader.GetInt32( 0 ),
                Name = reader.GetString( 1 ).TrimEnd()
            };
            
            values.FormulaText = reader.GetString( 2 ).TrimEnd();
            values.NamePointers = reader.GetString( 3 ).TrimEnd();
            
            if ( !reader.IsDBNull( 4 ) )
            {
                values.UnitName = reader.GetString( 4 ).TrimEnd();
            }
            
            values.Note = reader.GetString( 5 ).TrimEnd();
            return values;
        }

        internal List<DbParameter> StandardDBCreateInsertUpdateParameters( bool isInsert )
        {
            var parms = new List<DbParameter>(8);
            if ( !isInsert )
            {
                parms.Add( ParameterHelper.CreateParameter( FormulaIdColumnName, this.Id ) );
            }
            
            parms.Add( ParameterHelper.CreateParameter( NameColumnName, this.Name, MaximumNameLength ) );
            parms.Add( ParameterHelper.CreateParameter( FormulaTextColumnName, this.FormulaText, MaximumFormulaTextLength ) );
            parms.Add( ParameterHelper.CreateParameter( NamePointersColumnName, this.NamePointers, MaximumNamePointersLength ) );
            parms.Add( ParameterHelper.CreateNullableParameter( UnitNameColumnName, this.UnitName, 8 ) );
            parms.Add( ParameterHelper.CreateParameter( NoteColumnName, this.Note, -1 ) );
            return parms;
        }

        internal FormulaValues ShallowCopy()
        {
            return (FormulaValues)this.MemberwiseClone();
        }

        internal static System.Data.DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new System.Data.DataColumn[7]
            {
                new System.Data.DataColumn( "RowId", typeof( int ) ) {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new System.Data.DataColumn( FormulaIdColumnName, typeof( int ) ) {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new System.Data.DataColumn( NameColumnName, typeof( string ) ) {
                    AllowDBNull = false,
                    MaxLength = MaximumNameLength
                },
                new System.Data.DataColumn( FormulaTextColumnName, typeof( string ) ) {
                    AllowDBNull = false,
                    MaxLength = MaximumFormulaTextLength
                },
                new System.Data.DataColumn( NamePointersColumnName, typeof( string ) ) {
                    AllowDBNull = false,
                    MaxLength = MaximumNamePointersLength
                },
                new System.Data.DataColumn( UnitNameColumnName, typeof( string ) ) {
                    AllowDBNull = true,
                    MaxLength = 8
                },
                new System.Data.DataColumn( NoteColumnName, typeof( string ) ) {
                    AllowDBNull = false,
                    MaxLength = -1
                }
            };
        }

        internal void StandardDBAddTableValuedParameterRow( int rowId, System.Data.DataRowCollection rows )
        {
            rows.Add( new object[7]
            {
                rowId,
                this.Id,
                this.Name,
                this.FormulaText,
                this.NamePointers,
                ParameterHelper.GetNullableRowParameter( this.UnitName ),
                this.Note
            } );
        }

        internal bool ValuesEqual( FormulaValues other )
        {
            return ( this == other ) || ( other != null && this.Id == other.Id && this.Name == other.Name && this.FormulaText == other.FormulaText && this.NamePointers == other.NamePointers && this.UnitName == other.UnitName && this.Note == other.Note );
        }
    }
}
