using System;

namespace DorriVia.Data
{
    /// <summary>
    /// Contains a list of <see cref="ExternalReportDBConfigurationEntity"/> items.
    /// </summary>
    [EntityCollectionType(typeof(ExternalReportDBConfigurationEntity))]
    public sealed class ExternalReportDBConfigurationEntityCollection : EntityCollection<ExternalReportDBConfigurationEntity>
    {
        /// <inheritdoc />
        public override void DeleteAll()
        {
            // These configurations cannot be removed as a batch through the collection.
            throw new NotSupportedException();
        }
    }
}
