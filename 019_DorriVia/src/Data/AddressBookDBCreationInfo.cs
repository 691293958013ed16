namespace DorriVia.Data
{
  #region Namespaces

  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.ComponentModel.DataAnnotations;
  using System.Diagnostics.CodeAnalysis;
  using DorriVia.Data.Validation;

  #endregion

  /// <summary>
  /// Contains information required for creating a new Address Book database.
  /// </summary>
  /// <remarks>Validation may be performed via <see cref="Validate"/> or <see cref="TryValidate"/> calls
  /// in this type, or through <see cref="IDataErrorInfo"/> to enable integration with user interface
  /// validation.</remarks>
  public sealed class AddressBookDBCreationInfo : IDataErrorInfo
  {
    #region Constants, Temporary, and Other Fields

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumDBNameLength = 123;

    /// <summary>
    /// Starts empty rather than null so validation and callers never see a null name.
    /// </summary>
    private string databaseName = string.Empty;

    private string estimateDBName = string.Empty;

    #endregion

    #region Property and Name Constants

    #endregion

    #region Public Constructors, Destructor, Factories

    /// <summary>
    /// Initializes a new instance of this type.
    /// </summary>
    public AddressBookDBCreationInfo()
    {
    }

    /// <summary>
    /// Initializes a new instance of this type.
    /// </summary>
    /// <param name="databaseName">The name of the database.</param>
    public AddressBookDBCreationInfo(string databaseName)
    {
      // Goes through the property so a null argument is stored as an empty string.
      DBName = databaseName;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the first validation error message for this instance, or an empty string if there is none.
    /// </summary>
    public string Error
    {
      get
      {
        // Passing null validates every property; only the first error is reported, matching the
        // IDataErrorInfo contract of a single message.
        var validationResults = this.TryValidatePropertyPrivate(null);
        if (validationResults?.Count > 0)
        {
          return validationResults[0].ErrorMessage;
        }

        return string.Empty;
      }
    }
    
    /// <summary>
    /// Gets or sets the <see cref="BuildInfoEntity"/> object that will be written
    /// to the new database.
    /// </summary>
    public BuildInfoEntity BuildInfo {get; set; } = new BuildInfoEntity { GlobalDataSourceId = Guid.NewGuid(), BuildDate = DateTime.Now };

    /// <summary>
    /// Gets or sets the name of the Address Book database.
    /// </summary>
    public string DBName
    {
      get
      {
        return databaseName;
      }

      set
      {
        // Null is normalized to empty so the validator sees a string and the getter never returns
        // null.
        databaseName = value ?? string.Empty;
      }
    }
    
    /// <summary>
    /// Gets or sets the name of the Estimate database.
    /// </summary>
    public string EstimateDBName
    {
      get
      {
        return estimateDBName;
      }

      set
      {
        // Same null normalization as the database name; this value is not validated here.
        estimateDBName = value ?? string.Empty;
      }
    }

    #endregion

    #region Internal Properties

    /// <summary>
    /// Gets an IList of <see cref="Entity"/> in a prepared state for writing to a data store.
    /// </summary>
    /// <value>The entities.</value>
    internal IList<Entity> Entities
    {
      get
      {
        var entities = new List<Entity>(1)
        {
          this.BuildInfo
        };

        // The build info is prepared with no existing store, and the list is rebuilt on every get,
        // so each read prepares it again.
        Entity.PrepareForWriteInNewDataStore(null, entities);
        return entities;
      }
    }
    #endregion

    #region Public Indexers

    /// <summary>
    /// Gets the first validation error message for the named property, or an empty string if there is none.
    /// </summary>
    /// <param name="columnName">The name of the property to validate.</param>
    public string this[string columnName]
    {
      get
      {
        // An empty or null column name would mean validate everything, so it is answered with no
        // error instead.
        if (string.IsNullOrEmpty(columnName))
        {
          return string.Empty;
        }

        var validationResults = this.TryValidatePropertyPrivate(columnName);
        if (validationResults?.Count > 0)
        {
          return validationResults[0].ErrorMessage;
        }

        return string.Empty;
      }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Validates all properties using the built in configurable property schema validation.
    /// If validation fails, a <see cref="ValidationException"/> is thrown.
    /// </summary>
    public void Validate()
    {
      var validationResults = TryValidatePropertyPrivate(null);
      if (validationResults == null || validationResults.Count == 0) { return ; }

      // Only the first result is carried by the exception even when several rules fail.
      throw new ValidationException(validationResults[0], null, this);
    }

    /// <summary>
    /// Determines whether this instance of <see cref="AddressBookDBCreationInfo"/> is valid using the built in
    /// configurable property schema validation.
    /// </summary>
    /// <param name="validationResults">A collection to which this method adds <see cref="ValidationResult"/> objects
    /// for any errors found.</param>
    /// <returns><c>true</c> if this instance is valid; otherwise, <c>false</c>.</returns>
    /// <exception cref="System.ArgumentNullException">The <paramref name="validationResults"/> parameter is <c>null</c>.</exception>
    public bool TryValidate(ICollection<ValidationResult> validationResults)
    {
      if (validationResults == null)
      {
        throw new ArgumentNullException("validationResults");
      }

      // The collection may already hold results; validity is judged only by whether this call
      // added any.
      int resultCount = validationResults.Count;
      this.TryValidateProperty(null, validationResults);
      return validationResults.Count - resultCount == 0;
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Validates properties using the built in configurable property schema validation.
    /// </summary>
    /// <param name="propertyName">The name of the property to validate, or <c>null</c>
    /// if all properties should be validated.</param>
    /// <returns>A new collection of <see cref="ValidationResult"/> objects that
    /// have been populated by this method.</returns>
    private IList<ValidationResult> TryValidatePropertyPrivate(string propertyName)
    {
      var results = new List<ValidationResult>();
      this.TryValidateProperty(propertyName, results);
      return results;
    }

    /// <summary>
    /// Validates properties using the built in configurable property schema validation.
    /// </summary>
    /// <param name="propertyName">The name of the property to validate, or <c>null</c>
    /// if all properties should be validated.</param>
    /// <param name="results">Add validation results to this collection.</param>
    private void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
    {
      // Only DBName is checked; when a specific property name is given, the validator decides
      // whether it matches.
      DBNameValidator.TryValidateProperty(propertyName, nameof(DBName), DBName, results);
    }
    #endregion
  }
}
