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

        /// <summary>
        /// The item table the line names, read from the Standard DB: a Standard DB line's own, or
        /// for an estimate line the estimate's active Standard DB link.
        /// </summary>
        public ItemTableEntity ItemTable
        {
            get
            {
                if (this is StandardDBAssemblyItemTableDetailEntity standardDBDetail)
                    return standardDBDetail.ItemTable;
                var link = new StandardDBLinkService((EstimateConnectionInfo)this.ConnectionInfo).ReadActivateStandardDBLink();
                return link == null || string.IsNullOrEmpty(this.ItemTableName) ? null : new StandardDBService(link.StandardDBConnectionInfo).ReadItemTable(this.ItemTableName);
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
