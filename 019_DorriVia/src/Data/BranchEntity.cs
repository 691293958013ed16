using System;
using System.Collections.ObjectModel;

using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text;

using DorriVia.Data.Validation;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents a branch that organizes estimates in a tree in the Estimates and Quotes Module.
    /// </summary>
    [EntityCollectionType(typeof (BranchEntityCollection))]
    public sealed class BranchEntity : Entity, IEquatable<BranchEntity>
    {
        /// <summary>
        /// The maximum length that can be assigned to the <see cref="Name"/> property for validation purposes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 400;

        /// <summary>
        /// Branch type stamped on every branch created through the public constructors.
        /// </summary>
        internal const int EstimateBranchType = 2;

        private BranchEntity parentEntity;
        private BranchValues originalValues;


        /// <summary>
        /// Initializes a new instance of the <see cref="BranchEntity"/> class.
        /// </summary>
        /// <remarks>The <see cref="ConnectionInfo"/> property must be set before this entity may be saved; see <see cref="Entity.Write()"/>.</remarks>
        public BranchEntity() : this(new BranchValues(), EntityState.AddPending)
        {
            // Written straight to CurrentValues, so this raises no change notification and takes
            // no original-value snapshot.
            CurrentValues.BranchType = EstimateBranchType;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="BranchEntity"/> class.
        /// </summary>
        /// <param name="name">Name of the entity.</param>
        /// <remarks>The <see cref="ConnectionInfo"/> property must be set before this entity may be saved; see <see cref="Entity.Write()"/>.</remarks>
        public BranchEntity(string name) : this()
        {
            Name = name;
        }


        internal BranchEntity(BranchValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;

            // Values read with an id keep it. Only Guid.Empty is replaced, so each new instance
            // starts with a non-empty Id.
            if (Id == Guid.Empty)
            {
                Id = Guid.NewGuid();
            }
        }


        /// <summary>
        /// Gets or sets the connection information specifying which instance of an Estimating Database to use for the <see cref="BranchEntity"/> instance. Setting this property to an instance of an incompatible type generates an exception. See the Design documentation for detailed description.
        /// </summary>
        /// <value>The connection info.</value>
        public new EstimateDBConnectionInfo ConnectionInfo
        {
            // The cast throws if the base connection is of another type.
            get { return (EstimateDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }


        /// <summary>
        /// Gets the identify of the <see cref="BranchEntity"/>.
        /// </summary>
        /// <value>The identify of the <see cref="BranchEntity"/></value>
        /// <remarks>The <see cref="Guid"/> is generated when the <see cref="BranchEntity"/> instance is created.</remarks>
        public Guid Id
        {
            get { return CurrentValues.ID; }
            internal set { CurrentValues.ID = value; }
        }


        /// <summary>
        /// Gets or sets the parent <see cref="BranchEntity"/> to which the <see cref="BranchEntity"/> instance belongs.
        /// </summary>
        /// <value>The <see cref="BranchEntity"/> to which this instance belongs.</value>
        /// <remarks>
        /// <para>When assigning the parent entity, this entity is removed from the ChildBranches collection of the previous parent and added to that of the new parent. This method should normally not be used for assigning the parent; instead use <see cref="BranchEntityCollection.Add(BranchEntity)"/> to assign parents and children.</para>
        /// <para>To remove the parent entity, assign a <see langword="null"/> value.</para></remarks>
        public BranchEntity ParentEntity
        {
            get
            {
                // When the parent entity is deleted outside of the sdk we have to have a way to make sure the parent entity
                // is not returned and therefore isn't assigned to the CurrentValues.
                parentEntity = CheckEntityDeleted(parentEntity);
                return parentEntity;
            }
            set
            {
                value = CheckEntityDeleted(value);

                // GetKey gives Guid.Empty for a null parent and for a deleted or delete-pending
                // one. Both cases clear the stored parent id.
                Guid originalParentBranchId = GetKey(value);
                bool isParentEntityIdModified = CurrentValues.ParentBranchID != originalParentBranchId;
                // Reference and key are tracked separately. A different object with the same key
                // raises no events and changes no state, but it still moves this child between
                // ChildBranches collections.
                bool areParentEntitiesReferenceEqual = ReferenceEquals(parentEntity, value);

                if (isParentEntityIdModified && !areParentEntitiesReferenceEqual)
                {
                    // Raise this event before changing the value.
                    RaisePropertyChangingEvent("ParentEntity");
                }

                // This is the parent id from the snapshot. Below, it detects a move back to the
                // original parent.
                Guid originalParentId = isParentEntityIdModified ? OriginalValues.ParentBranchID : Guid.Empty;

                BranchEntity originalParentEntity = parentEntity;
                parentEntity = value;

                CurrentValues.ParentBranchID = originalParentBranchId;

                if (isParentEntityIdModified)
                {
                    if (EntityStateNoUpdate == EntityState.Unchanged)
                    {
                        EntityState = EntityState.Modified;
                    }
                    else if (EntityStateNoUpdate == EntityState.Modified && originalParentBranchId == originalParentId)
                    {
                        // When the original parent id was empty, the revert applies only to a null
                        // assignment. It does not apply to a deleted parent whose key is also
                        // empty.
                        if (!Equals(originalParentId, Guid.Empty) || value == null)
                        {
                            if (AreCurrentValuesEqualToOriginalValues)
                            {
                                EntityState = EntityState.Unchanged;
                            }
                        }
                    }
                }

                // The move between collections happens on any reference change, even when the key
                // is the same.
                if (!areParentEntitiesReferenceEqual)
                {
                    RemoveFromOldParentChildBranchesAddToNewParentChildBranches(originalParentEntity, value, this);
                }

                if (isParentEntityIdModified)
                {
                    RaisePropertyChangedEvent("ParentEntity");
                }
            }
        }


        /// <summary>
        /// Gets or sets the name of the <see cref="BranchEntity"/>.
        /// </summary>
        /// <value>The name of the entity.</value>
        public string Name
        {
            get { return CurrentValues.Name; }
            set { SetPropertyValue("Name", ref CurrentValues.Name, value, OriginalValues.Name); }
        }


        /// <summary>
        /// Gets the child branches of the <see cref="BranchEntity"/>.
        /// </summary>
        /// <value>The child branches of the entity.</value>
        public BranchEntityCollection ChildBranches { get; } = new BranchEntityCollection();


        internal BranchValues CurrentValues { get; }


        internal BranchValues OriginalValues
        {
            get
            {
                if (originalValues == null)
                {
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
                if (originalValues == null)
                {
                    return true;
                }

                SerializeToCurrentValues();

                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }


        internal Guid ParentId
        {
            get
            {
                // Reading ParentEntity runs the deleted check, and the parent's key is then
                // written into CurrentValues.
                if (ParentEntity != null)
                {
                    CurrentValues.ParentBranchID = GetKey(ParentEntity);
                }

                return CurrentValues.ParentBranchID;
            }
            set { CurrentValues.ParentBranchID = value; }
        }


        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.Estimate | EntityDBTypes.EstimateDB; }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Id is never empty after construction, so whether the branch has been written is
            // judged by state instead of by Id.
            get { return EntityState != EntityState.AddPending; }
        }


        private static string ImplicitRootName
        {
            // Added to the front of paths and name lists when includeImplicitRoot is true. No
            // entity has this name.
            get { return "All Estimates"; }
        }


        /// <summary>
        /// Returns a backslash delimited string with the names of parent <see cref="BranchEntity"/> instances included, similar to a UNIX folder structure.
        /// </summary>
        /// <param name="entity">Branch entity for which the path is wanted .</param>
        /// <returns>Backslash delimited path.</returns>
        public static string GetBranchPath(BranchEntity entity)
        {
            return GetBranchPath(entity, "\\", true);
        }


        /// <summary>
        /// Returns a string with the names of parent <see cref="BranchEntity"/> instances included, similar to a UNIX folder structure.
        /// </summary>
        /// <param name="entity">Branch entity for which the path is wanted .</param>
        /// <param name="separator">String to add between branch names (to the right of the parent branch name).</param>
        /// <param name="includeImplicitRoot">If true, include the "All Estimates" at the front of the path.</param>
        /// <returns>String of branch names with parent names included.</returns>
        public static string GetBranchPath(BranchEntity entity, string separator, bool includeImplicitRoot)
        {
            // A null separator joins names with nothing between them.
            separator = separator ?? String.Empty;
            BranchEntity current = entity;
            var path = new StringBuilder();
            while (current != null)
            {
                // Every name except the starting branch's is followed by the separator. Example:
                // "B" under "A" with "\\" and the root included gives All Estimates\A\B.
                if (!ReferenceEquals(current, entity))
                {
                    path.Insert(0, separator);
                }
                path.Insert(0, current.Name);
                current = current.ParentEntity;
            }

            if (includeImplicitRoot)
            {
                // For a null entity, the result is just "All Estimates" with no separator, or an
                // empty string when the root is excluded.
                if (path.Length > 0)
                {
                    path.Insert(0, separator);
                }
                path.Insert(0, ImplicitRootName);
            }

            return path.ToString();
        }


        /// <summary>
        /// Returns a string collection with of names of parent <see cref="BranchEntity"/> instances included, similar to a UNIX folder structure.
        /// </summary>
        /// <param name="entity">Branch entity for which the path is wanted .</param>
        /// <param name="includeImplicitRoot">If true, include the "All Estimates" at the front of the path.</param>
        /// <returns>String collection of branch names with parent names included.</returns>
        public static Collection<string> GetBranchNames(BranchEntity entity, bool includeImplicitRoot)
        {
            var branch = entity;
            var names = new Collection<string>();
            while (branch != null)
            {
                // Inserting at index 0 while walking up leaves the names ordered root to leaf.
                // Example: ["All Estimates", "A", "B"].
                names.Insert(0, branch.Name);
                branch = branch.ParentEntity;
            }           

            if (includeImplicitRoot)
            {
                names.Insert(0, ImplicitRootName);
            }

            return names;
        }


        /// <summary>
        /// Gets the number of parent levels in the tree of the current branch; aka the depth.
        /// </summary>
        /// <param name="entity">Branch entity for which the depth is wanted .</param>
        /// <returns>Integer value representing the depth of the branch in the entire tree.</returns>
        public static int GetBranchPathDepth(BranchEntity entity)
        {
            // The entity itself counts. A top-level branch has depth 1, its child has depth 2, and
            // null has depth 0.
            var depth = 0;
            while (entity != null)
            {
                entity = entity.ParentEntity;
                depth++;
            }

            return depth;
        }


        public override void Delete()
        {
            SetDeletePending();
        }


        public bool Equals(BranchEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Distinct instances are equal only with compatible connections and the same non-empty
            // Id.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id != Guid.Empty;
        }


        public override bool Equals(object obj)
        {
            var other = obj as BranchEntity;
            return other != null && Equals(other);
        }


        public override int GetHashCode()
        {
            // The hash follows Id. Rollback and SetInvalidIdentity change Id, which shifts the
            // hash of an entity already stored in a hashed set.
            return this.ComputeHashCode(Id);
        }

        public override string ToString()
        {
            return "<" + GetType().Name + "> Name='" + Name + "'";
        }


        internal static Guid GetKey(BranchEntity entity)
        {
            // A deleted or delete-pending branch yields Guid.Empty, the same key as no parent.
            return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Id : Guid.Empty;
        }


        internal override void SetConnectionInfoAfterWrite(ConnectionInfo connectionInfo)
        {
            // An estimate connection is unwrapped to its database connection. Any other type must
            // be EstimateDBConnectionInfo, or the cast throws.
            var estimateConnectionInfo = connectionInfo as EstimateConnectionInfo;
            if (estimateConnectionInfo != null)
            {
                ConnectionInfo = estimateConnectionInfo.DBConnectionInfo;
            }
            else
            {
                ConnectionInfo = (EstimateDBConnectionInfo)connectionInfo;
            }
        }


        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The visitor receives a setter, so any replacement goes through the full ParentEntity
            // logic, including events, state and collection moves.
            visitor.VisitEntity(parentEntity, e => ParentEntity = e);
            visitor.VisitEntities(ChildBranches);
        }


        internal override object GetDataForRollback()
        {
            // Only the Id is saved, so Rollback restores nothing else.
            return Id;
        }


        internal override void Rollback(object rollbackData)
        {
            Id = (Guid)rollbackData;
        }


        internal override void SetInvalidIdentity()
        {
            Id = Guid.NewGuid();
        }


        internal override void SerializeToCurrentValues()
        {
            // Reassigning through the setter re-runs the deleted check and refreshes
            // ParentBranchID. With no cached parent, the stored id is left as it is.
            ExecuteIfNotNull(
                parentEntity,
                () => ParentEntity = parentEntity);
        }


        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnEntityStateChanged()
        {
            base.OnEntityStateChanged();
            this.SetDeletedAndClearIfNeeded(ChildBranches);
        }


        /// <summary>
        /// This member supports the SDK infrastructure and is not intended to be used directly from your code.
        /// </summary>
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            StringValidator.TryValidatePropertyNotNullEmptyLength(
                propertyName,
                "Name", MaximumNameLength, Name, results);
        }


        private static void RemoveFromOldParentChildBranchesAddToNewParentChildBranches(
            BranchEntity oldParentEntity, BranchEntity newParentEntity, BranchEntity childEntity)
        {
            if (oldParentEntity != null)
            {
                // The loop runs in reverse so removals do not shift entries that have not been
                // visited yet. Every equal entry is removed, not just the first.
                for (int i = oldParentEntity.ChildBranches.Count - 1; i >= 0; i--)
                {
                    if (oldParentEntity.ChildBranches[i].Equals(childEntity))
                    {
                        oldParentEntity.ChildBranches.RemoveAtIgnoreReadOnly(i);
                    }
                }
            }

            if (newParentEntity != null)
            {
                // Membership uses Equals, meaning the same instance or a matching Id. A child
                // already present is not added a second time.
                foreach (BranchEntity entity in newParentEntity.ChildBranches)
                {
                    if (entity.Equals(childEntity))
                    {
                        return;
                    }
                }

                newParentEntity.ChildBranches.AddIgnoreReadOnly(childEntity);
            }
        }


        internal static bool ShouldReadWithChildBranches(EntityReadOptions readOptions)
        {
            return readOptions != null &&
                readOptions.ShouldReadWith(typeof(BranchEntity), typeof(BranchEntityCollection), "ChildBranches");
        }

        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            // Null options mean the parent is not read with the branch.
            return readOptions != null &&
                readOptions.ShouldReadWith(typeof(BranchEntity), typeof(BranchEntity), "ParentEntity");
        }
    }
}
