// Replacement of FullSerializer's fsSerializer: objects to fsData and back through converters and processors.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using FullSerializer.Internal;

namespace FullSerializer
{
	/// <summary>
	/// A value stored under a type other than its own (a base class, an interface, object) gets a "$type" entry with
	/// its type's full name; a value that is not a JSON object is then wrapped as {"$type": ..., "$content": value}.
	/// Converters are chosen by CanProcess: the added ones first, in the order added, then the built-in ones
	/// (primitives, strings, enums, DateTime, dictionaries, lists and arrays, then reflection).
	/// Instances are written in full each time: there is no "$id"/"$ref", so cycles fail.
	/// </summary>
	public class fsSerializer
	{
		public const string KeyType = "$type";
		public const string KeyContent = "$content";
		private const int MaxDepth = 200;

		private static readonly string[] ReservedKeywords = { "$ref", "$id", KeyType, "$version", KeyContent };
		private static readonly ConcurrentDictionary<string, Type> TypesByName = new ConcurrentDictionary<string, Type>();

		private readonly List<fsConverter> _converters = new List<fsConverter>();
		private readonly List<fsConverter> _builtInConverters;
		private readonly List<fsObjectProcessor> _processors = new List<fsObjectProcessor>();
		private readonly Dictionary<Type, fsConverter> _convertersByType = new Dictionary<Type, fsConverter>();
		private readonly Dictionary<Type, fsConverter> _overrideConverters = new Dictionary<Type, fsConverter>();
		private int _depth;

		public fsSerializer()
		{
			_builtInConverters = new List<fsConverter>
			{
				new fsPrimitiveConverter(), new fsDictionaryConverter(), new fsListConverter(), new fsReflectedConverter()
			};
			_builtInConverters.ForEach(c => c.Serializer = this);
		}

		public static bool IsReservedKeyword(string key)
		{
			return ReservedKeywords.Contains(key);
		}

		public void AddConverter(fsConverter converter)
		{
			// A converter already added to another serializer is silently moved to this one;
			// FullSerializer throws InvalidOperationException when a converter's Serializer is
			// already set.
			converter.Serializer = this;
			// Added converters are tried in the order added, so an earlier one wins;
			// FullSerializer inserts each new converter at the front, so there the latest one
			// added wins.
			_converters.Add(converter);
			_convertersByType.Clear();
		}

		/// <summary>Processors run in the order added, when serializing and when deserializing.</summary>
		public void AddProcessor(fsObjectProcessor processor)
		{
			_processors.Add(processor);
		}

		public fsResult TrySerialize<T>(T instance, out fsData data)
		{
			return TrySerialize(typeof(T), null, instance, out data);
		}

		public fsResult TrySerialize(Type storageType, object instance, out fsData data)
		{
			return TrySerialize(storageType, null, instance, out data);
		}

		public fsResult TrySerialize(Type storageType, Type overrideConverterType, object instance, out fsData data)
		{
			data = fsData.Null;
			// Null becomes JSON null with no processor called; FullSerializer still runs the
			// processors' before and after hooks for a null instance.
			if (instance == null)
			{
				return fsResult.Success;
			}
			if (_depth >= MaxDepth)
			{
				return fsResult.Fail($"Nesting deeper than {MaxDepth} at {instance.GetType()}: is there a cycle?");
			}
			var processors = GetProcessors(storageType);
			processors.ForEach(p => p.OnBeforeSerialize(storageType, instance));

			var instanceType = instance.GetType();
			var converter = GetConverter(instanceType, overrideConverterType);
			fsResult result;
			_depth++;
			try
			{
				result = converter.TrySerialize(instance, out data, instanceType);
			}
			finally
			{
				_depth--;
			}
			data = data ?? fsData.Null;
			if (result.Failed)
			{
				return result;
			}

			if (!data.IsNull && instanceType != storageType && !storageType.IsValueType && !instanceType.IsPrimitive && instanceType != typeof(string))
			{
				var dict = new Dictionary<string, fsData> { [KeyType] = new fsData(instanceType.FullName) };
				if (data.IsDictionary)
				{
					foreach (var entry in data.AsDictionary.Where(e => e.Key != KeyType))
					{
						dict[entry.Key] = entry.Value;
					}
				}
				else
				{
					dict[KeyContent] = data;
				}
				data = new fsData(dict);
			}

			// OnAfterSerialize runs in the order processors were added; FullSerializer runs it in
			// reverse order, so the first processor added sees the data last.
			foreach (var processor in processors)
			{
				processor.OnAfterSerialize(storageType, instance, ref data);
			}
			return result;
		}

