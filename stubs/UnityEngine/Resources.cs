// Stand-in for Unity's Resources and TextAsset: assets read from the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] _bytes;

		internal TextAsset(byte[] bytes)
		{
			_bytes = bytes;
		}

		public string text => Encoding.UTF8.GetString(_bytes);

		public byte[] bytes => _bytes;

		public override string ToString() => text;
	}

	public static class Resources
	{
		private static readonly Dictionary<(string, Type), Object> _cache = new Dictionary<(string, Type), Object>();

		internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static void ClearCache() => _cache.Clear();

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		/// <summary>
		/// A GameObject (or a component of its root) from &lt;path&gt;.layout, a TextAsset from .txt/.json/.xml/.bytes; other
		/// asset types load through their own static LoadFromResources(string pathWithoutExtension) method. Null if missing.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			var key = (path, type);
			if (_cache.TryGetValue(key, out var cached) && cached)
			{
				return cached;
			}
			var file = Path.Combine(Root, path);
			Object asset = null;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || (type == typeof(Object) && File.Exists(file + ".layout")))
			{
				var go = LoadPrefab(path);
				asset = go == null || type == typeof(GameObject) || type == typeof(Object) ? (Object)go : go.GetComponent(type);
			}
			else if (type == typeof(TextAsset) || type == typeof(Object))
			{
				// Only these four extensions are tried. Unity also imports files such as .csv,
				// .yaml, .html and .htm as TextAssets, and this stub does not find them.
				foreach (var extension in new[] { ".txt", ".json", ".xml", ".bytes" })
				{
					if (File.Exists(file + extension))
					{
						asset = new TextAsset(File.ReadAllBytes(file + extension)) { name = Path.GetFileName(path) };
						break;
					}
				}
			}
			else
			{
				var loader = type.GetMethod("LoadFromResources", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
				asset = (Object)loader?.Invoke(null, new object[] { file });
			}
			if (asset != null)
			{
				_cache[key] = asset;
			}
			return asset;
		}

		private static GameObject LoadPrefab(string path)
		{
			var key = (path, typeof(GameObject));
			if (_cache.TryGetValue(key, out var cached) && cached)
			{
				return (GameObject)cached;
			}
			if (!File.Exists(Path.Combine(Root, path + ".layout")))
			{
				return null;
			}
			var roots = LayoutLoader.LoadResource(path);
			if (roots.Count != 1)
			{
				// A layout with no root or with several roots throws here. A Unity prefab always
				// has exactly one root.
				throw new InvalidDataException(path + ".layout: a prefab layout needs exactly one root object");
			}
			_cache[key] = roots[0];
			return roots[0];
		}
	}
}
