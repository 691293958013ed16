/*
 * String comparison case mode: CompareCase (0) or IgnoreCase (1).
 */
namespace DorriVia
{
  #region StringCaseComparison enumeration

  public enum StringCaseComparison
  {
    CompareCase,
    IgnoreCase
  };
  #endregion // StringCaseComparison enumeration
}
