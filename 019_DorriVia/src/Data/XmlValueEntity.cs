using DorriVia.Data;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DorriVia.Data
{
	/// <summary>
	/// Persistable <see cref="Entity"/> that represents a xml file in the database.
	/// </summary>
	[EntityCollectionType(typeof(XmlValueEntityCollection))]
	public sealed class XmlValueEntity : Entity, IEquatable<XmlValueEntity>
	{
        /// <summary>
        /// The maximum length of a column.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumNameLength = 150;

        XmlStorageValues originalValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlValueEntity"/> class.
        /// </summary>
        public XmlValueEntity()
            : this(new XmlStorageValues(), EntityState.AddPending)
		{
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlValueEntity"/> class.
        /// </summary>
        /// <param name="name"><see cref="Name"/> of the xml value.</param>
		public XmlValueEntity(string name) : this()
		{
            // This runs after the parameterless constructor, so the value goes through change
            // tracking on a new AddPending entity.
            Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlValueEntity"/> class.
        /// </summary>
        /// <param name="name"><see cref="Name"/> of the xml value.</param>
        /// <param name="data">File bytes encoded as base64</param>
        public XmlValueEntity(string name, string data) : this(name)
        {
            this.Data = data;
        }

        internal XmlValueEntity(XmlStorageValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;
        }

        #region Public Properties

		/// <summary>
		/// The name of the xml value. 150-character maximum length. Required. The primary key. Corresponds to the Name column of the XmlStorage database table.
		/// </summary>
		[Key]
		public string Name
		{
			get
			{
				return CurrentValues.Name;
			}
			set
			{
				SetPropertyValue("Name", ref CurrentValues.Name, value, OriginalValues.Name);
			}
		}

		/// <summary>
		/// Data encoded in Base64. Corresponds to the Data column of the XmlStorage database table.
		/// </summary>
		public string Data
		{
			get
			{
				return CurrentValues.Data;
			}
			set
			{
				SetPropertyValue("Data", ref CurrentValues.Data, value, OriginalValues.Data);
			}
		}

		#endregion

        #region Public Methods

		/// <summary>
		/// Marks the Entity being deleted in the datasource during <see cref="Entity.Save()"/> operation. If the Entity has been added (but not saved)to the datasource, the operation is cancelled.
		/// </summary>
		public override void Delete()
		{
			SetDeletePending();
		}

		#endregion

		#region IEquatable members

		/// <summary>
		/// Determines whether the specified <see cref="XmlValueEntity"/> is equal to the current <see cref="XmlValueEntity"/>.
		/// </summary>
		/// <param name="other">The <see cref="XmlValueEntity"/> to compare with the current <see cref="XmlValueEntity"/>.</param>
		/// <returns>
		/// True if the specified <see cref="XmlValueEntity"/> is equal to the current <see cref="XmlValueEntity"/>; otherwise, false.
		/// </returns>
		public bool Equals(XmlValueEntity other)
		{
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Entities whose Id is not positive are equal only to themselves. Two different
            // unsaved instances never compare equal, even with the same Name.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

		/// <summary>
		/// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
		/// </summary>
		/// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="Object"/>.</param>
		/// <returns>
		/// True if the specified <see cref="Object"/> is equal to the current <see cref="Object"/>; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
            var xmlObj = obj as XmlValueEntity;
            return (xmlObj != null && Equals(xmlObj));
        }

		/// <summary>
		/// A hash value that is equal for entities that are equals.
		/// </summary>
		/// <returns>
		/// <see cref="int"/>
		/// </returns>
		public override int GetHashCode()
		{
			// Only Id feeds the hash, so entities that Equals treats as equal hash alike. The hash
			// changes whenever Id is reassigned.
			return this.ComputeHashCode(Id);
		}

        #endregion

        #region Object overrides

		/// <summary>
		/// Overridden to display the name.
		/// </summary>
		/// <returns>
		/// <see cref="string"/>
		/// </returns>
		public override string ToString()
		{
            return "<" + GetType().Name + "> Name='" + Name + "'";
        }

		#endregion

		#region Internal Properties

		internal override EntityDBTypes EntityDBTypes
		{
			get { return EntityDBTypes.StandardDBAndEstimate; }
		}

		internal bool IsNameModified
		{
			get
			{
				// This is true only while the entity is in the Modified state and Name differs
				// from the snapshot by string value.
				return EntityStateNoUpdate == EntityState.Modified && CurrentValues.Name != OriginalValues.Name;
			}
		}

        internal XmlStorageValues CurrentValues { get; }

        internal XmlStorageValues OriginalValues
        {
            get
            {
                // The snapshot is taken lazily on first access. The Name and Data setters read
                // OriginalValues before the new value is stored, so the first change captures the
                // values as they were before it.
                if (originalValues == null)
                    OriginalValues = CurrentValues.ShallowCopy();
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
                // With no snapshot, nothing has gone through a setter since the last reset, so the
                // entity counts as unchanged without comparing values.
                if (originalValues == null)
                    return true;

                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

		#endregion

		#region Protected Properties

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten
		{
			// A positive Id means the record has been stored. The Id assigned at construction or
			// by SetInvalidIdentity does not count as written.
			get { return Id > 0; }
		}

		#endregion

		#region Internal methods

		internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
        }

		#endregion

		#region Internal Interface

		internal override object GetDataForRollback()
        {
            // Only Id is captured, so a rollback restores the identity but leaves Name and Data as
            // they are.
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
        }

        internal override void SetOriginalValuesToNull()
        {
            // The next read of OriginalValues re-snapshots the current values, which makes them
            // the new baseline for change tracking.
            OriginalValues = null;
        }

        #endregion

        #region Data Validation

        /// <param name="propertyName">The name of the property to be validated.</param>
        /// <param name="results">The list of validation results.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Name is the only validated property and must be non-empty with at most 150
            // characters. Data is not checked.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Name", MaximumNameLength, Name, results);
        }

        #endregion
    }
}
