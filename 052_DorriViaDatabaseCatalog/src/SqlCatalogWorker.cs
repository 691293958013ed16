/*
 * Forms the base for background catalog loaders. It holds the connection info and one
 * SqlCatalogWorkerData created per worker, and routes the background work to the subclass's
 * OnPerformCatalogWork. A lock on SyncRoot guards both properties and is shared with subclasses,
 * which may use it for their own fields.
 */
using Sage.Threading;
using System;
using System.ComponentModel;

namespace DorriVia.Database.Catalog
{
  public abstract class SqlCatalogWorker : SageBackgroundWorker
  {
    private readonly SqlCatalogConnectionInfo sqlCatalogConnectionInfo;
    private readonly SqlCatalogWorkerData sqlCatalogWorkerData;

    protected object SyncRoot { get; } = new object();

    protected SqlCatalogWorker(SqlCatalogConnectionInfo connectionInfo)
    {
      sqlCatalogConnectionInfo = connectionInfo ?? throw new ArgumentNullException("connectionInfo");
      sqlCatalogWorkerData = new SqlCatalogWorkerData(connectionInfo);
    }

    protected abstract void OnPerformCatalogWork(DoWorkEventArgs e);

    public SqlCatalogConnectionInfo ConnectionInfo
    {
      get
      {
        lock(SyncRoot)
        {
          return sqlCatalogConnectionInfo;
        }
      }
    }

    public SqlCatalogWorkerData WorkerData
    {
      get
      {
        lock(SyncRoot)
        {
          return sqlCatalogWorkerData;
        }
      }
    }

    /// <summary>
    /// Result becomes true only when the subclass returns without throwing; an exception skips the
    /// assignment.
    /// </summary>
    protected override void OnPerformBackgroundWork(DoWorkEventArgs e)
    {
      OnPerformCatalogWork(e);

      if(e != null)
      {
        e.Result = true;
      }
    }
  }
}
