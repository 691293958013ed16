using DorriVia.Data.EntityValues;
using System;

namespace DorriVia.Data
{
    /// <summary>
    /// <para>An entity that represents a database AddonBasis table record.<see cref="System.IEquatable{AddonBasisEntity}" qualifyHint="false" /></para>
    /// </summary>
    internal abstract class AddonBasisEntity : Entity, IEquatable<AddonBasisEntity>
    {
        #region "Field Members"

        /// <summary>
        /// Holds a collection of values that represent the original values of the entity when data is read (initialized) from the database or
        /// when the data is saved to the database.
        /// </summary>
        private AddonBasisValues originalValues;

        #endregion

        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the <see cref="AddonBasisEntity" /> class.
        /// </summary>
        internal AddonBasisEntity()
            : this(EntityState.AddPending)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddonBasisEntity" /> class.
        /// </summary>
        /// <param name="entityState">Specifies the new state of this entity.</param>
        internal AddonBasisEntity(EntityState entityState)
            : base(entityState)
        {
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Accesses the number of the parent add-on.
        /// </summary>
        internal abstract int ParentAddonNumber { get; set; }

        /// <summary>
        /// Accesses the number of the child add-on.
        /// </summary>
        internal abstract int ChildAddonNumber { get; set; }

        /// <summary>
        /// Gets the database (data source) type.
        /// </summary>
        /// <returns>
        /// <see cref="EntityDBTypes.StandardDBAndEstimate" />.
        /// </returns>
        internal override EntityDBTypes EntityDBTypes
        {
            // Add-on basis records are read from both the standard database and the estimate,
            // unlike the estimate-only bid group selection.
            get { return EntityDBTypes.StandardDBAndEstimate; }
        }

        /// <summary>
        /// Gets the unique id.
        /// </summary>
        /// <returns>The unique id of this entity.</returns>
        /// <remarks>If the id has not been assigned then <see cref="HasValidId" /> will be <c>false</c> and ID will return
        /// <see cref="DorriVia.Data.Entity.PseudoInt32_001" />.</remarks>
        internal int Id
        {
             // The id lives in CurrentValues, so CurrentValues must be assigned before Id is read
             // or written. The constructors here never assign it, so that is left to the code that
             // creates the entity.
             get { return CurrentValues.Id; }
             set { CurrentValues.Id = value; }
        }

        /// <summary>
        /// Accesses the current value that represents the internal state of this entity.
        /// </summary>
        /// <value>The current values.</value>
        internal AddonBasisValues CurrentValues { get; set; }

        /// <summary>
        /// Accesses a values that represent the internal state of this entity as of when it was originally constructed/initialized (read) or
        /// saved to the database.
        /// </summary>
        /// <remarks>
        /// This value is a shallow copy of the current values taken when this entity is saved to the database.  There is no equivalent for the current values as the object referenced
        /// by this property is the same as the current values and it is guaranteed to change at the next modification or reading of the entity.
        /// </remarks>
        internal AddonBasisValues OriginalValues
        {
            get
            {
                // The snapshot is taken lazily on first access. Whatever CurrentValues holds at
                // that moment becomes the baseline that later change checks compare against.
                if (originalValues == null)
                {
                    // The copy is shallow, so reference-typed members inside the values object are
                    // shared with CurrentValues rather than duplicated.
                    OriginalValues = CurrentValues.ShallowCopy();
                }

                return originalValues;
            }

            set
            {
                originalValues = value;
            }
        }

        /// <summary>
        /// Accesses a value that determines whether the <see cref="CurrentValues" /> is set equal to the <see cref="OriginalValues" />.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the CurrentValues are equal to the OriginalValues; otherwise, <c>false</c>.
        /// </value>
        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // If no snapshot has ever been taken, nothing can have been compared yet, so the
                // entity counts as unchanged. Reading OriginalValues first would create a snapshot
                // and make this check meaningful.
                if (originalValues == null)
                {
                    return true;
                }

                // Entity state has to be pushed into CurrentValues before comparing. For this type
                // the step does nothing, but it is kept so both entity types compare the same way.
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        #endregion

        #region "Protected" Properties

        /// <summary>
        /// <para>Gets a value that determines whether or not an added entity has been written (saved) to the database.</para>
        /// </summary>
        /// <value>
        /// <para><c>true</c> if this instance has been written; otherwise, <c>false</c>.</para>
        /// </value>
        /// <remarks>
        /// <para>This property is only useful to generated CodeBlock classes.</para>
        /// </remarks>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Only positive ids count as written. This relies on pseudo ids from
            // SetInvalidIdentity and the unsaved default never being positive.
            get { return Id > 0; }
        }

        #endregion

        #region "Public" Methods

        /// <summary>
        /// <para>Marks this instance as delete pending, an operation which will delete the entity from the database when
        /// <see cref="Entity.Save()" /> is called.</para>
        /// </summary>
        public override void Delete()
        {
            // Add-on basis records cannot be marked for deletion through this entity. Every call
            // throws, so Save never sees a delete-pending state that came from here.
            throw Entity.CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// <para>Indicates whether the current object is equal to another object of the same type.</para>
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// <c>true</c> if the current object is equal to the <paramref name="other">other</paramref> parameter; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(AddonBasisEntity other)
        {
            if (other == null)
            {
                return false;
            }

            // Shortcut for calling Equals on the actual same instance.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Two distinct instances are equal only when both carry the same positive id and
            // compatible connection info. For example, two unsaved entities that both hold id 0
            // are never equal, although a single instance is always equal to itself.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
        }

        /// <summary>
        /// <para>Determines whether the specified <see cref="System.Object">object</see> is equal to the current object.</para>
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified object  is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            AddonBasisEntity other = obj as AddonBasisEntity;
            // A null argument or an object of another type gives false without calling the typed
            // overload.
            return other != null && this.Equals(other);
        }

