using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DorriVia.Data
{
   /// <summary>
   /// Represents a "physical" image resource (e.g. a .JPG file). An image corresponds to an 
   /// individual row in an estimate DB's (physical) [ImageDatas] table. Is unrelated to the 
   /// concept of <b>images</b> which captures additional image-oriented attributes <i>of</i> 
   /// the picture.
   /// </summary>
   [EntityCollectionType(typeof(ImageDataEntityCollection))]
   // Design note: This entity output source is internal as for now as it was primarily brought
   // in to support issues in ImageToolV2 (see Feature: 131177) which uses this entity and its code gen.
   // We don't really know at this moment what kind of entity output is really safe for API use exposure.
   internal sealed class ImageDataEntity : Entity, IEquatable<ImageDataEntity>
   {
      #region Constants

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public const int MaximumNameLength = 80;

      #endregion

      #region Constructors

      public ImageDataEntity()
         : this(new Data.EntityValues.ImageDataValues(), EntityState.AddPending)
      {
         Id = NextPseudoInt32Id;
      }

      public ImageDataEntity(string name)
         : this()
      {
         Name = name;
      }

      internal ImageDataEntity(Data.EntityValues.ImageDataValues values, EntityState entityState)
         : base(entityState)
      {
         CurrentValues = values;
      }

      #endregion

      /// <summary>
      /// The estimate DB this image resides in.
      /// </summary>
      public new EstimateConnectionInfo ConnectionInfo
      {
         get { return (EstimateConnectionInfo)base.ConnectionInfo; }
         internal set { base.ConnectionInfo = value; }
      }

      /// <summary>
      /// The name of the image. IMPORTANT: This is not the filesystem filename of the image, 
      /// rather the name provided by the user via Administration &gt; Images, which is the name
      /// used by the UI and thus effectively part of the image's identity (as far as the UI is
      /// concerned, which is the only place .Name's getter is used - .Name's setter is used by 
      /// the translation layer to set .Name with whatever value is passed to db_ImageData_WriteExternal).
      /// </summary>
      public string Name
      {
         get { return CurrentValues.Name; }
         // OriginalValues.Name is evaluated as an argument before SetPropertyValue runs, so a
         // first edit snapshots the pre-edit value.
         internal set { SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name); }
      }

      UnitEntity unit;
      /// <summary>
      /// The box/page <i>unit</i> used by the image when it is inserted into boxes/pages.
      /// </summary>
      public UnitEntity Unit
      {
         get
         {
            unit = CheckEntityDeleted(unit);
            if (IsUnitReadPending)
            {
               var service = new UnitService(ConnectionInfo);
               // Assigns through the setter rather than the field, so the unit and
               // CurrentValues.UnitName are updated together.
               Unit = service.ReadUnit(this.CurrentValues.UnitName);
            }
            return unit;
         }
         internal set
         {
            // The lambda delays reading OriginalValues, and so building the snapshot, until
            // SetPropertyValue asks for it.
            SetPropertyValue(nameof(Unit), ref unit, 
               value, 
               ref CurrentValues.UnitName, () => OriginalValues.UnitName, 
               UnitEntity.GetNameKey(value));
         }
      }

      public bool IsUnitReadPending
      {
         // An empty UnitName means the image has no unit, so nothing is read. The read happens
         // only while no unit object is held and lazy reading is enabled.
         get { return !string.IsNullOrEmpty(UnitName) && unit == null && IsLazyReadingEnabled; }
      }

      internal string UnitName
      {
         get
         {
            if (unit != null)
            {
               // Refreshes the stored key from the loaded unit on every read, so the key follows
               // that unit's current name rather than the one first read.
               CurrentValues.UnitName = UnitEntity.GetNameKey(unit);
            }
            return CurrentValues.UnitName;
         }
         // Null becomes empty so the empty-name checks in IsUnitReadPending treat "no unit" one
         // way.
         set { CurrentValues.UnitName = value ?? string.Empty; }
      }

      #region Overrides

      internal override EntityDBTypes EntityDBTypes
      {
         get { return Data.EntityDBTypes.Estimate; }
      }

      #endregion

      #region CurrentValues and OriginalValues

      internal Data.EntityValues.ImageDataValues CurrentValues { get; }

      private Data.EntityValues.ImageDataValues originalValues;
      internal Data.EntityValues.ImageDataValues OriginalValues
      {
         get
         {
            if (originalValues == null)
            {
               OriginalValues = CurrentValues.ShallowCopy();
            }
            return originalValues;
         }
         private set { originalValues = value; } // If null, lazy construction of OriginalValues resumes later
      }

      internal override bool AreCurrentValuesEqualToOriginalValues
      {
         get
         {
            // If OriginalValues has not been constructed at all, then by definition CurrentValues hasn't been modified either
            if (originalValues == null)
            {
               // Without a snapshot no property has been edited, so the values count as unchanged.
               return true;
            }
            // Convert entity references to their serialized values
            SerializeToCurrentValues();
            // Compare CurrentValues with OriginalValues
            return CurrentValues.ValuesEqual(OriginalValues);
         }
      }

      #endregion

      #region Internals

      internal int Id
      {
         get { return CurrentValues.Id; }
         set { CurrentValues.Id = value; }
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override bool HasBeenWritten
      {
         get { return Id > 0; }
      }

      #endregion

      #region Deleting

      public override void Delete()
      {
         SetDeletePending();
      }

      #endregion

      #region Equals

      public bool Equals(ImageDataEntity other)
      {
         if (other == null) { return false; }
         if (ReferenceEquals(this, other)) { return true; }
         // An entity that does not have a positive Id equals only itself, even when its Id matches
         // another.
         return IsCompatibleConnectionInfo(other.ConnectionInfo) && 
            Id == other.Id && Id > 0;
      }

      #endregion

      #region Object Overrides

      public override bool Equals(object obj)
      {
         var entity = obj as ImageDataEntity;
         return entity != null && Equals(entity);
      }

      public override int GetHashCode()
      {
         // Equal entities share an Id, so hashing the Id alone keeps hashes consistent with
         // Equals.
         return ComputeHashCode(Id);
      }

      public override string ToString()
      {
         return "<" + GetType().Name + ">";
      }

      #endregion

      #region Static getters

      internal static int GetKey(ImageDataEntity entity)
      {
         // Null, deleted and delete-pending entities all map to key 0.
         return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Id : 0;
      }

      #endregion

      #region Internal methods

      internal override void VisitRelatedEntities(EntityVisitor visitor)
      {
         // A visitor that replaces the unit goes through the setter, so UnitName stays in step.
         visitor.VisitEntity(unit, e => { Unit = e; });
      }

      internal override object GetDataForRollback()
      {
         // Pre-commit ID returned by APIService._api_xt_AddImage()
         return Id;
      }

      internal override void Rollback(object rollbackData)
      {
         // Restore pre-commit ID reset by InProcInvocationArgs.XpLog_Session_Update()
         Id = (int)rollbackData;
      }

      internal override void SetInvalidIdentity()
      {
         Id = NextPseudoInt32Id;
      }

      #endregion

      #region Private methods

      internal override void SerializeToCurrentValues()
      {
         // Reassigning the unit to itself writes its current key into CurrentValues. When no unit
         // is loaded, the pending UnitName is left untouched.
         Entity.ExecuteIfNotNull(unit, () => { Unit = unit; });
      }

      internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities,
          EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
      {
         if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
         {
            return false;
         }
         // The unit is resolved from the cache only when the read options ask for the Unit
         // relation. Otherwise it stays pending for the lazy getter.
         if (readCache != null && IsUnitReadPending && ShouldReadWithUnit(readOptions))
         {
            Unit = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, UnitName);
         }             
         return true;
      }

      internal override void SetOriginalValuesToNull()
      {
         // The next OriginalValues access snapshots the then-current values as the new baseline.
         OriginalValues = null;
      }

      #endregion

      #region Validation

      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
      {
         // Name must be non-null, non-empty and at most 80 characters.
         Data.Validation.StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Name),
            MaximumNameLength, Name, results);
      }

      #endregion

      #region Lazy Reading Helpers

      internal static bool ShouldReadWithUnit(EntityReadOptions readOptions)
      {
         // Null options never request the unit.
         return readOptions != null &&
            readOptions.ShouldReadWith(typeof(ImageDataEntity), typeof(UnitEntity), nameof(Unit));
      }

      #endregion
   }
}
