/*
 * Debug helpers: Assert logs its message as a plain log only when the value is false and a message
 * is given, and DrawRect draws a rectangle's four edges as lines, passing z to ToVector3.
 */
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;

namespace Assets.Externals.Telriren.UnityUtils.Utils
{
	public static class DebugUtil
	{
		public static void Assert(bool value, string message = null)
		{
			if (!value && message != null)
			{
				Debug.Log(message);
			}
		}

		public static void DrawRect(Rect rect, Color color, float z = 0)
		{
			Debug.DrawLine(rect.LeftTop().ToVector3(z), rect.LeftBottom().ToVector3(z), color);
			Debug.DrawLine(rect.LeftTop().ToVector3(z), rect.RightTop().ToVector3(z), color);
			Debug.DrawLine(rect.RightTop().ToVector3(z), rect.RightBottom().ToVector3(z), color);
			Debug.DrawLine(rect.RightBottom().ToVector3(z), rect.LeftBottom().ToVector3(z), color);
		}
	}
}
