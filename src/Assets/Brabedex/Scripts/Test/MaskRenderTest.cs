/*
 * Mirrors what the camera on this object renders into a sibling Image. Awake creates a texture the
 * size of the camera's target texture and wraps it in a sprite shown by the RenderImage sibling.
 * After each render, OnPostRender copies the target texture into that texture.
 */
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Brabedex.Scripts.Test
{
	public class MaskRenderTest : RectTransformBehaviour
	{
		private Camera _renderCamera;
		private Texture2D _spriteTexture;
		private Sprite _sprite;
		private Image _renderImage;
	
		protected override void Awake()
		{
			base.Awake();
		
			_renderCamera = GetComponent<Camera>();
			_renderImage = this.GetComponentInSibling<Image>("RenderImage");

			// The camera must already have a targetTexture when Awake runs, because its width and
			// height size the copy destination.
			_spriteTexture = new Texture2D(_renderCamera.targetTexture.width, _renderCamera.targetTexture.height, TextureFormat.ARGB32, false);
			var rect = _spriteTexture.Rect();
			// A pivot at the center (the pivot is normalized) and 100 pixels per unit.
			_sprite = Sprite.Create(_spriteTexture, rect, new Vector2(0.5f, 0.5f), 100, 0, SpriteMeshType.FullRect);
			
			_renderImage.sprite = _sprite;
		}

		public void OnPostRender()
		{
			Graphics.CopyTexture(_renderCamera.targetTexture, _spriteTexture);
		}
	}
}
