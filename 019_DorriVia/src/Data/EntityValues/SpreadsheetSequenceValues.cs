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
  /// Classe que representa os valores para a tabela de sequenciamento de planilhas.
  /// </summary>
  [GeneratedCode("Entity Values Generator", "1.0.0.0")]
  internal sealed class SpreadsheetSequenceValues
  {
    #region Constants and Fields

    /// <summary>
    /// Nome da tabela no banco de dados
    /// </summary>
    internal const string TableName = "SpreadsheetSequence";

    /// <summary>
    /// Nome da procedure utilizada para o Bulk Update.
    /// </summary>
    internal const string BulkUpdateStoredProcedureName = "[dbo].[est_SpreadsheetSequence_BulkUpdate]";

    /// <summary>
    /// Nome da procedure utilizada para o Bulk Insert.
    /// </summary>
    internal const string BulkInsertStoredProcedureName = "[dbo].[est_SpreadsheetSequence_BulkInsert]";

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

    internal const string SpreadsheetSequenceIdColumnName = "SpreadsheetSequenceId";
    internal const string NameColumnName = "Name";
    internal const string GroupingHierarchyColumnName = "GroupingHierarchy";
    internal const string TabVisibleColumnName = "TabVisible";
    internal const string TabBackgroundColorColumnName = "TabBackgroundColor";
    internal const string DisplayOrderColumnName = "DisplayOrder";

    /// <summary>
    /// Identificador do estimate showcase o qual a sequencia de planilha pertence.
    /// Utilizado para inserção de valores na base do estimateShowcase.
    /// </summary>
    internal const string EstimateIdColumnName = "EstimateId";

    internal int Id;
    internal bool TabVisible;
    internal int TabBackgroundColor;
    internal int DisplayOrder;

    internal string Name = string.Empty;
    internal string GroupingHierarchy = string.Empty;

    #endregion

    #region EstimateDB
    /// <summary>
    /// Creates an EntityValues of type SpreadsheetSequenceValues using the values from the reader
    /// passed in for values recieved from the EstimateDB.
    /// </summary>
    /// <param name="reader">IDataReader</param>
    /// <returns>SpreadsheetSequenceValues</returns>
    internal static SpreadsheetSequenceValues EstimateDBRead( IDataRecord reader )
    {
      return new SpreadsheetSequenceValues
      {
        Id = reader.GetInt32( 0 ),
        Name = reader.GetString( 1 ).TrimEnd(),
        GroupingHierarchy = reader.GetString( 2 ).TrimEnd(),
        TabVisible = reader.GetBoolean( 3 ),
        TabBackgroundColor = reader.GetInt32( 4 ),
        DisplayOrder = reader.GetInt32( 5 )
      };
    }

    /// <summary>
    /// Cria uma lista de DbParameter de acordo com os dados contidos na instancia da classe.
    /// Pode ser utilizado para ambos estimatedb e standarddb, pois não haverá truncamento.
    /// </summary>
    /// <param name="isInsert">Flag que indica se a operação é uma inserção.</param>
    /// <returns>Lista de DbParameter.</returns>
    internal List<DbParameter> EstimateDBCreateInsertUpdateParameters( bool isInsert )
    {
      var parameters = new List<DbParameter>( 8 );

      if ( !isInsert )
        parameters.Add( ParameterHelper.CreateParameter( SpreadsheetSequenceIdColumnName, Id ) );

      parameters.Add( ParameterHelper.CreateParameter( NameColumnName, Name, MaximumNameLength ) );
      parameters.Add( ParameterHelper.CreateParameter( GroupingHierarchyColumnName, GroupingHierarchy, MaximumGroupingHierarchyLength ) );
      parameters.Add( ParameterHelper.CreateParameter( TabVisibleColumnName, TabVisible ) );
      parameters.Add( ParameterHelper.CreateParameter( TabBackgroundColorColumnName, TabBackgroundColor ) );
      parameters.Add( ParameterHelper.CreateParameter( DisplayOrderColumnName, DisplayOrder ) );

      return parameters;
    }
    #endregion

    #region StandardDB
    /// <summary>
    /// Creates an EntityValues of type SpreadsheetSequenceValues using the values from the reader
    /// passed in for values recieved from the StandardDB.
    /// </summary>
    /// <param name="reader">IDataReader</param>
    /// <returns>SpreadsheetSequenceValues</returns>
    internal static SpreadsheetSequenceValues StandardDBRead( IDataRecord reader )
    {
      return new SpreadsheetSequenceValues
      {
        Id = reader.GetInt32( 0 ),
        Name = reader.GetString( 1 ).TrimEnd(),
        GroupingHierarchy = reader.GetString( 2 ).TrimEnd(),
        TabVisible = reader.GetBoolean( 3 ),
        TabBackgroundColor = reader.GetInt32( 4 ),
        DisplayOrder = reader.GetInt32( 5 )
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
      var parameters = new List<DbParameter>( 8 );

      if ( !isInsert )
        parameters.Add( ParameterHelper.CreateParameter( SpreadsheetSequenceIdColumnName, Id ) );

      parameters.Add( ParameterHelper.CreateParameter( NameColumnName, Name, MaximumNameLength ) );
      parameters.Add( ParameterHelper.CreateParameter( GroupingHierarchyColumnName, GroupingHierarchy, MaximumGroupingHierarchyLength ) );
      parameters.Add( ParameterHelper.CreateParameter( TabVisibleColumnName, TabVisible ) );
      parameters.Add( ParameterHelper.CreateParameter( TabBackgroundColorColumnName, TabBackgroundColor ) );
      parameters.Add( ParameterHelper.CreateParameter( DisplayOrderColumnName, DisplayOrder ) );

      return parameters;
    }
    #endregion

    /// <summary>
    /// Cria uma cópia da instância da classe SpreadsheetSequenceValues.
    /// </summary>
    /// <returns>SpreadsheetSequenceValues</returns>
    internal SpreadsheetSequenceValues ShallowCopy()
    {
      return (SpreadsheetSequenceValues)MemberwiseClone();
    }

    /// <summary>
    /// Cria uma lista de DataColumn para ser utilizada como colunas do TableValuedParameter utilizado
    /// para o Bulk Update.
    /// </summary>
    /// <returns>Lista de DataColumn do TableValuedParameter.</returns>
    internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
    {
      return new DataColumn[]
      {
        new DataColumn( "RowId", typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn( SpreadsheetSequenceIdColumnName, typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn( NameColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = MaximumNameLength },
        new DataColumn( GroupingHierarchyColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = MaximumGroupingHierarchyLength },
        new DataColumn( TabVisibleColumnName, typeof( bool ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn( TabBackgroundColorColumnName, typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn( DisplayOrderColumnName, typeof( int ) ) { AllowDBNull = false, MaxLength = -1 }
      };
    }

    /// <summary>
    /// Comparer two SpreadsheetSequenceValues
    /// </summary>
    internal bool ValuesEqual( SpreadsheetSequenceValues other )
    {
      return ReferenceEquals( this, other ) ||
             ( other != null &&
             Id == other.Id &&
             Name == other.Name &&
             GroupingHierarchy == other.GroupingHierarchy &&
             TabVisible == other.TabVisible &&
             TabBackgroundColor == other.TabBackgroundColor &&
             DisplayOrder == other.DisplayOrder );
    }

    #region StandardDB
    /// <summary>
    /// Cria uma lista de DataColumn para ser utilizada como colunas do TableValuedParameter utilizado
    /// para o Bulk Update.
    /// </summary>
    /// <returns>Lista de DataColumn do TableValuedParameter.</returns>
    internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
    {
      return new DataColumn[]
      {
        new DataColumn( "RowId", typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn( SpreadsheetSequenceIdColumnName, typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn( NameColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = MaximumNameLength },
        new DataColumn( GroupingHierarchyColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = MaximumGroupingHierarchyLength },
        new DataColumn( TabVisibleColumnName, typeof( bool ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn( TabBackgroundColorColumnName, typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn( DisplayOrderColumnName, typeof( int ) ) { AllowDBNull = false, MaxLength = -1 }
      };
    }
    #endregion
    #region EstimateDB
    /// <summary>
    /// Adiciona a instância da classe a ser inserida como nova linha de uma data table para ser
    /// utilizado o TableValuedParameter para o bulk update.
    /// </summary>
    /// <param name="rowId">Linha sequencial da execução.</param>
    /// <param name="rows">Coleção de linhas a ser inserida no data table.</param>
    internal void EstimateDBAddTableValuedParameterRow( int rowId, DataRowCollection rows )
    {
      rows.Add( rowId,
                Id,
                Name,
                GroupingHierarchy,
                TabVisible,
                TabBackgroundColor,
                DisplayOrder
                );
    }
    #endregion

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
                TabVisible,
                TabBackgroundColor,
                DisplayOrder
                );
    }
  }
}
