namespace Sage.Wpf
{
    using System;
    using System.Windows.Data;




    /// <summary>
    /// Converts a value into a <see cref="System.DateTime"/>.
    /// </summary>
    public sealed class XamDateTimeNullConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is turned to text and parsed with the current thread culture, then
            // formatted with the binding culture. Null or unparsable input shows as an empty
            // string.
            DateTime dt;
            return value != null && DateTime.TryParse(value.ToString(), out dt)
                ? dt.ToString(culture) : string.Empty;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>The converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Edits from the target are passed back unchanged, with no parsing.
            return value;
        }
    }
}
