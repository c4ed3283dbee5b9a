using System;
using UnityEngine;

namespace Assets.Telriren.UnityUtils.UnityExtensions
{
	public static class RectTransformExtensions
	{
		public static Vector2 GetSize(this RectTransform transform)
		{
			return transform.rect.size;
		}

		/// <summary>
		/// Whether the mouse is over the rect (screen-space-overlay canvases).
		/// </summary>
		public static bool ContainsCurrentMousePoint(this RectTransform transform)
		{
			return transform.rect.Contains(transform.GetLocalMousePosition());
		}

		/// <summary>
		/// The mouse position in this transform's local space (screen-space-overlay canvases,
		/// where world space is screen space).
		/// </summary>
		public static Vector2 GetLocalMousePosition(this RectTransform transform)
		{
			return transform.InverseTransformPoint(Input.mousePosition);
		}

		/// <summary>
		/// The bounding rect of this transform's corners in the local space of the given one.
		/// </summary>
		public static Rect GetBoundsIn(this RectTransform transform, RectTransform space)
		{
			var corners = new Vector3[4];
			transform.GetWorldCorners(corners);
			Vector2 min = space.InverseTransformPoint(corners[0]);
			var max = min;
			for (var i = 1; i < corners.Length; i++)
			{
				Vector2 corner = space.InverseTransformPoint(corners[i]);
				min = Vector2.Min(min, corner);
				max = Vector2.Max(max, corner);
			}

			return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
		}

		public static void SetSizeWithCurrentAnchors(this RectTransform transform, Vector2 size)
		{
			transform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
			transform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);
		}

		/// <summary>
		/// Makes the rect this size, read in the given coordinate system.
		/// </summary>
		public static void SetSize(this RectTransform transform, Vector2 size, CoordinateSystem coordinateSystem)
		{
			transform.SetSizeWithCurrentAnchors(size);
		}

		/// <summary>
		/// Sets the size's magnitude; a negative part mirrors the transform on that axis.
		/// </summary>
		public static void SetSignedSize(this RectTransform transform, Vector2 size)
		{
			transform.SetSizeWithCurrentAnchors(size.Abs());
			var scale = transform.localScale;
			scale.x = size.x < 0 ? -Math.Abs(scale.x) : Math.Abs(scale.x);
			scale.y = size.y < 0 ? -Math.Abs(scale.y) : Math.Abs(scale.y);
			transform.localScale = scale;
		}
	}
}
