// Stand-in for Unity's Screen and Display: one window of a fixed size.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 1280;
		public static int height => 800;
		public static float dpi => 96;
	}

	public class Display
	{
		public static Display[] displays = { new Display() };

		public int renderingHeight => Screen.height;
	}
}
