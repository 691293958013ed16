using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
  /// <summary>
  /// Provides a <see cref="CompanyEntity" /> type.
  /// </summary>
  [EntityCollectionType(typeof(CompanyEntityCollection))]
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "DAL has limiting dependencies by design.")]
  [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", Justification = "Better naming available.")]
  public sealed class CompanyEntity : Entity, IEquatable<CompanyEntity>
  {
    #region Public Constant Fields

    /// <summary>
    /// The maximum phone number length for a <see cref="CompanyEntity" />.
    /// </summary>
    /// <remarks>
    /// This pertains to the <see cref="PrimaryPhoneNumber" />,
    /// <see cref="OtherPhoneNumber" />, and <see cref="FaxNumber" />.
    /// </remarks>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumPhoneNumberLength = 15;
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumEmailAddressLength = 254;
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumFaxNumberLength = MaximumPhoneNumberLength;
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumLocationLength = 100;
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumNameLength = 100;
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumOtherPhoneNumberLength = MaximumPhoneNumberLength;
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumPrimaryPhoneNumberLength = MaximumPhoneNumberLength;
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumSortAsNameLength = 50;
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumWebAddressLength = 255;
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal const int MaximumLastModifiedByLength = 128;

    #endregion Public Constant Fields

    #region Private Fields

    PersonEntityCollection persons;
    CompanyTradesEntity companyTrades;
    RegionEntity region;
    AddressEntity shippingAddress;
    AddressEntity remittanceAddress;
    AddressEntity streetAddress;
    AddressEntity otherAddress;
    // original values are not set until needed.
    CompanyValues originalValues;

    #endregion Private Fields

    #region Internal Static Methods

    internal static bool ShouldReadWithCompanyTrades(EntityReadOptions readOptions)
    {
      // Null options mean no eager read. The string must match the property name used by
      // ShouldReadWith.
      return readOptions != null && readOptions.ShouldReadWith(typeof(CompanyEntity), typeof(CompanyTradesEntity), "CompanyTrades");
    }

    internal static bool ShouldReadWithOtherAddress(EntityReadOptions readOptions)
    {
      return readOptions != null && readOptions.ShouldReadWith(typeof(CompanyEntity), typeof(AddressEntity), "OtherAddress");
    }

    internal static bool ShouldReadWithPersons(EntityReadOptions readOptions)
    {
      return readOptions != null && readOptions.ShouldReadWith(typeof(CompanyEntity), typeof(PersonEntityCollection), "Persons");
    }

    internal static bool ShouldReadWithRegion(EntityReadOptions readOptions)
    {
      return readOptions != null && readOptions.ShouldReadWith(typeof(CompanyEntity), typeof(RegionEntity), "Region");
    }

    internal static bool ShouldReadWithRemittanceAddress(EntityReadOptions readOptions)
    {
      return readOptions != null && readOptions.ShouldReadWith(typeof(CompanyEntity), typeof(AddressEntity), "RemittanceAddress");
    }

    internal static bool ShouldReadWithShippingAddress(EntityReadOptions readOptions)
    {
      return readOptions != null && readOptions.ShouldReadWith(typeof(CompanyEntity), typeof(AddressEntity), "ShippingAddress");
    }

    internal static bool ShouldReadWithStreetAddress(EntityReadOptions readOptions)
    {
      return readOptions != null && readOptions.ShouldReadWith(typeof(CompanyEntity), typeof(AddressEntity), "StreetAddress");
    }

    #endregion Internal Static Methods

    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CompanyEntity" /> class.
    /// </summary>
    public CompanyEntity()
      : this(new CompanyValues(), EntityState.AddPending)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompanyEntity" /> class.
    /// </summary>
    /// <param name="nameAndSortAsName">The name and sort as name.</param>
    public CompanyEntity(string nameAndSortAsName)
      : this()
    {
      // SortAsName starts as the full name but allows 50 characters against 100 for Name. A
      // 60-character name passes Name validation and fails SortAsName.
      Name = nameAndSortAsName;
      SortAsName = nameAndSortAsName;
    }

    #endregion Public Constructors

    #region Internal Constructors

    internal CompanyEntity(Guid id, string nameAndSortAsName)
      : this(nameAndSortAsName)
    {
      Id = id;
    }

    internal CompanyEntity(Guid id)
      : this()
    {
      Id = id;
    }

    internal CompanyEntity(CompanyValues values, EntityState entityState)
      : base(entityState)
    {
      // CurrentValues must be set before Id is read, because Id reads through it. Values that
      // already carry an Id keep it, and only an empty Id gets a new Guid. Because the setter
      // reads OriginalValues first, a new entity's snapshot records Guid.Empty as its original Id.
      CurrentValues = values;

      if (Id == Guid.Empty)
      {
        Id = Guid.NewGuid();
      }
    }

    #endregion Internal Constructors

    #region Public Properties

    /// <summary>
    /// Gets or sets the connection information for the <see cref="CompanyEntity" />.
    /// </summary>
    /// <value>The connection information.</value>
    /// <remarks>
    /// This always needs to be in the form of a <see cref="AddressBookDBConnectionInfo" />, simply
    /// because a <see cref="CompanyEntity" /> lives in the Address Book database. As with all
    /// <see cref="Entity" />-derived instances, if the <see cref="ConnectionInfo" /> is
    /// <see langword="null" /> then the system default connection information will automatically
    /// be used.
    /// </remarks>
    public new AddressBookDBConnectionInfo ConnectionInfo
    {
      // The cast throws InvalidCastException if the base holds connection info of another type.
      // The internal setter accepts only AddressBookDBConnectionInfo.
      get { return (AddressBookDBConnectionInfo)base.ConnectionInfo; }
      internal set { base.ConnectionInfo = value; }
    }

    /// <summary>
    /// Gets or sets the identifier; unique key for a <see cref="CompanyEntity" />.
    /// </summary>
    [Key]
    public Guid Id
    {
      get { return CurrentValues.Id; }
      internal set
      {
        // Runs only when SetPropertyValue returns true. It re-links an already loaded persons
        // collection to this instance after the key changes. An unloaded collection is left null.
        if (SetPropertyValue("Id", ref CurrentValues.Id, value, OriginalValues.Id))
        {
          if (persons != null)
          {
            persons.Company = this;
          }
        }
      }
    }

    /// <summary>
    /// Gets or sets the persons.
    /// </summary>
    /// <value>The persons.</value>
    public PersonEntityCollection Persons
    {
      get
      {
        if (IsPersonsReadPending)
        {
          // Each lazy access builds its own read cache and disposes its strategy factory once the
          // read returns.
          EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);

          // The factory lives only for the read; the loaded collection is kept after disposal.
          using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
          {
            ReadPersons(serviceStrategyFactory, readCache);
          }
        }

        EnsurePersonsExist();

        return persons;
      }

      internal set
      {
        persons = value;

        if (persons != null)
        {
          persons.Company = this;
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is persons read pending.
    /// </summary>
    /// <value><see langword="true" /> if this instance is persons read pending; otherwise, <see langword="false" />.</value>
    public bool IsPersonsReadPending
    {
      // Lazy reads happen only for a company that has been written (audit date set) and has a
      // non-empty Id. A new, unsaved company never queries for persons, and neither does one whose
      // collection was created by EnsurePersonsExist.
      get { return Id != Guid.Empty && LastModifiedAt.HasValue && persons == null && IsLazyReadingEnabled; }
    }

    /// <summary>
    /// Gets the company trades.
    /// </summary>
    /// <value>The company trades.</value>
    /// <exception cref="ServiceOperationFailedException">{"Failed to read Company Trades. The referenced Company no longer exists."}</exception>
    public CompanyTradesEntity CompanyTrades
    {
      get
      {
        if (IsCompanyTradesReadPending)
        {
          EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);

          using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
          {
            ReadCompanyTrades(serviceStrategyFactory, readCache);
          }
        }

        // Once this placeholder is assigned, IsCompanyTradesReadPending is false for good. A
        // company read while lazy reading was off therefore keeps an empty trade list even if lazy
        // reading is turned on later.
        if (companyTrades == null)
        {
          // Create a dummy object from the server's perspective so that it can be then
          // normally modified on the client (otherwise, if set to null, then it could only
          // ever be replaced it cannot be added to or deleted). If desired, can likely be
          // made null.
          CompanyTrades = new CompanyTradesEntity(this, new TradeEntityCollection());
        }

        return companyTrades;
      }

      internal set
      {
        companyTrades = value;
      }
    }

    /// <summary>
    /// Gets a value indicating whether [is company trades read pending].
    /// </summary>
    /// <value><see langword="true" /> if [is company trades read pending]; otherwise, <see langword="false" />.</value>
    public bool IsCompanyTradesReadPending
    {
      get { return Id != Guid.Empty && LastModifiedAt.HasValue && companyTrades == null && IsLazyReadingEnabled; }
    }

    /// <summary>
    /// Gets or sets the name of the <see cref="CompanyEntity" />.
    /// </summary>
    /// <value>The <see cref="CompanyEntity" /> name.</value>
    public string Name
    {
      get { return CurrentValues.Name; }
      set { SetPropertyValue("Name", ref CurrentValues.Name, value, OriginalValues.Name); }
    }

    /// <summary>
    /// Gets or sets the name to sort the <see cref="CompanyEntity" /> by.
    /// </summary>
    /// <value>The name to sort by for the <see cref="CompanyEntity" />.</value>
    public string SortAsName
    {
      get { return CurrentValues.SortAs; }
      set { SetPropertyValue("SortAsName", ref CurrentValues.SortAs, value, OriginalValues.SortAs); }
    }

    /// <summary>
    /// Gets or sets the location, a brief description, of the <see cref="CompanyEntity" />.
    /// </summary>
    /// <value>The location of the <see cref="CompanyEntity" />.</value>
    public string Location
    {
      get { return CurrentValues.Location; }
      set { SetPropertyValue("Location", ref CurrentValues.Location, value, OriginalValues.Location); }
    }

    /// <summary>
    /// Gets or sets the primary phone number for the <see cref="CompanyEntity" />.
    /// </summary>
    /// <value>The primary phone number.</value>
    public string PrimaryPhoneNumber
    {
      get { return CurrentValues.PrimaryPhone; }
      set { SetPropertyValue("PrimaryPhoneNumber", ref CurrentValues.PrimaryPhone, value, OriginalValues.PrimaryPhone); }
    }

    /// <summary>
    /// Gets or sets the other phone number for the <see cref="CompanyEntity" />.
    /// </summary>
    /// <value>The other phone number.</value>
    public string OtherPhoneNumber
    {
      get { return CurrentValues.OtherPhone; }
      set { SetPropertyValue("OtherPhoneNumber", ref CurrentValues.OtherPhone, value, OriginalValues.OtherPhone); }
    }

    /// <summary>
    /// Gets or sets the fax number for the <see cref="CompanyEntity" />.
    /// </summary>
    /// <value>The fax number.</value>
    public string FaxNumber
    {
      get { return CurrentValues.PrimaryFax; }
      set { SetPropertyValue("FaxNumber", ref CurrentValues.PrimaryFax, value, OriginalValues.PrimaryFax); }
    }

    /// <summary>
    /// Gets or sets the email address for the <see cref="CompanyEntity" />.
    /// </summary>
    /// <value>The email address.</value>
    public string EmailAddress
    {
      get { return CurrentValues.EmailAddress; }
      set { SetPropertyValue("EmailAddress", ref CurrentValues.EmailAddress, value, OriginalValues.EmailAddress); }
    }

    /// <summary>
    /// Gets or sets the web address for the <see cref="CompanyEntity" />.
    /// </summary>
    /// <value>The web address.</value>
    public string WebAddress
    {
      get { return CurrentValues.WebAddress; }
      set { SetPropertyValue("WebAddress", ref CurrentValues.WebAddress, value, OriginalValues.WebAddress); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CompanyEntity" /> is a Minority Owned Business Entity.
    /// </summary>
    /// <value><see langword="true" /> if this the <see cref="CompanyEntity" /> is a Minority Owned Business Enterprise; otherwise, <see langword="false" />.</value>
    public bool IsMinorityOwned
    {
      get { return CurrentValues.IsMinorityBusinessEnterprise; }
      set { SetPropertyValue("IsMinorityOwned", ref CurrentValues.IsMinorityBusinessEnterprise, value, OriginalValues.IsMinorityBusinessEnterprise); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CompanyEntity" /> is a Woman Owned Business Enterprise.
    /// </summary>
    /// <value>
    /// <see langword="true" /> if this <see cref="CompanyEntity" /> is a Woman Owned Business Enterprise; otherwise, <see langword="false" />.
    /// </value>
    public bool IsWomanOwned
    {
      get { return CurrentValues.IsWomenBusinessEnterprise; }
      set { SetPropertyValue("IsWomanOwned", ref CurrentValues.IsWomenBusinessEnterprise, value, OriginalValues.IsWomenBusinessEnterprise); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CompanyEntity" /> is a Small Owned Business Enterprise.
    /// </summary>
    /// <value>
    /// <see langword="true" /> if this <see cref="CompanyEntity" /> is a Small Owned Business Enterprise; otherwise, <see langword="false" />.
    /// </value>
    public bool IsSmall
    {
      get { return CurrentValues.IsSmallBusinessEnterprise; }
      set { SetPropertyValue("IsSmall", ref CurrentValues.IsSmallBusinessEnterprise, value, OriginalValues.IsSmallBusinessEnterprise); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CompanyEntity" /> is a Disadvantaged Owned Business Enterprise.
    /// </summary>
    /// <value>
    /// <see langword="true" /> if this <see cref="CompanyEntity" /> is a Disadvantaged Owned Business Enterprise; otherwise, <see langword="false" />.
    /// </value>
    public bool IsDisadvantagedOwned
    {
      get { return CurrentValues.IsDisadvantagedBusinessEnterprise; }
      set { SetPropertyValue("IsDisadvantagedOwned", ref CurrentValues.IsDisadvantagedBusinessEnterprise, value, OriginalValues.IsDisadvantagedBusinessEnterprise); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CompanyEntity" /> is a Veteran Owned Business Enterprise.
    /// </summary>
    /// <value>
    /// <see langword="true" /> if this <see cref="CompanyEntity" /> is a Veteran Owned Business Enterprise; otherwise, <see langword="false" />.
    /// </value>
    public bool IsVeteranOwned
    {
      get { return CurrentValues.IsVeteranBusinessEnterprise; }
      set { SetPropertyValue("IsVeteranOwned", ref CurrentValues.IsVeteranBusinessEnterprise, value, OriginalValues.IsVeteranBusinessEnterprise); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CompanyEntity" /> is inactive.
    /// </summary>
    /// <value>
    /// <see langword="true" /> if the <see cref="CompanyEntity" /> is inactive; otherwise, <see langword="false" />. The default value is <see langword="false" />.
    /// </value>
    public bool IsInactive
    {
      get { return CurrentValues.IsInactive; }
      set { SetPropertyValue("IsInactive", ref CurrentValues.IsInactive, value, OriginalValues.IsInactive); }
    }

    /// <summary>
    /// Gets or sets the note, i.e, comment, for the <see cref="CompanyEntity" />.
    /// </summary>
    /// <value>The note.</value>
    public string Note
    {
      get { return CurrentValues.Note; }
      set { SetPropertyValue("Note", ref CurrentValues.Note, value, OriginalValues.Note); }
    }

    /// <summary>
    /// Gets the last date and time that the <see cref="CompanyEntity" /> was modified, or <see langword="null" /> if it has never been modified.
    /// </summary>
    /// <value>The last date and time this instance was modified.</value>
    public DateTime? LastModifiedAt
    {
      // DateTime.MinValue in AuditDate marks a company that has never been written. It maps to
      // null here, and HasBeenWritten and the read-pending checks all rely on it.
      get { return CurrentValues.AuditDate == DateTime.MinValue ? (DateTime?)null : new DateTime?(CurrentValues.AuditDate); }
    }

    /// <summary>
    /// Gets the name of the last user that modified the <see cref="CompanyEntity" />, or <see langword="null" /> if it has never been modified.
    /// </summary>
    /// <value>The last modified by user.</value>
    public string LastModifiedBy
    {
      get { return CurrentValues.AuditName; }
    }

    /// <summary>
    /// Gets or sets the <see cref="RegionEntity" />, if any.
    /// </summary>
    /// <value>The region, if any.</value>
    public RegionEntity Region
    {
      get
      {
        // The field is replaced by whatever CheckEntityDeleted returns before the pending check.
        // That result therefore decides whether a lazy read follows.
        region = CheckEntityDeleted(region);

        if (IsRegionReadPending)
        {
          AddressBookDBService addressBookDBService = new AddressBookDBService(ConnectionInfo);
          addressBookDBService.ReadOptions = ReadOptions;
          // Assigned through the property rather than the field, so RegionId and change tracking
          // are updated together.
          Region = addressBookDBService.ReadRegionById(CurrentValues.RegionId);
        }

        return region;
      }

      // The original id is passed as a lambda, so OriginalValues is not read up front here, unlike
      // the plain setters. The related entity and its id field are written together.
      set { SetPropertyValue("Region", ref region, value, ref CurrentValues.RegionId, () => OriginalValues.RegionId, RegionEntity.GetKey(value)); }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is region read pending.
    /// </summary>
    /// <value><see langword="true" /> if this instance is region read pending; otherwise, <see langword="false" />.</value>
    public bool IsRegionReadPending
    {
      // A RegionId of 0 means no region, and no read is attempted.
      get { return RegionId != 0 && region == null && IsLazyReadingEnabled; }
    }

    /// <summary>
    /// Gets or sets the shipping address, if any.
    /// </summary>
    /// <value>The shipping address, if any.</value>
    public AddressEntity ShippingAddress
    {
      get
      {
        shippingAddress = CheckEntityDeleted(shippingAddress);

        if (IsShippingAddressReadPending)
        {
          AddressBookDBService addressBookDBService = new AddressBookDBService(ConnectionInfo);
          addressBookDBService.ReadOptions = ReadOptions;
          ShippingAddress = addressBookDBService.ReadAddress(CurrentValues.ShippingAddressId);
        }

        return shippingAddress;
      }

      set { SetPropertyValue("ShippingAddress", ref shippingAddress, value, ref CurrentValues.ShippingAddressId, () => OriginalValues.ShippingAddressId, AddressEntity.GetKey(value)); }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is shipping address read pending.
    /// </summary>
    /// <value><see langword="true" /> if this instance is shipping address read pending; otherwise, <see langword="false" />.</value>
    public bool IsShippingAddressReadPending
    {
      get { return ShippingAddressId != 0 && shippingAddress == null && IsLazyReadingEnabled; }
    }

    /// <summary>
    /// Gets or sets the remittance address, if any.
    /// </summary>
    /// <value>The remittance address, if any.</value>
    public AddressEntity RemittanceAddress
    {
      get
      {
        remittanceAddress = CheckEntityDeleted(remittanceAddress);

        if (IsRemittanceAddressReadPending)
        {
          AddressBookDBService addressBookDBService = new AddressBookDBService(ConnectionInfo);
          addressBookDBService.ReadOptions = ReadOptions;
          RemittanceAddress = addressBookDBService.ReadAddress(CurrentValues.RemittanceAddressId);
        }

        return remittanceAddress;
      }

      set { SetPropertyValue("RemittanceAddress", ref remittanceAddress, value, ref CurrentValues.RemittanceAddressId, () => OriginalValues.RemittanceAddressId, AddressEntity.GetKey(value)); }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is remittance address read pending.
    /// </summary>
    /// <value><see langword="true" /> if this instance is remittance address read pending; otherwise, <see langword="false" />.</value>
    public bool IsRemittanceAddressReadPending
    {
      get { return RemittanceAddressId != 0 && remittanceAddress == null && IsLazyReadingEnabled; }
    }

    /// <summary>
    /// Gets or sets the street address, if any.
    /// </summary>
    /// <value>The street address, if any.</value>
    public AddressEntity StreetAddress
    {
      get
      {
        streetAddress = CheckEntityDeleted(streetAddress);

        if (IsStreetAddressReadPending)
        {
          AddressBookDBService addressBookDBService = new AddressBookDBService(ConnectionInfo);
          addressBookDBService.ReadOptions = ReadOptions;
          StreetAddress = addressBookDBService.ReadAddress(CurrentValues.StreetAddressId);
        }

        return streetAddress;
      }

      set { SetPropertyValue("StreetAddress", ref streetAddress, value, ref CurrentValues.StreetAddressId, () => OriginalValues.StreetAddressId, AddressEntity.GetKey(value)); }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is street address read pending.
    /// </summary>
    /// <value><see langword="true" /> if this instance is street address read pending; otherwise, <see langword="false" />.</value>
    public bool IsStreetAddressReadPending
    {
      get { return StreetAddressId != 0 && streetAddress == null && IsLazyReadingEnabled; }
    }

    /// <summary>
    /// Gets or sets the other address, if any.
    /// </summary>
    /// <value>The other address, if any.</value>
    public AddressEntity OtherAddress
    {
      get
      {
        otherAddress = CheckEntityDeleted(otherAddress);

        if (IsOtherAddressReadPending)
        {
          AddressBookDBService addressBookDBService = new AddressBookDBService(ConnectionInfo);
          addressBookDBService.ReadOptions = ReadOptions;
          OtherAddress = addressBookDBService.ReadAddress(CurrentValues.OtherAddressId);
        }

        return otherAddress;
      }

      set { SetPropertyValue("OtherAddress", ref otherAddress, value, ref CurrentValues.OtherAddressId, () => OriginalValues.OtherAddressId, AddressEntity.GetKey(value)); }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is other address read pending.
    /// </summary>
    /// <value><see langword="true" /> if this instance is other address read pending; otherwise, <see langword="false" />.</value>
    public bool IsOtherAddressReadPending
    {
      get { return OtherAddressId != 0 && otherAddress == null && IsLazyReadingEnabled; }
    }

    #endregion Public Properties

    #region Internal Properties

    /// <summary>
    /// Set by callers that need the stored audit values to survive a write.
    /// </summary>
    internal bool SkipSetAudit { get; set; }

    internal override EntityDBTypes EntityDBTypes
    {
      get { return EntityDBTypes.AddressBook; }
    }

    internal CompanyValues CurrentValues { get; set; }

    /// <summary>
    /// Snapshot of the values as last saved or read, made lazily. Every tracked setter passes
    /// OriginalValues.X as an argument, which is evaluated before the ref field is written. So the
    /// first change to any property copies the pre-change values, and later changes compare against
    /// that copy.
    /// </summary>
    internal CompanyValues OriginalValues
    {
      get
      {
        if (originalValues == null)
        {
          // The copy is taken from whatever CurrentValues holds at first access.
          OriginalValues = CurrentValues.ShallowCopy();
        }

        return originalValues;
      }

      private set { originalValues = value; }
    }

    internal override bool AreCurrentValuesEqualToOriginalValues
    {
      get
      {
        // When no tracked setter has run, no snapshot exists, so the entity counts as unchanged
        // without comparing. The internal *Id setters below write CurrentValues directly and never
        // create a snapshot.
        if (originalValues != null)
        {
          // Ids are pulled from the loaded related entities into CurrentValues first. Otherwise a
          // key that changed on a linked address or region would not count as a difference.
          SerializeToCurrentValues();

          return CurrentValues.ValuesEqual(OriginalValues);
        }

        return true;
      }
    }

    internal int RegionId
    {
      // While a region object is loaded, its key wins: reading this overwrites
      // CurrentValues.RegionId. A value written through the setter therefore lasts only while
      // region is null. With a loaded region whose key is 7, setting RegionId to 9 and then
      // reading it returns 7.
      get
      {
        if (region != null)
        {
          CurrentValues.RegionId = RegionEntity.GetKey(region);
        }

        return CurrentValues.RegionId;
      }

      set { CurrentValues.RegionId = value; }
    }

    internal int ShippingAddressId
    {
      get
      {
        if (shippingAddress != null)
        {
          CurrentValues.ShippingAddressId = AddressEntity.GetKey(shippingAddress);
        }

        return CurrentValues.ShippingAddressId;
      }

      set { CurrentValues.ShippingAddressId = value; }
    }

    internal int RemittanceAddressId
    {
      get
      {
        if (remittanceAddress != null)
        {
          CurrentValues.RemittanceAddressId = AddressEntity.GetKey(remittanceAddress);
        }

        return CurrentValues.RemittanceAddressId;
      }

      set { CurrentValues.RemittanceAddressId = value; }
    }

    internal int StreetAddressId
    {
      get
      {
        if (streetAddress != null)
        {
          CurrentValues.StreetAddressId = AddressEntity.GetKey(streetAddress);
        }

        return CurrentValues.StreetAddressId;
      }

      set { CurrentValues.StreetAddressId = value; }
    }

    internal int OtherAddressId
    {
      get
      {
        if (otherAddress != null)
        {
          CurrentValues.OtherAddressId = AddressEntity.GetKey(otherAddress);
        }

        return CurrentValues.OtherAddressId;
      }

      set { CurrentValues.OtherAddressId = value; }
    }

    #endregion Internal Properties

    #region Protected Properties

    /// <summary>
    /// Gets a value indicating whether this instance has been written to a data store.
    /// </summary>
    /// <value>
    /// <see langword="true" /> if this instance has been written to a data store; otherwise, <see langword="false" />.
    /// </value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override bool HasBeenWritten
    {
      // Tied to the audit date, which is set only when the company is stamped on write or loaded
      // from the store.
      get { return LastModifiedAt.HasValue; }
    }

    #endregion Protected Properties

    #region Public Methods

    /// <summary>
    /// Logically deletes this instance, causing it to be deleted from its data store upon a
    /// call to call to either <see cref="Entity.Flush" /> or <see cref="Entity.Persist" />.
    /// </summary>
    public override void Delete()
    {
      SetDeletePending();
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified <see cref="CompanyEntity" /> value.
    /// </summary>
    /// <param name="other">A <see cref="CompanyEntity" /> value.</param>
    /// <returns><see langword="true" /> if this instance and <paramref name="other" /> have the same value;
    /// otherwise, <see langword="false" />.</returns>
    public bool Equals(CompanyEntity other)
    {
      if (other == null)
      {
        return false;
      }
      if (this == other)
      {
        return true;
      }
      // Different instances are equal only with compatible connection info, the same Id and a
      // non-empty Id. Two distinct entities with Guid.Empty are never equal.
      return IsCompatibleConnectionInfo(other.ConnectionInfo) &&
             Id == other.Id &&
             Id != Guid.Empty;
    }

    /// <summary>
    /// Returns a value indicating whether the current instance is equal to a specified object (<paramref name="obj" />).
    /// </summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns><see langword="true" /> if the current instance is equal to <paramref name="obj" />;
    /// otherwise, <see langword="false" />.</returns>
    public override bool Equals(object obj)
    {
      CompanyEntity otherAsCompany = obj as CompanyEntity;

      return otherAsCompany != null && Equals(otherAsCompany);
    }

    public override int GetHashCode()
    {
      // The hash follows Id, which SetInvalidIdentity and Rollback can change. An instance must
      // not change its Id while it sits in a hash-based collection.
      return ComputeHashCode(Id);
    }

    public override string ToString()
    {
      // Example output: <CompanyEntity> Id='…', Name='North Yard'. A null name prints as empty
      // quotes.
      return "<" + GetType().Name + @"> Id='" + Id.ToString() + @"', Name='" + Name + @"'";
    }

    #endregion Public Methods

    #region Internal Methods

    internal static Guid GetKey(CompanyEntity entity)
    {
      // Null, deleted and delete-pending companies all yield Guid.Empty, so a reference to them
      // writes as an empty key.
      return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Id : Guid.Empty;
    }

    internal override void VisitRelatedEntities(EntityVisitor visitor)
    {
      // Persons is walked as a collection with no replacement callback. The single references get
      // setters so the visitor can swap the instance through tracked assignment.
      visitor.VisitEntities<PersonEntity>(persons);
      visitor.VisitEntity<CompanyTradesEntity>(companyTrades, e => CompanyTrades = e);
      visitor.VisitEntity<RegionEntity>(region, e => Region = e);
      visitor.VisitEntity<AddressEntity>(shippingAddress, e => ShippingAddress = e);
      visitor.VisitEntity<AddressEntity>(remittanceAddress, e => RemittanceAddress = e);
      visitor.VisitEntity<AddressEntity>(streetAddress, e => StreetAddress = e);
      visitor.VisitEntity<AddressEntity>(otherAddress, e => OtherAddress = e);
    }

    #endregion Internal Methods

    #region Protected Methods

    /// <summary>
    /// Captures exactly the fields that SetInvalidIdentity and OnBeforeInsertOrUpdate can change
    /// during a write, so Rollback can undo them.
    /// </summary>
    internal override object GetDataForRollback()
    {
      return new RollbackData
      {
        Id = Id,
        LastModifiedAt = LastModifiedAt,
        LastModifiedBy = LastModifiedBy
      };
    }

    internal override void Rollback(object rollbackData)
    {
      RollbackData data = (RollbackData)rollbackData;
      // Restored through the tracked setter, which also re-links a loaded persons collection.
      Id = data.Id;
      // Reverses the mapping in LastModifiedAt: null goes back to MinValue, so the entity again
      // counts as never written.
      CurrentValues.AuditDate = data.LastModifiedAt.HasValue ? data.LastModifiedAt.Value : DateTime.MinValue;
      CurrentValues.AuditName = data.LastModifiedBy;
    }

    /// <summary>
    /// A fresh Guid gives the entity a new identity, which Rollback can restore to the captured Id.
    /// </summary>
    internal override void SetInvalidIdentity()
    {
      Id = Guid.NewGuid();
    }

    internal override void SerializeToCurrentValues()
    {
      // Each loaded related entity is reassigned to itself through its tracked setter, which
      // writes that entity's current key into the matching *Id field. Null references are skipped,
      // so an id loaded without its entity stays as it is.
      Entity.ExecuteIfNotNull(region, () => Region = region);
      Entity.ExecuteIfNotNull(shippingAddress, () => ShippingAddress = shippingAddress);
      Entity.ExecuteIfNotNull(remittanceAddress, () => RemittanceAddress = remittanceAddress);
      Entity.ExecuteIfNotNull(streetAddress, () => StreetAddress = streetAddress);
      Entity.ExecuteIfNotNull(otherAddress, () => OtherAddress = otherAddress);
    }

    internal override bool ReadRelatedEntities(
      IServiceStrategyFactory serviceStrategyFactory,
      ISet<Entity> visitedEntities,
      EntityReadOptions readOptions,
      IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches,
      out EntityReadCacheSet readCache)
    {
      // When the base returns false, no related entity is read or walked.
      if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
      {
        return false;
      }

      // The related references are captured before the reads below. Each later ReadRelatedEntities
      // call then receives the instance before and after this pass.
      PersonEntityCollection personEntities = persons;
      CompanyTradesEntity companyTradeEntities = companyTrades;
      RegionEntity regionEntity = region;
      AddressEntity shippingAddressEntity = shippingAddress;
      AddressEntity remittanceAddressEntity = remittanceAddress;
      AddressEntity streetAddressEntity = streetAddress;
      AddressEntity otherAddressEntity = otherAddress;

      // Without a read cache, nothing new is read eagerly. Related entities that are already
      // loaded are still walked below.
      if (readCache != null)
      {
        if (IsPersonsReadPending && ShouldReadWithPersons(readOptions))
        {
          ReadPersons(serviceStrategyFactory, readCache);
        }

        if (IsCompanyTradesReadPending && ShouldReadWithCompanyTrades(readOptions))
        {
          ReadCompanyTrades(serviceStrategyFactory, readCache);
        }

        if (IsRegionReadPending && ShouldReadWithRegion(readOptions))
        {
          Region = readCache.RegionCache.Resolve(serviceStrategyFactory, RegionId);
        }

        if (IsShippingAddressReadPending && ShouldReadWithShippingAddress(readOptions))
        {
          ShippingAddress = readCache.AddressCache.Resolve(serviceStrategyFactory, ShippingAddressId);
        }

        if (IsRemittanceAddressReadPending && ShouldReadWithRemittanceAddress(readOptions))
        {
          RemittanceAddress = readCache.AddressCache.Resolve(serviceStrategyFactory, RemittanceAddressId);
        }

        if (IsStreetAddressReadPending && ShouldReadWithStreetAddress(readOptions))
        {
          StreetAddress = readCache.AddressCache.Resolve(serviceStrategyFactory, StreetAddressId);
        }

        if (IsOtherAddressReadPending && ShouldReadWithOtherAddress(readOptions))
        {
          OtherAddress = readCache.AddressCache.Resolve(serviceStrategyFactory, OtherAddressId);
        }
      }

      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, personEntities, persons, readCaches);
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, companyTradeEntities, companyTrades, readCaches);
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, regionEntity, region, readCaches);
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, shippingAddressEntity, shippingAddress, readCaches);
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, remittanceAddressEntity, remittanceAddress, readCaches);
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, streetAddressEntity, streetAddress, readCaches);
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, otherAddressEntity, otherAddress, readCaches);

      return true;
    }

    internal override void SetOriginalValuesToNull()
    {
      // The next access to OriginalValues re-snapshots from the current values, making them the
      // new baseline.
      OriginalValues = null;
    }

    internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
    {
      base.OnBeforeInsertOrUpdate(context);

      // SkipSetAudit keeps the stored audit name and date. Otherwise they are stamped only for the
      // AddPending and Modified states.
      if (SkipSetAudit == false)
      {
        if (EntityStateNoUpdate == EntityState.AddPending || EntityStateNoUpdate == EntityState.Modified)
        {
          CurrentValues.AuditName = context.GetLoginName();
          CurrentValues.AuditDate = context.WriteDateTime;
        }
      }

      // Only in the AddPending state is an empty persons collection created before writing.
      if (EntityStateNoUpdate == EntityState.AddPending)
      {
        EnsurePersonsExist();
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
    {
      // Only Name and SortAsName must be non-null and non-empty; the other strings are checked for
      // length only. Phone and fax go through PhoneNumberValidator rather than the length
      // constants.
      StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Name", MaximumNameLength, Name, results);
      StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "SortAsName", MaximumSortAsNameLength, SortAsName, results);
      StringValidator.TryValidatePropertyLength(propertyName, "Location", MaximumLocationLength, Location, results);
      PhoneNumberValidator.TryValidateProperty(propertyName, "PrimaryPhoneNumber", PrimaryPhoneNumber, results);
      PhoneNumberValidator.TryValidateProperty(propertyName, "OtherPhoneNumber", OtherPhoneNumber, results);
      PhoneNumberValidator.TryValidateProperty(propertyName, "FaxNumber", FaxNumber, results);
      StringValidator.TryValidatePropertyLength(propertyName, "EmailAddress", MaximumEmailAddressLength, EmailAddress, results);
      StringValidator.TryValidatePropertyLength(propertyName, "WebAddress", MaximumWebAddressLength, WebAddress, results);
      // LastModifiedBy is checked against 128 because the login name stamped before a write comes
      // from outside.
      StringValidator.TryValidatePropertyLength(propertyName, "LastModifiedBy", MaximumLastModifiedByLength, LastModifiedBy, results);
    }

    #endregion Protected Methods

    #region Private Methods

    void ReadPersons(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
    {
      IAddressBookDBServiceStrategy strategy = serviceStrategyFactory.CreateAddressBookDBServiceStrategy(
        ConnectionInfo,
        this.ReadOptions,
        readCache);

      // Assigned through the property, so the loaded collection is linked to this company.
      Persons = strategy.ReadCompanyPersons(this);
    }

    void ReadCompanyTrades(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
    {
      IAddressBookDBServiceStrategy strategy = serviceStrategyFactory.CreateAddressBookDBServiceStrategy(
        ConnectionInfo,
        this.ReadOptions,
        readCache);

      TradeEntityCollection tradeCollection = strategy.ReadCompanyTrades(this);

      // Wraps the trades read for this company, including an empty result, so the field is never
      // left null after a read.
      CompanyTrades = new CompanyTradesEntity(this, tradeCollection);
    }

    /// <summary>
    /// Persons reads only while the field is null, so the collection created here also stops any
    /// later lazy read of the stored persons.
    /// </summary>
    void EnsurePersonsExist()
    {
      // This is not reading the persons from the data source.
      // The purpose here is to simply make sure that persons exists; otherwise it cannot be used to
      // add PersonEntities to it.
      if (persons == null)
      {
        // Assigned through the property, whose setter also links the new collection to this
        // company.
        Persons = new PersonEntityCollection { Company = this };
      }
    }

    #endregion Private Methods

    /// <summary>
    /// Holds only what a failed write can alter, so Rollback restores those fields alone.
    /// </summary>
    sealed class RollbackData
    {
      internal Guid Id { get; set; }
      internal DateTime? LastModifiedAt { get; set; }
      internal string LastModifiedBy { get; set; }
    }
  }
}
