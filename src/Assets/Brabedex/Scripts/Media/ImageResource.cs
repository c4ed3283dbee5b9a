/*
 * Caches the sprite. Reading Size decodes the file if no sprite is cached yet, and a reload clears
 * the cache so the next call reads the file again.
 */
using System.IO;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Brabedex.Scripts.Serialization.Media;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Media
{
	/// <summary>
	/// A PNG or JPEG file, decoded once when first needed.
	/// </summary>
	public class ImageResource : MediaResource
	{
		private Sprite _sprite;

		public ImageResource(MediaManager manager, MediaResourceData data) : base(manager, data)
		{
		}

		public override Vector2 Size => GetSprite().texture.Size();

		protected override void OnReload()
		{
			_sprite = null;
		}

		public Sprite GetSprite()
		{
			if (_sprite == null)
			{
				// The 2×2 size is only a start, because LoadImage resizes the texture to the
				// image.
				var texture = new Texture2D(2, 2);
				texture.LoadImage(File.ReadAllBytes(FullPath));
				// The pivot is at the centre.
				_sprite = Sprite.Create(texture, texture.Rect(), new Vector2(0.5f, 0.5f));
			}
			return _sprite;
		}
	}
}
