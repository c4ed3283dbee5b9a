/*
 * Keeps one canvas, set by Initialize, and converts points between the screen and that canvas: an
 * overlay canvas uses screen coordinates unchanged, while other canvases go through their world
 * camera. Every member except IsOverlay reads Canvas without a null check, so Initialize must run
 * first.
 */
using UnityEngine;

namespace Assets.Externals.Telriren.UnityUtils.Utils
{
	public static class CanvasUtil
	{
		public static Canvas Canvas { get; private set; }

		public static void Initialize(Canvas canvas)
		{
			Canvas = canvas;
		}

		public static bool IsOverlay => Canvas != null && Canvas.renderMode == RenderMode.ScreenSpaceOverlay;
		public static Vector3 MousePosition => ScreenToCanvas(Input.mousePosition);

		public static float PixelSize => Canvas.scaleFactor / Canvas.referencePixelsPerUnit;

		public static Vector2 ScreenToCanvas(Vector2 position)
		{
			if (Canvas.renderMode == RenderMode.ScreenSpaceOverlay)
			{
				return position;
			}

			return Canvas.worldCamera.ScreenToWorldPoint(position);
		}

		public static Vector2 CanvasToScreen(Vector2 position)
		{
			if (Canvas.renderMode == RenderMode.ScreenSpaceOverlay)
			{
				return position;
			}

			return Canvas.worldCamera.WorldToScreenPoint(position);
		}
	}
}
