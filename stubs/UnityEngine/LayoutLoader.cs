// Stand-in for Unity's prefab and scene files: reads layout files (Resources/*.layout) into trees of GameObjects.
//
// Layout format: plain UTF-8 text; lines starting with '#' and blank lines are skipped.
//   Main inactive layer=5                  an object line: the name (quoted if it has spaces), then optional
//                                          `inactive` and `layer=N`; a child is indented two spaces more than its parent
//     + RectTransform sizeDelta=1024,600   a component line, two spaces deeper than its object: `+ TypeName member=value...`
//     Bar < Prefabs/LoadingBar             an include: a clone of the layout at that Resources path, as a child named Bar;
//                                          component lines under it set its root's components (the n-th line of a type
//                                          sets the n-th component of that type, else adds one), object lines under it
//                                          name its existing children, or add new ones.
// TypeName: a full name, or a short name in UnityEngine, UnityEngine.UI, UnityEngine.EventSystems, else a unique short
// name across loaded assemblies. A GameObject has a Transform; `+ RectTransform` replaces it.
// member: a field (public, or with [SerializeField], base classes included) or a property with a setter;
// `a.b=v` sets a member of a struct or object member.
// value: a number; true/false; null; "text" (escapes \" \\ \n \t; a bare word is a text too); x,y / x,y,z / x,y,z,w for
// Vector2/3/4, Quaternion and Rect (x,y,w,h); #rrggbb or #rrggbbaa for Color/Color32; an enum member (flags joined by |);
// @path an object of the same layout by its path from the layout's root (@. the root itself), handed as the GameObject,
// its Transform or its first component of the member's type; [a;b;c] a list or array; res:Path an asset loaded with
// Resources.Load for the member's type. Values are set once the whole tree is built; the objects are a prefab asset,
// outside the scene (no messages) until instantiated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	internal static class LayoutLoader
	{
		private sealed class Node
		{
			public GameObject Go;
			public bool Included;
			public readonly Dictionary<Type, int> Seen = new Dictionary<Type, int>();
		}

		private static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
		private static Dictionary<string, List<Type>> _shortNames;

		public static List<GameObject> LoadResource(string path)
		{
			var file = Path.Combine(Resources.Root, path + ".layout");
			if (!File.Exists(file))
			{
				throw new FileNotFoundException("No layout at Resources/" + path + ".layout", file);
			}
			return Load(file);
		}

		public static List<GameObject> Load(string file)
		{
			var lines = File.ReadAllLines(file);
			var roots = new List<GameObject>();
			var stack = new List<Node>();
			var sets = new List<(Component, string, string, GameObject, int)>();
			for (var i = 0; i < lines.Length; i++)
			{
				var text = lines[i].TrimEnd();
				var trimmed = text.TrimStart(' ');
				if (trimmed.Length == 0 || trimmed[0] == '#')
				{
					continue;
				}
				var indent = text.Length - trimmed.Length;
				if (indent % 2 != 0 || trimmed[0] == '\t')
				{
					throw Error(file, i, "indent by two spaces");
				}
				var depth = indent / 2;
				if (trimmed[0] == '+')
				{
					if (depth == 0 || depth > stack.Count)
					{
						throw Error(file, i, "a component line needs an object line above it, two spaces less indented");
					}
					var node = stack[depth - 1];
					var tokens = Tokenize(trimmed.Substring(1));
					var type = FindType(tokens[0]) ?? throw Error(file, i, "unknown component type " + tokens[0]);
					node.Seen.TryGetValue(type, out var index);
					node.Seen[type] = index + 1;
					var existing = node.Go.Components.FindAll(c => c.GetType() == type);
					var component = index < existing.Count ? existing[index] : node.Go.AddComponent(type);
					foreach (var token in tokens.Skip(1))
					{
						var eq = token.IndexOf('=');
						if (eq <= 0)
						{
							throw Error(file, i, "expected member=value, found " + token);
						}
						sets.Add((component, token.Substring(0, eq), token.Substring(eq + 1), node.Go.transform.root.gameObject, i));
					}
					continue;
				}
				if (depth > stack.Count)
				{
					throw Error(file, i, "an object line indented more than one level below its parent");
				}
				stack.RemoveRange(depth, stack.Count - depth);
				var parent = depth > 0 ? stack[depth - 1] : null;
				var words = Tokenize(trimmed);
				var name = Unquote(words[0]);
				var next = new Node();
				var options = 1;
				if (words.Count > 2 && words[1] == "<")
				{
					var prefab = Resources.Load<GameObject>(words[2]) ?? throw Error(file, i, "no layout at Resources/" + words[2]);
					next.Go = Object.CloneTree(prefab, new Dictionary<Object, Object>());
					next.Go.name = name;
					next.Included = true;
					options = 3;
				}
				else if (parent != null && parent.Included && parent.Go.transform.Find(name) is Transform found)
				{
					next.Go = found.gameObject;
					next.Included = true;
				}
				else
				{
					next.Go = GameObject.CreateBare(name);
					next.Go.AddComponentInternal(new Transform());
				}
				if (next.Go.transform.parent == null)
				{
					next.Go.transform.Attach(parent?.Go.transform, null);
				}
				if (parent == null)
				{
					roots.Add(next.Go);
				}
				foreach (var word in words.Skip(options))
				{
					if (word == "inactive" || word == "active")
					{
						next.Go.SetActive(word == "active");
					}
					else if (word.StartsWith("layer=") && int.TryParse(word.Substring(6), out var layer))
					{
						next.Go.layer = layer;
					}
					else
					{
						throw Error(file, i, "unknown object option " + word);
					}
				}
				stack.Add(next);
			}
			foreach (var (component, member, value, root, line) in sets)
			{
				try
				{
					SetMember(component, member, value, root);
				}
				catch (Exception e) when (!(e is InvalidDataException))
				{
					throw Error(file, line, component.GetType().Name + "." + member + ": " + e.Message);
				}
			}
			return roots;
		}

		private static Exception Error(string file, int line, string message) => new InvalidDataException(file + ":" + (line + 1) + ": " + message);

		private static void SetMember(object target, string path, string value, GameObject root)
		{
			var dot = path.IndexOf('.');
			var head = dot < 0 ? path : path.Substring(0, dot);
			var type = target.GetType();
			FieldInfo field = null;
			PropertyInfo property = null;
			for (var t = type; t != null && field == null && property == null; t = t.BaseType)
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				field = t.GetField(head, flags);
				if (field != null && !field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
				{
					field = null;
				}
				property = field == null ? t.GetProperty(head, flags) : null;
				if (property != null && property.SetMethod == null)
				{
					property = null;
				}
			}
			if (field == null && property == null)
			{
				throw new MissingMemberException("unknown member " + head + " of " + type.FullName);
			}
			var memberType = field?.FieldType ?? property.PropertyType;
			object result;
			if (dot < 0)
			{
				result = Convert(value, memberType, root);
			}
			else
			{
				result = field != null ? field.GetValue(target) : property.GetValue(target);
				result = result ?? Activator.CreateInstance(memberType, true);
				SetMember(result, path.Substring(dot + 1), value, root);
			}
			if (field != null)
			{
				field.SetValue(target, result);
			}
			else
			{
				property.SetValue(target, result);
			}
		}

		private static object Convert(string value, Type type, GameObject root)
		{
			type = Nullable.GetUnderlyingType(type) ?? type;
			if (value == "null")
			{
				return null;
			}
			if (value.StartsWith("@"))
			{
				var path = value.Substring(1);
				var go = path == "." ? root : root.transform.Find(path)?.gameObject ?? throw new ArgumentException("no object at " + value);
				if (type == typeof(GameObject) || type == typeof(Object))
				{
					return go;
				}
				return (typeof(Transform).IsAssignableFrom(type) ? go.transform : (object)go.GetComponent(type)) is object found && type.IsInstanceOfType(found)
					? found
					: throw new ArgumentException(value + " has no " + type.Name);
			}
			if (value.StartsWith("res:"))
			{
				return Resources.Load(value.Substring(4), type) ?? throw new ArgumentException("no resource " + value);
			}
			var isList = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
			if (type.IsArray || isList)
			{
				if (!value.StartsWith("[") || !value.EndsWith("]"))
				{
					throw new FormatException("a list is written [a;b;c]");
				}
				var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				var items = Split(value.Substring(1, value.Length - 2), ';').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
				var array = Array.CreateInstance(element, items.Count);
				for (var i = 0; i < items.Count; i++)
				{
					array.SetValue(Convert(items[i], element, root), i);
				}
				return type.IsArray ? array : Activator.CreateInstance(type, array);
			}
			if (type == typeof(string))
			{
				return Unquote(value);
			}
			if (type.IsEnum)
			{
				long bits = 0;
				foreach (var part in value.Split('|'))
				{
					bits |= System.Convert.ToInt64(Enum.Parse(type, part.Trim()));
				}
				return Enum.ToObject(type, bits);
			}
			if (type == typeof(Color) || type == typeof(Color32))
			{
				var hex = value.TrimStart('#');
				if (hex.Length != 6 && hex.Length != 8)
				{
					throw new FormatException("a colour is written #rrggbb or #rrggbbaa");
				}
				Func<int, float> part = i => i < hex.Length ? int.Parse(hex.Substring(i, 2), NumberStyles.HexNumber) / 255f : 1f;
				var color = new Color(part(0), part(2), part(4), part(6));
				return type == typeof(Color) ? (object)color : (Color32)color;
			}
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Quaternion) || type == typeof(Rect))
			{
				var f = value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				float F(int i) => i < f.Length ? f[i] : 0;
				if (type == typeof(Vector2))
				{
					return new Vector2(F(0), F(1));
				}
				if (type == typeof(Vector3))
				{
					return new Vector3(F(0), F(1), F(2));
				}
				if (type == typeof(Vector4))
				{
					return new Vector4(F(0), F(1), F(2), F(3));
				}
				return type == typeof(Rect) ? (object)new Rect(F(0), F(1), F(2), F(3)) : new Quaternion(F(0), F(1), F(2), F(3));
			}
			if (type == typeof(bool))
			{
				return bool.Parse(value);
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			throw new FormatException("cannot read " + value + " as " + type.Name);
		}

		private static string Unquote(string s)
		{
			if (s.Length < 2 || s[0] != '"' || s[s.Length - 1] != '"')
			{
				return s;
			}
			var sb = new StringBuilder();
			for (var i = 1; i < s.Length - 1; i++)
			{
				var c = s[i];
				if (c == '\\' && i + 1 < s.Length - 1)
				{
					c = s[++i];
					c = c == 'n' ? '\n' : c == 't' ? '\t' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		private static List<string> Tokenize(string s) => Split(s, ' ').Where(t => t.Length > 0).ToList();

		/// <summary>Splits at sep outside quotes and brackets.</summary>
		private static List<string> Split(string s, char sep)
		{
			var parts = new List<string>();
			var sb = new StringBuilder();
			var quoted = false;
			var depth = 0;
			for (var i = 0; i < s.Length; i++)
			{
				var c = s[i];
				if (quoted)
				{
					sb.Append(c);
					if (c == '\\' && i + 1 < s.Length)
					{
						sb.Append(s[++i]);
					}
					else if (c == '"')
					{
						quoted = false;
					}
					continue;
				}
				if (c == sep && depth == 0)
				{
					parts.Add(sb.ToString());
					sb.Clear();
					continue;
				}
				quoted = c == '"';
				depth += c == '[' ? 1 : c == ']' ? -1 : 0;
				sb.Append(c);
			}
			parts.Add(sb.ToString());
			return parts;
		}

		private static Type FindType(string name)
		{
			lock (_types)
			{
				if (_types.TryGetValue(name, out var type))
				{
					return type;
				}
				type = Lookup(name);
				if (type == null)
				{
					LoadReferencedAssemblies();
					type = Lookup(name);
				}
				if (type == null && _shortNames == null)
				{
					_shortNames = new Dictionary<string, List<Type>>();
					foreach (var t in AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).Where(t => typeof(Component).IsAssignableFrom(t)))
					{
						if (!_shortNames.TryGetValue(t.Name, out var list))
						{
							_shortNames[t.Name] = list = new List<Type>();
						}
						list.Add(t);
					}
				}
				if (type == null && _shortNames.TryGetValue(name, out var candidates) && candidates.Count == 1)
				{
					type = candidates[0];
				}
				if (type != null && !typeof(Component).IsAssignableFrom(type))
				{
					type = null;
				}
				return _types[name] = type;
			}
		}

		private static Type Lookup(string name)
		{
			foreach (var prefix in new[] { "UnityEngine.", "UnityEngine.UI.", "UnityEngine.EventSystems." })
			{
				var type = typeof(Object).Assembly.GetType(prefix + name);
				if (type != null)
				{
					return type;
				}
			}
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
		}

		private static IEnumerable<Type> Types(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return e.Types.Where(t => t != null);
			}
		}

		private static bool _referencesLoaded;

		private static void LoadReferencedAssemblies()
		{
			if (_referencesLoaded)
			{
				return;
			}
			_referencesLoaded = true;
			var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			var seen = new HashSet<string>(queue.Select(a => a.GetName().Name));
			while (queue.Count > 0)
			{
				foreach (var reference in queue.Dequeue().GetReferencedAssemblies())
				{
					if (seen.Add(reference.Name) && !reference.Name.StartsWith("System") && !reference.Name.StartsWith("Microsoft"))
					{
						try
						{
							queue.Enqueue(Assembly.Load(reference));
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}
	}
}
