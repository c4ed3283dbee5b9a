// Replacement of FullSerializer's fsReflectedConverter: an object as a JSON object of its serialized fields and properties.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace FullSerializer.Internal
{
	/// <summary>
	/// Serialized: public fields (readonly too) and public auto-properties with a setter, unless [fsIgnore] or
	/// [NonSerialized]; any other field or property with getter and setter only with [fsProperty]. The key is the
	/// member name; a key missing from the data leaves its member as it is.
	/// </summary>
	public class fsReflectedConverter : fsConverter
	{
		private static readonly ConcurrentDictionary<Type, Member[]> MembersByType = new ConcurrentDictionary<Type, Member[]>();

		/// <summary>
		/// Accepts every type, so as the last built-in converter it takes whatever no earlier
		/// converter took; FullSerializer's reflected converter turns down arrays and types that
		/// implement ICollection.
		/// </summary>
		public override bool CanProcess(Type type)
		{
			return true;
		}

		public override fsResult TrySerialize(object instance, out fsData serialized, Type storageType)
		{
			serialized = fsData.CreateDictionary();
			var result = fsResult.Success;
			foreach (var member in GetMembers(instance.GetType()))
			{
				var r = Serializer.TrySerialize(member.Type, member.Get(instance), out var data);
				result += r;
				if (r.Succeeded)
				{
					serialized.AsDictionary[member.Key] = data;
				}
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
			if (instance == null)
			{
				return fsResult.Fail($"Cannot create an instance of {storageType}");
			}
			var dict = data.AsDictionary;
			foreach (var member in GetMembers(instance.GetType()))
			{
				if (!dict.TryGetValue(member.Key, out var memberData))
				{
					continue;
				}
				var value = member.Get(instance);
				var r = Serializer.TryDeserialize(memberData, member.Type, ref value);
				result += r;
				if (r.Succeeded)
				{
					member.Set(instance, value);
				}
			}
			return result;
		}

		private static Member[] GetMembers(Type type)
		{
			return MembersByType.GetOrAdd(type, t =>
			{
				var hierarchy = new List<Type>();
				for (var c = t; c != null && c != typeof(object); c = c.BaseType)
				{
					hierarchy.Insert(0, c);
				}
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				var members = new List<Member>();
				foreach (var c in hierarchy)
				{
					foreach (var field in c.GetFields(flags))
					{
						if (IsSerialized(field, field.IsPublic && !field.IsNotSerialized && !field.Name.Contains("<")))
						{
							members.Add(new Member(field, field.FieldType, field.GetValue, field.SetValue));
						}
					}
					foreach (var property in c.GetProperties(flags))
					{
						if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0
							&& IsSerialized(property, property.GetMethod.IsPublic && property.GetMethod.IsDefined(typeof(CompilerGeneratedAttribute))))
						{
							members.Add(new Member(property, property.PropertyType, property.GetValue, property.SetValue));
						}
					}
				}
				return members.GroupBy(m => m.Key).Select(g => g.First()).ToArray();
			});
		}

		private static bool IsSerialized(MemberInfo member, bool byDefault)
		{
			return !member.IsDefined(typeof(fsIgnoreAttribute)) && (byDefault || member.IsDefined(typeof(fsPropertyAttribute)));
		}

		private sealed class Member
		{
			public readonly string Key;
			public readonly Type Type;
			public readonly Func<object, object> Get;
			public readonly Action<object, object> Set;

			public Member(MemberInfo info, Type type, Func<object, object> get, Action<object, object> set)
			{
				Key = info.Name;
				Type = type;
				Get = get;
				Set = set;
			}
		}
	}
}
