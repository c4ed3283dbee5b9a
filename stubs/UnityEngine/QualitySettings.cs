// Stand-in for Unity's QualitySettings: the settings the program changes, kept as plain values.
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
}
