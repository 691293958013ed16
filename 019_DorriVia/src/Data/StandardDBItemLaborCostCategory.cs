namespace DorriVia.Data
{
    /// <summary>
    ///   Represents an <see cref = "StandardDBItemEntity" />'s <see cref = "CostCategory.Labor" />
    ///   category.
    /// </summary>
    public sealed class StandardDBItemLaborCostCategory : StandardDBItemCostCategory
    {
        /// <summary>
        /// The values-less constructor starts the category from a fresh, empty set of category
        /// values rather than one read from the database.
        /// </summary>
        internal StandardDBItemLaborCostCategory(StandardDBItemEntity parentEntity)
            : this(parentEntity, new EntityValues.StandardDBItemCategoryValues())
        {
        }

        internal StandardDBItemLaborCostCategory(StandardDBItemEntity parentEntity,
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
            get { return CostCategory.Labor; }
        }

        /// <summary>
        /// The single letter that stands for this category inside the parent item, kept in step
        /// with the Labor category above.
        /// </summary>
        internal override char CategoryLetter
        {
            get { return 'L'; }
        }
    }
}
