// Stand-in for Unity's Time: frame time that the player loop advances.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		private const float DefaultDeltaTime = 1f / 60;
		private static readonly Stopwatch Clock = Stopwatch.StartNew();

		public static float deltaTime { get; private set; } = DefaultDeltaTime;
		public static float unscaledDeltaTime { get; private set; } = DefaultDeltaTime;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup => (float)Clock.Elapsed.TotalSeconds;

		/// <summary>One frame passes: deltaTime becomes the given time (scaled by timeScale), time grows by it.</summary>
		public static void Advance(float deltaTime)
		{
			unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * timeScale;
			unscaledTime += deltaTime;
			time += Time.deltaTime;
			frameCount++;
		}

		public static void ResetState()
		{
			deltaTime = DefaultDeltaTime;
			unscaledDeltaTime = DefaultDeltaTime;
			time = 0;
			unscaledTime = 0;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
