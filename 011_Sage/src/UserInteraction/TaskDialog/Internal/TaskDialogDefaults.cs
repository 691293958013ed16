#region Using Directives

using System.Drawing.Text;

#endregion

namespace Sage.UserInteraction.TaskDialog.Internal
{
    /// <summary>
    /// Shared text rendering hints and heading margins used by the labels and the heading control.
    /// </summary>
    internal static class TaskDialogDefaults
    {
        private const int CrmmMarginLeftWithIcon = 48;
        private const int CrmmMarginLeft = 15;
        private const int CrmmMarginRight = 8;

        /// <summary>
        /// Gets the default drawing rendering hint.
        /// </summary>
        /// <value>
        /// The default drawing rendering hint.
        /// </value>
        internal static TextRenderingHint DefaultDrawingRenderingHint
        {
            get
            {
                // Drawing uses SingleBitPerPixelGridFit while measuring uses AntiAlias, so drawn
                // text can differ slightly from its measured size.
                return TextRenderingHint.SingleBitPerPixelGridFit;
            }
        }

        /// <summary>
        /// Gets the default measure string rendering hint.
        /// </summary>
        /// <value>
        /// The default measure string rendering hint.
        /// </value>
        internal static TextRenderingHint DefaultMeasureStringRenderingHint
        {
            get
            {
                return TextRenderingHint.AntiAlias;
            }
        }

        /// <summary>
        /// Gets the left margin.
        /// </summary>
        /// <param name="setup">The task dialog setup.</param>
        /// <returns>Integer value</returns>
        internal static int GetLeftMargin(TaskDialogSetup setup)
        {
            // A null setup, or no standard or custom icon, gives the narrow 15 margin. Otherwise
            // text starts at 48, clear of the icon drawn from X = 8.
            if (setup != null)
            {
                if (setup.MainIcon != TaskDialogIcon.None ||
                     setup.GetCustomMainIcon() != null)
                {
                    return CrmmMarginLeftWithIcon;
                }
            }

            return CrmmMarginLeft;
        }

        /// <summary>
        /// Gets the right margin.
        /// </summary>
        /// <returns>Integer of right margin</returns>
        internal static int GetRightMargin()
        {
            return CrmmMarginRight;
        }
    }
}
