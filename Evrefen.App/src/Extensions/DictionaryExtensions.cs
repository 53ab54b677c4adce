using System.Collections.Generic;

namespace Evrefen.App.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Adds the pair unless the key is already there (the first value stays); true when it was added.
        /// </summary>
        public static bool AddIfNotExists<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue value)
        {
            if (source.ContainsKey(key))
            {
                return false;
            }

            source.Add(key, value);
            return true;
        }
    }
}
