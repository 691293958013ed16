namespace Sage.Wpf
{
    using System;




    /// <summary>
    /// Provides extension methods for <see cref="ExtendedObservableCollection{T}"/>.
    /// </summary>
    public static class ExtendedObservableCollectionExtensions
    {
        /// <summary>
        /// Suspends change notification on the specified collection.
        /// </summary>
        /// <typeparam name="T">The type contained in the collection.</typeparam>
        /// <param name="collection">The collection to suspend notification on.</param>
        public static void SuspendChangeNotification<T>(this ExtendedObservableCollection<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            // Both switches are plain flags, not counters, so one EnableChangeNotification undoes
            // any number of suspends.
            collection.SuspendCollectionChanged();
            collection.SuspendPropertyChanged();
        }

        /// <summary>
        /// Enables change notification on the specified collection.
        /// </summary>
        /// <typeparam name="T">The type contained in the collection.</typeparam>
        /// <param name="collection">The collection to enable notification on.</param>
        public static void EnableChangeNotification<T>(this ExtendedObservableCollection<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            // Changes made while suspended are not replayed; listeners get no event for them after
            // this call.
            collection.EnableCollectionChanged();
            collection.EnablePropertyChanged();
        }
    }
}