		public fsResult TryDeserialize<T>(fsData data, ref T instance)
		{
			object result = instance;
			var r = TryDeserialize(data, typeof(T), null, ref result);
			if (r.Succeeded)
			{
				instance = (T) result;
			}
			return r;
		}

		public fsResult TryDeserialize(fsData data, Type storageType, ref object result)
		{
			return TryDeserialize(data, storageType, null, ref result);
		}

		/// <summary>JSON null gives null without calling a converter.</summary>
		public fsResult TryDeserialize(fsData data, Type storageType, Type overrideConverterType, ref object result)
		{
			if (data == null || data.IsNull)
			{
				result = null;
				return fsResult.Success;
			}
			if (_depth >= MaxDepth)
			{
				return fsResult.Fail($"Nesting deeper than {MaxDepth} at {storageType}");
			}
			var processors = GetProcessors(storageType);
			foreach (var processor in processors)
			{
				processor.OnBeforeDeserialize(ref data);
			}

			var r = fsResult.Success;
			var type = Nullable.GetUnderlyingType(storageType) ?? storageType;
			if (data.IsDictionary && data.AsDictionary.TryGetValue(KeyType, out var typeData))
			{
				var named = FindType(typeData.AsString);
				if (named == null)
				{
					r += fsResult.Warn($"Unknown type {typeData} (read as {type})");
				}
				else if (!type.IsAssignableFrom(named))
				{
					r += fsResult.Warn($"Type {named} is not a {type}; ignored");
				}
				else
				{
					type = named;
				}
				if (data.AsDictionary.TryGetValue(KeyContent, out var content))
				{
					data = content;
				}
			}
			if (type == typeof(object))
			{
				type = TypeOfData(data);
			}

			var converter = GetConverter(type, overrideConverterType);
			if (result == null || !type.IsInstanceOfType(result))
			{
				result = converter.CreateInstance(data, type);
			}
			_depth++;
			try
			{
				r += converter.TryDeserialize(data, ref result, type);
			}
			finally
			{
				_depth--;
			}
			foreach (var processor in processors)
			{
				processor.OnAfterDeserialize(storageType, result);
			}
			return r;
		}

		private List<fsObjectProcessor> GetProcessors(Type storageType)
		{
			return _processors.Where(p => p.CanProcess(storageType)).ToList();
		}

		private fsConverter GetConverter(Type type, Type overrideConverterType)
		{
			if (overrideConverterType != null)
			{
				if (!_overrideConverters.TryGetValue(overrideConverterType, out var created))
				{
					created = (fsConverter) Activator.CreateInstance(overrideConverterType);
					created.Serializer = this;
					_overrideConverters[overrideConverterType] = created;
				}
				return created;
			}
			if (!_convertersByType.TryGetValue(type, out var converter))
			{
				converter = _converters.Concat(_builtInConverters).First(c => c.CanProcess(type));
				_convertersByType[type] = converter;
			}
			return converter;
		}

		/// <summary>The type an untyped value is read as: by JSON kind.</summary>
		private static Type TypeOfData(fsData data)
		{
			switch (data.Type)
			{
				case fsDataType.Boolean: return typeof(bool);
				case fsDataType.Int64: return typeof(long);
				case fsDataType.Double: return typeof(double);
				case fsDataType.String: return typeof(string);
				case fsDataType.Array: return typeof(List<object>);
				default: return typeof(Dictionary<string, object>);
			}
		}

		/// <summary>A type by full (or assembly-qualified) name, in any loaded assembly.</summary>
		private static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			if (!TypesByName.TryGetValue(name, out var type))
			{
				try
				{
					type = Type.GetType(name, false)
						?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);
				}
				catch (ArgumentException)
				{
				}
				if (type != null)
				{
					TypesByName[name] = type;
				}
			}
			return type;
		}
	}
}
