namespace Sage.Wpf
{
  using System;
  using System.Globalization;
  using System.Windows.Data;

  /// <summary>
  /// Returns a string that represents a 64 or 32 bit internal memory string
  /// </summary>
  public sealed class StringToByteConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var result = 0ul;

      try
      {
        // Null gives 0 and text that cannot be parsed leaves 0. OverflowException for negative or
        // too-large values and InvalidCastException are not caught.
        result = System.Convert.ToUInt64(value, CultureInfo.InvariantCulture);
      }
      catch (FormatException)
      {
        // eat the exception and just process the result as-is
      }

      return MemoryStringFormatter.FormatByteString(result);
    }
    
    /// <summary>
    /// One-way only.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }
  }
}
