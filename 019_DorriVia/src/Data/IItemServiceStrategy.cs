/*
 * Base item contract extended by IEstimateItemServiceStrategy, covering the item count, material
 * classes and item attachments. Attachments are read by item id alone or by item id and name.
 */
using Sage.Platform;

namespace DorriVia.Data
{
    internal interface IItemServiceStrategy : IEntityServiceStrategy
    {
        int ReadItemCount();

        MaterialClassEntityCollection ReadMaterialClasses();
        MaterialClassEntity ReadMaterialClass(string materialClassName);
        int ReadMaterialClassCount();

        ItemAttachmentEntityCollection ReadItemAttachments();
        ItemAttachmentEntityCollection ReadItemAttachmentsByItemId(int itemId);
        ItemAttachmentEntity ReadItemAttachmentByItemIdAndName(int itemId, string name);
        int ReadItemAttachmentCount();

        /// <summary>
        /// Unlike the reads above, this returns nothing and takes the item entity to update.
        /// </summary>
        void UpdateJobCostCategories(ItemEntity entity);
    }
}
