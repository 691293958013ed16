namespace renlaVio.Bridge.Presentation.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    using renlaVio.Bridge.Common;

    /// <summary>
    /// The resource visibility converter.
    /// </summary>
    public class ResourceVisibilityConverter : IValueConverter
    {
        #region Public Methods

        /// <summary>
        /// The convert method.
        /// </summary>
        /// <param name="value">
        /// The value.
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
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With a null value the binding gets null, not false, so the target falls back to its
            // own default.
            if (value == null)
            {
                return null;
            }

            // The converter parameter must be a ReviewItemType value, not the string form a plain
            // XAML attribute gives, or this cast throws.
            var inputType = (ReviewItemType)parameter;
            // The result is a boolean, not a Visibility, so the target property must accept a bool
            // or a further converter must map it.
            if ((ReviewItemType)value == inputType)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The convert back method.
        /// </summary>
        /// <param name="value">
        /// The value.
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
        /// <exception cref="NotImplementedException">
        /// No need to implement
        /// </exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; writing back throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}
