namespace renlaVio.Bridge.Presentation.Converters
{
    using DevExpress.Xpf.Grid;
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// The drag drop template visibility converter.
    /// </summary>
    public class DragDropTemplateVisibilityConverter : IValueConverter
    {
        #region Methods

        #region Public Methods

        /// <summary>
        /// The convert method.
        /// </summary>
        /// <param name="value">
        /// The value
        /// </param>
        /// <param name="targetType">
        /// The target type
        /// </param>
        /// <param name="parameter">
        /// The parameter
        /// </param>
        /// <param name="culture">
        /// The culture
        /// </param>
        /// <returns>
        /// The <see cref="object">object</see>.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed DropTargetType; a null or other type throws here rather
            // than collapsing the template.
            var dropType = (DropTargetType)value;
            switch (dropType)
            {
                // The three row-insertion targets and the data area all show the drag template, so
                // a drop onto a column header, which reports DataArea, shows it too.
                case DropTargetType.InsertRowsBefore:
                case DropTargetType.InsertRowsAfter:
                case DropTargetType.InsertRowsIntoGroup:
                case DropTargetType.DataArea:
                    return Visibility.Visible;
                // None and any target not listed both collapse the template, so a new
                // DropTargetType stays hidden until it is added to the visible cases.
                case DropTargetType.None:
                    return Visibility.Collapsed;
                default:
                    return Visibility.Collapsed;
            }
        }
        
        /// <summary>
        /// The convert back method.
        /// </summary>
        /// <param name="value">
        /// The value
        /// </param>
        /// <param name="targetType">
        /// The target type
        /// </param>
        /// <param name="parameter">
        /// The parameter
        /// </param>
        /// <param name="culture">
        /// The culture
        /// </param>
        /// <returns>
        /// The <see cref="object">object</see>.
        /// </returns>
        /// <exception cref="NotImplementedException">
        /// No need to implement
        /// </exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; a two-way binding that writes back throws.
            throw new NotImplementedException();
        }

        #endregion

        #endregion
    }
}
