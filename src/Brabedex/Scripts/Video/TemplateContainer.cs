using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;
using UnityEngine.UI;

namespace Brabedex.Scripts.Video
{
	/// <summary>
	/// The video framed in a template. A template folder holds Template.txt with six numbers, the
	/// template's width and height and the screen's x, y, width and height (pixels from the top
	/// left), and may hold Frame.png, the art drawn over the video.
	/// </summary>
	public class TemplateContainer : RectTransformBehaviour
	{
		private const string NotATemplate = "{0} is not a template: it needs Template.txt with the template's width and height and the screen's x, y, width and height.";

		public string VideoPath { get; private set; }

		/// <summary>
		/// The frame art, null for none.
		/// </summary>
		public string FramePath { get; private set; }

		/// <summary>
		/// Where the video goes, in template pixels from the top left.
		/// </summary>
		public Rect Screen { get; private set; }

		public Vector2 Size => RectTransform.rect.size;

		public bool IsWatermarkVisible
		{
			set { transform.Find("Watermark").gameObject.SetActive(value); }
		}

		public void ShowVideo(string videoPath, Vector2 videoSize)
		{
			VideoPath = videoPath;
		}

		/// <summary>
		/// Reads the template (throwing TemplateException for a folder that is not one) and takes
		/// its size; Blank takes the video's size.
		/// </summary>
		public void SetData(TemplateData data, Vector2 videoSize)
		{
			var screen = new Rect(Vector2.zero, videoSize);
			var size = videoSize;
			string frame = null;
			Sprite sprite = null;
			if (data.Path != null)
			{
				var n = ReadNumbers(data.Folder);
				size = new Vector2(n[0], n[1]);
				screen = new Rect(n[2], n[3], n[4], n[5]);
				frame = Path.Combine(data.Folder, "Frame.png");
				if (File.Exists(frame))
				{
					var texture = new Texture2D(2, 2);
					if (!texture.LoadImage(File.ReadAllBytes(frame)))
						throw new TemplateException(frame + " is not an image.");
					sprite = Sprite.Create(texture, texture.Rect(), Vector2.zero);
				}
				else
				{
					frame = null;
				}
			}
			FramePath = frame;
			Screen = screen;
			this.GetComponent<Image>("Frame").sprite = sprite;
			RectTransform.SetSizeWithCurrentAnchors(size);
		}

		private static float[] ReadNumbers(string folder)
		{
			var file = Path.Combine(folder, "Template.txt");
			var n = File.Exists(file)
				? File.ReadAllText(file).Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
					.Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : -1).ToArray()
				: new float[0];
			if (n.Length != 6 || n.Any(v => v < 0) || n[4] <= 0 || n[5] <= 0 || n[2] + n[4] > n[0] || n[3] + n[5] > n[1])
				throw new TemplateException(string.Format(NotATemplate, folder));
			return n;
		}

		/// <summary>
		/// Puts the Video child on the template's screen.
		/// </summary>
		public void RefreshHomography()
		{
			var video = (RectTransform)transform.Find("Video");
			video.anchoredPosition = new Vector2(Screen.x, -Screen.y);
			video.sizeDelta = Screen.size;
		}
	}
}
