namespace DorriVia.Data.EntityValues
{
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    ///  Entity values for the '_Sequence' table.
    /// </summary>
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class _SequenceValues
    {
        /// <summary>
        ///  The name of the database table: "_Sequence".
        /// </summary>
        internal const string TableName = "_Sequence";
        
        /// <summary>
        ///  The maximum length of the 'ItemListSequences' column.
        /// </summary>
        internal const int MaximumItemListSequencesLength = 40;
        
        /// <summary>
        ///  The maximum length of the 'Sequence1Name' column.
        /// </summary>
        internal const int MaximumSequence1NameLength = 25;
        
        /// <summary>
        ///  The maximum length of the 'Sequence2Name' column.
        /// </summary>
        internal const int MaximumSequence2NameLength = 25;
        
        /// <summary>
        ///  The maximum length of the 'Sequence3Name' column.
        /// </summary>
        internal const int MaximumSequence3NameLength = 25;
        
        /// <summary>
        ///  The maximum length of the 'Sequence4Name' column.
        /// </summary>
        internal const int MaximumSequence4NameLength = 25;
        
        /// <summary>
        ///  The name of the database column: "Id".
        /// </summary>
        internal const string IdColumnName = "Id";
        
        /// <summary>
        ///  The name of the database column: "ItemListSequences".
        /// </summary>
        internal const string ItemListSequencesColumnName = "ItemListSequences";
        
        /// <summary>
        ///  The name of the database column: "Sequence1Name".
        /// </summary>
        internal const string Sequence1NameColumnName = "Sequence1Name";
        
        /// <summary>
        ///  The name of the database column: "Sequence2Name".
        /// </summary>
        internal const string Sequence2NameColumnName = "Sequence2Name";
        
        /// <summary>
        ///  The name of the database column: "Sequence3Name".
        /// </summary>
        internal const string Sequence3NameColumnName = "Sequence3Name";
        
        /// <summary>
        ///  The name of the database column: "Sequence4Name".
        /// </summary>
        internal const string Sequence4NameColumnName = "Sequence4Name";
        
        /// <summary>
        ///  The name of the database column: "EstimateId".
        /// </summary>
        internal const string EstimateIdColumnName = "EstimateId";
        
        /// <summary>
        ///  Select SQL statement for Estimate database.
        /// </summary>
        internal const string EstimateDbSelectEstimateIdStatement =
@"
SELECT
    [Id],
    [ItemListSequences],
    [Sequence1Name],
    [Sequence2Name],
    [Sequence3Name],
    [Sequence4Name]
FROM
    [dbo].[_Sequence]
WHERE
    [EstimateId] = @EstimateId ";
        
        /// <summary>
        ///  Select SQL statement for Estimate database.
        /// </summary>
        internal const string EstimateDbSelectEstimateIdIdStatement =
@"
SELECT
    [Id],
    [ItemListSequences],
    [Sequence1Name],
    [Sequence2Name],
    [Sequence3Name],
    [Sequence4Name]
FROM
    [dbo].[_Sequence]
WHERE
    [EstimateId] = @EstimateId
    AND [Id] = @Id ";
        
        /// <summary>
        ///  Select Table record count SQL statement for Estimate database.
        /// </summary>
        internal const string EstimateDbSelectTableCountStatement =
@"SELECT COUNT(*) FROM [dbo].[_Sequence] WHERE [EstimateId] = @EstimateId";
        
        /// <summary>
        ///  Select SQL statement for Standard database.
        /// </summary>
        internal const string StandardDbSelectStatement =
@"
SELECT
    [Id],
    [ItemListSequences],
    [Sequence1Name],
    [Sequence2Name],
    [Sequence3Name],
    [Sequence4Name]
FROM
    [dbo].[_Sequence] ";
        
        /// <summary>
        ///  Select SQL statement for Standard database.
        /// </summary>
        internal const string StandardDbSelectIdStatement =
@"
SELECT
    [Id],
    [ItemListSequences],
    [Sequence1Name],
    [Sequence2Name],
    [Sequence3Name],
    [Sequence4Name]
FROM
    [dbo].[_Sequence]
WHERE
    [Id] = @Id ";
        
        /// <summary>
        ///  Select Table record count SQL statement for Standard database.
        /// </summary>
        internal const string StandardDbSelectTableCountStatement =
@"SELECT COUNT(*) FROM [dbo].[_Sequence]";
        
        /// <summary>
        ///  The value of the 'Id' column.
        /// </summary>
        internal int Id;
        
        /// <summary>
        ///  The value of the 'ItemListSequences' column.
        /// </summary>
        internal string ItemListSequences = @"LP00000000aP0000000000000000000000000000";
        
        /// <summary>
        ///  The value of the 'Sequence1Name' column.
        /// </summary>
        internal string Sequence1Name = string.Empty;
        
        /// <summary>
        ///  The value of the 'Sequence2Name' column.
        /// </summary>
        internal string Sequence2Name = string.Empty;
        
        /// <summary>
        ///  The value of the 'Sequence3Name' column.
        /// </summary>
        internal string Sequence3Name = string.Empty;
        
        /// <summary>
        ///  The value of the 'Sequence4Name' column.
        /// </summary>
        internal string Sequence4Name = string.Empty;

        /// <summary>
        ///  Creates a new _SequenceValues instance from the values in the specified reader.
        /// </summary>
        /// <param name="reader">
        ///  The reader to read the values from. It is assumed that the reader is valid and positioned at the record 
        ///  to be read.
        /// </param>
        /// <returns>A new _SequenceValues instance with data from the database.</returns>
        internal static _SequenceValues EstimateDbRead(IDataRecord reader)
        {
            // Create a new instance of the EntityValues subclass and read the values into its public fields
            // Read the columns from the record in the same order as the fields in the Estimate database table.
            // Note: IDataRecord indexing is zero-based.
            _SequenceValues values = new _SequenceValues
            {
                Id = reader.GetInt32(0),
                ItemListSequences = reader.GetString(1),
                Sequence1Name = reader.GetString(2),
                Sequence2Name = reader.GetString(3),
                Sequence3Name = reader.GetString(4),
                Sequence4Name = reader.GetString(5),
            };

            return values;
        }

        /// <summary>
        ///  Creates a new _SequenceValues instance from the values in the specified reader.
        /// </summary>
        /// <param name="reader">
        ///  The reader to read the values from. It is assumed that the reader is valid and positioned at the record 
        ///  to be read.
        /// </param>
        /// <returns>A new _SequenceValues instance with data from the database.</returns>
        internal static _SequenceValues StandardDbRead(IDataRecord reader)
        {
            // Create a new instance of the EntityValues subclass and read the values into its public fields
            // Read the columns from the record in the same order as the fields in the Standard database table.
            // Note: IDataRecord indexing is zero-based.
            _SequenceValues values = new _SequenceValues
            {
                Id = reader.GetInt32(0),
                ItemListSequences = reader.GetString(1),
                Sequence1Name = reader.GetString(2),
                Sequence2Name = reader.GetString(3),
                Sequence3Name = reader.GetString(4),
                Sequence4Name = reader.GetString(5),
            };

            return values;
        }

        /// <summary>
        ///  Creates the parameters to be used in an INSERT or UPDATE database operation.
        /// </summary>
        /// <param name="isInsert">A boolean value indicating whether to insert or update.</param>
        /// <returns>A list of database parameters to use in the INSERT or UPDATE operation.</returns>
        internal List<DbParameter> EstimateDbCreateInsertUpdateParameters(bool isInsert)
        {
            List<DbParameter> parameters = new List<DbParameter>(7);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(IdColumnName, this.Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(ItemListSequencesColumnName, this.ItemListSequences, 40));
            parameters.Add(ParameterHelper.CreateParameter(Sequence1NameColumnName, this.Sequence1Name, 25));
            parameters.Add(ParameterHelper.CreateParameter(Sequence2NameColumnName, this.Sequence2Name, 25));
            parameters.Add(ParameterHelper.CreateParameter(Sequence3NameColumnName, this.Sequence3Name, 25));
            parameters.Add(ParameterHelper.CreateParameter(Sequence4NameColumnName, this.Sequence4Name, 25));

            return parameters;
        }

        /// <summary>
        ///  Creates the parameters to be used in an INSERT or UPDATE database operation.
        /// </summary>
        /// <param name="isInsert">A boolean value indicating whether to insert or update.</param>
        /// <returns>A list of database parameters to use in the INSERT or UPDATE operation.</returns>
        internal List<DbParameter> StandardDbCreateInsertUpdateParameters(bool isInsert)
        {
            List<DbParameter> parameters = new List<DbParameter>(7);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(IdColumnName, this.Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(ItemListSequencesColumnName, this.ItemListSequences, 40));
            parameters.Add(ParameterHelper.CreateParameter(Sequence1NameColumnName, this.Sequence1Name, 25));
            parameters.Add(ParameterHelper.CreateParameter(Sequence2NameColumnName, this.Sequence2Name, 25));
            parameters.Add(ParameterHelper.CreateParameter(Sequence3NameColumnName, this.Sequence3Name, 25));
            parameters.Add(ParameterHelper.CreateParameter(Sequence4NameColumnName, this.Sequence4Name, 25));

            return parameters;
        }

        /// <summary>
        ///  Creates a shallow copy of this instance.
        /// </summary>
        /// <returns>The shallow copy.</returns>
        internal _SequenceValues ShallowCopy()
        {
            return (_SequenceValues)this.MemberwiseClone();
        }

        /// <summary>
        ///  Compares this instance's values to the specified values.
        /// </summary>
        /// <param name="other">The values to be compared to those of this instance.</param>
        /// <returns>True if the values are equivalent, otherwise false.</returns>
        internal bool ValuesEqual(_SequenceValues other)
        {
            // Check for identical objects
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Check for null
            if (other == null)
            {
                return false;
            }

            // Compare all database values
            if ((this.Id != other.Id))
            {
                return false;
            }

            if ((this.ItemListSequences != other.ItemListSequences))
            {
                return false;
            }

            if ((this.Sequence1Name != other.Sequence1Name))
            {
                return false;
            }

            if ((this.Sequence2Name != other.Sequence2Name))
            {
                return false;
            }

            if ((this.Sequence3Name != other.Sequence3Name))
            {
                return false;
            }

            if ((this.Sequence4Name != other.Sequence4Name))
            {
                return false;
            }

            return true;
        }
    }
}
