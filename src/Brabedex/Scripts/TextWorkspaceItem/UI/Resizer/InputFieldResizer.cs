using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;
using UnityEngine.UI;

namespace Brabedex.Scripts.TextWorkspaceItem.UI.Resizer
{
	/// <summary>
	/// While enabled, sizes the input field on its object to the field's text.
	/// </summary>
	public class InputFieldResizer : BehaviourBase
	{
		private InputField _input;

		protected override void Awake()
		{
			base.Awake();
			_input = GetComponent<InputField>();
		}

		private void LateUpdate()
		{
			((RectTransform) transform).SetSizeWithCurrentAnchors(_input.textComponent.GetTextSize());
		}
	}
}
