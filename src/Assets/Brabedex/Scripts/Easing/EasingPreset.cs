namespace Assets.Brabedex.Scripts.Easing
{
	/// <summary>
	/// The named easings; their names are what documents keep.
	/// </summary>
	public enum EasingPreset
	{
		Default,
		EaseIn,
		EaseOut,
		EaseInOut,
		Linear
	}
}
