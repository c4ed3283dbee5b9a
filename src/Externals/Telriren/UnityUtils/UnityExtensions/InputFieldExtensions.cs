using UnityEngine;
using UnityEngine.UI;

namespace Externals.Telriren.UnityUtils.UnityExtensions
{
	public static class InputFieldExtensions
	{
		/// <summary>
		/// Width of the field's text as its text component lays it out.
		/// </summary>
		public static float GetTextWidth(this InputField inputField)
		{
			return inputField.textComponent.preferredWidth;
		}

		/// <summary>
		/// Size of the field's text laid out unwrapped at fontSize, in canvas pixels.
		/// </summary>
		public static Vector2 GetTextSize(this InputField inputField, int fontSize)
		{
			var text = inputField.textComponent;
			var settings = text.GetGenerationSettings(Vector2.zero);
			settings.fontSize = fontSize;
			var generator = text.cachedTextGeneratorForLayout;
			return new Vector2(generator.GetPreferredWidth(inputField.text, settings), generator.GetPreferredHeight(inputField.text, settings));
		}
	}
}
