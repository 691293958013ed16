using System;
using DorriVia.Resources;
 
namespace DorriVia.Data
{
    /// <summary>
    /// Represents a collection of StandardDBAssemblyEntity.
    /// </summary>
    [EntityCollectionType(typeof(StandardDBAssemblyEntity))]
    public sealed class StandardDBAssemblyEntityCollection : EntityCollection<StandardDBAssemblyEntity>
    {

        /// <summary>
        /// <para>The Sdk doesn't support deleting StandardDB entities.</para>
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown always.</exception>
        public override void DeleteAll()
        {
            // Throws on every call, whatever the contents of the collection.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardDBAssemblyEntityCollection"/> class.
        /// </summary>
        public StandardDBAssemblyEntityCollection() { }
    }

    /// <summary>
    /// Represents a collection of EstimateAssemblyEntity.
    /// </summary>
    [EntityCollectionType(typeof(EstimateAssemblyEntity))]
    public sealed class EstimateAssemblyEntityCollection : EntityCollection<EstimateAssemblyEntity> 
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="EstimateAssemblyEntityCollection"/> class.
        /// </summary>
        public EstimateAssemblyEntityCollection() { }
    }
}
