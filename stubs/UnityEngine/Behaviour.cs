// Stand-in for Unity's Behaviour and MonoBehaviour: enabled state and the life-cycle messages the player loop sends.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		private bool _enabled = true;
		internal bool _awakeCalled;
		internal bool _enableCalled;
		internal bool _startCalled;

		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value)
				{
					return;
				}
				_enabled = value;
				if (value && _gameObject != null && _gameObject._live)
				{
					Activate();
				}
				else if (!value)
				{
					Deactivate();
				}
			}
		}

		public bool isActiveAndEnabled => _enabled && _gameObject != null && _gameObject.activeInHierarchy;

		internal override void CopyStateFrom(Component original) => _enabled = ((Behaviour)original)._enabled;

		internal void Activate()
		{
			if (!_awakeCalled)
			{
				_awakeCalled = true;
				PlayerLoop.Register(this);
				Messages.Send(this, "Awake");
				if (_destroyed || !_gameObject._live)
				{
					return;
				}
			}
			if (_enabled && !_enableCalled)
			{
				_enableCalled = true;
				Messages.Send(this, "OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (_enableCalled)
			{
				_enableCalled = false;
				Messages.Send(this, "OnDisable");
			}
		}

		internal override void DestroyComponent()
		{
			if (_destroyed)
			{
				return;
			}
			Deactivate();
			if (_awakeCalled)
			{
				Messages.Send(this, "OnDestroy");
			}
			_destroyed = true;
			PlayerLoop.Unregister(this);
		}
	}

	/// <summary>
	/// Unity's MonoBehaviour also offers coroutines, Invoke and more; this stub adds only print.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);
	}
}
