namespace Sage.Wpf.Converter; 

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

public class BoolToVisibilityConverter : IValueConverter {
    /// <summary>
    /// Converts boolean to the Visibility enum value.
    /// </summary>
    public static Visibility Convert(bool value) {
        // Collapsed rather than Hidden, so a false value also frees the layout space.
        return value ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// Converts boolean to the Visibility enum value.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
        // Null and non-bool values count as false and give Collapsed.
        return Convert(value is bool boolValue && boolValue);
    }

    /// <summary>
    /// Converts back the given enum value as boolean.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
        if (value is Visibility visibilityValue) {
            // Hidden and Collapsed both map back to false.
            return visibilityValue == Visibility.Visible;
        }

        // Non-Visibility input, including null, gives false.
        return false;
    }
}
