using UnityEngine;

namespace Telriren2D.Effects.Tweening.Properties
{
	/// <summary>
	/// Properties of a target canvas group.
	/// </summary>
	public static class CanvasGroupProperties
	{
		public static readonly TweenProperty<float> Alpha = new TweenProperty<float>(
			target => ((CanvasGroup) target).alpha,
			(target, value) => ((CanvasGroup) target).alpha = value,
			(from, to, progress) => from + (to - from) * progress);
	}
}
