namespace DorriVia.Data
{
    using DorriVia.Data.EntityValues;

    /// <summary>
    /// Class that represents a single line in an assembly which is an item table.
    /// </summary>
    [EntityCollectionType(typeof(AssemblyDetailEntityCollection))]
    public abstract class AssemblyItemTableDetailEntity : AssemblyDetailEntity
    {
        internal const int DetailKind = 1;

        internal AssemblyItemTableDetailEntity()
            : this(new AssemblyDetailValues(), EntityState.AddPending)
        {
        }

        internal AssemblyItemTableDetailEntity(AssemblyDetailValues values, EntityState entityState)
            : base(values, entityState)
        {
            // Stamped after the base constructor, so values loaded from storage are forced to this
            // kind. DetailType therefore always matches Kind.
            this.CurrentValues.DetailType = DetailKind;
        }

        /// <summary>
        /// Gets the item table name.
        /// </summary>
        public string ItemTableName
        {
            // Read-only for callers. Changes go through ItemTableNameInternal, which records the
            // change against the original values.
            get
            {
                return this.ItemTableNameInternal;
            }
        }

        internal override int Kind
        {
            get
            {
                return DetailKind;
            }
        }
    }
}
