namespace renlaVio.Bridge.Presentation.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// The string to color converter.
    /// </summary>
    public class StringToColorConverter : IValueConverter
    {
        #region Public Methods

        /// <summary>
        /// The convert method.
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
            // A null value falls back to a black brush. Any other value passes through unchanged,
            // so the bound source must already supply a brush or a color usable by the target.
            return value == null ? new SolidColorBrush(Colors.Black) : value;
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
        /// No need to implement
        /// </exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; writing back throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}
