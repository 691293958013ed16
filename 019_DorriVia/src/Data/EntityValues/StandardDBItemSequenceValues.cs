#pragma warning disable CS1591

using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Data;
using System.Linq;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
  /// <summary>
  /// Classe que representa os valores para a tabela de sequenciamento de itens dos Standard Databases.
  /// </summary>
  [GeneratedCode("Entity Values Generator", "1.0.0.0")]
  internal sealed class StandardDBItemSequenceValues
  {
    #region Constants and Fields

    /// <summary>
    /// Nome da tabela no banco de dados
    /// </summary>
    internal const string TableName = "StandardDBItemSequence";

    /// <summary>
    /// Nome da procedure utilizada para o Bulk Update.
    /// </summary>
    internal const string BulkUpdateStoredProcedureName = "[dbo].[est_StandardDBItemSequence_BulkUpdate]";

    /// <summary>
    /// Nome da procedure utilizada para o Bulk Insert.
    /// </summary>
    internal const string BulkInsertStoredProcedureName = "[dbo].[est_StandardDBItemSequence_BulkInsert]";

    /// <summary>
    /// Nome da variável recebida pela procedure que receberá o resultado como Table Value Parameter
    /// </summary>
    internal const string BulkUpsertTableParameterName = "InputTable";

    /// <summary>
    /// Tamanho máximo da coluna Name.
    /// </summary>
    internal const int MaximumNameLength = 100;

    /// <summary>
    /// Tamanho máximo da coluna GroupingHierarchy.
    /// </summary>
    internal const int MaximumGroupingHierarchyLength = 10;

    internal const string StandardDBItemSequenceIdColumnName = "StandardDBItemSequenceId";
    internal const string NameColumnName = "Name";
    internal const string GroupingHierarchyColumnName = "GroupingHierarchy";
    internal const string DisplayOrderColumnName = "DisplayOrder";

    internal int Id;
    internal int DisplayOrder;

    internal string Name = string.Empty;
    internal string GroupingHierarchy = string.Empty;

    #endregion

    #region StandardDB
    /// <summary>
    /// Creates an EntityValues of type StandardDBItemSequenceValues using the values from the reader
    /// passed in for values recieved from the StandardDB.
    /// </summary>
    /// <param name="reader">IDataReader</param>
    /// <returns>StandardDBItemSequenceValues</returns>
    internal static StandardDBItemSequenceValues StandardDBRead( IDataRecord reader )
    {
      return new StandardDBItemSequenceValues
      {
        Id = reader.GetInt32( 0 ),
        Name = reader.GetString( 1 ).TrimEnd(),
        GroupingHierarchy = reader.GetString( 2 ).TrimEnd(),
        DisplayOrder = reader.GetInt32( 3 )
      };
    }

    /// <summary>
    /// Cria uma lista de DbParameter de acordo com os dados contidos na instancia da classe.
    /// Pode ser utilizado para ambos estimatedb e standarddb, pois não haverá truncamento.
    /// </summary>
    /// <param name="isInsert">Flag que indica se a operação é uma inserção.</param>
    /// <returns>Lista de DbParameter.</returns>
    internal List<DbParameter> StandardDBCreateInsertUpdateParameters( bool isInsert )
    {
      var parameters = new List<DbParameter>( 6 );

      if ( !isInsert )
        parameters.Add( ParameterHelper.CreateParameter( StandardDBItemSequenceIdColumnName, Id ) );

      parameters.Add( ParameterHelper.CreateParameter( NameColumnName, Name, MaximumNameLength ) );
      parameters.Add( ParameterHelper.CreateParameter( GroupingHierarchyColumnName, GroupingHierarchy, MaximumGroupingHierarchyLength ) );
      parameters.Add( ParameterHelper.CreateParameter( DisplayOrderColumnName, DisplayOrder ) );

      return parameters;
    }
    #endregion

    /// <summary>
    /// Cria uma cópia da instância da classe StandardDBItemSequenceValues.
    /// </summary>
    /// <returns>StandardDBItemSequenceValues</returns>
    internal StandardDBItemSequenceValues ShallowCopy()
    {
      return (StandardDBItemSequenceValues)MemberwiseClone();
    }

    /// <summary>
    /// Cria uma lista de DataColumn para ser utilizada como colunas do TableValuedParameter utilizado
    /// para o Bulk Update.
    /// </summary>
    /// <returns>Lista de DataColumn do TableValuedParameter.</returns>
    internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
    {
      return new DataColumn[] {
        new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(StandardDBItemSequenceIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumNameLength },
        new DataColumn(GroupingHierarchyColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumGroupingHierarchyLength },
        new DataColumn(DisplayOrderColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
      };
    }

    #region StandardDB
    /// <summary>
    /// Adiciona a instância da classe a ser inserida como nova linha de uma data table para ser
    /// utilizado o TableValuedParameter para o bulk update.
    /// </summary>
    /// <param name="rowId">Linha sequencial da execução.</param>
    /// <param name="rows">Coleção de linhas a ser inserida no data table.</param>
    internal void StandardDBAddTableValuedParameterRow( int rowId, DataRowCollection rows )
    {
      rows.Add( rowId,
                Id,
                Name,
                GroupingHierarchy,
                DisplayOrder
                );
    }
    #endregion

    /// <summary>
    /// Comparer two StandardDBItemSequenceValues
    /// </summary>
    internal bool ValuesEqual( StandardDBItemSequenceValues other )
    {
      return ReferenceEquals( this, other ) ||
             ( other != null &&
             Id == other.Id &&
             Name == other.Name &&
             GroupingHierarchy == other.GroupingHierarchy &&
             DisplayOrder == other.DisplayOrder );
    }
  }
}
