/*
 * Typed entity collection for deleted-estimate audit records, tied to its element type by the
 * attribute.
 */
namespace DorriVia.Data
{
    [EntityCollectionType(typeof(DeletedEstimateAuditEntity))]
    internal sealed class DeletedEstimateAuditEntityCollection : EntityCollection<DeletedEstimateAuditEntity>
    {
        public DeletedEstimateAuditEntityCollection()
        {
        }
    }
}
