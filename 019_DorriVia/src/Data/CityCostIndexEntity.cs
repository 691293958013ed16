using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
	/// <summary>
	/// <para>Stores city cost index data entered by the user.</para>
	/// <para>Cannot be instantiated directly outside of this assembly.</para>
	/// </summary>
	/// <seealso cref="CityCostIndexDetailEntity" />
	/// <see cref="IService.ReadCityCostIndexes" />
	[EntityCollectionType(typeof(CityCostIndexEntityCollection))]
    public sealed class CityCostIndexEntity : Entity, IEquatable<CityCostIndexEntity>
    {
		/// <summary>
		/// The maximum supported string length for the <see cref="City" /> property.
		/// </summary>
		/// <value>The maximum supported string length for the <see cref="City" /> property.</value>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumCityLength = 60;

		/// <summary>
		/// The maximum supported string length for the <see cref="Description" /> property.
		/// </summary>
		/// <value>The maximum supported string length for the <see cref="Description" /> property.</value>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumDescriptionLength = 70;

		private CityCostIndexDetailEntityCollection details;

        private EntityValues.CityCostIndexValues originalValues;

        internal static bool ShouldReadWithDetails(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(CityCostIndexEntity), typeof(CityCostIndexDetailEntityCollection), "Details");
        }

        internal CityCostIndexEntity()
			: this(new EntityValues.CityCostIndexValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
            // A new index starts as Uninitialized. The constructor that takes a status overrides
            // it afterwards.
            Status = CityCostIndexStatus.Uninitialized;
        }

		internal CityCostIndexEntity(string city)
			: this()
		{
			City = city;
		}

		internal CityCostIndexEntity(CityCostIndexStatus status, string city)
			: this()
		{
			Status = status;
			City = city;
		}

		internal CityCostIndexEntity(EntityValues.CityCostIndexValues values, EntityState entityState)
			: base(entityState)
		{
			CurrentValues = values;
		}

		/// <summary>
		/// <para>Gets the cost city for this cost index.</para>
		/// </summary>
		/// <value>The cost city for this cost index.</value>
		/// <exception cref="System.ArgumentNullException">Associated with establishing NOT NULL constraints.</exception>
		/// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
		/// <remarks>
		/// <para>Uniquely identifies this cost index entity, i.e.., can be used as the <see cref="Entity.Key" /> for this cost index entity.</para>
		/// <para>If the index is for a zip code this contains the zip code and any prefix, postfix or spaces in the middle of the zip code.</para>
		/// <para>This property corresponds to the <c>CityName</c> column of the underlying database table.</para>
		/// </remarks>
		[Key]
        public string City
        {
            get
            {
                return CurrentValues.City;
            }
            internal set
            {
				SetPropertyValue("City", ref CurrentValues.City, value, OriginalValues.City);
            }
        }

		/// <summary>
		/// <para>Gets a note about this city.</para>
		/// </summary>
		/// <value>Can be any text, including an empty string. The default is an empty string.</value>
		/// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
		/// <remarks>
		/// <para>This property corresponds to the <c>Remarks</c> column of the underlying database table.</para>
		/// </remarks>
		public string Note
        {
            get
            {
                return CurrentValues.Note;
            }
            internal set
            {
				SetPropertyValue("Note", ref CurrentValues.Note, value, OriginalValues.Note);
            }
        }

		/// <summary>
		/// <para>Gets the description about this city.</para>
		/// </summary>
		/// <value>Can be any text, including an empty string. The default is an empty string.</value>
		/// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
		/// <remarks>
		/// <para>This property corresponds to the <c>CityDescription</c> column of the underlying database table.</para>
		/// </remarks>
		public string Description
        {
            get
            {
                return CurrentValues.Description;
            }
            internal set
            {
				SetPropertyValue("Description", ref CurrentValues.Description, value, OriginalValues.Description);
            }
        }

		/// <summary>
		/// <para>Gets the collection of detail entities associated with this city.</para>
		/// <para>The collection is considered dependent on this <see cref="IsLazyReadingEnabled">entity type</see>.</para>
		/// </summary>
		/// <getter>The first time this collection is accessed, a database fetch may occur, to read this collection from the database.</getter>
        /// <value>The <see cref="CityCostIndexDetailEntityCollection" /> of detail entities.</value>
        /// <seealso cref="CityCostIndexDetailEntity" />
		public CityCostIndexDetailEntityCollection Details
        {
            get
            {
                // Each lazy read builds its own read cache and service factory, and the factory is
                // disposed as soon as the read returns.
                if (IsDetailsReadPending)
                {
                    var readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
                    using (var serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        ReadDetails(serviceStrategyFactory, readCache);
                    }
                }

                // This runs after any read as well, so the getter never returns null. An unsaved
                // index, disabled lazy reading or a read that returns null all end with an empty
                // collection.
                EnsureDetailsExist();
                return details;
            }
            internal set
            {
                // Null is accepted here. The next get then reads again or creates an empty
                // collection.
                details = value;

                if (details != null)
                {
                    details.ParentEntity = this;
                }
            }
        }

		/// <summary>
		/// Gets a value indicating whether the details for this city are still to be read from the database.
		/// </summary>
		/// <value><c>true</c> if the details for this city are still to be read from the database; otherwise, <c>false</c>.</value>
		public bool IsDetailsReadPending
		{
			get
			{
				// A read happens only for an index with a positive Id and no collection yet. Once
				// any collection is assigned, even an empty one, no further read happens.
				return Id > 0 && details == null && IsLazyReadingEnabled;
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

        internal bool IsCityOrStatusModified
        {
            get
            {
                // This is true only in the Modified state. If no snapshot exists yet, reading
                // OriginalValues takes one from the current values, and the comparison then yields
                // false.
                return EntityStateNoUpdate == EntityState.Modified && (CurrentValues.City != OriginalValues.City || CurrentValues.Status != OriginalValues.Status);
            }
        }

        internal EntityValues.CityCostIndexValues CurrentValues { get; private set; }

        internal EntityValues.CityCostIndexValues OriginalValues
        {
            get
            {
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
                if (originalValues == null)
                {
                    return true;
                }

                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get
            {
                return EntityDBTypes.StandardDBAndEstimate;
            }
        }

        internal CityCostIndexStatus Status
        {
            get
            {
                // Status is stored as an int and cast back without a range check.
                return (CityCostIndexStatus)CurrentValues.Status;
            }
            set
            {
                this.SetPropertyValue("Status", ref CurrentValues.Status, (int)value, OriginalValues.Status);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get
            {
                return Id > 0;
            }
        }

        /// <summary>
        /// <para>Delete called via <see cref="Entity.DeleteAll{E}(System.Collections.Generic.IEnumerable{E})">DeleteAll</see> and <see cref="DorriVia.Data.EntityCollection{T}.RemoveAndDeleteAllAfterSave">RemoveAndDeleteAllAfterSave</see> causes this exception.</para>
        /// </summary>
        /// <remarks>
        /// <para>Immediately throws this exception.</para>
        /// </remarks>
        /// <exception cref="System.NotSupportedException">Delete (not applicable) is forbidden!</exception>
        public override void Delete()
        {
            throw CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// <para>Determines whether this entity is equivalent to the specified entity.</para>
        /// <para>Compatible connections and identical, non-zero primary keys indicate equality.</para>
        /// </summary>
        /// <param name="other">The entity to compare to this entity.</param>
        /// <returns>True if the entities are equivalent. False otherwise.</returns>
        public bool Equals(CityCostIndexEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        /// <summary>
        /// <para>Determines whether this entity is equivalent to the specified object.</para>
        /// </summary>
        /// <param name="obj">The object to compare to this entity.</param>
        /// <returns>True if the object is an entity equivalently defined by this entity. False otherwise.</returns>
        /// <seealso cref="Equals(CityCostIndexEntity)" />
        /// <seealso cref="GetHashCode" />
        public override bool Equals(object obj)
        {
            CityCostIndexEntity other = obj as CityCostIndexEntity;
            return other != null && Equals(other);
        }

        /// <summary>
        /// <para>Serves as a hash function for this entity.</para>
        /// <para>This method implements the required contract for using this entity with hashing algorithms and data strutures such as a hash table.</para>
        /// </summary>
        /// <returns>Returns a hash code for this entity.</returns>
        public override int GetHashCode()
        {
            return ComputeHashCode(Id);
        }

        /// <summary>
        /// <para>Returns the String representation of this entity.</para>
        /// </summary>
        /// <returns>Returns String that provides a useful description of this entity.</returns>
        public override string ToString()
        {
            return "<" + GetType().Name + "> City='" + City + "'";
        }

        internal static int GetKey(CityCostIndexEntity entity)
        {
            // Null, deleted and delete-pending indexes all give 0.
            if (entity != null && !entity.IsEntityStateDeletedOrDeletePending)
            {
                return entity.Id;
            }

            return 0;
        }

        internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            CityCostIndexEntity costIndexEntity = CreateDeepCopy<CityCostIndexEntity>(map);
            costIndexEntity.CurrentValues = CurrentValues.ShallowCopy();
            costIndexEntity.OriginalValues = CurrentValues.ShallowCopy();
            costIndexEntity.OriginalValues.Id = 0;
            costIndexEntity.SetInvalidIdentity();
            // This goes through Details, so any pending lazy read happens first and the copy
            // includes the stored details.
            costIndexEntity.Details = Details.DeepCopy(map);
            return costIndexEntity;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
			// The field is passed instead of Details, so visiting never triggers a lazy read and
			// skips details that were never loaded.
			visitor.VisitEntities(details);
        }

        internal override object GetDataForRollback()
        {
            return Id;
        }

        internal override void Rollback(object rollbackData)
        {
            Id = (int)rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues()
        {
            // Foreign key properties only
        }

		internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
		{
			if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
			{
				return false;
			}

			// The collection is kept from before the read, so the call below receives both the
			// previous collection and the one just read.
			var localDetails = details;
			// A read happens only when there is a cache, a read is pending and the options ask for
			// details. Otherwise the collection stays as it is.
			if (readCache != null && IsDetailsReadPending && ShouldReadWithDetails(readOptions))
			{
				ReadDetails(serviceStrategyFactory, readCache);
			}

			ReadRelatedEntities(serviceStrategyFactory, visitedEntities, localDetails, details, readCaches);
			return true;
		}

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
            base.OnBeforeInsertOrUpdate(context);

            // A new index gets an empty collection before it is written. Once it has a positive
            // Id, IsDetailsReadPending is false, so no read follows for a collection known to be
            // empty.
            if (EntityStateNoUpdate == EntityState.AddPending)
            {
                EnsureDetailsExist();
            }
        }

		/// <summary>
		/// Invoked when the <see cref="Entity.EntityState"/> has changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnEntityStateChanged()
        {
            base.OnEntityStateChanged();
            // The field is passed instead of Details, so a state change never triggers a database
            // read.
            this.SetDeletedAndClearIfNeeded(details);
        }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			// City must be non-null, non-empty and at most 60 characters. Description has only a
			// 70-character limit, and Note is not checked.
			StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "City", MaximumCityLength, City, results);
			StringValidator.TryValidatePropertyLength(propertyName, "Description", MaximumDescriptionLength, Description, results);
		}

        private void ReadDetails(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            var serviceStrategy = serviceStrategyFactory.CreateCityCostIndexServiceStrategy(ConnectionInfo, ReadOptions, readCache);
            Details = serviceStrategy.ReadCityCostIndexDetails(Id);
        }

		private void EnsureDetailsExist()
		{
			if (this.details == null)
			{
                // The initializer sets ParentEntity, and the Details setter then sets it to this
                // again.
                Details = new CityCostIndexDetailEntityCollection() { ParentEntity = this };
			}
		}
    }
}
