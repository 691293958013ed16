namespace Sage.Wpf
{
    using System;
    using System.Windows.Data;




    /// <summary>
    /// Converts a boolean value using an inverse operation.
    /// </summary>
    public sealed class InverseBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Converts a boolean value to its inverse.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a boxed bool is accepted. Null, which includes a nullable source with no value,
            // and any other type fall through to the exception.
            if (value is bool)
            {
                bool booleanValue = (bool)value;
                return !booleanValue;
            }

            throw new InvalidOperationException("The target must be a boolean");
        }

        /// <summary>
        /// Converts a boolean value to its inverse.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>The converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Mirrors Convert exactly, so a two-way binding round-trips: true shows as false and
            // writes back as true.
            if (value is bool)
            {
                bool booleanValue = (bool)value;
                return !booleanValue;
            }

            throw new InvalidOperationException("The target must be a boolean");
        }
    }
}
