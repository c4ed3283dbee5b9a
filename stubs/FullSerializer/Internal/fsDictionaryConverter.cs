// Replacement of FullSerializer's fsDictionaryConverter: a dictionary as a JSON object whose keys are the serialized keys' text.
using System;
using System.Collections;

namespace FullSerializer.Internal
{
	public class fsDictionaryConverter : fsConverter
	{
		public override bool CanProcess(Type type)
		{
			return typeof(IDictionary).IsAssignableFrom(type);
		}

		public override fsResult TrySerialize(object instance, out fsData serialized, Type storageType)
		{
			serialized = fsData.CreateDictionary();
			var result = fsResult.Success;
			GetTypes(instance.GetType(), out var keyType, out var valueType);
			var dict = serialized.AsDictionary;
			foreach (DictionaryEntry entry in (IDictionary) instance)
			{
				if ((result += Serializer.TrySerialize(keyType, entry.Key, out var key)).Failed)
				{
					return result;
				}
				// A key that does not serialize to text fails the whole dictionary here, whereas
				// FullSerializer's own converter writes such a dictionary as an array of Key and
				// Value objects and reads that form back.
				if (!key.IsString)
				{
					return result + fsResult.Fail($"Dictionary key {entry.Key} is not written as a string");
				}
				if ((result += Serializer.TrySerialize(valueType, entry.Value, out var value)).Failed)
				{
					return result;
				}
				dict[key.AsString] = value;
			}
			return result;
		}

		public override fsResult TryDeserialize(fsData data, ref object instance, Type storageType)
		{
			var result = CheckType(data, fsDataType.Object);
			if (result.Failed)
			{
				return result;
			}
			var dict = (IDictionary) instance;
			dict.Clear();
			GetTypes(dict.GetType(), out var keyType, out var valueType);
			foreach (var entry in data.AsDictionary)
			{
				if (fsSerializer.IsReservedKeyword(entry.Key))
				{
					continue;
				}
				object key = null, value = null;
				if ((result += Serializer.TryDeserialize(new fsData(entry.Key), keyType, ref key)).Failed
					|| (result += Serializer.TryDeserialize(entry.Value, valueType, ref value)).Failed)
				{
					return result;
				}
				dict[key] = value;
			}
			return result;
		}

		private static void GetTypes(Type type, out Type keyType, out Type valueType)
		{
			var args = fsReflectionUtility.GetInterface(type, typeof(System.Collections.Generic.IDictionary<,>))?.GetGenericArguments();
			keyType = args?[0] ?? typeof(object);
			valueType = args?[1] ?? typeof(object);
		}
	}
}
