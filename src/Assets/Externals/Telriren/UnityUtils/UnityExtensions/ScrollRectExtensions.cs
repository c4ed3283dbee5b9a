/*
 * Reads and shifts a ScrollRect's normalized position; Scroll turns an offset given in content
 * units into normalized units and then clamps the result.
 */
using Assets.Telriren.UnityUtils.Geometry;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Externals.Telriren.UnityUtils.UnityExtensions
{
	public static class ScrollRectExtensions
	{
		public static Vector2 Value(this ScrollRect scroll)
		{
			return new Vector2(scroll.horizontalNormalizedPosition, scroll.verticalNormalizedPosition);
		}

		public static void Scroll(this ScrollRect rect, Vector2 offset)
		{
			// The scrollable range is content size minus viewport size: content 1000 tall in a 400
			// viewport gives 600, so an offset of 60 moves the position by 0.1.
			var size = rect.content.rect.size - rect.viewport.rect.size;
			var position = rect.normalizedPosition + offset.Divide(size);
			rect.normalizedPosition = position.Clamp(Vector2.zero, Vector2.one);
		}

		public static void Scroll(this ScrollRect rect, float offset, Axis axis)
		{
			// Puts the offset on the chosen axis and leaves the other axis at 0.
			rect.Scroll(Vector2.zero.Set(offset, axis));
		}
	}
}
