namespace DorriVia.Catalog.EntityValues
{
  using System;
  using System.Collections.Generic;
  using System.Data.Common;
  using System.Data.SqlTypes;
  using DorriVia.Data.EntityValues;
  using Sage.Database.SqlClient;

  /// <summary>
  ///   Reads and writes a <see cref="CatalogExternalReportDBEntity" />.
  /// </summary>
  internal sealed class CatalogExternalReportDBValues
  {
    /// <summary>
    /// The unique identifier for the DB.
    /// </summary>
    public Guid Id;

    /// <summary>
    /// The row version for the DB.
    /// </summary>
    public SqlBinary RowVersion;

    /// <summary>
    /// The unique GUID that lets us know we are on a checked out copy of the DB.
    /// </summary>
    public Guid GlobalRowIdentifier = SqlDataTypeHelper.NewSequentialCombGuid();

    /// <summary>
    /// The unique identifier for the association.
    /// </summary>
    public Guid? AssociationId;
    
    /// <summary>
    /// The parent branch id for the branch which contains the database.
    /// </summary>
    public Guid? ParentBranchId;

    /// <summary>
    /// The external report db configuration id.
    /// </summary>
    public int ExternalReportDBConfigurationId;

    /// <summary>
    /// Creates the update parameters for updating the parent branch value when this database is moved or copied.
    /// </summary>
    /// <param name="entity">The entity.</param>
    /// <returns>
    /// A collection of parameters to use in the update
    /// </returns>
    /// <exception cref="ArgumentNullException">if entity is null.</exception>
    internal static IEnumerable<DbParameter> BranchUpdateParameters(CatalogExternalReportDBEntity entity)
    {
      // Only the entity is validated; the values of this class are not used to build the
      // parameters.
      if (entity == null)
        throw new ArgumentNullException("entity");

      return new[]
      {
        // @ExternalReportDBConfigurationId
        ParameterHelper.CreateParameter("ExternalReportDBConfigurationId", entity.ExternalReportDBConfigurationId),

        // @BranchId
        ParameterHelper.CreateNullableParameter("BranchId", entity.BranchExternalReportDBAssociationId.GetValueOrDefault()),

        // @ParentBranchId
        ParameterHelper.CreateNullableParameter("ParentBranchId", entity.ParentBranchId.GetValueOrDefault()),
      };
    }
  }
}
