// Replacement of FullSerializer's collection converters: lists (IList) and arrays as JSON arrays.
using System;
using System.Collections;
using System.Collections.Generic;

namespace FullSerializer.Internal
{
	internal class fsListConverter : fsConverter
	{
		public override bool CanProcess(Type type)
		{
			// Only arrays and IList types are taken here, whereas FullSerializer's own enumerable
			// converter also takes other collections that have an Add method.
			return type.IsArray || typeof(IList).IsAssignableFrom(type);
		}

		public override fsResult TrySerialize(object instance, out fsData serialized, Type storageType)
		{
			var items = (IList) instance;
			serialized = fsData.CreateList(items.Count);
			var result = fsResult.Success;
			var itemType = ItemType(instance.GetType());
			foreach (var item in items)
			{
				if ((result += Serializer.TrySerialize(itemType, item, out var itemData)).Failed)
				{
					return result;
				}
				serialized.AsList.Add(itemData);
			}
			return result;
		}

		public override fsResult TryDeserialize(fsData data, ref object instance, Type storageType)
		{
			var result = CheckType(data, fsDataType.Array);
			if (result.Failed)
			{
				return result;
			}
			var itemType = ItemType(storageType);
			var items = storageType.IsArray ? new List<object>() : (IList) instance;
			items.Clear();
			foreach (var itemData in data.AsList)
			{
				object item = null;
				if ((result += Serializer.TryDeserialize(itemData, itemType, ref item)).Failed)
				{
					return result;
				}
				items.Add(item);
			}
			if (storageType.IsArray)
			{
				var array = Array.CreateInstance(itemType, items.Count);
				items.CopyTo(array, 0);
				instance = array;
			}
			return result;
		}

		private static Type ItemType(Type type)
		{
			return type.GetElementType() ?? fsReflectionUtility.GetInterface(type, typeof(IList<>))?.GetGenericArguments()[0] ?? typeof(object);
		}
	}
}
