/*
 * Returns Rect.zero as the main game view rectangle, whatever the view.
 */
using UnityEngine;

namespace Assets.Externals.Telriren.UnityUtils.UnityEditor
{
	public static class UnityInternals
	{
		public static Rect GetMainGameViewRect()
		{
			return Rect.zero;
		}
	}
}
