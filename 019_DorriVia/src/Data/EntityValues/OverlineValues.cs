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
  /// Classe que representa os valores para a tabela Overline.
  /// </summary>
  [GeneratedCode("Entity Values Generator", "1.0.0.0")]
  internal sealed class OverlineValues
  {
    #region Constants and Fields

    /// <summary>
    /// Nome da tabela no banco de dados
    /// </summary>
    internal const string TableName = "Overline";

    /// <summary>
    /// Nome da procedure utilizada para o Bulk Update.
    /// </summary>
    internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Overline_BulkUpdate]";

    /// <summary>
    /// Nome da procedure utilizada para o Bulk Insert.
    /// </summary>
    internal const string BulkInsertStoredProcedureName = "[dbo].[est_Overline_BulkInsert]";

    /// <summary>
    /// Nome da variável recebida pela procedure que receberá o resultado como Table Value Parameter
    /// </summary>
    internal const string BulkUpsertTableParameterName = "InputTable";

    /// <summary>
    /// Tamanho máximo da coluna LevelSequence.
    /// </summary>
    internal const int MaximumLevelSequenceLength = 10;

    /// <summary>
    /// Tamanho máximo da coluna Level01Value.
    /// </summary>
    internal const int MaximumLevel01ValueLength = 50;

    /// <summary>
    /// Tamanho máximo da coluna Level02Value.
    /// </summary>
    internal const int MaximumLevel02ValueLength = 50;

    /// <summary>
    /// Tamanho máximo da coluna Level03Value.
    /// </summary>
    internal const int MaximumLevel03ValueLength = 50;

    /// <summary>
    /// Tamanho máximo da coluna Level04Value.
    /// </summary>
    internal const int MaximumLevel04ValueLength = 50;

    /// <summary>
    /// Tamanho máximo da coluna Level05Value.
    /// </summary>
    internal const int MaximumLevel05ValueLength = 50;

    /// <summary>
    /// Tamanho máximo da coluna Level06Value.
    /// </summary>
    internal const int MaximumLevel06ValueLength = 50;

    /// <summary>
    /// Tamanho máximo da coluna Level07Value.
    /// </summary>
    internal const int MaximumLevel07ValueLength = 50;

    /// <summary>
    /// Tamanho máximo da coluna Level08Value.
    /// </summary>
    internal const int MaximumLevel08ValueLength = 50;

    /// <summary>
    /// Tamanho máximo da coluna Level09Value.
    /// </summary>
    internal const int MaximumLevel09ValueLength = 50;

    /// <summary>
    /// Tamanho máximo da coluna Level10Value.
    /// </summary>
    internal const int MaximumLevel10ValueLength = 50;

    internal const string OverlineIdColumnName = "OverlineId";
    internal const string LevelSequenceColumnName = "LevelSequence";
    internal const string Level01ValueColumnName = "Level01Value";
    internal const string Level02ValueColumnName = "Level02Value";
    internal const string Level03ValueColumnName = "Level03Value";
    internal const string Level04ValueColumnName = "Level04Value";
    internal const string Level05ValueColumnName = "Level05Value";
    internal const string Level06ValueColumnName = "Level06Value";
    internal const string Level07ValueColumnName = "Level07Value";
    internal const string Level08ValueColumnName = "Level08Value";
    internal const string Level09ValueColumnName = "Level09Value";
    internal const string Level10ValueColumnName = "Level10Value";
    internal const string LevelQuantityColumnName = "LevelQuantity";
    internal const string UnitNameColumnName = "UnitName";
    internal const string NoteColumnName = "Note";
    internal const string ModelIdColumnName = "ModelId";
    internal const string CombinedAssemblyIdColumnName = "CombinedAssemblyId";
    internal const string AssemblyIdColumnName = "AssemblyId";
    internal const string SubcontractorCompanyIdColumnName = "SubcontractorCompanyId";
    internal const string VendorCompanyIdColumnName = "VendorCompanyId";
    internal const string EstimateIdColumnName = "EstimateId";
    internal const string AlternateIdColumnName = "AlternateId";
    internal const string AlternateStatusIdColumnName = "AlternateStatusId";
    internal const string LevelQuantityFlagColumnName = "LevelQuantityFlag";

    internal int Id;
    internal double LevelQuantity;
    internal int ModelId;
    internal int CombinedAssemblyId;
    internal int AssemblyId;
    internal Guid SubcontractorCompanyId;
    internal Guid VendorCompanyId;
    internal int AlternateId;
    internal int AlternateStatusId;
    internal int LevelQuantityFlag;

    internal string LevelSequence = string.Empty;
    internal string Level01Value = string.Empty;
    internal string Level02Value = string.Empty;
    internal string Level03Value = string.Empty;
    internal string Level04Value = string.Empty;
    internal string Level05Value = string.Empty;
    internal string Level06Value = string.Empty;
    internal string Level07Value = string.Empty;
    internal string Level08Value = string.Empty;
    internal string Level09Value = string.Empty;
    internal string Level10Value = string.Empty;
    internal string UnitName = string.Empty;
    internal string Note = string.Empty;

    #endregion

    #region EstimateDB
    /// <summary>
    /// Creates an EntityValues of type OverlineValues using the values from the reader
    /// passed in for values recieved from the EstimateDB.
    /// </summary>
    /// <param name="reader">IDataReader</param>
    /// <returns>OverlineValues</returns>
    internal static OverlineValues EstimateDBRead( IDataRecord reader )
    {
      var values = new OverlineValues
      {
        Id = reader.GetInt32( 0 ),
        LevelSequence = reader.GetString( 1 ).TrimEnd(),
        Level01Value = reader.GetString( 2 ).TrimEnd(),
        Level02Value = reader.GetString( 3 ).TrimEnd(),
        Level03Value = reader.GetString( 4 ).TrimEnd(),
        Level04Value = reader.GetString( 5 ).TrimEnd(),
        Level05Value = reader.GetString( 6 ).TrimEnd(),
        Level06Value = reader.GetString( 7 ).TrimEnd(),
        Level07Value = reader.GetString( 8 ).TrimEnd(),
        Level08Value = reader.GetString( 9 ).TrimEnd(),
        Level09Value = reader.GetString(10).TrimEnd(),
        Level10Value = reader.GetString(11).TrimEnd(),
        LevelQuantity = reader.GetDouble( 12 ),
      };

      if (!reader.IsDBNull(13))
      {
        values.UnitName = reader.GetString(13).TrimEnd();
      }

      values.Note = reader.GetString( 14 ).TrimEnd();

      if (!reader.IsDBNull(15))
      {
        values.ModelId = reader.GetInt32(15);
      }

      values.CombinedAssemblyId = reader.GetInt32( 16 );

      if (!reader.IsDBNull(17))
      {
        values.AssemblyId = reader.GetInt32(17);
      }

      if (!reader.IsDBNull(18))
      {
        values.SubcontractorCompanyId = reader.GetGuid(18);
      }

      if (!reader.IsDBNull(19))
      {
        values.VendorCompanyId =  reader.GetGuid(19);
      }

      if (!reader.IsDBNull(20))
      {
        values.AlternateId = reader.GetInt32(20);
      }

      if (!reader.IsDBNull(21))
      {
        values.AlternateStatusId = reader.GetInt32(21);
      }

      values.LevelQuantityFlag = reader.GetInt32( 22 );
      return values;
    }
    #endregion

    /// <summary>
    /// Cria uma lista de DbParameter de acordo com os dados contidos na instancia da classe.
    /// Pode ser utilizado para ambos estimatedb e standarddb, pois não haverá truncamento.
    /// </summary>
    /// <param name="isInsert">Flag que indica se a operação é uma inserção.</param>
    /// <returns>Lista de DbParameter.</returns>
    internal List<DbParameter> EstimateDBCreateInsertUpdateParameters( bool isInsert )
    {
      var parameters = new List<DbParameter>( 25 );

      if ( !isInsert )
        parameters.Add( ParameterHelper.CreateParameter( OverlineIdColumnName, Id ) );

      parameters.Add( ParameterHelper.CreateParameter( LevelSequenceColumnName, LevelSequence, MaximumLevelSequenceLength ) );
      parameters.Add( ParameterHelper.CreateParameter( Level01ValueColumnName, Level01Value, MaximumLevel01ValueLength ) );
      parameters.Add( ParameterHelper.CreateParameter( Level02ValueColumnName, Level02Value, MaximumLevel02ValueLength ) );
      parameters.Add( ParameterHelper.CreateParameter( Level03ValueColumnName, Level03Value, MaximumLevel03ValueLength ) );
      parameters.Add( ParameterHelper.CreateParameter( Level04ValueColumnName, Level04Value, MaximumLevel04ValueLength ) );
      parameters.Add( ParameterHelper.CreateParameter( Level05ValueColumnName, Level05Value, MaximumLevel05ValueLength ) );
      parameters.Add( ParameterHelper.CreateParameter( Level06ValueColumnName, Level06Value, MaximumLevel06ValueLength ) );
      parameters.Add( ParameterHelper.CreateParameter( Level07ValueColumnName, Level07Value, MaximumLevel07ValueLength ) );
      parameters.Add( ParameterHelper.CreateParameter( Level08ValueColumnName, Level08Value, MaximumLevel08ValueLength ) );
      parameters.Add( ParameterHelper.CreateParameter( Level09ValueColumnName, Level09Value, MaximumLevel09ValueLength ) );
      parameters.Add( ParameterHelper.CreateParameter( Level10ValueColumnName, Level10Value, MaximumLevel10ValueLength ) );
      parameters.Add( ParameterHelper.CreateParameter( LevelQuantityColumnName, LevelQuantity ) );
      parameters.Add( ParameterHelper.CreateNullableParameter( UnitNameColumnName, UnitName, 8 ) );
      parameters.Add( ParameterHelper.CreateParameter( NoteColumnName, Note, -1 ) );
      parameters.Add( ParameterHelper.CreateNullableParameter( ModelIdColumnName, ModelId ) );
      parameters.Add( ParameterHelper.CreateParameter( CombinedAssemblyIdColumnName, CombinedAssemblyId ) );
      parameters.Add( ParameterHelper.CreateNullableParameter( AssemblyIdColumnName, AssemblyId ) );
      parameters.Add( ParameterHelper.CreateNullableParameter( SubcontractorCompanyIdColumnName, SubcontractorCompanyId ) );
      parameters.Add( ParameterHelper.CreateNullableParameter( VendorCompanyIdColumnName, VendorCompanyId ) );
      parameters.Add( ParameterHelper.CreateNullableParameter( AlternateIdColumnName, AlternateId ) );
      parameters.Add( ParameterHelper.CreateNullableParameter( AlternateStatusIdColumnName, AlternateStatusId ) );
      parameters.Add( ParameterHelper.CreateParameter( LevelQuantityFlagColumnName, LevelQuantityFlag ) );

      return parameters;
    }

    /// <summary>
    /// Cria uma cópia da instância da classe OverlineValues.
    /// </summary>
    /// <returns>OverlineValues</returns>
    internal OverlineValues ShallowCopy()
    {
      return (OverlineValues)MemberwiseClone();
    }

    /// <summary>
    /// Cria uma lista de DataColumn para ser utilizada como colunas do TableValuedParameter utilizado
    /// para o Bulk Update.
    /// </summary>
    /// <returns>Lista de DataColumn do TableValuedParameter.</returns>
    internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
    {
      return new DataColumn[] {
        new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(OverlineIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(LevelSequenceColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumLevelSequenceLength },
        new DataColumn(Level01ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumLevel01ValueLength },
        new DataColumn(Level02ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumLevel02ValueLength },
        new DataColumn(Level03ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumLevel03ValueLength },
        new DataColumn(Level04ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumLevel04ValueLength },
        new DataColumn(Level05ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumLevel05ValueLength },
        new DataColumn(Level06ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumLevel06ValueLength },
        new DataColumn(Level07ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumLevel07ValueLength },
        new DataColumn(Level08ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumLevel08ValueLength },
        new DataColumn(Level09ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumLevel09ValueLength },
        new DataColumn(Level10ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumLevel10ValueLength },
        new DataColumn(LevelQuantityColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(UnitNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 8 },
        new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(ModelIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 },
        new DataColumn(CombinedAssemblyIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(AssemblyIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 },
        new DataColumn(SubcontractorCompanyIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1 },
        new DataColumn(VendorCompanyIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1 },
        new DataColumn(AlternateIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 },
        new DataColumn(AlternateStatusIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 },
        new DataColumn(LevelQuantityFlagColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
      };
    }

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
                LevelSequence,
                Level01Value,
                Level02Value,
                Level03Value,
                Level04Value,
                Level05Value,
                Level06Value,
                Level07Value,
                Level08Value,
                Level09Value,
                Level10Value,
                LevelQuantity,
                ParameterHelper.GetNullableRowParameter( UnitName ),
                Note,
                ParameterHelper.GetNullableRowParameter( ModelId ),
                CombinedAssemblyId,
                ParameterHelper.GetNullableRowParameter( AssemblyId ),
                ParameterHelper.GetNullableRowParameter( SubcontractorCompanyId ),
                ParameterHelper.GetNullableRowParameter( VendorCompanyId ),
                ParameterHelper.GetNullableRowParameter( AlternateId ),
                ParameterHelper.GetNullableRowParameter( AlternateStatusId ),
                LevelQuantityFlag
                );
    }

    /// <summary>
    /// Comparer two OverlineValues
    /// </summary>
    internal bool ValuesEqual( OverlineValues other )
    {
      return ReferenceEquals( this, other ) ||
             ( other != null &&
             Id == other.Id &&
             LevelSequence == other.LevelSequence &&
             Level01Value == other.Level01Value &&
             Level02Value == other.Level02Value &&
             Level03Value == other.Level03Value &&
             Level04Value == other.Level04Value &&
             Level05Value == other.Level05Value &&
             Level06Value == other.Level06Value &&
             Level07Value == other.Level07Value &&
             Level08Value == other.Level08Value &&
             Level09Value == other.Level09Value &&
             Level10Value == other.Level10Value &&
             LevelQuantity.Equals( other.LevelQuantity ) &&
             UnitName == other.UnitName &&
             Note == other.Note &&
             ModelId == other.ModelId &&
             CombinedAssemblyId == other.CombinedAssemblyId &&
             AssemblyId == other.AssemblyId &&
             SubcontractorCompanyId == other.SubcontractorCompanyId &&
             VendorCompanyId == other.VendorCompanyId &&
             AlternateId == other.AlternateId &&
             AlternateStatusId == other.AlternateStatusId &&
             LevelQuantityFlag == other.LevelQuantityFlag );
    }
  }
}
