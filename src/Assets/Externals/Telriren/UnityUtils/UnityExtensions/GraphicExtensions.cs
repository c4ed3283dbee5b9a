/*
 * Replaces the alpha of a UI graphic's color through Change(a: value) and assigns the color back.
 */
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine.UI;

namespace Assets.Externals.Telriren.UnityUtils.UnityExtensions
{
	public static class GraphicExtensions
	{
		public static void SetOpacity(this Graphic image, float value)
		{
			image.color = image.color.Change(a: value);
		}
	}
}
