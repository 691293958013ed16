/*
 * Gives fixed English text for four Telerik grid view string keys, with both blank-value filter
 * keys sharing one label; any other key falls back to the base lookup.
 */
using Telerik.Windows.Controls;

namespace Sage.Wpf
{
  public class CustomLocalizationManager : LocalizationManager
  {
    public override string GetStringOverride(string key)
    {
      switch (key)
      {
        case "GridViewSearchPanelTopText":
          return "Search";
        case "GridViewGroupPanelTopTextGrouped":
          return "Grouped by";
        case "GridViewFilterDistinctValueStringEmpty":
        case "GridViewFilterDistinctValueNull":
          return "[Blank]";
        default:
          return base.GetStringOverride(key);
      }
    }
  }
}
