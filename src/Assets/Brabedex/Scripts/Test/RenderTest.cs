/*
 * Saves the RenderCanvas, as seen by RenderCamera, to a 400 by 400 PNG when the button is clicked.
 * Both objects stay inactive except during a capture. The camera draws into a temporary
 * RenderTexture, its pixels are read into a Texture2D, and the encoded bytes are written under
 * RasterizedImages on the desktop.
 */
using System;
using System.IO;
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityUtils.Rendering;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Brabedex.Scripts.Test
{
	public class RenderTest : BehaviourBase
	{
		private const int Size = 400;

		private GameObject _renderCanvas;
		private Camera _renderCamera;

		private Button _button;
		
		protected override void Awake()
		{
			base.Awake();
			
			_renderCanvas = GameObject.Find("RenderCanvas");
			_renderCamera = GameObject.Find("RenderCamera").GetComponent<Camera>();

			_button = GetComponentInChildren<Button>();
			_button.onClick.AddListener(OnButtonClick);
			
			// Both objects start inactive, so the canvas and camera only exist in the scene while
			// OnButtonClick is capturing.
			SetRenderObjectsActive(false);
		}

		private void OnButtonClick()
		{
			SetRenderObjectsActive(true);
			
			// The temporary texture must be released below, also when writing fails, and the
			// camera's target cleared before that happens.
			var rt = RenderTexture.GetTemporary(Size, Size);
			rt.Create();
			
			_renderCamera.targetTexture = rt;
			_renderCamera.Render();

			var tex = new Texture2D(Size, Size);
			
			using (new RestoreActiveTexture())
			{
				RenderTexture.active = rt;
				// ReadPixels reads from RenderTexture.active, so rt is made active first. The swap
				// sits inside a RestoreActiveTexture scope.
				tex.ReadPixels(new Rect(0, 0, Size, Size), 0, 0);
				tex.Apply();
			}

			// File.WriteAllBytes does not create folders, so the RasterizedImages folder must
			// already exist or the write throws.
			var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "RasterizedImages/huj.png");

			var bytes = tex.EncodeToPNG();
			// Only the encoded bytes are needed after this point, so the texture is destroyed
			// before the write.
			Destroy(tex);
			
			try
			{
				File.WriteAllBytes(path, bytes);
			}
			finally
			{
				_renderCamera.targetTexture = null;
				RenderTexture.ReleaseTemporary(rt);
				SetRenderObjectsActive(false);
			}
		}

		private void SetRenderObjectsActive(bool value)
		{
			_renderCanvas.SetActive(value);
			_renderCamera.gameObject.SetActive(value);
		}
	}
}
