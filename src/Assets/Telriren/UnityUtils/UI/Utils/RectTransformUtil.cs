using UnityEngine;

namespace Assets.Telriren.UnityUtils.UI.Utils
{
	public static class RectTransformUtil
	{
		/// <summary>
		/// An array for RectTransform.GetWorldCorners.
		/// </summary>
		public static Vector3[] CreateCornersArray()
		{
			return new Vector3[4];
		}

		/// <summary>
		/// The world point at a normalized position (0,0 bottom left, 1,1 top right) of a rect
		/// given by its world corners in GetWorldCorners order.
		/// </summary>
		public static Vector3 GetWorldAnchor(Vector3[] corners, Vector2 anchor)
		{
			var bottom = Lerp(corners[0], corners[3], anchor.x);
			var top = Lerp(corners[1], corners[2], anchor.x);
			return Lerp(bottom, top, anchor.y);
		}

		private static Vector3 Lerp(Vector3 from, Vector3 to, float t)
		{
			return from + (to - from) * t;
		}
	}
}
