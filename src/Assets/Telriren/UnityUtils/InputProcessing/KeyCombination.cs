using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;

namespace Assets.Telriren.UnityUtils.InputProcessing
{
	/// <summary>
	/// A key with the modifiers that must be held with it: Control, Alt, Shift and Command (the
	/// action modifier). A modifier that is not required must not be held, so Command+Z and
	/// Shift+Command+Z are told apart.
	/// </summary>
	public class KeyCombination
	{
		private static readonly KeyCode[] ControlKeys = { KeyCode.LeftControl, KeyCode.RightControl };
		private static readonly KeyCode[] AltKeys = { KeyCode.LeftAlt, KeyCode.RightAlt };
		private static readonly KeyCode[] ShiftKeys = { KeyCode.LeftShift, KeyCode.RightShift };
		private static readonly KeyCode[] CommandKeys = { KeyCode.LeftCommand, KeyCode.RightCommand };

		private readonly KeyCode _key;
		private readonly KeyState _state;
		private readonly bool _control;
		private readonly bool _alt;
		private readonly bool _shift;
		private readonly bool _command;

		public KeyCombination(KeyCode key, bool control = false, bool alt = false, bool shift = false, bool command = false)
			: this(key, KeyState.Pressed, control, alt, shift, command)
		{
		}

		public KeyCombination(KeyCode key, KeyState state)
			: this(key, state, false, false, false, false)
		{
		}

		private KeyCombination(KeyCode key, KeyState state, bool control, bool alt, bool shift, bool command)
		{
			_key = key;
			_state = state;
			_control = control;
			_alt = alt;
			_shift = shift;
			_command = command;
		}

		/// <summary>
		/// The key is held (or went down this frame, for KeyState.Down) with exactly the required
		/// modifiers.
		/// </summary>
		public bool IsPressed
		{
			get
			{
				var isKeyPressed = _state == KeyState.Down ? Input.GetKeyDown(_key) : Input.GetKey(_key);
				return isKeyPressed
					&& ControlKeys.IsAnyKey() == _control
					&& AltKeys.IsAnyKey() == _alt
					&& ShiftKeys.IsAnyKey() == _shift
					&& CommandKeys.IsAnyKey() == _command;
			}
		}
	}
}
