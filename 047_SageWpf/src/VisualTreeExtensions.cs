namespace Sage.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;




    /// <summary>
    /// Extensions for traversing the visual tree.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// Searches ancestors of <c>d</c> for a specific type, which is being used interchangeably for both type of control T and the name of the type T.
        /// </summary>
        /// <typeparam name="T">The type of control to search for, and the return type.</typeparam>
        /// <param name="d">The DependencyObject to search ancestors of.</param>
        /// <returns>An object that is either T or null.</returns>
        public static T GetVisualAncestor<T>(this DependencyObject d)
            where T : class
        {
            // The search starts at the parent, so d itself is never returned. The as-cast also
            // matches subclasses and interfaces of T. GetParent throws for a null d or for one
            // that is not a Visual or Visual3D.
            DependencyObject parent = VisualTreeHelper.GetParent(d);
            while (parent != null)
            {
                T targetParent = parent as T;
                if (targetParent != null)
                {
                    return targetParent;
                }

                parent = VisualTreeHelper.GetParent(parent);
            }

            return null;
        }

        /// <summary>
        /// Searches ancestors of <c>d</c> for a specific type using <c>Type</c>, which is being used interchangeably for both type of control T and the name of the type T.
        /// </summary>
        /// <param name="d">The DependencyObject to search ancestors of.</param>
        /// <param name="type">The type to search for in the ancestors.</param>
        /// <returns>An object that is either a control or null.</returns>
        public static DependencyObject GetVisualAncestor(this DependencyObject d, Type type)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(d);
            while (parent != null)
            {
                // Only an exact type match counts; a subclass of type is passed over, unlike in
                // the generic overload.
                if (parent.GetType() == type)
                {
                    return parent;
                }

                parent = VisualTreeHelper.GetParent(parent);
            }

            return null;
        }

        /// <summary>
        /// Searches descendants of <c>d</c> for a specific type, and stops as soon as it is found, which is being used interchangeably for both type of control T and the name of the type T.
        /// </summary>
        /// <typeparam name="T">The type of control.</typeparam>
        /// <param name="d">The DependencyObject to search descendants of.</param>
        /// <returns>An object that is either T or null.</returns>
        public static T GetVisualDescendent<T>(this DependencyObject d)
            where T : DependencyObject
        {
            // Return the first item instead of enumerating all (better performance).
            return GetVisualDescendents<T>(d).FirstOrDefault<T>();
        }

        /// <summary>
        /// Enumerates the descendants of <c>d</c> for a specific type.
        /// </summary>
        /// <typeparam name="T">The type of control to search for, and the return type.</typeparam>
        /// <param name="d">The DependencyObject to search descendants of.</param>
        /// <returns>An IEnumerable of type T.</returns>
        public static IEnumerable<T> GetVisualDescendents<T>(this DependencyObject d)
            where T : DependencyObject
        {
            // A lazy, depth-first, pre-order walk: a match is yielded before its own descendants,
            // and matches nested inside a match are returned too. Only the visual tree built so
            // far is visited.
            int childCount = VisualTreeHelper.GetChildrenCount(d);
            for (int i = 0; i < childCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(d, i);

                T targetChild = child as T;
                if (targetChild != null)
                {
                    yield return targetChild;
                }

                // Each nested iterator adds a level, so yielding a deep element costs time
                // proportional to its depth.
                foreach (T childOfChild in GetVisualDescendents<T>(child))
                {
                    yield return childOfChild;
                }
            }
        }
    }
}
