using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// Values class as defined in the table settings file.
    /// </summary>
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class _StandardDBSequenceValues
    {
        /// <summary>
        /// TableName as defined in the table settings file.
        /// </summary>
        internal const string TableName = "_StandardDBSequence";
        
        internal int Id;
        internal string ItemListSequences = "0000000000000000000000000000000000000000";
        internal string Sequence1Name = String.Empty;
        internal string Sequence2Name = String.Empty;
        internal string Sequence3Name = String.Empty;
        internal string Sequence4Name = String.Empty;
        internal const int MaximumItemListSequencesLength = 40;
        internal const int MaximumSequence1NameLength = 25;
        internal const int MaximumSequence2NameLength = 25;
        internal const int MaximumSequence3NameLength = 25;
        internal const int MaximumSequence4NameLength = 25;
        internal const string IdColumnName = "Id";
        internal const string ItemListSequencesColumnName = "ItemListSequences";
        internal const string Sequence1NameColumnName = "Sequence1Name";
        internal const string Sequence2NameColumnName = "Sequence2Name";
        internal const string Sequence3NameColumnName = "Sequence3Name";
        internal const string Sequence4NameColumnName = "Sequence4Name";
        internal const string StandardDbSelectStatement = @"
SELECT
    [Id],
    [ItemListSequences],
    [Sequence1Name],
    [Sequence2Name],
    [Sequence3Name],
    [Sequence4Name]
FROM
    [dbo].[_StandardDBSequence] ";        
        internal const string StandardDbSelectIdStatement = @"
SELECT
    [Id],
    [ItemListSequences],
    [Sequence1Name],
    [Sequence2Name],
    [Sequence3Name],
    [Sequence4Name]
FROM
    [dbo].[_StandardDBSequence]
WHERE
    [Id] = @Id ";
            internal const string StandardDbSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[_StandardDBSequence]";

        internal static _StandardDBSequenceValues StandardDbRead(IDataRecord reader)
        {
            var values = new _StandardDBSequenceValues {            
                Id = reader.GetInt32(0),
                ItemListSequences = reader.GetString(1),
                Sequence1Name = reader.GetString(2),
                Sequence2Name = reader.GetString(3),
                Sequence3Name = reader.GetString(4),
                Sequence4Name = reader.GetString(5)
            };
          
            return values;
        }

        internal List<DbParameter> StandardDbCreateInsertUpdateParameters(Boolean isInsert)
        {
            var parameters = new List<DbParameter>(7);
            
            if (!isInsert)
                parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));
            parameters.Add(ParameterHelper.CreateParameter(ItemListSequencesColumnName, ItemListSequences, MaximumItemListSequencesLength));
            parameters.Add(ParameterHelper.CreateParameter(Sequence1NameColumnName, Sequence1Name, MaximumSequence1NameLength));
            parameters.Add(ParameterHelper.CreateParameter(Sequence2NameColumnName, Sequence2Name, MaximumSequence2NameLength));
            parameters.Add(ParameterHelper.CreateParameter(Sequence3NameColumnName, Sequence3Name, MaximumSequence3NameLength));
            parameters.Add(ParameterHelper.CreateParameter(Sequence4NameColumnName, Sequence4Name, MaximumSequence4NameLength));
            return parameters;
        }
        
        internal _StandardDBSequenceValues ShallowCopy()
        {
            return  (_StandardDBSequenceValues)MemberwiseClone();
        }

        internal Boolean ValuesEqual(_StandardDBSequenceValues other)
        {
            return  ReferenceEquals(this, other) ||((other != null)  &&
                Id == other.Id  && 
                ItemListSequences == other.ItemListSequences  && 
                Sequence1Name == other.Sequence1Name  && 
                Sequence2Name == other.Sequence2Name  && 
                Sequence3Name == other.Sequence3Name  && 
                Sequence4Name == other.Sequence4Name );
        }
    }
}
