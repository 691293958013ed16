/*
 * EstMath.BackCalculate divides for Divide and multiplies for any other value.
 */
namespace DorriVia.Data
{
  public enum ConversionOperator
  {
    None,
    Multiply,
    Divide
  }
}
