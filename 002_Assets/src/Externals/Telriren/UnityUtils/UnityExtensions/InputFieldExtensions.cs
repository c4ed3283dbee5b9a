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
	}
}
