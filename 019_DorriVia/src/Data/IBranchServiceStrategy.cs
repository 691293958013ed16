/*
 * Declares a single read that returns branches keyed by Guid.
 */
using System;
using System.Collections.Generic;

using Sage.Platform;

namespace DorriVia.Data
{
    internal interface IBranchServiceStrategy : IEntityServiceStrategy
    {
        IDictionary<Guid, BranchEntity> ReadBranches();
    }
}
