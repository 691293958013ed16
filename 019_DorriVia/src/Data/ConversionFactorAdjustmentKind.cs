/*
 * Adjustment kinds grouped as amount, productivity-price and factor variants, with None as 0.
 */
namespace DorriVia.Data
{
  internal enum ConversionFactorAdjustmentKind
  {
    None,
    AmountPercentage,
    AmountAdd,
    AmountReplace,
    AmountSpread,
    AmountTotals,
    ProductivityPricePercentage,
    ProductivityPriceAdd,
    ProductivityPriceReplace,
    ProductivityPriceSpread,
    ProductivityPriceTotals,
    FactorPercentage,
    FactorAdd,
    FactorReplace
  }
}
