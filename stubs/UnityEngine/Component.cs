// Stand-in for Unity's Component: the owner object, its transform and the GetComponent family.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unity's Component also has tag, CompareTag, TryGetComponent and SendMessage; this stub has
	/// none of them.
	/// </summary>
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject => _gameObject;

		public Transform transform => _gameObject?.transform;

		internal override string GetName() => _gameObject != null ? _gameObject.name : base.GetName();

		internal override void SetName(string value)
		{
			if (_gameObject != null)
			{
				_gameObject.name = value;
			}
			else
			{
				base.SetName(value);
			}
		}

		/// <summary>Copies the state a clone takes over besides serialised fields.</summary>
		internal virtual void CopyStateFrom(Component original)
		{
		}

		internal override void DestroyNow()
		{
			if (this is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			DestroyComponent();
			_gameObject.Components.Remove(this);
		}

		internal virtual void DestroyComponent() => _destroyed = true;


		public T GetComponent<T>() => _gameObject.GetComponent<T>();


		public T[] GetComponents<T>() => _gameObject.GetComponents<T>();

		public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);

		public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
	}
}
