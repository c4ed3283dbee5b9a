using UnityEngine;

namespace Assets.Externals.Telriren.UnityUtils.Testing
{
	public static class MouseSimulation
	{
		const float ScaleFactor = 1.25f;

		/// <summary>
		/// Puts the mouse at the screen point (pixels); Input.mousePosition shows it at once.
		/// </summary>
		public static void MoveCursor(Vector2 screenPosition)
		{
			Input.SetMousePosition(screenPosition);
		}
	}
}
