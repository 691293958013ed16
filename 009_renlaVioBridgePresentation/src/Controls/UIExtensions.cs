using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.ServerMode;
using DevExpress.Xpf.Editors;
using System.Windows;
using System.Windows.Media;

namespace renlaVio.Bridge.Presentation.Controls
{
    /// <summary>
    /// Walks up the visual tree only, not the logical tree, so elements reached only through
    /// logical parents are not found.
    /// </summary>
    public static class UIExtensions
    {
        /// <summary>
        /// Finds for the specified parent.
        /// </summary>
        /// <param name="child">The child.</param>
        /// <returns>Dependency object</returns>
        public static T FindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            //get parent item
            DependencyObject parent = VisualTreeHelper.GetParent(child);

            //we've reached the end of the tree
            if (parent == null) { return null; }

            //check if the parent matches the type we're looking for
            T parentT = parent as T;
            // Returns the nearest matching ancestor; the child itself is never tested, and null
            // comes back when the root is reached without a match.
            if (parentT != null)
            {
                return parentT;
            }
            else { return parent.FindParent<T>(); }
        }
    }
}
