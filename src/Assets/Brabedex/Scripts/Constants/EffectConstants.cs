/*
 * Fade and timing values for UI effects; this DisabledAlpha of 0.4 is separate from the 0.3 in
 * GraphicsConstants.
 */
using UnityEngine;

namespace Assets.Brabedex.Scripts.Constants
{
	public static class EffectConstants
	{
		public const float DisabledAlpha = 0.4f;

		public static readonly float DefaultTime = 0.3f;
		public static readonly float FastTime = 0.2f;
	}

}
