using System;
using System.Collections.Generic;
using System.Linq;

namespace Sage.Linq
{
    /// <summary>
    /// Dictionary and distinct helpers for sequences. Duplicate handling differs per method, so
    /// pick by what should happen on a repeated key.
    /// </summary>
    public static class Enumerable
    {
        /// <summary>
        /// Presizes the dictionary to source.Count, so adding never forces a resize. A repeated key
        /// throws from Dictionary.Add, and a null key throws too.
        /// </summary>
        public static Dictionary<TKey, TSource> ToDictionarySetCapacity<TSource, TKey>(this ICollection<TSource> source,
            Func<TSource, TKey> keySelector)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (keySelector == null)
            {
                throw new ArgumentNullException("keySelector");
            }
            var dictionary = new Dictionary<TKey, TSource>(source.Count);
            foreach (var element in source)
            {
                var key = keySelector.Invoke(element);
                dictionary.Add(key, element);
            }
            return dictionary;
        }

        public static Dictionary<TKey, TSource> ToDictionarySetCapacity<TSource, TKey>(this IEnumerable<TSource> source,
            Func<TSource, TKey> keySelector)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // Only collections expose Count up front. Anything else falls through to LINQ
            // ToDictionary, which also throws on duplicate keys.
            var collection = source as ICollection<TSource>;
            if (collection != null)
            {
                return collection.ToDictionarySetCapacity(keySelector);
            }
            return source.ToDictionary(keySelector);
        }

        /// <summary>
        /// The first element seen for each key is kept and later ones are dropped. For example,
        /// keys A, B, A keep the first A.
        /// </summary>
        public static Dictionary<TKey, TSource> ToDictionarySetCapacityIgnoreDuplicates<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (keySelector == null)
            {
                throw new ArgumentNullException("keySelector");
            }

            // A non-collection source gives capacity 0 and the dictionary grows as needed. The
            // source is enumerated once in both cases.
            var sourceCount = source is ICollection<TSource> srcCollection ? srcCollection.Count : 0;
            var dictionary = new Dictionary<TKey, TSource>(sourceCount);
                foreach (var element in source)
                {
                    var key = keySelector.Invoke(element);
                    if (!dictionary.ContainsKey(key))
                    {
                        dictionary.Add(key, element);
                    }
                }
            return dictionary;
        }

        /// <summary>
        ///     Returns distinct elements from a sequence by using the default equality comparer to compare values, and a key extractor to compare against.
        /// </summary>
        /// <typeparam name="TSource">
        ///     The type of the elements of source.
        /// </typeparam>
        /// <typeparam name="TKey">
        ///     The key to check for duplicates.
        /// </typeparam>
        /// <param name="source">
        ///     The <see cref="System.Collections.Generic.IEnumerable{T}"/> to remove duplicate elements from.
        /// </param>
        /// <param name="keySelector">
        ///     A function to transform the values of source for comparing for equality.
        /// </param>
        /// <returns>
        ///     An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains distinct elements from the source sequence.
        /// </returns>
        /// <remarks>
        ///     This extension should be used as the .Net Core <see cref="System.Linq.Enumerable.DistinctBy{TSource, TKey}"/> is untestable in .Net Framework.
        /// </remarks>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // This is an iterator, so the null check runs only when enumeration starts, not at the
            // call.
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            var seenKeys = new HashSet<TKey>();
            foreach (var element in source)
            {
                // HashSet.Add returns false for a key already seen, so the first element per key
                // is yielded and source order is kept.
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
