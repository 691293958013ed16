/*
 * Models a cost item that is shared by the standard database and estimates. Its scalar fields and
 * the keys of its related phase, group phase, crew, takeoff unit and material class live in a
 * CurrentValues record, and OriginalValues is a snapshot of that record taken on first use. Each
 * related entity is cached in a field and read lazily by its stored key when first requested, or
 * read in bulk through shared caches in ReadRelatedEntities. WBS values and attachments are
 * collections that are read or created on demand. Changes to the WBS collection are serialized
 * back into CurrentValues.Wbs, and they can move the entity between Unchanged and Modified.
 * Validation combines length, range and phase checks with the results of the five cost categories,
 * which are relabelled under each category's property name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Text;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
  /// <summary>Represents a basic Standard Item Database (StdDB) item or an Estimate item.</summary>
  /// <remarks>
  /// <para>Do not create subclasses of ItemEntity outside this package.</para>
  /// <para>Because ItemEntity is abstract, it has no configured service,
  /// and thus cannot be read or written directly.
  /// Use <see cref="StandardDBItemEntity"/> or <see cref="EstimateItemEntity"/> instead.</para>
  /// </remarks>
  [EntityCollectionType(typeof(StandardDBItemEntityCollection))]
  [EntityCollectionType(typeof(EstimateItemEntityCollection))]
  public abstract class ItemEntity : Entity
  {
    #region Constructors

    /// <summary>
    /// The parameterless constructor starts the item in AddPending, meaning it has not yet been
    /// written. The other overload lets the caller choose the initial state.
    /// </summary>
    internal ItemEntity()
      : this(EntityState.AddPending)
    { }

    internal ItemEntity(EntityState entityState)
      : base(entityState)
    { }

    #endregion

    #region Constants

    /// <summary>
    /// These limits feed TryValidateProperty and the Format helpers. EditorBrowsable Advanced keeps
    /// them public but hides them from the default IntelliSense list.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumDescriptionLength = 260;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumPriceUpdateCodeLength = 20;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumCombinedJobCostCostCodeLength = 20;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumItemCodeLength = 15;

    /// <summary>
    /// TryValidateProperty checks WastePercent against the inclusive range 0 to this value, so 99
    /// passes and 100 fails.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int MaximumWastePercent = 99;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal const int MaximumMaterialClassDescriptionLength = 260;

    #endregion

    #region Fields

    /// <summary>
    /// Each field caches a related entity that backs a key in CurrentValues: PhaseCode, GroupPhase,
    /// CrewId, TakeoffUnitName or BomClass. A field stays null until it is assigned or lazily read,
    /// and that null is what the Is...ReadPending properties test.
    /// </summary>
    private PhaseEntity phase;
    private PhaseEntity groupPhase;
    private CrewEntity crew;
    private UnitEntity takeoffUnit;
    private MaterialClassEntity materialClass;
    /// <summary>
    /// A null collection means it has not been read or created yet. The lazy getters and the
    /// Ensure...Exist methods fill it.
    /// </summary>
    private ItemAttachmentEntityCollection attachments;
    private WbsValueEntityCollection wbsValues;
    /// <summary>
    /// This is a re-entrancy guard. While OnWbsValuesChanged runs, further calls to it return at
    /// once instead of recursing.
    /// </summary>
    private bool isHandlingWbsValuesChanged;
    /// <summary>
    /// This is the backing field for OriginalValues. Null means no snapshot has been taken, and the
    /// getter then fills it from CurrentValues on first access.
    /// </summary>
    private ItemValues originalValues;

    #endregion

    #region Static Methods

    /// <summary>
    /// Each ShouldReadWith helper asks the read options whether one named relationship of
    /// ItemEntity should be loaded during ReadRelatedEntities. Null options always give false,
    /// which leaves that relationship to the lazy getters.
    /// </summary>
    internal static bool ShouldReadWithAttachments(EntityReadOptions readOptions)
    {
      return readOptions != null
        && readOptions.ShouldReadWith(typeof(ItemEntity), typeof(ItemAttachmentEntityCollection), "Attachments");
    }

    internal static bool ShouldReadWithCrew(EntityReadOptions readOptions)
    {
      return readOptions != null
        && readOptions.ShouldReadWith(typeof(ItemEntity), typeof(CrewEntity), "Crew");
    }

    internal static bool ShouldReadWithGroupPhase(EntityReadOptions readOptions)
    {
      return readOptions != null
        && readOptions.ShouldReadWith(typeof(ItemEntity), typeof(PhaseEntity), "GroupPhase");
    }

    internal static bool ShouldReadWithMaterialClass(EntityReadOptions readOptions)
    {
      return readOptions != null
        && readOptions.ShouldReadWith(typeof(ItemEntity), typeof(MaterialClassEntity), "MaterialClass");
    }

    internal static bool ShouldReadWithPhase(EntityReadOptions readOptions)
    {
      return readOptions != null
        && readOptions.ShouldReadWith(typeof(ItemEntity), typeof(PhaseEntity), "Phase");
    }

    internal static bool ShouldReadWithTakeoffUnit(EntityReadOptions readOptions)
    {
      return readOptions != null
        && readOptions.ShouldReadWith(typeof(ItemEntity), typeof(UnitEntity), "TakeoffUnit");
    }

    internal static bool ShouldReadWithWbsValues(EntityReadOptions readOptions)
    {
      return readOptions != null
        && readOptions.ShouldReadWith(typeof(ItemEntity), typeof(WbsValueEntityCollection), "WbsValues");
    }

    #endregion

    #region Entity members

    /// <summary>
    /// The property is abstract so each subclass can store waste percent its own way.
    /// TryValidateProperty checks it against 0..MaximumWastePercent.
    /// </summary>
    public abstract int WastePercent { get; set; }

    /// <summary>
    /// The OriginalValues getter calls this when originalValues is null and then returns the field.
    /// An implementation must therefore assign OriginalValues, or that getter returns null.
    /// </summary>
    internal abstract void CopyCurrentValuesToOriginalValues();

    #endregion

    #region Properties

    /// <summary>
    /// Category for line items belonging to a cost code that begins with the letter E.
    /// </summary>
    public ItemCostCategory EquipmentCategory { get; internal set; }

    /// <summary>
    /// Category for line items belonging to a cost code that begins with the letter L.
    /// </summary>
    public ItemCostCategory LaborCategory { get; internal set; }

    /// <summary>
    /// Category for line items belonging to a cost code that begins with the letter M.
    /// </summary>
    public ItemCostCategory MaterialCategory { get; internal set; }

    /// <summary>
    /// Category for line items belonging to a cost code that begins with the letter O.
    /// </summary>
    public ItemCostCategory OtherCategory { get; internal set; }

    /// <summary>
    /// Category for line items belonging to a cost code that begins with the letter S.
    /// </summary>
    public ItemCostCategory SubcontractCategory { get; internal set; }

    /// <summary>
    /// List containing LaborCategory, MaterialCategory, SubcontractCategory, EquipmentCategory, and OtherCategory
    /// </summary>
    public IList<ItemCostCategory> AllCategories
    {
      get
      {
        // A new array is built on every call. The list is a snapshot of the five current category
        // references in the order L, M, S, E, O, so writing into it does not change the item.
        return new[] { LaborCategory, MaterialCategory, SubcontractCategory, EquipmentCategory, OtherCategory };
      }
    }

    public string Description
    {
      get
      {
        // Like the other scalar properties, the getter reads CurrentValues. The setter goes
        // through SetPropertyValue, which receives both the current field by reference and the
        // matching OriginalValues field.
        return CurrentValues.Description;
      }
      set
      {
        SetPropertyValue("Description", ref CurrentValues.Description, value, OriginalValues.Description);
      }
    }

    public string ItemCode
    {
      get
      {
        return CurrentValues.ItemCode;
      }
      internal set // Not allowed to change because other user code may refer to item code
      {
        // The actual MaximumItemCodeLength is the Estimate column size so clients can't put more
        // in the Standard Database.  But try to shorten it in case higher priority clients exceed
        // it.
        value = FormatItemCode(value);

        SetPropertyValue("ItemCode", ref CurrentValues.ItemCode, value, OriginalValues.ItemCode);
      }
    }

    public string Note
    {
      get
      {
        return CurrentValues.Note;
      }
      set
      {
        SetPropertyValue("Note", ref CurrentValues.Note, value, OriginalValues.Note);
      }
    }

    /// <summary>
    /// The public name LinkedAttachment maps to the LinkedUri field of the value records, and
    /// change notifications use the name "LinkedAttachment".
    /// </summary>
    public string LinkedAttachment
    {
      get
      {
        return CurrentValues.LinkedUri;
      }
      set
      {
        SetPropertyValue("LinkedAttachment", ref CurrentValues.LinkedUri, value, OriginalValues.LinkedUri);
      }
    }

    public string PriceUpdateCode
    {
      get
      {
        return CurrentValues.PriceUpdateCode;
      }
      set
      {
        // The actual MaximumPriceUpdateCodeLength is the Estimate column size so clients can't
        // put more in the Standard Database.  But try to shorten it in case higher priority
        // clients exceed it.
        value = FormatPriceUpdateCode(value);

        SetPropertyValue("PriceUpdateCode", ref CurrentValues.PriceUpdateCode, value, OriginalValues.PriceUpdateCode);
      }
    }

    /// <summary>Gets the Cost Code that results from combining the cost codes of all cost categories.</summary>
    /// <remarks>This value is "*" if the categories have different job cost codes.</remarks>
    public string CombinedJobCostCostCode
    {
      get
      {
        // The labor code is the reference value, and it is returned only when all five categories,
        // labor included, share it. Example: L, M, S, E and O all "100" returns "100"; if M is
        // "200", the result is "*". Null codes compare equal, so five null codes return null.
        var laborCode = LaborCategory.JobCostCode;

        if (AllCategories.All(s => s.JobCostCode == laborCode))
        {
          return laborCode;
        }

        return "*";
      }
    }

    public virtual PhaseEntity Phase
    {
      get
      {
        // This getter pattern is shared with GroupPhase, Crew, TakeoffUnit and MaterialClass.
        // First the cached entity is passed through CheckEntityDeleted and the result is stored.
        // Then, if a read is pending, the entity is read by its stored key with a new service and
        // assigned through the setter, which keeps the cache and the key in step.
        phase = CheckEntityDeleted(phase);

        if (IsPhaseReadPending)
        {
          var phaseService = new PhaseService(ConnectionInfo);
          Phase = phaseService.ReadPhase(CurrentValues.PhaseCode);
        }

        return phase;
      }
      set
      {
        // This SetPropertyValue overload gets the entity field, the key field in CurrentValues,
        // and the new key from PhaseEntity.GetKey(value). The original key is supplied as a lambda
        // rather than as a value.
        SetPropertyValue<PhaseEntity>(
          "Phase",
          ref phase,
          value,
          ref CurrentValues.PhaseCode,
          () => { return OriginalValues.PhaseCode; },
          PhaseEntity.GetKey(value));
      }
    }

    public bool IsPhaseReadPending
    {
      get
      {
        // This is true only when a phase code is stored, no phase entity is cached, and lazy
        // reading is enabled. For example, an item holding PhaseCode "01" with a null phase field
        // reads phase "01" on the first Phase get. PhaseCode itself re-syncs from a cached phase.
        return !string.IsNullOrEmpty(PhaseCode) && phase == null && IsLazyReadingEnabled;
      }
    }

    public PhaseEntity GroupPhase
    {
      get
      {
        groupPhase = CheckEntityDeleted(groupPhase);

        if (IsGroupPhaseReadPending)
        {
          var phaseService = new PhaseService(ConnectionInfo);
          GroupPhase = phaseService.ReadPhase(CurrentValues.GroupPhase);
        }

        return groupPhase;
      }
      // Group phase can be assigned only inside the assembly. Outside code changes it indirectly,
      // for example through SetGroupPhaseBeforeInsertOrUpdate handling elsewhere in the write
      // path.
      internal set
      {
        SetPropertyValue<PhaseEntity>(
          "GroupPhase",
          ref groupPhase,
          value,
          ref CurrentValues.GroupPhase,
          () => { return OriginalValues.GroupPhase; },
          PhaseEntity.GetKey(value));
      }
    }

    public bool IsGroupPhaseReadPending
    {
      get
      {
        return !string.IsNullOrEmpty(GroupPhaseCode) && groupPhase == null && IsLazyReadingEnabled;
      }
    }

    public CrewEntity Crew
    {
      get
      {
        crew = CheckEntityDeleted(crew);

        if (IsCrewReadPending)
        {
          var crewService = new CrewService(ConnectionInfo);
          Crew = crewService.ReadCrewById(CurrentValues.CrewId);
        }

        return crew;
      }
      internal set
      {
        // Crew is keyed by an int rather than a string. IsCrewReadPending treats only positive ids
        // as a stored crew, so 0 or a negative value never triggers a read.
        SetPropertyValue<CrewEntity, int>(
          "Crew",
          ref crew,
          value,
          ref CurrentValues.CrewId,
          () => { return OriginalValues.CrewId; },
          CrewEntity.GetKey(value));
      }
    }

    public bool IsCrewReadPending
    {
      get
      {
        return CrewId > 0 && crew == null && IsLazyReadingEnabled;
      }
    }

    public UnitEntity TakeoffUnit
    {
      get
      {
        takeoffUnit = CheckEntityDeleted(takeoffUnit);

        if (IsTakeoffUnitReadPending)
        {
          var unitService = new UnitService(ConnectionInfo);
          TakeoffUnit = unitService.ReadUnit(CurrentValues.TakeoffUnitName);
        }

        return takeoffUnit;
      }
      set
      {
        using (CreateDelayedPropertyChangedNotifier())
        {
          // The old name is captured before SetPropertyValue overwrites
          // CurrentValues.TakeoffUnitName, so OnTakeoffUnitChanged can still be given the previous
          // value.
          var oldTakeoffUnitName = CurrentValues.TakeoffUnitName;

          // The follow-up work runs only when SetPropertyValue reports a change by returning true.
          // It raises "OrderOrTakeoffUnit" on each of the five categories and then calls the
          // OnTakeoffUnitChanged hook. Assigning the same unit again does neither.
          if (SetPropertyValue<UnitEntity>(
            "TakeoffUnit",
            ref takeoffUnit,
            value,
            ref CurrentValues.TakeoffUnitName,
            () => { return OriginalValues.TakeoffUnitName; },
            UnitEntity.GetNameKey(value)))
          {
            foreach (var category in AllCategories)
            {
              category.RaisePropertyChangedEvent("OrderOrTakeoffUnit");
            }
            OnTakeoffUnitChanged(oldTakeoffUnitName);
          }
        }
      }
    }

    public bool IsTakeoffUnitReadPending
    {
      get
      {
        return !string.IsNullOrEmpty(TakeoffUnitName) && takeoffUnit == null && IsLazyReadingEnabled;
      }
    }

    public MaterialClassEntity MaterialClass
    {
      get
      {
        materialClass = CheckEntityDeleted(materialClass);

        if (IsMaterialClassReadPending)
        {
          ItemService itemService;
          // The service follows the connection type. An EstimateConnectionInfo gets an
          // EstimateItemService; any other connection is cast to StandardDBConnectionInfo, and
          // that cast throws InvalidCastException for any other type.
          var info = ConnectionInfo as EstimateConnectionInfo;
          if (info != null)
          {
            itemService = new EstimateItemService(info);
          }
          else
          {
            itemService = new StandardDBItemService((StandardDBConnectionInfo)ConnectionInfo);
          }

          MaterialClass = itemService.ReadMaterialClass(CurrentValues.BomClass);
        }

        return materialClass;
      }
      set
      {
        SetPropertyValue<MaterialClassEntity>(
          "MaterialClass",
          ref materialClass,
          value,
          ref CurrentValues.BomClass,
          () => { return OriginalValues.BomClass; },
          MaterialClassEntity.GetKey(value));
      }
    }

    public bool IsMaterialClassReadPending
    {
      get
      {
        return !string.IsNullOrEmpty(MaterialClassName) && materialClass == null && IsLazyReadingEnabled;
      }
    }

    public WbsValueEntityCollection WbsValues
    {
      get
      {
        // A read happens only for a written item (Id > 0) that has no collection yet, using a
        // fresh cache set and a strategy factory that is disposed afterwards. EnsureWbsValuesExist
        // then makes sure the result is never null: unsaved items, or items with lazy reading off,
        // get an empty collection.
        if (IsWbsValuesReadPending)
        {
          var readCaches = new EntityReadCacheSet(ConnectionInfo, ReadOptions);

          using (var serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
          {
            ReadWbsValues(serviceStrategyFactory, readCaches);
          }
        }

        EnsureWbsValuesExist();

        return WbsValuesNoLazyLoad;
      }
      internal set
      {
        // This setter routes through WbsValuesNoLazyLoad, which throws if a collection is already
        // attached. A second assignment therefore fails unless the field is cleared first, as
        // ShallowCopyTo does on its target.
        WbsValuesNoLazyLoad = value;
      }
    }

    public bool IsWbsValuesReadPending
    {
      get
      {
        // Only items with a positive Id are read, and only while no collection is attached and
        // lazy reading is enabled.
        return Id > 0 && WbsValuesNoLazyLoad == null && IsLazyReadingEnabled;
      }
    }

    public ItemAttachmentEntityCollection Attachments
    {
      get
      {
        // This follows the same lazy pattern as WbsValues. The difference is that the Attachments
        // setter also points the collection's ParentEntity back at this item.
        if (IsAttachmentsReadPending)
        {
          var readCaches = new EntityReadCacheSet(ConnectionInfo, ReadOptions);

          using (var serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
          {
            ReadAttachments(serviceStrategyFactory, readCaches);
          }
        }

        EnsureAttachmentsExist();

        return attachments;
      }
      internal set
      {
        attachments = value;

        if (attachments != null)
        {
          attachments.ParentEntity = this;
        }
      }
    }

    public bool IsAttachmentsReadPending
    {
      get
      {
        return Id > 0 && attachments == null && IsLazyReadingEnabled;
      }
    }

    public string MaterialClassDescription
    {
      get
      {
        return CurrentValues.BomDescription;
      }
      internal set
      {
        SetPropertyValue("MaterialClassDescription", ref CurrentValues.BomDescription, value, OriginalValues.BomDescription);
      }
    }

    internal bool HasApplicableCategory
    {
      get
      {
        // The result is true if at least one of the five categories reports IsApplicable.
        return LaborCategory.IsApplicable
          || MaterialCategory.IsApplicable
          || SubcontractCategory.IsApplicable
          || EquipmentCategory.IsApplicable
          || OtherCategory.IsApplicable;
      }
    }

    /// <summary>Gets or sets the takeoff unit name.</summary>
    /// <remarks>
    /// <para>
    /// Use this property when setting the takeoff unit name without reading
    /// the unit from the database.
    /// </para>
    /// </remarks>
    internal string TakeoffUnitName
    {
      get
      {
        // The getter prefers the cached entity and rewrites the stored name from it. A name set
        // through this property is therefore replaced on the next get whenever takeoffUnit is
        // non-null. The setter turns null into an empty string.
        if (takeoffUnit != null)
        {
          CurrentValues.TakeoffUnitName = UnitEntity.GetNameKey(takeoffUnit);
        }

        return CurrentValues.TakeoffUnitName;
      }
      set
      {
        CurrentValues.TakeoffUnitName = value ?? string.Empty;
      }
    }

    internal string MaterialClassName
    {
      get
      {
        // This uses the same key-sync pattern as TakeoffUnitName, applied to the material class
        // and its BomClass key.
        if (materialClass != null)
        {
          CurrentValues.BomClass = MaterialClassEntity.GetKey(materialClass);
        }

        return CurrentValues.BomClass;
      }
      set
      {
        CurrentValues.BomClass = value ?? string.Empty;
      }
    }

    internal int CrewId
    {
      get
      {
        // The crew key is re-synced from the cached crew before it is returned. Being an int, the
        // setter needs no null coercion, and 0 counts as no crew for IsCrewReadPending.
        if (crew != null)
        {
          CurrentValues.CrewId = CrewEntity.GetKey(crew);
        }

        return CurrentValues.CrewId;
      }
      set
      {
        CurrentValues.CrewId = value;
      }
    }

    internal string PhaseCode
    {
      get
      {
        // The phase key is re-synced from the cached phase, so ToString, validation and the cache
        // lookups in ReadRelatedEntities see the entity's current code.
        if (phase != null)
        {
          CurrentValues.PhaseCode = PhaseEntity.GetKey(phase);
        }

        return CurrentValues.PhaseCode;
      }
      set
      {
        CurrentValues.PhaseCode = value ?? string.Empty;
      }
    }

    internal string GroupPhaseCode
    {
      get
      {
        if (groupPhase != null)
        {
          CurrentValues.GroupPhase = PhaseEntity.GetKey(groupPhase);
        }

        return CurrentValues.GroupPhase;
      }
      set
      {
        CurrentValues.GroupPhase = value ?? string.Empty;
      }
    }

    internal bool IsPhaseCodeModified
    {
      get
      {
        // This is true only in the Modified state. An AddPending or Unchanged item reports false
        // even if its phase code differs from the snapshot.
        return EntityStateNoUpdate == EntityState.Modified && CurrentValues.PhaseCode != OriginalValues.PhaseCode;
      }
    }

    internal bool IsPhaseCodeItemCodeModified
    {
      get
      {
        // This works like IsPhaseCodeModified but is also true when only the item code has changed
        // from the original.
        return EntityStateNoUpdate == EntityState.Modified
          && (CurrentValues.PhaseCode != OriginalValues.PhaseCode || CurrentValues.ItemCode != OriginalValues.ItemCode);
      }
    }

    /// <summary>
    /// Outside code can only set this flag. OnEntityStateChanged resets it to false whenever the
    /// item returns to Unchanged.
    /// </summary>
    internal bool SkipSetGroupPhaseBeforeInsertOrUpdate { private get; set; }

    internal bool SetGroupPhaseBeforeInsertOrUpdate
    {
      get
      {
        // The decision runs in order. The skip flag wins first. An AddPending item always gets
        // true. A Modified item gets true only if PhaseCode, synced from any cached phase, differs
        // from the original. Example: a Modified item moved from phase "01" to "02" gets true,
        // while Unchanged or deleted items get false.
        if (SkipSetGroupPhaseBeforeInsertOrUpdate)
        {
          return false;
        }

        if (EntityStateNoUpdate == EntityState.AddPending)
        {
          return true;
        }

        return EntityStateNoUpdate == EntityState.Modified && (PhaseCode != OriginalValues.PhaseCode);
      }
    }

    /// <summary>
    /// This is the live value record behind every scalar and key property. It must be assigned
    /// before any of them is used, because each one dereferences it.
    /// </summary>
    internal ItemValues CurrentValues
    {
      get;
      set;
    }

    internal ItemValues OriginalValues
    {
      get
      {
        // The snapshot is taken lazily. Code about to change CurrentValues reads OriginalValues
        // first so the snapshot holds the value from before the change.
        if (originalValues == null)
        {
          CopyCurrentValuesToOriginalValues();
        }

        return originalValues;
      }
      set
      {
        originalValues = value;
      }
    }

    /// <summary>Gets whether OriginalValues is null.</summary>
    /// <remarks>This version of OriginalValues does not get set if it is null because the
    /// POCO class does not pre-emptively update OriginalValues whenever CurrentValues changes.
    /// Thus if SerializeToCurrentValues is called which changes CurrentValues, it appears that
    /// the entity has been changed compared to OriginalValues.  But in reality it hasn't,
    /// especially if EntityState is Unchanged.</remarks>
    internal bool AreOriginalValuesNull
    {
      get
      {
        return originalValues == null;
      }
    }

    /// <summary>
    /// Id is stored in CurrentValues. A positive value counts as written (see HasBeenWritten) and
    /// enables the lazy reads of WBS values and attachments.
    /// </summary>
    internal int Id
    {
      get { return CurrentValues.Id; }
      set { CurrentValues.Id = value; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected WbsValueEntityCollection WbsValuesNoLazyLoad
    {
      // This gives raw access to the WBS collection without triggering a read. The getter may
      // return null, so callers in this class test it before use.
      get
      {
        return wbsValues;
      }
      private set
      {
        // The setter allows only a single assignment. It subscribes to EntityStateChanged on each
        // value already present and to ItemsAddedRemoved on the collection, so every later change
        // reaches OnWbsValuesChanged. Assigning null while the field is null leaves it unchanged.
        if (wbsValues != null)
        {
          throw new InvalidOperationException();
        }

        wbsValues = value;

        if (value != null)
        {
          foreach (var wbsValue in value)
          {
            wbsValue.EntityStateChanged += WbsValueOnEntityStateChanged;
          }

          wbsValues.ItemsAddedRemoved += WbsValuesOnItemsAddedRemoved;
        }
      }
    }

    #endregion

    #region Overridden methods

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override bool HasBeenWritten
    {
      get { return Id > 0; }
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// Formats the itemCode to be length 15 and not have an illegal character.
    /// </summary>
    /// <returns>
    /// itemCode with a max length of 15
    /// </returns>
    public static string FormatItemCode(string itemCode)
    {
      return ValueFormatter.FormatUserTextToDBText(itemCode, MaximumItemCodeLength, ValueFormatSkipNonDigitMode.DoNotSkipNonDigits);
    }

    /// <summary>
    /// Formats the price update code to be length 20 and not have an illegal character.
    /// </summary>
    /// <returns>
    /// priceUpdateCode with a max length of 20
    /// </returns>
    public static string FormatPriceUpdateCode(string priceUpdateCode)
    {
      return ValueFormatter.FormatUserTextToDBText(priceUpdateCode, MaximumPriceUpdateCodeLength, ValueFormatSkipNonDigitMode.DoNotSkipNonDigits);
    }

    /// <summary>
    /// Delete only moves the entity into the delete-pending state and performs no other work here.
    /// </summary>
    public override void Delete()
    {
      SetDeletePending();
    }

    public override string ToString()
    {
      // Example output: "<EstimateItemEntity> Phase.PhaseCode='01', ItemCode='A1'". Reading
      // PhaseCode may re-sync CurrentValues.PhaseCode from a cached phase.
      return string.Format(
        "<{0}> Phase.PhaseCode='{1}', ItemCode='{2}'",
        GetType().Name,
        PhaseCode,
        ItemCode);
    }

    internal static int GetKey(ItemEntity entity)
    {
      // The key helpers treat a null entity and a deleted or delete-pending entity the same way:
      // GetKey returns 0, and the code helpers return an empty string.
      if (entity == null || entity.IsEntityStateDeletedOrDeletePending)
      {
        return 0;
      }

      return entity.Id;
    }

    internal static string GetItemCodeKey(ItemEntity entity)
    {
      if (entity == null || entity.IsEntityStateDeletedOrDeletePending)
      {
        return string.Empty;
      }

      return entity.ItemCode;
    }

    internal static string GetPhaseCodeKey(ItemEntity entity)
    {
      if (entity == null || entity.IsEntityStateDeletedOrDeletePending)
      {
        return string.Empty;
      }

      return entity.PhaseCode;
    }

    internal static bool IsCategoryApplicable(char categoryLetter, string categoryCodes)
    {
      // Category codes are a string of letters. For example, ('M', "LM") gives true and ('O',
      // "LM") gives false, while a null or empty code string always gives false.
      if (string.IsNullOrEmpty(categoryCodes))
      {
        return false;
      }

      return categoryCodes.Contains(categoryLetter);
    }

    internal static string SetCategoryApplicable(char categoryLetter, bool isApplicable, string categoryCodes)
    {
      // The result is rebuilt in the fixed order L, M, S, E, O. The given letter is included only
      // if isApplicable is true, and each other letter only if it is already present. Examples:
      // ('S', true, "ML") gives "LMS"; ('M', false, "LMS") gives "LS"; ('L', true, "LX") gives
      // "L", because letters outside the five are dropped.
      var allCategories = new[] { 'L', 'M', 'S', 'E', 'O' };
      var result = new StringBuilder(allCategories.Length);
      foreach (var c in allCategories)
      {
        if ((c == categoryLetter && isApplicable) || (c != categoryLetter && IsCategoryApplicable(c, categoryCodes)))
        {
          result.Append(c);
        }
      }

      return result.ToString();
    }

    internal override void SerializeToCurrentValues()
    {
      // Each non-null cached entity is assigned back through its setter, so its key in
      // CurrentValues matches the entity. Then each category serializes itself, and the WBS
      // collection is copied into CurrentValues.Wbs. A key with no cached entity is left as it is.
      ExecuteIfNotNull(phase, () => { Phase = phase; });
      ExecuteIfNotNull(groupPhase, () => { GroupPhase = groupPhase; });
      ExecuteIfNotNull(crew, () => { Crew = crew; });
      ExecuteIfNotNull(takeoffUnit, () => { TakeoffUnit = takeoffUnit; });
      ExecuteIfNotNull(materialClass, () => { MaterialClass = materialClass; });

      foreach (var itemCostCategory in AllCategories)
      {
        itemCostCategory.SerializeToCurrentValues();
      }

      SerializeWbsValuesToCurrentValues();
    }

    internal override void VisitRelatedEntities(EntityVisitor visitor)
    {
      // The visitor may substitute each related entity, and the lambdas store any replacement
      // through the property setters so the keys follow. Attachments are visited with no
      // replacement callback.
      visitor.VisitEntity(phase, e => { Phase = e; });
      visitor.VisitEntity(groupPhase, e => { GroupPhase = e; });
      visitor.VisitEntity(crew, e => { Crew = e; });
      visitor.VisitEntity(takeoffUnit, e => { TakeoffUnit = e; });
      visitor.VisitEntity(materialClass, e => { MaterialClass = e; });
      visitor.VisitEntities(attachments);

      foreach (var itemCostCategory in AllCategories)
      {
        itemCostCategory.VisitRelatedEntities(visitor);
      }

      if (WbsValuesNoLazyLoad != null && WbsValuesNoLazyLoad.Count > 0)
      {
        // ItemsAddedRemoved is detached while the visitor works, so changes it makes to the
        // collection do not trigger OnWbsValuesChanged item by item. The finally block re-attaches
        // the handler and serializes once, even if the visit throws.
        try
        {
          WbsValuesNoLazyLoad.ItemsAddedRemoved -= WbsValuesOnItemsAddedRemoved;
          visitor.VisitEntities(WbsValuesNoLazyLoad);
        }
        finally
        {
          WbsValuesNoLazyLoad.ItemsAddedRemoved += WbsValuesOnItemsAddedRemoved;
          SerializeWbsValuesToCurrentValues();
        }
      }
    }

    internal override object GetDataForRollback()
    {
      // The rollback snapshot holds only the Id, the group phase key and the cached group phase
      // entity.
      return new RollbackData
      {
        Id = Id,
        GroupPhase = CurrentValues.GroupPhase,
        GroupPhaseEntity = groupPhase
      };
    }

    internal override void Rollback(object rollbackData)
    {
      // Rollback restores the captured values straight into the fields, bypassing the setters and
      // their change notifications. Passing any object other than this class's RollbackData throws
      // InvalidCastException.
      var d = (RollbackData)rollbackData;

      Id = d.Id;
      CurrentValues.GroupPhase = d.GroupPhase;
      groupPhase = d.GroupPhaseEntity;
    }

    internal override void SetInvalidIdentity()
    {
      Id = NextPseudoInt32Id;
    }

    internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
    {
      // Nothing is read when the base declines. Otherwise the current references are held in the
      // locals below, so they can be passed on to the recursive reads at the end of the method.
      if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
      {
        return false;
      }

      // Retain references to existing relationship entities before replacing them with
      // newly read relationship entities.  This prevents the existing entities from being
      // garbage collected, and thus preventing an InvalidEntity exception from being thrown.
      var existingPhase = phase;
      var existingGroup = groupPhase;
      var existingCrew = crew;
      var existingMaterialClass = materialClass;
      var existingWbsValues = WbsValuesNoLazyLoad;

      // With a cache set, the categories read their own relations first. Then each pending
      // relation that the read options request is resolved from the matching cache in readCache,
      // not by the new per-property services that the lazy getters create. Without a cache, this
      // block is skipped.
      if (readCache != null)
      {
        foreach (var itemCostCategory in AllCategories)
        {
          itemCostCategory.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCache, readCaches);
        }

        if (IsPhaseReadPending && ShouldReadWithPhase(readOptions))
        {
          Phase = readCache.PhaseCache.Resolve(serviceStrategyFactory, PhaseCode);
        }

        if (IsGroupPhaseReadPending && ShouldReadWithGroupPhase(readOptions))
        {
          GroupPhase = readCache.PhaseCache.Resolve(serviceStrategyFactory, GroupPhaseCode);
        }

        if (IsCrewReadPending && ShouldReadWithCrew(readOptions))
        {
          Crew = readCache.CrewCache.Resolve(serviceStrategyFactory, CrewId);
        }

        if (IsTakeoffUnitReadPending && ShouldReadWithTakeoffUnit(readOptions))
        {
          TakeoffUnit = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, TakeoffUnitName);
        }

        if (IsMaterialClassReadPending && ShouldReadWithMaterialClass(readOptions))
        {
          MaterialClass = readCache.MaterialClassCache.Resolve(serviceStrategyFactory, MaterialClassName);
        }

        if (IsAttachmentsReadPending && ShouldReadWithAttachments(readOptions))
        {
          ReadAttachments(serviceStrategyFactory, readCache);
        }

        if (IsWbsValuesReadPending && ShouldReadWithWbsValues(readOptions))
        {
          ReadWbsValues(serviceStrategyFactory, readCache);
        }
      }

      // The method recurses into each related entity, passing both the reference held before this
      // read and the one held now.
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, existingPhase, phase, readCaches);
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, existingGroup, groupPhase, readCaches);
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, existingCrew, crew, readCaches);
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, existingMaterialClass, materialClass, readCaches);
      ReadRelatedEntities(serviceStrategyFactory, visitedEntities, existingWbsValues, WbsValuesNoLazyLoad, readCaches);

      return true;
    }

    #endregion

    #region Other members

    internal sealed override void SetOriginalValuesToNull()
    {
      // Every snapshot is cleared: the item's own and each category's. The item's next
      // OriginalValues access copies CurrentValues afresh.
      OriginalValues = null;

      EquipmentCategory.OriginalValues = null;
      LaborCategory.OriginalValues = null;
      MaterialCategory.OriginalValues = null;
      OtherCategory.OriginalValues = null;
      SubcontractCategory.OriginalValues = null;
    }

    internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
    {
      base.OnBeforeInsertOrUpdate(context);

      // New items get empty attachment and WBS collections before their first write. Because the
      // fields are then non-null, the Is...ReadPending checks for these collections are false
      // afterwards.
      if (EntityStateNoUpdate == EntityState.AddPending)
      {
        EnsureAttachmentsExist();
        EnsureWbsValuesExist();
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnEntityStateChanged()
    {
      base.OnEntityStateChanged();

      // Attachments follow the item's state through SetDeletedAndClearIfNeeded on every state
      // change, and the null field is passed as is when none exist.
      SetDeletedAndClearIfNeeded(attachments);

      if (EntityStateNoUpdate == EntityState.Unchanged)
      {
        // Possible server-side changes no longer warrant setting Group Phase
        SkipSetGroupPhaseBeforeInsertOrUpdate = false;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected void ShallowCopyTo(ItemEntity otherEntity)
    {
      if (otherEntity == null)
      {
        throw new ArgumentNullException("otherEntity");
      }

      // The target's field is nulled first because the WbsValuesNoLazyLoad setter rejects a second
      // assignment. The new collection copies the read-only flag and receives the same WBS value
      // entities, with AddRangeIgnoreReadOnly adding them despite that flag.
      if (wbsValues != null)
      {
        otherEntity.wbsValues = null;
        otherEntity.WbsValues = new WbsValueEntityCollection
        {
          IsReadOnlyInternal = WbsValues.IsReadOnlyInternal
        };

        otherEntity.WbsValues.AddRangeIgnoreReadOnly(WbsValues);
      }

      // The target gets a new empty attachment collection that carries the source's read-only
      // flag, or null if the source has none. Attachment items are not copied.
      otherEntity.attachments = null;
      if (attachments != null)
      {
        otherEntity.attachments = new ItemAttachmentEntityCollection
        {
          IsReadOnlyInternal = attachments.IsReadOnlyInternal
        };
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected void DeepCopyTo(ItemEntity otherEntity, IDictionary<Type, IDictionary<Entity, Entity>> map)
    {
      if (otherEntity == null)
      {
        throw new ArgumentNullException("otherEntity");
      }

      if (map == null)
      {
        throw new ArgumentNullException("map");
      }

      // Don't preserve entity state as this really isn't a deep copy
      // Don't preserve original values as the copies should be considered new relative to the database
      // The copied entity is free to change as its states is independent of the original

      otherEntity.Crew = DeepCopy(Crew, map);
      // Each related entity is read through its public getter, so lazy reads can run on the source
      // before copying, and the map is passed to every copy. Assigning WbsValues throws if the
      // target already has a WBS collection.
      otherEntity.Phase = DeepCopy(Phase, map);
      otherEntity.GroupPhase = DeepCopy(GroupPhase, map);
      otherEntity.TakeoffUnit = DeepCopy(TakeoffUnit, map);
      otherEntity.MaterialClass = DeepCopy(MaterialClass, map);
      otherEntity.WbsValues = WbsValues.DeepCopy(map);

      // The categories are copied into the target's existing category objects, so all five must
      // already be non-null on otherEntity.
      EquipmentCategory.DeepCopyTo(otherEntity.EquipmentCategory, map);
      LaborCategory.DeepCopyTo(otherEntity.LaborCategory, map);
      MaterialCategory.DeepCopyTo(otherEntity.MaterialCategory, map);
      OtherCategory.DeepCopyTo(otherEntity.OtherCategory, map);
      SubcontractCategory.DeepCopyTo(otherEntity.SubcontractCategory, map);
    }

    /// <summary>
    /// This hook is called only after TakeoffUnit has actually changed, and it receives the
    /// previous unit name. The base implementation is empty.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected virtual void OnTakeoffUnitChanged(string oldTakeoffUnitName)
    { }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
    {
      // Every check receives both the requested propertyName and its own property name.
      // WastePercent is range-checked from 0 up to MaximumWastePercent, and the string checks
      // compare lengths against the constants above.
      StringValidator.TryValidatePropertyLength(propertyName, "Description", MaximumDescriptionLength, Description, results);
      StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "ItemCode", MaximumItemCodeLength, ItemCode, results);
      ValueValidator.TryValidatePropertyInRange(propertyName, "WastePercent", 0, MaximumWastePercent, WastePercent, results);
      StringValidator.TryValidatePropertyLength(propertyName, "PriceUpdateCode", MaximumPriceUpdateCodeLength, PriceUpdateCode, results);
      StringValidator.TryValidatePropertyLength(propertyName, "CombinedJobCostCostCode", MaximumCombinedJobCostCostCodeLength, CombinedJobCostCostCode, results);
      ValueValidator.TryValidateProperty(propertyName, "Phase", results, () =>
      {
        // An empty phase code gives InvalidNull. Testing IsPhaseReadPending first short-circuits
        // before the Phase getter, so validation never forces a database read; the group-phase
        // rule applies only when a phase is already cached or lazy reading is off.
        if (string.IsNullOrEmpty(PhaseCode))
        {
          return ValidationStrings.InvalidNull;
        }

        if (!IsPhaseReadPending && Phase != null && Phase.IsGroup)
        {
          return ValidationStrings.InvalidGroupPhase;
        }

        return null;
      });
      // The takeoff unit must have a non-empty name. Only the stored name is tested, so no unit
      // entity is read.
      ValueValidator.TryValidatePropertyMustBeTrue(
        propertyName,
        "TakeoffUnit",
        !string.IsNullOrEmpty(TakeoffUnitName),
        () => ValidationStrings.InvalidNull,
        results);
      // The WBS rule works on the raw collection and returns null, meaning valid, when that
      // collection has never been loaded.
      ValueValidator.TryValidateProperty(propertyName, "WbsValues", results, GetWbsIndexesWithMultipleWbsValues);
      AddValidationFailuresForCategory(propertyName, LaborCategory, "LaborCategory", results);
      AddValidationFailuresForCategory(propertyName, MaterialCategory, "MaterialCategory", results);
      AddValidationFailuresForCategory(propertyName, SubcontractCategory, "SubcontractCategory", results);
      AddValidationFailuresForCategory(propertyName, EquipmentCategory, "EquipmentCategory", results);
      AddValidationFailuresForCategory(propertyName, OtherCategory, "OtherCategory", results);
    }

    private static void AddValidationFailuresForCategory(string propertyNameToValidate, ItemCostCategory category, string propertyName, ICollection<ValidationResult> results)
    {
      // If the category property is selected, the whole category is validated by passing a null
      // property name, and each failure is relabelled.
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, propertyName))
      {
        return;
      }

      var validationResults = new List<ValidationResult>();
      category.TryValidateProperty(null, validationResults, true);

      for (var i = 0; i < validationResults.Count; i++)
      {
        AddItemCategoryPropertyFailure(validationResults[i], propertyName, results);
      }
    }

    private static void AddItemCategoryPropertyFailure(ValidationResult result, string categoryPropertyName, ICollection<ValidationResult> results)
    {
      // adds item category / item / parent entities to the member names.
      var memberNamesList = new List<string>();
      // Member names are prefixed with the category's property name. For example, "Quantity"
      // reported by the labor category becomes "LaborCategory.Quantity". A failure with no member
      // names is re-added with an empty list.
      foreach (var memberName in result.MemberNames)
      {
        var memberNameValue = string.Format(CultureInfo.CurrentCulture, "{0}.{1}", categoryPropertyName, memberName);
        memberNamesList.Add(memberNameValue);
      }

      var validationResult = new ValidationResult(result.ErrorMessage, memberNamesList);

      results.Add(validationResult);
    }

    private string GetWbsIndexesWithMultipleWbsValues()
    {
      if (WbsValuesNoLazyLoad == null)
      {
        return null;
      }

      ISet<string> wbsValueErrorMessages = null;
      // The scan covers WBS indexes 0 to 39. Indexes outside that range are ignored, and a second
      // or later use of an index adds a message.
      var wbsIndexesUsed = new bool[40];

      for (var i = 0; i < WbsValuesNoLazyLoad.Count; i++)
      {
        var wbsValue = WbsValuesNoLazyLoad[i];
        var wbsIndex = wbsValue.WbsIndex;
        var validWbsIndex = wbsIndex >= 0 && wbsIndex < wbsIndexesUsed.Length;
        var usedAlready = validWbsIndex && wbsIndexesUsed[wbsIndex];
        if (validWbsIndex)
        {
          wbsIndexesUsed[wbsIndex] = true;
        }

        if (!usedAlready)
        {
          continue;
        }

        // The set deduplicates the messages, so an index used three times still yields one
        // message. All messages are joined with newlines, and null means no duplicates.
        if (wbsValueErrorMessages == null)
        {
          wbsValueErrorMessages = new HashSet<string>();
        }

        var errorMessage = string.Format(CultureInfo.CurrentCulture, ValidationStrings.MultipleWbsValuesForWbsIndex, wbsValue.WbsIndex);
        wbsValueErrorMessages.Add(errorMessage);
      }

      if (wbsValueErrorMessages != null)
      {
        return string.Join(System.Environment.NewLine, wbsValueErrorMessages);
      }

      return null;
    }

    private void ReadAttachments(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
    {
      IItemServiceStrategy itemServiceStrategy;
      // The item strategy follows the connection type, as in MaterialClass. The result is assigned
      // through the Attachments setter, so the collection's ParentEntity becomes this item.
      var info = ConnectionInfo as EstimateConnectionInfo;
      if (info != null)
      {
        itemServiceStrategy = serviceStrategyFactory.CreateEstimateItemServiceStrategy(info, ReadOptions, readCache);
      }
      else
      {
        var standardDBConnectionInfo = (StandardDBConnectionInfo)ConnectionInfo;
        itemServiceStrategy = serviceStrategyFactory.CreateStandardDBItemServiceStrategy(standardDBConnectionInfo, ReadOptions, readCache);
      }

      Attachments = itemServiceStrategy.ReadItemAttachmentsByItemId(Id);
    }

    private void ReadWbsValues(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
    {
      // The WBS values are read from the keys held in CurrentValues.Wbs. Assigning the result
      // through WbsValues attaches the change handlers.
      var wbsServiceStrategy = serviceStrategyFactory.CreateWbsServiceStrategy(ConnectionInfo, ReadOptions, readCache);
      WbsValues = wbsServiceStrategy.ReadWbsValues(CurrentValues.Wbs);
    }

    /// <summary>
    /// Serializes from WbsValues to CurrentValues.Wbs where elements of CurrentValues.Wbs contain the same data.
    /// </summary>
    private void SerializeWbsValuesToCurrentValues()
    {
      // The method returns early when no collection is loaded or when the values match element by
      // element. In those cases CurrentValues and the state stay untouched.
      var wbsValuesFromCollection = GetValuesFromWbsValuesCollection();

      if (wbsValuesFromCollection == null)
      {
        return;
      }

      if (wbsValuesFromCollection.SequenceEqual(CurrentValues.Wbs))
      {
        return;
      }

      // Force original values to be initialized prior to changing current values,
      // so that original values won't inadvertently hold the modified value in the event
      // OriginalValues is initialized afterwards, e.g. POCO class behavior.
      var temp = OriginalValues;

      // The values are copied in place with CopyTo, so CurrentValues.Wbs must have at least 40
      // elements. This method only moves an item from Unchanged to Modified and never back.
      wbsValuesFromCollection.CopyTo(CurrentValues.Wbs, 0);

      if (EntityStateNoUpdate == EntityState.Unchanged && !CurrentValues.Wbs.SequenceEqual(OriginalValues.Wbs))
      {
        EntityState = EntityState.Modified;
      }
    }

    /// <summary>
    /// Returns the array of values or null if WbsValuesNoLazyLoad is null.
    /// </summary>
    private string[] GetValuesFromWbsValuesCollection()
    {
      if (WbsValuesNoLazyLoad == null)
      {
        return null;
      }

      // Initialize all levels of Wbs to string.Empty, then fill in all as they are
      // encountered in the collection.  This results in accurate representation of
      // the collection to the best of our knowledge.
      var result = new string[40];

      // Unused indexes must be empty strings rather than null, so the comparisons with
      // CurrentValues.Wbs see matching text.
      for (var i = 0; i < result.Length; i++)
      {
        result[i] = string.Empty;
      }

      foreach (var wbsValue in WbsValuesNoLazyLoad)
      {
        var wbsIndex = wbsValue.WbsIndex;
        // Out-of-range indexes and deleted or delete-pending values are skipped, and for a
        // repeated index the later value wins. Example: "A" at index 0 and "C" at index 2 give
        // ["A", "", "C", "", ...], with 40 entries in total.
        if (wbsIndex < 0 || wbsIndex >= result.Length || wbsValue.IsEntityStateDeletedOrDeletePending)
        {
          continue;
        }

        result[wbsIndex] = wbsValue.Value;
      }

      return result;
    }

    private void WbsValuesOnItemsAddedRemoved(object sender, EntityCollectionItemsAddedRemovedEventArgs e)
    {
      // Per-item subscriptions are kept in step with collection membership. Removed values lose
      // the state handler and added values gain it, followed by one recompute.
      foreach (Entity removedWbsValue in e.RemovedItems)
      {
        removedWbsValue.EntityStateChanged -= WbsValueOnEntityStateChanged;
      }

      foreach (Entity addedWbsValue in e.AddedItems)
      {
        addedWbsValue.EntityStateChanged += WbsValueOnEntityStateChanged;
      }

      OnWbsValuesChanged();
    }

    private void WbsValueOnEntityStateChanged(object sender, EntityStateChangedEventArgs e)
    {
      OnWbsValuesChanged();
    }

    private void OnWbsValuesChanged()
    {
      if (isHandlingWbsValuesChanged)
      {
        return;
      }

      isHandlingWbsValuesChanged = true;

      try
      {
        // Force original values to be initialized prior to changing current values,
        // so that original values won't inadvertently hold the modified value in the event
        // OriginalValues is initialized afterwards, e.g. POCO class behavior.
        var temp = OriginalValues;

        // A full SerializeToCurrentValues runs here, not only the WBS part, so cached related
        // entities and categories are also pushed back into their keys.
        SerializeToCurrentValues();

        if (this.EntityStateNoUpdate == EntityState.Unchanged && !CurrentValues.Wbs.SequenceEqual(OriginalValues.Wbs))
        {
          EntityState = EntityState.Modified;
        }
        else if (EntityStateNoUpdate == EntityState.Modified && AreCurrentValuesEqualToOriginalValues)
        {
          EntityState = EntityState.Unchanged;
        }
      }
      finally
      {
        isHandlingWbsValuesChanged = false;
      }
    }

    private void EnsureAttachmentsExist()
    {
      // This is shared by the Attachments getter and OnBeforeInsertOrUpdate. It creates an empty
      // collection only when none exists and never replaces one.
      if (attachments == null)
      {
        Attachments = new ItemAttachmentEntityCollection { ParentEntity = this };
      }
    }

    private void EnsureWbsValuesExist()
    {
      // The null check is required because the WbsValuesNoLazyLoad setter throws when a collection
      // is already attached.
      if (WbsValuesNoLazyLoad == null)
      {
        // Relies on hookup from the WbsValuesNoLazyLoad property
        WbsValues = new WbsValueEntityCollection();
      }
    }

    #endregion

    #region Nested types

    /// <summary>
    /// This holds what GetDataForRollback captures. Rollback casts its argument back to this type
    /// and restores the three values.
    /// </summary>
    private sealed class RollbackData
    {
      internal int Id { get; set; }

      internal string GroupPhase { get; set; }

      internal PhaseEntity GroupPhaseEntity { get; set; }
    }

    #endregion
  }
}
