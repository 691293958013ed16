/*
 * Holds one estimate's link to a Standard DB as a change-tracked DataSourceValues record. The
 * public properties read and write that record, and the first write also snapshots it into
 * OriginalValues so that AreCurrentValuesEqualToOriginalValues can later compare the two.
 * StandardDBId and GlobalDataSourceId are two names for the same stored field. The database name
 * is either set directly or taken from a given StandardDBConnectionInfo. The integer Id drives the
 * key, hash, equality and rollback, and HasBeenWritten counts only positive ids as written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// The link from an estimate to a Standard DB it takes items from.
    /// </summary>
    [EntityCollectionType(typeof(StandardDBLinkEntityCollection))]
    public sealed class StandardDBLinkEntity : Entity, IEquatable<StandardDBLinkEntity>
    {
        private DataSourceValues originalValues;

        /// <summary>
        /// A new link starts AddPending with a fresh record and takes its Id from
        /// NextPseudoInt32Id, so it has an identity before it is ever written.
        /// </summary>
        public StandardDBLinkEntity() : this(new DataSourceValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        internal StandardDBLinkEntity(DataSourceValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        public new EstimateConnectionInfo ConnectionInfo
        {
            get { return (EstimateConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        public Guid GlobalDataSourceId
        {
            get { return CurrentValues.GlobalDataSourceId; }
            // OriginalValues is evaluated as an argument before SetPropertyValue runs, so the
            // first write of any property snapshots the values as they were before the change.
            set { SetPropertyValue(nameof(GlobalDataSourceId), ref CurrentValues.GlobalDataSourceId, value, OriginalValues.GlobalDataSourceId); }
        }

        public bool IsActive
        {
            get { return CurrentValues.IsActive; }
            set { SetPropertyValue(nameof(IsActive), ref CurrentValues.IsActive, value, OriginalValues.IsActive); }
        }

        public string DBName
        {
            get { return CurrentValues.DBName; }
            set { SetPropertyValue(nameof(DBName), ref CurrentValues.DBName, value, OriginalValues.DBName); }
        }

        private StandardDBConnectionInfo standardDBConnectionInfo;

        /// <summary>
        /// this() runs first and assigns the Id. Setting the connection info last then overwrites
        /// DBName with that connection's Name, or with an empty string when it is null.
        /// </summary>
        internal StandardDBLinkEntity(Guid standardDBId, StandardDBConnectionInfo standardDBConnectionInfo) : this()
        {
            StandardDBId = standardDBId;
            StandardDBConnectionInfo = standardDBConnectionInfo;
        }

        /// <summary>A link to the Standard DB with that global id and database name, on the estimate's instance.</summary>
        public StandardDBLinkEntity(Guid standardDBId, string dbName) : this()
        {
            StandardDBId = standardDBId;
            DBName = dbName;
        }

        /// <summary>The global id of the linked Standard DB (its GlobalDataSourceId).</summary>
        public Guid StandardDBId
        {
            get { return CurrentValues.GlobalDataSourceId; }
            internal set { SetPropertyValue(nameof(StandardDBId), ref CurrentValues.GlobalDataSourceId, value, OriginalValues.GlobalDataSourceId); }
        }

        /// <summary>
        /// The linked Standard DB: on the estimate's instance, under the stored database name,
        /// unless a connection was given.
        /// </summary>
        public StandardDBConnectionInfo StandardDBConnectionInfo
        {
            get
            {
                // With no connection given, a new one is built on every read from the estimate's
                // instance and DBName. If ConnectionInfo is null, the ?. chain passes a null
                // instance rather than throwing.
                return standardDBConnectionInfo
                    ?? new StandardDBConnectionInfo(ConnectionInfo?.DBConnectionInfo.InstanceConnectionInfo, DBName);
            }
            internal set
            {
                // Storing a connection also replaces DBName, so the stored name matches the held
                // connection until DBName is set again.
                standardDBConnectionInfo = value;
                DBName = value?.Name ?? string.Empty;
            }
        }

        internal DataSourceValues CurrentValues { get; private set; }

        internal DataSourceValues OriginalValues
        {
            get
            {
                // The snapshot is lazy: it is copied from the current values on the first read and
                // kept until SetOriginalValuesToNull clears it.
                if (originalValues == null)
                    OriginalValues = CurrentValues.ShallowCopy();
                return originalValues;
            }
            private set { originalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // When no snapshot has been taken there is nothing to compare against, so the
                // values count as unchanged.
                if (originalValues == null)
                    return true;
                // This folds related-entity keys into the values before comparing; for this entity
                // the step does nothing.
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.Estimate; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get { return Id > 0; }
        }

        internal static int GetKey(StandardDBLinkEntity entity)
        {
            // Null, deleted and delete-pending links all yield key 0, the same key as a link whose
            // Id is 0.
            return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Id : 0;
        }

        public override void Delete()
        {
            // Deleting only changes the entity state to delete-pending; the values are kept.
            SetDeletePending();
        }

        public bool Equals(StandardDBLinkEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Two distinct objects are equal only when their connections are compatible and they
            // share the same positive Id. Links whose Id is 0 or below equal only themselves.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as StandardDBLinkEntity);
        }

        public override int GetHashCode()
        {
            // Hashing Id alone stays consistent with Equals, because equal links always share
            // their Id.
            return ComputeHashCode(Id);
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor) { }

        internal override object GetDataForRollback()
        {
            // The rollback data is just the Id, which Rollback casts back and restores; property
            // values are not part of it.
            return Id;
        }

        internal override void Rollback(object rollbackData)
        {
            Id = (int)rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            // Gives the link a fresh pseudo id from NextPseudoInt32Id, replacing whatever Id it
            // had.
            Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues() { }

        internal override void SetOriginalValuesToNull()
        {
            // Dropping the snapshot makes the current values the new baseline: the next read of
            // OriginalValues copies them again.
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
        }

    }
}
