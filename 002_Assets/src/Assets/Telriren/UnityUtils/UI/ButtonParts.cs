using UnityEngine.UI;

namespace Assets.Telriren.UnityUtils.UI
{
	/// <summary>
	/// A button with its label.
	/// </summary>
	public class ButtonParts : RectTransformBehaviour
	{
		private Button _button;
		private Text _text;

		public Button Button
		{
			get
			{
				Initialize();
				return _button;
			}
		}

		public Text Text
		{
			get
			{
				Initialize();
				return _text;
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
			_button = GetComponentInChildren<Button>(true);
			_text = GetComponentInChildren<Text>(true);
		}
	}
}
