using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
  /// <summary>
  /// Entity property values that can be saved to and retrieved from the database.
  /// </summary>
  /// <remarks>
  /// <para>
  /// Entity value objects use simple .NET types so that they have no dependencies and can be
  /// passed across module boundaries.
  /// </para>
  /// </remarks>
  [GeneratedCode("Entity Values Generator", "1.0.0.0")]
  internal sealed partial class SpreadsheetLayoutValues
  {
    /// <summary>
    /// Database table name.
    /// </summary>
    internal const string TableName = "SpreadsheetLayout";

    /// <summary>
    /// Name of the SQL stored procedure used to perform bulk updates.
    /// </summary>
    internal const string BulkUpdateStoredProcedureName = "[dbo].[est_SpreadsheetLayout_BulkUpdate]";

    /// <summary>
    /// Name of the SQL stored procedure used to perform bulk inserts.
    /// </summary>
    internal const string BulkInsertStoredProcedureName = "[dbo].[est_SpreadsheetLayout_BulkInsert]";

    /// <summary>
    /// Name of the input parameter.
    /// </summary>
    internal const string BulkUpsertTableParameterName = "InputTable";

    /// <summary>
    /// Maximum length of text field.
    /// </summary>
    internal const int MaximumNameLength = 50;

    /// <summary>
    /// Maximum length of text field.
    /// </summary>
    internal const int MaximumUserNameLength = 128;

    /// <summary>
    /// Id column name.
    /// </summary>
    internal const string IdColumnName = "Id";

    /// <summary>
    /// Name column name.
    /// </summary>
    internal const string NameColumnName = "Name";

    /// <summary>
    /// Comment column name.
    /// </summary>
    internal const string CommentColumnName = "Comment";

    /// <summary>
    /// UserName column name.
    /// </summary>
    internal const string UserNameColumnName = "UserName";

    /// <summary>
    /// SpreadsheetLayout unique identifier.
    /// </summary>
    internal int Id;

    /// <summary>
    /// Name of the spreadsheet layout.
    /// </summary>
    internal string Name = string.Empty;

    /// <summary>
    /// Description for the spreadsheet.
    /// </summary>
    internal string Comment = string.Empty;

    /// <summary>
    /// Username or Employee Id (preferred) of the user that created layout that was created, null if built in layout
    /// </summary>
    internal string UserName = string.Empty;

    /// <summary>
    /// Dynamically reads the row values from the database reader using the column ordinals expected by the selection query.
    /// </summary>
    /// <param name="reader">Entity property values reader.</param>
    /// <returns>Inline database reader used to map the row values to the new entity property value object.</returns>
    /// <remarks>
    /// <para>
    /// Inline reading provides best performance by avoiding column name look up.  However, the generated reader
    /// methods cannot be dynamically updated if custom columns are added.  This is acceptable because
    /// this solution currently makes no provisions for adding custom columns to rows of data.
    /// </para>
    /// </remarks>
    /// <summary>The ordinals of the columns the layout reads select.</summary>
    private enum Fields
    {
      Id,
      Name,
      Comment,
      UserName
    }

#pragma warning disable CA1502 // May be too complex for generated code (but it's okay)
    internal static SpreadsheetLayoutValues EstimateDBRead(IDataRecord reader)
    {
      return new SpreadsheetLayoutValues()
      {
        Id = reader.GetInt32((int)Fields.Id),
        Name = reader.GetString((int)Fields.Name).TrimEnd(),
        Comment = reader.GetString((int)Fields.Comment).TrimEnd(),
        UserName = reader.GetString((int)Fields.UserName).TrimEnd(),
      };
    }
#pragma warning restore CA1502

    /// <summary>
    /// Dynamically creates the set of parameters to perform a SQL bulk insert or update statement.
    /// </summary>
    /// <param name="isInsert">True to create parameters for a bulk insert; false for a bulk update.</param>
    /// <returns>SQL insert/update statement parameters.</returns>
    internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
    {
      List<DbParameter> parameters = new List<DbParameter>(6);

      if (!isInsert)
      {
        parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));
      }

      parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
      parameters.Add(ParameterHelper.CreateParameter(CommentColumnName, Comment, -1));
      parameters.Add(ParameterHelper.CreateParameter(UserNameColumnName, UserName, MaximumUserNameLength));

      return parameters;
    }

    /// <summary>
    /// Performs a shallow copy of this instance.
    /// </summary>
    /// <returns>Clone of this instance.</returns>
    internal SpreadsheetLayoutValues ShallowCopy()
    {
      return (SpreadsheetLayoutValues)MemberwiseClone();
    }

    /// <summary>
    /// Dynamically creates columns used for table valued parameters.
    /// </summary>
    /// <returns>Table valued parameter columns.</returns>
    internal static System.Data.DataColumn[] EstimateDBCreateTableValuedParameterColumns()
    {
      return new System.Data.DataColumn[]
      {
        new System.Data.DataColumn("RowId", typeof(Int32))
        {
          AllowDBNull = false,
          MaxLength = -1
        },
        new System.Data.DataColumn(IdColumnName, typeof(Int32))
        {
          AllowDBNull = false,
          MaxLength = -1,
        },
        new System.Data.DataColumn(NameColumnName, typeof(string))
        {
          AllowDBNull = false,
          MaxLength = MaximumNameLength,
        },
        new System.Data.DataColumn(CommentColumnName, typeof(string))
        {
          AllowDBNull = false,
          MaxLength = -1,
        },
        new System.Data.DataColumn(UserNameColumnName, typeof(string))
        {
          AllowDBNull = false,
          MaxLength = MaximumUserNameLength,
        },
      };
    }

    /// <summary>
    /// Adds a row to the specified table-valued-parameter rows.
    /// </summary>
    /// <param name="rowId">Client row identifier.</param>
    /// <param name="rows">Rows to add to.</param>
    internal void EstimateDBAddTableValuedParameterRow(int rowId, System.Data.DataRowCollection rows)
    {
      rows.Add(new object[]
      {
        rowId,
        this.Id,
        this.Name,
        this.Comment,
        this.UserName,
      });
    }

    /// <summary>
    /// Determines whether this instance is equal in value to the specified instance.
    /// </summary>
    /// <param name="other">Other instance to compare to.</param>
    /// <returns>True if instances are equal in value; false otherwise.</returns>
    internal bool ValuesEqual(SpreadsheetLayoutValues other)
    {
      return ((object)this == (object)other ||
        (other != null
              && Id == other.Id
              && Name == other.Name
              && Comment == other.Comment
              && String.Compare(UserName, other.UserName, StringComparison.OrdinalIgnoreCase) == 0
        ));
    }
  }
}
