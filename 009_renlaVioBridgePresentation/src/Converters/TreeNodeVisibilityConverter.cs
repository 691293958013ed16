namespace renlaVio.Bridge.Presentation.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;

    /// <summary>Tree node visibility converter class.</summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    /// <seealso cref="System.Windows.Markup.MarkupExtension" />
    public class TreeNodeVisibilityConverter : MarkupExtension, IValueConverter
    {
        #region Public Methods

        /// <summary>
        /// When implemented in a derived class, returns an object that is provided as the value of the target property for
        /// this markup extension.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <returns>The value of target property for this markup extension .</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning itself lets XAML use the converter inline as a markup extension, with no
            // resource entry. Each use creates its own instance.
            return this;
        }

        /// <summary>
        /// The convert.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="targetType">
        /// The target type.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <returns>
        /// The <see cref="object">object</see>.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Hidden rather than Collapsed keeps the element's space in the layout, so tree rows
            // with and without a value stay aligned.
            if( value == null)
            {
                return Visibility.Hidden;
            }
            return Visibility.Visible;
        }
        
        /// <summary>
        /// The convert back.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="targetType">
        /// The target type.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <returns>
        /// The <see cref="object">object</see>.
        /// </returns>
        /// <exception cref="NotImplementedException">
        /// No need to implement.
        /// </exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; writing back throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}
