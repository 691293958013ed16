namespace renlaVio.Bridge.Presentation.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;

    using renlaVio.Bridge.Common;
    using renlaVio.Bridge.Core.Model;

    /// <summary>
    /// The resource image converter.
    /// </summary>
    public class ResourceImageConverter : IMultiValueConverter
    {
        #region Public Methods

        /// <summary>
        /// The convert method.
        /// </summary>
        /// <param name="values">
        /// The values.
        /// </param>
        /// <param name="targetType">
        /// The target type.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            BitmapImage img = null;
            // Needs at least two values: the node and the image kind. With fewer, or a null array,
            // the result is null and no icon shows.
            if (values != null && values.Count() > 1)
            {
                // A first value that is not a ReviewItemNodeDto throws on this cast; only null is
                // tolerated.
                ReviewItemNodeDto rwNode = (ReviewItemNodeDto)values[0];
                if (rwNode == null)
                {
                    return null;
                }

                // The second value is read as a number through Int16, so any numeric or
                // numeric-string binding works, but a value outside the Int16 range throws.
                int imageType = System.Convert.ToInt16(values[1]);

                // Only top-level nodes (Level 1) get an icon. Kind 0 is the estimating resource,
                // shown as an assembly for non-stock assemblies and as an item for every other
                // resource type.
                if (rwNode.Level == 1 && imageType == 0)
                {
                    // Check resource type for assembly
                    img = (rwNode.EstResourceType == ResourceType.Assembly)
                                  ? new BitmapImage(new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/Assembly-16x16.png"))
                                  : new BitmapImage(new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/Item-16x16.png"));
                }
                else if (rwNode.Level == 1 && imageType == 1)
                {
                    // Kind 1 on a top-level node is the takeoff icon. Any other level or kind
                    // leaves the image null.
                    img = new BitmapImage(new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/Takeoff-16x16.png"));
                }
            }

            return img;
        }

        /// <summary>
        /// The convert back method.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="targetTypes">
        /// The target types.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <returns>
        /// The <see cref="object[]"/>.
        /// </returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way only; writing back throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}
