/*
 * Finds where a key sits among a SortedList's keys, using the list's own comparer and the binary
 * search extension. From that slot it picks the value just before or just after the key.
 */
using System.Collections.Generic;

namespace Externals.Telriren.UnityUtils.Extensions
{
    public static class SortedListExtensions
    {
        public static int GetInsertIndex<TKey, TValue>(this SortedList<TKey, TValue> list, TKey key)
        {
            bool inList;
            return list.GetInsertIndex(key, out inList);
        }

        public static int GetInsertIndex<TKey, TValue>(this SortedList<TKey, TValue> list, TKey key, out bool inList)
        {
            var index = list.Keys.BinarySearch(0, list.Count, key, list.Comparer);
            inList = index >= 0;
            // A miss comes back complemented; undoing it gives the insert slot, which can equal
            // Count.
            if (!inList)
                index = ~index;
            return index;
        }

        public static TValue GetPrevious<TKey, TValue>(this SortedList<TKey, TValue> list, TKey key)
        {
            var index = list.GetInsertIndex(key);
            // With keys 1, 3, 5, key 3 gives the value of key 1 and key 4 gives that of key 3. Key
            // 1 or smaller gives default.
            return index == 0 ? default(TValue) : list.Values[index - 1];
        }

        public static TValue GetNext<TKey, TValue>(this SortedList<TKey, TValue> list, TKey key)
        {
            bool inList;
            var index = list.GetInsertIndex(key, out inList);
            // A found key is stepped past so the next strictly greater key is used. With keys 1,
            // 3, 5, key 3 gives the value of 5, and key 5 or larger gives default.
            if (inList)
                index++;
            return index == list.Count ? default(TValue) : list.Values[index];
        }
    }
}
