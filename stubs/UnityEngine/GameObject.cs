// Stand-in for Unity's GameObject: components, activation (with the Awake/OnEnable/OnDisable life cycle) and lookups.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		private readonly List<Component> _components = new List<Component>();
		private Transform _transform;
		private bool _activeSelf = true;
		internal bool _live;
		internal SceneData _scene;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			AddComponentInternal(new Transform());
			_transform.Attach(null, SceneManager.ActiveData);
			RefreshActive();
			foreach (var type in components)
			{
				AddComponent(type);
			}
		}

		private GameObject(bool bare)
		{
		}

		/// <summary>An object outside every scene, without components (clones and layout assets start so).</summary>
		internal static GameObject CreateBare(string name) => new GameObject(true) { name = name };

		internal void CopyStateFrom(GameObject other)
		{
			_activeSelf = other._activeSelf;
			layer = other.layer;
			hideFlags = other.hideFlags;
		}

		internal List<Component> Components => _components;

		public Transform transform => _transform;

		/// <summary>
		/// Any int is stored as it is here, while Unity accepts only layers 0 to 31 and rejects
		/// other values with an error.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf => _activeSelf;

		public bool activeInHierarchy => _activeSelf && !_destroyed && (_transform?.parent == null || _transform.parent.gameObject.activeInHierarchy);


		private GameObject Root => _transform == null ? this : _transform.root.gameObject;

		internal bool InScene => Root._scene != null;

		public void SetActive(bool value)
		{
			if (_activeSelf != value)
			{
				_activeSelf = value;
				RefreshActive();
			}
		}

		/// <summary>Runs Awake/OnEnable or OnDisable where this object's activity in the scene changed, then for its children.</summary>
		internal void RefreshActive(bool destroying = false)
		{
			var live = !destroying && !_destroyed && InScene && activeInHierarchy;
			if (live == _live)
			{
				return;
			}
			_live = live;
			foreach (var c in _components.ToArray())
			{
				if (c is Behaviour b)
				{
					if (live)
					{
						if (!_live)
						{
							break;
						}
						b.Activate();
					}
					else
					{
						b.Deactivate();
					}
				}
			}
			foreach (var child in _transform.Children.ToArray())
			{
				child.gameObject.RefreshActive(destroying);
			}
		}

		internal override void DestroyNow()
		{
			if (_destroyed)
			{
				return;
			}
			RefreshActive(true);
			var parent = _transform.parent;
			DestroyTree();
			_transform.Attach(null, null);
			if (parent != null)
			{
				SendMessageToComponents(parent.gameObject, "OnTransformChildrenChanged");
			}
		}

		private void DestroyTree()
		{
			foreach (var c in _components.ToArray())
			{
				c.DestroyComponent();
			}
			_destroyed = true;
			foreach (var child in _transform.Children.ToArray())
			{
				child.gameObject.DestroyTree();
			}
			_components.Clear();
		}

		internal void AddComponentInternal(Component c)
		{
			c._gameObject = this;
			if (c is Transform t)
			{
				if (_transform != null)
				{
					t.TakeOver(_transform);
					_components[0] = t;
					_transform._destroyed = true;
				}
				else
				{
					_components.Insert(0, t);
				}
				_transform = t;
				return;
			}
			_components.Add(c);
		}

		public Component AddComponent(Type componentType)
		{
			if (_destroyed)
			{
				// Unity throws MissingReferenceException when a destroyed object is used; this
				// stub throws InvalidOperationException instead.
				throw new InvalidOperationException("AddComponent on a destroyed GameObject");
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType.IsInstanceOfType(_transform))
				{
					return _transform;
				}
				var rt = (Transform)Activator.CreateInstance(componentType, true);
				AddComponentInternal(rt);
				return rt;
			}
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (var required in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
				{
					if (required != null && GetComponent(required) == null)
					{
						AddComponent(required);
					}
				}
			}
			var c = (Component)Activator.CreateInstance(componentType, true);
			AddComponentInternal(c);
			if (_live && c is Behaviour b)
			{
				b.Activate();
			}
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (var c in _components)
			{
				if (type.IsInstanceOfType(c) && IsAlive(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (var c in _components)
			{
				if (c is T t && IsAlive(c))
				{
					return t;
				}
			}
			return default;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			Collect(list);
			return list.ToArray();
		}

		private void Collect<T>(List<T> list)
		{
			foreach (var c in _components)
			{
				if (c is T t && IsAlive(c))
				{
					list.Add(t);
				}
			}
		}

		/// <summary>This object and its descendants, depth first; inactive ones (and their subtrees) only when asked.</summary>
		internal IEnumerable<GameObject> Descendants(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				yield break;
			}
			yield return this;
			foreach (var child in _transform.Children.ToArray())
			{
				foreach (var go in child.gameObject.Descendants(includeInactive))
				{
					yield return go;
				}
			}
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			foreach (var go in Descendants(includeInactive))
			{
				var c = go.GetComponent<T>();
				if (c != null)
				{
					return c;
				}
			}
			return default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			foreach (var go in Descendants(includeInactive))
			{
				go.Collect(list);
			}
			return list.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (var t = _transform; t != null; t = t.parent)
			{
				if (t.gameObject.activeInHierarchy)
				{
					var c = t.gameObject.GetComponent<T>();
					if (c != null)
					{
						return c;
					}
				}
			}
			return default;
		}

		/// <summary>An active object of a loaded scene by name, or by path ("Root/Child", "/Root/Child").</summary>
		public static GameObject Find(string name)
		{
			var path = name.TrimStart('/');
			var slash = path.IndexOf('/');
			foreach (var root in SceneManager.AllRoots())
			{
				if (slash >= 0)
				{
					if (root.name == path.Substring(0, slash) && root.activeInHierarchy)
					{
						var t = root.transform.Find(path.Substring(slash + 1));
						if (t != null && t.gameObject.activeInHierarchy)
						{
							return t.gameObject;
						}
					}
					continue;
				}
				foreach (var go in root.Descendants(false))
				{
					if (go.name == name)
					{
						return go;
					}
				}
			}
			return null;
		}
	}
}
