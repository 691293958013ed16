namespace Sage.Wpf
{
    using System;
    using System.Drawing;
    using System.Windows.Data;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;




    /// <summary>
    /// Provides a value converter for converting a known system icon string to an image.
    /// </summary>
    public sealed class SystemIconConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets a value indicating whether to use the small or large image.
        /// </summary>
        /// <value><c>true</c> to use the small image; otherwise, <c>false</c> to use the large image.</value>
        public bool UseSmallIcon
        {
            get;
            set;
        } = true;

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
            // The icon is chosen by the converter parameter; the bound value is ignored. An
            // unknown or missing parameter returns null and leaves the target empty.
            System.Drawing.Icon icon = null;
            ImageSource imageSource = null;
            string parameterValue = parameter as string;
            switch (parameterValue)
            {
                case "Application":
                    icon = SystemIcons.Application;
                    break;
                case "Asterisk":
                    icon = SystemIcons.Asterisk;
                    break;
                case "Error":
                    icon = SystemIcons.Error;
                    break;
                case "Exclamation":
                    icon = SystemIcons.Exclamation;
                    break;
                case "Hand":
                    icon = SystemIcons.Hand;
                    break;
                case "Information":
                    icon = SystemIcons.Information;
                    break;
                case "Question":
                    icon = SystemIcons.Question;
                    break;
                case "Shield":
                    icon = SystemIcons.Shield;
                    break;
                case "Warning":
                    icon = SystemIcons.Warning;
                    break;
                case "WinLogo":
                    icon = SystemIcons.WinLogo;
                    break;
                // Help comes from an embedded image rather than SystemIcons, with separate 16 and
                // 32 pixel files instead of scaling.
                case "Help":
                    if (UseSmallIcon)
                    {
                        imageSource = ResourceUtilities.GetResourceImage("Sage.Platform.Core.Wpf", @"Resources\Images", "Help_16.png");
                        // A frozen image is read-only and can be shared across threads and
                        // bindings without change tracking.
                        imageSource.Freeze();
                    }
                    else
                    {
                        imageSource = ResourceUtilities.GetResourceImage("Sage.Platform.Core.Wpf", @"Resources\Images", "Help_32.png");
                        imageSource.Freeze();
                    }

                    break;
                default:
                    break;
            }

            // The resource image takes precedence; icon stays null on the Help path.
            if (imageSource != null)
            {
                return imageSource;
            }

            if (icon != null)
            {
                // An empty source rectangle takes the whole icon; the small variant scales it to
                // 16 by 16 pixels.
                if (UseSmallIcon)
                {
                    BitmapSource image = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(16, 16));
                    image.Freeze();
                    return image;
                }
                else
                {
                    // The large variant scales the icon to 32 by 32 pixels.
                    BitmapSizeOptions sizeOptions = BitmapSizeOptions.FromWidthAndHeight(32, 32);
                    BitmapSource image = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, System.Windows.Int32Rect.Empty, sizeOptions);
                    image.Freeze();
                    return image;
                }
            }

            return null;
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
            // One-way only: writing back always produces null.
            return null;
        }
    }
}
