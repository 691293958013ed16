namespace DorriVia.Database.Catalog
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using DorriVia.Database.Resources;

  /// <summary>
  /// The data access service used to read branch objects.
  /// </summary>
  public class SqlCatalogBranchObjectService : SqlCatalogDataAccessService<SqlCatalogBranchObject>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SqlCatalogBranchObjectService" /> 
    /// class with the specified connection information.
    /// </summary>
    /// <param name="connectionInfo">Information to connect to a specific SQL Server database</param>
    internal SqlCatalogBranchObjectService(SqlCatalogConnectionInfo connectionInfo)
      : base(new SqlCatalogBranchObjectRepository(connectionInfo))
    {
    }

    #region Branch User State

    /// <summary>
    /// Reads the last selected catalog branch item <c>Guid</c> identifier for a given branch type.  If the 
    /// identifier is <c>NULL</c> the Guid has not been assigned yet.
    /// </summary>
    /// <param name="branchType">Branch type</param>
    /// <returns>Catalog branch item <c>Guid</c> or <c>NULL</c></returns>
    public Guid? ReadMostRecentBranchId(CatalogBranchType branchType)
    {
      // Every user-settings method below holds SyncRoot across the whole read-modify-write of the
      // settings file, so two calls on this service cannot interleave and lose each other's
      // changes.
      lock (this.SyncRoot)
      {
        try
        {
          //// read the catalog user settings file
          var userSettings = SqlCatalogInstanceUserSettingsHelper.Read(this.ConnectionInfo);

          var globalRowIdentifier = WellKnownMostRecentIdentifiers.GetIdByBranchType(branchType);
          var item = userSettings.MostRecentItems.GetMostRecentItem(globalRowIdentifier);

          // A missing entry comes back as null; an entry that holds Guid.Empty comes back as
          // Guid.Empty, not null, so callers must treat both as "none".
          return null == item ? (Guid?)null : item.GlobalRowIdentifier;
        }
        catch (Exception e)
        {
          // Any failure, including a missing key or an unreadable settings file, is logged and
          // rethrown wrapped in SqlCatalogUserSettingsException with the original as inner
          // exception.
          this.LogSettingsException(e);

          //// Provide a friendlier message for end users... but log the info
          throw new SqlCatalogUserSettingsException(Strings.UserSettingsExceptionMsg, e);
        }
      }
    }

    /// <summary>
    /// Writes the most recently; opened, selected or saved catalog branch item <c>Guid</c> identifier for a 
    /// given branch type. 
    /// </summary>
    /// <param name="branchType">Branch type</param>
    /// <param name="globalRowIdentifier"><c>Guid</c> value to write.</param>
    public void WriteMostRecentBranch(CatalogBranchType branchType, Guid? globalRowIdentifier)
    {
      lock (this.SyncRoot)
      {
        // Text files will be empty if the Guid is null... We have to write a default
        if (null == globalRowIdentifier)
        {
          // A null argument is stored as Guid.Empty, so a later read returns Guid.Empty rather
          // than null for this branch type.
          globalRowIdentifier = Guid.Empty;
        }

        try
        {
          var globalRowIdentifierKey = WellKnownMostRecentIdentifiers.GetIdByBranchType(branchType);

          //// read the catalog user settings file
          var userSettings = SqlCatalogInstanceUserSettingsHelper.Read(this.ConnectionInfo);

          // The key is the well-known identifier for the branch type, not the branch id itself;
          // one slot per branch type is overwritten each time.
          userSettings.MostRecentItems.SetMostRecentItem(globalRowIdentifierKey, globalRowIdentifier.Value);

          // The whole settings object is written back, so every other section read above is saved
          // again unchanged.
          SqlCatalogInstanceUserSettingsHelper.Write(this.ConnectionInfo, userSettings);
        }
        catch (Exception e)
        {
          this.LogSettingsException(e);

          //// Provide a friendlier message for end users... but log the info
          throw new SqlCatalogUserSettingsException(Strings.UserSettingsExceptionMsg, e);
        }
      }
    }

    /// <summary>
    /// Clears the most recent branch paths based on the specified branch type.
    /// </summary>
    /// <param name="branchType">Specifies the branch type.</param>
    public void ClearMostRecentBranchPaths(CatalogBranchType branchType)
    {
      lock (this.SyncRoot)
      {
        try
        {
          // read the catalog user settings file
          var userSettings = SqlCatalogInstanceUserSettingsHelper.Read(this.ConnectionInfo);

          // Branch types outside these three cases fall through with nothing cleared, yet the file
          // is still written.
          switch (branchType)
          {
            case CatalogBranchType.Estimate:
              userSettings.MostRecentEstimateBranchPaths.Clear();
              break;

            case CatalogBranchType.Report:
              userSettings.MostRecentReportManagerPaths.Clear();
              break;

            case CatalogBranchType.Standard:
              userSettings.MostRecentStandardDBBranchPaths.Clear();
              break;
          }

          // Writes the catalog user settings entity back into the user settings file.
          SqlCatalogInstanceUserSettingsHelper.Write(this.ConnectionInfo, userSettings);
        }
        catch (Exception e)
        {
          this.LogSettingsException(e);

          // Provide a friendlier message for end users... but log the info
          throw new SqlCatalogUserSettingsException(Strings.UserSettingsExceptionMsg, e);
        }
      }
    }

    /// <summary>
    /// Reads the user settings file to obtain the child nodes to expand for the specified branch type.
    /// </summary>
    /// <param name="branchType">Branch type</param>
    /// <returns>Branch states collection</returns>
    public SqlCatalogBranchStateCollection ReadUserBranchStates(CatalogBranchType branchType)
    {
      lock (this.SyncRoot)
      {
        try
        {
          //// read the catalog user settings file
          var userSettings = SqlCatalogInstanceUserSettingsHelper.Read(this.ConnectionInfo);

          // A fresh collection is returned, so callers can change it without touching the loaded
          // settings.
          var branchStates = new SqlCatalogBranchStateCollection();
          switch (branchType)
          {
            case CatalogBranchType.Estimate:
              branchStates.AddRange(userSettings.UserEstimateBranchStates);
              break;

            case CatalogBranchType.Report:
              branchStates.AddRange(userSettings.UserReportManagerBranchStates);
              break;

            case CatalogBranchType.Standard:
              branchStates.AddRange(userSettings.UserStandardDBBranchStates);
              break;
          }

          return branchStates;
        }
        catch (Exception e)
        {
          this.LogSettingsException(e);

          //// Provide a friendlier message for end users... but log the info
          throw new SqlCatalogUserSettingsException(Strings.UserSettingsExceptionMsg, e);
        }
      }
    }

    /// <summary>
    /// Writes the parent "ancestral path" node and any child only nodes that are 
    /// expanded (visible) in the navigation tree.
    /// </summary>
    /// <param name="branchType">Branch type</param>
    /// <param name="branchStates">Branch states</param>
    public void WriteUserBranchStates(CatalogBranchType branchType, IEnumerable<SqlCatalogBranchState> branchStates)
    {
      lock (this.SyncRoot)
      {
        try
        {
          var userSettings = SqlCatalogInstanceUserSettingsHelper.Read(this.ConnectionInfo);

          // Each type's stored states are replaced wholesale, not merged; passing an empty
          // sequence clears them. Unlisted branch types leave the settings untouched.
          switch (branchType)
          {
            case CatalogBranchType.Estimate:
              userSettings.UserEstimateBranchStates.Clear();
              userSettings.UserEstimateBranchStates.AddRange(branchStates);
              break;

            case CatalogBranchType.Report:
              userSettings.UserReportManagerBranchStates.Clear();
              userSettings.UserReportManagerBranchStates.AddRange(branchStates);
              break;

            case CatalogBranchType.Standard:
              userSettings.UserStandardDBBranchStates.Clear();
              userSettings.UserStandardDBBranchStates.AddRange(branchStates);
              break;
          }

          SqlCatalogInstanceUserSettingsHelper.Write(this.ConnectionInfo, userSettings);
        }
        catch (Exception e)
        {
          this.LogSettingsException(e);

          //// Provide a friendlier message for end users... but log the info
          throw new SqlCatalogUserSettingsException(Strings.UserSettingsExceptionMsg, e);
        }
      }
    }

    /// <summary>
    /// Reads the most recent branch paths based on the specified branch type.
    /// </summary>
    /// <param name="branchType">Specifies the branch type.</param>
    /// <returns>Returns a list of strings representing branch paths.</returns>
    public IList<string> ReadMostRecentBranchPaths(CatalogBranchType branchType)
    {
      lock (this.SyncRoot)
      {
        try
        {
          // read the catalog user settings file
          var userSettings = SqlCatalogInstanceUserSettingsHelper.Read(this.ConnectionInfo);

          // Retrieve the most recent branch paths based on the specified branch type
          Collection<string> mostRecentBranchPaths = null;

          switch (branchType)
          {
            case CatalogBranchType.Estimate:
              mostRecentBranchPaths = userSettings.MostRecentEstimateBranchPaths;
              break;

            case CatalogBranchType.Report:
              mostRecentBranchPaths = userSettings.MostRecentReportManagerPaths;
              break;

            case CatalogBranchType.Standard:
              mostRecentBranchPaths = userSettings.MostRecentStandardDBBranchPaths;
              break;
          }

          // Fill the list with the branch paths
          var branchPaths = new List<string>();
          // An unlisted branch type leaves this null, and the method then returns an empty list
          // rather than null.
          if (null != mostRecentBranchPaths)
          {
            branchPaths.AddRange(mostRecentBranchPaths);
          }

          return branchPaths;
        }
        catch (Exception e)
        {
          this.LogSettingsException(e);

          //// Provide a friendlier message for end users... but log the info
          throw new SqlCatalogUserSettingsException(Strings.UserSettingsExceptionMsg, e);
        }
      }
    }

    /// <summary>
    /// Writes the most recent branch names based on the specified branch type.
    /// </summary>
    /// <param name="branchType">Specifies the branch type to which the names correspond.</param>
    /// <param name="names">The collection of names to write. This parameter cannot be <c>NULL</c>.</param>
    /// <param name="mostRecentName">The most recently used name of the given branch type.</param>
    public void WriteMostRecentBranchNames(CatalogBranchType branchType, IEnumerable<string> names, string mostRecentName)
    {
      // Checked before taking the lock so a bad argument is reported as ArgumentNullException, not
      // wrapped as a settings error.
      if (null == names)
      {
        throw new ArgumentNullException("names");
      }

      lock (this.SyncRoot)
      {
        try
        {
          // read the catalog user settings file
          var userSettings = SqlCatalogInstanceUserSettingsHelper.Read(this.ConnectionInfo);

          // write the most recent branch names
          Collection<string> branchNames = null;

          switch (branchType)
          {
            case CatalogBranchType.Estimate:
              branchNames = userSettings.MostRecentEstimateBranchPaths;
              break;

            case CatalogBranchType.Report:
              branchNames = userSettings.MostRecentReportManagerPaths;
              break;

            case CatalogBranchType.Standard:
              branchNames = userSettings.MostRecentStandardDBBranchPaths;
              break;
          }

          // For an unlisted branch type the method returns without writing the file.
          if (null == branchNames)
          {
            return;
          }

          // The list is rebuilt from scratch: mostRecentName first, then names in order, skipping
          // blanks and duplicates (exact, case-sensitive Contains).
          branchNames.Clear();

          // start off with the requested most recent branch
          if (!string.IsNullOrEmpty(mostRecentName))
          {
            branchNames.Add(mostRecentName);
          }

          foreach (var name in names)
          {
            if (!string.IsNullOrEmpty(name) && !branchNames.Contains(name))
            {
              branchNames.Add(name);
            }

            // Limit
            if (branchNames.Count >= 16)
            {
              break;
            }
          }

          SqlCatalogInstanceUserSettingsHelper.Write(this.ConnectionInfo, userSettings);
        }
        catch (Exception e)
        {
          this.LogSettingsException(e);

          //// Provide a friendlier message for end users... but log the info
          throw new SqlCatalogUserSettingsException(Strings.UserSettingsExceptionMsg, e);
        }
      }
    }
    #endregion

    /// <summary>
    /// Reads the first most recent branch path based on the specified branch type.
    /// </summary>
    /// <param name="branchType">Specifies the branch type.</param>
    /// <returns>Returns a string representing the branch path.</returns>
    public string ReadMostRecentBranchPath(CatalogBranchType branchType)
    {
      var branchPaths = this.ReadMostRecentBranchPaths(branchType);

      // No stored paths gives string.Empty rather than null.
      if (branchPaths.Count <= 0)
      {
        return string.Empty;
      }

      return branchPaths[0];
    }

    /// <summary>
    /// Finds and returns all the branches that contain a child as specified by branch type and branch identity.
    /// </summary>
    /// <param name="branchType">Specifies a given catalog branch type.</param>
    /// <param name="parentBranchId">Specifies a given parent branch identifier. <c>NULL</c> is valid: it implies the root.</param>
    /// <returns>Branches that have a child branch as specified</returns>
    public SqlCatalogBranchObjectCollection ReadChildOnlyBranches(CatalogBranchType branchType, Guid? parentBranchId)
    {
      var branches = new List<SqlCatalogBranchObject>();
      // Loads every branch of every type, then filters in memory; cost grows with the whole table,
      // not one level.
      this.ReadObjects(branches);

      return new SqlCatalogBranchObjectCollection(branches.FindChildOnlyBranches(branchType, parentBranchId));
    }

    /// <summary>
    /// Determines if a specific catalog branch object exists within the data source.
    /// </summary>
    /// <param name="id">Catalog branch International Identifier</param>
    /// <returns>False if catalog branch object was not found, true otherwise</returns>
    public bool Exists(Guid id)
    {
      // Relies on the base repository being the branch repository created in the constructor; the
      // cast fails otherwise.
      var repository = (SqlCatalogBranchObjectRepository)this.Repository;
      return repository.Exists(id);
    }

    /// <summary>
    /// Gets a sigle catalog branch object by its <c>Guid</c> International Identifier
    /// </summary>
    /// <param name="id">Catalog Branch Internation Identifier</param>
    /// <returns>Catalog branch object, or null</returns>
    public SqlCatalogBranchObject ReadBranch(Guid id)
    {
      var repository = (SqlCatalogBranchObjectRepository)this.Repository;
      return repository.SelectById(id);
    }

    /// <summary>
    /// Returns all branches as specified by branch type
    /// </summary>
    /// <param name="branchType">Specifies a given catalog branch type</param>
    /// <returns>Branches</returns>
    public SqlCatalogBranchObjectCollection ReadBranches(CatalogBranchType branchType)
    {            
      var branches = new List<SqlCatalogBranchObject>();
      this.ReadObjects(branches);

      return new SqlCatalogBranchObjectCollection(branches.FindBranches(branchType));      
    }

    /// <summary>
    /// Returns all branches
    /// </summary>    
    /// <returns>Branches</returns>
    public SqlCatalogBranchObjectCollection ReadBranches()
    {
      var branches = new SqlCatalogBranchObjectCollection();
      this.ReadObjects(branches);
      return branches;
    }

    /// <summary>
    /// Returns parent branches that form the specified path and catalog branch type.
    /// </summary>
    /// <param name="branchType">Specifies a given catalog branch type.</param>
    /// <param name="path">A branch path (candidate branch object path) that begins at root with delimiters occuring between any child relationship.</param>
    /// <returns>Parent branches</returns>
    /// <remarks>
    /// Reads all branches related to the specified branch path, and returns any existing branches 
    /// in relation to the specified branch path string. If no path information exists, the array 
    /// returned will be empty. As the array is navigated, the return value is the last known parent branch 
    /// that the path matched. 
    /// </remarks>
    /// <exception cref="System.ArgumentNullException">Thrown if specified path is <c>NULL</c> or <c>Empty</c>.</exception>
    public SqlCatalogBranchObjectCollection ReadPathBranches(CatalogBranchType branchType, string path)
    {        
      return this.ReadPathBranches(branchType, path, Path.DirectorySeparatorChar);      
    }

    /// <summary>
    /// Returns parent branches that form the specified path and catalog branch type.
    /// </summary>
    /// <param name="branchType">Specifies a given catalog branch type.</param>
    /// <param name="path">A branch path (candidate branch object path) that begins at root with delimiters occuring between any child relationship.</param>
    /// <param name="separator">A branch path delimiter. Typically <c>Path.DirectorySeparatorChar</c>.</param>
    /// <returns>Parent branches</returns>
    /// <remarks>
    /// Reads all branches related to the specified branch path, and returns any existing branches 
    /// in relation to the specified branch path string. If no path information exists, the array 
    /// returned will be empty. As the array is navigated, the return value is the last known parent branch 
    /// that the path matched. 
    /// </remarks>
    /// <exception cref="System.ArgumentNullException">Thrown if specified path is <c>NULL</c> or <c>Empty</c>.</exception>    
    public SqlCatalogBranchObjectCollection ReadPathBranches(CatalogBranchType branchType, string path, char separator)
    {      
      // Null and empty paths both throw ArgumentNullException here, unlike ReadBranchPath, which
      // returns null, and BranchPathExists, which returns true.
      if (string.IsNullOrEmpty(path))
      {
        throw new ArgumentNullException("path", Strings.BranchPathBlankArgumentExceptionMsg);
      }             

      var branches = new SqlCatalogBranchObjectCollection();       
      var readBranches = this.ReadBranches(branchType);
      // Well-known branches are added to the candidates so path segments can match them even
      // though they are not read from the database.
      readBranches.AddRange(WellKnownBranches.Branches);

      var delimiters = new List<string>();      
      // A char's string form always has length one, so this test is never true and only the given
      // separator is used; a path using the other slash is not split by it.
      if (string.IsNullOrEmpty(separator.ToString(CultureInfo.InvariantCulture)))
      {
        delimiters.Add(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture));
        delimiters.Add(Path.AltDirectorySeparatorChar.ToString(CultureInfo.InvariantCulture));
      }
      else
      {
        delimiters.Add(separator.ToString(CultureInfo.InvariantCulture));
      }

      path = SqlCatalogBranchObject.NormalizeBranchPath(path);
      // RemoveEmptyEntries drops empty segments, so "\\A\\\\B\\" splits to ["A","B"].
      var paths = path.Split(delimiters.ToArray(), StringSplitOptions.RemoveEmptyEntries);

      // The branches are nested in such a way that an indexed path is required (The following approach will syncronize the branches on
      // the server with the indexed branch path on the client, and end up returning the most "parent" branch it can find.)
      //   /A
      //   /B
      //   /B/C
      //   /B/C/D
      // /A, B
      // /A, B, C
      // /A, B, C, D

      // Retrieve the nearest most parent branch that exists in response to the given path
      int index = 0;
      SqlCatalogBranchObject lastParentBranch = null;
      while (index < paths.Length)
      {
        // index is incremented before ShouldSaveBranchName, so the first segment is passed as 1,
        // not 0.
        var indexedBranchName = paths[index++];
        // Skipped segments do not advance the parent, so the next segment is still looked up under
        // the previous match.
        if (string.IsNullOrEmpty(indexedBranchName) || !WellKnownBranches.ShouldSaveBranchName(index, indexedBranchName))
        {
          continue;
        }

        Guid? parentBranchId = null;
        if (null != lastParentBranch)
        {
          parentBranchId = lastParentBranch.Id;
        }

        // This returns child only branches (not branches that contain child branches)
        var matchedBranch = readBranches.FindChildOnlyBranches(branchType, parentBranchId)
                                .FirstOrDefault(branch => string.Compare(branch.Name, indexedBranchName, false, CultureInfo.CurrentCulture) == 0);

        if (null == matchedBranch)
        {
          // Stops at the first missing level and returns only the chain found so far; e.g.
          // "A\\B\\X" with A and B present returns [A, B].
          break;
        }

        lastParentBranch = matchedBranch;
        branches.Add(matchedBranch);
      }            

      return branches;
    }

    /// <summary>
    /// Saves a collection of <see cref="SqlCatalogBranchObject"/> objects to the data 
    /// source in one operation.
    /// </summary>       
    /// <param name="collection">A collection of catalog branches to save</param>                
    /// <exception cref="System.ArgumentNullException">Thrown if <c>collection</c> is null.</exception>   
    public void WriteBranches(IEnumerable<SqlCatalogBranchObject> collection)
    {
      // Null handling is left to WriteObjects in the base service.
      this.WriteObjects(collection);
    }

    /// <summary>
    /// Accepts an insert or update operation on branch objects
    /// </summary>
    /// <param name="catalogBranchObject">Catalog branch object</param>    
    /// <exception cref="System.ArgumentNullException">Thrown if <c>catalogBranchObject</c> is null.</exception>
    public void WriteBranch(SqlCatalogBranchObject catalogBranchObject)
    {
      this.ProcessObjectState(catalogBranchObject);
    }

    /// <summary>
    /// Accepts a delete operation on a catalog branch object
    /// </summary>
    /// <param name="branch">A candidate catalog branch</param>                
    /// <exception cref="System.ArgumentNullException">Thrown if <c>branch</c> is null.</exception>
    public void DeleteBranch(SqlCatalogBranchObject branch)
    {
      if (null == branch)
      {
        throw new ArgumentNullException("branch");
      }

      // Marks the object deleted so ProcessObjectState issues a delete instead of an insert or
      // update.
      branch.Delete();
      this.ProcessObjectState(branch);
    }

    /// <summary>
    /// Deletes existing branch objects in bulk
    /// </summary>
    /// <param name="branches">A series of catalog branch objects to delete</param>    
    /// <exception cref="System.ArgumentNullException">Thrown if <c>branches</c> is null.</exception>
    public void DeleteBranches(IEnumerable<SqlCatalogBranchObject> branches)
    {
      if (null == branches)
      {
        throw new ArgumentNullException("branches");
      }
        
      // Delete and accept changes      
      var repository = (SqlCatalogBranchObjectRepository)this.Repository;
      // Goes straight to the repository in one bulk call, bypassing per-object state processing.
      repository.DeleteBulk(branches);
    }    
    
    /// <summary>
    /// Adds a new branch path with delimiters, if the path does not exist.
    /// </summary>
    /// <param name="branchType">Specifies a given catalog branch type.</param>
    /// <param name="path">A branch path (candidate branch object path) that begins at root with delimiters occuring between any child relationship.</param>
    /// <returns>Catalog branch object</returns>
    /// <remarks>
    /// When a path is successfully saved, the last known branch in the path string will be returned 
    /// for "sibling branch lookup" scenarios.
    /// </remarks>
    /// <exception cref="System.ArgumentNullException">Thrown if specified path is <c>NULL</c> or <c>Empty</c>.</exception>
    public SqlCatalogBranchObject WriteBranchPath(CatalogBranchType branchType, string path)
    {
      return this.WriteBranchPath(branchType, path, Path.DirectorySeparatorChar);
    }
    
    /// <summary>
    /// Adds a new branch path with delimiters, if the path does not exist.
    /// </summary>
    /// <param name="branchType">Specifies a given catalog branch type.</param>
    /// <param name="path">A branch path (candidate branch object path) that begins at root with delimiters occuring between any child relationship.</param>
    /// <param name="separator">A branch path delimiter. Typically <c>Path.DirectorySeparatorChar</c>.</param>
    /// <returns>Catalog branch object</returns>
    /// <remarks>
    /// When a path is successfully saved, the last known branch in the path string will be returned 
    /// for "sibling branch lookup" scenarios.
    /// </remarks>
    /// <exception cref="System.ArgumentNullException">Thrown if specified path is <c>NULL</c> or <c>Empty</c>.</exception>
    public SqlCatalogBranchObject WriteBranchPath(CatalogBranchType branchType, string path, char separator)
    {      
      if (string.IsNullOrEmpty(path))
      {
        throw new ArgumentNullException("path", Strings.BranchPathBlankArgumentExceptionMsg);
      }                   

      var branches = this.ReadBranches(branchType);
      branches.AddRange(WellKnownBranches.Branches);

      var delimiters = new List<string>();
      if (string.IsNullOrEmpty(separator.ToString(CultureInfo.InvariantCulture)))
      {
        delimiters.Add(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture));
        delimiters.Add(Path.AltDirectorySeparatorChar.ToString(CultureInfo.InvariantCulture));
      }
      else
      {
        delimiters.Add(separator.ToString(CultureInfo.InvariantCulture));
      }

      path = SqlCatalogBranchObject.NormalizeBranchPath(path);
      // Same splitting rules as ReadPathBranches; empty segments vanish, so "A\\\\B" creates only
      // A and B.
      var paths = path.Split(delimiters.ToArray(), StringSplitOptions.RemoveEmptyEntries);

      // The branches are nested in such a way that an indexed path is required (The following approach will syncronize the branches on
      // the server with the indexed branch path on the client, and end up returning the most "parent" branch it can find.)
      //   /A
      //   /B
      //   /B/C
      //   /B/C/D
      // /A, B
      // /A, B, C
      // /A, B, C, D

      // Save the branch path accordingly with increasing indexes to determine the chain of parent/child relationships
      // Return the last known child branch
      int index = 0;
      SqlCatalogBranchObject lastChildBranch = null;
      while (index < paths.Length)
      {
        var indexedBranchName = paths[index++];
        if (string.IsNullOrEmpty(indexedBranchName) || !WellKnownBranches.ShouldSaveBranchName(index, indexedBranchName))
        {
          continue;
        }

        Guid? parentBranchId = null;
        if (null != lastChildBranch)
        {
          parentBranchId = lastChildBranch.Id;
        }

        // This returns child only branches (not branches that contain child branches)
        var matchedBranch = branches.FindChildOnlyBranches(branchType, parentBranchId)
                                .FirstOrDefault(branch => string.Compare(branch.Name, indexedBranchName, false, CultureInfo.CurrentCulture) == 0);
          
        if (null == matchedBranch)
        {
          // Each missing level is created under the last matched or created level, so "A\\B\\C"
          // with only A present creates B under A, then C under B.
          matchedBranch = new SqlCatalogBranchObject()
          {
            BranchType = branchType,
            IsExpanded = true,
            Name = indexedBranchName,
            ParentBranchId = parentBranchId,
          };

          // Saved one at a time; if a write fails midway, earlier levels stay saved and are reused
          // on the next call.
          this.WriteBranch(matchedBranch);
          // Added to the local list so a later segment with the same name under the same parent
          // finds it instead of creating a duplicate.
          branches.Add(matchedBranch);
        }                

        lastChildBranch = matchedBranch;
      }

      // Returns null when every segment was skipped, e.g. a path of only separators.
      return lastChildBranch;
    }    

    /// <summary>
    /// Determines if a specified branch path exists in the current data source and branch type.
    /// </summary>
    /// <param name="branchType">Specifies a given catalog branch type.</param>
    /// <param name="path">A branch path (candidate branch object path) that begins at root with delimiters occuring between any child relationship.</param>
    /// <returns>If the branch path exists or is <c>NULL</c> or <c>Empty</c>, true, otherwise false</returns>
    /// <remarks>
    /// Reads all branches related to the specified branch path, and returns any existing branches 
    /// in relation to the specified branch path string.
    /// </remarks>
    public bool BranchPathExists(CatalogBranchType branchType, string path)
    {
      return this.BranchPathExists(branchType, path, Path.DirectorySeparatorChar);
    }

    /// <summary>
    /// Determines if a specified branch path exists in the current data source and branch type.
    /// </summary>
    /// <param name="branchType">Specifies a given catalog branch type.</param>
    /// <param name="path">A branch path (candidate branch object path) that begins at root with delimiters occuring between any child relationship.</param>
    /// <param name="separator">A branch path delimiter. Typically <c>Path.DirectorySeparatorChar</c>.</param>
    /// <returns>If the branch path exists or is <c>NULL</c> or <c>Empty</c>, true, otherwise false</returns>
    /// <remarks>
    /// Reads all branches related to the specified branch path, and returns any existing branches 
    /// in relation to the specified branch path string.
    /// </remarks>
    public bool BranchPathExists(CatalogBranchType branchType, string path, char separator)
    {
      if (string.IsNullOrEmpty(path))
      {
        // An empty path counts as existing, while ReadBranchPath returns null for it.
        return true;
      }

      // True only when every non-skipped segment matched; a path whose segments are all skipped
      // returns null here and so counts as not existing.
      return this.ReadBranchPath(branchType, path, separator) != null;
    }
       
    /// <summary>
    /// Returns the last known parent branch in the tree that corresponds to the branch path. If all of 
    /// the child branches are found, the last known child branch will be returned.
    /// </summary>
    /// <param name="branchType">Specifies a given catalog branch type.</param>
    /// <param name="path">A branch path (candidate branch object path) that begins at root with delimiters occuring between any child relationship.</param>
    /// <returns>Catalog branch object if specified nested criteria is found, otherwise null</returns>
    /// <remarks>
    /// Reads all branches related to the specified branch path, and returns any existing branches 
    /// in relation to the specified branch path string.
    /// </remarks>
    public SqlCatalogBranchObject ReadBranchPath(CatalogBranchType branchType, string path)
    {
      return this.ReadBranchPath(branchType, path, Path.DirectorySeparatorChar);
    }

    /// <summary>
    /// Returns the last known parent branch in the tree that corresponds to the branch path. If all of 
    /// the child branches are found, the last known child branch will be returned.
    /// </summary>
    /// <param name="branchType">Specifies a given catalog branch type.</param>
    /// <param name="path">A branch path (candidate branch object path) that begins at root with delimiters occuring between any child relationship.</param>
    /// <param name="separator">A branch path delimiter. Typically <c>Path.DirectorySeparatorChar</c>.</param>
    /// <returns>Catalog branch object if specified nested criteria is found, otherwise null</returns>
    /// <remarks>
    /// Reads all branches related to the specified branch path, and returns any existing branches 
    /// in relation to the specified branch path string.
    /// </remarks>
    public SqlCatalogBranchObject ReadBranchPath(CatalogBranchType branchType, string path, char separator)
    {
      if (string.IsNullOrEmpty(path))
      {
        return null;
      }

      var branches = this.ReadBranches(branchType);
      branches.AddRange(WellKnownBranches.Branches);

      var delimiters = new List<string>();
      if (string.IsNullOrEmpty(separator.ToString(CultureInfo.InvariantCulture)))
      {
        delimiters.Add(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture));
        delimiters.Add(Path.AltDirectorySeparatorChar.ToString(CultureInfo.InvariantCulture));
      }
      else
      {
        delimiters.Add(separator.ToString(CultureInfo.InvariantCulture));
      }

      path = SqlCatalogBranchObject.NormalizeBranchPath(path);
      var paths = path.Split(delimiters.ToArray(), StringSplitOptions.RemoveEmptyEntries);

      // The branches are nested in such a way that an indexed path is required (The following approach will syncronize the branches on
      // the server with the indexed branch path on the client, and end up returning the most "parent" branch it can find.)
      //   /A
      //   /B
      //   /B/C
      //   /B/C/D
      // /A, B
      // /A, B, C
      // /A, B, C, D

      // Retrieve the nearest most parent branch that exists in response to the given path
      int index = 0;
      SqlCatalogBranchObject lastParentBranch = null;
      while (index < paths.Length)
      {
        var indexedBranchName = paths[index++];
        if (string.IsNullOrEmpty(indexedBranchName) || !WellKnownBranches.ShouldSaveBranchName(index, indexedBranchName))
        {
          continue;
        }

        Guid? parentBranchId = null;
        if (null != lastParentBranch)
        {
          parentBranchId = lastParentBranch.Id;
        }

        // This returns child only branches (not branches that contain child branches)
        var matchedBranch = branches.FindChildOnlyBranches(branchType, parentBranchId)
                                .FirstOrDefault(branch => string.Compare(branch.Name, indexedBranchName, false, CultureInfo.CurrentCulture) == 0);

        if (null == matchedBranch)
        {
          // Unlike ReadPathBranches, any missing level returns null instead of the deepest match.
          return null;
        }

        lastParentBranch = matchedBranch;
      }      

      return lastParentBranch;
    }    
  }
}
