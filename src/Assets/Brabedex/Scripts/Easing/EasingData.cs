using Assets.Brabedex.Scripts.Serialization.Json;

namespace Assets.Brabedex.Scripts.Easing
{
	/// <summary>
	/// How a transition eases; Preset is null for a custom easing.
	/// </summary>
	[JsonTypeName("Easing")]
	public class EasingData
	{
		public EasingPreset? Preset;
	}
}
