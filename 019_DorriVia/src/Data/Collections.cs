using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DorriVia.Common;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="ModelLineEntity">ModelLineEntity</see> objects.
    /// </summary>
    [EntityCollectionType(typeof(ModelLineEntity))]
    public sealed class ModelLineEntityCollection : EntityCollection<ModelLineEntity>
    {
        #region Fields

        private ModelEntity parentEntity;

        #endregion      // Fields

        #region Properties

        #region Internal

        /// <summary>
        /// Gets or sets the parent entity.
        /// </summary>
        /// <value>The parent entity.</value>
        internal ModelEntity ParentEntity
        {
            get
            {
                return parentEntity;
            }
            set
            {
                parentEntity = value;
                // Assigning a non-null parent links every existing line to it. Assigning null
                // leaves the lines' own parent references as they were.
                if (value != null)
                {
                    foreach (var item in this)
                    {
                        item.ParentEntity = parentEntity;
                    }
                }
            }
        }

        #endregion      // Internal

        #endregion      // Properties

        #region Methods

        #region Public

        /// <summary>
        /// Deletes all items in <see cref="T:Collection{T}"/>.
        /// </summary>
        public override void DeleteAll()
        {
            // Lines are removed one at a time or through Clear, never through DeleteAll on this
            // collection.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Performs a deep copy of this collection.
        /// </summary>
        /// <returns>The deep copy.</returns>
        /// <param name="map">A dictionary of dictionaries that contains pairs of entities to their deep copies.</param>
        internal ModelLineEntityCollection DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            var deepCopy = new ModelLineEntityCollection
            {
                IsReadOnlyInternal = this.IsReadOnlyInternal
            };

            foreach (var deepEntity in this.Select(entity => Entity.DeepCopy(entity, map)))
            {
                // AddIgnoreReadOnly lets a copy of a read-only collection still be filled.
                deepCopy.AddIgnoreReadOnly(deepEntity);
            }

            // The parent is set only after all copied lines are added, so this setter links every
            // copied line to the copied parent in one pass.
            deepCopy.ParentEntity = Entity.DeepCopy(ParentEntity, map);
            return deepCopy;
        }

        #endregion      // Public

        #region Protected

        /// <summary>
        /// Insert a new ModelLine in the collection.
        /// </summary>
        /// <param name="index">Index of new item in the collection</param>
        /// <param name="item">The ModelLine to insert in the collection</param>
        protected override void InsertItem(int index, ModelLineEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // A line keeps its own parent until the collection has one, so inserting into an
            // unparented collection does not change the line.
            if (ParentEntity != null)
            {
                item.ParentEntity = ParentEntity;
            }

            base.InsertItem(index, item);
        }

        /// <summary>
        /// Removes the item at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.</param>
        protected override void RemoveItem(int index)
        {
            // The line is detached before base removal because it can no longer be reached by
            // index afterward.
            if (ParentEntity != null)
            {
                this[index].ParentEntity = null;
            }

            base.RemoveItem(index);
        }

        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        protected override void ClearItems()
        {
            // disassociate children if necessary
            if (ParentEntity != null)
            {
                // Lines are detached only when the collection has a parent, matching RemoveItem.
                foreach (var item in this)
                {
                    item.ParentEntity = null;
                }
            }

            base.ClearItems();
        }

        #endregion      // Protected

        #endregion      // Methods
    }

    /// <summary>
    /// An estimate that was used at a point by a user - when and by who.
    /// </summary>
    public sealed class MostRecentUsedEstimateInfo
    {
        /// <summary>
        /// All values are fixed at construction. Instances are created only inside this assembly.
        /// </summary>
        internal MostRecentUsedEstimateInfo(SecurityUserEntity userEntity, EstimateInfo estimateInfo, DateTime lastUsedAt)
        {
            User = userEntity;
            EstimateInfo = estimateInfo;
            LastUsedAt = lastUsedAt;
        }

        /// <summary>
        /// Gets the user.
        /// </summary>
        /// <value>The user.</value>
        public SecurityUserEntity User { get; }

        /// <summary>
        /// Gets the estimate info.
        /// </summary>
        /// <value>The estimate info.</value>
        public EstimateInfo EstimateInfo { get; }

        /// <summary>
        /// Gets the last used at.
        /// </summary>
        /// <value>The last used at.</value>
        public DateTime LastUsedAt { get; }
    }

    /// <summary>
    /// Collection of information about most recent used estimates.
    /// </summary>
    public sealed class MostRecentUsedEstimateInfoCollection : Collection<MostRecentUsedEstimateInfo>
    {
        /// <summary>
        /// The constructor is internal so that only this assembly fills these collections.
        /// </summary>
        internal MostRecentUsedEstimateInfoCollection()
        {
        }
    }
}
