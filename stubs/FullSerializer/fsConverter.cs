// Replacement of FullSerializer's fsConverter: the base of converters between one kind of object and fsData.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace FullSerializer
{
	public abstract class fsConverter
	{
		/// <summary>The serializer that uses this converter; set by AddConverter or when created from an override type.</summary>
		public fsSerializer Serializer;

		public abstract bool CanProcess(Type type);

		public abstract fsResult TrySerialize(object instance, out fsData serialized, Type storageType);

		public abstract fsResult TryDeserialize(fsData data, ref object instance, Type storageType);

		/// <summary>
		/// A new instance to read into: the parameterless constructor (public or not), else an uninitialized object;
		/// null for strings, arrays, abstract types and interfaces.
		/// </summary>
		public virtual object CreateInstance(fsData data, Type storageType)
		{
			if (storageType.IsValueType)
			{
				return Activator.CreateInstance(storageType);
			}
			if (storageType == typeof(string) || storageType.IsArray || storageType.IsAbstract || storageType.IsInterface)
			{
				return null;
			}
			var ctor = storageType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : FormatterServices.GetUninitializedObject(storageType);
		}

		protected fsResult CheckType(fsData data, fsDataType type)
		{
			return data.Type == type ? fsResult.Success : FailExpectedType(data, type);
		}

		protected fsResult CheckKey(fsData data, string key, out fsData subitem)
		{
			subitem = null;
			if (!data.IsDictionary)
			{
				return FailExpectedType(data, fsDataType.Object);
			}
			return data.AsDictionary.TryGetValue(key, out subitem) ? fsResult.Success : fsResult.Fail($"{GetType().Name} requires a <{key}> key in {data}");
		}

		protected fsResult FailExpectedType(fsData data, params fsDataType[] types)
		{
			return fsResult.Fail($"{GetType().Name} expected {string.Join(" or ", types.Select(t => t.ToString()))} but got {data.Type} in {data}");
		}
	}
}
