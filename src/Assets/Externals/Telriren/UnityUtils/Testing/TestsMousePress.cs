using System;
using System.Collections.Generic;
using Assets.Telriren.UnityUtils.UnityConstants;

namespace Assets.Externals.Telriren.UnityUtils.Testing
{
	/// <summary>
	/// A simulated press of a mouse button for as long as it is not disposed. The simulated pointer
	/// events go to their target directly, so the press is not fed to Input: the event system would
	/// deliver it a second time. The library's mouse checks (MouseButton.IsDown) see it instead.
	/// </summary>
	public class TestsMousePress : IDisposable
	{
		private static readonly List<int> Pressed = new List<int>();
		private readonly int _button;

		public TestsMousePress(MouseButton button)
		{
			_button = button;
			Pressed.Add(_button);
		}

		public static bool IsPressed(MouseButton button)
		{
			return Pressed.Contains(button);
		}

		public void Dispose()
		{
			Pressed.Remove(_button);
		}
	}
}
