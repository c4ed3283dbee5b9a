namespace Telriren2D.Effects.Tween.Easing
{
	/// <summary>
	/// Cubic easing of a progress from 0 to 1.
	/// </summary>
	public static class Cubic
	{
		/// <summary>
		/// Slow at both ends, fastest in the middle.
		/// </summary>
		public static float EaseInOut(float progress)
		{
			if (progress < 0.5f)
			{
				return 4 * progress * progress * progress;
			}
			var rest = 2 * progress - 2;
			return 0.5f * rest * rest * rest + 1;
		}
	}
}
