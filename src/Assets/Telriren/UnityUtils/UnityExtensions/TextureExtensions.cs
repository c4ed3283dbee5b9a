using UnityEngine;

namespace Assets.Telriren.UnityUtils.UnityExtensions
{
	public static class TextureExtensions
	{
		public static Vector2 Size(this Texture texture)
		{
			return new Vector2(texture.width, texture.height);
		}

		/// <summary>
		/// The texture's whole area in pixels, from (0, 0).
		/// </summary>
		public static Rect Rect(this Texture2D texture)
		{
			return new Rect(0, 0, texture.width, texture.height);
		}
	}
}
