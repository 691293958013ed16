namespace DorriVia.Data
{
  #region Namespaces

  using System;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;



  #endregion

  /// <summary>
  /// A container of Address Book database entities.
  /// </summary>
  public sealed class AddressBookDBEntities : IEntityContainer
  {
    #region Temporary and Other Fields

    private IList<AddressEntity> addresses;

    private CompanyEntityCollection companies;

    private PersonEntityCollection persons;

    private RegionEntityCollection regions;

    private TradeEntityCollection trades;

    /// <summary>
    /// Headers are created eagerly, unlike the lazily read collections, so they are never null.
    /// </summary>
    private AddressBookDBHeaderEntities headers = new AddressBookDBHeaderEntities();

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the connection information that was used to read this instance.
    /// </summary>
    public AddressBookDBConnectionInfo ConnectionInfo { get; internal set; }
    
    /// <summary>
    /// Gets or sets options that control the reading of data from the data store.
    /// </summary>
    public EntityReadOptions ReadOptions { get; set; }

    /// <summary>
    /// Gets whether changes have been made that require writing to the data store, or
    /// whether a write operation is in progress.
    /// </summary>
    public bool IsWritePending => Entity.GetIsWritePending(this);


    /// <summary>
    /// Gets the header information associated with this instance.
    /// </summary>
    /// <value>The header information associated with this instance.</value>
    public AddressBookDBHeaderEntities Headers
    {
      get
      {
        return headers;
      }

      internal set
      {
        headers = value ?? new AddressBookDBHeaderEntities();
      }
    }
    
    /// <summary>
    /// Gets or set a collection of <see cref="CompanyEntity"/> objects in this container.
    /// </summary>
    public CompanyEntityCollection Companies
    {
      get
      {
        // The read happens only while the field is null and lazy reading is enabled; once
        // assigned, the collection is never re-read.
        if (this.IsCompaniesReadPending)
        {
          // A new service is built per read with the current options, so options changed later
          // affect collections not yet read.
          var service = new AddressBookDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
          this.Companies = service.ReadCompanies();
        }

        // Without a connection or with lazy reading off, an empty collection is created and kept,
        // which also stops any later lazy read.
        return companies ?? (this.Companies = new CompanyEntityCollection());
      }

      internal set
      {
        companies = value ?? new CompanyEntityCollection();
      }
    }
    
    /// <summary>
    /// Gets whether lazy reading a collection of <see cref="CompanyEntity"/> objects in this container.is pending.
    /// </summary>
    public bool IsCompaniesReadPending => companies == null && this.IsLazyReadingEnabled;
    
    /// <summary>
    /// Gets or set a collection of <see cref="PersonEntity"/> objects in this container.
    /// </summary>
    public PersonEntityCollection Persons
    {
      get
      {
        // Same lazy pattern as Companies: one read on first access, then the stored collection.
        if (this.IsPersonsReadPending)
        {
          var service = new AddressBookDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
          this.Persons = service.ReadPersons();
        }

        return persons ?? (this.Persons = new PersonEntityCollection());
      }

      internal set
      {
        persons = value ?? new PersonEntityCollection();
      }
    }
    
    /// <summary>
    /// Gets whether lazy reading a collection of <see cref="PersonEntity"/> objects in this container.is pending.
    /// </summary>
    public bool IsPersonsReadPending => persons == null && this.IsLazyReadingEnabled;
    
    /// <summary>
    /// Gets or set a collection of <see cref="RegionEntity"/> objects in this container.
    /// </summary>
    public RegionEntityCollection Regions
    {
      get
      {
        // Same lazy pattern as Companies: one read on first access, then the stored collection.
        if (this.IsRegionsReadPending)
        {
          var service = new AddressBookDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
          this.Regions = service.ReadRegions();
        }

        return regions ?? (this.Regions = new RegionEntityCollection());
      }

      internal set
      {
        regions = value ?? new RegionEntityCollection();
      }
    }
    
    /// <summary>
    /// Gets whether lazy reading a collection of <see cref="RegionEntity"/> objects in this container.is pending.
    /// </summary>
    public bool IsRegionsReadPending => regions == null && this.IsLazyReadingEnabled;
    
    /// <summary>
    /// Gets or set a collection of <see cref="TradeEntity"/> objects in this container.
    /// </summary>
    public TradeEntityCollection Trades
    {
      get
      {
        // Same lazy pattern as Companies: one read on first access, then the stored collection.
        if (this.IsTradesReadPending)
        {
          var service = new AddressBookDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
          this.Trades = service.ReadTrades();
        }

        return trades ?? (this.Trades = new TradeEntityCollection());
      }

      internal set
      {
        trades = value ?? new TradeEntityCollection();
      }
    }
    
    /// <summary>
    /// Gets whether lazy reading a collection of <see cref="TradeEntity"/> objects in this container.is pending.
    /// </summary>
    public bool IsTradesReadPending => trades == null && this.IsLazyReadingEnabled;
    #endregion

    #region Internal Properties

    internal IList<AddressEntity> Addresses
    {
      get
      {
        // Addresses follow the same lazy read rule but are kept internal and held as a plain list.
        if (this.IsAddressesReadPending)
        {
          var service = new AddressBookDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
          this.Addresses = service.ReadAddresses();
        }

        return this.addresses ?? (this.Addresses = new List<AddressEntity>());
      }

      set { this.addresses = value ?? new List<AddressEntity>(); }
    }

    internal bool IsAddressesReadPending => addresses == null && this.IsLazyReadingEnabled;

    /// <summary>
    /// Gets whether lazy reading is enabled, which is true if lazy read options are enabled and a
    /// connection information object is available.
    /// </summary>
    internal bool IsLazyReadingEnabled
    {
      get
      {
        // Missing read options count as lazy reading enabled; a missing connection always disables
        // it.
        return this.ConnectionInfo != null && (this.ReadOptions == null || this.ReadOptions.LazyReadingEnabled);
      }
    }
    
    #endregion

    #region Internal and Private Methods

    void IEntityContainer.VisitEntities(IEntityVisitor visitor)
    {
      if (visitor == null) { throw new ArgumentNullException("visitor"); }

      // Headers are visited before the collections.
      if (this.headers != null)
      {
        ((IEntityContainer)this.headers).VisitEntities(visitor);
      }

      // Backing fields are used so visiting never triggers a lazy read; collections not yet read
      // are passed as null.
      visitor.VisitEntities(this.addresses);
      visitor.VisitEntities(this.companies);
      visitor.VisitEntities(this.persons);
      visitor.VisitEntities(this.regions);
      visitor.VisitEntities(this.trades);
    }
    #endregion
  }
}
