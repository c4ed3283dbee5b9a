// Stand-in for Unity's Object: names, instance ids, fake null, Destroy and Instantiate (deep clone with reference remapping).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		private static int _nextId;
		private int _id = --_nextId;
		private string _name = "";
		internal bool _destroyed;

		public string name
		{
			get => GetName();
			set => SetName(value);
		}

		public HideFlags hideFlags { get; set; }

		internal virtual string GetName() => _name;

		internal virtual void SetName(string value) => _name = value ?? "";

		public override string ToString() => name + " (" + GetType().FullName + ")";

		public override bool Equals(object other) => other is Object o ? this == o : other == null && !IsAlive(this);

		public override int GetHashCode() => _id;

		internal static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o._destroyed;

		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
			{
				return !IsAlive(a) && !IsAlive(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => IsAlive(o);

		/// <summary>Destroys the object at the end of the current frame (or after t seconds).</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (IsAlive(obj))
			{
				PlayerLoop.ScheduleDestroy(obj, t);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsAlive(obj))
			{
				obj.DestroyNow();
			}
		}

		internal virtual void DestroyNow() => _destroyed = true;

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (IsAlive(go))
			{
				// A child object moves its whole root to the kept scene here, whereas Unity
				// accepts only root objects (or components on them) and warns otherwise.
				SceneManager.MoveToDontDestroy(go.transform.root.gameObject);
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			var found = FindObjectsOfType(typeof(T));
			return found.Length > 0 ? (T)found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var root in SceneManager.AllRoots())
			{
				foreach (var go in root.Descendants(false))
				{
					if (type.IsInstanceOfType(go))
					{
						found.Add(go);
					}
					foreach (var c in go.Components)
					{
						if (type.IsInstanceOfType(c) && IsAlive(c))
						{
							found.Add(c);
						}
					}
				}
			}
			return found.ToArray();
		}

		/// <summary>Sends a message (by reflection, to awoken behaviours) to the components of an object in the scene.</summary>
		internal static void SendMessageToComponents(GameObject go, string message, params object[] args) => Messages.SendToObject(go, message, args);

		// Instantiate

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

		private static Object Clone(Object original, Transform parent)
		{
			if (!IsAlive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			var go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				// This copies every field, serialized or not, and keeps referenced objects shared,
				// whereas Unity's Instantiate copies only serialized data and duplicates it.
				var copy = (Object)original.MemberwiseClone();
				copy.SetIdAndName(original.name + "(Clone)");
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var clone = CloneTree(go, map);
			clone.name = go.name + "(Clone)";
			Place(clone, parent);
			return map[original];
		}

		/// <summary>Places a cloned tree under parent (or as a root of the scene, by default the active one) and wakes it.</summary>
		internal static GameObject Place(GameObject clone, Transform parent, SceneData scene = null)
		{
			clone.transform.Attach(parent, scene ?? SceneManager.ActiveData);
			clone.RefreshActive();
			return clone;
		}

		private void SetIdAndName(string n)
		{
			_id = --_nextId;
			_destroyed = false;
			name = n;
		}

		internal static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
		{
			var pairs = new List<KeyValuePair<Component, Component>>();
			var clone = CloneObjects(original, map, pairs);
			foreach (var pair in pairs)
			{
				CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
			}
			return clone;
		}

		private static GameObject CloneObjects(GameObject original, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var clone = GameObject.CreateBare(original.name);
			clone.CopyStateFrom(original);
			map[original] = clone;
			foreach (var c in original.Components)
			{
				if (!IsAlive(c))
				{
					continue;
				}
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.CopyStateFrom(c);
				clone.AddComponentInternal(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in original.transform)
			{
				CloneObjects(child.gameObject, map, pairs).transform.Attach(clone.transform, null);
			}
			return clone;
		}

		private static readonly Dictionary<Type, FieldInfo[]> _serializedFields = new Dictionary<Type, FieldInfo[]>();

		/// <summary>The fields Unity serialises: public ones without [NonSerialized], others with [SerializeField], base classes included.</summary>
		internal static FieldInfo[] SerializedFields(Type type)
		{
			lock (_serializedFields)
			{
				if (_serializedFields.TryGetValue(type, out var fields))
				{
					return fields;
				}
				var list = new List<FieldInfo>();
				for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				{
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsInitOnly && (f.IsPublic ? !f.IsNotSerialized : f.IsDefined(typeof(SerializeField), true)))
						{
							list.Add(f);
						}
					}
				}
				return _serializedFields[type] = list.ToArray();
			}
		}

		private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in SerializedFields(type))
			{
				if (TryCopy(f.GetValue(from), f.FieldType, map, depth, out var value))
				{
					f.SetValue(to, value);
				}
			}
		}

		private static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, int depth, out object copy)
		{
			copy = value;
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (value != null && map.TryGetValue((Object)value, out var mapped))
				{
					copy = mapped;
				}
				return true;
			}
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType)
			{
				return true;
			}
			if (depth > 10 || typeof(Delegate).IsAssignableFrom(type))
			{
				return false;
			}
			if (type.IsArray)
			{
				if (value == null)
				{
					return true;
				}
				var source = (Array)value;
				var element = type.GetElementType();
				var array = Array.CreateInstance(element, source.Length);
				for (var i = 0; i < source.Length; i++)
				{
					// An element that is itself an array or list is copied as well, though Unity's
					// serializer does not serialize nested arrays or lists.
					TryCopy(source.GetValue(i), element, map, depth + 1, out var item);
					array.SetValue(item, i);
				}
				copy = array;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				if (value == null)
				{
					return true;
				}
				var element = type.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value)
				{
					TryCopy(item, element, map, depth + 1, out var itemCopy);
					list.Add(itemCopy);
				}
				copy = list;
				return true;
			}
			if (!type.IsSerializable || type.IsAbstract || type.IsInterface || (type.Namespace ?? "").StartsWith("System"))
			{
				return false;
			}
			// A null field stays null here, whereas Unity's serializer fills it with a new
			// instance of the declared type.
			if (value == null)
			{
				return true;
			}
			// The copy keeps the value's runtime type, whereas Unity serializes such fields by
			// their declared type, so a derived object becomes its base type.
			var actual = value.GetType();
			copy = actual.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(actual, true)
				: FormatterServices.GetUninitializedObject(actual);
			CopyFields(value, copy, actual, map, depth + 1);
			return true;
		}
	}
}
