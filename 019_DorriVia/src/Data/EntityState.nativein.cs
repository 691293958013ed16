/*
 * Entity lifecycle states, AddPending (0) through Deleted (4).
 */
namespace DorriVia.Data
{
  #region EntityState

  public enum EntityState
  {
    AddPending,
    Unchanged,
    Modified,
    DeletePending,
    Deleted
  }
  #endregion // EntityState
}
