using UnityEngine.UI;

namespace Assets.Telriren.UnityUtils.UI
{
	/// <summary>
	/// A toggle with its label.
	/// </summary>
	public class ToggleParts : RectTransformBehaviour
	{
		private Toggle _toggle;
		private Text _label;

		public Toggle Toggle
		{
			get
			{
				Initialize();
				return _toggle;
			}
		}

		public Text Label
		{
			get
			{
				Initialize();
				return _label;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			Initialize();
		}

		protected override void DoInitialize()
		{
			base.DoInitialize();
			_toggle = GetComponentInChildren<Toggle>(true);
			_label = GetComponentInChildren<Text>(true);
		}
	}
}
