// Stand-in for Unity's rendering objects: renderers, cameras, textures, sprites and fonts keep state; nothing is drawn.
// A camera maps screen to world one to one (a pixel is a unit, origin at the screen's bottom left), as overlay canvases do.
// Rendering leaves pixels as they are (a new texture is blank, transparent black); PNG encoding writes them out, LoadImage reads PNG/JPEG.
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32 = 5
	}

	public enum SpriteMeshType
	{
		FullRect,
		Tight
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
		[SerializeField]
		private RenderTexture _targetTexture;

		public RenderTexture targetTexture
		{
			get => _targetTexture;
			set => _targetTexture = value;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position;

		/// <summary>Draws nothing; the camera's scripts get OnPostRender.</summary>
		public void Render() => Messages.SendToObject(gameObject, "OnPostRender");
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
	}

	public static class Graphics
	{
		public static void CopyTexture(Texture src, Texture dst)
		{
			if (src.width != dst.width || src.height != dst.height)
			{
				Debug.LogError("Graphics.CopyTexture called with mismatching sizes");
				return;
			}
			src.Pixels.CopyTo(dst.Pixels, 0);
		}
	}

	public class SpriteRenderer : Renderer
	{
		public int sortingLayerID { get; set; }
		public int sortingOrder { get; set; }
	}

	public class Texture : Object
	{
		private byte[] _pixels;

		public virtual int width { get; set; }
		public virtual int height { get; set; }

		// RGBA bytes, rows from the bottom.
		internal byte[] Pixels => _pixels != null && _pixels.Length == width * height * 4 ? _pixels : _pixels = new byte[width * height * 4];
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public static RenderTexture GetTemporary(int width, int height) => new RenderTexture { width = width, height = height };

		public static void ReleaseTemporary(RenderTexture texture)
		{
		}

		public bool Create() => true;
	}

	public class Texture2D : Texture
	{
		private static Texture2D _white;

		public static Texture2D whiteTexture => _white != null ? _white : _white = White();

		private static Texture2D White()
		{
			var texture = new Texture2D(4, 4);
			System.Array.Fill(texture.Pixels, (byte)255);
			return texture;
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
		{
		}

		/// <summary>Copies the block at source from RenderTexture.active to (x, y).</summary>
		public void ReadPixels(Rect source, int x, int y)
		{
			var src = RenderTexture.active;
			if (src == null)
			{
				return;
			}
			for (var row = 0; row < (int)source.height && row + y < height && row + (int)source.y < src.height; row++)
			{
				var count = Mathf.Min((int)source.width, Mathf.Min(width - x, src.width - (int)source.x));
				System.Array.Copy(src.Pixels, (((int)source.y + row) * src.width + (int)source.x) * 4, Pixels, ((y + row) * width + x) * 4, count * 4);
			}
		}

		public void Apply()
		{
		}

		/// <summary>Decodes PNG or JPEG bytes (through StbImageSharp) into this texture, resizing it; false when they are not an image.</summary>
		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult image;
			try
			{
				image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			}
			catch (System.Exception)
			{
				return false;
			}
			width = image.Width;
			height = image.Height;
			var stride = width * 4;
			for (var row = 0; row < height; row++)
			{
				System.Array.Copy(image.Data, row * stride, Pixels, (height - 1 - row) * stride, stride);
			}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			// PNG rows run from the top.
			var rows = new byte[Pixels.Length];
			var stride = width * 4;
			for (var row = 0; row < height; row++)
			{
				System.Array.Copy(Pixels, row * stride, rows, (height - 1 - row) * stride, stride);
			}
			using (var stream = new MemoryStream())
			{
				new ImageWriter().WritePng(rows, width, height, ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class Font : Object
	{
		/// <summary>Named after the first of fontnames; every name counts as installed (glyphs are plain).</summary>
		public static Font CreateDynamicFontFromOSFont(string[] fontnames, int size)
		{
			return new Font { name = fontnames[0] };
		}

		/// <summary>A font file (.ttf, .otf) under Resources; its glyphs are not read.</summary>
		private static Font LoadFromResources(string pathWithoutExtension)
		{
			foreach (var extension in new[] { ".ttf", ".otf" })
			{
				if (File.Exists(pathWithoutExtension + extension))
				{
					return new Font { name = Path.GetFileName(pathWithoutExtension) };
				}
			}
			return null;
		}
	}
}
