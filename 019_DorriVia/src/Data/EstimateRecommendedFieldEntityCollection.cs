using System;

namespace DorriVia.Data
{
    /// <summary>
    /// Contains a collection of <see cref="EstimateRecommendedFieldEntity"/>.
    /// </summary>
    [EntityCollectionType(typeof(EstimateRecommendedFieldEntity))]
    public sealed class EstimateRecommendedFieldEntityCollection : EntityCollection<EstimateRecommendedFieldEntity>
    {
        /// <summary>
        /// Deleting all <see cref="EstimateRecommendedFieldEntity"/> instances is not supported - always throws <see cref="NotSupportedException"/>
        /// </summary>
        /// <exception cref="NotSupportedException">Deleting <see cref="EstimateRecommendedFieldEntity"/> instances is not supported</exception>
        public override void DeleteAll()
        {
            // Recommended fields come from the database and are only updated, never removed.
            throw new NotSupportedException();
        }
    }
}
