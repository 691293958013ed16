using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.Validation;
using DorriVia.Data.EntityValues;


namespace DorriVia.Data
{
    /// <summary>
    /// Contains information about the state of the database used by sage CRE.
    /// </summary>
    public sealed class BuildInfoEntity : Entity, IEquatable<BuildInfoEntity>
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumOriginalPervasiveFilePathLength = 260;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumLastModifiedByLength = 128;

        DorriVia.Data.EntityValues._BuildInfoValues originalValues;

        /// <summary>
        /// A new entity gets a pseudo id from NextPseudoInt32Id and starts AddPending.
        /// HasBeenWritten stays false until a positive id is assigned.
        /// </summary>
        internal BuildInfoEntity()
            : this(new DorriVia.Data.EntityValues._BuildInfoValues(), DorriVia.Data.EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        internal BuildInfoEntity(DorriVia.Data.EntityValues._BuildInfoValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        /// <summary>
        /// The globally unique identifier for the global data source.
        /// </summary>
        public Guid GlobalDataSourceId
        {
            get { return CurrentValues.GlobalDataSourceId; }
            set { SetPropertyValue("GlobalDataSourceId", ref CurrentValues.GlobalDataSourceId, value, OriginalValues.GlobalDataSourceId); }
        }

        /// <summary>
        /// This is the date the database was originally created - It does not change when the database is updated.        
        /// </summary>
        /// <remarks>
        /// 1. The date is set when the database is created. 
        /// 2. If the value is empty, the database either wasn't created by Estimating or it was an old database such that 
        ///     the BuildDate wasn't set when the database was created.
        /// </remarks>
        public DateTime? BuildDate
        {
            get
            {
                // DateTime.MinValue is the stored sentinel for "no build date"; the setter maps
                // null back to it, so a real MinValue date can't be told apart from an empty one.
                if (CurrentValues.BuildDate == DateTime.MinValue)
                {
                    return null;
                }
                else
                {
                    return CurrentValues.BuildDate;
                }
            }
            internal set { SetPropertyValue("BuildDate", ref CurrentValues.BuildDate, value ?? DateTime.MinValue, OriginalValues.BuildDate); }
        }

        /// <summary>
        /// If the database was migrated from Pervasive SQL this is the path to the data files.
        /// </summary>
        /// <remarks>
        /// Since this is global database property rather than a job property or something else stored in the database but alterable via the UI
        /// this is for info only.
        /// </remarks>
        public string OriginalPervasiveFilePath
        {

            get { return CurrentValues.FullPathPvMigration; }
            internal set { SetPropertyValue("OriginalPervasiveFilePath", ref CurrentValues.FullPathPvMigration, value, OriginalValues.FullPathPvMigration); }

        }
        /// <summary>
        /// The date the last update to this database occurred.
        /// </summary>
        /// <remarks>
        /// 1. This is a global property and therefore true for all licensed users.
        /// </remarks>
        public DateTime? LastModifiedAt { get { return CurrentValues.LastModifiedDate == DateTime.MinValue ? (DateTime?) null : CurrentValues.LastModifiedDate; } }

        /// <summary>
        /// This is sage user login information for the user that modified the database last.
        /// </summary>
        /// <remarks>
        /// 1. This is a global property and therefore true for all licensed users.
        /// 2. If sage user licensing is disabled and an upgrade occurs this can be empty.
        /// 3. Windows login is used by default to set the user but you can set the user as follows.
        ///  <ValidateUserInfo password="" userName="" login="" createdBy="" lastModifiedBy="" host=""/>
        /// </remarks>
        public string LastModifiedBy { get { return CurrentValues.LastUser; } }

        /// <summary>
        /// This is sage user login information for the user that created the database.
        /// </summary>
        /// <remarks>
        /// 1. This is a global property and therefore true for all licensed users.
        /// 2. If sage user licensing is disabled and an upgrade occurs this can be empty.
        /// 3. Windows login is used by default to set the user but you can set the user as follows.
        /// <ValidateUserInfo password="" userName="" login="" createdBy="" lastModifiedBy="" host=""/>  .
        /// </remarks>
        public string CreatedBy { get { return CurrentValues.CreatedBy; } internal set { CurrentValues.CreatedBy = value; } }


        /// <summary>
        /// This is true if/when the Estimating was unable to open the database using the current connection and credentials (windows\security on or off).
        /// </summary>
        /// <remarks>
        /// This is intended for use when adding new databases to the global data source.  If a database is invalid, it should not 
        /// be saved to SQL until the problem is resolved.
        /// </remarks>
        public bool Invalid
        {
            get { return CurrentValues.Invalid; }
            internal set { this.SetPropertyValue("Invalid", ref CurrentValues.Invalid, value, OriginalValues.Invalid); }
        }

        /// <summary>
        /// If Invalid == true, this will be set to DataReasonInvalid value that describes the reason Estimating set IsValid to False.
        /// </summary>
        /// <remarks>
        /// This is intended for use when adding new databases to the global data source.  If a database is invalid, it should not 
        /// be saved to SQL until the problem is resolved.
        /// </remarks>
        public DataReasonInvalid ReasonInvalid { get { return (DataReasonInvalid)CurrentValues.ReasonInvalid; } internal set { this.SetPropertyValue("ReasonInvalid", ref CurrentValues.ReasonInvalid, (int)value, OriginalValues.ReasonInvalid); } }

        /// <summary>
        /// True if Estimating has  initializedthe  totals page template for the database.
        /// </summary>
        /// <remarks>
        /// The totals page template is special because the type field is allowed to be 
        /// empty.  Since data checks now prevent the type field from ever being
        /// empty, we need a way to let
        /// Estimating know it can add the totals page template since this value will
        /// be false.
        /// </remarks>
        internal bool TotalsPageTemplateInitialized { get { return CurrentValues.DatabaseInitialized; } set { this.SetPropertyValue("DBInitialized", ref CurrentValues.DatabaseInitialized, value, OriginalValues.DatabaseInitialized); } }


        internal override DorriVia.Data.EntityDBTypes EntityDBTypes { get { return DorriVia.Data.EntityDBTypes.All; } }
        #region Fields

        internal DorriVia.Data.EntityValues._BuildInfoValues CurrentValues { get; }

        /// <summary>
        /// Original values are taken lazily: the first read snapshots CurrentValues with a shallow
        /// copy. A setter that reads OriginalValues before writing therefore captures the value as
        /// it was before its first change.
        /// </summary>
        internal DorriVia.Data.EntityValues._BuildInfoValues OriginalValues
        {
            get
            {
                if (originalValues == null)
                {
                    // Assigned through the private setter so later reads return this same snapshot
                    // rather than a fresh copy.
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
                // A null snapshot means no property has been set since the last reset, so the
                // entity counts as unchanged without comparing anything.
                if (originalValues == null) return true;
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        #endregion

        #region Properties

        internal int Id { get { return CurrentValues.Id; } set { CurrentValues.Id = value; } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten { get { return Id > 0; } }

        #endregion

        #region Methods

        /// <summary>
        /// The build info describes the database itself, so deleting it is refused outright.
        /// </summary>
        public override void Delete() { throw Entity.CreateDeleteNotSupportedException(); }

        public bool Equals(BuildInfoEntity other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // An id of 0 never compares equal to another instance, so two entities without an id
            // are equal only when they are the same object. Matching ids also need compatible
            // connection info.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id != 0;            
        }
        public override bool Equals(object obj)
        {
            var other = obj as BuildInfoEntity;
            return other != null && Equals(other);
        }
        /// <summary>
        /// The hash uses only Id, in line with Equals. An id change from save or rollback changes
        /// the hash, so these entities should not sit in hashed collections across a save.
        /// </summary>
        public override int GetHashCode() { return this.ComputeHashCode(Id); }
        public override string ToString() { return "<" + GetType().Name + ">"; }

        /// <summary>
        /// Build info has no related entities to visit.
        /// </summary>
        internal override void VisitRelatedEntities(EntityVisitor visitor) { }

        /// <summary>
        /// Rollback restores only the Id and the last-modified stamp, which OnBeforeInsertOrUpdate
        /// overwrites on every save of a new or modified entity. The build date and creator stamped
        /// on an insert are not captured here, so a failed insert rolls back without restoring
        /// them.
        /// </summary>
        internal override object GetDataForRollback() { return new RollbackData { Id = Id, LastModifiedAt = LastModifiedAt, LastModifiedBy = LastModifiedBy }; }

        internal override void Rollback(object rollbackData)
        {
            var data = (RollbackData)rollbackData;
            Id = data.Id;
            // A null LastModifiedAt maps back to DateTime.MinValue, the same sentinel the getter
            // turns into null, so the round trip keeps "never modified" intact.
            CurrentValues.LastModifiedDate = data.LastModifiedAt ?? DateTime.MinValue;
            CurrentValues.LastUser = data.LastModifiedBy;
        }

        internal override void SetInvalidIdentity() { Id = NextPseudoInt32Id; }

        /// <summary>
        /// All state lives directly in CurrentValues, so there is nothing to serialize before the
        /// comparison.
        /// </summary>
        internal override void SerializeToCurrentValues() { }

        internal override void SetOriginalValuesToNull() { OriginalValues = null; }

        /// <summary>
        /// Creation stamps (CreatedBy, BuildDate) are written only while the entity is AddPending,
        /// so a later update never moves them. The last-modified stamp is written for both
        /// AddPending and Modified, so a new database starts with LastModifiedAt equal to
        /// BuildDate.
        /// </summary>
        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
            base.OnBeforeInsertOrUpdate(context);
            // create properties
            if (EntityStateNoUpdate == EntityState.AddPending)
            {
               CurrentValues.CreatedBy = context.GetLoginName();
               CurrentValues.BuildDate = context.WriteDateTime;
            }
            // modify properties
            if (EntityStateNoUpdate == EntityState.AddPending || EntityStateNoUpdate == EntityState.Modified)
            {
               
               CurrentValues.LastUser = context.GetLoginName();
               CurrentValues.LastModifiedDate = context.WriteDateTime;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Only three properties are validated. GlobalDataSourceId must be non-empty, and the
            // two strings are capped at 260 and 128 characters.
            ValueValidator.TryValidatePropertyNonEmpty(propertyName, "GlobalDataSourceId", GlobalDataSourceId, results);
            StringValidator.TryValidatePropertyLength(propertyName, "OriginalPervasiveFilePath", MaximumOriginalPervasiveFilePathLength, OriginalPervasiveFilePath, results);
            StringValidator.TryValidatePropertyLength(propertyName, "LastModifiedBy", MaximumLastModifiedByLength, LastModifiedBy, results);
        }

        #endregion
        #region Nested classes

        private sealed class RollbackData
        {
            internal int Id { get; set; }
            internal DateTime? LastModifiedAt { get; set; }
            internal string LastModifiedBy { get; set; }
        }

        #endregion

    }
}
