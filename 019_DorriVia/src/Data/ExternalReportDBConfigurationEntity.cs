using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
  /// <summary>
  /// An external report database configuration in an estimate database.
  /// </summary>
  /// <remarks>
  /// <para>
  ///   External report databases will be created in the same instance where the database to which this external report
  ///   database configuration belongs is present.
  /// </para>
  /// <para>
  ///   External report databases are analogous to child estimate databases, with the following distinctions:
  ///   <list type="bullet">
  ///     <item>The external report database must have a globally unique name within an instance.</item>
  ///     <item>
  ///       Read access to the external report database is restricted to the users in the <see cref="UsersReadAccess"/>
  ///       collection.
  ///     </item>
  ///     <item>
  ///       The external report database is readonly to all users. SDK operations that would modify the database other than the
  ///       generation process will fail with an exception.
  ///     </item>
  ///     <item>The external report database can be accessed concurrently while a new version is being generated.</item>
  ///   </list>
  /// </para>
  /// </remarks>
  [EntityCollectionType(typeof(ExternalReportDBConfigurationEntityCollection))]
  public sealed class ExternalReportDBConfigurationEntity : Entity, IEquatable<ExternalReportDBConfigurationEntity>
  {
    /// <summary>The maximum name length.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal const int MaximumExternalReportDBNameLength = 128;

    // Transient values are not part of entity change detection, won't contribute to hash code, used for comparison, and use Deleted for deleted state.
    private UnitConversionSystemEntity defaultEstimateGenerationCustomUnitConversionSystem;
    private ExternalReportDBUserReadAccessEntityCollection usersReadAccess;
    private ExternalReportDBEstimateEntityCollection estimates;
    private ExternalReportDBErrorEntityCollection errors;
    private ExternalReportDBConfigurationValues originalValues;
    
    internal ExternalReportDBConfigurationEntity() : this(null, EntityState.AddPending)
    {
    }

    internal ExternalReportDBConfigurationEntity(ExternalReportDBConfigurationValues values, EntityState entityState) : base(entityState)
    {
      // A null values object means a new entity, so defaults with a fresh pseudo Id and a new
      // UniqueId are created.
      CurrentValues = values ?? CreateDefaultValues();
      // The editable hierarchy collection is rebuilt from the stored grouping string; it is the
      // transient form of DefaultSpreadsheetSequenceGrouping.
      DefaultEstimateGenerationItemSequenceGroupingHierarchy =
        SpreadsheetSequenceGroupingElement.GetElements(CurrentValues.DefaultSpreadsheetSequenceGrouping);
      // Writing the hierarchy straight back normalizes the stored string before the original
      // snapshot is taken, so a freshly built entity does not look modified.
      SerializeToCurrentValues();
      // The snapshot must follow SerializeToCurrentValues; taking it earlier could make the first
      // change check differ only because of normalization.
      OriginalValues = CurrentValues.ShallowCopy();
      // The handler is attached last so that filling the collection during construction raises no
      // change notifications or state changes.
      DefaultEstimateGenerationItemSequenceGroupingHierarchy.CollectionChanged += HandleItemSequenceGroupingHierarchyChanged;
    }

    public new EstimateDBConnectionInfo ConnectionInfo
    {
        get
        {
            return (EstimateDBConnectionInfo)base.ConnectionInfo;
        }
        internal set
        {
            base.ConnectionInfo = value;
        }
    }

    /// <summary>The unique ID for this configuration.</summary>
    public Guid UniqueId
    {
      get { return CurrentValues.UniqueId; }
      internal set { SetPropertyValue(nameof(UniqueId), ref CurrentValues.UniqueId, value, OriginalValues.UniqueId); }
    }

    /// <summary>The name of the external report database.</summary>
    public string ExternalReportDBName
    {
      get { return CurrentValues.ExternalReportDBName; }
      internal set { SetPropertyValue(nameof(ExternalReportDBName), ref CurrentValues.ExternalReportDBName, value, OriginalValues.ExternalReportDBName); }
    }

    /// <summary>
    ///   The maximum number of estimates to include in the external report database.
    /// </summary>
    public int MaximumReportEstimateCount
    {
      get { return CurrentValues.MaximumReportEstimateCount; }
      internal set { SetPropertyValue(nameof(MaximumReportEstimateCount), ref CurrentValues.MaximumReportEstimateCount, value, OriginalValues.MaximumReportEstimateCount); }
    }

    /// <summary>
    ///   <see langword="true" /> if all of the estimates in the estimate database will be automatically added for a generation;
    ///   otherwise, <see langword="false" />.
    /// </summary>
    public bool AutoAddNewEstimatesForGeneration
    {
      get { return CurrentValues.AutoAddNewEstimatesForGeneration; }
      internal set { SetPropertyValue(nameof(AutoAddNewEstimatesForGeneration), ref CurrentValues.AutoAddNewEstimatesForGeneration, value, OriginalValues.AutoAddNewEstimatesForGeneration); }
    }

    /// <summary>
    ///   <see langword="true" /> if all users that are admin or standard users in the estimate database will be automatically
    ///   added to the users read access; otherwise, <see langword="false" />.
    /// </summary>
    public bool AutoAddNewUsers
    {
      get { return CurrentValues.AutoAddNewUsers; }
      internal set { SetPropertyValue(nameof(AutoAddNewUsers), ref CurrentValues.AutoAddNewUsers, value, OriginalValues.AutoAddNewUsers); }
    }

    /// <summary>
    /// <see langword="true"/> if the external report database should be automatically generated when an estimate is closed with changes being saved;
    /// otherwise, <see langword="false"/>.
    /// </summary>
    /// <remarks>
    /// Options contained within <see cref="DefaultEstimateGenerateHeaderInfoOnly"/>, <see cref="DefaultEstimateGenerationCustomUnitConversionSystem"/>, <see cref="DefaultEstimateGenerationUseCurrentUnitConversionSystem"/>, <see cref="DefaultEstimateGenerationItemSequenceGroupingHierarchy"/>, and <see cref="DefaultEstimateGenerationUseCurrentItemSequenceGroupingHierarchy"/> are used as the generation options with this automatic generation.
    /// </remarks>
    public bool AutoGenerateOnEstimateCloseSave
    {
      get { return CurrentValues.AutoGenerateOnEstimateCloseSave; }
      internal set { SetPropertyValue(nameof(AutoGenerateOnEstimateCloseSave), ref CurrentValues.AutoGenerateOnEstimateCloseSave, value, OriginalValues.AutoGenerateOnEstimateCloseSave); }
    }

    /// <summary>
    /// <see langword="true"/> if the addons are to be added to the allocated items by default; otherwise, <see langword="false"/>.
    /// This default value will be used unless provided options to the generation request.
    /// </summary>
    public bool DefaultEstimateGenerationAllocateAddons
    {
      get { return CurrentValues.DefaultAllocateAddons; }
      internal set { SetPropertyValue(nameof(DefaultEstimateGenerationAllocateAddons), ref CurrentValues.DefaultAllocateAddons, value, OriginalValues.DefaultAllocateAddons); }
    }

    /// <summary>
    /// <see langword="true"/> if header information only is to be read from the source estimate; otherwise, <see langword="false"/>.
    /// </summary>
    public bool DefaultEstimateGenerateHeaderInfoOnly
    {
      get { return CurrentValues.GenerateHeaderInfoOnly; }
      internal set { SetPropertyValue(nameof(DefaultEstimateGenerateHeaderInfoOnly), ref CurrentValues.GenerateHeaderInfoOnly, value, OriginalValues.GenerateHeaderInfoOnly); }
    }

    /// <summary>
    /// <see langword="true"/> if the items are to be combined by default; otherwise, <see langword="false"/>.
    /// This default value will be used unless provided options to the generation request.
    /// </summary>
    public bool DefaultEstimateGenerationCombineItems
    {
      get { return CurrentValues.DefaultCombineItems; }
      internal set { SetPropertyValue(nameof(DefaultEstimateGenerationCombineItems), ref CurrentValues.DefaultCombineItems, value, OriginalValues.DefaultCombineItems); }
    }

    /// <summary>
    /// <see langword="true"/> if numeric values are to be rounded by default; otherwise, <see langword="false"/>.
    /// This default value will be used unless provided options to the generation request.
    /// </summary>
    public bool DefaultEstimateGenerationRoundQuantities
    {
      get { return CurrentValues.DefaultRoundQuantities; }
      internal set { SetPropertyValue(nameof(DefaultEstimateGenerationRoundQuantities), ref CurrentValues.DefaultRoundQuantities, value, OriginalValues.DefaultRoundQuantities); }
    }

    /// <summary>
    /// <see langword="true"/> if excluded alternates are to be generated by default; otherwise, <see langword="false"/>.
    /// This default value will be used unless provided options to the generation request.
    /// </summary>
    public bool DefaultEstimateGenerationGenerateExcludedAlternates
    {
      get { return CurrentValues.DefaultGenerateExcludedAlternates; }
      internal set { SetPropertyValue(nameof(DefaultEstimateGenerationGenerateExcludedAlternates), ref CurrentValues.DefaultGenerateExcludedAlternates, value, OriginalValues.DefaultGenerateExcludedAlternates); }
    }

    /// <summary>
    /// <see langword="true"/> if overlines are to be generated by default; otherwise, <see langword="false"/>.
    /// This default value will be used unless provided options to the generation request.
    /// </summary>
    public bool DefaultEstimateGenerationIncludeOverlines
    {
      get { return CurrentValues.DefaultIncludeOverlines; }
      internal set { SetPropertyValue(nameof(DefaultEstimateGenerationIncludeOverlines), ref CurrentValues.DefaultIncludeOverlines, value, OriginalValues.DefaultIncludeOverlines); }
    }

    /// <summary>
    /// <see langword="true"/> if the current unit conversion system is to be used by default; otherwise, <see langword="false"/>.
    /// This default value will be used unless provided options to the generation request.
    /// </summary>
    public bool DefaultEstimateGenerationUseCurrentUnitConversionSystem
    {
      get { return CurrentValues.DefaultUseCurrentUnitConversionSystem; }
      internal set { SetPropertyValue(nameof(DefaultEstimateGenerationUseCurrentUnitConversionSystem), ref CurrentValues.DefaultUseCurrentUnitConversionSystem, value, OriginalValues.DefaultUseCurrentUnitConversionSystem); }
    }

    /// <summary>
    /// The unit conversion system to be used by default.
    /// This default value will be used unless provided options to the generation request.
    /// </summary>
    /// <seealso cref="DefaultEstimateGenerationUseCurrentUnitConversionSystem"/>
    public UnitConversionSystemEntity DefaultEstimateGenerationCustomUnitConversionSystem
    {
      get
      {
        // A cached unit conversion system that has since been deleted is dropped here, which can
        // make a lazy read pending again.
        defaultEstimateGenerationCustomUnitConversionSystem = CheckEntityDeleted(defaultEstimateGenerationCustomUnitConversionSystem);
        if (IsDefaultEstimateGenerationCustomUnitConversionSystemReadPending)
        {
          // All unit conversion systems are read and matched by name key; when no name matches,
          // null is returned and, with the name still set, the next get reads again.
          UnitConversionSystemEntityCollection defaultEstimateGenerationCustomUnitConversionSystemCollection =
            new EstimateDBService(ConnectionInfo) { ReadOptions = new EntityReadOptions { ReadWithAll = true } }.ReadUnitConversionSystems();
          defaultEstimateGenerationCustomUnitConversionSystem = defaultEstimateGenerationCustomUnitConversionSystemCollection.FirstOrDefault(
            s => s.Name == DefaultEstimateGenerationCustomUnitConversionSystemName);
        }
        return defaultEstimateGenerationCustomUnitConversionSystem;
      }
      // Setting the entity also writes its name key into CurrentValues, so the stored name and the
      // object reference stay in step.
      internal set { SetPropertyValue(nameof(DefaultEstimateGenerationCustomUnitConversionSystem), ref defaultEstimateGenerationCustomUnitConversionSystem, value, ref CurrentValues.DefaultUnitConversionSystemName, () => OriginalValues.DefaultUnitConversionSystemName, UnitConversionSystemEntity.GetNameKey(value)); }
    }

    /// <summary>
    ///   <see langword="true" /> if the use of lazy reading for
    ///   <see cref="DefaultEstimateGenerationCustomUnitConversionSystem" />
    ///   is enabled and the property has not been read, but can be read; otherwise, <see langword="false" />.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsDefaultEstimateGenerationCustomUnitConversionSystemReadPending
    {
      get
      {
        // A lazy read needs a connection, a stored name and no cached entity; an empty name means
        // no custom system, so nothing is read.
        return ConnectionInfo != null && !string.IsNullOrEmpty(DefaultEstimateGenerationCustomUnitConversionSystemName) &&
               defaultEstimateGenerationCustomUnitConversionSystem == null && IsLazyReadingEnabled;
      }
    }

    /// <summary>
    ///   If <see langword="true"/>, use the current item sequence grouping hierarchy passed to
    ///   <see cref="GetDefaultGenerationOptions"/>; otherwise, use the item sequence grouping hierarchy from the
    ///   <see cref="DefaultEstimateGenerationItemSequenceGroupingHierarchy"/> collection.
    /// </summary>
    public bool DefaultEstimateGenerationUseCurrentItemSequenceGroupingHierarchy
    {
      get { return CurrentValues.DefaultUseCurrentSpreadsheetSequenceGrouping; }
      internal set { SetPropertyValue(nameof(DefaultEstimateGenerationUseCurrentItemSequenceGroupingHierarchy), ref CurrentValues.DefaultUseCurrentSpreadsheetSequenceGrouping, value, OriginalValues.DefaultUseCurrentSpreadsheetSequenceGrouping); }
    }

    /// <summary>
    ///   The default item sequence grouping hierarchy, used when
    ///   <see cref="DefaultEstimateGenerationUseCurrentItemSequenceGroupingHierarchy"/> is <see langword="false"/>.
    /// </summary>
    public SpreadsheetSequenceGroupingElementCollection DefaultEstimateGenerationItemSequenceGroupingHierarchy { get; }
    
    /// <summary>
    /// The access that users have to this report configuration and any generated external report estimate databases.
    /// </summary>
    public ExternalReportDBUserReadAccessEntityCollection UsersReadAccess
    {
      get
      {
        if (IsUsersReadAccessReadPending)
        {
          // The reporting service fills the collection on this entity; if it leaves it null, an
          // empty collection owned by this entity is created next.
          ReportingService.SetUserReadAccess(ConnectionInfo, this);
        }
        EnsureUsersReadAccessExists();
        return usersReadAccess;
      }
      internal set
      {
        usersReadAccess = value;
        if (usersReadAccess != null)
        {
          usersReadAccess.ParentEntity = this;
        }
      }
    }

    /// <summary>
    ///   <see langword="true" /> if the use of lazy reading for <see cref="UsersReadAccess" /> is enabled and the property has
    ///   not been read, but can be read; otherwise, <see langword="false" />.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsUsersReadAccessReadPending
    {
      get
      {
        // Id > 0 means the row exists in the database; new entities carry non-positive pseudo Ids
        // and have nothing to read.
        return ConnectionInfo != null && Id > 0 && usersReadAccess == null && IsLazyReadingEnabled;
      }
    }

    /// <summary>
    /// The estimates in the source estimate database included in this external report database.
    /// </summary>
    public ExternalReportDBEstimateEntityCollection Estimates
    {
      get
      {
        if (IsEstimatesReadPending)
        {
          // The service is expected to assign estimates through the setter, which takes ownership
          // by setting ParentEntity.
          ReportingService.SetEstimates(ConnectionInfo, this);
        }
        EnsureEstimatesExist();
        return estimates;
      }
      internal set
      {
        estimates = value;
        if (estimates != null)
        {
          estimates.ParentEntity = this;
        }
      }
    }

    /// <summary>
    ///   <see langword="true" /> if the use of lazy reading for <see cref="Estimates" /> is enabled and the property has not
    ///   been read, but can be read; otherwise, <see langword="false" />.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsEstimatesReadPending
    {
      get
      {
        return ConnectionInfo != null && Id > 0 && estimates == null && IsLazyReadingEnabled;
      }
    }

    /// <summary>
    /// Creation and generation errors that have occurred for this external report configuration.
    /// </summary>
    public ExternalReportDBErrorEntityCollection Errors
    {
      get
      {
        if (IsErrorsReadPending)
        {
          // Errors are read only for stored configurations; for a new one the getter returns an
          // empty collection.
          ReportingService.SetErrors(ConnectionInfo, this);
        }
        EnsureErrorsExist();
        return errors;
      }
      internal set
      {
        errors = value;
        if (errors != null)
        {
          errors.ParentEntity = this;
        }
      }
    }

    /// <summary>
    ///   <see langword="true" /> if the use of lazy reading for <see cref="Errors" /> is enabled and the property has not been
    ///   read, but can be read; otherwise, <see langword="false" />.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsErrorsReadPending
    {
      get
      {
        return ConnectionInfo != null && Id > 0 && errors == null && IsLazyReadingEnabled;
      }
    }
    
    internal ExternalReportDBConnectionInfo ExternalReportDBConnectionInfo =>
      new ExternalReportDBConnectionInfo(ConnectionInfo?.InstanceConnectionInfo ?? new InstanceConnectionInfo(), ExternalReportDBName);

    internal string DefaultEstimateGenerationCustomUnitConversionSystemName
    {
      get
      {
        // The cached entity wins over the stored name, refreshing it in case the entity was
        // renamed after it was assigned.
        if (defaultEstimateGenerationCustomUnitConversionSystem != null)
        {
          CurrentValues.DefaultUnitConversionSystemName = UnitConversionSystemEntity.GetNameKey(defaultEstimateGenerationCustomUnitConversionSystem);
        }
        return CurrentValues.DefaultUnitConversionSystemName;
      }
      // Null is stored as an empty string, which the read-pending check treats as no custom
      // system.
      set { CurrentValues.DefaultUnitConversionSystemName = value ?? string.Empty; }
    }

    internal override EntityDBTypes EntityDBTypes => EntityDBTypes.EstimateDB;

    internal bool IsExternalReportDBNameModified
    {
      // Only a Modified entity counts, so a name set on a new, AddPending entity is never reported
      // as a rename.
      get { return EntityStateNoUpdate == EntityState.Modified && CurrentValues.ExternalReportDBName != OriginalValues.ExternalReportDBName; }
    }

    internal int Id
    {
      get { return CurrentValues.Id; }
      set { CurrentValues.Id = value; }
    }

    internal ExternalReportDBConfigurationValues CurrentValues { get; }
    internal ExternalReportDBConfigurationValues OriginalValues
    {
      get
      {
        // The snapshot is created on first use, so an entity without one compares as unchanged
        // until then.
        if (originalValues == null) OriginalValues = CurrentValues.ShallowCopy();
        return originalValues;
      }
      private set { originalValues = value; }
    }

    internal override bool AreCurrentValuesEqualToOriginalValues
    {
      get
      {
        // With no snapshot there is nothing to compare against, so the values count as unchanged.
        if (originalValues == null) return true;
        SerializeToCurrentValues();
        return CurrentValues.ValuesEqual(OriginalValues);
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override bool HasBeenWritten => Id > 0;

    public override void Delete()
    {
      throw CreateDeleteNotSupportedException();
    }

    public bool Equals(ExternalReportDBConfigurationEntity other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      // Only stored entities with positive Ids can be equal by value; two distinct new entities
      // never are, even when their Ids match.
      return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
    }

    public override bool Equals(object obj)
    {
      var entity = obj as ExternalReportDBConfigurationEntity;
      return entity != null && Equals(entity);
    }

    public override int GetHashCode()
    {
      // The hash uses Id only, which can change on insert or rollback; keep that in mind before
      // using the entity as a dictionary key.
      return this.ComputeHashCode(Id);
    }

    public override string ToString()
    {
      return "<" + GetType().Name + ">";
    }

    /// <summary>
    /// Returns the default generation options for this external report database configuration to be used when generating a new external report database.
    /// </summary>
    /// <param name="currentItemSequenceGroupingHierarchy">The current item sequence grouping hierarchy from a configuration; it is used with the use current item sequence grouping hierarchy option is <see langword="true"/>.</param>
    /// <returns>New report generation options based on the defaults in this configuration.</returns>
    public StageEstimateReportOptions GetDefaultGenerationOptions(SpreadsheetSequenceGroupingElementCollection currentItemSequenceGroupingHierarchy)
    {
      // The hierarchy and unit conversion system must be written to CurrentValues before the
      // option values are read.
      SerializeToCurrentValues();
      // When the current hierarchy is used, the argument is passed on as given, null included.
      var sequenceGroupingHierarchy = DefaultEstimateGenerationUseCurrentItemSequenceGroupingHierarchy ? currentItemSequenceGroupingHierarchy : DefaultEstimateGenerationItemSequenceGroupingHierarchy;
      return new StageEstimateReportOptions
      {
        AllocateAddons = DefaultEstimateGenerationAllocateAddons,
        GenerateHeaderInfoOnly = DefaultEstimateGenerateHeaderInfoOnly,
        CombineItems = DefaultEstimateGenerationCombineItems,
        GenerateExcludedAlternates = DefaultEstimateGenerationGenerateExcludedAlternates,
        IncludeOverlines = DefaultEstimateGenerationIncludeOverlines,
        RoundQuantities = DefaultEstimateGenerationRoundQuantities,
        ItemSequenceGroupingHierarchy = sequenceGroupingHierarchy,
        UseCurrentUnitConversionSystem = DefaultEstimateGenerationUseCurrentUnitConversionSystem,
        CustomUnitConversionSystemName = DefaultEstimateGenerationCustomUnitConversionSystemName,
        CustomUnitConversionSystem = defaultEstimateGenerationCustomUnitConversionSystem,
        DestinationDBConnectionInfo = ExternalReportDBConnectionInfo
      };
    }

    internal static int GetKey(ExternalReportDBConfigurationEntity entity)
    {
      // Deleted or delete-pending parents give key 0, the same as no parent.
      return entity == null || entity.IsEntityStateDeletedOrDeletePending ? 0 : entity.Id;
    }

    internal static int BranchEntityCompareTo(Tuple<string, ExternalReportDBConfigurationEntity> c1, Tuple<string, ExternalReportDBConfigurationEntity> c2)
    {
      // Entries with a non-empty branch string sort before those with an empty one; for example
      // "A" sorts before "".
      if ((c1.Item1.Length > 0) != (c2.Item1.Length > 0))
      {
        return c1.Item1.Length > 0 ? -1 : 1;
      }
      // Within the same branch string, entries are ordered by report database name, ignoring case
      // in the current culture.
      return c1.Item1 != c2.Item1
        ? string.Compare(c1.Item1, c2.Item1, StringComparison.CurrentCultureIgnoreCase)
        : string.Compare(c1.Item2.ExternalReportDBName, c2.Item2.ExternalReportDBName, StringComparison.CurrentCultureIgnoreCase);
    }

    internal static void SortBranchEntityCollection(List<Tuple<string, ExternalReportDBConfigurationEntity>> collection)
    {
      collection.Sort(BranchEntityCompareTo);
    }

    internal override void VisitRelatedEntities(EntityVisitor visitor)
    {
      // The visitor can replace the unit conversion system instance, so the field is written back
      // through the callback.
      visitor.VisitEntity(defaultEstimateGenerationCustomUnitConversionSystem, e => defaultEstimateGenerationCustomUnitConversionSystem = e);
      visitor.VisitEntities(usersReadAccess);
      visitor.VisitEntities(estimates);
      visitor.VisitEntities(errors);
    }

    internal override object GetDataForRollback()
    {
      // Only the Id is restored on rollback, undoing the Id assigned by a failed insert.
      return Id;
    }

    internal override void Rollback(object rollbackData)
    {
      Id = (int)rollbackData;
    }

    internal override void SetInvalidIdentity()
    {
      // A fresh pseudo Id marks the entity as not written, because HasBeenWritten needs a positive
      // Id.
      Id = NextPseudoInt32Id;
    }

    /// <summary>
    ///   Serializes the transient entity state to the current values (must be called before using
    ///   <see cref="CurrentValues" /> if there is any chance they are out of date).
    /// </summary>
    internal override void SerializeToCurrentValues()
    {
      // Assigning the entity to its own property copies its current name key into CurrentValues.
      ExecuteIfNotNull(defaultEstimateGenerationCustomUnitConversionSystem, () => DefaultEstimateGenerationCustomUnitConversionSystem = defaultEstimateGenerationCustomUnitConversionSystem);
      // Each element contributes one character, so three grouping elements give a three-character
      // string.
      CurrentValues.DefaultSpreadsheetSequenceGrouping = new string(DefaultEstimateGenerationItemSequenceGroupingHierarchy.Select(e => e.Value).ToArray());
    }

    internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions,
      IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
    {
      if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache)) return false;
      // The collections held before the lazy read are kept so that related entities are read only
      // for collections newly loaded here.
      ExternalReportDBUserReadAccessEntityCollection tmpUsersReadAccess = usersReadAccess;
      if (IsUsersReadAccessReadPending)
      {
        ReportingService.SetUserReadAccess(ConnectionInfo, this);
      }
      ExternalReportDBEstimateEntityCollection tmpEstimates = estimates;
      if (IsEstimatesReadPending)
      {
        ReportingService.SetEstimates(ConnectionInfo, this);
      }
      ExternalReportDBErrorEntityCollection tmpErrors = errors;
      if (IsErrorsReadPending)
      {
        ReportingService.SetErrors(ConnectionInfo, this);
      }
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, tmpUsersReadAccess, usersReadAccess, readCaches);
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, tmpEstimates, estimates, readCaches);
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, tmpErrors, errors, readCaches);
      return true;
    }

    internal override void SetOriginalValuesToNull()
    {
      // Despite its name, this resets the snapshot to the current values and does not clear it.
      OriginalValues = CurrentValues.ShallowCopy();
    }

    internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
    {
      base.OnBeforeInsertOrUpdate(context);
      // A new entity being written gets empty child collections, so later writes of children have
      // a collection and a parent.
      if (EntityStateNoUpdate == EntityState.AddPending)
      {
        EnsureUsersReadAccessExists();
        EnsureEstimatesExist();
        EnsureErrorsExist();
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnEntityStateChanged()
    {
      base.OnEntityStateChanged();
      // When this entity's state changes, each child collection is marked deleted and cleared only
      // where that state calls for it.
      SetDeletedAndClearIfNeeded(usersReadAccess);
      SetDeletedAndClearIfNeeded(estimates);
      SetDeletedAndClearIfNeeded(errors);
    }

    /// <summary>
    /// Validates the property.
    /// </summary>
    /// <param name="propertyName">Name of the property to validate.</param>
    /// <param name="results">The list to which to add validation errors.</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
    {
      // The name is required, non-empty and at most MaximumExternalReportDBNameLength (128)
      // characters.
      StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(ExternalReportDBName), MaximumExternalReportDBNameLength, ExternalReportDBName, results);
    }

    private static ExternalReportDBConfigurationValues CreateDefaultValues()
    {
      return new ExternalReportDBConfigurationValues
      {
        Id = NextPseudoInt32Id, UniqueId = Guid.NewGuid(), AutoAddNewEstimatesForGeneration = true,
        DefaultUseCurrentUnitConversionSystem = true, DefaultUseCurrentSpreadsheetSequenceGrouping = true
      };
    }

    private void HandleItemSequenceGroupingHierarchyChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      OnPropertyChanged(this, nameof(DefaultEstimateGenerationItemSequenceGroupingHierarchy));
      // Only stored entities switch between Unchanged and Modified; AddPending and deleted states
      // are left as they are.
      if (EntityStateNoUpdate == EntityState.Unchanged || EntityStateNoUpdate == EntityState.Modified)
      {
        SerializeToCurrentValues();
        if (EntityStateNoUpdate == EntityState.Unchanged && !AreCurrentValuesEqualToOriginalValues)
        {
          EntityState = EntityState.Modified;
        }
        else if (EntityStateNoUpdate == EntityState.Modified && AreCurrentValuesEqualToOriginalValues)
        {
          // Undoing an edit to the hierarchy returns the entity to Unchanged once it matches the
          // snapshot again.
          EntityState = EntityState.Unchanged;
        }
      }
    }

    private void EnsureUsersReadAccessExists()
    {
      if (usersReadAccess == null)
      {
        // The setter is used so that ownership is set the same way as for assigned collections.
        UsersReadAccess = new ExternalReportDBUserReadAccessEntityCollection { ParentEntity = this };
      }
    }

    private void EnsureEstimatesExist()
    {
      if (estimates == null)
      {
        estimates = new ExternalReportDBEstimateEntityCollection { ParentEntity = this };
      }
    }

    private void EnsureErrorsExist()
    {
      if (errors == null)
      {
        errors = new ExternalReportDBErrorEntityCollection { ParentEntity = this };
      }
    }

    internal static bool ShouldReadWithDefaultEstimateGenerationCustomUnitConversionSystem(EntityReadOptions readOptions)
    {
      return readOptions != null && readOptions.ShouldReadWith(typeof(ExternalReportDBConfigurationEntity), typeof (UnitConversionSystemEntity), nameof(DefaultEstimateGenerationCustomUnitConversionSystem));
    }

    internal static bool ShouldReadWithErrors(EntityReadOptions readOptions)
    {
      return readOptions != null && readOptions.ShouldReadWith(typeof(ExternalReportDBConfigurationEntity), typeof (ExternalReportDBErrorEntityCollection), nameof(Errors));
    }

    internal static bool ShouldReadWithEstimates(EntityReadOptions readOptions)
    {
      return readOptions != null && readOptions.ShouldReadWith(typeof(ExternalReportDBConfigurationEntity), typeof (ExternalReportDBEstimateEntityCollection), nameof(Estimates));
    }

    internal static bool ShouldReadWithUsersReadAccess(EntityReadOptions readOptions)
    {
      return readOptions != null && readOptions.ShouldReadWith(typeof(ExternalReportDBConfigurationEntity), typeof (ExternalReportDBUserReadAccessEntityCollection), nameof(UsersReadAccess));
    }
  }
}
