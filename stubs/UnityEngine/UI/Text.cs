// Stand-in for Unity's UI Text, TextGenerator and the text types. Plain metrics instead of font glyphs (any font and
// style): a glyph is 0.5 x fontSize wide and a line is fontSize x lineSpacing high, both times the scale factor (the
// generator's results are in pixels); lines break at '\n' and, with HorizontalWrapMode.Wrap and a width to fill,
// at the glyph that would pass it. The generator places characters from the rect's pivot, aligned as textAnchor says.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public enum HorizontalWrapMode
	{
		Wrap,
		Overflow
	}

	public struct UICharInfo
	{
		public Vector2 cursorPos;
		public float charWidth;
	}

	public struct UILineInfo
	{
		public int startCharIdx;
		public float height;
		public float topY;
	}

	public struct TextGenerationSettings
	{
		public int fontSize;
		public float lineSpacing;
		public TextAnchor textAnchor;
		public float scaleFactor;
		public Vector2 generationExtents;
		public Vector2 pivot;
		public HorizontalWrapMode horizontalOverflow;
	}

	public class TextGenerator
	{
		private readonly List<UICharInfo> _characters = new List<UICharInfo>();
		private readonly List<UILineInfo> _lines = new List<UILineInfo>();
		private float _width;

		public IList<UICharInfo> characters => _characters;
		public IList<UILineInfo> lines => _lines;
		public int lineCount => _lines.Count;
		/// <summary>One more than the text's length: the last is the end of the text.</summary>
		public int characterCount => _characters.Count;
		public int characterCountVisible => _characters.Count - 1;

		public float GetPreferredWidth(string str, TextGenerationSettings settings)
		{
			Populate(str, settings);
			return _width;
		}

		public float GetPreferredHeight(string str, TextGenerationSettings settings)
		{
			Populate(str, settings);
			return _lines.Count * settings.fontSize * settings.lineSpacing * settings.scaleFactor;
		}

		public bool Populate(string str, TextGenerationSettings settings)
		{
			str = str ?? "";
			_characters.Clear();
			_lines.Clear();
			var glyph = 0.5f * settings.fontSize * settings.scaleFactor;
			var lineHeight = settings.fontSize * settings.lineSpacing * settings.scaleFactor;
			var extents = settings.generationExtents * settings.scaleFactor;
			var wrap = settings.horizontalOverflow == HorizontalWrapMode.Wrap && extents.x > 0 ? extents.x : float.MaxValue;
			var breaks = new List<(int start, int length)>();
			for (int i = 0, start = 0; i <= str.Length; i++)
			{
				if (i == str.Length || str[i] == '\n')
				{
					breaks.Add((start, i - start));
					start = i + 1;
				}
				else if (i > start && (i - start + 1) * glyph > wrap)
				{
					breaks.Add((start, i - start));
					start = i;
				}
			}
			var h = (int)settings.textAnchor % 3 * 0.5f;
			var v = (int)settings.textAnchor / 3 * 0.5f;
			var top = (1 - settings.pivot.y) * extents.y - (extents.y - breaks.Count * lineHeight) * v;
			_width = 0;
			for (var l = 0; l < breaks.Count; l++)
			{
				var (start, length) = breaks[l];
				_width = Mathf.Max(_width, length * glyph);
				var x = -settings.pivot.x * extents.x + (extents.x - length * glyph) * h;
				var y = top - l * lineHeight;
				_lines.Add(new UILineInfo { startCharIdx = start, height = lineHeight, topY = y });
				// A wrapped line's last glyph is followed by the next line's first; a '\n' or the end gets a place.
				var next = l + 1 < breaks.Count ? breaks[l + 1].start : str.Length + 1;
				for (var i = 0; i < next - start; i++)
					_characters.Add(new UICharInfo { cursorPos = new Vector2(x + i * glyph, y), charWidth = i < length ? glyph : 0 });
			}
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField]
		private string _text = "";
		private TextGenerator _generator;
		private TextGenerator _layoutGenerator;

		public virtual string text
		{
			get => _text;
			set => _text = value ?? "";
		}

		public Font font;
		public int fontSize = 14;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public float lineSpacing = 1;
		public bool alignByGeometry;
		public HorizontalWrapMode horizontalOverflow;

		public float pixelsPerUnit => canvas != null ? canvas.scaleFactor : 1;

		/// <summary>Laid out with the text in the rect as it is now.</summary>
		public TextGenerator cachedTextGenerator
		{
			get
			{
				_generator = _generator ?? new TextGenerator();
				_generator.Populate(_text, GetGenerationSettings(rectTransform != null ? rectTransform.rect.size : Vector2.zero));
				return _generator;
			}
		}

		public TextGenerator cachedTextGeneratorForLayout => _layoutGenerator = _layoutGenerator ?? new TextGenerator();

		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			return new TextGenerationSettings
			{
				fontSize = fontSize,
				lineSpacing = lineSpacing,
				textAnchor = alignment,
				scaleFactor = pixelsPerUnit,
				generationExtents = extents,
				pivot = rectTransform != null ? rectTransform.pivot : new Vector2(0.5f, 0.5f),
				horizontalOverflow = horizontalOverflow
			};
		}

		public virtual float preferredWidth => cachedTextGeneratorForLayout.GetPreferredWidth(_text, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit;

		public virtual float preferredHeight
		{
			get
			{
				var width = rectTransform != null ? rectTransform.rect.width : 0;
				return cachedTextGeneratorForLayout.GetPreferredHeight(_text, GetGenerationSettings(new Vector2(width, 0))) / pixelsPerUnit;
			}
		}
	}
}
