/*
 * Serializes string-keyed object dictionaries so that simple values come back as plain CLR values.
 * On write, each primitive, enum or string value is serialized with its own runtime type and every
 * other value against object; all-string keys give a JSON object, and any other key gives a list
 * of Key/Value pairs. On read, a non-object value goes through the primitive converter with the
 * CLR type matching its JSON kind, while a nested object uses the dictionary's value type. Both
 * directions stop at the first failing entry and return the results gathered so far.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FullSerializer;
using FullSerializer.Internal;
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Brabedex.Scripts.Serialization.Converters
{
	/// <summary>
	/// Converter for "Properties" that automatically fills gaps around serialized types.
	/// We need this because "Properties" are simple dictionary but when we've serialized primitives in it they deserialize as JsonData and it's not desired.
	/// </summary>
	public class PropertiesDictionaryConverter : fsDictionaryConverter
	{
		/// <summary>
		/// Claims both Dictionary&lt;string, object&gt; and Properties, so every member of either
		/// type goes through this converter.
		/// </summary>
		public override bool CanProcess(Type type)
		{
			return (typeof(Dictionary<string, object>) == type) || (typeof(Properties) == type);
		}

		public override fsResult TrySerialize(object instance_, out fsData serialized, Type storageType)
		{
			serialized = fsData.Null;
			fsResult success = fsResult.Success;
			IDictionary instance = (IDictionary)instance_;
			Type keyStorageType, valueStorageType;
			GetKeyValueTypes(instance.GetType(), out keyStorageType, out valueStorageType);

			// Try to see if all of the keys are string-convertible. If they are,
			// then we can just use a JsonDictionary. Otherwise, we need to use a
			// list.
			var enumerator = instance.GetEnumerator();
			bool nonStringKeys = false;

			var serializedKeys = new List<fsData>(instance.Count);
			var serializedValues = new List<fsData>(instance.Count);
			while (enumerator.MoveNext())
			{
				fsData serializedKeyData, serializedValueData;

				var currentSerializeResults = Serializer.TrySerialize(keyStorageType,
					enumerator.Key, out serializedKeyData);
				// Results are accumulated so warnings from earlier entries survive; on the first
				// failure, serialized is still Null.
				success += currentSerializeResults;
				if (currentSerializeResults.Failed)
				{
					return success;
				}

				Type valueType = enumerator.Value?.GetType() ?? typeof(object);

				// Only primitives, enums and strings keep their own type, so an int 317 is written
				// as the bare number 317. Anything else, such as a color struct, is written
				// against object so the serializer records its concrete type next to its fields.
				if (!valueType.IsPrimitive && !valueType.IsEnum && valueType != typeof(string))
				{
					valueType = typeof(object);
				}

				currentSerializeResults = Serializer.TrySerialize(valueType,
					enumerator.Value, out serializedValueData);
				success += currentSerializeResults;
				if (currentSerializeResults.Failed)
				{
					return success;
				}

				serializedKeys.Add(serializedKeyData);
				serializedValues.Add(serializedValueData);
				// A single non-string key switches the whole output to the list form.
				nonStringKeys |= (serializedKeyData.IsString == false);
			}

			if (nonStringKeys == false)
			{
				serialized = fsData.CreateDictionary();
				var dict = serialized.AsDictionary;
				for (int i = 0; i < serializedKeys.Count; ++i)
				{
					var serializedKeyData = serializedKeys[i];
					var serializedValueData = serializedValues[i];

					dict[serializedKeyData.AsString] = serializedValueData;
				}
			}
			else
			{
				// Each entry becomes {"Key": ..., "Value": ...}, which is the shape that
				// TryDeserialize's list branch checks for.
				serialized = fsData.CreateList(serializedKeys.Count);
				var list = serialized.AsList;
				for (int i = 0; i < serializedKeys.Count; ++i)
				{
					var serializedKeyData = serializedKeys[i];
					var serializedValueData = serializedValues[i];

					var pair = new Dictionary<string, fsData>();
					pair["Key"] = serializedKeyData;
					pair["Value"] = serializedValueData;

					list.Add(new fsData(pair));
				}
			}

			return success;
		}

		/// <summary>
		/// Fills the instance passed in rather than creating one, so instance_ must already be a
		/// dictionary; entries are added to whatever it already holds.
		/// </summary>
		public override fsResult TryDeserialize(fsData data, ref object instance_, Type storageType)
		{
			IDictionary instance = (IDictionary)instance_;
			var result = fsResult.Success;

			Type keyStorageType, valueStorageType;
			GetKeyValueTypes(instance.GetType(), out keyStorageType, out valueStorageType);

			if (data.IsList)
			{
				var serializedData = data.AsList;
				for (int i = 0; i < serializedData.Count; ++i)
				{
					var entryData = serializedData[i];
					fsResult localResult;
					// Each list element must be an object with both Key and Value, and a missing
					// piece fails the whole read.
					if ((localResult = CheckType(entryData, fsDataType.Object)).Failed)
					{
						return result += localResult;
					}
					fsData keyData, valueData;
					if ((localResult = CheckKey(entryData, "Key", out keyData)).Failed)
					{
						return result += localResult;
					}
					if ((localResult = CheckKey(entryData, "Value", out valueData)).Failed)
					{
						return result += localResult;
					}

					if (DeserializeEntry(keyData, keyStorageType, valueData, valueStorageType, instance, ref result))
					{
						return result;
					}
				}
			}
			else if (data.IsDictionary)
			{
				var serializedData = data.AsDictionary;

				foreach (var entry in serializedData)
				{
					// Reserved keys such as the serializer's "$type" metadata are not entries, so
					// they are skipped.
					if (fsSerializer.IsReservedKeyword(entry.Key))
					{
						continue;
					}

					var keyData = new fsData(entry.Key);
					var valueData = entry.Value;

					if (DeserializeEntry(keyData, keyStorageType, valueData, valueStorageType, instance, ref result))
					{
						return result;
					}
				}
			}
			else
			{
				return FailExpectedType(data, fsDataType.Array, fsDataType.Object);
			}

			return result;
		}

		/// <summary>
		/// Returns true to tell the caller to stop, and false once the entry has been added; errors
		/// go into result by reference.
		/// </summary>
		private bool DeserializeEntry(fsData keyData, Type keyStorageType, fsData valueData, Type valueStorageType, IDictionary instance, ref fsResult result)
		{
			object deserializedKey = null;
			object deserializedValue = null;

			fsResult localResult;
			if ((localResult = result += Serializer.TryDeserialize(keyData, keyStorageType, ref deserializedKey)).Failed)
			{
				return true;
			}

			// Non-object values ignore the declared value type because the JSON kind picks the CLR
			// type. So 317 reads back as a long and 1.5 as a double, not as an int or a float.
			if (!valueData.IsDictionary)
			{
				var dataType = valueData.Type;
				if ((localResult = result += Serializer.TryDeserialize(valueData, dataType.GetValueType(), typeof(fsPrimitiveConverter), ref deserializedValue)).Failed)
				{
					return true;
				}
			}
			else if ((localResult = result += Serializer.TryDeserialize(valueData, valueStorageType, ref deserializedValue)).Failed)
			{
				return true;
			}

			AddItemToDictionary(instance, deserializedKey, deserializedValue);
			return false;
		}

		/// <summary>
		/// When both key and value are set, the indexer is used, so a repeated key overwrites the
		/// earlier value instead of throwing.
		/// </summary>
		private fsResult AddItemToDictionary(IDictionary dictionary, object key, object value)
		{
			if ((key == null) || (value == null))
			{
				// if the key/value is null, we can't use .Add(object, object), so we have to manually add the key/value pair with the appropriate dictionary/key storage types
				var iCollectionType = fsReflectionUtility.GetInterface(dictionary.GetType(), typeof(ICollection<>));
				if (iCollectionType == null)
				{
					return fsResult.Warn($"{dictionary.GetType()} does not extend ICollection");
				}

				// Create an instance of KeyValuePair<K, V> and set key/value into the proper fields
				var storageKeyValuePair = Activator.CreateInstance(iCollectionType.GetGenericArguments()[0], key, value);

				// We can finally add it
				fsPortableReflection.GetFlattenedMethod(iCollectionType, "Add").Invoke(dictionary, new[] { storageKeyValuePair });
			}
			else
			{
				dictionary[key] = value;
			}
			return fsResult.Success;
		}

		/// <summary>
		/// For Dictionary&lt;string, object&gt; this gives string keys and object values.
		/// </summary>
		private static void GetKeyValueTypes(Type dictionaryType, out Type keyStorageType, out Type valueStorageType)
		{
			var interfaceType = fsReflectionUtility.GetInterface(dictionaryType, typeof(IDictionary<,>));
			if (interfaceType != null)
			{
				var genericArgs = interfaceType.GetGenericArguments();
				keyStorageType = genericArgs[0];
				valueStorageType = genericArgs[1];
				return;
			}

			// Fall back to loose typing.
			keyStorageType = typeof(object);
			valueStorageType = typeof(object);
		}
	}
}
