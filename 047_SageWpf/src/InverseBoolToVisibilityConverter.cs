/*
 * Turns a bool binding into Visibility with the meaning reversed, so true hides the target and
 * anything else shows it.
 */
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
      bool boolValue = false;
      var isBool = value is bool;
      if (isBool)
      {
        boolValue = (bool)value;
      }
      // Only a real true gives Collapsed. False, null and non-bool values all give Visible.
      return (isBool && boolValue) ? Visibility.Collapsed : Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      bool isCollapsed;
      var isVisibility = value is Visibility;
      if (isVisibility)
      {
        var visibility = (Visibility)value;
        isCollapsed = visibility == Visibility.Collapsed;
      }
      else
      {
        isCollapsed = false;
      }

      // Only Collapsed maps back to true. Visible, Hidden and non-Visibility values all give
      // false.
      return isVisibility && isCollapsed;
    }

    #endregion
  }
}
