/*
 * Builds a dictionary keyed by a selector, sizing it up front when the element count is known.
 */
using System;
using System.Collections.Generic;

namespace DorriVia.Linq
{
	internal static class Enumerable
	{
		internal static Dictionary<TKey, TSource> ToDictionarySetCapacity<TSource, TKey>(this ICollection<TSource> source, Func<TSource, TKey> keySelector)
		{
			if (source == null)
				throw new ArgumentNullException("source");
			if (keySelector == null)
				throw new ArgumentNullException("keySelector");

			// Sizing to the count avoids rehashing while filling.
			var dictionary = new Dictionary<TKey, TSource>(source.Count);
			foreach (TSource element in source)
			{
				TKey element2 = keySelector.Invoke(element);
				// Add throws on a duplicate key, so every key must be unique.
				dictionary.Add(element2, element);
			}

			return dictionary;
		}

		internal static Dictionary<TKey, TSource> ToDictionarySetCapacity<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			if (source == null)
				throw new ArgumentNullException("source");

			// Collections take the presized path. Other sequences fall back to LINQ ToDictionary,
			// which also rejects duplicate keys.
			if (source is ICollection<TSource> collection)
				return collection.ToDictionarySetCapacity(keySelector);

			return System.Linq.Enumerable.ToDictionary(source, keySelector);
		}
	}
}
