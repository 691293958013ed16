/*
 * Chooses the WPF template for each bar sub-item from its caption. Items that are not
 * BarSubItemLinkModel, or whose caption matches neither rule, get ItemTemplate. The three template
 * properties are set by whoever creates the selector.
 */
using System.Windows;
using System.Windows.Controls;
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.DimensionTraceUtility.Controls
{
    using renlaVio.Bridge.Core.Model;
    public class CustomBarSubItemLinkTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(
          object item, DependencyObject container)
        {
            if (item is BarSubItemLinkModel)
            {
                BarSubItemLinkModel mi = item as BarSubItemLinkModel;
                // The caption must equal "Seperator" exactly, in that spelling, because == is an
                // ordinal, case-sensitive test. Any other spelling falls through to the later
                // checks.
                if (mi.Caption == "Seperator")
                {
                    return this.ItemSeparatorTemplate;
                }
                else if (string.Equals(mi.Caption, Common.Properties.Resources.ExpandAllLabel, System.StringComparison.CurrentCultureIgnoreCase) || string.Equals(mi.Caption, Common.Properties.Resources.CollapseAllLabel, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    return this.ItemButtonTemplate;
                }
            }

            // Also reached for a null item, a non-model item, or an unmatched caption.
            return this.ItemTemplate;
        }

        public DataTemplate ItemButtonTemplate { get; set; }
        public DataTemplate ItemSeparatorTemplate { get; set; }
        public DataTemplate ItemTemplate { get; set; }

    }
}
