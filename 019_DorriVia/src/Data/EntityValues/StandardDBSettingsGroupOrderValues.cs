using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
  /// <summary>
  /// Class to encapsulate the values for a row of "StandardDBSettingsGroupOrder".
  /// </summary>
  [GeneratedCode("Entity Values Generator", "1.0.0.0")]
  internal sealed class StandardDBSettingsGroupOrderValues
  {
    internal const string TableName = "StandardDBSettingsGroupOrder";

    internal const string BulkUpdateStoredProcedureName = "[dbo].[est_StandardDBSettingsGroupOrder_BulkUpdate]";
    internal const string BulkInsertStoredProcedureName = "[dbo].[est_StandardDBSettingsGroupOrder_BulkInsert]";

    internal const string BulkUpsertTableParameterName = "InputTable";

    internal const string IdColumnName = "Id";
    internal const string DisplayOrderColumnName = "DisplayOrder";
    internal Int32 Id;
    internal Int32 DisplayOrder;

    internal static StandardDBSettingsGroupOrderValues EstimateDBRead(IDataRecord reader) => new
      StandardDBSettingsGroupOrderValues
      { 
        Id            = reader.GetInt32(0),
        DisplayOrder  = reader.GetInt32(1),
      };

    internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert) => new List<DbParameter>(4)
      {
        ParameterHelper.CreateParameter(IdColumnName, Id),
        ParameterHelper.CreateParameter(DisplayOrderColumnName, DisplayOrder)
      };

    internal StandardDBSettingsGroupOrderValues ShallowCopy() => (StandardDBSettingsGroupOrderValues)MemberwiseClone();

    internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns() => new DataColumn[]
      {
        new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(IdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(DisplayOrderColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 }
      };
    internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows) => rows.Add(rowId, Id, DisplayOrder);

    internal bool ValuesEqual(StandardDBSettingsGroupOrderValues other) => (
      ReferenceEquals(this, other)
      || ((other != null)
      && (Id == other.Id) 
      && (DisplayOrder == other.DisplayOrder))
    );
  }
}
