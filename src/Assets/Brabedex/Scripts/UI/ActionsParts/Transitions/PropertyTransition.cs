using System;

namespace Assets.Brabedex.Scripts.UI.ActionsParts.Transitions
{
	/// <summary>
	/// How the properties of the items change in a transition.
	/// </summary>
	[Serializable]
	public class PropertyTransition
	{
		public const float DefaultDuration = 0.3f;

		/// <summary>
		/// In seconds.
		/// </summary>
		public float Duration = DefaultDuration;
	}
}
