using Sage;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// Base type for all entities.
    /// </summary>
    public abstract partial class Entity : IDataErrorInfo, INotifyPropertyChanging, INotifyPropertyChanged
    {
        // Used to generate pseudo ids for entities that were created locally
        // and don't exist in the datastore yet.  Usually the actual identity
        // field value that is chosen by the datastore is set to the pseudo
        // (non-zero) value so that all entities that have the same identity
        // are resolved to use the same entity instance                                                  
        private static int pseudoInt32Id;

        // Property changed notifications collected while notification is delayed.
        private ICollection<PropertyChangedInfo> delayedPropertyChangedInfo;

        /// <summary>
        /// Initializes a new entity in the add pending state.
        /// </summary>
        internal Entity()
            : this(EntityState.AddPending)
        {
        }

        /// <summary>
        /// Initializes a new entity in the given state.
        /// </summary>
        /// <param name="entityState">
        /// The initial state of the entity.
        /// </param>
        internal Entity(EntityState entityState)
        {
            // The backing property is set directly, so construction raises no event and clears no
            // original values.
            EntityStateNoUpdate = entityState;
        }

        /// <summary>
        /// Occurs when the <see cref="EntityState"/> property value is changed.
        /// </summary>
        public event EventHandler<EntityStateChangedEventArgs> EntityStateChanged;

        /// <summary>
        /// Occurs when the value of any property is about to be changed.  
        /// This is the same as the <see cref="INotifyPropertyChanging"/> 
        /// interface.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Notification is done via the event info declared on 
        /// <see cref="INotifyPropertyChanged"/>.  This is the same as the 
        /// <see cref="INotifyPropertyChanged"/> interface.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the state of this entity.
        /// </summary>
        /// <value>
        /// A <see cref="global::DorriVia.Data.EntityState"/> value.
        /// </value>
        public EntityState EntityState
        {
            get
            {
                // Reading the state can change it. Unchanged and Modified entities are
                // re-serialized first, which may move the state and raise EntityStateChanged.
                // Internal code that must not trigger this reads EntityStateNoUpdate instead.
                RealizePendingEntityStateChange();

                return EntityStateNoUpdate;
            }

            internal set
            {
                EntityState previousEntityState = EntityStateNoUpdate;
                EntityStateNoUpdate = value;

                // Setting the same state again raises no event and leaves the original values in
                // place.
                if (previousEntityState != EntityStateNoUpdate)
                {
                    // Original values are cleared before the hook and the event run, so handlers
                    // of a move to Unchanged already see the cleared originals.
                    if (value == EntityState.Unchanged)
                    {
                        SetOriginalValuesToNull();
                    }

                    OnEntityStateChanged();

                    // Raise the EntityStateChanged event.
                    EventHandler<EntityStateChangedEventArgs> handler =
                        EntityStateChanged;
                    if (handler != null)
                    {
                        EntityStateChangedEventArgs entityStateChangedEventArgs =
                            new EntityStateChangedEventArgs(
                                previousEntityState, EntityStateNoUpdate);
                        handler(this, entityStateChangedEventArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a <see cref="bool"/> that indicates whether the entity
        /// state is <see cref="global::DorriVia.Data.EntityState.Deleted"/>
        /// or <see cref="global::DorriVia.Data.
        /// EntityState.DeletePending"/>.
        /// </summary>
        /// <value>
        /// <c>true</c> if the entity state is 
        /// <see cref="global::DorriVia.Data.EntityState.Deleted"/> 
        /// or <see cref="global::DorriVia.Data.
        /// EntityState.DeletePending"/>;
        /// otherwise, <c>false</c>.
        /// </value>
        public bool IsEntityStateDeletedOrDeletePending
        {
            get
            {
                // The backing state is read so this check does not trigger the re-serialization
                // done by the state getter.
                return EntityStateNoUpdate == EntityState.Deleted 
                       || EntityStateNoUpdate == EntityState.DeletePending;
            }
        }

        /// <summary>
        /// Returns the <see cref="ConnectionInfo"/> object for the 
        /// source of this entity during a read operation.  When the value 
        /// passed to a write operation is null or identical to this value, then
        /// the entity will be inserted or updated as needed.  When the 
        /// value passed to a write operation differs from this value,
        /// then the entity will be inserted into the new destination
        /// if it doesn't exist there, even if it already exists in
        /// this <see cref="ConnectionInfo"/> source.
        /// </summary>
        public ConnectionInfo ConnectionInfo { get; internal set; }

        /// <summary>
        /// Gets a <see cref="bool"/> that indicates whether there
        /// is a pending write to data storage.
        /// </summary>
        /// <value>
        /// <c>true</c> if there is a pending write; otherwise, <c>false</c>.
        /// </value>
        public bool IsWritePending
        {
            get
            {
                // The state getter is used, so pending value changes are realized before the
                // check.
                return IsWritePendingEntityState(EntityState)
                       || IsRelatedEntityWritePending;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EntityReadOptions"/> object that was
        /// used when reading this entity.
        /// </summary>
        /// <value>
        /// An <see cref="EntityReadOptions"/> object.
        /// </value>
        public EntityReadOptions ReadOptions { get; set; }

        /// <summary>
        /// Gets whether this entity or any of its related entities
        /// have a pending write.
        /// </summary>
        /// <value>
        /// <c>true</c> if this entity or any of its related entities
        /// have a pending write; otherwise, <c>false</c>.
        /// </value>
        internal bool IsRelatedEntityWritePending
        {
            get
            {
                // Result of function call for related entities.
                bool isWritePending = false;

                EntityVisitor visitor = new EntityVisitor(context =>
                        {
                            EntityState relatedEntityState 
                                = context.Current.EntityState;

                            // Each related entity's state is read through its getter, which may
                            // realize its pending change. The visit stops at the first pending
                            // write found.
                            isWritePending |= IsWritePendingEntityState(
                                    relatedEntityState);

                            context.ContinueVisiting = !isWritePending;
                        });

                visitor.VisitEntity(this, e => { });            

                return isWritePending;
            }
        }

        /// <summary>
        /// Gets lazy reading enabled state.
        /// </summary>
        /// <value>
        /// <c>true</c> if lazy reading is enabled; otherwise <c>false</c>.
        /// </value>
        internal bool IsLazyReadingEnabled
        {
            get
            {
                // Lazy reading needs a source connection and an entity that is not being deleted.
                // Null options count as enabled.
                return !IsEntityStateDeletedOrDeletePending
                       && ConnectionInfo != null
                       && (ReadOptions == null 
                           || ReadOptions.LazyReadingEnabled);
            }
        }

        /// <summary>
        /// Gets whether property changed event is delayed.
        /// </summary>
        /// <value>
        /// <c>true</c> is delaying event notification; otherwise, 
        /// <c>false</c>.
        /// </value>
        internal bool IsDelayingPropertyChangedNotification
        {
            get
            {
                return delayedPropertyChangedInfo != null;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EntityState"/> withOUT triggering
        /// an update.
        /// </summary>
        /// <value>
        /// An <see cref="global::DorriVia.Data.EntityState"/> value.
        /// </value>
        internal EntityState EntityStateNoUpdate { get; private set; }

        /// <summary>
        /// Gets the database types this entity can be written to.
        /// </summary>
        internal abstract EntityDBTypes EntityDBTypes { get; }

        /// <summary>
        /// Gets whether the current values equal the original values.
        /// </summary>
        internal abstract bool AreCurrentValuesEqualToOriginalValues { get; }

        /// <summary>
        /// Gets whether this entity has been written to a datastore.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected abstract bool HasBeenWritten { get; }

        /// <summary>
        /// Gets the next pseudo int32 id.  These ids are unique for the current
        /// application domain and are guaranteed to be less than zero.  They are
        /// useful for entities where the real identity value is determined on
        /// write to the datastore as the pseudo id value acts like a place holder
        /// for the identity value and can be used for mapping in memory objects.
        /// </summary>
        /// <value>
        /// An <see cref="int"/> value should be less than zero.
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected static int NextPseudoInt32Id
        {
            // The counter starts at 0 and is decremented atomically, so the first id is -1, then
            // -2, and so on, with no duplicates across threads. Ids stay negative for
            // 2,147,483,648 calls before Decrement wraps.
            get { return Interlocked.Decrement(ref pseudoInt32Id); }
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// IDataErrorInfo implementation.  The description of this property is the same as
        /// the description of the <see cref="IDataErrorInfo"/> interface.
        /// </summary>
        public string Error
        {
            get
            {
                // Validate against all validation attributes.
                IList<ValidationResult> validationResults =
                    TryValidatePropertyPrivate(null);

                // Only the first validation error is reported. Later ones are dropped.
                if ((validationResults != null) && (validationResults.Count > 0))
                {
                    return validationResults[0].ErrorMessage;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// IDataErrorInfo implementation.  The description of this property is the same as
        /// the description of the <see cref="IDataErrorInfo"/> interface for property value validation.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                // A null or empty column name returns no error rather than validating the whole
                // entity.
                if (string.IsNullOrEmpty(columnName))
                    return string.Empty;

                // Validate the individual column against all validation attributes.
                IList<ValidationResult> validationResults =
                    TryValidatePropertyPrivate(columnName);

                if ((validationResults != null) && (validationResults.Count > 0))
                {
                    return validationResults[0].ErrorMessage;
                }
                return string.Empty;
            }
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Validates the given property, or all properties when the name is null,
        /// and adds any validation issues to the results.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected abstract void TryValidateProperty(
            string propertyName, ICollection<ValidationResult> results);

        /// <summary>
        /// Marks this entity for deletion.
        /// </summary>
        public abstract void Delete();

        internal abstract void VisitRelatedEntities(EntityVisitor visitor);

        internal abstract object GetDataForRollback();

        internal abstract void Rollback(object rollbackData);

        internal abstract void SetInvalidIdentity();

        internal abstract void SerializeToCurrentValues();

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns whether the given state has a pending write.
        /// </summary>
        /// <param name="state">
        /// The state to check.
        /// </param>
        /// <returns>
        /// <c>true</c> if the state is add pending, delete pending or modified;
        /// otherwise, <c>false</c>.
        /// </returns>
        public static bool IsWritePendingEntityState(EntityState state)
        {
            return state == EntityState.AddPending
                   || state == EntityState.DeletePending
                   || state == EntityState.Modified;
        }

        /// <summary>
        /// Brings the entity state up to date with the current values.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the entity state changed; otherwise, <c>false</c>.
        /// </returns>
        public bool RealizePendingEntityStateChange()
        {
            // Only Unchanged and Modified are worked out from the values. AddPending,
            // DeletePending and Deleted are set explicitly and never recomputed here.
            if (EntityStateNoUpdate != EntityState.Unchanged
                && EntityStateNoUpdate != EntityState.Modified)
            {
                return false;
            }

            EntityState previousEntityState = EntityStateNoUpdate;
            // SerializeToCurrentValues may assign a new state. A change is detected by comparing
            // the state before and after the call.
            SerializeToCurrentValues();

            return previousEntityState != EntityStateNoUpdate;
        }

        /// <summary>
        /// Reverts a pending delete of this entity.
        /// </summary>
        public void Undelete()
        {
            // Only a pending delete can be undone. A completed delete throws.
            if (EntityStateNoUpdate != EntityState.DeletePending)
            {
                throw new InvalidOperationException(
                    Strings.UndeleteEntityErrorMsg);
            }

            // An entity that was never written goes back to a pending insert. A written one
            // returns to Unchanged or Modified depending on whether its values have changed.
            if (!HasBeenWritten)
            {
                EntityState = EntityState.AddPending;
                return;
            }

            EntityState = AreCurrentValuesEqualToOriginalValues
                              ? EntityState.Unchanged
                              : EntityState.Modified;
        }

        /// <summary>
        /// Returns a <see cref="bool"/> object indicating whether the current
        /// entity passes validity checks.
        /// </summary>
        /// <param name="validationResults">
        /// A collection object where any validation issues will be added.
        /// </param>
        /// <returns>
        /// <c>true</c> if the current object passes validity checks; otherwise,
        /// <c>false</c>.
        /// </returns>
        public bool TryValidate(ICollection<ValidationResult> validationResults)
        {
            if (validationResults == null)
            {
                throw new ArgumentNullException("validationResults");
            }

            // Validate and return a bool if there are errors.
            int initialValidationResultsCount = validationResults.Count;

            // Validate against all validation attributes.
            TryValidateProperty(null, validationResults);

            // Only the results added by this call count, so entries already in the caller's
            // collection do not make it fail.
            return (validationResults.Count - initialValidationResultsCount) == 0;
        }

        /// <summary>
        /// Validates the current entity and throws a <see cref="ValidationException"/>
        /// if errors are encountered.
        /// </summary>
        public void Validate()
        {
            // Validate against all validation attributes.
            IList<ValidationResult> validationResults =
                TryValidatePropertyPrivate(null);

            if ((validationResults == null) || (validationResults.Count == 0))
            {
                return;
            }

            // The exception is thrown and caught so it carries a stack trace before it becomes the
            // inner exception of the entity exception.
            try
            {
                // Force exception so the caller receives information about the error,
                // preserving any stack trace info that was built up along the way, and
                // wrapping it with info about this object.
                throw new ValidationException(validationResults[0], null, this);
            }
            catch (ValidationException ex)
            {
                // The message is the formatted entity text followed by the names of the failing
                // fields, if any.
                string message = string.Format(
                    CultureInfo.CurrentCulture,
                    ValidationStrings.InvalidEntityExceptionMsg,
                    this) +
                                 ValidationResultFields(ex.ValidationResult);

                throw new EntityValidationException(this, message, ex);
            }
        }

        #endregion

        #region Internal Static Methods

        internal static bool GetIsWritePending(IEntityContainer container)
        {
            bool isWritePending = false;

            EntityVisitor visitor = new EntityVisitor(context =>
                    {
                        // The visit stops at the first pending write, so the rest of the container
                        // is not checked.
                        if (IsWritePendingEntityState(context.Current.EntityState))
                        {
                            isWritePending = true;
                            context.ContinueVisiting = false;
                        }
                    });

            container.VisitEntities(visitor);

            return isWritePending;
        }

        internal static bool GetIsIgnore(Entity entity)
        {
            // Only estimate items can be ignored. Every other type returns false.
            EstimateItemEntity estimateItem = entity as EstimateItemEntity;

            return estimateItem != null && estimateItem.Ignore;
        }

        internal static void ReadRelatedEntities(
            IServiceStrategyFactory serviceStrategyFactory,
            IEnumerable<Entity> entities,
            EntityReadOptions readOptions,
            IDictionary<ConnectionInfo, EntityReadCacheSet> caches)
        {
            // Null options mean default options.
            readOptions = readOptions ?? new EntityReadOptions();

            // Reference equality makes each instance count once even if Equals is overridden. One
            // set for the whole list stops cycles and shared entities from being read twice.
            HashSet<Entity> visitedEntities =
                new HashSet<Entity>(new ReferenceEqualityComparer<Entity>());

            foreach (Entity entity in entities)
            {
                // Null entries in the list are skipped.
                if (entity != null)
                {
                    EntityReadCacheSet readCache;
                    entity.ReadRelatedEntities(
                        serviceStrategyFactory, visitedEntities, readOptions, caches, out readCache);
                }
            }
        }

        internal static void ReadRelatedEntities(
            IServiceStrategyFactory serviceStrategyFactory,
            IEnumerable<Entity> entities,
            EntityReadOptions readOptions)
        {
            // A fresh cache dictionary per call gives one cache set per ConnectionInfo, shared by
            // every entity in the list.
            Dictionary<ConnectionInfo, EntityReadCacheSet> caches =
                new Dictionary<ConnectionInfo, EntityReadCacheSet>();

            ReadRelatedEntities(serviceStrategyFactory, entities, readOptions, caches);
        }

        internal static void PrepareForWriteInNewDataStore(
            IServiceStrategyFactory serviceStrategyFactory, IList<Entity> entities)
        {
            // With ReadWithAll the whole graph is loaded first, so nothing is still tied to the
            // old store once connections are dropped. Without a factory, only what is already in
            // memory is prepared.
            if (serviceStrategyFactory != null)
            {
                ReadRelatedEntities(
                    serviceStrategyFactory,
                    entities,
                    new EntityReadOptions { ReadWithAll = true });
            }

            // Units with the same name resolve to a single instance.
            Dictionary<string, UnitEntity> unitCache = new Dictionary<string, UnitEntity>();

            EntityVisitor visitor = new EntityVisitor(context =>
                    {
                        UnitEntity unit = context.Current as UnitEntity;
                        if (unit != null)
                        {
                            UnitEntity cachedUnit;
                            if (!unitCache.TryGetValue(unit.Name, out cachedUnit))
                            {
                                unitCache.Add(unit.Name, unit);
                            }
                            else
                            {
                                context.Current = cachedUnit;
                            }
                        }

                        // The reset runs after any swap, so the kept unit is reset as well. The
                        // insert state is set before the identity is invalidated.
                        context.Current.ConnectionInfo = null;
                        context.Current.EntityState = EntityState.AddPending;
                        context.Current.SetInvalidIdentity();
                    });

            visitor.VisitEntities(entities);
        }

        internal static TEntity DeepCopy<TEntity>(
            TEntity entity, IDictionary<Type, IDictionary<Entity, Entity>> map)
            where TEntity : Entity
        {
            if (entity == null)
            {
                return default(TEntity);
            }

            IDictionary<Entity, Entity> typeMap;
            Entity copy;
            // Copies are looked up by type and then by reference. An entity reached twice yields
            // the same copy, which keeps shared references shared and stops cycles.
            if (map.TryGetValue(entity.GetType(), out typeMap)
                && typeMap.TryGetValue(entity, out copy))
            {
                return (TEntity)copy;
            }

            return (TEntity)entity.DeepCopy(map);
        }

        /// <summary>
        /// Makes a deep copy of this entity, registering it in <paramref name="map"/>; the entity
        /// kinds that can be copied override this.
        /// </summary>
        internal virtual Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            throw new NotSupportedException(GetType().Name);
        }

        internal static T CheckEntityDeleted<T>(T entity) where T : Entity
        {
            // Only Deleted counts as gone. DeletePending entities are still returned.
            if (entity != null && entity.EntityStateNoUpdate == EntityState.Deleted)
            {
                return default(T);
            }

            return entity;
        }

        internal static EntityDBTypes GetEntityDBType(ConnectionInfo connectionInfo)
        {
            // A null or unlisted connection maps to None.
            if (connectionInfo is EstimateConnectionInfo)
            {
                return EntityDBTypes.Estimate;
            }

            if (connectionInfo is EstimateDBConnectionInfo)
            {
                return EntityDBTypes.EstimateDB;
            }

            if (connectionInfo is StandardDBConnectionInfo)
            {
                return EntityDBTypes.StandardDB;
            }

            if (connectionInfo is AddressBookDBConnectionInfo)
            {
                return EntityDBTypes.AddressBook;
            }

            return EntityDBTypes.None;
        }

        internal static void ExecuteIfNotNull(object obj, Action action)
        {
            if (obj != null)
            {
                action();
            }
        }

        #endregion

        #region Internal Methods

        internal virtual void SetConnectionInfoAfterWrite(ConnectionInfo connectionInfo)
        {
            ConnectionInfo = connectionInfo;
        }

        internal bool SetPropertyValue<T>(
            PropertyChangingEventHandler propertyChangingEventHandler,
            PropertyChangedEventHandler propertyChangedEventHandler,
            object eventSource,
            string propertyName,
            ref T currentValue,
            T newValue,
            T originalValue)
        {
            // object.Equals treats two nulls as equal. An unchanged value raises nothing and
            // leaves the state alone.
            if (object.Equals(currentValue, newValue))
            {
                return false;
            }

            // Changing is raised before the assignment. Changed is raised after both the value and
            // the state are updated, so its handlers see the new state.
            RaisePropertyChangingEvent(propertyChangingEventHandler, eventSource, propertyName);

            currentValue = newValue;

            // Only Unchanged moves to Modified. AddPending and DeletePending are left alone,
            // because their pending insert or delete already covers the new value.
            if (EntityStateNoUpdate == EntityState.Unchanged)
            {
                EntityState = EntityState.Modified;
            }
            else if (EntityStateNoUpdate == EntityState.Modified
                     && object.Equals(newValue, originalValue)
                     && AreCurrentValuesEqualToOriginalValues)
            {
                EntityState = EntityState.Unchanged;
            }

            RaisePropertyChangedEvent(propertyChangedEventHandler, eventSource, propertyName);

            return true;
        }

        internal bool SetPropertyXmlContentValue(
            PropertyChangingEventHandler propertyChangingEventHandler,
            PropertyChangedEventHandler propertyChangedEventHandler,
            object eventSource,
            string propertyName,
            ref byte[] currentValue,
            byte[] newValue,
            byte[] originalValue)
        {
            // Arrays are compared by content, because Equals on arrays compares references and
            // every newly built buffer would otherwise count as a change.
            if (LayoutHelper.EqualContents(newValue, currentValue))
            {
                return false;
            }

            RaisePropertyChangingEvent(propertyChangingEventHandler, eventSource, propertyName);

            currentValue = newValue;

            if (EntityStateNoUpdate == EntityState.Unchanged)
            {
                EntityState = EntityState.Modified;
            }
            else if (EntityStateNoUpdate == EntityState.Modified
                     && AreCurrentValuesEqualToOriginalValues)
            {
                EntityState = EntityState.Unchanged;
            }

            RaisePropertyChangedEvent(propertyChangedEventHandler, eventSource, propertyName);

            return true;
        }

        internal bool SetPropertyValue<T>(
            string propertyName, ref T currentValue, T newValue, T originalValue)
        {
            return SetPropertyValue(
                PropertyChanging, PropertyChanged, this, propertyName,
                ref currentValue, newValue, originalValue);
        }

        internal bool SetPropertyXmlContentValue(
            string propertyName, ref byte[] currentValue, byte[] newValue, byte[] originalValue)
        {
            return SetPropertyXmlContentValue(
                PropertyChanging, PropertyChanged, this, propertyName,
                ref currentValue, newValue, originalValue);
        }

        internal bool SetPropertyValue(
            PropertyChangingEventHandler propertyChangingEventHandler,
            PropertyChangedEventHandler propertyChangedEventHandler,
            object eventSource,
            string propertyName,
            ref string currentValue,
            string newValue,
            string originalValue)
        {
            // A null string is stored as empty, so going from null to "" is not a change. The
            // original value is not normalized.
            newValue = newValue ?? string.Empty;

            return SetPropertyValue<string>(
                propertyChangingEventHandler, propertyChangedEventHandler, eventSource,
                propertyName, ref currentValue, newValue, originalValue);
        }

        internal bool SetPropertyValue(
            string propertyName, ref string currentValue, string newValue, string originalValue)
        {
            newValue = newValue ?? string.Empty;

            return SetPropertyValue<string>(
                PropertyChanging, PropertyChanged, this, propertyName,
                ref currentValue, newValue, originalValue);
        }

        /// <summary>
        /// The new value is passed as is, so null can be stored.
        /// </summary>
        internal bool SetPropertyValueNoNewValueModification(
            string propertyName, ref string currentValue, string newValue, string originalValue)
        {
            return SetPropertyValue<string>(
                PropertyChanging, PropertyChanged, this, propertyName,
                ref currentValue, newValue, originalValue);
        }

        internal bool SetPropertyValue<TEntity, TKey>(
            string propertyName,
            ref TEntity currentEntity,
            TEntity newEntity,
            ref TKey currentKey,
            Func<TKey> getOriginalKeyFunction,
            TKey newKey)
            where TEntity : Entity
            where TKey : struct
        {
            // The default key is default(TKey), for example 0 for an int key.
            return SetPropertyValue<TEntity, TKey>(
                PropertyChanging, PropertyChanged, this, propertyName,
                ref currentEntity, newEntity, ref currentKey,
                getOriginalKeyFunction, newKey, default(TKey));
        }

        internal bool SetPropertyValue<TEntity>(
            string propertyName,
            ref TEntity currentEntity,
            TEntity newEntity,
            ref string currentKey,
            Func<string> getOriginalKeyFunction,
            string newKey)
            where TEntity : Entity
        {
            return SetPropertyValue<TEntity, string>(
                PropertyChanging, PropertyChanged, this, propertyName,
                ref currentEntity, newEntity, ref currentKey,
                getOriginalKeyFunction, newKey ?? string.Empty, string.Empty, null);
        }

        internal bool SetPropertyValue<TEntity>(
            string propertyName,
            ref TEntity currentEntity,
            TEntity newEntity,
            ref string currentKey,
            Func<string> getOriginalKeyFunction,
            string newKey,
            IEqualityComparer<string> keyComparer)
            where TEntity : Entity
        {
            return SetPropertyValue<TEntity, string>(
                PropertyChanging, PropertyChanged, this, propertyName,
                ref currentEntity, newEntity, ref currentKey,
                getOriginalKeyFunction, newKey ?? string.Empty, string.Empty, keyComparer);
        }

        internal bool SetPropertyValue<TEntity, TKey>(
            PropertyChangingEventHandler propertyChangingEventHandler,
            PropertyChangedEventHandler propertyChangedEventHandler,
            object eventSource,
            string propertyName,
            ref TEntity currentEntity,
            TEntity newEntity,
            ref TKey currentKey,
            Func<TKey> getOriginalKeyFunction,
            TKey newKey,
            TKey defaultKey)
            where TEntity : Entity
        {
            return SetPropertyValue<TEntity, TKey>(
                propertyChangingEventHandler, propertyChangedEventHandler, eventSource,
                propertyName, ref currentEntity, newEntity, ref currentKey,
                getOriginalKeyFunction, newKey, defaultKey, null);
        }

        internal bool SetPropertyValue<TEntity, TKey>(
            PropertyChangingEventHandler propertyChangingEventHandler,
            PropertyChangedEventHandler propertyChangedEventHandler,
            object eventSource,
            string propertyName,
            ref TEntity currentEntity,
            TEntity newEntity,
            ref TKey currentKey,
            Func<TKey> getOriginalKeyFunction,
            TKey newKey,
            TKey defaultKey,
            IEqualityComparer<TKey> keyComparer)
            where TEntity : Entity
        {
            // A target in the Deleted state is stored as null. A DeletePending target is kept.
            newEntity = CheckEntityDeleted(newEntity);

            // Only the key decides whether this is a change. Swapping to another entity with an
            // equal key returns false and raises no events, although the entity reference is still
            // replaced below.
            bool isKeyChanged = keyComparer == null
                                    ? !object.Equals(currentKey, newKey)
                                    : !keyComparer.Equals(currentKey, newKey);
            bool isSameEntity = ReferenceEquals(currentEntity, newEntity);

            // Pointing at the same entity instance with a new key updates the key and the state
            // but raises neither event.
            if (isKeyChanged && !isSameEntity)
            {
                RaisePropertyChangingEvent(propertyChangingEventHandler, eventSource, propertyName);
            }

            // The original key is fetched before the current key is overwritten, and only when it
            // is needed for the revert check.
            TKey originalKey = isKeyChanged ? getOriginalKeyFunction() : default(TKey);

            currentEntity = newEntity;
            currentKey = newKey;

            if (!isKeyChanged)
            {
                return false;
            }

            if (EntityStateNoUpdate == EntityState.Unchanged)
            {
                EntityState = EntityState.Modified;
            }
            else if (EntityStateNoUpdate == EntityState.Modified
                     && object.Equals(newKey, originalKey)
                     && (!object.Equals(originalKey, defaultKey) || newEntity == null)
                     && AreCurrentValuesEqualToOriginalValues)
            {
                EntityState = EntityState.Unchanged;
            }

            if (!isSameEntity)
            {
                RaisePropertyChangedEvent(propertyChangedEventHandler, eventSource, propertyName);
            }

            return true;
        }

        internal bool SetPropertyValue<TEntity>(
            PropertyChangingEventHandler propertyChangingEventHandler,
            PropertyChangedEventHandler propertyChangedEventHandler,
            object eventSource,
            string propertyName,
            ref TEntity currentEntity,
            TEntity newEntity,
            ref string currentKey,
            Func<string> getOriginalKeyFunction,
            string newKey)
            where TEntity : Entity
        {
            // The check runs on a normalized local copy, so a null current key compares equal to
            // an empty new key. The raw new key, possibly null, is stored afterwards.
            string currentKeyValue = currentKey ?? string.Empty;

            bool result = SetPropertyValue<TEntity, string>(
                propertyChangingEventHandler, propertyChangedEventHandler, eventSource,
                propertyName, ref currentEntity, newEntity, ref currentKeyValue,
                getOriginalKeyFunction, newKey ?? string.Empty, string.Empty);

            currentKey = newKey;

            return result;
        }

        internal bool SetPropertyValue<TEntity>(
            string propertyName,
            ref TEntity currentEntity,
            TEntity newEntity,
            ref string currentPhaseCode,
            ref string currentItemCode,
            Func<string> getOriginalPhaseCodeFunction,
            Func<string> getOriginalItemCodeFunction)
            where TEntity : ItemEntity
        {
            newEntity = CheckEntityDeleted(newEntity);

            string newPhaseCode = ItemEntity.GetPhaseCodeKey(newEntity);
            string newItemCode = ItemEntity.GetItemCodeKey(newEntity);

            // An empty phase or item code with an entity attached counts as a change even when the
            // codes match. This forces both codes to be refreshed from the entity.
            bool isKeyChanged = currentPhaseCode != newPhaseCode
                                || currentItemCode != newItemCode
                                || ((string.IsNullOrEmpty(currentPhaseCode)
                                     || string.IsNullOrEmpty(currentItemCode))
                                    && newEntity != null);
            bool isSameEntity = ReferenceEquals(currentEntity, newEntity);

            if (isKeyChanged && !isSameEntity)
            {
                RaisePropertyChangingEvent(PropertyChanging, this, propertyName);
            }

            string originalPhaseCode = isKeyChanged ? getOriginalPhaseCodeFunction() : string.Empty;
            string originalItemCode = isKeyChanged ? getOriginalItemCodeFunction() : string.Empty;

            currentEntity = newEntity;
            currentPhaseCode = newPhaseCode;
            currentItemCode = newItemCode;

            if (!isKeyChanged)
            {
                return false;
            }

            if (EntityStateNoUpdate == EntityState.Unchanged)
            {
                EntityState = EntityState.Modified;
            }
            else if (EntityStateNoUpdate == EntityState.Modified
                     && newPhaseCode == originalPhaseCode
                     && newItemCode == originalItemCode)
            {
                // The state returns to Unchanged only when the key and the entity agree. Either
                // both codes are empty and no entity is attached, or both codes are present and an
                // entity is attached. A half-filled key stays Modified.
                bool isEmptyKeyWithoutEntity = string.IsNullOrEmpty(newPhaseCode)
                                               && string.IsNullOrEmpty(newItemCode)
                                               && newEntity == null;
                bool isFullKeyWithEntity = !string.IsNullOrEmpty(newPhaseCode)
                                           && !string.IsNullOrEmpty(newItemCode)
                                           && newEntity != null;

                if ((isEmptyKeyWithoutEntity || isFullKeyWithEntity)
                    && AreCurrentValuesEqualToOriginalValues)
                {
                    EntityState = EntityState.Unchanged;
                }
            }

            if (!isSameEntity)
            {
                RaisePropertyChangedEvent(PropertyChanged, this, propertyName);
            }

            return true;
        }

        internal TEntity CreateShallowCopy<TEntity>() where TEntity : Entity
        {
            // MemberwiseClone copies the event delegates too. They are cleared so the original's
            // subscribers do not hear about the copy.
            TEntity copy = (TEntity)MemberwiseClone();

            copy.EntityStateChanged = null;
            copy.PropertyChanging = null;
            copy.PropertyChanged = null;
            // The state is set after the events are cleared, so this change of state notifies no
            // one. The copy always starts as a pending insert.
            copy.EntityState = EntityState.AddPending;

            return copy;
        }

        internal TEntity CreateDeepCopy<TEntity>(
            IDictionary<Type, IDictionary<Entity, Entity>> map)
            where TEntity : Entity
        {
            TEntity copy = CreateShallowCopy<TEntity>();
            // The copy is detached from the source store so it is written as new wherever it is
            // saved.
            copy.ConnectionInfo = null;

            IDictionary<Entity, Entity> typeMap;
            if (!map.TryGetValue(GetType(), out typeMap))
            {
                typeMap = new Dictionary<Entity, Entity>(new ReferenceEqualityComparer<Entity>());
                map.Add(GetType(), typeMap);
            }

            // The copy is registered before anything else refers to it, so cycles and shared
            // references during the deep copy resolve to this one instance. Registering the same
            // entity twice makes Add throw.
            typeMap.Add(this, copy);

            return copy;
        }

        internal void BeforeInsertOrUpdate(EntityWriteContext context)
        {
            // Current values are serialized first, so the hook and the write see up-to-date data.
            SerializeToCurrentValues();
            OnBeforeInsertOrUpdate(context);
        }

        internal virtual Type GetEntityWriteAsType()
        {
            return GetType();
        }

        internal void ReadRelatedEntities(
            IServiceStrategyFactory serviceStrategyFactory,
            EntityReadOptions readOptions,
            IDictionary<ConnectionInfo, EntityReadCacheSet> caches)
        {
            readOptions = readOptions ?? new EntityReadOptions();

            HashSet<Entity> visitedEntities =
                new HashSet<Entity>(new ReferenceEqualityComparer<Entity>());

            EntityReadCacheSet readCache;
            ReadRelatedEntities(
                serviceStrategyFactory, visitedEntities, readOptions, caches, out readCache);
        }

        internal void ReadRelatedEntities(
            IServiceStrategyFactory serviceStrategyFactory, EntityReadOptions readOptions)
        {
            Dictionary<ConnectionInfo, EntityReadCacheSet> caches =
                new Dictionary<ConnectionInfo, EntityReadCacheSet>();

            ReadRelatedEntities(serviceStrategyFactory, readOptions, caches);
        }

        internal virtual bool ReadRelatedEntities(
            IServiceStrategyFactory serviceStrategyFactory,
            ISet<Entity> visitedEntities,
            EntityReadOptions readOptions,
            IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches,
            out EntityReadCacheSet readCache)
        {
            readCache = null;

            // An entity already visited returns false, which lets callers stop recursing.
            if (!visitedEntities.Add(this))
            {
                return false;
            }

            // Options are recorded even when there is no connection to read from.
            ReadOptions = readOptions;

            // An entity with no source connection returns true with a null cache, so nothing can
            // be read for it.
            if (ConnectionInfo == null)
            {
                return true;
            }

            // Entities from the same connection share one cache set, created the first time that
            // connection is met.
            if (readCaches.TryGetValue(ConnectionInfo, out readCache))
            {
                return true;
            }

            readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
            readCaches.Add(ConnectionInfo, readCache);

            return true;
        }

        internal void ReadRelatedEntities(
            IServiceStrategyFactory serviceStrategyFactory,
            ISet<Entity> visitedEntities,
            IEnumerable<Entity> oldEntities,
            IEnumerable<Entity> newEntities,
            IDictionary<ConnectionInfo, EntityReadCacheSet> caches)
        {
            // Linked entities are read only when the collection reference is unchanged. They are
            // read with this entity's own options.
            if (ReferenceEquals(oldEntities, newEntities) && newEntities != null)
            {
                foreach (Entity entity in newEntities)
                {
                    EntityReadCacheSet readCache;
                    entity.ReadRelatedEntities(
                        serviceStrategyFactory, visitedEntities, ReadOptions, caches, out readCache);
                }
            }
        }

        internal void ReadRelatedEntities(
            IServiceStrategyFactory serviceStrategyFactory,
            ISet<Entity> visitedEntities,
            Entity oldEntity,
            Entity newEntity,
            IDictionary<ConnectionInfo, EntityReadCacheSet> caches)
        {
            // A replaced or null link is not read.
            if (ReferenceEquals(oldEntity, newEntity) && newEntity != null)
            {
                EntityReadCacheSet readCache;
                newEntity.ReadRelatedEntities(
                    serviceStrategyFactory, visitedEntities, ReadOptions, caches, out readCache);
            }
        }

        internal void ForceUpdateOnWrite()
        {
            // Only Unchanged is bumped to Modified. AddPending and DeletePending already cause a
            // write.
            if (EntityStateNoUpdate == EntityState.Unchanged)
            {
                EntityState = EntityState.Modified;
            }
        }

        internal void ValidateWriteCompatible(
            bool allowMultiEstimateWrite, ConnectionInfo destinationConnectionInfo)
        {
            EntityDBTypes destinationDBType = GetEntityDBType(destinationConnectionInfo);
            EntityDBTypes entityDBTypes = EntityDBTypes;

            // Allowing a multi-estimate write lets entities that can go to an estimate also go to
            // an estimate database.
            if (allowMultiEstimateWrite && (entityDBTypes & EntityDBTypes.Estimate) != 0)
            {
                entityDBTypes |= EntityDBTypes.EstimateDB;
            }

            // The destination must share at least one flag with the allowed types. Destinations
            // that map to None are rejected as well.
            if ((entityDBTypes & destinationDBType) == 0)
            {
                throw CreateEntityTypeNotValidForConnectionException(destinationConnectionInfo);
            }
        }

        internal virtual void OnPropertyChanging(object eventSource, string propertyName)
        {
        }

        internal virtual void OnPropertyChanged(object eventSource, string propertyName)
        {
        }

        /// <summary>
        /// Starts delaying property changed notifications until the returned
        /// object is disposed.
        /// </summary>
        /// <returns>
        /// An <see cref="IDisposable"/> that raises the delayed notifications,
        /// or <c>null</c> if notifications are already being delayed.
        /// </returns>
        internal IDisposable CreateDelayedPropertyChangedNotifier()
        {
            // Only the outermost delay scope owns the list. A nested call gets null, which a using
            // statement accepts, so the notices collected inside it are raised only when the outer
            // scope ends.
            if (IsDelayingPropertyChangedNotification)
            {
                return null;
            }

            delayedPropertyChangedInfo = new List<PropertyChangedInfo>();

            return new InvokeActionOnDispose(RaiseDelayedPropertyChangedNotifications);
        }

        internal void AddDelayPropertyChangedInfo(
            Action propertyChangedAction, object source, string propertyName)
        {
            if (!IsDelayingPropertyChangedNotification)
            {
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Delay property changed notification information can only be added when the {0} property is true.",
                        "IsDelayingPropertyChangedNotification"));
            }

            PropertyChangedInfo propertyChangedInfo = new PropertyChangedInfo
                {
                    RaisePropertyChangedAction = propertyChangedAction,
                    Source = source,
                    PropertyName = propertyName
                };

            if (delayedPropertyChangedInfo == null)
            {
                delayedPropertyChangedInfo = new List<PropertyChangedInfo>();
            }

            delayedPropertyChangedInfo.Add(propertyChangedInfo);
        }

        internal void RaisePropertyChangingEvent(
            PropertyChangingEventHandler propertyChangingEventHandler,
            object eventSource,
            string propertyName)
        {
            // The override hook runs before the subscribers and runs even when no subscriber is
            // attached.
            OnPropertyChanging(eventSource, propertyName);

            if (propertyChangingEventHandler != null)
            {
                propertyChangingEventHandler(
                    eventSource, new PropertyChangingEventArgs(propertyName));
            }
        }

        internal void RaisePropertyChangedEvent(
            PropertyChangedEventHandler propertyChangedEventHandler,
            object eventSource,
            string propertyName)
        {
            // The hook runs immediately, even while notices are being delayed.
            OnPropertyChanged(eventSource, propertyName);

            // With no subscribers nothing is recorded, even while delaying. A handler attached
            // later never receives notices for changes made before it was attached.
            if (propertyChangedEventHandler == null)
            {
                return;
            }

            // While delaying, the handler and its arguments are captured in a closure. The
            // override hook above has already run, so only the event subscribers wait.
            if (IsDelayingPropertyChangedNotification)
            {
                AddDelayPropertyChangedInfo(
                    () => propertyChangedEventHandler(
                        eventSource, new PropertyChangedEventArgs(propertyName)),
                    eventSource,
                    propertyName);
                return;
            }

            propertyChangedEventHandler(eventSource, new PropertyChangedEventArgs(propertyName));
        }

        internal void RaisePropertyChangedEvent(string propertyName)
        {
            RaisePropertyChangedEvent(PropertyChanged, this, propertyName);
        }

        internal void RaisePropertyChangingEvent(string propertyName)
        {
            RaisePropertyChangingEvent(PropertyChanging, this, propertyName);
        }

        internal virtual void SetOriginalValuesToNull()
        {
        }

        internal virtual void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
        }

        internal void PrepareInsertToDifferentDestination()
        {
            // The identity and connection are dropped before the state is set, so
            // EntityStateChanged handlers see an entity fully prepared for insert.
            SetInvalidIdentity();
            ConnectionInfo = null;
            EntityState = EntityState.AddPending;
        }

        #endregion

        #region Protected Methods

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected static Exception CreateDeleteNotSupportedException()
        {
            return new NotSupportedException();
        }

        /// <summary>
        /// These let derived code pass the current subscribers to the helpers that take explicit
        /// handlers.
        /// </summary>
        protected PropertyChangingEventHandler GetPropertyChangingHandler()
        {
            return PropertyChanging;
        }

        protected PropertyChangedEventHandler GetPropertyChangedHandler()
        {
            return PropertyChanged;
        }

        protected void SetDeletedAndClearIfNeeded<TEntity>(EntityCollection<TEntity> entities)
            where TEntity : Entity
        {
            // Linked entities are cascaded only once this entity is fully Deleted, not while the
            // delete is only pending.
            if (entities == null || EntityStateNoUpdate != EntityState.Deleted)
            {
                return;
            }

            foreach (TEntity entity in entities)
            {
                entity.EntityState = EntityState.Deleted;
            }

            // The clear runs after the loop, so every entity in the collection is marked Deleted
            // before the collection is emptied, even if it is read-only.
            entities.ClearIgnoreReadOnly();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void OnEntityStateChanged()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected void SetDeletePending()
        {
            // An entity that is already Deleted is not moved back to DeletePending.
            if (EntityStateNoUpdate != EntityState.Deleted)
            {
                EntityState = EntityState.DeletePending;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool IsCompatibleConnectionInfo(ConnectionInfo otherConnectionInfo)
        {
            // A missing connection on either side counts as compatible.
            if (ConnectionInfo == null || otherConnectionInfo == null)
            {
                return true;
            }

            return ConnectionInfo.Equals(otherConnectionInfo);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected int ComputeHashCode(int id)
        {
            // The type is included because entities of different types can share an id value.
            int typeHashCode = GetType().GetHashCode();
            int referenceHashCode = RuntimeHelpers.GetHashCode(this);

            return ComputeHashCode(typeHashCode, referenceHashCode, id);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected int ComputeHashCode(long id)
        {
            // The long and Guid overloads fold the id to an int hash and share the same mixing.
            return ComputeHashCode(id.GetHashCode());
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected int ComputeHashCode(Guid id)
        {
            return ComputeHashCode(id.GetHashCode());
        }

        #endregion

        #region Private Methods

        private static string ValidationResultFields(ValidationResult result)
        {
            string fields = string.Empty;

            foreach (string memberName in result.MemberNames)
            {
                // Member names are joined with ", ". No names gives an empty suffix.
                fields += string.IsNullOrEmpty(fields) ? memberName : ", " + memberName;
            }

            if (!string.IsNullOrEmpty(fields))
            {
                return string.Format(
                    CultureInfo.CurrentCulture, Strings.ValidationErrorOn, fields);
            }

            return string.Empty;
        }

        private IList<ValidationResult> TryValidatePropertyPrivate(string propertyName)
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();

            TryValidateProperty(propertyName, validationResults);

            return validationResults;
        }

        /// <summary>
        /// Computes a combined hashcode for the entity type and particular entity.
        /// </summary>
        /// <param name="typeHashCode">
        /// The entity type hashcode.  The type is used because entities
        /// of different types might have the same identifying value.
        /// </param>        
        /// <param name="referenceHashCode">
        /// The reference hash code for this entity object.
        /// </param>
        /// <param name="idHashCode">
        /// The hash code for the identity for this entity object.
        /// </param>
        /// <returns>
        /// A combined hashcode.
        /// </returns>
        private static int ComputeHashCode(
            int typeHashCode, int referenceHashCode, int idHashCode)
        {
            // 37 and 23 are used to compute the "magic number".
            int result = 37;
            
            // Worked example: type hash 5 and id hash 7 give (37 × 23 + 5) × 23 + 7 = 856 × 23 + 7
            // = 19695. The arithmetic is unchecked, so large hashes wrap instead of throwing.
            result = result * 23 + typeHashCode;

            result = result * 23 + idHashCode;

            // An id hash of 0, as from an id of 0, a long of 0 or an empty Guid, cannot tell
            // instances apart. The reference hash is mixed in so distinct unsaved instances spread
            // across buckets.
            if(idHashCode == 0)
            {
                result = result * 23 + referenceHashCode;
            }

            return result;
        }

        private Exception CreateEntityTypeNotValidForConnectionException(
            ConnectionInfo destinationConnectionInfo)
        {
            Type entityType = GetType();

            if (destinationConnectionInfo is EstimateConnectionInfo)
            {
                string message
                    = Strings.EntityTypeNotWriteableToEstimateErrorMsg;

                return new InvalidOperationException(
                    string.Format(
                    CultureInfo.CurrentCulture, message, entityType.Name));
            }

            if (destinationConnectionInfo is StandardDBConnectionInfo)
            {
                string message
                    = Strings.EntityTypeNotWriteableToStandardDBErrorMsg;

                return new InvalidOperationException(
                    string.Format(
                    CultureInfo.CurrentCulture, message, entityType.Name));       
            }

            if (destinationConnectionInfo is AddressBookDBConnectionInfo)
            {
                string message
                    = Strings.EntityTypeNotWriteableToAddressBookErrorMsg;

                return new InvalidOperationException(
                    string.Format(
                    CultureInfo.CurrentCulture, message, entityType.Name));       
            }

            if (destinationConnectionInfo is EstimateDBConnectionInfo)
            {
                string message
                    = Strings.EntityTypeNotWriteableToEstimateDB;

                return new InvalidOperationException(
                    string.Format(
                    CultureInfo.CurrentCulture, message, entityType.Name));
            }

            if (destinationConnectionInfo is ReportDesignDBConnectionInfo)
            {
                string message
                    = Strings.EntityTypeNotWriteableToReportDesignDB;

                return new InvalidOperationException(
                    string.Format(
                    CultureInfo.CurrentCulture, message, entityType.Name));
            }

            if (destinationConnectionInfo is ExternalReportDBConnectionInfo)
            {
                string message
                    = Strings.EntityTypeNotWriteableToExternalReportDB;

                return new InvalidOperationException(
                    string.Format(
                    CultureInfo.CurrentCulture, message, entityType.Name));
            }
            
            // Destinations of other kinds get the general message, which does not name the entity
            // type.
            return new InvalidOperationException(
                Strings.EntityTypeNotWriteableToInstance);
        }

        /// <summary>
        /// Stops delaying notifications and raises each collected notification
        /// once per source instance and property.
        /// </summary>
        private void RaiseDelayedPropertyChangedNotifications()
        {
            // The field is cleared before any handler runs. A handler that changes another
            // property then raises its notice at once, instead of adding to the list being
            // enumerated, which would make the enumeration throw.
            ICollection<PropertyChangedInfo> pendingInfo = delayedPropertyChangedInfo;
            delayedPropertyChangedInfo = null;

            if (pendingInfo == null || pendingInfo.Count == 0)
            {
                return;
            }

            List<PropertyChangedInfo> raisedInfo = new List<PropertyChangedInfo>();

            foreach (PropertyChangedInfo info in pendingInfo)
            {
                // Notices are merged by source instance and property name. Two objects of the same
                // type that both report the same property are each raised once.
                if (!raisedInfo.Any(r => ReferenceEquals(r.Source, info.Source)
                                         && r.PropertyName == info.PropertyName))
                {
                    raisedInfo.Add(info);
                    info.RaisePropertyChangedAction();
                }
            }
        }

        #endregion

        /// <summary>
        /// Holds a delayed property changed notification.
        /// </summary>
        private sealed class PropertyChangedInfo
        {
            private string propertyName = string.Empty;

            internal Action RaisePropertyChangedAction { get; set; }

            internal object Source { get; set; }

            internal string PropertyName
            {
                get
                {
                    return propertyName;
                }

                set
                {
                    // The name is never null, so building the merge key never sees a null name.
                    propertyName = value ?? string.Empty;
                }
            }
        }
    }
}
