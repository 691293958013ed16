/*
 * Maps a task dialog icon value to a bitmap from the Images resources, in a large or a small size.
 * The two short methods only fix the size flag and forward to GetIcon, which does the whole
 * mapping in one switch.
 */
namespace Sage.UserInteraction.TaskDialog.Resources
{
    using System.Drawing;

    /// <summary>
    ///  Helper for getting the image of the different icon types.
    /// </summary>
    internal static class ImageHelper
    {
        /// <summary>
        ///  Gets the large icon.
        /// </summary>
        /// <param name="icon">The icon.</param>
        internal static Image GetLargeIcon(TaskDialogIcon icon)
        {
            return GetIcon(icon, true);
        }

        /// <summary>
        ///  Gets the small icon.
        /// </summary>
        /// <param name="icon">The icon.</param>
        internal static Image GetSmallIcon(TaskDialogIcon icon)
        {
            return GetIcon(icon, false);
        }

        /// <summary>
        ///  Gets the icon.
        /// </summary>
        /// <param name="icon">The icon.</param>
        /// <param name="getLargeIcon">if set to <c>true</c> [get large icon].</param>
        internal static Image GetIcon(TaskDialogIcon icon, bool getLargeIcon)
        {
            // Starts as null so that any value not handled below returns null.
            Image iconImage = null;
            // The switch has no default branch, so only the listed values give an image.
            switch (icon)
            {
                // Each matched case picks the large resource when getLargeIcon is true and the
                // resource with the _Small suffix otherwise.
                case TaskDialogIcon.Stop:
                    if (getLargeIcon)
                    {
                        iconImage = Images.Stop;
                    }
                    else
                    {
                        iconImage = Images.Stop_Small;
                    }
                    break;
                case TaskDialogIcon.Information:
                    if (getLargeIcon)
                    {
                        iconImage = Images.Information;
                    }
                    else
                    {
                        iconImage = Images.Information_Small;
                    }
                    break;
                case TaskDialogIcon.Question:
                    if (getLargeIcon)
                    {
                        iconImage = Images.Question;
                    }
                    else
                    {
                        iconImage = Images.Question_Small;
                    }
                    break;
                // All six shield and security values share the same shield image, so they cannot
                // be told apart by the image returned.
                case TaskDialogIcon.ShieldGray:
                case TaskDialogIcon.SecuritySuccess:
                case TaskDialogIcon.SecurityError:
                case TaskDialogIcon.SecurityWarning:
                case TaskDialogIcon.ShieldBlue:
                case TaskDialogIcon.Shield:
                    if (getLargeIcon)
                    {
                        iconImage = Images.Shield;
                    }
                    else
                    {
                        iconImage = Images.Shield_Small;
                    }
                    break;
                case TaskDialogIcon.Warning:
                    if (getLargeIcon)
                    {
                        iconImage = Images.Warning;
                    }
                    else
                    {
                        iconImage = Images.Warning_Small;
                    }
                    break;
            }
            return iconImage;
        }
    }
}
