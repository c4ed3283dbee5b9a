using UnityEngine;

namespace Brabedex.Scripts.SketchImport
{
	public enum SketchTextAlign
	{
		Left,
		Right,
		Center,
		Justified
	}

	/// <summary>
	/// A text layer's text and style; LineSpacing multiplies the font size, Weight runs from 0 to 12.
	/// </summary>
	public class SketchTextData
	{
		public string Text;
		public string Font;
		public float FontSize;
		public float LineSpacing = 1;
		public float ItalicAngle;
		public float Weight = 5;
		public SketchTextAlign Align;
	}

	public static class SketchTextAlignExtensions
	{
		public static TextAnchor TextAnchor(this SketchTextAlign align)
		{
			return align == SketchTextAlign.Right ? UnityEngine.TextAnchor.UpperRight
				: align == SketchTextAlign.Center ? UnityEngine.TextAnchor.UpperCenter : UnityEngine.TextAnchor.UpperLeft;
		}
	}
}
