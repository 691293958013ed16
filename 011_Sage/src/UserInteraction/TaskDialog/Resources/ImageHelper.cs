#region Using Directives

using System.Drawing;
using Sage.UserInteraction.TaskDialog.Internal;

#endregion

namespace Sage.UserInteraction.TaskDialog.Resources
{
    /// <summary>
    /// Maps a TaskDialogIcon to a bitmap from the Images resources, in large or small form.
    /// </summary>
    internal static class ImageHelper
    {
        /// <summary>
        /// Gets the large icon image.
        /// </summary>
        /// <param name="icon">The task dialog image to retrieve.</param>
        /// <returns>Image object of large 32x32 icon</returns>
        internal static Image GetLargeIcon(TaskDialogIcon icon)
        {
            return GetIcon(icon, true);
        }

        /// <summary>
        /// Gets the small icon image.
        /// </summary>
        /// <param name="icon">The task dialog image to retrieve.</param>
        /// <returns>Image object of small 16x16 icon</returns>
        internal static Image GetSmallIcon(TaskDialogIcon icon)
        {
            return GetIcon(icon, false);
        }

        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <param name="icon">The task dialog image.</param>
        /// <param name="getLargeIcon">if set to <c>true</c> will return large icon image.</param>
        /// <returns></returns>
        internal static Image GetIcon(TaskDialogIcon icon, bool getLargeIcon)
        {
            // Any icon without a case, such as None, yields null, so callers must allow for a
            // missing image.
            Image result = null;
            switch (icon)
            {
                case TaskDialogIcon.Stop:

                    if (getLargeIcon)
                    {
                        result = Images.Stop;
                    }
                    else
                    {
                        result = Images.Stop_Small;
                    }

                    break;
                case TaskDialogIcon.Information:

                    if (getLargeIcon)
                    {
                        result = Images.Information;
                    }
                    else
                    {
                        result = Images.Information_Small;
                    }

                    break;
                case TaskDialogIcon.Question:

                    if (getLargeIcon)
                    {
                        result = Images.Question;
                    }
                    else
                    {
                        result = Images.Question_Small;
                    }

                    break;
                // All shield and security variants share one Shield image. Their look differs only
                // in the heading colours set by MainInstructionCtrl.
                case TaskDialogIcon.ShieldGray:
                case TaskDialogIcon.SecuritySuccess:
                case TaskDialogIcon.SecurityError:
                case TaskDialogIcon.SecurityWarning:
                case TaskDialogIcon.ShieldBlue:
                case TaskDialogIcon.Shield:

                    if (getLargeIcon)
                    {
                        result = Images.Shield;
                    }
                    else
                    {
                        result = Images.Shield_Small;
                    }
                    break;

                case TaskDialogIcon.Warning:

                    if (getLargeIcon)
                    {
                        result = Images.Warning;
                    }
                    else
                    {
                        result = Images.Warning_Small;
                    }

                    break;
            }

            return result;
        }
    }
}
