namespace DorriVia.Database.Catalog
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using DorriVia.Database.SqlClient;

  /// <summary>
  /// This class provides LINQ extension methods for searching local collections.
  /// Defaults for sorting, searching, etc.. are defined here.
  /// </summary>
  public static class SqlCatalogObjectCollectionExtensions
  {       
    /// <summary>
    /// Filters a collection of estimate objects that have been recently modified by the current user
    /// </summary>
    /// <param name="collection">Estimate object collection to filter</param>    
    /// <returns>Collection that has been filtered for the most recently modified estimates by the current user</returns>
    public static IEnumerable<SqlCatalogEstimateObject> FindMostRecentEstimates(this IEnumerable<SqlCatalogEstimateObject> collection)
    {
      // Defaults to 16, the same cap used for recent branch names.
      return collection.FindMostRecentEstimates(16);
    }

    /// <summary>
    /// Filters a collection of estimate objects that have been recently modified by the current user
    /// </summary>
    /// <param name="collection">Estimate object collection to filter</param>
    /// <param name="maxCount">The specified maximum number of estimates to find in the collection</param>
    /// <returns>Collection that has been filtered for the most recently modified estimates by the current user</returns>
    public static IEnumerable<SqlCatalogEstimateObject> FindMostRecentEstimates(this IEnumerable<SqlCatalogEstimateObject> collection, int maxCount)
    {
      // Find estimates last modified by the current user
      var query = from SqlCatalogEstimateObject estimate in collection
                  where estimate.LastModifiedByCurrentUser != null
                  orderby estimate.LastModifiedByCurrentUser descending
                  select estimate;
      
      // The query is deferred, so the source collection is enumerated only when the result is.
      return query.Take(maxCount); // Take "maxCount" from the collection
    }

    /// <summary>
    /// Finds a specific estimate given a globally unique identifier
    /// </summary>
    /// <param name="collection">Estimate object collection to search, e.g. Proposals or Scheduled Items</param>
    /// <param name="globalDataSourceId">Globally unique identifer of the estimate</param>
    /// <returns>Catalog estimate object if found, otherwise null</returns>
    public static SqlCatalogEstimateObject FindEstimateByGlobalDataSourceId(this IEnumerable<SqlCatalogEstimateObject> collection, Guid globalDataSourceId)
    {
      // Copying to a List forces the source to be enumerated once; a null collection throws here.
      var temp = new List<SqlCatalogEstimateObject>(collection);

      //// Return the first occurance of the given predicate lambda (exact match in the collection)
      return temp.Find(value => value.GlobalDataSourceId == globalDataSourceId);         
    }

    /// <summary>
    /// Gets a single estimate object that matches the criteria of database name plus an estimate identifier
    /// </summary>
    /// <param name="collection">Estimate object collection to search, e.g. Proposals or Scheduled Items</param>
    /// <param name="databaseName">Name of the database where the estimate data is stored</param>
    /// <param name="estimateId">An estimate identity, used to retrieve a single estimate entity</param>
    /// <returns>Estimate object, or null if none is found</returns>
    public static SqlCatalogEstimateObject FindEstimateByDatabaseAndIdentity(this IEnumerable<SqlCatalogEstimateObject> collection, string databaseName, int estimateId)
    {
      var temp = new List<SqlCatalogEstimateObject>(collection);

      //// Return the first occurance of the given predicate lambda (exact match in the collection)
      return temp.Find(value => (string.Compare(value.Database, databaseName, StringComparison.CurrentCulture) == 0) 
                             && (value.EstimateId == estimateId));      
    }

    /// <summary>
    /// Gets a collection of estimates within a specified list of available estimate database names.
    /// </summary>
    /// <param name="collection">Estimate object collection to search, e.g. Proposals or Scheduled Items</param>
    /// <param name="databaseNames">The collection of estimate database names.</param>
    /// <returns>Catalog estimate objects stored in any of the given databases</returns>
    public static IEnumerable<SqlCatalogEstimateObject> FindEstimates(this IEnumerable<SqlCatalogEstimateObject> collection, IList<string> databaseNames)
    {
      var temp = new List<SqlCatalogEstimateObject>(collection);

      //// Return all occurances of the given predicate lambda
      return temp.FindAll(value => databaseNames.Contains(value.Database));
    }

    /// <summary>
    /// Gets branches based on <paramref name="branchType"/>
    /// </summary>
    /// <param name="collection">Branch collection to search</param>
    /// <param name="branchType">The type of branch based on <see cref="CatalogBranchType"/></param>
    /// <returns>A collection of branches matching <paramref name="branchType"/></returns>
    public static IEnumerable<SqlCatalogBranchObject> FindBranches(this IEnumerable<SqlCatalogBranchObject> collection, CatalogBranchType branchType)
    {      
      var temp = new List<SqlCatalogBranchObject>(collection);

      //// Return all occurances of the given predicate lambda
      return temp.FindAll(value => value.BranchType == branchType);      
    }

    /// <summary>
    /// Gets branches based on <paramref name="branchType"/>
    /// </summary>
    /// <param name="collection">Branch collection to search</param>
    /// <param name="branchType">The type of branch based on <see cref="CatalogBranchType"/></param>
    /// <param name="branchId">The identifier of the parent branch</param>
    /// <returns>A collection of branches matching <paramref name="branchType"/></returns>
    public static IEnumerable<SqlCatalogBranchObject> FindChildOnlyBranches(this IEnumerable<SqlCatalogBranchObject> collection, CatalogBranchType branchType, Guid? branchId)
    {      
      var temp = new List<SqlCatalogBranchObject>(collection);

      //// Return all occurances of the given predicate lambda
      return temp.FindAll(branch => (branch.BranchType == branchType) && (branch.ParentBranchId == branchId));       
    }

    /// <summary>
    /// Gets the database object associated with the <paramref name="database"/> name.
    /// </summary>
    /// <param name="collection">Database object collection to search</param>
    /// <param name="database">The name of the database</param>
    /// <returns>The database object with Name eqaul to <paramref name="database"/>, or null</returns>
    public static SqlCatalogDBObject FindDatabase(this IEnumerable<SqlCatalogDBObject> collection, string database)
    {
      var temp = new List<SqlCatalogDBObject>(collection);

      //// Return the first occurance of the given predicate lambda (exact match in the collection)
      return (from value in temp
             where string.Compare(value.Name, database, StringComparison.Ordinal) == 0 
             select value).FirstOrDefault();
    }

    /// <summary>
    /// Gets the default, owned address book database object
    /// </summary>
    /// <param name="collection">Database object collection to search</param>    
    /// <returns>The system address book database object, or null.</returns>
    public static SqlCatalogDBObject FindSystemAddressBookDatabase(this IEnumerable<SqlCatalogDBObject> collection)
    {
      var temp = new List<SqlCatalogDBObject>(collection);

      //// Return the first occurance of the given predicate lambda (exact match in the collection)
      return (from value in temp
             where value.DBType == SqlDBType.AddressBook && value.Owner != null && value.IsDefault
             select value).FirstOrDefault();
    }

    /// <summary>
    /// Gets a collection of database objects based on them matching any names in the <paramref name="databaseNames"/> collection.
    /// </summary>
    /// <param name="collection">Database object collection to search</param>
    /// <param name="databaseNames">The collection of database names</param>
    /// <returns>Database objects with names in the <paramref name="databaseNames"/> collection</returns>
    public static IEnumerable<SqlCatalogDBObject> FindDatabases(this IEnumerable<SqlCatalogDBObject> collection, IList<string> databaseNames)
    {
      var temp = new List<SqlCatalogDBObject>(collection);

      //// Return all occurances of the given predicate lambda
      return temp.FindAll(value => databaseNames.Contains(value.Name));
    }

    /// <summary>
    /// Gets a collection of database objects based on filter criteria.
    /// </summary>
    /// <param name="collection">Database object collection to search</param>
    /// <param name="filter">Database types and general attributes of the database object.</param>
    /// <returns>Database objects found in the collection matching the given filter criteria.</returns>
    public static IEnumerable<SqlCatalogDBObject> FindDatabases(this IEnumerable<SqlCatalogDBObject> collection, ReadCatalogDBFilters filter)
    {
      var temp = new List<SqlCatalogDBObject>(collection);

      //// Return all occurances of the given predicate lambda
      return temp.FindAll(value =>
          (ReadCatalogDBFilters.None == filter) 
          || (((ReadCatalogDBFilters.AddressBook != (filter & ReadCatalogDBFilters.AddressBook)) || (value.DBType == SqlDBType.AddressBook))
          && ((ReadCatalogDBFilters.Estimate != (filter & ReadCatalogDBFilters.Estimate)) || (value.DBType == SqlDBType.Estimate))
          && ((ReadCatalogDBFilters.IsActive != (filter & ReadCatalogDBFilters.IsActive)) || (value.IsActive))
          && ((ReadCatalogDBFilters.IsDefault != (filter & ReadCatalogDBFilters.IsDefault)) || (value.IsDefault))
          && ((ReadCatalogDBFilters.Standard != (filter & ReadCatalogDBFilters.Standard)) || (value.DBType == SqlDBType.Standard))));
    }
  }
}
