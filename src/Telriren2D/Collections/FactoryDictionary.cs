using System;
using System.Collections.Generic;

namespace Telriren2D.Collections
{
	/// <summary>
	/// A dictionary that makes a missing value with its factory on GetOrCreate.
	/// </summary>
	public class FactoryDictionary<TKey, TValue> : Dictionary<TKey, TValue>
	{
		private readonly Func<TKey, TValue> _factory;

		public FactoryDictionary(Func<TKey, TValue> factory)
		{
			_factory = factory;
		}

		public TValue GetOrCreate(TKey key)
		{
			TValue value;
			if (!TryGetValue(key, out value))
			{
				value = _factory(key);
				Add(key, value);
			}
			return value;
		}

		/// <summary>
		/// The value, or default when the key is absent.
		/// </summary>
		public TValue TryGetValue(TKey key)
		{
			TValue value;
			TryGetValue(key, out value);
			return value;
		}
	}
}
