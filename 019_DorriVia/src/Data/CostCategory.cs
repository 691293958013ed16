/*
 * Fixed values 0–5 and 9; Total and None are hidden from editor browsing.
 */
using System.ComponentModel;

namespace DorriVia.Data
{
  public enum CostCategory
  {
    Labor = 0,
    Material = 1,
    Subcontract = 2,
    Equipment = 3,
    Other = 4,
    [EditorBrowsable(EditorBrowsableState.Never)]
    Total = 5,
    [EditorBrowsable(EditorBrowsableState.Never)]
    None = 9
  }
}
