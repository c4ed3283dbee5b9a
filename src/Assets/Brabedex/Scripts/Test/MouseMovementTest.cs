/*
 * Moves the cursor through MouseSimulation from a small UI. Awake finds two input fields and two
 * buttons among the children, wires each button's click, and seeds both fields with 0. Move sends
 * the cursor to the typed X and Y values. Test sends it to the Test button's own click position.
 */
using Assets.Externals.Telriren.UnityUtils.Testing;
using Assets.Externals.Telriren.UnityUtils.Testing.Extensions;
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Brabedex.Scripts.Test
{
	public class MouseMovementTest : BehaviourBase
	{
		private InputField _xInputField;
		private InputField _yInputField;
		private Button _moveButton;
		private Button _testButton;
	
		protected override void Awake()
		{
			base.Awake();

			_xInputField = this.GetComponentInChildren<InputField>("XInputField", true);
			_yInputField = this.GetComponentInChildren<InputField>("YInputField", true);
			_moveButton = this.GetComponentInChildren<Button>("MoveButton", true);
			_testButton = this.GetComponentInChildren<Button>("TestButton", true);
			
			_moveButton.onClick.AddListener(OnMoveClick);
			_testButton.onClick.AddListener(OnTestClick);
			
			_xInputField.text = 0.ToString();
			_yInputField.text = 0.ToString();
		}

		private void OnTestClick()
		{
			MouseSimulation.MoveCursor(_testButton.gameObject.GetClickPosition());
		}

		private void OnMoveClick()
		{
			// Each field's text is converted with ToInt and the two results form the target point.
			MouseSimulation.MoveCursor(new Vector2(_xInputField.text.ToInt(), _yInputField.text.ToInt()));
		}
	}
}
