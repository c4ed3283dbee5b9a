/*
 * Holds one read-only flag for the mirror platform, ExitOnThreeFingers, set to true.
 */
namespace Assets.Brabedex.Scripts.Constants
{
	public static class MirrorPlatformSettings
	{
		public static readonly bool ExitOnThreeFingers = true;
	}
}
