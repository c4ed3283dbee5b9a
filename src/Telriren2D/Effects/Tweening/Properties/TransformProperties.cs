using UnityEngine;

namespace Telriren2D.Effects.Tweening.Properties
{
	/// <summary>
	/// Properties of the transform of a target component.
	/// </summary>
	public static class TransformProperties
	{
		public static readonly TweenProperty<Vector3> LocalPosition = new TweenProperty<Vector3>(
			target => ((Component) target).transform.localPosition,
			(target, value) => ((Component) target).transform.localPosition = value,
			(from, to, progress) => from + (to - from) * progress);
	}
}
