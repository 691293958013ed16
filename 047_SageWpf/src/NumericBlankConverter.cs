namespace Sage.Wpf
{
    using System;
    using System.Windows.Data;




    /// <summary>
    /// Converts a number into a blank string when the number is zero.
    /// </summary>
    public sealed class NumericBlankConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets a value indicating whether the value is a currency.
        /// </summary>
        /// <value>
        /// <c>true</c> if the value is a currency; otherwise, <c>false</c>.
        /// </value>
        public bool IsCurrency
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the decimal places to display in the output.
        /// </summary>
        /// <value>
        /// The decimal places to display in the output.
        /// </value>
        public int DecimalPlaces
        {
            get;
            set;
        }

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
            if (value == null)
            {
                return string.Empty;
            }

            // Builds the fixed-decimal part; DecimalPlaces of zero or less adds none. Example:
            // DecimalPlaces 2 gives "{0:#,0.00}", so 1234.5 shows as "1,234.50" under an en-US
            // culture.
            string decimalString = DecimalPlaces > 0 ? "." + new string('0', DecimalPlaces) : string.Empty;
            string format = "{0:#,0" + decimalString + "}";

            // Only int and double are blanked at zero. Other numeric types, such as decimal or
            // long, take the ToString path below, unformatted and shown even when zero.
            if (value is int)
            {
                int intValue = (int)value;
                if (intValue == 0)
                {
                    return string.Empty;
                }

                // Currency formatting uses the culture's own currency digits and ignores
                // DecimalPlaces.
                return string.Format(culture, IsCurrency ? "{0:C}" : format, intValue);
            }

            if (value is double)
            {
                double doubleValue = (double)value;
                if (doubleValue == 0D)
                {
                    return string.Empty;
                }
                else
                {
                    if (IsCurrency)
                    {
                        return string.Format(culture, "{0:C}", doubleValue);
                    }
                    else
                    {
                        return string.Format(culture, format, doubleValue);
                    }
                }
            }

            return value.ToString();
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
            // A non-string or empty value yields a boxed double 0 for a double target, else a boxed int 0.
            string stringValue = value as string;
            if (string.IsNullOrEmpty(stringValue))
            {
                return targetType == typeof(double) ? (object)0D : 0;
            }

            // NumberStyles.Any accepts group separators and the culture's currency symbol, so
            // "$1,234" parses under en-US. Text that fails to parse is written back as 0 rather
            // than raising an error.
            if (targetType == typeof(int))
            {
                int intValue;
                return int.TryParse(stringValue, System.Globalization.NumberStyles.Any, culture, out intValue) ? intValue : 0;
            }
            else if (targetType == typeof(double))
            {
                double doubleValue;
                return double.TryParse(stringValue, System.Globalization.NumberStyles.Any, culture, out doubleValue) ? doubleValue : 0D;
            }

            // Any other target type receives the text unchanged.
            return value;
        }
    }
}
