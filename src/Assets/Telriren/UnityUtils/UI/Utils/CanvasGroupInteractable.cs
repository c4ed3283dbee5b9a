using Externals.Telriren.UnityUtils.Utils;
using UnityEngine;

namespace Assets.Telriren.UnityUtils.UI.Utils
{
	/// <summary>
	/// Sets a canvas group's interactable flag for a using block.
	/// </summary>
	public class CanvasGroupInteractable : UsingValueBase<CanvasGroup, bool>
	{
		public CanvasGroupInteractable(CanvasGroup canvasGroup, bool interactable) : base(canvasGroup, interactable)
		{
		}

		protected override bool GetValue()
		{
			return Item.interactable;
		}

		protected override void SetValue(bool value)
		{
			Item.interactable = value;
		}
	}
}
