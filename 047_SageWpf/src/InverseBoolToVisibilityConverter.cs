using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Sage.Wpf
{
  public sealed class InverseBoolToVisibilityConverter : IValueConverter
  {
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      bool val = false;
      var isVisibilityConvertible = value is bool;
      if (isVisibilityConvertible)
      {
        val = (bool)value;
      }
      // Only true collapses the element. False, null or a non-bool value leaves it visible.
      return (isVisibilityConvertible && val) ? Visibility.Collapsed : Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      bool val;
      var isVisibility = value is Visibility;
      if (isVisibility)
      {
        var visibility = (Visibility)value;
        val = visibility == Visibility.Collapsed;
      }
      else
      {
        val = false;
      }

      // Only Collapsed maps back to true. Hidden, Visible or a non-Visibility value gives false.
      return isVisibility && val;
    }

    #endregion
  }
}
