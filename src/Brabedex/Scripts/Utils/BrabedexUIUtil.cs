/*
 * Makes a canvas group fully opaque when interactable, otherwise dims it to
 * GraphicsConstants.DisabledAlpha.
 */
using Assets.Brabedex.Scripts.Constants;
using UnityEngine;

namespace Brabedex.Scripts.Utils
{
	public static class BrabedexUIUtil
	{
		public static void RefreshEnabledAlpha(CanvasGroup canvasGroup)
		{
			canvasGroup.alpha = canvasGroup.interactable ? 1 : GraphicsConstants.DisabledAlpha;
		}
	}
}
