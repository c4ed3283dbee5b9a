/*
 * Small helpers on any object: wrapping a single item in a new list, and testing whether a boxed
 * value is one of the built-in numeric types.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Externals.Telriren.UnityUtils.Extensions {
    public static class ObjectExtensions {
        public static List<T> ToOneItemList<T>(this T item) {
            return new[] { item }.ToList();
        }

        /// <summary>
        /// Checks the runtime type, so a null value gives false, and char, bool and enums count as
        /// non-numeric.
        /// </summary>
        public static bool IsNumber(this object value) {
            return value is sbyte
                   || value is byte
                   || value is short
                   || value is ushort
                   || value is int
                   || value is uint
                   || value is long
                   || value is ulong
                   || value is float
                   || value is double
                   || value is decimal;
        }
    }
}
