using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Telriren.UnityUtils.Architecture
{
	/// <summary>
	/// Clones of the prefab named by T's [ResourcesPath], loaded once.
	/// </summary>
	public static class ResourcesSingleton<T> where T : Component
	{
		private static T _prefab;

		private static T Prefab
		{
			get
			{
				if (_prefab == null)
				{
					var attribute = typeof(T).GetCustomAttribute<ResourcesPathAttribute>(true);
					if (attribute == null)
					{
						throw new InvalidOperationException(typeof(T).Name + " has no [ResourcesPath]");
					}
					var prefab = Resources.Load<GameObject>(attribute.Path);
					_prefab = prefab != null ? prefab.GetComponent<T>() : null;
					if (_prefab == null)
					{
						throw new InvalidOperationException("No " + typeof(T).Name + " prefab at Resources/" + attribute.Path);
					}
				}
				return _prefab;
			}
		}

		/// <summary>
		/// A new clone of the prefab under parent (at the root when parent is null).
		/// </summary>
		public static T Instantiate(Transform parent)
		{
			return parent == null ? Object.Instantiate(Prefab) : Object.Instantiate(Prefab, parent);
		}
	}
}
