using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace renlaVio.Bridge.UILib
{
    /// <summary>
    /// True shows the element and false collapses it; the converter parameter -1 inverts this, so
    /// EditableTextBlock shows its text box in edit mode and its label otherwise.
    /// </summary>
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var visible = value is bool && (bool)value;
            if (string.Equals(parameter as string, "-1"))
                visible = !visible;
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
