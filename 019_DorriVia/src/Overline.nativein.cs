/*
 * Internal discrepancy kinds, Amount (0) through NewRecord (4).
 */
namespace DorriVia
{
  internal enum OverlineDiscrepancy
  {
    Amount,
    TotalItems,
    UpdateDBItems,
    NotFound,
    NewRecord
  };
}
