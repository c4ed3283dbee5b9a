// Stand-in for Unity's Input: keys, mouse buttons, pointer, scroll and typed text, set by the host and read per frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly object Lock = new object();
		private static readonly HashSet<KeyCode> Pending = new HashSet<KeyCode>();
		private static HashSet<KeyCode> _current = new HashSet<KeyCode>();
		private static HashSet<KeyCode> _previous = new HashSet<KeyCode>();
		private static Vector2 _pendingScroll;
		private static string _pendingInput = "";

		public static Vector3 mousePosition { get; private set; }
		public static Vector2 mouseScrollDelta { get; private set; }
		public static string inputString { get; private set; } = "";

		public static bool GetKey(KeyCode key) => _current.Contains(key);
		public static bool GetKeyDown(KeyCode key) => _current.Contains(key) && !_previous.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !_current.Contains(key) && _previous.Contains(key);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

		public static void SetKey(KeyCode key, bool pressed)
		{
			lock (Lock)
			{
				if (pressed)
				{
					Pending.Add(key);
				}
				else
				{
					Pending.Remove(key);
				}
			}
		}

		public static void SetMouseButton(int button, bool pressed) => SetKey(KeyCode.Mouse0 + button, pressed);

		/// <summary>Takes effect at once, not at the next frame.</summary>
		public static void SetMousePosition(Vector3 position) => mousePosition = position;

		public static void SetScrollDelta(Vector2 delta)
		{
			lock (Lock)
			{
				_pendingScroll = delta;
			}
		}

		public static void SetInputString(string text)
		{
			lock (Lock)
			{
				_pendingInput = text ?? "";
			}
		}

		/// <summary>Called by the player loop at the start of a frame: the state set since the last frame becomes current.</summary>
		public static void BeginFrame()
		{
			lock (Lock)
			{
				_previous = _current;
				_current = new HashSet<KeyCode>(Pending);
				mouseScrollDelta = _pendingScroll;
				inputString = _pendingInput;
				_pendingScroll = Vector2.zero;
				_pendingInput = "";
			}
		}

		public static void ResetState()
		{
			lock (Lock)
			{
				Pending.Clear();
				_current = new HashSet<KeyCode>();
				_previous = new HashSet<KeyCode>();
				_pendingScroll = Vector2.zero;
				_pendingInput = "";
				mouseScrollDelta = Vector2.zero;
				inputString = "";
				mousePosition = Vector3.zero;
			}
		}
	}
}
