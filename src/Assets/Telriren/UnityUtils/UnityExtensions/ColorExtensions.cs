using UnityEngine;

namespace Assets.Telriren.UnityUtils.UnityExtensions
{
	public static class ColorExtensions
	{
		/// <summary>
		/// A copy with the given parts replaced.
		/// </summary>
		public static Color Change(this Color color, float? r = null, float? g = null, float? b = null, float? a = null)
		{
			return new Color(r ?? color.r, g ?? color.g, b ?? color.b, a ?? color.a);
		}
	}
}
