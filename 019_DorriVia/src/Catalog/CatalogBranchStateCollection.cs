/*
 * A list of branch-state records that drops null entries when items are added in bulk. The
 * sequence constructor uses the same AddRange path.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace DorriVia.Catalog
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class CatalogBranchStateCollection : Collection<CatalogBranchState>
    {
        public CatalogBranchStateCollection()
        {
        }

        public CatalogBranchStateCollection( IEnumerable<CatalogBranchState> branchStates )
        {
            AddRange( branchStates );
        }

        public void AddRange( IEnumerable<CatalogBranchState> branchStates )
        {
            // A null sequence is silently ignored, not an error.
            if (branchStates == null)
            {
                // ignore
            }
            else if (this == branchStates)
            {
                // Enumerating this collection while adding to it would throw. The snapshot list
                // takes the else branch, so three items become six.
                IList<CatalogBranchState> branchStateList = new List<CatalogBranchState>( branchStates ); AddRange( branchStateList );
            }
            else
            {
                foreach (CatalogBranchState branchState in branchStates.Where( branchState => branchState != null )) { Add( branchState ); }
            }
        }
    }
}
