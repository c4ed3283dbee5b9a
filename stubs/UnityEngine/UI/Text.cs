// Stand-in for Unity's UI Text and the text enums. Plain metrics instead of font glyphs: a glyph is 0.5 x fontSize wide
// and a line is fontSize x lineSpacing high; lines break at '\n' and, with HorizontalWrapMode.Wrap, where the
// rect's width is full.
using System;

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

	public enum VerticalWrapMode
	{
		Truncate,
		Overflow
	}
}

namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField]
		private string _text = "";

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
		public bool supportRichText = true;
		public bool resizeTextForBestFit;
		public bool alignByGeometry;
		public HorizontalWrapMode horizontalOverflow;
		public VerticalWrapMode verticalOverflow;

		public float pixelsPerUnit => canvas != null ? canvas.scaleFactor : 1;

		private string[] Lines => _text.Split('\n');

		public virtual float preferredWidth
		{
			get
			{
				var width = 0f;
				foreach (var line in Lines)
					width = Math.Max(width, line.Length * 0.5f * fontSize);
				return width;
			}
		}

		public virtual float preferredHeight
		{
			get
			{
				var wrapWidth = horizontalOverflow == HorizontalWrapMode.Wrap && rectTransform != null ? rectTransform.rect.width : 0;
				var count = 0;
				foreach (var line in Lines)
				{
					var width = line.Length * 0.5f * fontSize;
					count += wrapWidth > 0 && width > wrapWidth ? (int)Math.Ceiling(width / wrapWidth) : 1;
				}
				return count * fontSize * lineSpacing;
			}
		}
	}
}