        /// <summary>
        /// <para>Returns a hash code for this instance.</para>
        /// </summary>
        /// <returns>
        /// <para>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</para>
        /// </returns>
        /// <remarks>
        /// <para>The hash code is computed from the <see cref="Id" />.</para>
        /// </remarks>
        public override int GetHashCode()
        {
            // The hash depends only on Id, so changing Id while the entity is stored in a hash set
            // or dictionary key strands it in the wrong bucket.
            return this.ComputeHashCode(this.Id);
        }

        /// <summary>
        /// <para>Returns string representing this instance.</para>
        /// </summary>
        /// <returns>
        /// <para>A <see cref="System.String" /> that represents this instance.</para>
        /// </returns>
        public override string ToString()
        {
            // Only the type name is shown, for example "<AddonBasisEntity>" on this base type; no
            // key or value appears.
            return "<" + this.GetType().Name + ">";
        }

        #endregion

        #region "Internal (Instance)" Methods

        /// <summary>
        /// <para>Returns the key of the specified <paramref>AddonBasisEntity</paramref>.</para>
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>
        /// <para>The key (<see cref="Id" />) of the entity if has one.  Otherwise, 0.</para>
        /// </returns>
        /// <remarks>
        /// <para>If the entity is not <c>null</c> and has been deleted or deleted pending then the value of its <see cref="Id" /> will be returned, not 0.  This is
        /// useful when the key is being used as a foreign key in another entity's values and it is being assigned to a key value of the other
        /// entity.  For example, when assigning the key of a <b>deleted</b> <c>ParentEntity</c> to the <c>ParentId</c>
        /// of a child entity.  This ensures that the child entity will get assigned an <b>invalid</b> key (instead of a 0) and it will cause
        /// the child's ValidateValues() to fail with a message that the parent is null or not saved.  This validation failure is what should
        /// happen if a child entity, which should always have a valid parent is save with a bogus, invalid parent.</para>
        /// </remarks>
        internal static int GetKey(AddonBasisEntity entity)
        {
            // A null, deleted or delete-pending entity yields 0, so a foreign key assigned from it
            // reads as "no reference".
            if (entity != null && !entity.IsEntityStateDeletedOrDeletePending)
            {
                return entity.Id;
            }

            return 0;
        }

        /// <summary>
        /// <para>Invoke the specified visitor on the related entities; if any.</para>
        /// </summary>
        /// <param name="visitor">The visitor to be invoked on the related entities; if any.</param>
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
        }

        /// <summary>
        /// <para>Copies the essential current values of this entity that will
        /// need to be restored during a potential UnitOfWork rollback.</para>
        /// </summary>
        /// <returns>
        /// <para>An object containing the copied current values of this entity.</para>
        /// </returns>
        internal override object GetDataForRollback()
        {
            // Only the id is captured for rollback. Other values in CurrentValues keep whatever
            // they held when the unit of work failed.
            return this.Id;
        }

        /// <summary>
        /// <para>Sets the current values of this entity based on previously copied
        /// data recorded by <see cref="GetDataForRollback" />.</para>
        /// </summary>
        /// <param name="rollbackData">A copy of the current values of this entity.</param>
        internal override void Rollback(object rollbackData)
        {
            // The cast assumes the boxed int produced by GetDataForRollback. Passing any other
            // object throws InvalidCastException.
            this.Id = (int)rollbackData;
        }

        /// <summary>
        /// <para>Sets a pseudo (non-existing database) identity value as the current
        /// identity value of this entity.</para>
        /// </summary>
        internal override void SetInvalidIdentity()
        {
            // Each call draws a fresh pseudo id, so two entities given invalid identities never
            // share one.
            this.Id = Entity.NextPseudoInt32Id;
        }

        /// <summary>
        /// <para>Serializes the values of this entity to the <see cref="Entity.CurrentValues" />.</para>
        /// </summary>
        internal override void SerializeToCurrentValues()
        {
        }

        /// <summary>
        /// Entities of every derived class are written as the abstract base type.
        /// </summary>
        internal override Type GetEntityWriteAsType()
        {
            return typeof(AddonBasisEntity);
        }

        internal override void SetOriginalValuesToNull()
        {
            // After this, AreCurrentValuesEqualToOriginalValues reports unchanged until
            // OriginalValues is read again, which takes a new snapshot of the current values.
            OriginalValues = null;
        }

        #endregion

        #region "Protected" Methods

        /// <summary>
        /// <para>Determines if a validation result should be added for a given property on this instance.</para>
        /// </summary>
        /// <param name="propertyName">Name of the property being validated.</param>
        /// <param name="results">A collection to add validation results to if they exist..</param>
        /// <remarks>
        /// <para>This method is generated by CodeBlocks and is not intended to be invoked externally.</para>
        /// </remarks>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, System.Collections.Generic.ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results)
        {
        }

        #endregion
    }
}
