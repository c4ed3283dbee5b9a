// Stand-in for Unity's Time: frame time that the player loop advances.
namespace UnityEngine
{
	public static class Time
	{
		private const float DefaultDeltaTime = 1f / 60;

		public static float deltaTime { get; private set; } = DefaultDeltaTime;
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		/// <summary>One frame passes: deltaTime becomes the given time, time grows by it.</summary>
		public static void Advance(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			frameCount++;
		}

		public static void ResetState()
		{
			deltaTime = DefaultDeltaTime;
			time = 0;
			frameCount = 0;
		}
	}
}
