using System;
using System.Collections.Generic;

namespace Sage.Platform.Core.ClassExtensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Attempts to return the value of the given key. If the key is not found, returns the default value.
        /// </summary>
        /// <param name="key">the key of the object</param>
        /// <param name="dictionary">the IDictionary object</param>
        /// <typeparam name="TKey">Type of key</typeparam>
        /// <typeparam name="TValue">Type of value</typeparam>
        /// <returns></returns>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));

            // A missing key yields default(TValue), which is 0 for int and null for reference
            // types. A stored default cannot be told apart from a missing key.
            return dictionary.GetValueOrDefault(key, default(TValue));
        }
        
        /// <summary>
        /// Attempts to return the value of the given key. If the key is not found, returns the specified default value.
        /// </summary>
        /// <param name="key">the key of the object</param>
        /// <param name="dictionary">the IDictionary object</param>
        /// <param name="defaultValue">value to return if not found</param>
        /// <typeparam name="TKey">Type of key</typeparam>
        /// <typeparam name="TValue">Type of value</typeparam>
        /// <returns></returns>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));

            TValue ret;
            // A single TryGetValue call does both the lookup and the fetch, so the dictionary is
            // searched once.
            return !dictionary.TryGetValue(key, out ret) ? defaultValue : ret;
        }
    }
}
