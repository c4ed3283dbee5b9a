using UnityEngine;

namespace Telriren2D.Effects.Tweening.Properties
{
	/// <summary>
	/// Properties of the transform of a target component or game object.
	/// </summary>
	public static class TransformProperties
	{
		public static readonly TweenProperty<Vector3> LocalPosition = new TweenProperty<Vector3>(
			target => GetTransform(target).localPosition,
			(target, value) => GetTransform(target).localPosition = value,
			(from, to, progress) => from + (to - from) * progress);

		private static Transform GetTransform(object target)
		{
			var component = target as Component;
			return component != null ? component.transform : ((GameObject) target).transform;
		}
	}
}
