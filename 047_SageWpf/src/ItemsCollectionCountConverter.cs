/*
 * Turns a bound collection into a boolean: true when it is empty and VerifyExactlyZeroItems is
 * set, or non-empty and VerifyOneOrMoreItems is set. Any value that is not enumerable gives false.
 */
namespace Sage.Wpf
{
  using System;
  using System.Collections;
  using System.Globalization;
  using System.Windows.Data;

  public sealed class ItemsCollectionCountConverter : IValueConverter
  {
    public bool VerifyExactlyZeroItems { get; set; } = true;

    public bool VerifyOneOrMoreItems { get; set; } = true;

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is IEnumerable ie)
      {
        // Only the first element is requested, so emptiness is known without walking the whole
        // collection.
        var hasAnyItems = ie.GetEnumerator().MoveNext();

        // With both flags at their default of true, every enumerable value returns true.
        if (VerifyExactlyZeroItems && !hasAnyItems)
        {
          return true;
        }

        if (VerifyOneOrMoreItems && hasAnyItems)
        {
          return true;
        }
      }

      return false;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }
  }
}
