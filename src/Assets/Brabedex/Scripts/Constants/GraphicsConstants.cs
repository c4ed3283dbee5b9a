/*
 * UI colors built from 24-bit hex values through the ToRGB extension, plus a disabled alpha and a
 * line dash length.
 */
using UnityEngine;
using Telriren.Utils;

namespace Assets.Brabedex.Scripts.Constants
{
	public static class GraphicsConstants
	{
		/// <summary>
		/// Static readonly rather than const, because a Color returned by a method call cannot be a
		/// compile-time constant.
		/// </summary>
		public static readonly Color PanelColor = 0xf7f7f7.ToRGB();
		
		public static readonly float DisabledAlpha = 0.3f;

		public static readonly Color Element = 0x505050.ToRGB();
		public static readonly Color ElementHover = 0x202020.ToRGB();
		public static readonly Color ElementPressed = 0xffffff.ToRGB();
		public static readonly Color ElementSelected = 0x4AB0E2.ToRGB();
		public static readonly Color ElementPlaceholder = 0x979797.ToRGB();

		public static readonly float LineDivideLength = 5;
	}
}
