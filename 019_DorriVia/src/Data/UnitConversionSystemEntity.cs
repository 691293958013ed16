/*
 * Represents a unit conversion system in the estimate database, keyed by Name, with an integer Id
 * and a lazily loaded collection of conversions. New instances start AddPending with a pseudo Id;
 * HasBeenWritten, Equals and lazy reading all need an Id above zero. Conversions load on first
 * access to the getter, or are preloaded by ReadRelatedEntities when the read options name them.
 * Every collection assigned through the setter is flagged IsReadOnlyInternal and parented to this
 * entity. An original-values snapshot, taken on first access, drives change detection, and Delete
 * always throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
	[ EntityCollectionType( typeof( UnitConversionSystemEntityCollection ) ) ]
	public sealed class UnitConversionSystemEntity : Entity , IEquatable< UnitConversionSystemEntity >
	{
		#region Constants

		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public const int MaximumNameLength = 50;

		#endregion Constants

		private UnitConversionEntityCollection conversions;
		private UnitConversionSystemValues originalValues;

		#region Constructors

		/// <summary>
		/// Fresh values with a pseudo Id; the entity counts as written only once Id is above zero.
		/// </summary>
		internal UnitConversionSystemEntity()
			: this( new UnitConversionSystemValues() , EntityState.AddPending )
		{
			Id = NextPseudoInt32Id;
		}

		internal UnitConversionSystemEntity( string name )
			:
			this()
		{
			Name = name;
		}

		/// <summary>
		/// Wraps values that already exist in the given state; no pseudo Id is assigned, so Id
		/// comes from values.
		/// </summary>
		internal UnitConversionSystemEntity( UnitConversionSystemValues values , EntityState entityState )
			:
			base( entityState )
		{
			CurrentValues = values;
		}

		#endregion Constructors

		#region Public Properties

		public new EstimateDBConnectionInfo ConnectionInfo
		{
			// The cast throws InvalidCastException if the base connection info is of another type.
			get { return ( EstimateDBConnectionInfo )base.ConnectionInfo; }
			internal set { base.ConnectionInfo = value; }
		}

		#endregion Public Properties

		[ Key ]
		public string Name
		{
			get { return CurrentValues.Name; }

			internal set
			{
				// Null is turned into an empty string first, so assigning null and assigning an
				// empty name store the same value.
				value = value ?? String.Empty;

				// OriginalValues.Name is evaluated before the change, so a snapshot taken here
				// still holds the old name.
				SetPropertyValue( nameof( Name ) , ref CurrentValues.Name , value , OriginalValues.Name );
			}
		}

		public UnitConversionEntityCollection Conversions
		{
			get
			{
				if ( IsConversionsReadPending )
				{
					// Unlike the template's details, no read cache is built; the service strategy
					// receives null in its place.
					using ( IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory() )
					{
						ReadConversions( serviceStrategyFactory );
					}
				}

				// Makes the result non-null: without a read, or after a read that returned null,
				// an empty collection is created.
				EnsureConversionsExist();

				return conversions;
			}

			internal set
			{
				conversions = value;

				if ( conversions != null )
				{
					// Set before parenting on every assigned collection, including the empty one
					// made by EnsureConversionsExist.
					conversions.IsReadOnlyInternal = true;
					conversions.ParentEntity = this;
				}
			}
		}

		public bool IsConversionsReadPending
		{
			// Example: Id 12, nothing loaded and lazy reading enabled gives true; any assigned
			// collection, even an empty one, makes it false.
			get { return Id > 0 && conversions == null && IsLazyReadingEnabled; }
		}

		internal override EntityDBTypes EntityDBTypes
		{
			get { return EntityDBTypes.EstimateDB; }
		}

		/// <summary>
		/// Read from resources once during type initialisation and kept from then on.
		/// </summary>
		internal static string NativeUnitConversionSystemName { get; } = Strings.NativeUnitConversionSystemName;

		internal bool IsNameModified
		{
			// Reading OriginalValues may take the snapshot at this moment, in which case the names
			// match and the result is false.
			get { return EntityStateNoUpdate == EntityState.Modified && CurrentValues.Name != OriginalValues.Name; }
		}

		internal UnitConversionSystemValues CurrentValues { get; }

		internal UnitConversionSystemValues OriginalValues
		{
			get
			{
				if ( originalValues == null )
				{
					// Values changed before the first access without touching OriginalValues, such
					// as Id, become part of the snapshot.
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
				// No snapshot means the entity is reported unchanged, and this check does not
				// create one.
				if ( originalValues == null )
				{
					return true;
				}

				SerializeToCurrentValues();

				return CurrentValues.ValuesEqual( OriginalValues );
			}
		}

		internal int Id
		{
			get { return CurrentValues.Id; }

			set { CurrentValues.Id = value; }
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected override bool HasBeenWritten
		{
			get { return Id > 0; }
		}

		#region Public Methods

		public override void Delete()
		{
			throw CreateDeleteNotSupportedException();
		}

		public bool Equals( UnitConversionSystemEntity other )
		{
			if ( other == null )
			{
				return false;
			}

			if ( ReferenceEquals( this , other ) )
			{
				return true;
			}

			// Distinct instances are equal only with compatible connections and the same Id above
			// zero; an unsaved instance equals only itself.
			return IsCompatibleConnectionInfo( other.ConnectionInfo ) && Id == other.Id && Id > 0;
		}

		public override bool Equals( object obj )
		{
			return Equals( obj as UnitConversionSystemEntity );
		}

		public override int GetHashCode()
		{
			// Equal entities share an Id, so hashing on Id agrees with Equals.
			return ComputeHashCode( Id );
		}

		public override string ToString()
		{
			return "<" + GetType().Name + "> Name='" + Name + "'";
		}

		#endregion Public Methods

		internal static int GetKey( UnitConversionSystemEntity entity )
		{
			// Example: null or a deleted system gives 0; a live system with Id 4 gives 4.
			return entity == null || entity.IsEntityStateDeletedOrDeletePending ? 0 : entity.Id;
		}

		internal static string GetNameKey( UnitConversionSystemEntity entity )
		{
			// Matches GetKey: null and deleted systems give an empty name key.
			return entity == null || entity.IsEntityStateDeletedOrDeletePending ? string.Empty : entity.Name;
		}

		internal override void VisitRelatedEntities( EntityVisitor visitor )
		{
			// The field is used, so visiting never starts a lazy read; conversions that were never
			// loaded are passed as null.
			visitor.VisitEntities( conversions );
		}

		internal override object GetDataForRollback()
		{
			// Only Id is saved and restored; Rollback leaves every other value unchanged.
			return Id;
		}

		internal override void Rollback( object rollbackData )
		{
			Id = ( int ) rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			Id = NextPseudoInt32Id;
		}

		/// <summary>
		/// Empty here, so comparisons use CurrentValues as they stand.
		/// </summary>
		internal override void SerializeToCurrentValues()
		{
		}

		internal override bool ReadRelatedEntities( IServiceStrategyFactory serviceStrategyFactory , ISet< Entity > visitedEntities ,
			EntityReadOptions readOptions , IDictionary< ConnectionInfo , EntityReadCacheSet > readCaches , out EntityReadCacheSet readCache )
		{
			if ( !base.ReadRelatedEntities( serviceStrategyFactory , visitedEntities , readOptions , readCaches , out readCache ) )
			{
				return false;
			}

			// Kept so that both the earlier and the possibly newly read collection can be passed
			// to the base overload.
			UnitConversionEntityCollection localConversions = conversions;

			// readCache only gates the preload; ReadConversions itself does not use it.
			if ( readCache != null && IsConversionsReadPending && ShouldReadWithConversions( readOptions ) )
			{
				ReadConversions( serviceStrategyFactory );
			}

			ReadRelatedEntities( serviceStrategyFactory , visitedEntities , localConversions , conversions , readCaches );

			return true;
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
		{
			base.OnBeforeInsertOrUpdate(context);

			// A new system gets an empty conversions collection just before it is written, not
			// when its state changes.
			if (EntityStateNoUpdate == EntityState.AddPending)
			{
				EnsureConversionsExist();
			}
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected override void TryValidateProperty( string propertyName , ICollection< ValidationResult > results )
		{
			StringValidator.TryValidatePropertyNotNullEmptyLength( propertyName , nameof( Name ) , MaximumNameLength , Name , results );
		}

		private void ReadConversions( IServiceStrategyFactory serviceStrategyFactory )
		{
			IEstimateDBServiceStrategy serviceStrategy = serviceStrategyFactory.CreateEstimateDBServiceStrategy( ConnectionInfo , null );
			Conversions = serviceStrategy.ReadUnitConversionsBySystemId( Id );
		}

		private void EnsureConversionsExist()
		{
			if ( conversions == null )
			{
				// Goes through the setter, so the new collection is also flagged read-only and
				// parented.
				Conversions = new UnitConversionEntityCollection();
			}
		}

		internal static bool ShouldReadWithConversions( EntityReadOptions readOptions )
		{
			// Null options mean the conversions are not preloaded.
			return readOptions != null && readOptions.ShouldReadWith( typeof( UnitConversionSystemEntity ) , typeof( UnitConversionEntityCollection ) , nameof( Conversions ) );
		}
	}
}
