namespace renlaVio.Bridge.Presentation.Controls
{
    using System.Windows.Controls;

    using renlaVio.Bridge.Common.Properties;
    using renlaVio.Bridge.Core;
    using renlaVio.Bridge.Core.Model;

    /// <summary>
    /// The custom bar sub item link template selector.
    /// </summary>
    public class CustomBarSubItemLinkTemplateSelector : DataTemplateSelector
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the item button template.
        /// </summary>
        public System.Windows.DataTemplate ItemButtonTemplate { get; set; }

        /// <summary>
        /// Gets or sets the item separator template.
        /// </summary>
        public System.Windows.DataTemplate ItemSeparatorTemplate { get; set; }

        /// <summary>
        /// Gets or sets the item template.
        /// </summary>
        public System.Windows.DataTemplate ItemTemplate { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// The select template method.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <param name="container">
        /// The container.
        /// </param>
        /// <returns>
        /// The <see cref="System.Windows.DataTemplate"/>.
        /// </returns>
        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            // Same matching as the assignment-view selector, but each other BarSubItemLinkModel
            // falls through to ItemTemplate instead of a generated template.
            if (item is BarSubItemLinkModel)
            {
                var currentItem = (BarSubItemLinkModel)item;
                // The separator caption is an exact, case-sensitive literal spelled as written.
                if (currentItem.Caption == "Seperator")
                {
                    return this.ItemSeparatorTemplate;
                }

                // Localized expand and collapse labels are compared ignoring case in the current
                // culture.
                if (string.Equals(currentItem.Caption, Resources.ExpandAllLabel, System.StringComparison.CurrentCultureIgnoreCase)
                     ||
                    string.Equals(currentItem.Caption, Resources.CollapseAllLabel, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    return this.ItemButtonTemplate;
                }
            }

            return this.ItemTemplate;
        }

        #endregion
    }
}
