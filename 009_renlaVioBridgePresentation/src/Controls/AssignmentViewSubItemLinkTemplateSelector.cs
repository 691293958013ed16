namespace renlaVio.Bridge.Presentation.Controls
{
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    using renlaVio.Bridge.Common.Properties;
    using renlaVio.Bridge.Core.Model;

    /// <summary>
    /// The assignment view sub item link template selector.
    /// </summary>
    public class AssignmentViewSubItemLinkTemplateSelector : DataTemplateSelector
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the item button template.
        /// </summary>
        public DataTemplate ItemButtonTemplate { get; set; }

        /// <summary>
        /// Gets or sets the item separator template.
        /// </summary>
        public DataTemplate ItemSeparatorTemplate { get; set; }

        /// <summary>
        /// Gets or sets the item template.
        /// </summary>
        public DataTemplate ItemTemplate { get; set; }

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
        /// The <see cref="DataTemplate"/>.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Only BarSubItemLinkModel entries get the separator, button or generated check-item
            // template; anything else gets ItemTemplate.
            if (item is BarSubItemLinkModel)
            {
                var currentItem = (BarSubItemLinkModel)item;
                // The separator is matched by this exact, case-sensitive caption, spelled as
                // written, so the menu model must use the same literal.
                if (currentItem.Caption == "Seperator")
                {
                    return this.ItemSeparatorTemplate;
                }

                // Expand and collapse entries are matched against the localized labels, ignoring
                // case in the current culture, so they keep the button template in any language.
                if (string.Equals(currentItem.Caption, Resources.ExpandAllLabel, System.StringComparison.CurrentCultureIgnoreCase)
                     ||
                    string.Equals(currentItem.Caption, Resources.CollapseAllLabel, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    return this.ItemButtonTemplate;
                }

                // The template is built as XAML text at run time so the tooltip header and body
                // can be embedded. The empty-prefix, x and dxb namespaces must be registered for
                // the markup below to parse.
                ParserContext parserContext = new ParserContext();
                parserContext.XmlnsDictionary.Add(string.Empty, "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                parserContext.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                parserContext.XmlnsDictionary.Add("dxb", "http://schemas.devexpress.com/winfx/2008/xaml/bars");

                string templateText = string.Empty;
                templateText += "<DataTemplate>  <ContentControl><dxb:BarCheckItem IsEnabled=\"{Binding IsEnabled}\" Content=\"{Binding Caption}\" Glyph=\"{Binding SmallGlyph}\"";
                templateText += " LargeGlyph=\"{Binding LargeGlyph}\" IsChecked=\"{Binding IsChecked}\" Command=\"{Binding}\">";
                templateText +=
                    "<dxb:BarCheckItem.ToolTip><ToolTip><Grid><Grid.RowDefinitions><RowDefinition /><RowDefinition /></Grid.RowDefinitions>";
                // Header and tooltip text are escaped for XML and markup extensions before
                // being placed in the XAML.
                templateText += "<TextBlock Text=\"" + EscapeAttribute(currentItem.TooltipHeader) + "\" Foreground=\"#575757\" FontWeight=\"Bold\" />";
                templateText += "<StackPanel Orientation=\"Horizontal\" Grid.Row=\"1\" Margin=\"0,3,0,0\" HorizontalAlignment=\"Stretch\">";
                templateText +=
                    "<Image Margin=\"0,4,0,0\" Source=\"pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnCustom-32x32.png\" VerticalAlignment=\"Top\" />";
                templateText +=
                    "<TextBlock Margin=\"6,0,0,0\" Text=\"" + EscapeAttribute(currentItem.Tooltip) + "\" Width=\"280\" VerticalAlignment=\"Top\" TextWrapping=\"Wrap\" FontFamily=\"Segoe UI\" />";
                templateText += "</StackPanel></Grid></ToolTip></dxb:BarCheckItem.ToolTip>";
                templateText += "</dxb:BarCheckItem> </ContentControl></DataTemplate>";

                // Encoded as UTF-8, so non-ASCII characters in the captions are kept. A new
                // template is parsed on every call, with no caching.
                return (DataTemplate)XamlReader.Load(new System.IO.MemoryStream(Encoding.UTF8.GetBytes(templateText)), parserContext);
            }

            return this.ItemTemplate;
        }

        #endregion

        #region Private Methods

        private static string EscapeAttribute(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            string escaped = System.Security.SecurityElement.Escape(text);
            return escaped.StartsWith("{") ? "{}" + escaped : escaped;
        }

        #endregion
    }
}
