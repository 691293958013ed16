/*
 * Wraps one CatalogDBValues record in entity semantics: every property reads and writes a field of
 * CurrentValues, and most setters pass through base-class helpers that take the property name and
 * a ref to the field. New instances start as AddPending and hold fresh values built from a
 * connection info. Two static helpers work over collections of these entities: one picks the
 * address-book database to use, the other filters by flag combinations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DorriVia.Catalog.EntityValues;
using DorriVia.Data;
using System.Data.SqlTypes;
using System.Globalization;

namespace DorriVia.Catalog
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public sealed class CatalogDBEntity : CatalogEntity
  {
    /// <summary>
    /// Builds new values from the connection info and marks the entity AddPending, as opposed to
    /// the internal constructor, which takes existing values and any state.
    /// </summary>
    public CatalogDBEntity(DBConnectionInfo databaseConnectionInfo) : this(new CatalogDBValues(databaseConnectionInfo), EntityState.AddPending)
    {
    }

    internal CatalogDBEntity(CatalogDBValues values, EntityState entityState) : base(entityState)
    {
      // Every property reads through CurrentValues, so a null values object here would make each
      // getter throw.
      CurrentValues = values;
    }

    public override Guid GlobalRowIdentifier
    {
      get { return CurrentValues.GlobalRowIdentifier; }
      internal set { CurrentValues.GlobalRowIdentifier = value; }
    }

    public override DateTime? LastModifiedDate
    {
      get { return CurrentValues.LastModifiedDate; }
      internal set { CurrentValues.LastModifiedDate = value; }
    }

    public override Guid Id
    {
      get { return CurrentValues.Id; }
      internal set { CurrentValues.Id = value; }
    }

    public override SqlBinary RowVersion
    {
      get { return CurrentValues.RowVersion; }
      // Writes the field directly, with no base-class helper and no change notification.
      set { CurrentValues.RowVersion = value; }
    }

    public override Guid? ParentBranchId
    {
      get { return CurrentValues.ParentBranchId; }
      set { CheckValuePropertyValue("ParentBranchId", ref CurrentValues.ParentBranchId, value); }
    }

    public DateTime CreatedDate
    {
      // CreatedDate is stored in the BuildDate field of the values object.
      get { return CurrentValues.BuildDate; }
      internal set { CheckValuePropertyValue("CreatedDate", ref CurrentValues.BuildDate, value); }
    }

    public bool IsActive
    {
      get { return CurrentValues.IsActive; }
      set { CheckValuePropertyValue("IsActive", ref CurrentValues.IsActive, value); }
    }

    public bool IsDefault
    {
      get { return CurrentValues.IsDefault; }
      set { CheckValuePropertyValue("IsDefault", ref CurrentValues.IsDefault, value); }
    }

    public bool IsSecurable
    {
      // Nothing is stored for this: it is true only when the connection info is an
      // EstimateDBConnectionInfo.
      get { return DBConnectionInfo is EstimateDBConnectionInfo; }
    }

    public bool IsSecured
    {
      get { return CurrentValues.IsSecured; }
      set
      {
        // Unlike the helper-based setters, this writes the field directly and then raises the
        // notification by name; Owner below does the same.
        CurrentValues.IsSecured = value;

        FirePropertyChanged("IsSecured");
      }
    }

    public Guid? Owner
    {
      get { return CurrentValues.Owner; }
      internal set
      {
        CurrentValues.Owner = value;

        FirePropertyChanged("Owner");
      }
    }

    public string LastAccessedUser
    {
      get { return CurrentValues.LastUser; }
      internal set { CheckStringPropertyChanged("LastAccessedUser", ref CurrentValues.LastUser, value); }
    }

    public string MigrationPath
    {
      get { return CurrentValues.FullPathPvMigration; }
      internal set { CheckStringPropertyChanged("MigrationPath", ref CurrentValues.FullPathPvMigration, value); }
    }

    public DBConnectionInfo DBConnectionInfo
    {
      get { return CurrentValues.DBConnectionInfo; }
    }

    public Guid? BranchDatabaseId
    {
      get { return CurrentValues.Branch_DatabaseId; }
    }

    public DBVersion Version
    {
      get { return CurrentValues.DatabaseVersion; }
      internal set { CheckReferencePropertyChanged("Version", ref CurrentValues.DatabaseVersion, value); }
    }

    internal CatalogDBValues CurrentValues { get; set; }

    public void SetBranch(CatalogBranchEntity branch)
    {
      if (branch == null)
      {
        throw new ArgumentNullException("branch");
      }

      // Goes through the ParentBranchId setter so the base-class helper sees the change.
      this.ParentBranchId = branch.Id;
    }

    public override string ToString()
    {
      // A missing LastModifiedDate prints as an empty string; a present one is converted to local
      // time first.
      string output = string.Format(CultureInfo.InvariantCulture, "Name='{0}', IsDefault={1}, IsSecured={2}, IsActive={3}, Modified='{4}', State={5}",
        this.DBConnectionInfo.Name, this.IsDefault, this.IsSecured, this.IsActive,
        (this.LastModifiedDate.HasValue ? (object)this.LastModifiedDate.Value.ToLocalTime() : string.Empty),
        this.EntityState);

      return output;
    }

    internal static CatalogDBEntity FindSystemAddressBookDB(ICollection<CatalogDBEntity> collection)
    {
      // A null collection is treated as empty, so the method then returns null.
      collection = collection ?? new List<CatalogDBEntity>();

      collection = collection.Where((e) => e.DBConnectionInfo is AddressBookDBConnectionInfo).ToList();

      // The order of preference is a default database that has an owner, then any default, then
      // the first address-book database. For example, given one non-default address-book database
      // and one default standard database, the standard one is filtered out and the non-default
      // address-book database is returned.
      CatalogDBEntity value = collection.FirstOrDefault((e) => e.IsDefault && e.Owner.HasValue);

      if (value == null)
      {
        value = collection.FirstOrDefault((e) => e.IsDefault);
      }

      return (value ?? collection.FirstOrDefault());
    }

    internal static IEnumerable<CatalogDBEntity> FindDatabases(IEnumerable<CatalogDBEntity> collection, ReadCatalogDBFilters filter)
    {
      // Copies the input so FindAll can be used; a null input yields an empty result.
      List<CatalogDBEntity> list = new List<CatalogDBEntity>(collection ?? Array.Empty<CatalogDBEntity>());

      // None returns every entity. Each other flag that is set adds one requirement and all of
      // them must hold, so AddressBook | IsActive keeps only active address-book databases, and
      // flags that are not set add no check.
      return list.FindAll((value) => filter == ReadCatalogDBFilters.None ||
        ((filter & ReadCatalogDBFilters.AddressBook) != ReadCatalogDBFilters.AddressBook || value.DBConnectionInfo is AddressBookDBConnectionInfo) &&
        ((filter & ReadCatalogDBFilters.Estimate) != ReadCatalogDBFilters.Estimate || value.DBConnectionInfo is EstimateDBConnectionInfo) &&
        ((filter & ReadCatalogDBFilters.ExternalReport) != ReadCatalogDBFilters.ExternalReport || value.DBConnectionInfo is ExternalReportDBConnectionInfo) &&
        ((filter & ReadCatalogDBFilters.IsActive) != ReadCatalogDBFilters.IsActive || value.IsActive) &&
        ((filter & ReadCatalogDBFilters.IsDefault) != ReadCatalogDBFilters.IsDefault || value.IsDefault) &&
        ((filter & ReadCatalogDBFilters.Standard) != ReadCatalogDBFilters.Standard || value.DBConnectionInfo is StandardDBConnectionInfo));
    }
  }
}
