namespace DorriVia.Catalog.EntityValues
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.Common;
  using System.Data.SqlClient;
  using System.Data.SqlTypes;
  using System.Linq;
  using DorriVia.Data;
  using DorriVia.Data.EntityValues;
  using Sage.Database.SqlClient;

  /// <summary>
  ///   Reads and writes a <see cref="CatalogBranchEntity" />.
  /// </summary>
  internal sealed class CatalogBranchValues
  {
    /// <summary>
    /// The maximum name length of the branch.
    /// </summary>
    internal const int MaximumNameLength = 400;

    /// <summary>
    /// The unique identifier for the branch.
    /// </summary>
    public Guid Id;
    
    /// <summary>
    /// The last modified date.
    /// </summary>
    public DateTime? LastModifiedDate;

    /// <summary>
    /// The row version.
    /// </summary>
    public SqlBinary RowVersion;

    /// <summary>
    /// The unique GUID that lets us know we are on a checked out copy of the DB.
    /// </summary>
    public Guid GlobalRowIdentifier = SqlDataTypeHelper.NewSequentialCombGuid();

    /// <summary>
    /// The instance
    /// </summary>
    public string Instance = string.Empty;

    /// <summary>
    /// The name of the branch.
    /// </summary>
    public string BranchName = string.Empty;

    /// <summary>
    /// The bool to indicate if the tree is expanded in UI or not.
    /// </summary>
    public bool IsExpanded;

    /// <summary>
    /// The type of the branch
    /// </summary>
    public CatalogBranchType BranchType;

    /// <summary>
    /// The parent branch reference.
    /// </summary>
    public Guid? ParentBranchId;

    /// <summary>
    /// Populates this instance with values read from a database reader.
    /// </summary>
    /// <param name="reader">The data reader.</param>
    /// <returns>
    /// A populated instance.
    /// </returns>
    internal static CatalogBranchValues EstimateDBRead(IDataRecord reader)
    {
      // Reads columns by position, so the procedure's column order (id, global row id, row
      // version, name, parent, type, expanded) must not change.
      var values = new CatalogBranchValues();
      values.Id = reader.GetGuid(0);
      values.GlobalRowIdentifier = reader.GetGuid(1);
      // The record must come from a SqlDataReader; any other IDataRecord fails the cast.
      values.RowVersion = ((SqlDataReader)reader).GetSqlBinary(2);
      // Trailing spaces are trimmed, so padded names compare equal to their unpadded form.
      values.BranchName = reader.GetString(3).TrimEnd();

      // A NULL parent leaves ParentBranchId null, marking a top-level branch.
      if (!reader.IsDBNull(4))
      {
        values.ParentBranchId = reader.GetGuid(4);
      }

      // The integer is cast without range checking, so an unknown value yields an undefined enum
      // member.
      values.BranchType = (CatalogBranchType)reader.GetInt32(5);
      values.IsExpanded = reader.GetBoolean(6);
      return values;
    }

    /// <summary>
    ///   Creates a collection of SP parameters for INSERT and UPDATE.
    /// </summary>
    /// <param name="isInsert">if set to <see langword="true" /> [is insert].</param>
    /// <returns>
    ///   the collection of parameters.
    /// </returns>
    internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
    {
      // Insert sends the global row identifier and branch type; update instead sends ID and
      // RowVersion for the concurrency check and omits branch type, so the type cannot change by
      // update.
      if (isInsert)
      {
        return new List<DbParameter>(
          new[]
          {
            // @GlobalRowIdentifier,
            ParameterHelper.CreateParameter("GlobalRowIdentifier", this.GlobalRowIdentifier),
            // @Name
            ParameterHelper.CreateParameter("Name", this.BranchName),
            // @ParentBranchID
            ParameterHelper.CreateNullableParameter("ParentBranchID", this.ParentBranchId.GetValueOrDefault()),
            // @BranchType
            ParameterHelper.CreateParameter("BranchType", this.BranchType),
            // @IsExpanded
            ParameterHelper.CreateParameter("IsExpanded", this.IsExpanded),
          });
      }

      return new List<DbParameter>(
        new[]
        {
          // @ID
          ParameterHelper.CreateParameter("ID", this.Id),
          // @RowVersion
          ParameterHelper.CreateParameter("RowVersion", this.RowVersion),
          // @Name
          ParameterHelper.CreateParameter("Name", this.BranchName),
          // @ParentBranchID
          ParameterHelper.CreateNullableParameter("ParentBranchID", this.ParentBranchId.GetValueOrDefault()),
          // @IsExpanded
          ParameterHelper.CreateParameter("IsExpanded", this.IsExpanded)
        });
    }

    /// <summary>
    ///   Creates a <see cref="CatalogBranchEntity">Branch</see> Parameters.
    /// </summary>
    /// <param name="entity">The entity.</param>
    /// <returns>
    ///   A collection of instances of the <see cref="DbParameter" /> class.
    /// </returns>
    public static IEnumerable<DbParameter> DeleteParameters(CatalogBranchEntity entity)
    {
      return new[]
      {
        // @ID
        ParameterHelper.CreateNullableParameter("ID", entity.Id),
        // @RowVersion
        ParameterHelper.CreateParameter("RowVersion", entity.RowVersion)
      };
    }

        /// <summary>
        ///   Creates a <see cref="CatalogBranchEntity">Branch</see> Parameters for bulk entities.
        /// </summary>
        /// <param name="bulkDeleteTable">DataTable for Bulk Delete.</param>
        /// <param name="entitites">Entities to delete.</param>
        /// <returns>
        ///   A collection of instances of the <see cref="DbParameter" /> class.
        /// </returns>
        public static IEnumerable<DbParameter> DeleteBulkParameter(DataTable bulkDeleteTable, ICollection<CatalogBranchEntity> entitites)
        {
            // Sizing the table to the entity count avoids regrowth while rows are added.
            bulkDeleteTable.MinimumCapacity = entitites.Count;

            foreach (var entity in entitites)
            {
                // Rows are added as id then raw row version bytes, so the table's columns must be
                // in that order; an entity with a null row version will fail here.
                bulkDeleteTable.Rows.Add(entity.Id, entity.RowVersion.Value);
            }

            return new[]
            {
                ParameterHelper.CreateStructuredParameter("BranchesTable", bulkDeleteTable),
            };
        }

        /// <summary>
        /// A List of associated <see cref="CatalogEstimateEntity">CatalogEstimateEntity</see> items
        /// </summary>
        public List<CatalogEstimateEntity> BranchChildEstimates = new List<CatalogEstimateEntity>();
  }
}
