/*
 * Swaps two variables through ref parameters and a temporary.
 */
namespace Assets.Externals.Telriren.UnityUtils.Utils
{
	public static class ObjectUtil
	{
		public static void Swap<T>(ref T a, ref T b)
		{
			var temp = a;
			a = b;
			b = temp;
		}
	}
}
