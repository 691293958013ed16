using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
   /// <summary>
   /// Represents an item that contains rate table data. 
   /// </summary>
   [EntityCollectionType(typeof(RateTableEntityCollection))]
   public sealed class RateTableEntity : Entity, IEquatable<RateTableEntity>
   {
      /// <summary>
      /// Gets or sets the row name.
      /// </summary>
      /// <value>The row name.</value>
      [Key]
      public string Name
      {
         get
         {
            return CurrentValues.Name;
         }

         set
         {
            // Formatting runs before SetPropertyValue, so the formatted text, with
            // MaximumNameLength passed as the limit, is what gets stored and compared with
            // OriginalValues.Name.
            value = FormatName(value);
            SetPropertyValue("Name", ref CurrentValues.Name, value, OriginalValues.Name);
         }
      }

      /// <summary>
      /// Gets or sets the category: Labor or Equipment.
      /// </summary>
      [Key]
      public CostCategory Category
      {
         get
         {
            return (CostCategory) CurrentValues.Category;
         }

         set
         {
            SetPropertyValue("Category", ref CurrentValues.Category, (int) value, OriginalValues.Category);
         }
      }

      /// <summary>
      /// Gets or sets the description.
      /// </summary>
      public string Description
      {
         get
         {
            return CurrentValues.Description;
         }

         set
         {
            SetPropertyValue("Description", ref CurrentValues.Description, value, OriginalValues.Description);
         }
      }

      /// <summary>
      /// Gets the UTC date and time that the rate table characteristics were last modified.
      /// </summary>
      /// <remarks>
      /// Returns <c>null</c> when the rate table characteristics have not been modified.
      /// </remarks>
      public DateTime? LastModifiedAt
      {
         get
         {
            DateTime? lastModifiedAt;
            // DateTime.MinValue is the stored marker for "never modified"; the setter maps null
            // back to it. A real MinValue timestamp therefore reads back as null.
            if (CurrentValues.DateChanged == DateTime.MinValue)
            {
               lastModifiedAt = null;
            }
            else
            {
               lastModifiedAt = CurrentValues.DateChanged;
            }

            return lastModifiedAt;
         }

         internal set
         {
            CurrentValues.DateChanged = value.HasValue ? value.GetValueOrDefault() : DateTime.MinValue;
         }
      }

      /// <summary>
      /// Gets/sets the number of hours worked per day.
      /// </summary>
      /// <value>The number of hours worked per day.</value>
      public double HoursPerDay
      {
         get
         {
            return CurrentValues.HoursPerDay;
         }

         set
         {
            SetPropertyValue("HoursPerDay", ref CurrentValues.HoursPerDay, value, OriginalValues.HoursPerDay);
         }
      }

      /// <summary>
      /// Gets/sets the number of hours worked per week.
      /// </summary>
      /// <value>The number of hours worked per week.</value>
      public double HoursPerWeek
      {
         get
         {
            return CurrentValues.HoursPerWeek;
         }

         set
         {
            SetPropertyValue("HoursPerWeek", ref CurrentValues.HoursPerWeek, value, OriginalValues.HoursPerWeek);
         }
      }

      /// <summary>
      /// Gets/sets the number of hours worked per month.
      /// </summary>
      /// <value>The number of hours worked per month.</value>
      public double HoursPerMonth
      {
         get
         {
            return CurrentValues.HoursPerMonth;
         }

         set
         {
            SetPropertyValue("HoursPerMonth", ref CurrentValues.HoursPerMonth, value, OriginalValues.HoursPerMonth);
         }
      }

      /// <summary>
      /// Gets or sets the note.
      /// </summary>
      /// <value>The note.</value>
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
      /// Gets or sets a collection of column headings.
      /// </summary>
      public RateTableColumnHeadingEntityCollection ColumnHeadings
      {
         get
         {
            // Each lazy access builds its own read cache and factory, and disposes the factory
            // afterwards. Nothing read here is shared with other reads.
            if (IsColumnHeadingsReadPending)
            {
               EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
               using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
               {
                  ReadColumnHeadings(serviceStrategyFactory, readCache);
               }
            }

            // When no read is pending (unsaved entity, lazy reading off, or already loaded), this
            // guarantees the getter never returns null.
            EnsureColumnHeadingsExist();

            return columnHeadings;
         }

         internal set
         {
            columnHeadings = value;
            if (columnHeadings != null)
            {
               // This sets the back-reference to the owning table. Assigning null clears the field
               // and re-arms a lazy read on a stored table.
               columnHeadings.RateTable = this;
            }
         }
      }

      /// <summary>
      /// Gets whether the read of <see cref="ColumnHeadings"/> is pending.
      /// </summary>
      public bool IsColumnHeadingsReadPending
      {
         get
         {
            // An Id of 0 or less marks an entity not yet written (see HasBeenWritten), so there is
            // nothing to read. A null collection on a stored entity re-arms the read.
            return Id > 0 && columnHeadings == null && IsLazyReadingEnabled;
         }
      }

      /// <summary>
      /// Gets or sets a collection of details.
      /// </summary>
      public RateTableDetailEntityCollection Details
      {
         get
         {
            if (IsDetailsReadPending)
            {
               EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
               using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
               {
                  ReadDetails(serviceStrategyFactory, readCache);
               }
            }

            EnsureDetailsExist();

            return details;
         }

         internal set
         {
            details = value;
            if (details != null)
            {
               details.ParentEntity = this;
            }
         }
      }

      /// <summary>
      /// Gets whether the read of <see cref="Details"/> is pending.
      /// </summary>
      public bool IsDetailsReadPending
      {
         get
         {
            return Id > 0 && details == null && IsLazyReadingEnabled;
         }
      }

      internal override EntityDBTypes EntityDBTypes
      {
         get
         {
            return EntityDBTypes.StandardDBAndEstimate;
         }
      }

      /// <summary>
      /// Gets whether the name or category was modified.
      /// </summary>
      internal bool IsNameOrCategoryModified
      {
         get
         {
            // This compares raw stored values and reports only for Modified; AddPending and
            // deleted entities always give false.
            return EntityStateNoUpdate == EntityState.Modified && (CurrentValues.Name != OriginalValues.Name || (int) Category != OriginalValues.Category);
         }
      }

      internal RateTableValues CurrentValues { get; }

      internal RateTableValues OriginalValues
      {
         get
         {
            // The snapshot is taken lazily. Setters evaluate OriginalValues as an argument before
            // SetPropertyValue runs, so the first setter call copies the values as they were
            // before that change.
            if (originalValues == null)
            {
               OriginalValues = CurrentValues.ShallowCopy();
            }

            return originalValues;
         }

         private set
         {
            originalValues = value;
         }
      }

      internal override bool AreCurrentValuesEqualToOriginalValues
      {
         get
         {
            // A null snapshot means no setter has run since it was cleared, so nothing can differ.
            if (originalValues == null)
            {
               return true;
            }
            else
            {
               SerializeToCurrentValues();
               return CurrentValues.ValuesEqual(OriginalValues);
            }
         }
      }

      internal int Id
      {
         get
         {
            return CurrentValues.Id;
         }

         set
         {
            CurrentValues.Id = value;
         }
      }

      /// <inheritdoc />
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override bool HasBeenWritten
      {
         get
         {
            return Id > 0;
         }
      }

      /// <summary>
      /// Constructs a new <see cref="RateTableEntity"/>.
      /// </summary>
      public RateTableEntity()
         : this(new RateTableValues(), EntityState.AddPending)
      {
         // New tables start with a pseudo id so they count as unwritten until saved.
         Id = NextPseudoInt32Id;

         // The defaults are 8, 40 and 173.33; 173.33 matches 40 × 52 / 12.
         HoursPerDay = DefaultHoursPerDay;
         HoursPerWeek = DefaultHoursPerWeek;
         HoursPerMonth = DefaultHoursPerMonth;
      }

      /// <summary>
      /// Constructs a new <see cref="RateTableEntity"/> with the specified name.
      /// </summary>
      /// <param name="name">The name.</param>
      public RateTableEntity(string name)
         : this()
      {
         Name = name;
      }

      /// <summary>
      /// Constructs a new <see cref="RateTableEntity"/> with the specified category.
      /// </summary>
      /// <param name="category">The category.</param>
      public RateTableEntity(CostCategory category)
         : this()
      {
         Category = category;
      }

      /// <summary>
      /// Constructs a new <see cref="RateTableEntity"/> with the specified category and name.
      /// </summary>
      /// <param name="category">The category.</param>
      /// <param name="name">The name.</param>
      public RateTableEntity(CostCategory category, string name)
         : this()
      {
         Category = category;
         Name = name;
      }

      internal RateTableEntity(RateTableValues values, EntityState entityState)
         : base(entityState)
      {
         // Used for rows read from storage: no pseudo id and no default hours are applied, and
         // values are used as given.
         CurrentValues = values;
      }

      /// <summary>
      /// Formats a rate table name by removing non-digit characters besides any one decimal.
      /// </summary>
      /// <param name="rateTableName">The raw rate table name</param>
      public static string FormatName(string rateTableName)
      {
         return ValueFormatter.FormatUserTextToDBText(rateTableName, MaximumNameLength, ValueFormatSkipNonDigitMode.SkipFirstDecimal);
      }

      /// <inheritdoc />
      public override void Delete()
      {
         SetDeletePending();
      }

      /// <inheritdoc />
      public bool Equals(RateTableEntity other)
      {
         if (other == null)
         {
            return false;
         }

         if (ReferenceEquals(this, other))
         {
            return true;
         }

         // Entities with Id 0 or less are equal only by reference. Equal Ids on incompatible
         // connections are different rows.
         return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
      }

      /// <inheritdoc />
      public override bool Equals(object obj)
      {
         return Equals(obj as RateTableEntity);
      }

      /// <inheritdoc />
      public override int GetHashCode()
      {
         // The hash follows Id, which Rollback and SetInvalidIdentity can change. An entity held
         // in a hash-based collection across such a change is looked up under a different hash.
         return ComputeHashCode(Id);
      }

      /// <inheritdoc />
      public override string ToString()
      {
         return "<" + GetType().Name + "> Name='" + Name + "', Category=" + Category.ToString();
      }

      internal static int GetKey(RateTableEntity entity)
      {
         // Null, deleted and delete-pending tables all map to 0 instead of their Id.
         if (entity == null || entity.IsEntityStateDeletedOrDeletePending)
         {
            return 0;
         }
         else
         {
            return entity.Id;
         }
      }

      /// <inheritdoc />
      internal override void VisitRelatedEntities(EntityVisitor visitor)
      {
         // This reads the fields rather than the properties so visiting never triggers a lazy
         // read. Unloaded collections are passed as null.
         visitor.VisitEntities(columnHeadings);
         visitor.VisitEntities(details);
      }

      /// <inheritdoc />
      internal override object GetDataForRollback()
      {
         // Id and LastModifiedAt are the values this entity's write path changes, so they are what
         // a failed write must restore.
         var rollbackData = new RollbackData();
         rollbackData.Id = Id;
         rollbackData.LastModifiedAt = LastModifiedAt;
         return rollbackData;
      }

      /// <inheritdoc />
      internal override void Rollback(object rollbackData)
      {
         var data = (RollbackData) rollbackData;

         Id = data.Id;
         LastModifiedAt = data.LastModifiedAt;
      }

      /// <inheritdoc />
      internal override void SetInvalidIdentity()
      {
         // A fresh pseudo id makes the entity unwritten again: HasBeenWritten is false and lazy
         // reads are off.
         Id = NextPseudoInt32Id;
      }

      /// <inheritdoc />
      internal override void SerializeToCurrentValues()
      {
      }

      /// <inheritdoc />
      internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
      {
         if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
         {
            return false;
         }

         // The pre-read collections are kept so the recursive reads below get both the old and the
         // new collection.
         RateTableColumnHeadingEntityCollection oldColumnHeadings = columnHeadings;
         RateTableDetailEntityCollection oldDetails = details;

         // Without a read cache only already loaded collections are recursed into, and nothing new
         // is read.
         if (readCache != null)
         {
            if (IsColumnHeadingsReadPending)
            {
               if (ShouldReadWithColumnHeadings(readOptions))
               {
                  ReadColumnHeadings(serviceStrategyFactory, readCache);
               }
            }

            if (IsDetailsReadPending)
            {
               if (ShouldReadWithDetails(readOptions))
               {
                  ReadDetails(serviceStrategyFactory, readCache);
               }
            }
         }

         ReadRelatedEntities(serviceStrategyFactory, visitedEntities, oldColumnHeadings, columnHeadings, readCaches);
         ReadRelatedEntities(serviceStrategyFactory, visitedEntities, oldDetails, details, readCaches);

         return true;
      }

      /// <inheritdoc />
      internal override void SetOriginalValuesToNull()
      {
         OriginalValues = null;
      }

      /// <inheritdoc />
      internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
      {
         base.OnBeforeInsertOrUpdate(context);

         // The timestamp comes from the write context, so every entity in one write shares it.
         // Deletes leave it unchanged.
         if (EntityStateNoUpdate == EntityState.AddPending || EntityStateNoUpdate == EntityState.Modified)
         {
            LastModifiedAt = context.WriteDateTime;
         }

         // New tables always get their collections, even if empty. Stored tables are not forced to
         // load them here.
         if (EntityStateNoUpdate == EntityState.AddPending)
         {
            EnsureColumnHeadingsExist();
            EnsureDetailsExist();
         }
      }

      /// <inheritdoc />
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override void OnEntityStateChanged()
      {
         base.OnEntityStateChanged();

         // Details follow the entity state through the helper. Column headings are only emptied
         // once the state is Deleted.
         this.SetDeletedAndClearIfNeeded(details);

         if (EntityStateNoUpdate == EntityState.Deleted)
         {
            if (columnHeadings != null)
            {
               columnHeadings.Clear();
            }
         }
      }

      /// <inheritdoc />
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
      {
         StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Name), MaximumNameLength, Name, results);

         // The category is stored as an int and cast without checks, so this rule is what rejects
         // values other than Labor or Equipment. The message is built only when needed.
         ValueValidator.TryValidatePropertyMustBeTrue(propertyName, nameof(Category), Category == CostCategory.Equipment || Category == CostCategory.Labor, () =>
         {
            return ValidationStrings.InvalidNotLaborOrEquipment;
         }, results);

         StringValidator.TryValidatePropertyLength(propertyName, nameof(Description), MaximumDescriptionLength, Description, results);

         // Day is checked against week and month, and week against month. Changing one hour value
         // can make another property fail validation.
         TimeValidator.TryValidatePropertyHoursPerDay(propertyName, nameof(HoursPerDay), HoursPerDay, HoursPerWeek, HoursPerMonth, results);
         TimeValidator.TryValidatePropertyHoursPerWeek(propertyName, nameof(HoursPerWeek), HoursPerWeek, HoursPerMonth, results);
         TimeValidator.TryValidatePropertyHoursPerMonth(propertyName, nameof(HoursPerMonth), HoursPerMonth, results);
      }

      private void ReadColumnHeadings(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
      {
         ICrewServiceStrategy strategy = serviceStrategyFactory.CreateCrewServiceStrategy(ConnectionInfo, ReadOptions, readCache);
         ColumnHeadings = strategy.ReadRateTableColumnHeadings(Id);
      }

      private void ReadDetails(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
      {
         ICrewServiceStrategy strategy = serviceStrategyFactory.CreateCrewServiceStrategy(ConnectionInfo, ReadOptions, readCache);
         Details = strategy.ReadRateTableDetails(Id);
      }

      private void EnsureColumnHeadingsExist()
      {
         if (columnHeadings == null)
         {
            ColumnHeadings = new RateTableColumnHeadingEntityCollection();
         }
      }

      private void EnsureDetailsExist()
      {
         if (details == null)
         {
            Details = new RateTableDetailEntityCollection
            {
               ParentEntity = this
            };
         }
      }

      private sealed class RollbackData
      {
         internal int Id { get; set; }

         internal DateTime? LastModifiedAt { get; set; }
      }

      internal static bool ShouldReadWithColumnHeadings(EntityReadOptions readOptions)
      {
         // With null options, nothing is read eagerly.
         return readOptions != null && readOptions.ShouldReadWith(typeof(RateTableEntity), typeof(RateTableColumnHeadingEntityCollection), nameof(ColumnHeadings));
      }

      internal static bool ShouldReadWithDetails(EntityReadOptions readOptions)
      {
         return readOptions != null && readOptions.ShouldReadWith(typeof(RateTableEntity), typeof(RateTableDetailEntityCollection), nameof(Details));
      }

      /// <summary>
      /// The maximum allowed length of a rate table description.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public const int MaximumDescriptionLength = 70;

      /// <summary>
      /// The maximum allowed length of a rate table name.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public const int MaximumNameLength = 20;

      /// <summary>
      /// The default number of hours worked per day.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public const double DefaultHoursPerDay = 8.0;

      /// <summary>
      /// The maximum number of hours worked per day.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public const int MaximumHoursPerDay = 24;

      /// <summary>
      /// The default number of hours worked per week.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public const double DefaultHoursPerWeek = 40.0;

      /// <summary>
      /// The maximum number of hours worked per week.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public const int MaximumHoursPerWeek = 168;

      /// <summary>
      /// The default number of hours worked per month.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public const double DefaultHoursPerMonth = 173.33;

      /// <summary>
      /// The maximum number of hours worked per month.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public const int MaximumHoursPerMonth = 744;

      private RateTableColumnHeadingEntityCollection columnHeadings;
      private RateTableDetailEntityCollection details;
      private RateTableValues originalValues;
   }
}
