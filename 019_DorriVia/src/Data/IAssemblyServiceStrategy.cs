/*
 * Declares assembly reads shared by the assembly strategies: a batch read by id, attachment
 * lookups, and counts.
 */
using System.Collections.Generic;
using Sage.Platform;

namespace DorriVia.Data
{
    internal interface IAssemblyServiceStrategy : IEntityServiceStrategy
    {
        /// <summary>
        /// The batch read returns a dictionary keyed by int identity rather than a plain
        /// collection.
        /// </summary>
        IDictionary<int, AssemblyEntity> ReadAssemblies(ICollection<int> identities);

        AssemblyAttachmentEntityCollection ReadAssemblyAttachments();
        AssemblyAttachmentEntityCollection ReadAssemblyAttachmentsByAssemblyId(int assemblyId);
        AssemblyAttachmentEntity ReadAssemblyAttachmentByAssemblyIdAndName(int assemblyId, string name);

        int ReadAssemblyCount();
        int ReadAssemblyAttachmentCount();
    }
}
