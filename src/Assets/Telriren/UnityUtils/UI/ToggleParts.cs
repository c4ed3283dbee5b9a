using UnityEngine.UI;

namespace Assets.Telriren.UnityUtils.UI
{
	/// <summary>
	/// A toggle with its label.
	/// </summary>
	public class ToggleParts : RectTransformBehaviour
	{
		public Toggle Toggle => GetComponentInChildren<Toggle>(true);
		public Text Label => GetComponentInChildren<Text>(true);
	}
}
