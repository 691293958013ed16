/*
 * Maps a database type number to a 16-pixel icon for WPF bindings. Each converter instance loads
 * its five images from this assembly's "Resources/images" folder when it is constructed, and
 * Convert only picks one of them. A missing image is replaced by the del_16.png icon.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Sage.Wpf
{
  public sealed class DatabaseTypeToImage16Converter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter,
                            CultureInfo culture)
    {
      // Unboxing to int needs a boxed integer value, so a null or other type throws here. A number
      // that matches no DatabaseType member returns null instead of an image.
      switch ((int) value)
      {
        case (int) DatabaseType.Standard:
          return standard16;
        case (int) DatabaseType.Estimate:
          return estimate16;
        case (int) DatabaseType.AddressBook:
          return addressBook16;
        case (int) DatabaseType.ReportManager:
          return reportManager16;
        case (int) DatabaseType.ExternalReportDB:
          return externalReportDB16;
        default:
          return null;
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter,
                              CultureInfo culture)
    {
      throw new System.NotSupportedException();
    }

    private static BitmapImage GetImage(string imageName)
    {
      return GetResourceImage(imageName);
    }
    /// <summary>
    /// These are instance fields, so every new converter instance loads the images again.
    /// </summary>
    private readonly BitmapImage addressBook16 = GetImage("AddressBook_16.png");
    private readonly BitmapImage estimate16 = GetImage("Estimate_16.png");
    private readonly BitmapImage standard16 = GetImage("database_16.png");
    private readonly BitmapImage externalReportDB16 = GetImage("ExternalReporting_16.png");
    private readonly BitmapImage reportManager16 = GetImage("reportmanager_16.png");

    /// <summary>
    /// The assembly's full name and the folder are passed on, and the image is looked up there by
    /// file name.
    /// </summary>
    private static BitmapImage GetResourceImage(string imageName)
    {
      var assembly = typeof(DatabaseTypeToImage16Converter).Assembly.FullName;

      try
      {
        return ResourceUtilities.GetResourceImage(assembly, "Resources/images", imageName);
      }
      catch (ArgumentNullException) { }
      catch (System.IO.FileNotFoundException) { }

      return ResourceUtilities.GetResourceImage(assembly, "Resources/images", "del_16.png");
    }
  }
}
