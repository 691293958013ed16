using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DorriVia.Data
{
	/// <summary>
	/// An entity that represents a subcategory in the Estimating Standard Database.
	/// </summary>
	[EntityCollectionType( typeof( SubcategoryEntityCollection ) )]
	public sealed class SubcategoryEntity : Entity, IEquatable<SubcategoryEntity>
	{
		#region Constants

		/// <summary>
		/// The maximum allowable length of <see cref="Name" />.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public const int MaximumNameLength = 20;

		#endregion // Constants

		#region Properties

		/// <summary>
		/// Gets or sets the name of the subcategory.
		/// </summary>
		[Key]
		public string Name
		{
			get
			{
				return CurrentValues.Description;
			}
			set
			{
				// The name is stored in the Description field of the values.
				SetPropertyValue( nameof( Name ), ref CurrentValues.Description, value, OriginalValues.Description );
			}
		}

		/// <summary>
		/// Gets or sets the unit for this subcategory.
		/// </summary>
		public UnitEntity Unit
		{
			get
			{
				unit = CheckEntityDeleted( unit );

				if ( IsUnitReadPending )
				{
					var service = new UnitService( ConnectionInfo );
					// If the service returns null, the field stays null and the next get reads
					// again.
					Unit = service.ReadUnit( CurrentValues.UnitName );
				}

				return unit;
			}
			set
			{
				SetPropertyValue( nameof( Unit ), ref unit, value, ref CurrentValues.UnitName, () => OriginalValues.UnitName, UnitEntity.GetNameKey( value ) );
			}
		}

		/// <summary>
		/// Gets whether or not the subcategory's unit needs reading.
		/// </summary>
		public bool IsUnitReadPending
		{
			get
			{
				// An empty key means the subcategory has no unit. The read is pending only while a
				// key exists and the unit is not loaded.
				return !string.IsNullOrEmpty( UnitName ) && unit == null && IsLazyReadingEnabled;
			}
		}

		#endregion // Properties

		#region Internal Properties

		internal string UnitName
		{
			get
			{
				if ( unit != null )
				{
					// This getter has a side effect. A loaded unit rewrites the stored key, so the
					// key always follows the entity.
					CurrentValues.UnitName = UnitEntity.GetNameKey( unit );
				}

				return CurrentValues.UnitName;
			}
			set
			{
				// Null is stored as an empty string, so "no unit" has one value.
				CurrentValues.UnitName = value ?? string.Empty;
			}
		}

		internal override EntityDBTypes EntityDBTypes
		{
			get
			{
				return EntityDBTypes.StandardDBAndEstimate;
			}
		}

		#endregion // Internal Properties

		#region Internal Properties

		internal bool IsNameModified
		{
			get
			{
				// The name counts as modified only in the Modified state when Description differs
				// from the snapshot. If no snapshot exists yet, reading OriginalValues creates one
				// equal to the current values, so the result is false.
				return EntityStateNoUpdate == EntityState.Modified && CurrentValues.Description != OriginalValues.Description;
			}
		}

		#endregion // Internal Properties

		#region DorriVia.Data Properties

		internal EntityValues.SubcategoryValues CurrentValues { get; private set; }

		internal EntityValues.SubcategoryValues OriginalValues
		{
			get
			{
				// The snapshot is taken lazily as a shallow copy of the current values. Reading
				// OriginalValues before any edit captures the state at that moment.
				if ( originalValues == null )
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
				// This checks the field, not the property, so the check itself never creates a
				// snapshot. With no snapshot the entity counts as unchanged.
				if ( originalValues == null )
				{
					return true;
				}

				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual( OriginalValues );
			}
		}

		#endregion // DorriVia.Data Properties

		#region Estimating Properties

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

		[EditorBrowsable( EditorBrowsableState.Never )]
		protected override bool HasBeenWritten
		{
			get
			{
				// Only a positive Id counts as written.
				return Id > 0;
			}
		}

		#endregion // Estimating Properties

		#region Fields

		private UnitEntity unit;
		private Data.EntityValues.SubcategoryValues originalValues;

		#endregion // Fields

		#region Private Methods

		internal static bool ShouldReadWithUnit( EntityReadOptions readOptions )
		{
			return readOptions != null && readOptions.ShouldReadWith( typeof( SubcategoryEntity ), typeof( UnitEntity ), nameof( Unit ) );
		}

		#endregion // Private Methods

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SubcategoryEntity" /> class.
		/// </summary>
		public SubcategoryEntity()
			: this( new SubcategoryValues(), EntityState.AddPending )
		{
			Id             = NextPseudoInt32Id;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SubcategoryEntity" /> class with the specified name.
		/// </summary>
		/// <param name="name">The name of the subcategory.</param>
		public SubcategoryEntity( string name )
			: this()
		{
			Name = name;
		}

		internal SubcategoryEntity( EntityValues.SubcategoryValues values, EntityState entityState )
			: base( entityState )
		{
			CurrentValues = values;
		}

		#endregion Constructors

		#region IEquatable<SubcategoryEntity> Implementation

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>True if the current object is equal to the other parameter; false otherwise.</returns>
		public bool Equals( SubcategoryEntity other )
		{
			if ( other == null )
			{
				return false;
			}

			if ( ReferenceEquals( this, other ) )
			{
				return true;
			}

			return IsCompatibleConnectionInfo( other.ConnectionInfo ) && Id == other.Id && Id > 0;
		}

		#endregion // IEquatable<SubcategoryEntity> Implementation

		/// <summary>
		/// Marks an entity for deletion from the database when the containing EntityContext is saved.
		/// </summary>
		public sealed override void Delete()
		{
			SetDeletePending();
		}

		#region Overrides

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>True if the specified object is equal to the current object; false otherwise.</returns>
		public override bool Equals( object obj )
		{
			var other = obj as SubcategoryEntity;
			return other != null && Equals( other );
		}

		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode()
		{
			return this.ComputeHashCode( Id );
		}

		/// <summary>
		/// Provides a string representation of the object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			return "<" + GetType().Name + "> Name='" + Name + "'";
		}

		#endregion // Overrides

		internal static int GetKey( SubcategoryEntity entity )
		{
			// A null, deleted or delete-pending entity yields the key 0.
			if ( entity != null && !entity.IsEntityStateDeletedOrDeletePending )
			{
				return entity.Id;
			}

			return 0;
		}

		internal override Entity DeepCopy( IDictionary<Type, IDictionary<Entity, Entity>> map )
		{
			var entity = CreateDeepCopy<SubcategoryEntity>( map );
			entity.CurrentValues = CurrentValues.ShallowCopy();
			// The copy gets a fresh identity, so it does not share this entity's Id.
			entity.SetInvalidIdentity();
			// Reading Unit here may trigger its lazy read before the copy is made.
			entity.Unit = DeepCopy( Unit, map );
			return entity;
		}

		internal override void VisitRelatedEntities( EntityVisitor visitor )
		{
			visitor.VisitEntity( unit, e => Unit = e );
		}

		internal override object GetDataForRollback()
		{
			// Only the Id is saved for rollback. Rollback restores it and leaves all other values
			// as they are.
			return Id;
		}

		internal override void Rollback( object rollbackData )
		{
			Id = (int)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			Id = NextPseudoInt32Id;
		}

		#region Validation

		[EditorBrowsable( EditorBrowsableState.Never )]
		protected override void TryValidateProperty( string propertyName, ICollection<ValidationResult> results )
		{
			// The name is required, must not be empty, and may be at most 20 characters.
			StringValidator.TryValidatePropertyNotNullEmptyLength( propertyName, nameof( Name ), MaximumNameLength, Name, results );
		}

		#endregion // Validation

		#region Lazy Loading

		internal override void SerializeToCurrentValues()
		{
			ExecuteIfNotNull( unit, delegate
			{
				// Reassigning the loaded unit through its setter refreshes the stored UnitName
				// key.
				Unit = unit;
			} );
		}

		internal override bool ReadRelatedEntities( IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache )
		{
			if ( !base.ReadRelatedEntities( serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache ) )
			{
				return false;
			}

			// Resolving needs a cache, a pending unit key, and read options that ask for Unit.
			if ( readCache != null && IsUnitReadPending && ShouldReadWithUnit( readOptions ) )
			{
				Unit = readCache.UnitByNameCache.Resolve( serviceStrategyFactory, UnitName );
			}

			return true;
		}

		#endregion // Lazy Loading

		internal override void SetOriginalValuesToNull()
		{
			// The next read of OriginalValues takes a fresh snapshot from the current values.
			OriginalValues = null;
		}
	}
}
