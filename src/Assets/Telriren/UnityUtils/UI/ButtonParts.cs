using UnityEngine.UI;

namespace Assets.Telriren.UnityUtils.UI
{
	/// <summary>
	/// A button with its label.
	/// </summary>
	public class ButtonParts : RectTransformBehaviour
	{
		public Button Button => GetComponentInChildren<Button>(true);
		public Text Text => GetComponentInChildren<Text>(true);
	}
}
