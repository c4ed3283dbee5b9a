/*
 * Comparer that never reports two keys as equal, so sorted collections accept duplicate keys.
 */
using System;
using System.Collections.Generic;

namespace Assets.Externals.Telriren.UnityUtils.Collections {
    public class DuplicateKeyComparer<TKey> : IComparer<TKey> where TKey : IComparable {
        public int Compare(TKey x, TKey y) {
            int result = x.CompareTo(y);
            // Equal keys sort as greater, so a key never compares equal, not even to itself.
            if (result == 0) {
                return 1;
            }

            return result;
        }
    }
}
