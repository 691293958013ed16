namespace Sage.Wpf
{
  using System;
  using System.Globalization;
  using System.Windows;
  using System.Windows.Data;

  /// <summary>
  /// Helper class to convert enum variables to true/false values for simple UI layouts
  /// </summary>
  public sealed class EnumBooleanConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // The parameter must be the enum value itself, because a string never equals a boxed enum.
      return value != null && value.Equals(parameter);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Unchecking returns UnsetValue so the source is left alone. Only checking writes the
      // parameter back, as with radio buttons.
      if (value == null || value.Equals(false))
      {
        return DependencyProperty.UnsetValue;
      }

      return parameter;
    }
  }
}
