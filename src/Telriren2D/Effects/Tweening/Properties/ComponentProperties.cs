using UnityEngine;

namespace Telriren2D.Effects.Tweening.Properties
{
	/// <summary>
	/// Properties of the game object of a target component.
	/// </summary>
	public static class ComponentProperties
	{
		/// <summary>
		/// Whether the game object is active; a tween switches it at its end.
		/// </summary>
		public static readonly TweenProperty<bool> IsActive = new TweenProperty<bool>(
			target => ((Component) target).gameObject.activeSelf,
			(target, value) => ((Component) target).gameObject.SetActive(value),
			(from, to, progress) => progress < 1 ? from : to);
	}
}
