/*
 * Shows a complete or incomplete 12-pixel icon for a task state, and no image when the state is
 * unknown.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Sage.Wpf
{
  [ValueConversion(typeof(bool?), typeof(ImageSource))]
  public sealed class NullableBoolToTaskStateImageSourceConverter : IValueConverter
  {
    public object Convert(object value, Type targetType,
                          object parameter,
                          System.Globalization.CultureInfo culture)
    {
      object myReturnVal = null;
      // A null value casts to an empty bool? and returns null. A value that is neither bool nor
      // null throws InvalidCastException.
      bool? taskStateFlag = (bool?)value;
      if (taskStateFlag.HasValue)
      {
        // A new converter is created and the pack URI is parsed on every call. Both URIs point
        // into another assembly's resources.
        var imageSourceConverter = new ImageSourceConverter();
        myReturnVal = taskStateFlag.Value ? imageSourceConverter.ConvertFromString("pack://application:,,,/Sage.Platform.Core.Wpf;component/Resources/images/complete_12.png") : imageSourceConverter.ConvertFromString("pack://application:,,,/Sage.Platform.Core.Wpf;component/Resources/images/incomplete_12.png");
      }
      return myReturnVal;
    }

    public object ConvertBack(
          object value, Type targetType,
          Object parameter,
          System.Globalization.CultureInfo culture)
    {
      // The conversion is one-way, and going back always gives null.
      return null;
    }
  }
}
