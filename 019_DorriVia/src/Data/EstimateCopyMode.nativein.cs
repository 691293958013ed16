/*
 * Whether an estimate copy keeps or clears quantities and amounts.
 */
namespace DorriVia.Data
{
  public enum EstimateCopyMode
  {
    CopyQuantitiesAndAmounts,
    ClearQuantitiesAndAmounts
  }
}
