using System;
using System.Collections.Generic;

namespace Assets.Telriren.UnityUtils.Extensions
{
	public static class CollectionExtensions
	{
		public static bool IsEmpty<T>(this IEnumerable<T> enumerable)
		{
			using (var enumerator = enumerable.GetEnumerator())
			{
				return !enumerator.MoveNext();
			}
		}

		public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
		{
			return enumerable == null || enumerable.IsEmpty();
		}

		public static bool Contains<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate)
		{
			foreach (var item in enumerable)
			{
				if (predicate(item))
				{
					return true;
				}
			}

			return false;
		}

		public static T First<T>(this IList<T> list)
		{
			return list[0];
		}

		/// <summary>
		/// The first element with the greatest key, together with that key; null when the
		/// sequence is empty.
		/// </summary>
		public static (T Element, TKey Value)? MaxBy<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector)
			where TKey : IComparable<TKey>
		{
			(T Element, TKey Value)? result = null;
			foreach (var item in enumerable)
			{
				var value = selector(item);
				if (result == null || value.CompareTo(result.Value.Value) > 0)
				{
					result = (item, value);
				}
			}

			return result;
		}

		/// <summary>
		/// Enumerates the list from its last item to its first.
		/// </summary>
		public static IEnumerable<T> ReverseForEach<T>(this IList<T> list)
		{
			for (var i = list.Count - 1; i >= 0; i--)
			{
				yield return list[i];
			}
		}

		/// <summary>
		/// The value under the key, or the type's default when the key is absent.
		/// </summary>
		public static TValue TryGetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
		{
			dictionary.TryGetValue(key, out var value);
			return value;
		}
	}
}
