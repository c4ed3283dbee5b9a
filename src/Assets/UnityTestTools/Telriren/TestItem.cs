using Assets.Telriren.UnityUtils.UI;
using UnityEngine.UI;

namespace Assets.UnityTestTools.Telriren
{
	/// <summary>
	/// A row of the test runner's list: a toggle that selects the test and a label with its name,
	/// state and failure message.
	/// </summary>
	public class TestItem : RectTransformBehaviour
	{
		private MethodTest _test;
		private Text _label;
		private Toggle _toggle;

		public MethodTest Test
		{
			get => _test;
			set
			{
				_test = value;
				value.SetView(this);
				Refresh();
			}
		}

		protected override void DoInitialize()
		{
			base.DoInitialize();
			_label = GetComponentInChildren<Text>(true);
			_toggle = GetComponentInChildren<Toggle>(true);
			_toggle.onValueChanged.AddListener(isOn => _test.IsEnabled = isOn);
		}

		// The label is rebuilt each frame: a failing test sets its message after its state.
		public void Update()
		{
			if (_test != null)
			{
				Refresh();
			}
		}

		private void Refresh()
		{
			Initialize();
			_toggle.SetIsOnWithoutNotify(_test.IsEnabled);
			var label = _test.Name + " " + _test.State;
			_label.text = _test.State == TestState.Fail && _test.FailMessage != null ? label + ": " + _test.FailMessage : label;
		}
	}
}
