/*
 * Names a catalog collection of branch objects, created either empty or seeded from an existing
 * sequence through the base constructor.
 */
using System.Collections.Generic;

namespace DorriVia.Database.Catalog
{
  public class SqlCatalogBranchObjectCollection : SqlCatalogObjectCollection<SqlCatalogBranchObject>
  {
    public SqlCatalogBranchObjectCollection()
    {
    }

    public SqlCatalogBranchObjectCollection(IEnumerable<SqlCatalogBranchObject> catalogBranchObjects) : base(catalogBranchObjects)
    {
    }
  }
}
