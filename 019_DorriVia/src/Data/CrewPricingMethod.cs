/*
 * Crew pricing: Total (0) or Average (1).
 */
namespace DorriVia.Data
{
  public enum CrewPricingMethod
  {
    Total,
    Average
  }
}
