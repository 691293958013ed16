namespace renlaVio.Bridge.Presentation.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// The restrict desired size class.
    /// </summary>
    public class RestrictDesiredSize : Decorator
    {
        #region Fields

        /// <summary>
        /// Starting at infinity means the first measure is limited only by the parent's constraint.
        /// </summary>
        private System.Windows.Size _lastArrangeSize = new System.Windows.Size(System.Double.PositiveInfinity, System.Double.PositiveInfinity);

        #endregion

        #region Methods

        /// <summary>
        /// When overridden in a derived class, measures the size in layout required for child elements and determines a size for the FrameworkElement derived class.
        /// </summary>
        /// <param name="constraint">The available size that was given by the parent layout system.</param>
        /// <returns>The desired size of this element in layout.</returns>
        protected override Size MeasureOverride(Size constraint)
        {
            // The child is measured within the last arranged size, but this decorator asks for
            // zero, so the content never grows the parent layout. The parent decides the size, and
            // the content fits into it.
            base.MeasureOverride(new Size(Math.Min(this._lastArrangeSize.Width, constraint.Width), Math.Min(this._lastArrangeSize.Height, constraint.Height)));
            return new Size();
        }

        /// <summary>
        /// When implemented in a derived class, positions child elements and determines a size for a FrameworkElement derived class.
        /// </summary>
        /// <param name="arrangeSize">The final area within the parent that this object should use to arrange itself and its children.</param>
        /// <returns>The actual size that is used after the element is arranged in layout.</returns>
        protected override System.Windows.Size ArrangeOverride(System.Windows.Size arrangeSize)
        {
            try
            {
                // The child is measured again only when the arranged size changes, so it fits the
                // space actually given.
                if (this._lastArrangeSize != arrangeSize)
                {
                    this._lastArrangeSize = arrangeSize;
                    base.MeasureOverride(arrangeSize);
                }

                return base.ArrangeOverride(arrangeSize);
            }
            catch
            {
                // Any layout exception is swallowed and the full arranged size is reported, so
                // layout continues.
                return arrangeSize;
            }
        }

        #endregion
    }
}
