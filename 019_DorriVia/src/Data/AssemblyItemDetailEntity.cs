using DorriVia.Data.EntityValues;


namespace DorriVia.Data
{
    /// <summary>
    /// Represents the detail of an item in assembly.
    /// </summary>
    [EntityCollectionType(typeof(AssemblyDetailEntityCollection))]
    public abstract class AssemblyItemDetailEntity : AssemblyDetailEntity
    {
        /// <summary>
        /// Stored in DetailType to tell detail kinds apart. Item details use 0 and
        /// select-at-takeoff details use 2, so the values must stay distinct.
        /// </summary>
        internal const int DetailKind = 0;

        internal AssemblyItemDetailEntity()
        { }

        internal AssemblyItemDetailEntity(AssemblyDetailValues values, EntityState entityState)
            : base(values, entityState)
        {
            // This overwrites whatever DetailType the passed values carried, so the stored kind
            // always matches this class.
            this.CurrentValues.DetailType = DetailKind;
        }

        /// <summary>
        /// Gets the phase if one has been associated with this <see cref="AssemblyItemDetailEntity"/>.
        /// </summary>
        public PhaseEntity Phase
        {
            // Phase, ItemEntity and ItemCode expose shared members of the base detail class under
            // item-specific names.
            get { return this.PhaseInternal; }
        }


        /// <summary>
        /// Gets a value indicating whether the <see cref="Phase"/> property hasn't been read yet but will be read if
        /// demanded.
        /// </summary>
        public bool IsPhaseReadPending
        {
            get
            {
                return this.IsPhaseReadPendingInternal;
            }
        }


        /// <summary>
        /// Gets the <see cref="ItemEntity"/> that represents the parent of this <see cref="AssemblyItemDetailEntity"/>.
        /// </summary>
        public ItemEntity ItemEntity
        {
            get
            {
                return this.ItemEntityInternal;
            }

            internal set
            {
                this.ItemEntityInternal = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the <see cref="ItemEntity"/> property hasn't been read yet but will be read
        /// if demanded.
        /// </summary>
        public bool IsItemEntityReadPending
        {
            get
            {
                return this.IsItemEntityReadPendingInternal;
            }
        }


        /// <summary>
        /// Gets the item code of the item in this detail.
        /// </summary>
        public string ItemCode
        {
            get
            {
                return this.ItemCodeInternal;
            }
        }

        internal override int Kind
        {
            get
            {
                return DetailKind;
            }
        }


        internal static bool ShouldReadWithItemEntity(EntityReadOptions readOptions)
        {
            // The read option is keyed on this type and the property name "ItemEntity", which must
            // match the public property.
            return readOptions != null && readOptions.ShouldReadWith(typeof(AssemblyItemDetailEntity), typeof(ItemEntity), "ItemEntity");
        }


        internal static bool ShouldReadWithPhase(EntityReadOptions readOptions)
        {
            // The key uses "Phase". Select-at-takeoff details use "DefaultPhase", so the two
            // options are independent.
            return readOptions != null && readOptions.ShouldReadWith(typeof(AssemblyItemDetailEntity), typeof(PhaseEntity), "Phase");
        }
    }
}
