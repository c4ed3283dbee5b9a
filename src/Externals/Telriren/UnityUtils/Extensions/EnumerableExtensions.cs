/*
 * Lets a possibly null sequence be looped over without a null check. SafeForEach returns the
 * sequence itself, or for null an empty struct enumerable whose enumerator yields no items.
 */
using System.Collections;
using System.Collections.Generic;

namespace Externals.Telriren.UnityUtils.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Enumerates enumerable returning empty enumerable if enumerable is <code>null</code>
        /// </summary>
        /// <typeparam name="T">type of enumerable elements</typeparam>
        /// <param name="enumerable">source enumerable</param>
        /// <returns>enumeration safe to <code>null</code> values</returns>
        public static IEnumerable<T> SafeForEach<T>(this IEnumerable<T> enumerable)
        {
            return enumerable ?? new BlankEnumerable<T>();
        }

        /// <summary>
        /// Each GetEnumerator call boxes a new BlankEnumerator, and neither struct holds any state.
        /// </summary>
        private struct BlankEnumerable<T> : IEnumerable<T>
        {
            public IEnumerator<T> GetEnumerator()
            {
                return new BlankEnumerator<T>();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        private struct BlankEnumerator<T> : IEnumerator<T>
        {
            public void Dispose()
            {
            }

            /// <summary>
            /// A foreach stops at once, so Current is never read there; read directly, it gives
            /// default(T).
            /// </summary>
            public bool MoveNext()
            {
                return false;
            }

            public void Reset()
            {
            }

            public T Current { get; }

            object IEnumerator.Current
            {
                get { return Current; }
            }
        }
    }
}
