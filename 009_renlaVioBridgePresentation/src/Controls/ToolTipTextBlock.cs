namespace renlaVio.Bridge.Presentation.Controls
{
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// The tool tip text block class.
    /// </summary>
    public class ToolTipTextBlock : System.Windows.Controls.TextBlock
    {
        #region Methods

        /// <summary>
        /// The on tool tip opening.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected override void OnToolTipOpening(ToolTipEventArgs e)
        {
            // With trimming on, the tooltip is suppressed unless the text is actually cut off.
            // With no trimming, it always shows.
            if (this.TextTrimming != System.Windows.TextTrimming.None)
            {
                e.Handled = !IsTextTrimmed();
            }
        }

        /// <summary>
        /// The is text trimmed.
        /// </summary>
        /// <returns>Boolean value .</returns>
        private bool IsTextTrimmed()
        {
            Typeface typeface = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
            // The full text is measured in the block's own font and compared with its rendered
            // width. A null Text makes this constructor throw.
            FormattedText formattedText = new FormattedText(this.Text, System.Globalization.CultureInfo.CurrentCulture, this.FlowDirection, typeface, this.FontSize, this.Foreground);
            return formattedText.Width > this.ActualWidth;
        }

        #endregion
    }
}
