// Stand-in for Unity's Transform: parent/children, local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform _parent;
		private readonly List<Transform> _children = new List<Transform>();
		internal Vector3 _localPosition;
		private Quaternion _localRotation = Quaternion.identity;
		private Vector3 _localScale = new Vector3(1, 1, 1);

		internal List<Transform> Children => _children;

		public Transform parent
		{
			get => _parent;
			set => SetParent(value, true);
		}

		public int childCount => _children.Count;

		public Transform GetChild(int index) => _children[index];

		public IEnumerator GetEnumerator()
		{
			for (var i = 0; i < _children.Count; i++)
			{
				yield return _children[i];
			}
		}

		public Transform root
		{
			get
			{
				var t = this;
				while (t._parent != null)
				{
					t = t._parent;
				}
				return t;
			}
		}

		public bool IsChildOf(Transform parent)
		{
			for (var t = this; t != null; t = t._parent)
			{
				if (t == parent)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Finds a descendant by a path of names ("A/B"), inactive ones too.</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				var next = t._children.Find(c => c.name == part);
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		public void SetParent(Transform parent) => SetParent(parent, true);

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == _parent)
			{
				return;
			}
			if (parent != null && parent.IsChildOf(this))
			{
				Debug.LogError("Cannot make a transform a child of itself or of its descendants: " + name);
				return;
			}
			var oldParent = _parent;
			var scene = root.gameObject._scene;
			var worldPosition = position;
			var worldRotation = rotation;
			var worldScale = lossyScale;
			var rt = this as RectTransform;
			var oldSize = rt != null ? rt.rect.size : default;
			SendToTree(this, "OnBeforeTransformParentChanged");
			Attach(parent, scene);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				// This keeps the scale through lossyScale, which ignores rotation. Under a rotated
				// parent with unequal axis scales, the local scale can differ from Unity's result.
				localScale = parent == null ? worldScale : Divide(worldScale, parent.lossyScale);
			}
			SendToTree(this, "OnTransformParentChanged");
			if (oldParent != null)
			{
				SendMessageToComponents(oldParent.gameObject, "OnTransformChildrenChanged");
			}
			if (parent != null)
			{
				SendMessageToComponents(parent.gameObject, "OnTransformChildrenChanged");
			}
			rt?.SizeMaybeChanged(oldSize);
			gameObject.RefreshActive();
		}

		private static void SendToTree(Transform t, string message)
		{
			SendMessageToComponents(t.gameObject, message);
			foreach (var child in t._children.ToArray())
			{
				SendToTree(child, message);
			}
		}

		/// <summary>Moves this transform under parent, or makes it a root of scene (none: an asset), with no messages.</summary>
		internal void Attach(Transform parent, SceneData scene)
		{
			var go = gameObject;
			if (_parent != null)
			{
				_parent._children.Remove(this);
			}
			else
			{
				go._scene?.Roots.Remove(go);
			}
			go._scene = null;
			_parent = parent;
			if (parent != null)
			{
				parent._children.Add(this);
			}
			else if (scene != null)
			{
				go._scene = scene;
				scene.Roots.Add(go);
			}
		}

		/// <summary>Takes the place of the object's former transform (a RectTransform replacing a Transform).</summary>
		internal virtual void TakeOver(Transform old)
		{
			CopyStateFrom(old);
			_parent = old._parent;
			if (_parent != null)
			{
				_parent._children[_parent._children.IndexOf(old)] = this;
			}
			foreach (var child in old._children)
			{
				child._parent = this;
				_children.Add(child);
			}
			old._children.Clear();
		}

		internal override void CopyStateFrom(Component original)
		{
			var t = (Transform)original;
			_localPosition = t.localPosition;
			_localRotation = t._localRotation;
			_localScale = t._localScale;
		}

		private IList Siblings => _parent != null ? (IList)_parent._children : gameObject._scene?.Roots;

		private object Self => _parent != null ? (object)this : gameObject;

		public int GetSiblingIndex() => Siblings?.IndexOf(Self) ?? 0;

		public void SetSiblingIndex(int index)
		{
			var siblings = Siblings;
			if (siblings == null)
			{
				return;
			}
			siblings.Remove(Self);
			siblings.Insert(System.Math.Min(System.Math.Max(index, 0), siblings.Count), Self);
		}

		public void SetAsFirstSibling() => SetSiblingIndex(0);

		internal virtual Vector3 GetLocalPosition() => _localPosition;

		internal virtual void SetLocalPosition(Vector3 value) => _localPosition = value;

		public Vector3 localPosition
		{
			get => GetLocalPosition();
			set => SetLocalPosition(value);
		}

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}

		public Quaternion localRotation
		{
			get => _localRotation;
			set => _localRotation = value;
		}

		public Quaternion rotation
		{
			get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
			set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public Vector3 localEulerAngles
		{
			get => _localRotation.eulerAngles;
			set => _localRotation = Quaternion.Euler(value);
		}

		/// <summary>
		/// This is read-only here. Unity's Transform.eulerAngles can also be set.
		/// </summary>
		public Vector3 eulerAngles => rotation.eulerAngles;

		public Vector3 localScale
		{
			get => _localScale;
			set => _localScale = value;
		}

		/// <summary>
		/// This multiplies scales axis by axis and ignores rotation. Unity derives lossyScale from
		/// the world matrix, so the results differ under a rotated parent with unequal axis scales.
		/// </summary>
		public Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

		public void Rotate(float xAngle, float yAngle, float zAngle) => _localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

		public Vector3 TransformPoint(Vector3 position)
		{
			var p = localPosition + _localRotation * Vector3.Scale(_localScale, position);
			return _parent == null ? p : _parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			var p = _parent == null ? position : _parent.InverseTransformPoint(position);
			return Divide(Quaternion.Inverse(_localRotation) * (p - localPosition), _localScale);
		}

		private static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

		private static float Div(float a, float b) => b == 0 ? a : a / b;
	}
}
