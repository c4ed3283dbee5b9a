/*
 * Binary search over any IList<T> already sorted by the given comparer. It returns the index of a
 * match, or the bitwise complement of the slot where the value would go. The shorter overloads
 * pass in the whole list and the default comparer, then call the range-checked version.
 */
using System;
using System.Collections.Generic;

namespace Externals.Telriren.UnityUtils.Extensions
{
    public static class BinarySearchExtensions
    {
        public static int BinarySearch<T>(this IList<T> list, int index, int length, T value, IComparer<T> comparer)
        {
            if (list == null)
                throw new ArgumentNullException("list");
            if (index < 0 || length < 0)
                throw new ArgumentOutOfRangeException(index < 0 ? "index" : "length");
            if (list.Count - index < length)
                throw new ArgumentException();

            var low = index;
            var high = index + length - 1;
            while (low <= high)
            {
                // Taking low plus half the gap keeps low + high from overflowing int on very large
                // ranges.
                var center = low + ((high - low) >> 1);
                var compare = comparer.Compare(list[center], value);
                if (compare == 0)
                    return center;
                if (compare < 0)
                    low = center + 1;
                else
                    high = center - 1;
            }
            // On a miss, low is the first slot holding a greater element: searching 25 in [10, 20,
            // 30] ends with low 2 and returns -3. With duplicates, any matching index may come
            // back.
            return ~low;
        }

        public static int BinarySearch<T>(this IList<T> list, T value, IComparer<T> comparer)
        {
            return list.BinarySearch(0, list.Count, value, comparer);
        }

        public static int BinarySearch<T>(this IList<T> list, T value) where T : IComparable<T>
        {
            return list.BinarySearch(value, Comparer<T>.Default);
        }
    }
}
