namespace DorriVia.Database.Catalog
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.SqlClient;
  using Sage.Database.SqlClient;

  /// <summary>
  /// Represents branches and padding used for organizing estimates, reports and standards to name a few.
  /// </summary>    
  /// <remarks>
  /// This class cannot be inherited and should not be used outside the <see href="DorriVia.Database.Catalog.dll"/> assembly.
  /// </remarks>
  internal sealed class SqlCatalogBranchObjectDto : SqlCatalogObjectDto
  {
    /// <summary>
    /// Fields start non-null, so a DTO built without a reader still has empty strings and an empty
    /// estimate list.
    /// </summary>
    public string Instance = string.Empty;

    public string BranchName = string.Empty;

    public List<SqlCatalogEstimateObject> BranchChildEstimates = new List<SqlCatalogEstimateObject>();

    public bool IsExpanded;

    public CatalogBranchType BranchType;
    
    public Guid? ParentBranchId;

    /// <summary>
    /// Maximum string length for name property
    /// </summary>
    internal const int MaximumNameLength = 400;

    /// <summary>
    /// Reads catalog branch data from an open data reader and initializes them in memory
    /// </summary>
    /// <param name="instance">Instance identifier</param>
    /// <param name="reader">An open data reader</param>
    /// <param name="ordinalMap">An ordinal map containing cached columns and field ordinals based on the current data reader</param>
    /// <returns>Catalog branch object.</returns>
    public static SqlCatalogBranchObjectDto ReadObject(string instance, SqlDataReader reader, IDictionary<string, int> ordinalMap)      
    {
      var dto = new SqlCatalogBranchObjectDto();
      // Common catalog columns are read first; the map must hold Name, BranchType, ParentBranchID
      // and IsExpanded or lookups throw KeyNotFoundException.
      CatalogObjectRead(reader, dto, ordinalMap);

      dto.Instance = instance;
      dto.BranchName = reader.GetString(ordinalMap["Name"]);
      // The stored integer is cast without validation, so an unknown value becomes an undefined
      // enum member.
      dto.BranchType = (CatalogBranchType)reader.GetInt32(ordinalMap["BranchType"]);

      // A NULL ParentBranchID leaves the field null, marking a root branch.
      if (!reader.IsDBNull(ordinalMap["ParentBranchID"]))
      {        
        dto.ParentBranchId = reader.GetGuid(ordinalMap["ParentBranchID"]);
      }

      dto.IsExpanded = reader.GetBoolean(ordinalMap["IsExpanded"]);      
      return dto;
    }

    /// <summary>
    /// Creates a set of parameters for a query command to retrieve catalog branch object data (or nested objects)
    /// </summary>    
    /// <returns>A collection of <see cref="SqlParameter"/> objects to be used in a database command.</returns>
    public static IEnumerable<SqlParameter> SelectParameters()
    {
      // BranchType is sent as DBNull, so the select is not narrowed by type here; callers filter
      // in memory.
      return new[]
      {
        SqlServerCrudHelper.CreateParameter("BranchType", DBNull.Value),
      };
    }

    /// <summary>
    /// Creates a set of parameters for an <c>INSERT</c> command.
    /// </summary>
    /// <param name="branchObject">The catalog branch object.</param>
    /// <returns>A collection of <see cref="SqlParameter"/> objects to be used in a database command.</returns>
    public static IEnumerable<SqlParameter> InsertParameters(SqlCatalogBranchObject branchObject)
    {        
      return new[]
      {                    
        SqlServerCrudHelper.CreateParameter("GlobalRowIdentifier", branchObject.GlobalRowIdentifier),        
        SqlServerCrudHelper.CreateParameter("Name", branchObject.Name),
        SqlServerCrudHelper.CreateNullableParameter("ParentBranchID", branchObject.ParentBranchId),                
        SqlServerCrudHelper.CreateParameter("BranchType", branchObject.BranchType),
        SqlServerCrudHelper.CreateParameter("IsExpanded", branchObject.IsExpanded)
      };
    }
    
    /// <summary>
    /// Used to build parameters to pass to the stored procedure to update an existing record.
    /// </summary>    
    /// <param name="branchObject">The source branch object to update.</param>
    /// <returns>A collection of <see cref="SqlParameter"/> objects to be used in a database update command.</returns>
    public static IEnumerable<SqlParameter> UpdateParameters(SqlCatalogBranchObject branchObject)
    {      
      // BranchType is not sent on update, so a branch cannot change type through this path;
      // RowVersion is passed with ID for the update.
      return new[]
      {
        SqlServerCrudHelper.CreateNullableParameter("ID", branchObject.Id),
        SqlServerCrudHelper.CreateNullableParameter("RowVersion", branchObject.RowVersion),        
        SqlServerCrudHelper.CreateNullableParameter("Name", branchObject.Name),
        SqlServerCrudHelper.CreateNullableParameter("ParentBranchID", branchObject.ParentBranchId),        
        SqlServerCrudHelper.CreateParameter("IsExpanded", branchObject.IsExpanded)
      };
    }

    /// <summary>
    /// Used to build parameters to pass to the stored procedure to delete a catalog branch object.
    /// </summary>        
    /// <param name="branchObject">The source catalog branch to delete</param>
    /// <returns>A collection of <see cref="SqlParameter"/> objects to be used in a database delete command.</returns>
    public static IEnumerable<SqlParameter> DeleteParameters(SqlCatalogBranchObject branchObject)
    {    
      return new[]
      {
        SqlServerCrudHelper.CreateNullableParameter("ID", branchObject.Id),
        SqlServerCrudHelper.CreateNullableParameter("RowVersion", branchObject.RowVersion),        
      };
    }

    /// <summary>
    /// Used to build parameters to pass to the stored procedure to delete a collection of catalog branch objects.
    /// </summary>
    /// <param name="bulkDeleteTable">A data table to hold the same objects as the branch example below</param>
    /// <param name="branchObjects">The source collection of branch objects to delete</param>
    /// <returns>A collection of <see cref="SqlParameter"/> objects to be used in a database delete command.</returns>
    /// <remarks>In the stored procedure, use a defined type like the following, to accept as a type, e.g. user-defined table type.
    /// <code>
    /// CREATE TYPE BranchesTableType AS TABLE
    /// (
    ///   ID uniqueidentifier NULL,
    ///   RowVersion timestamp NULL
    /// )
    /// GO
    /// </code>
    /// </remarks>
    public static IEnumerable<SqlParameter> DeleteBulkParameter(DataTable bulkDeleteTable, ICollection<SqlCatalogBranchObject> branchObjects)
    {
      // Only presizes the table; rows are still added one per branch.
      bulkDeleteTable.MinimumCapacity = branchObjects.Count;

      foreach (var branchObject in branchObjects)
      {
        // Column order must match the table type: ID then RowVersion. RowVersion.Value throws if
        // any branch has no row version, before anything is sent.
        bulkDeleteTable.Rows.Add(branchObject.Id, branchObject.RowVersion.Value);
      }

      return new[]
      {
        SqlServerCrudHelper.CreateStructuredParameter("BranchesTable", bulkDeleteTable),
      };
    }
  }
}
