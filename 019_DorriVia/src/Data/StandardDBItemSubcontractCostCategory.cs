namespace DorriVia.Data
{
    /// <summary>
    ///   Represents an <see cref = "StandardDBItemEntity" />'s <see cref = "CostCategory.Subcontract" />
    ///   category.
    /// </summary>
    public sealed class StandardDBItemSubcontractCostCategory : StandardDBItemCostCategory
    {
        /// <summary>
        /// The values-less constructor starts the category from a fresh, empty set of category
        /// values rather than one read from the database.
        /// </summary>
        internal StandardDBItemSubcontractCostCategory(StandardDBItemEntity parentEntity)
            : this(parentEntity, new EntityValues.StandardDBItemCategoryValues())
        {
        }

        internal StandardDBItemSubcontractCostCategory(StandardDBItemEntity parentEntity,
            EntityValues.StandardDBItemCategoryValues currentValues)
            : base(parentEntity, currentValues)
        {
        }

        /// <summary>
        ///   Gets the <see cref = "DorriVia.Data.CostCategory" /> that identifies what type of item
        ///   cost this object represents.
        /// </summary>
        public override CostCategory Category
        {
            get { return CostCategory.Subcontract; }
        }

        /// <summary>
        /// The single letter that stands for this category inside the parent item, kept in step
        /// with the Subcontract category above.
        /// </summary>
        internal override char CategoryLetter
        {
            get { return 'S'; }
        }
    }
}
