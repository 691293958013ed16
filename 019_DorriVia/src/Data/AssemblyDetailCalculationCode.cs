/*
 * Calculation choices for an assembly detail, None (0) through UseExpression (4).
 */
namespace DorriVia.Data
{
  #region AssemblyDetailCalculationCode enumeration

  public enum AssemblyDetailCalculationCode
  {
    None,
    UseFactor,
    UseItemFormula,
    UseSelectedFormula,
    UseExpression
  }
  #endregion // AssemblyDetailCalculationCode enumeration
}
